namespace Bentley.MstnPlatformNET.XDataTree
{
    using System;
    using Bentley.DgnPlatformNET;
    using Bentley.DgnPlatformNET.DgnEC;
    using Bentley.DgnPlatformNET.XDataTree;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.UI;

    public class StyleDataGrid : ECPropertyPane
    {
        public event TemplateDataGridDataChangedEventHandler DataGridDataChanged;
        public event AfterMultiInstanceChangeEventHandler AfterMultiInstanceChange;
        public event BeforeMultiInstanceChangeEventHandler BeforeMultiInstanceChange;
        private bool m_DataChanged;
        private bool m_AllowRefreshes;   // If this is true, data change events are passed on to listeners
        private IPropertyGridParent m_parent;   // If the parent control is available save it away in this pointer

        public void OnBeforeMultiInstanceChangeEvent(ECMultiInstanceChangeEventArgs e)
        {
            raise_BeforeMultiInstanceChange(this, e);
        }

        public void OnAfterMultiInstanceChangeEvent(ECMultiInstanceChangeEventArgs e)
        {
            raise_AfterMultiInstanceChange(this, e);
        }

        public void OnDataGridDataChangedEvent(ECPropertyValueChangedEventArgs e)
        {
            if (m_AllowRefreshes)
            {
                raise_DataGridDataChanged(this, e);
            }
        }
        
        public bool DataChanged { get { return m_DataChanged; } set { m_DataChanged = value; } }
        public bool AllowRefreshes { get { return m_AllowRefreshes; } set { m_AllowRefreshes = value; } }
        public IPropertyGridParent GridParent { get { return m_parent; } }

        // PropertyGrid Constructor ------------------------------------------------------
        public StyleDataGrid(ECFilterList filterList, ECMenuProviderList menuProviderList, string requestor, string stateFileName, IPropertyGridParent parent)
            : base(null, filterList, menuProviderList, requestor, false, true, true, stateFileName, 200)
        {
            //This initializaton must be taken care of
            m_AllowRefreshes = true;
            m_DataChanged = false;

            // If the parent control is available save it away
            m_parent = parent;

            //By default always merge state with what was passed into the presentation filter constructor
            MergeState = true;
        }

        #region DataGridDataChanged methods and variables -----------------------------
        protected void raise_DataGridDataChanged(object value0, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs value1)
        {
            TemplateDataGridDataChangedEventHandler DataGridDataChanged = this.DataGridDataChanged;
            if (null != DataGridDataChanged)
            {
                DataGridDataChanged(value0, value1);
            }
        }
        #endregion

        #region AfterMultiInstanceChange methods and variables -----------------------------
        protected void raise_AfterMultiInstanceChange(object value0, Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs value1)
        {
            AfterMultiInstanceChangeEventHandler AfterMultiInstanceChange = this.AfterMultiInstanceChange;
            if (null != AfterMultiInstanceChange)
            {
                AfterMultiInstanceChange(value0, value1);
            }
        }
        #endregion

        #region BeforeMultiInstanceChange methods and variables -----------------------------
        protected void raise_BeforeMultiInstanceChange(object value0, Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs value1)
        {
            BeforeMultiInstanceChangeEventHandler BeforeMultiInstanceChange = this.BeforeMultiInstanceChange;
            if (null != BeforeMultiInstanceChange)
            {
                BeforeMultiInstanceChange(value0, value1);
            }
        }
        #endregion

        /**
        * A member function to remove all instance property grids listeners
        * @param instanceList the list of instances to remove the listener from
        * @bsimethod
        */
        private void RemoveLocalChangeListeners(ECInstanceList instanceList)
        {
            if (instanceList.Count > 0)
            {
                foreach (IECInstance instance in instanceList)
                {
                    instance.ClearInstanceChangedEvents();
                }
            }
        }

        /**
        * A member function to add the instance property grids listeners
        * @param instanceList the list of instances to add the listener from
        * @bsimethod
        */
        private void AddLocalChangeListeners(ECInstanceList instanceList)
        {
            if (instanceList.Count > 0)
            {
                foreach (IECInstance instance in instanceList)
                {
                    if (!instance.IsReadOnly)
                    {
                        instance.ECPropertyValueChanged += new ECPropertyValueChangedHandler(this.InstanceDataChanged);
                    }
                }
            }
        }

        /**
        * A member function to clear the instance change event processing 
        * @bsimethod
        */
        public void ClearECInstanceChangeProcessing()
        {
            if (InstanceListSet != null && InstanceListSet.Count >= 1)
            {
                foreach (ECInstanceList instanceList in InstanceListSet)
                {
                    RemoveLocalChangeListeners(instanceList);
                }
            }
        }

        // Update the grid with new instances, we need to hook up some handlers on them
        public void SetDataToEdit (ECInstanceListSet instanceListSet)
        {
            if (instanceListSet != null)
            {
                instanceListSet.TrimExcess();
            }

            // Remove our local events
            if (InstanceListSet != null && InstanceListSet.Count > 0)
            {
                foreach (ECInstanceList instanceList in InstanceListSet)
                {
                    RemoveLocalChangeListeners(instanceList);
                }
            }

            if (instanceListSet == null)
            {
                SetInstanceListSet(new ECInstanceListSet());
            }
            else
            {
                SetInstanceListSet(instanceListSet);
            }

            // Add our local events
            if (InstanceListSet != null && InstanceListSet.Count > 0)
            {
                foreach (ECInstanceList instanceList in InstanceListSet)
                {
                    AddLocalChangeListeners(instanceList);
                }
            }
        }

        public void RefreshData()
        {
            SetDataToEdit(null);
        }

        /**
        * An event handler for change events from the instance property grid
        * @param sender the object sending the event
        * @param args property value changed arguments
        * @bsimethod
        */
        public void InstanceDataChanged(Object sender, ECPropertyValueChangedEventArgs args)
        {
            OnDataGridDataChangedEvent(args);
        }

        /**
        * An event handler for property grid data changed events
        * @param sender the object sending the event
        * @param args property value changed arguments
        * @bsimethod
        */
        public override void BeforePropertyChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args)
        {
            if (null != sender)
            {
                OnBeforeMultiInstanceChangeEvent(args);
            }
        }

        /**
        * An event handler property grid when the data is successfully changed
        * @param sender the object sending the event
        * @param args property value changed arguments
        * @bsimethod
        */
        public override void AfterPropertyChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args)
        {
            if (null != sender)
            {
                OnAfterMultiInstanceChangeEvent(args);
            }
        }

        /**
        * An event handler for change events from the instance property grid
        * @param sender the object sending the event
        * @param args property value changed arguments
        * @bsimethod
        */
        void IgnoreDataChanged(Object sender, ECPropertyValueChangedEventArgs args)
        {
        }
    }
}
