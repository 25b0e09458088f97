/*
 * Exercises the session-level API as a loaded add-in would: locks, active settings, the native
 * host object, keyin queueing, capabilities, special folders and undo marks. The constructor
 * starts the host and loads TestAddIn before each test. Several checks read the host's raw tables,
 * through mdlParams_getLock and Module1.ActiveParams, to confirm what a managed setter wrote.
 */
using System;
using Bentley.MstnPlatformNET;
using Xunit;

// The newer generation's session API, called as a loaded add-in calls it while the host stand-in runs.
public class SessionTests
{
    public SessionTests()
    {
        CadHost.Host.Start();
        CadHost.Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void LocksAreSetInTheHostsLockTableAndReadByTheActiveLockSymbols()
    {
        Locks.SnapLockEnabled = true;
        Locks.AnnotationScaleLockEnabled = true;
        // Lock 501 follows SnapLockEnabled, since turning the snap lock off brings it back to 0,
        // and ActiveLockSymbols reads the same state.
        Assert.Equal(1, Utilities.mdlParams_getLock(501));
        Assert.Equal(1, Utilities.mdlParams_getLock(520));
        Assert.True(Bentley.Internal.MstnPlatformNET.ActiveLockSymbols.SnapLockEnabled());
        Locks.SnapLockEnabled = false;
        Assert.Equal(0, Utilities.mdlParams_getLock(501));
        Assert.False(Bentley.Internal.MstnPlatformNET.ActiveLockSymbols.SnapLockEnabled());
        Locks.PatternAssociationLockEnabled = true;
        Assert.True(Bentley.Internal.MstnPlatformNET.ActiveLockSymbols.PatternAssociationLockEnabled());
        Locks.PatternAssociationLockEnabled = false;
        Assert.False(Bentley.Internal.MstnPlatformNET.ActiveLockSymbols.PatternAssociationLockEnabled());
    }

    [Fact]
    public void HostNotifiesThreadCloseThenReleasesTheNativeHost()
    {
        // Constructing a Host raises the platform host count to 1. ThreadClose marks the thread
        // closed and brings the count back to 0.
        Host host = new Host();
        Assert.Equal(1, Module1.PlatformHostCount);
        host.ThreadClose();
        Assert.True(Module1.PlatformHostThreadClosed);
        Assert.Equal(0, Module1.PlatformHostCount);
    }

    [Fact]
    public void SettingsWriteTheActiveParametersAndReadThemBack()
    {
        Session.Instance.NewDesignFile("settings.dgn");
        Settings.LineWeight = 3;
        Settings.Angle = Math.PI / 2;
        Settings.IsoPlaneMode = Bentley.DgnPlatformNET.IsoPlaneValue.Right;
        Settings.SetActiveColor(new Bentley.DgnPlatformNET.ElementColor(5));
        // The angle is set in radians and stored in degrees, so PI/2 reads back as 90, compared to
        // 9 decimal places. The weight is stored as an unsigned value.
        Assert.Equal(3u, Module1.ActiveParams[ActiveUInt32Params.ACTIVE_WEIGHT]);
        Assert.Equal(90.0, (double)Module1.ActiveParams[ActiveDoubleParams.ACTIVE_ANGLE], 9);
        Assert.Equal(Bentley.DgnPlatformNET.IsoPlaneValue.Right, Settings.IsoPlaneMode);
        Assert.Equal(5, Settings.Color);
        // Linear precision isn't set by this test and is expected to read Decimal4Places.
        Assert.Equal(Bentley.DgnPlatformNET.PrecisionFormat.Decimal4Places, Settings.LinearPrecision);
    }

    [Fact]
    public void SettingsIgnoreValuesOutOfTheirRange()
    {
        // Each in-range write is followed by an out-of-range one that must leave the value
        // unchanged. Transparency 101, priority 7864289 and grid ratio 0 are all dropped.
        Settings.Transparency = 40;
        Settings.Transparency = 101;
        Settings.Priority = 10;
        Settings.Priority = 7864289;
        Settings.GridRatio = 2;
        Settings.GridRatio = 0;
        Assert.Equal(40, Settings.Transparency);
        Assert.Equal(10, Settings.Priority);
        Assert.Equal(2.0, Module1.ActiveParams[ActiveDoubleParams.GRIDRATIO]);
    }

    [Fact]
    public void SessionOpensAFileQueuesKeyinsAndKeepsCapabilities()
    {
        Session session = Session.Instance;
        // Returns 0 here, and the file then reports initialized with an active model.
        Assert.Equal(0, session.NewDesignFile("newer.dgn"));
        Assert.True(session.IsDesignFileInitialized);
        Assert.NotNull(session.GetActiveDgnModel());

        TestAddIn.TestAddIn.Log.Clear();
        // The queued keyin runs after the typed one, as the log order shows, even though it was
        // queued first.
        session.EnqueueKeyin("TestAddIn Echo queued");
        CadHost.Host.Keyin("TestAddIn Echo typed");
        Assert.Equal(new[] { "echo typed TESTADDIN", "echo queued TESTADDIN" }, TestAddIn.TestAddIn.Log);

        session.SetCapability(643, false);
        Assert.False(session.IsCapabilityEnabled(643));
        session.SetCapability(643, true);
        Assert.True(session.IsCapabilityEnabled(643));
        // ContainsMacros recognises the $(MS_DATA) form inside a longer string.
        Assert.True(session.ContainsMacros("$(MS_DATA)x"));
    }

    [Fact]
    public void SpecialFoldersComeFromTheProductsFileLocations()
    {
        // Afterwards the switchboard holds MicroStationFileLocations, and its local folder exists
        // on disk.
        Session.CreateSpecialFolders();
        var locations = Bentley.General.Switchboard.StandardFileLocations;
        Assert.IsType<MicroStationFileLocations>(locations);
        Assert.True(System.IO.Directory.Exists(locations.LocalUserApplicationDataPath));
        // the roaming folder is one level above the per-install local folder
        Assert.Equal("CADHost", System.IO.Path.GetFileName(locations.UserApplicationDataPath));
        Assert.Equal("CADHost", System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(locations.LocalUserApplicationDataPath)));
    }

    [Fact]
    public void UndoMarkNamesTheCommandWhileItRunsAndRestoresTheName()
    {
        string before = Session.Instance.GetCurrentCommandName();
        string during = null;
        // During the action the current command name is the mark's name, and after it the earlier
        // name is back.
        Bentley.Internal.MstnPlatformNET.UndoMark.Execute("Change Color", () => { during = Session.Instance.GetCurrentCommandName(); return true; });
        Assert.Equal("Change Color", during);
        Assert.Equal(before, Session.Instance.GetCurrentCommandName());
    }
}
