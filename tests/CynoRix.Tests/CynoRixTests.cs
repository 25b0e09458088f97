/*
 * Drives the add-in end to end. The static constructor points the data source and registry at
 * fixed folders and starts the host once per class. Each test's constructor then makes a fresh
 * design file with view 1 at the sample centre and two tag sets, and loads the add-in; Dispose
 * unloads it. Tests work the docked viewer control directly, setting its combo items and calling
 * its measurement and point callbacks, and read back tags, levels and status text through the COM
 * application. The helpers scan a level, place line strings and catch message boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.Windowing;
using Blom.Urbex.Controls.Ext;
using CadHost;
using Xunit;
using ComApplication = Bentley.Interop.MicroStationDGN.Application;

// The add-in as the host stand-in loads it ("mdl load CynoRix"), on the CAD host's COM stand-in and the viewer
// stand-in over CALTALOR's sample data (a town in UTM 31N, 430000..430512 E, 4581000..4581512 N).
public class CynoRixTests : IDisposable
{
    /// <summary>
    /// The middle of the 512 m sample square on both axes (430000 + 256, 4581000 + 256), so offsets
    /// of a few tens of metres stay inside the data.
    /// </summary>
    const double X = 430256, Y = 4581256;
    static readonly ComApplication App = Utilities.ComApp;

    static CynoRixTests()
    {
        string dir = Path.GetDirectoryName(typeof(CynoRixTests).Assembly.Location);
        // The relative path climbs five folders up from the test assembly's folder, so it depends
        // on how deep the build output lies.
        Environment.SetEnvironmentVariable("URBEX_DATA_SOURCE", Path.GetFullPath(Path.Combine(dir, "../../../../../stubs/NatQUAVENIA/bin/sample")));
        // HostKeyinTests sets the same folder, so both classes share the settings the add-in
        // writes.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "cynorix-tests-registry"));
        // This runs once per class because it sits in the static constructor; every test then
        // reuses the running host.
        Host.Start();
    }

    public CynoRixTests()
    {
        // A new file per test means no elements, levels or tags carry over from an earlier test.
        DesignFile file = App.NewDesignFile("test.dgn");
        file.Views[1].Center = new Point3d { X = X, Y = Y };
        TagSet parcel = file.TagSets.Add("Parcel");
        parcel.TagDefinitions.Add("Area");
        parcel.TagDefinitions.Add("Height");
        // This tag set has no definitions, and the load test expects only "Parcel" in the table
        // list, so it checks that such sets are left out.
        file.TagSets.Add("Empty");
        // Loading comes after the tag sets exist, because the table list is filled at load; the
        // reload test shows that a later tag set appears only after a reload.
        Host.Keyin("mdl load CynoRix");
    }

    public void Dispose()
    {
        // Unloading after every test closes the viewport, so the next constructor's load docks a
        // fresh one.
        Host.Keyin("mdl unload CynoRix");
    }

    /// <summary>
    /// The unload test expects this lookup to give null once the window is gone.
    /// </summary>
    static WindowContent Window { get { return WindowManager.GetForMicroStation().Windows["EvvoTixViewport"]; } }
    /// <summary>
    /// Single throws if the window holds no viewer control or more than one.
    /// </summary>
    static MultiMapFrame Viewer { get { return Window.Content.Controls.OfType<MultiMapFrame>().Single(); } }

    /// <summary>
    /// Gives null, not an empty array, when the level does not exist, so tests can tell a removed
    /// or never-made level from an empty one.
    /// </summary>
    static Element[] OnLevel(string name)
    {
        Level level = App.ActiveDesignFile.Levels.Find(name, null);
        if (level == null)
            return null;
        ElementScanCriteria criteria = new ElementScanCriteriaClass();
        // All levels are excluded first so that the one included level is the only one scanned.
        criteria.ExcludeAllLevels();
        criteria.IncludeLevel(level);
        List<Element> found = new List<Element>();
        ElementEnumerator e = App.ActiveModelReference.Scan(criteria);
        while (e.MoveNext())
            found.Add(e.Current);
        return found.ToArray();
    }

    static LineElement Line(string level, params double[] xy)
    {
        // Consecutive pairs become points with Z left at zero; an odd trailing number is dropped
        // by the integer division. For example (X, Y, X + 10, Y) gives two points.
        Point3d[] pts = Enumerable.Range(0, xy.Length / 2).Select(i => new Point3d { X = xy[2 * i], Y = xy[2 * i + 1] }).ToArray();
        LineElement line = App.CreateLineElement1(null, ref pts);
        // Reuses the level by name if it exists, else creates it, so repeated calls on one level
        // name do not create duplicate levels.
        line.Level = App.ActiveDesignFile.Levels.Find(level, null) ?? App.ActiveDesignFile.AddNewLevel(level);
        App.ActiveModelReference.AddElement(line);
        return line;
    }

    /// <summary>Runs an action and closes (and returns the texts of) the message boxes it shows.</summary>
    static List<string> MessageBoxes(Action action)
    {
        List<string> texts = new List<string>();
        // Forms already open are recorded so that only boxes opened by the action are captured.
        HashSet<Form> before = new HashSet<Form>(System.Windows.Forms.Application.OpenForms.Cast<Form>());
        // A Windows Forms timer ticks through the message loop, so it still fires while a modal
        // box holds action() in that box's own loop.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f) && f.Visible).ToArray())
            {
                // The box's text is taken from its private string fields joined with '|', which is
                // why callers match with Contains rather than equality.
                texts.Add(string.Join("|", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
                // Closing the box ends its modal loop so that action() can return.
                box.Close();
            }
        };
        timer.Start();
        action();
        // Disposing stops the timer; a box that opens after action() returns is not captured.
        timer.Dispose();
        return texts;
    }

    /// <summary>
    /// Selects the table and field as a user would, then calls the first view's measurement
    /// callback as if an "Area" measurement had ended with no points.
    /// </summary>
    static void Measure(string table, string field, double value)
    {
        MultiMapFrame viewer = Viewer;
        viewer.m_table.SelectedItem = table;
        viewer.m_field.SelectedItem = field;
        viewer.OnMeasured(viewer.m_views[0], "Area", value, new PointF[0]);
    }

    [Fact]
    public void LoadDocksTheViewportWithTheTagSetsAsTables()
    {
        Assert.Equal("EvvoTix Viewport", Window.Content.Text);
        Assert.Equal(DockLocation.Right, Window.Location);
        Assert.False(Window.CanDockHorizontally);
        Assert.Equal(new object[] { "Parcel" }, Viewer.m_table.Items.Cast<object>());
        // The field list starts with the "<None>" entry, followed by the selected table's
        // definitions in the order they were added.
        Assert.Equal(new object[] { "<None>", "Area", "Height" }, Viewer.m_field.Items.Cast<object>());
    }

    [Fact]
    public void ReloadRefreshesTheTablesAndUnloadClosesTheViewport()
    {
        App.ActiveDesignFile.TagSets.Add("Roof").TagDefinitions.Add("Slope");
        // The reload reads the tag sets again, so "Roof", added after load, now appears.
        Host.Keyin("mdl reload CynoRix");
        Assert.Equal(new object[] { "Parcel", "Roof" }, Viewer.m_table.Items.Cast<object>());

        // The form is kept before unloading because the window lookup gives null afterwards, and
        // its disposal must still be checked.
        Form form = Window.Content;
        Host.Keyin("mdl unload CynoRix");
        Assert.Null(Window);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void GoToPointMovesTheViewerToTheDataPointAndResetEndsQuietly()
    {
        App.CadInputQueue.SendDataPoint(new Point3d { X = 430100, Y = 4581200 });
        // Keyin returns true when the command was handled; gotopoint takes the queued data point.
        Assert.True(Host.Keyin("cynorix gotopoint"));
        Assert.Equal("Point : 430100 ; 4581200", App.StatusText);
        Assert.True(Viewer.IsNearToLastCoord(430100, 4581200, 1));

        // When the queue holds a reset instead of a point, gotopoint clears the status and prompt
        // and leaves the viewer where it was.
        App.CadInputQueue.SendReset();
        Host.Keyin("cynorix gotopoint");
        Assert.Equal("", App.StatusText);
        Assert.Equal("", App.PromptText);
        Assert.True(Viewer.IsNearToLastCoord(430100, 4581200, 1));
    }

    [Fact]
    public void MeasurementIsSavedAsATagOfTheSelectedElements()
    {
        LineElement line = Line("Default", X, Y, X + 10, Y);
        App.ActiveModelReference.SelectElement(line, true);
        Viewer.SaveButtonChecked = true;
        Measure("Parcel", "Area", 42.5);
        Assert.Equal(new object[] { 42.5 }, line.GetTags().Where(t => t.TagDefinition.Name == "Area").Select(t => t.Value));
        // A saved measurement also drops the element from the selection.
        Assert.False(App.ActiveModelReference.IsElementSelected(line));
    }

    [Fact]
    public void MeasurementIsNotSavedWithoutSaveButtonFieldTagSetOrDefinition()
    {
        LineElement line = Line("Default", X, Y, X + 10, Y);
        App.ActiveModelReference.SelectElement(line, true);
        Measure("Parcel", "Area", 1);                                   // save button not checked
        Viewer.SaveButtonChecked = true;
        Measure("Parcel", "<None>", 2);
        Assert.Empty(line.GetTags());
        // Neither measurement saved, so the element is still selected.
        Assert.True(App.ActiveModelReference.IsElementSelected(line));

        App.ActiveDesignFile.TagSets.Add("Ghost");                     // offered by the viewer, no definition
        // AddTableInfo offers a "table,field" pair that has no matching tag definition, so the
        // save path reaches its missing-definition check.
        Viewer.AddTableInfo("Ghost,Depth");
        Assert.Contains(MessageBoxes(() => Measure("Ghost", "Depth", 3)), t => t.Contains("TagDefinition Depth not found and measurement will not be saved."));
        // "Gone" has no tag set at all, which reaches the earlier check.
        Viewer.AddTableInfo("Gone,Area");
        Assert.Contains(MessageBoxes(() => Measure("Gone", "Area", 4)), t => t.Contains("TagSet Gone not found and measurement will not be saved."));
        Assert.Empty(line.GetTags());
    }

    [Fact]
    public void ExtentsAndSelectedPointAreDrawnIntoTheirLevels()
    {
        MultiMapFrame viewer = Viewer;
        viewer.ShowTotalExtents = true;
        // Moving the viewer redraws the extent elements into their levels.
        viewer.GoToCoord(X, Y);
        Element visible = Assert.Single(OnLevel("EvvoTixVisibleExtent"));
        Point3d[] ring = visible.AsVertexList().GetVertices();
        // A closed rectangle has five vertices with the last repeating the first; ring[0] is the
        // upper-left corner and ring[2] the lower-right.
        Assert.Equal(5, ring.Length);
        Assert.Equal(viewer.GetVisibleULx(1), ring[0].X, 3);
        Assert.Equal(viewer.GetVisibleLRy(1), ring[2].Y, 3);
        Assert.Single(OnLevel("EvvoTixTotalExtent"));
        Assert.Equal(1, App.ActiveDesignFile.Levels.Find("EvvoTixTotalExtent", null).ElementColor);
        Assert.Empty(OnLevel("EvvoTixSelectedPoint"));

        // A picked point is drawn as two crossing lines whose vertex average is the point, so each
        // line's mean X is X + 5.
        viewer.OnPointSelected(X + 5, Y - 5);
        Element[] cross = OnLevel("EvvoTixSelectedPoint");
        Assert.Equal(2, cross.Length);
        Assert.All(cross, c => Assert.Equal(X + 5, c.AsVertexList().GetVertices().Average(p => p.X), 3));

        viewer.ShowTotalExtents = false;
        viewer.GoToCoord(X, Y);
        // With total extents off, the level itself is gone (OnLevel gives null), not just emptied.
        Assert.Null(OnLevel("EvvoTixTotalExtent"));
        Assert.Single(OnLevel("EvvoTixVisibleExtent"));

        Host.Keyin("newfile next.dgn");
        // After switching to a new file, the visible extent is drawn into that file as a single
        // element.
        Assert.Single(OnLevel("EvvoTixVisibleExtent"));
    }

    [Fact]
    public void OverlaysSendTheDisplayedLevelsToTheViewer()
    {
        // Three coordinate pairs make one line string, which the viewer shows as one shape of
        // three points.
        Line("Roads", X - 20, Y, X + 20, Y, X + 20, Y + 30);
        Level roads = App.ActiveDesignFile.Levels.Find("Roads", null);
        roads.ElementColor = 1;
        roads.ElementLineWeight = 3;
        Line("Hidden", X, Y, X + 1, Y + 1).Level.IsDisplayed = false;
        MultiMapFrame viewer = Viewer;
        viewer.m_overlays.Checked = true;

        string[] layers = Enumerable.Range(0, viewer.GetLayerCount(1)).Select(i => viewer.GetLayerName(i, 1)).ToArray();
        // "Hidden" is missing because its level is not displayed.
        Assert.Equal(new[] { "Default", "Roads" }, layers);
        VectorLayer layer = viewer.m_views[0].Layer("Roads");
        PointF[] shown = Assert.Single(layer.Shown);
        Assert.Equal(3, shown.Length);
        // Level colour 1 arrives as opaque red, and line weight 3 as a pen width of 3.
        Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), layer.Pens.Single().Color.ToArgb());
        Assert.Equal(3, layer.Pens.Single().Width);
    }

    [Fact]
    public void ViewerFollowsTheCadViewAfterARedrawWhenAsked()
    {
        Bentley.Interop.MicroStationDGN.View view = App.ActiveDesignFile.Views[1];
        view.Center = new Point3d { X = 430300, Y = 4581100 };
        view.Redraw();
        // A redraw alone does not move the viewer while CenterViewAtMap is off.
        Assert.False(Viewer.IsNearToLastCoord(430300, 4581100, 1));

        Viewer.CenterViewAtMap = true;
        view.Redraw();
        Assert.True(Viewer.IsNearToLastCoord(430300, 4581100, 1));
    }

    [Fact]
    public void ViewerFollowsTheFirstOpenCadViewWhenSeveralAreOpen()
    {
        Bentley.Interop.MicroStationDGN.View view = App.ActiveDesignFile.Views[1];
        view.Center = new Point3d { X = 430300, Y = 4581100 };
        // A second open view with a different centre; the viewer must still follow view 1.
        App.ActiveDesignFile.Views[2].IsOpen = true;
        App.ActiveDesignFile.Views[2].Center = new Point3d { X = 430100, Y = 4581400 };
        Viewer.CenterViewAtMap = true;
        view.Redraw();
        Assert.True(Viewer.IsNearToLastCoord(430300, 4581100, 1));
    }
}
