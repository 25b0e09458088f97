using System;
using System.IO;
using Bentley.MstnPlatformNET;
using Xunit;

// Digital rights: assemblies are loaded by their text name, and the name is pending only during the load.
public class RightsTests
{
    [Fact]
    public void AssemblyLoadsByTextNameAndAMissingOneFails()
    {
        CadHost.Host.Start();
        Assert.Equal("TestAddIn", DigitalRights.LoadAssemblyByTextName("TestAddIn").GetName().Name);
        Assert.Null(DigitalRights.PendingDynamicLoad);
        Assert.Throws<FileNotFoundException>(() => DigitalRights.LoadAssemblyByTextName("NoSuchAddIn"));
        Assert.Null(DigitalRights.PendingDynamicLoad);
    }
}
