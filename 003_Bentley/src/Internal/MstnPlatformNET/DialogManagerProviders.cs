/*
 * The provider interfaces the newer generation's holders in UMDialogManager.cs and UMDialogManger.cs keep.
 * They are the older generation's (Interop.Providers.cs of the older layer) with what the newer entry
 * points in Module1.LinksAndDocking.cs and UMDialogManager call in other forms: the newer dock position, bool flags and
 * the sync-event blocking switch. A provider of the newer one serves both generations' holders.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
{
    public interface IDialogManager : Bentley.Internal.MicroStation.IDialogManager
    {
        int LoadDialogIntoDockingSystem (IntPtr dialog, InternalDockPosition position, IntPtr displayName, IntPtr cacheName);
        int SetUndockable (IntPtr dialog, [MarshalAs(UnmanagedType.U1)] bool undockable);
        int SetCanAutoHide (IntPtr dialog, [MarshalAs(UnmanagedType.U1)] bool canAutoHide);
        bool IsBlockingSyncEvents { get; set; }
    }

    public interface IDialogManagerToTemplateManager : Bentley.Internal.MicroStation.IDialogManagerToTemplateManager
    {
    }
}
