/*
 * Hosts EC instances in a property pane and turns their edits into three events: per-value changes
 * from listeners attached to each editable instance, and before/after multi-instance changes
 * forwarded from the base pane's overrides. SetDataToEdit is the single entry point for swapping
 * data. It detaches listeners from the current set before installing the new one and attaching
 * fresh listeners, so an instance never reports twice or after it leaves the grid. The
 * AllowRefreshes flag gates only the per-value event. A separate category filter decides, per
 * property category, whether the pane shows a property, shows it read-only or drops it.
 */
using System;
using System.Collections;
using Bentley.Internal.MicroStation.SelectionSet;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using System.Windows.Forms;
using System.Windows.Controls;
using Bentley.UI.Controls.PropertyGridPanel;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET.MessageCenter;

namespace Bentley.MstnPlatformNET.XDataTree
{
    /// <summary>
    /// Signature of DataGridDataChanged; the sender is the grid, not the instance whose value
    /// changed, because OnDataGridDataChangedEvent re-raises with this.
    /// </summary>
    public delegate void TemplateDataGridDataChangedEventHandler(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs e);

    //Overrides a complete data grid control for Vcf template need.
    public class StyleDataGrid : Bentley.ECObjects.UI.ECPropertyPane
    {
        /// <summary>
        /// The grid only sets this to false in the constructor; after that only the DataChanged
        /// setter changes it, so the owner decides what it means.
        /// </summary>
        private bool m_DataChanged;
        /// <summary>
        /// Starts true; while false, value changes reaching OnDataGridDataChangedEvent are dropped,
        /// not queued, so nothing replays them when it is set back to true.
        /// </summary>
        private bool m_AllowRefreshes;

        private IPropertyGridParent m_parent;

        public event TemplateDataGridDataChangedEventHandler DataGridDataChanged;
        /// <summary>
        /// Copies the delegate to a local before testing it, so an unsubscribe between the null
        /// test and the call cannot cause a null invoke; the two raisers below use the same
        /// pattern.
        /// </summary>
        protected void raise_DataGridDataChanged(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs e)
        {
            TemplateDataGridDataChangedEventHandler handler = DataGridDataChanged;
            if (null != handler)
            {
                handler(sender, e);
            }
        }

        public event AfterMultiInstanceChangeEventHandler AfterMultiInstanceChange;
        protected void raise_AfterMultiInstanceChange(object sender, Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs e)
        {
            AfterMultiInstanceChangeEventHandler handler = AfterMultiInstanceChange;
            if (null != handler)
            {
                handler(sender, e);
            }
        }

        public event BeforeMultiInstanceChangeEventHandler BeforeMultiInstanceChange;
        protected void raise_BeforeMultiInstanceChange(object sender, Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs e)
        {
            BeforeMultiInstanceChangeEventHandler handler = BeforeMultiInstanceChange;
            if (null != handler)
            {
                handler(sender, e);
            }
        }
    
        public void OnBeforeMultiInstanceChangeEvent(Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs e)
        {
            raise_BeforeMultiInstanceChange(this, e);
        }

        public void OnAfterMultiInstanceChangeEvent(Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs e)
        {
            raise_AfterMultiInstanceChange(this, e);
        }

        public void OnDataGridDataChangedEvent(Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs e)
        {
            // Only the per-value event is gated; the before and after multi-instance events always
            // pass through.
            if (m_AllowRefreshes)
                raise_DataGridDataChanged(this, e);
        }

        public bool DataChanged 
        { 
            get { return m_DataChanged; } set { m_DataChanged = value; }
        }

        public bool AllowRefreshes 
        {
            get { return m_AllowRefreshes; } set { m_AllowRefreshes = value; }
        }

        public IPropertyGridParent GridParent
        {
            get  { return m_parent; }
        }
    
        /// <summary>
        /// Passes a null instance list set to the base, so the grid shows no data until
        /// SetDataToEdit is called; the parent is kept only for the GridParent getter.
        /// </summary>
        public StyleDataGrid 
        (
        Bentley.ECObjects.UI.ECFilterList              filterList, 
        Bentley.ECObjects.UI.ECMenuProviderList        menuProviderList, 
        System.String                       requestor, 
        System.String                       stateFileName,
        IPropertyGridParent                 parent
        ): 
            base((ECInstanceListSet) null, filterList, menuProviderList, requestor, false, true, true, stateFileName, 200) // false for grid and column headers is not exposed
        {
            m_AllowRefreshes = true;
            m_DataChanged = false;
            m_parent = parent;
            MergeState = true;
        }

        /// <summary>
        /// Detaches by clearing each instance's change events, the counterpart of the
        /// ECPropertyValueChanged subscription made in AddLocalChangeListeners.
        /// </summary>
        private void RemoveLocalChangeListeners(Bentley.ECObjects.Instance.ECInstanceList instanceList)
        {
            if (0 < instanceList.Count)
            {
                foreach (Bentley.ECObjects.Instance.IECInstance iecInstance in instanceList)
                    iecInstance.ClearInstanceChangedEvents();
            }
        }
        /// <summary>
        /// Read-only instances get no listener, so edits to them never reach DataGridDataChanged.
        /// Each call adds another subscription, which is why SetDataToEdit always removes listeners
        /// before adding them.
        /// </summary>
        private void AddLocalChangeListeners(Bentley.ECObjects.Instance.ECInstanceList instanceList)
        {
            if (0 < instanceList.Count)
            {
                foreach (Bentley.ECObjects.Instance.IECInstance iecInstance in instanceList)
                {
                    if (!iecInstance.IsReadOnly)
                        iecInstance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(InstanceDataChanged);
                }
            }
        }

        /// <summary>
        /// Detaches every listener but keeps the data, so the grid keeps showing instances whose
        /// changes no longer raise DataGridDataChanged.
        /// </summary>
        public void ClearECInstanceChangeProcessing()
        {
            if (null != InstanceListSet && 1 <= InstanceListSet.Count)
            {
                foreach (Bentley.ECObjects.Instance.ECInstanceList instanceList in InstanceListSet)
                    RemoveLocalChangeListeners(instanceList);
            }
        }

        public void SetDataToEdit
        (
        Bentley.ECObjects.Instance.ECInstanceListSet instanceListSet
        )
        {
            // The caller's set is trimmed in place before it is installed.
            if (null != instanceListSet) 
                instanceListSet.TrimExcess();

            // the member IECInstanceListSet variable must be 
            // set before returning from this function
            if (null != InstanceListSet && (0 < InstanceListSet.Count)) 
            {
                // Runs against the old set, before SetInstanceListSet replaces it. Reversing the
                // order would strip listeners from the new data and leave the old instances still
                // reporting.
                foreach (Bentley.ECObjects.Instance.ECInstanceList instanceList in InstanceListSet)
                    RemoveLocalChangeListeners(instanceList);
            }

            // A null argument installs a new empty set rather than null, so InstanceListSet is
            // non-null after the call; RefreshData relies on this to empty the grid.
            if (null == instanceListSet)
            {
                SetInstanceListSet(new Bentley.ECObjects.Instance.ECInstanceListSet());
            }
            else
            {
                SetInstanceListSet(instanceListSet);
            }

            // Reads InstanceListSet back from the base rather than using the argument, so
            // listeners attach to whatever set the base now holds.
            if (null != InstanceListSet && 0 < InstanceListSet.Count)
            {
                foreach (Bentley.ECObjects.Instance.ECInstanceList instanceList in InstanceListSet)
                    AddLocalChangeListeners(instanceList);
            }
        }

        /// <summary>
        /// Passing null detaches all listeners and replaces the data with an empty set, as
        /// SetDataToEdit does for null.
        /// </summary>
        public void RefreshData()
        {
            SetDataToEdit(null);
        }

        /// <summary>
        /// Handler attached to each editable instance; it goes through OnDataGridDataChangedEvent
        /// so that the AllowRefreshes gate applies.
        /// </summary>
        public void InstanceDataChanged(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs args)
        {
            OnDataGridDataChangedEvent(args);
        }

        /// <summary>
        /// Notifications with a null sender are swallowed; all others are re-raised with the grid
        /// as sender.
        /// </summary>
        public override void BeforePropertyChangeEventHandler(object sender, Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs args)
        {
            if (null != sender)
                OnBeforeMultiInstanceChangeEvent(args);
        }

        public override void AfterPropertyChangeEventHandler(object sender, Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs args)
        {
            if (null != sender)
                OnAfterMultiInstanceChangeEvent(args);
        }

        private void IgnoreDataChanged(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs args)
        {
        }
    }
}
/// <summary>
/// Both lists start null, meaning no category of that kind. FilterProperty tests read-only before
/// hidden, so a category added to both is shown read-only rather than hidden. Example: after
/// AddReadOnlyCategoryName("A") and AddHiddenCategoryName("A"), a property in "A" returns
/// ReadOnlyProperty.
/// </summary>
public class CategoryPropertyFilter : Bentley.ECObjects.UI.IECPresentationFilter
{
    private System.Collections.ArrayList m_ReadOnlyCategories;
    private System.Collections.ArrayList m_HiddenCategories;

    public CategoryPropertyFilter()
    {
        m_ReadOnlyCategories = null;
        m_HiddenCategories = null;
    }

    // IECPresentationFilter
    public virtual Bentley.ECObjects.UI.PresentationFilterReturnValue FilterProperty
    (
    System.String                            requestor, 
    System.String                            controlType, 
    System.String                            propertyEnabler, 
    System.String                            category, 
    System.String                            stateFileName, 
    Bentley.ECObjects.Instance.IECPropertyValue        propertyValue, 
    Bentley.ECObjects.Instance.ECInstanceListSet       instanceListSet
    )
    {
        // A property without a category is always shown, whatever the lists contain.
        if (null == category) return Bentley.ECObjects.UI.PresentationFilterReturnValue.ShowProperty;

        System.Collections.ArrayList readOnly = m_ReadOnlyCategories;
        if (null != readOnly)
        {
            if (readOnly.Contains(category)) return Bentley.ECObjects.UI.PresentationFilterReturnValue.ReadOnlyProperty;
        }

        System.Collections.ArrayList ignore = m_HiddenCategories;
        if (null != ignore)
        {
            if (ignore.Contains(category)) return Bentley.ECObjects.UI.PresentationFilterReturnValue.IgnoreProperty;
        }

        return Bentley.ECObjects.UI.PresentationFilterReturnValue.ShowProperty;
    }

    /// <summary>
    /// The first call creates the list; a name that is already present is skipped, so each name is
    /// stored once.
    /// </summary>
    public void AddReadOnlyCategoryName(System.String category)
    {
        if (null == m_ReadOnlyCategories)
        {   
            m_ReadOnlyCategories = new System.Collections.ArrayList();
        }
        else if (m_ReadOnlyCategories.Contains(category))
        {
            return;
        }

        m_ReadOnlyCategories.Add(category);
    }

    public void ClearReadOnlyCategoryNames()
    {
        // Sets the list to null rather than emptying it, so FilterProperty skips the read-only
        // test entirely until a name is added again.
        m_ReadOnlyCategories = null;
    }

    /// <summary>
    /// Same lazy creation and duplicate skip as the read-only list.
    /// </summary>
    public void AddHiddenCategoryName(System.String category)
    {
        if (null == m_HiddenCategories)
        {
            m_HiddenCategories = new System.Collections.ArrayList();
        }
        else if (m_HiddenCategories.Contains(category))
        {
            return;
        }

        m_HiddenCategories.Add(category);
    }

    public void ClearHiddenCategoryNames()
    {
        // As with the read-only list, null makes FilterProperty skip the hidden test.
        m_HiddenCategories = null;
    }
}
