/*
 * The product's WPF main window, one per screen: a ribbon area above the content, and the ribbon
 * that hands itself over through SetRibbonForMainWindow. The native side reaches a screen's window
 * and ribbon through the static methods by screen number; ShowMainWindow creates the window the
 * first time, and a screen with no window (or no ribbon yet) reports ERROR and changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Each instance is created only by ShowMainWindow, because the constructor is private, and is
    /// registered in s_windows under its screen number. The ribbon it hosts reaches the window
    /// through the IMainWindowForRibbon members.
    /// </summary>
    public class WpfMainWindow : Window, IMainWindowForRibbon
    {
        /// <summary>
        /// Status returned to native callers when the screen has no window, or has no ribbon yet; 0
        /// means the requested action ran.
        /// </summary>
        const int ERROR = 32768;
        /// <summary>
        /// Maps a screen number to its window. ShowMainWindow adds entries, DestroyMainWindow
        /// removes them, and every static entry point looks windows up here.
        /// </summary>
        static readonly Dictionary<int, WpfMainWindow> s_windows = new Dictionary<int, WpfMainWindow>();

        readonly DockPanel m_panel = new DockPanel();
        readonly ContentControl m_ribbonArea = new ContentControl();
        readonly ContentControl m_contentArea = new ContentControl();
        /// <summary>
        /// Maps a tab path to its binding, so each path has at most one accelerator and its old
        /// binding can be taken out of InputBindings when it is replaced.
        /// </summary>
        readonly Dictionary<string, KeyBinding> m_tabAccelerators = new Dictionary<string, KeyBinding>();
        RadRibbonView m_ribbonView;
        /// <summary>
        /// Stays null until the ribbon calls SetRibbonForMainWindow. While it is null, OnRibbon
        /// reports ERROR, TabCommand cannot execute and GetRibbonSize reports Undefined.
        /// </summary>
        IRibbonForMainWindow m_ribbon;

        /// <summary>True while the start screen shows instead of the main window's content.</summary>
        internal static bool IsStartScreenOpen { get; set; }

        WpfMainWindow()
        {
            // The ribbon area docks at the top. The content area is added last, so it fills the
            // remaining space, because DockPanel's LastChildFill defaults to true.
            DockPanel.SetDock(m_ribbonArea, Dock.Top);
            m_panel.Children.Add(m_ribbonArea);
            m_panel.Children.Add(m_contentArea);
            Content = m_panel;
        }

        // ---- IMainWindowForRibbon: what the ribbon sets and asks of its window
        public void SetRibbonControl(Control ribbonControl) { m_ribbonArea.Content = ribbonControl; }
        public void SetRibbonView(RadRibbonView ribbonView) { m_ribbonView = ribbonView; }
        public void SetRibbonForMainWindow(IRibbonForMainWindow ribbonForMainWindow) { m_ribbon = ribbonForMainWindow; }
        public void SetIcon(ImageSource icon) { Icon = icon; }
        public void HideRibbon() { m_ribbonArea.Visibility = Visibility.Collapsed; }
        public void ShowRibbon() { m_ribbonArea.Visibility = Visibility.Visible; }
        public void HideContent() { m_contentArea.Visibility = Visibility.Collapsed; }
        public void ShowContent() { m_contentArea.Visibility = Visibility.Visible; }
        public void CancelButtonChord() { Keyboard.ClearFocus(); }
        public void RemoveActivateTabAccelerators()
        {
            // Every accelerator binding is taken out of the window's InputBindings before the map
            // is cleared, so no removed gesture keeps firing.
            foreach (KeyBinding binding in m_tabAccelerators.Values)
                InputBindings.Remove(binding);
            m_tabAccelerators.Clear();
        }
        /// <summary>The key gesture opens the ribbon tab at tabPath (the ribbon's task navigation path).</summary>
        public void AddActivateTabAccelerator(KeyGesture keyGesture, string tabPath)
        {
            KeyBinding binding;
            // An existing binding for the same path is removed first; otherwise the old and new
            // gestures would both stay live in InputBindings.
            if (m_tabAccelerators.TryGetValue(tabPath, out binding))
                InputBindings.Remove(binding);
            binding = new KeyBinding(new TabCommand(this, tabPath), keyGesture);
            m_tabAccelerators[tabPath] = binding;
            InputBindings.Add(binding);
        }
        public Window GetWindow() { return this; }
        public RadRibbonView GetRibbonView() { return m_ribbonView; }
        /// <summary>
        /// Standard is reported as soon as any ribbon object is attached; no other size is derived
        /// here.
        /// </summary>
        public RibbonSize GetRibbonSize() { return null == m_ribbon ? RibbonSize.Undefined : RibbonSize.Standard; }

        /// <summary>
        /// Reads m_ribbon when it executes rather than when it is built, so an accelerator added
        /// before the ribbon attaches works once the ribbon is set.
        /// </summary>
        sealed class TabCommand : ICommand
        {
            readonly WpfMainWindow m_window;
            readonly string m_tabPath;
            public TabCommand(WpfMainWindow window, string tabPath) { m_window = window; m_tabPath = tabPath; }
            /// <summary>
            /// Empty accessors mean CanExecuteChanged is never raised, so WPF is not told when
            /// CanExecute changes as the ribbon attaches.
            /// </summary>
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) { return null != m_window.m_ribbon; }
            public void Execute(object parameter) { m_window.m_ribbon?.SetTaskNavigationPath(m_tabPath); }
        }

        // ---- by screen number, for the native side
        static WpfMainWindow Find(int screenNum)
        {
            WpfMainWindow window;
            return s_windows.TryGetValue(screenNum, out window) ? window : null;
        }
        /// <summary>
        /// Runs action on the screen's window and returns 0, or returns ERROR without running it
        /// when the screen has no window.
        /// </summary>
        static int OnWindow(int screenNum, Action<WpfMainWindow> action)
        {
            WpfMainWindow window = Find(screenNum);
            if (null == window)
                return ERROR;
            action(window);
            return 0;
        }
        /// <summary>
        /// Returns ERROR when either the window or its ribbon is missing; otherwise it returns
        /// whatever status action returns.
        /// </summary>
        static int OnRibbon(int screenNum, Func<IRibbonForMainWindow, int> action)
        {
            IRibbonForMainWindow ribbon = Find(screenNum)?.m_ribbon;
            return null == ribbon ? ERROR : action(ribbon);
        }
        /// <summary>
        /// Adapter for actions that report no status of their own: when the ribbon exists, success
        /// is reported as 0.
        /// </summary>
        static int OnRibbon(int screenNum, Action<IRibbonForMainWindow> action)
        {
            return OnRibbon(screenNum, ribbon => { action(ribbon); return 0; });
        }

        /// <summary>
        /// The first call for a screen creates, registers and shows its window, and only screen 0's
        /// window is handed to PowerPlatformApplication.SetMainWindow. Later calls only show the
        /// existing window again. The result is always 0.
        /// </summary>
        internal static int ShowMainWindow(int screenNum)
        {
            WpfMainWindow window = Find(screenNum);
            if (null == window)
            {
                s_windows[screenNum] = window = new WpfMainWindow();
                if (0 == screenNum)
                    PowerPlatformApplication.SetMainWindow(window);
            }
            window.Show();
            return 0;
        }
        internal static int DestroyMainWindow(int screenNum)
        {
            int status = OnWindow(screenNum, window => window.Close());
            // The entry is removed even when no window was found, and in that case the returned
            // status is ERROR.
            s_windows.Remove(screenNum);
            return status;
        }
        internal static int GuaranteeMainWindowFocus(int screenNum) { return OnWindow(screenNum, window => window.Activate()); }
        internal static int SetUIVisible(int screenNum, bool visible)
        {
            return OnWindow(screenNum, window =>
            {
                // true shows both the ribbon and content areas; false collapses both.
                if (visible) { window.ShowRibbon(); window.ShowContent(); }
                else { window.HideRibbon(); window.HideContent(); }
            });
        }
        internal static int SetTitle(int screenNum, string title) { return OnWindow(screenNum, window => window.Title = title); }
        internal static bool ShouldShowFloatingWindows(int screenNum)
        {
            WpfMainWindow window = Find(screenNum);
            // False for a missing window, a hidden one, or a minimized one.
            return null != window && window.IsVisible && WindowState.Minimized != window.WindowState;
        }
        internal static int ShowRibbon(int screenNum) { return OnWindow(screenNum, window => window.ShowRibbon()); }
        internal static bool IsFocusOnHome(int screenNum)
        {
            RadRibbonView view = Find(screenNum)?.m_ribbonView;
            // True only while keyboard focus is inside the ribbon view; false when the window or
            // its ribbon view is missing.
            return null != view && view.IsKeyboardFocusWithin;
        }

        /// <summary>
        /// Flips the key-tip state, so open becomes closed and closed becomes open.
        /// </summary>
        internal static int ToggleRibbonKeyTips(int screenNum) { return OnRibbon(screenNum, ribbon => { ribbon.RibbonKeyTipsOpen = !ribbon.RibbonKeyTipsOpen; }); }
        internal static int CloseRibbonKeyTips(int screenNum) { return OnRibbon(screenNum, ribbon => { ribbon.RibbonKeyTipsOpen = false; }); }
        internal static int SetRibbonEnableState(int screenNum, bool enabled) { return OnRibbon(screenNum, ribbon => ribbon.SetRibbonEnableState(enabled)); }
        internal static int OpenRibbonBackstage(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.OpenRibbonBackstage()); }
        internal static int CloseRibbonBackstage(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.CloseRibbonBackstage()); }
        internal static int CloseRibbonGroupPopup(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.CloseRibbonGroupPopup()); }
        internal static int CloseRibbonQATOverflowMenu(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.CloseRibbonQATOverflowMenu()); }
        internal static unsafe int GetActiveWorkflow(int screenNum, Bentley.WString* workflow)
        {
            // A null workflow is written as an empty string. When there is no ribbon, workflow is
            // left untouched and ERROR is returned.
            return OnRibbon(screenNum, ribbon => Module1.WString_assign(workflow, ribbon.ActiveWorkflow ?? ""));
        }
        internal static unsafe int GetActiveWorkflowName(int screenNum, Bentley.WString* workflow)
        {
            return OnRibbon(screenNum, ribbon => Module1.WString_assign(workflow, ribbon.ActiveWorkflowName ?? ""));
        }
        internal static unsafe int SetTaskNavigationPath(int screenNum, char* taskPath)
        {
            // Copies the native path into a managed string, reading up to the first null char,
            // before the ribbon sees it.
            string path = new string(taskPath);
            return OnRibbon(screenNum, ribbon => ribbon.SetTaskNavigationPath(path));
        }
        internal static int ShowTaskPickerMenuForRibbon(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.ShowTaskPickerMenu()); }
        internal static int InitializeRibbon(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.InitializeRibbon()); }
        /// <summary>Initializes the ribbon of every screen's window; the last failure, else 0.</summary>
        internal static int InitalizeRibbon()
        {
            int status = 0;
            // Iterates over a copy of the keys, not the live dictionary. For example, if screens
            // 0, 1 and 2 return 0, ERROR and 0, the result is ERROR; when several screens fail,
            // the last failure in enumeration order is kept.
            foreach (int screenNum in new List<int>(s_windows.Keys))
            {
                int one = InitializeRibbon(screenNum);
                if (0 != one)
                    status = one;
            }
            return status;
        }
        /// <summary>
        /// False when the window, its ribbon, or both are missing.
        /// </summary>
        internal static bool IsRibbonGroupPopupOpen(int screenNum) { return Find(screenNum)?.m_ribbon?.RibbonGroupPopupIsOpen ?? false; }
        internal static int RefreshRibbon(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.RefreshRibbon()); }
        internal static int RefreshBackstage(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.RefreshBackstage()); }
        internal static int ReloadTasksInRibbon(int screenNum) { return OnRibbon(screenNum, ribbon => ribbon.ReloadTasksInRibbon()); }
        /// <summary>
        /// The status is discarded, so a missing window or ribbon goes unreported here.
        /// </summary>
        internal static void ShowRibbonPositionMappingHints(int screenNum) { OnRibbon(screenNum, ribbon => ribbon.ShowRibbonPositionMappingHints()); }
    }
}
