using System.Runtime.InteropServices;

using Bentley.MstnPlatform;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Interface to manage view attributes dialog.
    /// </summary>
    public interface IViewAttributesDialog
    {
        /// <summary>
        /// Shows the modal dialog.
        /// </summary>
        /// <param name="editingContext">if not null the dialog is set to editing</param>
        /// <returns><c>true</c> if Ok pressed, <c>false</c> if cancelled.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool ShowModalDialog(VADEditingContext* editingContext);
        }
    }
