/*
 * Checks which property changes a data grid passes on from the EC instances it edits. Each test
 * hands instances to a grid with SetDataToEdit, fires changes by hand through FakeInstance.Change,
 * and counts the DataGridDataChanged events collected in a list. The first test docks a customize
 * grid in the host window, gives it one editable tree node and one read-only tree node, and then
 * turns off, one at a time, the ways a change is held back. The second test shows a style grid
 * that stops passing changes once it is refreshed with no new data.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MstnPlatformNET.XDataTree;
using CadHost;
using Xunit;
using Host = CadHost.Host;

// The customize data grid (a WinForms pane docked in the host window) as a loaded add-in uses it.
public class DataGridTests
{
    /// <summary>
    /// xUnit builds the class anew for each Fact, so every test starts with the host running and
    /// the add-in loaded.
    /// </summary>
    public DataGridTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void TheGridEditsTheInstancesOfTheSelectedNodesAndPassesOnTheirChanges()
    {
        // A node's owner decides whether its instances can be edited: the Tasks node below gets a
        // read-only owner, so its instance is expected to come back locked.
        var tools = new XDataTreeNode("Tools", 4, true) { Owner = new ECIXDataTreeOwner(new DgnModel()) };
        var editable = new FakeInstance("ToolBox");
        tools.OriginalECInstanceList.Add(editable);
        var tasks = new XDataTreeNode("Tasks", 3, true) { Owner = new ECIXDataTreeOwner(new DgnModel()) { IsReadOnly = true } };
        var locked = new FakeInstance("Task");
        tasks.OriginalECInstanceList.Add(locked);

        var form = new Form();
        var grid = new CustomizeDataGrid(new ECFilterList(), new ECMenuProviderList(), "Customize", "customize.state", null, false) { Dock = DockStyle.Fill };
        form.Controls.Add(grid);
        HostWindow.Dock(form, DockStyle.Right);
        var changes = new List<ECPropertyValueChangedEventArgs>();
        grid.DataGridDataChanged += (sender, args) => changes.Add(args);

        // Two nodes give two instance lists, and the editable instance's ReferenceObject is set to
        // its node. Only that instance's change reaches the handler, so two changes give one
        // event.
        grid.SetDataToEdit(new ArrayList { tools, tasks });
        Assert.Equal(2, grid.InstanceListSet.Count);
        Assert.Same(tools, editable.ReferenceObject);
        Assert.True(locked.IsReadOnly);
        editable.Change();
        locked.Change();
        Assert.Single(changes);

        // Not passed on: while refreshes are off, changes marked to be ignored, and after the processing is cleared.
        grid.AllowRefreshes = false;
        editable.Change();
        grid.AllowRefreshes = true;
        editable.ExtendedData[CustomizeDataGrid.IgnoreChangeKey] = true;
        editable.Change();
        // The key is removed before the next change, so that change is dropped only because
        // ClearECInstanceChangeProcessing was called, not because of the key.
        editable.ExtendedData.Clear();
        grid.ClearECInstanceChangeProcessing();
        editable.Change();
        Assert.Single(changes);
        form.Dispose();
    }

    [Fact]
    public void TheStyleGridPassesOnChangesUntilItIsRefreshedEmpty()
    {
        var style = new FakeInstance("DetailingSymbolStyle");
        var grid = new StyleDataGrid(new ECFilterList(), new ECMenuProviderList(), "Styles", "styles.state", null);
        var changes = new List<ECPropertyValueChangedEventArgs>();
        grid.DataGridDataChanged += (sender, args) => changes.Add(args);

        grid.SetDataToEdit(new ECInstanceListSet { new ECInstanceList { style } });
        style.Change();
        // RefreshData with nothing new empties the instance set and unhooks the style, so the
        // second Change adds no event.
        grid.RefreshData();
        style.Change();
        Assert.Single(changes);
        Assert.Empty(grid.InstanceListSet);
        grid.Dispose();
    }
}
