/*
 * What the customization menu provider asks for that its file does not hold: which entries a request
 * wants (those of one property, of one category, or all of them under an Add entry), the add entries of
 * a tool's general data and of a tool container (tool box or task), the entries of context menu items,
 * and the kind of a tool's item setting value. The entry names are those BaseUIMenuEntry fills in.
 */
using System.ComponentModel;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
{
    internal enum ItemTypesToDisplay
    {
        PropertySpecificEntries,
        CategorySpecificEntries,
        AllEntries,
    }

    /// <summary>How an item setting's value is given.</summary>
    public enum DialogItemTypeValue
    {
        Literal,
    }

    internal partial class BaseUIMenuProvider
    {
        /// <summary>
        /// Adds the entries of a tool's general data (members directly under "NamedTool"), one below
        /// sortValue and down by one each; enabled as the settings entries are.
        /// </summary>
        private void AddMenuItemsForGeneralDataCategory (ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent,
                                        IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl,
                                        bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, int sortValue)
            {
            int sortVariable = sortValue - 1;
            string[] members = { "ToolDisplay", "ToolType", "Dimension", "ShowHideCriteria", "EnableDisableCriteria", "ToggleStateCriteria", "HelpID" };
            string[] names = { "ToolDisplayLabel", "ToolTypeLabel", "Dimension", "ShowHideCriteria", "EnableDisableCriteria", "ToggleStateCriteria", "HelpID" };
            for (int i = 0; i < members.Length; i++)
                AddMenuEntry (menuEntries, null, "ToolData_" + names[i], "MENU_" + names[i], sortVariable--, enableEntries && (multipleToolsSelected || !IsGeneralDataDefined (instance, members[i])), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            }

        /// <summary>
        /// Adds the entries of a tool container's data (none for other items, such as separators); the task
        /// entries only for the task and main task trees. With a property name given only that property's entry is added (a property shown
        /// without a value can be added from its own line).
        /// </summary>
        private void AddMenuItemsForToolContainerCategory (ContextMenuEntryArray menuEntries, string include, IECContextMenuEntry parent,
                                        IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl,
                                        bool enableEntries, bool multipleToolsSelected, IECInstance instance, string requestor, uint handlerId, int sortValue)
            {
            if (!"ToolContainer".Equals (ECInstanceHelper.GetInstanceStringValue (instance, "UIType", null)))
                return;
            bool isTask = handlerId == XDataTreeSessionMgr.TaskDataTrees.HandlerID || handlerId == XDataTreeSessionMgr.MainTaskDataTrees.HandlerID;
            string[] members = isTask
                ? new[] { "Icon", "CmdString", "ShowHideCriteria", "EnableDisableCriteria", "HelpID", "ShowIcon", "VerboseTask", "TaskLayoutMode", "TaskType", "MainTaskPath" }
                : new[] { "Icon", "CmdString", "ShowHideCriteria", "EnableDisableCriteria", "HelpID", "ShowInToolBoxList" };
            int sortVariable = sortValue - 1;
            foreach (string member in members)
                AddMenuEntry (menuEntries, (null == include) ? null : "ToolContainerData_" + include, "ToolContainerData_" + member, "MENU_" + member, sortVariable--,
                              enableEntries && (multipleToolsSelected || !IsValueDefined (instance, "ToolContainer." + member)), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            }

        /// <summary>
        /// Handles ContextMenuItem nodes: the entries of mini toolbar items (both are context menu items),
        /// and the application argument, removable or added at priority 994.
        /// </summary>
        private void AddContextMenuItemMenuEntries (ContextMenuEntryArray menuEntries, ItemTypesToDisplay displayType, string requestor, string category,
                                        ICustomTypeDescriptor typeDescriptor, IECPropertyValue firstValue, ECEnumerablePropertyDescriptor propDescr, CustomizeDataGrid dataGridControl, ContextMenuEntryArray menuCollection)
            {
            AddMiniToolbarItemEntries (menuEntries, displayType, requestor, category, typeDescriptor, firstValue, propDescr, dataGridControl, menuCollection);
            if (dataGridControl.SelectedDataTreeNodes.Count != 1)
                return;
            IECInstance instance = ((XDataTreeNode)(dataGridControl.SelectedDataTreeNodes[0])).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
            if (null == instance)
                return;

            if (displayType == ItemTypesToDisplay.PropertySpecificEntries)
                {
                if (firstValue.Property.Name.Equals ("ApplicationArgument"))
                    menuEntries.Add (new BaseUIMenuEntry ("Remove", GetString ("MENU_Remove"), 999, true, false, false, null, requestor, firstValue, propDescr, dataGridControl));
                return;
                }
            IECContextMenuEntry parent = (displayType == ItemTypesToDisplay.AllEntries) ? ECPropertyPane.FindContextMenuEntryByName (menuEntries, "Add") : null;
            AddMenuEntry (menuEntries, null, "AddContextMenuItemApplicationArgument", "MENU_ApplicationArgument", 994, !IsValueDefined (instance, "ContextMenuItem.ApplicationArgument"), false, false, parent, requestor, firstValue, propDescr, dataGridControl);
            }
    }
}
