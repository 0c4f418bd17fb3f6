/*
 * Message handlers and data exchange for a set of wizard property pages and dialogs, plus support
 * routines for wrapped strings, a string list, a GIF block reader, a vector, registry or
 * profile-file writes and module loading. The pages bind dialog items to member objects at fixed
 * byte offsets in DoDataExchange. Their PreTranslateMessage handlers swallow Enter and Escape
 * key-downs. Their OnWizardNext handlers read a mode value at offset 23892 of the parent sheet to
 * choose the wizard buttons before calling a base handler. Registry writes go either to the
 * registry or to a private profile file, depending on a flag in the handling object, and binary
 * data is first encoded as text on the file path.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Security;

#nullable enable

internal partial class Module1 {
    /// <summary>
    /// Each GetMessageMap method returns its class's static map and ignores the instance pointer.
    /// </summary>
    internal static unsafe AFX_MSGMAP* ArchiveScheduleMonthlyGetMessageMap(CArchiveScheduleMonthly* b) => ArchiveScheduleMonthlyGetThisMessageMap();
    internal static unsafe void ArchiveScheduleMonthlyCheckAllDays(CArchiveScheduleMonthly* b) {
        // Control ids 1048 through 1078 are 31 consecutive items. Each gets message 241 with
        // wParam 1, sent to the window handle stored at offset 32 of the object that GetDlgItem
        // returns; pages here pass that same field to GetParent.
        for (int id = 1048; id <= 1078; id++)
            SendMessageW(*(int*)((nint)GetDlgItem((CWnd*)b, id) + 32), 241u, 1u, 0);
    }
    internal static unsafe void ArchiveScheduleMonthlyUncheckAllDays(CArchiveScheduleMonthly* b) {
        // Same 31 ids as the check loop, with wParam 0, so both loops must keep the same range.
        for (int id = 1048; id <= 1078; id++)
            SendMessageW(*(int*)((nint)GetDlgItem((CWnd*)b, id) + 32), 241u, 0u, 0);
    }
    internal static unsafe int CompareStringElements(ATL.CStringT* pElement1, ATL.CStringT* pElement2) {
        if (pElement1 == null || pElement2 == null)
            AfxThrowInvalidArgException();
        // Returns 1 when StringCompare reports 0, which is equality, not an ordering. A null
        // argument throws before any compare.
        return StringCompare(pElement1, GetString((ATL.CSimpleStringT*)pElement2)) == 0 ? 1 : 0;
    }
    internal static unsafe CRuntimeClass* ArchiveScheduleWeeklyGetBaseClass() => DialogGetThisClass();
    /// <summary>
    /// DDX_Control attaches item 1041 to the member object at 488 and item 1047 to the one at 1832,
    /// so the offsets must match the class layout.
    /// </summary>
    internal static unsafe void ArchiveScheduleWeeklyDoDataExchange(CArchiveScheduleWeekly* b, CDataExchange* pDX) {
        DDX_Control(pDX, 1041, (CWnd*)((nint)b + 488));
        DDX_Control(pDX, 1047, (CWnd*)((nint)b + 1832));
    }
    internal static unsafe AFX_MSGMAP* ArchiveScheduleWeeklyGetMessageMap(CArchiveScheduleWeekly* b) => ArchiveScheduleWeeklyGetThisMessageMap();
    internal static unsafe CRuntimeClass* AuditDatabaseInfoGetBaseClass() => BCGPPropertyPageGetThisClass();
    internal static unsafe void AuditDatabaseInfoDoDataExchange(CAuditDatabaseInfo* b, CDataExchange* pDX) {
        // Item 1041 is bound twice: as the control object at 496, and through DDX_CBString its
        // text goes to the string at 1868. Text items 1033, 1036, 1023 and 1068 map to the strings
        // at 1856, 1860, 1864 and 1884. The direction of the exchange depends on pDX, so each id
        // and field must stay paired.
        DDX_Control(pDX, 1041, (CWnd*)((nint)b + 496));
        DDX_Text(pDX, 1033, (ATL.CStringT*)((nint)b + 1856));
        DDX_Text(pDX, 1036, (ATL.CStringT*)((nint)b + 1860));
        DDX_Text(pDX, 1023, (ATL.CStringT*)((nint)b + 1864));
        DDX_CBString(pDX, 1041, (ATL.CStringT*)((nint)b + 1868));
        DDX_Text(pDX, 1068, (ATL.CStringT*)((nint)b + 1884));
    }
    internal static unsafe AFX_MSGMAP* AuditDatabaseInfoGetMessageMap(CAuditDatabaseInfo* b) => AuditDatabaseInfoGetThisMessageMap();
    internal static unsafe int AuditDatabaseInfoPreTranslateMessage(CAuditDatabaseInfo* b, tagMSG* pMsg) {
        // The message code is read at offset 4 of the MSG and wParam at offset 8. Returning 1 for
        // a key-down of 13 or 27 marks it handled, so the base page never sees it.
        if (*(int*)((nint)pMsg + 4) == 256) {
            uint key = (uint)(*(int*)((nint)pMsg + 8));
            if (key == 13u || key == 27u)
                return 1;
        }
        return BCGPPropertyPagePreTranslateMessage((CBCGPPropertyPage*)b, pMsg);
    }
    internal static unsafe void AuditDatabaseInfoDisableCredentials(CAuditDatabaseInfo* b) {
        *(sbyte*)((nint)b + 1844) = 0;
        EnableWindow(GetDlgItem((CWnd*)b, 1036), 0);
        EnableWindow(GetDlgItem((CWnd*)b, 1023), 0);
        *(sbyte*)((nint)b + 1876) = 0;
    }
    internal static unsafe void AuditDatabaseInfoEnableCredentials(CAuditDatabaseInfo* b) {
        *(sbyte*)((nint)b + 1844) = 1;
        EnableWindow(GetDlgItem((CWnd*)b, 1036), 1);
        EnableWindow(GetDlgItem((CWnd*)b, 1023), 1);
        *(sbyte*)((nint)b + 1876) = 1;
    }
    internal static unsafe int AuditDatabaseInfoOnWizardNext(CAuditDatabaseInfo* b) {
        // The parent handle comes from offset 32 of the page. FromHandle can return null, so the
        // sheet is checked before its mode is read.
        CAddModif365Sheet* sheet = (CAddModif365Sheet*)FromHandle(GetParent(*(int*)((nint)b + 32)));
        if (sheet != null) {
            // This reads the mode field at offset 23892 of the sheet. Modes 0 and 1 both pass 5
            // (back and finish) to SetWizardButtons. Any other mode, or no sheet, takes the default
            // path through PropertyPageOnWizardNext.
            int mode = *(int*)((nint)sheet + 23892);
            if (mode == 0) {
                SetWizardButtons((CPropertySheet*)sheet, 5);
                return BCGPPropertyPageOnWizardNext((CBCGPPropertyPage*)b);
            }
            if (mode == 1) {
                SetWizardButtons((CPropertySheet*)sheet, 5);
                return BCGPPropertyPageOnWizardNext((CBCGPPropertyPage*)b);
            }
        }
        return PropertyPageOnWizardNext((CPropertyPage*)b);
    }
    internal static unsafe void FreeBstrData(_bstr_t.Data_t* b) {
        // Data_t holds two pointers: the wide string at field 0, released with SysFreeString, and
        // a copy at field 1, released with free. Each is zeroed after release, so a second call
        // finds both at 0 and does nothing.
        uint copy;
        uint wide = *(uint*)b;
        if (wide != 0) {
            SysFreeString(wide);
            *(int*)b = 0;
        }
        copy = ((uint*)b)[1];
        if (copy != 0) {
            free(copy);
            ((int*)b)[1] = 0;
        }
    }
    internal static unsafe void ReleaseBstr(_bstr_t* b) {
        // The data goes through BstrDataRelease rather than being freed directly, then the
        // wrapper's pointer is cleared; a zero pointer is skipped.
        uint data = *(uint*)b;
        if (data != 0) {
            BstrDataRelease(data);
            *(int*)b = 0;
        }
    }
    internal static unsafe ATL.CStringT* StringListGetNext(CStringList* b, __POSITION** rPosition) {
        // The position is the node address. A node's first field points to the next node, and its
        // string starts at byte 8. The position advances before the string is returned, so a loop
        // stops once the position reads null; a call with a null position throws.
        CStringList.CNode* node = *(CStringList.CNode**)rPosition;
        if (node == null)
            AfxThrowInvalidArgException();
        *(CStringList.CNode**)rPosition = *(CStringList.CNode**)node;
        return (ATL.CStringT*)((nint)node + 8);
    }
    internal static unsafe void DestroyBanner(CBanner* b) => DestroyBCGPDialog((CBCGPDialog*)b);
    internal static unsafe AFX_MSGMAP* ChilyGIFGetMessageMap(CChilyGIF* b) => ChilyGIFGetThisMessageMap();
    internal static unsafe int SkipNextGraphicBlock(CChilyGIF* b) {
        // Nothing is read unless the int at 216 is nonzero. The first loop skips blocks until it
        // reaches a control extension, an image or plain text, and an unknown block or the trailer
        // returns 0. A control extension is skipped as well, along with any blocks up to the image
        // or plain text, and the final skip passes over that graphic. The result is 1 only when
        // every skip succeeded.
        if (*(int*)((nint)b + 216) == 0)
            return 0;
        CChilyGIF.GIFBlockTypes block = GetNextBlock(b);
        while (block != CChilyGIF.GIFBlockTypes.BLOCK_CONTROLEXT
            && block != CChilyGIF.GIFBlockTypes.BLOCK_IMAGE
            && block != CChilyGIF.GIFBlockTypes.BLOCK_PLAINTEXT) {
            if (block == CChilyGIF.GIFBlockTypes.BLOCK_UNKNOWN || block == CChilyGIF.GIFBlockTypes.BLOCK_TRAILER)
                return 0;
            if (SkipNextBlock(b) == 0)
                return 0;
            block = GetNextBlock(b);
        }
        // A graphic block with no positive length stops the walk with 0.
        if (GetNextBlockLen(b) <= 0)
            return 0;
        if (block == CChilyGIF.GIFBlockTypes.BLOCK_CONTROLEXT) {
            if (SkipNextBlock(b) == 0)
                return 0;
            block = GetNextBlock(b);
            while (block != CChilyGIF.GIFBlockTypes.BLOCK_IMAGE
                && block != CChilyGIF.GIFBlockTypes.BLOCK_PLAINTEXT) {
                if (block == CChilyGIF.GIFBlockTypes.BLOCK_UNKNOWN || block == CChilyGIF.GIFBlockTypes.BLOCK_TRAILER)
                    return 0;
                if (SkipNextBlock(b) == 0)
                    return 0;
                block = GetNextBlock(b);
            }
        }
        return SkipNextBlock(b) != 0 ? 1 : 0;
    }
    internal static unsafe int SkipNextBlock(CChilyGIF* b) {
        // The cursor at 152 advances by the next block's length only if it stays within the size
        // at 148. Example: cursor 100, length 20 and size 130 give 120 and a result of 1; with
        // size 110 the cursor stays at 100 and the result is 0. The unsigned compare also rejects
        // a sum that went negative.
        if (*(int*)((nint)b + 216) == 0)
            return 0;
        int length = GetNextBlockLen(b);
        if (length > 0) {
            int offset = length + *(int*)((nint)b + 152);
            if ((uint)offset <= (uint)(*(int*)((nint)b + 148))) {
                *(int*)((nint)b + 152) = offset;
                return 1;
            }
        }
        return 0;
    }
    internal static unsafe uint AnimationThreadProc(void* pParam) {
        *(int*)((nint)pParam + 164) = 1;
        AnimationLoop((CChilyGIF*)pParam);
        *(int*)((nint)pParam + 164) = 0;
        CloseHandle(*(int*)((nint)pParam + 200));
        *(int*)((nint)pParam + 200) = 0;
        return 0;
    }
    internal static unsafe void DestroyChilyGIF(CChilyGIF* b) {
        // StopAnimation runs while the window still exists, before DestroyWnd.
        StopAnimation(b);
        DestroyWnd((CWnd*)b);
    }
    internal static unsafe void DestroyVector(std.vector* b) {
        // Destroying a vector is just TidyVector, so it ends with all three pointers at zero.
        TidyVector(b);
    }
    internal static unsafe void ClearVector(std.vector* b) {
        // Iterators are orphaned, then the last pointer at offset 4 is set equal to first, giving
        // size 0; the storage and the end pointer at 8 are kept.
        _Orphan_all((std._Container_base0*)b);
        *(int*)((nint)b + 4) = *(int*)b;
    }
    internal static unsafe void TidyVector(std.vector* b) {
        // Frees the storage and zeroes first, last and end. When first is 0 nothing happens, so a
        // second call does nothing.
        if (*(int*)b != 0) {
            _Orphan_all((std._Container_base0*)b);
            delete(*(int*)b);
            *(int*)((nint)b + 4) = 0;
            *(int*)b = 0;
            *(int*)((nint)b + 8) = 0;
        }
    }
    /// <summary>
    /// The placement form frees nothing, because placement memory belongs to the caller.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place) { }
    internal static unsafe CRuntimeClass* DialogHelpModernAuthGetBaseClass() => BCGPDialogGetThisClass();
    internal static unsafe void DialogHelpModernAuthDoDataExchange(CDialogHelpModernAuthSPO* b, CDataExchange* pDX) { }
    internal static unsafe AFX_MSGMAP* DialogHelpModernAuthGetMessageMap(CDialogHelpModernAuthSPO* b) => DialogHelpModernAuthGetThisMessageMap();
    internal static unsafe CRuntimeClass* GlobalAdminInfoGetBaseClass() => BCGPPropertyPageGetThisClass();
    internal static unsafe void GlobalAdminInfoDoDataExchange(CGlobalAdminInfo* b, CDataExchange* pDX) {
        // Text items 1050, 1051, 1061 and 1067 map to the strings at 500, 504, 524 and 540. The
        // counters at 528, 532 and 536 sit between these strings and are not exchanged.
        DDX_Text(pDX, 1050, (ATL.CStringT*)((nint)b + 500));
        DDX_Text(pDX, 1051, (ATL.CStringT*)((nint)b + 504));
        DDX_Text(pDX, 1061, (ATL.CStringT*)((nint)b + 524));
        DDX_Text(pDX, 1067, (ATL.CStringT*)((nint)b + 540));
        DDX_Control(pDX, 1069, (CWnd*)((nint)b + 544));
        DDX_Control(pDX, 1071, (CWnd*)((nint)b + 2440));
        DDX_Control(pDX, 1070, (CWnd*)((nint)b + 3784));
    }
    internal static unsafe AFX_MSGMAP* GlobalAdminInfoGetMessageMap(CGlobalAdminInfo* b) => GlobalAdminInfoGetThisMessageMap();
    internal static unsafe int GlobalAdminInfoOnWizardNext(CGlobalAdminInfo* b) => PropertyPageOnWizardNext((CPropertyPage*)b);
    internal static unsafe void GlobalAdminInfoOnCancel(CGlobalAdminInfo* b) => PropertyPageOnCancel((CPropertyPage*)b);
    internal static unsafe int GlobalAdminInfoPreTranslateMessage(CGlobalAdminInfo* b, tagMSG* pMsg) {
        // Same Enter and Escape filter as the other pages, then the base page handler.
        if (*(int*)((nint)pMsg + 4) == 256) {
            uint key = (uint)(*(int*)((nint)pMsg + 8));
            if (key == 13u || key == 27u)
                return 1;
        }
        return BCGPPropertyPagePreTranslateMessage((CBCGPPropertyPage*)b, pMsg);
    }
    /// <summary>
    /// Each method raises one int by 1. The first-counter method and its second form both raise the
    /// int at 528.
    /// </summary>
    internal static unsafe void GlobalAdminInfoIncrementSecondCounter(CGlobalAdminInfo* b) {
        *(int*)((nint)b + 532) = *(int*)((nint)b + 532) + 1;
    }
    internal static unsafe void GlobalAdminInfoIncrementFirstCounter(CGlobalAdminInfo* b) {
        *(int*)((nint)b + 528) = *(int*)((nint)b + 528) + 1;
    }
    internal static unsafe void GlobalAdminInfoIncrementThirdCounter(CGlobalAdminInfo* b) {
        *(int*)((nint)b + 536) = *(int*)((nint)b + 536) + 1;
    }
    internal static unsafe void GlobalAdminInfoIncrementFirstCounterAgain(CGlobalAdminInfo* b) {
        *(int*)((nint)b + 528) = *(int*)((nint)b + 528) + 1;
    }
    internal static unsafe _variant_t* VariantFromBool(_variant_t* b, [MarshalAs(UnmanagedType.U1)]
    bool boolSrc) {
        *(short*)b = 11;
        int value = -1;
        if (!boolSrc)
            value = ~value;
        *(short*)((nint)b + 8) = (short)value;
        return b;
    }
    internal static unsafe void DestroyClassGridCheckItem(CBCGPClassGridCheckItem* b) => DestroyBCGPGridCheckItem((CBCGPGridCheckItem*)b);
    internal static unsafe void GridClassSelectionDraw(CBCGPGridClassSelection* b, CDC* pDC) => BCGPGridCtrlOnDraw((CBCGPGridCtrl*)b, pDC);
    internal static unsafe void GridClassSelectionSetColumnImage(CBCGPGridClassSelection* b, int iColIndex, int iImageIndex) {
        // The grid's column info lives at offset 1532 inside the grid, and the indices are passed
        // on unchanged.
        SetColumnImage((CBCGPGridColumnsInfo*)((nint)b + 1532), iColIndex, iImageIndex);
    }
    internal static unsafe void DestroyGridClassSelection(CBCGPGridClassSelection* b) => DestroyBCGPGridCtrl((CBCGPGridCtrl*)b);
    internal static unsafe CRuntimeClass* MailboxesToAuditGetBaseClass() => BCGPPropertyPageGetThisClass();
    internal static unsafe void MailboxesToAuditDoDataExchange(CMailboxesToAudit* b, CDataExchange* pDX) {
        // Binds 1006 to 504, 1010 to 1848, 1011 to 3800 and 1024 to 18704. OnInitDialog styles the
        // buttons at 1848 and 3800, so these must be the same objects.
        DDX_Control(pDX, 1006, (CWnd*)((nint)b + 504));
        DDX_Control(pDX, 1010, (CWnd*)((nint)b + 1848));
        DDX_Control(pDX, 1011, (CWnd*)((nint)b + 3800));
        DDX_Control(pDX, 1024, (CWnd*)((nint)b + 18704));
    }
    internal static unsafe AFX_MSGMAP* MailboxesToAuditGetMessageMap(CMailboxesToAudit* b) => MailboxesToAuditGetThisMessageMap();
    internal static unsafe int MailboxesToAuditOnWizardNext(CMailboxesToAudit* b) {
        CAddModif365Sheet* sheet = (CAddModif365Sheet*)FromHandle(GetParent(*(int*)((nint)b + 32)));
        if (sheet != null) {
            // Whenever a sheet is found, 1 (back) is passed to SetWizardButtons, whatever the mode.
            SetWizardButtons((CPropertySheet*)sheet, 1);
            return BCGPPropertyPageOnWizardNext((CBCGPPropertyPage*)b);
        }
        return PropertyPageOnWizardNext((CPropertyPage*)b);
    }
    internal static unsafe void MailboxesToAuditNoOpFirst(CMailboxesToAudit* b) { }
    internal static unsafe void MailboxesToAuditNoOpSecond(CMailboxesToAudit* b) { }
    internal static unsafe int MailboxesToAuditOnInitDialog(CMailboxesToAudit* b) {
        // The base handler runs first, so controls bound by DoDataExchange exist before the
        // helpers and icon calls use them. The two extra helpers run only when the sheet's int at
        // 23900 is 0.
        BCGPPropertyPageOnInitDialog((CBCGPPropertyPage*)b);
        CWnd* sheet = FromHandle(GetParent(*(int*)((nint)b + 32)));
        bvq(b);
        bwc(b);
        if (*(int*)((nint)sheet + 23900) == 0) {
            bwa(b);
            bwf(b);
        }
        // Icon 135 is loaded at 16 by 16 and goes on the button at 3800 when it loads. Icon 134
        // goes on the button at 1848.
        HICON__* firstIcon = (HICON__*)LoadImageW(*(int*)((nint)AfxGetModuleState() + 8), 135, 1u, 16, 16, 32768u);
        if (firstIcon != null)
            SetImage((CBCGPButton*)((nint)b + 3800), firstIcon, 1, firstIcon, 0, 1);
        HICON__* secondIcon = (HICON__*)LoadImageW(*(int*)((nint)AfxGetModuleState() + 8), 134, 1u, 16, 16, 32768u);
        CBCGPButton* secondButton = (CBCGPButton*)((nint)b + 1848);
        SetImage(secondButton, secondIcon, 1, secondIcon, 0, 1);
        CBCGPButton* firstButton = (CBCGPButton*)((nint)b + 3800);
        // Both buttons get text color 16777215, face color 5585964 and the same values in the ints
        // at 116, 168, 156 and 132, so a style change must be made in both blocks.
        SetTextColor(firstButton, 16777215u);
        *(int*)((nint)firstButton + 116) = 3;
        *(int*)((nint)firstButton + 168) = 1;
        SetFaceColor(firstButton, 5585964u, 1);
        *(int*)((nint)firstButton + 156) = 1;
        *(int*)((nint)firstButton + 132) = 1;
        SetTextColor(secondButton, 16777215u);
        *(int*)((nint)secondButton + 116) = 3;
        *(int*)((nint)secondButton + 168) = 1;
        SetFaceColor(secondButton, 5585964u, 1);
        *(int*)((nint)secondButton + 156) = 1;
        *(int*)((nint)secondButton + 132) = 1;
        return 1;
    }
    internal static unsafe int MailboxesToAuditPreTranslateMessage(CMailboxesToAudit* b, tagMSG* pMsg) {
        if (*(int*)((nint)pMsg + 4) == 256) {
            uint key = (uint)(*(int*)((nint)pMsg + 8));
            if (key == 13u || key == 27u)
                return 1;
        }
        return BCGPPropertyPagePreTranslateMessage((CBCGPPropertyPage*)b, pMsg);
    }
    internal static unsafe void MailboxesToAuditNoOpThird(CMailboxesToAudit* b) { }
    internal static unsafe CRuntimeClass* MainDlgGetBaseClass() => BCGPDialogGetThisClass();
    internal static unsafe void MainDlgDoDataExchange(CMainDlg* b, CDataExchange* pDX) { }
    internal static unsafe AFX_MSGMAP* MainDlgGetMessageMap(CMainDlg* b) => MainDlgGetThisMessageMap();
    internal static unsafe CRuntimeClass* ObjectsToAuditGetBaseClass() => BCGPPropertyPageGetThisClass();
    internal static unsafe void ObjectsToAuditDoDataExchange(CObjectsToAudit* b, CDataExchange* pDX) {
        DDX_Control(pDX, 1012, (CWnd*)((nint)b + 496));
        DDX_Control(pDX, 1013, (CWnd*)((nint)b + 2448));
        DDX_Control(pDX, 1008, (CWnd*)((nint)b + 4400));
    }
    internal static unsafe AFX_MSGMAP* ObjectsToAuditGetMessageMap(CObjectsToAudit* b) => ObjectsToAuditGetThisMessageMap();
    internal static unsafe int ObjectsToAuditOnWizardNext(CObjectsToAudit* b) {
        CAddModif365Sheet* sheet = (CAddModif365Sheet*)FromHandle(GetParent(*(int*)((nint)b + 32)));
        // Mode 0 passes 3 (back and next) to SetWizardButtons and returns through
        // BCGPPropertyPageOnWizardNext. Any other mode takes the default path.
        if (*(int*)((nint)sheet + 23892) == 0) {
            SetWizardButtons((CPropertySheet*)sheet, 3);
            return BCGPPropertyPageOnWizardNext((CBCGPPropertyPage*)b);
        }
        return PropertyPageOnWizardNext((CPropertyPage*)b);
    }
    internal static unsafe int ObjectsToAuditOnInitDialog(CObjectsToAudit* b) {
        BCGPPropertyPageOnInitDialog((CBCGPPropertyPage*)b);
        CWnd* sheet = FromHandle(GetParent(*(int*)((nint)b + 32)));
        // m_bFromInit is set to 1 before the helpers run and is not reset in this method.
        m_bFromInit = 1;
        bxh(b);
        bxl(b);
        if (*(int*)((nint)sheet + 23900) == 0) {
            bxo(b);
            bxu(b);
        }
        // Icon 135 goes on the button at 2448 (item 1013) when it loads, and icon 134 on the one
        // at 496 (item 1012).
        HICON__* firstIcon = (HICON__*)LoadImageW(*(int*)((nint)AfxGetModuleState() + 8), 135, 1u, 16, 16, 32768u);
        if (firstIcon != null)
            SetImage((CBCGPButton*)((nint)b + 2448), firstIcon, 1, firstIcon, 0, 1);
        HICON__* secondIcon = (HICON__*)LoadImageW(*(int*)((nint)AfxGetModuleState() + 8), 134, 1u, 16, 16, 32768u);
        SetImage((CBCGPButton*)((nint)b + 496), secondIcon, 1, secondIcon, 0, 1);
        return 1;
    }
    internal static unsafe int ObjectsToAuditPreTranslateMessage(CObjectsToAudit* b, tagMSG* pMsg) {
        if (*(int*)((nint)pMsg + 4) == 256) {
            uint key = (uint)(*(int*)((nint)pMsg + 8));
            if (key == 13u || key == 27u)
                return 1;
        }
        return BCGPPropertyPagePreTranslateMessage((CBCGPPropertyPage*)b, pMsg);
    }
    internal static unsafe CRegistryHandling* ConstructRegistryHandling(CRegistryHandling* b) {
        *(int*)b = 0;
        ((int*)b)[2] = 0;
        ((int*)b)[1] = 0;
        return b;
    }
    internal static unsafe void DestroyRegistryHandling(CRegistryHandling* b) { }
    internal static unsafe int WriteProfileString(CRegistryHandling* b, char* lpszSection, char* lpszEntry, char* lpszValue) {
        // On the registry path, a null entry deletes the whole section key under the application
        // key, and a null value deletes only that entry. Otherwise the string is stored as type 1,
        // with a byte size that includes the terminator: "abc" is 3 * 2 + 2 = 8 bytes. Each opened
        // key is closed, a key that fails to open returns 0, and 1 means the registry call
        // returned 0.
        if (((int*)b)[1] != 0) {
            int result;
            if (lpszEntry == null) {
                HKEY__* appKey = GetAppRegistryKey(b);
                if (appKey == null)
                    return 0;
                result = RegDeleteKeyW(appKey, lpszSection);
                RegCloseKey(appKey);
            } else if (lpszValue == null) {
                HKEY__* sectionKey = GetSectionKey(b, lpszSection);
                if (sectionKey == null)
                    return 0;
                result = RegDeleteValueW(sectionKey, lpszEntry);
                RegCloseKey(sectionKey);
            } else {
                HKEY__* sectionKey = GetSectionKey(b, lpszSection);
                if (sectionKey == null)
                    return 0;
                result = RegSetValueExW(sectionKey, lpszEntry, 0u, 1u, (byte*)lpszValue, (uint)(lstrlenW(lpszValue) * 2 + 2));
                RegCloseKey(sectionKey);
            }
            return result == 0 ? 1 : 0;
        }
        // On the file path, the null entry or null value is passed through unchanged.
        return WritePrivateProfileStringW(lpszSection, lpszEntry, lpszValue, ((int*)b)[2]);
    }
    internal static unsafe int WriteProfileBinary(CRegistryHandling* b, char* lpszSection, char* lpszEntry, byte* pData, uint nBytes) {
        // The registry path stores the raw bytes as type 3 with the caller's length.
        if (((int*)b)[1] != 0) {
            HKEY__* sectionKey = GetSectionKey(b, lpszSection);
            if (sectionKey == null)
                return 0;
            int result = RegSetValueExW(sectionKey, lpszEntry, 0u, 3u, pData, nBytes);
            RegCloseKey(sectionKey);
            return result == 0 ? 1 : 0;
        }
        // Each byte becomes two characters, plus one terminator, doubled for 2-byte characters: 4
        // bytes give 9 characters and 18 bytes. A count above 2147483647 would overflow the shift,
        // so the size becomes uint.MaxValue.
        uint charCount = nBytes * 2u + 1u;
        uint size;
        if (charCount <= 2147483647u)
            size = charCount << 1;
        else
            size = uint.MaxValue;
        char* text = (char*)malloc(size);
        uint index = 0u;
        if (0u < nBytes) {
            // The low nibble is written first, each nibble as 'A' plus its value. Byte 0x3C gives
            // 'A' + 12 = 'M' and then 'A' + 3 = 'D', so "MD"; a reader must decode in that order.
            do {
                text[index * 2u] = (char)((pData[index] & 15) + 65);
                text[index * 2u + 1u] = (char)((pData[index] >> 4) + 65);
                index = index + 1u;
            } while (index < nBytes);
        }
        // index equals nBytes here, so the terminator lands right after the last pair, and with
        // nBytes 0 the text is empty. The text then goes through WriteProfileString's file path,
        // and the buffer is freed after the write.
        text[index * 2u] = '\0';
        int written = WriteProfileString(b, lpszSection, lpszEntry, text);
        free(text);
        return written;
    }
    internal static unsafe void CloseRegKey(ATL.CRegKey* b) {
        // A nonzero key at field 0 is closed and cleared, and field 1 is zeroed either way.
        uint key = *(uint*)b;
        if (key != 0) {
            RegCloseKey(key);
            *(int*)b = 0;
        }
        ((int*)b)[1] = 0;
    }
    internal static unsafe CRuntimeClass* SpObjectGetBaseClass() => BCGPPropertyPageGetThisClass();
    internal static unsafe void SpObjectDoDataExchange(CSpObject* b, CDataExchange* pDX) {
        // Item 1062 binds to the combo box at 496 that SpObjectGetComboBox returns, and 1063 and
        // 1064 to the buttons at 7936 and 9888. The grid at 11848 that SpObjectGetGrid returns is
        // not bound here.
        DDX_Control(pDX, 1062, (CWnd*)((nint)b + 496));
        DDX_Control(pDX, 1063, (CWnd*)((nint)b + 7936));
        DDX_Control(pDX, 1064, (CWnd*)((nint)b + 9888));
    }
    internal static unsafe AFX_MSGMAP* SpObjectGetMessageMap(CSpObject* b) => SpObjectGetThisMessageMap();
    internal static unsafe CBCGPComboBox* SpObjectGetComboBox(CSpObject* b) => (CBCGPComboBox*)((nint)b + 496);
    internal static unsafe CBCGPGridClassSelection* SpObjectGetGrid(CSpObject* b) => (CBCGPGridClassSelection*)((nint)b + 11848);
    internal static unsafe void SpObjectNoOpFirst(CSpObject* b) { }
    internal static unsafe void SpObjectNoOpSecond(CSpObject* b) { }
    internal static unsafe int SpObjectOnInitDialog(CSpObject* b) {
        // Same order as the other pages: the base handler, two helpers, two more when the sheet's
        // int at 23900 is 0, then icon 135 on the button at 9888 and icon 134 on the one at 7936.
        BCGPPropertyPageOnInitDialog((CBCGPPropertyPage*)b);
        CWnd* sheet = FromHandle(GetParent(*(int*)((nint)b + 32)));
        byz(b);
        bzg(b);
        if (*(int*)((nint)sheet + 23900) == 0) {
            bzf(b);
            bzd(b);
        }
        HICON__* firstIcon = (HICON__*)LoadImageW(*(int*)((nint)AfxGetModuleState() + 8), 135, 1u, 16, 16, 32768u);
        if (firstIcon != null)
            SetImage((CBCGPButton*)((nint)b + 9888), firstIcon, 1, firstIcon, 0, 1);
        HICON__* secondIcon = (HICON__*)LoadImageW(*(int*)((nint)AfxGetModuleState() + 8), 134, 1u, 16, 16, 32768u);
        SetImage((CBCGPButton*)((nint)b + 7936), secondIcon, 1, secondIcon, 0, 1);
        return 1;
    }
    internal static unsafe int SpObjectOnWizardNext(CSpObject* b) {
        CAddModif365Sheet* sheet = (CAddModif365Sheet*)FromHandle(GetParent(*(int*)((nint)b + 32)));
        // Mode 0 passes 3 (back and next) and any other mode passes 2 (next). Unlike the other
        // pages, PropertyPageOnWizardNext runs afterwards in both cases.
        if (*(int*)((nint)sheet + 23892) == 0) {
            SetWizardButtons((CPropertySheet*)sheet, 3);
        } else {
            SetWizardButtons((CPropertySheet*)sheet, 2);
        }
        return PropertyPageOnWizardNext((CPropertyPage*)b);
    }
    /// <summary>
    /// DestroyTheApp is run at module teardown through _atexit_m.
    /// </summary>
    internal static unsafe void RegisterStaticDestructor() => _atexit_m((delegate*<void>)(&DestroyTheApp));
    internal static unsafe CRuntimeClass* WaitProcessGetBaseClass() => BCGPDialogGetThisClass();
    internal static unsafe void WaitProcessDoDataExchange(CWaitProcess* b, CDataExchange* pDX) {
        // Item 1168 is attached to the member object at 484.
        DDX_Control(pDX, 1168, (CWnd*)((nint)b + 484));
    }
    internal static unsafe AFX_MSGMAP* WaitProcessGetMessageMap(CWaitProcess* b) => WaitProcessGetThisMessageMap();
    internal static unsafe void WaitProcessNoOp(CWaitProcess* b) { }
    internal static unsafe int WaitProcessPreTranslateMessage(CWaitProcess* b, tagMSG* pMsg) {
        // Only a WM_KEYDOWN (256) of Enter or Escape is consumed; other messages whose wParam is
        // 13 or 27 (a mouse message with Shift, Ctrl and the left button held) go to the base.
        if (*(int*)((nint)pMsg + 4) == 256) {
            uint key = (uint)(*(int*)((nint)pMsg + 8));
            switch (key) {
            case 27:
            case 13:
                return 1;
            }
        }
        return BCGPDialogPreTranslateMessage((CBCGPDialog*)b, pMsg);
    }
    /// <summary>
    /// The constructor leaves the memory as it is and returns the same pointer.
    /// </summary>
    internal static unsafe CWebHookHandler* ConstructWebHookHandler(CWebHookHandler* b) => b;
    internal static unsafe void DestroyWebHookHandler(CWebHookHandler* b) { }
    /// <summary>
    /// Returns false only when the recorded loader reason is 0 or 1; uint.MaxValue and every other
    /// value give true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode() => __native_dllmain_reason == uint.MaxValue || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u);
    /// <summary>
    /// These wrappers always throw and never return. The nested form keeps both the first failure
    /// and the later one as inner exceptions.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) { throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException); }
    internal static void ThrowModuleLoadException(string errorMessage) { throw new CrtImplementationDetails.ModuleLoadException(errorMessage); }
    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) { throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException); }
    /// <summary>
    /// Adds the handler to the module uninitializer's list.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler) { CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler); }
}
#nullable restore
