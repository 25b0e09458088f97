namespace Bentley.MstnPlatformNET.XDataTree
	{
	public class CustomizeDataGrid : Bentley.ECObjects.UI.ECPropertyPane
		{
		// Local data are names from the Data Tree
		private System.Collections.ArrayList m_SelectedDataTreeNodes;
		private bool m_DataChanged;
		private bool m_AllowRefreshes;
		private IPropertyGridParent m_parent;

		public static string IgnoreChangeKey = "IgnoreChangeKey";

		public event TemplateDataGridDataChangedEventHandler DataGridDataChanged;
		public event AfterMultiInstanceChangeEventHandler AfterMultiInstanceChange;
		public event BeforeMultiInstanceChangeEventHandler BeforeMultiInstanceChange;

		public void OnBeforeMultiInstanceChangeEvent(Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs e)
			{
			BeforeMultiInstanceChangeEventHandler handler = BeforeMultiInstanceChange;
			if (null != handler)
				handler(this, e);
			}

		public void OnAfterMultiInstanceChangeEvent(Bentley.ECObjects.UI.ECMultiInstanceChangeEventArgs e)
			{
			AfterMultiInstanceChangeEventHandler handler = AfterMultiInstanceChange;
			if (null != handler)
				handler(this, e);
			}

		// Passing changes at the ECInstance/ECProperty level back out so that the tree node's properties can be updated after an ECInstance value has changed.
		public void OnDataGridDataChangedEvent(Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs e)
			{
			// Only raise the event while refreshes are allowed and there are handlers
			if (m_AllowRefreshes)
				{
				TemplateDataGridDataChangedEventHandler handler = DataGridDataChanged;
				if (null != handler)
					handler(this, e);
				}
			}

		public System.Collections.ArrayList SelectedDataTreeNodes
			{
			get
				{
				return m_SelectedDataTreeNodes;
				}
			}

		public bool DataChanged
			{
			get
				{
				return m_DataChanged;
				}
			set
				{
				m_DataChanged = value;
				}
			}

		public bool AllowRefreshes
			{
			get
				{
				return m_AllowRefreshes;
				}
			set
				{
				m_AllowRefreshes = value;
				}
			}

		public IPropertyGridParent GridParent
			{
			get
				{
				return m_parent;
				}
			}

		public CustomizeDataGrid(Bentley.ECObjects.UI.ECFilterList filterList, Bentley.ECObjects.UI.ECMenuProviderList menuProviderList, string requestor, string stateFileName, IPropertyGridParent parent, bool showNullProperties)
			: base((Bentley.ECObjects.Instance.ECInstanceListSet)null, filterList, menuProviderList, requestor, showNullProperties, true, true, stateFileName, 200)
			{
			try
				{
				m_AllowRefreshes = true;
				m_DataChanged = false;
				m_parent = parent;
				// Make sure the new data gets used properly
				MergeState = true;
				}
			catch
				{
				base.Dispose(true);
				throw;
				}
			}

		private void RemoveLocalChangeListeners(Bentley.ECObjects.Instance.ECInstanceList instanceList)
			{
			// NOTE: This is not an efficient way of removing the ECPropertyChanged event listener once it has been placed on all the instances
			// in the InstanceList.  However, each time a list is removed, the tree data controller is notified of the ECPropertyValue changed event.
			// This causes double property dirtyflags to get set.  Once in the element tree data controller and a second time in this customizeDataGrid (because
			// both should have registered for ECPropertyValue changed events.  This results in the Add/Copy/delete ECInstances dialog popping up more than once. 
			// These events are registered in this way to prevent changes to the data schemas from permeating into this dialog automatically without it 
			// being hardcoded.  
			if (instanceList.Count > 0)
				{

				foreach (Bentley.ECObjects.Instance.IECInstance inst in instanceList)
					{
					inst.ClearInstanceChangedEvents();
					}
				}
			}

		private void AddLocalChangeListeners(Bentley.ECObjects.Instance.ECInstanceList instanceList)
			{

			if (instanceList.Count > 0)
				{
				// Set handlers for all the instances in the list
				foreach (Bentley.ECObjects.Instance.IECInstance inst in instanceList)
					{
					// No event when the data isn't editable
					if (!inst.IsReadOnly)
						{
						inst.ECPropertyValueChanged += new Bentley.ECObjects.Instance.ECPropertyValueChangedHandler(InstanceDataChanged);
						}
					}
				}
			}

		/// <summary>
		/// Clears all local copies of ECInstances attached to local XDataTree datanodes.  
		///	Remove listeners so that a single instance of the ECProperty Value changed event only triggers a single time.  A new list of 
		/// instances is usually obtained from the dataTreeNode (in the setDataToEdit method below.
		/// </summary>
		public void ClearECInstanceChangeProcessing()
			{
			if (null != this.InstanceListSet && this.InstanceListSet.Count >= 1)
				{
				// Iterate the instance list set
				foreach (Bentley.ECObjects.Instance.ECInstanceList instanceList in this.InstanceListSet)
					{
					RemoveLocalChangeListeners(instanceList);
					}

				// Clear local copies of the ECInstances
				foreach (Bentley.DgnPlatformNET.XDataTree.XDataTreeNode xDataNode in m_SelectedDataTreeNodes)
					{
					xDataNode.ClearECInstanceList();
					}
				}
			}

		public void SetDataToEdit(System.Collections.ArrayList selectedDataTreeNodes)
			{
			Bentley.DgnPlatformNET.DgnFile dgnMdl = null;
			// Grab the selected data
			if (null != selectedDataTreeNodes)
				m_SelectedDataTreeNodes = selectedDataTreeNodes;


			Bentley.ECObjects.Instance.ECInstanceListSet setList = new Bentley.ECObjects.Instance.ECInstanceListSet();
			foreach (Bentley.DgnPlatformNET.XDataTree.XDataTreeNode xDataNode in m_SelectedDataTreeNodes)
				{		
				xDataNode.ClearECInstanceList();
				if (null != xDataNode.ECInstanceList && xDataNode.ECInstanceList.Count > 0)
					{
					Bentley.ECObjects.Instance.ECInstanceList instList = new Bentley.ECObjects.Instance.ECInstanceList();
		
					foreach (Bentley.ECObjects.Instance.IECInstance ecInstance in xDataNode.ECInstanceList)
						{
						dgnMdl = null;
						Bentley.DgnPlatformNET.DgnEC.IDgnECInstance dgnInstance = ecInstance as Bentley.DgnPlatformNET.DgnEC.IDgnECInstance;
						if (null != dgnInstance)
							{
							dgnMdl  = dgnInstance.File;
							}
						else
							{
							Bentley.Collections.NamedValueAccessor<Bentley.DgnPlatformNET.DgnEC.DgnFileForECInstanceAccessor, Bentley.DgnPlatformNET.DgnFile>.TryGetFrom(ecInstance, out dgnMdl);			
							}
						if (null == dgnMdl)
							{
							// the dgn model is invalid then try local dgn file as the file may be defined by the schema.
							if ( null != ecInstance.ClassDefinition.Schema && Bentley.DgnPlatformNET.ItemTypeLibrary.IsItemTypeSchema(ecInstance.ClassDefinition.Schema.Name))
								{											
								dgnMdl = Session.Instance.GetActiveDgnFile();
								Bentley.DgnPlatformNET.ItemTypeLibrary itemLibrary = Bentley.DgnPlatformNET.ItemTypeLibrary.FindBySchemaName(ecInstance.ClassDefinition.Schema.Name, dgnMdl);
								// class exists in local file.
								if (null != itemLibrary && null != itemLibrary.ECSchema.GetClass(ecInstance.ClassDefinition.Name))
									Bentley.Collections.NamedValueAccessor<Bentley.DgnPlatformNET.DgnEC.DgnFileForECInstanceAccessor, Bentley.DgnPlatformNET.DgnFile>.SetIn(ecInstance, dgnMdl);
								else
									{
									foreach (Bentley.DgnPlatformNET.DgnFile file in new DgnLibIterator(DgnLibSelector.ElementStyles))
										{
										itemLibrary = Bentley.DgnPlatformNET.ItemTypeLibrary.FindBySchemaName(ecInstance.ClassDefinition.Schema.Name, file);
										if (null != itemLibrary && null != itemLibrary.ECSchema.GetClass(ecInstance.ClassDefinition.Name))
											{
											Bentley.Collections.NamedValueAccessor<Bentley.DgnPlatformNET.DgnEC.DgnFileForECInstanceAccessor, Bentley.DgnPlatformNET.DgnFile>.SetIn(ecInstance, file);
											break;
											}
										}
									}
								}

							}
						// The data node readonly status does not override the IsReadOnly state of the instance itself.
						ecInstance.IsReadOnly = xDataNode.Owner.IsReadOnly || ecInstance.IsReadOnly? true:false;
						
						// Set the reference back to the owning iDataTreeNode - this is used
						// in the IECPropertyValue renderer to locate the proper type of assigned colors
						// for binds
						ecInstance.ReferenceObject = xDataNode;
						// Add to list
						instList.Add(ecInstance);
						}
					if (instList.Count > 0)
						{
						// Trim the excess because it will be re-used over and over again
						instList.TrimExcess();
						// Add to set
						setList.Add(instList);
						}
					}
				}

			// Trim the set list
			setList.TrimExcess();
			if (null != this.InstanceListSet && this.InstanceListSet.Count > 0)
				{
				foreach (Bentley.ECObjects.Instance.ECInstanceList oldInstanceList in this.InstanceListSet)
					RemoveLocalChangeListeners(oldInstanceList);
				}
			// Clear local copy of the ECInstances
			SetInstanceListSet(setList);

			// Add local change event listeners
			foreach (Bentley.ECObjects.Instance.ECInstanceList instanceList in this.InstanceListSet)
				{
				AddLocalChangeListeners(instanceList);
				}
			}

		public void RefreshData()
			{
			SetDataToEdit(null);
			}

		// The underlying property grid will tell us when something has changed in at least one of the set of tree data grid instances
		public void InstanceDataChanged(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs args)
			{
			// The below will be set every time a user changes a value with the property grid
			bool ignoreCfg = false;
			args.PropertyValue.Instance.ExtendedData.TryGetValueAs<bool>(IgnoreChangeKey, out ignoreCfg);
			if (false == ignoreCfg)
				OnDataGridDataChangedEvent(args);
			}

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

		// Effectively allow the refreshing to happen by not setting DataChanged to true.
		private void IgnoreDataChanged(object sender, Bentley.ECObjects.Instance.ECPropertyValueChangedEventArgs args)
			{}
		}
	}
