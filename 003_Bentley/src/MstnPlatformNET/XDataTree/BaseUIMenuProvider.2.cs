/*
 * Builds the right-click menu entries that a data grid shows while the tool-box editor is open.
 * GetMenuItems is the public entry point. It checks that the selection can be edited and that
 * every selected node has the same UIType. It then works out whether the request is for one
 * property, one category or the whole item, and dispatches on the UIType string to a per-type
 * builder. Each builder reads the base-class EC instance of the first selected node. It adds
 * "Remove" entries for properties that can be cleared and "Add" entries for properties not yet
 * set. Most entries pass through AddMenuEntry, which localizes labels through XDataTreeSessionMgr.
 * Returning null means this provider contributes no menu.
 */
using System;
using System.ComponentModel;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
{
    internal partial class BaseUIMenuProvider : IECContextMenuProvider // Need this to add user defined menu items
    {
        #region Properties functions
        /// <summary>
        /// Reports whether the access string resolves directly on the instance to a value that is
        /// present and not null. A missing property value and a present but null value both give
        /// false, so callers can treat "absent" and "empty" the same way.
        /// </summary>
        private bool IsValueDefined(IECInstance instance, string accessString)
            {
            IECPropertyValue pv = instance.GetPropertyValue(accessString);
            if (null != pv)
                {
                if (false == pv.IsNull)
                    {
                    return true;
                    }
                }
            return false;
            }
        /// <summary>
        /// Works like IsValueDefined, but resolves the access string inside the
        /// "NamedTool.Tool_Settings" container rather than on the instance itself. Paths such as
        /// "Settings.KeyPoint" or "Locks.Snap" are therefore relative to that container. If the
        /// container is missing, every lookup reports false.
        /// </summary>
        private bool IsPropertyDefined(IECInstance instance, string accessString)
            {
            // The as-cast yields null when the value exists but is not a value container, so that
            // case is treated the same as a missing container.
            IECValueContainer settings = instance.GetPropertyValue("NamedTool.Tool_Settings") as IECValueContainer;
            if (null != settings)
                {
                IECPropertyValue pv = settings.GetPropertyValue(accessString);
                if (null != pv)
                    {
                    if (false == pv.IsNull)
                        {
                        return true;
                        }
                    }
                }
            return false;
            }
       /// <summary>
       /// Same check as IsPropertyDefined, but resolved inside the "NamedTool.ProcessingData"
       /// container. The processing-data menu passes plain names such as "DefaultTemplate" and
       /// "TemplatePath".
       /// </summary>
       private bool IsProcessingDataDefined(IECInstance instance, string accessString)
            {
             // A missing ProcessingData struct makes every entry of that category count as
             // undefined, so the matching add entries stay enabled.
             IECValueContainer processingData = instance.GetPropertyValue("NamedTool.ProcessingData") as IECValueContainer;
            if (null != processingData)
                {
                IECPropertyValue pv = processingData.GetPropertyValue(accessString);
                if (null != pv)
                    {
                    if (false == pv.IsNull)
                        {
                        return true;
                        }
                    }
                }
            return false;
            }
       /// <summary>
       /// Same check, with the container being the "NamedTool" struct itself, so the access string
       /// names a member one level below it.
       /// </summary>
       private bool IsGeneralDataDefined(IECInstance instance, string accessString)
            {
             IECValueContainer generalData = instance.GetPropertyValue("NamedTool") as IECValueContainer;
            if (null != generalData)
                {
                IECPropertyValue pv = generalData.GetPropertyValue(accessString);
                if (null != pv)
                    {
                    if (false == pv.IsNull)
                        {
                        return true;
                        }
                    }
                }
            return false;
            }
        #endregion
    
        #region Menu Functions
        /// <summary>
        /// Thin wrapper that returns the localized text for a resource key from
        /// XDataTreeSessionMgr.
        /// </summary>
        private string GetString (string key)
            {
            return XDataTreeSessionMgr.GetLocalizedString(key);
            }

        /// <summary>
        /// Central helper for leaf entries. It optionally filters by name, builds a localized
        /// label, and appends one BaseUIMenuEntry carrying the parent, requestor, property value,
        /// descriptor and grid control. The entry keeps these so it can act on the grid once it is
        /// chosen. The enabled flag is passed through unchanged, so callers decide greying out.
        /// </summary>
        private void AddMenuEntry (ContextMenuEntryArray menuEntries, string include, string name, string labelKey, int priority, bool enabled,
                    bool breakBefore, bool breakAfter, IECContextMenuEntry parent, string requestor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid control)
            {
            // A null include disables filtering. Otherwise only the entry whose internal name
            // equals include is added; for example, include "ToolSetting_Snap" keeps that entry
            // and drops all others in the same batch.
            if (null == include || include.Equals (name))
                {
                string label;

                // An entry with a parent sits inside an "Add" submenu, so its own localized text
                // is enough. A top-level entry has no such context, so its label is built from the
                // "Add" word plus the item text.
                if (null != parent)
                    label = XDataTreeSessionMgr.GetLocalizedString(labelKey);
                else
                    {
                    // Prepend "Add" to the label for simplicity
                    string label2 = XDataTreeSessionMgr.GetLocalizedString (labelKey);
                    // The label is composed from three resource strings. The item text is label2,
                    // the localized "Add" word is label1, and "MENU_AddFormatString" supplies the
                    // format with placeholders {0} and {1} filled in that order.
                    string label1 = XDataTreeSessionMgr.GetLocalizedString ("MENU_AddString");
                    label = String.Format (XDataTreeSessionMgr.GetLocalizedString("MENU_AddFormatString"), label1, label2);
                    }
                // The entry is only appended. Ordering and nesting come from the priority and
                // parent passed in, not from the position in menuEntries.
                menuEntries.Add (new BaseUIMenuEntry (name, label, priority, enabled, breakBefore, breakAfter, parent, requestor, firstValue, propDescr, control));
                }
            }

        /// <summary>
        /// Adds the two processing-data entries, DefaultTemplate and TemplatePath. The include
        /// argument is accepted but not forwarded: AddMenuEntry always receives null here, so both
        /// entries are always added.
        /// </summary>
        private void AddMenuItemsForProcessingDataCategory(ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, int sortValue)
            {
            // Priorities count down from one below the base. With sortValue 97999, DefaultTemplate
            // gets 97998 and TemplatePath gets 97997, because the post-decrement hands out the
            // current value before lowering it.
            int iSortValue = sortValue - 1;
            // The enabled rule is enableEntries && (multipleToolsSelected || not yet defined).
            // With one tool selected and DefaultTemplate already set, the entry is greyed out.
            // With two or more tools selected it stays enabled, because only the first node's
            // instance is inspected and the others may still lack the value.
            AddMenuEntry(menuEntries, null, "ProcessingData_DefaultTemplate", "MENU_DefaultTemplate", iSortValue--, (enableEntries && (multipleToolsSelected || !IsProcessingDataDefined (instance, "DefaultTemplate"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ProcessingData_TemplatePath", "MENU_TemplatePath", iSortValue--, (enableEntries && (multipleToolsSelected || !IsProcessingDataDefined (instance, "TemplatePath"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            }

        /// <summary>
        /// Adds one entry per tool setting, 26 in all. Each entry is enabled by the same rule as
        /// the processing-data entries, with the check made through IsPropertyDefined under
        /// "Settings.". Adding a setting means adding one line here with its own entry name,
        /// resource key and access string.
        /// </summary>
        private void AddMenuItemsForSettingsCategory (ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, int sortValue)
            {
            // With the base of 99999 used by both callers, KeyPoint gets 99998 and each later line
            // one less, down to 99973 for IsoPlaneMode. The values stay distinct in call order.
            int iSortValue = sortValue - 1;
            // Entry names carry the "ToolSetting_" prefix and resource keys the "MENU_" prefix.
            // The access string is relative to NamedTool.Tool_Settings, as resolved by
            // IsPropertyDefined.
            AddMenuEntry(menuEntries, null, "ToolSetting_KeyPoint", "MENU_KeyPoint", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.KeyPoint"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_AxisAngle", "MENU_AxisAngle", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.AxisAngle"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_AxisOrigin", "MENU_AxisOrigin", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.AxisOrigin"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Angle", "MENU_Angle", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.Angle"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_SnapOverride", "MENU_SnapOverride", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.SnapOverride"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_SnapMode", "MENU_SnapMode", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.SnapMode"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_GridUnit", "MENU_GridUnit", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridUnit"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_GridRef", "MENU_GridRef", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridRef"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_UnitRoundOff", "MENU_UnitRoundOff", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.UnitRoundOff"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_TagIncrement", "MENU_TagIncrement", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.TagIncrement"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Tab", "MENU_Tab", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.Tab"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_StreamDelta", "MENU_StreamDelta", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamDelta"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_StreamTolerance", "MENU_StreamTolerance", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamTolerance"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_StreamAngle", "MENU_StreamAngle", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamAngle"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_StreamArea", "MENU_StreamArea", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.StreamArea"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_GridMode", "MENU_GridMode", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridMode"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_GridRatio", "MENU_GridRatio", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridRatio"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_GridAngle", "MENU_GridAngle", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridAngle"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_GridOrientation", "MENU_GridOrientation", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.GridOrientation"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_CapMode", "MENU_CapMode", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.CapMode"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_PatternTolerance", "MENU_PatternTolerance", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.PatternTolerance"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_CellLibrary", "MENU_CellLibrary", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.CellLibrary"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_UnitRoundRatio", "MENU_UnitRoundRatio", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.UnitRoundRatio"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_IGDSCompatibleDimension", "MENU_IGDSCompatibleDimension", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.IGDSCompatibleDimension"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_IGDSCompatibleMline", "MENU_IGDSCompatibleMline", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.IGDSCompatibleMline"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_IsoPlaneMode", "MENU_IsoPlaneMode", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Settings.IsoPlaneMode"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            }

        /// <summary>
        /// Adds one entry per lock, 19 in all. Each is checked under "Locks." in the tool settings
        /// container and enabled by the same single-versus-multiple selection rule as the settings
        /// entries.
        /// </summary>
        private void AddMenuItemsForLocksCategory (ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, int sortValue)
            {
            // With the base of 98999, Association gets 98998 and TrueScaleCells 98980. Both ranges
            // stay below the settings range that starts at 99998.
            int iSortValue = sortValue - 1;
            AddMenuEntry(menuEntries, null, "ToolSetting_Association", "MENU_Association", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Association"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Snap", "MENU_Snap", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Snap"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Grid", "MENU_Grid", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Grid"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Unit", "MENU_Unit", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Unit"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            // The angle lock uses entry name "ToolSetting_AngleLock" and key "MENU_LockAngle".
            // This keeps it apart from the "ToolSetting_Angle" settings entry even though both end
            // in Angle.
            AddMenuEntry(menuEntries, null, "ToolSetting_AngleLock", "MENU_LockAngle", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Angle"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_TextNode", "MENU_TextNode", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.TextNode"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Axis", "MENU_Axis", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Axis"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Scale", "MENU_Scale", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Scale"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_GraphicGroup", "MENU_GraphicGroup", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.GraphicGroup"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Level", "MENU_Level", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Level"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_FenceOverlap", "MENU_FenceOverlap", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.FenceOverlap"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_FenceClip", "MENU_FenceClip", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.FenceClip"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_FenceVoid", "MENU_FenceVoid", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.FenceVoid"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_CellStretch", "MENU_CellStretch", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.CellStretch"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Construction", "MENU_Construction", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Construction"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_Isometric", "MENU_Isometric", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.Isometric"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_UseAnnotationScale", "MENU_UseAnnotationScale", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.UseAnnotationScale"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_SharedCells", "MENU_SharedCells", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.SharedCells"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            AddMenuEntry(menuEntries, null, "ToolSetting_TrueScaleCells", "MENU_TrueScaleCells", iSortValue--, (enableEntries && (multipleToolsSelected || !IsPropertyDefined (instance, "Locks.TrueScaleCells"))), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            }

        /// <summary>
        /// Category view of a NamedTool. Each known category name runs one builder with no parent,
        /// so every label gets the "Add" prefix form. The checks are independent ifs, not an
        /// else-chain; an unknown category adds nothing. The category must be non-null because
        /// Equals is called on it.
        /// </summary>
        private void AddMenuItemsForCategory (ContextMenuEntryArray menuEntries, string category, string includeProperty, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid control, bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor)
            {
            if (category.Equals ("Settings"))
                {
                // Base sort values differ per category: Settings 99999, Locks 98999,
                // ProcessingData 97999, General 96999, and 95999 for the single ItemSettings
                // entry.
                AddMenuItemsForSettingsCategory(menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 99999);
                }
            if (category.Equals ("Locks"))
                {
                AddMenuItemsForLocksCategory(menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 98999);
                }
            if (category.Equals ("ProcessingData"))
                {
                AddMenuItemsForProcessingDataCategory(menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 97999);
                }
            if (category.Equals("General"))
                {
                // The General category is built by AddMenuItemsForGeneralDataCategory with base
                // 96999 and the same argument pattern as the other category builders.
                AddMenuItemsForGeneralDataCategory(menuEntries, includeProperty, null, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 96999);
                }
            if (category.Equals ("ItemSettings"))
                {
                // ItemSettings does not check whether a value exists. It is enabled only when
                // exactly one tool is selected, the reverse of the other entries, which become
                // enabled when several are selected.
                AddMenuEntry(menuEntries, null, "ToolSetting_ItemSettings", "MENU_ToolSetting_ItemSettings", 95999, (enableEntries && !multipleToolsSelected), false, false, null, requestor, firstValue, propDescr, control);
                }
            }

        /// <summary>
        /// Whole-item view of a NamedTool. It ensures a top-level "Add" entry exists, then hangs
        /// five children under it: Settings, Locks, General data and Command data submenus, each
        /// filled with its leaves, plus a direct ItemSettings entry.
        /// </summary>
        private void AddAllMenuItems (ContextMenuEntryArray menuEntries, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid control, bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, ContextMenuEntryArray menuCollection)
            {
            // Add the "Add" menu.
            IECContextMenuEntry addMenu = ECPropertyPane.FindContextMenuEntryByName (menuCollection, "Add");
            // An "Add" entry already present in menuCollection is reused, so these submenus attach
            // to it instead of creating a second top-level "Add". Only when none is found is a new
            // one created at priority 100999 and added to this provider's list.
            if (null == addMenu)
                {
                string label = XDataTreeSessionMgr.GetLocalizedString("Add");
                addMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control);
                menuEntries.Add (addMenu);
                }
            // Append to the end of "Add" menu the menu items starting with "ToolSetting_". These are the Tool settings menu.
            string label0 = XDataTreeSessionMgr.GetLocalizedString("MENU_ToolSetting_Settings");
            // Submenu entries are always enabled; only the leaves carry the defined-or-not rule.
            // Passing toolSubMenu as parent makes AddMenuEntry use the plain label without the
            // "Add" prefix.
            BaseUIMenuEntry toolSubMenu = new BaseUIMenuEntry ("ToolSetting_Settings", label0, 99999, true, false, false, addMenu, requestor, firstValue, propDescr, control);
            menuEntries.Add (toolSubMenu);
            AddMenuItemsForSettingsCategory(menuEntries, null, toolSubMenu, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 99999);
            string label7 = XDataTreeSessionMgr.GetLocalizedString("MENU_ToolSetting_Locks");
            // The toolSubMenu variable is reassigned for each submenu. The previous submenu object
            // is already in menuEntries and stays the parent of its leaves.
            toolSubMenu = new BaseUIMenuEntry ("ToolSetting_Locks", label7, 98999, true, false, false, addMenu, requestor, firstValue, propDescr, control);
            menuEntries.Add (toolSubMenu);
            AddMenuItemsForLocksCategory(menuEntries, null, toolSubMenu, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 98999);
            // The General data submenu sits at 97999, and its leaves are built by
            // AddMenuItemsForGeneralDataCategory from that same base.
            string label1 = XDataTreeSessionMgr.GetLocalizedString("MENU_Tool_GeneralData");
            toolSubMenu = new BaseUIMenuEntry ("Tool_GeneralData", label1, 97999, true, false, false, addMenu, requestor, firstValue, propDescr, control);
            menuEntries.Add (toolSubMenu);
            AddMenuItemsForGeneralDataCategory(menuEntries, null, toolSubMenu, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 97999);
            string label4 = XDataTreeSessionMgr.GetLocalizedString("MENU_Tool_CommandData");
            // The "Tool_CommandData" submenu holds the ProcessingData leaves. Its priority 96999
            // is also the base handed to them, so they number 96998 and 96997.
            BaseUIMenuEntry ProcessingDataSubMenu  = new BaseUIMenuEntry ("Tool_CommandData", label4, 96999, true, false, false, addMenu, requestor, firstValue, propDescr, control);
            menuEntries.Add (ProcessingDataSubMenu);
            AddMenuItemsForProcessingDataCategory(menuEntries, null, ProcessingDataSubMenu, firstValue, propDescr, control, enableEntries, multipleToolsSelected, instance, requestor, 96999);
            string label9 = XDataTreeSessionMgr.GetLocalizedString("MENU_ToolSetting_ItemSettings");
            // ItemSettings hangs directly under "Add" rather than in a submenu, and follows the
            // single-selection-only enable rule used in AddMenuItemsForCategory.
            menuEntries.Add (new BaseUIMenuEntry ("ToolSetting_ItemSettings", label9, 95999, (enableEntries && !multipleToolsSelected), false, false, addMenu, requestor, firstValue, propDescr, control));
            }

        /// <summary>
        /// Menu builder for NamedTool items. It takes the instance from the first selected node and
        /// chooses Remove, category or full Add entries by displayType.
        /// </summary>
        private void AddNamedToolMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
            ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            IECInstance instance;
            bool multipleToolsSelected;
            // The selection count is read here and again on the next line. When the count is zero
            // the method returns before multipleToolsSelected is used.
            multipleToolsSelected = (dataGridControl.SelectedDataTreeNodes.Count > 1) ? true : false;
            if (0 == dataGridControl.SelectedDataTreeNodes.Count)
                return;
            // Only the first selected node supplies the instance. With several selected, the
            // enable rules rely on multipleToolsSelected rather than on values the other nodes may
            // hold.
            instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    // A Remove entry is offered for a fixed list of NamedTool access strings, for
                    // any property in the Settings or Locks category, and for a property named
                    // ItemSettings. firstValue is non-null here because GetMenuItems only chooses
                    // PropertySpecificEntries when a property value was supplied.
                    if (firstValue.AccessString.Equals("NamedTool.ToolDisplay") || firstValue.AccessString.Equals("NamedTool.Dimension") ||
                        firstValue.AccessString.Equals("NamedTool.ToolType") || firstValue.AccessString.Equals("NamedTool.ShowHideCriteria") ||
                        firstValue.AccessString.Equals("NamedTool.HelpID") || firstValue.AccessString.Equals("NamedTool.HideCriteria") || firstValue.AccessString.Equals("NamedTool.EnableDisableCriteria") || firstValue.AccessString.Equals("NamedTool.ToggleStateCriteria") ||
                        firstValue.AccessString.Equals("NamedTool.ProcessingData.DefaultTemplate") || firstValue.AccessString.Equals("NamedTool.ProcessingData.TemplatePath") ||
                        category.Equals("Settings") || category.Equals("Locks") || (firstValue.Property as IECNamed).Name.Equals("ItemSettings"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        // Remove is top-level with priority 100000, just below the 100999 used for
                        // "Add" roots.
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 100000, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                        }
                    }
                    break;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    {
                    // enableEntries is always true from this caller, so only the selection count
                    // and existing values decide greying out.
                    AddMenuItemsForCategory(menuEntries, category, null, firstValue, propDescr, dataGridControl, enableEntries:true, multipleToolsSelected:multipleToolsSelected, instance:instance, requestor:requestor);
                    }
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    // menuCollection is passed on so AddAllMenuItems can reuse an existing "Add"
                    // root.
                    AddAllMenuItems(menuEntries, firstValue, propDescr, dataGridControl, enableEntries:true, multipleToolsSelected:multipleToolsSelected, instance:instance, requestor:requestor, menuCollection:menuCollection);
                    }
                    break;
                }            
            }

        /// <summary>
        /// Menu builder for ToolContainer items. Most entries come from
        /// AddMenuItemsForToolContainerCategory, which receives the node's handler id and base sort
        /// value 94999. Remove entries are added separately for specific container properties.
        /// </summary>
        private void AddToolContainerMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count < 1)
                return;
            
            XDataTreeNode treeNode = dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode;
            IECInstance instance = treeNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            bool multipleToolsSelected = (dataGridControl.SelectedDataTreeNodes.Count > 1) ? true : false;
            // The handler id is taken from the first selected node, like the instance.
            uint handlerId =  treeNode.HandlerID;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    // For a single property, the property's own name is passed as the second
                    // argument, null as the parent, and base value 94999.
                    AddMenuItemsForToolContainerCategory(menuEntries, (firstValue.Property as IECNamed).Name, null, firstValue, propDescr, dataGridControl,
                        true, multipleToolsSelected, instance, requestor, handlerId, 94999);
                    // Only these ToolContainer access strings get a Remove entry. Its priority is
                    // 999, unlike the 100000 used for NamedTool.
                    if (firstValue.AccessString.Equals("ToolContainer.Icon") || firstValue.AccessString.Equals("ToolContainer.CmdString") ||
                        firstValue.AccessString.Equals("ToolContainer.ShowHideCriteria") || firstValue.AccessString.Equals("ToolContainer.HideCriteria") || firstValue.AccessString.Equals("ToolContainer.EnableDisableCriteria") ||
                        firstValue.AccessString.Equals("ToolContainer.HelpID") || firstValue.AccessString.Equals ("ToolContainer.ShowInToolBoxList") || firstValue.AccessString.Equals ("ToolContainer.MainTaskPath"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                        }
                    }
                    break;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    {
                    // In the category view the name argument is null and no parent is given.
                    AddMenuItemsForToolContainerCategory(menuEntries, null, null, firstValue, propDescr, dataGridControl,
                        true, multipleToolsSelected, instance, requestor, handlerId, 94999);
                    }
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    // Unlike AddAllMenuItems, this always creates a new "Add" root and does not
                    // look one up in menuCollection. The container entries are then built with it
                    // as parent.
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    BaseUIMenuEntry toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    AddMenuItemsForToolContainerCategory(menuEntries, null, toolSubMenu, firstValue, propDescr, 
                        dataGridControl, true, multipleToolsSelected, instance, requestor, handlerId, 94999);
                    }
                    break;
                }
            }

       /// <summary>
       /// Menu builder for ToolSeparator items. The only editable optional property handled here is
       /// ShowHideCriteria: it can be removed in the property view and added in the category or
       /// whole-item views.
       /// </summary>
       private void AddToolSeparatorMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count < 1)
                return;
            
            XDataTreeNode treeNode = dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode;
            IECInstance instance = treeNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            // The handler id is converted to int here and back to uint for the call below.
            int itemId =  (int)treeNode.HandlerID;
            bool multipleToolsSelected = (dataGridControl.SelectedDataTreeNodes.Count > 1) ? true : false;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    AddMenuItemsForToolContainerCategory(menuEntries, (firstValue.Property as IECNamed).Name, null, firstValue, propDescr, dataGridControl,
                        true, multipleToolsSelected, instance, requestor, (uint)itemId, 94999);
                        
                    // ShowHideCriteria is the only separator property that gets a Remove entry.
                    if (firstValue.AccessString.Equals("ToolSeparator.ShowHideCriteria"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                        }

                    }
                    break;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    {
                    // The add entry starts disabled and becomes enabled only for a single
                    // selection whose instance has no ShowHideCriteria, or has a null one. With
                    // several separators selected it stays disabled.
                    bool enabled = false;
                    if (!multipleToolsSelected)
                        {
                        string label = "ToolSeparator.ShowHideCriteria";
                        IECPropertyValue pv = instance.GetPropertyValue (label);
                        enabled = (null == pv || pv.IsNull);
                        }
                    // No parent is given, so the label gets the "Add" prefix form.
                    AddMenuEntry(menuEntries, null, "ToolSeparatorData_ShowHideCriteria", "MENU_ShowHideCriteria", 99999, enabled, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);

                    }
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label1 = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    // A fresh "Add" root is created and the entry is nested under it, so its label
                    // is the plain localized text.
                    BaseUIMenuEntry toolSubMenu = new BaseUIMenuEntry ("Add", label1, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    bool enabled = false;
                    if (!multipleToolsSelected)
                        {
                        string label = "ToolSeparator.ShowHideCriteria";
                        IECPropertyValue pv = instance.GetPropertyValue (label);
                        enabled = (null == pv || pv.IsNull);
                        }
                    AddMenuEntry(menuEntries, null, "ToolSeparatorData_ShowHideCriteria", "MENU_ShowHideCriteria", 99999, enabled, false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
                    }
                    break;
                }
            }
        /// <summary>
        /// Menu builder for NamedToolRef items. It contributes only when exactly one node is
        /// selected and the request is for the "ToolPath" property. In that case it offers a
        /// navigate entry named "ProcessingData_ToolPath" at priority 1999. Every other request
        /// yields no entries, and GetMenuItems then returns an empty array rather than null.
        /// </summary>
        private void AddNamedToolRefMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
            ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
             if (displayType == ItemTypesToDisplay.PropertySpecificEntries && (firstValue.Property as IECNamed).Name.Equals("ToolPath"))
                {
                string label = XDataTreeSessionMgr.GetLocalizedString("MENU_NavigateToTool");
                menuEntries.Add (new BaseUIMenuEntry ("ProcessingData_ToolPath", label, 1999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                }
            }
        /// <summary>
        /// Menu builder for UserMenu items. It requires exactly one selected node. The property
        /// view returns early after an optional Remove. The category and whole-item views both fall
        /// through to a shared tail that adds the ShowHideCriteria and EnableDisableCriteria
        /// entries.
        /// </summary>
        private void AddUserMenuMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            
            IECInstance instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            // toolSubMenu stays null in the category view. The tail entries are then top-level,
            // and AddMenuEntry labels them in the "Add" prefix form.
            IECContextMenuEntry toolSubMenu = null;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    if ((firstValue.Property as IECNamed).Name.Equals("EnableDisableCriteria") ||
                        (firstValue.Property as IECNamed).Name.Equals("ShowHideCriteria"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                        }
                    }
                    // return rather than break, so the property view skips the shared add entries
                    // below.
                    return;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    }
                    break;
                // Any other display type adds nothing.
                default:
                    return;
                }
            // Each add entry is enabled only while its property is absent or null on the instance.
            // The entries take priorities 998 and 997.
            string label1 = "UserMenu.ShowHideCriteria";
            IECPropertyValue pv1 = instance.GetPropertyValue(label1);
            AddMenuEntry(menuEntries, null, "AddMenuShowHideCriteria", "MENU_ShowHideCriteria", 998, (null == pv1 || pv1.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            string label2 = "UserMenu.EnableDisableCriteria";
            IECPropertyValue pv2 = instance.GetPropertyValue(label2);
            AddMenuEntry(menuEntries, null, "AddMenuDisableCriteria", "MENU_EnableDisableCriteria", 997, (null == pv2 || pv2.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            }
        /// <summary>
        /// Menu builder for ContextMenu items, with the same structure and priorities as
        /// AddUserMenuMenuEntries. It reads the "ContextMenu." access strings and uses
        /// "AddContextMenu…" entry names.
        /// </summary>
        private void AddContextMenuMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            
            IECInstance instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            IECContextMenuEntry toolSubMenu = null;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    if ((firstValue.Property as IECNamed).Name.Equals("EnableDisableCriteria") ||
                        (firstValue.Property as IECNamed).Name.Equals("ShowHideCriteria"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                        }
                    }
                    return;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    }
                    break;
                default:
                    return;
                }
            string label1 = "ContextMenu.ShowHideCriteria";
            IECPropertyValue pv1 = instance.GetPropertyValue(label1);
            AddMenuEntry(menuEntries, null, "AddContextMenuShowHideCriteria", "MENU_ShowHideCriteria", 998, (null == pv1 || pv1.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            string label2 = "ContextMenu.EnableDisableCriteria";
            IECPropertyValue pv2 = instance.GetPropertyValue(label2);
            AddMenuEntry(menuEntries, null, "AddContextMenuDisableCriteria", "MENU_EnableDisableCriteria", 997, (null == pv2 || pv2.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            }
       /// <summary>
       /// Menu builder for MiniToolbar items. Its flow matches AddContextMenuMenuEntries: one
       /// selected node, Remove for the two criteria properties, and add entries in the category
       /// and whole-item views. It reads the same "ContextMenu." access strings and produces the
       /// same entry names.
       /// </summary>
       private void AddMiniToolbarEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            
            IECInstance instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            IECContextMenuEntry toolSubMenu = null;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    if ((firstValue.Property as IECNamed).Name.Equals("EnableDisableCriteria") ||
                        (firstValue.Property as IECNamed).Name.Equals("ShowHideCriteria"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                        }
                    }
                    return;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    }
                    break;
                default:
                    return;
                }
            string label1 = "ContextMenu.ShowHideCriteria";
            IECPropertyValue pv1 = instance.GetPropertyValue(label1);
            AddMenuEntry(menuEntries, null, "AddContextMenuShowHideCriteria", "MENU_ShowHideCriteria", 998, (null == pv1 || pv1.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            string label2 = "ContextMenu.EnableDisableCriteria";
            IECPropertyValue pv2 = instance.GetPropertyValue(label2);
            AddMenuEntry(menuEntries, null, "AddContextMenuDisableCriteria", "MENU_EnableDisableCriteria", 997, (null == pv2 || pv2.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            }
        /// <summary>
        /// Menu builder for MiniToolbarItem items. It reads the item's integer Type from
        /// "ContextMenuItem.Type". Type 3 adds icon handling; the show/hide, enable/disable and
        /// mark-expression entries are offered for every type.
        /// </summary>
        private void AddMiniToolbarItemEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            
            IECInstance instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            // If the value is missing, the default of 0 is used, so the icon branches below are
            // skipped.
            int type = ECInstanceHelper.GetInstanceIntValue(instance, "ContextMenuItem.Type", (int)0);

            IECContextMenuEntry toolSubMenu = null;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    // && binds tighter than ||, so Icon is removable only when Type is 3.
                    // ShowHideCriteria, MarkExpression and EnableDisableCriteria are removable for
                    // any type.
                    if ((firstValue.Property as IECNamed).Name.Equals("Icon") && type == 3 ||
                        (firstValue.Property as IECNamed).Name.Equals("ShowHideCriteria") ||
                        (firstValue.Property as IECNamed).Name.Equals("MarkExpression") ||
                        (firstValue.Property as IECNamed).Name.Equals("EnableDisableCriteria"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));                        
                        }
                    }
                    return;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    }
                    break;
                default:
                    return;
                }
            // Only Type 3 gets the icon entry, at priority 998. It is enabled while the nested
            // NamedToolType of the icon is absent or null. The other three entries follow at 997,
            // 996 and 995, whatever the type.
            if (type == 3)
                {
                string label4 = "ContextMenuItem.CmdMenuItem.Icon.NamedToolType";
                IECPropertyValue pv4 = instance.GetPropertyValue(label4);
                AddMenuEntry(menuEntries, null, "AddContextMenuIcon", "MENU_MenuIcon", 998, (null == pv4 || pv4.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
                }
            string label1 = "ContextMenuItem.ShowHideCriteria";
            IECPropertyValue pv1 = instance.GetPropertyValue(label1);
            AddMenuEntry(menuEntries, null, "AddContextMenuItemShowHideCriteria", "MENU_ShowHideCriteria", 997, (null == pv1 || pv1.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            
            string label2 = "ContextMenuItem.EnableDisableCriteria";
            IECPropertyValue pv2 = instance.GetPropertyValue(label2);
            AddMenuEntry(menuEntries, null, "AddContextMenuItemDisableCriteria", "MENU_EnableDisableCriteria", 996, (null == pv2 || pv2.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            string label3 = "ContextMenuItem.MarkExpression";
            IECPropertyValue pv3 = instance.GetPropertyValue(label3);
            AddMenuEntry(menuEntries, null, "AddContextMenuItemMarkExpression", "MENU_MenuMarkExpression", 995, (null == pv3 || pv3.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            }

        /// <summary>
        /// Menu builder for UserMenuItem items. Type comes from "UserMenuItem.Type" with default 0.
        /// Type 3 adds the icon entry, and every non-zero type adds the enable/disable and
        /// mark-criteria entries. ShowHideCriteria is offered for all types.
        /// </summary>
        private void AddUserMenuItemMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            
            IECInstance instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            int type = ECInstanceHelper.GetInstanceIntValue(instance, "UserMenuItem.Type", (int)0);

            IECContextMenuEntry toolSubMenu = null;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    // As in AddMiniToolbarItemEntries, the Icon test applies only when Type is 3.
                    // The three criteria names are removable for any type.
                    if ((firstValue.Property as IECNamed).Name.Equals("Icon") && type == 3 ||
                        (firstValue.Property as IECNamed).Name.Equals("ShowMarkCriteria") ||
                        (firstValue.Property as IECNamed).Name.Equals("ShowHideCriteria") ||
                        (firstValue.Property as IECNamed).Name.Equals("EnableDisableCriteria"))
                        {
                        string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                        menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));                        
                        }
                    }
                    return;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    }
                    break;
                default:
                    return;
                }
            if (type == 3)
                {
                string label4 = "UserMenuItem.CmdMenuItem.Icon.NamedToolType";
                IECPropertyValue pv4 = instance.GetPropertyValue(label4);
                AddMenuEntry(menuEntries, null, "AddMenuIcon", "MENU_MenuIcon", 998, (null == pv4 || pv4.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
                }
            string label1 = "UserMenuItem.ShowHideCriteria";
            IECPropertyValue pv1 = instance.GetPropertyValue(label1);
            AddMenuEntry(menuEntries, null, "AddMenuItemShowHideCriteria", "MENU_ShowHideCriteria", 997, (null == pv1 || pv1.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            
            // With Type 0, only ShowHideCriteria is added. EnableDisableCriteria (996) and
            // ShowMarkCriteria (995) need a non-zero type. Type 3 gets all four entries, from 998
            // down to 995.
            if (type != 0)
                {
                string label2 = "UserMenuItem.EnableDisableCriteria";
                IECPropertyValue pv2 = instance.GetPropertyValue(label2);
                AddMenuEntry(menuEntries, null, "AddMenuItemDisableCriteria", "MENU_EnableDisableCriteria", 996, (null == pv2 || pv2.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
                string label3 = "UserMenuItem.ShowMarkCriteria";
                IECPropertyValue pv3 = instance.GetPropertyValue(label3);
                AddMenuEntry(menuEntries, null, "AddMenuItemMarkCriteria", "MENU_ShowMarkCriteria", 995, (null == pv3 || pv3.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
                }
            }
        /// <summary>
        /// Menu builder for ContextContainer items. It offers a single always-enabled entry for
        /// adding a context folder load rule, in the category and whole-item views only.
        /// </summary>
        private void AddContextContainerMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            
            IECInstance instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            // Once ContextFolderLoadMode holds a primitive value, the method returns without
            // adding anything, so the add entry disappears rather than being greyed out.
            if (ECInstanceHelper.ContainsPrimitiveValue (instance, "ContextContainer.ContextFolderLoadMode"))
                return;
            
           IECContextMenuEntry toolSubMenu = null;
            // There is no PropertySpecificEntries case, so single-property requests reach default
            // and return.
            switch (displayType)
                {
                case ItemTypesToDisplay.CategorySpecificEntries:
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    }
                    break;
                default:
                    return;
                }
            // Enabled is fixed at true, because the early return above already covers the case
            // where the rule exists.
            AddMenuEntry(menuEntries, null, "AddContextLoadRule", "MENU_ContextFolderLoadMode", 998, true, false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            }

        /// <summary>
        /// Menu builder for ApplicationToolRef items. Any property request gets Remove. The
        /// category and whole-item views get an add entry for ShowHideCriteria, enabled while that
        /// value is absent or null.
        /// </summary>
        private void AddApplicationToolRefMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
            ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            
            IECInstance instance = (dataGridControl.SelectedDataTreeNodes[0] as XDataTreeNode).GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;
            IECContextMenuEntry toolSubMenu = null;
            switch (displayType)
                {
                case ItemTypesToDisplay.PropertySpecificEntries:
                    {
                    // Remove is offered for every property, without checking its name, at priority
                    // 100000.
                    string label = XDataTreeSessionMgr.GetLocalizedString("MENU_Remove");
                    menuEntries.Add (new BaseUIMenuEntry ("Remove", label, 100000, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                    }
                    return;
                case ItemTypesToDisplay.CategorySpecificEntries:
                    break;
                case ItemTypesToDisplay.AllEntries:
                    {
                    string label = XDataTreeSessionMgr.GetLocalizedString ("MENU_Add");
                    toolSubMenu = new BaseUIMenuEntry ("Add", label, 100999, true, false, false, null, requestor, firstValue, propDescr, control: dataGridControl);
                    menuEntries.Add (toolSubMenu);
                    }
                    break;
                default:
                    return;
                }
            string label1 = "ApplicationToolRef.ShowHideCriteria";
            IECPropertyValue pv = instance.GetPropertyValue(label1);
            // The add entry also uses priority 100000, whether top-level in the category view or
            // under the new "Add" root.
            AddMenuEntry(menuEntries, null, "ApplicationToolRef_AddShowHideCriteria", "MENU_ShowHideCriteria", 100000, (null == pv || pv.IsNull), false, false, toolSubMenu, requestor, firstValue, propDescr, control: dataGridControl);
            }

        #endregion

        #region IECContextMenuProvider
        /// <summary>
        /// Returns null when the control is not a CustomizeDataGrid, nothing is selected, the
        /// requestor is not "ToolBox_Editor", a value is being edited, any selected node's owner is
        /// read-only, any node lacks the base-class instance, the nodes' UIType values differ, or
        /// the UIType matches no builder. Otherwise it returns the entries the chosen builder
        /// added, which may be none.
        /// </summary>
        public virtual IECContextMenuEntry[] GetMenuItems (string requestor, string controlType, bool isEditingValue, string category,
                    ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstPropertyValue, ECEnumerablePropertyDescriptor propertyDescriptor, object control,
                    ContextMenuEntryArray menuCollection)
            {
            // The as-cast yields null for any other control type, which the next check turns into
            // "no menu".
            CustomizeDataGrid dataGridControl = control as CustomizeDataGrid;

            if (null == dataGridControl)
                return null;
            
            // Both a null collection and an empty one end here, so every builder can read
            // SelectedDataTreeNodes[0] without a bounds error.
            if ((null == dataGridControl.SelectedDataTreeNodes)||(0 == dataGridControl.SelectedDataTreeNodes.Count))
                return null;

            // for the case ToolBoxEditor and pop-up window we combine the menu elements
            if ((requestor != "ToolBox_Editor") || isEditingValue)
                return null;

            string className = null;
            // The foreach casts each selected item to XDataTreeNode, so the collection must hold
            // only such nodes.
            foreach (XDataTreeNode treeNode in dataGridControl.SelectedDataTreeNodes)
                {
                // One read-only node is enough to suppress the whole menu, even if the other
                // selected nodes are editable.
                if (treeNode.Owner.IsReadOnly)
                    return null;
                IECInstance instance = treeNode.GetECInstanceByClassName(DgnlibUserInterfaceManager.BaseClassName);
                if (null == instance)
                    return null;
                // UIType is read as a string with string.Empty as the fallback. Its value picks
                // the builder below.
                string tmpClassName = ECInstanceHelper.GetInstanceStringValue (instance, "UIType", string.Empty);
                // The first node sets the reference type, and each later node must match it
                // exactly. For example, a NamedTool selected together with a ToolSeparator yields
                // null.
                if (null == className)
                    {
                    className = tmpClassName;
                    continue;
                    }
                // Tool boxes can only be expanded if all the selected nodes are of the same type. So we can hide the
                // add menu button in the pop-up when the nodes are different again. Otherwise different nodes would be 
                // created depending on the edit state of the GUI.
                if (false == className.Equals(tmpClassName))
                    return null;
                }

            // A fresh list is created for each call, and the builders only ever append to it.
            ContextMenuEntryArray menuEntries = new ContextMenuEntryArray();

            // create the menu entries depending on the requested type
            ItemTypesToDisplay displayType = ItemTypesToDisplay.PropertySpecificEntries;
            // The display type is derived from which arguments are null. No descriptor and no
            // value gives AllEntries; a descriptor without a value gives CategorySpecificEntries.
            // A value, with or without a descriptor, gives PropertySpecificEntries, so builders
            // can rely on firstValue being non-null in that case.
            if (null == typeDescriptor)
                {
                if (null == firstPropertyValue)
                    displayType = ItemTypesToDisplay.AllEntries;
                }
            else
                {
                displayType = (null != firstPropertyValue) ? displayType : ItemTypesToDisplay.CategorySpecificEntries;
                }
            // UIType names are compared case-sensitively. Supporting a new item type means adding
            // a branch here and a builder with the same signature.
            if (className.Equals ("NamedTool"))
            {
                AddNamedToolMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
            }
            else if (className.Equals ("NamedToolRef"))
                {
                AddNamedToolRefMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("ToolContainer"))
                {
                AddToolContainerMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("UserMenu"))
                {
                AddUserMenuMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("UserMenuItem"))
                {
                AddUserMenuItemMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("ContextMenu"))
                {
                AddContextMenuMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("ContextMenuItem"))
                {
                // ContextMenuItem items go to AddContextMenuItemMenuEntries, called with the same
                // argument list as every other builder.
                AddContextMenuItemMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("ContextContainer"))
                {
                AddContextContainerMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("ToolSeparator"))
                {
                AddToolSeparatorMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("ApplicationToolRef"))
                {
                AddApplicationToolRefMenuEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals("MiniToolbar"))
                {
                AddMiniToolbarEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else if (className.Equals ("MiniToolbarItem"))
                {
                AddMiniToolbarItemEntries(menuEntries, displayType, requestor, category, typeDescriptor, firstPropertyValue, propertyDescriptor, dataGridControl, menuCollection);
                }
            else
                return null;
            // Unlike the early returns, this produces an array even when the builder added
            // nothing, so an empty array here means a recognised type with no applicable entries.
            return menuEntries.ToArray();
            }
        #endregion
        }
    }
