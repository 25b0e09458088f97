/*
 * Sets up a MicroStation add-in: the constructor and Run store the instance and COM application in
 * static fields, subscribe reload and unload events, install the Events handlers and show the
 * EvvoTix viewport form with its table info. A reload repeats that setup, and unloading closes the
 * form and clears the handlers before the base class finishes.
 */
using System;
using Bentley.MicroStation;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;

namespace CynoRix
{
    [Bentley.MicroStation.AddInAttribute(MdlTaskID = "EvvoTix", KeyinTree = "CynoRix.commands.xml")]
    public sealed class CynoRix : AddIn
    {
        /// <summary>
        /// Set in the constructor and returned by MyAddin, so it stays null until an instance is
        /// constructed.
        /// </summary>
        private static CynoRix s_addin; // addin
        private static Application s_comApp; // microstationcom application
        #region AddIn Constructors
        private CynoRix (System.IntPtr mdlDesc) : base (mdlDesc)
        {
            s_addin = this;
        }

        protected override int Run(String[] commandLine)
        {
            s_comApp = Utilities.ComApp;
            ReloadEvent += new ReloadEventHandler(CynoRix_ReloadEvent);
            UnloadedEvent += new UnloadedEventHandler(CynoRix_UnloadedEvent);

            Events.SetEventHandlers();

            EvvoTixViewport.ShowForm(this);
            EvvoTixViewport.SetTableInfo();

            return 0;
        }
        #endregion

        #region Member Variables & Properties
        internal static CynoRix MyAddin
        {
            get
            {
                return s_addin;
            }
        }

        internal static Bentley.Interop.MicroStationDGN.Application ComApp
        {
            get
            {
                return s_comApp;
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Repeats Run's setup except the event subscriptions, which remain attached from Run.
        /// </summary>
        private void CynoRix_ReloadEvent (AddIn sender, AddIn.ReloadEventArgs eventArgs)
        {
            Events.SetEventHandlers();
            EvvoTixViewport.ShowForm(this);
            EvvoTixViewport.SetTableInfo();
        }

        private void CynoRix_UnloadedEvent(AddIn sender, AddIn.UnloadedEventArgs eventArgs)
        {
            Events.ClearEventHandlers();
        }

        /// <summary>
        /// Clears the handlers here as well as in the Unloaded handler, after closing the form.
        /// </summary>
        protected override void OnUnloading(AddIn.UnloadingEventArgs eventArgs)
        {
            EvvoTixViewport.CloseForm();
            Events.ClearEventHandlers();
            base.OnUnloading(eventArgs);
        }
        #endregion
    }

}
