/*
 * Implements one context-menu entry of a data-grid editor for user-interface definitions; the
 * entry's Name decides what happens when it is activated. Activated takes one of three paths. It
 * can point the edit dialogs at a referenced tool, or remove the property values held by the
 * entry's property descriptor. Otherwise it finds or creates the base-class instance on every
 * writable selected node and passes it to AddSelectedProperty. That method maps the Name to one
 * dotted access string and a default value, often read from the active session settings, and
 * writes it through SetStructureProperty or AddItemDataArrayMember. Grid refreshes are suspended
 * while values change; afterwards a change event is raised for the written value and the grid is
 * refreshed.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Microsoft.Win32;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.MicroStation;
using Bentley.MicroStation.AddIn;
using Bentley.MicroStation.Win32;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// Custom property menu entry
    /// </summary>
    class BaseUIMenuEntry : ECContextMenuEntry
    {
        private string m_requestor;
        private IECPropertyValue m_firstPropertyValue;
        /// <summary>
        /// Enumerable set of property values that the Remove action walks, removing each one
        /// individually.
        /// </summary>
        private ECEnumerablePropertyDescriptor m_propDescr;
        /// <summary>
        /// Grid that supplies the selected tree nodes and receives change notifications; its
        /// AllowRefreshes flag is switched off and on around every edit, and Activated does nothing
        /// when the grid or its selection is null.
        /// </summary>
        private CustomizeDataGrid m_DataGridControl;

        /// <summary>
        /// Native call returning a handle to the active model reference; here it only feeds
        /// mdlModelRef_getUorPerMaster.
        /// </summary>
        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mdlModelRef_getActive ();

        /// <summary>
        /// Native call returning how many units of resolution make up one master unit of the given
        /// model reference; it is divided by UorPerMeter to build the stream conversion factor.
        /// </summary>
        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double mdlModelRef_getUorPerMaster (IntPtr modelRef);

        /// <summary>
        /// Forwards the menu layout arguments (name, label, priority, enabled state, separators,
        /// parent) to the base entry and keeps the editing context; the Name passed here is what
        /// Activated and AddSelectedProperty branch on, so it must equal one of their literal
        /// strings for anything to be written.
        /// </summary>
        public BaseUIMenuEntry
        (
        string      name, 
        string      displayLabel,
        int         priority,
        bool        enabled,
        bool        breakBefore,
        bool        breakAfter,
        IECContextMenuEntry parentEntry,
        string      requestor,
        IECPropertyValue firstPropertyValue,
        ECEnumerablePropertyDescriptor propertyDescriptor,
        CustomizeDataGrid dataGridControl
        )
        : base (name, displayLabel, priority, enabled, breakBefore, breakAfter, parentEntry)
        {
        m_requestor = requestor;
        m_firstPropertyValue = firstPropertyValue;
        m_propDescr = propertyDescriptor;
        m_DataGridControl = dataGridControl;
        }

        /// <summary>
        /// Writes one default property value into instance, chosen only by this entry's Name
        /// through a long if/else chain, so at most one branch runs. pVal keeps the value written
        /// so the grid can be notified afterwards; when no branch matches, nothing is written and
        /// the grid is only refreshed.
        /// </summary>
        private void AddSelectedProperty(string menuName, IECInstance instance, XDataTreeNode dataNode)
            {
            // Units of resolution per meter for the active model, taken from the managed API.
            double uorPerMeter = Session.Instance.GetActiveDgnModelRef().GetModelInfo().UorPerMeter;
            // UORs per master unit divided by UORs per meter. Example: 1000 UORs per master unit
            // and 10000 per meter give 0.1, so a session stream delta of 5 is written as 5 / 0.1 =
            // 50.
            double uorPerMreferenceUnit = mdlModelRef_getUorPerMaster (mdlModelRef_getActive ()) / uorPerMeter;

            int enumVal;
            IECPropertyValue pVal = null;

            // Suspends grid refreshes so the branches that make several writes (the icon branches
            // set three values) do not trigger the grid on each one; they are re-enabled after the
            // chain.
            m_DataGridControl.AllowRefreshes = false;

            //
            /// UserMenu
            //
            if (Name.Equals ("AddMenuIcon"))
                {
                // Icon entries set the tool type, then the bitmap type constant, then an empty
                // bitmap name; only the last result is kept in pVal, so the change event reports
                // the bitmap name.
                SetStructureProperty (instance, "UserMenuItem.CmdMenuItem.Icon.NamedToolType", "BitMapIcon");
                SetStructureProperty (instance, "UserMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapType", 0x57494e6e);
                pVal = SetStructureProperty (instance, "UserMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapName", string.Empty);
                }
            else if (Name.Equals("AddMenuShowHideCriteria"))
                {
                // Criteria entries create the property holding an empty string.
                pVal = SetStructureProperty (instance, "UserMenu.ShowHideCriteria", string.Empty);
                }
            else if (Name.Equals("AddMenuDisableCriteria"))
                {
                pVal = SetStructureProperty (instance, "UserMenu.EnableDisableCriteria", string.Empty);
                }

            //
            /// UserMenuItem
            //
            else if (Name.Equals("AddMenuItemShowHideCriteria"))
                {
                pVal = SetStructureProperty (instance, "UserMenuItem.ShowHideCriteria", string.Empty);
                }
            else if (Name.Equals("AddMenuItemDisableCriteria"))
                {
                pVal = SetStructureProperty (instance, "UserMenuItem.EnableDisableCriteria", string.Empty);
                }
            else if (Name.Equals("AddMenuItemMarkCriteria"))
                {
                pVal = SetStructureProperty (instance, "UserMenuItem.ShowMarkCriteria", string.Empty);
                }

            //
            /// ContextContainer
            //
            else if (Name.Equals("AddContextLoadRule"))
                {
                // The load mode is stored as the integer value of the Create enum member.
                pVal = SetStructureProperty (instance, "ContextContainer.ContextFolderLoadMode", (int) DialogContextFolderLoadMode.Create);
                }

            //
            /// ContextMenuItem
            //
            else if (Name.Equals("AddContextMenuIcon"))
                {
                // Same three-step icon setup as the AddMenuIcon branch, but under the
                // ContextMenuItem path.
                SetStructureProperty (instance, "ContextMenuItem.CmdMenuItem.Icon.NamedToolType", "BitMapIcon");
                SetStructureProperty (instance, "ContextMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapType", 0x57494e6e);
                pVal = SetStructureProperty (instance, "ContextMenuItem.CmdMenuItem.Icon.BitMapIcon.BitMapName", string.Empty);
                }
            else if (Name.Equals("AddContextMenuItemShowHideCriteria"))
                {
                pVal = SetStructureProperty (instance, "ContextMenuItem.ShowHideCriteria", string.Empty);
                }
            else if (Name.Equals("AddContextMenuItemDisableCriteria"))
                {
                pVal = SetStructureProperty (instance, "ContextMenuItem.EnableDisableCriteria", string.Empty);
                }
            else if (Name.Equals("AddContextMenuItemMarkExpression"))
                {
                pVal = SetStructureProperty (instance, "ContextMenuItem.MarkExpression", string.Empty);
                }
            else if (Name.Equals("AddContextMenuItemApplicationArgument"))
                {
                pVal = SetStructureProperty (instance, "ContextMenuItem.ApplicationArgument", string.Empty);
                }

            //
            /// ContextMenu
            //
            else if (Name.Equals("AddContextMenuShowHideCriteria"))
                {
                pVal = SetStructureProperty (instance, "ContextMenu.ShowHideCriteria", string.Empty);
                }
            else if (Name.Equals("AddContextMenuDisableCriteria"))
                {
                pVal = SetStructureProperty (instance, "ContextMenu.EnableDisableCriteria", string.Empty);
                }

            //
            /// ApplicationTool
            //
            else if (Name.Equals("ApplicationToolRef_AddShowHideCriteria"))
                {
                // Application tool references get only a show/hide criteria entry, again starting
                // empty.
                pVal = SetStructureProperty (instance, "ApplicationToolRef.ShowHideCriteria", string.Empty);
                }

            //
            /// ToolSettings
            //
            else if (Name == "ToolSetting_KeyPoint")            /// Primary Tool
                {
                // Tool-setting entries copy the current session setting, so the new property
                // starts out equal to the active value.
                int keyPtDiv = Settings.KeyPointDivisor;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.KeyPoint", keyPtDiv);
                }
            else if (Name == "ToolSetting_SnapOverride")        /// Primary Tool
                {
                // The snap override falls back to the snap mode when it is zero, and to 2 when
                // both are zero; for example override 0 and mode 3 writes 3, while both 0 writes
                // 2.
                enumVal = (int) Settings.SnapOverride;
                if (0 == enumVal)
                    if (0 == (enumVal = (int) Settings.SnapMode))
                        enumVal = 2;
                
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.SnapOverride", enumVal);
                }
            else if (Name == "ToolSetting_SnapMode")            /// Primary Tool
                {
                // Mirror of the override case: the snap mode falls back to the override, then to
                // 2.
                enumVal = (int) Settings.SnapMode;
                if (0 == enumVal)
                    if (0 == (enumVal = (int) Settings.SnapOverride))
                        enumVal = 2;

                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.SnapMode", enumVal);
                }
            else if (Name == "ToolSetting_Angle")               /// Primary Tool
                {
                double angle = Settings.Angle;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.Angle", angle);
                }
            else if (Name == "ToolSetting_GridUnit")            /// Primary Tool
                {
                double gridUnit = Settings.GridUnits;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.GridUnit", gridUnit);
                }
            else if (Name == "ToolSetting_GridRef")             /// Primary Tool
                {
                int gridRef = Settings.GridReference;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.GridRef", gridRef);
                }
            else if (Name == "ToolSetting_UnitRoundOff")        /// Primary Tool
                {
                double unitRoundOff = Settings.UnitRoundOff;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.UnitRoundOff", unitRoundOff);
                }
            else if (Name == "ToolSetting_TagIncrement")        /// Primary Tool
                {
                int tagIncrement = Settings.TagIncrement;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.TagIncrement", tagIncrement);
                }
            else if (Name == "ToolSetting_Tab")                 /// Primary Tool
                {
                int tab = Settings.Tab;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.Tab", tab);
                }
            else if (Name == "ToolSetting_StreamDelta")         /// Primary Tool
                {
                // The session stream delta is divided by the master-unit ratio computed at the top
                // of the method before it is stored; the tolerance below is converted the same
                // way.
                double delta = Settings.StreamDelta / uorPerMreferenceUnit;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.StreamDelta", delta);
                }
            else if (Name == "ToolSetting_StreamTolerance")     /// Primary Tool
                {
                double tolerance = Settings.StreamTolerance / uorPerMreferenceUnit;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.StreamTolerance", tolerance);
                }
            else if (Name == "ToolSetting_StreamAngle")         /// Primary Tool
                {
                // The stream angle is multiplied by pi/180, so a setting of 90 is stored as about
                // 1.5708.
                double radiansAngle = Settings.StreamAngle * Bentley.Internal.Math.FC_PIOVER180;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.StreamAngle", radiansAngle);
                }
            else if (Name == "ToolSetting_StreamArea")          /// Primary Tool
                {
                double area = Settings.StreamArea;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.StreamArea", area);
                }
            else if (Name == "ToolSetting_AxisAngle")           /// Primary Tool
                {
                double axisAngle = Settings.AxisAngle;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.AxisAngle", axisAngle);
                }
            else if (Name == "ToolSetting_GridMode")            /// Primary Tool
                {
                // Enum settings such as grid mode, grid orientation and iso plane mode are stored
                // by their integer value.
                enumVal = (int) Settings.GridMode;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.GridMode", enumVal);
                }
            else if (Name == "ToolSetting_GridRatio")           /// Primary Tool
                {
                // Grid ratio gets a fixed 1.0 rather than a session value, as does unit round
                // ratio further down.
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.GridRatio", 1.0);
                }
            else if (Name == "ToolSetting_GridAngle")           /// Primary Tool
                {
                double axisAngle = Settings.GridAngle;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.GridAngle", axisAngle);
                }
            else if (Name == "ToolSetting_GridOrientation")     /// Primary Tool
                {
                enumVal = (int) Settings.GridOrientation;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.GridOrientation", enumVal);
                }
            else if (Name == "ToolSetting_AxisOrigin")          /// Primary Tool
                {
                double axisOrigin = Settings.AxisOrigin;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.AxisOrigin", axisOrigin);
                }
            else if (Name == "ToolSetting_CapMode")             /// Primary Tool
                {
                // Cap mode and pattern tolerance get fixed zero values, not session values.
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.CapMode", 0);
                }
            else if (Name == "ToolSetting_PatternTolerance")    /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.PatternTolerance", 0.0);
                }
            else if (Name == "ToolSetting_CellLibrary")         /// Primary Tool
                {
                string library = string.Empty;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.CellLibrary", library);
                }
            else if (Name == "ToolSetting_UnitRoundRatio")      /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.UnitRoundRatio", 1.0);
                }
            else if (Name == "ToolSetting_IGDSCompatibleDimension")      /// Primary Tool
                {
                // Both IGDS compatibility flags start as false.
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.IGDSCompatibleDimension", false);
                }
            else if (Name == "ToolSetting_IGDSCompatibleMline")      /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.IGDSCompatibleMline", false);
                }
            else if (Name == "ToolSetting_IsoPlaneMode")         /// Primary Tool
                {
                enumVal = (int) Settings.IsoPlaneMode;
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Settings.IsoPlaneMode", enumVal);
                }
            else if (Name == "ToolSetting_Association")     /// Primary Tool
                {
                // Every entry under Tool_Settings.Locks adds its lock switched on (true), whatever
                // the session's current lock state is.
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Association", true);
                }
            else if (Name == "ToolSetting_Snap")            /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Snap", true);
                }
            else if (Name == "ToolSetting_Grid")            /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Grid", true);
                }
             else if (Name == "ToolSetting_Unit")           /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Unit", true);
                }
            else if (Name == "ToolSetting_BoreSite")        /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.BoreSite", true);
                }
            else if (Name == "ToolSetting_AngleLock")       /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Angle", true);
                }
            else if (Name == "ToolSetting_TextNode")        /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.TextNode", true);
                }
            else if (Name == "ToolSetting_Axis")            /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Axis", true);
                }
            else if (Name == "ToolSetting_Scale")           /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Scale", true);
                }
            else if (Name == "ToolSetting_GraphicGroup")    /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.GraphicGroup", true);
                }
            else if (Name == "ToolSetting_Level")           /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Level", true);
                }
            else if (Name == "ToolSetting_FenceOverlap")    /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.FenceOverlap", true);
                }
            else if (Name == "ToolSetting_FenceClip")       /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.FenceClip", true);
                }
            else if (Name == "ToolSetting_FenceVoid")       /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.FenceVoid", true);
                }
            else if (Name == "ToolSetting_CellStretch")     /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.CellStretch", true);
                }
            else if (Name == "ToolSetting_Construction")    /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Construction", true);
                }
            else if (Name == "ToolSetting_Isometric")       /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Isometric", true);
                }
            else if (Name == "ToolSetting_Depth")           /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.Tool_Settings.Locks.Depth", true);
                }
            else if (Name == "ToolSetting_UseAnnotationScale") /// Primary Tool
                {
                pVal = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.UseAnnotationScale", true);
                }
            else if (Name == "ToolSetting_SharedCells") /// Primary Tool
                {
                pVal = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.SharedCells", true);
                }
            else if (Name == "ToolSetting_TrueScaleCells") /// Primary Tool
                {
                pVal = SetStructureProperty(instance, "NamedTool.Tool_Settings.Locks.TrueScaleCells", true);
                }
            else if (Name == "ToolSetting_ItemSettings")       /// Primary Tool
                {
                // Item settings live in an array, so a struct member is filled at the next array
                // index with name "ToolSettings.ItemName", value "1" and literal type; that struct
                // becomes pVal.
                pVal = AddItemDataArrayMember (instance, "ToolSettings.ItemName", "1", DialogItemTypeValue.Literal);
                }

            //
            /// ToolData
            //
            else if (Name == "ToolData_HelpID")             /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.HelpID", string.Empty);
                }
            else if (Name == "ProcessingData_DefaultTemplate") /// Primary Tool
                {
                // Template fields start with the localized text for the "None" label instead of an
                // empty string.
                pVal = SetStructureProperty (instance, "NamedTool.ProcessingData.DefaultTemplate", XDataTreeSessionMgr.GetLocalizedString("LABEL_None"));
                }
            else if (Name == "ProcessingData_TemplatePath") /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.ProcessingData.TemplatePath", XDataTreeSessionMgr.GetLocalizedString("LABEL_None"));
                }
            // ToolData_ToolDisplayLabel - Primary Tool, Application Tool
            else if (Name == "ToolData_ToolDisplayLabel")
                {
                // Enum-valued tool data is stored as the enum member's integer value.
                pVal = SetStructureProperty (instance, "NamedTool.ToolDisplay", (int) DialogToolDisplayValue.Name);
                }
            // ToolData_ToolTypeLabel - Primary Tool, Application Tool
            else if (Name == "ToolData_ToolTypeLabel")
                {
                pVal = SetStructureProperty (instance, "NamedTool.ToolType", (int) DialogTaskLayoutModeValue.RectangularLayout);
                }
            // ToolData_Dimension - Primary Tool, Application Tool
            else if (Name == "ToolData_Dimension")
                {
                pVal = SetStructureProperty (instance, "NamedTool.Dimension", (int) DialogTaskDimensionValue.Both);
                }

            /// ToolData_ShowHideCriteria
            else if (Name == "ToolData_ShowHideCriteria")                      /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.ShowHideCriteria", string.Empty);
                }
            /// ToolData_EnableDisableCriteria
            else if (Name == "ToolData_EnableDisableCriteria")                 /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.EnableDisableCriteria", string.Empty);
                }
            /// ToolData_ToggleStateCriteria
            else if (Name == "ToolData_ToggleStateCriteria")                   /// Primary Tool
                {
                pVal = SetStructureProperty (instance, "NamedTool.ToggleStateCriteria", string.Empty);
                }

            //
            /// ToolContainer
            //
            else if (Name == "ToolContainerData_CmdString")
                {
                // The command string is the four-character text "NULL", not a null reference.
                pVal = SetStructureProperty (instance, "ToolContainer.CmdString", "NULL");
                }
            else if (Name == "ToolContainerData_ShowIcon")
                {
                // Show icon and show in toolbox list default to true, while verbose task defaults
                // to false.
                pVal = SetStructureProperty (instance, "ToolContainer.ShowIcon", true);
                }
            // ToolContainerData_VerboseTask - Tool Container
            else if (Name == "ToolContainerData_VerboseTask")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.VerboseTask", false);
                }
            else if (Name == "ToolContainerData_ShowInToolBoxList")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.ShowInToolBoxList", true);
                }
            // ToolContainerData_TaskLayoutMode - Tool Container
            else if (Name == "ToolContainerData_TaskLayoutMode")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.TaskLayoutMode", (int) DialogTaskLayoutModeValue.RectangularLayout);
                }
            // ToolContainerData_TaskType - Tool Container
            else if (Name == "ToolContainerData_TaskType")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.TaskType", (int) DialogTaskTypeValue.Primary);
                }
            else if (Name == "ToolContainerData_HelpID")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.HelpID", string.Empty);
                }
            else if (Name == "ToolContainerData_MainTaskPath")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.MainTaskPath", string.Empty);
                }
            else if (Name == "ToolContainerData_Icon")
                {
                // Unlike the other branches, the icon struct is fetched whole and three members
                // are written on it directly, with the bitmap name "Tool"; pVal is the struct
                // itself, so the change event covers the whole icon.
                pVal = instance["ToolContainer.Icon"];
                IECStructValue structValue = (IECStructValue) pVal;
                structValue ["NamedToolType"].StringValue = "BitMapIcon";
                structValue ["BitMapIcon.BitMapName"].StringValue = "Tool";
                structValue ["BitMapIcon.BitMapType"].IntValue = 0x57494e6e;
                }
            //ToolContainerData_ShowHideCriteria
            else if (Name == "ToolContainerData_ShowHideCriteria")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.ShowHideCriteria", string.Empty);
                }
            // ToolContainerData_EnableDisableCriteria
            else if (Name == "ToolContainerData_EnableDisableCriteria")
                {
                pVal = SetStructureProperty (instance, "ToolContainer.EnableDisableCriteria", string.Empty);
                }

            //
            /// ToolSeparator
            //
            else if (Name == "ToolSeparatorData_ShowHideCriteria")
                {
                pVal = SetStructureProperty (instance, "ToolSeparator.ShowHideCriteria", string.Empty);
                }

            // Refreshes are re-enabled before the grid is notified, the same order the Remove path
            // in Activated uses.
            m_DataGridControl.AllowRefreshes = true;
            if (null != pVal)
                {
                // The sender is null; the args carry the value that was just written.
                ECPropertyValueChangedEventArgs args = new ECPropertyValueChangedEventArgs (pVal);
                m_DataGridControl.InstanceDataChanged (null, args);
                }
            // The refresh runs even when pVal is null, for example when Name matched no branch.
            m_DataGridControl.RefreshData();

            // Keeps this entry reachable until the end of the method, so it cannot be collected
            // while the grid calls above are still running.
            GC.KeepAlive(this);
            }           // AddSelectedProperty

        /// <summary>
        /// Invoked by ECContextMenuEntry when a custom entry is activated.
        /// Implemented method should update the instance data based on name of this menu item entry.
        /// </summary>
        public override void Activated()
            {
            IECInstance instance;

            // Every path needs the grid and its selection; when either is null, activation does
            // nothing.
            if (null != m_DataGridControl && null != m_DataGridControl.SelectedDataTreeNodes)
                {
                // Navigation only: this path reads the base-class instance of the first selected
                // node and writes nothing.
                if (Name.Equals ("ProcessingData_ToolPath"))
                    {
                    instance = ((XDataTreeNode)m_DataGridControl.SelectedDataTreeNodes[0]).GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
                    if (null != instance)
                        {
                        // Null is passed as the fallback, so when no tool path can be read the
                        // navigation is skipped.
                        string refToolName = ECInstanceHelper.GetInstanceStringValue (instance, "NamedToolRef.ToolPath", null);

                        if (null != refToolName)
                            {
                            // Resolves the path to the referenced tool's tree node and asks every
                            // registered edit dialog to select it for editing.
                            XDataTreeNode firstNode = UserInterfaceMgr.GetReferencedToolNode(instance, refToolName);
                            foreach (IXDataTreeEditDialogs dialog in XDataTreeSessionMgr.XDataTreeEditDialogs)
                                dialog.SelectNodeToEdit (firstNode);
                            }
                        }
                    }
                else if (Name.Equals ("Remove"))
                    {
                    // Remove works on the descriptor's property values rather than on the selected
                    // nodes, and skips values whose instance is read-only.
                    foreach (IECPropertyValue currentValue in m_propDescr)
                        {
                        IECPropertyValue pValue = currentValue;
                        if (!pValue.Instance.IsReadOnly)
                            {
                            bool        propRemoved;
                            ECPropertyValueChangedEventArgs args;
                            m_DataGridControl.AllowRefreshes = false;
                            // A member inside an ItemSettings struct is widened to the whole
                            // struct, so removing any item field removes the entire item; a struct
                            // that is already null is skipped, and refreshes are restored before
                            // continue so the flag is not left off.
                            IECStructValue structValue = pValue.Container as IECStructValue;
                            if (null != structValue && structValue.Property.Name.Equals ("ItemSettings"))
                                {
                                pValue = structValue;
                                if (structValue.IsNull)
                                    {
                                    m_DataGridControl.AllowRefreshes = true;
                                    continue;
                                    }
                                }
                            // The change event is raised only when the removal succeeded;
                            // refreshes are restored in either case.
                            propRemoved = ECInstanceHelper.RemovePropertyValue (pValue);
                            m_DataGridControl.AllowRefreshes = true;
                            if (propRemoved)
                                {
                                args = new ECPropertyValueChangedEventArgs(pValue);
                                m_DataGridControl.InstanceDataChanged(null, args);
                                }
                            }
                        }
                    // One refresh after all removals instead of one per value.
                    m_DataGridControl.RefreshData();
                    }
                else    
                    {
                    // Default path: every selected node whose owner is writable gets the property
                    // added.
                    foreach (XDataTreeNode currentNode in m_DataGridControl.SelectedDataTreeNodes)
                        {
                        if (currentNode.Owner.IsReadOnly)
                            continue;

                        //Fix to check to see if the instance already exists.  It is possible to create a second base instance even though one exists
                        //This would cause a duplicate base instance error.
                        instance = currentNode.GetECInstanceByClassName (DgnlibUserInterfaceManager.BaseClassName);
                        // A base-class instance is created from the schema only when the node has
                        // none, and it is added to the node's instance list before anything is
                        // written into it; a null from CreateInstance skips that node.
                        if (null == instance)
                            {
                            instance = DgnlibUserInterfaceManager.BaseSchema.GetClass(DgnlibUserInterfaceManager.BaseClassName).CreateInstance();
                            if (null == instance)
                                continue;
                            currentNode.ECInstanceList.Add (instance);
                            }

                        // Each node is edited separately, so with three selected nodes the grid is
                        // notified and refreshed three times.
                        AddSelectedProperty (Name, instance, currentNode);
                        }
                    }
                }
            }

        /// <summary>
        /// Fills the struct at index Count of the NamedTool.Tool_Settings.ItemSettings array, the
        /// position after the last existing member (with two members, index 2). It sets the
        /// struct's Name, Value and integer Type and returns the struct so the caller can raise the
        /// change event for it.
        /// </summary>
        private IECPropertyValue AddItemDataArrayMember (IECInstance instance, string itemName, string itemValue, DialogItemTypeValue valueType)
            {
            IECArrayValue       itemArray;

            itemArray = (IECArrayValue)instance ["NamedTool.Tool_Settings.ItemSettings"];
            int number = itemArray.Count;
            IECStructValue itemStruct = (IECStructValue) itemArray [number];
            itemStruct ["Name"].StringValue = itemName;
            itemStruct ["Value"].StringValue = itemValue;
            itemStruct ["Type"].IntValue = (int) valueType;
            return itemStruct;
            }

        /// <summary>
        /// Looks up a property by its dotted access string through the instance indexer, assigns
        /// the boxed value through NativeValue, and returns the property value so the caller can
        /// report it to the grid; every branch of AddSelectedProperty except the ToolContainer icon
        /// and item settings branches writes through here.
        /// </summary>
        private IECPropertyValue SetStructureProperty (IECInstance instance, string accessString, object value)
            {
            IECPropertyValue pVal = instance[accessString];
            pVal.NativeValue = value;
            return pVal;
            }
        }
    }
