using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class StartScreenCore : IStartScreenCore
    {
        static StartScreenCore s_startScreenCore = null;  // singleton instance 
        IStartScreenApp m_startScreenApp = null;   // external application object 

        /// <summary>
        ///  Internal constructor
        /// </summary>
        internal StartScreenCore()
        {
        }

        /// <summary>
        ///  Access the start screen hosted application singleton (called from .NET add-ins)
        /// </summary>
        /// <returns>StartScreenCore object, used to Set the start screen application</returns>
        public static IStartScreenCore GetCore()
        {
            if (null == s_startScreenCore)
                s_startScreenCore = new StartScreenCore();

            return s_startScreenCore;
        }

        /// <summary>
        ///  Set the pointer to the start screen application container.
        /// </summary>
        /// <param name="startScreenApp">Start screen application</param>
        public virtual void SetStartScreenApp(IStartScreenApp startScreenApp)
        {
            m_startScreenApp = startScreenApp;
        }

        /// <summary>
        ///  Returns true if the start screen application has already been set (called from MicroStation)
        /// </summary>
        /// <returns>true if the application has been set</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsAppSet()
        {
            return (null != m_startScreenApp);
        }

        /// <summary>
        /// Opens the Workspace and Workset Manager application from MicroStation
        /// </summary>
        internal void Show()
        {
            if (m_startScreenApp != null) m_startScreenApp.Show();
        }

        /// <summary>
        /// Checks to see if the Workspace and Workset Manager application is open
        /// </summary>
        /// <returns>true if the application is open</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        internal bool IsOpen()
        {
            if (m_startScreenApp != null) return m_startScreenApp.IsOpen();

            return false;
        }
        /// <summary>
        ///  Designate that an internal call is from MicroStation.  A safety check is performed to ensure that the application has been set.
        /// </summary>
        internal static void OpenStartScreen()
        {
            if (null != s_startScreenCore)
                s_startScreenCore.Show();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsStartScreenOpen()
        {
            if (null != s_startScreenCore)
                return s_startScreenCore.IsOpen();

            return false;
        }

        /// <summary>
        /// Closes the Workspace and Workset Manager application
        /// </summary>
        internal static void CloseStartScreen()
        {
            Module1.win32wpf_closeStartScreen();
        }
    };
}
