// Stand-in for the CAD host's native core: the file-scope native helpers of the newer generation's
// Session (design file, undo, key-in queue, capabilities, task navigation and ribbon preferences,
// focus, platform checks). They go to the same host state the older generation's session uses.
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;

public enum PickerSize { Small = 0, Large = 1 }

namespace Bentley.MstnPlatformNET
{
    public sealed unsafe partial class Session
    {
        // user preferences the host keeps for the ribbon and task navigation
        internal static readonly Dictionary<string, bool> Preferences = new Dictionary<string, bool>();
        static bool Preference(string name) { bool on; return Preferences.TryGetValue(name, out on) && on; }
        static bool s_focusToHomeOnRestart = true;

        static void CompressDgnFile_native() { Module1.mdlSystem_compressDgnFile(); }
        static string GetCurrentCommandName_native() { return new string(Module1.mdlState_getCurrentCommandName()); }
        static void RestartCurrentCommand_native() { Module1.mdlState_restartCurrentCommand(); }
        static void SetFocusToHomeOnRestart_native(bool on) { s_focusToHomeOnRestart = on; }
        static void SetUndoMark_native() { Module1.mdlUndo_mark(); }
        static void StartUndoGroup_native() { Module1.mdlUndo_startGroup(); }
        static void EndUndoGroup_native() { Module1.mdlUndo_endGroup(); }
        static void ProcessDependencies_native() { Module1.mdlDependency_processAffected(); }
        static void CloseDesignFile_native() { Module1.mdlSystem_closeDesignFile(); }
        static int NewDesignFile_native(char* name)
        {
            if (null == name || 0 == *name)
                return -1;
            Module1.SetActiveDesignFile(new string(name));
            return 0;
        }
        static bool InViewUpdate_native() { return false; }
        public DgnModelRef GetActiveDgnModelRef()
        {
            return DgnModelRef.GetModelRef((IntPtr)Module1.activeDesign_getModel());
        }
        static Bentley.DgnFile* GetActiveDgnFile_native() { return null == Module1.mdlDesign_getActiveFile() ? null : Module1.dgnFileObj_getActive(); }
        static bool IsDesignFileInitialized_native() { return null != Module1.mdlDesign_getActiveFile(); }
        static bool IsReadyForUIProcessing_native(Bentley.DgnFile* file) { return null != file; }
        static bool IsMasterFileClosing_native() { return false; }
        static bool IsInDrawingInitialization_native(Bentley.DgnFile* file) { return false; }
        static bool IsActiveModelReadOnly_native() { return 0 != Module1.mdlActiveModel_isReadonly(); }
        static bool IsSelectionSetActive_native() { return 0 != Module1.mdlSelect_isActive(); }
        static void ClearSelectionSet_native() { Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.UnselectAllElements(); }

        // key-ins go to the host's input queue
        static void EnqueueKeyinFrom_native(char* keyin, bool literal, InputQueuePosition position, char* taskId, InputSource source, int save, int journal)
        {
            Module1.mdlInput_sendKeyin(keyin, literal ? 1 : 0, (int)position, taskId);
        }
        static void EnqueueKeyinJournaled_native(char* keyin, bool literal, InputQueuePosition position, char* taskId)
        {
            Module1.mdlInput_sendKeyin(keyin, literal ? 1 : 0, (int)position, taskId);
        }
        static void EnqueueKeyin_native(char* keyin, bool literal, InputQueuePosition position, char* taskId)
        {
            Module1.mdlInput_sendKeyin(keyin, literal ? 1 : 0, (int)position, taskId);
        }
        static void Keyin_native(char* keyin, bool literal, InputQueuePosition position, char* taskId)
        {
            Module1.mdlInput_sendKeyin(keyin, literal ? 1 : 0, (int)position, taskId);
        }

        static bool IsCapabilityEnabled_native(int capability) { return 0 != Module1.mdlCapability_isEnabled((uint)capability); }
        static void SetCapability_native(int capability, bool enabled) { Module1.mdlCapability_set((uint)capability, enabled ? 1 : 0); }
        static void DeleteDirectory_PrintMessage(char* message) { Module1.mdlOutput_statusU(message); }
        static int GetProductID_native() { return Module1.mdlVersion_getProductID(); }

        // task navigation: icon size 0 small, 1 medium, 2 large
        internal static int TaskNavigationIconSize = 1;
        static int GetTaskNavigationIconSize_native() { return TaskNavigationIconSize; }
        static int GetDPIAdjustedIconSize_native(int size) { return Module1.mdlWindow_getDPIAdjustedIconSize(size); }
        static bool GetShowMainInTaskNavigation_native() { return 0 != Module1.mdlDialog_getShowMainInTaskNavigation(); }
        static bool GetShowNavToolsInTaskNavigation_native() { return 0 != Module1.mdlDialog_getShowNavToolsInTaskNavigation(); }
        static bool UsingPositionMapping_Native() { return Preference("PositionMapping"); }
        static bool ShowPositionalKeyboardAids_Native() { return Preference("PositionalKeyboardAids"); }
        static bool IsTaskNavigationInRibbon_Native() { return Preference("TaskNavigationInRibbon"); }
        static bool IsAutoGenRibbonKeyTips_Native() { return Preference("AutoGenRibbonKeyTips"); }
        static void SetUsingPinnedRibbonGroups_Native(bool on) { Preferences["PinnedRibbonGroups"] = on; }
        static bool CheckForUpdatesOnAppLaunch_Native() { return Preference("CheckForUpdatesOnAppLaunch"); }
        static bool IsRibbonShowFadePopupKeyTips_Native() { return Preference("RibbonShowFadePopupKeyTips"); }
        static bool IsRibbonOpenMinimizedOnMouseHit_Native() { return Preference("RibbonOpenMinimizedOnMouseHit"); }
        static PickerSize GetRibbonTaskNavPickerSize() { return Preference("RibbonTaskNavPickerLarge") ? PickerSize.Large : PickerSize.Small; }
        internal static int PositionMappingGroupPresentationPreference;
        static int GetRibbonPMGroupPresentation() { return PositionMappingGroupPresentationPreference; }

        // focus: the host stand-in has no main window, so neither it nor a native child has focus
        static bool MicroStationHasFocus() { return false; }
        static bool NativeChildHasFocus() { return false; }
        static bool IsWinOpenShown_Native() { return false; }
        static void SetFocusToDefault_Native_Native() { }
        static void SetFocusToHome_Native_Native() { }
        static void SynchCurrentFocusIcon_Native() { }
        static void ClearSystemFocus_Native() { }

        // work sets: the host stand-in has none active
        static bool IsActiveWorkSetAssociatedToCONNECTProjectAndDGNMode_Native(Bentley.DgnFile* file) { return false; }
        static bool IsActiveWorkSetNoWorkSet_Native(Bentley.DgnFile* file) { return true; }

        static bool IsWindowsAtLeast(int major, int minor, int build)
        {
            OperatingSystem os = Environment.OSVersion;
            return PlatformID.Win32NT == os.Platform && os.Version >= new Version(major, minor, build);
        }
        static bool IsRunningWin7orLater_native() { return IsWindowsAtLeast(6, 1, 0); }
        static bool IsRunningWin8orLater_native() { return IsWindowsAtLeast(6, 2, 0); }
        static bool IsRunningWin10orLater_native() { return IsWindowsAtLeast(10, 0, 0); }
        static bool IsRunningWin11orLater_native() { return IsWindowsAtLeast(10, 0, 22000); }
        static bool IsDoEventsAllowed_native() { return true; }

        // scan codes of the US keyboard layout for letters and digits (-1 when the key is not there)
        static readonly string[] s_scanRows = { "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm" };
        static readonly int[] s_scanRowStart = { 0x02, 0x10, 0x1E, 0x2C };
        static int GetScanCodeFromCharacter_native(sbyte character)
        {
            for (int row = 0; row < s_scanRows.Length; row++)
            {
                int at = s_scanRows[row].IndexOf((char)character);
                if (at >= 0)
                    return s_scanRowStart[row] + at;
            }
            return -1;
        }
        static bool ContainsMacros_native(char* text) { return null != text && new string(text).Contains("$("); }
    }
}
