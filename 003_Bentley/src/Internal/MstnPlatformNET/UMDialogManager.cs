using System;
using System.Runtime.InteropServices;
using Bentley.DgnPlatformNET;
using AppManager = Bentley.Internal.MicroStation.DotNetShim.AppManager; // the newer AppManager is not built: the older one holds the shared data

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    ///    Controls access to the Dialog Manager. Implement IDialogManager to provide definitions for its methods.
    /// </summary>
    public class UMDialogManager : MarshalByRefObject
    {
        /// <summary>
        /// Instance data member for the manager object
        /// </summary>
        private static string SingletonKey = "Bentley.Internal.MstnPlatformNET.DialogManager";

        /// <summary>
        /// Instance pointer for the manager object  
        /// </summary>
        static private UMDialogManager s_instance = null;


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
        private void SetDialogManager(IDialogManager pintface)
        {
            m_pInterface = pintface;
        }
        /// <summary>
        /// Instance pointer for the interface object
        /// </summary>
        public IDialogManager m_pInterface = null;

        /// <summary>
        /// Private constructor
        /// </summary>
        unsafe private UMDialogManager()
        {
            ManagedUISyncEventManager* pUISync = (ManagedUISyncEventManager*)DialogManagerAccess.new_1(sizeof(ManagedUISyncEventManager));
            ManagedUISyncEventManager* pSyncManager;
            bool isConstructed = false;
            try
            {
                pSyncManager = (null == pUISync) ? null : DialogManagerAccess.mdl_SyncItemStatus_getUISyncEventManager(pUISync);
                isConstructed = true;
            }
            finally
            {
                if( !isConstructed)
                {   DialogManagerAccess.delete(pUISync, sizeof(ManagedUISyncEventManager));
                }
            }
            m_ManagedUISyncEventManager = pSyncManager;
            MdlSystemAccess.mdlManagedUI_declareManagedUISyncEventManager(MdlSystemAccess.mdlSessionRegion_getNamedRegionId(), (IManagedUISyncEventManager*)m_ManagedUISyncEventManager);

            // Verify the instance has not been garbage collected
            GC.KeepAlive(this);
        }

        unsafe private ManagedUISyncEventManager* m_ManagedUISyncEventManager = null;

        /// <summary>
        /// Configuration variable monitor
        /// </summary>
        private unsafe Bentley.DgnPlatform.IVariableMonitor* m_cfgVarMonitor = null;

        /// <summary>
        /// Number of sync groups
        /// </summary>
        public unsafe static uint NumSyncGroups
        {
            get
            {
                return (uint)DialogManagerAccess.mdl_SyncItemStatus_getNumSyncGroup(DialogManagerAccess.mdl_SyncItemStatus_getGroupInfoHolder());
            }
        }

        /// <summary>
        /// Create the singleton instance and store it with the AppManager.
        /// </summary>
        public static void CreateInstanceRemote()
        {
            AppManager.SetData(SingletonKey, new UMDialogManager());
        }

        /// <summary>
        ///  Ensure the singleton instance has been initialized
        /// </summary>
        internal static void CreateInstance()
        {
            if (null == s_instance)
            {
                s_instance = (UMDialogManager)AppManager.GetData(SingletonKey);
                if (null == s_instance)
                {
                    AppManager.GetPrimordialAppDomain().DoCallBack(new CrossAppDomainDelegate(CreateInstanceRemote));
                    s_instance = (UMDialogManager)AppManager.GetData(SingletonKey);
                }
            }
        }

        /// <summary>
        /// Register for UI interaction callbacks
        /// </summary>
        /// <param name="myImplementation"> shim proxy refernce to dialog manager </param>
        public static void RegisterProvider(IDialogManager myImplementation)
        {
            Instance.SetDialogManager(myImplementation);
            
        }

        /// <summary>
        /// Pass thru to the native GUI module
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsRibbonModal()
        {
            return DialogManagerAccess.win32GUI_isRibbonModal();
        }

        /// <summary>
        /// Pass thru to the native GUI module
        /// </summary>
        /// <param name="isModal"></param>
        public static void SetRibbonModal([MarshalAs(UnmanagedType.U1)] bool isModal )
        {
            DialogManagerAccess.win32GUI_setRibbonModal(isModal);
        }

        /// <summary>
        /// Return the singleton instance
        /// </summary>
        private static UMDialogManager Instance
        {
            get
            {
                if (null == s_instance)
                    s_instance = (UMDialogManager)AppManager.GetData(SingletonKey);

                return s_instance;
            }
        }

        /// <summary>
        /// Return the registered provider.  Returns null if none exits.
        /// </summary>
        public static IDialogManager Provider
        {
            get
            {
                return (null == Instance ? null : Instance.m_pInterface);
            }
        }

        /// <summary>
        /// Returns true if we are blocking sync events (so they will not be interpretted), otherwise returns false.
        /// </summary>
        public bool IsBlockingSyncEvents
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (null == Provider ? true : Provider.IsBlockingSyncEvents);
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (null != Provider)
                    Provider.IsBlockingSyncEvents = value;
            }
        }
    }
}
