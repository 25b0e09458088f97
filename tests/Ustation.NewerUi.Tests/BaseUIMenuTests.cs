/*
 * Builds bare data tree nodes of a given UI type and asks BaseUIMenuProvider for the context menu
 * the customization grid would show. Each test sets the grid's edited nodes and may name a
 * category and a property value. It then checks which entries appear, their parents, labels and
 * enabled state, and what activating one writes into the node's EC instance. The grid's
 * DataGridDataChanged events are collected in m_changes, so a test can confirm that one activation
 * reports exactly one change with the right access string.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.XDataTree;
using Xunit;
using Host = CadHost.Host;

// The customization editor's context menu on tool, tool box, task and menu nodes: adding and removing their properties.
public class BaseUIMenuTests
{
    /// <summary>
    /// The grid is made with the ToolBox_Editor requestor, which Menu passes by default; a menu
    /// asked for another requestor is refused.
    /// </summary>
    readonly CustomizeDataGrid m_grid = new CustomizeDataGrid(new ECFilterList(), new ECMenuProviderList(), "ToolBox_Editor", "ui.state", null, true);
    readonly List<ECPropertyValueChangedEventArgs> m_changes = new List<ECPropertyValueChangedEventArgs>();
    /// <summary>
    /// A plain descriptor for object, passed as the category argument whenever a test names a
    /// category.
    /// </summary>
    static readonly ICustomTypeDescriptor s_category = TypeDescriptor.GetProvider(typeof(object)).GetTypeDescriptor(typeof(object));

    public BaseUIMenuTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
        // Each test works in a fresh customize.dgn, and the handler collects every data change the
        // grid reports.
        Host.NewDesignFile("customize.dgn");
        m_grid.DataGridDataChanged += (sender, args) => m_changes.Add(args);
    }

    /// <summary>
    /// Makes a node owned by a data tree, holding one instance of the base UI class. That
    /// instance's UIType decides which menu the provider builds, and readOnly sets the owner's
    /// IsReadOnly.
    /// </summary>
    static XDataTreeNode Node(string name, string uiType, DataTreesProcessor trees, bool readOnly = false)
    {
        var node = new XDataTreeNode(name, trees.HandlerID, true) { Owner = new ECIXDataTreeOwner(null) { IsReadOnly = readOnly } };
        IECInstance instance = DgnlibUserInterfaceManager.BaseSchema.GetClass(DgnlibUserInterfaceManager.BaseClassName).CreateInstance();
        instance["UIType"].StringValue = uiType;
        node.OriginalECInstanceList.Add(instance);
        return node;
    }

    static IECInstance Instance(XDataTreeNode node) { return node.GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName); }

    /// <summary>
    /// Runs the provider as the property grid would. Nodes, when given, first become the grid's
    /// edited data; with none, whatever an earlier call set stays in place. The property descriptor
    /// is built from the value, which may be null.
    /// </summary>
    IECContextMenuEntry[] Menu(ICustomTypeDescriptor category = null, IECPropertyValue value = null, string categoryName = null,
        string requestor = "ToolBox_Editor", bool editing = false, params XDataTreeNode[] nodes)
    {
        if (0 != nodes.Length)
            m_grid.SetDataToEdit(new ArrayList(nodes));
        return new BaseUIMenuProvider().GetMenuItems(requestor, "PropertyGrid", editing, categoryName, category, value,
            new ECEnumerablePropertyDescriptor(value), m_grid, new ContextMenuEntryArray());
    }

    /// <summary>
    /// Single throws unless exactly one entry has the name, so every lookup also rules out
    /// duplicates.
    /// </summary>
    static IECContextMenuEntry Entry(IECContextMenuEntry[] entries, string name) { return entries.Single(e => e.Name == name); }

    [Fact]
    public void TheAddMenuOfAToolFillsASettingFromTheActiveSettings()
    {
        // A NamedTool node with KeyPoint already given a value, while the active snap mode is
        // Center and the override None.
        XDataTreeNode tool = Node("Place Line", "NamedTool", XDataTreeSessionMgr.ToolBoxDataTrees);
        Instance(tool)["NamedTool.Tool_Settings.Settings.KeyPoint"].IntValue = 3;
        Settings.SnapOverride = SnapMode.None;
        Settings.SnapMode = SnapMode.Center;

        IECContextMenuEntry[] entries = Menu(nodes: tool);
        IECContextMenuEntry add = Entry(entries, "Add"), settings = Entry(entries, "ToolSetting_Settings");
        // Entries come as a flat array; nesting is carried by ParentEntry, so Add's children are
        // the entries pointing at it, in this order.
        Assert.Same(add, settings.ParentEntry);
        Assert.Equal(new[] { "ToolSetting_Settings", "ToolSetting_Locks", "Tool_GeneralData", "Tool_CommandData", "ToolSetting_ItemSettings" },
            entries.Where(e => e.ParentEntry == add).Select(e => e.Name));
        // KeyPoint, given a value above, shows disabled, while the unset SnapMode is enabled and
        // labelled 'Snap Mode'.
        Assert.False(Entry(entries, "ToolSetting_KeyPoint").Enabled);
        IECContextMenuEntry snapMode = Entry(entries, "ToolSetting_SnapMode");
        Assert.Equal("Snap Mode", snapMode.DisplayLabel);
        Assert.True(snapMode.Enabled);

        // Activating copies the active snap mode into the tool's setting and raises one grid
        // change for that access string.
        snapMode.Activated();
        Assert.Equal((int)SnapMode.Center, Instance(tool)["NamedTool.Tool_Settings.Settings.SnapMode"].IntValue);
        Assert.Equal("NamedTool.Tool_Settings.Settings.SnapMode", m_changes.Single().PropertyValue.AccessString);

        // The override falls back to the snap mode.
        Menu(s_category, null, "Settings").Single(e => e.Name == "ToolSetting_SnapOverride").Activated();
        // That menu was asked without nodes, so it acted on the same tool. With the override at
        // None, Center is what lands.
        Assert.Equal((int)SnapMode.Center, Instance(tool)["NamedTool.Tool_Settings.Settings.SnapOverride"].IntValue);
    }

    [Fact]
    public void ACategoryOffersItsOwnEntriesAndAPropertyItsRemoval()
    {
        XDataTreeNode tool = Node("Place Arc", "NamedTool", XDataTreeSessionMgr.ToolBoxDataTrees);
        IECInstance instance = Instance(tool);
        // One item setting with a name and a value, so there is something to remove.
        instance["NamedTool.Tool_Settings.ItemSettings[0].Name"].StringValue = "Radius";
        instance["NamedTool.Tool_Settings.ItemSettings[0].Value"].StringValue = "2";

        // The Locks category yields 19 entries, none with a parent, and the snap one is labelled
        // 'Add Snap'.
        IECContextMenuEntry[] locks = Menu(s_category, null, "Locks", nodes: tool);
        Assert.Equal(19, locks.Length);
        Assert.All(locks, e => Assert.Null(e.ParentEntry));
        Assert.Equal("Add Snap", Entry(locks, "ToolSetting_Snap").DisplayLabel);

        // An item setting is removed with all its members.
        IECContextMenuEntry remove = Menu(s_category, instance["NamedTool.Tool_Settings.ItemSettings[0]"], "ItemSettings").Single();
        // Asked on the array element, the menu holds only Remove; activating it nulls the whole
        // element and reports a single change.
        Assert.Equal("Remove", remove.Name);
        remove.Activated();
        Assert.True(instance["NamedTool.Tool_Settings.ItemSettings[0]"].IsNull);
        Assert.Single(m_changes);

        // A general property outside the removable ones gets no entry.
        Assert.Empty(Menu(s_category, instance["NamedTool.Description"], "General"));
    }

    [Fact]
    public void TheSessionCollectsTheEntriesOfTheRegisteredProviders()
    {
        // CollectContextMenuEntries fills a WinForms menu from the registered providers. For a
        // tool, only the Add entry shows at the top.
        m_grid.SetDataToEdit(new ArrayList { Node("Place Line", "NamedTool", XDataTreeSessionMgr.ToolBoxDataTrees) });
        var menu = new System.Windows.Forms.ContextMenu();
        XDataTreeSessionMgr.CollectContextMenuEntries(menu.MenuItems, "ToolBox_Editor", m_grid);
        Assert.Equal(new[] { "Add" }, menu.MenuItems.Cast<System.Windows.Forms.MenuItem>().Select(item => item.Text));
    }

    [Fact]
    public void TheMenuIsRefusedUnlessEveryNodeIsAnEditableUserInterfaceItemOfOneType()
    {
        XDataTreeNode tool = Node("Place Line", "NamedTool", XDataTreeSessionMgr.ToolBoxDataTrees);
        // Each call breaks one condition and gets null: another requestor, edit mode, a plain
        // object as grid, mixed node types, a read-only owner, and an unknown UI type. The
        // edit-mode call passes no nodes, so the grid still holds the tool from the call before.
        Assert.Null(Menu(requestor: "Styles", nodes: tool));
        Assert.Null(Menu(editing: true));
        Assert.Null(new BaseUIMenuProvider().GetMenuItems("ToolBox_Editor", "PropertyGrid", false, null, null, null, null, new object(), new ContextMenuEntryArray()));
        Assert.Null(Menu(nodes: new[] { tool, Node("Main", "ToolContainer", XDataTreeSessionMgr.ToolBoxDataTrees) }));
        Assert.Null(Menu(nodes: Node("Place Line", "NamedTool", XDataTreeSessionMgr.ToolBoxDataTrees, true)));
        Assert.Null(Menu(nodes: Node("Plain", "Unknown", XDataTreeSessionMgr.ToolBoxDataTrees)));
    }

    [Fact]
    public void AToolReferenceNavigatesTheEditDialogsToItsTool()
    {
        // Lists a library with a Main tool box holding Place Line; the finally block clears
        // MS_DGNLIBLIST afterwards.
        UserInterfaceTests.ListLibrary("ToolBox | Main | ToolContainer", @"ToolBox | Main\Place Line | NamedTool");
        XDataTreeNode reference = Node("Line", "NamedToolRef", XDataTreeSessionMgr.ToolBoxDataTrees);
        Instance(reference)["NamedToolRef.ToolPath"].StringValue = "Main\\Place Line";
        var dialog = new EditDialog();
        // Registered with the session so navigation reaches it, and removed in finally so later
        // tests don't see it.
        XDataTreeSessionMgr.XDataTreeEditDialogs.Add(dialog);
        try
        {
            // Activating the tool path entry follows Main\Place Line and selects that tool in the
            // registered dialog.
            Menu(s_category, Instance(reference)["NamedToolRef.ToolPath"], "ToolReference", nodes: reference).Single(e => e.Name == "ProcessingData_ToolPath").Activated();
            Assert.Equal("Place Line", dialog.Selected.Single().Name);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("MS_DGNLIBLIST", null);
            XDataTreeSessionMgr.XDataTreeEditDialogs.Remove(dialog);
        }
    }

    [Fact]
    public void ContainersAndMenuItemsOfferTheirOwnKindsOfData()
    {
        XDataTreeNode task = Node("Drawing", "ToolContainer", XDataTreeSessionMgr.TaskDataTrees);
        // Setting ShowHideCriteria, even to an empty string, leaves its add entry disabled while
        // TaskType stays enabled.
        Instance(task)["ToolContainer.ShowHideCriteria"].StringValue = "";
        IECContextMenuEntry[] taskEntries = Menu(nodes: task);
        Assert.True(Entry(taskEntries, "ToolContainerData_TaskType").Enabled);
        Assert.False(Entry(taskEntries, "ToolContainerData_ShowHideCriteria").Enabled);
        // TaskType is offered for a task container but not for a tool box one.
        Assert.DoesNotContain(Menu(nodes: Node("Main", "ToolContainer", XDataTreeSessionMgr.ToolBoxDataTrees)), e => e.Name == "ToolContainerData_TaskType");

        // On a property shown without a value: its own add entry only, and its removal.
        Assert.Equal(new[] { "ToolContainerData_HelpID", "Remove" }, Menu(s_category, Instance(task)["ToolContainer.HelpID"], "ToolContainer", nodes: task).Select(e => e.Name));

        // On a separator, ShowHideCriteria under General offers only Remove.
        XDataTreeNode separator = Node("Gap", "ToolSeparator", XDataTreeSessionMgr.ToolBoxDataTrees);
        Assert.Equal(new[] { "Remove" }, Menu(s_category, Instance(separator)["ToolSeparator.ShowHideCriteria"], "General", nodes: separator).Select(e => e.Name));

        XDataTreeNode item = Node("Copy", "ContextMenuItem", XDataTreeSessionMgr.ContextMenuDataTrees);
        // A context menu item gets its own argument entry under Add. Activating it writes an empty
        // string, not null, to ApplicationArgument.
        IECContextMenuEntry argument = Entry(Menu(nodes: item), "AddContextMenuItemApplicationArgument");
        Assert.Equal("Add", argument.ParentEntry.Name);
        argument.Activated();
        Assert.Equal("", Instance(item)["ContextMenuItem.ApplicationArgument"].StringValue);
    }

    /// <summary>
    /// Records every node the session asks it to select; the other callbacks do nothing.
    /// </summary>
    class EditDialog : IXDataTreeEditDialogs
    {
        public readonly List<XDataTreeNode> Selected = new List<XDataTreeNode>();
        public void DesignFileClosing() { }
        public void ClearPropertyGridInstanceChangeProcessing(DataTreesProcessor processor) { }
        public void RefreshTreeData(DataTreesProcessor processor) { }
        public void RefreshPropertyGridData(DataTreesProcessor processor) { }
        public void SelectNodeToEdit(XDataTreeNode node) { Selected.Add(node); }
    }
}
