using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class GifTests
{
    // A comment, a control extension, an image with a 2-entry local colour table and one data
    // sub-block, then the trailer.
    static readonly byte[] Frames =
    {
        0x21, 0xFE, 3, (byte)'a', (byte)'b', (byte)'c', 0,
        0x21, 0xF9, 4, 0, 0, 0, 0, 0,
        0x2C, 0, 0, 0, 0, 1, 0, 1, 0, 0x80, 0, 0, 0, 255, 255, 255, 2, 2, 0x44, 0x01, 0,
        0x3B,
    };

    /// <summary>
    /// Copies the frames into native memory behind a handle. A size below the 37 bytes cuts the
    /// data short.
    /// </summary>
    static CChilyGIF* Gif(int size)
    {
        CChilyGIF* gif = Module1.New<CChilyGIF>(null);
        byte* data = (byte*)NativeMemory.Alloc((nuint)Frames.Length);
        Frames.CopyTo(new Span<byte>(data, Frames.Length));
        gif->m_pRawData = Module1.NewHandle((nint)data);
        gif->m_nDataSize = size;
        return gif;
    }

    [Fact]
    public void SkipNextGraphicBlockSkipsAWholeFrame()
    {
        CChilyGIF* gif = Gif(Frames.Length);
        // The two extensions (7 and 8 bytes) and the image are skipped as one frame, stopping at
        // 36, the trailer's offset and the last of the 37 bytes.
        Assert.Equal(1, Module1.SkipNextGraphicBlock(gif));
        Assert.Equal(36, gif->m_nCurrOffset);
        Assert.Equal(0, Module1.SkipNextGraphicBlock(gif));
        Assert.Equal(36, gif->m_nCurrOffset);

        gif = Gif(30);
        // Cut at 30 bytes, the image runs past the end, so the call gives 0 and leaves the offset
        // at 15, just after the two extensions.
        Assert.Equal(0, Module1.SkipNextGraphicBlock(gif));
        Assert.Equal(15, gif->m_nCurrOffset);
    }

    [Fact]
    public void SkipNextBlockStaysWithinTheData()
    {
        CChilyGIF* gif = Gif(7);
        Assert.Equal(1, Module1.SkipNextBlock(gif));
        Assert.Equal(7, gif->m_nCurrOffset);
        Assert.Equal(0, Module1.SkipNextBlock(gif));
        Assert.Equal(7, gif->m_nCurrOffset);
        gif = Gif(6);
        // With six bytes the comment's terminator is missing, so the offset does not move.
        Assert.Equal(0, Module1.SkipNextBlock(gif));
        Assert.Equal(0, gif->m_nCurrOffset);
        gif->m_pRawData = 0;
        Assert.Equal(0, Module1.SkipNextBlock(gif));
    }

    [Fact]
    public void AnimationRunsToTheEndAndStops()
    {
        CChilyGIF* gif = Gif(Frames.Length);
        int thread = Module1.NewHandle(new object());
        gif->m_hThread = thread;
        // Playing through to the trailer ends the thread: the flags and handle are cleared and the
        // handle's table slot is freed.
        Assert.Equal(0u, Module1.AnimationThreadProc(gif));
        Assert.Equal(36, gif->m_nCurrOffset);
        Assert.Equal(0, gif->m_bPlaying);
        Assert.Equal(0, gif->m_hThread);
        Assert.Null(Module1.Handles[thread]);

        Module1.CreateWindow(null, 1168, gif);
        Module1.DestroyChilyGIF(gif);
        Assert.Equal(1, gif->m_bExitThread);
        Assert.True(gif->baseCWnd.m_hWnd == null);
    }
}

public unsafe class GridTests
{
    /// <summary>
    /// The command window has no object, so the stub prints the messages it gets, and this output
    /// shows which notices were sent.
    /// </summary>
    static string Output(Action action)
    {
        StringWriter o = new();
        Console.SetOut(o);
        action();
        return o.ToString();
    }

    static CSysazoGridCtrl* Grid(int mouseMode)
    {
        CSysazoGridCtrl* g = Module1.New<CSysazoGridCtrl>(null);
        g->m_hCommandWndGridCtrl = Module1.CreateWindow(null, 77, null);
        g->m_nMouseMode = mouseMode;
        // A fake row pointer; it shows up in the output as lParam 16.
        g->baseCBCGPGridCtrl.m_pSelRow = (CBCGPGridRow*)0x10;
        return g;
    }

    [Fact]
    public void SelectionNoticesFollowTheMouseMode()
    {
        CSysazoGridCtrl* g = Grid(1201);
        string o = Output(() => { Module1.SysazoGridCtrlOnSelChanged(g, null, 1); Module1.SysazoGridCtrlOnSelChanged(g, null, 1); });
        // Of two identical calls, only one sends 1124.
        Assert.Single(o.Split("1124", StringSplitOptions.None)[1..]);
        Assert.Contains("wParam 1125, lParam 16", o);
        Assert.Contains("wParam 1185", Output(() => Module1.SysazoGridCtrlOnSelChanged(g, null, 0)));
        Assert.True(g->m_hPreSelectedRow == null);

        g = Grid(1203);
        Assert.Contains("wParam 1125", Output(() => Module1.SysazoGridCtrlOnSelChanged(g, null, 0)));
        Assert.True(g->m_hPreSelectedRow == (CBCGPGridRow*)0x10);
        g = Grid(1200);
        Assert.Equal("", Output(() => Module1.SysazoGridCtrlOnSelChanged(g, null, 0)));

        CNucleusGridCtrl* n = &Grid(1201)->baseCNucleusGridCtrl;
        Assert.Contains("wParam 1125", Output(() => Module1.NucleusGridCtrlOnSelChanged(n, null, 1)));
        Assert.Equal("", Output(() => Module1.NucleusGridCtrlOnSelChanged(n, null, 0)));
        Assert.True(n->m_hPreSelectedRow == (CBCGPGridRow*)0x10);
        Assert.Contains("message 1186", Output(() => Module1.SysazoGridCtrlOnItemChanged(g, null, 0, 0)));
        g->m_hCommandWndGridCtrl = null;
        Assert.Equal("", Output(() => Module1.SysazoGridCtrlOnItemChanged(g, null, 0, 0)));
    }

    [Fact]
    public void InPlaceMessagesAreDispatchedAndHandled()
    {
        CSysazoGridCtrl* g = Grid(0);
        tagMSG* up = Module1.New<tagMSG>(null), space = Module1.New<tagMSG>(null);
        *up = new() { hwnd = (int)g->m_hCommandWndGridCtrl, message = 514 };
        *space = new() { hwnd = up->hwnd, message = 257, wParam = 32 };
        Assert.Equal(0, Module1.SysazoGridCtrlPreTranslateMessage(g, up));
        g->m_hInPlaceNW_HWND = 5;
        Assert.Contains("message 514", Output(() => Assert.Equal(-1, Module1.SysazoGridCtrlPreTranslateMessage(g, up))));
        Assert.Contains("message 257", Output(() => Assert.Equal(-1, Module1.NucleusGridCtrlPreTranslateMessage(&g->baseCNucleusGridCtrl, space))));
        space->wParam = 13;
        Assert.Equal(0, Module1.SysazoGridCtrlPreTranslateMessage(g, space));
    }

    [Fact]
    public void RowHeaderWidthFollowsTheRowCount()
    {
        CSysazoGridCtrl* g = Grid(0);
        // Each width is tested one row below and at the row count where it steps up: 9999 rows
        // widen the header to 40, and 99999 to 60.
        foreach (var (rows, width) in new[] { (9998, 0), (9999, 40), (99998, 40), (99999, 60) })
        {
            g->baseCBCGPGridCtrl.m_nRowCount = rows;
            g->baseCBCGPGridCtrl.m_nRowHeaderWidth = 0;
            Module1.SysazoGridCtrlAdjustLayout(g);
            Assert.Equal(width, g->baseCBCGPGridCtrl.m_nRowHeaderWidth);
        }
    }
}
