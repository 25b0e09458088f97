/*
 * The provider interfaces the older generation's holders in Interop.cs and ViewAttributesDialogManager
 * keep: the .NET docking dialog manager, the task navigation dialog, the named tools' template manager
 * and the view attributes dialog. Their members are the ones the native entry points in Module1 call.
 */
using System;
using System.Drawing;

namespace Bentley.Internal.MicroStation
{
	/// <summary>
	/// Every dialog-specific member takes the native dialog handle as an IntPtr.
	/// </summary>
	public interface IDialogManager
	{
		int FocusForm (IntPtr dialog);
		bool IsFormVisible (IntPtr dialog);
		bool IsFormTabbed (IntPtr dialog);
		bool IsFormActive (IntPtr dialog);
		/// <summary>
		/// These four members move a dialog through auto-hide: expand, collapse, pin and unpin.
		/// Expand also takes a rectangle.
		/// </summary>
		int AutoHideExpand (IntPtr dialog, Rectangle exclusionRectangle);
		int AutoHideCollapse (IntPtr dialog);
		int AutoHidePin (IntPtr dialog);
		int AutoHideUnpin (IntPtr dialog);
		Size GetFloatingSize (IntPtr dialog);
		int SetMinimumSize (IntPtr dialog, int width, int height);
		int SetUndockable (IntPtr dialog, int undockable);
		int SetCanAutoHide (IntPtr dialog, int canAutoHide);
		/// <summary>
		/// From here down to SaveDockingSystem and StopDockingSystem, the members act on the whole
		/// docking system and take no dialog.
		/// </summary>
		int StartDockingSystem ();
		int RefreshDockingSystem ();
		int RedrawDockedDialogs ();
		int SaveDockingSystem ();
		int StopDockingSystem ();
		/// <summary>
		/// The display and cache names arrive as raw pointers, not strings, so the implementer has
		/// to read them itself.
		/// </summary>
		int LoadDialogIntoDockingSystem (IntPtr dialog, dockposition position, IntPtr displayName, IntPtr cacheName);
		int SelectDockingSystemTabs ();
		int InactivateZoneInDockingSystem ();
		IntPtr GetParentWindow (IntPtr dialog);
		int ResetParentScrollOffset (IntPtr dialog);
		int GetNETDockedExtents (IntPtr dialog);
		int ShowForm (IntPtr dialog);
		int HideForm (IntPtr dialog);
		int CloseForm (IntPtr dialog);
	}

	public interface ITaskNavigation
	{
		int IsDialogOpen ();
		int IsDialogFocused ();
		int RefreshDialog ();
		void ReloadDialog ();
		void ReLoadMainTaskToolbox ();
		/// <summary>
		/// Takes two separate key-code arrays, one for the task zone and one for the main task
		/// zone.
		/// </summary>
		int PushTaskNavigationKeyCodes (int[] taskKeyCodes, int[] mainKeyCodes);
		/// <summary>
		/// fromMainTaskZone picks which zone position counts in.
		/// </summary>
		int ActivateTaskDialogItemByPosition (bool fromMainTaskZone, int position, bool shiftKeyPressed);
		int SetPath (string path);
		int SetIconSize (int iconSize);
		/// <summary>
		/// The flag here is an int, while SetShowNavigationTools takes a bool.
		/// </summary>
		int SetShowMain (int bShow);
		int SetShowNavigationTools (bool shouldBeVisible);
		int SelectIconsByCmd (uint commandNumber, string taskId, int selectType, string unparsed);
		int ShowTaskPickerMenu ();
		int ActivatePreviousTask ();
		int ActivateNextTask ();
		int ShowTaskChildrenPickerMenu ();
		int ShowMainTaskChildrenPickerMenu ();
		/// <summary>
		/// Each command number travels with its task id: old with old, new with new.
		/// </summary>
		void SwapCmd (uint oldCmd, string oldTask, uint newCmd, string newTask);
	}

	public interface IDialogManagerToTemplateManager
	{
		int TemplateAssociationChanged (bool templateAssociation);
	}

	/// <summary>
	/// The interface is declared unsafe because its member takes a pointer to a native editing
	/// context.
	/// </summary>
	public unsafe interface IViewAttributesDialog
	{
		bool ShowModalDialog (Bentley.Ustn.VADEditingContext* editingContext);
	}
}
