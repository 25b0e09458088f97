using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.DgnPlatformNET.XDataTree;
using System;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// This is a prototype class for the context menu provider for DetailSymbol properties
    /// </summary>
    internal class DetailSymbolMenuProvider : IECContextMenuProvider
    {
        /**
        * Returns an array of menu items to be merged with another source of menu items.
        * @param requestor the name of the requesting application
        * @param controlType the type of the requesting control - currently one of PROPERTY_GRID or PROPERTY_PANE
        * @param isEditingValue true if the cell being edited is a value cell as opposed to a property cell
        * @param category the category description as defined in the ECProperties file
        * @param typeDescriptor the typeDescriptor of an ECCustomTypeDescriptor - NULL if only one property is selected
        * @param firstPropertyValue the IECPropertyValue of the first selected property - NULL if more than one property is selected
        * @param propertyDescriptor the descriptor of the property or category selected - NULL if more than one property is selected
        * @param control object interface representing the control from which the menu items were requested
        * @param menuCollection the existing menu items
        * @bsimethod
        */
        public virtual IECContextMenuEntry[] GetMenuItems(
            string requestor,
            string controlType,
            bool isEditingValue,
            string category,
            System.ComponentModel.ICustomTypeDescriptor typeDescriptor,
            IECPropertyValue firstPropertyValue,
            ECEnumerablePropertyDescriptor propertyDescriptor,
            object control,
            ContextMenuEntryArray menuCollection)
        {
            StyleDataGrid dataGridControl = control as StyleDataGrid;
            if (null == dataGridControl)
            {
                return null;   // Couldn't find the control.
            }
                        
            ContextMenuEntryArray menuEntries;
            if (null == dataGridControl.Parent)
            {
                return null;
            }

            menuEntries = new ContextMenuEntryArray();
            if (null == typeDescriptor && null == firstPropertyValue)
            {
                AddAllMenuItems(menuEntries, firstPropertyValue, propertyDescriptor, dataGridControl, true, menuCollection);
            }

            return menuEntries.ToArray();
        }

        /**
        * Add all menu items appropriate to the selected context
        * @param menuEntries the menu entries to be populated
        * @param firstValue the value of the first selected IECPropertyValue
        * @param propDescr the descriptor of the selected ECProperty
        * @param dataGridControl the ECPropertyGrid from which the menu may be displayed
        * @bsimethod
        */
        private void AddAllMenuItems(
                ContextMenuEntryArray menuEntries,
                IECPropertyValue firstValue,
                ECEnumerablePropertyDescriptor propDescr,
                StyleDataGrid dataGridControl,
                bool enableEntries,
                ContextMenuEntryArray menuCollection)
        {
            if (null != dataGridControl && null != dataGridControl.Parent && null != dataGridControl.InstanceListSet && dataGridControl.InstanceListSet.Count == 1)
            {
                IECContextMenuEntry menuCollectionRoot;
                ECInstanceList instanceList = dataGridControl.InstanceListSet[0];
                if (null != instanceList)
                {
                    IECInstance classInstance = XDataTreeManager.GetECInstanceByClassName(instanceList, DetailingSymbolStyleManager.BaseClassName);
                    if (null != classInstance)
                    {

                        // Make sure this menu is defined in the ECPropertyPane that is firing this.  We have to check this
                        menuCollectionRoot = ECPropertyPane.FindContextMenuEntryByName(menuCollection, "MENU_Add");
                                                
                        if (null == menuCollectionRoot)
                        {
                            String rootMenuStr = GetString("MENU_Add");
                            menuCollectionRoot = new DetailSymbolMenuEntry("MENU_Add", rootMenuStr, 100999, true, false, false, null, null, null, dataGridControl);
                            menuEntries.Add(menuCollectionRoot);
                        }

                        // Offer to add the detailing symbol style settings; enabled only when they are not yet defined
                        bool enableAdd = !IsPropertyDefined(classInstance, "DrawingViewMarker.DisplayAnnotation");
                        menuEntries.Add(new DetailSymbolMenuEntry("ADD_DetailingSymbolStyle", GetString("MENU_MisssingDetailingSymbolStyleSettings"), 75000, enableAdd, false, false, menuCollectionRoot, firstValue, propDescr, dataGridControl));
                    }
                }
            }
        }

        private string GetString(string key)
        {
            return XDataTreeSessionMgr.GetLocalizedString(key);
        }

        bool IsPropertyDefined(IECInstance instance, String accessString)
        {
            if (null != instance)
            {
                IECPropertyValue pv = instance.GetPropertyValue(accessString);
                if (null != pv && !pv.IsNull)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
