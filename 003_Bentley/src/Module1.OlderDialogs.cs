/*
 * Static bridge methods let native dialog code, which passes raw pointers to dialogs, user
 * preferences and globals blocks, reach managed services: UMDialogManager.Provider for docking and
 * auto-hide of WinForms dialogs, UMTaskNavigation.Provider for the task navigation dialog,
 * NamedTools.Provider, and ViewAttributesDialogManager.Provider. Most wrappers test for a null
 * provider and return a fallback code instead; that code is 1, 0 or 32768 depending on the method.
 * Native WinForms items keep a GCHandle, stored as a 32-bit int at byte offset 328; the wf_ and
 * it_ helpers allocate, copy, resolve and free it. The two initializers create a provider and
 * calloc a native globals block, and later methods read fields at fixed offsets in that block.
 * MicroStationDLLs_Attach runs the managed start-up sequence and reports failure as false.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Bentley.MicroStation;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.DotNetShim;

internal partial class Module1
{
	/// <summary>
	/// The dialog pointer, cast to IntPtr, is the key the provider uses to find the form; with no
	/// provider this returns 1 rather than 0.
	/// </summary>
	internal unsafe static int mdlDialog_focusWinForm(guidialog* gdP)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = UMDialogManager.Provider.FocusForm((IntPtr)gdP);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// The provider's bool becomes 1 or 0, and a missing provider reads as 0; the tabbed and active
	/// queries below follow the same pattern.
	/// </summary>
	internal unsafe static int mdlDialog_isWinFormVisible(guidialog* gdP)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = (UMDialogManager.Provider.IsFormVisible((IntPtr)gdP) ? 1 : 0);
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static int mdlDialog_isWinFormTabbed(guidialog* gdP)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = (UMDialogManager.Provider.IsFormTabbed((IntPtr)gdP) ? 1 : 0);
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static int mdlDialog_isWinFormActive(guidialog* gdP)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = (UMDialogManager.Provider.IsFormActive((IntPtr)gdP) ? 1 : 0);
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static int mdlDialog_autoHideExpand(guidialog* gdP, _bsiRect* nativeRectP)
	{
		// Bit 8192 of the int at byte offset 332 of gdG gates the call; when it is clear, 32768 is
		// returned and the provider is never contacted.
		if ((*(int*)((byte*)gdG + 332) & 8192) == 0)
		{
			return 32768;
		}
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			Rectangle exclusionRectangle = Rectangle.Empty;
			// A null rectangle pointer leaves Rectangle.Empty. Otherwise the first two ints become
			// x and y, and mdlDialog_rectWidth and mdlDialog_rectHeight give the size.
			if (null != nativeRectP)
			{
				exclusionRectangle = new Rectangle(*(int*)nativeRectP, *((int*)nativeRectP + 1), mdlDialog_rectWidth(nativeRectP), mdlDialog_rectHeight(nativeRectP));
			}
			result = UMDialogManager.Provider.AutoHideExpand((IntPtr)gdP, exclusionRectangle);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Collapse, pin and unpin all forward straight to the provider and return 1 when it is absent.
	/// </summary>
	internal unsafe static int mdlDialog_autoHideCollapse(guidialog* gdP)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = UMDialogManager.Provider.AutoHideCollapse((IntPtr)gdP);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static int mdlDialog_autoHidePin(guidialog* gdP)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = UMDialogManager.Provider.AutoHidePin((IntPtr)gdP);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static int mdlDialog_autoHideUnpin(guidialog* gdP)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = UMDialogManager.Provider.AutoHideUnpin((IntPtr)gdP);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// On success the size is written as two consecutive ints, width then height. With no provider
	/// the output is left untouched, so callers must check for 1 before reading it.
	/// </summary>
	internal unsafe static int mdlDialog_getFloatingSize(guidialog* gdP, _point2d* nativeFloatingSize)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			Size floatingSize = default(Size);
			floatingSize = UMDialogManager.Provider.GetFloatingSize((IntPtr)gdP);
			*(int*)nativeFloatingSize = floatingSize.Width;
			*((int*)nativeFloatingSize + 1) = floatingSize.Height;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// This setter and the two after it return 32768 without a provider, unlike the 1 used by the
	/// auto-hide calls.
	/// </summary>
	internal unsafe static int mdlDialog_setNETDockingMinimumSize(guidialog* gdP, int width, int height)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = UMDialogManager.Provider.SetMinimumSize((IntPtr)gdP, width, height);
		}
		else
		{
			result = 32768;
		}
		return result;
	}

	internal unsafe static int mdlDialog_setNETDockingUndockable(guidialog* gdP, int undockable)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = UMDialogManager.Provider.SetUndockable((IntPtr)gdP, undockable);
		}
		else
		{
			result = 32768;
		}
		return result;
	}

	internal unsafe static int mdlDialog_setNETDockingCanAutoHide(guidialog* gdP, int canAutoHide)
	{
		int result = 0;
		if (null != UMDialogManager.Provider)
		{
			result = UMDialogManager.Provider.SetCanAutoHide((IntPtr)gdP, canAutoHide);
		}
		else
		{
			result = 32768;
		}
		return result;
	}

	/// <summary>
	/// x ^= (b ^ x) &amp; 1 copies bit 0 of bDragging into bit 0 of the first global int and leaves
	/// the other bits alone. For example, x=6 with b=1 gives (7&amp;1)=1, so x becomes 7. Only bit
	/// 0 of bDragging counts, so passing 2 clears the flag.
	/// </summary>
	internal unsafe static void mdlDialog_setNETDockableDragging(int bDragging)
	{
		if (null != managedGlobals)
		{
			guimanagedglobals* ptr = managedGlobals;
			*(int*)ptr ^= (bDragging ^ *(int*)managedGlobals) & 1;
		}
	}

	/// <summary>
	/// Reads back bit 0 written by mdlDialog_setNETDockableDragging; returns 0 when the managed
	/// globals are not allocated.
	/// </summary>
	internal unsafe static int mdlDialog_isNETDockableDragging()
	{
		int result = 0;
		if (null != managedGlobals)
		{
			result = *(int*)managedGlobals & 1;
		}
		return result;
	}

	internal static void guiDialog_saveGroupPanelSettings()
	{
		Bentley.UI.Controls.WinForms.GroupPanel.PersistentSettingsManager.ConfigureInstance((string)null);
	}

	/// <summary>
	/// The provider instance is created first; then one 4-byte element is allocated with
	/// guiDialog_mdlCalloc and published through taskNavigationGlobals.
	/// </summary>
	internal unsafe static void guiDialog_initializeManagedTaskNavigation()
	{
		UMTaskNavigation.CreateInstance();
		guitasknavigationglobals* ptr = (guitasknavigationglobals*)guiDialog_mdlCalloc(1, 4);
		taskNavigationGlobals = ptr;
	}

	internal unsafe static int mdlDialog_isTaskNavigationDialogOpen()
	{
		int result = 0;
		guidialog* ptr;
		// The ushort at byte offset 1436 of the user preferences selects the mode. With 1 the
		// managed provider is asked; with 0 the native dialog with id -609 must exist and be
		// visible. Any other value yields 0.
		switch (*(ushort*)((byte*)userPrefsP + 1436))
		{
		case 1:
			if (null != UMTaskNavigation.Provider)
			{
				result = UMTaskNavigation.Provider.IsDialogOpen();
			}
			break;
		case 0:
			ptr = mdlDialog_find(-609, 0);
			if (null != ptr && 0 != mdlWindow_isVisible((mswindow*)ptr))
			{
				result = 1;
			}
			break;
		}
		return result;
	}

	internal unsafe static int mdlDialog_getTaskNavigationModePref()
	{
		return *(ushort*)((byte*)userPrefsP + 1436);
	}

	/// <summary>
	/// Focus can only be reported in mode 1 with a provider present; every other case returns 0.
	/// </summary>
	internal unsafe static int mdlDialog_isTaskNavigationDialogFocused()
	{
		int result = 0;
		if (1 == *(ushort*)((byte*)userPrefsP + 1436) && null != UMTaskNavigation.Provider)
		{
			result = UMTaskNavigation.Provider.IsDialogFocused();
		}
		return result;
	}

	internal static int mdlDialog_refreshTaskNavigationDialog()
	{
		int result = 0;
		if (null != UMTaskNavigation.Provider)
		{
			result = UMTaskNavigation.Provider.RefreshDialog();
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Unlike refresh, reload ignores any provider outcome and reports 0 whenever a provider
	/// exists.
	/// </summary>
	internal static int mdlDialog_reloadTaskNavigationDialog()
	{
		int result = 0;
		if (null != UMTaskNavigation.Provider)
		{
			UMTaskNavigation.Provider.ReloadDialog();
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal static int mdlDialog_reloadMainTaskFromNavigationDialog()
	{
		int result = 0;
		if (null != UMTaskNavigation.Provider)
		{
			UMTaskNavigation.Provider.ReLoadMainTaskToolbox();
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Builds two 19-entry key tables from signed-byte scan codes stored at user-preference offsets
	/// 1314 and 1274. The 1314 table is passed first.
	/// </summary>
	internal unsafe static int mdlDialog_pushTaskNavigationScanCodes()
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		int[] array = new int[19];
		int[] array2 = new int[19];
		int num = 0;
		do
		{
			// Each scan code is looked up with second argument 0, then retried with 1 if that
			// lookup gives 0; the entry stays 0 if both fail.
			array[num] = mdlDialog_getKeystrokeFromScanCode(*((sbyte*)userPrefsP + 1314 + num), 0);
			if (0 == array[num])
			{
				array[num] = mdlDialog_getKeystrokeFromScanCode(*((sbyte*)userPrefsP + 1314 + num), 1);
			}
			array2[num] = mdlDialog_getKeystrokeFromScanCode(*((sbyte*)userPrefsP + 1274 + num), 0);
			if (0 == array2[num])
			{
				array2[num] = mdlDialog_getKeystrokeFromScanCode(*((sbyte*)userPrefsP + 1274 + num), 1);
			}
			num++;
		}
		while (num < 19);
		return UMTaskNavigation.Provider.PushTaskNavigationKeyCodes(array, array2);
	}

	internal static int mdlDialog_clearTaskNavigationScanCodes()
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		// Passing null for both tables is how the key codes are cleared on the provider side.
		return UMTaskNavigation.Provider.PushTaskNavigationKeyCodes(null, null);
	}

	internal static int mdlDialog_activateTaskDialogItemByPosition(int fromMainZone, int position, int bShift)
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		// The int flags become bools, with any nonzero value meaning true.
		return UMTaskNavigation.Provider.ActivateTaskDialogItemByPosition(fromMainZone != 0, position, bShift != 0);
	}

	internal unsafe static int mdlDialog_setTaskNavigationPathFromNative(char* pPath)
	{
		int result = 0;
		if (null != UMTaskNavigation.Provider)
		{
			// pPath must be a null-terminated UTF-16 string; the string constructor reads up to
			// the terminator.
			string path = new string(pPath);
			result = UMTaskNavigation.Provider.SetPath(path);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static int mdlDialog_getTaskNavigationIconSize()
	{
		// The icon size comes from the ushort at preference offset 1438. The setter below only
		// informs the provider and never writes this field.
		return *(ushort*)((byte*)userPrefsP + 1438);
	}

	internal static int mdlDialog_setTaskNavigationIconSize(int iconSize)
	{
		int result = 0;
		if (null != UMTaskNavigation.Provider)
		{
			result = UMTaskNavigation.Provider.SetIconSize(iconSize);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal static int mdlDialog_setTaskNavigationShowMain(int bShowInDialog)
	{
		int result = 0;
		if (null != UMTaskNavigation.Provider)
		{
			result = UMTaskNavigation.Provider.SetShowMain(bShowInDialog);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal static int mdlDialog_setShowNavToolsInTaskNavigation(int bShow)
	{
		if (null != UMTaskNavigation.Provider)
		{
			// The byte cast and comparison reduce to bShow != 0.
			return UMTaskNavigation.Provider.SetShowNavigationTools((byte)((bShow != 0) ? 1 : 0) != 0);
		}
		return 1;
	}

	internal unsafe static int mdlDialog_taskNavigationSelectIconsByCmd(uint commandNumber, sbyte* taskIdP, int selectType, sbyte* unparsedP)
	{
		int result = 0;
		if (null != UMTaskNavigation.Provider)
		{
			// Both sbyte pointers must be null-terminated; the String(sbyte*) constructor decodes
			// them with the system default encoding.
			string taskId = new string(taskIdP);
			string terminationKeyCodeList = new string(unparsedP);
			result = UMTaskNavigation.Provider.SelectIconsByCmd(commandNumber, taskId, selectType, terminationKeyCodeList);
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// These picker and task-stepping calls forward directly and return 1 without a provider.
	/// </summary>
	internal static int mdlDialog_showTaskDialogTaskPickerMenu()
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		return UMTaskNavigation.Provider.ShowTaskPickerMenu();
	}

	internal static int mdlDialog_activateTaskDialogPreviousTask()
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		return UMTaskNavigation.Provider.ActivatePreviousTask();
	}

	internal static int mdlDialog_activateTaskDialogNextTask()
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		return UMTaskNavigation.Provider.ActivateNextTask();
	}

	internal static int mdlDialog_showTaskDialogTaskChildrenPickerMenu()
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		return UMTaskNavigation.Provider.ShowTaskChildrenPickerMenu();
	}

	internal static int mdlDialog_showTaskDialogMainTaskChildrenPickerMenu()
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		return UMTaskNavigation.Provider.ShowMainTaskChildrenPickerMenu();
	}

	internal unsafe static int mdlDialog_swapCmdInTaskDialog(int* pOldCmd, sbyte* pOldTask, uint newCmd, sbyte* pNewTask)
	{
		if (null == UMTaskNavigation.Provider)
		{
			return 1;
		}
		string task = new string(pOldTask);
		string task2 = new string(pNewTask);
		// The old command is read through the pointer as an int and reinterpreted as uint. Nothing
		// is written back through pOldCmd, and the provider's outcome is not returned: success is
		// always 0.
		uint oldCommand = (uint)(*pOldCmd);
		UMTaskNavigation.Provider.SwapCmd(oldCommand, task, newCmd, task2);
		return 0;
	}

	internal unsafe static void mdlDialog_initializeNamedTools()
	{
		NamedTools.CreateInstance();
		// A 36-byte block is allocated. The int at offset 12 gates
		// mdlDialog_templateAssociationChanged, and the int at offset 16 holds the template
		// association flag.
		namedtoolsglobals* ptr = (namedtoolsglobals*)guiDialog_mdlCalloc(1, 36);
		namedToolsGlobals = ptr;
	}

	internal unsafe static int mdlDialog_templateAssociationChanged(int bValue)
	{
		// namedToolsGlobals is dereferenced without a null check, so
		// mdlDialog_initializeNamedTools must have run first. A zero at offset 12 short-circuits
		// to 1.
		if (0 == *(int*)((byte*)namedToolsGlobals + 12))
		{
			return 1;
		}
		if (null != NamedTools.Provider)
		{
			return NamedTools.Provider.TemplateAssociationChanged(bValue != 0);
		}
		return 1;
	}

	internal unsafe static void mdlDialog_loadSaveCustomizeSettings()
	{
		LoadSaveCustomizeSettings(GetCustomizeSettings(g_currSettings));
	}

	internal unsafe static void mdlDialog_setTemplateAssociation(int bValue)
	{
		// The write is skipped when the block is not allocated, so the flag is simply not recorded
		// before initialization.
		if (null != namedToolsGlobals)
		{
			*(int*)((byte*)namedToolsGlobals + 16) = bValue;
		}
	}

	internal unsafe static int mdlDialog_isTemplateAssociation()
	{
		int result = 0;
		if (null != namedToolsGlobals)
		{
			result = *(int*)((byte*)namedToolsGlobals + 16);
		}
		return result;
	}

	internal unsafe static System.Windows.Forms.Control wf_GetControl(DItem_WinFormsControl* wfCtrlP)
	{
		// The int at offset 328 is turned back into a GCHandle. The `as` cast yields null when the
		// target is not a Control, and each interface accessor below does the same for its own
		// interface.
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as System.Windows.Forms.Control;
	}

	internal unsafe static IDialogManagerControlValue wf_GetControlValueInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlValue;
	}

	internal unsafe static IDialogManagerControlFocus wf_GetControlFocusInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlFocus;
	}

	internal unsafe static IDialogManagerControlMouse wf_GetControlMouseInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlMouse;
	}

	internal unsafe static IDialogManagerControlKeyboard wf_GetControlKeyboardInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlKeyboard;
	}

	internal unsafe static IDialogManagerControlTabs wf_GetControlTabsInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlTabs;
	}

	internal unsafe static IDialogManagerControlDragDrop wf_GetControlDragDropInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlDragDrop;
	}

	internal unsafe static IDialogManagerControlUser wf_GetControlUserInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlUser;
	}

	internal unsafe static IDialogManagerControlSystem wf_GetControlSystemInterface(DItem_WinFormsControl* wfCtrlP)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)wfCtrlP + 328));
		GCHandle gCHandle = (GCHandle)value;
		return gCHandle.Target as IDialogManagerControlSystem;
	}

	internal unsafe static void wf_EnableControl(DItem_WinFormsControl* wfCtrlP, int enabled)
	{
		// The int at offset 68 of the item is used as an address, and 48 is added to reach the
		// attribute word, where bit 4 (value 16) holds the enabled state. The comparison uses
		// (ushort)enabled, so only 0 and 1 can match the stored bit.
		int* attributesP = (int*)(*(int*)((byte*)wfCtrlP + 68) + 48);
		uint num = (uint)(*attributesP);
		if ((num >> 4 & 1u) != (ushort)enabled)
		{
			*attributesP = ((enabled << 4) ^ (int)num) & 16 ^ (int)num;
			wf_InvalidateControl(0, wfCtrlP, 1);
		}
	}

	internal unsafe static void wf_ProcessMessage(dialogitemmessage* dimP)
	{
		*(int*)dimP = 0;
		// The result field is zeroed before dispatch so that wf_HandleMessage starts from a
		// cleared state.
		wf_HandleMessage(dimP);
		if (*(int*)dimP != 0 && *(int*)((byte*)dimP + 32) != 0)
		{
			*(int*)dimP = 1;
		}
		else
		{
			*(int*)dimP = 1;
		}
	}

	internal unsafe static void wf_onGotFocus(object sender, EventArgs e)
	{
		// Senders that no native item hosts are ignored. For a hosted sender, the root is found
		// from the int at offset 64, and the item is made its focused child.
		DItem_WinFormsControl* item = wf_GetHost(sender);
		if (null != item)
		{
			mdlDialog_rItemChildFocusSetWType(mdlDialog_rItemRootGet(*(int*)((byte*)item + 64)), (rawitemhdr*)item, 0, 3);
		}
	}

	internal unsafe static DItem_WinFormsControl* DItem_AllocateManagedHandle(DItem_WinFormsControl* itemItP)
	{
		it* refHandlePtr = (it*)((byte*)itemItP + 328);
		// The handle starts with a null target so that it_CopyManagedHandle can later retarget it
		// in place. The same pointer is returned for chaining.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)refHandlePtr = (int)intPtr.ToPointer();
		return itemItP;
	}

	internal unsafe static it* it_CopyManagedHandle(it* dstHandlePtr, it* srcHandlePtr)
	{
		// The destination must already hold an allocated handle; afterwards both slots reference
		// the same control. The cast throws InvalidCastException if the source target is a
		// non-control object.
		IDialogManagerControl target = (IDialogManagerControl)GCHandle.FromIntPtr(new IntPtr(*(int*)srcHandlePtr)).Target;
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)dstHandlePtr);
		gCHandle.Target = target;
		return dstHandlePtr;
	}

	internal unsafe static it* it_AllocateManagedHandle(it* refHandlePtr, IDialogManagerControl idmControl)
	{
		// This normal handle keeps idmControl alive until it_FreeManagedHandle releases it.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(idmControl);
		*(int*)refHandlePtr = (int)intPtr.ToPointer();
		return refHandlePtr;
	}

	/// <summary>
	/// Freeing a slot already reset to 0 makes Free throw InvalidOperationException, since the zero
	/// handle is unallocated.
	/// </summary>
	internal unsafe static void it_FreeManagedHandle(it* refHandlePtr)
	{
		((GCHandle)new IntPtr(*(int*)refHandlePtr)).Free();
		*(int*)refHandlePtr = 0;
	}

	/// <summary>
	/// The slot is read the same way as in the it_ helpers, even though it is typed iu*.
	/// </summary>
	internal unsafe static IDialogManagerControl it_ManagedInstance(iu* refHandlePtr)
	{
		return (IDialogManagerControl)GCHandle.FromIntPtr(new IntPtr(*(int*)refHandlePtr)).Target;
	}

	internal unsafe static void DeleteCaret(Bentley.Ustn.Text.Caret* pointer)
	{
		delete((void*)pointer);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool mdlDialog_showVADDialog(Bentley.Ustn.VADEditingContext* editingContext)
	{
		// Without a provider this returns false before the editing context is touched. Otherwise
		// the context is initialized from native data first, and the modal dialog's result is
		// returned.
		IViewAttributesDialog provider = ViewAttributesDialogManager.Provider;
		if (null == provider)
		{
			return false;
		}
		VADEditingContext_InitializeFromNative(editingContext, true);
		return provider.ShowModalDialog(editingContext);
	}

	internal static string SearchDomainForECObjectsAssembly()
	{
		// Assemblies are scanned in the order GetAssemblies reports them. The first FullName
		// beginning with "ustation," wins, and null is returned when none matches.
		IEnumerator enumerator = AppDomain.CurrentDomain.GetAssemblies().GetEnumerator();
		if (enumerator.MoveNext())
		{
			string text;
			while (true)
			{
				text = ((Assembly)enumerator.Current).FullName;
				if (!text.StartsWith("ustation,"))
				{
					if (enumerator.MoveNext())
					{
						continue;
					}
					break;
				}
				return text;
			}
		}
		return null;
	}

	internal static void MicroStationDLLs_AttachInternal()
	{
		// The found name, possibly null, is pinned in a GCHandle whose int value goes to
		// cookieHandle before the load handler is installed. Reading AppManager.Instance at the
		// end only forces its getter to run.
		cookieHandle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(SearchDomainForECObjectsAssembly()));
		InitializeDllLoadHandler();
		Launcher.InitializePrimordialAppDomain();
		_ = AppManager.Instance;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool MicroStationDLLs_Attach()
	{
		// Any exception is reduced to its message on the console plus a false return; steps
		// already completed are not undone.
		try
		{
			MicroStationDLLs_AttachInternal();
			return true;
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
			return false;
		}
	}

	/// <summary>
	/// No work is done here; the method always returns 1.
	/// </summary>
	internal static int MicroStationDLLs_Terminate()
	{
		return 1;
	}
}
