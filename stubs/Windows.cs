// Stand-in for the host's windowing: user32 windows and messages, MFC's CWnd, CDialog and
// CPropertySheet machinery and the BCGControlBar controls the program calls. Windows live in a table,
// not on a screen; the modal loop reads the user's input from standard input (see the README).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>One window of the stand-in's table.</summary>
internal sealed class Win
{
    internal int Parent, Id, Check, Enabled = 1, Style, Sel = -1;
    internal string Text = "";
    internal nint Obj, Temp, Icon;
    internal uint TextColor, FaceColor;
    internal readonly List<(int Image, int Selected)> Items = new();
}

/// <summary>An icon handle names its resource id; there are no icon images here.</summary>
internal sealed record Icon(int Id);

internal unsafe partial class Module1
{
    /// <summary>The one handle table: windows, strings, memory blocks, icons and registry keys. Handle 1 is HKEY_CURRENT_USER.</summary>
    internal static readonly List<object> Handles = new() { null, new RegKey() };
    static readonly Queue<(nint hWnd, uint msg, nuint wParam, nint lParam)> s_posted = new();
    static readonly Dictionary<string, nint> s_classes = new();
    static readonly AFX_MODULE_STATE* s_moduleState = New<AFX_MODULE_STATE>(null);
    static int s_modalResult;
    const uint AfxSig_vv = 1, AfxSig_vis = 2, AfxSig_hv = 3;

    internal static int NewHandle(object o) { Handles.Add(o); return Handles.Count - 1; }
    internal static void* Ptr(uint h) => h == 0 ? null : (void*)(nint)Handles[(int)h];
    internal static Win WindowOf(HWND__* h) => Handles[(int)h] as Win;
    internal static void FreeHandle(uint h)
    {
        if (Handles[(int)h] is nint p) NativeMemory.Free((void*)p);
        Handles[(int)h] = null;
    }
    internal static int NewString(string s)
    {
        if (s.Length == 0) return 0;
        char* p = (char*)NativeMemory.AllocZeroed((nuint)(s.Length + 1) * 2);
        s.CopyTo(new Span<char>(p, s.Length));
        return NewHandle((nint)p);
    }
    internal static string Str(int h) => h == 0 ? "" : new string((char*)Ptr((uint)h));

    /// <summary>Allocates a zeroed object of its struct's size and gives it its class table.</summary>
    internal static T* New<T>(CWndVtbl* vt) where T : unmanaged
    {
        T* p = (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
        if (vt != null) *(CWndVtbl**)p = vt;
        return p;
    }
    internal static CWndVtbl* ClassTable(void* getMessageMap, void* doDataExchange = null, void* onInitDialog = null, void* preTranslateMessage = null,
        void* onWizardNext = null, void* onCancel = null, void* preSubclassWindow = null, void* initNavigationControl = null)
    {
        CWndVtbl* vt = New<CWndVtbl>(null);
        *vt = new CWndVtbl { GetMessageMap = getMessageMap, DoDataExchange = doDataExchange, OnInitDialog = onInitDialog, PreTranslateMessage = preTranslateMessage,
            OnWizardNext = onWizardNext, OnCancel = onCancel, PreSubclassWindow = preSubclassWindow, InitNavigationControl = initNavigationControl };
        return vt;
    }
    static CWndVtbl ClassTableOf(void* obj) => ((CWnd*)obj)->vptr == null ? default : *((CWnd*)obj)->vptr;

    internal static AFX_MSGMAP_ENTRY ON_BN_CLICKED(uint id, void* pfn) => new() { nMessage = 273, nID = id, nLastID = id, nSig = AfxSig_vv, pfn = pfn };
    internal static AFX_MSGMAP_ENTRY ON_EN_CHANGE(uint id, void* pfn) => new() { nMessage = 273, nCode = 768, nID = id, nLastID = id, nSig = AfxSig_vv, pfn = pfn };
    internal static AFX_MSGMAP_ENTRY ON_WM_DRAWITEM(void* pfn) => new() { nMessage = 43, nSig = AfxSig_vis, pfn = pfn };
    internal static AFX_MSGMAP_ENTRY ON_WM_QUERYDRAGICON(void* pfn) => new() { nMessage = 55, nSig = AfxSig_hv, pfn = pfn };
    internal static AFX_MSGMAP* MessageMap(params AFX_MSGMAP_ENTRY[] entries)
    {
        AFX_MSGMAP* map = New<AFX_MSGMAP>(null);
        map->lpEntries = (AFX_MSGMAP_ENTRY*)NativeMemory.AllocZeroed((nuint)((entries.Length + 1) * sizeof(AFX_MSGMAP_ENTRY)));
        entries.CopyTo(new Span<AFX_MSGMAP_ENTRY>(map->lpEntries, entries.Length));
        return map;
    }

    internal static HWND__* CreateWindow(HWND__* parent, int id, void* obj)
    {
        HWND__* h = (HWND__*)NewHandle(new Win { Parent = (int)parent, Id = id, Obj = (nint)obj });
        if (obj != null) ((CWnd*)obj)->m_hWnd = h;
        return h;
    }
    /// <summary>CWnd::GetDlgItem: the child with that id, made on first use (there are no dialog templates).</summary>
    internal static CWnd* GetDlgItem<T>(T* b, int nID) where T : unmanaged
    {
        int parent = (int)((CWnd*)b)->m_hWnd;
        for (int i = 1; i < Handles.Count; i++)
            if (Handles[i] is Win w && w.Parent == parent && w.Id == nID)
                return FromHandle((HWND__*)i);
        return FromHandle(CreateWindow((HWND__*)parent, nID, null));
    }
    /// <summary>CWnd::FromHandle: the attached object, else a temporary CWnd for the handle.</summary>
    internal static CWnd* FromHandle(HWND__* h)
    {
        Win w = WindowOf(h);
        if (w == null) return null;
        if (w.Obj != 0) return (CWnd*)w.Obj;
        if (w.Temp == 0) ((CWnd*)(w.Temp = (nint)New<CWnd>(null)))->m_hWnd = h;
        return (CWnd*)w.Temp;
    }
    internal static HWND__* GetParent(HWND__* hWnd) => (HWND__*)(WindowOf(hWnd)?.Parent ?? 0);
    internal static HWND__* GetParent(int hWnd) => GetParent((HWND__*)hWnd);
    /// <summary>
    /// Only the style index (-16) is kept; any other index gives 0 here, while user32 returns that
    /// index's data.
    /// </summary>
    internal static HWND__* WindowFromPoint(tagPOINT pt) => null; // no window has a position here
    internal static int EnableWindow(HWND__* hWnd, int bEnable)
    {
        Win w = WindowOf(hWnd);
        int wasDisabled = w.Enabled == 0 ? 1 : 0;
        w.Enabled = bEnable != 0 ? 1 : 0;
        return wasDisabled;
    }
    internal static int EnableWindow(CWnd* b, int bEnable) => EnableWindow(b->m_hWnd, bEnable);
    internal static int GetWindowLongW(HWND__* hWnd, int nIndex) => nIndex == -16 ? WindowOf(hWnd).Style : 0;
    internal static int SetWindowLongW(HWND__* hWnd, int nIndex, int dwNewLong)
    {
        int old = GetWindowLongW(hWnd, nIndex);
        if (nIndex == -16) WindowOf(hWnd).Style = dwNewLong;
        return old;
    }
    internal static void DestroyWnd(CWnd* b)
    {
        if (b->m_hWnd != null) Handles[(int)b->m_hWnd] = null;
        b->m_hWnd = null;
    }
    internal static void DestroyBCGPDialog(CBCGPDialog* b) => DestroyWnd((CWnd*)b);

    internal static int SendMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam) => (int)Send(hWnd, Msg, wParam, lParam);
    internal static int SendMessageW(int hWnd, uint Msg, uint wParam, int lParam) => (int)Send((HWND__*)hWnd, Msg, wParam, lParam);
    internal static int SendMessageW(HWND__* hWnd, uint Msg, void* wParam, int lParam) => (int)Send(hWnd, Msg, (nuint)wParam, lParam);
    internal static int SendMessageW<T>(HWND__* hWnd, uint Msg, uint wParam, T* lParam) where T : unmanaged => (int)Send(hWnd, Msg, wParam, (nint)lParam);
    /// <summary>
    /// Always queues the message and returns 1, even for a handle that names no window, where
    /// user32 fails. The queue is drained only inside RunModal.
    /// </summary>
    internal static int PostMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        s_posted.Enqueue(((nint)hWnd, Msg, wParam, lParam));
        return 1;
    }
    internal static int DispatchMessageW(tagMSG* lpMsg) => (int)Send((HWND__*)lpMsg->hwnd, lpMsg->message, lpMsg->wParam, lpMsg->lParam);

    static nint Send(HWND__* hWnd, uint msg, nuint wParam, nint lParam)
    {
        Win w = WindowOf(hWnd);
        if (w == null) return 0;
        switch (msg)
        {
            case 240: return w.Check;
            case 241: w.Check = (int)wParam; return 0;
            case 327: return w.Sel;
            case 48: return 0;
            case 128: w.Icon = lParam; return 0;
            case 4362: // TVM_GETNEXTITEM: 5 the first visible item, 6 the one after lParam; items are 1, 2, ...
                int next = wParam == 5 ? 1 : (int)lParam + 1;
                return next <= w.Items.Count ? next : 0;
        }
        uint id = msg == 273 ? (uint)wParam & 0xFFFF : 0, code = msg == 273 ? (uint)wParam >> 16 : 0;
        void* getMap = w.Obj == 0 ? null : ClassTableOf((void*)w.Obj).GetMessageMap;
        if (getMap != null)
            for (AFX_MSGMAP_ENTRY* e = ((delegate*<void*, AFX_MSGMAP*>)getMap)((void*)w.Obj)->lpEntries; e->nSig != 0; e++)
                if (e->nMessage == msg && e->nCode == code && e->nID <= id && id <= e->nLastID)
                    switch (e->nSig)
                    {
                        case AfxSig_vis: ((delegate*<void*, int, void*, void>)e->pfn)((void*)w.Obj, (int)wParam, (void*)lParam); return 1;
                        case AfxSig_hv: return (nint)((delegate*<void*, void*>)e->pfn)((void*)w.Obj);
                        default: ((delegate*<void*, void>)e->pfn)((void*)w.Obj); return 0;
                    }
        // A message with no handler is printed and gives 0, where Windows would pass it to the
        // default window procedure.
        Console.WriteLine($"message {msg} to window {w.Id}: wParam {wParam}, lParam {lParam}");
        return 0;
    }

    internal static void DDX_Control<T>(CDataExchange* pDX, int nIDC, T* rControl) where T : unmanaged
    {
        CWnd* control = (CWnd*)rControl;
        if (control->m_hWnd != null) return;
        control->m_hWnd = GetDlgItem(pDX->m_pDlgWnd, nIDC)->m_hWnd;
        WindowOf(control->m_hWnd).Obj = (nint)control;
    }
    internal static void DDX_Text(CDataExchange* pDX, int nIDC, ATL.CStringT* value)
    {
        Win w = WindowOf(GetDlgItem(pDX->m_pDlgWnd, nIDC)->m_hWnd);
        if (pDX->m_bSaveAndValidate == 0)
        {
            w.Text = Str(value->m_pszData);
            return;
        }
        DestroyString(value);
        value->m_pszData = NewString(w.Text);
        Console.WriteLine($"DDX_Text {nIDC} saves \"{w.Text}\"");
    }
    internal static void DDX_CBString(CDataExchange* pDX, int nIDC, ATL.CStringT* value) => DDX_Text(pDX, nIDC, value);
    static void UpdateData(void* obj, int bSaveAndValidate)
    {
        CDataExchange dx = new() { m_bSaveAndValidate = bSaveAndValidate, m_pDlgWnd = (CWnd*)obj };
        void* ddx = ClassTableOf(obj).DoDataExchange;
        if (ddx != null) ((delegate*<void*, CDataExchange*, void>)ddx)(obj, &dx);
    }

    // Base class behaviour the program falls back on.
    internal static int BCGPPropertyPageOnInitDialog(CBCGPPropertyPage* b) { UpdateData(b, 0); return 1; }
    internal static int PropertyPageOnWizardNext(CPropertyPage* b) => 0;
    internal static int BCGPPropertyPageOnWizardNext(CBCGPPropertyPage* b) => 0;
    internal static int BCGPPropertyPagePreTranslateMessage(CBCGPPropertyPage* b, tagMSG* pMsg) => 0;
    internal static int BCGPDialogPreTranslateMessage(CBCGPDialog* b, tagMSG* pMsg) => 0;
    internal static int BCGPGridCtrlPreTranslateMessage(CBCGPGridCtrl* b, tagMSG* pMsg) => 0;
    internal static void PropertyPageOnCancel(CPropertyPage* b) => s_modalResult = 2;
    /// <summary>
    /// Does nothing here, while in MFC it enables or disables the sheet's Apply button.
    /// </summary>
    internal static void SetModified(CPropertyPage* b, int bChanged) { }
    internal static void PropertyPageOnDrawItem(CPropertyPage* b, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct) { }
    internal static void WndPreSubclassWindow(CWnd* b) { }
    /// <summary>
    /// Only stores the flags, while MFC sends them to the sheet window, which shows the matching
    /// buttons.
    /// </summary>
    internal static void SetWizardButtons(CPropertySheet* b, int dwFlags) => b->m_nWizButtons = dwFlags;
    /// <summary>
    /// Ignores the template name and always returns 1, while MFC's Create returns 0 when the
    /// template cannot be loaded.
    /// </summary>
    internal static int DialogCreate(CDialog* b, char* lpszTemplateName, CWnd* pParentWnd)
    {
        CreateDialogWindow(b, pParentWnd == null ? null : pParentWnd->m_hWnd);
        return 1;
    }
    static void CreateDialogWindow(void* obj, HWND__* parent)
    {
        CreateWindow(parent, 0, obj);
        CWndVtbl vt = ClassTableOf(obj);
        if (vt.PreSubclassWindow != null) ((delegate*<void*, void>)vt.PreSubclassWindow)(obj);
        if (vt.OnInitDialog != null) ((delegate*<void*, int>)vt.OnInitDialog)(obj);
        else BCGPPropertyPageOnInitDialog((CBCGPPropertyPage*)obj);
    }

    static CRuntimeClass* RuntimeClass(string name)
    {
        if (!s_classes.TryGetValue(name, out nint p))
            ((CRuntimeClass*)(s_classes[name] = p = (nint)New<CRuntimeClass>(null)))->m_lpszClassName = NewString(name);
        return (CRuntimeClass*)p;
    }
    internal static CRuntimeClass* BCGPDialogGetThisClass() => RuntimeClass("CBCGPDialog");
    internal static CRuntimeClass* BCGPPropertyPageGetThisClass() => RuntimeClass("CBCGPPropertyPage");
    internal static CRuntimeClass* DialogGetThisClass() => RuntimeClass("CDialog");
    internal static CRuntimeClass* BCGPPropertySheetGetThisClass() => RuntimeClass("CBCGPPropertySheet");
    internal static CRuntimeClass* BCGPVisualManager2013GetThisClass() => RuntimeClass("CBCGPVisualManager2013");
    internal static CRuntimeClass* BCGPGridCtrlGetThisClass() => RuntimeClass("CBCGPGridCtrl");

    internal static AFX_MODULE_STATE* AfxGetModuleState() => s_moduleState;
    /// <summary>
    /// Ignores the instance, type, size and flags and never fails, while user32's LoadImage returns
    /// null for a missing resource.
    /// </summary>
    internal static void* LoadImageW(int hInst, int name, uint type, int cx, int cy, uint fuLoad) => (void*)NewHandle(new Icon(name));
    static int IconId(nint h) => h != 0 && Handles[(int)h] is Icon icon ? icon.Id : 0;

    // BCGControlBar controls.
    internal static void SetImage(CBCGPButton* b, HICON__* hIcon, int bAutoDestroy, HICON__* hIconHot, nint hIconDisabled, int bAlphaBlend) => WindowOf(b->m_hWnd).Icon = (nint)hIcon;
    internal static void SetTextColor(CBCGPButton* b, uint clrText) => WindowOf(b->m_hWnd).TextColor = clrText;
    internal static void SetFaceColor(CBCGPButton* b, uint crFace, int bRedraw) => WindowOf(b->m_hWnd).FaceColor = crFace;
    internal static CWnd* BCGPPropertySheetInitNavigationControl(CBCGPPropertySheet* b)
    {
        CreateWindow(b->m_hWnd, 0, &b->m_tree_wnd);
        for (int i = 0; i < b->baseCPropertySheet.m_nPages; i++) WindowOf(b->m_tree_wnd.m_hWnd).Items.Add((0, 0));
        return (CWnd*)&b->m_tree_wnd;
    }
    internal static int EnsureVisible(CTreeCtrl* b, _TREEITEM* hItem) => 1;
    internal static int SetItem(CTreeCtrl* b, _TREEITEM* hItem, uint nMask, int lpszItem, int nImage, int nSelectedImage, uint nState, uint nStateMask, int lParam)
    {
        WindowOf(b->m_hWnd).Items[(int)hItem - 1] = (nImage, nSelectedImage);
        return 1;
    }
    internal static int GetRowCount(CBCGPGridCtrl* b, int bCalcVisibleOnly) => b->m_nRowCount;
    internal static CBCGPGridRow* GetCurSel(CBCGPGridCtrl* b) => b->m_pSelRow;
    internal static void SetRowHeaderWidth(CBCGPGridCtrl* b, int nWidth, int bRedraw) => b->m_nRowHeaderWidth = nWidth;
    internal static void AdjustLayout(CBCGPGridCtrl* b) { }
    internal static void BCGPGridCtrlOnLButtonDown(CBCGPGridCtrl* b, uint nFlags, CPoint point) { }
    internal static void BCGPGridCtrlOnDraw(CBCGPGridCtrl* b, CDC* pDC) { }
    internal static void DestroyBCGPGridCtrl(CBCGPGridCtrl* b) => DestroyWnd((CWnd*)b);
    internal static void DestroyBCGPGridCheckItem(CBCGPGridCheckItem* b) { }
    internal static void SetColumnImage(CBCGPGridColumnsInfo* b, int iColumn, int iImage)
    {
        b->m_iImageColumn = iColumn;
        b->m_iImage = iImage;
    }
    // Drawing: nothing is drawn here.
    internal static void VisualManagerVS2012OnDrawHeaderCtrlBorder(CBCGPVisualManagerVS2012* b, CBCGPHeaderCtrl* pCtrl, CDC* pDC, CRect* rect, int bIsPressed, int bIsHighlighted) { }
    internal static int VisualManager2013OnDrawGridHeaderItemBorder(CBCGPVisualManager2013* b, CBCGPGridCtrl* pCtrl, CDC* pDC, CRect rect, int bPressed) => 0;
    internal static void FillSheetBackground(CDC* pDC, CRect rect, uint refColor) { }

    internal static void AddPage(CPropertySheet* b, void* page) => b->m_pages[b->m_nPages++] = (long)page;
    internal static int DoModal(CPropertySheet* b)
    {
        CreateWindow(null, 0, b);
        void* nav = ClassTableOf(b).InitNavigationControl;
        if (nav != null) ((delegate*<void*, CWnd*>)nav)(b);
        else BCGPPropertySheetInitNavigationControl((CBCGPPropertySheet*)b);
        return RunModal(b, b->m_pages, b->m_nPages);
    }
    internal static int DoModal(CDialog* b)
    {
        long page = (long)b;
        return RunModal(null, &page, 1);
    }
    /// <summary>
    /// Shows the first page, then reads a line of input at a time (click, check, text, key, next,
    /// cancel), delivers what was posted and prints the screen, until the wizard ends or the input does.
    /// </summary>
    static int RunModal(CPropertySheet* sheet, long* pages, int count)
    {
        int cur = 0;
        s_modalResult = 0;
        CreateDialogWindow((void*)pages[0], sheet == null ? null : sheet->m_hWnd);
        Screen(sheet, (void*)pages[0], 0);
        for (string line; s_modalResult == 0 && (line = Console.ReadLine()) != null;)
        {
            void* page = (void*)pages[cur];
            HWND__* hPage = ((CWnd*)page)->m_hWnd;
            string[] a = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            int n = a.Length > 1 ? int.Parse(a[1]) : 0;
            CWndVtbl vt = ClassTableOf(page);
            switch (a.Length == 0 ? "" : a[0])
            {
                case "check":
                case "click":
                case "text":
                    HWND__* hControl = GetDlgItem((CWnd*)page, n)->m_hWnd;
                    uint code = 0; // BN_CLICKED, or EN_CHANGE (768) after a text
                    if (a[0] == "check") WindowOf(hControl).Check = int.Parse(a[2]);
                    if (a[0] == "text")
                    {
                        WindowOf(hControl).Text = a.Length > 2 ? a[2] : "";
                        code = 768;
                    }
                    Send(hPage, 273, code << 16 | (uint)n, (nint)hControl);
                    break;
                case "key":
                    tagMSG msg = new() { hwnd = (int)hPage, message = 256, wParam = (uint)n };
                    int swallowed = vt.PreTranslateMessage != null ? ((delegate*<void*, tagMSG*, int>)vt.PreTranslateMessage)(page, &msg) : 0;
                    Console.WriteLine($"key {n} {(swallowed != 0 ? "swallowed" : "passed on")}");
                    break;
                case "next":
                    UpdateData(page, 1);
                    if ((vt.OnWizardNext != null ? ((delegate*<void*, int>)vt.OnWizardNext)(page) : 0) != 0) break;
                    if (++cur == count) s_modalResult = 1;
                    else if (((CWnd*)pages[cur])->m_hWnd == null) CreateDialogWindow((void*)pages[cur], sheet->m_hWnd);
                    break;
                case "cancel":
                    if (vt.OnCancel != null) ((delegate*<void*, void>)vt.OnCancel)(page);
                    else PropertyPageOnCancel((CPropertyPage*)page);
                    break;
            }
            while (s_posted.Count > 0)
            {
                var p = s_posted.Dequeue();
                Send((HWND__*)p.hWnd, p.msg, p.wParam, p.lParam);
            }
            if (s_modalResult == 0) Screen(sheet, (void*)pages[cur], cur);
        }
        Console.WriteLine(s_modalResult == 1 ? "finished" : "cancelled");
        return s_modalResult == 1 ? 1 : 2;
    }
    static void Screen(CPropertySheet* sheet, void* page, int index)
    {
        int hPage = (int)((CWnd*)page)->m_hWnd;
        Win w = (Win)Handles[hPage];
        Console.WriteLine(sheet != null ? $"page {index}, buttons {sheet->m_nWizButtons}, icon {IconId(w.Icon)}" : $"dialog, icon {IconId(w.Icon)}");
        for (int i = 1; i < Handles.Count; i++)
            if (Handles[i] is Win c && c.Parent == hPage)
                Console.WriteLine($"  {c.Id}: check {c.Check}, enabled {c.Enabled}, text \"{c.Text}\", icon {IconId(c.Icon)}");
    }
}
