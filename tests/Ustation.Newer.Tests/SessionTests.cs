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
    public void LocksAreSetInTheHostsLockTable()
    {
        Locks.SnapLockEnabled = true;
        Locks.AnnotationScaleLockEnabled = true;
        Assert.Equal(1, Utilities.mdlParams_getLock(501));
        Assert.Equal(1, Utilities.mdlParams_getLock(520));
        Locks.SnapLockEnabled = false;
        Assert.Equal(0, Utilities.mdlParams_getLock(501));
    }

    [Fact]
    public void HostNotifiesThreadCloseThenReleasesTheNativeHost()
    {
        Host host = new Host();
        Assert.Equal(1, Module1.PlatformHostCount);
        host.ThreadClose();
        Assert.True(Module1.PlatformHostThreadClosed);
        Assert.Equal(0, Module1.PlatformHostCount);
    }

    [Fact]
    public void SettingsWriteTheActiveParametersAndReadThemBack()
    {
        Settings.LineWeight = 3;
        Settings.Angle = Math.PI / 2;
        Settings.IsoPlaneMode = Bentley.DgnPlatformNET.IsoPlaneValue.Right;
        Settings.SetActiveColor(new Bentley.DgnPlatformNET.ElementColor(5));
        Assert.Equal(3u, Module1.ActiveParams[ActiveUInt32Params.ACTIVE_WEIGHT]);
        Assert.Equal(90.0, (double)Module1.ActiveParams[ActiveDoubleParams.ACTIVE_ANGLE], 9);
        Assert.Equal(Bentley.DgnPlatformNET.IsoPlaneValue.Right, Settings.IsoPlaneMode);
        Assert.Equal(5, Settings.Color);
        Assert.Equal(Bentley.DgnPlatformNET.PrecisionFormat.Decimal4Places, Settings.LinearPrecision);
    }

    [Fact]
    public void SettingsIgnoreValuesOutOfTheirRange()
    {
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
}
