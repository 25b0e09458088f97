internal partial class Module1 {
    ///===========================================================================
    ///<summary>
    ///     Returns true when the drive helper reports a base url, false when it is null.
    ///</summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasNoBaseUrl() {
        System.Uri baseUrl = Bentley.Internal.MstnPlatformNET.PWDriveHelper.PWDriveHelperInstance.GetBaseUrl();
        int result;

        // The Uri equality operator is applied against a null Uri, so a null result from
        // GetBaseUrl gives 0 and any returned Uri gives 1; the int is then turned into the bool
        // that is returned.
        if (!((System.Uri)null == baseUrl)) {
            result = 1;
        }
        else {
            result = 0;
        }
        // The U1 marshalling on the return value hands native callers a single byte, 1 for true
        // and 0 for false, rather than a four-byte Windows BOOL.
        return result != 0;
    }

    internal static unsafe void ApplyRoamingProfileFlag(Bentley.MstnPlatform.RoamingProfileManager* manager, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool value) {
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsRoamingProfileEnabled(Bentley.MstnPlatform.RoamingProfileManager* manager) {
        return false;
    }

    internal static unsafe int ApplyRoamingProfileFlagStatus(Bentley.MstnPlatform.RoamingProfileManager* manager, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool value) {
        return 32768;
    }

    internal static unsafe void OnAdminSettingsChanged(Bentley.Internal.MstnPlatformNET.ManagedApplicationSettingsAdminListener* listener) {
    }

    internal static unsafe void OnAdminSettingsSaved(Bentley.Internal.MstnPlatformNET.ManagedApplicationSettingsAdminListener* listener) {
    }

    internal static unsafe void OnAdminSettingsReset(Bentley.Internal.MstnPlatformNET.ManagedApplicationSettingsAdminListener* listener) {
    }

    internal static unsafe void OnUserSettingsChanged(Bentley.Internal.MstnPlatformNET.ManagedApplicationSettingsUserListener* listener) {
    }

    internal static unsafe void OnUserSettingsSaved(Bentley.Internal.MstnPlatformNET.ManagedApplicationSettingsUserListener* listener) {
    }

    internal static unsafe void OnUserSettingsReset(Bentley.Internal.MstnPlatformNET.ManagedApplicationSettingsUserListener* listener) {
    }

    internal static unsafe void OnUserSettingsLoaded(Bentley.Internal.MstnPlatformNET.ManagedApplicationSettingsUserListener* listener) {
    }

    ///===========================================================================
    ///<summary>
    ///     Opens the Start Screen.
    ///</summary>
    internal static void ShowStartScreen() {
        // Forwards straight to StartScreenCore; no check is made whether the screen is already
        // open, so callers wanting to avoid a second open should ask IsStartScreenShown first.
        Bentley.Internal.MstnPlatformNET.StartScreenCore.OpenStartScreen();
    }

    ///===========================================================================
    ///<summary>
    ///     Check to see if the Start Screen is already open
    ///</summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsStartScreenShown() {
        // The answer comes from StartScreenCore unchanged and is not cached here, so each call
        // reflects the start screen's state at that moment.
        return Bentley.Internal.MstnPlatformNET.StartScreenCore.IsStartScreenOpen();
    }

    ///===========================================================================
    ///<summary>
    ///     Closes an open start screen
    ///</summary>
    internal static void HideStartScreen() {
        Bentley.Internal.MstnPlatformNET.StartScreenCore.CloseStartScreen();
    }

    internal static unsafe void DisposeRd(NativeRecord61* record) {
        // The record is reinterpreted as NativeRecord68 so that one shared deleteImpl routine
        // handles this and the three record kinds below; each of those kinds must be usable
        // through that NativeRecord68 view for the cast to be valid.
        deleteImpl((NativeRecord68*)record);
    }

    internal static unsafe void DisposeRe(NativeRecord65* record) {
        deleteImpl((NativeRecord68*)record);
    }

    internal static unsafe void DisposeRf(NativeRecord77* record) {
        deleteImpl((NativeRecord68*)record);
    }

    internal static unsafe void DisposeRg(NativeRecord71* record) {
        deleteImpl((NativeRecord68*)record);
    }

    internal static unsafe void DisposeStdRh(std.NativeContainer1* container) {
        // Container disposal follows the same pattern as the records above, viewing the container
        // through its NativeContainerBase1 type before the shared deleteImpl call.
        deleteImpl((std.NativeContainerBase1*)container);
    }

    internal static unsafe void DisposeWStringRj(NativeRecord82* record) {
        // This record and NativeRecord81 below are treated as WString values, so disposing them
        // runs destroy on the string; nothing here frees the record's own storage.
        destroy((Bentley.WString*)record);
    }

    internal static unsafe void DisposeWStringRk(NativeRecord81* record) {
        destroy((Bentley.WString*)record);
    }

    internal static unsafe void DisposeStdRl(std.NativeContainer2* container) {
        deleteImpl((std.NativeContainerBase2*)container);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanOpenWordFile(WordFileAdapter* adapter) {
        // Open and save queries for this adapter answer true for every adapter pointer; the
        // pointer is not read.
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanSaveWordFile(WordFileAdapter* adapter) {
        return true;
    }

    internal static unsafe void DisposeWordFileLink(WordFileAdapter* adapter) {
        // File-link adapters of every kind in this class are disposed the same way, by passing
        // them to unregisterFile through their FileLinkAdapter view.
        unregisterFile((Bentley.DgnPlatform.FileLinkAdapter*)adapter);
    }

    internal static unsafe void DisposeWordHeadingLink(WordHeadingLinkAdapter* adapter) {
        // Heading links are disposed through their LinkAdapter view with reportInfo, the same call
        // used for the bookmark, sheet and region links further down.
        reportInfo((Bentley.DgnPlatform.LinkAdapter*)adapter);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanLinkWordHeadingBookmark(WordHeadingBookmarkAdapter* adapter) {
        return true;
    }

    internal static unsafe void DisposeWordHeadingBookmark(WordHeadingBookmarkAdapter* adapter) {
        // Bookmark adapters are disposed by handing them to Release through their RefCountedBase
        // view rather than being deleted directly here.
        Release((Bentley.RefCountedBase*)adapter);
    }

    internal static unsafe void DisposeLinkBookmark(Bentley.DgnPlatform.LinkBookmarkAdapter* adapter) {
        Release((Bentley.RefCountedBase*)adapter);
    }

    internal static unsafe void DisposeWordBookmarkLink(WordBookmarkLinkAdapter* adapter) {
        reportInfo((Bentley.DgnPlatform.LinkAdapter*)adapter);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanOpenExcelFile(ExcelFileAdapter* adapter) {
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanSaveExcelFile(ExcelFileAdapter* adapter) {
        return true;
    }

    internal static unsafe void DisposeExcelFileLink(ExcelFileAdapter* adapter) {
        unregisterFile((Bentley.DgnPlatform.FileLinkAdapter*)adapter);
    }

    internal static unsafe void DisposeExcelSheetLink(ExcelSheetLinkAdapter* adapter) {
        reportInfo((Bentley.DgnPlatform.LinkAdapter*)adapter);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanOpenDgnFile(DgnFileAdapter* adapter) {
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanSaveDgnFile(DgnFileAdapter* adapter) {
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanLinkDgnFile(DgnFileAdapter* adapter) {
        return true;
    }

    internal static unsafe void DisposeDgnFileLink(DgnFileAdapter* adapter) {
        unregisterFile((Bentley.DgnPlatform.FileLinkAdapter*)adapter);
    }

    ///===========================================================================
    ///<summary>
    ///     Returns true if left is less than right, false if not.
    ///</summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLeafLessThan(LeafTreeLeafComparator* comparator, Bentley.DgnPlatform.DgnLinkTreeLeaf** left, Bentley.DgnPlatform.DgnLinkTreeLeaf** right) {
        // Each DgnLinkTreeLeaf** is read as a 64-bit value, so the leaf pointer itself reaches
        // CompareLeaves; a negative result means left orders first, so -1 gives true while 0 and 1
        // give false, which keeps the test strict when used to sort leaves.
        return (byte)(0 > CompareLeaves(*(long*)left, *(long*)right) ? 1 : 0) != 0;
    }

    ///===========================================================================
    ///<summary>
    ///     Returns true if left is less than right, false if not.
    ///</summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsModelLeafLessThan(ModelLinkTreeLeafComparator* comparator, Bentley.DgnPlatform.DgnLinkTreeLeaf** left, Bentley.DgnPlatform.DgnLinkTreeLeaf** right) {
        // Same strict less-than rule as IsLeafLessThan but ordered by CompareModelLeaves; for
        // example a result of 0 for two equal leaves returns false both ways, so neither is placed
        // before the other.
        return (byte)(0 > CompareModelLeaves(*(long*)left, *(long*)right) ? 1 : 0) != 0;
    }

    internal static unsafe void DisposeRn(NativeRecord59* record) {
        // This record goes through NativeRecord32 rather than the NativeRecord68 view used by the
        // other deleteImpl disposals above.
        deleteImpl((NativeRecord32*)record);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanOpenPdfFile(PDFFileAdapter* adapter) {
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanSavePdfFile(PDFFileAdapter* adapter) {
        return true;
    }

    internal static unsafe void DisposePdfFileLink(PDFFileAdapter* adapter) {
        unregisterFile((Bentley.DgnPlatform.FileLinkAdapter*)adapter);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanLinkPdfRegionBookmark(PDFRegionBookmarkAdapter* adapter) {
        return true;
    }

    internal static unsafe void DisposePdfRegionBookmark(PDFRegionBookmarkAdapter* adapter) {
        Release((Bentley.RefCountedBase*)adapter);
    }

    internal static unsafe void DisposePdfRegionBookmarkLink(PDFRegionBookmarkLinkAdapter* adapter) {
        reportInfo((Bentley.DgnPlatform.LinkAdapter*)adapter);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanOpenPrintSetFile(PrintSetFileAdapter* adapter) {
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanSavePrintSetFile(PrintSetFileAdapter* adapter) {
        // Print-set links answer true to the open query but false here, unlike the other file
        // adapters, which answer true to both.
        return false;
    }

    internal static unsafe void DisposePrintSetFileLink(PrintSetFileAdapter* adapter) {
        unregisterFile((Bentley.DgnPlatform.FileLinkAdapter*)adapter);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanOpenGenericFile(GenericFileAdapter* adapter) {
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CanSaveGenericFile(GenericFileAdapter* adapter) {
        // Generic files follow the print-set rule: they can be opened through a link but this
        // query always reports that they cannot be saved.
        return false;
    }

    internal static unsafe void DisposeGenericFileLink(GenericFileAdapter* adapter) {
        unregisterFile((Bentley.DgnPlatform.FileLinkAdapter*)adapter);
    }

    ///===========================================================================
    ///<summary>
    ///     Destroys the object and frees its memory when bit 0 of flags is set.
    ///</summary>
    internal static unsafe void* DeleteRpObject(NativeRecord55* record, uint flags) {
        // The object is always destroyed first; whether its memory is also released depends only
        // on bit 0 of flags.
        destroy(record);
        // Only bit 0 is tested, so flags of 1 or 3 free the memory while 0 or 2 leave it allocated
        // for the caller to handle after destroy has run.
        if ((flags & 1u) != 0u) {
            // The 8 passed here is the size given to delete for this record type; DeleteEoObject
            // and DeleteRcObject use the same size.
            delete((void*)record, 8ul);
        }
        // The original pointer is returned in both cases, even after its memory has been released,
        // so callers must not dereference it when bit 0 was set.
        return (void*)record;
    }

    ///===========================================================================
    ///<summary>
    ///     Destroys the object and frees its memory when bit 0 of flags is set.
    ///</summary>
    internal static unsafe void* DeleteEoObject(NativeRecord47* record, uint flags) {
        destroy(record);
        if ((flags & 1u) != 0u) {
            delete((void*)record, 8ul);
        }
        return (void*)record;
    }

    ///===========================================================================
    ///<summary>
    ///     Destroys the object and frees its memory when bit 0 of flags is set.
    ///</summary>
    internal static unsafe void* DeleteRcObject(NativeRecord57* record, uint flags) {
        destroy(record);
        if ((flags & 1u) != 0u) {
            delete((void*)record, 8ul);
        }
        return (void*)record;
    }

    ///===========================================================================
    ///<summary>
    ///     Destroys the string and frees its memory when bit 0 of flags is set.
    ///</summary>
    internal static unsafe void* DeleteWStringObject(NativeRecord82* record, uint flags) {
        // The record is destroyed as a WString, matching DisposeWStringRj for the same
        // NativeRecord82 type.
        destroy((Bentley.WString*)record);
        if ((flags & 1u) != 0u) {
            // WString records are released with a size of 16, twice the size used for the three
            // record deletes above.
            delete((void*)record, 16ul);
        }
        return (void*)record;
    }

    internal static unsafe void delete(void* pointer, void* place, c.__clr_placement_new_t tag) {
    }

    ///===========================================================================
    ///<summary>
    ///     Shows a modal dialog that allows the user to selectively override individual
    ///     view attributes of the specified editing context.
    ///</summary>
    ///<param name="editingContext"> [IN] The editing context to use.</param>
    ///<returns>
    ///     The dialog's result, or false if no dialog provider is registered.
    ///</returns>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ShowViewAttributesDialog(Bentley.MstnPlatform.VADEditingContext* editingContext) {
        // Provider is read once into a local so the null check and the later ShowModalDialog call
        // use the same dialog object.
        Bentley.Internal.MstnPlatformNET.IViewAttributesDialog dialog = Bentley.Internal.MstnPlatformNET.ViewAttributesDialogManager.Provider;

        if (null == dialog) {
            // With no provider the editing context is left untouched, because InitEditingContext
            // is reached only after this check.
            return false;
        }
        // The context is initialised before the dialog opens, so the dialog works on prepared
        // state rather than whatever the caller passed in.
        InitEditingContext(editingContext, true);
        return dialog.ShowModalDialog(editingContext);
    }

    ///===========================================================================
    ///<summary>
    ///     Initialize the UMDialogManager singleton.
    ///</summary>
    internal static unsafe void guiDialog_initializeManagedDialogManager_newer() {
        // The manager singleton is created before the native globals are allocated, so the docking
        // wrappers below can find a Provider as soon as initialization finishes.
        Bentley.Internal.MstnPlatformNET.UMDialogManager.CreateInstance();

        // One block of 4 bytes is allocated and its pointer kept in managedDialogGlobals; calling
        // this method again replaces the pointer without releasing the earlier block.
        managedDialogGlobals = (guimanagedglobals*)guiDialog_mdlCalloc(1, 4);
    }

    ///===========================================================================
    ///<summary>
    ///     The returned bool value has the following format:
    ///
    ///     true - The manager is currently active
    ///
    ///     false - The manager is not currently active
    ///</summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool guiDialog_isManagedDialogManagerActive_newer() {
        int active;

        // Being active means only that Provider is non-null; no other manager state is checked.
        if (null == Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            active = 0;
        }
        else {
            active = 1;
        }
        return (byte)active != 0;
    }

    ///===========================================================================
    ///<summary>
    ///     Starts the managed dialog docking system.
    ///</summary>
    ///<return>   The manager's status, or ERROR if there is no dialog manager.
    ///   </return>
    internal static int guiDialog_startNETDockingSystem_newer() {
        // The DPI height factor is pushed to ControlDefaults before StartDockingSystem runs, so
        // controls created while docking starts read the current factor; it is set even when no
        // manager exists.
        Bentley.UI.Controls.WinForms.ControlDefaults.DpiScaleFactor = mdlWindow_getDPIHeightFactor();

        int status;

        // Every docking wrapper below follows this shape: call through Provider when it exists,
        // otherwise return 32768 without touching the dialog.
        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            status = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider.StartDockingSystem();
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Refreshes the Docking System layout.
    ///</summary>
    internal static int mdlDialog_refreshNETDockingSystem_newer() {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            // The manager's own status is passed back to the native caller unchanged.
            status = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider.RefreshDockingSystem();
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Redraws the docked dialogs.
    ///</summary>
    internal static int mdlDialog_redrawNETDockedDialogs_newer() {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            // Returns the RedrawDockedDialogs status as is; the same 32768 fallback as the other
            // docking calls covers a missing manager.
            status = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider.RedrawDockedDialogs();
        }
        else {
            status = 32768;
        }

        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Saves the managed docking system.
    ///</summary>
    ///<return>   The manager's status, or ERROR if there is no dialog manager.
    ///   </return>
    internal static int guiDialog_saveNETDockingSystem_newer() {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            // Saving goes through the same Provider check, so a save before the manager exists
            // returns 32768 instead of throwing.
            status = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider.SaveDockingSystem();
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Shuts down the Docking System.
    ///</summary>
    internal static int guiDialog_stopNETDockingSystem_newer() {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            // Stop is not guarded by any running state; whether stopping twice is allowed is left
            // to the manager.
            status = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider.StopDockingSystem();
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Loads a dialog into the docking system at a particular position relative to the
    ///     main window.
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    ///<param name="position"> position a dialog will be docked relative to the main window.
    ///</param>
    ///<param name="pDisplayName"> the dialog's display name
    ///</param>
    ///<param name="pCacheName"> the dialog's cache name
    ///</param>
    internal static unsafe int mdlDialog_loadIntoNETDockingSystem(MSDialog* gdP, DockPosition position, char* pDisplayName, char* pCacheName) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            // Provider is read again after the null check and kept in a local for the call below.
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog, displayName;
            // The native dialog and both wide-string pointers are passed as raw IntPtr values, so
            // they must stay valid for as long as the manager uses them.
            nint cacheName = (System.IntPtr)(void*)pCacheName;

            displayName = (System.IntPtr)(void*)pDisplayName;
            dialog = (System.IntPtr)(void*)gdP;
            // DockPosition is cast to InternalDockPosition by value, so the two enums must keep
            // matching numeric values for each position.
            status = manager.LoadDialogIntoDockingSystem(dialog, (Bentley.Internal.MstnPlatformNET.InternalDockPosition)position, displayName, cacheName);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Selects the Docking System tabs.
    ///</summary>
    internal static int guiDialog_selectNETDockingSystemTabs_newer() {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            status = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider.SelectDockingSystemTabs();
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Causes the Docking System to move the focus away from Docking System controls.
    ///</summary>
    internal static int mdlDialog_inactivateZoneInNETDockingSystem_newer() {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            status = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider.InactivateZoneInDockingSystem();
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Given a MSDialog object, return the MSWindow object representing the window
    ///     in which the dialog has been hosted by the Managed Docking System, or null.
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    internal static unsafe MSWindow* mdlDialog_getNETDockingParentWindow(MSDialog* gdP) {
        nint parent;
        MSWindow* window = null;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            // This placeholder value is overwritten by GetParentWindow before it is read.
            parent = new System.IntPtr();
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            parent = manager.GetParentWindow(dialog);
            // A zero handle from the manager means the dialog has no docking host, and null is
            // returned.
            if (System.IntPtr.Zero != parent) {
                // The IntPtr from the manager is reinterpreted directly as an MSWindow pointer; no
                // lookup or check of the window's type takes place.
                window = (MSWindow*)((System.IntPtr)parent).ToPointer();
            }
        }
        return window;
    }

    ///===========================================================================
    ///<summary>
    ///     Reset the ScrollOffset for the Parent
    ///</summary>
    internal static unsafe int mdlDialog_resetNETDockingParentScrollOffset(MSDialog* gdP) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // The scroll-offset reset is done by the manager and its status returned as is.
            status = manager.ResetParentScrollOffset(dialog);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Retrieve the extents of the .NET Docking window parent (Floating or Docked).
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    internal static unsafe int mdlDialog_getNETDockedExtents(MSDialog* gdP) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // The extents are not returned through this method; only the manager's int status
            // comes back to the caller.
            status = manager.GetNETDockedExtents(dialog);
        }
        else {
            status = 32768;
        }

        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Instructs the Docking System to close the form contained therein.
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    internal static unsafe int mdlDialog_closeWinForm(MSDialog* gdP) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // Closing goes through the manager, which owns the hosted form; with no manager, 32768
            // is returned and nothing is closed.
            status = manager.CloseForm(dialog);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Focus to this dialog if it's hosted inside the Docking System.
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    internal static unsafe int mdlDialog_focusWinForm(MSDialog* gdP) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // Focus is set by the manager, which looks up the form from the raw dialog pointer.
            status = manager.FocusForm(dialog);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Test to see if this form is visible.
    ///     The returned bool value has the following format:
    ///
    ///     true - the dialog is visible
    ///
    ///     false - the dialog is not visible or there is no dialog manager
    ///
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool mdlDialog_isWinFormVisible(MSDialog* gdP) {
        bool visible;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            bool result;
            nint dialog = (System.IntPtr)(void*)gdP;
            int flag;

            // The manager's bool is rebuilt as 0 or 1 and then turned back into a bool so the byte
            // returned through U1 is always exactly 0 or 1; the tabbed and active queries below do
            // the same.
            if (!manager.IsFormVisible(dialog)) {
                flag = 0;
            }
            else {
                flag = 1;
            }
            result = flag != 0;
            visible = result;
        }
        else {
            visible = false;
        }
        return visible;
    }

    ///===========================================================================
    ///<summary>
    ///     Test to see if this form is tabbed.
    ///     The returned bool value has the following format:
    ///
    ///     true - the dialog is tabbed
    ///
    ///     false - the dialog is not tabbed or there is no dialog manager
    ///
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool mdlDialog_isWinFormTabbed(MSDialog* gdP) {
        bool tabbed;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            bool result;
            nint dialog = (System.IntPtr)(void*)gdP;
            int flag;

            if (!manager.IsFormTabbed(dialog)) {
                flag = 0;
            }
            else {
                flag = 1;
            }
            result = flag != 0;
            tabbed = result;
        }
        else {
            tabbed = false;
        }
        return tabbed;
    }

    ///===========================================================================
    ///<summary>
    ///     Test to see if this form has focus.
    ///     The returned bool value has the following format:
    ///
    ///     true - the dialog is active
    ///
    ///     false - the dialog is not active or there is no dialog manager
    ///
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool mdlDialog_isWinFormActive(MSDialog* gdP) {
        bool active;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            bool result;
            nint dialog = (System.IntPtr)(void*)gdP;
            int flag;

            if (!manager.IsFormActive(dialog)) {
                flag = 0;
            }
            else {
                flag = 1;
            }
            result = flag != 0;
            active = result;
        }
        else {
            active = false;
        }
        return active;
    }

    internal static unsafe int mdlDialog_autoHideCollapse(MSDialog* gdP) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // Collapse is forwarded like the other per-dialog calls, with 32768 when there is no
            // manager.
            status = manager.AutoHideCollapse(dialog);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///        Causes the Docking System to enforce a minimum size on the dialog.
    ///     </summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    ///<param name="width"> Minimum dialog width
    ///</param>
    ///<param name="height"> Minimum dialog height
    ///</param>
    internal static unsafe int mdlDialog_setNETDockingMinimumSize(MSDialog* gdP, int width, int height) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // Width and height are passed on unchecked, so zero or negative values reach the
            // manager as given.
            status = manager.SetMinimumSize(dialog, width, height);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///        Causes the Docking System to enforce the undockable state on
    ///        the dialog.
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    internal static unsafe int mdlDialog_setNETDockingUndockable(MSDialog* gdP, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool undockable) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // The undockable flag goes to the manager as given, so a call with false can clear a
            // state set earlier with true.
            status = manager.SetUndockable(dialog, undockable);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///        Causes the Docking System to enforce the CanAutoHide state on
    ///        the dialog.
    ///</summary>
    ///<param name="gdP"> pointer to MSDialog object
    ///</param>
    internal static unsafe int mdlDialog_setNETDockingCanAutoHide(MSDialog* gdP, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool canAutoHide) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider) {
            Bentley.Internal.MstnPlatformNET.IDialogManager manager = Bentley.Internal.MstnPlatformNET.UMDialogManager.Provider;
            nint dialog = (System.IntPtr)(void*)gdP;

            // Like SetUndockable, this forwards the caller's flag as given for the manager to
            // apply.
            status = manager.SetCanAutoHide(dialog, canAutoHide);
        }
        else {
            status = 32768;
        }
        return status;
    }

    ///===========================================================================
    ///<summary>
    ///     Configures the GroupPanel persistent settings manager without a settings path.
    ///</summary>
    internal static void guiDialog_saveGroupPanelSettings_newer() {
        // The settings manager is configured with a null path; what that means for where settings
        // are kept is up to ConfigureInstance.
        Bentley.UI.Controls.WinForms.GroupPanel.PersistentSettingsManager.ConfigureInstance((string)null);
    }

    ///===========================================================================
    ///<summary>
    ///     Initialize the UMTaskNavigation singleton.
    ///</summary>
    internal static unsafe void guiDialog_initializeManagedTaskNavigation_newer() {
        // As with the dialog manager, the navigation singleton is created first and its 4-byte
        // globals block allocated second.
        Bentley.Internal.MstnPlatformNET.UMTaskNavigation.CreateInstance();

        taskNavigationGlobals = (guitasknavigationglobals*)guiDialog_mdlCalloc(1, 4);
    }

    internal static int mdlDialog_clearTaskNavigationScanCodes_newer() {
        // Task navigation wrappers return 1 when there is no provider, rather than the 32768 used
        // by the docking wrappers.
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }
        // Passing null for both key-code arguments is the clearing request; nothing is pushed.
        return Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.PushTaskNavigationKeyCodes(null, null);
    }

    internal static int mdlDialog_activateTaskDialogItemByPosition([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool fromMainZone, int position, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool bShift) {
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }

        Bentley.Internal.MstnPlatformNET.ITaskNavigation navigation = Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider;
        int shiftFlag;

        // Both bool arguments are rebuilt as 0 or 1 before use, so any non-zero byte coming from
        // native code counts as true.
        if (!bShift) {
            shiftFlag = 0;
        }
        else {
            shiftFlag = 1;
        }
        bool mainZone;
        bool shift = shiftFlag != 0;
        int mainZoneFlag;

        if (!fromMainZone) {
            mainZoneFlag = 0;
        }
        else {
            mainZoneFlag = 1;
        }
        mainZone = mainZoneFlag != 0;
        // The arguments are passed in the order zone, position, shift, matching the manager's
        // signature; the position value is not range-checked here.
        return navigation.ActivateTaskDialogItemByPosition(mainZone, position, shift);
    }

    internal static unsafe int mdlDialog_setTaskNavigationPathFromNative_newer(char* pPath) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            // The path is copied into a managed string by reading wide characters up to the first
            // null, so pPath must point to a null-terminated string.
            string path = new string(pPath);

            status = Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.SetPath(path);
        }
        else {
            status = 1;
        }
        return status;
    }

    internal static unsafe int mdlDialog_setTaskNavigationPathFromManaged(char* pPath) {
        // The pointer goes straight to the native path command, with no provider check; the method
        // always reports 0.
        taskNavigation_setPathCommand(pPath);
        return 0;
    }

    internal static unsafe int mdlDialog_getCurrentTaskNavigationPath(char* pPath) {
        // pPath is filled by taskNavigation_getCurrentPath, so the caller must supply a buffer
        // large enough for what that function writes; 0 is always returned.
        taskNavigation_getCurrentPath(pPath);
        return 0;
    }

    internal static int mdlDialog_setTaskNavigationIconSize_newer(int iconSize) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            // The icon size is forwarded unvalidated.
            status = Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.SetIconSize(iconSize);
        }
        else {
            status = 1;
        }
        return status;
    }

    internal static int mdlDialog_setTaskNavigationShowMain([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool bShowInDialog) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            // The bool is sent to SetShowMain as an int, 1 for true and 0 for false.
            status = Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.SetShowMain(bShowInDialog ? 1 : 0);
        }
        else {
            status = 1;
        }
        return status;
    }

    internal static int mdlDialog_setShowNavToolsInTaskNavigation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool bShow) {
        if (null != Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            Bentley.Internal.MstnPlatformNET.ITaskNavigation navigation = Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider;
            byte flag;

            if (!bShow) {
                flag = 0;
            }
            else {
                flag = 1;
            }
            byte show = flag;

            // The flag is rebuilt as a byte and compared with zero, so the manager receives a
            // strict true or false.
            return navigation.SetShowNavigationTools(show != 0);
        }
        return 1;
    }

    internal static unsafe int mdlDialog_taskNavigationSelectIconsByCmd(ulong commandNumber, char* taskIdP, IconCmdSelectType selectType, char* unparsedP) {
        int status;

        if (null != Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            string unparsed;
            // Both the task id and the unparsed text are copied from null-terminated wide strings,
            // so neither pointer may be invalid when a provider exists.
            string taskId = new string(taskIdP);

            unparsed = new string(unparsedP);
            // IconCmdSelectType is passed as its underlying int, so the manager reads the same
            // numeric values the native enum uses.
            status = Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.SelectIconsByCmd(commandNumber, taskId, (int)selectType, unparsed);
        }
        else {
            status = 1;
        }
        return status;
    }

    internal static int mdlDialog_showTaskDialogTaskPickerMenu_newer() {
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }
        // The picker menu is shown by the provider, and its status is returned directly.
        return Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.ShowTaskPickerMenu();
    }

    internal static int mdlDialog_activateTaskDialogPreviousTask_newer() {
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }
        // Previous and next task navigation each forward to a single provider call.
        return Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.ActivatePreviousTask();
    }

    internal static int mdlDialog_activateTaskDialogNextTask_newer() {
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }
        return Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.ActivateNextTask();
    }

    internal static int mdlDialog_showTaskDialogTaskChildrenPickerMenu_newer() {
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }
        // The children picker here and the main-task children picker below differ only in which
        // provider method they call.
        return Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.ShowTaskChildrenPickerMenu();
    }

    internal static int mdlDialog_showTaskDialogMainTaskChildrenPickerMenu_newer() {
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }
        return Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.ShowMainTaskChildrenPickerMenu();
    }

    internal static unsafe int mdlDialog_swapCmdInTaskDialog_newer(int* pOldCmd, sbyte* pOldTask, uint newCmd, sbyte* pNewTask) {
        if (null == Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider) {
            return 1;
        }

        string newTask, oldTask;
        // The old command is read through the pointer and reinterpreted as unsigned, so an int of
        // -1 arrives as 4294967295.
        uint oldCmd = (uint)(*pOldCmd);

        // Both task names are read as 8-bit null-terminated text through string's sbyte*
        // constructor, unlike the wide-character strings used by the other task calls.
        oldTask = new string(pOldTask);

        newTask = new string(pNewTask);
        Bentley.Internal.MstnPlatformNET.UMTaskNavigation.Provider.SwapCmd(oldCmd, oldTask, newCmd, newTask);
        // Once a provider exists, 0 is returned whatever SwapCmd did.
        return 0;
    }

    [System.Security.SecuritySafeCritical()]
    internal static unsafe Telerik.WinControls.UI.RadButtonElement GetButtonFromHandle(msclr.ButtonElementRoot* handle) {
        nint pointer;

        // The first 8 bytes of the handle hold a GCHandle stored as a 64-bit value by
        // AllocateButtonHandle.
        pointer = new System.IntPtr(*(long*)handle);

        // Converting an IntPtr of zero to a GCHandle throws InvalidOperationException, so this
        // fails on a handle that FreeButtonHandle has already cleared.
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        // A handle whose target was never set returns null; a target of any other type makes the
        // cast throw InvalidCastException.
        return (Telerik.WinControls.UI.RadButtonElement)gcHandle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe msclr.ButtonElementRoot* SetButtonHandleTarget(msclr.ButtonElementRoot* handle, Telerik.WinControls.UI.RadButtonElement button) {
        nint pointer;

        // Reads the same stored GCHandle value as GetButtonFromHandle; the handle must have come
        // from AllocateButtonHandle.
        pointer = new System.IntPtr(*(long*)handle);

        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        // Setting Target on this local GCHandle changes the shared handle entry, so later
        // GetButtonFromHandle calls on the same slot see this button.
        gcHandle.Target = button;
        // The same handle pointer is returned so that allocation and target setting can be
        // chained.
        return handle;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeButtonHandle(msclr.ButtonElementRoot* handle) {
        nint pointer;

        pointer = new System.IntPtr(*(long*)handle);

        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        // The GCHandle is released, and the slot is then zeroed so that any later get, set or
        // second free fails at the conversion instead of using a released handle.
        gcHandle.Free();
        *(long*)handle = 0;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe msclr.ButtonElementRoot* AllocateButtonHandle(msclr.ButtonElementRoot* handle) {
        System.IntPtr pointer;

        // A normal GCHandle is allocated with a null target; once SetButtonHandleTarget stores a
        // button in it, that button stays reachable until FreeButtonHandle runs.
        pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((System.Object)null);

        *(long*)handle = (long)(void*)pointer;
        return handle;
    }

    [System.Security.SecuritySafeCritical()]
    internal static unsafe ButtonElement* CreateButtonElement() {
        // 560 bytes are requested for the native button before construction; this matches the size
        // used if it must be freed below.
        ButtonElementImpl* native = (ButtonElementImpl*)@new(560ul);
        bool cleanup0 = false;
        ButtonElementImpl* result;
        try {
            // If the allocation returned null, the constructor is skipped and null is returned to
            // the caller.
            if (native != null) {
                result = ConstructButtonElementImpl(native);
            }
            else {
                result = null;
            }
            // The cleanup flag is set only after construction returns, so an exception thrown by
            // ConstructButtonElementImpl leaves it false.
            cleanup0 = true;
        }
        finally {
            if (!cleanup0) {
                // On that exception path the raw block is freed with the same 560 bytes and the
                // exception keeps propagating; on success the caller owns the object.
                delete((void*)native, 560ul);
            }
        }
        // The implementation pointer is handed back as its ButtonElement view.
        return (ButtonElement*)result;
    }

    [System.Security.SecuritySafeCritical()]
    internal static unsafe LabelElement* CreateLabelElement() {
        // Label creation follows the same allocate, construct and free-on-throw pattern as
        // CreateButtonElement, using 544 bytes.
        LabelElementImpl* native = (LabelElementImpl*)@new(544ul);
        bool cleanup0 = false;
        LabelElementImpl* result;
        try {
            if (native != null) {
                result = ConstructLabelElementImpl(native);
            }
            else {
                result = null;
            }
            cleanup0 = true;
        }
        finally {
            if (!cleanup0) {
                // Only memory whose construction threw is freed here; a successfully constructed
                // label is returned to the caller.
                delete((void*)native, 544ul);
            }
        }
        return (LabelElement*)result;
    }

    internal static unsafe void DisposeSp(Bentley.MstnPlatformNET.SyncTokenHolder* holder) {
        // The holder is viewed as a SyncToken, the same slot layout GetHwndSourceFromHandle reads,
        // and passed to FreeHandleSlot.
        FreeHandleSlot((SyncToken*)holder);
    }

    internal static unsafe void DisposeSu(NativeRecord66* record) {
        // These three records are destroyed through their NativeRecord69 view; no delete follows,
        // so this method does not release their storage.
        destroy((NativeRecord69*)record);
    }

    internal static unsafe void DisposeSv(NativeRecord78* record) {
        destroy((NativeRecord69*)record);
    }

    internal static unsafe void DisposeSw(NativeRecord72* record) {
        destroy((NativeRecord69*)record);
    }

    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Windows.Interop.HwndSource GetHwndSourceFromHandle(SyncToken* handle) {
        nint pointer;

        // The token's first 8 bytes hold a GCHandle value, read the same way as the button handles
        // above.
        pointer = new System.IntPtr(*(long*)handle);

        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        // The handle's target is cast to HwndSource, so a null target returns null and a target of
        // another type throws InvalidCastException.
        return (System.Windows.Interop.HwndSource)gcHandle.Target;
    }
}
