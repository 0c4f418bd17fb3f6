// Stand-in for the host's types: Win32, MFC, ATL, BCGControlBar, COM and the C++ standard library,
// laid out as the 32-bit build's offsets need them (see the README). Not the real headers.
using System.Runtime.InteropServices;

internal struct HWND__ { }
internal struct HICON__ { }
internal struct HKEY__ { }
internal struct _TREEITEM { }
internal struct __POSITION { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct tagDRAWITEMSTRUCT { }
internal struct CDC { }
internal struct CDumpContext { }
internal struct CBCGPGridRow { }
internal struct CBCGPGridItem { }
internal struct CBCGPGridRange { }
internal struct CBCGPGridCheckItem { }
internal struct CBCGPToolTipParams { internal int m_bRoundedCorners; }
internal struct CBCGPVisualManagerVS2012 { }
internal struct CBCGPVisualManager2013 { }
internal struct CBCGPGridColumnsInfo { internal int m_iImageColumn, m_iImage; }
internal struct tagPOINT { internal int x, y; }
internal struct CPoint { internal int x, y; }
internal struct CSize { internal int cx, cy; }
internal struct tagRECT { internal int left, top, right, bottom; }
internal struct CRect { internal int left, top, right, bottom; }
internal unsafe struct CRuntimeClass { internal int m_lpszClassName; }
internal unsafe struct CObject { internal void* vptr; }
internal unsafe struct CFont { internal void* vptr; internal void* m_hObject; }
internal unsafe struct CPlex { internal CPlex* pNext; }
internal unsafe struct CDataExchange { internal int m_bSaveAndValidate; internal CWnd* m_pDlgWnd; }
internal unsafe struct AFX_MODULE_STATE { internal void* vptr; internal int m_hCurrentInstanceHandle; }
internal unsafe struct AFX_MSGMAP { internal void* pfnGetBaseMap; internal AFX_MSGMAP_ENTRY* lpEntries; }
internal unsafe struct AFX_MSGMAP_ENTRY { internal uint nMessage, nCode, nID, nLastID, nSig; internal void* pfn; }

/// <summary>The class table at offset 0 of a window object; a null slot means the base class.</summary>
internal unsafe struct CWndVtbl
{
    internal void* GetMessageMap, DoDataExchange, OnInitDialog, PreTranslateMessage, OnWizardNext, OnCancel, PreSubclassWindow, InitNavigationControl;
}

[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct tagMSG
{
    [FieldOffset(0)] internal int hwnd;
    [FieldOffset(4)] internal uint message;
    [FieldOffset(8)] internal uint wParam;
    [FieldOffset(12)] internal int lParam;
    [FieldOffset(16)] internal uint time;
    [FieldOffset(20)] internal tagPOINT pt;
}

[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CWnd { [FieldOffset(0)] internal CWndVtbl* vptr; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CButton { [FieldOffset(0)] internal CWnd baseCWnd; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CComboBox { [FieldOffset(0)] internal CWnd baseCWnd; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CBCGPComboBox { [FieldOffset(0)] internal CWnd baseCWnd; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CTreeCtrl { [FieldOffset(0)] internal CWnd baseCWnd; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CBCGPHeaderCtrl { [FieldOffset(0)] internal CWnd baseCWnd; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CDialog { [FieldOffset(0)] internal CWnd baseCWnd; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CBCGPDialog { [FieldOffset(0)] internal CDialog baseCDialog; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CPropertyPage { [FieldOffset(0)] internal CDialog baseCDialog; [FieldOffset(32)] internal HWND__* m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal unsafe struct CBCGPPropertyPage { [FieldOffset(0)] internal CPropertyPage baseCPropertyPage; [FieldOffset(32)] internal HWND__* m_hWnd; }

/// <summary>The page code writes 116, 132, 156 and 168 itself; the stand-in keeps its state in the window table.</summary>
[StructLayout(LayoutKind.Explicit, Size = 172)]
internal unsafe struct CBCGPButton { [FieldOffset(0)] internal CButton baseCButton; [FieldOffset(32)] internal HWND__* m_hWnd; }

/// <summary>The sheet keeps its pages, the active page and the wizard buttons.</summary>
[StructLayout(LayoutKind.Explicit, Size = 120)]
internal unsafe struct CPropertySheet
{
    [FieldOffset(0)] internal CWnd baseCWnd;
    [FieldOffset(32)] internal HWND__* m_hWnd;
    [FieldOffset(40)] internal int m_nPages;
    [FieldOffset(44)] internal int m_nWizButtons;
    /// <summary>
    /// At most 8 pages fit here, while MFC's CPropertySheet keeps its pages in a growable array.
    /// </summary>
    [FieldOffset(56)] internal fixed long m_pages[8];
}
[StructLayout(LayoutKind.Explicit, Size = 160)]
internal unsafe struct CBCGPPropertySheet
{
    [FieldOffset(0)] internal CPropertySheet baseCPropertySheet;
    [FieldOffset(32)] internal HWND__* m_hWnd;
    [FieldOffset(120)] internal CTreeCtrl m_tree_wnd;
}

[StructLayout(LayoutKind.Explicit, Size = 64)]
internal unsafe struct CBCGPGridCtrl
{
    [FieldOffset(0)] internal CWnd baseCWnd;
    [FieldOffset(32)] internal HWND__* m_hWnd;
    [FieldOffset(40)] internal CBCGPGridRow* m_pSelRow;
    [FieldOffset(48)] internal int m_nRowCount;
    [FieldOffset(52)] internal int m_nRowHeaderWidth;
}

internal unsafe struct CWinApp { internal void* vptr; internal int m_dwRestartManagerSupported; }

/// <summary>An archive over a growing memory buffer; bit 1 of m_nMode set means loading.</summary>
internal unsafe struct CArchive { internal int m_nMode; internal byte* m_lpBuf; internal int m_nBufSize, m_nPos, m_nLen; }

internal struct tagVARIANT { internal short vt; internal short r1, r2, r3; internal long value; }
internal struct _variant_t { internal tagVARIANT v; }
internal struct COleVariant { internal tagVARIANT v; }
internal struct _bstr_t
{
    internal uint m_Data;
    internal struct Data_t { internal uint m_wstr, m_str; internal int m_RefCount; }
}

internal unsafe struct CWndArray { internal void* vptr; internal CWnd** m_pData; internal int m_nSize, m_nMaxSize, m_nGrowBy; }
internal unsafe struct CBCGPButtonList
{
    internal void* vptr; internal CNode* m_pNodeHead, m_pNodeTail; internal int m_nCount; internal CNode* m_pNodeFree; internal CPlex* m_pBlocks;
    internal struct CNode { internal CNode* pNext, pPrev; internal void* data; }
}
internal unsafe struct CIntList
{
    internal void* vptr; internal CNode* m_pNodeHead, m_pNodeTail; internal int m_nCount; internal CNode* m_pNodeFree; internal CPlex* m_pBlocks;
    internal struct CNode { internal CNode* pNext, pPrev; internal int data; }
}
internal unsafe struct CButtonCheckExList
{
    internal void* vptr; internal CNode* m_pNodeHead, m_pNodeTail; internal int m_nCount; internal CNode* m_pNodeFree; internal CPlex* m_pBlocks;
    internal struct CNode { internal CNode* pNext, pPrev; internal void* data; }
}
internal unsafe struct CHwndList
{
    internal void* vptr; internal CNode* m_pNodeHead, m_pNodeTail; internal int m_nCount; internal CNode* m_pNodeFree; internal CPlex* m_pBlocks;
    internal struct CNode { internal CNode* pNext, pPrev; internal HWND__* data; }
}
internal unsafe struct CStringTList
{
    internal void* vptr; internal CNode* m_pNodeHead, m_pNodeTail; internal int m_nCount; internal CNode* m_pNodeFree; internal CPlex* m_pBlocks;
    internal struct CNode { internal CNode* pNext, pPrev; internal ATL.CStringT data; }
}
internal unsafe struct CStringList
{
    internal void* vptr; internal CNode* m_pNodeHead, m_pNodeTail; internal int m_nCount; internal CNode* m_pNodeFree; internal CPlex* m_pBlocks;
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct CNode { [FieldOffset(0)] internal CNode* pNext; [FieldOffset(8)] internal ATL.CStringT data; [FieldOffset(16)] internal CNode* pPrev; }
}

namespace ATL
{
    /// <summary>CString: a handle to a zero-terminated UTF-16 buffer; 0 is the empty string.</summary>
    internal struct CStringT { internal int m_pszData; }
    internal struct CSimpleStringT { internal int m_pszData; }
    internal struct CRegKey { internal uint m_hKey; internal int m_pTM; }
}

namespace std
{
    internal struct _Container_base0 { }
    /// <summary>A vector: handles of its first, last and end positions.</summary>
    internal struct vector { internal int _Myfirst, _Mylast, _Myend; }
}
