/*
 * Fills in default values for user-interface customization properties on the tree nodes selected
 * in a customization data grid, or removes properties, or opens a referenced tool, depending on
 * which context menu entry was chosen. Activated is the only entry point: it reads the entry's
 * Name and the grid's selected nodes, then opens the tool named by a tool reference, clears the
 * values enumerated by the stored descriptor, or, for each writable selected node, finds or
 * creates the base-class instance and passes it to AddSelectedProperty. That method picks one
 * property by Name and writes a default through SetStructureProperty or AddItemDataArrayMember,
 * and each of these returns the value it wrote. The returned value is reported to the grid through
 * InstanceDataChanged, and RefreshData follows, with the grid's AllowRefreshes flag switched off
 * around each write.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.DgnPlatformNET;

using XDataTreeApi = Bentley.DgnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    /// <summary>
    /// A context menu entry whose Name alone decides what happens when it is activated; one class
    /// serves every add, remove and open-tool entry, so a new entry needs a matching Name test in
    /// Activated or AddSelectedProperty.
    /// </summary>
    internal class BaseUIMenuEntry : ECContextMenuEntry
        {
        private string m_requestor;
        private IECPropertyValue m_firstPropertyValue;
        /// <summary>
        /// Enumerated only by the Remove action; each item it yields is a property value that may
        /// be cleared.
        /// </summary>
        private ECEnumerablePropertyDescriptor m_propDescr;
        /// <summary>
        /// Supplies the selected tree nodes and receives every change notification and refresh;
        /// Activated does nothing when it is null.
        /// </summary>
        private CustomizeDataGrid m_DataGridControl;

        /// <summary>
        /// The first seven arguments go unchanged to the base menu entry; the last four are only
        /// stored in fields for use when the entry is activated.
        /// </summary>
        public BaseUIMenuEntry(string name, string displayLabel, int priority, bool enabled, bool breakBefore, bool breakAfter, IECContextMenuEntry parentEntry
            , string requestor, IECPropertyValue firstPropertyValue, ECEnumerablePropertyDescriptor propertyDescriptor, CustomizeDataGrid dataGridControl)
            : base(name, displayLabel, priority, enabled, breakBefore, breakAfter, parentEntry)
            {
            m_requestor = requestor;
            m_firstPropertyValue = firstPropertyValue;
            m_propDescr = propertyDescriptor;
            m_DataGridControl = dataGridControl;
            }

        /// <summary>
        /// Chooses the property to fill by the entry's own Name, writes a default into the given
        /// instance, then tells the grid about the written value and refreshes it; it is called
        /// once per writable selected node from Activated.
        /// </summary>
        private unsafe void AddSelectedProperty(string menuName, IECInstance instance, XDataTreeApi.XDataTreeNode dataNode)
            {
            // Both unit values are read on every call, although only the stream delta and stream
            // tolerance branches use the conversion factor.
            double     unitsPerMeter = Session.Instance.GetActiveDgnModelRef().GetModelInfo().UorPerMeter;
            // The factor is units per master unit divided by units per meter; for example 10000
            // per master unit and 100000 per meter give 0.1, so a stream delta of 2 is written as
            // 20.
            double     activeMasterUnitXdataConversionFactor =
            Module1.mdlModelRef_getUorPerMaster (Module1.mdlModelRef_getActive()) / unitsPerMeter;
            // Stays null when no branch matches the Name, and then the grid is only refreshed,
            // with no change event.
            IECPropertyValue modifiedPropertyValue = null;
            // Refreshes are off while the branch writes and are switched back on before the change
            // event and RefreshData run.
            m_DataGridControl.AllowRefreshes = false;
            if (Name.Equals("AddMenuIcon"))
                {
                // Three members are written but only the last one is kept in modifiedPropertyValue
                // and reported; the context-menu icon and tool-container icon branches write the
                // same type and the same BitMapType number.
                SetStructureProperty(instance, "UserMenuItem.CmdMenuItem.Icon.NamedToolType", "BitMapIcon");
                SetStructureProperty(instance, "UserMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapType", 1464427374);
                modifiedPropertyValue = SetStructureProperty(instance, "UserMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapName", String.Empty);
                }
            else if (Name.Equals("AddMenuShowHideCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "UserMenu.ShowHideCriteria", String.Empty);
                }
            else if (Name.Equals("AddMenuDisableCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "UserMenu.EnableDisableCriteria", String.Empty);
                }
            else if (Name.Equals("AddMenuItemShowHideCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "UserMenuItem.ShowHideCriteria", String.Empty);
                }
            else if (Name.Equals("AddMenuItemDisableCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "UserMenuItem.EnableDisableCriteria", String.Empty);
                }
            else if (Name.Equals("AddMenuItemMarkCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "UserMenuItem.ShowMarkCriteria", String.Empty);
                }
            else if (Name.Equals("AddContextLoadRule"))
                {
                // This branch writes the integer 0 instead of an empty string, as do ToolDisplay,
                // ToolType, Dimension, TaskLayoutMode and TaskType below.
                modifiedPropertyValue = SetStructureProperty(instance, "ContextContainer.ContextFolderLoadMode", 0);
                }
            else if (Name.Equals("AddContextMenuIcon"))
                {
                SetStructureProperty(instance, "ContextMenuItem.CmdMenuItem.Icon.NamedToolType", "BitMapIcon");
                SetStructureProperty(instance, "ContextMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapType", 1464427374);
                modifiedPropertyValue = SetStructureProperty(instance, "ContextMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapName", String.Empty);
                }
            else if (Name.Equals("AddContextMenuItemShowHideCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ContextMenuItem.ShowHideCriteria", String.Empty);
                }
            else if (Name.Equals("AddContextMenuItemDisableCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ContextMenuItem.EnableDisableCriteria", String.Empty);
                }
            else if (Name.Equals("AddContextMenuItemMarkExpression"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ContextMenuItem.MarkExpression", String.Empty);
                }
            else if (Name.Equals("AddContextMenuItemApplicationArgument"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ContextMenuItem.ApplicationArgument", String.Empty);
                }
            else if (Name.Equals("AddContextMenuShowHideCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ContextMenu.ShowHideCriteria", String.Empty);
                }
            else if (Name.Equals("AddContextMenuDisableCriteria"))
                {
                    modifiedPropertyValue = SetStructureProperty(instance, "ContextMenu.EnableDisableCriteria", String.Empty);
                }
            else if (Name.Equals("ApplicationToolRef_AddShowHideCriteria"))
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ApplicationToolRef.ShowHideCriteria", String.Empty);
                }
            else if ("ToolSetting_KeyPoint" == Name)
                {
                // Most tool-setting branches copy the current value of the matching Settings
                // member, so the default written is whatever is active when the entry is chosen.
                int keyPoint = Settings.KeyPointDivisor;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.KeyPoint", keyPoint);
                }
            else if ("ToolSetting_SnapOverride" == Name)
                {
                // The override falls back to the snap mode and then to 2; for example an override
                // of 0 and a snap mode of 0 give 2, while an override of 0 and a snap mode of 3
                // give 3.
                int snapMode = (int) Settings.SnapOverride;
                // if we don't have an override, try the snap mode set in the settings
                if (0 == snapMode)
                    {
                        snapMode = (int) Settings.SnapMode;

                    if (0 == snapMode)
                    snapMode = 2;
                    }

                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.SnapOverride", snapMode);
                }
            else if ("ToolSetting_SnapMode" == Name)
                {
                // Mirrors the snap override branch with the two sources swapped: the snap mode is
                // tried first, then the override, then 2.
                int snapMode = (int) Settings.SnapMode;
                // if we don't have a snap mode, try the override set in the settings
                if (0 == snapMode)
                    {
                        snapMode = (int) Settings.SnapOverride;

                    if (0 == snapMode)
                    snapMode = 2;
                    }

                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.SnapMode", snapMode);
                }
            else if ("ToolSetting_Angle" == Name)
                {
                double angle = Settings.Angle;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.Angle", angle);
                }
            else if ("ToolSetting_GridUnit" == Name)
                {
                double gridUnit = Settings.GridUnits;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.GridUnit", gridUnit);
                }
            else if ("ToolSetting_GridRef" == Name)
                {
                int gridRef = Settings.GridReference;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.GridRef", gridRef);
                }
            else if ("ToolSetting_UnitRoundOff" == Name)
                {
                double unitRoundOff = Settings.UnitRoundOff;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.UnitRoundOff", unitRoundOff);
                }
            else if ("ToolSetting_TagIncrement" == Name)
                {
                int tagIncrement = Settings.TagIncrement;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.TagIncrement", tagIncrement);
                }
            else if ("ToolSetting_Tab" == Name)
                {
                int tab = Settings.Tab;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.Tab", tab);
                }
            else if ("ToolSetting_StreamDelta" == Name)
                {
                // Stream delta and tolerance are the only values divided by the unit conversion
                // factor before they are written; every other Settings value is written as read.
                double streamDelta = Settings.StreamDelta / activeMasterUnitXdataConversionFactor;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.StreamDelta", streamDelta);
                }
            else if ("ToolSetting_StreamTolerance" == Name)
                {
                double streamTolerance = Settings.StreamTolerance / activeMasterUnitXdataConversionFactor;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.StreamTolerance", streamTolerance);
                }
            else if ("ToolSetting_StreamAngle" == Name)
                {
                // internally, stream angles are stored in radians
                double streamAngleDegree = Settings.StreamAngle * Bentley.MicroStation.Internal.Element.Math.FC_PIOVER180;
                // Unlike delta and tolerance, the stream angle is not divided by the unit factor;
                // it is multiplied by FC_PIOVER180 instead.
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.StreamAngle", streamAngleDegree);
                }
            else if ("ToolSetting_StreamArea" == Name)
                {
                double streamArea = Settings.StreamArea;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.StreamArea", streamArea);
                }
            else if ("ToolSetting_AxisAngle" == Name)
                {
                double axisAngle = Settings.AxisAngle;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.AxisAngle", axisAngle);
                }
            else if ("ToolSetting_GridMode" == Name)
                {
                // Enum-typed settings such as grid mode, grid orientation, snap mode and iso-plane
                // mode are cast to int before they are written.
                int gridMode = (int) Settings.GridMode;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.GridMode", gridMode);
                }
            else if ("ToolSetting_GridRatio" == Name)
                {
                // GridRatio, CapMode, PatternTolerance and UnitRoundRatio get fixed literals here
                // rather than values read from Settings.
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.GridRatio", 1.0);
                }
            else if ("ToolSetting_GridAngle" == Name)
                {
                double gridAngle = Settings.GridAngle;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.GridAngle", gridAngle);
                }
            else if ("ToolSetting_GridOrientation" == Name)
                {
                int gridOrientation = (int) Settings.GridOrientation;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.GridOrientation", gridOrientation);
                }
            else if ("ToolSetting_AxisOrigin" == Name)
                {
                double axisOrigin = Settings.AxisOrigin;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.AxisOrigin", axisOrigin);
                }
            else if ("ToolSetting_CapMode" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.CapMode", 0);
                }
            else if ("ToolSetting_PatternTolerance" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.PatternTolerance", 0.0);
                }
            else if ("ToolSetting_CellLibrary" == Name)
                {
                String cellLibrary = String.Empty;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.CellLibrary", cellLibrary);
                }
            else if ("ToolSetting_UnitRoundRatio" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.UnitRoundRatio", 1.0);
                }
            else if ("ToolSetting_IGDSCompatibleDimension" == Name)
                {
                // Both IGDS compatibility flags are written as false, whatever the session holds.
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.IGDSCompatibleDimension", false);
                }
            else if ("ToolSetting_IGDSCompatibleMline" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.IGDSCompatibleMline", false);
                }
            else if ("ToolSetting_IsoPlaneMode" == Name)
                {
                int isoPlane = (int)Settings.IsoPlaneMode;
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Settings.IsoPlaneMode", isoPlane);
                }
            else if ("ToolSetting_Association" == Name)
                {
                // Every lock branch from Association through TrueScaleCells writes true, whatever
                // the current lock state is.
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Association", true);
                }
            else if ("ToolSetting_Snap" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Snap", true);
                }
            else if ("ToolSetting_Grid" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Grid", true);
                }
            else if ("ToolSetting_Unit" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Unit", true);
                }
            else if ("ToolSetting_BoreSite" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.BoreSite", true);
                }
            else if ("ToolSetting_AngleLock" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Angle", true);
                }
            else if ("ToolSetting_TextNode" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.TextNode", true);
                }
            else if ("ToolSetting_Axis" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Axis", true);
                }
            else if ("ToolSetting_Scale" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Scale", true);
                }
            else if ("ToolSetting_GraphicGroup" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.GraphicGroup", true);
                }
            else if ("ToolSetting_Level" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Level", true);
                }
            else if ("ToolSetting_FenceOverlap" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.FenceOverlap", true);
                }
            else if ("ToolSetting_FenceClip" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.FenceClip", true);
                }
            else if ("ToolSetting_FenceVoid" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.FenceVoid", true);
                }
            else if ("ToolSetting_CellStretch" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.CellStretch", true);
                }
            else if ("ToolSetting_Construction" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Construction", true);
                }
            else if ("ToolSetting_Isometric" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Isometric", true);
                }
            else if ("ToolSetting_Depth" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.Depth", true);
                }
            else if ("ToolSetting_UseAnnotationScale" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.UseAnnotationScale", true);
                }
            else if ("ToolSetting_SharedCells" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.SharedCells", true);
                }
            else if ("ToolSetting_TrueScaleCells" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.TrueScaleCells", true);
                }
            else if ("ToolSetting_ItemSettings" == Name)
                {
                // The only branch that goes through AddItemDataArrayMember: it fills a member of
                // the ItemSettings array instead of setting one named property, and the returned
                // struct is what gets reported.
                modifiedPropertyValue = AddItemDataArrayMember(instance, "ToolSettings.ItemName", "1", DialogItemTypeValue.Literal);
                }
            else if ("ToolData_HelpID" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.HelpID", String.Empty);
                }
            else if ("ProcessingData_DefaultTemplate" == Name)
                {
                // Both template branches write the localized LABEL_None string rather than an
                // empty string.
                String label = XDataTreeSessionMgr.GetLocalizedString("LABEL_None");
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.ProcessingData.DefaultTemplate", label);
                }
            else if ("ProcessingData_TemplatePath" == Name)
                {
                String label = XDataTreeSessionMgr.GetLocalizedString("LABEL_None");
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.ProcessingData.TemplatePath", label);
                }
            else if ("ToolData_ToolDisplayLabel" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.ToolDisplay", 0);
                }
            else if ("ToolData_ToolTypeLabel" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.ToolType", 0);
                }
            else if ("ToolData_Dimension" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.Dimension", 0);
                }
            else if ("ToolData_ShowHideCriteria" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.ShowHideCriteria", String.Empty);
                }
            else if ("ToolData_EnableDisableCriteria" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.EnableDisableCriteria", String.Empty);
                }
            else if ("ToolData_ToggleStateCriteria" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "NamedTool.ToggleStateCriteria", String.Empty);
                }
            else if ("ToolContainerData_CmdString" == Name)
                {
                // The text "NULL" is written as a string, not as a null reference.
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.CmdString", "NULL");
                }
            else if ("ToolContainerData_ShowIcon" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.ShowIcon", true);
                }
            else if ("ToolContainerData_VerboseTask" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.VerboseTask", false);
                }
            else if ("ToolContainerData_ShowInToolBoxList" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.ShowInToolBoxList", true);
                }
            else if ("ToolContainerData_TaskLayoutMode" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.TaskLayoutMode", 0);
                }
            else if ("ToolContainerData_TaskType" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.TaskType", 0);
                }
            else if ("ToolContainerData_HelpID" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.HelpID", String.Empty);
                }
            else if ("ToolContainerData_MainTaskPath" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.MainTaskPath", String.Empty);
                }
            else if ("ToolContainerData_Icon" == Name)
                {
                // Writes the icon members through the struct directly instead of through
                // SetStructureProperty, so the whole Icon struct is what gets reported; the bitmap
                // name here is "Tool" rather than empty.
                modifiedPropertyValue = instance["ToolContainer.Icon"];
                IECStructValue iconStructVal = (IECStructValue) modifiedPropertyValue;
                iconStructVal["NamedToolType"].StringValue = "BitMapIcon";
                iconStructVal["BitMapIcon.BitMapName"].StringValue = "Tool";
                iconStructVal["BitMapIcon.BitMapType"].IntValue = 1464427374;
                }
            else if ("ToolContainerData_ShowHideCriteria" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.ShowHideCriteria", String.Empty);
                }
            else if ("ToolContainerData_EnableDisableCriteria" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolContainer.EnableDisableCriteria", String.Empty);
                }
            else if ("ToolSeparatorData_ShowHideCriteria" == Name)
                {
                modifiedPropertyValue = SetStructureProperty(instance, "ToolSeparator.ShowHideCriteria", String.Empty);
                }
            m_DataGridControl.AllowRefreshes = true;
            // Only the single value kept from the matching branch is reported, so earlier writes
            // in the same branch reach the grid only through the refresh below.
            if (null != modifiedPropertyValue)
                {
                ECPropertyValueChangedEventArgs eventArgs = new ECPropertyValueChangedEventArgs(modifiedPropertyValue);
                m_DataGridControl.InstanceDataChanged(null, eventArgs);
                }
            // Runs even when no branch matched and nothing was written.
            m_DataGridControl.RefreshData();
            // GC.KeepAlive keeps this entry reachable up to this point of the call; every method
            // in the class ends each of its paths with the same call.
            GC.KeepAlive(this);
            }
        #region ECContextMenuEntry Overrides
        /// <summary>
        /// Runs when the entry is chosen and sends control one of three ways by Name:
        /// ProcessingData_ToolPath opens the referenced tool, Remove clears the values from the
        /// descriptor, and any other name is treated as an add for each selected node.
        /// </summary>
        public override void Activated()
            {
            CustomizeDataGrid tmttDataGrid = m_DataGridControl;
            if (null != tmttDataGrid)
                {
                // With no selection list there is nothing to act on, so the entry returns without
                // touching the grid.
                if (null == tmttDataGrid.SelectedDataTreeNodes)
                    {
                    GC.KeepAlive(this);
                    return;
                    }

                if (Name.Equals("ProcessingData_ToolPath"))
                    {
                    // Only the first selected node is used here, even when several are selected.
                    IECInstance toolRefInstance = ((XDataTreeApi.XDataTreeNode) m_DataGridControl.SelectedDataTreeNodes[0]).GetECInstanceByClassName(XDataTreeApi.DgnlibUserInterfaceManager.BaseClassName);
                    if (null == toolRefInstance)
                        {
                        GC.KeepAlive(this);
                        return;
                        }

                    // The path is read from the NamedToolRef part of the base-class instance; a
                    // null path ends the action without opening anything.
                    String toolPath = toolRefInstance.GetInstanceStringValue("NamedToolRef.ToolPath");
                    if (null == toolPath)
                        {
                        GC.KeepAlive(this);
                        return;
                        }

                    // Every open edit dialog is asked to select the node the path resolves to, so
                    // all of them move to the same tool.
                    XDataTreeApi.XDataTreeNode toolNode = UserInterfaceMgr.GetReferencedToolNode(toolRefInstance, "NamedToolRef.ToolPath");
                    foreach (IXDataTreeEditDialogs iXDataTreeEditDialog in XDataTreeSessionMgr.XDataTreeEditDialogs)
                        {
                        iXDataTreeEditDialog.SelectNodeToEdit(toolNode);
                        }
                    GC.KeepAlive(this);
                    return;
                    }

                // Removal works on the values from the stored descriptor, not on the selected
                // nodes, and RefreshData runs once after the loop rather than once per value.
                if (Name.Equals("Remove"))
                    {
                    // for each property set it to be NULL if not readonly
                    foreach (IECPropertyValue propertyValue in m_propDescr)
                    {
                        IECPropertyValue pv = propertyValue;
                        // Values whose instance is read-only are skipped and left as they are.
                        if (pv.Instance.IsReadOnly)
                            {
                            continue;
                            }

                        m_DataGridControl.AllowRefreshes = false;
                        // When the value sits inside an ItemSettings struct, the whole struct is
                        // removed instead of the single member.
                        IECStructValue sVal = pv.Container as IECStructValue;
                        if (null != sVal && sVal.Property.Name.Equals("ItemSettings"))
                        {
                            pv = sVal;
                            // A null ItemSettings struct is skipped, and the action goes on with
                            // the next value.
                            if (sVal.IsNull)
                            {
                                m_DataGridControl.AllowRefreshes = true;
                                continue;
                            }
                        }

                        // A change event is raised only when RemovePropertyValue reports that
                        // something was removed.
                        bool removed = pv.RemovePropertyValue();
                        m_DataGridControl.AllowRefreshes = true;
                        if (removed)
                            {
                            ECPropertyValueChangedEventArgs eventArgs = new ECPropertyValueChangedEventArgs(pv);
                            m_DataGridControl.InstanceDataChanged(null, eventArgs);
                            }
                        }

                    m_DataGridControl.RefreshData();
                    }
                else
                    {
                    // "Add" the property, if class not exist create a new one
                    foreach (XDataTreeApi.XDataTreeNode dataNodeUI in m_DataGridControl.SelectedDataTreeNodes)
                        {
                        // Nodes whose owner is read-only are skipped, so a mixed selection changes
                        // only the writable nodes.
                        if (dataNodeUI.Owner.IsReadOnly)
                            {
                            continue;
                            }

                        // Every add works on the instance of the base class; when a node has none,
                        // a new instance is created from the base schema and added to the node's
                        // instance list before the property is written.
                        IECInstance instance = dataNodeUI.GetECInstanceByClassName(XDataTreeApi.DgnlibUserInterfaceManager.BaseClassName);
                        if (null == instance)
                            {
                            instance = XDataTreeApi.DgnlibUserInterfaceManager.BaseSchema.GetClass(XDataTreeApi.DgnlibUserInterfaceManager.BaseClassName).CreateInstance();
                            if (null == instance)
                                {
                                // If no instance can be created the node is skipped and the loop
                                // goes on with the next one.
                                continue;
                                }
                            dataNodeUI.ECInstanceList.Add(instance);
                            }
                        // The entry's own Name, not a value from the node, decides which property
                        // AddSelectedProperty writes.
                        AddSelectedProperty(Name, instance, dataNodeUI);
                        }
                    }
                }

            GC.KeepAlive(this);
            return;
            }
        #endregion ECContextMenuEntry Overrides

        #region Add elements on right click
        /// <summary>
        /// Reads the ItemSettings array at a fixed path, fills the struct at index Count with the
        /// given name, value and type, and returns that struct so the caller can report it; the
        /// instance must already hold the NamedTool tool settings.
        /// </summary>
        private IECPropertyValue AddItemDataArrayMember(IECInstance instance, string itemName, string itemValue, DialogItemTypeValue valueType)
            {
            IECArrayValue arrayVal = (IECArrayValue) instance["NamedTool.Tool_Settings.ItemSettings"];
            int size = arrayVal.Count;
            // The index is the array's current Count, one past the last existing member, so the
            // three members written below belong to that position rather than to an existing
            // entry.
            IECStructValue itemDataStruct = (IECStructValue) arrayVal[size];
            itemDataStruct["Name"].StringValue = itemName;
            itemDataStruct["Value"].StringValue = itemValue;
            // The item type is stored as its integer value.
            itemDataStruct["Type"].IntValue = (int) valueType;
            GC.KeepAlive(this);
            return itemDataStruct;
            }

        /// <summary>
        /// Looks up the value by a dotted access string such as
        /// "NamedTool.Tool_Settings.Settings.KeyPoint", assigns the given object as its native
        /// value, and returns the value so the caller can report it to the grid.
        /// </summary>
        private IECPropertyValue SetStructureProperty(IECInstance instance, string accessString, object value)
            {
            IECPropertyValue pv = instance[accessString];
            pv.NativeValue = value;
            GC.KeepAlive(this);
            return pv;
            }
        #endregion Add elements on right click
        }
    }
