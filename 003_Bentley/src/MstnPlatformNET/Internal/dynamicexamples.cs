/*
 * Finds the installed examples folder, reads workspace state, and owns native accessor, option and
 * strategy objects for worksets. DynamicExamples matches the configured workspace and workset
 * names, then reads the workset root through a WorkSetMacrosAccessor and caches the result. Each
 * IDisposable wrapper keeps one native pointer in m_native and releases it in FreeNative, which
 * clears the field so that a second Dispose does nothing. The option and strategy base classes
 * expose that pointer through NativeObject only when a subclass overrides GetNative, and
 * MSWorkSetBuilderStrategyManager is built from a strategy's NativeObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.DgnPlatformNET;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Bentley.MstnPlatformNET.Internal
    {
    /// <summary>
    /// The expectations are that if examples are installed, the wking directory for running MicroStation Standalone or Connect
    /// will be within the folder tree given by the the returned value of this function. There is currently no return from this function if
    /// there is no installed folder.
    /// </summary>
    public class DynamicExamples
        {
        /// <summary>
        /// Cached folder path. It stays null whenever a lookup step fails, so each read of
        /// ExamplesDir repeats the whole lookup until one succeeds; after that, the stored path is
        /// returned without consulting the configuration again.
        /// </summary>
        private static System.String m_examplesDir = null;

        /// <summary>
        /// Get the folder in which you are likely to find installed DGN and other files to use as examples.
        /// </summary>
        public static string ExamplesDir
            {
            get
                {
                if (null == m_examplesDir)
                    {
                    // Both names come from configuration variables; if either is empty or
                    // whitespace, no workspace is searched and the property returns null.
                    string examplesWorkspaceName = ConfigurationManager.GetVariable ("_USTN_EXAMPLEWORKSPACENAME");
                    string examplesWorksetName = ConfigurationManager.GetVariable ("_USTN_EXAMPLEWORKSETNAME");

                    if (!String.IsNullOrWhiteSpace (examplesWorkspaceName) && !String.IsNullOrWhiteSpace (examplesWorksetName))
                        {
                        // Only workspaces of the installed configuration are candidates, so an
                        // examples workspace defined in any other configuration is not found.
                        IList<Bentley.DgnPlatformNET.DgnWorkSpace> workspaces = WorkSpaceManager.FetchWorkSpacesOfConfiguration ("_USTN_INSTALLED_CONFIGURATION");

                        DgnWorkSpace examplesWorkspace = null;
                        foreach (DgnWorkSpace ws in workspaces)
                            {
                            // Names are compared after lowering both sides, so a configured ABC
                            // matches a workspace named abc; the loop stops at the first match.
                            if (ws.Name.ToLower () == examplesWorkspaceName.ToLower ())
                                {
                                examplesWorkspace = ws;
                                break;
                                }
                            }
                        if (examplesWorkspace != null)
                            {
                            DgnWorkSet examplesWorkset = null;
                            // The workset is searched for only inside the matched workspace, using
                            // the same lowered comparison; when nothing matches, m_examplesDir
                            // stays null.
                            foreach (DgnWorkSet ws in examplesWorkspace.WorkSets)
                                {
                                if (ws.Name.ToLower () == examplesWorksetName.ToLower ())
                                    {
                                    examplesWorkset = ws;
                                    break;
                                    }
                                }
                            if (examplesWorkset != null)
                                {
                                // The accessor resolves macros as if this workset were the active
                                // one, so the root comes from the examples workset's configuration
                                // rather than from whatever workset the session has open.
                                using (WorkSetMacrosAccessor wsmAccessor = new WorkSetMacrosAccessor (examplesWorkset))
                                    m_examplesDir = wsmAccessor.GetVariable (MacroAccessStatus.Success, "_USTN_WORKSETROOT");
                                }
                            }
                        }
                    }
                // May be null; IsExamplesInstalled passes it to Directory.Exists unchanged.
                return m_examplesDir;
                }
            }

        /// <summary>
        /// Null until the first read of IsExamplesInstalled; after that it holds the answer for the
        /// rest of the process.
        /// </summary>
        private static bool? _isExamplesInstalled = null;
        /// <summary>
        /// Indicates that examples are installed at the location indicated by the value of the ExamplesDir property.
        /// </summary>
        /// <remarks>This property caches the answer to Directory.Exists(ExamplesDir), due to the performance impact
        /// of repeatedly checking the file system for the Examples folder.</remarks>
        public static bool IsExamplesInstalled
            {
            get
                {
                if (_isExamplesInstalled == null)
                    {
                    // Directory.Exists returns false for a null or missing path, so a failed
                    // ExamplesDir lookup is cached as false; after the first read, the file system
                    // is not checked again.
                    _isExamplesInstalled = Directory.Exists (ExamplesDir);
                    }

                return _isExamplesInstalled.Value;
                }
            }
        }

    /// <summary>
    /// Static entry points to the session's workspace state; most members pass the result of
    /// Module1.workSpaceManager_getInstance to another Module1 routine and return what that routine answers.
    /// </summary>
    public static partial class WorkSpaceManager
        {
        /// <summary>
        /// Tells the app what the underlying configuration storage mode is.
        /// </summary>
        unsafe public static ConfigurationSource ActiveConfigurationSource
            {
            get
                {
                // The native result is cast straight to ConfigurationSource, so the managed and
                // native enums must keep the same numeric value for each mode.
                return (ConfigurationSource)Module1.workSpaceManager_getConfigurationSource (Module1.workSpaceManager_getInstance ());
                }
            }

        /// <summary>
        /// Answers TRUE if the Workspace/Workset selection user interface is revising the environment configuration variables for a new WorkSet selection.
        /// </summary>
        unsafe public static bool IsChangingWorkSets
            {
            get
                {
                return Module1.workSpaceManager_isChangingWorkSets (Module1.workSpaceManager_getInstance ());
                }
            }

        /// <summary>
        /// The translated "none" string identifying that there are no worksets in the cached DgnWorkSetCollection associated with the application. .
        /// </summary>
        unsafe public static string NoWorkSetName { get { return new string (Module1.workSpaceManager_getNoWorkSetName ()); } }

        /// <summary>
        /// Determine if the connect configuration includes the no workset allowed flag.
        /// </summary>
        public static bool IsNoWorkSetAllowed ()
            {
            return Module1.workSpaceManager_isNoWorkSetAllowed ();
            }

        /// <summary>
        /// Erase all the cached worksets and workpaces. Typically called after a WorkSetCollection has been refreshed. If that happens, all workspace and workset pointers cached into
        /// the WorkSpaceManager must be cleared, or they will be stale, dangling pointers. Also a useful policy for an application that needs to discard all cached workset information in order to re-read from the authoring workset database.
        /// </summary>
        unsafe public static void ClearWorkspaceCollection ()
            {
            Module1.workSpaceManager_clearWorkSpaces (Module1.workSpaceManager_getInstance ());
            }
        }
    /// <summary>
    /// Access special Macros, such as _USTN_WORKSETROOT, that are mandatory for each active Workset of a Connect Configuration.
    /// </summary>
    public partial class WorkSetMacrosAccessor : System.IDisposable
        {
        /// <summary>
        /// Native accessor owned by this wrapper; it is null after FreeNative runs or when the
        /// allocation returned null.
        /// </summary>
        unsafe private Bentley.MstnPlatform.WorkSetMacrosAccessor* m_native;

        unsafe void FreeNative ()
            {
            Bentley.MstnPlatform.WorkSetMacrosAccessor* theNative;
            // Testing a local copy and then clearing m_native makes a second Dispose a no-op
            // instead of freeing the same object twice.
            if (null != (theNative = m_native))
                {
                // Released with a single Module1.workSetMacrosAccessor_destroy call that takes the flag 1u, whereas
                // WorkSpaceMacrosAccessor calls Module1.nonActiveMacrosAccessor_destruct and then delete as separate steps.
                Module1.workSetMacrosAccessor_destroy (theNative, 1u);
                m_native = null;
                }
            }
        /// <summary>
        /// Reconstitue the current workset from stored configuration.
        /// Intended for use by managed applications that need to discover
        /// workset related macros and configured folders, etc.
        /// DO NOT USE TO USE this to change stored workset settings!
        /// </summary>
        /// <param name="ws">A valid DgnWorkSet that will be accessed as if it were an active DgnWorkSetCollection<DgnWorkSet></param>
        unsafe public WorkSetMacrosAccessor (DgnWorkSet ws)
            {
            // Raw memory is allocated first and then initialised by Module1.workSetMacrosAccessor_construct; the size 88 must
            // stay equal to the size passed to delete in the failure path.
            Bentley.MstnPlatform.WorkSetMacrosAccessor* allocated = (Bentley.MstnPlatform.WorkSetMacrosAccessor*)Module1.@new (88ul);
            bool constructed = false;
            try
                {
                // ws must be non-null, because its NativeObject is read before any check; a null
                // allocation leaves m_native null rather than throwing.
                m_native = (null != allocated) ? Module1.workSetMacrosAccessor_construct (allocated,(Bentley.DgnPlatform.DgnWorkSet*)ws.NativeObject.ToPointer()) : null;
                constructed = true;
                }
            finally
                {
                // constructed is still false only when Module1.workSetMacrosAccessor_construct threw, and in that case the raw
                // block is released so it does not leak; on success, m_native owns the block.
                if (!constructed)
                    Module1.delete ((void*)allocated, 88ul);
                }
            }
        ///<summary>Dispose of this functor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            // Both branches free the native object, so the result is the same whether true or
            // false is passed.
            if (A_0)
                FreeNative ();
            else
                FreeNative ();
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            this.Dispose (true);
            // Once the native object is freed, there is nothing left for finalization to do.
            System.GC.SuppressFinalize (this);
            // Keeps the wrapper reachable until Dispose has finished with m_native.
            System.GC.KeepAlive (this);
            }
        }

    /// <summary>
    /// Access macros of Workset that should always be derived as if configured for a shared iTwin Server Mode administered WorkSet database.
    /// </summary>
    public class iTwinWorkSetMacrosAccessor : System.IDisposable
        {
        /// <summary>
        /// Native accessor owned by this wrapper, with the same null and lifetime rules as in
        /// WorkSetMacrosAccessor.
        /// </summary>
        unsafe private Bentley.MstnPlatform.iTwinWorkSetMacrosAccessor* m_native;

        unsafe void FreeNative ()
            {
            Bentley.MstnPlatform.iTwinWorkSetMacrosAccessor* theNative;
            if (null != (theNative = m_native))
                {
                // Released with one Module1.iTwinWorkSetMacrosAccessor_destroy call that takes 1u; the field is then cleared so
                // later calls skip the release.
                Module1.iTwinWorkSetMacrosAccessor_destroy (theNative, 1u);
                m_native = null;
                }
            }
        /// <summary>
        /// Resolve master workset root macro using the rules for a iTwin Connect WorkSetMacrosAccessor instance.
        /// DO NOT USE TO USE this to change stored workset settings!
        /// </summary>
        /// <param name="ws">A valid DgnWorkSet that will be accessed as if it were an active DgnWorkSetCollection<DgnWorkSet></param>
        unsafe public iTwinWorkSetMacrosAccessor (DgnWorkSet ws)
            {
            // Follows the same allocate-then-initialise pattern as WorkSetMacrosAccessor, here
            // with Module1.iTwinWorkSetMacrosAccessor_construct and the size 88 in both the allocation and the failure-path delete.
            Bentley.MstnPlatform.iTwinWorkSetMacrosAccessor* allocated = (Bentley.MstnPlatform.iTwinWorkSetMacrosAccessor*)Module1.@new (88ul);
            bool constructed = false;
            try
                {
                // ws must be non-null, because its native workset pointer is passed to
                // Module1.iTwinWorkSetMacrosAccessor_construct.
                m_native = (null != allocated) ? Module1.iTwinWorkSetMacrosAccessor_construct (allocated,(Bentley.DgnPlatform.DgnWorkSet*)ws.NativeObject.ToPointer()) : null;
                constructed = true;
                }
            finally
                {
                if (!constructed)
                    Module1.delete ((void*)allocated, 88ul);
                }
            }
        ///<summary>Dispose of this functor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            if (A_0)
                FreeNative ();
            else
                FreeNative ();
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            this.Dispose (true);
            System.GC.SuppressFinalize (this);
            System.GC.KeepAlive (this);
            }
        }

    public class WorkSpaceMacrosAccessor : System.IDisposable
        {
        /// <summary>
        /// Native workspace accessor; its allocation and its delete both use the size 80, unlike
        /// the 88 used by the workset accessors.
        /// </summary>
        unsafe private Bentley.MstnPlatform.WorkSpaceMacrosAccessor* m_native;

        unsafe void FreeNative ()
            {
            Bentley.MstnPlatform.WorkSpaceMacrosAccessor* theNative;
            if (null != (theNative = m_native))
                {
                Bentley.MstnPlatform.WorkSpaceMacrosAccessor* delArg1 = theNative;
                // Module1.nonActiveMacrosAccessor_destruct receives the pointer viewed as a NonActiveMacrosAccessor and runs
                // before delete, because the memory cannot be used once it is released.
                Module1.nonActiveMacrosAccessor_destruct ((Bentley.MstnPlatform.NonActiveMacrosAccessor*)delArg1);
                // This size must match the 80 used in the constructor.
                Module1.delete ((void*)delArg1, 80ul);
                m_native = null;
                }
            }
        /// <summary>
        /// Reconstitue the workspace from stored configuration.
        /// Intended for use by managed applications that need to discover
        /// workspace related macros and configured folders, etc.
        /// DO NOT USE TO USE this to change stored workspace settings!
        /// </summary>
        /// <param name="ws">A valid DgnWorkSpace.</param>
        unsafe public WorkSpaceMacrosAccessor (DgnWorkSpace ws)
            {
            Bentley.MstnPlatform.WorkSpaceMacrosAccessor* allocated = (Bentley.MstnPlatform.WorkSpaceMacrosAccessor*)Module1.@new (80ul);
            bool constructed = false;
            try
                {
                // ws must be non-null. Module1.workSpaceMacrosAccessor_construct initialises the fresh block from the
                // workspace's native pointer, and if it throws, control passes to the finally
                // below.
                m_native = (null != allocated) ? Module1.workSpaceMacrosAccessor_construct (allocated,(Bentley.DgnPlatform.DgnWorkSpace*)ws.NativeObject.ToPointer()) : null;
                constructed = true;
                }
            finally
                {
                if (!constructed)
                    Module1.delete ((void*)allocated, 80ul);
                }
            }
        ///<summary>Dispose of this functor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            if (A_0)
                FreeNative ();
            else
                FreeNative ();
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            this.Dispose (true);
            System.GC.SuppressFinalize (this);
            System.GC.KeepAlive (this);
            }
        }

    /// <summary>
    /// Access Connect Configuration macros without changing the active connect configuration.
    /// </summary>
    public partial class NonActiveConfigurationMacrosAccessor : System.IDisposable
        {
        /// <summary>
        /// Native accessor that is released when Dispose calls FreeNative.
        /// </summary>
        unsafe private Bentley.MstnPlatform.NonActiveConfigurationMacrosAccessor* m_native;

        /// <summary>Dispose of this functor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            // Both branches free the native object, so passing true or false makes no difference
            // here.
            if (A_0)
                FreeNative ();
            else
                FreeNative ();
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            this.Dispose (true);
            System.GC.SuppressFinalize (this);
            System.GC.KeepAlive (this);
            }
        }

    /// <summary>
    /// Abstract base class for specifying options for making copies of a (Managed/Native) WorkSet.
    /// </summary>
    public abstract class IWorkSetBuilderOptions : System.IDisposable
        {
        /// <summary>
        /// Shared by the options subclasses; the base GetNative ignores this field, so only an
        /// override makes it visible through NativeObject.
        /// </summary>
        private protected unsafe Bentley.MstnPlatform.IWorkSetBuilderOptions* m_native; 
        /// <summary>
        /// Free all native resource acquired for implementing this IDisposable instance.
        /// </summary>
        private protected unsafe void FreeNative ()
            {
            Bentley.MstnPlatform.IWorkSetBuilderOptions* theNative;
            if (null != (theNative = m_native))
                {
                // Module1.workSetBuilderOptions_destruct runs on the object before its memory is released with the size 48,
                // so it never works on a freed block.
                Module1.workSetBuilderOptions_destruct (theNative);
                Module1.delete ((void*)theNative, 48ul);
                m_native = null;
                }
            }
        /// <summary>
        /// The base version returns null; WorkSetBuilderOptions and WorkSetClonerOptions override
        /// it to return m_native.
        /// </summary>
        internal virtual unsafe Bentley.MstnPlatform.IWorkSetBuilderOptions* GetNative () { return null; }
        /// <summary>
        /// Pointer to the IntPtr storing the dereference of this object handle.
        /// </summary>
        public unsafe System.IntPtr NativeObject
            {
            get
                {
                // With the base GetNative this wraps a null pointer, which gives IntPtr.Zero.
                System.IntPtr returnValue = new System.IntPtr (GetNative ());
                System.GC.KeepAlive (this);
                return returnValue;
                }
            }
        ///<summary>Dispose of this functor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            if (A_0)
                FreeNative ();
            else
                FreeNative ();
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            this.Dispose (true);
            System.GC.SuppressFinalize (this);
            System.GC.KeepAlive (this);
            }
        }

    /// <summary>
    /// Specifies options for making copies of a worket.</summary>
    public class WorkSetBuilderOptions : IWorkSetBuilderOptions
        {
        /// <summary>
        /// Without this override, NativeObject would report IntPtr.Zero even when m_native is set.
        /// </summary>
        internal override unsafe Bentley.MstnPlatform.IWorkSetBuilderOptions* GetNative () { return this.m_native; }
        /// <summary></summary>
        /// <param name="A_0"></param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            // Frees the native object, then runs the base Dispose in finally even if freeing
            // throws; the base call finds m_native already null, so nothing is freed twice.
            if (A_0)
                  { try { FreeNative (); } finally { base.Dispose (true); } }
            else
                try { FreeNative (); }
                finally { base.Dispose (false); }
            }
        }

    /// <summary>
    /// Specifies options for cloning a worket.</summary>
    public class WorkSetClonerOptions : IWorkSetBuilderOptions
        {
        internal override unsafe Bentley.MstnPlatform.IWorkSetBuilderOptions* GetNative () { return this.m_native; }
        /// <summary>
        /// Set to copy only the directory structure of non root files.
        /// </summary>
        unsafe public bool CopyDirectoryOnly
            {
            set
                {
                // m_native is treated as the more specific WorkSetClonerOptions, so it must be
                // non-null and point to one before this setter is used; the property has no
                // getter.
                Module1.workSetClonerOptions_setCopyDirectoryOnly ((Bentley.MstnPlatform.WorkSetClonerOptions*)m_native, value);
                System.GC.KeepAlive (this);
                }
            }

        /// <summary></summary>
        /// <param name="A_0"></param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            // Uses the same free-then-base order as WorkSetBuilderOptions.
            if (A_0)
                  { try { FreeNative (); } finally { base.Dispose (true); } }
            else
                try { FreeNative (); }
                finally { base.Dispose (false); }
            }
        }

    /// <summary>
    /// Abstract base class for strategy types used when building a workset.
    /// </summary>
    public abstract partial class MSWorkSetBuilderStrategyBase : System.IDisposable
        {
        /// <summary>
        /// Native strategy shared by the subclasses and freed by FreeNative.
        /// </summary>
        private protected unsafe Bentley.MstnPlatform.MSWorkSetBuilderStrategyBase* m_native;

        /// <summary>
        /// The base version returns null, so NativeObject is IntPtr.Zero unless a subclass
        /// overrides this method.
        /// </summary>
        internal virtual unsafe Bentley.MstnPlatform.MSWorkSetBuilderStrategyBase* GetNative () { return null; }
        /// <summary>
        /// Pointer to the corresponding native object.
        /// </summary>
        public unsafe System.IntPtr NativeObject
            {
            get
                {
                // MSWorkSetBuilderStrategyManager reads this pointer in its constructor, so the
                // strategy must expose a valid native object before a manager is built from it.
                System.IntPtr returnValue = new System.IntPtr (GetNative ());
                System.GC.KeepAlive (this);
                return returnValue;
                }
            }
        ///<summary>Dispose of this functor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            if (A_0)
                FreeNative ();
            else
                FreeNative ();
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            this.Dispose (true);
            System.GC.SuppressFinalize (this);
            System.GC.KeepAlive (this);
            }
        }

    /// <summary>
    /// Strategy whose only additions are returning m_native from GetNative and chaining Dispose to
    /// the base class.
    /// </summary>
    public class MSWorkSetBuilderStrategy : MSWorkSetBuilderStrategyBase
        {
        internal override unsafe Bentley.MstnPlatform.MSWorkSetBuilderStrategyBase* GetNative () { return this.m_native; }
        /// <summary></summary>
        /// <param name="A_0"></param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            // Frees first and then chains to the base in finally, so the base sees an already
            // cleared pointer.
            if (A_0)
                  { try { FreeNative (); } finally { base.Dispose (true); } }
            else
                try { FreeNative (); }
                finally { base.Dispose (false); }
            }
        }

    /// <summary>
    /// Strategy used when cloning a workset.</summary>
    public class MSWorkSetClonerStrategy : MSWorkSetBuilderStrategyBase
        {
        /// <summary>
        /// Exposes m_native so that this cloner strategy can be passed to
        /// MSWorkSetBuilderStrategyManager.
        /// </summary>
        internal override unsafe Bentley.MstnPlatform.MSWorkSetBuilderStrategyBase* GetNative () { return this.m_native; }
        /// <summary></summary>
        /// <param name="A_0"></param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            if (A_0)
                { try { FreeNative (); } finally { base.Dispose (true); } }
            else
                try { FreeNative (); }
                finally { base.Dispose (false); }
            }
        }

    /// <summary>
    /// MSWorkSetBuilderStrategyManager is used to select a specific policy profile for how MSWorkSetBuilde should be done.
    /// </summary>
    public class MSWorkSetBuilderStrategyManager : System.IDisposable
        {
        /// <summary>
        /// Native manager initialised from one strategy's native pointer.
        /// </summary>
        unsafe private Bentley.MstnPlatform.MSWorkSetBuilderStrategyManager* m_native;
        /// <summary>
        /// Destroy the native resources associated with a managed MSWorkSetBuilderStrategyManager instance.
        /// </summary>
        unsafe private void FreeNative ()
            {
            Bentley.MstnPlatform.MSWorkSetBuilderStrategyManager* theNative;
            if (null != (theNative = m_native))
                {
                // Released with delete alone, using the size 8 as in the constructor; no Module1
                // routine runs first.
                Module1.delete ((void*)theNative, 8ul);
                m_native = null;
                }
            }
        /// <summary>
        /// Create an instance using the specified workset builder strategy.
        /// </summary>
        /// <param name="workSetBuilder">The strategy to use.</param>
        unsafe public MSWorkSetBuilderStrategyManager (MSWorkSetBuilderStrategyBase workSetBuilder)
            {
            // Allocates a block of size 8, which Module1.workSetBuilderStrategyManager_construct then initialises from the strategy;
            // the failure path deletes with the same size.
            Bentley.MstnPlatform.MSWorkSetBuilderStrategyManager* allocated = (Bentley.MstnPlatform.MSWorkSetBuilderStrategyManager*)Module1.@new (8ul);
            bool constructed = false;
            try
                {
                // workSetBuilder must be non-null, because its NativeObject is read before any
                // check; a strategy whose GetNative returns null passes a null pointer on to
                // Module1.workSetBuilderStrategyManager_construct.
                m_native = (null != allocated) ? Module1.workSetBuilderStrategyManager_construct (allocated,(Bentley.MstnPlatform.MSWorkSetBuilderStrategyBase*)workSetBuilder.NativeObject.ToPointer()) : null;
                constructed = true;
                }
            finally
                {
                if (!constructed)
                    Module1.delete ((void*)allocated, 8ul);
                }
            }
        ///<summary>Dispose of this functor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1)] bool A_0)
            {
            if (A_0)
                FreeNative ();
            else
                FreeNative ();
            }
        /// <summary></summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            this.Dispose (true);
            System.GC.SuppressFinalize (this);
            System.GC.KeepAlive (this);
            }
        }
    }
