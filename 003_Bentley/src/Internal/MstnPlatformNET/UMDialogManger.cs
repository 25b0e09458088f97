using System;
using AppManager = Bentley.Internal.MicroStation.DotNetShim.AppManager; // the newer AppManager is not built: the older one holds the shared data

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Singleton instance for the UMTaskNavigation interface
    /// </summary>
    public class UMTaskNavigation : MarshalByRefObject
    {
        /// <summary>
        /// Singleton key
        /// </summary>
        private static string SingletonKey = "Bentley.Internal.MstnPlatformNET.TaskNavigation";

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static  UMTaskNavigation        s_instance = null;

        /// <summary>
        /// Singleton reference to shim interface
        /// </summary>
        public ITaskNavigation m_pInterface = null;

        /// <summary>
        /// Private constructor
        /// </summary>
        private UMTaskNavigation()
        {
        }

        /// <summary>
        /// Keep alive for .NET lifetime service
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
            {
                System.TimeSpan sponsorshipTimeout = TimeSpan.Zero;
                lease.InitialLeaseTime = sponsorshipTimeout;
            }
            return lease;
        }
        /// <summary>
        /// Setter for the interface member
        /// </summary>
        /// <param name="pintface"></param>
        private void SetTaskNavigation(ITaskNavigation pintface)
        {
            m_pInterface = pintface;
        }
        /// <summary>
        /// Setter for the instance member
        /// </summary>
        static public void CreateInstanceRemote()
        {
            AppManager.SetData(SingletonKey, new UMTaskNavigation());
        }

        /// <summary>
        /// Getter for the instance member
        /// </summary>
        static internal void CreateInstance()
        {
            if (null == s_instance)
            {
                s_instance = (UMTaskNavigation)AppManager.GetData(SingletonKey);
                if (null == s_instance)
                {
                    AppManager.GetPrimordialAppDomain().DoCallBack(new CrossAppDomainDelegate(CreateInstanceRemote));
                    s_instance = (UMTaskNavigation)AppManager.GetData(SingletonKey);
                }
            }
        }

        /// <summary>
        /// Setter for the interface member
        /// </summary>
        /// <param name="myImplementation"></param>
        static public void RegisterProvider(ITaskNavigation myImplementation)
        {
            UMTaskNavigation mgr = Instance;
            if (null != mgr)
                mgr.SetTaskNavigation(myImplementation);
        }

        static private UMTaskNavigation Instance
        {
            get
            {
                if (null == s_instance)
                    s_instance = (UMTaskNavigation)AppManager.GetData(SingletonKey);

                return s_instance;
            }
        }

        static internal ITaskNavigation Provider
        {
            get
            {
                return (null == Instance ? null : Instance.m_pInterface);
            }
        }
 
    }


    /// <summary>
    ///     Provides services to query for names tools created thru the task navigation menus
    /// </summary>
    public class NamedTools : MarshalByRefObject
    {
        /// <summary>
        /// Singleton key
        /// </summary>
        private static string SingletonKey = "Bentley.Internal.MstnPlatformNET.NamedTools";

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static NamedTools s_instance = null;

        /// <summary>
        /// Pointer to the instance interface
        /// </summary>
        public IDialogManagerToTemplateManager m_pD2T = null;

        /// <summary>
        /// Private constructor for singleton
        /// </summary>
        private NamedTools()
        {
        }

        /// <summary>
        /// Keep alive for .NET lifetime service
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
            {
                System.TimeSpan sponsorshipTimeout = TimeSpan.Zero;
                lease.InitialLeaseTime = sponsorshipTimeout;
            }
            return lease;
        }

        /// <summary>
        /// spec the d2t manager
        /// </summary>
        /// <param name="pd2t"></param>
        private void SetDialogManagerToTemplateManager(IDialogManagerToTemplateManager pd2t)
        {
            m_pD2T = pd2t;
        }

        /// <summary>
        /// Create the singleton instance and store it with the AppManager
        /// </summary>
        static public void CreateInstanceRemote()
        {
            AppManager.SetData(SingletonKey, new NamedTools());
        }

        /// <summary>
        /// Ensure the singleton instance has been initialized
        /// </summary>
        static internal void CreateInstance()
        {
            if (null == s_instance)
            {
                s_instance = (NamedTools)AppManager.GetData(SingletonKey);
                if (null == s_instance)
                {
                    AppManager.GetPrimordialAppDomain().DoCallBack(new CrossAppDomainDelegate(CreateInstanceRemote));
                    s_instance = (NamedTools)AppManager.GetData(SingletonKey);
                }
            }
        }

        /// <summary>
        /// Register the d2t manager implementation
        /// </summary>
        /// <param name="myImplementation"></param>
        static public void RegisterProvider(IDialogManagerToTemplateManager myImplementation)
        {
            Instance.SetDialogManagerToTemplateManager(myImplementation);
        }

        static private NamedTools Instance
        {
            get
            {
                if (null == s_instance)
                    s_instance = (NamedTools)AppManager.GetData(SingletonKey);

                return s_instance;
            }
        }

        static internal IDialogManagerToTemplateManager Provider
        {
            get
            {
                return Instance.m_pD2T;
            }
        }
    }
}
