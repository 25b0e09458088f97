/*
 * Supplies a context menu for the style grid that offers to add missing detailing symbol style
 * settings, plus two static helpers. GetMenuItems accepts only a StyleDataGrid that has a parent
 * control and, when called without a type descriptor or property value, hands off to
 * AddAllMenuItems. That method works only when the grid holds exactly one instance list containing
 * an instance of the detailing symbol style base class. It reuses or creates a "MENU_Add" parent
 * entry and places the add-missing-settings entry under it, enabled according to whether a marker
 * property already has a value.
 */
using System;
using System.Linq;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.GeometryNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.UI.Controls.AECTable;
using System.Windows.Forms;
using Bentley.UI.Controls.PropertyGridPanel;
using Bentley.Configuration;
using Bentley.Configuration.SharedSettings;

namespace Bentley.MstnPlatformNET.XDataTree
{
    public class MstnDetailingSymbolStyleHelper
    {
        /// <summary>
        /// Delegates entirely to Module1.CreateLocalSymbolStyleDefinitions and holds no state of
        /// its own.
        /// </summary>
        public static void UpdateLocalDetailingSymbolStyles()
        {
            global::Module1.CreateLocalSymbolStyleDefinitions();
        }

        /// <summary>
        /// Fixed string exposed as a static property.
        /// </summary>
        public static string ACTIVELEVELSTRING { get { return "*"; } }
    }

    internal class DetailSymbolMenuProvider : Bentley.ECObjects.UI.IECContextMenuProvider
    {
        public virtual Bentley.ECObjects.UI.IECContextMenuEntry[] GetMenuItems
        (
        System.String                                         requestor, 
        System.String                                         controlType, 
        System.Boolean                                        isEditingValue, 
        System.String                                         category,
        System.ComponentModel.ICustomTypeDescriptor           typeDescriptor, 
        Bentley.ECObjects.Instance.IECPropertyValue           firstPropertyValue, 
        Bentley.ECObjects.UI.ECEnumerablePropertyDescriptor   propertyDescriptor, 
        System.Object                                         control, 
        Bentley.ECObjects.UI.ContextMenuEntryArray            menuCollection
        )
        {
            // Any other control, or a grid not placed in a parent control, yields null instead of
            // an empty array.
            StyleDataGrid dataGridControl = control as StyleDataGrid;
            if (null == dataGridControl)
                return null;

            if (null == dataGridControl.Parent)
                return null;

            Bentley.ECObjects.UI.ContextMenuEntryArray outputMenuEntries = new Bentley.ECObjects.UI.ContextMenuEntryArray();
            // When a type descriptor or property value is supplied, no entries are added and an
            // empty array is returned; the firstPropertyValue passed on is therefore always null.
            if (null == typeDescriptor && null == firstPropertyValue)
                AddAllMenuItems(outputMenuEntries, firstPropertyValue, propertyDescriptor, dataGridControl, true, menuCollection);

            Bentley.ECObjects.UI.IECContextMenuEntry[] retArray = outputMenuEntries.ToArray();
            return retArray;
        }

        private void AddAllMenuItems(Bentley.ECObjects.UI.ContextMenuEntryArray menuEntries, 
            Bentley.ECObjects.Instance.IECPropertyValue firstValue, Bentley.ECObjects.UI.ECEnumerablePropertyDescriptor propDescr,
            StyleDataGrid dataGridControl, bool enableEntries, Bentley.ECObjects.UI.ContextMenuEntryArray menuCollection)
        {
            if ((null == dataGridControl) || (null == dataGridControl.Parent))
                return;

            // A null set or a count other than one, for example two instance lists, adds nothing.
            if ((null == dataGridControl.InstanceListSet) || 1 != dataGridControl.InstanceListSet.Count)
                return;


            //check if property names exists
            Bentley.ECObjects.Instance.ECInstanceList iecInstanceList = dataGridControl.InstanceListSet[0];

            if (null != iecInstanceList)
            {
                Bentley.ECObjects.Instance.IECInstance instance = Bentley.DgnPlatformNET.XDataTree.XDataTreeManager.GetECInstanceByClassName(iecInstanceList, Bentley.DgnPlatformNET.XDataTree.DetailingSymbolStyleManager.BaseClassName);
                if (null != instance)
                {
                    // An existing "MENU_Add" entry from menuCollection is reused as the parent and
                    // not added again; only a newly created one goes into menuEntries.
                    Bentley.ECObjects.UI.IECContextMenuEntry mixEntry = Bentley.ECObjects.UI.ECPropertyPane.FindContextMenuEntryByName(menuCollection, "MENU_Add");
                    if (null == mixEntry)
                    {
                        string menuString = XDataTreeSessionMgr.GetLocalizedString("MENU_Add");
                        mixEntry = new DetailSymbolMenuEntry("MENU_Add", menuString , 100999, true, false, false, null, null, null, dataGridControl);
                        menuEntries.Add(mixEntry);   
                    }

                    // Add or not, irrespective if it exists:
                    Bentley.ECObjects.Instance.IECPropertyValue enabledValue;
                    // This one property stands for the whole group: if it holds a non-null value,
                    // the settings count as present.
                    string accessString = "DrawingViewMarker.DisplayAnnotation";
                    enabledValue = instance.GetPropertyValue(accessString);

                    byte addEnabled;
                    // Example: the property exists with a value, so addEnabled is 0 and the entry
                    // is added but disabled; if the property is missing or null, addEnabled is 1
                    // and the entry is enabled.
                    if (null != enabledValue && !enabledValue.IsNull)
                        addEnabled = (byte)0;
                    else
                        addEnabled = (byte)1;

                    string addString = XDataTreeSessionMgr.GetLocalizedString("MENU_MisssingDetailingSymbolStyleSettings");
                    menuEntries.Add(new DetailSymbolMenuEntry("ADD_DetailingSymbolStyle", addString, 75000, addEnabled != (byte)0 ? true : false, false, false, mixEntry, firstValue, propDescr, dataGridControl));
                }          
            }
        }

        /// <summary>
        /// Thin wrapper over XDataTreeSessionMgr.GetLocalizedString.
        /// </summary>
        private string GetString(string key)
        {
            string retStr = XDataTreeSessionMgr.GetLocalizedString(key);
            return retStr;
        }

        /// <summary>
        /// Uses the same present-and-non-null test as the enablement check in AddAllMenuItems; a
        /// null instance counts as undefined.
        /// </summary>
        private bool IsPropertyDefined(Bentley.ECObjects.Instance.IECInstance instance, string accessString)
        {
            if (null == instance)
                return false;

            Bentley.ECObjects.Instance.IECPropertyValue value = instance.GetPropertyValue(accessString); 
            if (null != value && !value.IsNull)
                return true;

            return false;
        }
    }
}
