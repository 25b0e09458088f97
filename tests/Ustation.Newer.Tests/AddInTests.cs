/*
 * These tests cover the newer AddIn statics against the CadHost stub. Each constructor starts the
 * stub, unloads TestAddIn and clears its messages, so every test begins with the add-in not loaded
 * and an empty message list.
 */
using System;
using System.Linq;
using Bentley.MstnPlatformNET;
using Xunit;

// The newer generation's add-in base: the system add-in the host starts, and loading through the host.
public class AddInTests
{
    public AddInTests()
    {
        CadHost.Host.Start();
        CadHost.Host.Keyin("mdl unload TestAddIn");
        CadHost.Host.Messages.Clear();
    }

    [Fact]
    public unsafe void SystemAddInStandsForTheHostTaskAndKeepsItsApplicationType()
    {
        SystemAddIn system = SystemAddIn.Instance;
        Assert.Equal("USTN", system.MdlTaskId);
        Assert.Equal((IntPtr)Module1.mdlSystem_getUstnMdlDesc(), system.GetMdlDescriptor());
        system.ApplicationType = MdlApplicationType.DesignApp;
        Assert.Equal(MdlApplicationType.DesignApp, system.ApplicationType);
    }

    [Fact]
    public void ApplicationListLoadsThroughTheHostAndUnloads()
    {
        // The list is read from this environment variable by name. "first" reaches the add-in's
        // Run as its command line, which logs "run TestAddIn first".
        Environment.SetEnvironmentVariable("NEWER_TEST_APPS", "TestAddIn");
        Assert.Equal(0, AddIn.LoadApplicationListByConfigVar("NEWER_TEST_APPS", "first", MdlApplicationType.User));
        Assert.Contains("Application TESTADDIN loaded", CadHost.Host.Messages);
        Assert.Equal("run TestAddIn first", TestAddIn.TestAddIn.Log.Last());

        Assert.Equal(0, AddIn.UnloadAddIn("TESTADDIN"));
        Assert.Contains("Application TESTADDIN unloaded", CadHost.Host.Messages);
        // A second unload of the same id returns -1, and so does loading a list whose variable is
        // not set.
        Assert.Equal(-1, AddIn.UnloadAddIn("TESTADDIN"));
        Assert.Equal(-1, AddIn.LoadApplicationListByConfigVar("NEWER_NO_SUCH_LIST", null, MdlApplicationType.User));
    }

    [Fact]
    public void AThrowingEventHandlerNeitherStopsTheNextNorReachesTheHost()
    {
        var events = new Bentley.Internal.MstnPlatformNET.EventHandlerSet();
        bool secondRan = false;
        // The first handler throws. Fire must catch it and still call the second handler, or the
        // test fails on the exception or on secondRan.
        events.AddHandler("key", new EventHandler((s, e) => { throw new InvalidOperationException(); }));
        events.AddHandler("key", new EventHandler((s, e) => secondRan = true));
        events.Fire("key", this, EventArgs.Empty);
        Assert.True(secondRan);
    }
}
