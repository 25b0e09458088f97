using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Bentley.UI.Drawing;
using Bentley.UI.Vendor.Wpf.App;
using System.Windows.Controls;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// WPF Application singleton for MicroStation, with WPF theming support
    /// </summary>
    public class PowerPlatformApplication : BentleyApplication
    {
        /// <summary>
        /// WPF Application static instance
        /// </summary>
        static PowerPlatformApplication s_application = null;

        /// <summary>
        /// Creates the singleton WPF Application
        /// </summary>
        public static void CreateApplication()
        {
            if (null == s_application)
            {
                s_application = new PowerPlatformApplication();
            }
        }

        /// <summary>
        /// Runs the WPF Application
        /// </summary>
        public static void RunApplication()
        {
            if (null != s_application)
            {
                MstnApplicationAccess.input_initialProcessQueuedInput();
                s_application.InitInputQueueProcessor();
                s_application.Run();
            }
        }

        /// <summary>
        /// Shuts down and releases the WPF Application
        /// </summary>
        public static void ShutdownApplication()
        {
            if (null != s_application)
            {
                s_application.Shutdown();
                s_application = null;
            }
        }

        /// <summary>
        /// Tells the Application which window is considered the "main" window of the app
        /// </summary>
        /// <param name="window"></param>
        public static void SetMainWindow(Window window)
        {
            if (null != s_application)
            {
                s_application.m_window = window;
            }
        }

        /// <summary>
        ///  Sets and Applies the current Color Scheme of the WPF Windows
        /// </summary>
        /// <param name="scheme"></param>
        internal static void SetColorScheme(ProductColorScheme scheme)
        {
            WpfTheme theme = WpfThemeManager.GetTheme(scheme);
            s_application.Theme = theme;
        }

        /// <summary>
        ///  Private WPF Application due to singleton type operation
        /// </summary>
        protected PowerPlatformApplication()
        {
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            InitApplicationCommands();
            InitCurrentCulture();
        }

        /// <summary>
        /// Application startup
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
        }

        /// <summary>
        /// Initializes the WPF Application commands
        /// </summary>
        private void InitApplicationCommands()
        {
            RoutedUICommand command = ApplicationCommands.Redo;
            command.InputGestures.Clear();

            command.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control));
        }

        /// <summary>
        /// Starts the timer that processes queued input
        /// </summary>
        private void InitInputQueueProcessor()
        {
            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            TimeSpan tsMilliseconds = TimeSpan.FromMilliseconds(1);
            dispatcherTimer.Interval = tsMilliseconds;

            dispatcherTimer.Tick += InputQueueProcessorHandler;
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Processes queued input on each timer tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputQueueProcessorHandler(Object sender, EventArgs e)
        {
            MstnApplicationAccess.input_loopProcessQueuedInput();

            // Verify the instance has not been garbage collected
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Applies the current culture as the default language of WPF elements
        /// </summary>
        private void InitCurrentCulture()
        {
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(
                System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        private Window m_window = null;    // provided via the SetMainWindow method

        private System.Windows.Threading.DispatcherTimer dispatcherTimer = null;
    }

    /// <summary>
    /// This class is a helper to provide a WPF window with an HWND associated with a particular Bentley Window manager TOOLSET_BAR dockable panel.
    /// Using this class to place WPF windows is preferred, since WPF is very limited in its interop ability with other UI frameworks.  This primarily
    /// facilitiates coorindinating the Paint and Input message queues to avoid deadlocking the program, although the window manager managed docking
    /// capabilities are also desireable.
    /// </summary>
    public partial class PPHwndHost : HwndHost
    {
        /// <summary>
        /// Construct an object of this class
        /// </summary>
        /// <param name="screenNum">Screen number, 0, unless using multiple displays</param>
        /// <param name="height">Panel's height</param>
        /// <param name="width">Panel's width</param>
        public PPHwndHost(int screenNum, double height, double width)
        { 
            bool isInitialized = false;
            try
            {
                m_screenNum = screenNum;

                m_hostHeight = (int)height;
                m_hostWidth = (int)width;
                isInitialized = true;
            }
            finally // If we get an exception in the constructor, make sure we release the native resources
            { 
                if (!isInitialized)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// HwndHost override to create the native win32 window to host this WPF window.
        /// </summary>
        /// <param name="hwndParent"></param>
        /// <returns></returns>
        /// <exception cref="System.ApplicationException"></exception>
        unsafe protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            HWND__* hwnd = MstnApplicationAccess.win32Intface_createHostedHwnd(m_screenNum, 0, 0, m_hostWidth, m_hostHeight, (HWND__*)hwndParent.Handle.ToPointer());
            if (null == hwnd)
                throw new System.ApplicationException("win32Intface_createHostedHwnd failed!");

            MstnApplicationAccess.win32Intface_setMainFillHandle(m_screenNum, hwnd);

            // Verify the instance has not been garbage collected
            GC.KeepAlive(this);
            HandleRef hWndHost = new HandleRef(this, new IntPtr(hwnd));

            return hWndHost;
        }

        /// <summary>
        /// Destroy the created window
        /// </summary>
        /// <param name="hwnd"></param>
        unsafe protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindow((HWND__*)hwnd.Handle.ToPointer() );
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Handle window repositioning by repositioning hosted window
        /// </summary>
        /// <param name="rcBoundingBox"></param>
        protected override void OnWindowPositionChanged(Rect rcBoundingBox)
        {
            MstnApplicationAccess.win32Intface_handleHwndHostWindowPosChanged(true);

            base.OnWindowPositionChanged(rcBoundingBox);

            MstnApplicationAccess.win32Intface_handleHwndHostWindowPosChanged(false);

            // Verify the instance has not been garbage collected
            GC.KeepAlive(this);
        }

        int m_hostHeight;
        int m_hostWidth;
        int m_screenNum;
    }



}
