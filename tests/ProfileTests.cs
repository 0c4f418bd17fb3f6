/*
 * Drives the profile writers in both storage modes: with a registry key set they write into
 * Module1's in-memory registry tree under HKEY_CURRENT_USER, Software, then the key, then the
 * profile name. With only a profile name they treat that name as an INI file path. Parallel test
 * runs are disabled because every test here shares Module1's static handle table and the
 * process-wide console redirection.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class ProfileTests
{
    [Fact]
    public void RegistryModeWritesAndDeletes()
    {
        CRegistryHandling r = new() { m_pszRegistryKey = Module1.NewString("Sysazo"), m_pszProfileName = Module1.NewString("Wizard") };
        fixed (char* section = "Audit", entry = "Server", value = "abc", bin = "Bin")
        {
            byte data = 0x3C;
            Assert.Equal(1, Module1.WriteProfileString(&r, section, entry, value));
            Assert.Equal(1, Module1.WriteProfileBinary(&r, section, bin, &data, 1));
            RegKey app = ((RegKey)Module1.Handles[(int)Module1.HKEY_CURRENT_USER]).Keys["Software"].Keys["Sysazo"].Keys["Wizard"];
            Assert.Equal(1u, app.Keys["Audit"].Values["Server"].Type);
            // The string value is stored as UTF-16 with its terminator, so "abc" becomes
            // 97,0,98,0,99,0 followed by two zero bytes.
            Assert.Equal(new byte[] { 97, 0, 98, 0, 99, 0, 0, 0 }, app.Keys["Audit"].Values["Server"].Data);
            Assert.Equal(3u, app.Keys["Audit"].Values["Bin"].Type);
            Assert.Equal(new byte[] { 0x3C }, app.Keys["Audit"].Values["Bin"].Data);
            // A null value deletes the entry and returns 1. Deleting the same, now missing entry
            // again returns 0. A null entry removes the whole section key.
            Assert.Equal(1, Module1.WriteProfileString(&r, section, entry, null));
            Assert.False(app.Keys["Audit"].Values.ContainsKey("Server"));
            Assert.Equal(0, Module1.WriteProfileString(&r, section, entry, null));
            Assert.Equal(1, Module1.WriteProfileString(&r, section, null, null));
            Assert.False(app.Keys.ContainsKey("Audit"));
        }
    }

    [Fact]
    public void FileModeWritesTheIniFile()
    {
        // A random temp name keeps runs from colliding on one file, which the test deletes at the
        // end.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
        CRegistryHandling r = new() { m_pszProfileName = Module1.NewString(path) };
        fixed (char* a = "A", b = "B", key = "Key", other = "Other", value = "v")
        {
            byte[] data = { 0x3C, 0x01 };
            fixed (byte* p = data)
                Assert.Equal(1, Module1.WriteProfileBinary(&r, a, key, p, 2));
            Module1.WriteProfileString(&r, a, other, value);
            Module1.WriteProfileString(&r, b, key, value);
            // The binary value is written in a text-encoded form. Entries are grouped under their
            // section header in the order they were first written.
            Assert.Equal(new[] { "[A]", "Key=MDBA", "Other=v", "[B]", "Key=v" }, File.ReadAllLines(path));
            Module1.WriteProfileString(&r, a, key, null);
            Module1.WriteProfileString(&r, b, null, null);
            // Deleting a null entry drops section B's header and all its lines, and the one
            // deleted key leaves the rest of section A in place.
            Assert.Equal(new[] { "[A]", "Other=v" }, File.ReadAllLines(path));
        }
        File.Delete(path);
    }
}
