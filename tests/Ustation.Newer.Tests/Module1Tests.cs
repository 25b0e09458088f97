/*
 * Watches the session's file and model events while design files are opened and closed through the
 * host. Also reads the region code that Module1 takes from the current user's registry. The host
 * is started before each test.
 */
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using Xunit;

// The newer generation's native callbacks (Module1.cs) as the host stand-in makes them.
public class Module1Tests
{
    public Module1Tests()
    {
        CadHost.Host.Start();
    }

    [Fact]
    public void OpeningAndClosingDesignFilesRaiseTheSessionsFileAndModelEvents()
    {
        var events = new List<string>();
        // The handlers are kept in locals so the finally block removes the very same delegates.
        // Session.Instance is shared, and without removal later tests would keep adding to this
        // list.
        Session.DgnFileEventHandler start = f => events.Add("start " + f.GetFileName());
        Session.DgnFileEventHandler changing = f => events.Add("changing " + f.GetFileName());
        Session.DgnFileEventHandler stop = f => events.Add("stop " + f.GetFileName());
        Session.ModelRefActivateEventHandler activated = (n, o) => events.Add("activated " + n.GetDgnModel().ModelName);
        Session session = Session.Instance;
        session.OnMasterFileStart += start;
        session.OnMasterFileChanging += changing;
        session.OnMasterFileStop += stop;
        session.OnModelRefActivated += activated;
        try
        {
            CadHost.Host.NewDesignFile("first.dgn");
            CadHost.Host.Keyin("newfile second.dgn");
            session.CloseDesignFile();
        }
        finally
        {
            session.OnMasterFileStart -= start;
            session.OnMasterFileChanging -= changing;
            session.OnMasterFileStop -= stop;
            session.OnModelRefActivated -= activated;
        }
        // Events from earlier tests may come first, so the check starts at the first 'start
        // first.dgn'. Opening second.dgn raises changing for the old file before start for the new
        // one. Each start is followed by activation of the Default model, and closing raises stop
        // for second.dgn.
        int first = events.IndexOf("start first.dgn");
        Assert.True(first >= 0);
        Assert.Equal(new[] { "start first.dgn", "activated Default", "changing first.dgn", "start second.dgn", "activated Default", "stop second.dgn" },
            events.GetRange(first, events.Count - first));
    }

    [Fact]
    public void RegionCodeOfTheCurrentUserIsPassedOnlyWhenItIs102()
    {
        // Writes under HKCU\Software\Bentley directly. A value other than 102, and a missing one,
        // both read as "0".
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Bentley"))
        {
            key.SetValue("BuddiRegionCode", "5");
            Assert.Equal("0", Module1.GetBuddiRegionCode());
            key.SetValue("BuddiRegionCode", "102");
            Assert.Equal("102", Module1.GetBuddiRegionCode());
            // The value is deleted so the missing case can be checked after the key is disposed.
            key.DeleteValue("BuddiRegionCode");
        }
        Assert.Equal("0", Module1.GetBuddiRegionCode());
    }
}
