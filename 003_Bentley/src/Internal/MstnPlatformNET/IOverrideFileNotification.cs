using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Interface to override file notification.
    /// </summary>
    public interface IOverrideFileNotification
    {
        /// <summary>
        /// Notification function for before changing file.
        /// </summary>
        /// <param name="CurrentFile">File being closed. Null if MicroStation is closing.</param>
        /// <param name="NewFile">Files being opened. Null if MicroStation is closing.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        bool beforeFileChange(string CurrentFile, out string NewFile);
    }
}
