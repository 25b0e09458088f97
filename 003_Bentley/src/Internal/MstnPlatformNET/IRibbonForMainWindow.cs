using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.DgnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Additional interface methods to support MicroStation Ribbon (RCW Major.IRibbonForMainWindow is incomplete).
    /// </summary>
    public interface IRibbonForMainWindow
    {
        /// <summary>
        /// Gets or sets a value indicating whether [ribbon popup is open].
        /// </summary>
        /// <value><c>true</c> if [ribbon popup is open]; otherwise, <c>false</c>.</value>
        bool RibbonPopupIsOpen { [return: MarshalAs (UnmanagedType.U1)] get; [param: MarshalAs (UnmanagedType.U1)] set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ribbon field has focus].
        /// </summary>
        /// <value><c>true</c> if [ribbon field has focus]; otherwise, <c>false</c>.</value>
        bool RibbonFieldHasFocus { [return: MarshalAs (UnmanagedType.U1)] get; [param: MarshalAs (UnmanagedType.U1)] set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ribbon key tips open].
        /// </summary>
        /// <value><c>true</c> if [ribbon key tips open]; otherwise, <c>false</c>.</value>
        bool RibbonKeyTipsOpen { [return: MarshalAs (UnmanagedType.U1)] get; [param: MarshalAs (UnmanagedType.U1)] set; }

        /// <summary>
        /// Whether the ribbon group with a list of commands is expanded.
        /// </summary>
        /// <value>True if a group with a list of commands is expanded and showing; otherwise false.</value>
        bool RibbonGroupPopupIsOpen { [return: MarshalAs (UnmanagedType.U1)] get; }

        string GetGroupNameFromPath (string path);

        /// <summary>
        /// Gets the active workflow.
        /// </summary>
        /// <value>The active workflow.</value>
        string ActiveWorkflow { get; }

        string ActiveWorkflowName { get; } // Used when saving workflow

        /// <summary>
        /// Gets the workflow names.
        /// </summary>
        /// <returns>IList&lt;System.String&gt;.</returns>
        IList<string> GetWorkflowNames ();

        /// <summary>
        /// Popups the ribbon group.
        /// </summary>
        /// <param name="groupPath">The group path.</param>
        /// <param name="isLabelPath">if set to <c>true</c> [is label path].</param>
        /// <returns><c>true</c> if popup appeared, <c>false</c> otherwise.</returns>
        int PopupRibbonGroup (string groupPath, [MarshalAs (UnmanagedType.U1)] bool isLabelPath);

        /// <summary>
        /// Close any open ribbon group popup.
        /// </summary>
        void CloseRibbonGroupPopup ();

        /// <summary>
        /// Opens the ribbon backstage.
        /// </summary>
        void OpenRibbonBackstage ();

        /// <summary>
        /// Close any open ribbon backstage.
        /// </summary>
        void CloseRibbonBackstage ();

        /// <summary>
        /// Closes the ribbon QAT (Quick Access Toolbar) overflow.
        /// </summary>
        void CloseRibbonQATOverflowMenu ();

        /// <summary>
        /// Initializes the ribbon.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int InitializeRibbon ();

        /// <summary>
        /// Refreshes the ribbon.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int RefreshRibbon ();

        /// <summary>
        /// Refreshes the backstage.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int RefreshBackstage ();

        /// <summary>
        /// Reloads the tasks in ribbon.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int ReloadTasksInRibbon ();

        /// <summary>
        /// Sets the ribbon enable state.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <returns>System.Int32.</returns>
        int SetRibbonEnableState ([MarshalAs (UnmanagedType.U1)] bool enabled);

        /// <summary>
        /// Processes the keystroke.
        /// </summary>
        /// <param name="scanCode">The scan code.</param>
        /// <param name="qualifierMask">The qualifier mask.</param>
        /// <returns>True if the key has been processed by ribbon, False if the key needs to be processed by MicroStation</returns>
        [return: MarshalAs (UnmanagedType.U1)]
        bool ProcessKeystroke (int scanCode, int qualifierMask);

        /// <summary>
        /// Sets the task navigation path.
        /// </summary>
        /// <param name="taskPath">The task path.</param>
        /// <returns>System.Int32.</returns>
        int SetTaskNavigationPath (string taskPath);

        /// <summary>
        /// Shows the task picker menu.
        /// </summary>
        void ShowTaskPickerMenu ();

        /// <summary>
        /// Shows the ribbon position mapping hints.
        /// </summary>
        void ShowRibbonPositionMappingHints ();

        /// <summary>
        /// Sets the focus to the home tab.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int SetFocusToHome ();
        }
    }
