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
}
