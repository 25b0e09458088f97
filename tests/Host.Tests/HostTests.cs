/*
 * Drives the host with key-ins against the test add-in: loading and unloading, command dispatch,
 * the domain dialog, design-file events and refused unloads. The constructor clears the add-in's
 * static log and host messages and resets RefuseUnload, so a test that fails midway does not leave
 * refusal switched on for the next. Tests read the log for what the add-in saw and the host
 * messages for what was reported.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.MicroStation;
using CadHost;
using Xunit;
using Log = TestAddIn.TestAddIn;

// Drives the host stand-in with key-ins, as a user types them, against the test add-in.
public class HostTests
{
    public HostTests()
    {
        Host.Start();
        Log.Log.Clear();
        Log.RefuseUnload = false;
        Host.Messages.Clear();
    }

    static void Keyin(string keyin)
    {
        Host.Keyin(keyin);
    }

    [Fact]
    public void LoadRunsTheAddInAndUnloadRaisesItsEvents()
    {
        Keyin("mdl load TestAddIn a b");
        Assert.Equal("run TestAddIn a b", Log.Log[0]);
        Assert.Equal("TESTADDIN", AddIn.FindAddInByTaskId("TESTADDIN").MdlTaskId);

        Keyin("mdl unload TestAddIn");
        // Skip(1) passes over the "run" line; unloading logs both events in order.
        Assert.Equal(new[] { "unloading Command", "unloaded Command" }, Log.Log.Skip(1));
        Assert.Null(AddIn.FindAddInByTaskId("TESTADDIN"));
        Assert.Contains("Application TESTADDIN unloaded", Host.Messages);
    }

    [Fact]
    public void KeyinsReachTheAddInTableAndTheAddInManager()
    {
        Keyin("mdl load TestAddIn");
        Keyin("TestAddIn Echo hi there");
        Assert.Contains("echo hi there TESTADDIN", Log.Log);

        // A nonzero argument reads total memory with collection forced.
        Keyin("dotnet gc totalmemory 1");
        Assert.StartsWith("GetTotalMemory(True): ", Host.Messages.Last());

        Keyin("dotnet unload TestAddIn");
        Assert.Null(AddIn.FindAddInByTaskId("TESTADDIN"));
        Assert.False(Host.Keyin("testaddin echo again"));
    }

    [Fact]
    public void GcCollectWithAGenerationOutOfRangeCollectsAll()
    {
        // A negative or too-large generation still counts as handled.
        Assert.True(Host.Keyin("dotnet gc collect -1"));
        Assert.True(Host.Keyin("dotnet gc collect 99999999999"));
    }

    [Fact]
    public void DialogListsTheDomainAndItsAppAndUnloadsIt()
    {
        Keyin("mdl load TestAddIn");
        Keyin("dotnet dialog");
        Form dialog = Application.OpenForms.Cast<Form>().Single(f => f.Text == ".NET AppDomain Manager");
        ListBox domains = (ListBox)dialog.Controls.Find("DomainsListBox", true)[0];
        ListBox apps = (ListBox)dialog.Controls.Find("AppsListBox", true)[0];
        Assert.Equal(1, domains.Items.Count);
        // Each item shows the task ID twice.
        Assert.Equal("TESTADDIN,TESTADDIN", apps.GetItemText(apps.Items[0]));

        apps.SelectedIndex = 0;
        ((Button)dialog.Controls.Find("AppUnloadButton", true)[0]).PerformClick();
        Assert.Null(AddIn.FindAddInByTaskId("TESTADDIN"));
        dialog.Close();
    }

    [Fact]
    public void DesignFileAndReloadEventsReachTheAddIn()
    {
        Keyin("mdl load TestAddIn");
        Keyin("newfile one.dgn");
        Keyin("newfile two.dgn");
        Keyin("mdl reload TestAddIn again");
        Keyin("mdl unload TestAddIn");
        Assert.Equal(new[] { "newfile AfterDesignFileOpen one.dgn", "newfile BeforeDesignFileClose one.dgn",
                             "newfile AfterDesignFileOpen two.dgn", "reload TestAddIn again" }, Log.Log.SkipWhile(line => !line.EndsWith(" one.dgn")).Take(4));
    }

    [Fact]
    public void AnAddInThatRefusesStaysLoaded()
    {
        Keyin("mdl load TestAddIn");
        Log.RefuseUnload = true;
        Keyin("mdl unload TestAddIn");
        Assert.NotNull(AddIn.FindAddInByTaskId("TESTADDIN"));
        // The refusal message uses the name as typed, not the task ID.
        Assert.Contains("Application TestAddIn refused to unload", Host.Messages);
        Log.RefuseUnload = false;
        Keyin("mdl unload TestAddIn");
        Assert.Null(AddIn.FindAddInByTaskId("TESTADDIN"));
    }

    [Fact]
    public void UnknownAddInKeyinAndUnloadAreReported()
    {
        Keyin("mdl load NoSuchAddIn");
        Keyin("no such command");
        Keyin("mdl unload TestAddIn");
        // Each failure gives one message, in key-in order.
        Assert.Equal(new[] { "Application NoSuchAddIn not found", "Unknown command: no such command", "Application TestAddIn is not loaded" },
                     Host.Messages);
    }
}
