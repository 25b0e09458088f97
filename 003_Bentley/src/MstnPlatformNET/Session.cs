/*
 * Gives managed code access to the native application session. Each public member forwards to a
 * matching native entry point and returns what it reports. A string argument is wrapped in a
 * ScopedString inside a using block, and the character pointer from its Uni() is passed while the
 * wrapper is still in scope. Most instance members that call native code end with
 * GC.KeepAlive(this), which keeps the object reachable until the call has returned. Static members
 * read ribbon, focus and keyboard settings without an instance, internal Raise methods fire the
 * public events, and most nested enums supply the integer codes that IsCapabilityEnabled and
 * SetCapability take.
 */
using Bentley.DgnPlatformNET;
using Bentley.Interop;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET
{
    using DgnFile = Bentley.DgnPlatformNET.DgnFile;
    public sealed partial class Session : MarshalByRefObject
    {
        /// <summary>
        /// Process-wide guard for InstallMicroStationFileLocationProvider. It starts false, and
        /// that method sets it to true after registering its provider, so a later call skips the
        /// registration.
        /// </summary>
        private static bool s_installedMSFLP;
        private static string s_singletonKey = "Bentley.MstnPlatformNET.Session";

        /// <summary>
        /// Static slot for a Session, starting null. Because the constructor is private, any
        /// instance stored here has to be created by Session's own code.
        /// </summary>
        private static Session s_Instance = null;

        /// <summary>
        /// Private, so code outside the class cannot create a Session with new.
        /// </summary>
        private Session()
        { }

        /// <summary>
        /// For a MarshalByRefObject, returning null here gives a remoted Session an unlimited
        /// lease. .NET Remoting therefore never disconnects its proxies because a lifetime expired.
        /// </summary>
        public sealed override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Thin forward to native code. GC.KeepAlive(this) after the call stops the collector from
        /// treating this object as unreachable while the native call runs; the instance wrappers
        /// below repeat the same pattern.
        /// </summary>
        public void CompressDgnFile()
        {
            CompressDgnFile_native();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The native result is stored in a local first, so the keep-alive runs after the native
        /// call and before the value is returned.
        /// </summary>
        public string GetCurrentCommandName()
        {
            string result = GetCurrentCommandName_native();
            GC.KeepAlive(this);
            return result;
        }

        public void RestartCurrentCommand()
        {
            RestartCurrentCommand_native();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Turns off the native focus-to-home-on-restart setting, restarts the current command,
        /// then turns the setting on again. The command therefore restarts without moving focus.
        /// Afterwards the setting is set to true, not back to whatever value it held before the
        /// call.
        /// </summary>
        public void RestartCurrentCommandPreserveFocus()
        {
            SetFocusToHomeOnRestart_native(false);
            RestartCurrentCommand_native();
            SetFocusToHomeOnRestart_native(true);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards straight to native code and returns nothing, so the caller gets no feedback on
        /// whether a mark was placed.
        /// </summary>
        public void SetUndoMark()
        {
            SetUndoMark_native();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Meant to be used together with EndUndoGroup. Neither wrapper tracks whether a group is
        /// open, so keeping the calls balanced is left to the caller and the native layer.
        /// </summary>
        public void StartUndoGroup()
        {
            StartUndoGroup_native();
            GC.KeepAlive(this);
        }

        public void EndUndoGroup()
        {
            EndUndoGroup_native();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards to native code with no arguments; the dependency processing runs entirely on
        /// the native side.
        /// </summary>
        public void ProcessDependencies()
        {
            ProcessDependencies_native();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards to native code with no arguments and does not check IsDesignFileInitialized
        /// first.
        /// </summary>
        public void CloseDesignFile()
        {
            CloseDesignFile_native();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The name is marshalled as a ScopedString, and the native call runs inside the using
        /// block, while the wrapper exists. The native int is returned unchanged, so the caller
        /// must read it as a status code.
        /// </summary>
        public unsafe int NewDesignFile(string designFilename)
        {
            int result;
            using (ScopedString str0 = new ScopedString(designFilename))
            {
                result = NewDesignFile_native(str0.Uni());
            }
            GC.KeepAlive(this);
            return result;
        }

        public bool InViewUpdate
        {
            // The U1 attribute marshals the bool return as one byte. Every bool member below that
            // carries the attribute uses the same convention.
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = InViewUpdate_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Returns null in two cases before it touches any model: while a view update is in
        /// progress, and when there is no active model reference. Otherwise it returns the
        /// reference's DgnModel, which is not checked for null here.
        /// </summary>
        public DgnModel GetActiveDgnModel()
        {
            // Reading InViewUpdate also does the keep-alive, so this method needs no GC.KeepAlive
            // of its own.
            if (this.InViewUpdate)
                return null;

            DgnModelRef modelRef = GetActiveDgnModelRef();
            if (null == modelRef)
                return null;

            return modelRef.GetDgnModel();
        }

        public bool IsDesignFileInitialized
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsDesignFileInitialized_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Fetches the active file pointer from native code and passes it straight on, so the
        /// answer applies to whichever file is active at the moment of the call.
        /// </summary>
        public unsafe bool IsReadyForUIProcessing
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsReadyForUIProcessing_native(GetActiveDgnFile_native());
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool IsMasterFileClosing
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsMasterFileClosing_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Same pattern as IsReadyForUIProcessing: the active file pointer is fetched and used in
        /// one expression.
        /// </summary>
        public unsafe bool IsInDrawingInitialization
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsInDrawingInitialization_native(GetActiveDgnFile_native());
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// A method, not a property, but it uses the same single-byte bool marshalling and
        /// keep-alive as the property getters.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public bool IsActiveModelReadOnly()
        {
            bool result = IsActiveModelReadOnly_native();
            GC.KeepAlive(this);
            return result;
        }

        public bool IsSelectionSetActive
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsSelectionSetActive_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Static, so it needs no Session instance and has no GC.KeepAlive.
        /// </summary>
        public static void ClearSelectionSet()
        {
            ClearSelectionSet_native();
        }

        /// <summary>
        /// Queues at the end of the input queue, with parsing not inhibited, no task id and save
        /// passed as 0. Only the keyin text, its source and the journal flag come from the caller.
        /// </summary>
        public unsafe void EnqueueKeyinFrom(string keyin, InputSource source, [MarshalAs(UnmanagedType.U1)] bool journal)
        {
            using (ScopedString str0 = new ScopedString(keyin))
            {
                // The native call takes the journal flag as an int, so true becomes 1 and false
                // becomes 0.
                int value = journal ? 1 : 0;
                EnqueueKeyinFrom_native(str0.Uni(), false, InputQueuePosition.EndOfQueue, null, source, 0, value);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Convenience overload that never journals: it passes journal as false.
        /// </summary>
        public void EnqueueKeyinFrom(string keyin, InputSource source)
        {
            this.EnqueueKeyinFrom(keyin, source, false);
        }

        /// <summary>
        /// Full-control form of EnqueueKeyinFrom. The caller chooses parsing, queue position, task
        /// id, save and journal. For example, queuePosition Head (0) puts the keyin at the front,
        /// and EndOfQueue (-1) matches what the shorter overloads use.
        /// </summary>
        public unsafe void EnqueueKeyinFromExtended(
            string keyin,
            [MarshalAs(UnmanagedType.U1)] bool inhibitParsing,
            InputQueuePosition queuePosition,
            string taskId,
            InputSource source,
            [MarshalAs(UnmanagedType.U1)] bool save,
            [MarshalAs(UnmanagedType.U1)] bool journal)
        {
            // num carries journal and num1 carries save. The native call takes save (num1) before
            // journal (num), so keep that argument order if these lines change.
            int num = journal ? 1 : 0;
            int num1 = save ? 1 : 0;
            // A null or empty taskId creates no wrapper. A C# using statement on a null resource
            // is allowed and simply skips Dispose.
            using (ScopedString scopedString = string.IsNullOrEmpty(taskId) ? null : new ScopedString(taskId))
            {
                // Without a wrapper the native call gets a null task pointer, the same value the
                // shorter overloads pass.
                char* taskPtr = scopedString == null ? null : scopedString.Uni();
                // inhibitParsing is turned into an int and back: condition != 0 gives the original
                // bool again.
                int condition = inhibitParsing ? 1 : 0;
                using (ScopedString str0 = new ScopedString(keyin))
                    EnqueueKeyinFrom_native(str0.Uni(), condition != 0, queuePosition, taskPtr, source, num1, num);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Unlike EnqueueKeyinFromExtended, taskId is always wrapped, even when null or empty, and
        /// inhibitParsing goes to native code directly as a bool.
        /// </summary>
        public unsafe void EnqueueKeyinJournaled(string keyin, [MarshalAs(UnmanagedType.U1)] bool inhibitParsing, InputQueuePosition queuePosition, string taskId)
        {
            using (ScopedString str0 = new ScopedString(keyin))
            using (ScopedString str1 = new ScopedString(taskId))
                EnqueueKeyinJournaled_native(str0.Uni(), inhibitParsing, queuePosition, str1.Uni());
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes fixed arguments: parsing not inhibited, end of queue, no task id. Only the keyin
        /// text comes from the caller.
        /// </summary>
        public unsafe void EnqueueKeyin(string keyin)
        {
            using (ScopedString str0 = new ScopedString(keyin))
                EnqueueKeyin_native(str0.Uni(), false, InputQueuePosition.EndOfQueue, null);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Takes the same fixed arguments as EnqueueKeyin but calls the separate Keyin_native entry
        /// point.
        /// </summary>
        public unsafe void Keyin(string keyin)
        {
            using (ScopedString str0 = new ScopedString(keyin))
                Keyin_native(str0.Uni(), false, InputQueuePosition.EndOfQueue, null);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Takes a raw int, so a value from any capability enum can be passed after a cast, for
        /// example (int)CapabilityType.Levels_create, which is 530. Both branches keep the object
        /// alive and return the native answer unchanged.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public bool IsCapabilityEnabled(int capability)
        {
            if (IsCapabilityEnabled_native(capability))
            {
                GC.KeepAlive(this);
                return true;
            }
            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// The enabled flag is copied to a local and passed on. The int capability is not checked
        /// against the enums, so any number reaches native code.
        /// </summary>
        public void SetCapability(int capability, [MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            bool flag = enabled;
            SetCapability_native(capability, flag);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Registers a MicroStationFileLocations instance with the Switchboard as the standard file
        /// locations, then records that in s_installedMSFLP. Any later call returns without
        /// registering again.
        /// </summary>
        internal static void InstallMicroStationFileLocationProvider()
        {
            if (!s_installedMSFLP)
            {
                Bentley.General.Switchboard.SetStandardFileLocations(new MicroStationFileLocations(), true, false);
                s_installedMSFLP = true;
            }
        }

        /// <summary>
        /// Adds the platform directory separator only when it is missing. On Windows, "C:\data"
        /// becomes "C:\data\", while "C:\data\" is returned unchanged. An empty string does not end
        /// with the separator, so it becomes the separator alone.
        /// </summary>
        private static string AppendSeparator(string path)
        {
            // The separator is turned into a one-character string so that EndsWith and string
            // concatenation can use it.
            string str = new string(Path.DirectorySeparatorChar, 1);
            if (path.EndsWith(str))
                return path;
            return path + str;
        }

        /// <summary>
        /// Installs the file location provider first, so it is in place before the application-data
        /// and temporary paths are read from StandardFileLocations.
        /// </summary>
        internal static void CreateSpecialFolders()
        {
            InstallMicroStationFileLocationProvider();
            string appDataPath = Bentley.General.Switchboard.StandardFileLocations.LocalUserApplicationDataPath;
            string tempPath = Bentley.General.Switchboard.StandardFileLocations.LocalUserTemporaryPath;
        }

        /// <summary>
        /// Deletes the directory and everything under it. It returns true on success and false on
        /// any exception instead of throwing.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        private static unsafe bool DeleteDirectory(DirectoryInfo dirInfo, [MarshalAs(UnmanagedType.U1)] bool verboseOperation)
        {
            try
            {
                dirInfo.Delete(true);
                return true;
            }
            catch (Exception ex)
            {
                // The failure is reported only when verboseOperation is true. Either way the
                // method returns false and the exception is not rethrown.
                if (verboseOperation)
                {
                    // The message gives the full path, then the exception type and message on an
                    // indented line. For example: Delete failed on directory "D:\work". followed
                    // by a line holding System.IO.IOException and its text.
                    using (ScopedString str = new ScopedString(string.Format("Delete failed on directory \"{0}\". \n\t{1}: {2}\n", dirInfo.FullName, ex.GetType().FullName, ex.Message)))
                        DeleteDirectory_PrintMessage(str.Uni());
                }
                return false;
            }
        }

        /// <summary>
        /// Wraps the native product number in a ProductID. Code outside the assembly can get the
        /// number back only with an explicit cast to int.
        /// </summary>
        public Session.ProductID Product
        {
            get
            {
                Session.ProductID result = new Session.ProductID
                {
                    m_id = ((int)GetProductID_native())
                };
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Maps the native icon-size setting to a base size: 0 gives 16, 2 gives 32, and any other
        /// value, including 1, gives 24. That base is then passed through the native DPI
        /// adjustment; a setting of 2 sends 32 to be scaled.
        /// </summary>
        public int PreferredTaskIconWidth
        {
            get
            {
                int size;
                switch (GetTaskNavigationIconSize_native())
                {
                    case 0:
                        size = 16;
                        break;
                    case 2:
                        size = 32;
                        break;
                    default:
                        size = 24;
                        break;
                }
                int result = GetDPIAdjustedIconSize_native(size);
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Uses the same mapping and DPI adjustment as PreferredTaskIconWidth, so for the same
        /// settings the two values are always equal and the icon is square.
        /// </summary>
        public int PreferredTaskIconHeight
        {
            get
            {
                int size;
                switch (GetTaskNavigationIconSize_native())
                {
                    case 0:
                        size = 16;
                        break;
                    case 2:
                        size = 32;
                        break;
                    default:
                        size = 24;
                        break;
                }
                int result = GetDPIAdjustedIconSize_native(size);
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Returns the native show-main-in-task-navigation setting unchanged.
        /// </summary>
        public bool ShowMainInTaskNavigation
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = GetShowMainInTaskNavigation_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Returns the native show-navigation-tools setting unchanged.
        /// </summary>
        public bool ShowNavToolsInTaskNavDialog
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = GetShowNavToolsInTaskNavigation_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Static, so it needs no instance. It returns the native position-mapping setting
        /// directly.
        /// </summary>
        public static bool UsingPositionMapping
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return UsingPositionMapping_Native();
            }
        }

        /// <summary>
        /// Calls the same native function as ShouldShowPositionalKeyboardAids, so the two
        /// properties always agree.
        /// </summary>
        public static bool ShowPositionMappingAids
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ShowPositionalKeyboardAids_Native();
            }
        }

        /// <summary>
        /// True only when position mapping is on and task navigation is in the ribbon. Because
        /// &amp;&amp; short-circuits, the ribbon check runs only when mapping is on.
        /// </summary>
        public static bool UsingPositionMappingInRibbon
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return UsingPositionMapping_Native() && IsTaskNavigationInRibbon_Native() ? true : false;
            }
        }

        /// <summary>
        /// True only when the native picker size is PickerSize.Large. Every other size gives false.
        /// </summary>
        public static bool ShowRibbonTaskPickerWithLabel
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetRibbonTaskNavPickerSize() == PickerSize.Large ? true : false;
            }
        }

        /// <summary>
        /// Static pass-through. UsingPositionMappingInRibbon combines this setting with position
        /// mapping.
        /// </summary>
        public static bool IsTaskNavigationInRibbon
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return IsTaskNavigationInRibbon_Native();
            }
        }

        /// <summary>
        /// Static pass-through of the native key-tip auto-generation setting.
        /// </summary>
        public static bool AutoGenerateRibbonKeyTips
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return IsAutoGenRibbonKeyTips_Native();
            }
        }

        /// <summary>
        /// Static setter. The bool goes to native code as a one-byte value.
        /// </summary>
        public static void SetUsingPinnedRibbonGroups([MarshalAs(UnmanagedType.U1)] bool usingPinnedGroups)
        {
            SetUsingPinnedRibbonGroups_Native(usingPinnedGroups);
        }

        /// <summary>
        /// Same native call as ShowPositionMappingAids, kept under this second name.
        /// </summary>
        public static bool ShouldShowPositionalKeyboardAids
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ShowPositionalKeyboardAids_Native();
            }
        }

        /// <summary>
        /// Static pass-through of the native update-check-on-launch setting.
        /// </summary>
        public static bool CheckForUpdatesOnApplicationLaunchAlways
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return CheckForUpdatesOnAppLaunch_Native();
            }
        }

        /// <summary>
        /// Static pass-through of the native fade-popup key-tip setting.
        /// </summary>
        public static bool ShouldShowFadePopupKeyTips
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return IsRibbonShowFadePopupKeyTips_Native();
            }
        }

        /// <summary>
        /// Needs the native open-minimized-ribbon setting to be on, and then either the main
        /// application or a native child window to hold focus. The focus checks run only when the
        /// setting is on, because &amp;&amp; short-circuits.
        /// </summary>
        public static bool ShouldOpenMinimizedRibbonOnMouseHit
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return IsRibbonOpenMinimizedOnMouseHit_Native() && (MicroStationHasFocus() || NativeChildHasFocus()) ? true : false;
            }
        }

        /// <summary>
        /// Maps native codes to GroupPresentation: 0 gives GroupPopup, 1 gives Menu, 2 gives
        /// RadialMenu. Any other value falls back to GroupPopup, so callers never see an undefined
        /// enum value.
        /// </summary>
        public static Session.GroupPresentation PositionMappingGroupPresentation
        {
            get
            {
                switch (GetRibbonPMGroupPresentation())
                {
                    case 0:
                        return Session.GroupPresentation.GroupPopup;
                    case 1:
                        return Session.GroupPresentation.Menu;
                    case 2:
                        return Session.GroupPresentation.RadialMenu;
                    default:
                        return Session.GroupPresentation.GroupPopup;
                }
            }
        }

        /// <summary>
        /// Static pass-through that reports the native window-open state.
        /// </summary>
        public static bool IsWinOpenShown
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return IsWinOpenShown_Native();
            }
        }

        /// <summary>
        /// Static forward with no return value and no instance needed.
        /// </summary>
        public static void SetFocusToDefault()
        {
            SetFocusToDefault_Native_Native();
        }

        /// <summary>
        /// Static forward; RestartCurrentCommandPreserveFocus controls whether a command restart
        /// also sends focus home.
        /// </summary>
        public static void SetFocusToHome()
        {
            SetFocusToHome_Native_Native();
        }

        /// <summary>
        /// Static forward that asks native code to refresh the focus icon to match the current
        /// focus.
        /// </summary>
        public static void SynchCurrentFocusIcon()
        {
            SynchCurrentFocusIcon_Native();
        }

        /// <summary>
        /// Static forward that clears system focus on the native side.
        /// </summary>
        public static void ClearSystemFocus()
        {
            ClearSystemFocus_Native();
        }

        /// <summary>
        /// Static; the active file pointer is fetched at the moment of the call and passed to
        /// native code.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsActiveWorkSetAssociatedToCONNECTProjectAndDGNMode()
        {
            return IsActiveWorkSetAssociatedToCONNECTProjectAndDGNMode_Native(GetActiveDgnFile_native());
        }

        /// <summary>
        /// Same active-file pattern as the method above, asking instead whether the active work set
        /// is the no-work-set case.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsActiveWorkSetNoWorkSet()
        {
            return IsActiveWorkSetNoWorkSet_Native(GetActiveDgnFile_native());
        }

        /// <summary>
        /// The four IsRunningWin…orLater properties are independent native checks; none of them
        /// calls another.
        /// </summary>
        public bool IsRunningWin7orLater
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsRunningWin7orLater_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool IsRunningWin8orLater
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsRunningWin8orLater_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool IsRunningWin10orLater
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsRunningWin10orLater_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool IsRunningWin11orLater
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsRunningWin11orLater_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Instance pass-through, kept alive like the other instance getters.
        /// </summary>
        public bool IsDoEventsAllowed
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result = IsDoEventsAllowed_native();
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Uses only the first character of the string. A letter is lowered with the invariant
        /// culture, so 'A' and 'a' both send 97. The char is then cast to sbyte in an unchecked
        /// context, which keeps only its low 8 bits: 'é' (233) becomes -23. An empty string throws
        /// IndexOutOfRangeException, and null throws NullReferenceException.
        /// </summary>
        public int GetScanCodeFromCharacter(string sCharacter)
        {
            int result =
                GetScanCodeFromCharacter_native(
                    (sbyte)
                    (char.IsLetter(sCharacter[0])
                        ? sCharacter.ToLower(CultureInfo.InvariantCulture)[0]
                        : sCharacter[0]));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Marshals the string as a ScopedString and returns the native bool unchanged. The call is
        /// made inside the using block, while the wrapper is still in scope.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool ContainsMacros(string sString)
        {
            bool result;
            using (ScopedString str0 = new ScopedString(sString))
            {
                result = ContainsMacros_native(str0.Uni());
            }
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Outside code can only subscribe to and unsubscribe from these events; the Raise methods
        /// below invoke them. Handlers run synchronously on the raising thread, in subscription
        /// order, and an exception thrown by one handler stops the later ones and reaches the
        /// caller of the Raise method.
        /// </summary>
        public event Session.ConfigurationMigrationCompletedEventHandler OnConfigurationMigrationCompleted;
        public event Session.DgnFileEventHandler OnMasterFileStart;
        public event Session.DgnFileEventHandler OnMasterFileStop;
        public event Session.DgnFileEventHandler OnMasterFileChanging;
        public event Session.DgnFileEventHandler OnWriteLocked;
        public event Session.DgnFilesEventHandler OnWriteLockRelease;
        public event Session.DgnFilesEventHandler OnWriteLockReleased;
        public event Session.ModelRefPreActivateEventHandler OnModelRefPreActivate;
        public event Session.ModelRefActivateEventHandler OnModelRefActivate;
        public event Session.ModelRefActivateEventHandler OnModelRefActivated;
        public event Session.NamedBoundaryTransactionClosedEventHandler OnNamedBoundaryTransactionClosed;

        /// <summary>
        /// The handler is copied to a local before the null check. If the last subscriber is
        /// removed between the check and the call, the copy still holds the old delegate, so no
        /// null is invoked.
        /// </summary>
        internal void RaiseModelRefPreActivate(DgnModelRef modelRef)
        {
            Session.ModelRefPreActivateEventHandler handler = OnModelRefPreActivate;
            if (handler != null)
                handler(modelRef);
        }

        /// <summary>
        /// OnModelRefActivate and OnModelRefActivated share one delegate type but fire separately.
        /// Each is passed the new model reference first and the old one second.
        /// </summary>
        internal void RaiseModelRefActivate(DgnModelRef newModelRef, DgnModelRef oldModelRef)
        {
            Session.ModelRefActivateEventHandler handler = OnModelRefActivate;
            if (handler != null)
                handler(newModelRef, oldModelRef);
        }

        internal void RaiseModelRefActivated(DgnModelRef newModelRef, DgnModelRef oldModelRef)
        {
            Session.ModelRefActivateEventHandler handler = OnModelRefActivated;
            if (handler != null)
                handler(newModelRef, oldModelRef);
        }

        /// <summary>
        /// The same copy-then-check pattern is used by each internal Raise method below.
        /// </summary>
        internal void RaiseMasterFileStart(DgnFile dgnfile)
        {
            Session.DgnFileEventHandler handler = OnMasterFileStart;
            if (handler != null)
                handler(dgnfile);
        }

        internal void RaiseMasterFileStop(DgnFile dgnfile)
        {
            Session.DgnFileEventHandler handler = OnMasterFileStop;
            if (handler != null)
                handler(dgnfile);
        }

        internal void RaiseMasterFileChanging(DgnFile dgnfile)
        {
            Session.DgnFileEventHandler handler = OnMasterFileChanging;
            if (handler != null)
                handler(dgnfile);
        }

        internal void RaiseWriteLocked(DgnFile dgnfile)
        {
            Session.DgnFileEventHandler handler = OnWriteLocked;
            if (handler != null)
                handler(dgnfile);
        }

        /// <summary>
        /// OnWriteLockRelease and OnWriteLockReleased share a delegate type. Each handler receives
        /// the same enumerable object that was passed in.
        /// </summary>
        internal void RaiseWriteLockRelease(IEnumerable<DgnFile> dgnFiles)
        {
            Session.DgnFilesEventHandler handler = OnWriteLockRelease;
            if (handler != null)
                handler(dgnFiles);
        }

        internal void RaiseWriteLockReleased(IEnumerable<DgnFile> dgnFiles)
        {
            Session.DgnFilesEventHandler handler = OnWriteLockReleased;
            if (handler != null)
                handler(dgnFiles);
        }

        /// <summary>
        /// The only event here whose handlers take no arguments.
        /// </summary>
        internal void RaiseNamedBoundaryTransactionClosedEvent()
        {
            Session.NamedBoundaryTransactionClosedEventHandler handler = OnNamedBoundaryTransactionClosed;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// Public, unlike the other Raise methods, so code outside the assembly can fire this event
        /// with the new work-spaces root.
        /// </summary>
        public void RaiseConfigurationMigrationCompletedEvent(string newWorkSpacesRoot)
        {
            Session.ConfigurationMigrationCompletedEventHandler handler = OnConfigurationMigrationCompleted;
            if (handler != null)
                handler(newWorkSpacesRoot);
        }

        /// <summary>
        /// Returns the same fixed schema name on every read.
        /// </summary>
        public static string DwgAttributeDefinitionsSchemaName
        {
            get
            {
                return "DWG Attribute Definitions";
            }
        }

        /// <summary>
        /// Typed wrapper around an int product number. Conversion is explicit in both directions,
        /// so an int cannot be mistaken for a ProductID by accident.
        /// </summary>
        public struct ProductID
        {
            /// <summary>
            /// Internal, so only this assembly sets the field directly. A default ProductID holds
            /// 0.
            /// </summary>
            internal int m_id;

            public static explicit operator int(Session.ProductID value)
            {
                return value.m_id;
            }

            public static explicit operator Session.ProductID(int value)
            {
                return new Session.ProductID
                {
                    m_id = value
                };
            }
        }

        /// <summary>
        /// Named codes for IsCapabilityEnabled and SetCapability, grouped into numeric ranges. The
        /// number, not the name or the declaration order, is what reaches native code.
        /// </summary>
        public enum CapabilityType
        {
            Element_association = 0,
            Element_lock = 1,
            Element_class = 2,
            Element_transparency = 3,
            Element_priority = 4,
            Bycell = 5,
            Bylevel = 6,
            Type2_cell = 21,
            Sharedcells_from_attached_lib = 22,
            Sharedcells_from_references = 23,
            Dgn_blocks = 24,
            Celllib_allowupgradev7 = 25,
            Cells_attribute_changes = 26,
            Mask_clip = 41,
            Self_reference = 42,
            Ref_scalelinestyle = 43,
            Ref_aux_info = 44,
            Ref_from_url = 45,
            Ref_disp_per_view = 46,
            Ref_save_path_rel = 47,
            Ref_rasterdisplay_off = 48,
            Ref_adjustcolors = 49,
            Ref_nondefault_model = 50,
            Ref_nesting_options = 51,
            Reference_attachlevel = 52,
            Reference_viewleveldisplay = 53,
            Reference_sheet_logicalname = 54,
            Reference_georeproject = 55,
            Reference_HiddenLine = 56,
            Reference_3dto2d = 57,
            Reference_v8 = 58,
            Reference_dwg = 59,
            Reference_allow_dxf = 60,
            Reference_linestylescale = 61,
            Reference_transparency = 62,
            Reference_priority = 63,
            Reference_displayoverrides = 64,
            Reference_newleveldisplay = 65,
            Activate_reference_internal = 66,
            Activate_reference_external = 67,
            Reference_annotationscale = 68,
            Type90_all = 101,
            Type87_raster = 102,
            Raster_tint = 103,
            Raster_transp_full_control = 104,
            Raster_background = 105,
            Raster_project = 106,
            Raster_disp_gamma = 107,
            Raster_print_gamma = 108,
            Raster_print = 109,
            Raster_all_types = 110,
            Raster_invert = 111,
            Raster_RotationAffinity = 112,
            Raster_georeferencepriority = 113,
            Raster_photomatch = 114,
            Default_fonts = 131,
            Text_fonts = 132,
            Text_fonts_rsc = 133,
            Text_fonts_shx = 134,
            Text_fonts_truetype = 135,
            Text_shxbigfonts = 136,
            Text_height = 137,
            Text_width = 138,
            Text_color = 139,
            Text_justification = 140,
            Text_justification_lt = 141,
            Text_justification_lc = 142,
            Text_justification_lb = 143,
            Text_justification_lmt = 144,
            Text_justification_lmc = 145,
            Text_justification_lmb = 146,
            Text_justification_ct = 147,
            Text_justification_cc = 148,
            Text_justification_cb = 149,
            Text_justification_rmt = 150,
            Text_justification_rmc = 151,
            Text_justification_rmb = 152,
            Text_justification_rt = 153,
            Text_justification_rc = 154,
            Text_justification_rb = 155,
            Text_nodejustification = 156,
            Text_bold = 157,
            Text_underline = 158,
            Text_underline_style = 159,
            Text_underline_color = 160,
            Text_underline_weight = 161,
            Text_underline_offset = 162,
            Text_overline = 163,
            Text_overline_style = 164,
            Text_overline_color = 165,
            Text_overline_weight = 166,
            Text_overline_offset = 167,
            Text_vertical = 168,
            Text_italics = 169,
            Text_slantangle = 170,
            Text_background = 171,
            Text_background_border_x = 172,
            Text_background_border_y = 173,
            Text_background_color = 174,
            Text_background_fill_color = 175,
            Text_background_style = 176,
            Text_background_weight = 177,
            Text_superscript = 178,
            Text_subscript = 179,
            Text_linelength = 180,
            Text_linespacing = 181,
            Text_linespacingtype = 182,
            Text_intercharacterspacing = 183,
            Text_fixedspacing = 184,
            Text_fractions = 185,
            Text_lineoffset_x = 186,
            Text_lineoffset_y = 187,
            Text_fulljustification = 188,
            Text_backwards = 189,
            Text_upsidedown = 190,
            Text_autostackfractions = 191,
            Text_ttf_vertical = 192,
            Placetext_display_toggles = 193,
            Textstyle_active_dgnsettings = 194,
            Textstyle_active_dwgsettings = 195,
            Textstyle_style_dgnsettings = 196,
            Textstyle_style_dwgsettings = 197,
            Textstyle_allow_create = 198,
            Textstyle_allow_delete = 199,
            Textstyle_allow_modify = 200,
            Textstyle_nostyle = 201,
            Wordprocessor_use_rscfractions = 251,
            Wordproc_field_modelproperties = 252,
            Wordproc_field_signatureplaceholder = 253,
            Wordproc_field_linkplaceholder = 254,
            Wordproc_field_cellplaceholder = 255,
            Wordproc_field_printproperties = 256,
            Tags_copy_with_base = 271,
            Tag_nocell_elems = 272,
            Igds_linestyle = 301,
            Create_point_style = 302,
            Create_compound_style = 303,
            Dwgincompatible_linestyles = 304,
            Allow_non_shx_styles = 305,
            Linestyle_scaledwidth = 306,
            Linestyle_create_stdtxt = 307,
            Linestyle_create_textstyle = 308,
            Linestyle_scale_per_model = 309,
            Dimension_nostyle = 331,
            Dimension_custom_prefix = 332,
            Dimension_dimline_level = 333,
            Dimension_arbitary = 334,
            Dimension_term_attribs = 335,
            Dimension_term_symbol = 336,
            Dimension_term_first = 337,
            Dimension_term_joint = 338,
            Dimension_working_units = 339,
            Dimension_metric_format = 340,
            Dimension_secondary_zeros = 341,
            Dimension_alt_label = 342,
            Dimension_arc_above = 343,
            Dimension_arc_length = 344,
            Dimension_cellterm_height = 345,
            Dimension_underline_text = 346,
            Dimension_ballnchain = 347,
            Dimension_unit_label = 348,
            Dimension_unit_format = 349,
            Dimension_text_weight = 350,
            Dimension_lstyle_override = 351,
            Dimension_capsule_frame = 352,
            Dimension_custom_symbols = 353,
            Dimension_text_margin = 354,
            Dimension_minimum_leader = 355,
            Dimension_font = 356,
            Dimension_text_width = 357,
            Dimension_neg_extoffset = 358,
            Dimension_text_height_scale = 359,
            Dimension_term_sides = 360,
            Dimension_use_minleader = 361,
            Dimension_text_justification = 362,
            Dimension_widefit_textabove = 363,
            Dimension_inclined_fit = 364,
            Dimension_fraction_scale = 365,
            Dimension_din = 366,
            Dimension_tol_margins = 367,
            Note_elbowlength = 368,
            Note_leftmargin = 369,
            Note_lowermargin = 370,
            Note_all_frame_types = 371,
            Note_manualattachment = 372,
            Note_manualjustification = 373,
            Note_frame_scale = 374,
            Dimstyle_requirestandard = 375,
            Model_create_design = 431,
            Model_create_sheet = 432,
            Model_without_viewgroup = 433,
            Model_create_2d = 434,
            Model_create_3d = 435,
            Model_change_type = 436,
            Model_delete_design = 437,
            Model_delete_sheet = 438,
            Model_delete_last_design = 439,
            Model_delete_last_sheet = 440,
            Model_edit_properties_design = 441,
            Model_edit_properties_sheet = 442,
            Othermodels_annotation_scale = 443,
            Othermodels_annotation_scale_lock = 444,
            Model_display_sheetlayout = 445,
            Model_place_as_cell = 446,
            Model_units_in_sheet = 447,
            /// <summary>
            /// Declaration order does not follow numeric order here: 458 and 459 come before 450.
            /// Only the assigned numbers matter, so keep them exactly as they are.
            /// </summary>
            Model_create_drawing = 458,
            Model_delete_drawing = 459,
            Model_delete_last_drawing = 450,
            Model_edit_properties_drawing = 451,
            Model_linestyle_scale_options = 452,
            Viewgroup_creation = 471,
            Viewgroup_deletion = 472,
            Viewgroup_update = 473,
            View_rotate_sheet_model_view = 474,
            View_clip = 475,
            Savedviews_create_for_sheets = 476,
            Savedviews_apply_to_sheets = 477,
            Savedviews_delete_for_sheets = 478,
            Savedviews_props_for_sheets = 479,
            Savedviews_update_for_sheets = 480,
            Viewattributes = 481,
            Multiline_nostyle = 501,
            Multiline_requirestandardstyle = 502,
            Multiline_allow_active = 503,
            Multiline_linestylemods = 504,
            Multiline_capsymbology = 505,
            Multiline_weights = 506,
            Multiline_class = 507,
            Levels_globaldisplay = 521,
            Levels_globalfreeze = 522,
            Levels_numbers = 523,
            Levels_description = 524,
            Levels_vpfreeze = 525,
            Levels_overrides_per_level = 526,
            Levels_override_symbology = 527,
            Level_library_attach = 528,
            Level_library_detach = 529,
            Levels_create = 530,
            Levels_allow_delete = 531,
            Levels_allow_create = 532,
            Levels_viewdisplay = 533,
            Levels_priority = 534,
            Levels_transparency = 535,
            Levels_element_access = 536,
            Levels_material = 537,
            Levels_use_auto_generated_numbers = 538,
            Levels_allow_levelmanager = 540,
            Custom_keypoints = 561,
            Units_dgnformat = 582,
            Units_dgncoordreadout = 583,
            Units_sub = 584,
            Units_label = 585,
            Units_scientific_accuracy = 586,
            Dgnlink_multilinks_per_elem = 601,
            Dgnlink_nondgn_regionlinks = 602,
            Dgnlink_follow_tolinkset = 603,
            Dgnlink_follow_toconfigvar = 604,
            Colortable = 621,
            Color_show_indexedtab = 622,
            Color_show_truecolortab = 623,
            Color_show_booktab = 624,
            Color_show_gradienttab = 625,
            Color_multi_gradient = 626,
            Color_show_background = 627,
            UI_LoadFromActiveFile = 641,
            UI_IgnoreMenusFromRscModFile = 642,
            UI_IgnoreMenusFromDgnLibs = 643,
            Elementtemplate_honorlevellock = 644,
            Elementtemplate_honorelementlock = 645,
            UI_AlwaysShowAdminWorkflow = 646,
            Design_history = 681,
            Dddesign = 682,
            Standardschecker = 683,
            File_protect = 701,
            Digital_signatures = 702,
            Material_assignbylevelcolor = 721,
            Lighting_allowlonglightnames = 722,
            Parasolid = 751,
            Curve_in_cmplxch = 752,
            Bspline_display_control = 753,
            Graphic_group = 801,
            Named_groups = 802,
            Cellpattern = 821,
            Display_style_editing = 831,
            Itemtype_allow_modify = 861,
            Itemtype_allow_import = 862,
            ItemType_allow_NonDWGLibraries = 863,
            ItemType_allow_Units = 864,
            ItemType_allow_ChangePropertyType = 865,
            ItemType_allow_Arrays = 866,
            ItemType_allow_RenameUsedItemTypes = 867,
            ItemType_allow_AttachToNonCell = 868,
            ItemType_allow_CreatePropertyTypes = 869,
            ItemType_allow_ItemName = 870,
            Capability_constraints = 951,
            Detailing_symbols = 971,
            Cloud_Point = 991,
            Terrain_Model = 1011,
            Saved_View = 1031,
            Reality_Mesh = 1051,
            Print3D_Service = 1071,
            Modeling_Mesh = 1091,
            Import_RFA = 1111,
            PickList_Manager = 1131,
            ItemType_ImportExport = 1151,
            Component_Center = 1171,
            Scale_axis_indep = 2001,
            Level_plot = 2002,
            Table_description = 2003,
            Grid_orientation = 2004,
            Invisgeom_byelement = 2005,
            Modify_selectserver = 2006,
            Fence_name = 2007,
            Large_design_plane = 2008,
            Text_insertstackfractions = 2009,
        }

        /// <summary>
        /// Each member carries the same number as a CapabilityType member, so after casting to int
        /// either enum selects the same capability. For example, Color_show_backgroundColor and
        /// Color_show_background are both 627.
        /// </summary>
        public enum ColorCapabilityType
        {
            Color_show_indexedtab = 622,
            Color_show_truecolortab = 623,
            Color_show_booktab = 624,
            Color_show_gradienttab = 625,
            Color_multi_gradient = 626,
            Color_show_backgroundColor = 627,
        }

        /// <summary>
        /// The single argument is the work-spaces root passed to
        /// RaiseConfigurationMigrationCompletedEvent.
        /// </summary>
        public delegate void ConfigurationMigrationCompletedEventHandler(string newWorkSpacesRoot);

        /// <summary>
        /// Uses the numbers 601 to 604 from CapabilityType unchanged.
        /// </summary>
        public enum DesignLinksCapabilityType
        {
            Dgnlink_multilinks_per_elem = 601,
            Dgnlink_nondgn_regionlinks = 602,
            Dgnlink_follow_tolinkset = 603,
            Dgnlink_follow_toconfigvar = 604,
        }

        public delegate void DgnFileEventHandler(DgnFile dgnfile);
        public delegate void DgnFilesEventHandler(IEnumerable<DgnFile> dgnFiles);

        /// <summary>
        /// Members near the end are not in numeric order, but each value, 331 to 367, is also a
        /// CapabilityType member.
        /// </summary>
        public enum DimensionCapabilityType
        {
            Dimension_Nostyle = 331,
            Dimension_Custom_prefix = 332,
            Dimension_Dimline_level = 333,
            Dimension_Arbitary = 334,
            Dimension_Term_attribs = 335,
            Dimension_Term_symbol = 336,
            Dimension_Term_first = 337,
            Dimension_Term_joint = 338,
            Dimension_Working_units = 339,
            Dimension_Metric_format = 340,
            Dimension_Secondary_zeros = 341,
            Dimension_Alt_label = 342,
            Dimension_Arc_above = 343,
            Dimension_Arc_length = 344,
            Dimension_Cellterm_height = 345,
            Dimension_Underline_text = 346,
            Dimension_Ballnchain = 347,
            Dimension_Unit_label = 348,
            Dimension_Unit_format = 349,
            Dimension_Text_weight = 350,
            Dimension_Lstyle_override = 351,
            Dimension_Capsule_frame = 352,
            Dimension_Custom_symbols = 353,
            Dimension_Text_margin = 354,
            Dimension_Minimum_leader = 355,
            Dimension_Font = 356,
            Dimension_Text_width = 357,
            Dimension_Neg_extoffset = 358,
            Dimension_Text_height_scale = 359,
            Dimension_Term_sides = 360,
            Dimension_Tol_margins = 367,
            Dimension_din = 366,
            Dimension_fraction_scale = 365,
            Dimension_inclined_fit = 364,
            Dimension_text_justification = 362,
            Dimension_use_minleader = 361,
            Dimension_widefit_textabove = 363,
        }

        /// <summary>
        /// Element_priority (4) is declared before Element_transparency (3); only the numbers reach
        /// native code.
        /// </summary>
        public enum ElementCapabilityType
        {
            Element_association = 0,
            Element_lock = 1,
            Element_class = 2,
            Element_priority = 4,
            Element_transparency = 3,
        }

        /// <summary>
        /// The numbers match the native codes decoded by PositionMappingGroupPresentation: 0, 1 and
        /// 2.
        /// </summary>
        public enum GroupPresentation : uint
        {
            GroupPopup = 0U,
            Menu = 1U,
            RadialMenu = 2U,
        }

        /// <summary>
        /// EndOfQueue is -1, the position the shorter keyin methods use; Head is 0.
        /// </summary>
        public enum InputQueuePosition
        {
            Head = 0,
            EndOfQueue = -1,
        }

        /// <summary>
        /// These values are passed unchanged to the native input queue as the source of a keyin.
        /// </summary>
        public enum InputSource
        {
            Keyboard = 400,
            CmdFile = 401,
            Application = 403,
            UserCommand = 404,
            TabletMenu = 405,
            ScreenMenu = 406,
            FunctionKeyMenu = 407,
            CursorButtonMenu = 408,
            PulldownMenu = 409,
            ControlStripMenu = 410,
            HierarchicalMenu = 411,
            WindowIcon = 413,
            PaletteMenu = 414,
            Startup = 415,
            Dialog = 416,
            Process = 417,
            MDL = 418,
            PRDFPI = 419,
            OperatingSystem = 420,
        }

        /// <summary>
        /// Same numbers, 861 to 870, as the ItemType members of CapabilityType; only the casing of
        /// the names differs.
        /// </summary>
        public enum ItemTypeCapabilityType
        {
            ItemType_Allow_modify = 861,
            ItemType_Allow_import = 862,
            ItemType_Allow_NonDWGLibraries = 863,
            ItemType_Allow_Units = 864,
            ItemType_Allow_ChangePropertyType = 865,
            ItemType_Allow_Arrays = 866,
            ItemType_Allow_RenameUsedItemTypes = 867,
            ItemType_Allow_AttachToNonCell = 868,
            ItemType_Allow_CreatePropertyTypes = 869,
            ItemType_Allow_ItemName = 870,
        }

        /// <summary>
        /// Same numbers as the level members of CapabilityType, running from 521 to 540.
        /// </summary>
        public enum LevelCapabilityType
        {
            Levels_globaldisplay = 521,
            Levels_globalfreeze = 522,
            Levels_numbers = 523,
            Levels_description = 524,
            Levels_vpfreeze = 525,
            Levels_overrides_per_level = 526,
            Levels_override_symbology = 527,
            Level_library_attach = 528,
            Level_library_detach = 529,
            Levels_create = 530,
            Levels_allow_delete = 531,
            Levels_allow_create = 532,
            Levels_viewdisplay = 533,
            Levels_priority = 534,
            Levels_transparency = 535,
            Levels_element_access = 536,
            Levels_material = 537,
            Levels_use_auto_generated_numbers = 538,
            Levels_allow_levelmanager = 540,
        }

        /// <summary>
        /// Same numbers, 306 to 309, as the line-style members of CapabilityType.
        /// </summary>
        public enum LineStyleCapabilityType
        {
            Linestyle_scaledwidth = 306,
            Linestyle_create_stdtxt = 307,
            Linestyle_create_textstyle = 308,
            Linestyle_scale_per_model = 309,
        }

        /// <summary>
        /// Numbered 0 to 5, one value per mark. 3 equals 1 | 2, so OR-ing two of them gives another
        /// member rather than a combination.
        /// </summary>
        public enum MenuMarkType : uint
        {
            MARK_NONE = 0U,
            MARK_TOGGLE_OUT = 1U,
            MARK_TOGGLE_IN = 2U,
            MARK_RADIO_OUT = 3U,
            MARK_RADIO_IN = 4U,
            MARK_RIGHT_ARROW = 5U,
        }

        /// <summary>
        /// Same numbers as the model members of CapabilityType, including the out-of-order drawing
        /// values 458, 459 and 450.
        /// </summary>
        public enum ModelCapabilityType
        {
            Model_Create_design = 431,
            Model_Create_sheet = 432,
            Model_Without_viewgroup = 433,
            Model_Create_2d = 434,
            Model_Create_3d = 435,
            Model_Change_type = 436,
            Model_Delete_design = 437,
            Model_Delete_sheet = 438,
            Model_Delete_last_design = 439,
            Model_Delete_last_sheet = 440,
            Model_Edit_properties_design = 441,
            Model_Edit_properties_sheet = 442,
            OtherModels_AnnotationScale = 443,
            OtherModels_AnnotationScale_lock = 444,
            Model_create_drawing = 458,
            Model_delete_drawing = 459,
            Model_delete_last_drawing = 450,
            Model_display_sheetlayout = 445,
            Model_edit_properties_drawing = 451,
            Model_linestyle_scale_options = 452,
            Model_place_as_cell = 446,
            Model_units_in_sheet = 447,
        }

        public delegate void ModelRefActivateEventHandler(DgnModelRef newModelRef, DgnModelRef oldModelRef);
        public delegate void ModelRefPreActivateEventHandler(DgnModelRef modelRef);

        /// <summary>
        /// Same numbers, 501 to 507, as the multiline members of CapabilityType.
        /// </summary>
        public enum MultilineCapabilityType
        {
            Multiline_nostyle = 501,
            Multiline_requirestandardstyle = 502,
            Multiline_allow_active = 503,
            Multiline_linestylemods = 504,
            Multiline_capsymbology = 505,
            Multiline_weights = 506,
            Multiline_class = 507,
        }

        public delegate void NamedBoundaryTransactionClosedEventHandler();

        /// <summary>
        /// Same numbers, 368 to 374, as the note members of CapabilityType.
        /// </summary>
        public enum NoteCapabilityType
        {
            Note_elbowlength = 368,
            Note_leftmargin = 369,
            Note_lowermargin = 370,
            Note_all_frame_types = 371,
            Note_manualattachment = 372,
            Note_manualjustification = 373,
            Note_frame_scale = 374,
        }

        /// <summary>
        /// Raster_applyrotationandaffinity has the same number, 112, as
        /// CapabilityType.Raster_RotationAffinity, so the two select the same capability after a
        /// cast.
        /// </summary>
        public enum RasterCapabilityType
        {
            Raster_tint = 103,
            Raster_transp_full_control = 104,
            Raster_background = 105,
            Raster_project = 106,
            Raster_disp_gamma = 107,
            Raster_print_gamma = 108,
            Raster_print = 109,
            Raster_all_types = 110,
            Raster_invert = 111,
            Raster_applyrotationandaffinity = 112,
            Raster_georeferencepriority = 113,
            Raster_photomatch = 114,
        }

        /// <summary>
        /// Some names differ from CapabilityType but the numbers agree. For example, Ref_priority
        /// (63) matches Reference_priority and Ref_transparency (62) matches
        /// Reference_transparency.
        /// </summary>
        public enum ReferenceCapabilityType
        {
            Reference_3dto2d = 57,
            Reference_v8 = 58,
            Reference_dwg = 59,
            Reference_linestylescale = 61,
            Ref_nondefault_model = 50,
            Ref_nesting_options = 51,
            Ref_rasterdisplay_off = 48,
            Ref_adjustcolors = 49,
            Reference_attachlevel = 52,
            Reference_viewleveldisplay = 53,
            Ref_scalelinestyle = 43,
            Ref_aux_info = 44,
            Ref_from_url = 45,
            Ref_disp_per_view = 46,
            Ref_save_path_rel = 47,
            Ref_priority = 63,
            Ref_transparency = 62,
            Reference_allow_dxf = 60,
            Reference_annotationscale = 68,
            Reference_displayoverrides = 64,
            Reference_georeproject = 55,
            Reference_newleveldisplay = 65,
            Reference_sheet_logicalname = 54,
        }

        /// <summary>
        /// The numbers 881 to 883 have no named member in CapabilityType. Casting one of these
        /// values to CapabilityType gives an unnamed value, though the int still reaches native
        /// code unchanged.
        /// </summary>
        public enum ReportsCapabilityType
        {
            Reports_Allow_modify = 881,
            Reports_Allow_import = 882,
            Reports_Association = 883,
        }

        /// <summary>
        /// Same numbers, 22 and 23, as in CapabilityType.
        /// </summary>
        public enum SharedCellsCapabilityType
        {
            Sharedcells_from_attached_lib = 22,
            Sharedcells_from_references = 23,
        }

        /// <summary>
        /// Text_Intercharcterspacing keeps its spelling as it stands; its number, 183, is the same
        /// as CapabilityType.Text_intercharacterspacing.
        /// </summary>
        public enum TextCapabilityType
        {
            Text_Fonts = 132,
            Text_Fonts_rsc = 133,
            Text_Fonts_shx = 134,
            Text_Fonts_truetype = 135,
            Text_Shxbigfonts = 136,
            Text_Height = 137,
            Text_Width = 138,
            Text_Color = 139,
            Text_Bold = 157,
            Text_Underline = 158,
            Text_Underline_style = 159,
            Text_Underline_color = 160,
            Text_Underline_weight = 161,
            Text_Underline_offset = 162,
            Text_Overline = 163,
            Text_Overline_style = 164,
            Text_Overline_color = 165,
            Text_Overline_weight = 166,
            Text_Overline_offset = 167,
            Text_Vertical = 168,
            Text_Italics = 169,
            Text_Slantangle = 170,
            Text_Background = 171,
            Text_Background_border_x = 172,
            Text_Background_border_y = 173,
            Text_Background_color = 174,
            Text_Background_fill_color = 175,
            Text_Background_style = 176,
            Text_Background_weight = 177,
            Text_Superscript = 178,
            Text_Subscript = 179,
            Text_Linelength = 180,
            Text_Linespacing = 181,
            Text_Linespacingtype = 182,
            Text_Intercharcterspacing = 183,
            Text_Fixedspacing = 184,
            Text_Fractions = 185,
            Text_Lineoffset_x = 186,
            Text_Lineoffset_y = 187,
            Text_Backwards = 189,
            Text_Upsidedown = 190,
            Text_Autostackfractions = 191,
            Text_ttfVertical = 192,
        }

        /// <summary>
        /// Justification is 140, the number of CapabilityType.Text_justification, and
        /// Fulljustification is 188, the number of Text_fulljustification.
        /// </summary>
        public enum TextJustificationCapabilityType
        {
            Justification = 140,
            Justification_lt = 141,
            Justification_lc = 142,
            Justification_lb = 143,
            Justification_lmt = 144,
            Justification_lmc = 145,
            Justification_lmb = 146,
            Justification_ct = 147,
            Justification_cc = 148,
            Justification_cb = 149,
            Justification_rmt = 150,
            Justification_rmc = 151,
            Justification_rmb = 152,
            Justification_rt = 153,
            Justification_rc = 154,
            Justification_rb = 155,
            Nodejustification = 156,
            Fulljustification = 188,
        }

        /// <summary>
        /// Textstyle_nostyle (201) is declared before the allow members (198 to 200); only the
        /// numbers matter.
        /// </summary>
        public enum TextStyleCapabilityType
        {
            Textstyle_active_dgnsettings = 194,
            Textstyle_active_dwgsettings = 195,
            Textstyle_style_dgnsettings = 196,
            Textstyle_style_dwgsettings = 197,
            Textstyle_nostyle = 201,
            Textstyle_allow_create = 198,
            Textstyle_allow_delete = 199,
            Textstyle_allow_modify = 200,
        }

        /// <summary>
        /// Each member is a distinct power of two, so states combine with bitwise OR. For example,
        /// Visible | Enabled gives 3 and adding Checked gives 7, while None is 0.
        /// </summary>
        public enum UIItemStateType : uint
        {
            None = 0U,
            Visible = 1U,
            Enabled = 2U,
            Checked = 4U,
        }

        /// <summary>
        /// Same numbers, 582 to 586, as the units members of CapabilityType.
        /// </summary>
        public enum UnitsCapabilityType
        {
            Units_Dgnformat = 582,
            Units_Dgncoordreadout = 583,
            Units_Sub = 584,
            Units_Label = 585,
            Units_Scientific_accuracy = 586,
        }

        /// <summary>
        /// Also includes Cells_attribute_changes (26) from the cell range of CapabilityType. Like
        /// every member here, its number matches the CapabilityType member of the same name.
        /// </summary>
        public enum ViewCapabilityType
        {
            Viewgroup_creation = 471,
            Viewgroup_deletion = 472,
            Viewgroup_update = 473,
            View_rotate_sheet_model_view = 474,
            Savedviews_create_for_sheets = 476,
            Savedviews_apply_to_sheets = 477,
            Savedviews_delete_for_sheets = 478,
            Savedviews_props_for_sheets = 479,
            Savedviews_update_for_sheets = 480,
            Cells_attribute_changes = 26,
            Viewattributes = 481,
            View_clip = 475,
        }
    }
}
