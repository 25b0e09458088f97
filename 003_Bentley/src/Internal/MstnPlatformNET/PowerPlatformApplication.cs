/*
 * Wraps the WPF application object in a process-wide singleton whose static methods create, run
 * and shut it down, and which pumps the native input queue from the dispatcher. CreateApplication
 * comes first. RunApplication then handles pending input, starts a one-millisecond timer that
 * keeps draining the queue, and blocks in Run until ShutdownApplication. SetColorScheme swaps the
 * WPF theme and, when a feature aspect allows it, restyles the open Windows Forms forms too.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using Bentley.UI.Vendor.Wpf.App;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// MicroStation's implementation of a WPF Bentley application.
    /// </summary>
    public class PowerPlatformApplication : BentleyApplication
    {
        const int WpfThemeControlsWinFormsAspect = -1979157719;

        /// <summary>
        /// Null before CreateApplication and after ShutdownApplication; while it is null, every
        /// static method except SetColorScheme does nothing.
        /// </summary>
        static PowerPlatformApplication s_application;
        Window m_window;
        DispatcherTimer m_dispatcherTimer;

        public static void CreateApplication()
        {
            if (null == s_application)
            {
                s_application = new PowerPlatformApplication();
            }
        }

        public static void RunApplication()
        {
            if (null != s_application)
            {
                Module1.input_initialProcessQueuedInput();
                s_application.InitInputQueueProcessor();
                s_application.Run();
            }
        }

        public static void ShutdownApplication()
        {
            if (null != s_application)
            {
                s_application.Shutdown();
                s_application = null;
            }
        }

        public static void SetMainWindow(Window window)
        {
            if (null != s_application)
            {
                s_application.m_window = window;
            }
        }

        protected PowerPlatformApplication() : base()
        {
            // Closing windows, including the main one, does not end the application; only
            // ShutdownApplication does.
            base.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            InitApplicationCommands();
            InitCurrentCulture();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
        }

        internal static void SetColorScheme(ProductColorScheme scheme)
        {
            WpfTheme theme = WpfThemeManager.GetTheme(scheme);
            // Reads s_application without a null check, so it requires CreateApplication to have
            // run.
            s_application.Theme = theme;

            if (PowerPlatform.FeatureAspects.IsAllowed(unchecked((Bentley.PowerPlatform.AspectID)WpfThemeControlsWinFormsAspect)))
                {
                if (ProductColorScheme.Dark == scheme)
                    {
                    // The dark branch enables both the WPF dark-theme helper and the legacy
                    // WinForms dark flag; the other branch only clears the WinForms flag.
                    Bentley.UI.Vendor.Wpf.App.DarkThemeHelper.IsDarkThemeEnabled = true;
                    Bentley.UI.Controls.WinForms.ThemeManager.IsLegacyDarkTheme = true;
                    }
                else
                    {
                    Bentley.UI.Controls.WinForms.ThemeManager.IsLegacyDarkTheme = false;
                    }

                foreach (var form in Bentley.UI.Controls.WinForms.ThemeManager.OpenForms)
                    {
                    // Disposed forms in the list are skipped; each live form gets the dark or
                    // light theme that matches the scheme.
                    if (!form.IsDisposed)
                        {
                        if (ProductColorScheme.Dark == scheme )
                            Bentley.UI.Controls.WinForms.ThemeManager.Instance.ApplyTheme(form, true);
                        else
                            Bentley.UI.Controls.WinForms.ThemeManager.Instance.ApplyTheme(form, false);
                        }
                    }

                Bentley.UI.Controls.WinForms.ThemeManager.ApplyTelerikTheme(scheme);
                }
        }

        private void InitApplicationCommands()
        {
            // Replaces Redo's built-in gestures so that only Ctrl+R triggers it.
            ApplicationCommands.Redo.InputGestures.Clear();
            ApplicationCommands.Redo.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control));
        }

        private void InitInputQueueProcessor()
        {
            m_dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            // The tick fires no faster than the dispatcher allows; each tick makes one native call
            // to process queued input on the UI thread.
            m_dispatcherTimer.Interval = System.TimeSpan.FromMilliseconds(1.0);
            m_dispatcherTimer.Tick += InputQueueProcessorHandler;
            m_dispatcherTimer.Start();
        }

        private void InputQueueProcessorHandler(object sender, EventArgs e)
        {
            Module1.input_loopProcessQueuedInput();
        }

        private void InitCurrentCulture()
        {
            // WPF elements default to an en-US Language, which drives formatting in bindings;
            // overriding the default for every FrameworkElement makes them follow the current
            // culture. OverrideMetadata can be applied only once per type, and the single instance
            // keeps it to one call.
            var metadata = new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag));
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof (FrameworkElement), metadata);
        }
   }
}
