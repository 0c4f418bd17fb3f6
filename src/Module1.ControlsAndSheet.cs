/*
 * Implements members of window, dialog, grid, list, array and property-page types as static
 * functions that take the object as their first argument, b. Most are thin wrappers that send a
 * Win32 message or forward to a base-class routine. The rest build rectangles, move array elements
 * through a CArchive in bounded chunks, and empty node lists. The two grid controls turn selection
 * and edit events into messages sent to the window held in m_hCommandWndGridCtrl. The wizard pages
 * reach their parent sheet through GetParent and FromHandle, and keep its m_bPDBFound flag in step
 * with their own m_bFromArchive choice.
 */
using System;
using ATL;

internal unsafe partial class Module1
{
    /// <summary>
    /// Reports the base dialog's runtime class as this message box's base. The GetBaseClass
    /// functions for the visual manager, grids, sheet and pages below follow the same one-line
    /// pattern.
    /// </summary>
    internal static CRuntimeClass* SysazoMessageBoxGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    /// <summary>
    /// b is not read, so every message-box instance gets the same message map.
    /// </summary>
    internal static AFX_MSGMAP* SysazoMessageBoxGetMessageMap(CSysazoMessageBox* b)
    {
        return SysazoMessageBoxGetThisMessageMap();
    }
    internal static void SysazoMessageBoxPreSubclassWindow(CSysazoMessageBox* b)
    {
        // -16 is GWL_STYLE. The style read here is written back unchanged before
        // WndPreSubclassWindow runs.
        int style = GetWindowLongW(b->m_hWnd, -16);
        SetWindowLongW(b->m_hWnd, -16, style);
        WndPreSubclassWindow((CWnd*)b);
    }
    /// <summary>
    /// Returns the address of slot nIndex, so the caller can read or replace the stored CWnd
    /// pointer in place. Valid indexes run from 0 to m_nSize - 1. With m_nSize 3, an index of 3 or
    /// -1 goes to AfxThrowInvalidArgException instead.
    /// </summary>
    internal static CWnd** WndArrayElementAt(CWndArray* b, int nIndex)
    {
        if (nIndex >= 0 && nIndex < b->m_nSize)
        {
            return &b->m_pData[nIndex];
        }
        AfxThrowInvalidArgException();
        return null;
    }
    internal static void EnableWnd(CWnd* b)
    {
        // Passes 1 to EnableWindow, and DisableWnd below passes 0. Both act on the window handle
        // directly.
        EnableWindow(b->m_hWnd, 1);
    }
    internal static void DisableWnd(CWnd* b)
    {
        EnableWindow(b->m_hWnd, 0);
    }
    /// <summary>
    /// Empty, so calling it moves no data between controls and members.
    /// </summary>
    internal static void WndDoDataExchange(CWnd* b, CDataExchange* pDX)
    {
    }
    /// <summary>
    /// Grows the rectangle by a separate amount per side. Left and top are reduced by lpRect's left
    /// and top, and right and bottom are increased by its right and bottom. {0,0,10,10} inflated by
    /// {1,1,1,1} gives {-1,-1,11,11}.
    /// </summary>
    internal static void InflateRect(CRect* b, tagRECT* lpRect)
    {
        b->left -= lpRect->left;
        b->top -= lpRect->top;
        b->right += lpRect->right;
        b->bottom += lpRect->bottom;
    }
    internal static void ButtonSetCheck(CButton* b, int nCheck)
    {
        // 241 is BM_SETCHECK, so nCheck becomes the button's check state, for example 1 to check
        // it and 0 to clear it.
        SendMessageW(b->m_hWnd, 241u, (uint)nCheck, 0);
    }
    internal static void WndSetFont(CWnd* b, CFont* pFont, int bRedraw)
    {
        void* hFont;
        // A null pFont sends a null handle rather than reading m_hObject through it.
        if (pFont == null)
        {
            hFont = null;
        }
        else
        {
            hFont = pFont->m_hObject;
        }
        // 48 is WM_SETFONT. bRedraw travels as lParam, so a nonzero value asks the control to
        // redraw at once.
        SendMessageW(b->m_hWnd, 48u, hFont, bRedraw);
    }
    /// <summary>
    /// Height and width are plain differences with no ordering check. A rectangle with top 20 and
    /// bottom 5 has a height of -15.
    /// </summary>
    internal static int RectHeight(CRect* b)
    {
        return b->bottom - b->top;
    }
    internal static int RectWidth(CRect* b)
    {
        return b->right - b->left;
    }
    /// <summary>
    /// Shrinks the rectangle inward by each side of lpRect, the reverse of InflateRect. {8,7,54,55}
    /// shrunk by {2,3,4,5} gives {10,10,50,50}.
    /// </summary>
    internal static void DeflateRect(CRect* b, tagRECT* lpRect)
    {
        b->left += lpRect->left;
        b->top += lpRect->top;
        b->right -= lpRect->right;
        b->bottom -= lpRect->bottom;
    }
    /// <summary>
    /// Fills the four edges in place and returns the same pointer, so the call can be used inside
    /// an expression. ConstructSize below works the same way.
    /// </summary>
    internal static CRect* ConstructRect(CRect* p, int l, int t, int r, int b)
    {
        p->left = l;
        p->top = t;
        p->right = r;
        p->bottom = b;
        return p;
    }
    internal static CSize* ConstructSize(CSize* b, int initCX, int initCY)
    {
        b->cx = initCX;
        b->cy = initCY;
        return b;
    }
    /// <summary>
    /// Writes or reads nCount elements as raw bytes, sizeof the element type each (8 for a pointer
    /// in this 64-bit build). Bit 1 of m_nMode set means the archive is loading, so a clear bit
    /// writes. Work is split into chunks of at most 536870911 elements. For example,
    /// 600,000,000 elements go as 536870911 and then 63129089. A null array is rejected only when
    /// nCount is nonzero, and a count of zero does nothing.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, CWnd** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((ar->m_nMode & 1) == 0)
        {
            uint remaining = (uint)nCount;
            uint chunk;
            CWnd** pWrite = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    // remaining counts elements, not bytes. The cap keeps the uint byte count from
                    // wrapping: 536870911 * 8 is 4294967288, which still fits below 4294967296.
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    ArchiveWrite(ar, pWrite, chunk * (uint)sizeof(CWnd*));
                    remaining = remaining - chunk;
                    // Moves the write pointer past the bytes just sent, so the next chunk starts
                    // where this one ended.
                    pWrite = (CWnd**)((int)(chunk * (uint)sizeof(CWnd*)) + (nint)pWrite);
                } while (remaining > 0U);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            uint chunk;
            CWnd** pRead = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    uint bytes = chunk * (uint)sizeof(CWnd*);
                    // A read that returns fewer bytes than requested raises an archive exception
                    // with cause 3. That stops the transfer instead of continuing into the next
                    // chunk.
                    if (ArchiveRead(ar, pRead, bytes) != bytes)
                    {
                        AfxThrowArchiveException(3, null);
                        break;
                    }
                    remaining = remaining - chunk;
                    pRead = (CWnd**)((int)(chunk * (uint)sizeof(CWnd*)) + (nint)pRead);
                } while (remaining > 0U);
            }
        }
    }
    /// <summary>
    /// The count must be written or read before the elements. On load the array is resized to the
    /// stored count first, so m_pData has room before SerializeElements fills it.
    /// </summary>
    internal static void WndArraySerialize(CWndArray* b, CArchive* ar)
    {
        if ((ar->m_nMode & 1) == 0)
        {
            ArchiveWriteCount(ar, (uint)b->m_nSize);
        }
        else
        {
            WndArraySetSize(b, (int)ArchiveReadCount(ar), -1);
        }
        SerializeElements(ar, b->m_pData, b->m_nSize);
    }
    /// <summary>
    /// No cleanup. An object torn down through this routine releases nothing itself.
    /// </summary>
    internal static void DestroyObject(CObject* b)
    {
    }
    /// <summary>
    /// Releases p through delete, so p must come from the matching allocation.
    /// </summary>
    internal static void ObjectDelete(void* p)
    {
        delete(p);
    }
    /// <summary>
    /// Serialize, AssertValid and Dump are all empty. A base object writes nothing to an archive,
    /// checks nothing and prints nothing to a dump context.
    /// </summary>
    internal static void ObjectSerialize(CObject* b, CArchive* ar)
    {
    }
    internal static void ObjectAssertValid(CObject* b)
    {
    }
    internal static void ObjectDump(CObject* b, CDumpContext* dc)
    {
    }
    /// <summary>
    /// Narrows SendMessageW to a uint wParam and an int lParam, and returns its result unchanged.
    /// </summary>
    internal static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }
    /// <summary>
    /// Returns 0 whatever bActive is.
    /// </summary>
    internal static uint bgk(CSysazoVisualManager* b, int bActive)
    {
        return 0U;
    }
    internal static CRuntimeClass* SysazoVisualManagerGetBaseClass()
    {
        // Reports the 2013 visual manager as the base class, although the header-border drawing
        // below goes through the VS2012 base held in b.
        return BCGPVisualManager2013GetThisClass();
    }
    /// <summary>
    /// Clears m_bRoundedCorners, so tooltips are drawn without rounded corners, and returns 1.
    /// nType and the other tooltip fields are left as they came.
    /// </summary>
    internal static int SysazoVisualManagerGetToolTipInfo(CSysazoVisualManager* b, CBCGPToolTipParams* @params, uint nType)
    {
        @params->m_bRoundedCorners = 0;
        return 1;
    }
    /// <summary>
    /// Header-control borders use the VS2012 manager's drawing, while grid header item borders in
    /// the next function use the 2013 manager. b carries both bases.
    /// </summary>
    internal static void SysazoVisualManagerOnDrawHeaderCtrlBorder(CSysazoVisualManager* b, CBCGPHeaderCtrl* pCtrl, CDC* pDC, CRect* rect, int bIsPressed, int bIsHighlighted)
    {
        VisualManagerVS2012OnDrawHeaderCtrlBorder(&b->baseCBCGPVisualManagerVS2012, pCtrl, pDC, rect, bIsPressed, bIsHighlighted);
    }
    internal static int SysazoVisualManagerOnDrawGridHeaderItemBorder(CSysazoVisualManager* b, CBCGPGridCtrl* pCtrl, CDC* pDC, CRect rect, int bPressed)
    {
        return VisualManager2013OnDrawGridHeaderItemBorder(&b->baseCBCGPVisualManager2013, pCtrl, pDC, rect, bPressed);
    }
    /// <summary>
    /// Returns 0 for every instance.
    /// </summary>
    internal static int bhm(CSysazoVisualManager* b)
    {
        return 0;
    }
    /// <summary>
    /// 327 is CB_GETCURSEL. The combo box answers with the zero-based index of the selection, or -1
    /// when nothing is selected.
    /// </summary>
    internal static int ComboBoxGetCurSel(CComboBox* b)
    {
        return SendMessageW(b->m_hWnd, 327u, 0U, 0);
    }
    /// <summary>
    /// True only when StringCompare reports the strings equal, that is, returns 0.
    /// </summary>
    internal static bool StringEquals(CStringT* str1, char* psz2)
    {
        return StringCompare(str1, psz2) == 0;
    }
    /// <summary>
    /// Same chunked transfer as SerializeElements for CWnd pointers, for a button pointer array.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, CBCGPButton** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((ar->m_nMode & 1) == 0)
        {
            uint remaining = (uint)nCount;
            uint chunk;
            CBCGPButton** pWrite = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    ArchiveWrite(ar, pWrite, chunk * (uint)sizeof(CBCGPButton*));
                    remaining = remaining - chunk;
                    pWrite = (CBCGPButton**)((int)(chunk * (uint)sizeof(CBCGPButton*)) + (nint)pWrite);
                } while (remaining > 0U);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            uint chunk;
            CBCGPButton** pRead = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    uint bytes = chunk * (uint)sizeof(CBCGPButton*);
                    if (ArchiveRead(ar, pRead, bytes) != bytes)
                    {
                        AfxThrowArchiveException(3, null);
                        break;
                    }
                    remaining = remaining - chunk;
                    pRead = (CBCGPButton**)((int)(chunk * (uint)sizeof(CBCGPButton*)) + (nint)pRead);
                } while (remaining > 0U);
            }
        }
    }
    /// <summary>
    /// Empties the list. The walk does no per-node work, and the fields are reset before the node
    /// blocks are released through FreeDataChain, so no pointer into freed blocks is left behind.
    /// </summary>
    internal static void ListRemoveAll(CBCGPButtonList* b)
    {
        CBCGPButtonList.CNode* pNode = b->m_pNodeHead;
        if (pNode != null)
        {
            do
            {
                pNode = pNode->pNext;
            } while (pNode != null);
        }
        b->m_nCount = 0;
        b->m_pNodeFree = null;
        b->m_pNodeTail = null;
        b->m_pNodeHead = null;
        FreeDataChain(b->m_pBlocks);
        b->m_pBlocks = null;
    }
    /// <summary>
    /// Both variant destructors clear through VariantClear, which releases what the variant holds
    /// and leaves it empty.
    /// </summary>
    internal static void DestroyVariant(_variant_t* b)
    {
        VariantClear((tagVARIANT*)b);
    }
    internal static void DestroyOleVariant(COleVariant* b)
    {
        VariantClear((tagVARIANT*)b);
    }
    /// <summary>
    /// -2147024882 is E_OUTOFMEMORY (0x8007000E) and becomes a memory exception. Every other
    /// HRESULT goes to AfxThrowOleException.
    /// </summary>
    internal static void ThrowHResultException(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }
    /// <summary>
    /// Returns CreateDirectoryW's result as is: nonzero on success, zero on failure.
    /// </summary>
    internal static int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        return CreateDirectoryW(lpPathName, lpSecurityAttributes);
    }
    internal static CRuntimeClass* SysazoGridCtrlGetBaseClass()
    {
        return BCGPGridCtrlGetThisClass();
    }
    internal static AFX_MSGMAP* SysazoGridCtrlGetMessageMap(CSysazoGridCtrl* b)
    {
        return SysazoGridCtrlGetThisMessageMap();
    }
    /// <summary>
    /// The Sysazo grid lays itself out through its Nucleus grid base, so the row-header widths
    /// chosen in NucleusGridCtrlAdjustLayout apply to it too.
    /// </summary>
    internal static void SysazoGridCtrlAdjustLayout(CSysazoGridCtrl* b)
    {
        NucleusGridCtrlAdjustLayout(&b->baseCNucleusGridCtrl);
    }
    /// <summary>
    /// Left-button presses go straight to the BCGP grid's handler.
    /// </summary>
    internal static void SysazoGridCtrlOnLButtonDown(CSysazoGridCtrl* b, uint nFlags, CPoint point)
    {
        BCGPGridCtrlOnLButtonDown(&b->baseCBCGPGridCtrl, nFlags, point);
    }
    /// <summary>
    /// Reports selection changes to the window in m_hCommandWndGridCtrl using message 1124. wParam
    /// carries a code and lParam the current row. m_hPreSelectedRow remembers the last row
    /// reported.
    /// </summary>
    internal static void SysazoGridCtrlOnSelChanged(CSysazoGridCtrl* b, CBCGPGridRange* range, int bSelect)
    {
        if (bSelect == 1)
        {
            CBCGPGridRow* pSelRow = GetCurSel(&b->baseCBCGPGridCtrl);
            // When selecting, a row is reported only if it differs from m_hPreSelectedRow.
            // Selecting the same row twice in a row sends code 1125 once.
            if (pSelRow != null && pSelRow != b->m_hPreSelectedRow && b->m_hCommandWndGridCtrl != null)
            {
                SendMessageW(b->m_hCommandWndGridCtrl, 1124u, 1125u, pSelRow);
                b->m_hPreSelectedRow = pSelRow;
            }
        }
        else
        {
            // On deselection, mouse modes 1201 and 1202 send code 1185 and forget the remembered
            // row. As a result, the next selection is reported again even if it is the same row.
            if ((b->m_nMouseMode == 1201 || b->m_nMouseMode == 1202))
            {
                CBCGPGridRow* pSelRow = GetCurSel(&b->baseCBCGPGridCtrl);
                SendMessageW(b->m_hCommandWndGridCtrl, 1124u, 1185u, pSelRow);
                b->m_hPreSelectedRow = null;
            }
            // Mode 1203 reports the current row with code 1125 and remembers it, as the select
            // branch does. Any other mouse mode sends nothing on deselection.
            if (b->m_nMouseMode == 1203)
            {
                CBCGPGridRow* pSelRow = GetCurSel(&b->baseCBCGPGridCtrl);
                SendMessageW(b->m_hCommandWndGridCtrl, 1124u, 1125u, pSelRow);
                b->m_hPreSelectedRow = pSelRow;
            }
        }
    }
    /// <summary>
    /// Returns false in every case, and its caller does not use the result.
    /// </summary>
    internal static bool SysazoGridCtrlAfterInPlaceClick(CSysazoGridCtrl* b, tagMSG* pMsg)
    {
        tagPOINT pt = pMsg->pt;
        FromHandle(WindowFromPoint(pt));
        return false;
    }
    /// <summary>
    /// 514 is WM_LBUTTONUP and 257 is WM_KEYUP, with wParam 32 being the Space key. While
    /// m_hInPlaceNW_HWND is positive, either release is dispatched at once and then followed up.
    /// Returning -1 marks the message as handled. Everything else goes to the base grid.
    /// </summary>
    internal static int SysazoGridCtrlPreTranslateMessage(CSysazoGridCtrl* b, tagMSG* pMsg)
    {
        uint msg = pMsg->message;
        if (msg == 514)
        {
            // Only a positive m_hInPlaceNW_HWND takes this path. Zero or negative falls through to
            // the base grid's translation.
            if (b->m_hInPlaceNW_HWND > 0)
            {
                // The message is dispatched here, before the follow-up call, instead of being left
                // to the normal message loop.
                DispatchMessageW(pMsg);
                SysazoGridCtrlAfterInPlaceClick(b, pMsg);
                return -1;
            }
        }
        if (msg == 257)
        {
            if (pMsg->wParam == 32 && b->m_hInPlaceNW_HWND > 0)
            {
                DispatchMessageW(pMsg);
                SysazoGridCtrlAfterInPlaceKey(b, pMsg);
                return -1;
            }
        }
        return BCGPGridCtrlPreTranslateMessage(&b->baseCBCGPGridCtrl, pMsg);
    }
    /// <summary>
    /// Any item edit sends message 1186 with zero parameters. The item, row and column are not
    /// passed on, and nothing is sent while m_hCommandWndGridCtrl is null.
    /// </summary>
    internal static void SysazoGridCtrlOnItemChanged(CSysazoGridCtrl* b, CBCGPGridItem* pItem, int nRow, int nColumn)
    {
        HWND__* hCommandWnd = b->m_hCommandWndGridCtrl;
        if (hCommandWnd != null)
        {
            SendMessageW(hCommandWnd, 1186u, 0U, 0);
        }
    }
    /// <summary>
    /// Searches from the node after startAfter, or from the head when startAfter is null. It
    /// returns the first node whose value equals searchValue, cast to a position, or null when
    /// there is no match. For the list 5,7,5, searching for 5 and then passing that result back as
    /// startAfter finds the third node.
    /// </summary>
    internal static __POSITION* ListFind(CIntList* b, int searchValue, __POSITION* startAfter)
    {
        CIntList.CNode* pNode;
        if (startAfter == null)
        {
            pNode = b->m_pNodeHead;
        }
        else
        {
            pNode = ((CIntList.CNode*)startAfter)->pNext;
        }
        while (pNode != null)
        {
            int* pData = &pNode->data;
            if (pData == null)
            {
                AfxThrowInvalidArgException();
                return (__POSITION*)pNode;
            }
            if (*pData == searchValue)
            {
                return (__POSITION*)pNode;
            }
            pNode = pNode->pNext;
        }
        return null;
    }
    /// <summary>
    /// Same chunked transfer as SerializeElements for CWnd pointers, for plain ints.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, int* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((ar->m_nMode & 1) == 0)
        {
            uint remaining = (uint)nCount;
            uint chunk;
            int* pWrite = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    // Each int takes 4 bytes, so a full chunk here is 536870911 * 4 = 2147483644
                    // bytes.
                    ArchiveWrite(ar, pWrite, chunk * 4U);
                    remaining = remaining - chunk;
                    pWrite = (int*)((int)(chunk * 4U) + (nint)pWrite);
                } while (remaining > 0U);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            uint chunk;
            int* pRead = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    uint bytes = chunk * 4U;
                    if (ArchiveRead(ar, pRead, bytes) != bytes)
                    {
                        AfxThrowArchiveException(3, null);
                        break;
                    }
                    remaining = remaining - chunk;
                    pRead = (int*)((int)(chunk * 4U) + (nint)pRead);
                } while (remaining > 0U);
            }
        }
    }
    internal static void ListRemoveAll(CIntList* b)
    {
        // The walk only follows pNext. Ints need no per-node destruction, unlike the string list
        // further down, which destroys each entry.
        CIntList.CNode* pNode = b->m_pNodeHead;
        if (pNode != null)
        {
            do
            {
                pNode = pNode->pNext;
            } while (pNode != null);
        }
        b->m_nCount = 0;
        b->m_pNodeFree = null;
        b->m_pNodeTail = null;
        b->m_pNodeHead = null;
        FreeDataChain(b->m_pBlocks);
        b->m_pBlocks = null;
    }
    /// <summary>
    /// Same chunked transfer as SerializeElements for CWnd pointers, for check-button pointers.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, CButtonCheckEx** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((ar->m_nMode & 1) == 0)
        {
            uint remaining = (uint)nCount;
            uint chunk;
            CButtonCheckEx** pWrite = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    ArchiveWrite(ar, pWrite, chunk * (uint)sizeof(CButtonCheckEx*));
                    remaining = remaining - chunk;
                    pWrite = (CButtonCheckEx**)((int)(chunk * (uint)sizeof(CButtonCheckEx*)) + (nint)pWrite);
                } while (remaining > 0U);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            uint chunk;
            CButtonCheckEx** pRead = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    uint bytes = chunk * (uint)sizeof(CButtonCheckEx*);
                    if (ArchiveRead(ar, pRead, bytes) != bytes)
                    {
                        AfxThrowArchiveException(3, null);
                        break;
                    }
                    remaining = remaining - chunk;
                    pRead = (CButtonCheckEx**)((int)(chunk * (uint)sizeof(CButtonCheckEx*)) + (nint)pRead);
                } while (remaining > 0U);
            }
        }
    }
    internal static void ListRemoveAll(CButtonCheckExList* b)
    {
        CButtonCheckExList.CNode* pNode = b->m_pNodeHead;
        if (pNode != null)
        {
            do
            {
                pNode = pNode->pNext;
            } while (pNode != null);
        }
        b->m_nCount = 0;
        b->m_pNodeFree = null;
        b->m_pNodeTail = null;
        b->m_pNodeHead = null;
        FreeDataChain(b->m_pBlocks);
        b->m_pBlocks = null;
    }
    /// <summary>
    /// Like the Sysazo grid, the Nucleus grid reports the BCGP grid class as its base.
    /// </summary>
    internal static CRuntimeClass* NucleusGridCtrlGetBaseClass()
    {
        return BCGPGridCtrlGetThisClass();
    }
    internal static AFX_MSGMAP* NucleusGridCtrlGetMessageMap(CNucleusGridCtrl* b)
    {
        return NucleusGridCtrlGetThisMessageMap();
    }
    /// <summary>
    /// Empty, so context-menu requests on this grid do nothing here, and the base grid's handler is
    /// not called.
    /// </summary>
    internal static void NucleusGridCtrlOnContextMenu(CNucleusGridCtrl* b, CWnd* pWnd, CPoint point)
    {
    }
    /// <summary>
    /// Row counts from 9999 to 99998 pass 40 to SetRowHeaderWidth, and 99999 or more pass 60.
    /// Below 9999, SetRowHeaderWidth is not called. AdjustLayout always runs.
    /// </summary>
    internal static void NucleusGridCtrlAdjustLayout(CNucleusGridCtrl* b)
    {
        int nRowCount = GetRowCount(&b->baseCBCGPGridCtrl, 0);
        // For example, 15000 rows set a row-header width of 40 and 120000 rows set 60. 500 rows
        // leave the current width as it is.
        if (nRowCount > 0 && nRowCount >= 9999)
        {
            if (nRowCount < 99999)
            {
                SetRowHeaderWidth(&b->baseCBCGPGridCtrl, 40, 0);
            }
            else
            {
                SetRowHeaderWidth(&b->baseCBCGPGridCtrl, 60, 0);
            }
        }
        AdjustLayout(&b->baseCBCGPGridCtrl);
    }
    /// <summary>
    /// Same filtering as the grid above, but both branches run NucleusGridCtrlAfterInPlaceMessage
    /// after dispatching.
    /// </summary>
    internal static int NucleusGridCtrlPreTranslateMessage(CNucleusGridCtrl* b, tagMSG* pMsg)
    {
        uint msg = pMsg->message;
        if (msg == 514)
        {
            if (b->m_hInPlaceNW_HWND > 0)
            {
                DispatchMessageW(pMsg);
                NucleusGridCtrlAfterInPlaceMessage(b, pMsg);
                return -1;
            }
        }
        if (msg == 257)
        {
            if (pMsg->wParam == 32 && b->m_hInPlaceNW_HWND > 0)
            {
                DispatchMessageW(pMsg);
                NucleusGridCtrlAfterInPlaceMessage(b, pMsg);
                return -1;
            }
        }
        return BCGPGridCtrlPreTranslateMessage(&b->baseCBCGPGridCtrl, pMsg);
    }
    /// <summary>
    /// Only selection is handled. Deselection sends nothing, unlike the Sysazo grid's mouse-mode
    /// cases.
    /// </summary>
    internal static void NucleusGridCtrlOnSelChanged(CNucleusGridCtrl* b, CBCGPGridRange* range, int bSelect)
    {
        if (bSelect == 1)
        {
            CBCGPGridRow* pSelRow = GetCurSel(&b->baseCBCGPGridCtrl);
            if (pSelRow != null && pSelRow != b->m_hPreSelectedRow && b->m_hCommandWndGridCtrl != null)
            {
                SendMessageW(b->m_hCommandWndGridCtrl, 1124u, 1125u, pSelRow);
                b->m_hPreSelectedRow = pSelRow;
            }
        }
    }
    internal static AFX_MSGMAP* AddModfication365AppGetMessageMap(CAddModfication365App* b)
    {
        return AddModfication365AppGetThisMessageMap();
    }
    /// <summary>
    /// Forwards to FillSheetBackground with the same arguments. b is not read.
    /// </summary>
    internal static void AddModfication365AppFillSheetBackground(CAddModfication365App* b, CDC* pDCSheet, CRect rectSheetClient, uint refColor)
    {
        FillSheetBackground(pDCSheet, rectSheetClient, refColor);
    }
    /// <summary>
    /// Returns the address of the tail node's handle, so callers can read or overwrite it in place.
    /// An empty list, where m_pNodeTail is null, goes to AfxThrowInvalidArgException.
    /// </summary>
    internal static HWND__** ListGetTail(CHwndList* b)
    {
        CHwndList.CNode* pTail = b->m_pNodeTail;
        if (pTail == null)
        {
            AfxThrowInvalidArgException();
        }
        return &pTail->data;
    }
    /// <summary>
    /// Unlike the other clear routines, this one runs DestroyString on each node's data before the
    /// blocks are released. Keep that call ahead of FreeDataChain.
    /// </summary>
    internal static void ListRemoveAll(CStringTList* b)
    {
        CStringTList.CNode* pNode = b->m_pNodeHead;
        if (pNode != null)
        {
            do
            {
                DestroyString(&pNode->data);
                pNode = pNode->pNext;
            } while (pNode != null);
        }
        b->m_nCount = 0;
        b->m_pNodeFree = null;
        b->m_pNodeTail = null;
        b->m_pNodeHead = null;
        FreeDataChain(b->m_pBlocks);
        b->m_pBlocks = null;
    }
    /// <summary>
    /// The recovery ping interval is fixed at 5000. The next two functions give no recovery
    /// parameter and no restart flags.
    /// </summary>
    internal static uint GetApplicationRecoveryPingInterval(CWinApp* b)
    {
        return 5000U;
    }
    internal static void* GetApplicationRecoveryParameter(CWinApp* b)
    {
        return null;
    }
    internal static uint GetApplicationRestartFlags(CWinApp* b)
    {
        return 0U;
    }
    /// <summary>
    /// Each restart-manager query masks one bit of m_dwRestartManagerSupported and returns the
    /// masked value, not 1. With the value 48, this returns 32 and ReopenPreviousFilesAtRestart
    /// returns 16, and both count as true.
    /// </summary>
    internal static int RestoreAutosavedFilesAtRestart(CWinApp* b)
    {
        return b->m_dwRestartManagerSupported & 32;
    }
    internal static int ReopenPreviousFilesAtRestart(CWinApp* b)
    {
        return b->m_dwRestartManagerSupported & 16;
    }
    internal static int SupportsAutosaveAtInterval(CWinApp* b)
    {
        return b->m_dwRestartManagerSupported & 8;
    }
    internal static int SupportsAutosaveAtRestart(CWinApp* b)
    {
        return b->m_dwRestartManagerSupported & 4;
    }
    internal static int SupportsApplicationRecovery(CWinApp* b)
    {
        return b->m_dwRestartManagerSupported & 2;
    }
    internal static int SupportsRestartManager(CWinApp* b)
    {
        return b->m_dwRestartManagerSupported & 1;
    }
    /// <summary>
    /// Same chunked transfer as SerializeElements for CWnd pointers, for window handles.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, HWND__** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((ar->m_nMode & 1) == 0)
        {
            uint remaining = (uint)nCount;
            uint chunk;
            HWND__** pWrite = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    ArchiveWrite(ar, pWrite, chunk * (uint)sizeof(HWND__*));
                    remaining = remaining - chunk;
                    pWrite = (HWND__**)((int)(chunk * (uint)sizeof(HWND__*)) + (nint)pWrite);
                } while (remaining > 0U);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            uint chunk;
            HWND__** pRead = pElements;
            if ((uint)nCount > 0U)
            {
                do
                {
                    int chunkSize;
                    if (remaining >= 536870911U)
                    {
                        chunkSize = 536870911;
                    }
                    else
                    {
                        chunkSize = (int)remaining;
                    }
                    chunk = (uint)chunkSize;
                    uint bytes = chunk * (uint)sizeof(HWND__*);
                    if (ArchiveRead(ar, pRead, bytes) != bytes)
                    {
                        AfxThrowArchiveException(3, null);
                        break;
                    }
                    remaining = remaining - chunk;
                    pRead = (HWND__**)((int)(chunk * (uint)sizeof(HWND__*)) + (nint)pRead);
                } while (remaining > 0U);
            }
        }
    }
    internal static void ListRemoveAll(CHwndList* b)
    {
        CHwndList.CNode* pNode = b->m_pNodeHead;
        if (pNode != null)
        {
            do
            {
                pNode = pNode->pNext;
            } while (pNode != null);
        }
        b->m_nCount = 0;
        b->m_pNodeFree = null;
        b->m_pNodeTail = null;
        b->m_pNodeHead = null;
        FreeDataChain(b->m_pBlocks);
        b->m_pBlocks = null;
    }
    /// <summary>
    /// Binds control 1026 to m_propList and 1020 to m_page_managebtn. DDX_Control subclasses each
    /// control on the first exchange.
    /// </summary>
    internal static void AddModfication365DlgDoDataExchange(CAddModfication365Dlg* b, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1026, &b->m_propList);
        DDX_Control(pDX, 1020, &b->m_page_managebtn);
    }
    internal static AFX_MSGMAP* AddModfication365DlgGetMessageMap(CAddModfication365Dlg* b)
    {
        return AddModfication365DlgGetThisMessageMap();
    }
    /// <summary>
    /// Runs the BCGP page setup first. It then checks radio button 1000 when the parent sheet's
    /// m_bPDBFound is zero and button 1001 otherwise, setting m_bFromArchive to 0 or 1 to match.
    /// </summary>
    internal static int AddModfication365DlgOnInitDialog(CAddModfication365Dlg* b)
    {
        BCGPPropertyPageOnInitDialog(&b->baseCBCGPPropertyPage);
        // This page must be hosted by a CAddModif365Sheet, because the parent window's object is
        // used as one here.
        if (((CAddModif365Sheet*)FromHandle(GetParent(b->baseCPropertyPage.m_hWnd)))->m_bPDBFound == 0)
        {
            SendMessageW(GetDlgItem(&b->baseCPropertyPage, 1000)->m_hWnd, 241u, 1U, 0);
            b->m_bFromArchive = 0;
        }
        else
        {
            SendMessageW(GetDlgItem(&b->baseCPropertyPage, 1001)->m_hWnd, 241u, 1U, 0);
            b->m_bFromArchive = 1;
        }
        // Marks the page modified as soon as it opens.
        SetModified(&b->baseCPropertyPage, 1);
        // 128 is WM_SETICON. wParam 1 sets the big icon and 0 the small one, both from m_hIcon.
        SendMessageW(b->baseCPropertyPage.m_hWnd, 128u, 1U, b->m_hIcon);
        SendMessageW(b->baseCPropertyPage.m_hWnd, 128u, 0U, b->m_hIcon);
        // Returning 1 leaves the initial focus to the default dialog handling.
        return 1;
    }
    /// <summary>
    /// Returns the same m_hIcon that OnInitDialog set as the window icon.
    /// </summary>
    internal static HICON__* AddModfication365DlgOnQueryDragIcon(CAddModfication365Dlg* b)
    {
        return b->m_hIcon;
    }
    /// <summary>
    /// Copies the page's choice into the sheet's m_bPDBFound before advancing, so the sheet holds
    /// the last radio choice. With a sheet, the page advances through CPropertyPage's handler.
    /// Without one, it uses the BCGP page's handler and sets no flag.
    /// </summary>
    internal static int AddModfication365DlgOnWizardNext(CAddModfication365Dlg* b)
    {
        CAddModif365Sheet* pSheet = (CAddModif365Sheet*)FromHandle(GetParent(b->baseCPropertyPage.m_hWnd));
        if (pSheet != null)
        {
            pSheet->m_bPDBFound = b->m_bFromArchive;
            return PropertyPageOnWizardNext(&b->baseCPropertyPage);
        }
        else
        {
            return BCGPPropertyPageOnWizardNext(&b->baseCBCGPPropertyPage);
        }
    }
    /// <summary>
    /// Clears the modified flag, resets m_bFromArchive and the sheet flag to 0, and disables the
    /// controls through AddModfication365DlgEnableControls.
    /// </summary>
    internal static void AddModfication365DlgOnNotFromArchive(CAddModfication365Dlg* b)
    {
        SetModified(&b->baseCPropertyPage, 0);
        CAddModif365Sheet* pSheet = (CAddModif365Sheet*)FromHandle(GetParent(b->baseCPropertyPage.m_hWnd));
        b->m_bFromArchive = 0;
        if (pSheet != null)
        {
            pSheet->m_bPDBFound = 0;
        }
        AddModfication365DlgEnableControls(b, false);
    }
    /// <summary>
    /// Sets the same two fields to 1 and enables the controls, but leaves the modified flag as it
    /// was.
    /// </summary>
    internal static void AddModfication365DlgOnFromArchive(CAddModfication365Dlg* b)
    {
        CAddModif365Sheet* pSheet = (CAddModif365Sheet*)FromHandle(GetParent(b->baseCPropertyPage.m_hWnd));
        b->m_bFromArchive = 1;
        if (pSheet != null)
        {
            pSheet->m_bPDBFound = 1;
        }
        AddModfication365DlgEnableControls(b, true);
    }
    internal static void AddModfication365DlgOnDrawItem(CAddModfication365Dlg* b, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
    {
        // Owner drawing goes to CPropertyPage's handler.
        PropertyPageOnDrawItem(&b->baseCPropertyPage, nIDCtl, lpDrawItemStruct);
    }
    /// <summary>
    /// 256 is WM_KEYDOWN. Presses of Enter (13) and Escape (27) return 1, which marks them handled
    /// so they never reach the page's default processing. Other keys and messages go to the BCGP
    /// page.
    /// </summary>
    internal static int AddModfication365DlgPreTranslateMessage(CAddModfication365Dlg* b, tagMSG* pMsg)
    {
        if (pMsg->message == 256)
        {
            uint msg = pMsg->wParam;
            if (msg == 13 || msg == 27)
            {
                return 1;
            }
        }
        return BCGPPropertyPagePreTranslateMessage(&b->baseCBCGPPropertyPage, pMsg);
    }
    /// <summary>
    /// Passes the template ID in the string parameter as an integer resource name. Only the low 16
    /// bits survive the ushort cast, so 0x10065 becomes 0x65.
    /// </summary>
    internal static int DialogCreate(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
    {
        return DialogCreate(b, (char*)(ushort)nIDTemplate, pParentWnd);
    }
    internal static CWnd* WndGetParent(CWnd* b)
    {
        return FromHandle(GetParent(b->m_hWnd));
    }
    internal static CRuntimeClass* AddModif365SheetGetBaseClass()
    {
        return BCGPPropertySheetGetThisClass();
    }
    internal static AFX_MSGMAP* AddModif365SheetGetMessageMap(CAddModif365Sheet* b)
    {
        return AddModif365SheetGetThisMessageMap();
    }
    /// <summary>
    /// After the base sheet sets up its navigation, this walks the tree's visible items. 4362 is
    /// TVM_GETNEXTITEM, used with 5 for the first visible item and 6 for each next one. Each item
    /// is made visible, and mask 34 sets both its image and selected image to its position, so the
    /// first visible item gets image 0 and the second gets 1. The base result is returned
    /// unchanged.
    /// </summary>
    internal static CWnd* AddModif365SheetInitNavigationControl(CAddModif365Sheet* b)
    {
        _TREEITEM* pItem;
        int nIndex = 0;
        CWnd* pRet = BCGPPropertySheetInitNavigationControl(&b->baseCBCGPPropertySheet);
        CTreeCtrl* pTree = &b->m_tree_wnd;
        // No item is numbered until the tree control has a window handle.
        if (pTree != null && pTree->m_hWnd != null)
        {
            pItem = (_TREEITEM*)SendMessageW(b->m_tree_wnd.m_hWnd, 4362u, 5U, 0);
            nIndex = 0;
            if (pItem != null)
            {
                do
                {
                    EnsureVisible(&b->m_tree_wnd, pItem);
                    SetItem(&b->m_tree_wnd, pItem, 34U, 0, nIndex, nIndex, 0U, 0U, 0);
                    nIndex = nIndex + 1;
                    pItem = (_TREEITEM*)SendMessageW(b->m_tree_wnd.m_hWnd, 4362u, 6U, pItem);
                } while (pItem != null);
            }
        }
        return pRet;
    }
    internal static CRuntimeClass* ArchiveDatabaseInfoGetBaseClass()
    {
        return BCGPPropertyPageGetThisClass();
    }
    /// <summary>
    /// IDs 1041 and 1047 are each bound twice, once as control objects and once as combo-box text.
    /// 1057 is bound as text and as a control.
    /// </summary>
    internal static void ArchiveDatabaseInfoDoDataExchange(CArchiveDatabaseInfo* b, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1041, &b->ftpInfoCombo);
        DDX_Control(pDX, 1047, &b->m_tstatusinfobybtns);
        DDX_Text(pDX, 1033, &b->m_machine_name_txt);
        DDX_Text(pDX, 1036, &b->m_uname_txt);
        DDX_Text(pDX, 1023, &b->m_pwd);
        DDX_CBString(pDX, 1041, &b->m_ftp_info_cmb);
        DDX_Text(pDX, 1057, &b->m_port_no);
        DDX_Text(pDX, 1046, &b->m_remote_folder_txt);
        DDX_CBString(pDX, 1047, &b->m_schedule_info_msg);
        DDX_Control(pDX, 1057, &b->m_port_txtBox);
    }
    internal static AFX_MSGMAP* ArchiveDatabaseInfoGetMessageMap(CArchiveDatabaseInfo* b)
    {
        return ArchiveDatabaseInfoGetThisMessageMap();
    }
    /// <summary>
    /// Same Enter and Escape swallowing as AddModfication365DlgPreTranslateMessage, for the archive
    /// page.
    /// </summary>
    internal static int ArchiveDatabaseInfoPreTranslateMessage(CArchiveDatabaseInfo* b, tagMSG* pMsg)
    {
        if (pMsg->message == 256)
        {
            uint msg = pMsg->wParam;
            if (msg == 13 || msg == 27)
            {
                return 1;
            }
        }
        return BCGPPropertyPagePreTranslateMessage(&b->baseCBCGPPropertyPage, pMsg);
    }
    /// <summary>
    /// Before advancing, sets the sheet's wizard buttons to 3, which is back plus next. It then
    /// posts message 1136 with lParam 19 to the sheet. Because the message is posted, the sheet
    /// handles it only after the current message returns.
    /// </summary>
    internal static int ArchiveDatabaseInfoOnWizardNext(CArchiveDatabaseInfo* b)
    {
        // The parent must be a CAddModif365Sheet, because its pointer is used directly.
        CAddModif365Sheet* parentSheet = (CAddModif365Sheet*)FromHandle(GetParent(b->baseCPropertyPage.m_hWnd));
        SetWizardButtons(&parentSheet->baseCBCGPPropertySheet.baseCPropertySheet, 3);
        PostMessageW(parentSheet->m_hWnd, 1136u, 0U, 19);
        return PropertyPageOnWizardNext(&b->baseCPropertyPage);
    }
    /// <summary>
    /// Disable and Enable switch edits 1036 and 1023 together, set m_bManualETLScheduler to 0 or 1
    /// to match, and mark the page modified.
    /// </summary>
    internal static void ArchiveDatabaseInfoDisableCredentials(CArchiveDatabaseInfo* b)
    {
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1036), 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1023), 0);
        b->m_bManualETLScheduler = 0;
        SetModified(&b->baseCPropertyPage, 1);
    }
    internal static void ArchiveDatabaseInfoEnableCredentials(CArchiveDatabaseInfo* b)
    {
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1036), 1);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1023), 1);
        b->m_bManualETLScheduler = 1;
        SetModified(&b->baseCPropertyPage, 1);
    }
    /// <summary>
    /// Sets eleven controls to bValue. It changes 1036 and 1023 only while button 1035 reads as
    /// checked through BM_GETCHECK (240). When 1035 is unchecked, those two keep whatever state
    /// they had.
    /// </summary>
    internal static void ArchiveDatabaseInfoEnableControls(CArchiveDatabaseInfo* b, bool bValue)
    {
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1033), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1034), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1035), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1037), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1018), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1041), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1043), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1044), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1046), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1047), bValue ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1048), bValue ? 1 : 0);
        // Any nonzero check state counts here, so an indeterminate state of 2 also switches the
        // two edits.
        if (SendMessageW(GetDlgItem(&b->baseCPropertyPage, 1035)->m_hWnd, 240u, 0U, 0) != 0)
        {
            EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1036), bValue ? 1 : 0);
            EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1023), bValue ? 1 : 0);
        }
    }
    /// <summary>
    /// Reads check box 1049 into m_bsettingsFoundInDB. Only a state of exactly 1 enables the
    /// controls, so an indeterminate 2 disables them just as 0 does.
    /// </summary>
    internal static void ArchiveDatabaseInfoOnSettingsFoundInDB(CArchiveDatabaseInfo* b)
    {
        int nCheck = SendMessageW(GetDlgItem(&b->baseCPropertyPage, 1049)->m_hWnd, 240u, 0U, 0);
        b->m_bsettingsFoundInDB = nCheck;
        if (nCheck == 1)
        {
            ArchiveDatabaseInfoEnableControls(b, true);
        }
        else
        {
            ArchiveDatabaseInfoEnableControls(b, false);
        }
        SetModified(&b->baseCPropertyPage, 1);
    }
    /// <summary>
    /// Stores the value BM_GETCHECK returns for button 1048 directly in m_ScheduleFrequency, then
    /// marks the page modified.
    /// </summary>
    internal static void ArchiveDatabaseInfoOnScheduleFrequency(CArchiveDatabaseInfo* b)
    {
        HWND__* hwnd = GetDlgItem(&b->baseCPropertyPage, 1048)->m_hWnd;
        b->m_ScheduleFrequency = SendMessageW(hwnd, 240u, 0U, 0);
        SetModified(&b->baseCPropertyPage, 1);
    }
    internal static CRuntimeClass* ArchiveScheduleMonthlyGetBaseClass()
    {
        return BCGPDialogGetThisClass();
    }
    /// <summary>
    /// Binds 1041 to m_mthHourCtrl and 1042 to m_day_number_msg. 1041 is also the archive page's
    /// combo ID, but each dialog looks it up in its own window.
    /// </summary>
    internal static void ArchiveScheduleMonthlyDoDataExchange(CArchiveScheduleMonthly* b, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1041, &b->m_mthHourCtrl);
        DDX_Control(pDX, 1042, &b->m_day_number_msg);
    }
}
