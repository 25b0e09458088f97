using System;
using System.Runtime.InteropServices;

using Bentley.GeometryNET;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Interface to interact with task navigation plugin.
    /// </summary>
    public interface ITaskNavigation
    {
        /// <summary>
        /// Gets the MDL application descriptor.
        /// </summary>
        /// <returns>IntPtr.</returns>
        nint GetMdlDescriptor();

        /// <summary>
        /// Determines whether [is dialog open] [the specified task navigation presentation].
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        /// <returns><c>true</c> if [is dialog open] [the specified task navigation presentation]; otherwise, <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsDialogOpen(int taskNavigationPresentation);

        /// <summary>
        /// Opens the dialog.
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        /// <returns>System.Int32.</returns>
        int OpenDialog(int taskNavigationPresentation);

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        /// <returns>System.Int32.</returns>
        int CloseDialog(int taskNavigationPresentation);

        /// <summary>
        /// Toggles the dialog.
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        /// <returns>System.Int32.</returns>
        int ToggleDialog(int taskNavigationPresentation);

        /// <summary>
        /// Determines whether [is dialog focused] [the specified task navigation presentation].
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        /// <returns><c>true</c> if [is dialog focused] [the specified task navigation presentation]; otherwise, <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsDialogFocused(int taskNavigationPresentation);

        /// <summary>
        /// Refreshes the dialog.
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        /// <returns>System.Int32.</returns>
        int RefreshDialog(int taskNavigationPresentation);

        /// <summary>
        /// Pushes the task navigation key codes.
        /// </summary>
        /// <param name="taskKeyCodes">The task key codes.</param>
        /// <param name="mainKeyCodes">The main key codes.</param>
        /// <returns>System.Int32.</returns>
        int PushTaskNavigationKeyCodes(int[] taskKeyCodes, int[] mainKeyCodes);

        /// <summary>
        /// Sets the path.
        /// </summary>
        /// <param name="pPath">The p path.</param>
        /// <returns>System.Int32.</returns>
        int SetPath(string pPath);

        /// <summary>
        /// Sets the size of the icon.
        /// </summary>
        /// <param name="iconSize">Size of the icon.</param>
        /// <returns>System.Int32.</returns>
        int SetIconSize(int iconSize);

        /// <summary>
        /// Sets whether to show main tasks.
        /// </summary>
        /// <param name="bShow">If false when trying to show task navigation dialog show tasks instead of main tasks.</param>
        /// <returns>System.Int32.</returns>
        int SetShowMain(int bShow);

        /// <summary>
        /// This function sets whether navigation tools should be shown in Task Navigation.
        /// </summary>
        /// <param name="shouldBeVisible">if set to <c>true</c> should be visible.</param>
        /// <returns>Technically an int.  Don't bother with the return value.</returns>
        int SetShowNavigationTools([MarshalAs(UnmanagedType.U1)] bool shouldBeVisible);

        /// <summary>
        /// Selects the icons by cmd.
        /// </summary>
        /// <param name="commandNumber">The command number.</param>
        /// <param name="pTaskId">The p task id.</param>
        /// <param name="selectType">Type of the select.</param>
        /// <param name="pUnparsed">The p unparsed.</param>
        /// <returns>System.Int32.</returns>
        int SelectIconsByCmd(ulong commandNumber, string pTaskId, int selectType, string pUnparsed);

        /// <summary>
        /// Select the icon at the given postion in either the main zone or the current task
        /// </summary>
        /// <param name="fromMainTaskZone">whether the index is based on the main zone icons (from left to right) or the current task icons (from left to right)</param>
        /// <param name="index">The icon index, 0 corresponds to the leftmost icon.</param>
        /// <param name="shiftKeyPressed">whether to keep an already selected icon selected instead of deselecting it.</param>
        /// <returns>Technically an int.  Don't bother with the return value.</returns>
        int ActivateTaskDialogItemByPosition([MarshalAs(UnmanagedType.U1)] bool fromMainTaskZone, int index, [MarshalAs(UnmanagedType.U1)] bool shiftKeyPressed);

        /// <summary>
        /// Shows the task picker menu.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int ShowTaskPickerMenu();

        /// <summary>
        /// Activates the previous task.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int ActivatePreviousTask();

        /// <summary>
        /// Activates the next task.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int ActivateNextTask();

        /// <summary>
        /// Shows the task children picker menu.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int ShowTaskChildrenPickerMenu();

        /// <summary>
        /// Shows the main task children picker menu.
        /// </summary>
        /// <returns>System.Int32.</returns>
        int ShowMainTaskChildrenPickerMenu();

        /// <summary>
        /// Swaps the CMD.
        /// </summary>
        /// <param name="oldCmd">The old CMD.</param>
        /// <param name="oldTask">The old task.</param>
        /// <param name="newCmd">The new CMD.</param>
        /// <param name="newTask">The new task.</param>
        void SwapCmd(uint oldCmd, string oldTask, uint newCmd, string newTask);

        /// <summary>
        /// Reloads the dialog.
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        void ReloadDialog(int taskNavigationPresentation);

        /// <summary>
        /// Re loads the main task toolbox.
        /// </summary>
        /// <param name="taskNavigationPresentation">The task navigation presentation.</param>
        void ReLoadMainTaskToolbox(int taskNavigationPresentation);
        }
    }
