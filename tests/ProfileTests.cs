using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class ProfileTests
{
    [Fact]
    public void RegistryMode()
    {
        CRegistryHandling r = new() { m_pszRegistryKey = Module1.NewString("Co"), m_pszProfileName = Module1.NewString("App") };
        fixed (char* section = "S", entry = "E", value = "abc")
        {
            Assert.Equal(1, Module1.WriteProfileString(&r, section, entry, value));
        }
        var app = ((RegKey)Module1.Handles[1]).Keys["Software"].Keys["Co"].Keys["App"];
        Assert.Equal(8, app.Keys["S"].Values["E"].Data.Length);
    }
}
