using System;
using System.Runtime.InteropServices;
# if (BENTLEY_WIN32)
using System.Windows.Forms;
# endif

namespace Bentley.MstnGeneral
{
    /// <summary>
    /// Helper Class to close lingering Forms and Web Browsers in current AppDomain
    /// Intended to call from CleanUp-handlers
    /// </summary>
    public partial class WindowCleanup
    {
        #region Private Members
        private delegate bool EnumWindowCallback(IntPtr hwnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hwndParent, EnumWindowCallback lpEnumFunc, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool EnumWindows(EnumWindowCallback callback, IntPtr extraData);

        private static bool closeOnlyManaged = true;
        private static bool closeOnlyThisThread = false;

        private static IntPtr firstFailed2CloseHandle = IntPtr.Zero;
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Close Forms in current AppDomain.  To call from Cleanup-handlers like Disconnect and DllMain/ProtectedDllExit
        /// </summary>
        public static void CloseFormsInCurrentDomain()
        {
            WindowCleanup.CloseWindows(true, false);
        }
        #endregion
    }
}
