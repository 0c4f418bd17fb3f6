/*
 * Lays out the program's window and control classes as structs with fixed byte offsets, so a
 * pointer to one can be passed to code written for its base: each struct that embeds a base keeps
 * it at offset 0. NewWizard, NewDialog and Main build the pages, dialogs and app through New with
 * a class table, and the helpers in Module1 reach the GIF read position, grid state and registry
 * names only through these offsets. Two bases declared at one offset are two views of the same
 * bytes, not two copies.
 */
using System.Runtime.InteropServices;

/// <summary>
/// The size ends exactly at the last field: m_bPDBFound at 23900 plus its 4 bytes is 23904.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 23904)]
internal unsafe struct CAddModif365Sheet
{
    [FieldOffset(0)] internal CBCGPPropertySheet baseCBCGPPropertySheet;
    /// <summary>
    /// m_hWnd lies at offset 32, inside the base sheet's bytes (the tree control starts only at
    /// 120), so it names part of the base rather than adding storage.
    /// </summary>
    [FieldOffset(32)] internal HWND__* m_hWnd;
    [FieldOffset(120)] internal CTreeCtrl m_tree_wnd;
    [FieldOffset(23892)] internal int m_nMode;
    [FieldOffset(23900)] internal int m_bPDBFound;
}

[StructLayout(LayoutKind.Explicit, Size = 728)]
internal unsafe struct CAddModfication365Dlg
{
    /// <summary>
    /// Both bases sit at offset 0 and overlay each other; AddModfication365DlgEnableControls passes
    /// &amp;baseCPropertyPage to GetDlgItem, so the page's controls are found through this view.
    /// </summary>
    [FieldOffset(0)] internal CPropertyPage baseCPropertyPage;
    [FieldOffset(0)] internal CBCGPPropertyPage baseCBCGPPropertyPage;
    [FieldOffset(496)] internal CWnd m_propList;
    [FieldOffset(536)] internal CBCGPButton m_page_managebtn;
    [FieldOffset(712)] internal HICON__* m_hIcon;
    [FieldOffset(720)] internal int m_bFromArchive;
}

[StructLayout(LayoutKind.Explicit, Size = 3824)]
internal struct CGlobalAdminInfo { [FieldOffset(0)] internal CBCGPPropertyPage baseCBCGPPropertyPage; }

[StructLayout(LayoutKind.Explicit, Size = 4440)]
internal struct CObjectsToAudit { [FieldOffset(0)] internal CBCGPPropertyPage baseCBCGPPropertyPage; }

[StructLayout(LayoutKind.Explicit, Size = 13388)]
internal struct CSpObject { [FieldOffset(0)] internal CBCGPPropertyPage baseCBCGPPropertyPage; }

[StructLayout(LayoutKind.Explicit, Size = 18744)]
internal struct CMailboxesToAudit { [FieldOffset(0)] internal CBCGPPropertyPage baseCBCGPPropertyPage; }

[StructLayout(LayoutKind.Explicit, Size = 1888)]
internal struct CAuditDatabaseInfo { [FieldOffset(0)] internal CBCGPPropertyPage baseCBCGPPropertyPage; }

[StructLayout(LayoutKind.Explicit, Size = 752)]
internal struct CArchiveDatabaseInfo
{
    [FieldOffset(0)] internal CPropertyPage baseCPropertyPage;
    [FieldOffset(0)] internal CBCGPPropertyPage baseCBCGPPropertyPage;
    [FieldOffset(496)] internal CBCGPComboBox ftpInfoCombo;
    [FieldOffset(536)] internal CBCGPComboBox m_tstatusinfobybtns;
    [FieldOffset(576)] internal CWnd m_port_txtBox;
    /// <summary>
    /// The strings follow each other 4 bytes apart because each holds a handle number, not
    /// characters; the string helpers resolve or free m_pszData through that handle, and 0 reads as
    /// the shared empty string.
    /// </summary>
    [FieldOffset(616)] internal ATL.CStringT m_machine_name_txt;
    [FieldOffset(620)] internal ATL.CStringT m_uname_txt;
    [FieldOffset(624)] internal ATL.CStringT m_pwd;
    [FieldOffset(628)] internal ATL.CStringT m_ftp_info_cmb;
    [FieldOffset(632)] internal ATL.CStringT m_port_no;
    [FieldOffset(636)] internal ATL.CStringT m_remote_folder_txt;
    [FieldOffset(640)] internal ATL.CStringT m_schedule_info_msg;
    [FieldOffset(644)] internal int m_bManualETLScheduler;
    [FieldOffset(648)] internal int m_bsettingsFoundInDB;
    [FieldOffset(652)] internal int m_ScheduleFrequency;
}

[StructLayout(LayoutKind.Explicit, Size = 564)]
internal struct CArchiveScheduleMonthly
{
    [FieldOffset(0)] internal CBCGPDialog baseCBCGPDialog;
    [FieldOffset(484)] internal CBCGPComboBox m_mthHourCtrl;
    [FieldOffset(524)] internal CBCGPComboBox m_day_number_msg;
}

[StructLayout(LayoutKind.Explicit, Size = 1872)]
internal struct CArchiveScheduleWeekly { [FieldOffset(0)] internal CBCGPDialog baseCBCGPDialog; }

[StructLayout(LayoutKind.Explicit, Size = 704)]
internal struct CWaitProcess { [FieldOffset(0)] internal CBCGPDialog baseCBCGPDialog; }

internal struct CDialogHelpModernAuthSPO { internal CBCGPDialog baseCBCGPDialog; }
internal struct CMainDlg { internal CBCGPDialog baseCBCGPDialog; }
internal struct CBanner { internal CBCGPDialog baseCBCGPDialog; }
internal struct CButtonCheckEx { internal CBCGPButton baseCBCGPButton; }

[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CSysazoMessageBox { [FieldOffset(0)] internal CBCGPDialog baseCBCGPDialog; [FieldOffset(32)] internal HWND__* m_hWnd; }

/// <summary>An animated GIF control: the raw data (a handle) at 216, its size at 148, the read position at 152.</summary>
[StructLayout(LayoutKind.Explicit, Size = 220)]
internal struct CChilyGIF
{
    [FieldOffset(0)] internal CWnd baseCWnd;
    /// <summary>
    /// GetNextBlock treats any read position outside 0 to m_nDataSize - 1 as BLOCK_UNKNOWN, and
    /// GetNextBlockLen returns 0 for a block running past this size, so it bounds every read of the
    /// raw data.
    /// </summary>
    [FieldOffset(148)] internal int m_nDataSize;
    [FieldOffset(152)] internal int m_nCurrOffset;
    /// <summary>
    /// StopAnimation sets m_bExitThread, which AnimationLoop checks before each block, and returns
    /// only once m_bPlaying is 0.
    /// </summary>
    [FieldOffset(164)] internal int m_bPlaying;
    [FieldOffset(168)] internal int m_bExitThread;
    [FieldOffset(200)] internal int m_hThread;
    [FieldOffset(216)] internal int m_pRawData;

    /// <summary>
    /// GetNextBlock maps byte 0x2C to BLOCK_IMAGE, 0x3B to BLOCK_TRAILER and 0x21 plus a label byte
    /// to the four extensions; GetNextBlockLen sizes every other known value as an extension with a
    /// 2-byte introducer.
    /// </summary>
    internal enum GIFBlockTypes { BLOCK_UNKNOWN, BLOCK_APPEXT, BLOCK_COMMEXT, BLOCK_CONTROLEXT, BLOCK_PLAINTEXT, BLOCK_IMAGE, BLOCK_TRAILER }
}

[StructLayout(LayoutKind.Explicit, Size = 88)]
internal unsafe struct CNucleusGridCtrl
{
    [FieldOffset(0)] internal CBCGPGridCtrl baseCBCGPGridCtrl;
    [FieldOffset(64)] internal HWND__* m_hCommandWndGridCtrl;
    [FieldOffset(72)] internal CBCGPGridRow* m_hPreSelectedRow;
    [FieldOffset(80)] internal int m_nMouseMode;
    [FieldOffset(84)] internal int m_hInPlaceNW_HWND;
}

[StructLayout(LayoutKind.Explicit, Size = 88)]
internal unsafe struct CSysazoGridCtrl
{
    /// <summary>
    /// Same size and field offsets as CNucleusGridCtrl, so the four fields below alias those inside
    /// baseCNucleusGridCtrl: writing one name changes the other.
    /// </summary>
    [FieldOffset(0)] internal CNucleusGridCtrl baseCNucleusGridCtrl;
    [FieldOffset(0)] internal CBCGPGridCtrl baseCBCGPGridCtrl;
    [FieldOffset(64)] internal HWND__* m_hCommandWndGridCtrl;
    [FieldOffset(72)] internal CBCGPGridRow* m_hPreSelectedRow;
    [FieldOffset(80)] internal int m_nMouseMode;
    [FieldOffset(84)] internal int m_hInPlaceNW_HWND;
}

[StructLayout(LayoutKind.Explicit, Size = 1540)]
internal struct CBCGPGridClassSelection
{
    [FieldOffset(0)] internal CBCGPGridCtrl baseCBCGPGridCtrl;
    [FieldOffset(1532)] internal CBCGPGridColumnsInfo m_ColumnsInfo;
}
internal struct CBCGPClassGridCheckItem { internal CBCGPGridCheckItem baseCBCGPGridCheckItem; }

/// <summary>Field 4: the registry key (company) and field 8: the profile name, both string handles; a nonzero field 4 selects the registry.</summary>
internal struct CRegistryHandling { internal int m_hKey; internal int m_pszRegistryKey; internal int m_pszProfileName; }
internal struct CWebHookHandler { }

[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct CSysazoVisualManager
{
    [FieldOffset(0)] internal CBCGPVisualManagerVS2012 baseCBCGPVisualManagerVS2012;
    [FieldOffset(0)] internal CBCGPVisualManager2013 baseCBCGPVisualManager2013;
}

internal struct CAddModfication365App { internal CWinApp baseCWinApp; }
