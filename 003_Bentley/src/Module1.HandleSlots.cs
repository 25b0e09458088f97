/*
 * Holds static routines that native code calls into the managed side. Most groups of routines
 * manage a slot in native memory whose first 8 bytes hold a GCHandle as a long. An Alloc routine
 * writes an empty handle, Set and Get routines replace or read its target with a cast, and a Free
 * routine releases it and zeroes the slot, so each slot goes Alloc, then any number of Set and Get
 * calls, then Free once. The rest forward to dialog, tool, theme, main-window and ribbon APIs.
 * They also start the managed runtime, keep a counted lock object, set up exit-callback lists, and
 * track module load and unload with an interlocked count so only the last module runs final
 * cleanup.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Bentley.UI.Vendor.Wpf.App;

internal partial class Module1 {
  /// <summary>
  /// Frees the handle whose IntPtr value sits in the slot, then writes zero back. A second Free on
  /// the same slot passes zero to GCHandle.FromIntPtr, which throws, so each slot is freed exactly
  /// once.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeHandleSlot(SyncToken* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  /// <summary>
  /// GCHandle.Alloc(null) makes a normal, unpinned handle with no target yet. Its IntPtr is stored
  /// as a long and the same slot pointer is returned, so a Set routine can fill it later.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe SyncToken* AllocHandleSlot(SyncToken* slot)
  {
    IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(long*)slot = (long)handle;
    return slot;
  }
  /// <summary>
  /// Does nothing with any argument, so the memory passed in is not released here.
  /// </summary>
  internal static unsafe void delete(void* A_0, void* A_1, n.__clr_placement_new_t A_2) {}
  /// <summary>
  /// Only reinterprets the pointer as the type pointerPair_destroy takes and hands it over; no managed state is
  /// touched.
  /// </summary>
  internal static unsafe void DestroyNativeStorage(std.tb* storage)
  {
    pointerPair_destroy((std.tk*)storage);
  }
  /// <summary>
  /// Returns null while the slot still holds the empty handle from AllocLabelElementHandle. The
  /// cast throws InvalidCastException if the slot was set with another type.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.UI.RadLabelElement GetLabelElementFromHandle(msclr.tc* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.UI.RadLabelElement)handle.Target;
  }
  /// <summary>
  /// Replaces the target of the existing handle instead of allocating a new one. The slot value
  /// stays the same and the element stays reachable through it until FreeLabelElementHandle runs.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe msclr.tc* SetLabelElementInHandle(msclr.tc* slot, Telerik.WinControls.UI.RadLabelElement element)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Target = (object)element;
    return slot;
  }
  /// <summary>
  /// Same free-and-zero rule as FreeHandleSlot, for label-element slots.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeLabelElementHandle(msclr.tc* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  /// <summary>
  /// Creates the empty handle that SetLabelElementInHandle later fills.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe msclr.tc* AllocLabelElementHandle(msclr.tc* slot)
  {
    IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(long*)slot = (long)handle;
    return slot;
  }
  /// <summary>
  /// Reinterprets the slot as a TimeSlot so FreeDialogManagerSlot frees and zeroes it.
  /// </summary>
  internal static unsafe void ReleaseDialogManagerSlot(Bentley.MstnPlatformNET.tn* slot)
  {
    FreeDialogManagerSlot((TimeSlot*)slot);
  }
  /// <summary>
  /// Returns the IDialogManagerControl held by the slot, or null if the target is still empty.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Bentley.MicroStation.IDialogManagerControl GetDialogManagerControl(TimeSlot* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Bentley.MicroStation.IDialogManagerControl)handle.Target;
  }
  /// <summary>
  /// Builds the value in caller-supplied storage through pointerPair_construct from the two inputs. It returns the
  /// same storage pointer, so the call can be used in constructor style.
  /// </summary>
  internal static unsafe std.tm* ConstructNativeValue(std.tm* storage, std.tt* first, std.tu* second)
  {
    pointerPair_construct((std.tv*)storage, first, second);
    return storage;
  }
  /// <summary>
  /// Performs the same read as GetDialogManagerControl on the same slot type.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Bentley.MicroStation.IDialogManagerControl GetDialogManagerControlFromSlot(TimeSlot* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Bentley.MicroStation.IDialogManagerControl)handle.Target;
  }
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeDialogManagerSlot(TimeSlot* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  /// <summary>
  /// The empty handle written here starts with no target, so both dialog-manager getters return
  /// null until a target is set.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe TimeSlot* AllocDialogManagerSlot(TimeSlot* slot)
  {
    IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(long*)slot = (long)handle;
    return slot;
  }
  /// <summary>
  /// Reinterprets the pointer for pointerPairRef_destroy; no managed state is involved.
  /// </summary>
  internal static unsafe void DestroyNativeRef(std.ty* reference)
  {
    pointerPairRef_destroy((std.tw*)reference);
  }
  /// <summary>
  /// Same construction as ConstructNativeValue, but for std.tx storage; returns the storage
  /// pointer.
  /// </summary>
  internal static unsafe std.tx* ConstructNativeRefWrapper(std.tx* storage, std.tt* first, std.tu* second)
  {
    pointerPair_construct((std.tv*)storage, first, second);
    return storage;
  }
  /// <summary>
  /// Takes the value and does nothing with it.
  /// </summary>
  internal static unsafe void ReleaseRadObjectStub(RadObject* value) {}
  /// <summary>
  /// The cast to RadObject also accepts any subclass stored by SetRadObjectInHandle.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.RadObject GetRadObjectFromHandle(msclr.tz* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.RadObject)handle.Target;
  }
  /// <summary>
  /// Keeps the slot's handle value and only swaps its target, so native copies of the slot value
  /// see the new object.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe msclr.tz* SetRadObjectInHandle(msclr.tz* slot, Telerik.WinControls.RadObject value)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Target = (object)value;
    return slot;
  }
  /// <summary>
  /// After this the slot is zero, and any Get or Set on it throws until AllocRadObjectHandle runs
  /// again.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeRadObjectHandle(msclr.tz* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal static unsafe msclr.tz* AllocRadObjectHandle(msclr.tz* slot)
  {
    IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(long*)slot = (long)handle;
    return slot;
  }
  /// <summary>
  /// Takes the value and does nothing with it.
  /// </summary>
  internal static unsafe void ReleasePropertySettingStub(PropertySetting* value) {}
  /// <summary>
  /// Frees and zeroes a PropertySetting slot under the same once-only rule.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreePropertySettingHandle(msclr.ua* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  /// <summary>
  /// Reads the PropertySettingGroup held by the slot; null if none was set.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.PropertySettingGroup GetPropertySettingGroupFromHandle(msclr.ub* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.PropertySettingGroup)handle.Target;
  }
  /// <summary>
  /// Returns exactly what GetPropertySettingGroupFromHandle returns for the same slot.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.PropertySettingGroup GetPropertySettingGroupTarget(msclr.ub* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.PropertySettingGroup)handle.Target;
  }
  /// <summary>
  /// Casts the target to PropertySetting; the cast throws if the slot holds another type.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.PropertySetting GetPropertySettingFromHandle(msclr.ua* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.PropertySetting)handle.Target;
  }
  /// <summary>
  /// Reads the StyleGroup held by the slot.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.StyleGroup GetStyleGroupFromHandle(msclr.ug* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.StyleGroup)handle.Target;
  }
  /// <summary>
  /// Passes the counter to refCount_releaseUse as a std::_Ref_count_base. ReleaseThemeRefCount, ReleaseUpRefCount
  /// and ReleaseUsRefCount do the same for their own counter types.
  /// </summary>
  internal static unsafe void ReleaseRefCountBase(std.uh* counter)
  {
    refCount_releaseUse((std._Ref_count_base*)counter);
  }
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeStyleSheetHandle(msclr.ui* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeStyleGroupHandle(msclr.ug* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.Theme GetThemeFromHandle(msclr.uk* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.Theme)handle.Target;
  }
  internal static unsafe void ReleaseThemeRefCount(std.ul* counter)
  {
    refCount_releaseUse((std._Ref_count_base*)counter);
  }
  internal static unsafe void ReleasePropertySettingGroupStub(PropertySettingGroup* value) {}
  /// <summary>
  /// Forwards unchanged to styleSheet_applyToElement; the initializing flag crosses the boundary as a one-byte bool.
  /// </summary>
  internal static unsafe void ApplyStyleSheet(StyleSheetImpl* styleSheet, MDLElement* elm, [MarshalAs(UnmanagedType.U1)] bool initializing)
  {
    styleSheet_applyToElement(styleSheet, elm, initializing);
  }
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreePropertySettingGroupHandle(msclr.ub* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  [SecuritySafeCritical]
  internal static unsafe Telerik.WinControls.StyleSheet GetStyleSheetFromHandle(msclr.ui* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (Telerik.WinControls.StyleSheet)handle.Target;
  }
  /// <summary>
  /// Swaps the target of the slot's existing handle; the slot value itself does not change.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe msclr.ui* SetStyleSheetInHandle(msclr.ui* slot, Telerik.WinControls.StyleSheet styleSheet)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Target = (object)styleSheet;
    return slot;
  }
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe msclr.ui* AllocStyleSheetHandle(msclr.ui* slot)
  {
    IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(long*)slot = (long)handle;
    return slot;
  }
  internal static unsafe void ReleaseUpRefCount(std.up* counter)
  {
    refCount_releaseUse((std._Ref_count_base*)counter);
  }
  /// <summary>
  /// Takes the length from wstring_getLength and the character pointer from wstring_getChars, then copies exactly that many
  /// UTF-16 chars. The string does not need to be null-terminated, and a length of 0 gives an empty
  /// string.
  /// </summary>
  internal static unsafe string ReadNativeString(std.dh* source)
  {
    ulong length = wstring_getLength(source);
    char* chars = wstring_getChars(source);
    // new string takes an int count. A length of 2147483648 would cast to -2147483648, so anything
    // above int.MaxValue is rejected first.
    if (length > 2147483647ul)
    {
        throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }
    return new string(chars, 0, (int)length);
  }
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeResourceHandle(UnitRecord* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    handle.Free();
    *(long*)slot = 0L;
  }
  internal static unsafe void ReleaseUsRefCount(std.us* counter)
  {
    refCount_releaseUse((std._Ref_count_base*)counter);
  }
  /// <summary>
  /// Creates the NamedTools instance first. It then allocates one 64-byte block in the calloc style
  /// (count 1, size 64) and keeps the pointer in namedToolsGlobalsNewer.
  /// (Named apart from the older generation's mdlDialog_* entry points of Module1.OlderDialogs, as are the two below.)
  /// </summary>
  internal static unsafe void mdlDialog_initializeNamedToolsNewer()
  {
    Bentley.Internal.MstnPlatformNET.NamedTools.CreateInstance();
    namedToolsGlobalsNewer = (NamedToolsGlobals*)guiDialog_mdlCalloc(1ul, 64ul);
  }
  /// <summary>
  /// The 2D and 3D initializers differ only in the flag given to namedTools_initializeToolBoxes (false here, true below), and
  /// both always report 0.
  /// </summary>
  internal static int mdlDialog_initializeToolBoxes2D()
  {
    namedTools_initializeToolBoxes(false);
    return 0;
  }
  internal static int mdlDialog_initializeToolBoxes3D()
  {
    namedTools_initializeToolBoxes(true);
    return 0;
  }
  internal static int mdlDialog_activateToolByHash(int hashValue)
  {
    return namedTools_startByHash(hashValue);
  }
  /// <summary>
  /// Nested call: the result of customizeSettings_getActiveSettings feeds customizeSettings_getOf, and that result feeds customizeSettings_loadOrSave.
  /// </summary>
  internal static unsafe void mdlDialog_loadSaveCustomizeSettingsNewer()
  {
    customizeSettings_loadOrSave(customizeSettings_getOf(customizeSettings_getActiveSettings()));
  }
  internal static void mdlDialog_setTemplateAssociation([MarshalAs(UnmanagedType.U1)] bool locked)
  {
    namedTools_setTemplateAssociationLocked(locked);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool mdlDialog_isTemplateAssociationNewer()
  {
    return namedTools_isTemplateAssociationLocked();
  }
  /// <summary>
  /// These three application routines forward straight to PowerPlatformApplication with no checks
  /// of their own, so any call-order rules are that class's.
  /// </summary>
  internal static void win32wpf_startApplication()
  {
    Bentley.Internal.MstnPlatformNET.PowerPlatformApplication.CreateApplication();
  }
  internal static void win32wpf_runApplication()
  {
    Bentley.Internal.MstnPlatformNET.PowerPlatformApplication.RunApplication();
  }
  internal static void win32wpf_shutdownApplication()
  {
    Bentley.Internal.MstnPlatformNET.PowerPlatformApplication.ShutdownApplication();
  }
  /// <summary>
  /// Reports 0 whatever SetColorScheme does.
  /// </summary>
  internal static int win32_setColorScheme(ProductColorScheme scheme)
  {
    Bentley.Internal.MstnPlatformNET.PowerPlatformApplication.SetColorScheme(scheme);
    return 0;
  }
  /// <summary>
  /// Takes one of two exclusive paths. If feature aspect -1979157719 is allowed, only the product
  /// color scheme is used and the dark-theme preference is never read. Otherwise nothing changes
  /// unless the user prefers the dark theme.
  /// </summary>
  internal static void AddTelerikTheme()
  {
    if (mdlSystem_isFeatureAspectAllowed(-1979157719))
    {
        ProductColorScheme scheme = (ProductColorScheme)mdlDialog_getProductColorScheme();
        // A scheme of 0 leaves the current scheme as is; any other value is applied through
        // win32_setColorScheme.
        if ((int)scheme != 0)
        {
            win32_setColorScheme(scheme);
        }
        return;
    }
    
    if (!mdlUserPrefs_getUseDarkTheme())
    {
        return;
    }
    
    // Adds the Telerik Expression dark theme, then sets the WPF and WinForms dark flags so both UI
    // stacks report dark.
    Bentley.UI.Vendor.Wpf.App.BentleyApplication.AddTelerikExpressionDarkTheme();
    Bentley.UI.Vendor.Wpf.App.DarkThemeHelper.IsDarkThemeEnabled = true;
    Bentley.UI.Controls.WinForms.ThemeManager.Instance.IsDarkThemeEnabled = true;
  }
  /// <summary>
  /// Removes the Expression dark theme and clears the WinForms ThemeManager dark flag.
  /// </summary>
  internal static void RemoveTelerikExpressionDarkTheme()
  {
    Bentley.UI.Vendor.Wpf.App.BentleyApplication.RemoveTelerikExpressionDarkTheme();
    Bentley.UI.Controls.WinForms.ThemeManager.Instance.IsDarkThemeEnabled = false;
  }
  /// <summary>
  /// The screen-numbered main-window routines pass screenNum through and return WpfMainWindow's
  /// status unchanged.
  /// </summary>
  internal static int win32wpf_destroyMainWindow(int screenNum)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.DestroyMainWindow(screenNum);
  }
  internal static int win32wpf_showMainWindow(int screenNum)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.ShowMainWindow(screenNum);
  }
  internal static int win32wpf_guaranteeMainWindowFocus(int screenNum)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.GuaranteeMainWindowFocus(screenNum);
  }
  internal static int win32wpf_setUIVisible(int screenNum, [MarshalAs(UnmanagedType.U1)] bool visible)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.SetUIVisible(screenNum, visible);
  }
  /// <summary>
  /// new string(char*) copies up to the first null char, so title must be a null-terminated UTF-16
  /// string.
  /// </summary>
  internal static unsafe int win32wpf_setTitle(int screenNum, char* title)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.SetTitle(screenNum, new string(title));
  }
  internal static int win32wpf_toggleRibbonKeyTips(int screenNum)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.ToggleRibbonKeyTips(screenNum);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool win32wpf_isFocusOnHome()
  {
    // Always asks about screen 0, as do the ribbon routines below that take no screen number.
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.IsFocusOnHome(0);
  }
  internal static int win32wpf_setRibbonEnableState(int screenNum, [MarshalAs(UnmanagedType.U1)] bool enabled)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.SetRibbonEnableState(screenNum, enabled);
  }
  internal static int win32wpf_openRibbonBackstage()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.OpenRibbonBackstage(0);
  }
  internal static int win32wpf_closeRibbonBackstage()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.CloseRibbonBackstage(0);
  }
  /// <summary>
  /// Closes the group popup, the QAT overflow menu and the key tips on screen 0 in that order,
  /// ignoring their results. It always returns 0.
  /// </summary>
  internal static int win32wpf_closeRibbonPopups()
  {
    Bentley.Internal.MstnPlatformNET.WpfMainWindow.CloseRibbonGroupPopup(0);
    Bentley.Internal.MstnPlatformNET.WpfMainWindow.CloseRibbonQATOverflowMenu(0);
    Bentley.Internal.MstnPlatformNET.WpfMainWindow.CloseRibbonKeyTips(0);
    return 0;
  }
  /// <summary>
  /// The WString is passed as a raw pointer for WpfMainWindow to fill, so it must stay valid for
  /// the whole call.
  /// </summary>
  internal static unsafe int win32wpf_getActiveWorkflow(Bentley.WString* workflow)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.GetActiveWorkflow(0, workflow);
  }
  /// <summary>
  /// The path stays a raw char pointer and is never copied into a managed string here.
  /// </summary>
  internal static unsafe int win32wpf_setActiveTaskNavigationPath(char* taskPath)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.SetTaskNavigationPath(0, taskPath);
  }
  internal static int win32wpf_showTaskPickerMenuForRibbon()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.ShowTaskPickerMenuForRibbon(0);
  }
  internal static unsafe int win32wpf_getActiveWorkflowName(Bentley.WString* workflow)
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.GetActiveWorkflowName(0, workflow);
  }
  internal static int win32wpf_populateRibbonCache()
  {
    // Calls InitializeRibbon for screen 0. win32wpf_initializeRibbon instead calls the
    // parameterless InitalizeRibbon.
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.InitializeRibbon(0);
  }
  internal static int win32wpf_showRibbon()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.ShowRibbon(0);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool win32wpf_isRibbonGroupPopupOpen()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.IsRibbonGroupPopupOpen(0);
  }
  internal static int win32wpf_initializeRibbon()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.InitalizeRibbon();
  }
  internal static int win32wpf_refreshRibbon()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.RefreshRibbon(0);
  }
  internal static int win32wpf_refreshRibbonBackstage()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.RefreshBackstage(0);
  }
  internal static void win32wpf_showRibbonPositionMappingHints()
  {
    Bentley.Internal.MstnPlatformNET.WpfMainWindow.ShowRibbonPositionMappingHints(0);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool win32wpf_shouldShowFloatingWindows()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.ShouldShowFloatingWindows(0);
  }
  /// <summary>
  /// Pumps the dispatcher only when mdlWindow_isDoEventsAllowed returns true; otherwise it returns
  /// with no effect.
  /// </summary>
  internal static void win32wpf_doEvents()
  {
    if (mdlWindow_isDoEventsAllowed())
    {
        Bentley.UI.Threading.DispatcherHelper.DoEvents();
    }
  }
  internal static void win32wpf_closeStartScreen()
  {
    // Only clears the IsStartScreenOpen flag; no window call is made here.
    Bentley.Internal.MstnPlatformNET.WpfMainWindow.IsStartScreenOpen = false;
  }
  internal static int win32wpf_reloadTasksInRibbon()
  {
    return Bentley.Internal.MstnPlatformNET.WpfMainWindow.ReloadTasksInRibbon(0);
  }
  internal static void win32wpf_handleSystemChange()
  {
    Bentley.UI.Vendor.Wpf.App.BentleyApplication.HandleSystemChange();
  }
  /// <summary>
  /// Walks every assembly loaded in the current AppDomain and returns the full name of the first
  /// whose full name starts with the literal prefix. The comma in the prefix means a longer simple
  /// name with the same start does not match. Returns null if no such assembly is loaded.
  /// </summary>
  internal static string FindUstationAssemblyName()
  {
    IEnumerator assemblies = AppDomain.CurrentDomain.GetAssemblies().GetEnumerator();
    while (assemblies.MoveNext())
    {
        string fullName = ((Assembly)assemblies.Current).FullName;
        if (fullName.StartsWith("ustation,"))
        {
            return fullName;
        }
    }
    
    return null;
  }
  /// <summary>
  /// Runs its startup steps in a fixed order. The assembly name, which may be null, is kept alive
  /// by a normal GCHandle whose IntPtr is stored in managedLayerNameHandle as a long. Then managedRuntime_resolveManagedLayer runs and the primordial
  /// AppDomain is set up. Last, AppManager.Instance is read and discarded so its getter runs.
  /// </summary>
  internal static void InitializeManagedRuntime()
  {
    managedLayerNameHandle = (long)GCHandle.ToIntPtr(GCHandle.Alloc((object)FindUstationAssemblyName()));
    managedRuntime_resolveManagedLayer();
    Bentley.Internal.MicroStation.DotNetShim.Launcher.InitializePrimordialAppDomain();
    _ = Bentley.Internal.MicroStation.DotNetShim.AppManager.Instance;
  }
  /// <summary>
  /// Any exception from the startup sequence is written to the console and turned into false, so
  /// native callers get a bool instead of a managed exception. Steps finished before the throw are
  /// not undone.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ustationDLL_initializeManaged()
  {
    try
    {
        InitializeManagedRuntime();
    }
    catch (Exception ex)
    {
        Console.WriteLine(ex.Message);
        return false;
    }
    
    return true;
  }
  /// <summary>
  /// Boxes the GCHandle whose IntPtr is held in lockObjectHandle; returns null when lockObjectHandle holds no handle.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe ValueType GetManagedValueHandle()
  {
    if (lockObjectHandle != 0L)
    {
        return (ValueType)GCHandle.FromIntPtr(new IntPtr(lockObjectHandle));
    }
    
    return null;
  }
  /// <summary>
  /// Clears lockObjectHandle before lockObject_set receives the new object.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void ResetManagedValueHandle(object value)
  {
    lockObjectHandle = 0L;
    lockObject_set(value);
  }
  /// <summary>
  /// A null result from lockObject_get means no lock object exists yet.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsLockObjectCreated()
  {
    return lockObject_get() != null;
  }
  /// <summary>
  /// The first entry, when there is no lock object, creates a fresh object and restarts lockEntryCount at 0,
  /// so after the increment lockEntryCount is 1. Example: three entries give lockEntryCount 3, and three ExitLockCounter
  /// calls bring it back to 0.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void EnterLockCounter()
  {
    if (!IsLockObjectCreated())
    {
        ResetManagedValueHandle(new object());
        lockEntryCount = 0;
    }
    
    lockEntryCount = lockEntryCount + 1;
  }
  /// <summary>
  /// lockObject_free runs only when the count returns exactly to 0, so calls must pair one-to-one with
  /// EnterLockCounter.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ExitLockCounter()
  {
    lockEntryCount = lockEntryCount - 1;
    if (lockEntryCount == 0)
    {
        lockObject_free();
    }
  }
  /// <summary>
  /// Monitor.Enter on the lockObject_get object. The same thread must later call ExitLockMonitor, because
  /// Monitor.Exit throws SynchronizationLockException for a thread that does not own the lock.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void EnterLockMonitor()
  {
    Monitor.Enter(lockObject_get());
  }
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ExitLockMonitor()
  {
    Monitor.Exit(lockObject_get());
  }
  /// <summary>
  /// Enters only when the lock object exists and reports whether it did, so the caller knows
  /// whether a matching exit is owed.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryEnterLockIfCreated()
  {
    bool entered = false;
    if (IsLockObjectCreated())
    {
        EnterLockMonitor();
        entered = true;
    }
    
    return entered;
  }
  /// <summary>
  /// Mirrors TryEnterLockIfCreated; returns false without touching the monitor when no lock object
  /// exists.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryExitLockIfCreated()
  {
    bool exited = false;
    if (IsLockObjectCreated())
    {
        ExitLockMonitor();
        exited = true;
    }
    
    return exited;
  }
  /// <summary>
  /// Always raises the count, then reports whether the lock object exists. The count is raised
  /// whatever the result, so it has to be balanced by ReleaseLockCounter.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool EnterAndCheckLock()
  {
    EnterLockCounter();
    return IsLockObjectCreated();
  }
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ReleaseLockCounter()
  {
    ExitLockCounter();
  }
  /// <summary>
  /// Allocates 256 bytes of unmanaged memory for the exit-callback list and records a capacity of
  /// 32. With 8-byte function pointers, 256 / 8 = 32 entries. Returns 1 only when EnterAndCheckLock
  /// returns true, otherwise 0.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe int _initatexit_m()
  {
    int result = 0;
    if (EnterAndCheckLock())
    {
        IntPtr buffer = Marshal.AllocHGlobal(256);
        // EncodePointer keeps the pointer in encoded form. The end pointer gets the same encoded
        // value, so begin equal to end means the list is empty.
        __onexitbegin_process = (delegate*<void>*)EncodePointer(buffer.ToPointer());
        __onexitend_process = __onexitbegin_process;
        __exit_list_size = 32ul;
        result = 1;
    }
    
    return result;
  }
  /// <summary>
  /// Same setup for the app-domain exit list, but it returns 1 whether or not the lock check
  /// passed.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe int _initatexit_app_domain()
  {
    if (EnterAndCheckLock())
    {
        IntPtr buffer = Marshal.AllocHGlobal(256);
        __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(buffer.ToPointer());
        __onexitend_app_domain = __onexitbegin_app_domain;
        __exit_list_size_app_domain = 32ul;
    }
    
    return 1;
  }
  /// <summary>
  /// Carries both the original load failure and the exception raised while cleaning up after it, so
  /// neither is lost.
  /// </summary>
  internal static void ThrowNestedLoadFailure(Exception innerException, Exception nestedException)
  {
    throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
  }
  internal static void ThrowLoadFailure(string errorMessage)
  {
    throw new b.ModuleLoadException(errorMessage);
  }
  internal static void ThrowLoadFailure(string errorMessage, Exception innerException)
  {
    throw new b.ModuleLoadException(errorMessage, innerException);
  }
  /// <summary>
  /// Adds the handler to the ModuleUninitializer so it is called when the module unloads.
  /// </summary>
  internal static void RegisterUnloadHandler(EventHandler handler)
  {
    b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
  }
  /// <summary>
  /// Reason values 0 and 1 give false; any other value of __scrt_native_dllmain_reason gives true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool __scrt_is_safe_for_managed_code()
  {
    uint reason = __scrt_native_dllmain_reason;
    switch (reason)
    {
        case 0:
        case 1:
            return false;
    }
    
    return true;
  }
  /// <summary>
  /// The cookie argument is never read, and the result is always 0.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe int KeepCookieAlive(void* cookie)
  {
    GC.KeepAlive((object)int.MaxValue);
    return 0;
  }
  /// <summary>
  /// True in two cases: module_hasPerProcessInitializers holds and perProcessInitialized is clear, or module_hasNativeInitializers holds, nativeInitialized is clear and the native
  /// startup state is 0. Example: module_hasPerProcessInitializers false, module_hasNativeInitializers true, nativeInitialized false and state 0 gives true; the same
  /// inputs with a nonzero state give false.
  /// </summary>
  [SecuritySafeCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ShouldRunNativeStartup()
  {
    return (module_hasPerProcessInitializers() && !perProcessInitialized) || (module_hasNativeInitializers() && !nativeInitialized && (int)__scrt_current_native_startup_state == 0);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNativeShutdownRequested()
  {
    return dpj;
  }
  /// <summary>
  /// ResetUnloadCount and ResetUnloadFlag clear moduleInitialized and moduleUnloadStarted, the two fields OnModuleUnloading
  /// tests. After these resets an unload event does nothing until moduleInitialized is set non-zero again.
  /// </summary>
  internal static void ResetUnloadCount()
  {
    moduleInitialized = 0;
  }
  internal static void ResetUnloadFlag()
  {
    moduleUnloadStarted = 0;
  }
  internal static void ClearPendingFlag()
  {
    dpp = false;
  }
  /// <summary>
  /// The three Progress resets below each set one field back to Progress 0.
  /// </summary>
  internal static void ResetQueuedProgress()
  {
    dpq = (b.Progress)0;
  }
  internal static void ResetLoadProgress()
  {
    dpg = (b.Progress)0;
  }
  internal static void ResetSecondaryProgress()
  {
    dps = (b.Progress)0;
  }
  internal static void ResetCurrentProgress()
  {
    dpi = (b.Progress)0;
  }
  /// <summary>
  /// Each stage gives languageSupport_setFailureText its own failure text along with the same languageSupport pointer before
  /// doing its work. LoadNativeModule reads a string back from that pointer with
  /// GetNativeErrorMessage when loading fails.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* languageSupport)
  {
    languageSupport_setFailureText((UxHandle*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    module_runPerProcessInitializers();
  }
  /// <summary>
  /// Registers OnModuleUnloading after languageSupport_setFailureText receives the unload-registration failure text.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* languageSupport)
  {
    languageSupport_setFailureText((UxHandle*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
    RegisterUnloadHandler(new EventHandler(OnModuleUnloading));
  }
  [SecurityCritical]
  internal static void RunAppExitCallback()
  {
    _app_exit_callback();
  }
  /// <summary>
  /// Clearing perProcessInitialized and nativeInitialized here lets ShouldRunNativeStartup return true again, provided module_hasPerProcessInitializers holds,
  /// or module_hasNativeInitializers holds and the startup state is 0. When dpo is set, _cexit also runs, the startup state
  /// goes back to 0 and dpo is cleared.
  /// </summary>
  [SecurityCritical]
  internal static unsafe int RunNativeExitCallbacks(void* cookie)
  {
    _exit_callback();
    perProcessInitialized = false;
    if (dpo)
    {
        _cexit();
        __scrt_current_native_startup_state = (__scrt_native_startup_state)0;
        dpo = false;
    }
    
    nativeInitialized = false;
    return 0;
  }
  /// <summary>
  /// Runs its body at most once: Interlocked.Exchange sets moduleUnloadStarted to 1, and only a caller that saw 0,
  /// with moduleInitialized non-zero, continues. The shared loadedModuleCount count is then decremented, and only the module
  /// that brings it to 0 runs module_runLastUnloadExitSteps. Example: with two modules loaded loadedModuleCount is 2; the first unload
  /// leaves 1 and skips module_runLastUnloadExitSteps, and the second reaches 0 and runs it.
  /// </summary>
  [SecurityCritical]
  [PrePrepareMethod]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static void OnModuleUnloading(object A_0, EventArgs A_1)
  {
    if (moduleInitialized != 0 && Interlocked.Exchange(ref moduleUnloadStarted, 1) == 0)
    {
        bool lastModule = Interlocked.Decrement(ref loadedModuleCount) == 0;
        RunAppExitCallback();
        if (lastModule)
        {
            module_runLastUnloadExitSteps();
        }
    }
  }
  /// <summary>
  /// Undoes the loadedModuleCount increment made by LoadNativeModule and runs the same exit steps as an unload.
  /// If this cleanup throws, the nested exception and the original one are thrown together.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static unsafe void HandleLoadFailureCleanup(b.LanguageSupport* languageSupport, Exception innerException)
  {
    try
    {
        bool lastModule = Interlocked.Decrement(ref loadedModuleCount) == 0;
        RunAppExitCallback();
        if (lastModule)
        {
            module_runLastUnloadExitSteps();
        }
    }
    catch (Exception nestedException)
    {
        ThrowNestedLoadFailure(innerException, nestedException);
    }
  }
  /// <summary>
  /// Passes the pointer to languageSupport_construct and returns it unchanged, so the call can be chained.
  /// </summary>
  [SecurityCritical]
  internal static unsafe b.LanguageSupport* InitializeNativeModule(b.LanguageSupport* languageSupport)
  {
    languageSupport_construct((UxHandle*)languageSupport);
    return languageSupport;
  }
  /// <summary>
  /// Passes the pointer to languageSupport_destroy.
  /// </summary>
  [SecurityCritical]
  internal static unsafe void FinalizeNativeModule(b.LanguageSupport* languageSupport)
  {
    languageSupport_destroy((UxHandle*)languageSupport);
  }
  [DebuggerStepThrough]
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static unsafe void LoadNativeModule(b.LanguageSupport* languageSupport)
  {
    bool incremented = false;
    // Starts a constrained region so the increment below is prepared before the try runs.
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
        languageSupport_setFailureText((UxHandle*)languageSupport, "The C++ module failed to load.\n");
        RuntimeHelpers.PrepareConstrainedRegions();
        // The increment sits in the finally of an empty try, so a thread abort cannot land between
        // raising loadedModuleCount and setting incremented. That flag tells the catch whether loadedModuleCount must be
        // decremented.
        try
        {
        }
        finally
        {
            Interlocked.Increment(ref loadedModuleCount);
            incremented = true;
        }
        // module_loadIntoDefaultDomain does the actual load work; an exception from it or from languageSupport_setFailureText ends in the catch.
        module_loadIntoDefaultDomain(languageSupport);
    }
    catch (Exception ex)
    {
        // Cleanup runs only if loadedModuleCount was raised, so a failure inside languageSupport_setFailureText never decrements a count
        // that was not incremented. Then a ModuleLoadException with the message read from the slot
        // and the original exception is thrown.
        if (incremented)
        {
            HandleLoadFailureCleanup(languageSupport, ex);
        }
        ThrowLoadFailure(GetNativeErrorMessage((UxHandle*)languageSupport), ex);
    }
  }
  /// <summary>
  /// Treats the slot's first 8 bytes as a GCHandle and returns its target. Returns null when the
  /// handle has no target, and the cast throws if the target is not a string.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe string GetNativeErrorMessage(UxHandle* slot)
  {
    GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
    return (string)handle.Target;
  }
}
