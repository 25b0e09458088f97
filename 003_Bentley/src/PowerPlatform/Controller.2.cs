using System;
using Bentley.MicroStation;

namespace Bentley.PowerPlatform
{
    /// <summary>
    /// The class containing the logic and GUI components of the add-in processing the add-in commands
    /// </summary>
    public sealed class Controller : AddIn
    {
        #region Constructor
        //---------------------------------------------------------------------
        // Constructor.
        //---------------------------------------------------------------------
        private Controller(IntPtr mdlDesc)
            : base(mdlDesc)
        {
        }

        //---------------------------------------------------------------------
        // Main entry point of the .NET add-in when loaded the first time.
        //---------------------------------------------------------------------
        protected override sealed int Run(string[] commandLine)
        {
            // Enable our input command queue filter
            CommandFilter.Instance.Enable ();
            
            // Setting Application Type
            // Indicate that the .NET assembly should be kept in memory until the application is 
            // terminated (eg MicroStation).
            this.ApplicationType = MdlApplicationType.Required;

            // Return zero to indicate that the AddIn loaded successfully.
            return 0;
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Called whenever the application is closing or the AddIn is unloading. We can use this event 
        /// to perform some de-initialization like closing pending database connections, file streams etc.
        /// </summary>
        /// <param name="eventArgs">The parameters giving us more details about the unloading</param>
        protected override sealed void OnUnloading(AddIn.UnloadingEventArgs eventArgs)
        {

        }
        #endregion
    }
}
