using System.Linq;
using CadHost;
using Xunit;
using NewerAddIn = Bentley.MstnPlatformNET.AddIn;
using NewerLog = NewerTestAddIn.NewerTestAddIn;

// Loading add-ins through the host stand-in: in an app domain of their own, and of the newer generation.
public class AddInLoadingTests
{
    public AddInLoadingTests()
    {
        Host.Start();
        TestAddIn.TestAddIn.Log.Clear();
        NewerLog.Log.Clear();
        Host.Messages.Clear();
    }

    [Fact]
    public void AnAddInInANamedDomainIsDispatchedHeardAndUnloaded()
    {
        Host.Keyin("dotnet load TestAddIn,TESTADDIN,SomeDomain a b");
        Assert.True(Host.Keyin("testaddin echo hi"));
        Assert.Contains("Info: echo hi", Host.Messages);
        Assert.Empty(TestAddIn.TestAddIn.Log);      // it ran in its own domain
        Host.Keyin("mdl unload TESTADDIN");
        Assert.Contains("Application TESTADDIN unloaded", Host.Messages);
        Assert.False(Host.Keyin("testaddin echo hi"));

        Host.Keyin("dotnet load TestAddIn,TESTADDIN,SomeDomain");
        Host.Messages.Clear();
        Host.Keyin("dotnet unloaddomain SomeDomain");
        Assert.Equal(new[] { "Application TESTADDIN unloaded" }, Host.Messages);
        Host.Keyin("dotnet loadlist no-such-list.txt");
        Assert.Contains("no-such-list.txt", Host.Messages.Last());
    }

    [Fact]
    public void ANewerAddInLoadsRunsAKeyinIsFoundAndUnloads()
    {
        Host.Keyin("mdl load NewerTestAddIn a b");
        Host.Keyin("newertestaddin echo hi");
        Assert.Equal("NEWERTESTADDIN", NewerAddIn.FindAddInByTaskId("NEWERTESTADDIN").MdlTaskId);
        Host.Keyin("mdl reload NEWERTESTADDIN x");
        Host.Keyin("mdl unload NEWERTESTADDIN");
        Assert.Equal(new[] { "run NewerTestAddIn a b", "echo hi NEWERTESTADDIN", "reload NEWERTESTADDIN x", "unloading Command", "unloaded Command" },
                     NewerLog.Log);
        Assert.Null(NewerAddIn.FindAddInByTaskId("NEWERTESTADDIN"));
        Assert.Contains("Application NEWERTESTADDIN unloaded", Host.Messages);
    }

    [Fact]
    public void AMessageWithAnAlertOpensTheAlertBox()
    {
        string alert = null;
        System.Action<string> openAlert = Module1.OpenAlert;
        Module1.OpenAlert = text => alert = text;
        Host.Keyin("mdl load NewerTestAddIn");
        Host.Keyin("newertestaddin echo quiet");
        Assert.Null(alert);
        Host.Keyin("newertestaddin alert Careful");
        Host.Keyin("mdl unload NEWERTESTADDIN");
        Module1.OpenAlert = openAlert;
        Assert.Equal("Error: Careful", alert);
    }
}
