/*
 * Hosts a property pane that edits the EC instances attached to selected data tree nodes and
 * republishes the pane's change notifications as its own events. SetDataToEdit builds one instance
 * list per node and works out which DgnFile each instance's definition lives in. It also marks
 * instances read-only when their owner is, stores the node as each instance's ReferenceObject and
 * swaps the list set into the pane. Per-instance listeners then send value changes through
 * InstanceDataChanged to DataGridDataChanged; the AllowRefreshes flag or an ignore key in the
 * instance's extended data can suppress them. ClearECInstanceChangeProcessing detaches those
 * listeners and clears the nodes' lists.
 */
using System;
using System.Collections;

using Bentley.Collections;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.DgnPlatformNET.DgnEC;
using IECColorSystem = Bentley.MstnPlatformNET.WinForms.ECPropertyPane.IColorDgnModelProvider;

using Bentley.MstnPlatformNET.WinForms;
using Bentley.MstnPlatformNET.WinForms.ECPropertyPane;
using Bentley.MstnPlatformNET.WinForms.ElementColor;
using Bentley.MstnPlatformNET.XDataTree;

namespace Bentley.MstnPlatformNET.XDataTree
    {
    using DgnFile = Bentley.DgnPlatformNET.DgnFile;
    #region Event Handlers (for EventHandler that MicroStation subscribes to)
    /// <summary>
    /// Signature for DataGridDataChanged subscribers; the sender is the grid raising the event.
    /// </summary>
    public delegate void TemplateDataGridDataChangedEventHandler(object sender, ECPropertyValueChangedEventArgs args);
    #endregion

    public class CustomizeDataGrid : ECPropertyPane
        {
        /// <summary>
        /// Each raiser checks for subscribers first, so raising an event that has none does
        /// nothing.
        /// </summary>
        public void OnBeforeMultiInstanceChangeEvent(ECMultiInstanceChangeEventArgs e)
            {
            if (null != BeforeMultiInstanceChange)
                {
                BeforeMultiInstanceChange(this, e);
                }
            }
        public void OnAfterMultiInstanceChangeEvent(ECMultiInstanceChangeEventArgs e)
            {
            if (null != AfterMultiInstanceChange)
                {
                AfterMultiInstanceChange(this, e);
                }
            }
        /// <summary>
        /// Unlike the other two raisers, this one is also gated by m_AllowRefreshes, so setting
        /// AllowRefreshes to false silences value-change notifications without detaching any
        /// listeners.
        /// </summary>
        public void OnDataGridDataChangedEvent(ECPropertyValueChangedEventArgs e)
            {
            if (m_AllowRefreshes && null != DataGridDataChanged)
                {
                DataGridDataChanged(this, e);
                }
            }

        #region EventHandler Members / overrides
        /// <summary>
        /// This event will be fired before any changes to the primary (first) ECInstance are to occur.
        /// Note that the event handler must have the following signature:
        /// <para><c> void eventHandler ( Object sender, ECMultiInstanceChangeEventArgs args )</c></para>
        /// where the sender will be this ECPropertyPane field data source grid.
        /// </summary>
        public event BeforeMultiInstanceChangeEventHandler BeforeMultiInstanceChange;


        /// <summary>
        /// This event will be fired after any changes to the primary (first) ECInstance have occurred.
        /// Note that the event handler must have the following signature:
        /// <para><c> void eventHandler ( Object sender, ECMultiInstanceChangeEventArgs args )</c></para>
        /// where the sender will be this ECPropertyPane field data source grid.
        /// </summary>
        public event AfterMultiInstanceChangeEventHandler AfterMultiInstanceChange;

        /// <summary>
        /// This event will be fired after a data change has occurred to any of the cell editors in the grid.
        /// Note that the event handler must have the following signature:
        /// <para><c> void eventHandler ( Object sender, ECPropertyValueChangedEventArgs args )</c></para>
        /// where the sender will be this ECPropertyPane field data source grid.
        /// </summary>
        public event TemplateDataGridDataChangedEventHandler DataGridDataChanged;
        #endregion

        #region ECGridCtrl overriden members

        /// <summary>
        /// This method sets the ECInstance data this field grid will edit.
        /// </summary>
        /// <param name="selectedDataTreeNodes">A list of selected XDataTreeNode classes to edit</param>
        public void SetDataToEdit(ArrayList selectedDataTreeNodes)
            {
            DgnFile dgnFile = null;

            // A null argument keeps the previously stored selection, which is how RefreshData
            // rebuilds from the same nodes. As a precondition, some earlier call must have passed
            // a non-null list.
            if (null != selectedDataTreeNodes)
                {
                m_SelectedDataTreeNodes = selectedDataTreeNodes;
                }

            // First create a new ECListSet from the instances of the selected nodes....
            ECInstanceListSet lstSet = new ECInstanceListSet();
            foreach (XDataTreeNode dataNode in m_SelectedDataTreeNodes)
                {
                // Each node's instance list is cleared before it is read, and nodes that then
                // report no instances add no list. List positions in the set therefore need not
                // match node positions in the selection.
                dataNode.ClearECInstanceList();

                if ((null != dataNode.ECInstanceList) && (dataNode.ECInstanceList.Count > 0))
                    {
                    ECInstanceList lst = new ECInstanceList();

                    foreach (IECInstance ecInst in dataNode.ECInstanceList)
                        {
                        // Reset for each instance so that a file found for one instance is not
                        // carried over to the next.
                        dgnFile = null;

                        IDgnECInstance dgnInst = ecInst as IDgnECInstance;
                        if (null != dgnInst)
                            {
                            dgnFile = dgnInst.File;
                            }
                        else
                            {
                            // Instances that are not DgnEC instances rely on a file recorded
                            // earlier with DgnFileForECInstanceAccessor, possibly by this same
                            // loop on a previous call.
                            DgnFileForECInstanceAccessor.TryGetFrom(ecInst, out dgnFile);
                            }

                        // Only item-type schemas get a file search: first the active file, then
                        // each ElementStyles dgnlib in iteration order. The search stops at the
                        // first library that defines both the schema and the instance's class; if
                        // none does, no file is recorded for the instance.
                        if (null == dgnFile && null != ecInst.ClassDefinition.Schema && ItemTypeLibrary.IsItemTypeSchema(ecInst.ClassDefinition.Schema.Name))
                            {
                            dgnFile = Session.Instance.GetActiveDgnFile();
                            DgnFile findFile = dgnFile;
                            bool foundInActiveFile = false;
                            ItemTypeLibrary itemTypeLibrary = ItemTypeLibrary.FindBySchemaName(ecInst.ClassDefinition.Schema.Name, findFile);
                            if (null != itemTypeLibrary)
                                {
                                if (null != itemTypeLibrary.ECSchema.GetClass(ecInst.ClassDefinition.Name))
                                    {
                                    DgnFileForECInstanceAccessor.SetIn(ecInst, dgnFile);
                                    foundInActiveFile = true;
                                    }
                                }
                            if (!foundInActiveFile)
                                {
                                foreach (DgnFile elementStyles in new DgnLibIterator(DgnLibSelector.ElementStyles))
                                    {
                                    itemTypeLibrary = ItemTypeLibrary.FindBySchemaName(ecInst.ClassDefinition.Schema.Name, elementStyles);
                                    if (null != itemTypeLibrary)
                                        {
                                        if (null != itemTypeLibrary.ECSchema.GetClass(ecInst.ClassDefinition.Name))
                                            {
                                            DgnFileForECInstanceAccessor.SetIn(ecInst, elementStyles);
                                            break;
                                            }
                                        }
                                    }
                                }
                            }

                        // Read-only can be added here but never removed: an instance stays
                        // read-only if it already was or if its owner is read-only.
                        ecInst.IsReadOnly = (dataNode.Owner.IsReadOnly || ecInst.IsReadOnly) ? true : false;
                        // Storing the node as ReferenceObject lets GetModelFromInstance find the
                        // dictionary model of the node's owner when a colour is edited.
                        ecInst.ReferenceObject = dataNode;
                        lst.Add(ecInst);
                        }

                    if (lst.Count > 0)
                        {
                        lst.TrimExcess();
                        lstSet.Add(lst);
                        }
                    }
                }
            lstSet.TrimExcess();

            // Listeners are removed from every list of the current set before the pane
            // receives the new set.
            if ((null != this.InstanceListSet) && (this.InstanceListSet.Count > 0))
                {
                foreach (ECInstanceList instanceList in this.InstanceListSet)
                    {
                    RemoveLocalChangeListeners(instanceList);
                    }
                }

            // Every list in the new set gets listeners, including lists built from nodes that have
            // not changed since the last call.
            this.SetInstanceListSet(lstSet);
            foreach (ECInstanceList instanceList in this.InstanceListSet)
                {
                AddLocalChangeListeners(instanceList);
                }
            }

        /// <summary>
        /// This method will re-set the edit data with copied data from the input source.
        /// </summary>
        public void RefreshData()
            {
            // Passing null reuses m_SelectedDataTreeNodes, so the same nodes are read again and
            // their instances rebuilt into a fresh set.
            SetDataToEdit(null);
            }
        #endregion

        #region Change Routines
        /// <summary>
        /// Clears every changed-event subscription on each instance, not just InstanceDataChanged;
        /// an empty list does nothing.
        /// </summary>
        private void RemoveLocalChangeListeners(ECInstanceList instanceList)
            {
            if (instanceList.Count > 0)
                {
                foreach (IECInstance elem in instanceList)
                    {
                    elem.ClearInstanceChangedEvents();
                    }
                }
            }
        /// <summary>
        /// Read-only instances get no handler, so their changes never reach InstanceDataChanged.
        /// </summary>
        private void AddLocalChangeListeners(ECInstanceList instanceList)
            {
            if (instanceList.Count > 0)
                {
                foreach (IECInstance elem in instanceList)
                    {
                    if (!elem.IsReadOnly)
                        {
                        elem.ECPropertyValueChanged += InstanceDataChanged;
                        }
                    }
                }
            }
        #endregion

        #region Management Code
        /// <summary>
        /// This method clears any callback routines and resets field data.
        /// </summary>
        public void ClearECInstanceChangeProcessing()
            {
            // Nothing is cleared when the pane has no lists. Otherwise listeners come off every
            // list and every selected node's instance list is cleared, undoing the setup done in
            // SetDataToEdit.
            if ((null != this.InstanceListSet) && (this.InstanceListSet.Count >= 1))
                {
                foreach (ECInstanceList instanceList in InstanceListSet)
                    {
                    RemoveLocalChangeListeners(instanceList);
                    }
                // Make sure to reset the ECDisplayNodes back to the correct values
                foreach (XDataTreeNode node in m_SelectedDataTreeNodes)
                    {
                    node.ClearECInstanceList();
                    }
                }
            }
        #endregion

        /// <summary>
        /// The nodes last passed to SetDataToEdit, kept for RefreshData and
        /// ClearECInstanceChangeProcessing.
        /// </summary>
        private ArrayList m_SelectedDataTreeNodes;
        /// <summary>
        /// Only stored and exposed through DataChanged; within this class only the constructor
        /// writes it.
        /// </summary>
        private bool m_DataChanged;
        /// <summary>
        /// Gates DataGridDataChanged; starts true.
        /// </summary>
        private bool m_AllowRefreshes;
        private IPropertyGridParent m_parent;

        #region Constructor / Member Accessors
        public CustomizeDataGrid(ECFilterList filterList, ECMenuProviderList menuProviderList, string requestor, string stateFileName, IPropertyGridParent parent, bool showNullProperties)
            : base(null, filterList, menuProviderList, requestor, showNullProperties, true, true, stateFileName, 200)  // 200 ms wait value
            {
            // If any assignment below throws, completedSuccessfully stays false and the finally
            // block disposes the half-built pane before the exception propagates.
            bool completedSuccessfully = false;
            try
                {
                this.m_AllowRefreshes = true;
                this.m_DataChanged = false;
                this.m_parent = parent;
                this.MergeState = true;
                completedSuccessfully = true;
                }
            finally
                {
                if (!completedSuccessfully)
                    {
                    Dispose(true);
                    }
                }
            }
        public ArrayList SelectedDataTreeNodes
            {
            get
                {
                return this.m_SelectedDataTreeNodes;
                }
            }
        public bool DataChanged
            {
            get
                {
                return this.m_DataChanged;
                }
            set
                {
                this.m_DataChanged = value;
                }
            }
        public bool AllowRefreshes
            {
            get
                {
                return this.m_AllowRefreshes;
                }
            set
                {
                this.m_AllowRefreshes = value;
                }
            }
        public IPropertyGridParent GridParent
            {
            get
                {
                return this.m_parent;
                }
            }
        /// <summary>
        /// Key looked up in an instance's ExtendedData; a true value stored under it makes
        /// InstanceDataChanged drop that instance's changes.
        /// </summary>
        public static string IgnoreChangeKey = "IgnoreChangeKey";
        #endregion

        #region Instance Change Handling

        /// <summary>
        /// Handler attached to each editable instance. The flag starts false and stays false when
        /// the key is absent, so only an explicit true suppresses the event; AllowRefreshes is
        /// checked afterwards in the raiser.
        /// </summary>
        public void InstanceDataChanged(object sender, ECPropertyValueChangedEventArgs args)
            {
            bool ignoreFlag = false;
            args.PropertyValue.Instance.ExtendedData.TryGetValueAs<bool>(IgnoreChangeKey, out ignoreFlag);
            if (false == ignoreFlag)
                {
                // Update the data tree nodes
                OnDataGridDataChangedEvent(args);
                }
            }
        #endregion

        #region MultiInstanceChange event handling overrides
        /// <summary>
        /// Forwards the pane's before-change notification only when a sender is supplied; a null
        /// sender drops it.
        /// </summary>
        public override void BeforePropertyChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args)
            {
            if (null != sender)
                {
                OnBeforeMultiInstanceChangeEvent(args);
                }
            }

        /// <summary>
        /// Follows the same rule as the before handler and is raised after the primary instance has
        /// changed.
        /// </summary>
        public override void AfterPropertyChangeEventHandler(object sender, ECMultiInstanceChangeEventArgs args)
            {
            if (null != sender)
                {
                OnAfterMultiInstanceChangeEvent(args);
                }
            }

        private void IgnoreDataChanged(object sender, ECPropertyValueChangedEventArgs args)
            {
            // do nothing
            }
        #endregion


        }
    }
