/*
 * Closes Windows Forms windows left open in the current AppDomain and defines the exception for
 * when that job cannot be finished. The public entry point forwards to CloseWindows with fixed
 * flags. Windows are enumerated through user32 EnumWindows for top-level windows and
 * EnumChildWindows for child windows. Each call invokes a managed delegate per window handle,
 * which returns true to keep enumerating or false to stop. The static fields are shared by every
 * caller in the AppDomain.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using System.Runtime.Serialization;
using Bentley.Internal.MstnPlatformNET;

namespace Bentley.MstnGeneral
{
    /// <summary>
    /// Exception that is thrown when Bentley.MstnGeneral.WindowCleanup cannot finish its job.
    /// </summary>
    [Serializable()]
    public class WindowCleanupException : System.Exception
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="message">the exception message</param>
        /// <param name="inner">the inner exception</param>
        public WindowCleanupException(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="message">the exception message</param>
        public WindowCleanupException(string message) : base(message)
        {
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public WindowCleanupException()
        {
        }

        /// <summary>
        /// This constructor is needed for serialization.
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        protected WindowCleanupException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// This class has the purpose of closing remaining windows in AppDomains or threads. 
    /// </summary>
    public partial class WindowCleanup
    {
        /// <summary>
        /// This method closes all Windows forms in the current domain (i.e, all forms with this AppDomain).
        /// </summary>
        public static void CloseFormsInCurrentDomain()
        {
            // Passes true and then false as the two flags; these match the starting values of
            // closeOnlyManaged and closeOnlyThisThread.
            CloseWindows(true, false);
        }

        /// <summary>
        /// Callback for window enumeration interop call.
        /// </summary>
        /// <param name="hwnd">hwnd</param>
        /// <param name="lParam">lParam</param>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool EnumWindowCallback(HWND__* hwnd, IntPtr lParam);

        /// <summary>
        /// Window enumeration interop call.
        /// </summary>
        /// <param name="callback">the enumeration callback</param>
        /// <param name="extraData">data</param>
        [DllImport("user32.dll", EntryPoint = "EnumWindows", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool EnumWindows(WindowCleanup.EnumWindowCallback callback, IntPtr extraData);

        /// <summary>
        /// Child window enumeration interop call.
        /// </summary>
        /// <param name="hwndParent">hwndParent</param>
        /// <param name="lpEnumFunc">lpEnumFunc</param>
        /// <param name="lParam">lParam</param>
        [DllImport("user32.dll", EntryPoint = "EnumChildWindows", ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private unsafe static extern bool EnumChildWindows(HWND__* hwndParent, WindowCleanup.EnumWindowCallback lpEnumFunc, IntPtr lParam);
        /// <summary>
        /// Because the field is static, one value is shared by all threads and calls in the
        /// AppDomain. It starts as true.
        /// </summary>
        private static bool closeOnlyManaged = true;

        /// <summary>
        /// Starts as false. Being static and not readonly, any change to it is seen by every caller
        /// in the AppDomain.
        /// </summary>
        private static bool closeOnlyThisThread = false;

        /// <summary>
        /// A raw window handle that starts as null. Being static, it holds one value for the whole
        /// AppDomain rather than one per call.
        /// </summary>
        private unsafe static HWND__* firstFailed2CloseHandle = null;
    }
}
