/*
 * Drives the modal wizard and dialogs with scripted console input, then checks their printed state
 * and their raw page fields. Run swaps the console for a reader and writer, so DoModal consumes
 * commands such as next, cancel, check, text, key and click, and its trace can be searched. Wizard
 * creates a sheet in a given mode, and Page and Control reach into its pages and controls by index
 * and id. The later page tests first send several next commands to reach the page under test.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public unsafe class StartTests
{
    static string Run(string input, Func<int> modal)
    {
        StringWriter o = new();
        // Console redirection is process-wide, which is one reason these tests must not run in
        // parallel.
        Console.SetOut(o);
        Console.SetIn(new StringReader(input));
        modal();
        return o.ToString();
    }
    static string Run(CAddModif365Sheet* sheet, string input) => Run(input, () => Module1.DoModal(&sheet->baseCBCGPPropertySheet.baseCPropertySheet));
    static string Run(CDialog* dialog, string input) => Run(input, () => Module1.DoModal(dialog));
    static byte* Page(CAddModif365Sheet* s, int i) => (byte*)s->baseCBCGPPropertySheet.baseCPropertySheet.m_pages[i];
    static Win Control(void* page, int id) => Module1.WindowOf(Module1.GetDlgItem((CWnd*)page, id)->m_hWnd);
    static CAddModif365Sheet* Wizard(int mode)
    {
        CAddModif365Sheet* s = Module1.NewWizard();
        s->m_nMode = mode;
        return s;
    }

    [Fact]
    public void MainOpensTheWizardAndEachDialog()
    {
        // With no arguments, Main opens the wizard on page 0. Each known dialog name returns 2,
        // and an unknown name returns 1.
        Assert.StartsWith("page 0, buttons 0, icon 128", Run("cancel", () => Module1.Main(new string[0])));
        foreach (string name in new[] { "CMainDlg", "CArchiveScheduleMonthly", "CArchiveScheduleWeekly", "CWaitProcess", "CDialogHelpModernAuthSPO", "CSysazoMessageBox" })
            Assert.Equal(2, Module1.Main(new[] { name }));
        Assert.Equal(1, Module1.Main(new[] { "CNone" }));
    }

    [Fact]
    public void OpeningTheWizard()
    {
        CAddModif365Sheet* s = Wizard(0);
        Assert.Contains("1000: check 1", Run(s, ""));
        // The tree window receives seven items, each pairing an index with itself.
        Assert.Equal(Enumerable.Range(0, 7).Select(i => (i, i)), Module1.WindowOf(s->m_tree_wnd.m_hWnd).Items);
        Assert.Equal(0, ((CAddModfication365Dlg*)Page(s, 0))->m_bFromArchive);

        s = Wizard(0);
        // A preset m_bPDBFound checks radio 1001 instead of 1000 and sets the first page's
        // m_bFromArchive.
        s->m_bPDBFound = 1;
        string o = Run(s, "");
        Assert.Contains("1001: check 1", o);
        Assert.DoesNotContain("1000:", o);
        Assert.Equal(1, ((CAddModfication365Dlg*)Page(s, 0))->m_bFromArchive);
    }

    [Fact]
    public void SourceRadiosAndNext()
    {
        CAddModif365Sheet* s = Wizard(0);
        s->m_bPDBFound = 1;
        // Checking 1000 clears both the found flag and m_bFromArchive, and unchecks and disables
        // 1026.
        string o = Run(s, "check 1000 1");
        Assert.Contains("1026: check 0, enabled 0", o);
        Assert.Equal((0, 0), (s->m_bPDBFound, ((CAddModfication365Dlg*)Page(s, 0))->m_bFromArchive));

        s = Wizard(0);
        // Picking 1001 and then moving on sets the found flag, enables 1020 and advances to page
        // 1.
        o = Run(s, "check 1000 1\ncheck 1001 1\nnext");
        Assert.Equal(1, s->m_bPDBFound);
        Assert.Equal(1, Control(Page(s, 0), 1020).Enabled);
        Assert.Contains("page 1,", o);
    }

    [Fact]
    public void EnterAndEscapeAreSwallowed()
    {
        // Enter (13) and Escape (27) are swallowed on both pages, while other keys such as 65 are
        // passed on.
        string o = Run(Wizard(0), "key 13\nkey 27\nkey 65\nnext\nkey 13\nkey 65");
        Assert.Equal(new[] { "key 13 swallowed", "key 27 swallowed", "key 65 passed on", "key 13 swallowed", "key 65 passed on" },
            o.Split('\n').Where(l => l.StartsWith("key")).Select(l => l.Trim()));
    }

    [Fact]
    public void GlobalAdminSavesTextsAndCounts()
    {
        CAddModif365Sheet* s = Wizard(0);
        string o = Run(s, "next\ntext 1050 admin@contoso.com\ntext 1051 x\ntext 1061 y\ntext 1067 z\nnext");
        Assert.Contains("DDX_Text 1050 saves \"admin@contoso.com\"", o);
        Assert.Contains("DDX_Text 1067 saves \"z\"", o);
        // Raw page offsets read the saved admin text handle at 500 and three int fields at 528,
        // 532 and 536, which hold 2, 1 and 1 after these entries.
        Assert.Equal("admin@contoso.com", Module1.Str(*(int*)(Page(s, 1) + 500)));
        Assert.Equal((2, 1, 1), (*(int*)(Page(s, 1) + 528), *(int*)(Page(s, 1) + 532), *(int*)(Page(s, 1) + 536)));
        Assert.Contains("page 2,", o);
        // Cancelling on page 1 ends the run with "cancelled".
        Assert.EndsWith("cancelled\n", Run(Wizard(0), "next\ncancel"));
    }

    [Fact]
    public void ObjectPagesIconsAndNextButtons()
    {
        CAddModif365Sheet* s = Wizard(0);
        string o = Run(s, "next\nnext\nnext\nnext\nnext");
        Assert.Contains("1012: check 0, enabled 1, text \"\", icon 134", o);
        Assert.Contains("1013: check 0, enabled 1, text \"\", icon 135", o);
        Assert.Contains("1063: check 0, enabled 1, text \"\", icon 134", o);
        Assert.Contains("1064: check 0, enabled 1, text \"\", icon 135", o);
        Assert.Contains("1010: check 0, enabled 1, text \"\", icon 134", o);
        Assert.Contains("1011: check 0, enabled 1, text \"\", icon 135", o);
        // Page 4's button 1010 is given fixed text and face colors.
        Assert.Equal((16777215u, 5585964u), (Control(Page(s, 4), 1010).TextColor, Control(Page(s, 4), 1010).FaceColor));
        Assert.Contains("page 3, buttons 3", o);
        Assert.Contains("page 4, buttons 3", o);
        Assert.Contains("page 5, buttons 1", o);

        // Mode 1 changes the button counts shown on pages 3 and 4 but leaves page 5 at 1.
        o = Run(Wizard(1), "next\nnext\nnext\nnext\nnext");
        Assert.Contains("page 3, buttons 0", o);
        Assert.Contains("page 4, buttons 2", o);
        Assert.Contains("page 5, buttons 1", o);
    }

    [Fact]
    public void AuditDatabaseCredentialsAndNext()
    {
        CAddModif365Sheet* s = Wizard(0);
        Run(s, "next\nnext\nnext\nnext\nnext\ncheck 1034 1");
        // Checking 1034 alone leaves 1036 and 1023 disabled and bytes 1844 and 1876 at zero.
        // Adding 1035 enables both controls and sets both bytes.
        Assert.Equal((0, 0), (Control(Page(s, 5), 1036).Enabled, Control(Page(s, 5), 1023).Enabled));
        Assert.Equal((0, 0), (Page(s, 5)[1844], Page(s, 5)[1876]));
        s = Wizard(0);
        string o = Run(s, "next\nnext\nnext\nnext\nnext\ncheck 1034 1\ncheck 1035 1\nnext");
        Assert.Equal((1, 1), (Control(Page(s, 5), 1036).Enabled, Control(Page(s, 5), 1023).Enabled));
        Assert.Equal((1, 1), (Page(s, 5)[1844], Page(s, 5)[1876]));
        Assert.Contains("page 6, buttons 5", o);

        // Mode 2 reports 1 button on page 6, where mode 0 reports 5.
        o = Run(Wizard(2), "next\nnext\nnext\nnext\nnext\nnext");
        Assert.Contains("page 6, buttons 1", o);
    }

    /// <summary>
    /// Runs a fresh wizard six pages forward, then appends the given input, and returns page 6 as
    /// the archive page.
    /// </summary>
    static CArchiveDatabaseInfo* ArchivePage(string input, out string output)
    {
        CAddModif365Sheet* s = Wizard(0);
        output = Run(s, "next\nnext\nnext\nnext\nnext\nnext\n" + input);
        return (CArchiveDatabaseInfo*)Page(s, 6);
    }

    [Fact]
    public void ArchivePageGroupCredentialsScheduleAndNext()
    {
        CArchiveDatabaseInfo* page = ArchivePage("check 1035 1", out _);
        Assert.Equal((1, 1), (page->m_bManualETLScheduler, Control(page, 1036).Enabled));
        page = ArchivePage("check 1035 1\ncheck 1034 1", out _);
        Assert.Equal((0, 0, 0), (page->m_bManualETLScheduler, Control(page, 1036).Enabled, Control(page, 1023).Enabled));
        page = ArchivePage("check 1049 2", out _);
        // Checking 1049 with 2 stores 2 in m_bsettingsFoundInDB, disables 1033 and 1048 and
        // enables 1036.
        Assert.Equal((2, 0, 0, 1), (page->m_bsettingsFoundInDB, Control(page, 1033).Enabled, Control(page, 1048).Enabled, Control(page, 1036).Enabled));
        page = ArchivePage("check 1035 1\ncheck 1049 0", out _);
        Assert.Equal((0, 0), (Control(page, 1036).Enabled, Control(page, 1023).Enabled));
        page = ArchivePage("check 1035 1\ncheck 1049 0\ncheck 1049 1", out _);
        Assert.Equal((1, 1, 1), (Control(page, 1033).Enabled, Control(page, 1048).Enabled, Control(page, 1036).Enabled));

        page = ArchivePage("check 1048 2\ntext 1033 archive-sql\nnext", out string o);
        Assert.Equal(2, page->m_ScheduleFrequency);
        Assert.Equal("archive-sql", Module1.Str(page->m_machine_name_txt.m_pszData));
        // Next on the archive page posts message 1136 to window 0 with lParam 19, and the run then
        // ends with "finished".
        Assert.Contains("message 1136 to window 0: wParam 0, lParam 19", o);
        Assert.EndsWith("finished\n", o);
    }

    [Fact]
    public void ScheduleDialogs()
    {
        CDialog* monthly = Module1.NewDialog("CArchiveScheduleMonthly");
        string o = Run(monthly, "click 1079");
        // Clicking 1079 checks all 31 day boxes with ids 1048 to 1078, and clicking 1080 clears
        // them all.
        Assert.Equal(31, Enumerable.Range(1048, 31).Count(id => Control(monthly, id).Check == 1));
        Run(monthly, "click 1080");
        Assert.Equal(0, Enumerable.Range(1048, 31).Count(id => Control(monthly, id).Check == 1));

        CDialog* weekly = Module1.NewDialog("CArchiveScheduleWeekly");
        Run(weekly, "");
        // The weekly dialog's controls at byte offsets 488 and 1832 are bound to ids 1041 and
        // 1047.
        Assert.Equal(1041, Module1.WindowOf(((CWnd*)((byte*)weekly + 488))->m_hWnd).Id);
        Assert.Equal(1047, Module1.WindowOf(((CWnd*)((byte*)weekly + 1832))->m_hWnd).Id);
    }

    [Fact]
    public void WaitDialogAndMessageBox()
    {
        CDialog* wait = Module1.NewDialog("CWaitProcess");
        Assert.Contains("key 27 swallowed", Run(wait, "key 27"));
        tagMSG move = new tagMSG { message = 0x200, wParam = 13 };
        // A 0x200 message whose wParam equals the Enter code is not swallowed, so
        // PreTranslateMessage returns 0.
        Assert.Equal(0, ((delegate*<void*, tagMSG*, int>)wait->baseCWnd.vptr->PreTranslateMessage)(wait, &move));
        Assert.Equal(1168, Module1.WindowOf(((CWnd*)((byte*)wait + 484))->m_hWnd).Id);

        CDialog* box = Module1.NewDialog("CSysazoMessageBox");
        Module1.WindowOf(Module1.CreateWindow(null, 0, box)).Style = 0x10C80000;
        ((delegate*<void*, void>)box->baseCWnd.vptr->PreSubclassWindow)(box);
        // PreSubclassWindow leaves the window's existing style unchanged.
        Assert.Equal(0x10C80000, Module1.WindowOf(box->m_hWnd).Style);
    }
}
