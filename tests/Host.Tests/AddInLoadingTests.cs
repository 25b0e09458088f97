/*
 * Loads add-ins through key-ins in two ways: into a named application domain, and as the newer
 * generation. The constructor clears both add-ins' static logs and the host messages so each test
 * starts empty. Domain tests read the host messages, because the in-process static log cannot see
 * an add-in running in another domain. The newer add-in runs in this domain, so its log records
 * the calls in order.
 */
using System.Linq;
using CadHost;
using Xunit;
using Com = Bentley.Interop.MicroStationDGN;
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
        // The key-in names the assembly, task ID and domain, followed by arguments.
        Host.Keyin("dotnet load TestAddIn,TESTADDIN,SomeDomain a b");
        Assert.True(Host.Keyin("testaddin echo hi"));
        Assert.Contains("Info: echo hi", Host.Messages);
        // The log is empty here because the add-in's statics live in the other domain.
        Assert.Empty(TestAddIn.TestAddIn.Log);      // it ran in its own domain
        Host.Keyin("mdl unload TESTADDIN");
        Assert.Contains("Application TESTADDIN unloaded", Host.Messages);
        // Once unloaded, the add-in's key-ins are no longer known, so Keyin returns false.
        Assert.False(Host.Keyin("testaddin echo hi"));

        Host.Keyin("dotnet load TestAddIn,TESTADDIN,SomeDomain");
        Host.Messages.Clear();
        Host.Keyin("dotnet unloaddomain SomeDomain");
        // Unloading the domain unloads the application inside it, and it is reported exactly once.
        Assert.Equal(new[] { "Application TESTADDIN unloaded" }, Host.Messages);
        Host.Keyin("dotnet loadlist no-such-list.txt");
        // A missing list file is reported with its name in the latest message.
        Assert.Contains("no-such-list.txt", Host.Messages.Last());
    }

    [Fact]
    public unsafe void AnAddInInANamedDomainWorksOnTheHostsDesignFile()
    {
        Host.Keyin("newfile ev1.dgn");
        DesignKeyins.Run("active level Roads 1 3");
        Host.Keyin("reference attach site.dgn");
        Host.Keyin("dotnet load TestAddIn,TESTADDIN,EvDomain");
        Host.Keyin("testaddin watch");
        Host.Messages.Clear();
        Host.Keyin("testaddin file");
        // Two levels: Default plus Roads from the host key-in, both visible to the add-in in its
        // own domain.
        Assert.Equal("Info: file ev1.dgn, 2 levels, references site.dgn", Host.Messages.Last());
        DesignKeyins.Run("place line");
        DesignKeyins.DataPoint(new Com.Point3d());
        DesignKeyins.DataPoint(new Com.Point3d { X = 5 });
        DesignKeyins.Reset();
        Host.Keyin("testaddin line 0 1 5 1");
        // One line comes from the two data points and the reset, the other from the add-in's own
        // "line" key-in, so the watch reports Add Line twice.
        Assert.Equal(2, Host.Messages.Count(m => m == "Info: element Add Line"));
        Host.Messages.Clear();
        DesignKeyins.Run("list");
        Assert.Contains("  line 0,1 5,1", Host.Messages);
        Host.Keyin("testaddin close");
        Host.Keyin("testaddin file");
        // After the add-in closes the file, the name is empty and the native core also reports no
        // active file.
        Assert.StartsWith("Info: file , ", Host.Messages.Last());
        Assert.True(null == Module1.mdlDesign_getActiveFile());
        Host.Keyin("dotnet unloaddomain EvDomain");
    }

    [Fact]
    public void ANewerAddInLoadsRunsAKeyinIsFoundAndUnloads()
    {
        Host.Keyin("mdl load NewerTestAddIn a b");
        Host.Keyin("newertestaddin echo hi");
        Assert.Equal("NEWERTESTADDIN", NewerAddIn.FindAddInByTaskId("NEWERTESTADDIN").MdlTaskId);
        Host.Keyin("mdl reload NEWERTESTADDIN x");
        Host.Keyin("mdl unload NEWERTESTADDIN");
        // The newer add-in logs its run arguments, the key-in with its task ID, the reload
        // arguments, and then both unload events in that order.
        Assert.Equal(new[] { "run NewerTestAddIn a b", "echo hi NEWERTESTADDIN", "reload NEWERTESTADDIN x", "unloading Command", "unloaded Command" },
                     NewerLog.Log);
        Assert.Null(NewerAddIn.FindAddInByTaskId("NEWERTESTADDIN"));
        Assert.Contains("Application NEWERTESTADDIN unloaded", Host.Messages);
    }

    [Fact]
    public void AMessageWithAnAlertOpensTheAlertBox()
    {
        string alert = null;
        // The global alert hook is saved here and restored after the test.
        System.Action<string> openAlert = Module1.OpenAlert;
        Module1.OpenAlert = text => alert = text;
        Host.Keyin("mdl load NewerTestAddIn");
        Host.Keyin("newertestaddin echo quiet");
        // A message without an alert leaves the hook untouched.
        Assert.Null(alert);
        Host.Keyin("newertestaddin alert Careful");
        Host.Keyin("mdl unload NEWERTESTADDIN");
        Module1.OpenAlert = openAlert;
        // The alert text arrives with its "Error: " prefix.
        Assert.Equal("Error: Careful", alert);
    }
}
