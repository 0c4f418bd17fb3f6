/*
 * Builds the program's dispatch data and entry point: message maps tie control IDs and window
 * messages to handlers, the GetThisMessageMap functions hand each class its map, and class tables
 * bind each class's virtual functions for New. NewWizard assembles the sheet with its pages in
 * order, NewDialog builds one standalone dialog by class name, and Main chooses between them from
 * the command line and runs the result modally. The tables are static readonly fields, built once
 * and passed as the same pointer to every object of a class.
 */
using System;

internal unsafe partial class Module1
{
    // Message maps.
    static readonly AFX_MSGMAP* s_sourcePageMap = MessageMap(
        ON_BN_CLICKED(1000, (delegate*<CAddModfication365Dlg*, void>)&AddModfication365DlgOnNotFromArchive),
        ON_BN_CLICKED(1001, (delegate*<CAddModfication365Dlg*, void>)&AddModfication365DlgOnFromArchive),
        ON_WM_DRAWITEM((delegate*<CAddModfication365Dlg*, int, tagDRAWITEMSTRUCT*, void>)&AddModfication365DlgOnDrawItem),
        ON_WM_QUERYDRAGICON((delegate*<CAddModfication365Dlg*, HICON__*>)&AddModfication365DlgOnQueryDragIcon));
    /// <summary>
    /// Control IDs are local to a page: 1034 and 1035 appear here and in s_auditDatabasePageMap,
    /// and each map sends them to its own page's handlers.
    /// </summary>
    static readonly AFX_MSGMAP* s_archivePageMap = MessageMap(
        ON_BN_CLICKED(1034, (delegate*<CArchiveDatabaseInfo*, void>)&ArchiveDatabaseInfoDisableCredentials),
        ON_BN_CLICKED(1035, (delegate*<CArchiveDatabaseInfo*, void>)&ArchiveDatabaseInfoEnableCredentials),
        ON_BN_CLICKED(1049, (delegate*<CArchiveDatabaseInfo*, void>)&ArchiveDatabaseInfoOnSettingsFoundInDB),
        ON_BN_CLICKED(1048, (delegate*<CArchiveDatabaseInfo*, void>)&ArchiveDatabaseInfoOnScheduleFrequency));
    static readonly AFX_MSGMAP* s_auditDatabasePageMap = MessageMap(
        ON_BN_CLICKED(1034, (delegate*<CAuditDatabaseInfo*, void>)&AuditDatabaseInfoDisableCredentials),
        ON_BN_CLICKED(1035, (delegate*<CAuditDatabaseInfo*, void>)&AuditDatabaseInfoEnableCredentials));
    /// <summary>
    /// An ON_EN_CHANGE entry fires on every change to the edit control's text, keystroke by
    /// keystroke, so these handlers run many times while the user types; 1050 and 1067 reach two
    /// separate handlers.
    /// </summary>
    static readonly AFX_MSGMAP* s_globalAdminPageMap = MessageMap(
        ON_EN_CHANGE(1050, (delegate*<CGlobalAdminInfo*, void>)&GlobalAdminInfoIncrementFirstCounter),
        ON_EN_CHANGE(1051, (delegate*<CGlobalAdminInfo*, void>)&GlobalAdminInfoIncrementSecondCounter),
        ON_EN_CHANGE(1061, (delegate*<CGlobalAdminInfo*, void>)&GlobalAdminInfoIncrementThirdCounter),
        ON_EN_CHANGE(1067, (delegate*<CGlobalAdminInfo*, void>)&GlobalAdminInfoIncrementFirstCounterAgain));
    /// <summary>
    /// Buttons 1079 and 1080 are the monthly dialog's only handled commands; the weekly dialog gets
    /// the empty map.
    /// </summary>
    static readonly AFX_MSGMAP* s_monthlyScheduleMap = MessageMap(
        ON_BN_CLICKED(1079, (delegate*<CArchiveScheduleMonthly*, void>)&ArchiveScheduleMonthlyCheckAllDays),
        ON_BN_CLICKED(1080, (delegate*<CArchiveScheduleMonthly*, void>)&ArchiveScheduleMonthlyUncheckAllDays));
    /// <summary>
    /// One map with no entries, returned by thirteen classes below, so an entry added here would
    /// reach all of them; a class that needs handlers gets its own map instead.
    /// </summary>
    static readonly AFX_MSGMAP* s_emptyMap = MessageMap();

    internal static AFX_MSGMAP* SysazoMessageBoxGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* SysazoGridCtrlGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* NucleusGridCtrlGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* AddModfication365AppGetThisMessageMap() => s_emptyMap;
    /// <summary>
    /// Only five classes return a map with entries: the source page, the archive page, the monthly
    /// schedule, the audit database page and the global admin page.
    /// </summary>
    internal static AFX_MSGMAP* AddModfication365DlgGetThisMessageMap() => s_sourcePageMap;
    internal static AFX_MSGMAP* AddModif365SheetGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* ArchiveDatabaseInfoGetThisMessageMap() => s_archivePageMap;
    internal static AFX_MSGMAP* ArchiveScheduleMonthlyGetThisMessageMap() => s_monthlyScheduleMap;
    internal static AFX_MSGMAP* ArchiveScheduleWeeklyGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* AuditDatabaseInfoGetThisMessageMap() => s_auditDatabasePageMap;
    internal static AFX_MSGMAP* ChilyGIFGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* DialogHelpModernAuthGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* GlobalAdminInfoGetThisMessageMap() => s_globalAdminPageMap;
    internal static AFX_MSGMAP* MailboxesToAuditGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* MainDlgGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* ObjectsToAuditGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* SpObjectGetThisMessageMap() => s_emptyMap;
    internal static AFX_MSGMAP* WaitProcessGetThisMessageMap() => s_emptyMap;

    // Class tables.
    static readonly CWndVtbl* s_sheetTable = ClassTable((delegate*<CAddModif365Sheet*, AFX_MSGMAP*>)&AddModif365SheetGetMessageMap,
        initNavigationControl: (delegate*<CAddModif365Sheet*, CWnd*>)&AddModif365SheetInitNavigationControl);
    /// <summary>
    /// After the map getter the arguments are positional: DoDataExchange, OnInitDialog,
    /// PreTranslateMessage, OnWizardNext, then OnCancel; the source page fills the first five.
    /// </summary>
    static readonly CWndVtbl* s_sourcePageTable = ClassTable((delegate*<CAddModfication365Dlg*, AFX_MSGMAP*>)&AddModfication365DlgGetMessageMap,
        (delegate*<CAddModfication365Dlg*, CDataExchange*, void>)&AddModfication365DlgDoDataExchange,
        (delegate*<CAddModfication365Dlg*, int>)&AddModfication365DlgOnInitDialog,
        (delegate*<CAddModfication365Dlg*, tagMSG*, int>)&AddModfication365DlgPreTranslateMessage,
        (delegate*<CAddModfication365Dlg*, int>)&AddModfication365DlgOnWizardNext);
    /// <summary>
    /// null holds the OnInitDialog slot so the later functions stay in place; this page is the only
    /// one that binds a sixth slot, OnCancel.
    /// </summary>
    static readonly CWndVtbl* s_globalAdminPageTable = ClassTable((delegate*<CGlobalAdminInfo*, AFX_MSGMAP*>)&GlobalAdminInfoGetMessageMap,
        (delegate*<CGlobalAdminInfo*, CDataExchange*, void>)&GlobalAdminInfoDoDataExchange, null,
        (delegate*<CGlobalAdminInfo*, tagMSG*, int>)&GlobalAdminInfoPreTranslateMessage,
        (delegate*<CGlobalAdminInfo*, int>)&GlobalAdminInfoOnWizardNext,
        (delegate*<CGlobalAdminInfo*, void>)&GlobalAdminInfoOnCancel);
    static readonly CWndVtbl* s_objectsPageTable = ClassTable((delegate*<CObjectsToAudit*, AFX_MSGMAP*>)&ObjectsToAuditGetMessageMap,
        (delegate*<CObjectsToAudit*, CDataExchange*, void>)&ObjectsToAuditDoDataExchange,
        (delegate*<CObjectsToAudit*, int>)&ObjectsToAuditOnInitDialog,
        (delegate*<CObjectsToAudit*, tagMSG*, int>)&ObjectsToAuditPreTranslateMessage,
        (delegate*<CObjectsToAudit*, int>)&ObjectsToAuditOnWizardNext);
    /// <summary>
    /// Here null skips PreTranslateMessage instead, so this page has OnInitDialog and OnWizardNext
    /// but no pre-translation of its own.
    /// </summary>
    static readonly CWndVtbl* s_spObjectPageTable = ClassTable((delegate*<CSpObject*, AFX_MSGMAP*>)&SpObjectGetMessageMap,
        (delegate*<CSpObject*, CDataExchange*, void>)&SpObjectDoDataExchange,
        (delegate*<CSpObject*, int>)&SpObjectOnInitDialog, null,
        (delegate*<CSpObject*, int>)&SpObjectOnWizardNext);
    static readonly CWndVtbl* s_mailboxesPageTable = ClassTable((delegate*<CMailboxesToAudit*, AFX_MSGMAP*>)&MailboxesToAuditGetMessageMap,
        (delegate*<CMailboxesToAudit*, CDataExchange*, void>)&MailboxesToAuditDoDataExchange,
        (delegate*<CMailboxesToAudit*, int>)&MailboxesToAuditOnInitDialog,
        (delegate*<CMailboxesToAudit*, tagMSG*, int>)&MailboxesToAuditPreTranslateMessage,
        (delegate*<CMailboxesToAudit*, int>)&MailboxesToAuditOnWizardNext);
    static readonly CWndVtbl* s_auditDatabasePageTable = ClassTable((delegate*<CAuditDatabaseInfo*, AFX_MSGMAP*>)&AuditDatabaseInfoGetMessageMap,
        (delegate*<CAuditDatabaseInfo*, CDataExchange*, void>)&AuditDatabaseInfoDoDataExchange, null,
        (delegate*<CAuditDatabaseInfo*, tagMSG*, int>)&AuditDatabaseInfoPreTranslateMessage,
        (delegate*<CAuditDatabaseInfo*, int>)&AuditDatabaseInfoOnWizardNext);
    static readonly CWndVtbl* s_archivePageTable = ClassTable((delegate*<CArchiveDatabaseInfo*, AFX_MSGMAP*>)&ArchiveDatabaseInfoGetMessageMap,
        (delegate*<CArchiveDatabaseInfo*, CDataExchange*, void>)&ArchiveDatabaseInfoDoDataExchange, null,
        (delegate*<CArchiveDatabaseInfo*, tagMSG*, int>)&ArchiveDatabaseInfoPreTranslateMessage,
        (delegate*<CArchiveDatabaseInfo*, int>)&ArchiveDatabaseInfoOnWizardNext);
    /// <summary>
    /// Only the map getter and DoDataExchange are bound; every later slot is left out.
    /// </summary>
    static readonly CWndVtbl* s_mainDlgTable = ClassTable((delegate*<CMainDlg*, AFX_MSGMAP*>)&MainDlgGetMessageMap,
        (delegate*<CMainDlg*, CDataExchange*, void>)&MainDlgDoDataExchange);
    static readonly CWndVtbl* s_monthlyScheduleTable = ClassTable((delegate*<CArchiveScheduleMonthly*, AFX_MSGMAP*>)&ArchiveScheduleMonthlyGetMessageMap,
        (delegate*<CArchiveScheduleMonthly*, CDataExchange*, void>)&ArchiveScheduleMonthlyDoDataExchange);
    static readonly CWndVtbl* s_weeklyScheduleTable = ClassTable((delegate*<CArchiveScheduleWeekly*, AFX_MSGMAP*>)&ArchiveScheduleWeeklyGetMessageMap,
        (delegate*<CArchiveScheduleWeekly*, CDataExchange*, void>)&ArchiveScheduleWeeklyDoDataExchange);
    /// <summary>
    /// OnInitDialog is skipped with null so PreTranslateMessage lands in its own slot.
    /// </summary>
    static readonly CWndVtbl* s_waitProcessTable = ClassTable((delegate*<CWaitProcess*, AFX_MSGMAP*>)&WaitProcessGetMessageMap,
        (delegate*<CWaitProcess*, CDataExchange*, void>)&WaitProcessDoDataExchange, null,
        (delegate*<CWaitProcess*, tagMSG*, int>)&WaitProcessPreTranslateMessage);
    static readonly CWndVtbl* s_helpModernAuthTable = ClassTable((delegate*<CDialogHelpModernAuthSPO*, AFX_MSGMAP*>)&DialogHelpModernAuthGetMessageMap,
        (delegate*<CDialogHelpModernAuthSPO*, CDataExchange*, void>)&DialogHelpModernAuthDoDataExchange);
    /// <summary>
    /// Named arguments reach slots past the positional ones: the message box binds only
    /// PreSubclassWindow, as the sheet binds only InitNavigationControl.
    /// </summary>
    static readonly CWndVtbl* s_messageBoxTable = ClassTable((delegate*<CSysazoMessageBox*, AFX_MSGMAP*>)&SysazoMessageBoxGetMessageMap,
        preSubclassWindow: (delegate*<CSysazoMessageBox*, void>)&SysazoMessageBoxPreSubclassWindow);

    /// <summary>The wizard: the sheet and its seven pages, in order.</summary>
    internal static CAddModif365Sheet* NewWizard()
    {
        CAddModif365Sheet* sheet = New<CAddModif365Sheet>(s_sheetTable);
        CPropertySheet* s = &sheet->baseCBCGPPropertySheet.baseCPropertySheet;
        // The AddPage order is the order the wizard shows its pages; only the source page passes
        // through ConstructAddModfication365Dlg first, which loads its icon.
        AddPage(s, ConstructAddModfication365Dlg(New<CAddModfication365Dlg>(s_sourcePageTable)));
        AddPage(s, New<CGlobalAdminInfo>(s_globalAdminPageTable));
        AddPage(s, New<CObjectsToAudit>(s_objectsPageTable));
        AddPage(s, New<CSpObject>(s_spObjectPageTable));
        AddPage(s, New<CMailboxesToAudit>(s_mailboxesPageTable));
        AddPage(s, New<CAuditDatabaseInfo>(s_auditDatabasePageTable));
        AddPage(s, New<CArchiveDatabaseInfo>(s_archivePageTable));
        return sheet;
    }
    /// <summary>A dialog by its class name, or null for a name that is not one.</summary>
    internal static CDialog* NewDialog(string name) => name switch
    {
        "CMainDlg" => (CDialog*)New<CMainDlg>(s_mainDlgTable),
        "CArchiveScheduleMonthly" => (CDialog*)New<CArchiveScheduleMonthly>(s_monthlyScheduleTable),
        "CArchiveScheduleWeekly" => (CDialog*)New<CArchiveScheduleWeekly>(s_weeklyScheduleTable),
        "CWaitProcess" => (CDialog*)New<CWaitProcess>(s_waitProcessTable),
        "CDialogHelpModernAuthSPO" => (CDialog*)New<CDialogHelpModernAuthSPO>(s_helpModernAuthTable),
        "CSysazoMessageBox" => (CDialog*)New<CSysazoMessageBox>(s_messageBoxTable),
        _ => null,
    };

    /// <summary>
    /// InitInstance: creates the app, then runs the wizard, or the dialog the first argument names.
    /// </summary>
    internal static int Main(string[] args)
    {
        // theApp is created before any window, with no class table, and stays for the whole run;
        // DestroyTheApp frees it.
        theApp = New<CAddModfication365App>(null);
        RegisterStaticDestructor();
        // With no argument the wizard runs, and its DoModal result becomes the process exit code.
        if (args.Length == 0)
            return DoModal(&NewWizard()->baseCBCGPPropertySheet.baseCPropertySheet);
        // Only args[0] is read and later arguments are ignored; NewDialog's switch compares names
        // case-sensitively, so "cmaindlg" gives null.
        CDialog* dialog = NewDialog(args[0]);
        if (dialog == null)
        {
            // An unknown name prints to standard error and exits with 1 before any window exists;
            // "CAddModif365Sheet" lands here too, because the sheet is built only by NewWizard.
            Console.Error.WriteLine($"no dialog named {args[0]}");
            return 1;
        }
        // The dialog's DoModal result is returned as the exit code, as for the wizard.
        return DoModal(dialog);
    }
}
