/*
 * The callback shapes of the newer generation's add-in that its delegate file does not hold: the
 * generator delegates for design-file save, cache unloading and element change events, the
 * IMdlAttributes marker and the IDgnFileObject interface.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.DgnPlatform;

namespace Bentley.Internal.MstnPlatformNET
{
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void DgnCacheUnloadingDelegateUnsafe (DgnModel* dgnCache);

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void FileSaveDelegateUnsafe (Bentley.DgnPlatform.ProcessChangesWhen when, DgnFileChanges changesFlag, DgnSaveReason reason, double timestamp, Bentley.DgnPlatform.DgnFile* fileP);

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void FileSaveAsDelegateUnsafe ([MarshalAs (UnmanagedType.U1)] bool when, char* filenameP);

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void ElementChangedDelegateUnsafe (MSElementDescr* newDescr, MSElementDescr* oldDescr, ChangeTrackInfo* info, bool* cannotBeUndoneFlag);

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void ElementUndoRedoDelegateUnsafe (MSElementDescr* newDescr, MSElementDescr* oldDescr, ChangeTrackAction action, [MarshalAs (UnmanagedType.U1)] bool isUndo, ChangeTrackInfo* info, ChangeTrackSource source);

    /// <summary>An object over a native design file.</summary>
    public interface IDgnFileObject
    {
        IntPtr DgnFileIntPtr { get; }
    }

    /// <summary>Marker of objects that carry MDL application attributes.</summary>
    public interface IMdlAttributes
    {
    }
}
