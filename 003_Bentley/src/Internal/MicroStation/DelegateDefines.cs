/*
 * The callback shapes of the older-generation layer: the generator delegates an AddIn hands to the
 * host for each of its events, the host's key-in dispatch delegate, and small types the add-in path
 * names (XAttribute wrapper, IMdlAttributes and IDgnFileObject interfaces).
 */
using System;
using System.Globalization;
using System.Reflection;

using Bentley.Ustn;

using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation
{
    /// <summary>A key-in handler: a static method taking the rest of the key-in.</summary>
    public delegate void MstnCmdDelegate (string unparsed);

    /// <summary>
    /// argv is a native array of pointers to 8-bit strings, with argc passed alongside it.
    /// </summary>
    public unsafe delegate void MdlReloadProgramDelegate (int argc, sbyte** argv);
    public delegate int MdlUnloadProgramDelegate (int eventType);
    /// <summary>
    /// taskIdP is 8-bit text, while char* parameters such as the one in
    /// MdlBeforeNewDesignFileDelegate carry 16-bit characters.
    /// </summary>
    public unsafe delegate void MdlUnloadAnyProgramDelegate (void* mdlDescP, int exitReason, sbyte* taskIdP);
    public unsafe delegate void MdlChildTerminatedDelegate (mdlChildTerminated* childTerminatedP);
    public delegate void SimpleDelegate ();
    public unsafe delegate int MdlCompressDesignFileDelegate (sbyte* outErrMsg, int preOrPost);
    /// <summary>
    /// A char* here is UTF-16 text, unlike the sbyte* file names in MdlNewDesignFileDelegate and
    /// FileSaveAsDelegateUnsafe.
    /// </summary>
    public unsafe delegate void MdlBeforeNewDesignFileDelegate (char* filename);
    public unsafe delegate int MdlNewDesignFileDelegate (sbyte* filenameP, int when);
    public unsafe delegate void MdlExportDesignFileDelegate (bool isPost, char* filename);
    public unsafe delegate void DgnCacheUnloadingDelegateUnsafe (DgnCache* dgnCache);
    /// <summary>
    /// The Unsafe suffix marks delegates whose parameters are raw native pointers, usable only from
    /// unsafe code.
    /// </summary>
    public unsafe delegate void FileSaveDelegateUnsafe (ProcessChangesWhen when, DgnFileChangesFlag changesFlag, DgnSaveReasons reason, double timestamp, DgnFile* fileP);
    public unsafe delegate void FileSaveAsDelegateUnsafe (int when, sbyte* filenameP);
    public delegate void UndoRedoFinishedDelegate (int isUndo);
    /// <summary>
    /// cannotBeUndoneFlag is a pointer, so the handler can write a value back for the host to read.
    /// </summary>
    public unsafe delegate void ElementChangedDelegateUnsafe (msElementDescr* newDescr, msElementDescr* oldDescr, changeTrackInfo* info, int* cannotBeUndoneFlag);
    public unsafe delegate void ElementUndoRedoDelegateUnsafe (msElementDescr* newDescr, msElementDescr* oldDescr, CHANGE_TRACK_Action action, int isUndo, changeTrackInfo* info, CHANGE_TRACK_Source source);
    public unsafe delegate void XAttributeChangedDelegateUnsafe (XAttributeHandle* xattr, changeTrackInfo* info, int* cannotBeUndoneFlag);
    public unsafe delegate void XAttributeUndoRedoDelegateUnsafe (XAttributeHandle* xAttr, CHANGE_TRACK_Action action, int isUndo, changeTrackInfo* info, CHANGE_TRACK_Source source);
    /// <summary>
    /// The selection action comes by pointer, together with the element's file position and model.
    /// </summary>
    public unsafe delegate int SelectCmdFilterDelegateUnsafe (SelectionSetAction* actionP, uint filePos, DgnModelRef* modelRef);
    public unsafe delegate int MdlReferenceAttachedDelegate (DgnModelRef* modelRefIn, int attachCauseIn);
    public unsafe delegate int MdlReferenceDetachedDelegate (DgnModelRef* modelRefIn, sbyte* fileNameIn, int detachCauseIn);
    public unsafe delegate int MdlReferenceModifiedDelegate (referenceFile* oldReferenceFileIn, referenceFile* newReferenceFileIn, DgnModelRef* modelRefIn, int changesWrittenIn);
    public unsafe delegate int MdlModelChangedDelegate (DgnModelRef* modelRefIn, int changeIn);
    public unsafe delegate int MdlLevelChangeDelegate (DgnModelRef* modelRefIn, uint levelIdIn, int changeIn);
    /// <summary>
    /// View numbers are plain ints, and fromButtonIn is a managed bool.
    /// </summary>
    public delegate int MdlSelectedViewChangeDelegate (int oldViewIn, int newViewIn, bool fromButtonIn);
    public unsafe delegate void MdlModelRefDestroyedDelegate (DgnModelRef* modelRef);
    public unsafe delegate int MdlDimStyleChangeDelegate (DgnModelRef* modelRefIn, uint style, int changeIn);

    /// <summary>The host calls a key-in handler through this, with or without the managed exception handler.</summary>
    public delegate void CoreHookDispatchDelegate (MstnCmdDelegate command, string unparsed);

    public partial class CoreHook
        {
        /// <summary>
        /// Runs a key-in handler and catches every exception it throws, so none escapes to the
        /// caller; the failure is only written to standard error.
        /// </summary>
        void Dispatch (MstnCmdDelegate command, string unparsed)
            {
            try
                {
                command (unparsed);
                }
            catch (Exception e)
                {
                // A failure from a handler invoked by reflection arrives wrapped in
                // TargetInvocationException. Unwrapping it reports the handler's own error, for
                // example "Exception in key-in GoToPoint: bad point" instead of the generic
                // wrapper message.
                Exception inner = e is TargetInvocationException && null != e.InnerException ? e.InnerException : e;
                Console.Error.WriteLine ("Exception in key-in {0}: {1}", command.Method.Name, inner.Message);
                }
            }

        /// <summary>
        /// The variant with no catch, so any exception from the handler reaches the caller
        /// unchanged.
        /// </summary>
        void DispatchNoHandler (MstnCmdDelegate command, string unparsed)
            {
            command (unparsed);
            }
        }

    /// <summary>An object over a native design file.</summary>
    public interface IDgnFileObject
        {
        /// <summary>
        /// The native design file behind the object, as a raw pointer.
        /// </summary>
        IntPtr DgnFileIntPtr { get; }
        }

    /// <summary>Marker of objects that carry MDL application attributes.</summary>
    public interface IMdlAttributes
        {
        }

    /// <summary>An XAttribute handed to change events.</summary>
    public class XAttribute
        {
        /// <summary>
        /// The native handle is stored as given and is never freed by this class.
        /// </summary>
        unsafe XAttributeHandle* m_handle;

        internal unsafe XAttribute (XAttributeHandle* handle)
            {
            m_handle = handle;
            }

        /// <summary>
        /// Exposes the pointer as IntPtr for callers that cannot use unsafe pointer types.
        /// </summary>
        public unsafe IntPtr Handle
            {
            get { return (IntPtr)m_handle; }
            }
        }
}
