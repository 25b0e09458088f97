/*
 * Builds the right-click menu entries for a customization data grid. It checks the selected tree
 * nodes, picks an entry set from the UI type they all share, and appends BaseUIMenuEntry objects
 * to a ContextMenuEntryArray. GetMenuItems is the entry point: it refuses the request unless every
 * selected node is editable, carries an instance of the base UI class and has the same UIType. It
 * then works out from the type descriptor and first property value whether to offer removal of one
 * property, additions for one category, or a full Add submenu. One private method per UI type
 * fills the array, sharing AddMenuEntry and the Is...Defined lookups, which disable an add entry
 * once the first selected node's instance already holds a non-null value. Priorities are handed
 * out in separate descending bands per category, so each category's entries occupy their own
 * numeric range.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
{
internal partial class BaseUIMenuProvider : IECContextMenuProvider
    {
    #region Members

    /// <summary>
    /// Reports whether the instance holds a value at a full access string such as
    /// "UserMenu.ShowHideCriteria". A missing property value and one whose IsNull is set both count
    /// as undefined, and either leaves the matching add entry enabled. The instance is cast to
    /// IECValueContainer, so it must implement that interface.
    /// </summary>
    private bool IsValueDefined (IECInstance instance, string accessString)
        {
        IECPropertyValue pv = (instance as IECValueContainer).GetPropertyValue (accessString);
        if ((null != pv) && (!pv.IsNull))
            return true;

        return false;
        }

    /// <summary>
    /// Looks up a value relative to the "NamedTool.Tool_Settings" struct, so callers pass paths
    /// such as "Settings.KeyPoint" or "Locks.Snap" rather than full access strings. If that struct
    /// is absent or is not a value container, the as-cast gives null and the method reports false,
    /// which leaves the matching add entry enabled.
    /// </summary>
    private bool IsPropertyDefined (IECInstance instance, string accessString)
        {
        IECValueContainer toolSettings = (instance as IECValueContainer).GetPropertyValue ("NamedTool.Tool_Settings") as IECValueContainer;
        
        if (null != toolSettings)
            {
            // The path is resolved inside the struct, not from the instance root, so a full access
            // string passed here would not be found.
            IECPropertyValue pv = toolSettings.GetPropertyValue (accessString);
            if ((null != pv) && (!pv.IsNull))
                return true;
            }

        return false;
        }

    /// <summary>
    /// Same lookup as IsPropertyDefined, but relative to "NamedTool.ProcessingData"; the
    /// DefaultTemplate and TemplatePath entries use it with bare member names.
    /// </summary>
    private bool IsProcessingDataDefined (IECInstance instance, string accessString)
        {
        IECValueContainer dataContainer = (instance as IECValueContainer).GetPropertyValue ("NamedTool.ProcessingData") as IECValueContainer;

        if (null != dataContainer)
            {
            IECPropertyValue pv = dataContainer.GetPropertyValue (accessString);
            if ((null != pv) && (!pv.IsNull))
                return true;
            }

        return false;
        }

    /// <summary>
    /// Same lookup again, relative to the "NamedTool" struct itself, for paths directly under it; a
    /// missing struct again reports false.
    /// </summary>
    private bool IsGeneralDataDefined (IECInstance instance, string accessString)
        {
        IECValueContainer dataContainer = (instance as IECValueContainer).GetPropertyValue ("NamedTool") as IECValueContainer;

        if (null != dataContainer)
            {
            IECPropertyValue pv = dataContainer.GetPropertyValue (accessString);
            if ((null != pv) && (!pv.IsNull))
                return true;
            }

        return false;
        }
    
    /// <summary>
    /// Fetches a localized menu label through XDataTreeSessionMgr. GC.KeepAlive keeps this provider
    /// reachable until the lookup has returned, so the object cannot be collected while the call is
    /// still running.
    /// </summary>
    private string GetString (string key)
        {
        string str = XDataTreeSessionMgr.GetLocalizedString (key);
        GC.KeepAlive (this);
        return str;
        }

    /// <summary>
    /// Appends one BaseUIMenuEntry. The include filter lets a caller ask for a single named entry:
    /// null adds every entry, and otherwise only the entry whose name matches exactly is added
    /// while the rest are skipped without notice. The label depends on where the entry sits: under
    /// a parent submenu the bare localized label is used, while a top-level entry combines the
    /// localized add word and the label, so the add action stays visible without a submenu.
    /// </summary>
    private void AddMenuEntry (ContextMenuEntryArray menuEntries, string include, string name, string labelKey,
                                    int priority, bool enabled, bool breakBefore, bool breakAfter, IECContextMenuEntry parent,
                                    string requestor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid control)
        {
        if ((null == include) || (include.Equals (name)))
            {
            string primaryLabel;
            if (null != parent)
                {
                // Under a parent the submenu already reads as Add, so only the item's own label is
                // shown.
                primaryLabel = GetString (labelKey);
                }
            else
                {
                string addString    = GetString ("MENU_AddString");
                string labelString  = GetString (labelKey);
                // string.Format gets the add word as argument 0 and the label as argument 1; the
                // placeholders in the localized format decide their order and spacing.
                primaryLabel = string.Format (GetString ("MENU_AddFormatString"), addString, labelString);
                }
            // Name, priority, enabled flag and break flags go through unchanged; only the label is
            // computed here.
            menuEntries.Add (new BaseUIMenuEntry (name, primaryLabel, priority, enabled, breakBefore, breakAfter, parent, requestor, firstValue, propDescr, control));
            }
        }

    /// <summary>
    /// Adds the two processing-data entries. Priorities start one below sortValue and drop by one
    /// per entry, so with sortValue 96999 DefaultTemplate gets 96998 and TemplatePath 96997, both
    /// just below the submenu entry that AddAllMenuItems gives the base value itself. Each entry is
    /// enabled when enableEntries is true and either several tools are selected or the first tool
    /// has no value for that field.
    /// </summary>
    private void AddMenuItemsForProcessingDataCategory (ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent,
                                    IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl,
                                    bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, int sortValue)
        {
        int sortVariable = sortValue - 1;
        // With several tools selected the entry stays enabled even if the first tool already has
        // the value, because the defined check sees only that first tool's instance.
        AddMenuEntry (menuEntries, null, "ProcessingData_DefaultTemplate", "MENU_DefaultTemplate", sortVariable--, enableEntries && (multipleToolsSelected || !IsProcessingDataDefined (instance, "DefaultTemplate")), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ProcessingData_TemplatePath", "MENU_TemplatePath", sortVariable--, enableEntries && (multipleToolsSelected || !IsProcessingDataDefined (instance, "TemplatePath")), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        }

    /// <summary>
    /// Adds 26 tool-setting entries, each tied to a path under the tool settings struct. With
    /// sortValue 99999 the priorities run from 99998 for KeyPoint down to 99973 for IsoPlaneMode,
    /// staying above the Locks band that starts at 98999. Example: one tool selected whose
    /// Settings.SnapMode is set gives enabled = true &amp;&amp; (false || !true) = false, so
    /// SnapMode appears disabled while the other entries stay enabled.
    /// </summary>
    private void AddMenuItemsForSettingsCategory (ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent,
                                    IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl,
                                    bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, int sortValue)
        {
        // The post-decrement in each call gives every entry a distinct priority in the order
        // written; inserting a line shifts every later entry down by one.
        int sortVariable = sortValue - 1;
        // Entry name, label key and defined-check path must be kept in step when adding or
        // renaming a setting; the entry name is also what the include filter in AddMenuEntry
        // compares against.
        AddMenuEntry (menuEntries, null, "ToolSetting_KeyPoint",        "MENU_KeyPoint",        sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.KeyPoint")),        false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_AxisAngle",       "MENU_AxisAngle",       sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.AxisAngle")),     false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_AxisOrigin",      "MENU_AxisOrigin",      sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.AxisOrigin")),    false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Angle",           "MENU_Angle",           sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.Angle")),         false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_SnapOverride",    "MENU_SnapOverride",    sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.SnapOverride")),  false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_SnapMode",        "MENU_SnapMode",        sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.SnapMode")),       false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_GridUnit",        "MENU_GridUnit",        sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridUnit")),       false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_GridRef",         "MENU_GridRef",         sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridRef")),        false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_UnitRoundOff",    "MENU_UnitRoundOff",    sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.UnitRoundOff")),   false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_TagIncrement",    "MENU_TagIncrement",    sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.TagIncrement")),   false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Tab",             "MENU_Tab",             sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.Tab")),            false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_StreamDelta",     "MENU_StreamDelta",     sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamDelta")),    false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_StreamTolerance", "MENU_StreamTolerance", sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamTolerance")),false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_StreamAngle",     "MENU_StreamAngle",     sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamAngle")),    false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_StreamArea",      "MENU_StreamArea",      sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamArea")),     false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_GridMode",        "MENU_GridMode",        sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridMode")),       false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_GridRatio",       "MENU_GridRatio",       sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridRatio")),      false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_GridAngle",       "MENU_GridAngle",       sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridAngle")),      false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_GridOrientation", "MENU_GridOrientation", sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridOrientation")),false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_CapMode",         "MENU_CapMode",         sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.CapMode")),        false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_PatternTolerance","MENU_PatternTolerance",sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.PatternTolerance")),false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_CellLibrary",     "MENU_CellLibrary",     sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.CellLibrary")),    false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_UnitRoundRatio",  "MENU_UnitRoundRatio",  sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.UnitRoundRatio")), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_IGDSCompatibleDimension", "MENU_IGDSCompatibleDimension", sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.IGDSCompatibleDimension")), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_IGDSCompatibleMline"    , "MENU_IGDSCompatibleMline"    , sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.IGDSCompatibleMline"))     , false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_IsoPlaneMode" , "MENU_IsoPlaneMode", sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.IsoPlaneMode")), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        }

    /// <summary>
    /// Adds 19 lock entries, whose paths sit under "Locks." inside the same tool settings struct.
    /// With sortValue 98999 the priorities run from 98998 for Association down to 98980 for
    /// TrueScaleCells. The angle lock uses entry name ToolSetting_AngleLock and label key
    /// MENU_LockAngle, which differ from the Settings entry ToolSetting_Angle, so the two stay
    /// distinct by name.
    /// </summary>
    private void AddMenuItemsForLocksCategory (ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent,
                                    IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl,
                                    bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, int sortValue)
        {
        int sortVariable = sortValue - 1;
        // The enable rule is the same as in the settings group: enabled unless a single tool is
        // selected and its lock value is already present.
        AddMenuEntry (menuEntries, null, "ToolSetting_Association",     "MENU_Association",     sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Association")),    false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Snap",            "MENU_Snap",            sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Snap")),           false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Grid",            "MENU_Grid",            sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Grid")),           false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Unit",            "MENU_Unit",            sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Unit")),           false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_AngleLock",       "MENU_LockAngle",       sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Angle")),         false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_TextNode",        "MENU_TextNode",        sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.TextNode")),      false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Axis",            "MENU_Axis",            sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Axis")),          false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Scale",           "MENU_Scale",           sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Scale")),         false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_GraphicGroup",    "MENU_GraphicGroup",    sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.GraphicGroup")),  false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Level",           "MENU_Level",           sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Level")),         false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_FenceOverlap",    "MENU_FenceOverlap",    sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.FenceOverlap")),  false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_FenceClip",       "MENU_FenceClip",       sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.FenceClip")),     false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_FenceVoid",       "MENU_FenceVoid",       sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.FenceVoid")),     false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_CellStretch",     "MENU_CellStretch",     sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.CellStretch")),   false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Construction",    "MENU_Construction",    sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Construction")),  false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_Isometric",       "MENU_Isometric",       sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Isometric")),     false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_UseAnnotationScale", "MENU_UseAnnotationScale", sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.UseAnnotationScale")), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_SharedCells",     "MENU_SharedCells",     sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.SharedCells")),   false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        AddMenuEntry (menuEntries, null, "ToolSetting_TrueScaleCells",  "MENU_TrueScaleCells",  sortVariable--, enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.TrueScaleCells")),false, false, parent, requestor, firstValue, propDescr, dataGridControl);
        }

    /// <summary>
    /// Fills the top-level add entries for one named category of a NamedTool. The parent is always
    /// null, so AddMenuEntry formats each label with the add word. Category names are compared
    /// exactly, and a category that matches none of the five names adds nothing. Each category gets
    /// its own base priority, from 99999 for Settings down to 95999 for ItemSettings.
    /// </summary>
    private void AddMenuItemsForCategory (ContextMenuEntryArray menuEntries, string category, string includeProperty, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid control, bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor)
        {
        // Only one of these comparisons can match a given category string, so at most one group is
        // added per call.
        if (category.Equals ("Settings"))
            AddMenuItemsForSettingsCategory (menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 99999);
        
        if (category.Equals ("Locks"))
            AddMenuItemsForLocksCategory (menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 98999);

        if (category.Equals ("ProcessingData"))
            AddMenuItemsForProcessingDataCategory (menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 97999);

        if (category.Equals ("General"))
            AddMenuItemsForGeneralDataCategory (menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 96999);

        // The ItemSettings entry has no defined check: it is enabled only when enableEntries is
        // true and exactly one tool is selected.
        if (category.Equals ("ItemSettings"))
            AddMenuEntry (menuEntries, null, "ToolSetting_ItemSettings", "MENU_ToolSetting_ItemSettings", 95999, enableEntries && !multipleToolsSelected, false, false, null, requestor, firstValue, propDescr, control);
        }
    
    /// <summary>
    /// Builds the full Add submenu for a NamedTool: four category submenus plus an ItemSettings
    /// entry, all children of one Add entry. Each submenu entry takes its category's base priority
    /// and its children start one below it, for example the Locks submenu at 98999 with Association
    /// at 98998 and TrueScaleCells at 98980.
    /// </summary>
    private void AddAllMenuItems (ContextMenuEntryArray menuEntries, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid control, bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, ContextMenuEntryArray menuCollection)
        {
        // If menuCollection already contains an entry named "Add", it becomes the parent and no
        // second Add entry is created; otherwise a new one with priority 100999 is built and added
        // to menuEntries.
        IECContextMenuEntry parent = ECPropertyPane.FindContextMenuEntryByName (menuCollection, "Add");
        if (null == parent)
            {
            parent = new BaseUIMenuEntry ("Add", GetString ("Add"), 100999, true, false, false, null, requestor, firstValue, propDescr, control);
            menuEntries.Add(parent);
            }

        string name = GetString ("MENU_ToolSetting_Settings");
        // Submenu entries are always enabled; the enable rules sit on their children.
        IECContextMenuEntry subParent1 = new BaseUIMenuEntry ("ToolSetting_Settings", name, 99999, true, false, false, parent, requestor, firstValue, propDescr, control);
        menuEntries.Add (subParent1);
        AddMenuItemsForSettingsCategory (menuEntries, null, subParent1, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 99999);
        
        name = GetString ("MENU_ToolSetting_Locks");
        IECContextMenuEntry subParent2 = new BaseUIMenuEntry ("ToolSetting_Locks", name, 98999, true, false, false, parent, requestor, firstValue, propDescr, control);
        menuEntries.Add (subParent2);
        AddMenuItemsForLocksCategory (menuEntries, null, subParent2, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 98999);
        
        // In this submenu general data comes before command data, General at 97999 and processing
        // data at 96999, while AddMenuItemsForCategory gives ProcessingData 97999 and General
        // 96999.
        name = GetString ("MENU_Tool_GeneralData");
        IECContextMenuEntry subParent3 = new BaseUIMenuEntry ("Tool_GeneralData", name, 97999, true, false, false, parent, requestor, firstValue, propDescr, control);
        menuEntries.Add (subParent3);
        AddMenuItemsForGeneralDataCategory (menuEntries, null, subParent3, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 97999);

        name = GetString ("MENU_Tool_CommandData");
        IECContextMenuEntry subParent4 = new BaseUIMenuEntry ("Tool_CommandData", name, 96999, true, false, false, parent, requestor, firstValue, propDescr, control);
        menuEntries.Add (subParent4);
        AddMenuItemsForProcessingDataCategory (menuEntries, null, subParent4, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 96999);

        name = GetString ("MENU_ToolSetting_ItemSettings");
        // As in the category path, this ItemSettings entry is enabled only when enableEntries is
        // true and exactly one tool is selected.
        menuEntries.Add (new BaseUIMenuEntry ("ToolSetting_ItemSettings", name, 95999, enableEntries && !multipleToolsSelected, false, false, parent, requestor, firstValue, propDescr, control));
        }

    /// <summary>
    /// Handles NamedTool nodes. The instance comes from the first selected node only, and
    /// multipleToolsSelected relaxes the enable checks that depend on it. Property-specific
    /// requests may get a Remove entry, category requests get that category's add entries, and full
    /// requests get the whole Add submenu.
    /// </summary>
    private void AddNamedToolMenuEntries(ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        // True for two or more selected nodes, false for exactly one.
        bool multipleToolsSelected = ((1 < dataGridControl.SelectedDataTreeNodes.Count) ? true : false);
        
        IECInstance instance = null;
        // With no selected node nothing is added; GetMenuItems already returns before calling here
        // in that case.
        if (0 != dataGridControl.SelectedDataTreeNodes.Count)
            {
            // A node without an instance of the base class adds nothing here either.
            instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
            if (null != instance)
                {
                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:
                        {
                        // firstValue is never null on this branch, because GetMenuItems chooses
                        // PropertySpecificEntries only when a first property value is given.
                        string accessPropName = firstValue.AccessString;
                        // Removable when the access string is one of the listed optional NamedTool
                        // members, when the category is Settings or Locks, or when the property
                        // itself is named ItemSettings; any other property gets no entry.
                        if (accessPropName.Equals ("NamedTool.ToolDisplay") || 
                            accessPropName.Equals ("NamedTool.Dimension") || 
                            accessPropName.Equals ("NamedTool.ToolType") || 
                            accessPropName.Equals ("NamedTool.ShowHideCriteria") || 
                            accessPropName.Equals ("NamedTool.HelpID") ||
                            accessPropName.Equals ("NamedTool.HideCriteria") ||
                            accessPropName.Equals ("NamedTool.EnableDisableCriteria") ||
                            accessPropName.Equals ("NamedTool.ToggleStateCriteria") ||
                            accessPropName.Equals ("NamedTool.ProcessingData.DefaultTemplate") ||
                            accessPropName.Equals ("NamedTool.ProcessingData.TemplatePath") ||
                            category.Equals ("Settings") ||
                            category.Equals ("Locks") ||
                            ((IECNamed)(firstValue.Property)).Name.Equals ("ItemSettings"))
                            {
                            string name = GetString ("MENU_Remove");
                            // The Remove entry has no parent and is always enabled, with priority
                            // 100000.
                            menuEntries.Add (new BaseUIMenuEntry ("Remove", name, 100000, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                        // firstValue is null here, since GetMenuItems picks
                        // CategorySpecificEntries only when no first property value is given; the
                        // entries carry that null. enableEntries is passed as true, so only the
                        // defined checks and the selection count can disable entries.
                        AddMenuItemsForCategory(menuEntries, category, null, firstValue, propDescr, dataGridControl, true, multipleToolsSelected, instance, requestor);
                        break;

                    case ItemTypesToDisplay.AllEntries:
                        // menuCollection is passed on so an existing Add entry can be reused as
                        // the parent.
                        AddAllMenuItems (menuEntries, firstValue, propDescr, dataGridControl, true,  multipleToolsSelected, instance, requestor, menuCollection);
                        break;
                    }
                }
            }
        }

    /// <summary>
    /// Handles NamedToolRef nodes. Only a single selected node and a property-specific request
    /// qualify; every other case adds nothing, and GetMenuItems then returns an empty array.
    /// </summary>
    private void AddNamedToolRefMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if ((1 == dataGridControl.SelectedDataTreeNodes.Count) && (displayType == ItemTypesToDisplay.PropertySpecificEntries))
            {
            // Matched by the property's name, not its full access string.
            string accessPropName = ((IECNamed)(firstValue.Property)).Name;
            if (accessPropName.Equals ("ToolPath"))
                {
                string name = GetString ("MENU_NavigateToTool");
                // The navigate entry has priority 1999 and is always enabled.
                menuEntries.Add (new BaseUIMenuEntry ("ProcessingData_ToolPath", name, 1999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                }
            }
        }

    /// <summary>
    /// Handles ToolContainer nodes from the first selected node's instance, passing that node's
    /// HandlerID and base priority 94999 to AddMenuItemsForToolContainerCategory. For a
    /// property-specific request the property's name goes in the include argument and no parent is
    /// given; category requests pass null for both, and full requests pass null include with a new
    /// Add parent.
    /// </summary>
    private void AddToolContainerMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count >= 1)
            {
            XDataTreeNode xdtNode = (XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0]);
            IECInstance instance = xdtNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
            if (null != instance)
                {
                // Passed on so entries can take several selected containers into account.
                bool multipleToolsSelected = ((1 < dataGridControl.SelectedDataTreeNodes.Count) ? true : false);
                uint handlerId =  xdtNode.HandlerID;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:                        
                        {
                        AddMenuItemsForToolContainerCategory(menuEntries, ((IECNamed)firstValue.Property).Name, null, firstValue, propDescr, dataGridControl, true, multipleToolsSelected, instance, requestor, handlerId, 94999);
                        string accessPropName = firstValue.AccessString;
                        // After the category entries, a Remove entry at priority 999 is offered
                        // for these optional ToolContainer members, matched by full access string.
                        if (accessPropName.Equals ("ToolContainer.Icon") ||
                            accessPropName.Equals ("ToolContainer.CmdString") ||
                            accessPropName.Equals ("ToolContainer.ShowHideCriteria") ||
                            accessPropName.Equals ("ToolContainer.HideCriteria") ||
                            accessPropName.Equals ("ToolContainer.EnableDisableCriteria") ||
                            accessPropName.Equals ("ToolContainer.HelpID") ||
                            accessPropName.Equals ("ToolContainer.ShowInToolBoxList") ||
                            accessPropName.Equals ("ToolContainer.MainTaskPath"))
                            {
                            string name = GetString ("MENU_Remove");
                            menuEntries.Add (new BaseUIMenuEntry ("Remove", name, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }                        
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                        AddMenuItemsForToolContainerCategory(menuEntries, null, null, firstValue, propDescr, dataGridControl, true, multipleToolsSelected, instance, requestor, handlerId, 94999);
                        break;

                    // A new Add parent is always created here; unlike the NamedTool path,
                    // menuCollection is not searched for an existing one.
                    case ItemTypesToDisplay.AllEntries:
                        {                        
                        string name = GetString ("MENU_Add");
                        IECContextMenuEntry parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                        menuEntries.Add (parent);
                        AddMenuItemsForToolContainerCategory(menuEntries, null, parent, firstValue, propDescr, dataGridControl, true, multipleToolsSelected, instance, requestor, handlerId, 94999);
                        }
                        break;
                    }
                }
            }
        }

    /// <summary>
    /// Handles ToolSeparator nodes, whose only add entry is for ShowHideCriteria. Property-specific
    /// requests also call AddMenuItemsForToolContainerCategory with the property name and the
    /// node's HandlerID. The add entry is enabled only when one separator is selected and it has no
    /// ShowHideCriteria value yet, so a multiple selection disables it instead of relaxing the
    /// check as the NamedTool entries do.
    /// </summary>
    private void AddToolSeparatorMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count >= 1)
            {
            XDataTreeNode xdtNode = (XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0]);
            IECInstance instance = xdtNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
            if (null != instance)
                {
                int handlerId =  (int)xdtNode.HandlerID;
                bool multipleToolsSelected = ((1 < dataGridControl.SelectedDataTreeNodes.Count) ? true : false);

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:                        
                        {
                        AddMenuItemsForToolContainerCategory(menuEntries, ((IECNamed)firstValue.Property).Name, null, firstValue, propDescr, dataGridControl, true, multipleToolsSelected, instance, requestor, (uint)handlerId, 94999);
                        string accessPropName = firstValue.AccessString;
                        // Only ShowHideCriteria is removable, at priority 999.
                        if (accessPropName.Equals ("ToolSeparator.ShowHideCriteria"))
                            {
                            string name = GetString ("MENU_Remove");
                            menuEntries.Add (new BaseUIMenuEntry ("Remove", name, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }                        
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                        // Top-level entry with no parent, so its label gets the add word; priority
                        // 99999.
                        AddMenuEntry (menuEntries, null, "ToolSeparatorData_ShowHideCriteria", "MENU_ShowHideCriteria", 99999, !multipleToolsSelected && !IsValueDefined (instance, "ToolSeparator.ShowHideCriteria"), false, false, null, requestor, firstValue, propDescr, dataGridControl);
                        break;

                    case ItemTypesToDisplay.AllEntries:
                        {
                        string name = GetString ("MENU_Add");
                        IECContextMenuEntry parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                        menuEntries.Add (parent);
                        // Same entry as the category case, but placed under the new Add parent, so
                        // the label is the bare text.
                        AddMenuEntry (menuEntries, null, "ToolSeparatorData_ShowHideCriteria", "MENU_ShowHideCriteria", 99999, !multipleToolsSelected && !IsValueDefined (instance, "ToolSeparator.ShowHideCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        }
                        break;
                    }
                }
            }
        }


    #region UserMenu

    /// <summary>
    /// Handles UserMenu nodes, with a single selection only. Property-specific requests offer
    /// Remove for EnableDisableCriteria or ShowHideCriteria, matched by property name. Category and
    /// full requests share one block that differs only in whether an Add parent is created first.
    /// Both add entries are enabled when their value is absent, at priorities 998 and 997.
    /// </summary>
    private void AddUserMenuMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count == 1)
            {
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            if (null != instance)
                {
                IECContextMenuEntry parent = null;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:
                        {
                        string accessPropName = ((IECNamed)firstValue.Property).Name;
                        if (accessPropName.Equals ("EnableDisableCriteria") || accessPropName.Equals ("ShowHideCriteria"))
                            {
                            string name = GetString ("MENU_Remove");
                            menuEntries.Add(new BaseUIMenuEntry("Remove", name, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                    case ItemTypesToDisplay.AllEntries:
                        // Both case labels fall through to this block; this test picks out the
                        // full request, and for a category request parent stays null so the
                        // entries are top-level.
                        if (displayType == ItemTypesToDisplay.AllEntries)
                            {
                            string name = GetString ("MENU_Add");
                            parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                            menuEntries.Add (parent);
                            }
                        // Example: a menu whose ShowHideCriteria is set but EnableDisableCriteria
                        // is not gets a disabled show/hide entry and an enabled enable/disable
                        // entry.
                        AddMenuEntry (menuEntries, null, "AddMenuShowHideCriteria", "MENU_ShowHideCriteria", 998, !IsValueDefined (instance, "UserMenu.ShowHideCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        AddMenuEntry (menuEntries, null, "AddMenuDisableCriteria", "MENU_EnableDisableCriteria", 997, !IsValueDefined (instance, "UserMenu.EnableDisableCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        break;
                    }
                }
            }
        }

    #endregion    

    #region ContextMenuProperty

    /// <summary>
    /// Handles ContextMenu nodes in the same way as UserMenu: single selection only, Remove for the
    /// two criteria properties, and show/hide and enable/disable add entries at 998 and 997, each
    /// enabled while its ContextMenu value is absent.
    /// </summary>
    private void AddContextMenuMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count == 1)
            {
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            if (null != instance)
                {
                IECContextMenuEntry parent = null;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:
                        {
                        string accessPropName = ((IECNamed)firstValue.Property).Name;
                        if (accessPropName.Equals ("EnableDisableCriteria") || accessPropName.Equals ("ShowHideCriteria"))
                            {
                            string name = GetString ("MENU_Remove");
                            menuEntries.Add(new BaseUIMenuEntry("Remove", name, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                    case ItemTypesToDisplay.AllEntries:
                        if (displayType == ItemTypesToDisplay.AllEntries)
                            {
                            string name = GetString ("MENU_Add");
                            parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                            menuEntries.Add (parent);
                            }
                        // With a parent the bare labels are used; without one each label is
                        // formatted with the add word.
                        AddMenuEntry (menuEntries, null, "AddContextMenuShowHideCriteria", "MENU_ShowHideCriteria", 998, !IsValueDefined (instance, "ContextMenu.ShowHideCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        AddMenuEntry (menuEntries, null, "AddContextMenuDisableCriteria", "MENU_EnableDisableCriteria", 997, !IsValueDefined (instance, "ContextMenu.EnableDisableCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        break;
                    }
                }
            }
        }

    #endregion    

    #region Mini Toolbar Data

    /// <summary>
    /// Handles MiniToolbar nodes with the same structure as the ContextMenu handler: single
    /// selection only, Remove for the two criteria properties, and two add entries at 998 and 997
    /// that AddMenuEntry labels according to whether an Add parent was created.
    /// </summary>
    private void AddMiniToolbarEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count == 1)
            {
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            if (null != instance)
                {
                IECContextMenuEntry parent = null;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:
                        {
                        string accessPropName = ((IECNamed)firstValue.Property).Name;
                        if (accessPropName.Equals ("EnableDisableCriteria") || accessPropName.Equals ("ShowHideCriteria"))
                            {
                            string name = GetString ("MENU_Remove");
                            menuEntries.Add(new BaseUIMenuEntry("Remove", name, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                    case ItemTypesToDisplay.AllEntries:
                        if (displayType == ItemTypesToDisplay.AllEntries)
                            {
                            string name = GetString ("MENU_Add");
                            parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                            menuEntries.Add (parent);
                            }
                        AddMenuEntry (menuEntries, null, "AddContextMenuShowHideCriteria", "MENU_ShowHideCriteria", 998, !IsValueDefined (instance, "ContextMenu.ShowHideCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        AddMenuEntry (menuEntries, null, "AddContextMenuDisableCriteria", "MENU_EnableDisableCriteria", 997, !IsValueDefined (instance, "ContextMenu.EnableDisableCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        break;
                    }
                }
            }
        }


    /// <summary>
    /// Handles MiniToolbarItem nodes. The item's ContextMenuItem.Type decides whether icon entries
    /// appear: only type 3 offers removing Icon or adding a menu icon. Remove also covers
    /// ShowHideCriteria, MarkExpression and EnableDisableCriteria. Add entries run from 998 down to
    /// 995, each enabled when its value is absent. Example: type 0 with ShowHideCriteria set gives
    /// a disabled show/hide entry, enabled enable/disable and mark expression entries, and no icon
    /// entry.
    /// </summary>
    private void AddMiniToolbarItemEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count == 1)
            {
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            if (null != instance)
                {
                // The 0 fallback applies when the type value is missing, so such an item gets no
                // icon entries.
                int menuItemType = ECInstanceHelper.GetInstanceIntValue ((IECValueContainer)instance, "ContextMenuItem.Type", 0);
                IECContextMenuEntry parent = null;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:
                        {
                        string accessPropName = ((IECNamed)firstValue.Property).Name;
                        // An Icon property on any other type is not removable here.
                        bool isIconProperty = (accessPropName.Equals ("Icon") && (menuItemType == 3));
                        if ((isIconProperty || 
                             accessPropName.Equals ("ShowHideCriteria") || 
                             accessPropName.Equals ("MarkExpression") ||
                             accessPropName.Equals ("EnableDisableCriteria")))
                            {
                            string name = GetString ("MENU_Remove");
                            menuEntries.Add(new BaseUIMenuEntry("Remove", name, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                    case ItemTypesToDisplay.AllEntries:
                        if (displayType == ItemTypesToDisplay.AllEntries)
                            {
                            string name = GetString ("MENU_Add");
                            parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                            menuEntries.Add (parent);
                            }

                        // The icon check reads the nested NamedToolType inside the icon struct, so
                        // the entry is enabled while that member has no value.
                        if (menuItemType == 3)
                            AddMenuEntry (menuEntries, null, "AddContextMenuIcon", "MENU_MenuIcon", 998, !IsValueDefined (instance, "ContextMenuItem.CmdMenuItem.Icon.NamedToolType"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);

                        AddMenuEntry (menuEntries, null, "AddContextMenuItemShowHideCriteria", "MENU_ShowHideCriteria", 997, !IsValueDefined (instance, "ContextMenuItem.ShowHideCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        AddMenuEntry (menuEntries, null, "AddContextMenuItemDisableCriteria", "MENU_EnableDisableCriteria", 996, !IsValueDefined (instance, "ContextMenuItem.EnableDisableCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        AddMenuEntry (menuEntries, null, "AddContextMenuItemMarkExpression", "MENU_MenuMarkExpression", 995, !IsValueDefined (instance, "ContextMenuItem.MarkExpression"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        break;
                    }
                }
            }
        }

    #endregion    

    #region User Menu Item

    /// <summary>
    /// Handles UserMenuItem nodes, with the type read from UserMenuItem.Type and 0 as the fallback.
    /// Type 3 gets the icon entry, every type gets the show/hide entry, and any non-zero type also
    /// gets enable/disable and show-mark entries. Example: type 0 yields a single add entry at 997,
    /// while type 3 with nothing set yields four enabled entries at 998 down to 995.
    /// </summary>
    private void AddUserMenuItemMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count == 1)
            {
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            if (null != instance)
                {
                int menuItemType = ECInstanceHelper.GetInstanceIntValue ((IECValueContainer)instance, "UserMenuItem.Type", 0);
                IECContextMenuEntry parent = null;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:
                        {
                        string accessPropName = ((IECNamed)firstValue.Property).Name;
                        // ShowMarkCriteria takes the place MarkExpression has for mini toolbar
                        // items.
                        bool isIconProperty = (accessPropName.Equals ("Icon") && (menuItemType == 3));
                        if ((isIconProperty || 
                             accessPropName.Equals ("ShowMarkCriteria")  || 
                             accessPropName.Equals ("ShowHideCriteria")  ||
                             accessPropName.Equals ("EnableDisableCriteria")))
                            {
                            string name = GetString ("MENU_Remove");
                            menuEntries.Add(new BaseUIMenuEntry("Remove", name, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                            }
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                    case ItemTypesToDisplay.AllEntries:
                        if (displayType == ItemTypesToDisplay.AllEntries)
                            {
                            string name = GetString ("MENU_Add");
                            parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                            menuEntries.Add (parent);
                            }

                        if (menuItemType == 3) 
                            AddMenuEntry (menuEntries, null, "AddMenuIcon", "MENU_MenuIcon", 998, !IsValueDefined (instance, "UserMenuItem.CmdMenuItem.Icon.NamedToolType"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        AddMenuEntry (menuEntries, null, "AddMenuItemShowHideCriteria", "MENU_ShowHideCriteria", 997, !IsValueDefined (instance, "UserMenuItem.ShowHideCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);

                        // Type 0, which also covers an item with no Type value, gets only the
                        // show/hide entry.
                        if (menuItemType != 0)
                            {
                            AddMenuEntry (menuEntries, null, "AddMenuItemDisableCriteria", "MENU_EnableDisableCriteria", 996, !IsValueDefined (instance, "UserMenuItem.EnableDisableCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                            AddMenuEntry (menuEntries, null, "AddMenuItemMarkCriteria", "MENU_ShowMarkCriteria", 995, !IsValueDefined (instance, "UserMenuItem.ShowMarkCriteria"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                            }
                        break;
                    }
                }
            }
        }

    #endregion    

    #region ContextContainerProperty

    /// <summary>
    /// Handles ContextContainer nodes, offering only the load-mode add entry and only while the
    /// instance has no primitive ContextFolderLoadMode value. Because that check already excludes
    /// the defined case, the entry is always enabled once reached. Property-specific requests reach
    /// the default case and return without adding anything.
    /// </summary>
    private void AddContextContainerMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count == 1)
            {
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            if (null != instance && !ECInstanceHelper.ContainsPrimitiveValue ((IECValueContainer)instance, "ContextContainer.ContextFolderLoadMode"))
                {
                IECContextMenuEntry parent = null;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.CategorySpecificEntries:
                        // A category request leaves parent null, so the entry is top-level and
                        // labelled with the add word.
                        break;

                    case ItemTypesToDisplay.AllEntries:
                        string name = GetString ("MENU_Add");
                        parent = new BaseUIMenuEntry ("Add", name, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                        menuEntries.Add (parent);
                        break;

                    // Any other display type, which here means a property-specific request, adds
                    // nothing.
                    default:
                        return;
                    }

                // Priority 998, always enabled for the reason given above.
                AddMenuEntry (menuEntries, null, "AddContextLoadRule", "MENU_ContextFolderLoadMode", 998, true, false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                }
            }
        }

    #endregion

    #region ApplicationToolRef

    /// <summary>
    /// Handles ApplicationToolRef nodes. Property-specific requests always get Remove, whichever
    /// property was clicked. Category and full requests get a show/hide add entry, enabled when the
    /// ShowHideCriteria value is missing or null, the same test IsValueDefined makes but written
    /// inline. Both the Remove and the add entry use priority 100000.
    /// </summary>
    private void AddApplicationToolRefMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
        {
        if (dataGridControl.SelectedDataTreeNodes.Count == 1)
            {
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);

            if (null != instance)
                {
                IECContextMenuEntry parent = null;

                switch (displayType)
                    {
                    case ItemTypesToDisplay.PropertySpecificEntries:
                        {
                        string name = GetString ("MENU_Remove");
                        menuEntries.Add(new BaseUIMenuEntry("Remove", name, 100000, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                        }
                        break;

                    case ItemTypesToDisplay.CategorySpecificEntries:
                    case ItemTypesToDisplay.AllEntries:
                        if (displayType == ItemTypesToDisplay.AllEntries)
                            {
                            string addString = GetString ("MENU_Add");
                            parent = new BaseUIMenuEntry ("Add", addString, 100999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl);
                            menuEntries.Add (parent);
                            }

                        // The instance is cast to IECValueContainer as in the helper lookups, so
                        // it must implement that interface.
                        IECPropertyValue pv = (instance as IECValueContainer).GetPropertyValue ("ApplicationToolRef.ShowHideCriteria");
                        AddMenuEntry (menuEntries, null, "ApplicationToolRef_AddShowHideCriteria", "MENU_ShowHideCriteria", 100000, (null == pv || pv.IsNull), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
                        break;
                    }
                }
            }
        }

    #endregion

    #endregion

    #region IECContextMenuProvider Members

    /// <summary>
    /// Entry point of IECContextMenuProvider. It returns null, meaning no contribution, when the
    /// control is not a CustomizeDataGrid, nothing is selected, the requestor is not
    /// "ToolBox_Editor", a value is being edited, or any node is read-only, lacks a base-class
    /// instance or has a different or unknown UIType. Otherwise it returns the array built by the
    /// handler for the shared UIType, which may be empty. isEditingValue is marshalled as a
    /// one-byte boolean.
    /// </summary>
    public virtual IECContextMenuEntry [] GetMenuItems
        (
        string requestor, 
        string controlType, 
        [MarshalAs (UnmanagedType.U1)] bool isEditingValue, 
        string category, 
        ICustomTypeDescriptor typeDescriptor, 
        IECPropertyValue firstPropertyValue, 
        ECEnumerablePropertyDescriptor propertyDescriptor, 
        object control, 
        ContextMenuEntryArray menuCollection
        )
        {
        // The as-cast makes any other control type give null rather than throw.
        CustomizeDataGrid dataGridControl = (control as CustomizeDataGrid);
        if (null == dataGridControl)
            return null;

        ItemTypesToDisplay displayType;
        // The null test guards SelectedDataTreeNodes; with no selection the method falls through
        // to the final return null.
        if ((null != dataGridControl.SelectedDataTreeNodes) && (0 != dataGridControl.SelectedDataTreeNodes.Count))
            {
            // Only the toolbox editor requestor gets entries, and none while a value is being
            // edited in place.
            if (requestor != "ToolBox_Editor" || isEditingValue)
                return null;

            string uiType = null;            
            // Every node must pass; a single read-only owner, missing instance or different UIType
            // refuses the whole menu, which lets each handler read the first node as
            // representative of the selection.
            foreach (XDataTreeNode xdtNode in dataGridControl.SelectedDataTreeNodes)
                {
                if (xdtNode.Owner.IsReadOnly)
                    return null;

                IECInstance instance = xdtNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
                if (instance == null)
                    return null;
                // The UIType string picks the handler below; it is read with a fallback for nodes
                // that lack it.
                string iType = ECInstanceHelper.GetInstanceStringValue((IECValueContainer)instance, "UIType", string.Empty);

                // The first node sets uiType and later nodes are compared to it. Example:
                // NamedTool, NamedTool, ToolContainer returns null at the third node.
                if (null == uiType)
                    uiType = iType;
                if (! uiType.Equals(iType))
                    return null;
            }            

            // Handlers only append to this array; nothing is taken from menuCollection except
            // where a handler looks it up itself.
            ContextMenuEntryArray menuEntries = new ContextMenuEntryArray();

            // No type descriptor and no value gives AllEntries; a type descriptor without a value
            // gives CategorySpecificEntries; any case with a value stays PropertySpecificEntries.
            // This is why handlers can read firstValue on property-specific branches and see null
            // on the others.
            displayType = ItemTypesToDisplay.PropertySpecificEntries;
            if (null == typeDescriptor)
                {
                if (null == firstPropertyValue)
                    displayType = ItemTypesToDisplay.AllEntries;
                }
            else
                {
                displayType = (null != firstPropertyValue) ? displayType : ItemTypesToDisplay.CategorySpecificEntries;
                }            

            // Dispatch is by exact UIType string; a new UI type needs its own branch here or the
            // menu is refused.
            if (uiType.Equals("NamedTool"))
                {
                AddNamedToolMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("NamedToolRef"))
                {
                AddNamedToolRefMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("ToolContainer"))
                {
                AddToolContainerMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("UserMenu"))
                {
                AddUserMenuMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("UserMenuItem"))
                {
                AddUserMenuItemMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("ContextMenu"))
                {
                AddContextMenuMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("ContextMenuItem"))
                {
                AddContextMenuItemMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("ContextContainer"))
                {
                AddContextContainerMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("ToolSeparator"))
                {
                AddToolSeparatorMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("ApplicationToolRef"))
                {
                AddApplicationToolRefMenuEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals("MiniToolbar"))
                {
                AddMiniToolbarEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (uiType.Equals ("MiniToolbarItem"))
                {
                AddMiniToolbarItemEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else
                {
                // An unknown UIType returns null rather than an empty array, so the caller sees no
                // contribution.
                return null;
                }

            // The array may be empty when the handler added nothing, for instance for a
            // NamedToolRef property other than ToolPath.
            return menuEntries.ToArray();
            }

        return null;
        }

    #endregion

    }}
