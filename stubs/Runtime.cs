// Stand-in for the host's runtime: the advapi32 registry (in memory), the kernel32 profile writer (a
// real INI file), oleaut32, the C runtime, MFC's collections, CArchive and exceptions, ATL's CString
// and the C++/CLI module support. Only what the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>A registry key: its subkeys and its typed values.</summary>
internal sealed class RegKey
{
    internal readonly Dictionary<string, RegKey> Keys = new(StringComparer.OrdinalIgnoreCase);
    internal readonly Dictionary<string, (uint Type, byte[] Data)> Values = new(StringComparer.OrdinalIgnoreCase);
}

internal unsafe partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    static readonly List<Action> s_atExit = new();
    static bool s_exitHooked;
    static readonly char* s_emptyString = (char*)NativeMemory.AllocZeroed(2);

    /// <summary>
    /// Handle 1 into this stub's in-memory key table, not the Windows predefined HKEY_CURRENT_USER
    /// value, so keys made here never reach the real registry and are lost when the process ends.
    /// </summary>
    internal static HKEY__* HKEY_CURRENT_USER => (HKEY__*)1;
    /// <summary>
    /// The stub ignores options, class, access mask and security attributes, and stores a name with
    /// backslashes as one key, whereas Windows creates each level of such a path as a nested key.
    /// </summary>
    internal static int RegCreateKeyExW(HKEY__* hKey, char* lpSubKey, uint Reserved, char* lpClass, uint dwOptions, uint samDesired,
        _SECURITY_ATTRIBUTES* lpSecurityAttributes, HKEY__** phkResult, uint* lpdwDisposition)
    {
        if (Handles[(int)hKey] is not RegKey key || lpSubKey == null) return 6;
        string name = new(lpSubKey);
        bool created = !key.Keys.TryGetValue(name, out RegKey sub);
        if (created) key.Keys[name] = sub = new RegKey();
        *phkResult = (HKEY__*)NewHandle(sub);
        if (lpdwDisposition != null) *lpdwDisposition = created ? 1u : 2u;
        return 0;
    }
    /// <summary>
    /// Removes the key even when it has subkeys, unlike RegDeleteKeyW, which fails on a key that
    /// still has subkeys.
    /// </summary>
    internal static int RegDeleteKeyW(HKEY__* hKey, char* lpSubKey) => ((RegKey)Handles[(int)hKey]).Keys.Remove(new string(lpSubKey)) ? 0 : 2;
    internal static int RegDeleteValueW(HKEY__* hKey, char* lpValueName) => ((RegKey)Handles[(int)hKey]).Values.Remove(new string(lpValueName)) ? 0 : 2;
    internal static int RegSetValueExW(HKEY__* hKey, char* lpValueName, uint Reserved, uint dwType, byte* lpData, uint cbData)
    {
        ((RegKey)Handles[(int)hKey]).Values[lpValueName == null ? "" : new string(lpValueName)] = (dwType, new Span<byte>(lpData, (int)cbData).ToArray());
        return 0;
    }
    internal static int RegCloseKey(HKEY__* hKey) => RegCloseKey((uint)hKey);
    internal static int RegCloseKey(uint hKey)
    {
        if (Handles[(int)hKey] is not RegKey) return 6;
        Handles[(int)hKey] = null;
        return 0;
    }

    /// <summary>Writes the INI file the handle names (win.ini in the working folder for 0); a null key deletes the section, a null value the key.</summary>
    internal static int WritePrivateProfileStringW(char* lpAppName, char* lpKeyName, char* lpString, int lpFileName)
    {
        // A relative file name resolves against the working folder here, while Windows looks for
        // it in the Windows directory.
        string path = lpFileName == 0 ? "win.ini" : Str(lpFileName), header = $"[{new string(lpAppName)}]";
        List<string> lines = File.Exists(path) ? new(File.ReadAllLines(path)) : new();
        int start = lines.FindIndex(l => l.Trim().Equals(header, StringComparison.OrdinalIgnoreCase));
        int end = start < 0 ? -1 : lines.FindIndex(start + 1, l => l.TrimStart().StartsWith('['));
        if (end < 0) end = lines.Count;
        if (lpKeyName == null)
        {
            if (start >= 0) lines.RemoveRange(start, end - start);
        }
        else
        {
            string key = new(lpKeyName);
            int at = start < 0 ? -1 : lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim().Equals(key, StringComparison.OrdinalIgnoreCase));
            if (lpString == null)
            {
                if (at >= 0) lines.RemoveAt(at);
            }
            else if (at >= 0) lines[at] = $"{key}={new string(lpString)}";
            else
            {
                if (start < 0) lines.Add(header);
                lines.Insert(start < 0 ? lines.Count : end, $"{key}={new string(lpString)}");
            }
        }
        File.WriteAllLines(path, lines);
        return 1;
    }

    internal static int lstrlenW(char* lpString) => lpString == null ? 0 : new string(lpString).Length;
    internal static int CreateDirectoryW(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        string path = new(lpPathName);
        if (Directory.Exists(path)) return 0;
        // Creates any missing parent folders too, unlike CreateDirectoryW, which fails when the
        // parent does not exist.
        Directory.CreateDirectory(path);
        return 1;
    }
    internal static int CloseHandle(int hObject)
    {
        FreeHandle((uint)hObject);
        return 1;
    }
    internal static void SysFreeString(uint bstrString) => FreeHandle(bstrString);
    internal static int VariantClear(tagVARIANT* pvarg)
    {
        if (pvarg->vt == 8) SysFreeString((uint)pvarg->value);
        pvarg->vt = 0;
        return 0;
    }

    internal static void AfxThrowInvalidArgException() => throw new ArgumentException("invalid argument");
    internal static void AfxThrowMemoryException() => throw new OutOfMemoryException();
    internal static void AfxThrowOleException(int sc) => throw new COMException(null, sc);
    internal static void AfxThrowArchiveException(int cause, char* lpszArchiveName) =>
        throw (cause == 3 ? new EndOfStreamException() : new IOException($"archive error {cause}"));

    internal static void ArchiveWrite(CArchive* b, void* lpBuf, uint nMax)
    {
        if (b->m_nPos + nMax > b->m_nBufSize)
            b->m_lpBuf = (byte*)NativeMemory.Realloc(b->m_lpBuf, (nuint)(b->m_nBufSize = (int)(b->m_nPos + nMax) * 2));
        Buffer.MemoryCopy(lpBuf, b->m_lpBuf + b->m_nPos, nMax, nMax);
        b->m_nPos += (int)nMax;
        b->m_nLen = Math.Max(b->m_nLen, b->m_nPos);
    }
    internal static uint ArchiveRead(CArchive* b, void* lpBuf, uint nMax)
    {
        uint n = Math.Min(nMax, (uint)(b->m_nLen - b->m_nPos));
        Buffer.MemoryCopy(b->m_lpBuf + b->m_nPos, lpBuf, nMax, n);
        b->m_nPos += (int)n;
        return n;
    }
    internal static void ArchiveWriteCount(CArchive* b, uint dwCount) => ArchiveWrite(b, &dwCount, 4);
    internal static uint ArchiveReadCount(CArchive* b)
    {
        uint n;
        if (ArchiveRead(b, &n, 4) != 4) AfxThrowArchiveException(3, null);
        return n;
    }

    /// <summary>CArray::SetSize: new elements are zeroed.</summary>
    internal static void WndArraySetSize(CWndArray* b, int nNewSize, int nGrowBy)
    {
        b->m_pData = (CWnd**)NativeMemory.Realloc(b->m_pData, (nuint)(nNewSize * sizeof(CWnd*)));
        if (nNewSize > b->m_nSize) new Span<nint>(b->m_pData + b->m_nSize, nNewSize - b->m_nSize).Clear();
        b->m_nSize = b->m_nMaxSize = nNewSize;
        if (nGrowBy >= 0) b->m_nGrowBy = nGrowBy;
    }
    /// <summary>CPlex::FreeDataChain.</summary>
    internal static void FreeDataChain(CPlex* p)
    {
        while (p != null)
        {
            CPlex* next = p->pNext;
            NativeMemory.Free(p);
            p = next;
        }
    }
    internal static void* malloc(uint size) => NativeMemory.Alloc(size);
    internal static void free(void* memblock) => NativeMemory.Free(memblock);
    internal static void free(uint memblock) => FreeHandle(memblock);
    internal static void delete(void* p) => NativeMemory.Free(p);
    internal static void delete(int p) => FreeHandle((uint)p);
    internal static void _Orphan_all(std._Container_base0* b) { }

    internal static int StringCompare(ATL.CStringT* b, char* psz) => Math.Sign(string.CompareOrdinal(Str(b->m_pszData), new string(psz)));
    internal static char* GetString(ATL.CSimpleStringT* b) => b->m_pszData == 0 ? s_emptyString : (char*)Ptr((uint)b->m_pszData);
    internal static void DestroyString(ATL.CStringT* b)
    {
        if (b->m_pszData != 0) FreeHandle((uint)b->m_pszData);
        b->m_pszData = 0;
    }
    /// <summary>_bstr_t::Data_t::Release: at a count of 0 the data and the block go.</summary>
    internal static void BstrDataRelease(uint data)
    {
        _bstr_t.Data_t* d = (_bstr_t.Data_t*)Ptr(data);
        if (--d->m_RefCount == 0)
        {
            FreeBstrData(d);
            FreeHandle(data);
        }
    }

    internal static void AtExit(Action action)
    {
        if (!s_exitHooked) AppDomain.CurrentDomain.ProcessExit += (_, _) => RunExitHandlers();
        s_exitHooked = true;
        s_atExit.Add(action);
    }
    internal static void RunExitHandlers()
    {
        for (int i = s_atExit.Count - 1; i >= 0; i--) s_atExit[i]();
        s_atExit.Clear();
    }
    internal static int _atexit_m(delegate*<void> func)
    {
        nint f = (nint)func;
        AtExit(() => ((delegate*<void>)f)());
        return 0;
    }
}

namespace CrtImplementationDetails
{
    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message) { }
        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
    }
    internal sealed class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException) => NestedException = nestedException;
        internal Exception NestedException { get; }
    }
    internal sealed class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new();
        internal void AddHandler(EventHandler handler) => Module1.AtExit(() => handler(null, EventArgs.Empty));
    }
}
