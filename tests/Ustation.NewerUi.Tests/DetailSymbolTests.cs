/*
 * Checks the menu that DetailSymbolMenuProvider adds to a style grid, and what its entry does when
 * it is activated. The menu is offered only when the grid sits in a form and holds exactly one
 * detailing symbol style. Given no collected entries, the provider makes its own MENU_Add parent;
 * given a collected Add entry, it hangs its entry under that one. Activating the entry fills
 * settings of the edited style from the active settings and colour. It also makes a style for an
 * empty list, skips read-only styles and raises one change event for the edited style.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.XDataTree;
using Xunit;
using Host = CadHost.Host;

// Detailing symbol styles in their style grid: the menu that adds the missing settings of a style.
public class DetailSymbolTests
{
    /// <summary>
    /// Each test runs with a new design file open, on top of the started host and the loaded
    /// add-in.
    /// </summary>
    public DetailSymbolTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
        Host.NewDesignFile("styles.dgn");
    }

    /// <summary>
    /// Creates an instance of the base detailing symbol style class; the tests expect its settings
    /// to read as null until something sets them.
    /// </summary>
    static IECInstance NewStyle()
    {
        return DetailingSymbolStyleManager.BaseSchema.GetClass(DetailingSymbolStyleManager.BaseClassName).CreateInstance();
    }

    /// <summary>
    /// Asks the provider for menu entries, passing the grid as the control together with the
    /// entries collected so far. With no list given, an empty one is passed, so no Add parent
    /// exists yet.
    /// </summary>
    static IECContextMenuEntry[] Menu(StyleDataGrid grid, ContextMenuEntryArray collected = null)
    {
        return new DetailSymbolMenuProvider().GetMenuItems("Styles", "PropertyGrid", false, null, null, null, null, grid, collected ?? new ContextMenuEntryArray());
    }

    [Fact]
    public void TheAddMenuFillsTheMissingSettingsOfAStyleFromTheActiveSettings()
    {
        // These are the active settings the add entry is expected to copy into the style: level,
        // line weight and line style.
        Settings.Level = "Default";
        Settings.LineWeight = 2;
        Settings.LineStyle = 3;
        var style = NewStyle();
        var form = new Form();
        var grid = new StyleDataGrid(new ECFilterList(), new ECMenuProviderList(), "Styles", "styles.state", null);
        form.Controls.Add(grid);
        grid.SetDataToEdit(new ECInstanceListSet { new ECInstanceList { style } });
        var changes = new List<ECPropertyValueChangedEventArgs>();
        // The handler is attached after SetDataToEdit, so only the change made by the menu action
        // is counted.
        grid.DataGridDataChanged += (sender, args) => changes.Add(args);

        IECContextMenuEntry[] entries = Menu(grid);
        Assert.Equal(new[] { "MENU_Add", "ADD_DetailingSymbolStyle" }, entries.Select(e => e.Name));
        Assert.Same(entries[0], entries[1].ParentEntry);
        Assert.True(entries[1].Enabled);
        // The level, weight and line style read back below come from the active settings; the line
        // style 3 comes back as the string "3". The underline length of 1000 is not set by the
        // test.
        entries[1].Activated();

        Assert.Equal("Default", style["PlanMarker.Level"].StringValue);
        Assert.Equal(2, style["PlanMarker.MainTerminator.Weight"].IntValue);
        Assert.Equal("3", style["InteriorElevationMarker.MainWing.Style"].StringValue);
        Assert.Equal(1000.0, style["DrawingViewMarker.UnderlineLength"].DoubleValue);
        // Exactly one change event is raised, and it is for this style.
        Assert.Same(style, changes.Single().PropertyValue.Instance);

        // Once the settings are there, the menu offers to add them no more.
        Assert.False(Menu(grid)[1].Enabled);
        form.Dispose();
    }

    [Fact]
    public void TheMenuIsOfferedForOneStyleInAPlacedStyleGridUnderTheAddMenuCollectedBefore()
    {
        var grid = new StyleDataGrid(new ECFilterList(), new ECMenuProviderList(), "Styles", "styles.state", null);
        grid.SetDataToEdit(new ECInstanceListSet { new ECInstanceList { NewStyle() } });
        // A grid that is not in a form gets no menu (null, not empty), and a control that is not a
        // style grid gets none either.
        Assert.Null(Menu(grid));
        Assert.Null(new DetailSymbolMenuProvider().GetMenuItems("Styles", "PropertyGrid", false, null, null, null, null, new Panel(), null));

        var form = new Form();
        form.Controls.Add(grid);
        var add = new ECContextMenuEntry("MENU_Add", "Add", 1, true, false, false, null);
        // Given a collected Add entry, the provider returns only its own entry and hangs it under
        // that Add entry.
        IECContextMenuEntry offered = Menu(grid, new ContextMenuEntryArray { add }).Single();
        Assert.Same(add, offered.ParentEntry);

        // Two styles at once, or a list without a style: nothing.
        grid.SetDataToEdit(new ECInstanceListSet { new ECInstanceList { NewStyle() }, new ECInstanceList { NewStyle() } });
        // Now that the grid is placed, these cases give an empty array rather than the null seen
        // earlier.
        Assert.Empty(Menu(grid));
        grid.SetDataToEdit(new ECInstanceListSet { new ECInstanceList { new FakeInstance("TextStyle") } });
        Assert.Empty(Menu(grid));
        form.Dispose();
    }

    [Fact]
    public void AddingMakesAMissingStyleLeavesReadOnlyOnesAndKeepsTheSettingsThere()
    {
        var missing = new ECInstanceList();
        var readOnly = NewStyle();
        readOnly.IsReadOnly = true;
        var partial = NewStyle();
        partial["DrawingViewMarker.BubbleSide"].IntValue = 1;
        partial["DrawingViewMarker.DisplayBoundary"].IntValue = 1;
        partial["PlanMarker.MainTerminator.Cell"].StringValue = "Arrow";
        var form = new Form();
        var grid = new StyleDataGrid(new ECFilterList(), new ECMenuProviderList(), "Styles", "styles.state", null);
        form.Controls.Add(grid);
        grid.SetDataToEdit(new ECInstanceListSet { missing, new ECInstanceList { readOnly }, new ECInstanceList { partial } });

        // The entry is built directly, with the grid as its last argument, and activated without
        // going through the provider.
        new DetailSymbolMenuEntry("ADD_DetailingSymbolStyle", "Add", 1, true, false, false, null, null, null, grid).Activated();

        // The empty list gets a style made for it, and that style is then filled.
        Assert.False(missing.Single()["DrawingViewMarker.DisplayAnnotation"].IsNull);
        Assert.True(readOnly["DrawingViewMarker.DisplayAnnotation"].IsNull);
        // In the partly set style, BubbleSide keeps its 1 but DisplayBoundary goes back to 0, and
        // PlanMarker.Level is left null.
        Assert.Equal(1, partial["DrawingViewMarker.BubbleSide"].IntValue);
        Assert.Equal(0, partial["DrawingViewMarker.DisplayBoundary"].IntValue);
        Assert.True(partial["PlanMarker.Level"].IsNull);
        form.Dispose();
    }

    [Fact]
    public void TheAddedMarkersTakeTheActiveColour()
    {
        var style = NewStyle();
        var form = new Form();
        var grid = new StyleDataGrid(new ECFilterList(), new ECMenuProviderList(), "Styles", "styles.state", null);
        form.Controls.Add(grid);
        grid.SetDataToEdit(new ECInstanceListSet { new ECInstanceList { style } });

        new DetailSymbolMenuEntry("ADD_DetailingSymbolStyle", "Add", 1, true, false, false, null, null, null, grid).Activated();

        // Colour settings of both markers hold an ElementColor object as their native value.
        Assert.IsType<Bentley.DgnPlatformNET.ElementColor>(style["PlanMarker.MainTerminator.Color"].NativeValue);
        Assert.IsType<Bentley.DgnPlatformNET.ElementColor>(style["InteriorElevationMarker.MainWing.Color"].NativeValue);
        form.Dispose();
    }
}
