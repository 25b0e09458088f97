using System;
using Bentley.Internal.MicroStation;
using CadHost;
using Xunit;

// The older generation's API as a loaded add-in calls it, while the host stand-in runs in-process.
public class OlderTests
{
    public OlderTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void SessionSettingsAndLocksReadBackWhatWasSet()
    {
        Host.NewDesignFile("j35.dgn");
        Assert.EndsWith("j35.dgn", Session.Instance.GetActiveFileName());
        Session.Instance.SetCapability(7, false);
        Assert.False(Session.Instance.IsCapabilityEnabled(7));

        Settings.AngleMode = (AngleModeType)2;
        Locks.TrueScaleCells = true;
        Locks.AnnotationScaleLockEnabled = true;
        Assert.Equal((AngleModeType)2, Settings.AngleMode);
        Assert.True(Locks.TrueScaleCells);
        Assert.True(Settings.UseAnnotationScale);
    }
}
