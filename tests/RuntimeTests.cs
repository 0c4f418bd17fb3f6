/*
 * Checks the archive serializers, list and array helpers, vector cleanup, string comparison, COM
 * variant and BSTR handling, rectangle math, restart flags and module lifetime hooks. The archive
 * tests write into a CArchive, rewind it with Load and read the same buffer back. The collection
 * tests build lists by hand from raw nodes so that each helper can be checked against known
 * pointers. Handle-based values are checked through Module1.Handles, where a released handle reads
 * as null.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class ArchiveTests
{
    /// <summary>
    /// Switches the archive to loading mode and rewinds the read position, so the bytes just
    /// written are read back from the start.
    /// </summary>
    static void Load(CArchive* ar)
    {
        ar->m_nMode = 1;
        ar->m_nPos = 0;
    }

    [Fact]
    public void ArrayRoundTrip()
    {
        CWndArray* a = Module1.New<CWndArray>(null);
        Module1.WndArraySetSize(a, 3, -1);
        a->m_pData[0] = (CWnd*)1;
        a->m_pData[2] = (CWnd*)0x123456789;
        CArchive* ar = Module1.New<CArchive>(null);
        Module1.WndArraySerialize(a, ar);
        // The layout is a 4-byte element count followed by 8 bytes per pointer, so three elements
        // give 4 + 3 * 8 = 28 bytes.
        Assert.Equal(4 + 3 * 8, ar->m_nLen);
        Load(ar);
        CWndArray* b = Module1.New<CWndArray>(null);
        Module1.WndArraySerialize(b, ar);
        Assert.Equal(3, b->m_nSize);
        // Pointers round-trip as raw 64-bit values. The unassigned middle slot comes back null,
        // which shows that SetSize left it zeroed.
        Assert.True(b->m_pData[0] == (CWnd*)1 && b->m_pData[1] == null && b->m_pData[2] == (CWnd*)0x123456789);

        Load(ar);
        // Shortening the buffer by one byte makes the read of the last element run past the end.
        ar->m_nLen--;
        Assert.Throws<EndOfStreamException>(() => Module1.WndArraySerialize(b, ar));
        // A null element pointer with a nonzero count is rejected. A count of zero is accepted and
        // does nothing, even with a null pointer.
        Assert.Throws<ArgumentException>(() => Module1.SerializeElements(ar, (CWnd**)null, 2));
        Module1.SerializeElements(ar, (CWnd**)null, 0);
    }

    [Fact]
    public void TypedTwinsMoveWholeElements()
    {
        CArchive* ar = Module1.New<CArchive>(null);
        long[] pointers = { 0x100000001, 0x200000002 };
        int[] ints = { 7, 8 };
        fixed (long* p = pointers)
        fixed (int* i = ints)
        {
            Module1.SerializeElements(ar, (CBCGPButton**)p, 2);
            Module1.SerializeElements(ar, i, 2);
            Module1.SerializeElements(ar, (CButtonCheckEx**)p, 2);
            Module1.SerializeElements(ar, (HWND__**)p, 2);
            // Each of the three pointer-typed calls writes 2 * 8 = 16 bytes and the int call
            // writes 2 * 4 = 8, for a total of 56.
            Assert.Equal(3 * 16 + 8, ar->m_nLen);
            long[] back = new long[6];
            int[] backInts = new int[2];
            Load(ar);
            fixed (long* q = back)
            fixed (int* j = backInts)
            {
                Module1.SerializeElements(ar, (CBCGPButton**)q, 2);
                Module1.SerializeElements(ar, j, 2);
                // Each pointer-typed twin reads into its own pair of slots in back, so all three
                // pairs must match the source pointers.
                Module1.SerializeElements(ar, (CButtonCheckEx**)(q + 2), 2);
                Module1.SerializeElements(ar, (HWND__**)(q + 4), 2);
            }
            Assert.Equal(new long[] { 0x100000001, 0x200000002, 0x100000001, 0x200000002, 0x100000001, 0x200000002 }, back);
            Assert.Equal(ints, backInts);
            // All 56 bytes have been consumed at this point, so even a single int read hits the
            // end of the stream.
            Assert.Throws<EndOfStreamException>(() => Module1.SerializeElements(ar, Module1.New<int>(null), 1));
        }
    }
}

public unsafe class CollectionTests
{
    [Fact]
    public void RemoveAllResetsTheListAndDestroysStrings()
    {
        CStringTList list = default;
        // Both nodes live directly after the CPlex header in one allocation, so the list's single
        // block owns them.
        CPlex* block = (CPlex*)NativeMemory.AllocZeroed((nuint)(sizeof(CPlex) + 2 * sizeof(CStringTList.CNode)));
        CStringTList.CNode* nodes = (CStringTList.CNode*)(block + 1);
        nodes[0] = new() { pNext = &nodes[1], data = new() { m_pszData = Module1.NewString("a") } };
        nodes[1] = new() { pPrev = &nodes[0], data = new() { m_pszData = Module1.NewString("b") } };
        int first = nodes[0].data.m_pszData, second = nodes[1].data.m_pszData;
        list = new() { m_pNodeHead = &nodes[0], m_pNodeTail = &nodes[1], m_nCount = 2, m_pBlocks = block };
        Module1.ListRemoveAll(&list);
        // Null entries in the handle table show that RemoveAll destroyed both strings, not just
        // unlinked their nodes.
        Assert.Null(Module1.Handles[first]);
        Assert.Null(Module1.Handles[second]);
        Assert.True(list.m_pNodeHead == null && list.m_pNodeTail == null && list.m_pBlocks == null && list.m_nCount == 0);

        CHwndList* empty = Module1.New<CHwndList>(null);
        // GetTail on an empty list throws. With one node it returns the address of that node's
        // data field, not a copy.
        Assert.Throws<ArgumentException>(() => Module1.ListGetTail(empty));
        CHwndList.CNode node = default;
        CHwndList one = new() { m_pNodeHead = &node, m_pNodeTail = &node, m_nCount = 1 };
        Assert.True(Module1.ListGetTail(&one) == &node.data);
        // This list has no blocks (m_pBlocks is null), and RemoveAll must still reset the head and
        // the count.
        Module1.ListRemoveAll(&one);
        Assert.True(one.m_pNodeHead == null && one.m_nCount == 0);
    }

    [Fact]
    public void FindAndWalk()
    {
        CIntList.CNode* n = stackalloc CIntList.CNode[3];
        n[0] = new() { pNext = &n[1], data = 5 };
        n[1] = new() { pNext = &n[2], data = 7 };
        n[2] = new() { data = 5 };
        CIntList list = new() { m_pNodeHead = n, m_pNodeTail = &n[2], m_nCount = 3 };
        // ListFind searches after the given position, with null meaning from the head. The second
        // 5 is therefore found at n[2], and a value that is absent yields null.
        Assert.True(Module1.ListFind(&list, 5, null) == (__POSITION*)n);
        Assert.True(Module1.ListFind(&list, 5, (__POSITION*)n) == (__POSITION*)&n[2]);
        Assert.True(Module1.ListFind(&list, 9, null) == null);

        CStringList.CNode* s = stackalloc CStringList.CNode[2];
        s[0] = new() { pNext = &s[1], data = new() { m_pszData = Module1.NewString("x") } };
        s[1] = default;
        __POSITION* pos = (__POSITION*)s;
        // The list argument is null, so the walk relies only on the position. Each call returns
        // the current node's data and advances to pNext. The last node's null pNext ends the walk
        // with pos null.
        Assert.True(Module1.StringListGetNext(null, &pos) == &s[0].data);
        Assert.True(Module1.StringListGetNext(null, &pos) == &s[1].data);
        Assert.True(pos == null);
        Assert.Throws<ArgumentException>(() => { __POSITION* end = null; Module1.StringListGetNext(null, &end); });

        CWndArray* a = Module1.New<CWndArray>(null);
        Module1.WndArraySetSize(a, 2, -1);
        // ElementAt accepts only indices 0 to size - 1. With size 2, both 2 and -1 throw.
        Assert.True(Module1.WndArrayElementAt(a, 1) == &a->m_pData[1]);
        Assert.Throws<ArgumentException>(() => Module1.WndArrayElementAt(a, 2));
        Assert.Throws<ArgumentException>(() => Module1.WndArrayElementAt(a, -1));
    }

    [Fact]
    public void VectorsClearAndTidy()
    {
        // The vector fields are handle-based: _Mylast sits 8 bytes into the storage and _Myend
        // sits 16 bytes in.
        int storage = Module1.NewHandle((nint)NativeMemory.Alloc(16));
        std.vector v = new() { _Myfirst = storage, _Mylast = storage + 8, _Myend = storage + 16 };
        Module1.ClearVector(&v);
        // Clear only moves _Mylast back to _Myfirst. Tidy frees the storage and zeroes all three
        // fields, and a second Tidy on the zeroed vector must not throw.
        Assert.Equal(storage, v._Mylast);
        Module1.TidyVector(&v);
        Assert.Null(Module1.Handles[storage]);
        Assert.Equal(default, v);
        Module1.TidyVector(&v);
    }

    [Fact]
    public void StringComparisons()
    {
        ATL.CStringT* a = Module1.New<ATL.CStringT>(null);
        ATL.CStringT b = new() { m_pszData = Module1.NewString("Audit") }, c = default;
        a->m_pszData = Module1.NewString("Audit");
        // CompareStringElements returns 1 for equal text and 0 when the other string has no data,
        // and it throws on a null argument. StringEquals is case-sensitive.
        Assert.Equal(1, Module1.CompareStringElements(a, &b));
        Assert.Equal(0, Module1.CompareStringElements(a, &c));
        Assert.Throws<ArgumentException>(() => Module1.CompareStringElements(a, null));
        fixed (char* audit = "Audit", other = "audit")
        {
            Assert.True(Module1.StringEquals(a, audit));
            Assert.False(Module1.StringEquals(a, other));
        }
    }
}

public unsafe class ComTests
{
    [Fact]
    public void VariantsAndBstrs()
    {
        _variant_t v = default;
        Module1.VariantFromBool(&v, true);
        // True is stored as vt 11 with the 16-bit value -1. False stores 0.
        Assert.Equal((11, -1L), (v.v.vt, (long)(short)v.v.value));
        Module1.VariantFromBool(&v, false);
        Assert.Equal(0, (short)v.v.value);

        int wide = Module1.NewString("w"), narrow = Module1.NewHandle((nint)NativeMemory.Alloc(2));
        // The 12-byte Data_t block holds the wide and narrow string handles and a reference count
        // of 2. It is shared by the two _bstr_t copies below.
        _bstr_t.Data_t* d = (_bstr_t.Data_t*)NativeMemory.AllocZeroed(12);
        *d = new() { m_wstr = (uint)wide, m_str = (uint)narrow, m_RefCount = 2 };
        int block = Module1.NewHandle((nint)d);
        _bstr_t first = new() { m_Data = (uint)block }, second = first;
        // The first release drops the count to 1 and clears only the caller's m_Data, leaving the
        // strings alive. The second release frees the block and both strings.
        Module1.ReleaseBstr(&first);
        Assert.Equal(0u, first.m_Data);
        Assert.Equal(1, d->m_RefCount);
        Assert.NotNull(Module1.Handles[wide]);
        Module1.ReleaseBstr(&second);
        Assert.Null(Module1.Handles[block]);
        Assert.Null(Module1.Handles[wide]);
        Assert.Null(Module1.Handles[narrow]);

        _bstr_t.Data_t twice = new() { m_wstr = (uint)Module1.NewString("t") };
        // FreeBstrData zeroes m_wstr after freeing it, so calling it a second time does no harm.
        Module1.FreeBstrData(&twice);
        Module1.FreeBstrData(&twice);
        Assert.Equal(0u, twice.m_wstr);

        // One HRESULT maps to OutOfMemoryException, while the other surfaces as a COMException
        // that carries the original code.
        Assert.Throws<OutOfMemoryException>(() => Module1.ThrowHResultException(-2147024882));
        Assert.Equal(-2147467259, Assert.Throws<COMException>(() => Module1.ThrowHResultException(-2147467259)).HResult);
    }
}

public unsafe class SupportTests
{
    [Fact]
    public void GeometryVisualManagerAndRestartFlags()
    {
        CRect r;
        tagRECT by = new() { left = 2, top = 3, right = 4, bottom = 5 };
        Module1.ConstructRect(&r, 10, 10, 50, 50);
        Module1.InflateRect(&r, &by);
        // Inflating subtracts left and top and adds right and bottom: 10 - 2 = 8, 10 - 3 = 7, 50 +
        // 4 = 54, 50 + 5 = 55. Width is 54 - 8 = 46 and height is 55 - 7 = 48. Deflating restores
        // the original rectangle.
        Assert.Equal((8, 7, 54, 55), (r.left, r.top, r.right, r.bottom));
        Assert.Equal((46, 48), (Module1.RectWidth(&r), Module1.RectHeight(&r)));
        Module1.DeflateRect(&r, &by);
        Assert.Equal((10, 10, 50, 50), (r.left, r.top, r.right, r.bottom));

        CBCGPToolTipParams tip = new() { m_bRoundedCorners = 1 };
        // The tooltip query returns 1 and clears the rounded-corners flag even though it receives
        // no manager.
        Assert.Equal(1, Module1.SysazoVisualManagerGetToolTipInfo(null, &tip, 0));
        Assert.Equal(0, tip.m_bRoundedCorners);

        CWinApp app = new() { m_dwRestartManagerSupported = 32 | 8 | 2 };
        // Each restart query returns its own masked bit from m_dwRestartManagerSupported. The bits
        // 32, 8 and 2 are set, and the other three queries yield 0.
        Assert.Equal(new[] { 32, 0, 8, 0, 2, 0 },
            new[] { Module1.RestoreAutosavedFilesAtRestart(&app), Module1.ReopenPreviousFilesAtRestart(&app), Module1.SupportsAutosaveAtInterval(&app), Module1.SupportsAutosaveAtRestart(&app), Module1.SupportsApplicationRecovery(&app), Module1.SupportsRestartManager(&app) });
    }

    [Fact]
    public void ModuleSupport()
    {
        // Reasons 0 and 1 are unsafe for managed code, while 2 and uint.MaxValue are safe.
        foreach (var (reason, safe) in new[] { (uint.MaxValue, true), (0u, false), (1u, false), (2u, true) })
        {
            Module1.__native_dllmain_reason = reason;
            Assert.Equal(safe, Module1.IsSafeForManagedCode());
        }
        // The reason is static, so it is put back to the safe value before the rest of the test
        // runs.
        Module1.__native_dllmain_reason = uint.MaxValue;
        Exception inner = new("inner"), nested = new("nested");
        Assert.Same(inner, Assert.Throws<CrtImplementationDetails.ModuleLoadException>(() => Module1.ThrowModuleLoadException("m", inner)).InnerException);
        Assert.Equal("m", Assert.Throws<CrtImplementationDetails.ModuleLoadException>(() => Module1.ThrowModuleLoadException("m")).Message);
        Assert.Same(nested, Assert.Throws<CrtImplementationDetails.ModuleLoadExceptionHandlerException>(() => Module1.ThrowNestedModuleLoadException(inner, nested)).NestedException);

        bool unloaded = false;
        Module1.RegisterModuleUninitializer((_, _) => unloaded = true);
        Module1.theApp = Module1.New<CAddModfication365App>(null);
        Module1.RegisterStaticDestructor();
        // RunExitHandlers runs the registered uninitializer and the static destructor, which
        // clears theApp.
        Module1.RunExitHandlers();
        Assert.True(unloaded);
        Assert.True(Module1.theApp == null);
    }
}
