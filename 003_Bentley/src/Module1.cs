/*
 * Relays native callbacks into the managed layer. Session, file, model-reference and write-lock
 * notifications are wrapped as managed objects and raised on the session singleton, while add-in,
 * macro, folder and expression requests go to managed managers. Several helpers keep a managed
 * object reachable from native memory by storing a GCHandle value in the first eight bytes of a
 * native record. Each such record goes through Alloc, then Set or Get, then Free, and Free zeroes
 * the slot. Native objects are built with a guarded allocate-then-construct pattern and torn down
 * by destroy helpers whose flag bit 0 decides whether the memory is also released.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Reads the first eight bytes of the context node as a 64-bit value and passes that value, not
    /// the node address, to FreeContextNode.
    /// </summary>
    internal static unsafe void FreeNativeHandle(msclr.interop.details.ContextNode* d)
    {
        FreeContextNode(*(long*)d);
    }

    /// <summary>
    /// Wraps the native descriptor pointer in an IntPtr so the managed SystemAddIn can create its
    /// single instance from it.
    /// </summary>
    internal static unsafe void StartSingletonAddIn(mdlDesc* ustnMdlDescriptor)
    {
        IntPtr desc = new IntPtr(ustnMdlDescriptor);
        Bentley.MstnPlatformNET.SystemAddIn.CreateSingleton(desc);
    }

    internal static unsafe void ReleaseIssueHudMarker(Bentley.MstnPlatformNET.Internal.IssueResolutionHUDMarker* d)
    {
    }

    /// <summary>
    /// Treats the issue marker as a HUDMarkerTreeNode and appends the description, separated by the
    /// given delimiter.
    /// </summary>
    internal static unsafe void AddHudMarkerNode(Bentley.MstnPlatformNET.Internal.IssueResolutionHUDMarker* d, Bentley.WString* description, char* delimiter)
    {
        AppendHudMarkerDescription((Bentley.DgnPlatform.HUDMarkerTreeNode*)d, description, delimiter);
    }

    internal static unsafe void HudMarkerViewportPoint(Bentley.MstnPlatformNET.Internal.IssueResolutionHUDMarker* d, Bentley.DgnPlatform.Viewport* viewport, Bentley.Point2d* point)
    {
    }

    /// <summary>
    /// Initializes the marker category through its base HUDMarkerCategory record.
    /// </summary>
    internal static unsafe void InitHudMarkerCategory(Bentley.MstnPlatformNET.Internal.MarkupHUDMarkerCategory* d)
    {
        InitHudMarkerCategoryBase((Bentley.DgnPlatform.HUDMarkerCategory*)d);
    }

    /// <summary>
    /// Clears the cached punch items only when a new work set is supplied; a change to a null work
    /// set leaves the cache as it is, and the old work set is never read.
    /// </summary>
    internal static unsafe void OnWorkSetChanged(Bentley.MstnPlatformNET.Internal.IssueResolutionWorkSetEventListener* d, Bentley.DgnPlatform.DgnWorkSet* oldWorkSet, Bentley.DgnPlatform.DgnWorkSet* newWorkSet)
    {
        if (null != newWorkSet)
        {
            Bentley.MstnPlatformNET.Internal.IssueResolutionCacheManager.GetManager().ClearPunchItems();
        }
    }

    /// <summary>
    /// The native record holds a GCHandle value in its first eight bytes. This converts it back to
    /// a handle and casts the target, so a target of another type throws InvalidCastException and a
    /// null target returns null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Bentley.MstnPlatformNET.Internal.DesignModelIssue GetManagedIssue(OpaqueHandle* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle issue = (System.Runtime.InteropServices.GCHandle)address;
        return (Bentley.MstnPlatformNET.Internal.DesignModelIssue)issue.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle in place, so no new handle is allocated and the
    /// slot value stays the same. The old target is no longer reachable through this record, and
    /// the same record pointer is returned for chaining.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe OpaqueHandle* SetManagedIssue(OpaqueHandle* d, Bentley.MstnPlatformNET.Internal.DesignModelIssue t)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle issue = (System.Runtime.InteropServices.GCHandle)address;
        issue.Target = t;
        return d;
    }

    /// <summary>
    /// Frees the handle so the collector can reclaim the issue once nothing else refers to it, then
    /// zeroes the slot so the record no longer carries the freed handle value. Call it once per
    /// allocated handle, after the last Get or Set.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeManagedIssueHandle(OpaqueHandle* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle issue = (System.Runtime.InteropServices.GCHandle)address;
        issue.Free();
        *(long*)d = 0L;
    }

    /// <summary>
    /// Creates the participator on first use and caches it in a static field, so later calls return
    /// the same native object.
    /// </summary>
    internal static unsafe Bentley.MstnPlatform.ExternalMacrosParticipator* GetExternalMacrosParticipator()
    {
        if (null == externalMacrosParticipator)
        {
            // Allocates 56 bytes, then constructs in place. If the constructor throws,
            // cleanupMemory is still false and the finally block frees the block before the
            // exception leaves. On success the flag is set and the memory is kept for the cached
            // object.
            Bentley.MstnPlatform.ExternalMacrosParticipator* ptr = (Bentley.MstnPlatform.ExternalMacrosParticipator*)@new(56ul);
            bool cleanupMemory = false;
            Bentley.MstnPlatform.ExternalMacrosParticipator* ptr1;
            try
            {
                if (null == ptr)
                {
                    ptr1 = null;
                }
                else
                {
                    ptr1 = ConstructExternalMacrosParticipator(ptr);
                }
                cleanupMemory = true;
            }
            finally
            {
                if (!cleanupMemory)
                {
                    @delete(ptr, 56ul);
                }
            }
            // If the allocation returned null, the field stays null and the next call tries again.
            externalMacrosParticipator = ptr1;
        }
        return externalMacrosParticipator;
    }

    /// <summary>
    /// Wraps the native file in its managed DgnFile and raises the master-file-start event on the
    /// session singleton.
    /// </summary>
    internal static unsafe void OnMasterFileStart(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.DgnPlatform.DgnFile* nfile)
    {
        Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
        session.RaiseMasterFileStart(Bentley.DgnPlatformNET.DgnFile.GetDgnFile((IntPtr)nfile));
    }

    /// <summary>
    /// One native callback serves two events: changingFiles true raises MasterFileChanging, and
    /// false raises MasterFileStop, each with the same wrapped file.
    /// </summary>
    internal static unsafe void OnMasterFileChangingOrStop(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.DgnPlatform.DgnFile* nfile, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool changingFiles)
    {
        if (changingFiles)
        {
            Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
            session.RaiseMasterFileChanging(Bentley.DgnPlatformNET.DgnFile.GetDgnFile((IntPtr)nfile));
        }
        else
        {
            Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
            session.RaiseMasterFileStop(Bentley.DgnPlatformNET.DgnFile.GetDgnFile((IntPtr)nfile));
        }
    }

    internal static unsafe void OnModelRefPreActivate(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.DgnPlatform.DgnModelRef* native)
    {
        Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
        session.RaiseModelRefPreActivate(Bentley.DgnPlatformNET.DgnModelRef.GetModelRef((IntPtr)native));
    }

    /// <summary>
    /// Native passes the new reference first and the old one second; both are wrapped and raised in
    /// the same new, old order. OnModelRefActivated below follows identical steps but raises the
    /// Activated event.
    /// </summary>
    internal static unsafe void OnModelRefActivate(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.DgnPlatform.DgnModelRef* newModelRef, Bentley.DgnPlatform.DgnModelRef* oldModelRef)
    {
        Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
        Bentley.DgnPlatformNET.DgnModelRef oldRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef((IntPtr)oldModelRef);
        Bentley.DgnPlatformNET.DgnModelRef newRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef((IntPtr)newModelRef);
        session.RaiseModelRefActivate(newRef, oldRef);
    }

    internal static unsafe void OnModelRefActivated(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.DgnPlatform.DgnModelRef* newModelRef, Bentley.DgnPlatform.DgnModelRef* oldModelRef)
    {
        Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
        Bentley.DgnPlatformNET.DgnModelRef oldRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef((IntPtr)oldModelRef);
        Bentley.DgnPlatformNET.DgnModelRef newRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef((IntPtr)newModelRef);
        session.RaiseModelRefActivated(newRef, oldRef);
    }

    /// <summary>
    /// Converts the native file vector to a managed sequence with ToDgnFileList before raising the
    /// event; OnWriteLockReleased below does the same for the Released event.
    /// </summary>
    internal static unsafe void OnWriteLockRelease(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.Bstdcxx.NativeRecord97* dgnFileVector)
    {
        Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
        System.Collections.Generic.IEnumerable<Bentley.DgnPlatformNET.DgnFile> files = ToDgnFileList(dgnFileVector);
        session.RaiseWriteLockRelease(files);
    }

    internal static unsafe void OnWriteLockReleased(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.Bstdcxx.NativeRecord97* dgnFileVector)
    {
        Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
        System.Collections.Generic.IEnumerable<Bentley.DgnPlatformNET.DgnFile> files = ToDgnFileList(dgnFileVector);
        session.RaiseWriteLockReleased(files);
    }

    /// <summary>
    /// Raises WriteLocked with the managed wrapper of the single file that was locked.
    /// </summary>
    internal static unsafe void OnWriteLocked(Bentley.MstnPlatformNET.InteropSessionMonitor* d, Bentley.DgnPlatform.DgnFile* nfile)
    {
        Bentley.MstnPlatformNET.Session session = Bentley.MstnPlatformNET.Session.Instance;
        session.RaiseWriteLocked(Bentley.DgnPlatformNET.DgnFile.GetDgnFile((IntPtr)nfile));
    }

    /// <summary>
    /// Raises the transaction-closed event on the session singleton; the handler pointer is not
    /// needed for it.
    /// </summary>
    internal static unsafe void OnNamedBoundaryTransactionClosed(Bentley.MstnPlatformNET.InteropNamedBoundaryEventHandler* d)
    {
        Bentley.MstnPlatformNET.Session.Instance.RaiseNamedBoundaryTransactionClosedEvent();
    }

    /// <summary>
    /// Destroys the handler through its native record type.
    /// </summary>
    internal static unsafe void ReleaseNamedBoundaryHandler(Bentley.MstnPlatformNET.InteropNamedBoundaryEventHandler* d)
    {
        DestroyHandlerRecord((Bentley.NativeRecord01*)d);
    }

    /// <summary>
    /// Has the session define its built-in runtime macros; the legacy variant below does the same
    /// (neither the macro admin pointer nor the install directory is needed for it).
    /// </summary>
    internal static unsafe void DefineBuiltinMacros(Bentley.DgnPlatform.MacroConfigurationAdmin* macroAdmin)
    {
        DefineBuiltinRuntimeMacros();
    }

    internal static unsafe void DefineLegacyBuiltinMacros(Bentley.DgnPlatform.MacroConfigurationAdmin* macroAdmin, char* installDirectory)
    {
        DefineBuiltinRuntimeMacros();
    }

    /// <summary>
    /// Asks the session to create its special folders.
    /// </summary>
    internal static void CreateSessionFolders()
    {
        Bentley.MstnPlatformNET.Session.CreateSpecialFolders();
    }

    /// <summary>
    /// Returns the session's restore status as an int; verboseOperation arrives as a one-byte bool.
    /// </summary>
    internal static int RestoreSessionDefaults([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool verboseOperation)
    {
        return RestoreDefaults(verboseOperation);
    }

    /// <summary>
    /// Registers the native interop provider only when no log interface is registered yet, so
    /// repeated calls keep whichever provider came first.
    /// </summary>
    internal static void EnsureNativeLogProvider()
    {
        if (!Bentley.Logging.LoggerConfig.isInterfaceRegistered())
        {
            Bentley.Logging.LoggerConfig.registerLogInterface(new Bentley.NativeLogging.Provider.NativeInteropProvider());
        }
    }

    internal static void RaiseViewGroupSynchronize()
    {
        Bentley.MstnPlatformNET.ViewGroupHistory.Instance.RaiseSynchronizeEvent();
    }

    /// <summary>
    /// Returns "0" unless the current user's subkey opened below exists and its BuddiRegionCode
    /// value reads exactly "102". For example, a value of "5" and a missing key both give "0"; only
    /// "102" is passed through.
    /// </summary>
    internal static string GetBuddiRegionCode()
    {
        String defaultBuddiRegionCode = "0";
        using (Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Bentley"))
        {
            // Both null checks are needed: OpenSubKey returns null when the key is missing, GetValue
            // returns null when the value is missing, and calling ToString on either would throw.
            if (null != root && null != root.GetValue("BuddiRegionCode"))
            {
                string value = root.GetValue("BuddiRegionCode").ToString();
                if (value == "102")
                {
                    defaultBuddiRegionCode = value;
                }
            }
        }
        return defaultBuddiRegionCode;
    }

    /// <summary>
    /// Destroys the display style list through its native record type.
    /// </summary>
    internal static unsafe void ReleaseDisplayStyleList(Bentley.DgnPlatform.DisplayStyleList* d)
    {
        DestroyDisplayStyleRecords((Bentley.Bstdcxx.NativeRecord89*)d);
    }

    /// <summary>
    /// Both native wide strings are read into managed strings before the listener is notified, the
    /// feature string first in the argument list and the GUID second.
    /// </summary>
    internal static unsafe void NotifyFeatureTracking(Bentley.Internal.MstnPlatformNET.FeatureNotificationHandler* d, Bentley.WString* FeatureString, Bentley.WString* FeatureGUID)
    {
        string featureGUID = new string(GetWideChars((Bentley.Bstdcxx.NativeRecord80*)FeatureGUID));
        Bentley.Internal.MstnPlatformNET.FeatureTracking.NotifyToListener(new string(GetWideChars((Bentley.Bstdcxx.NativeRecord80*)FeatureString)), featureGUID);
    }

    /// <summary>
    /// Unlike the macros participator, this allocates a new 24-byte handler on every call and hands
    /// it to the caller. The guard frees the block only if construction throws, and a null
    /// allocation yields null.
    /// </summary>
    internal static unsafe Bentley.DgnIndexer.MstnIndexQueryHandler* GetMstnIndexQueryHandler()
    {
        Bentley.DgnIndexer.MstnIndexQueryHandler* ptr = (Bentley.DgnIndexer.MstnIndexQueryHandler*)AllocateBlock(24ul);
        bool cleanupMemory = false;
        Bentley.DgnIndexer.MstnIndexQueryHandler* ptr1;
        try
        {
            if (null == ptr)
            {
                ptr1 = null;
            }
            else
            {
                ptr1 = ConstructMstnIndexQueryHandler(ptr);
            }
            cleanupMemory = true;
        }
        finally
        {
            if (!cleanupMemory)
            {
                FreeBlock(ptr, 24ul);
            }
        }
        return ptr1;
    }

    /// <summary>
    /// Drops one reference through the shared ref-counted base; ReleaseEcRefCountedA and
    /// ReleaseEcRefCountedB below do the same for their record types.
    /// </summary>
    internal static unsafe void ReleaseIecIndexQueryHandler(Bentley.DgnPlatform.IECIndexQueryHandler* d)
    {
        ReleaseRefCounted((Bentley.RefCountedBase*)d);
    }

    internal static unsafe Bentley.DgnPlatform.DgnFile* GetScopeDgnFile(DgnIndexerBasedScope* d)
    {
        return null;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIndexerScopeActive(DgnIndexerBasedScope* d)
    {
        return false;
    }

    internal static unsafe Bentley.BentleyStatus ImportSchemaFromXml(DgnIndexerBasedScope* d, Bentley.WString* schemaXml, Bentley.DgnPlatform.SchemaInfo* schemaInfo, Bentley.ECN.SchemaMatchType matchType)
    {
        return Bentley.BentleyStatus.ERROR;
    }

    internal static unsafe Bentley.DgnPlatform.DgnModelRef* GetScopeModelRef(DgnIndexerBasedScope* d)
    {
        return null;
    }

    internal static unsafe void ReleaseEcRefCountedA(Bentley.ECN.RefCountedRecordA* d)
    {
        ReleaseRefCounted((Bentley.RefCountedBase*)d);
    }

    internal static unsafe void ReleaseEcRefCountedB(Bentley.ECN.RefCountedRecordB* d)
    {
        ReleaseRefCounted((Bentley.RefCountedBase*)d);
    }

    /// <summary>
    /// Uses the same handle-in-record scheme as the issue helpers: the first eight bytes of the
    /// range hold a GCHandle whose target must be the instance list, and FreeInstanceListHandle
    /// below ends its lifetime.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.List<Bentley.ECObjects.Instance.IECInstance> GetInstanceList(TextRange* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle instances = (System.Runtime.InteropServices.GCHandle)address;
        return (System.Collections.Generic.List<Bentley.ECObjects.Instance.IECInstance>)instances.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeInstanceListHandle(TextRange* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle instances = (System.Runtime.InteropServices.GCHandle)address;
        instances.Free();
        *(long*)d = 0L;
    }

    /// <summary>
    /// Returns the boxed value the handle holds as a ValueType reference; GetValueTypeCopy below
    /// performs the same steps.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe ValueType GetValueTypeTarget(ListUnit* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle value = (System.Runtime.InteropServices.GCHandle)address;
        return (ValueType)value.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe ValueType GetValueTypeCopy(ListUnit* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle value = (System.Runtime.InteropServices.GCHandle)address;
        return (ValueType)value.Target;
    }

    /// <summary>
    /// Stores t as the new target of the existing handle. A value type arrives here already boxed
    /// as ValueType, so later reads return that box.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ListUnit* SetValueTypeTarget(ListUnit* d, ValueType t)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle value = (System.Runtime.InteropServices.GCHandle)address;
        value.Target = t;
        return d;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot; this pairs with AllocValueTypeHandle, which must have
    /// run first on the same record.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeValueTypeHandle(ListUnit* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle value = (System.Runtime.InteropServices.GCHandle)address;
        value.Free();
        *(long*)d = 0L;
    }

    /// <summary>
    /// Starts a record's lifetime by allocating a normal handle with a null target and writing its
    /// value into the first eight bytes, overwriting whatever was there, so Set can fill the target
    /// later. Call it once per record before Set, and pair it with one Free.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ListUnit* AllocValueTypeHandle(ListUnit* d)
    {
        IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)d = value.ToInt64();
        return d;
    }

    /// <summary>
    /// Reads a list of query helper and string pairs from the record's handle; FreeTupleQueryHandle
    /// below releases it.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.List<Tuple<Bentley.DgnIndexer.ECQueryHelper, string>> GetTupleQueryList(LabelValue* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle instances = (System.Runtime.InteropServices.GCHandle)address;
        return (System.Collections.Generic.List<Tuple<Bentley.DgnIndexer.ECQueryHelper, string>>)instances.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeTupleQueryHandle(LabelValue* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle instances = (System.Runtime.InteropServices.GCHandle)address;
        instances.Free();
        *(long*)d = 0L;
    }

    /// <summary>
    /// Query handler records follow the full Alloc, Set, Get and Free cycle, all on the first eight
    /// bytes of the LinkWord.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Bentley.DgnIndexer.MstnInteropQueryHandler GetInteropQueryHandler(LinkWord* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle qh = (System.Runtime.InteropServices.GCHandle)address;
        return (Bentley.DgnIndexer.MstnInteropQueryHandler)qh.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe LinkWord* SetInteropQueryHandler(LinkWord* d, Bentley.DgnIndexer.MstnInteropQueryHandler t)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle qh = (System.Runtime.InteropServices.GCHandle)address;
        qh.Target = t;
        return d;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeInteropQueryHandle(LinkWord* d)
    {
        IntPtr address = new IntPtr(*(long*)d);
        System.Runtime.InteropServices.GCHandle qh = (System.Runtime.InteropServices.GCHandle)address;
        qh.Free();
        *(long*)d = 0L;
    }

    /// <summary>
    /// Allocates an empty handle for a query handler record and stores its value in the slot; Set
    /// must follow before Get returns a handler.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe LinkWord* AllocInteropQueryHandle(LinkWord* d)
    {
        IntPtr value = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)d = value.ToInt64();
        return d;
    }

    internal static unsafe void ReleaseExtractedSheet(Bentley.Internal.MstnPlatformNET.ExtractedSheetDef* d)
    {
        DestroySheetDef((Bentley.DgnPlatform.SheetDef*)d);
    }

    /// <summary>
    /// Reinterprets the collector as its native map type and destroys that map; the keyword
    /// collector below follows the same pattern.
    /// </summary>
    internal static unsafe void ReleaseNamedExpressionCollector(Bentley.Internal.MstnPlatformNET.CollectNamedExpressions* d)
    {
        DestroyNamedExpressionMap((std.NamedExpressionMap*)d);
    }

    internal static unsafe void ReleaseKeywordCollector(Bentley.Internal.MstnPlatformNET.CollectKeywords* d)
    {
        DestroyKeywordMap((std.KeywordMap*)d);
    }

    /// <summary>
    /// Evaluates a named expression and writes a yes/no answer to *result. It returns 0 only after
    /// *result is written; every other path returns 32768 and leaves *result untouched, including
    /// when evaluation is blocked.
    /// </summary>
    internal static unsafe int mdlNamedExpression_EvaluateAsCriteria(bool* result, char* expressionName, char* dgnlibName)
    {
        if (IsNamedExpressionEvaluationBlocked())
        {
            return 32768;
        }
        // Tries an inline definition first, using the symbol sets collection passed to
        // GetInlineExpression. Only when that yields null or empty is the expression looked up in
        // the named dgnlib.
        string exprName = new string(expressionName);
        System.Collections.Specialized.StringCollection symbolSets = new System.Collections.Specialized.StringCollection();
        string expression = Bentley.Internal.MstnPlatformNET.NamedExpressionManager.GetInlineExpression(exprName, symbolSets);
        object evalResult;
        if (!string.IsNullOrEmpty(expression))
        {
            evalResult = Bentley.Internal.MstnPlatformNET.NamedExpressionManager.EvaluateExpression(expression, null, symbolSets);
        }
        else
        {
            // The lookup takes the name and library copied to managed strings. A missing expression ends
            // with 32768; otherwise the expression's own required symbol sets drive evaluation.
            Bentley.Internal.MstnPlatformNET.NamedExpression namExp = Bentley.Internal.MstnPlatformNET.NamedExpressionManager.GetExpressionFromDgnlibFile(new string(expressionName), new string(dgnlibName), false);
            if (null == namExp)
            {
                return 32768;
            }
            System.Collections.Specialized.StringCollection mergedSymbolSets = namExp.RequiredSymbolSets;
            evalResult = Bentley.Internal.MstnPlatformNET.NamedExpressionManager.EvaluateExpression(namExp.Expression, null, mergedSymbolSets);
        }
        // This null check comes before GetType, which would otherwise throw on a null result.
        if (null == evalResult)
        {
            return 32768;
        }
        System.Type boolType = typeof(bool);
        // An exact bool is used directly. Anything else goes through Convert.ToBoolean: the int 5
        // gives true and the string "False" gives false, while the string "yes" throws
        // FormatException, is caught, and ends in 32768.
        if (evalResult.GetType() == boolType)
        {
            bool boolResult = (bool)evalResult;
            bool beResult = boolResult ? true : false;
            *result = beResult;
            return 0;
        }
        try
        {
            bool convertedResult = System.Convert.ToBoolean(evalResult);
            bool beResult = convertedResult ? true : false;
            *result = beResult;
            return 0;
        }
        catch (System.Exception)
        {
        }
        return 32768;
    }

    /// <summary>
    /// Initializes the entry in place through its base record and returns the same pointer so the
    /// caller can chain it.
    /// </summary>
    internal static unsafe std.EntryRecord* InitStdEntry(std.EntryRecord* d, std.EntryKey* key, std.EntryValue* value)
    {
        InitStdEntryBase((std.EntryRecordBase*)d, key, value);
        return d;
    }

    /// <summary>
    /// Releases the node through its base node record.
    /// </summary>
    internal static unsafe void ReleaseStdNode(std.NodeRecord* d)
    {
        ReleaseStdNodeBase((std.NodeRecordBase*)d);
    }

    /// <summary>
    /// Destroys the entry's members, then frees its 16 bytes only when bit 0 of flags is set. For
    /// example, flags 1 destroys and frees, while flags 0 only destroys, for storage owned
    /// elsewhere. The same pointer is returned either way.
    /// </summary>
    internal static unsafe void* DestroyExpressionEntry(Bentley.Internal.MstnPlatformNET.ExpressionEntry* d, uint flags)
    {
        DestroyExpressionEntryMembers(d);
        if ((flags & 1u) != 0u)
        {
            @delete(d, 16ul);
        }
        return (void*)d;
    }

    /// <summary>
    /// Destroys the entry through its native record type; the style collection below is handled the
    /// same way.
    /// </summary>
    internal static unsafe void ReleaseBentleyEntry(Bentley.NativeRecord58* d)
    {
        DestroyEntryRecord((Bentley.NativeRecord27*)d);
    }

    internal static unsafe void ReleaseDetailingSymbolStyles(Bentley.DgnPlatform.DetailingSymbolStyleCollection* d)
    {
        DestroyStyleCollection((Bentley.NativeRecord12*)d);
    }

    /// <summary>
    /// Initializes the XDataTree session manager.
    /// </summary>
    internal static void ecxDataTreeMgr_Initialize()
    {
        Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMgr.Initialize();
    }

    internal static unsafe void ClearKeyboardStrings(Bentley.MstnPlatformNET.XDataTree.ManagedKeyTipProvider* d)
    {
        Bentley.MstnPlatformNET.XDataTree.UserInterfaceMgr.ClearKeyboardStrings();
    }

    internal static unsafe void PrepareXDataTreeClose(Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMonitor* d)
    {
        Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMgr.PrepareToCloseFile();
    }

    /// <summary>
    /// Task tools are refreshed only once graphics are initialized; before that the call is
    /// skipped.
    /// </summary>
    internal static unsafe void RefreshTaskToolsIfGraphics(Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMonitor* d)
    {
        if (mdlSystem_isGraphicsInitialized())
        {
            Bentley.MstnPlatformNET.XDataTree.UserInterfaceMgr.RefreshTaskTools();
        }
    }

    internal static unsafe void InformExtendersOfShutdown(Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMonitor* d)
    {
        Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMgr.InformExtendersOfShutdown();
    }

    /// <summary>
    /// Asks the session manager to refresh all of its session-based data.
    /// </summary>
    internal static unsafe void RefreshSessionData(Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMonitor* d)
    {
        Bentley.MstnPlatformNET.XDataTree.XDataTreeSessionMgr.RefreshAllSessionBasedData();
    }

    /// <summary>
    /// Delegates the task id lookup to the add-in manager; the add-in of the task comes back as an
    /// object, null unless it is a newer-generation add-in.
    /// </summary>
    internal static object FindAddInByTaskIdNewer(string taskId)
    {
        Bentley.Internal.MicroStation.DotNetShim.Launcher launcher = Bentley.Internal.MicroStation.DotNetShim.AppManager.Instance._FindLauncherByTaskId(taskId);
        return null == launcher ? null : launcher.NewerAddIn;
    }

    /// <summary>
    /// Copies the three native strings into managed ones and loads the add-in into the current
    /// application domain. The appDomainName string is passed along, the fork function and
    /// parameters travel as raw 64-bit values, and the status goes back through statusCodeP.
    /// </summary>
    internal static unsafe mdlDesc* addInManager_loadAddInViaMA(int* statusCodeP, char* addInMaName, char* taskIdP, char* appDomainName, long iForkFunc, long iForkParams)
    {
        System.AppDomain domain = System.AppDomain.CurrentDomain;
        string sAppDomainName = new string(appDomainName);
        string sTaskId = new string(taskIdP);
        string sAddInMaName = new string(addInMaName);
        return Bentley.Internal.MicroStation.DotNetShim.AppManager.LoadAddInViaMALocalDomain(statusCodeP, sAddInMaName, sTaskId, sAppDomainName, (delegate*<Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams, mdlDesc*>)iForkFunc, (Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams*)iForkParams, domain);
    }

    /// <summary>
    /// Copies the task id and passes keepStub through unchanged; the manager's answer goes back as
    /// a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool addInManager_unloadAddInByTaskId(char* taskIdP, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool keepStub)
    {
        Bentley.Internal.MicroStation.DotNetShim.AppManager managerInstance = Bentley.Internal.MicroStation.DotNetShim.AppManager.Instance;
        string sTaskId = new string(taskIdP);
        return managerInstance.UnloadAddInByTaskId(sTaskId, keepStub ? 1 : 0);
    }

    /// <summary>
    /// Hands the native command, the unparsed text copied to a managed string, and the source code
    /// to the add-in manager.
    /// </summary>
    internal static unsafe void addInManager_handleCommand(command* cmd, char* unparsed, int cmdSource)
    {
        Bentley.Internal.MicroStation.DotNetShim.AppManager.HandleCommand(cmd, new string(unparsed), cmdSource);
    }

    /// <summary>
    /// Builds the lookup key as the assembly's base name and the task id joined by a comma; for
    /// example, base name "Tools" and task id "T1" give "Tools,T1". A zero IntPtr from the manager
    /// comes back as a null descriptor.
    /// </summary>
    internal static unsafe mdlDesc* addInManager_isAddInLoadedByAssemblyNameAndTaskId(char* assemblyNameP, char* taskIdP)
    {
        string sAssemblyName = new string(assemblyNameP);
        string sTaskId = new string(taskIdP);
        string[] nameTaskId =
        {
            Bentley.Internal.MicroStation.DotNetShim.AppManager.BaseNameFromAssemblyName(sAssemblyName),
            sTaskId
        };
        string combined = string.Join(",", nameTaskId);
        IntPtr ptr = Bentley.Internal.MicroStation.DotNetShim.AppManager.Instance.IsAddInLoaded(combined);
        return (mdlDesc*)ptr.ToPointer();
    }

    /// <summary>
    /// Copies the file name and loads its command table without attaching it to an add-in.
    /// </summary>
    internal static unsafe void addInManager_loadCommandTableFromDll(char* fileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool logResult)
    {
        string sFileName = new string(fileName);
        Bentley.MstnPlatformNET.AddIn.LoadUnattachedCommandTable(sFileName);
    }

    /// <summary>
    /// Reports bad characters by whether Path.GetFileName throws. On .NET Framework 4.5 a name
    /// containing an invalid path character such as '|' throws ArgumentException, so "a|b.rsc"
    /// returns true and "a.rsc" returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool mdlSystem_filenameContainsBadCharacters(char* resourceFileNameP)
    {
        string resourceFileName = new string(resourceFileNameP);
        bool badFile = false;
        try
        {
            string fileName = System.IO.Path.GetFileName(resourceFileName);
        }
        catch (System.Exception)
        {
            badFile = true;
        }
        return badFile;
    }

    /// <summary>
    /// Follows the same destroy-then-optionally-free rule as DestroyExpressionEntry, for a 24-byte
    /// record.
    /// </summary>
    internal static unsafe void* DestroyBstdFa(Bentley.Bstdcxx.NativeRecord110* d, uint flags)
    {
        DestroyBstdFaMembers(d);
        if ((flags & 1u) != 0u)
        {
            @delete(d, 24ul);
        }
        return (void*)d;
    }

    /// <summary>
    /// Upper-cases with the invariant culture before hashing, so "plan.dgn" and "PLAN.DGN" give the
    /// same value from HighOrderIntFromMD5.
    /// </summary>
    internal static unsafe int HashFileNameMd5(char* fileName)
    {
        return Bentley.General.Hash.HighOrderIntFromMD5(new string(fileName).ToUpperInvariant());
    }

    /// <summary>
    /// Converts one character to its digit value in base 8, 10 or 16, returning -1 when it is not a
    /// digit of that base. Base 8 accepts only '0' to '7'. Base 16 adds 'a' to 'f' and 'A' to 'F'
    /// as 10 to 15. Any base other than 8 or 16 behaves as base 10. Examples: 'c' in base 16 gives
    /// 12, '9' in base 8 gives -1, and 'a' in base 10 gives -1.
    /// </summary>
    internal static unsafe int ParseDigitChar(std.DigitTraits* d, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _Ch, int _Base)
    {
        if (_Base != 8)
        {
            if ('0' <= _Ch && _Ch <= '9')
            {
                return _Ch - '0';
            }
            if (_Base != 16)
            {
                return -1;
            }
            if ('a' <= _Ch && _Ch <= 'f')
            {
                return _Ch - 'a' + 10;
            }
            if ('A' <= _Ch && _Ch <= 'F')
            {
                return _Ch - 'A' + 10;
            }
            return -1;
        }
        else if (_Ch >= '0' && _Ch <= '7')
        {
            return _Ch - '0';
        }
        return -1;
    }

    /// <summary>
    /// Parses the keyin data from the XML parent by treating the command data as KeyinData, and
    /// returns that parser's status.
    /// </summary>
    internal static unsafe Bentley.BentleyStatus ParseKeyinXml(Bentley.MstnPlatform.CommandData* d, Bentley.BeXmlNode* parent)
    {
        return ParseKeyinDataXml((Bentley.MstnPlatform.KeyinData*)d, parent);
    }

    /// <summary>
    /// Allocates and constructs a 24-byte reset record with the same guard as the other allocators,
    /// so the block is freed only when the constructor throws.
    /// </summary>
    internal static unsafe Bentley.MstnPlatform.ResetData* AllocResetData(Bentley.BeXmlNode* node)
    {
        Bentley.MstnPlatform.ResetData* ptr = (Bentley.MstnPlatform.ResetData*)AllocateBlock(24ul);
        bool cleanupMemory = false;
        Bentley.MstnPlatform.ResetData* ptr1;
        try
        {
            if (null == ptr)
            {
                ptr1 = null;
            }
            else
            {
                ptr1 = ConstructResetData(ptr);
            }
            cleanupMemory = true;
        }
        finally
        {
            if (!cleanupMemory)
            {
                FreeBlock(ptr, 24ul);
            }
        }
        return ptr1;
    }

    /// <summary>
    /// Queues a synchronized reset at the end of the input queue and returns SUCCESS.
    /// </summary>
    internal static unsafe Bentley.BentleyStatus SendSynchronizedReset(Bentley.MstnPlatform.ResetData* d)
    {
        mdlInput_sendSynchronizedReset(MSInputQueuePos.INPUTQ_EOQ, 0L);
        return Bentley.BentleyStatus.SUCCESS;
    }

    /// <summary>
    /// Destroys the formatted string through its WString base.
    /// </summary>
    internal static unsafe void ReleaseWPrintfString(Bentley.WPrintfString* d)
    {
        DestroyWString((Bentley.WString*)d);
    }

    internal static unsafe Bentley.BentleyStatus ProcessCommentData(Bentley.MstnPlatform.CommentData* d)
    {
        return Bentley.BentleyStatus.SUCCESS;
    }

    internal static unsafe Bentley.BentleyStatus ProcessViewModelData(Bentley.MstnPlatform.ViewModelData* d)
    {
        return Bentley.BentleyStatus.SUCCESS;
    }

    /// <summary>
    /// Each call flips the shared macroEventFlag, so two calls restore its previous state.
    /// </summary>
    internal static unsafe Bentley.BentleyStatus ToggleMacroEventFlag(Bentley.MstnPlatform.MacroEventCollector* d)
    {
        macroEventFlag = !macroEventFlag;
        return Bentley.BentleyStatus.SUCCESS;
    }

    internal static unsafe void ReleasePtHandle(Bentley.MstnPlatform.ScopedBlockHandle* d)
    {
        DestroyNativeBlock((Bentley.NativeBlock*)d);
    }

    /// <summary>
    /// Forwards the window title to the modal-open handler only while macro playback is active.
    /// </summary>
    internal static unsafe void OnModalDialogOpen(int dialogId, mdlDesc* ownerMd, char* windowTitle)
    {
        if (IsMacroPlaybackActive())
        {
            mdlDialog_callModalOpenHandler(windowTitle);
        }
    }

    internal static unsafe void OnPropertyValueChanged(char* propertyName, char* propertyValue)
    {
    }

    /// <summary>
    /// Returns -1 when no input is pending, otherwise the shared pendingInputValue.
    /// </summary>
    internal static int GetPendingInputFlag()
    {
        int asyncToken;
        if (!HasPendingInput())
        {
            asyncToken = -1;
        }
        else
        {
            asyncToken = pendingInputValue;
        }
        return asyncToken;
    }

    /// <summary>
    /// Reports 0 ticks during macro playback, so any interval computed from two readings is 0 while
    /// playback runs; otherwise it returns the system tick count.
    /// </summary>
    internal static uint mdlDialog_getTicks()
    {
        if (IsMacroPlaybackActive())
        {
            return 0;
        }
        else
        {
            return mdlSystem_getTicks();
        }
    }

    /// <summary>
    /// Destroys the block, then frees its 8 bytes when bit 0 of flags is set; FreeBstdPvHandle
    /// below does the same for a 24-byte record.
    /// </summary>
    internal static unsafe void* FreePqHandle(Bentley.NativeBlock* d, uint flags)
    {
        DestroyNativeBlock(d);
        if ((flags & 1u) != 0u)
        {
            @delete(d, 8ul);
        }
        return (void*)d;
    }

    internal static unsafe void* FreeBstdPvHandle(Bentley.Bstdcxx.NativeRecord104* d, uint flags)
    {
        DestroyBstdPvMembers(d);
        if ((flags & 1u) != 0u)
        {
            @delete(d, 24ul);
        }
        return (void*)d;
    }

    /// <summary>
    /// Deletes the whole node chain starting at the head stored in the first eight bytes, then
    /// zeroes the head so the queue reads as empty and no freed node is reachable from it.
    /// </summary>
    internal static unsafe void ClearStdQueueHead(std.NodeQueue* d)
    {
        DeleteNodeChain(*(long*)d, 0L);
        *(long*)d = 0L;
    }

    /// <summary>
    /// Allocates an 80-byte class node with no flags, frees it only if its constructor throws, and
    /// appends the result to the queue. AppendStdNodeWithFlags below follows the same steps with a
    /// 48-byte flag node.
    /// </summary>
    internal static unsafe void AppendStdNode(std.NodeQueue* d)
    {
        std.ClassNode* ptr = (std.ClassNode*)@new(80ul);
        bool cleanupMemory = false;
        std.ClassNode* ptr1;
        try
        {
            if (null == ptr)
            {
                ptr1 = null;
            }
            else
            {
                ptr1 = ConstructClassNode(ptr, std._Node_type._N_class, std._Node_flags._Fl_none);
            }
            cleanupMemory = true;
        }
        finally
        {
            if (!cleanupMemory)
            {
                @delete(ptr, 80ul);
            }
        }
        AppendQueueNode(d, (std._Node_base*)ptr1);
    }

    internal static unsafe void AppendStdNodeWithFlags(std.NodeQueue* d)
    {
        std.FlagNode* ptr = (std.FlagNode*)@new(48ul);
        bool cleanupMemory = false;
        std.FlagNode* ptr1;
        try
        {
            if (null == ptr)
            {
                ptr1 = null;
            }
            else
            {
                ptr1 = ConstructFlagNode(ptr, std._Node_flags._Fl_none);
            }
            cleanupMemory = true;
        }
        finally
        {
            if (!cleanupMemory)
            {
                @delete(ptr, 48ul);
            }
        }
        AppendQueueNode(d, (std._Node_base*)ptr1);
    }

    /// <summary>
    /// Returns 0 when publishing yields a non-empty string, and 32768 when it yields null or empty.
    /// </summary>
    internal static unsafe int PublishPwDriveFile(char* path)
    {
        Bentley.Internal.MstnPlatformNET.PWDriveHelper pwDriveInstance = Bentley.Internal.MstnPlatformNET.PWDriveHelper.PWDriveHelperInstance;
        string dgnPath = new string(path);
        int status;
        if (!string.IsNullOrEmpty(pwDriveInstance.PublishFileToProject(dgnPath)))
        {
            status = 0;
        }
        else
        {
            status = 32768;
        }
        return status;
    }
}
