/*
 * Runs the add and remove commands of a context menu entry over a style data grid that edits
 * detailing symbol style instances, and holds the static routines that fill marker properties with
 * default values. When activated, the entry picks its command from its Name and walks every
 * instance list in the grid. Add finds or creates the style instance and fills in marker settings
 * it lacks; Remove clears the instance's DetailingSymbolStyle value. Grid refreshes are switched
 * off around each edit and back on before the grid is told about the change. After the loop, every
 * open edit dialog is refreshed with the session's detailing symbol style data trees. The default
 * writers take level, weight, line style and color from Settings and return the top-level marker
 * value they filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects;
using Bentley.MstnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// Inherits ECContextMenuEntry, which has both name and displayed labels, and all the necessary methods to determine the context menu
    /// item's overall status.
    /// </summary>
    internal class DetailSymbolMenuEntry : ECContextMenuEntry
    {
        IECPropertyValue m_firstPropertyValue;
        ECEnumerablePropertyDescriptor  m_propDescr;
        /// <summary>
        /// Grid whose InstanceListSet Activated edits and whose AllowRefreshes flag and
        /// InstanceDataChanged handler it drives around each edit.
        /// </summary>
        StyleDataGrid m_DataGridControl;


        /// <summary>
        /// Constructor: just inherits from base class
        /// </summary>
        /// <param name="name"></param>
        /// <param name="displayLabel"></param>
        /// <param name="enabled"></param>
        /// <param name="breakBefore"></param>
        /// <param name="breakAfter"></param>
        public DetailSymbolMenuEntry(string name, string displayLabel, int priority, bool enabled, bool breakBefore, bool breakAfter,IECContextMenuEntry parentEntry, IECPropertyValue firstPropertyValue, ECEnumerablePropertyDescriptor propertyDescriptor, StyleDataGrid dataGridControl)
            : base(name, displayLabel, priority, enabled, breakBefore, breakAfter, parentEntry)
        {
            // The menu metadata goes to the base class; the remaining three arguments are kept in
            // fields.
            m_firstPropertyValue = firstPropertyValue;
            m_propDescr = propertyDescriptor;
            m_DataGridControl = dataGridControl;
        }

        /// <override />
        /// <summary>
        /// This method is called when the user selects a menu item.  It will do something only if this instance is
        /// the one that was clicked.
        /// </summary>
        public override void Activated()
        {

            // Nothing happens unless the grid exists, has a parent and holds at least one instance
            // list; with an empty set both commands do nothing, including the dialog refresh.
            if (null != m_DataGridControl &&  null != m_DataGridControl.Parent && null != m_DataGridControl.InstanceListSet && 0 != m_DataGridControl.InstanceListSet.Count)
                {
                          // Name selects the command; any name other than the two checked here has
                          // no effect.
                          if (Name.Equals("ADD_DetailingSymbolStyle"))
                              {
                               // Each instance list is handled on its own, so one grid can add
                               // settings to several styles in one activation.
                               foreach (ECInstanceList ecInstanceList in m_DataGridControl.InstanceListSet)
                                  {
                                  // Looked up by the base class name; null means this list has no
                                  // style instance yet.
                                  IECInstance ecInstance = XDataTreeManager.GetECInstanceByClassName(ecInstanceList, DetailingSymbolStyleManager.BaseClassName);
                                  IECPropertyValue nameValue = null;
                                   // Refreshes stay off while the instance is created or changed,
                                   // and each path below turns them back on before any change
                                   // notification.
                                   m_DataGridControl.AllowRefreshes = false;
                                   if (null == ecInstance)
                                      {
                                      // A new instance of the base schema class is created and
                                      // added to the list, so a list without a style gains one on
                                      // the first Add.
                                      ecInstance = DetailingSymbolStyleManager.BaseSchema.GetClass(DetailingSymbolStyleManager.BaseClassName).CreateInstance();
                                        if (null == ecInstance)
                                            {
                                            // If creation fails the whole command ends here:
                                            // refreshes are restored, the remaining lists are
                                            // skipped and the dialogs are not refreshed.
                                            m_DataGridControl.AllowRefreshes = true;
                                            return;
                                            }
                                      ecInstanceList.Add(ecInstance);
                                      }
                                   // A read-only instance is left unchanged; only the refresh flag
                                   // is restored.
                                   if (ecInstance.IsReadOnly)
                                      m_DataGridControl.AllowRefreshes = true;
                                   else
                                      {
                                      if (Name.Equals("ADD_DetailingSymbolStyle"))
                                         {
                                         // Only the groups that lack a key setting are filled, not
                                         // a full set of defaults; the result is null when nothing
                                         // was missing.
                                         nameValue = InsertMissingSettingsInStyle(ecInstance);
                                         }
                                      m_DataGridControl.AllowRefreshes = true;
                                       // With a null result no notification is raised, so the grid
                                       // is told only about instances that actually changed.
                                       if (null != nameValue)
                                          {
                                          // The notification carries the marker value last filled,
                                          // so the grid can redisplay that part of the instance.
                                          ECPropertyValueChangedEventArgs ecdcea2 = new ECPropertyValueChangedEventArgs(nameValue);
                                          m_DataGridControl.InstanceDataChanged(null, ecdcea2);
                                          }
                                      }
                                  }
                                // Runs once after all lists are processed, so each open edit
                                // dialog reloads the trees with every change in place.
                                foreach (IXDataTreeEditDialogs MyObject in XDataTreeSessionMgr.XDataTreeEditDialogs)
                                 {
                                    MyObject.RefreshPropertyGridData(XDataTreeSessionMgr.DetailingSymbolStyleDataTrees);
                                 }
                              }
                          else if (Name.Equals("RemoveDetailingSymbolStyle"))
                              {
                                  foreach (ECInstanceList ecInstanceList in m_DataGridControl.InstanceListSet)
                                      { 
                                       // Same lookup as Add, but a list without a style instance,
                                       // or with a read-only one, is skipped rather than changed.
                                       IECInstance ecInstance = XDataTreeManager.GetECInstanceByClassName(ecInstanceList, DetailingSymbolStyleManager.BaseClassName);
                                       if (null != ecInstance && !ecInstance.IsReadOnly)
                                          {
                                          string propertyAccessString = "DetailingSymbolStyle";
                                          if (!string.IsNullOrEmpty(propertyAccessString))
                                             {
                                             // The whole DetailingSymbolStyle value, whether
                                             // primitive, array or struct, is handed to
                                             // RemovePropertyValue below.
                                             IECPropertyValue nameValue = ecInstance.GetPropertyValue(propertyAccessString);
                                             if (null != nameValue)
                                                 {
                                                 m_DataGridControl.AllowRefreshes = false;
                                                 // Refreshes are off only for the removal itself; the
                                                 // notification is raised after they are back on,
                                                 // carrying the now-cleared value.
                                                 RemovePropertyValue(nameValue);
                                                 m_DataGridControl.AllowRefreshes = true;
                                                 ECPropertyValueChangedEventArgs ecdcea2 = new ECPropertyValueChangedEventArgs(nameValue);
                                                  m_DataGridControl.InstanceDataChanged(null, ecdcea2);
                                                 }
                                             }
                                          }
                                      }
                                // Same dialog refresh as the Add command, once after all lists.
                                foreach (IXDataTreeEditDialogs MyObject in XDataTreeSessionMgr.XDataTreeEditDialogs)
                                 {
                                    MyObject.RefreshPropertyGridData(XDataTreeSessionMgr.DetailingSymbolStyleDataTrees);
                                 }
                               }
                        }
        }
        /// <summary>
        /// Overwrites DetailMarker's level and the cell, weight, color and style of its main
        /// terminator, detail area and leader, whatever they held before. One ElementColor is built
        /// from Settings.Color for the active model and stored in every Color property. Returns the
        /// DetailMarker value read before the writes.
        /// </summary>
        internal static IECPropertyValue AddDefaultDetailCalloutData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["DetailMarker"];
          
             // The color is resolved against the active model, so the same Settings.Color number
             // is interpreted in the model being edited.
             DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
             ElementColor color = new ElementColor ((uint)Settings.Color, dgnModel);
   
             instance["DetailMarker.Level"].StringValue = Settings.Level;
             // The terminator cell is set to an empty string while weight, color and style come
             // from Settings.
             instance["DetailMarker.MainTerminator.Cell"].StringValue = string.Empty;
             instance["DetailMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainTerminatorLineColor = color;
             instance["DetailMarker.MainTerminator.Color"].NativeValue = nativeValueMainTerminatorLineColor;
             instance["DetailMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["DetailMarker.DetailArea.Weight"].IntValue = Settings.LineWeight;
             object nativeValueDetailAreaLineColor = color;
             instance["DetailMarker.DetailArea.Color"].NativeValue = nativeValueDetailAreaLineColor;
             instance["DetailMarker.DetailArea.Style"].StringValue = Settings.LineStyleName;
             instance["DetailMarker.Leader.Weight"].IntValue = Settings.LineWeight ;
             object nativeValueLeaderColor = color;
             instance["DetailMarker.Leader.Color"].NativeValue = nativeValueLeaderColor;
             instance["DetailMarker.Leader.Style"].StringValue = Settings.LineStyleName;

              return baseValue;
             }
        /// <summary>
        /// Same pattern as the detail callout under SectionMarker, but for five parts: main
        /// terminator, main wing, leader, tail terminator and tail wing; every cell is emptied and
        /// every line setting overwritten.
        /// </summary>
        internal static IECPropertyValue AddDefaultSectionCalloutData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["SectionMarker"];
             DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
             ElementColor color = new ElementColor((uint)Settings.Color, dgnModel);
             instance["SectionMarker.Level"].StringValue = Settings.Level;
             instance["SectionMarker.MainTerminator.Cell"].StringValue = string.Empty;
             instance["SectionMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainTerminatorLineColor = color;
             instance["SectionMarker.MainTerminator.Color"].NativeValue = nativeValueMainTerminatorLineColor;
             instance["SectionMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["SectionMarker.MainWing.Cell"].StringValue = string.Empty;
             instance["SectionMarker.MainWing.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainWingLineColor = color;
             instance["SectionMarker.MainWing.Color"].NativeValue = nativeValueMainWingLineColor;
             instance["SectionMarker.MainWing.Style"].StringValue = Settings.LineStyleName;
             instance["SectionMarker.Leader.Weight"].IntValue = Settings.LineWeight;
             object nativeValueLeaderColor = color;
             instance["SectionMarker.Leader.Color"].NativeValue = nativeValueLeaderColor;
             instance["SectionMarker.Leader.Style"].StringValue = Settings.LineStyleName;
             instance["SectionMarker.TailTerminator.Cell"].StringValue = string.Empty;
             instance["SectionMarker.TailTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueTailTerminatorLineColor = color;
             instance["SectionMarker.TailTerminator.Color"].NativeValue = nativeValueTailTerminatorLineColor;
             instance["SectionMarker.TailTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["SectionMarker.TailWing.Cell"].StringValue = string.Empty;
             instance["SectionMarker.TailWing.Weight"].IntValue = Settings.LineWeight;
             object nativeValueTailWingLineColor = color;
             instance["SectionMarker.TailWing.Color"].NativeValue = nativeValueTailWingLineColor;
             instance["SectionMarker.TailWing.Style"].StringValue = Settings.LineStyleName;
             return baseValue;
            }
        
        /// <summary>
        /// Writes the same five parts as the section callout, under PlanMarker. Callers write it
        /// only when PlanMarker.MainTerminator.Cell is undefined, so an existing plan setup is
        /// kept.
        /// </summary>
        internal static IECPropertyValue AddDefaultPlanCalloutData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["PlanMarker"];
             DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
             ElementColor color = new ElementColor((uint)Settings.Color, dgnModel);
             instance["PlanMarker.Level"].StringValue = Settings.Level;
             instance["PlanMarker.MainTerminator.Cell"].StringValue = string.Empty;
             instance["PlanMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainTerminatorLineColor = color;
             instance["PlanMarker.MainTerminator.Color"].NativeValue = nativeValueMainTerminatorLineColor;
             instance["PlanMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["PlanMarker.MainWing.Cell"].StringValue = string.Empty;
             instance["PlanMarker.MainWing.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainWingLineColor = color;
             instance["PlanMarker.MainWing.Color"].NativeValue = nativeValueMainWingLineColor;
             instance["PlanMarker.MainWing.Style"].StringValue = Settings.LineStyleName;
             instance["PlanMarker.Leader.Weight"].IntValue = Settings.LineWeight;
             object nativeValueLeaderColor = color;
             instance["PlanMarker.Leader.Color"].NativeValue = nativeValueLeaderColor;
             instance["PlanMarker.Leader.Style"].StringValue = Settings.LineStyleName;
             instance["PlanMarker.TailTerminator.Cell"].StringValue = string.Empty;
             instance["PlanMarker.TailTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueTailTerminatorLineColor = color;
             instance["PlanMarker.TailTerminator.Color"].NativeValue = nativeValueTailTerminatorLineColor;
             instance["PlanMarker.TailTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["PlanMarker.TailWing.Cell"].StringValue = string.Empty;
             instance["PlanMarker.TailWing.Weight"].IntValue = Settings.LineWeight;
             object nativeValueTailWingLineColor = color;
             instance["PlanMarker.TailWing.Color"].NativeValue = nativeValueTailWingLineColor;
             instance["PlanMarker.TailWing.Style"].StringValue = Settings.LineStyleName;
             return baseValue;

            }
        /// <summary>
        /// Fills only the main terminator and main wing under ElevationMarker, plus its level; no
        /// leader or tail parts are written.
        /// </summary>
        internal static IECPropertyValue AddDefaultElevationCalloutData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["ElevationMarker"];
             DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
             ElementColor color = new ElementColor((uint)Settings.Color, dgnModel);
             instance["ElevationMarker.Level"].StringValue = Settings.Level;
             instance["ElevationMarker.MainTerminator.Cell"].StringValue = string.Empty;
             instance["ElevationMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainTerminatorLineColor = color;
             instance["ElevationMarker.MainTerminator.Color"].NativeValue = nativeValueMainTerminatorLineColor;
             instance["ElevationMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["ElevationMarker.MainWing.Cell"].StringValue = string.Empty;
             instance["ElevationMarker.MainWing.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainWingLineColor = color;
             instance["ElevationMarker.MainWing.Color"].NativeValue = nativeValueMainWingLineColor;
             instance["ElevationMarker.MainWing.Style"].StringValue = Settings.LineStyleName;
             return baseValue;
             
            }
        /// <summary>
        /// Writes level, main terminator and title line settings under DrawingViewMarker, then
        /// fixed numeric options: BubbleSide, UnderlineType, DisplayAnnotation and DisplayBoundary
        /// become 0 and both underline length and margin become 1000.0.
        /// </summary>
        internal static IECPropertyValue AddDefaultDrawingBoundaryData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["DrawingViewMarker"];
             DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
             ElementColor color = new ElementColor((uint)Settings.Color, dgnModel);
             instance["DrawingViewMarker.Level"].StringValue = Settings.Level;
             instance["DrawingViewMarker.MainTerminator.Cell"].StringValue = string.Empty;
             instance["DrawingViewMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainTerminatorLineColor = color;
             instance["DrawingViewMarker.MainTerminator.Color"].NativeValue = nativeValueMainTerminatorLineColor;
             instance["DrawingViewMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["DrawingViewMarker.Title.Cell"].StringValue = string.Empty;
             instance["DrawingViewMarker.Title.Weight"].IntValue = Settings.LineWeight;
             object nativeValueTitleColor = color;
             instance["DrawingViewMarker.Title.Color"].NativeValue = nativeValueTitleColor;
             instance["DrawingViewMarker.Title.Style"].StringValue = Settings.LineStyleName;
             // These fixed values match the ones InsertMissingDrawingBoundaryData writes, so a
             // fully defaulted style and one patched later end up with the same options.
             instance["DrawingViewMarker.BubbleSide"].IntValue = 0;
             instance["DrawingViewMarker.UnderlineType"].IntValue = 0;
             instance["DrawingViewMarker.UnderlineLength"].DoubleValue = 1000.0;
             instance["DrawingViewMarker.UnderlineMargin"].DoubleValue = 1000.0;
             instance["DrawingViewMarker.DisplayAnnotation"].IntValue = 0;
             instance["DrawingViewMarker.DisplayBoundary"].IntValue = 0;
             return baseValue;
            }
        /// <summary>
        /// Fills the level and the single Title part under TitleText, with an empty cell and line
        /// settings from Settings.
        /// </summary>
        internal static IECPropertyValue AddDefaultTitleTextData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["TitleText"];
             DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
             ElementColor color = new ElementColor((uint)Settings.Color, dgnModel);
             instance["TitleText.Level"].StringValue = Settings.Level;
             instance["TitleText.Title.Cell"].StringValue = string.Empty;
             instance["TitleText.Title.Weight"].IntValue = Settings.LineWeight;
             object nativeValueTitleLineColor = color;
             instance["TitleText.Title.Color"].NativeValue = nativeValueTitleLineColor;
             instance["TitleText.Title.Style"].StringValue = Settings.LineStyleName;
             return baseValue;
             }

        /// <summary>
        /// Runs every group writer in turn, overwriting drawing boundary, title, section, detail,
        /// elevation and interior elevation settings. Plan defaults are written only when
        /// PlanMarker.MainTerminator.Cell is undefined. The result is the InteriorElevationMarker
        /// value because that writer runs last; the other return values are discarded.
        /// </summary>
        internal static IECPropertyValue AddDefaultDetailingSymbolStyleData(IECInstance instance)
           {
             AddDefaultDrawingBoundaryData(instance);
             AddDefaultTitleTextData(instance);
             AddDefaultSectionCalloutData(instance);
             AddDefaultDetailCalloutData(instance);
             AddDefaultElevationCalloutData(instance);
             if (!IsPropertyDefined(instance, "PlanMarker.MainTerminator.Cell"))
                 {
                 AddDefaultPlanCalloutData(instance);
                 }
             IECPropertyValue ecPropertyValue = AddDefaultInteriorElevationData(instance);

             return ecPropertyValue;
            }
        /// <summary>
        /// Fills main terminator and main wing under InteriorElevationMarker with empty cells;
        /// compare InsertMissingInteriorElevationData, which copies the cells from ElevationMarker
        /// instead.
        /// </summary>
        internal static IECPropertyValue AddDefaultInteriorElevationData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["InteriorElevationMarker"];
             DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
             ElementColor color = new ElementColor((uint)Settings.Color, dgnModel);
             instance["InteriorElevationMarker.Level"].StringValue = Settings.Level;
             instance["InteriorElevationMarker.MainTerminator.Cell"].StringValue = string.Empty;
             instance["InteriorElevationMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainTerminatorLineColor = color;
             instance["InteriorElevationMarker.MainTerminator.Color"].NativeValue = nativeValueMainTerminatorLineColor;
             instance["InteriorElevationMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
             instance["InteriorElevationMarker.MainWing.Cell"].StringValue = string.Empty;
             instance["InteriorElevationMarker.MainWing.Weight"].IntValue = Settings.LineWeight;
             object nativeValueMainWingLineColor = color;
             instance["InteriorElevationMarker.MainWing.Color"].NativeValue = nativeValueMainWingLineColor;
             instance["InteriorElevationMarker.MainWing.Style"].StringValue = Settings.LineStyleName;
             return baseValue;

            }

        /// <summary>
        /// Checks three key settings in order and fills each group whose key is undefined;
        /// baseValue is overwritten by each fill, so the result is the last group filled. Example:
        /// if the plan and drawing view keys are missing but the interior elevation key is set,
        /// plan and drawing view are filled and DrawingViewMarker is returned; if none are missing
        /// the result is null.
        /// </summary>
        internal static IECPropertyValue InsertMissingSettingsInStyle(IECInstance instance)
            {
             IECPropertyValue baseValue = null;
             if (!IsPropertyDefined(instance, "PlanMarker.MainTerminator.Cell"))
                 baseValue = AddDefaultPlanCalloutData(instance);
             // On this path the interior elevation cells are copied from ElevationMarker rather
             // than emptied.
             if (!IsPropertyDefined(instance, "InteriorElevationMarker.MainTerminator.Cell"))
                  baseValue = InsertMissingInteriorElevationData(instance);
             // An undefined DisplayAnnotation is the trigger; InsertMissingDrawingBoundaryData
             // then checks BubbleSide on its own before writing the underline options.
             if (!IsPropertyDefined(instance, "DrawingViewMarker.DisplayAnnotation"))
                 baseValue = InsertMissingDrawingBoundaryData(instance);
            return baseValue;
            }

        /// <summary>
        /// True only for a non-null instance whose value at the access string exists and is not
        /// null; a missing property and an unset one both count as undefined.
        /// </summary>
        private static bool IsPropertyDefined(IECInstance instance, String accessString)
          {
           if (null == instance)
                return false;
           IECPropertyValue existingValue = instance.GetPropertyValue(accessString);
           if (null != existingValue && !existingValue.IsNull)
               return true;
           return false;
          }

        /// <summary>
        /// The bubble and underline values are written only when BubbleSide is unset, so options
        /// already present are kept, while both display flags are reset to 0 on each call.
        /// </summary>
        internal static IECPropertyValue InsertMissingDrawingBoundaryData(IECInstance instance)
            {
             IECPropertyValue baseValue = instance["DrawingViewMarker"];
             if (!IsPropertyDefined(instance, "DrawingViewMarker.BubbleSide"))
                 {
                 instance["DrawingViewMarker.BubbleSide"].IntValue = 0;
                 instance["DrawingViewMarker.UnderlineType"].IntValue = 0;
                 instance["DrawingViewMarker.UnderlineLength"].DoubleValue = 1000.0;
                 instance["DrawingViewMarker.UnderlineMargin"].DoubleValue = 1000.0;
                 }
             instance["DrawingViewMarker.DisplayAnnotation"].IntValue = 0;
             instance["DrawingViewMarker.DisplayBoundary"].IntValue = 0;
             return baseValue;
            } 

        /// <summary>
        /// Writes the same line settings from Settings as AddDefaultInteriorElevationData, but
        /// copies both cells from the matching ElevationMarker parts, so interior elevation starts
        /// with the terminator and wing cells elevation already uses.
        /// </summary>
        internal static IECPropertyValue InsertMissingInteriorElevationData(IECInstance instance)
           {
            IECPropertyValue baseValue = instance["InteriorElevationMarker"];
            DgnModel dgnModel = Session.Instance.GetActiveDgnModelRef().GetDgnModel();
            ElementColor color = new ElementColor((uint)Settings.Color, dgnModel);
            instance["InteriorElevationMarker.Level"].StringValue = Settings.Level;
            // Reads the elevation cell as it currently stands; if that cell is itself unset, the
            // interior elevation copy gets the same value.
            instance["InteriorElevationMarker.MainTerminator.Cell"].StringValue = instance["ElevationMarker.MainTerminator.Cell"].StringValue;
            instance["InteriorElevationMarker.MainTerminator.Weight"].IntValue = Settings.LineWeight;
            object nativeValueMainTerminatorLineColor = color;
            instance["InteriorElevationMarker.MainTerminator.Color"].NativeValue = nativeValueMainTerminatorLineColor;
            instance["InteriorElevationMarker.MainTerminator.Style"].StringValue = Settings.LineStyleName;
            instance["InteriorElevationMarker.MainWing.Cell"].StringValue = instance["ElevationMarker.MainWing.Cell"].StringValue;
            instance["InteriorElevationMarker.MainWing.Weight"].IntValue = Settings.LineWeight;
            object nativeValueMainWingLineColor = color;
            instance["InteriorElevationMarker.MainWing.Color"].NativeValue = nativeValueMainWingLineColor;
            instance["InteriorElevationMarker.MainWing.Style"].StringValue = Settings.LineStyleName;
            return baseValue;
             }

        /// <summary>
        /// Clears a value by kind, checked in this order: a primitive is set to null, an array
        /// member is removed from its array, an array is emptied, and any other container is
        /// cleared child by child. Because the primitive test comes first, a primitive that is an
        /// array member is nulled in place rather than removed. A null argument is ignored.
        /// </summary>
        private void RemovePropertyValue(IECPropertyValue propertyValue)

         {   
         if (null == propertyValue)
             return ;


         if (propertyValue.IsPrimitive)
             {   
            propertyValue.SetToNull();   
            return ;  
             }

         // A non-negative ArrayIndex marks a member of an array; its Container is cast to
         // IECArrayValue and the member at that index is removed.
         if (propertyValue.ArrayIndex >= 0)
             {  
             ((IECArrayValue)propertyValue.Container).RemoveAt(propertyValue.ArrayIndex); 
             return ; 
             }

         if (propertyValue.IsArray)
             {
             IECArrayValue arrayValue = (IECArrayValue)propertyValue;
             // Removing from last to first keeps the lower indices valid; going forward would
             // shift items under the index and skip every other one. With three members, indices
             // 2, 1 and 0 are removed in that order.
             for (int i = ((System.Collections.ICollection)arrayValue).Count - 1; i >= 0; i--)
                 {
                 arrayValue.RemoveAt(i);
                 }            
             return ;
             }

         // A value that is neither primitive nor array is enumerated as a container; each child
         // goes back through the same checks, so nested structs are cleared down to their
         // primitives and arrays. If the cast gives null, nothing is done.
         IECValueContainer container = propertyValue as IECValueContainer;

         if (null != container)
             {

             foreach (IECPropertyValue childValue in container)
                 {
                 RemovePropertyValue(childValue);
                 }
             }
         }

        }
    }
