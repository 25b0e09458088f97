using System;
using System.Runtime.InteropServices;

using Bentley.DgnPlatform;
using Bentley.GeometryNET;
using Bentley.MstnPlatform;

namespace Bentley.Internal.MstnPlatformNET
{
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlCmdWindowOpenDelegate
        (
        void* cmdWindow
        );

    /// <summary>
    /// Delegate Command method
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public delegate void MstnCmdDelegate
        (
        [MarshalAs (UnmanagedType.LPWStr)] string unparsed
        );

    /// <summary>
    /// Delegate MDL Command method
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MstnCmdDelegateUnsafe
        (
        char* unparsed
        );

    /// <summary>
    /// Delegate method to let managed calling code call the input filter
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int InputCommandFilterDelegateUnsafe
        (
        inputq_element* pInputQel
        );

    /// <summary>
    /// Delegate method to let managed calling code call the select filter.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int SelectCmdFilterDelegateUnsafe
        (
        SelectionSetAction* action,
        uint filePos,
        DgnModelRef* modelRef
        );

    /// <summary>
    /// Delegate method to let managed calling code call the unmanaged dialog message function
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlDialogDelegateUnsafe
        (
        DialogMessage* dmP
        );

    /// <summary>
    /// Delegate method to let managed calling code call the unmanaged dialog message function
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlDialogItemDelegateUnsafe
        (
        DialogItemMessage* dimP
        );

    /// <summary>
    /// Delegate method for compress design file event
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int MdlCompressDesignFileDelegate
        (
        char* outErrMsgP,
        CompressType when
        );

    /// <summary>
    /// Delegate method for level change event.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int MdlLevelChangeDelegate
        (
        DgnModelRef* modelRefIn,
        uint levelIdIn,
        LevelChangeType changeTypeIn
        );

    /// <summary>
    /// Delegate method to listen for DgnModel change events
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int MdlModelChangedDelegate
        (
        DgnModelRef* modelRefIn,
        ModelChangeType changeTypeIn
        );

    /// <summary>
    /// Delegate method to listen for level filter events.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlLevelFilterChangedDelegate
        (
        char* wFilterName,
        uint filterId,
        FilterChangeType type
        );

    /// <summary>
    /// Delegate method to listen for reference attached events
    /// </summary>
    /// <param name="modelRefIn">The DgnModelRef of the document associated with the activity.</param>
    /// <param name="attachCauseIn">The reason the reference was attached.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlReferenceAttachedDelegate
        (
#pragma warning disable 1591
        DgnModelRef* modelRefIn,
        DgnAttachmentAttachedReason attachCauseIn
#pragma warning restore 1591
        );

    /// <summary>
    /// Delegate method to listen for reference detached events
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlReferenceDetachedDelegate
        (
        DgnModelRef* modelRefIn,
        char* fileNameIn,
        DgnAttachmentDetachedReason detachCauseIn
        );

    /// <summary>
    /// Delegate method to listen for reference modified events
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlReferenceModifiedDelegate
        (
        DgnAttachment* oldReferenceFileIn,
        DgnAttachment* newReferenceFileIn,
        DgnModelRef* modelRefIn,
        [MarshalAs (UnmanagedType.U1)] bool changesWrittenIn,
        [MarshalAs (UnmanagedType.U1)] bool isUndo
        );

    /// <summary>
    /// Delegate method to listen for color table change events.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlColorMapChangedDelegate
        (
        int screen,
        byte* colorTable,
        uint* colorMap,
        DgnModelRef* modelRef //!< modelRef that will become active
        );

    /// <summary>
    /// Delegate method to listen for notification messages events.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlMessageCenterWriteDelegate
        (
        int messageType,
        char* pMessage,
        char* pDetail,
        int detailMessageAttributes
        );

    /// <summary>
    /// Delegate method to listen for Level Mask post change
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlLevelMaskPostChangeDelegate
        (
        DgnModelRef* modelRef,
        uint viewNumber
        );

    /// <summary>
    /// Delegate MDL program unload method
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    [return: MarshalAs (UnmanagedType.U1)]
    public delegate bool MdlUnloadProgramDelegate
        (
        UnloadProgramReason unloadType
        );

    /// <summary>
    /// Delegate method to listen for model change events
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void ModelChangeDelegateUnsafe
        (
        DgnModelRef* modelRef,
        int changeTypeIdIn
        );

    /// <summary>
    /// Delegate method to listen for model modification event
    /// </summary>
    /// <param name="element">The pre-modification element data.</param>
    /// <param name="params">Type-specific edit operation parameters.</param>
    /// <param name="modelRef">DgnModelRef that is to be modified.</param>
    /// <param name="elmDscrP">Element Descriptor for the element.</param>
    /// <param name="newDscrPP">Changed Element Descriptor object.</param>
    /// <param name="elemSource">The source of the modification of the element.</param>
    /// <returns></returns>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int MdlModifyElementDelegateUnsafe
        (
        MSElement* element,
        void* @params,
        DgnModelRef* modelRef,
        MSElementDescr* elmDscrP,
        MSElementDescr** newDscrPP,
        ModifyElementSource elemSource //!< the source of the modification of the elem is made
        );

    /// <summary>
    /// Delegate method to listen for before new design file events.
    /// </summary>
    /// <param name="filenameP">The filename.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlBeforeNewDesignFileDelegate
        (
        char* filenameP
        );

    /// <summary>
    /// Delegate method to listen for new design file events.
    /// </summary>
    /// <param name="filenameP">The filename.</param>
    /// <param name="when">The reason for the new design file.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlNewDesignFileDelegate
        (
        char* filenameP,
        NewDesignFileReason when
        );

    /// <summary>
    /// Delegate method to listen for reload program events.
    /// </summary>
    /// <param name="argc">The argc count of arguments in the command string.</param>
    /// <param name="argv">The argv array of arguments in the command string.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlReloadProgramDelegate
        (
        int argc,
        char** argv
        );

    /// <summary>
    /// Delegate method to listen for export design file events.
    /// </summary>
    /// <param name="isPost">True if post-export, false if pre-export.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlExportDesignFileDelegate
        (
#pragma warning disable 1591
        [MarshalAs (UnmanagedType.U1)] bool isPost,
#pragma warning restore 1591
        char* filenameP
        );

    /// <summary>
    /// Delegate method to listen for after export design file events.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlAfterExportDesignFileDelegate
        (
        char* filenameP
        );

    /// <summary>
    /// Delegate method to listen for cell library change events.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int MdlCellLibraryChangedDelegate
        (
        cellLibAsyncMsg* msg
        );

    /// <summary>
    /// Delegate method to listen for acs change events.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlAcsOperationDelegate
        (
        char* acsNameP,
        char* acsDescP,
        ACSType acsType,
        AcsChangeType opType,
        IAuxCoordSys* acs,
        ACSEventType eventType
        );

    /// <summary>
    /// Delegate method to listen for views I want to listen for in real time.
    /// </summary>
    /// <param name="oldViewIn"></param>
    /// <param name="newViewIn"></param>
    /// <param name="fromButtonIn"></param>
    /// <returns></returns>
    public delegate int MdlSelectedViewChangeDelegate
        (
        int oldViewIn,
        int newViewIn,
        [MarshalAs (UnmanagedType.U1)]
        bool fromButtonIn
        );

    /// <summary>
    /// Delegate method to listen for views I want to listen for in real time.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void MdlSelectedViewChangedDelegate
        (
        int oldViewIn,
        int newViewIn,
        [MarshalAs (UnmanagedType.U1)]
        bool fromButtonIn
        );

    /// <summary>
    /// Delegate method to extract element id(s) from element anything.
    /// </summary>
    /// <param name="elementRefIn">The element reference in.</param>
    /// <param name="callbackArg">The callback arg.</param>
    /// <param name="scanCriteriaIn">The scan criteria in.</param>
    /// <returns>System.Int32.</returns>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int ScanElemRefDelegateUnsafe
        (
        ElementRefBase* elementRefIn,
        void* callbackArg,
        ScanCriteria* scanCriteriaIn
        );

    /// <summary>
    /// Delegate method to extract element id(s) from Element Descriptors.
    /// </summary>
    /// <param name="elemDescrP">The elem descr p.</param>
    /// <param name="callbackArg">The callback arg.</param>
    /// <param name="scP">The scan criteria pointer.</param>
    /// <returns>System.Int32.</returns>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int ScanElemDscrDelegateUnsafe
        (
        MSElementDescr* elemDescrP,
        void* callbackArg,
        ScanCriteria* scP
        );

    /// <summary>
    /// Delegate to perform active lock changed event
    /// </summary>
    /// <param name="id">The lock that changed</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void MdlActiveLockChangedDelegate
        (
        LockChanged_Events id // lock we changed
        );

    /// <summary>
    /// Active parameter changed event delegate.
    /// </summary>
    /// <param name="activeParamId">Id of the parameter that is now active.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void MdlActiveParamChangedDelegate
        (
        uint activeParamId // new active parameter
        );

    /// <summary>
    /// Delegate method to let mdl managed code know a child program has terminated via an event.
    /// </summary>
    /// <param name="childTerminatedP">The child terminated p.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlChildTerminatedDelegate
        (
        MdlChildTerminated* childTerminatedP
        );

    /// <summary>
    /// Delegate method to let mdl managed code know a MDL program has unloaded via an event.
    /// </summary>
    /// <param name="unloadedApp">The unloaded app.</param>
    /// <param name="exitReason">The exit reason.</param>
    /// <param name="taskId"></param>
    /// <param name="keepStub">if set to <c>true</c> keep stub.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlUnloadAnyProgramDelegate
        (
        mdlDesc* unloadedApp,
        short exitReason,
        char* taskId,
        [MarshalAs (UnmanagedType.U1)] bool keepStub
        );

    /// <summary>
    /// Delegate method to listen for view group change events.
    /// </summary>
    /// <param name="currentViewGroup">The current view group.</param>
    /// <param name="newViewGroup">The new view group.</param>
    /// <param name="changeType">Type of the change for view group.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlViewGroupChangeDelegate
        (
        ViewGroup* currentViewGroup,
        ViewGroup* newViewGroup,
        VIEWGROUP_ChangeType changeType
        );

    /// <summary>
    /// Delegate method to listen to view group cache change events.
    /// </summary>
    /// <param name="nameP">The name.</param>
    /// <param name="descriptionP">The description.</param>
    /// <param name="changeTypeId">The change type id.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void MdlViewGroupCacheChangeDelegate
        (
        char* nameP,
        char* descriptionP,
        ViewGroupChangeType changeTypeId
        );

    /// <summary>
    /// Delegate method to listen for view iteration events.
    /// </summary>
    /// <param name="eDP">The element decriptor in the loop.</param>
    /// <param name="userDataP">User data object passed through this loop.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int ViewIteratorDelegateUnsafe
        (
        int* mayContinueP,
        uint filePos,
        MSElementDescr* eDP,
        void* userDataP
        );

    /// <summary>
    /// Delegate method to let managed calling code know an XAttribute has been changed
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void XAttributeChangedDelegateUnsafe
        (
        XAttributeHandle* attr,
        ChangeTrackInfo* info,
        bool* cantBeUndoneFlag
        );

    /// <summary>
    /// Delegate method to allow for undo and redo processing of the XAttribute manager through callback
    /// </summary>
    /// <param name="xAttr">The Xattribute belonging to the XAttributeManager being effected</param>
    /// <param name="action">The ChangeTrackAction being performed</param>
    /// <param name="isUndo">True if it is an undo operation, false if it is a redo  operation</param>
    /// <param name="info">The ChangeTrackInfo of the operation</param>
    /// <param name="source">The data or application initiating the change track event</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void XAttributeUndoRedoDelegateUnsafe
        (
        XAttributeHandle* xAttr, //!< XAttribite handle of the affected XAttribute
        ChangeTrackAction action, //!< Change track action performed
        [MarshalAs (UnmanagedType.U1)] bool isUndo,
        ChangeTrackInfo* info, //!< Change track info
        ChangeTrackSource source //!< The source of the change track operation
        );

    /// <summary>
    /// Delegate method to listen for undo / redo actions on the current DgnDocment
    /// </summary>
    /// <param name="isUndo">True if event is undo event, false if it is a redo event.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void UndoRedoFinishedDelegate
        (
        [MarshalAs (UnmanagedType.U1)] bool isUndo
        );

    /// <summary>
    /// Delegate to perform notification for new load model reference
    /// </summary>
    /// <param name="modelRef">The model reference in which the load occured.</param>
    /// <param name="cause">the cause.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int ReferenceAttachedDelegateUnsafe
        (
        DgnModelRef* modelRef,
        int cause
        );

    /// <summary>
    /// Delegate to perform notifcation for detach model reference events.
    /// </summary>
    /// <param name="modelRef">The model reference (parent of current document)</param>
    /// <param name="pFileName">Name of the file.</param>
    /// <param name="cause">The cause.</param>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void ReferenceDetachedDelegateUnsafe
        (
        DgnModelRef* modelRef,
        char* pFileName,
        int cause
        );

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void ReferenceModifiedDelegateUnsafe
        (
        DgnAttachment* pOldRef,
        DgnAttachment* pNewRef,
        DgnModelRef* modelRef,
        [MarshalAs (UnmanagedType.U1)] bool changesWritten
        );

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate int ReferenceAttachDelegateUnsafe
        (
        char* fileName,
        char* fullSavedPath,
        DgnModelRef* parentModelRef
        );

    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public unsafe delegate void ReferenceNestingDelegateUnsafe
        (
        DgnModelRef* modelRef,
        int nestFlag,
        int nestDepth
        );

    /// <summary>
    /// Delegate to handle onidle events. An example of when this
    /// can be called is when a modal dialog is running and there
    /// are no events to process.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void SimpleDelegate ();

    /// <summary>
    /// Defines the borders of table cells
    /// </summary>
    public enum TableBorderOption
        {
        /// <summary>
        /// Top border
        /// </summary>
        Top = 0,
        /// <summary>
        /// Bottom border
        /// </summary>
        Bottom = 1,
        /// <summary>
        /// Left border
        /// </summary>
        Left = 2,
        /// <summary>
        /// Right border
        /// </summary>
        Right = 3,
        /// <summary>
        /// Interior borders
        /// </summary>
        Interior = 4,
        /// <summary>
        /// Exterior borders
        /// </summary>
        Exterior = 5,
        /// <summary>
        /// Interior Horizontal borders
        /// </summary>
        InteriorHorizontal = 6,
        /// <summary>
        /// Interior Vertical border
        /// </summary>
        InteriorVertical = 7,
        /// <summary>
        /// All borders
        /// </summary>
        All = 50,
        /// <summary>
        /// No borders
        /// </summary>
        None = 51,
        /// <summary>
        /// A border separator
        /// </summary>
        Separator = -1
        }

    /// <summary>
    /// Internal dock position
    /// </summary>
    public enum InternalDockPosition
        {
        /// <summary>
        /// Not docked
        /// </summary>
        NotDocked = 0,
        /// <summary>
        /// Left
        /// </summary>
        Left = 1,
        /// <summary>
        /// Right
        /// </summary>
        Right = 2,
        /// <summary>
        /// Top
        /// </summary>
        Top = 3,
        /// <summary>
        /// Bottom
        /// </summary>
        Bottom = 4,
        /// <summary>
        /// Not shown
        /// </summary>
        NotShown = 5,
        /// <summary>
        /// Center
        /// </summary>
        Center = 6
        }
    }
