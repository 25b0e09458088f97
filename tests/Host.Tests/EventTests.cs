/*
 * Checks that design-file events raised by the host reach add-ins that subscribed with their
 * "watch" key-in. Each test starts the host, loads and subscribes an add-in, and clears its log.
 * The actions run in try, and the add-in is unloaded in finally so the shared host is left clean.
 * Log lines are compared in order, which also fixes the order the host raises events.
 */
using System.Linq;
using CadHost;
using Xunit;
using Com = Bentley.Interop.MicroStationDGN;
using Log = TestAddIn.TestAddIn;
using NewerLog = NewerTestAddIn.NewerTestAddIn;

// The design-file events the host raises reach an add-in that subscribed (key-in "testaddin watch").
public class EventTests
{
    [Fact]
    public void ComElementAndLevelChangesReachTheAddIn()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
        Host.Keyin("testaddin watch");
        Log.Log.Clear();
        try
        {
            Com.Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;
            Com.Level level = app.ActiveDesignFile.AddNewLevel("Watched");
            level.ElementColor = 3;
            Com.Point3d[] points = { new Com.Point3d(), new Com.Point3d { X = 5 } };
            Com.LineElement line = app.CreateLineElement1(null, ref points);
            app.ActiveModelReference.AddElement(line);
            line.Rewrite();
            app.ActiveModelReference.RemoveElement(line);
            app.ActiveDesignFile.DeleteLevel(level);

            // The level's ID is taken from the third word of the first log line, "level Create
            // id".
            string id = Log.Log[0].Split(' ')[2];
            Assert.Equal(new[] { "level Create " + id, "level ChangeAttribute " + id, "element Add Line", "element Modify Line",
                "element Delete ", "level Delete " + id }, Log.Log);
        }
        finally
        {
            Host.Keyin("mdl unload TestAddIn");
        }
    }

    [Fact]
    public void OpeningAndClosingADesignFileReachTheAddIn()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
        Host.Keyin("testaddin watch");
        Log.Log.Clear();
        try
        {
            Host.Keyin("newfile watched.dgn");
            Host.Keyin("reference attach other.dgn");
            Bentley.Internal.MicroStation.Session.Instance.CloseDesignFile();
            // The add-in's own "newfile" lines are filtered out, leaving the event order from
            // opening through exit.
            Assert.Equal(new[] { "opening watched.dgn", "model Active", "reference New", "exit design file" }, Log.Log.Where(l => !l.StartsWith("newfile")));
        }
        finally
        {
            Host.Keyin("mdl unload TestAddIn");
        }
    }

    [Fact]
    public void TheHostsEventsReachANewerAddInThatSubscribed()
    {
        Host.Start();
        Host.Keyin("mdl load NewerTestAddIn");
        Host.Keyin("newertestaddin watch");
        Host.Keyin("mdl load TestAddIn");
        NewerLog.Log.Clear();
        try
        {
            Host.Keyin("newfile b.dgn");
            DesignKeyins.Run("active level Roads 1 3");  // the host's own key-in (the program joins it in ComHooks)
            Host.Keyin("reference attach site.dgn");
            Host.Keyin("mdl unload TestAddIn");
            string id = NewerLog.Log.First(l => l.StartsWith("level")).Split(' ')[2];
            // Setting colour and weight in one key-in gives two ChangeAttribute events.
            Assert.Equal(new[] { "opening b.dgn", "model Active", "newfile AfterDesignFileOpen b.dgn", "level Create " + id,
                "level ChangeAttribute " + id, "level ChangeAttribute " + id, "reference New", "app unloaded TESTADDIN" },
                NewerLog.Log.Where(l => !l.StartsWith("newfile BeforeDesignFileClose")));
            // The newer add-in also reports the event to the host messages as Info.
            Assert.Contains("Info: reference New", Host.Messages);
        }
        finally
        {
            Host.Keyin("mdl unload NewerTestAddIn");
        }
    }
}
