using System;
using System.IO;
using Bentley.MstnPlatformNET;
using Xunit;

// Digital rights: assemblies are loaded by their text name, and the name is pending only during the load;
// the licence status check of the session symbols (the licence server stand-in refuses).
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

    [Fact]
    public void NoProductPassesTheLicenceCheckAndFeatureGatedSymbolsRefuse()
    {
        CadHost.Host.Start();
        CadHost.Host.Keyin("mdl load TestAddIn");
        Assert.False(Bentley.Internal.MstnPlatformNET.SessionSymbols.IsProductLicensed(1000, "10.0"));
        Assert.False(Bentley.Internal.MstnPlatformNET.SessionSymbols.IsFeatureAspectAllowed(
            Bentley.Internal.MstnPlatformNET.SessionSymbols.GetFeatureAspectId("CloneItems")));
        Assert.False(Bentley.Internal.MstnPlatformNET.SessionSymbols.CloneItems());
        Assert.Equal(0, Bentley.Internal.MstnPlatformNET.SessionSymbols.GetFeatureAspectId("NoSuchAspect"));
    }
}
