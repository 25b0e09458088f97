/*
 * Keeps one NamedTools object, created in the primordial application domain and found through a
 * shared data key, so every domain reads and sets the same dialog-manager-to-template-manager
 * provider. CreateInstance must run before Provider or RegisterProvider, because Instance only
 * looks the object up and never creates it.
 */
using System;

namespace Bentley.Internal.MstnPlatformNET
    {
    /// <summary>
    /// Singleton shared across application domains which holds the dialog manager to template manager provider.
    /// </summary>
    public class NamedTools : System.MarshalByRefObject
        {
        private NamedTools ()
            {
            }

        /// <summary>
        /// A zero initial lease time makes the remoting lease infinite, so proxies held in other
        /// domains never lose the object to lease expiry. The time can only be changed while the
        /// lease is still in its Initial state.
        /// </summary>
        public override object InitializeLifetimeService ()
            {
            var lease = base.InitializeLifetimeService () as System.Runtime.Remoting.Lifetime.ILease;
            // If the State of the current ILease instance is Initial, set the InitialLeaseTime to Zero.

            if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
                lease.InitialLeaseTime = TimeSpan.Zero;

            GC.KeepAlive (this);
            return lease;
            }



        static private string SingletonKey = "Bentley.Internal.MstnPlatformNET.NamedTools";
        static private NamedTools s_instance = null;
        public IDialogManagerToTemplateManager m_pD2T = null;


        private void SetDialogManagerToTemplateManager (IDialogManagerToTemplateManager pd2t)
            {
            this.m_pD2T = pd2t;
            }

        /// <summary>
        /// Public so it can be passed as the cross-domain callback; it runs inside the primordial
        /// domain and publishes a new instance under SingletonKey.
        /// </summary>
        public static void CreateInstanceRemote ()
            {
            NamedTools nt = new NamedTools ();
            DotNetShim.AppManager.SetData (SingletonKey, nt);
            }

        internal static void CreateInstance ()
            {
            // Checks the cached field first, then the shared key, and only if both are empty
            // creates the object in the primordial domain and reads it back, so repeat calls reuse
            // the one instance.
            if (null == s_instance)
                {
                s_instance = (NamedTools)DotNetShim.AppManager.GetData (SingletonKey);
                if (null == s_instance)
                    {
                    var pp2domain = DotNetShim.AppManager.GetPrimordialAppDomain ();
                    pp2domain.DoCallBack (CreateInstanceRemote);

                    s_instance = (NamedTools)DotNetShim.AppManager.GetData (SingletonKey);
                    }
                }
            }

        /// <summary>
        /// Null until some domain calls RegisterProvider.
        /// </summary>
        internal static IDialogManagerToTemplateManager Provider
            {
            get { return NamedTools.Instance.m_pD2T; }
            }

        public static void RegisterProvider (IDialogManagerToTemplateManager myImplementation)
            {
            NamedTools.Instance.SetDialogManagerToTemplateManager (myImplementation);
            }

        private static NamedTools Instance
            {
            get
                {
                if (null == s_instance)
                    {
                    s_instance = (NamedTools)DotNetShim.AppManager.GetData (SingletonKey);
                    }

                return s_instance;
                }
            }
        }


    }
