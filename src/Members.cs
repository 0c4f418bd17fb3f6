using System.Threading;

internal unsafe partial class Module1
{
    internal static int m_bFromInit;
    internal static CAddModfication365App* theApp;

    /// <summary>The source page's constructor: the page's icon is the app icon, resource 128.</summary>
    internal static CAddModfication365Dlg* ConstructAddModfication365Dlg(CAddModfication365Dlg* b)
    {
        b->m_hIcon = (HICON__*)LoadImageW(AfxGetModuleState()->m_hCurrentInstanceHandle, 128, 1u, 0, 0, 32768u);
        return b;
    }
    /// <summary>
    /// Enables the page's two bound controls, 1026 and 1020, when on, and disables them otherwise.
    /// </summary>
    internal static void AddModfication365DlgEnableControls(CAddModfication365Dlg* b, bool on)
    {
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1026), on ? 1 : 0);
        EnableWindow(GetDlgItem(&b->baseCPropertyPage, 1020), on ? 1 : 0);
    }
    /// <summary>
    /// The follow-up after a dispatched in-place message: the window under the cursor is only looked
    /// up, as in SysazoGridCtrlAfterInPlaceClick.
    /// </summary>
    internal static bool SysazoGridCtrlAfterInPlaceKey(CSysazoGridCtrl* b, tagMSG* pMsg)
    {
        return SysazoGridCtrlAfterInPlaceClick(b, pMsg);
    }
    internal static bool NucleusGridCtrlAfterInPlaceMessage(CNucleusGridCtrl* b, tagMSG* pMsg)
    {
        FromHandle(WindowFromPoint(pMsg->pt));
        return false;
    }
    /// <summary>
    /// The type of the GIF block at the read position. Anything outside the data, or not a known
    /// block or extension, is BLOCK_UNKNOWN.
    /// </summary>
    internal static CChilyGIF.GIFBlockTypes GetNextBlock(CChilyGIF* b)
    {
        byte* data = (byte*)Ptr((uint)b->m_pRawData);
        int pos = b->m_nCurrOffset;
        if (pos < 0 || pos >= b->m_nDataSize)
            return CChilyGIF.GIFBlockTypes.BLOCK_UNKNOWN;
        switch (data[pos])
        {
            case 0x2C:
                return CChilyGIF.GIFBlockTypes.BLOCK_IMAGE;
            case 0x3B:
                return CChilyGIF.GIFBlockTypes.BLOCK_TRAILER;
            case 0x21 when pos + 1 < b->m_nDataSize:
                switch (data[pos + 1])
                {
                    case 0xF9: return CChilyGIF.GIFBlockTypes.BLOCK_CONTROLEXT;
                    case 0x01: return CChilyGIF.GIFBlockTypes.BLOCK_PLAINTEXT;
                    case 0xFF: return CChilyGIF.GIFBlockTypes.BLOCK_APPEXT;
                    case 0xFE: return CChilyGIF.GIFBlockTypes.BLOCK_COMMEXT;
                }
                break;
        }
        return CChilyGIF.GIFBlockTypes.BLOCK_UNKNOWN;
    }
    /// <summary>
    /// The whole length of the block at the read position: an image's 10-byte descriptor, its local
    /// colour table when flagged, the code-size byte and its data sub-blocks up to the 0 terminator;
    /// an extension's 2 bytes and sub-blocks; 1 for the trailer. 0 for an unknown block or one that
    /// runs past the data.
    /// </summary>
    internal static int GetNextBlockLen(CChilyGIF* b)
    {
        byte* data = (byte*)Ptr((uint)b->m_pRawData);
        int pos = b->m_nCurrOffset, end = b->m_nDataSize;
        switch (GetNextBlock(b))
        {
            case CChilyGIF.GIFBlockTypes.BLOCK_UNKNOWN:
                return 0;
            case CChilyGIF.GIFBlockTypes.BLOCK_TRAILER:
                return 1;
            case CChilyGIF.GIFBlockTypes.BLOCK_IMAGE:
                if (pos + 10 > end)
                    return 0;
                int flags = data[pos + 9];
                pos += 10 + ((flags & 0x80) != 0 ? 3 << ((flags & 7) + 1) : 0) + 1;
                break;
            default:
                pos += 2;
                break;
        }
        while (pos < end && data[pos] != 0)
            pos += data[pos] + 1;
        return pos < end ? pos + 1 - b->m_nCurrOffset : 0;
    }
    /// <summary>
    /// The animation loop: walks the frames from the read position until the data ends or Stop sets
    /// the exit flag. Drawing a frame is the renderer's and is left out.
    /// </summary>
    internal static void AnimationLoop(CChilyGIF* b)
    {
        while (b->m_bExitThread == 0 && SkipNextGraphicBlock(b) != 0)
        {
        }
    }
    /// <summary>
    /// Stop: sets the exit flag and waits while the animation thread is still playing.
    /// </summary>
    internal static void StopAnimation(CChilyGIF* b)
    {
        b->m_bExitThread = 1;
        while (b->m_bPlaying != 0)
            Thread.Sleep(1);
    }
    /// <summary>
    /// GetAppRegistryKey: HKCU\Software\&lt;registry key&gt;\&lt;profile name&gt;, created where
    /// missing. Null on failure.
    /// </summary>
    internal static HKEY__* GetAppRegistryKey(CRegistryHandling* b)
    {
        HKEY__* hSoftKey = null;
        HKEY__* hCompanyKey = null;
        HKEY__* hAppKey = null;
        uint dw;
        fixed (char* software = "Software")
        {
            if (RegCreateKeyExW(HKEY_CURRENT_USER, software, 0u, null, 0u, 983103u, null, &hSoftKey, &dw) == 0
                && RegCreateKeyExW(hSoftKey, (char*)Ptr((uint)b->m_pszRegistryKey), 0u, null, 0u, 983103u, null, &hCompanyKey, &dw) == 0)
            {
                RegCreateKeyExW(hCompanyKey, (char*)Ptr((uint)b->m_pszProfileName), 0u, null, 0u, 983103u, null, &hAppKey, &dw);
            }
        }
        if (hSoftKey != null)
            RegCloseKey(hSoftKey);
        if (hCompanyKey != null)
            RegCloseKey(hCompanyKey);
        return hAppKey;
    }
    /// <summary>
    /// GetSectionKey: the app key's subkey named by the section, created where missing. Null on
    /// failure.
    /// </summary>
    internal static HKEY__* GetSectionKey(CRegistryHandling* b, char* lpszSection)
    {
        HKEY__* hSectionKey = null;
        uint dw;
        HKEY__* hAppKey = GetAppRegistryKey(b);
        if (hAppKey == null)
            return null;
        RegCreateKeyExW(hAppKey, lpszSection, 0u, null, 0u, 983103u, null, &hSectionKey, &dw);
        RegCloseKey(hAppKey);
        return hSectionKey;
    }
    /// <summary>
    /// Frees the app object at exit.
    /// </summary>
    internal static void DestroyTheApp()
    {
        delete(theApp);
        theApp = null;
    }
    // The page helpers below: the program's code shows nothing of their work, so they do nothing.
    internal static void bvq(CMailboxesToAudit* b) { } // work not shown
    internal static void bwa(CMailboxesToAudit* b) { } // work not shown
    internal static void bwc(CMailboxesToAudit* b) { } // work not shown
    internal static void bwf(CMailboxesToAudit* b) { } // work not shown
    internal static void bxh(CObjectsToAudit* b) { } // work not shown
    internal static void bxl(CObjectsToAudit* b) { } // work not shown
    internal static void bxo(CObjectsToAudit* b) { } // work not shown
    internal static void bxu(CObjectsToAudit* b) { } // work not shown
    internal static void byz(CSpObject* b) { } // work not shown
    internal static void bzd(CSpObject* b) { } // work not shown
    internal static void bzf(CSpObject* b) { } // work not shown
    internal static void bzg(CSpObject* b) { } // work not shown
}
