/*
 * Builds a design file only through the host's own key-ins, as a user types them, then checks that
 * the add-in's viewer saw the tag sets, levels, selection and view. Ending with "list" confirms
 * what the add-in wrote back: the measurement tag on the picked element and its visible-extent
 * level. The try/finally unloads the add-in even when an assertion fails, so later tests on the
 * shared host find it unloaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using Bentley.Windowing;
using Blom.Urbex.Controls.Ext;
using CadHost;
using Xunit;

// The add-in's jobs on a design file made with the host stand-in's own keyins, as a user types them.
public class HostKeyinTests
{
    static HostKeyinTests()
    {
        string dir = Path.GetDirectoryName(typeof(HostKeyinTests).Assembly.Location);
        Environment.SetEnvironmentVariable("URBEX_DATA_SOURCE", Path.GetFullPath(Path.Combine(dir, "../../../../../stubs/NatQUAVENIA/bin/sample")));
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "cynorix-tests-registry"));
        Host.Start();
        ComHooks.Join();
    }

    /// <summary>
    /// Each key-in must be handled; the key-in itself is the failure message, so a failing step is
    /// named.
    /// </summary>
    static void Keyins(params string[] keyins)
    {
        foreach (string keyin in keyins)
            Assert.True(Host.Keyin(keyin), keyin);
    }

    [Fact]
    public void TagSetsElementsSelectionLevelsAndViewReachTheAddInsJobs()
    {
        Keyins("newfile keyins.dgn", "tagset Parcel Area Height", "mdl load CynoRix");
        try
        {
            MultiMapFrame viewer = WindowManager.GetForMicroStation().Windows["EvvoTixViewport"].Content.Controls.OfType<MultiMapFrame>().Single();
            Assert.Equal(new object[] { "Parcel" }, viewer.m_table.Items.Cast<object>());
            Host.Messages.Clear();
            // "xy=abc" and the one-coordinate "xy=430200" are the two rejected points counted
            // below. Each reset ends a placement, and the last point, given after Plots is hidden,
            // picks the line string.
            Keyins("active level Roads 1 3", "place linestring", "xy=430200,4581200", "xy=430300,4581200", "xy=abc", "xy=430200",
                   "xy=430300,4581300", "reset", "active level Plots", "place shape", "xy=430100,4581100", "xy=430150,4581100",
                   "xy=430150,4581150", "reset", "level display Plots off", "xy=430250,4581201");
            Assert.Equal(2, Host.Messages.Count(m => m == "Invalid point"));
            Assert.Contains("Selected: 1 element(s)", Host.Messages);

            viewer.SaveButtonChecked = true;                          // on the picked line string
            viewer.m_table.SelectedItem = "Parcel";
            viewer.m_field.SelectedItem = "Area";
            // With the line string selected, this writes Area=42.5 onto it, which the listing
            // shows below.
            viewer.OnMeasured(viewer.m_views[0], "Area", 42.5, new PointF[0]);
            viewer.m_overlays.Checked = true;                          // the displayed levels
            string[] layers = Enumerable.Range(0, viewer.GetLayerCount(1)).Select(i => viewer.GetLayerName(i, 1)).ToArray();
            Assert.Contains("Roads", layers);
            // Plots is left out because its display was turned off.
            Assert.DoesNotContain("Plots", layers);
            viewer.CenterViewAtMap = true;
            Keyins("view center xy=430300,4581100");
            Assert.True(viewer.IsNearToLastCoord(430300, 4581100, 1));

            Host.Messages.Clear();
            Keyins("list");
            Assert.Contains("Level Roads: colour 1, weight 3, display on", Host.Messages);
            Assert.Contains("  line string 430200,4581200 430300,4581200 430300,4581300 Area=42.5", Host.Messages);
            Assert.Contains("Level Plots: colour 0, weight 0, display off", Host.Messages);
            Assert.Contains("  shape 430100,4581100 430150,4581100 430150,4581150 430100,4581100", Host.Messages);
            // The add-in made this level for its visible extent with colour 3 and weight 2.
            Assert.Contains("Level EvvoTixVisibleExtent: colour 3, weight 2, display on", Host.Messages);
        }
        finally
        {
            Host.Keyin("mdl unload CynoRix");
        }
    }
}
