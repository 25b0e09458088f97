/*
 * Defines three remotable singletons: UMDialogManager, UMTaskNavigation and NamedTools. Each holds
 * one provider interface. CreateInstance builds the object in the primordial domain through
 * DoCallBack and stores it in AppManager's shared data under a key for that class. Any later
 * Instance lookup reads the object back from there. RegisterProvider stores an implementation and
 * Provider reads it. RegisterProvider needs an instance to exist, because Instance is null until
 * one is stored. ManagedEditMenuData is a plain record for one menu item with its defaults.
 */
using System;

namespace Bentley.Internal.MicroStation
{	 
	public class UMDialogManager : MarshalByRefObject
	{			

		public IDialogManager m_pInterface;
		/// <summary>
		/// Key in AppManager's hashtable under which the shared instance is stored.
		/// </summary>
		private static string SingletonKey = "Bentley.Internal.MicroStation.DialogManager";
		private static UMDialogManager s_instance = null;

		private UMDialogManager()
		{		
		}

		/// <summary>
		/// Setting a zero InitialLeaseTime while the lease is still Initial makes the lease
		/// infinite, so the remoted object is never expired by lease time.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
			if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
			{
				lease.InitialLeaseTime = new System.TimeSpan(0);
			}
			return lease;
		}

		private void SetDialogManager(IDialogManager pintface)
		{
			m_pInterface = pintface;
		}

		/// <summary>
		/// Public and static so it can be the target of a CrossAppDomainDelegate; it runs in the
		/// primordial domain and overwrites any existing entry.
		/// </summary>
		public static void CreateInstanceRemote()
		{
			Bentley.Internal.MicroStation.DotNetShim.AppManager.SetData(SingletonKey, new UMDialogManager());
		}

		/// <summary>
		/// Reuses an instance that is already cached or already stored; only when both are missing
		/// does it create one in the primordial domain and then read it back.
		/// </summary>
		internal static void CreateInstance()
		{
            if (null == s_instance)
            {
                s_instance = (UMDialogManager) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
                if (null == s_instance)
                {   
                    Bentley.Internal.MicroStation.DotNetShim.AppManager.GetPrimordialAppDomain ().DoCallBack (new System.CrossAppDomainDelegate (CreateInstanceRemote));
                    s_instance = (UMDialogManager) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
                }
            }
        }

		/// <summary>
		/// Throws NullReferenceException if neither CreateInstance nor CreateInstanceRemote has
		/// stored an instance, because Instance is then null.
		/// </summary>
		public static void RegisterProvider(IDialogManager myImplementation)
		{
			Instance.SetDialogManager(myImplementation);		
		}

		/// <summary>
		/// Lazily looks the instance up in AppManager data; it stays null until an instance has
		/// been stored.
		/// </summary>
		private static UMDialogManager Instance
		{
			get
			{
                if (null == s_instance)
                    s_instance = (UMDialogManager) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
				return s_instance;
			}
		}

        internal static IDialogManager Provider 
        {
	        // Returns null both when no instance exists and when no provider has been registered.
	        get { return null == Instance ? null : Instance.m_pInterface; }
        }
    }

	/// <summary>
	/// Follows the same pattern as UMDialogManager, with its own key and an ITaskNavigation
	/// provider.
	/// </summary>
	public class UMTaskNavigation : MarshalByRefObject
	{			
		public ITaskNavigation m_pInterface;
		private static string SingletonKey = "Bentley.Internal.MicroStation.TaskNavigation";
		private static UMTaskNavigation s_instance = null;

		private UMTaskNavigation()
		{		
		}

		public override object InitializeLifetimeService()
		{
			System.Runtime.Remoting.Lifetime.ILease lease = base.InitializeLifetimeService() as System.Runtime.Remoting.Lifetime.ILease;
			if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
			{
				lease.InitialLeaseTime = new System.TimeSpan (0);
			}
			return lease;
		}

		private void SetTaskNavigation(ITaskNavigation pintface)
		{
			m_pInterface = pintface;
		}

		public static void CreateInstanceRemote()
		{
			Bentley.Internal.MicroStation.DotNetShim.AppManager.SetData(SingletonKey, new UMTaskNavigation());
		}

		internal static void CreateInstance()
		{
			// Same lookup order as UMDialogManager.CreateInstance: the cached field, then the
			// shared data, then creation in the primordial domain.
			if (null == s_instance)
            {
                s_instance = (UMTaskNavigation) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
                if (null == s_instance)
                {   
                    Bentley.Internal.MicroStation.DotNetShim.AppManager.GetPrimordialAppDomain ().DoCallBack (new System.CrossAppDomainDelegate (CreateInstanceRemote));
                    s_instance = (UMTaskNavigation) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
                }
			}
		}

		public static void RegisterProvider(ITaskNavigation myImplementation)
		{
			Instance.SetTaskNavigation(myImplementation);		
		}

		private static UMTaskNavigation Instance
		{
			get
			{
                if (null == s_instance)
				    s_instance = (UMTaskNavigation) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
				return s_instance;
			}
		}

        internal static ITaskNavigation Provider 
        {
	        get { return null == Instance ? null : Instance.m_pInterface; }
        }
	}

    /// <summary>
    /// Data returned
    /// </summary>
    public class ManagedEditMenuData
    {    
        public int                                  accelerator;
        public int                                  priority;
	    public string                               label;
	    public bool                                 enabled;
	    public byte                                 mark;
        public uint                                 commandNumber;
	    public string                               commandTask;
	    public string                               unparsed;
	    public UInt32                               rscType;
	    public UInt32                               iconType;
	    public int                                  iconId;
	    public string                               iconName;
	    public string                               iconTask;
        public System.Collections.Generic.List     <ManagedEditMenuData> childItems;
        /// <summary>
        /// Defaults: priority 700, enabled true, all strings empty rather than null. childItems
        /// starts as null, not as an empty list, so readers must check it for null.
        /// </summary>
        public ManagedEditMenuData ()
        {
            accelerator = 0;
            priority = 700;
            label = System.String.Empty;
            enabled = true;
            mark = 0;
            commandNumber = 0;
            commandTask = System.String.Empty;
            unparsed = System.String.Empty;
            iconType = 0;
            iconId = 0;
            rscType = 0;
            iconName = System.String.Empty;
            iconTask = System.String.Empty;
            childItems = null;
        }
    }

	/// <summary>
	/// Same singleton pattern again, holding an IDialogManagerToTemplateManager.
	/// </summary>
	public class NamedTools : MarshalByRefObject
	{				
        public IDialogManagerToTemplateManager m_pD2T;          // for dynamic menu
		private static string SingletonKey = "Bentley.Internal.MicroStation.NamedTools";
		private static NamedTools s_instance = null;

		private NamedTools()
		{
		}

		public override object InitializeLifetimeService()
		{
			System.Runtime.Remoting.Lifetime.ILease lease = base.InitializeLifetimeService() as System.Runtime.Remoting.Lifetime.ILease;
			if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
			{
				lease.InitialLeaseTime = new System.TimeSpan (0);
			}
			return lease;
		}

		private void SetDialogManagerToTemplateManager(IDialogManagerToTemplateManager pd2t) {m_pD2T = pd2t;}

		public static void CreateInstanceRemote() {Bentley.Internal.MicroStation.DotNetShim.AppManager.SetData(SingletonKey, new NamedTools());}

		internal static void CreateInstance()
		{
			if (null == s_instance)
            {
                s_instance = (NamedTools) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
                if (null == s_instance)
                {   
                    Bentley.Internal.MicroStation.DotNetShim.AppManager.GetPrimordialAppDomain ().DoCallBack (new System.CrossAppDomainDelegate (CreateInstanceRemote));
                    s_instance = (NamedTools) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
                }
			}
		}

		public static void RegisterProvider(IDialogManagerToTemplateManager myImplementation) {Instance.SetDialogManagerToTemplateManager(myImplementation);}		

		private static NamedTools Instance
		{
			get
			{
                if (null == s_instance)
				    s_instance = (NamedTools) Bentley.Internal.MicroStation.DotNetShim.AppManager.GetData (SingletonKey);
				return s_instance;
			}
		}

        internal static IDialogManagerToTemplateManager Provider 
        {
	        // Unlike the other two classes, this dereferences Instance without a null check, so it
	        // needs an instance to have been created first.
	        get {return Instance.m_pD2T;}
        }
	}
}
