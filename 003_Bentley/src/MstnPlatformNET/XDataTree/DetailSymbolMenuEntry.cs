/*
 * Acts on a style-data grid when one of its context-menu items is chosen. The add item finds or
 * creates the detailing-symbol style instance in each of the grid's instance lists and fills in
 * any marker groups that are absent. The remove item recursively clears that instance's
 * DetailingSymbolStyle property. After either action every open edit dialog reloads the
 * detailing-symbol data trees. The static helpers write default values into named property paths
 * of an IECInstance and return the top-level marker property they filled, which Activated passes
 * to the grid as the changed value.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// A menu entry whose Name selects the action in Activated; the grid passed to the constructor
    /// supplies the instance lists and receives the change notifications.
    /// </summary>
    class DetailSymbolMenuEntry : ECContextMenuEntry
    {
        IECPropertyValue                m_firstPropertyValue;
        ECEnumerablePropertyDescriptor  m_propDescr;
        /// <summary>
        /// The grid whose InstanceListSet is edited; Activated toggles its AllowRefreshes around
        /// each edit and does nothing when the grid or its Parent is null.
        /// </summary>
        StyleDataGrid                   m_DataGridControl;

        /// <summary>
        /// Passes the menu layout arguments to the base entry and keeps the property value,
        /// descriptor and grid; the three Boolean flags are marshalled as single bytes (U1).
        /// </summary>
        public DetailSymbolMenuEntry
        (
        String name,
        String displayLabel,
        Int32 priority,
        [MarshalAs(UnmanagedType.U1)] Boolean enabled,
        [MarshalAs(UnmanagedType.U1)] Boolean breakBefore,
        [MarshalAs(UnmanagedType.U1)] Boolean breakAfter,
        IECContextMenuEntry parentEntry,
        IECPropertyValue firstPropertyValue,
        ECEnumerablePropertyDescriptor propertyDescriptor,
        StyleDataGrid dataGridControl
        ) : base(name, displayLabel, priority, enabled, breakBefore, breakAfter, parentEntry)
            {
            m_firstPropertyValue    = firstPropertyValue;
            m_propDescr             = propertyDescriptor; 
            m_DataGridControl       = dataGridControl;
            }

        //=======================================================================================
        // Called when user selects add/remove option from menu.
        //+===============+===============+===============+===============+===============+======
        public override void Activated()
            {
            // Each of these makes the click a no-op, and the dialog refresh at the end is skipped
            // too: no grid, a grid with no parent control, or a null or empty instance list set.
            if ((null != m_DataGridControl) && (null != m_DataGridControl.Parent))
                {
                if (null != m_DataGridControl.InstanceListSet && 0 != m_DataGridControl.InstanceListSet.Count)
                    {
                    // The entry's Name, not its display label, picks the action; String.Equals
                    // compares exactly and is case-sensitive.
                    if (Name.Equals("ADD_DetailingSymbolStyle"))
                        {
                        foreach (ECInstanceList instanceList in m_DataGridControl.InstanceListSet)
                            {
                            // Each instance list is handled separately, so a grid showing several
                            // lists gets a style instance added or completed in every one.
                            IECInstance instance = XDataTreeManager.GetECInstanceByClassName (instanceList, DetailingSymbolStyleManager.BaseClassName);
                            IECPropertyValue firstPropertyValue = null;
                            // Refreshes are held off while the instance is created and filled, and
                            // switched back on before the single change notification below.
                            m_DataGridControl.AllowRefreshes = false;
                            if (null == instance)
                                {
                                // When this list has no style instance, a new one is made from the
                                // base class of the detailing-symbol schema and appended to the
                                // list before it is filled.
                                instance = DetailingSymbolStyleManager.BaseSchema.GetClass(DetailingSymbolStyleManager.BaseClassName).CreateInstance();
                                if (null == instance)
                                    {
                                    // This return leaves Activated entirely: later lists are not
                                    // processed and the open dialogs are not refreshed.
                                    m_DataGridControl.AllowRefreshes = true;
                                    return;
                                    }
                                instanceList.Add (instance);
                                }

                            // Read-only instances are left untouched and the loop moves on to the
                            // next list.
                            if (instance.IsReadOnly)
                                {
                                m_DataGridControl.AllowRefreshes = true;
                                continue;
                                }
                   
                            String id = Name;
                            if (id.Equals("ADD_DetailingSymbolStyle"))
                                firstPropertyValue = InsertMissingSettingsInStyle (instance);
                            m_DataGridControl.AllowRefreshes = true;
                            // InsertMissingSettingsInStyle returns null when every probed group
                            // was already present; in that case the grid gets no notification for
                            // this list.
                            if (null != firstPropertyValue)
                                {
                                ECPropertyValueChangedEventArgs args2 = new ECPropertyValueChangedEventArgs(firstPropertyValue);
                                m_DataGridControl.InstanceDataChanged(null, args2);
                                }
                            }
                        }
                    else if (Name.Equals("RemoveDetailingSymbolStyle"))
                        {
                        // Removal visits each list the same way but never creates an instance.
                        // Lists with no instance, or with a read-only one, are skipped.
                        foreach (ECInstanceList instanceList in m_DataGridControl.InstanceListSet)
                            {
                            IECInstance instance = XDataTreeManager.GetECInstanceByClassName (instanceList, DetailingSymbolStyleManager.BaseClassName);
                            if ((null == instance) || instance.IsReadOnly)
                                continue;

                            IECPropertyValue firstPropertyValue = null;
                            // The target is the whole DetailingSymbolStyle property of the
                            // instance, so every marker group beneath it is cleared together.
                            String accessString = "DetailingSymbolStyle";

                            if (!String.IsNullOrEmpty (accessString))
                                firstPropertyValue = instance.GetPropertyValue (accessString);
                            
                            if (null == firstPropertyValue)
                                continue;

                            m_DataGridControl.AllowRefreshes = false;
                            // Clears the value tree recursively while refreshes are held off; the
                            // same property value is then sent to the grid as the changed one.
                            RemovePropertyValue (firstPropertyValue);
                            m_DataGridControl.AllowRefreshes = true;

                            // Only a missing DetailingSymbolStyle value skips this step, so the
                            // grid is notified even when the removal found nothing left to clear.
                            ECPropertyValueChangedEventArgs args = new ECPropertyValueChangedEventArgs(firstPropertyValue);
                            m_DataGridControl.InstanceDataChanged(null, args);
                            }
                        }
                    else
                        {
                        // Unknown item clicked on.
                        return;
                        }

                    // Reached after either branch has processed every list. Each edit dialog in
                    // the session reloads the detailing-symbol data trees, so editors besides this
                    // grid also show the change.
                    foreach (IXDataTreeEditDialogs dialog in XDataTreeSessionMgr.XDataTreeEditDialogs)
                        dialog.RefreshPropertyGridData (XDataTreeSessionMgr.DetailingSymbolStyleDataTrees);
                    }                
                }
            }

        /// <summary>
        /// Writes the DetailMarker level plus the main terminator, detail area and leader settings,
        /// overwriting any values already there. Returns the DetailMarker property, which is read
        /// before the writes; the terminator cell name is set to the empty string.
        /// </summary>
        internal static IECPropertyValue AddDefaultDetailCalloutData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty     = instance["DetailMarker"];
            // The active model reference is resolved to its DgnModel so that Settings.Color can be
            // wrapped as an ElementColor for that model.
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["DetailMarker.Level"].StringValue                  = Settings.Level;
            instance["DetailMarker.MainTerminator.Cell"].StringValue    = String.Empty;
            instance["DetailMarker.MainTerminator.Weight"].IntValue     = Settings.LineWeight;
            instance["DetailMarker.MainTerminator.Color"].NativeValue = elementColor;
            instance["DetailMarker.MainTerminator.Style"].StringValue   = Settings.LineStyleName;
            instance["DetailMarker.DetailArea.Weight"].IntValue         = Settings.LineWeight;
            instance["DetailMarker.DetailArea.Color"].NativeValue = elementColor;
            instance["DetailMarker.DetailArea.Style"].StringValue       = Settings.LineStyleName;
            instance["DetailMarker.Leader.Weight"].IntValue             = Settings.LineWeight;
            instance["DetailMarker.Leader.Color"].NativeValue = elementColor;
            instance["DetailMarker.Leader.Style"].StringValue           = Settings.LineStyleName;

            return markerProperty;
            }

        /// <summary>
        /// Follows the same pattern as the detail callout, covering SectionMarker's main and tail
        /// terminators, main and tail wings, and leader; all four cell names become empty strings.
        /// </summary>
        internal static IECPropertyValue AddDefaultSectionCalloutData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty     = instance["SectionMarker"];
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["SectionMarker.Level"].StringValue                  = Settings.Level;
            instance["SectionMarker.MainTerminator.Cell"].StringValue    = String.Empty;
            instance["SectionMarker.MainTerminator.Weight"].IntValue     = Settings.LineWeight;
            instance["SectionMarker.MainTerminator.Color"].NativeValue = elementColor;
            instance["SectionMarker.MainTerminator.Style"].StringValue   = Settings.LineStyleName;
            instance["SectionMarker.MainWing.Cell"].StringValue          = String.Empty;
            instance["SectionMarker.MainWing.Weight"].IntValue           = Settings.LineWeight;
            instance["SectionMarker.MainWing.Color"].NativeValue = elementColor;
            instance["SectionMarker.MainWing.Style"].StringValue         = Settings.LineStyleName;
            instance["SectionMarker.Leader.Weight"].IntValue             = Settings.LineWeight;
            instance["SectionMarker.Leader.Color"].NativeValue = elementColor;
            instance["SectionMarker.Leader.Style"].StringValue           = Settings.LineStyleName;
            instance["SectionMarker.TailTerminator.Cell"].StringValue    = String.Empty;
            instance["SectionMarker.TailTerminator.Weight"].IntValue     = Settings.LineWeight;
            instance["SectionMarker.TailTerminator.Color"].NativeValue = elementColor;
            instance["SectionMarker.TailTerminator.Style"].StringValue   = Settings.LineStyleName;
            instance["SectionMarker.TailWing.Cell"].StringValue          = String.Empty;
            instance["SectionMarker.TailWing.Weight"].IntValue           = Settings.LineWeight;
            instance["SectionMarker.TailWing.Color"].NativeValue = elementColor;
            instance["SectionMarker.TailWing.Style"].StringValue         = Settings.LineStyleName;

            return markerProperty;
            }

        /// <summary>
        /// Fills PlanMarker with the same five groups as the section callout.
        /// InsertMissingSettingsInStyle calls it when the plan terminator cell is undefined.
        /// </summary>
        internal static IECPropertyValue AddDefaultPlanCalloutData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty     = instance["PlanMarker"];
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["PlanMarker.Level"].StringValue                  = Settings.Level;
            instance["PlanMarker.MainTerminator.Cell"].StringValue    = String.Empty;
            instance["PlanMarker.MainTerminator.Weight"].IntValue     = Settings.LineWeight;
            instance["PlanMarker.MainTerminator.Color"].NativeValue = elementColor;
            instance["PlanMarker.MainTerminator.Style"].StringValue   = Settings.LineStyleName;
            instance["PlanMarker.MainWing.Cell"].StringValue          = String.Empty;
            instance["PlanMarker.MainWing.Weight"].IntValue           = Settings.LineWeight;
            instance["PlanMarker.MainWing.Color"].NativeValue = elementColor;
            instance["PlanMarker.MainWing.Style"].StringValue         = Settings.LineStyleName;
            instance["PlanMarker.Leader.Weight"].IntValue             = Settings.LineWeight;
            instance["PlanMarker.Leader.Color"].NativeValue = elementColor;
            instance["PlanMarker.Leader.Style"].StringValue           = Settings.LineStyleName;
            instance["PlanMarker.TailTerminator.Cell"].StringValue    = String.Empty;
            instance["PlanMarker.TailTerminator.Weight"].IntValue     = Settings.LineWeight;
            instance["PlanMarker.TailTerminator.Color"].NativeValue = elementColor;
            instance["PlanMarker.TailTerminator.Style"].StringValue   = Settings.LineStyleName;
            instance["PlanMarker.TailWing.Cell"].StringValue          = String.Empty;
            instance["PlanMarker.TailWing.Weight"].IntValue           = Settings.LineWeight;
            instance["PlanMarker.TailWing.Color"].NativeValue = elementColor;
            instance["PlanMarker.TailWing.Style"].StringValue         = Settings.LineStyleName;

            return markerProperty;
            }

        /// <summary>
        /// ElevationMarker has only a main terminator and a main wing.
        /// InsertMissingInteriorElevationData later copies the cell names set here, so after this
        /// call those copies are empty strings.
        /// </summary>
        internal static IECPropertyValue AddDefaultElevationCalloutData
        (
        IECInstance       instance
        )
            {
            IECPropertyValue    markerProperty     = instance["ElevationMarker"];
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["ElevationMarker.Level"].StringValue               = Settings.Level;
            instance["ElevationMarker.MainTerminator.Cell"].StringValue = String.Empty;
            instance["ElevationMarker.MainTerminator.Weight"].IntValue  = Settings.LineWeight;
            instance["ElevationMarker.MainTerminator.Color"].NativeValue = elementColor;
            instance["ElevationMarker.MainTerminator.Style"].StringValue= Settings.LineStyleName;
            instance["ElevationMarker.MainWing.Cell"].StringValue       = String.Empty;
            instance["ElevationMarker.MainWing.Weight"].IntValue        = Settings.LineWeight;
            instance["ElevationMarker.MainWing.Color"].NativeValue = elementColor;
            instance["ElevationMarker.MainWing.Style"].StringValue      = Settings.LineStyleName;

            return markerProperty;
            }

        /// <summary>
        /// Besides the terminator and title groups, sets bubble side, underline type, display
        /// annotation and display boundary to 0, and underline length and margin to 1000.0.
        /// InsertMissingDrawingBoundaryData writes the same numbers.
        /// </summary>
        internal static IECPropertyValue AddDefaultDrawingBoundaryData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty      = instance["DrawingViewMarker"];
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["DrawingViewMarker.Level"].StringValue                  = Settings.Level;
            instance["DrawingViewMarker.MainTerminator.Cell"].StringValue    = String.Empty;
            instance["DrawingViewMarker.MainTerminator.Weight"].IntValue     = Settings.LineWeight;
            instance["DrawingViewMarker.MainTerminator.Color"].NativeValue = elementColor;
            instance["DrawingViewMarker.MainTerminator.Style"].StringValue   = Settings.LineStyleName;
            instance["DrawingViewMarker.Title.Cell"].StringValue             = String.Empty;
            instance["DrawingViewMarker.Title.Weight"].IntValue              = Settings.LineWeight;
            instance["DrawingViewMarker.Title.Color"].NativeValue = elementColor;
            instance["DrawingViewMarker.Title.Style"].StringValue            = Settings.LineStyleName;
            instance["DrawingViewMarker.BubbleSide"].IntValue                = 0;
            instance["DrawingViewMarker.UnderlineType"].IntValue             = 0;
            instance["DrawingViewMarker.UnderlineLength"].DoubleValue        = 1000.0;
            instance["DrawingViewMarker.UnderlineMargin"].DoubleValue        = 1000.0;
            instance["DrawingViewMarker.DisplayAnnotation"].IntValue         = 0;
            instance["DrawingViewMarker.DisplayBoundary"].IntValue           = 0;

            return markerProperty;
            }

        /// <summary>
        /// TitleText has a level and a single Title group, whose cell is set to the empty string.
        /// </summary>
        internal static IECPropertyValue AddDefaultTitleTextData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty      = instance["TitleText"];
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["TitleText.Level"].StringValue                  = Settings.Level;
            instance["TitleText.Title.Cell"].StringValue             = String.Empty;
            instance["TitleText.Title.Weight"].IntValue              = Settings.LineWeight;
            instance["TitleText.Title.Color"].NativeValue = elementColor;
            instance["TitleText.Title.Style"].StringValue            = Settings.LineStyleName;

            return markerProperty;
            }

        /// <summary>
        /// Fills every marker group in a fixed order and returns the InteriorElevationMarker
        /// property from the last call. Every group except PlanMarker is overwritten
        /// unconditionally.
        /// </summary>
        internal static IECPropertyValue AddDefaultDetailingSymbolStyleData
        (
        IECInstance         instance
        )
            {
            AddDefaultDrawingBoundaryData (instance);
            AddDefaultTitleTextData (instance);
            AddDefaultSectionCalloutData (instance);
            AddDefaultDetailCalloutData (instance);
            AddDefaultElevationCalloutData (instance);
            // PlanMarker defaults are written only when its terminator cell is undefined, so
            // existing plan settings survive.
            if (!IsPropertyDefined(instance, "PlanMarker.MainTerminator.Cell")) {
                AddDefaultPlanCalloutData (instance);
            }
            return AddDefaultInteriorElevationData (instance);
            }

        /// <summary>
        /// Writes interior elevation defaults with empty cell names;
        /// InsertMissingInteriorElevationData instead copies the cell names from ElevationMarker.
        /// </summary>
        internal static IECPropertyValue AddDefaultInteriorElevationData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty     = instance["InteriorElevationMarker"];
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["InteriorElevationMarker.Level"].StringValue = Settings.Level;
            instance["InteriorElevationMarker.MainTerminator.Cell"].StringValue = String.Empty;
            instance["InteriorElevationMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
            instance["InteriorElevationMarker.MainTerminator.Color"].NativeValue = elementColor;
            instance["InteriorElevationMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
            instance["InteriorElevationMarker.MainWing.Cell"].StringValue = String.Empty;
            instance["InteriorElevationMarker.MainWing.Weight"].IntValue = Settings.LineWeight;
            instance["InteriorElevationMarker.MainWing.Color"].NativeValue = elementColor;
            instance["InteriorElevationMarker.MainWing.Style"].StringValue = Settings.LineStyleName;

            return markerProperty;
            }

        /// <summary>
        /// Fills only the groups whose probe property is undefined and leaves the rest as they are.
        /// Each fill replaces firstPropertyValue, so the result is the last group filled, not the
        /// first. For example, with plan and drawing-view data both missing, PlanMarker is filled,
        /// then DrawingViewMarker, and DrawingViewMarker is returned. A null result means nothing
        /// was missing.
        /// </summary>
        internal static IECPropertyValue InsertMissingSettingsInStyle
        (
        IECInstance         instance
        )
        {
            IECPropertyValue firstPropertyValue = null;

            //  If the instance does not contain any PlanMarker data, write the default plan marker data back in.
            if (!IsPropertyDefined(instance, "PlanMarker.MainTerminator.Cell")) {
                // A null value counts as missing. A plan marker whose terminator cell was nulled
                // by the remove action is therefore refilled with full defaults.
                firstPropertyValue = AddDefaultPlanCalloutData(instance);
            }

            //  If the instance does not contain any InteriorElevationMarker data, write the default interior elevation marker data 
            //  back in.
            if (!IsPropertyDefined(instance, "InteriorElevationMarker.MainTerminator.Cell")) {
                // This check runs after the plan fill and takes its cell names from
                // ElevationMarker's current values, since this method never writes
                // ElevationMarker.
                firstPropertyValue = InsertMissingInteriorElevationData(instance);
            }

            //  If the instance does not contain any DrawingViewMarker data, write the default drawing view marker data back in.
            if (!IsPropertyDefined(instance, "DrawingViewMarker.DisplayAnnotation")) {
                // DisplayAnnotation is the probe, so an instance that already has bubble and
                // underline settings but lacks the display flags still gets the flags written.
                firstPropertyValue = InsertMissingDrawingBoundaryData(instance);
            }

            return firstPropertyValue;
        }

        /// <summary>
        /// A property counts as defined only when the instance is non-null, the access string
        /// yields a value, and that value is not null. An unknown path and a null value both give
        /// false.
        /// </summary>
        static bool IsPropertyDefined
        (
        IECInstance                         instance,
        String                                accessString
        )
            {
            if (null == instance)
                return false;

            IECPropertyValue    pv = instance.GetPropertyValue (accessString); 
            if ((null != pv) && !pv.IsNull)
                return true;

            return false;
            }

        /// <summary>
        /// Bubble side, underline type, length and margin are written together, and only when
        /// BubbleSide is undefined, so values already chosen are kept. The two display flags are
        /// always set to 0. Unlike AddDefaultDrawingBoundaryData, this leaves the terminator and
        /// title settings untouched.
        /// </summary>
        internal static IECPropertyValue InsertMissingDrawingBoundaryData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty = instance["DrawingViewMarker"];

            if (!IsPropertyDefined (instance, "DrawingViewMarker.BubbleSide"))
                {
                instance["DrawingViewMarker.BubbleSide"     ].IntValue   = 0;
                instance["DrawingViewMarker.UnderlineType"  ].IntValue   = 0;
                instance["DrawingViewMarker.UnderlineLength"].DoubleValue = 1000.0;
                instance["DrawingViewMarker.UnderlineMargin"].DoubleValue = 1000.0;
                }

            instance["DrawingViewMarker.DisplayAnnotation"].IntValue         = 0;
            instance["DrawingViewMarker.DisplayBoundary"].IntValue           = 0;

            return markerProperty;
            }

        /// <summary>
        /// Writes level, weights and style from Settings but takes both cell names from the
        /// matching ElevationMarker cells, so interior elevation symbols start out the same as the
        /// elevation ones. ElevationMarker needs its cells populated before this runs.
        /// </summary>
        internal static IECPropertyValue InsertMissingInteriorElevationData
        (
        IECInstance         instance
        )
            {
            IECPropertyValue    markerProperty     = instance["InteriorElevationMarker"];
            DgnModel            model               = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(Module1.activeModelReference()).GetDgnModel();
            object              elementColor        = new ElementColor((uint)Settings.Color, model);

            instance["InteriorElevationMarker.Level"].StringValue = Settings.Level;
            // Reads through the IECValueContainer indexer on the same instance and copies the
            // string as it is; an empty elevation cell gives an empty interior cell.
            instance["InteriorElevationMarker.MainTerminator.Cell"].StringValue = ((IECValueContainer)instance)["ElevationMarker.MainTerminator.Cell"].StringValue;
            instance["InteriorElevationMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
            instance["InteriorElevationMarker.MainTerminator.Color"].NativeValue = elementColor;
            instance["InteriorElevationMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
            instance["InteriorElevationMarker.MainWing.Cell"].StringValue = ((IECValueContainer)instance)["ElevationMarker.MainWing.Cell"].StringValue;
            instance["InteriorElevationMarker.MainWing.Weight"].IntValue = Settings.LineWeight;
            instance["InteriorElevationMarker.MainWing.Color"].NativeValue = elementColor;
            instance["InteriorElevationMarker.MainWing.Style"].StringValue = Settings.LineStyleName;

            return markerProperty;
            }

        /// <summary>
        /// Empties a value tree depth-first, choosing by kind. A primitive is nulled, an array
        /// element is removed from its array, a whole array loses every element, and any other
        /// container has each child handled by the same rules. Null input does nothing.
        /// </summary>
        void RemovePropertyValue (IECPropertyValue propertyValue)
            {
            if (null == propertyValue)
                return;

            if (propertyValue.IsPrimitive)
                {
                // Setting the value to null keeps the property in place rather than removing it.
                // IsPropertyDefined then reports it as undefined, so a later add refills it.
                propertyValue.SetToNull();
                }
            else if (propertyValue.ArrayIndex >= 0)
                {
                ((IECArrayValue) propertyValue.Container).RemoveAt(propertyValue.ArrayIndex);
                }
            else if (propertyValue.IsArray)
                {
                IECArrayValue array = (IECArrayValue) propertyValue;
                // Elements are removed from the last index down so the remaining indices stay
                // valid; with Count 3 the removals are at 2, 1 and 0. An empty array gives index
                // -1 and nothing is removed.
                int index = array.Count - 1;
                if (index >= 0)
                    {
                    for (; index >= 0; index--) 
                        array.RemoveAt (index);
                    }
                }
            else
                {
                // Values that are neither primitive nor array are treated as containers; a value
                // that does not implement IECValueContainer is left as it is.
                IECValueContainer container = propertyValue as IECValueContainer;
                if (null != container)
                    {
                    // Children are visited in container order, and nested containers recurse until
                    // only primitives and arrays remain.
                    foreach (IECPropertyValue child in container)
                        {
                        RemovePropertyValue (child);
                        }
                    }
                }
           
            }
        }
    }
