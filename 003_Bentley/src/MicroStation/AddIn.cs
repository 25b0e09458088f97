using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

using Bentley.MicroStation;

using Bentley.ResourceManagement;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Element = Bentley.Internal.MicroStation.Elements.Element;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using static Module1;
using EventHandlerSet = Bentley.Internal.MstnPlatformNET.EventHandlerSet;
using MessageCenter = Bentley.MstnPlatformNET.MessageCenter;


namespace Bentley.MicroStation
{

    /// <summary>
    /// Base class for all Managed MicroStation AddIns
    /// </summary>
    /// <remarks>
    /// All managed AddIns must subclass this class.
    /// </remarks>
    /// <example>
    /// The AddIn .NET Developer Guide has a section on writing AddIn code.
    /// </example>
    public abstract unsafe partial class AddIn : MarshalByRefObject, IMatchLifetime, IMdlAttributes
    {
        /// <summary>
        /// The reserved AddIn MDL task identification string for the standard MicroStation application.
        /// </summary>
        public static String SystemTaskId = "USTN";

        private static object s_UnloadingEventKey = new Object();
        private static object s_UnloadedEventKey = new Object();
        private MessageCenter m_MessageCenter = null;

        unsafe mdlDesc* m_mdlDesc=null;

        String m_keyinTreeStreamName = null;
        static String s_maFileFqn = null;
        String m_maFileFqn;
        Hooks m_hooks;
        LifetimeCollection m_lifetimeCollection = null;

        String m_mdlTaskId;

        // Temporary path supplied to the AddIn
        String m_LocalUserTempPath;

        bool m_firstCallToApplicationTypeGetterCompleted = false;

        static Hashtable s_AddInTypesDict = null;
        static Hashtable s_AddInReceiverDict = null;

        EventHandlerSet m_eventSet;

        MdlReloadProgramDelegate m_OnReloadGeneratorDelegate;
        MdlUnloadProgramDelegate m_OnUnloadGeneratorDelegate;
        MdlUnloadAnyProgramDelegate m_OnUnloadAnyAppGeneratorDelegate;
        MdlChildTerminatedDelegate m_OnChildTerminatedGeneratorDelegate;
        SimpleDelegate m_OnExitDesignFileStateGeneratorDelegate;
        MdlCompressDesignFileDelegate m_OnCompressDesignFileGeneratorDelegate;
        MdlBeforeNewDesignFileDelegate m_OnBeforeNewDesignFileGeneratorDelegate;
        MdlNewDesignFileDelegate m_OnNewDesignFileGeneratorDelegate;
        MdlExportDesignFileDelegate m_OnExportDesignFileGeneratorDelegate;
        DgnCacheUnloadingDelegateUnsafe m_OnDgnCacheUnloadingGeneratorDelegate;
        FileSaveDelegateUnsafe m_OnFileSaveGeneratorDelegate;
        FileSaveAsDelegateUnsafe m_OnFileSaveAsGeneratorDelegate;
        UndoRedoFinishedDelegate m_OnUndoRedoFinishedGeneratorDelegate;
        ElementChangedDelegateUnsafe m_OnElementChangedGeneratorDelegate;
        ElementUndoRedoDelegateUnsafe m_OnElementUndoRedoGeneratorDelegate;
        XAttributeChangedDelegateUnsafe m_OnXAttributeChangedGeneratorDelegate;
        XAttributeUndoRedoDelegateUnsafe m_OnXAttributeUndoRedoGeneratorDelegate;
        SelectCmdFilterDelegateUnsafe m_OnSelectionChangedGeneratorDelegate;
        MdlReferenceAttachedDelegate m_OnReferenceAttachedGeneratorDelegate;
        MdlReferenceDetachedDelegate m_OnReferenceDetachedGeneratorDelegate;
        MdlReferenceModifiedDelegate m_OnReferenceModifiedGeneratorDelegate;
        MdlModelChangedDelegate m_OnModelChangedGeneratorDelegate;
        MdlLevelChangeDelegate m_onLevelChangeGeneratorDelegate;
        MdlSelectedViewChangeDelegate m_onSelectedViewChangeGeneratorDelegate;
        unsafe Bentley.Ustn.Text.ITextStyleEventHandler* m_textStyleEventHelper;
        MdlModelRefDestroyedDelegate m_onModelRefDestroyed;
        MdlDimStyleChangeDelegate m_onDimStyleChangeGeneratorDelegate;

        /// <summary>
        /// Entry point of the AddIn, called with the command line it was loaded with.
        /// </summary>
        protected abstract int Run(string[] commandLine);

        #region AddIn Startup

        /// <summary>
        /// Called by MicroStation when an MDL task identification for associated this AddIn class object is requested.
        /// </summary>
        /// <remarks>
        /// Do not override this property. Set the mdlTaskID string in the initializer of the AddIn constructor.
        /// </remarks>
        public virtual unsafe string MdlTaskId
        {
            get
            {
                if (null == m_mdlTaskId)
                {
                    m_mdlTaskId = new string(mdlSystem_getMdlTaskID(m_mdlDesc));
                }
                return m_mdlTaskId;
            }
        }

        /// <summary>
        /// Called by MicroStation when an adaptor for the unmanaged MDL descriptor for this AddIn class 
        /// object is required.
        /// </summary>
        /// <returns>
        /// An unmanaged mdlDescriptor pointer.
        /// </returns>
        public virtual unsafe IntPtr GetMdlDescriptor ()
        {
            IntPtr s = new IntPtr(m_mdlDesc);
            return s;
        }

        /// <summary>
        /// Represents an interface for managing the lifetimes of MarshalByRefObjects and IDisposable objects.
        /// </summary>
        /// <remarks>
        /// <para>IMatchLifetime is the interface an object implements when it must delimite or lifetime of another class instance, the
        /// "owned" object, to the lifetime of itself. A class that implements this interface will disconnect or Dispose these "owned" objects
        /// at one of the life-ending events of the "owning" object.</para>
        /// </remarks>
        public virtual LifetimeCollection Disposables
        {
            get
            {
                if (null == m_lifetimeCollection)
                {
                    m_lifetimeCollection = new LifetimeCollection();
                }
                return m_lifetimeCollection;
            }
        }

        /// <summary>
        /// Provides access dialog users interface elements and strings.
        /// </summary>
        public MessageCenter MessageCenter
        {
            get
            {
                if (null == m_MessageCenter)
                {
                    m_MessageCenter = MessageCenter.Instance;
                }
                return m_MessageCenter;
            }
        }

        unsafe private void Initialize (IntPtr mdlDescriptor, String appXmlFileFqn)
        {
            m_maFileFqn = s_maFileFqn;

            m_mdlDesc = (mdlDesc*)mdlDescriptor.ToPointer();

            m_keyinTreeStreamName = appXmlFileFqn;
            m_eventSet = new EventHandlerSet();

            // must be deterministically before CommandTable because keyins can make use of this collection
            m_hooks = new Hooks(m_mdlDesc);

            CommandTables.LoadKeyinTables(m_keyinTreeStreamName, this);

            unsafe
            {
                if (0 != String.CompareOrdinal(this.MdlTaskId, SystemTaskId)) // We do not set an unload hook on ustation tasks
                {
                    SetUnloadHook();
                }
            }
            m_textStyleEventHelper = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddIn"/> class.
        /// </summary>
        /// <param name="mdlDescriptor">The Mdl descriptor.</param>
        protected AddIn(IntPtr mdlDescriptor)
        {
            Initialize(mdlDescriptor, DetermineKeyinTreeFileFqn(this.GetType()));
        }

        /// <summary>
        /// Determines the keyin tree file FQN.
        /// </summary>
        /// <param name="appType"></param>
        /// <returns></returns>
        public static String DetermineKeyinTreeFileFqn(Type appType)
        {
            String keyinTreeStreamName = null;            
            AddInAttribute addInAttr = (AddInAttribute)Attribute.GetCustomAttribute(appType, typeof(AddInAttribute));
            Uri uri = new Uri(appType.Assembly.CodeBase);
            if ((null != addInAttr) && (null != addInAttr.KeyinTree))
            {               
                keyinTreeStreamName = Path.Combine(Path.GetDirectoryName(uri.LocalPath), addInAttr.KeyinTree);
            }
            // Keyin tree defaults to "file.dll" to "file.xml".
            if (null == keyinTreeStreamName)
            {
                keyinTreeStreamName = Path.ChangeExtension(uri.LocalPath, ".xml");
            }
            return keyinTreeStreamName;
        }
        #endregion

        private String MaFileFqn
        {
            get
            { 
                return m_maFileFqn; 
            }
        }

        /// <summary>
        /// Get a stream for a file either in the manifest or in the codebase directory.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static Stream GetStreamFromManifestElseCodebase (string filename, Assembly assembly)
        {
            string name = Path.GetFileName(filename);
            Stream stream = assembly.GetManifestResourceStream(name);
            if (null == stream)
            {	// if the filename explicitly lists the .Deflate extenstion, don't append it
                if (String.Compare(Path.GetExtension(name), ".Deflate", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {	// look for Deflated version
                    String deflateName = name + ".Deflate";
                    stream = assembly.GetManifestResourceStream(deflateName);
                    if (null != stream)
                        name = deflateName;
                }
            }
            if (null != stream)
            {
                //Check to see if it's known Deflate file that needs to be decompressed from source.
                string extension = Path.GetExtension(name);
                if (String.Compare(extension, ".Deflate") == 0)
                {
                    stream.ReadByte();
                    stream.ReadByte();

                    return new System.IO.Compression.DeflateStream(stream, System.IO.Compression.CompressionMode.Decompress);
                }

                // else if none of the above cases, just return the plain file
                return stream;
            }

            // Couldn't find it in the manifest as either a binary or a text stream, go for plain file system files
            try
            {
                if (File.Exists(filename))
                    return new FileStream(filename, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
            }
            return null;
        }


        internal Assembly Assembly
        {
            get{return this.GetType().Assembly;}
        }

        private String LocalUserTempPath
        {
            get
            {
                if (null == m_LocalUserTempPath)
                {
                    String localAppDataFolder = Bentley.General.Switchboard.StandardFileLocations.LocalUserTemporaryPath;
                
                    String tempPath = Path.Combine(localAppDataFolder, this.GetType().FullName);
                    m_LocalUserTempPath = tempPath;
                    if (!Directory.Exists(tempPath))
                    {
                        Directory.CreateDirectory(m_LocalUserTempPath);
                    }
                }
                return m_LocalUserTempPath;
            }
        }

        internal unsafe mdlDesc* MdlDescriptor
        {
            get
            {
                return m_mdlDesc;
            }
        }

        internal static bool GetApplicationTypeFromAddInType(out MdlApplicationType outputType,Type addInType)
        {            
            bool found;
            AddInAttribute addInAttr = (AddInAttribute)Attribute.GetCustomAttribute(addInType, typeof(AddInAttribute));
            if (null != addInAttr)
            {
                outputType = addInAttr.ApplicationType;
                found = addInAttr.ApplicationTypeSpecified;
            }
            else
            {
                outputType = MdlApplicationType.User;
                found = false;
            }
            return found;
        }

        internal Hooks Hooks
        {
            get
            {
                return m_hooks;
            }
        }

        /// <summary>
        /// Returns the .NetAddIn object of a specified MDL task identification string.
        /// </summary>
        /// <param name="taskId">
        /// MDL task identification string of an assigned AddIn class object.
        /// </param>
        /// <returns>
        /// AddIn object of the specified MDL task identification string. Returns a null (nothing) value if an encoded 
        /// AddIn object with that MDL task identification string is not found.
        /// </returns>
        public static AddIn FindAddInByTaskId ( String taskId )
        {
            return GetAddInByTaskId(taskId);
        }

        /// <summary>
        /// Temporarily deactivates the exception handler in C# AddIns 
        /// </summary>
        public static void DeactivateExceptionHandler ()
        {
            CoreHook.IsExceptionHandlerOn = false;
        }

        /// <summary>
        /// Activates the exception handler in C# AddIns 
        /// </summary>
        public static void ActivateExceptionHandler ()
        {
            CoreHook.IsExceptionHandlerOn = true;
        }




        #region AddInLauncher Support

        // Management of special data used by AddInLauncher object.
        //

        /// <summary>
        /// <para>Get AddInType requested by the initial MicroStationInteropHelper invocation.</para>
        /// <para>Used only in AddInLauncher</para>.
        /// </summary>
        /// <param name="taskID">MDL Task identification string associated with the AddInType.</param>
        /// <returns>
        /// Type of the requested AddIn.
        /// </returns>
        static private Type get_AddInTypeToInstance ( String taskID )
        {
            return (Type)s_AddInTypesDict[taskID];
        }

        /// <summary>
        /// Save the AddInType into the hash table for later use by
        /// comlib_launchModelessAddin.
        /// </summary>
        internal static void set_AddInTypeToInstance ( String taskID, Type addInType )
        {            
            if (null == s_AddInTypesDict)
                {
                    s_AddInTypesDict = new Hashtable(2);  // allow two concurrent AddIn objects
                }
                s_AddInTypesDict[taskID] = addInType;
        }

        /// <summary>
        /// Sets the  AddInReceiverDelegate.
        /// </summary>
        /// <param name="taskID">MDL Task identification string.</param>
        /// <param name="ard">The receiver delegate.</param>
        internal static void set_AddInReceiverDelegate(String taskID, ReceiverDelegate ard)
        {            
            if (null == s_AddInReceiverDict)
            {
                s_AddInReceiverDict = new Hashtable(2);  // allow two concurrent AddIn objects
            }           
            s_AddInReceiverDict[taskID] = ard; 
        }

        /// <summary>
        /// Sets the  AddIn instance that its Landuncher-created with the information populated by an AddIn.
        /// </summary>
        private void SetAddInInstanceInLauncher()
        {
            String taskID = this.MdlTaskId;            
            ReceiverDelegate ard = (ReceiverDelegate) s_AddInReceiverDict[taskID];
            ard(this);	// send "this" to "setAddInInstancceInLauncher"
            s_AddInReceiverDict.Remove(taskID);
        }
        #endregion


        private static String ConcatenateTaskIDAndAppDomain(String taskIdP, String appDomainP)
        {
            String taskIdAndAppdomain = null;

            if (null == taskIdP)
            {
                if (null != appDomainP)
                {
                    taskIdAndAppdomain = "," + appDomainP;
                }
            }
            else if (null == appDomainP)
            {
                taskIdAndAppdomain = String.Copy(taskIdP);
            }
            else
            {
                taskIdAndAppdomain = taskIdP + "," + appDomainP;
            }
            return taskIdAndAppdomain;
        }

        #region Load Adaptors

        /// <summary>
        /// Equivalent to MicroStation's comlib_loadAddIn function.
        /// </summary>
        public unsafe int LoadAddIn(string pathP, string taskIdP, string appDomainP, string pArgument)
        {
            return LoadAddInByParent(pathP, taskIdP, appDomainP, pArgument, MdlDescriptor);
        }

        /// <summary>
        /// Equivalent to MicroStation's comlib_loadAddIn function.
        /// </summary>
        public int LoadAddIn(string pathP, string taskIdP, string pArgument)
        {
            return LoadAddIn(pathP, taskIdP, null, pArgument);
        }

        /// <summary>
        /// Equivalent to MicroStation's mdlLibrary_attach function.
        /// </summary>
        public unsafe static int LoadLibraryAddIn(string pathP, string taskIdP, string appDomainP, string pArgument)
        {
            return LoadAddInByParent(pathP, taskIdP, appDomainP, pArgument, mdlSystem_getUstnMdlDesc());
        }

        /// <summary>
        /// Equivalent to MicroStation's mdlLibrary_attach function.
        /// </summary>
        public static int LoadLibraryAddIn(string pathP, string taskIdP, string pArgument)
        {
            return LoadLibraryAddIn(pathP, taskIdP, null, pArgument);
        }

        #endregion

        /// <summary>
        /// Equivalent to MicroStation's comlib_unloadAddIn function.
        /// </summary>
        public static int UnloadAddIn(AddIn addIn)
        {
            return UnloadAddIn(addIn.MdlTaskId);
        }


        /// <summary>
        /// Generator delegate when :
        /// Called only when a program calls mdlSystem_reloadProgram. This function is intended as a primitive
        /// workaround for other MDL libraries that might not listen to the Session System Manager's reload events. 
        /// </summary>
        private unsafe void generateReloadEvent(int argc, sbyte** argv)
        {
            AddIn.ReloadEventArgs e= new AddIn.ReloadEventArgs(argc, argv);
            this.raise_ReloadEvent(this, e);
        }

        /// <summary>
        /// No-op provided for backward compatibility. Reload operations in Interop are no-ops.
        /// </summary>
        public event AddIn.ReloadEventHandler ReloadEvent
        {
            add
            {
                if (null == m_OnReloadGeneratorDelegate)
                {
                    m_OnReloadGeneratorDelegate = new MdlReloadProgramDelegate(generateReloadEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_RELOAD_PROGRAM, m_OnReloadGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnReloadGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnReloadGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnReloadGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ReloadEvent(AddIn sender, AddIn.ReloadEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnReloadGeneratorDelegate, sender, eventArgs);
        }

        /// <summary>
        /// Called just prior to AddIn unload. 
        /// </summary>
        protected virtual void OnUnloaded(UnloadedEventArgs eventArgs)
        {

            // The current AddIn is going away. Tell the world.
            raise_UnloadedEvent(this, eventArgs);

            // Clean up any lifetimes that we may have on this object
            if (null != m_lifetimeCollection)
            {
                ((IDisposable)m_lifetimeCollection).Dispose();
            }

            // Dispose of the object. We may be inside a remoting call from
            // the interop at this point. In this case, the object will not
            // actually be disposed now, but will be later when the call
            // comes back. However, we will still release our resources.
            IDisposable disposable = this as IDisposable;
            if (null != disposable)
                disposable.Dispose();

            // We won't be around to handle future unload events, so clean out our event handlers.
            if (null != m_eventSet)
            {
                ((IDisposable)m_eventSet).Dispose();
                m_eventSet = null;
            }
        }

        /// <summary>
        /// Event raised when an AddIn class object is unloaded.
        /// </summary>
        public event AddIn.UnloadedEventHandler UnloadedEvent
        {
            add
            {
                m_eventSet.AddHandler(s_UnloadedEventKey, value);
            }
            remove
            {
                m_eventSet.RemoveHandler(s_UnloadedEventKey, value);
            }
        }

        //Transform UnloadedEvent into a managed arg type.
        private void raise_UnloadedEvent(AddIn sender, AddIn.UnloadedEventArgs eventArgs)
        {
            m_eventSet.Fire(s_UnloadedEventKey, sender, eventArgs);
        }


        /// <summary>
        /// Generator delegate when:
        /// Always triggered by mdlSystem_unloadProgram and Disconnect. It may be triggered by program
        /// reload depending on whether this AddIn receives notifications that other programs are being reloaded or not.
        /// </summary>
        private int generateUnloadEvents(int eventType)
        {
            AddIn.UnloadingEventArgs e = new AddIn.UnloadingEventArgs((AddIn.UnloadReasons)(eventType));

            if (eventType >= 0) // Unload is abortable
            {
                this.OnUnloading(e);
                // The UnloadingEvent may have been cancelled, in which case we let the descendant's OnUnloading do the cleanup
                if (UnloadingEventArgs.Response.UnloadAbort == e.ResponseCode)
                {
                    return 1; // A nonzero value tells the caller that the unload is cancelled.
                }
            }
            this.OnUnloaded(e);
            return 0;       // A zero value tells the caller that the unload is to proceed.
        }

        /// <summary>
        /// Called to notify the client AddIn class object that it's about to be unloaded. By the time that OnUnloading returns
        /// the Addin is going to be off. Therefore, cleanup tasks must be completed before OnUnloading exits.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void OnUnloading(UnloadingEventArgs eventArgs)
        {
            if (UnloadingEventArgs.Response.UnloadProceed == eventArgs.ResponseCode)
            {            
                this.raise_UnloadingEvent(this, eventArgs);
            }
        }

        /// <summary>
        /// Event raised when an AddIn class object is about to be unloaded.
        /// </summary>
        public event UnloadingEventHandler UnloadingEvent
        {
            add
            {
                m_eventSet.AddHandler(s_UnloadingEventKey, value);
            }
            remove
            {
                m_eventSet.RemoveHandler(s_UnloadingEventKey, value);
            }
        }

        /// <summary>
        /// Fires the UnloadingEvent with our additional cutting criteria.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void raise_UnloadingEvent(AddIn sender, AddIn.UnloadingEventArgs eventArgs)
        {
            EventHandlerSet.CutPredicate cutMethod = new EventHandlerSet.CutPredicate(this.UnloadingEventCut);

            //If an UnloadingEvent handler returns a UnloadingEventArgs.Response.UnloadAbort
            //i.e., did not proceed, we want to skip remaining unload-event handlers.
            m_eventSet.Fire(AddIn.s_UnloadingEventKey, sender, eventArgs, cutMethod);
        }

        /// <summary>
        /// Cut a chain of unloading event handler if one handler returns UnloadingEventArgs.Response.UnloadAbort
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        private bool UnloadingEventCut(object sender, EventArgs eventArgs)
        {
            AddIn.UnloadingEventArgs ea = (AddIn.UnloadingEventArgs)eventArgs;
            var responseCode = ea.ResponseCode;
            return (responseCode == UnloadingEventArgs.Response.UnloadAbort);
        }


        /// <summary>
        /// Generator delegate when:
        /// Always preceded by a call to the Unload generator delegate.        
        /// </summary>
        private unsafe void generateUnloadAnyAppEvent(void* mdlDescP, int exitReason, sbyte* taskIdP)
        {
            UnloadAnyAppEventArgs e = new UnloadAnyAppEventArgs((UnloadReasons)exitReason, new String(taskIdP));            
            raise_UnloadAnyAppEvent(this, e);
        }

        /// <summary>
        /// Occurs when another AddIn is unloaded. 
        /// </summary>
        public event UnloadAnyAppEventHandler UnloadAnyAppEvent
        {
            add
            {
                if (null == m_OnUnloadAnyAppGeneratorDelegate)
                {
                    m_OnUnloadAnyAppGeneratorDelegate = new MdlUnloadAnyProgramDelegate(generateUnloadAnyAppEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_UNLOAD_ANY_PROGRAM, m_OnUnloadAnyAppGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnUnloadAnyAppGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnUnloadAnyAppGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnUnloadAnyAppGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_UnloadAnyAppEvent(AddIn sender, UnloadAnyAppEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnUnloadAnyAppGeneratorDelegate, sender, eventArgs);
        }
        
        /// <summary>
        /// Generator delegate when:
        /// Only called by the main interop task in a model-less AddIn class object. The only waits for the 
        /// tasks it initiates. (It does not wait for tasks initiated from the VBA project editor).
        /// </summary>
        private unsafe void generateChildTerminatedEvent(mdlChildTerminated* childTerminatedP)
        {
            AddIn.ChildTerminatedEventArgs e = new AddIn.ChildTerminatedEventArgs(childTerminatedP);
            raise_ChildTerminatedEvent(this, e);
        }

        /// <summary>
        /// Occurs when an MDL child task terminates.
        /// </summary>
        public event ChildTerminatedEventHandler ChildTerminatedEvent
        {
            add
            {
                if (null == m_OnChildTerminatedGeneratorDelegate)
                {
                    m_OnChildTerminatedGeneratorDelegate = new MdlChildTerminatedDelegate(generateChildTerminatedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_CHILD_TERMINATED, m_OnChildTerminatedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnChildTerminatedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnChildTerminatedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnChildTerminatedGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ChildTerminatedEvent(AddIn sender, ChildTerminatedEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnChildTerminatedGeneratorDelegate, sender, eventArgs);
        }

        /// <summary>
        /// Generator delegate for exit design file state ('Exit Drawing').
        /// </summary>
        void generateExitDesignFileStateEvent()
        {
            raise_ExitDesignFileStateEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the user  selects the File > Exit Drawing command.
        /// </summary>
        public event AddIn.EventHandler ExitDesignFileStateEvent
        {
            add
            {
                if (null == m_OnExitDesignFileStateGeneratorDelegate)
                {
                    m_OnExitDesignFileStateGeneratorDelegate = new SimpleDelegate(generateExitDesignFileStateEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_EXIT_DESIGN_FILE_STATE, m_OnExitDesignFileStateGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnExitDesignFileStateGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnExitDesignFileStateGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnExitDesignFileStateGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ExitDesignFileStateEvent(AddIn sender, EventArgs eventArgs)
        {
            m_eventSet.Fire(this.m_OnExitDesignFileStateGeneratorDelegate, sender, eventArgs);
        }

        /// <summary>
        /// Occurs before and after operations that compresses MicroStation design files.
        /// </summary>
        public event CompressDesignFileEventHandler CompressDesignFileEvent
        {
            add
            {
                if (null == m_OnCompressDesignFileGeneratorDelegate)
                {
                    m_OnCompressDesignFileGeneratorDelegate = new MdlCompressDesignFileDelegate(generateCompressDesignFileEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_COMPRESS_DESIGN_FILE, m_OnCompressDesignFileGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnCompressDesignFileGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnCompressDesignFileGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnCompressDesignFileGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_CompressDesignFileEvent(AddIn sender, CompressDesignFileEventArgs eventArgs)
        {
            EventHandlerSet.CutPredicate cutMethod =
                new EventHandlerSet.CutPredicate(this.CompressDesignFileEventCut);

            m_eventSet.Fire(m_OnCompressDesignFileGeneratorDelegate, sender, eventArgs, cutMethod);
        }

        ///Returns true if we need to cut the chain of CompressionEventHandler,
        ///based on the values of CompressionEventArg.
        ///The effect is to call only the first handler,
        ///which receives the args sent by the default interop handler.
        private bool CompressDesignFileEventCut(object Sender, EventArgs EventArgs)
        {
            AddIn.CompressDesignFileEventArgs args =
                (AddIn.CompressDesignFileEventArgs)EventArgs;

            return (CompressDesignFileEventArgs.Response.CompressionAbort == args.ResponseCode);
        }

        /// <summary>
        /// Generator delegate when:
        /// Called before a new file is created or an existing file is opened.
        /// </summary>
        private unsafe void generateBeforeNewDesignFileEvent(char* filename)
        {
            AddIn.BeforeNewDesignFileEventArgs e = new AddIn.BeforeNewDesignFileEventArgs(filename);
            raise_BeforeNewDesignFileEvent(this, e);
        }

        /// <summary>
        /// Occurs before a new file is created or an existing file is opened.
        /// </summary>
        public event BeforeNewDesignFileEventHandler BeforeNewDesignFileEvent
        {
            add
            {
                if (null == m_OnBeforeNewDesignFileGeneratorDelegate)
                {
                    m_OnBeforeNewDesignFileGeneratorDelegate = new MdlBeforeNewDesignFileDelegate(generateBeforeNewDesignFileEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_BEFORE_NEW_DESIGN_FILE, m_OnBeforeNewDesignFileGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnBeforeNewDesignFileGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnBeforeNewDesignFileGeneratorDelegate)
                {
                    if (null != m_eventSet)
                    {
                        m_eventSet.RemoveHandler(m_OnBeforeNewDesignFileGeneratorDelegate, value);
                    }
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_BeforeNewDesignFileEvent(AddIn sender, AddIn.BeforeNewDesignFileEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnBeforeNewDesignFileGeneratorDelegate, sender, eventArgs);
        }

        /// <summary>
        /// Generator delegate when:
        /// Called after a design file is opened or after a design file and its references are loaded.
        /// </summary>
        private unsafe int generateNewDesignFileEvent(sbyte* filenameP, int when)
        {
            NewDesignFileEventArgs eventArgs;
            MSDgnFile* pDgnFile = mdlDesign_getActiveFile();
            if (pDgnFile == null)
            {
                eventArgs = new NewDesignFileEventArgs(filenameP, when);
            }
            else
            {
                eventArgs = new NewDesignFileEventArgs(DgnFile.FILENAML((DgnFile*)pDgnFile), when);
            }
            raise_NewDesignFileEvent(this, eventArgs);
            return 0;
        }

        /// <summary>
        /// Occurs after a design file is opened or after a design file and its references are loaded.
        /// </summary>
        public event NewDesignFileEventHandler NewDesignFileEvent
        {
            add
            {
                if (null == m_OnNewDesignFileGeneratorDelegate)
                {
                    m_OnNewDesignFileGeneratorDelegate = new MdlNewDesignFileDelegate(generateNewDesignFileEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_NEW_DESIGN_FILE, m_OnNewDesignFileGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnNewDesignFileGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnNewDesignFileGeneratorDelegate)
                {
                    if (null != m_eventSet)
                    {
                        m_eventSet.RemoveHandler(m_OnNewDesignFileGeneratorDelegate, value);
                    }
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_NewDesignFileEvent(AddIn sender, AddIn.NewDesignFileEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnNewDesignFileGeneratorDelegate, sender, eventArgs);
        }

        /// <summary>
        /// Generator delegate when:
        /// Called before and after the Element > Utilities > Export item is performed.
        /// </summary>
        private unsafe void generateExportDesignFileEvent(bool isPost, char* filename)
        {
            AddIn.ExportDesignFileEventArgs eventArgs = new AddIn.ExportDesignFileEventArgs(isPost, filename);
            raise_ExportDesignFileEvent(this, eventArgs);
        }

        /// <summary>
        /// Occurs before and after the Element > Utilities > Export item is performed.
        /// </summary>
        public event ExportDesignFileEventHandler ExportDesignFileEvent
        {
            add
            {
                if (null == m_OnExportDesignFileGeneratorDelegate)
                {
                    m_OnExportDesignFileGeneratorDelegate = new MdlExportDesignFileDelegate(generateExportDesignFileEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_EXPORT_DESIGN_FILE, m_OnExportDesignFileGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnExportDesignFileGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnExportDesignFileGeneratorDelegate)
                {
                    if (null != m_eventSet)
                    {
                        m_eventSet.RemoveHandler(m_OnExportDesignFileGeneratorDelegate, value);
                    }
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ExportDesignFileEvent(AddIn sender, AddIn.ExportDesignFileEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnExportDesignFileGeneratorDelegate, sender, eventArgs);
        }

        private unsafe void generateDgnCacheUnloadingEvent(DgnCache* dgnCache)
        {
            AddIn.DgnCacheUnloadingEventArgs eventArgs = new AddIn.DgnCacheUnloadingEventArgs((IntPtr)dgnCache);
            raise_DgnCacheUnloadingEvent(this, eventArgs);
        }

        /// <summary>
        /// Occurs when a design file cache is about to be unloaded.
        /// </summary>
        public event AddIn.DgnCacheUnloadingEventHandler DgnCacheUnloadingEvent
        {
            add
            {
                if (null == m_OnDgnCacheUnloadingGeneratorDelegate)
                {
                    m_OnDgnCacheUnloadingGeneratorDelegate = new DgnCacheUnloadingDelegateUnsafe(generateDgnCacheUnloadingEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_DGN_CACHE_UNLOADING, m_OnDgnCacheUnloadingGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnDgnCacheUnloadingGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnDgnCacheUnloadingGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnDgnCacheUnloadingGeneratorDelegate, value);
                }
            }
        }

        private void raise_DgnCacheUnloadingEvent(AddIn sender, AddIn.DgnCacheUnloadingEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnDgnCacheUnloadingGeneratorDelegate, sender, eventArgs);
        }

        private unsafe void generateFileSaveEvent(ProcessChangesWhen when,
                                                  DgnFileChangesFlag changesFlag, 
                                                  DgnSaveReasons reason, 
                                                  double timestamp, 
                                                  DgnFile* fileP)
        {
            AddIn.FileSaveEventArgs eventArgs = new AddIn.FileSaveEventArgs(when, changesFlag, reason, timestamp);
            raise_FileSaveEvent(this, eventArgs);
        }

        /// <summary>
        /// Occurs when a drawing is saved.
        /// </summary>
        public event FileSaveEventHandler FileSaveEvent
        {
            add
            {
                if (null == m_OnFileSaveGeneratorDelegate)
                {
                    m_OnFileSaveGeneratorDelegate = new FileSaveDelegateUnsafe(generateFileSaveEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_FILE_SAVE, m_OnFileSaveGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnFileSaveGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnFileSaveGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnFileSaveGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_FileSaveEvent(AddIn sender, AddIn.FileSaveEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnFileSaveGeneratorDelegate, sender, eventArgs);
        }

        /// <summary>
        /// Generator delegate when:
        /// Called only when directed by MicroStation via the IMicroStationEvents interface immediately before and then
        /// immediately after a user saves the active design file from one file to another. 
        /// </summary>
        private unsafe void generateFileSaveAsEvent(int when, sbyte* filenameP)
        {
            AddIn.FileSaveAsEventArgs eventArgs = new AddIn.FileSaveAsEventArgs(filenameP, when);
            raise_FileSaveAsEvent(this, eventArgs);
        }

        /// <summary>
        /// Occurs when a drawing is saved into another file.
        /// </summary>
        public event FileSaveAsEventHandler FileSaveAsEvent
        {
            add
            {
                if (null == m_OnFileSaveAsGeneratorDelegate)
                {
                    m_OnFileSaveAsGeneratorDelegate = new FileSaveAsDelegateUnsafe(generateFileSaveAsEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_FILE_SAVE_AS, m_OnFileSaveAsGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnFileSaveAsGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnFileSaveAsGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnFileSaveAsGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_FileSaveAsEvent(AddIn sender, AddIn.FileSaveAsEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnFileSaveAsGeneratorDelegate, sender, eventArgs);
        }

        /// <summary>
        /// Generator delegate when:
        /// Called after a successful undo or redo
        /// </summary>
        private void generateUndoRedoFinishedEvent(int isUndo)
        {
            UndoRedoFinishedEventArgs eventArgs = new UndoRedoFinishedEventArgs(isUndo);
            raise_UndoRedoFinishedEvent(this, eventArgs);
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_UndoRedoFinishedEvent(AddIn sender, AddIn.UndoRedoFinishedEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnUndoRedoFinishedGeneratorDelegate, sender, eventArgs);
        }

        private unsafe void generateElementChangedEvent(msElementDescr* newDescr,
            msElementDescr* oldDescr, changeTrackInfo* info, int* cannotBeUndoneFlag)
        {
            AddIn.ElementChangedEventArgs
                eventArgs = new AddIn.ElementChangedEventArgs(
                    newDescr,
                    oldDescr,
                    (oldDescr == null) ? IntPtr.Zero : new IntPtr(oldDescr->h.elementRef),
                    (oldDescr == null) ? IntPtr.Zero : new IntPtr(oldDescr->h.dgnModelRef),
                    (AddIn.ChangeTrackKind) (*info).changeType,
                    (*info).processNum,
                    (*info).functionName,
                    (*info).groupID,
                    cannotBeUndoneFlag);

            raise_ElementChangedEvent(this, eventArgs);
        }

        /// <summary>
        /// Occurs when an element on an active model has changed.
        /// </summary>
        public event ElementChangedEventHandler ElementChangedEvent
        {
            add
            {
                if (null == m_OnElementChangedGeneratorDelegate)
                {
                    m_OnElementChangedGeneratorDelegate = new ElementChangedDelegateUnsafe(generateElementChangedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_ELEMENT_CHANGED, m_OnElementChangedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnElementChangedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnElementChangedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnElementChangedGeneratorDelegate, value);
                    if (null == m_eventSet[m_OnElementChangedGeneratorDelegate])
                    {
                        //Allow the mdl layer garbage collector to collect m_OnElementChangedGeneratorDelegate.
                        mdlSystem_setFunction(m_mdlDesc, SYSTEM_ELEMENT_CHANGED, null);
                        m_OnElementChangedGeneratorDelegate = null;
                    }
                }
            }
        }

        private void raise_ElementChangedEvent(AddIn sender, ElementChangedEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnElementChangedGeneratorDelegate, sender, eventArgs);
        }

        private unsafe void generateElementUndoRedoEvent(msElementDescr* newDescr,
            msElementDescr* oldDescr, CHANGE_TRACK_Action action, int isUndo, changeTrackInfo* info,
            CHANGE_TRACK_Source source)
        {
            bool undo = isUndo != 0 ? true : false;
            ElementUndoRedoEventArgs eventArgs =
                new AddIn.ElementUndoRedoEventArgs(
                    newDescr,
                    oldDescr,
                    (oldDescr == null) ? IntPtr.Zero : new IntPtr(oldDescr->h.elementRef),
                    (oldDescr == null) ? IntPtr.Zero : new IntPtr(oldDescr->h.dgnModelRef),
                    (AddIn.ChangeTrackKind)action,
                    undo,
                    info,
                    (AddIn.ChangeTrackSource)source);

            raise_ElementUndoRedoEvent(this, eventArgs);
        }

        /// <summary>
        /// Occurs when an undo or redo occurring in response to an UndoRedoFinishedEvent, operation returns the item to a state different
        /// from what it was before the Undo/Redo was done.
        /// </summary>
        public event ElementUndoRedoEventHandler ElementUndoRedoEvent
        {
            add
            {
                if (null == m_OnElementUndoRedoGeneratorDelegate)
                {
                    m_OnElementUndoRedoGeneratorDelegate = new ElementUndoRedoDelegateUnsafe(generateElementUndoRedoEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_ELEMENT_UNDO_REDO, m_OnElementUndoRedoGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnElementUndoRedoGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnElementUndoRedoGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnElementUndoRedoGeneratorDelegate, value);
                    if (null == m_eventSet[m_OnElementUndoRedoGeneratorDelegate])
                    {
                        //Allow the mdl layer garbage collector to collect m_OnElementUndoRedoGeneratorDelegate.
                        mdlSystem_setFunction(m_mdlDesc, SYSTEM_ELEMENT_UNDO_REDO, null);
                        m_OnElementUndoRedoGeneratorDelegate = null;
                    }
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ElementUndoRedoEvent(AddIn senderIn, ElementUndoRedoEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_OnElementUndoRedoGeneratorDelegate, senderIn, eventArgsIn);
        }

        private unsafe void generateXAttributeChangedEvent(XAttributeHandle* xattr,
            changeTrackInfo* info, int *cannotBeUndoneFlag)
        {
            AddIn.XAttributeChangedEventArgs eventArgs =
                new XAttributeChangedEventArgs(
                    xattr,
                    (ChangeTrackKind) (*info).changeType,
                    (*info).processNum,
                    (*info).functionName,
                    (*info).groupID,
                    cannotBeUndoneFlag);

            raise_XAttributeChangedEvent(this, eventArgs);

        }
        /// <summary>
        /// Occurs when an XAttribute is attached or removed.
        /// </summary>
        public event XAttributeChangedEventHandler XAttributeChangedEvent
        {
            add
            {
                if (null == m_OnXAttributeChangedGeneratorDelegate)
                {
                    m_OnXAttributeChangedGeneratorDelegate = new XAttributeChangedDelegateUnsafe(generateXAttributeChangedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_XATTRIBUTE_CHANGED, m_OnXAttributeChangedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnXAttributeChangedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnXAttributeChangedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnXAttributeChangedGeneratorDelegate, value);
                    if (null == m_eventSet[m_OnXAttributeChangedGeneratorDelegate])
                    {
                        //Allow the mdl layer garbage collector to collect m_OnXAttributeChangedGeneratorDelegate.
                        mdlSystem_setFunction(m_mdlDesc, SYSTEM_XATTRIBUTE_CHANGED, null);
                        m_OnXAttributeChangedGeneratorDelegate = null;
                    }
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_XAttributeChangedEvent(AddIn sender, XAttributeChangedEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnXAttributeChangedGeneratorDelegate, sender, eventArgs);
        }

        private unsafe void generateXAttributeUndoRedoEvent(XAttributeHandle* xAttr,
            CHANGE_TRACK_Action action, int isUndo, changeTrackInfo* info, CHANGE_TRACK_Source source)
        {
            bool undo = isUndo != 0 ? true : false;
            XAttributeUndoRedoEventArgs eventArgs =
                new AddIn.XAttributeUndoRedoEventArgs(
                xAttr,
                (AddIn.ChangeTrackKind)action,
                undo,
                info,
                (AddIn.ChangeTrackSource)source);
            
            raise_XAttributeUndoRedoEvent(this, eventArgs);
        }

        /// <summary>
        /// Occurs when an undo or redo occurring in response to an UndoRedoFinishedEvent, operation returns an XAttribute to a state different
        /// from what it was before the Undo/Redo was done.
        /// </summary>
        public event XAttributeUndoRedoEventHandler XAttributeUndoRedoEvent
        {
            add
            {
                if (null == m_OnXAttributeUndoRedoGeneratorDelegate)
                {
                    m_OnXAttributeUndoRedoGeneratorDelegate = new XAttributeUndoRedoDelegateUnsafe(generateXAttributeUndoRedoEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_XATTRIBUTE_UNDO_REDO, m_OnXAttributeUndoRedoGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnXAttributeUndoRedoGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnXAttributeUndoRedoGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnXAttributeUndoRedoGeneratorDelegate, value);
                    if (null == m_eventSet[m_OnXAttributeUndoRedoGeneratorDelegate])
                    {
                        //Allow the mdl layer garbage collector to collect m_OnXAttributeUndoRedoGeneratorDelegate.
                        mdlSystem_setFunction(m_mdlDesc, SYSTEM_XATTRIBUTE_UNDO_REDO, null);
                        m_OnXAttributeUndoRedoGeneratorDelegate = null;
                    }
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_XAttributeUndoRedoEvent(AddIn sender, XAttributeUndoRedoEventArgs eventArgs)
        {
            m_eventSet.Fire(m_OnXAttributeUndoRedoGeneratorDelegate, sender, eventArgs);
        }

        private unsafe int generateSelectionChangedEvent(SelectionSetAction* actionP, uint filePos, DgnModelRef* modelRef)
        {
            AddIn.SelectionChangedEventArgs eventArgs =
                new AddIn.SelectionChangedEventArgs((AddIn.SelectionChangedEventArgs.ActionKind)(*actionP),
                                                         filePos, 
                                                         modelRef);
            raise_SelectionChangedEvent(this, eventArgs);
            return (int)eventArgs.ResponseCode;
        }

        /// <summary>
        /// Occurs when changing a selection set. 
        /// </summary>
        public event SelectionChangedEventHandler SelectionChangedEvent
        {
            add
            {
                if (null == m_OnSelectionChangedGeneratorDelegate)
                {
                    m_OnSelectionChangedGeneratorDelegate = new SelectCmdFilterDelegateUnsafe(generateSelectionChangedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_SELECTION_CHANGED, m_OnSelectionChangedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnSelectionChangedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnSelectionChangedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnSelectionChangedGeneratorDelegate, value);
                    if (null == m_eventSet[m_OnSelectionChangedGeneratorDelegate])
                    {
                        //Allow the mdl layer garbage collector to collect m_OnSelectionChangedGeneratorDelegate.
                        mdlSystem_setFunction(m_mdlDesc, SYSTEM_SELECTION_CHANGED, null);
                        m_OnSelectionChangedGeneratorDelegate = null;
                    }
                }
            }
        }

        private void raise_SelectionChangedEvent(AddIn sender, SelectionChangedEventArgs eventArgs)
        {
            EventHandlerSet.CutPredicate cutMethod = new EventHandlerSet.CutPredicate(this.SelectionChangedEventCut);
            m_eventSet.Fire(m_OnSelectionChangedGeneratorDelegate, sender, eventArgs, cutMethod);
        }

        /// Returns true if we need to cut the chain of SelectionChangedEventHandler,
        /// based on the values of SelectionChangedEventArg.
        /// The effect is to call only the first handler,
        /// which receives the args sent by the default interop handler.
        private bool SelectionChangedEventCut(object Sender, EventArgs EventArgs)
        {
            AddIn.SelectionChangedEventArgs args =
                (AddIn.SelectionChangedEventArgs)EventArgs;
            return (AddIn.SelectionChangedEventArgs.Response.SelectAbort == args.ResponseCode);
        }

        private unsafe int generateReferenceAttachedEvent(DgnModelRef* modelRefIn, int attachCauseIn)
        {
            AddIn.ReferenceAttachedEventArgs eventArgs = 
                new AddIn.ReferenceAttachedEventArgs(modelRefIn, (AddIn.ReferenceAttachedEventArgs.AttachCause)attachCauseIn);
            raise_ReferenceAttachedEvent(this, eventArgs);
            return 0;
        }

        /// <summary>
        /// Occurs when a reference file is attached.
        /// </summary>
        public event ReferenceAttachedEventHandler ReferenceAttachedEvent
        {
            add
            {
                if (null == m_OnReferenceAttachedGeneratorDelegate)
                {
                    m_OnReferenceAttachedGeneratorDelegate = new MdlReferenceAttachedDelegate(generateReferenceAttachedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_REFERENCE_ATTACHED, m_OnReferenceAttachedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnReferenceAttachedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnReferenceAttachedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnReferenceAttachedGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ReferenceAttachedEvent(AddIn senderIn, ReferenceAttachedEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_OnReferenceAttachedGeneratorDelegate, senderIn, eventArgsIn);
        }


        private unsafe int generateReferenceDetachedEvent(DgnModelRef* modelRefIn, sbyte* fileNameIn, int detachCauseIn)
        {
            AddIn.ReferenceDetachedEventArgs eventArgs =
                new AddIn.ReferenceDetachedEventArgs(modelRefIn, new String(fileNameIn), (AddIn.ReferenceDetachedEventArgs.DetachCause)detachCauseIn);
            raise_ReferenceDetachedEvent(this, eventArgs);
            return 0;
        }

        /// <summary>
        /// Occurs when a reference file is detached.
        /// </summary>
        public event ReferenceDetachedEventHandler ReferenceDetachedEvent
        {
            add
            {
                if (null == m_OnReferenceDetachedGeneratorDelegate)
                {
                    m_OnReferenceDetachedGeneratorDelegate = new MdlReferenceDetachedDelegate(generateReferenceDetachedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_REFERENCE_DETACHED, m_OnReferenceDetachedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnReferenceDetachedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnReferenceDetachedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnReferenceDetachedGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ReferenceDetachedEvent(AddIn senderIn, ReferenceDetachedEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_OnReferenceDetachedGeneratorDelegate, senderIn, eventArgsIn);
        }

        private unsafe int generateReferenceModifiedEvent(
            referenceFile* oldReferenceFileIn,
            referenceFile* newReferenceFileIn,
            DgnModelRef* modelRefIn,
            int changesWrittenIn)
        {
            bool changesWritten = changesWrittenIn != 0 ? true : false;
            AddIn.ReferenceModifiedEventArgs eventArgs =
                new AddIn.ReferenceModifiedEventArgs(oldReferenceFileIn, newReferenceFileIn, modelRefIn, changesWritten);
            raise_ReferenceModifiedEvent(this, eventArgs);
            return 0;
        }


        /// <summary>
        /// Occurs when a reference file is modified.
        /// </summary>
        public event ReferenceModifiedEventHandler ReferenceModifiedEvent
        {
            add
            {
                if (null == m_OnReferenceModifiedGeneratorDelegate)
                {
                    m_OnReferenceModifiedGeneratorDelegate = new MdlReferenceModifiedDelegate(generateReferenceModifiedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_REFERENCE_MODIFIED, m_OnReferenceModifiedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnReferenceModifiedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnReferenceModifiedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnReferenceModifiedGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ReferenceModifiedEvent(AddIn senderIn, ReferenceModifiedEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_OnReferenceModifiedGeneratorDelegate, senderIn, eventArgsIn);
        }

        private unsafe int generateModelChangedEvent(DgnModelRef* modelRefIn, int changeIn)
        {
            AddIn.ModelChangedEventArgs eventArgs = new AddIn.ModelChangedEventArgs(modelRefIn, (AddIn.ModelChangedEventArgs.ChangeType)changeIn);
            raise_ModelChangedEvent(this, eventArgs); 
            return 0;
        }

        /// <summary>
        /// Occurs when a model is created, changed or deleted.
        /// </summary>
        public event ModelChangedEventHandler ModelChangedEvent
        {
            add
            {
                if (null == m_OnModelChangedGeneratorDelegate)
                {
                    m_OnModelChangedGeneratorDelegate = new MdlModelChangedDelegate(generateModelChangedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_MODEL_CHANGED, m_OnModelChangedGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_OnModelChangedGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_OnModelChangedGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_OnModelChangedGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_ModelChangedEvent(AddIn senderIn, AddIn.ModelChangedEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_OnModelChangedGeneratorDelegate, senderIn, eventArgsIn);
        }

        private unsafe int generateLevelChangeEvent(DgnModelRef* modelRefIn, uint levelIdIn, int changeIn)
        {
            AddIn.LevelChangeEventArgs eventArgs = 
                new AddIn.LevelChangeEventArgs(new Level(modelRefIn, (LevelID)(levelIdIn)), (AddIn.LevelChangeEventArgs.ChangeType)changeIn);
            raise_LevelChangeEvent(this, eventArgs);
            return 0;
        }

        /// <summary>
        /// Occurs when values are changed in a target file Level table.
        /// </summary>
        public event LevelChangeEventHandler LevelChangeEvent
        {
            add
            {
                if (null == m_onLevelChangeGeneratorDelegate)
                {
                    m_onLevelChangeGeneratorDelegate = new MdlLevelChangeDelegate(generateLevelChangeEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_LEVEL_CHANGED, m_onLevelChangeGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_onLevelChangeGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_onLevelChangeGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_onLevelChangeGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_LevelChangeEvent(AddIn senderIn, LevelChangeEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_onLevelChangeGeneratorDelegate, senderIn, eventArgsIn);
        }

        private int generateSelectedViewChangeEvent(int oldViewIn, int newViewIn, bool fromButtonIn)
        {
            AddIn.SelectedViewChangeEventArgs eventArgs = new AddIn.SelectedViewChangeEventArgs(oldViewIn, newViewIn, fromButtonIn);
            raise_SelectedViewChangeEvent(this, eventArgs);
            return 0;
        }

        /// <summary>
        /// Occurs when the selected view is changed.
        /// </summary>
        public event SelectedViewChangeEventHandler SelectedViewChangeEvent
        {
            add
            {
                if (null == m_onSelectedViewChangeGeneratorDelegate)
                {
                    m_onSelectedViewChangeGeneratorDelegate = new MdlSelectedViewChangeDelegate(generateSelectedViewChangeEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_SELECTED_VIEW_CHANGED, m_onSelectedViewChangeGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_onSelectedViewChangeGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_onSelectedViewChangeGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_onSelectedViewChangeGeneratorDelegate, value);
                }
            }
        }

        //Transform a delegate declared in terms of unmanged types into a delegate declared in terms of managed types.
        private void raise_SelectedViewChangeEvent(AddIn senderIn, AddIn.SelectedViewChangeEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_onSelectedViewChangeGeneratorDelegate, senderIn, eventArgsIn);
        }

        private unsafe void generateModelRefDestroyedEvent(DgnModelRef* modelRef)
        {
            raise_ModelRefDestroyedEvent(this, new AddIn.ModelRefDestroyedEventArgs(modelRef));
        }

        /// <summary>
        /// Occurs when a model reference is detached or when a model is closed.
        /// </summary>
        public event ModelRefDestroyedEventHandler ModelRefDestroyedEvent
        {
            add
            {
                if (null == m_onModelRefDestroyed)
                {
                    m_onModelRefDestroyed = new MdlModelRefDestroyedDelegate(generateModelRefDestroyedEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_MODEL_REF_DESTROYED, m_onModelRefDestroyed);
                }
                m_eventSet.AddHandler(m_onModelRefDestroyed, value);
            }
            remove
            {
                if (null != m_onModelRefDestroyed)
                {
                    m_eventSet.RemoveHandler(m_onModelRefDestroyed, value);
                }
            }
        }

        private void raise_ModelRefDestroyedEvent(AddIn senderIn, ModelRefDestroyedEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_onModelRefDestroyed, senderIn, eventArgsIn);
        }

        private unsafe int generateDimensionStyleChangeEvent(DgnModelRef* modelRefIn, uint style, int changeIn)
        {
            raise_DimensionStyleChangeEvent(this, new AddIn.DimensionStyleChangeEventArgs(style, changeIn));
            return 0;
        }

        /// <summary>
        /// Occurs when a dimension style is created, deleted, or updated.
        /// </summary>
        public event DimensionStyleChangeEventHandler DimensionStyleChangeEvent
        {
            add
            {
                if (null == m_onDimStyleChangeGeneratorDelegate)
                {
                    m_onDimStyleChangeGeneratorDelegate = new MdlDimStyleChangeDelegate(generateDimensionStyleChangeEvent);
                    mdlSystem_setFunction(m_mdlDesc, SYSTEM_DIMENSION_STYLE_CHANGED, m_onDimStyleChangeGeneratorDelegate);
                }
                m_eventSet.AddHandler(m_onDimStyleChangeGeneratorDelegate, value);
            }
            remove
            {
                if (null != m_onDimStyleChangeGeneratorDelegate)
                {
                    m_eventSet.RemoveHandler(m_onDimStyleChangeGeneratorDelegate, value);
                }
            }
        }

        private void raise_DimensionStyleChangeEvent(AddIn senderIn, AddIn.DimensionStyleChangeEventArgs eventArgsIn)
        {
            m_eventSet.Fire(m_onDimStyleChangeGeneratorDelegate, senderIn, eventArgsIn);
        }

        #region Event Arguments

        /// <summary>
        /// Arguments of the ReloadEvent.
        /// </summary>
        public class ReloadEventArgs : EventArgs
        {
            public String[] CommandLine;

            public unsafe ReloadEventArgs(int argc, sbyte** argv)
            {
                CommandLine = new String[argc + 1];
                for (int i = 0; i < argc; i++)
                {
                    CommandLine[i] = new String(argv[i]);
                }
            }
        }

        /// <summary>
        /// Arguments of the UnloadedEvent.
        /// </summary>
        public class UnloadedEventArgs : EventArgs
        {
            public AddIn.UnloadReasons UnloadKind;

            public UnloadedEventArgs(AddIn.UnloadReasons reasonCode)
            {
                UnloadKind = reasonCode;
            }
        }

        /// <summary>
        /// Arguments of the UnloadingEvent.
        /// </summary>
        public class UnloadingEventArgs : AddIn.UnloadedEventArgs
        {
            public AddIn.UnloadingEventArgs.Response ResponseCode;

            public UnloadingEventArgs(AddIn.UnloadReasons reasonCode) : base(reasonCode)
            {
                ResponseCode = Response.UnloadProceed;
            }

            public enum Response
            {
                UnloadProceed = 0,
                UnloadAbort = 1,
            }
        }

        /// <summary>
        /// Arguments of the UnloadAnyAppEvent.
        /// </summary>
        public class UnloadAnyAppEventArgs : EventArgs
        {
            public AddIn.UnloadReasons UnloadKind;
            public String MdlTaskId;

            public UnloadAnyAppEventArgs(AddIn.UnloadReasons reasonCode, String mdlTaskId)
            {
                UnloadKind = reasonCode;
                MdlTaskId = mdlTaskId;
            }
        }

        /// <summary>
        /// Arguments of the ChildTerminatedEvent.
        /// </summary>
        public class ChildTerminatedEventArgs : EventArgs
        {
            public AddIn.UnloadReasons UnloadKind;
            public int UnloadStatus;
            public String MdlTaskId;

            internal unsafe ChildTerminatedEventArgs(mdlChildTerminated* childTerminatedP)
            {
                UnloadKind = (AddIn.UnloadReasons)childTerminatedP->exitReason;
                UnloadStatus = childTerminatedP->exitStatus;
                MdlTaskId = new String(childTerminatedP->taskIdP);
            }
        }

        /// <summary>
        /// Arguments of the CompressDesignFileEvent.
        /// </summary>
        public class CompressDesignFileEventArgs : EventArgs
        {
            public AddIn.CompressDesignFileEventArgs.When WhenCode;
            public AddIn.CompressDesignFileEventArgs.Response ResponseCode;
            public String ReturnErrorMsg;
            private unsafe sbyte* m_outErrorMsgP;

            internal unsafe CompressDesignFileEventArgs(sbyte* outErrMsg, int preOrPost)
            {
                ReturnErrorMsg = null;
                WhenCode = (When)preOrPost;
                ResponseCode = Response.CompressionProceed;
                m_outErrorMsgP = outErrMsg;
            }

            public enum Response
            {
                CompressionProceed = 0,
                CompressionAbort = 1,
            }

            public enum When
            {
                BeforeDesignFileCompress = 1,
                AfterDesignFileCompress = 2,
            }
        }

        /// <summary>
        /// Arguments of the BeforeNewDesignFileEvent.
        /// </summary>
        public class BeforeNewDesignFileEventArgs : EventArgs
        {
            public String Name;

            public unsafe BeforeNewDesignFileEventArgs(char* filenameP)
            {
                Name = new String(filenameP);
            }
        }

        /// <summary>
        /// Arguments of the NewDesignFileEvent.
        /// </summary>
        public class NewDesignFileEventArgs : EventArgs
        {
            public AddIn.NewDesignFileEventArgs.When WhenCode;
            public String Name;

            public unsafe NewDesignFileEventArgs(char* filenameP, int preOrPost)
            {
                Name = new String(filenameP);
                WhenCode = (When)preOrPost;
            }

            public unsafe NewDesignFileEventArgs(sbyte* filenameP, int preOrPost)
            {
                Name = new String(filenameP);
                WhenCode = (When)preOrPost;
            }

            public enum When
            {
                BeforeDesignFileClose = 0,
                AfterDesignFileOpen = 1,
            }
        }

        /// <summary>
        /// Arguments of the ExportDesignFileEvent.
        /// </summary>
        public class ExportDesignFileEventArgs : EventArgs
        {
            public bool IsPost;
            public String Name;

            public unsafe ExportDesignFileEventArgs(bool isPost, char* filenameP)
            {
                IsPost = isPost;
                Name = new String(filenameP);
            }
        }

        /// <summary>
        /// Arguments of the DgnCacheUnloadingEvent.
        /// </summary>
        public class DgnCacheUnloadingEventArgs : EventArgs
        {
            public IntPtr DgnCachePtr;

            internal DgnCacheUnloadingEventArgs(IntPtr dgnCachePtr)
            {
                DgnCachePtr = dgnCachePtr;
            }
        }

        /// <summary>
        /// Arguments of the FileSaveEvent.
        /// </summary>
        public class FileSaveEventArgs : EventArgs
        {
            public AddIn.FileSaveEventArgs.When WhenCode;
            public AddIn.FileSaveEventArgs.Changes ChangesCode;
            public AddIn.FileSaveEventArgs.Reason ReasonCode;
            public double TimeStamp;
            public String MasterFileName;

            internal FileSaveEventArgs(ProcessChangesWhen when, DgnFileChangesFlag changes, DgnSaveReasons reason, double timestamp)
            {
                WhenCode = (When)when;
                ChangesCode = (Changes)changes;
                ReasonCode = (Reason)reason;
                TimeStamp = timestamp;
                MasterFileName = Session.Instance.GetMasterFileName();
            }

            public enum Changes
            {
                Abandon = 0,
                Save = 1,
                FullSave = 2,
            }

            public enum Reason
            {
                UserInitiated = 1,
                ApplInitiated = 2,
                ReffileSave = 3,
                FileClose = 4,
                FileCompress = 5,
                FileSaveAs = 6,
                AutoTime = 7,
                PreCommit = 8,
                SaveSettings = 9,
                Backup = 10,
                Encrypt = 11,
                Precompress = 12,
            }

            public enum When
            {
                BeforeProcessing = 0,
                AfterProcessing = 1,
            }
        }

        /// <summary>
        /// Arguments of the FileSaveAsEvent.
        /// </summary>
        public class FileSaveAsEventArgs : EventArgs
        {
            public AddIn.FileSaveAsEventArgs.When WhenCode;
            public String DestinationFileName;

            internal unsafe FileSaveAsEventArgs(sbyte* filenameP, int preOrPost)
            {
                DestinationFileName = new String(filenameP);
                WhenCode = (When)preOrPost;
            }

            public enum When
            {
                BeforeSaveAsFileCreated = 0,
                AfterSaveAsFileCreated = 1,
            }
        }

        /// <summary>
        /// Arguments of the UndoRedoFinishedEvent.
        /// </summary>
        public class UndoRedoFinishedEventArgs : EventArgs
        {
            public bool IsUndo;

            public UndoRedoFinishedEventArgs(int isUndo)
            {
                IsUndo = isUndo != 0;
            }
        }

        /// <summary>
        /// Identifies the process and function that caused a tracked change.
        /// </summary>
        public struct ChangeTrackInfo
        {
            public int ProcessNumber;
            public short FunctionName;
            public int GroupID;

            private ChangeTrackInfo(int processNumber, short functionName, int groupID)
            {
                ProcessNumber = processNumber;
                FunctionName = functionName;
                GroupID = groupID;
            }
        }

        /// <summary>
        /// Arguments of the ElementChangedEvent.
        /// </summary>
        public class ElementChangedEventArgs : EventArgs
        {
            private unsafe msElementDescr* m_NewElementDescrP;
            private Element m_NewElement;
            private unsafe msElementDescr* m_OldElementDescrP;
            public IntPtr OldElementRef;
            public IntPtr OldModelRef;
            public AddIn.ChangeTrackKind Change;
            public AddIn.ChangeTrackInfo Info;
            private unsafe int* m_cannotBeUndoneFlagP;

            public unsafe ElementChangedEventArgs(msElementDescr* newElemDescrP, msElementDescr* oldElemDescrP, IntPtr oldElemRef, IntPtr oldModelRef,
                AddIn.ChangeTrackKind changeKind, int processNumber, short functionName, int groupID, int* cannotBeUndoneFlagP)
            {
                m_NewElementDescrP = newElemDescrP;
                m_NewElement = null;
                m_OldElementDescrP = oldElemDescrP;
                OldElementRef = oldElemRef;
                OldModelRef = oldModelRef;
                Change = changeKind;
                Info.ProcessNumber = processNumber;
                Info.FunctionName = functionName;
                Info.GroupID = groupID;
                m_cannotBeUndoneFlagP = cannotBeUndoneFlagP;
            }

            public unsafe Element NewElement
            {
                get
                {
                    if (null == m_NewElement)
                    {
                        msElementDescr* descr = m_NewElementDescrP;
                        if (null != descr)
                        {
                            m_NewElement = Element.ElementFactory(descr->h.elementRef, descr->h.dgnModelRef);
                        }
                    }
                    return m_NewElement;
                }
            }

            public unsafe bool Undoable
            {
                get
                {
                    return 0 == *m_cannotBeUndoneFlagP;
                }
                set
                {
                    *m_cannotBeUndoneFlagP = value ? 0 : 1;
                }
            }

            public unsafe IntPtr OldElemDescr
            {
                get
                {
                    return new IntPtr(m_OldElementDescrP);
                }
            }

            public unsafe IntPtr NewElemDescr
            {
                get
                {
                    return new IntPtr(m_NewElementDescrP);
                }
            }
        }

        /// <summary>
        /// Arguments of the ElementUndoRedoEvent.
        /// </summary>
        public partial class ElementUndoRedoEventArgs : EventArgs
        {
            private unsafe msElementDescr* m_NewElementDescrP;
            private unsafe msElementDescr* m_OldElementDescrP;
            private Element m_NewElement;
            private bool m_infoValid;
            private AddIn.ChangeTrackInfo m_info;
            public IntPtr OldElementRef;
            public IntPtr OldModelRef;
            public AddIn.ChangeTrackKind Change;
            public bool IsUndo;
            public AddIn.ChangeTrackSource Source;

            public unsafe ElementUndoRedoEventArgs(msElementDescr* newElemDescrP, msElementDescr* oldElemDescrP, IntPtr oldElemRef, IntPtr oldModelRef,
                AddIn.ChangeTrackKind changeKind, bool isUndo, changeTrackInfo* info, AddIn.ChangeTrackSource changeSource)
            {
                m_NewElementDescrP = newElemDescrP;
                m_OldElementDescrP = oldElemDescrP;
                m_NewElement = null;
                OldElementRef = oldElemRef;
                OldModelRef = oldModelRef;
                Change = changeKind;
                IsUndo = isUndo;
                if (null == info)
                {
                    m_infoValid = false;
                }
                else
                {
                    m_infoValid = true;
                    m_info.ProcessNumber = info->processNum;
                    m_info.FunctionName = info->functionName;
                    m_info.GroupID = info->groupID;
                }
                Source = changeSource;
            }

            public unsafe Element NewElement
            {
                get
                {
                    if (null == m_NewElement)
                    {
                        msElementDescr* descr = m_NewElementDescrP;
                        if (null != descr && null != Element.AsCacheElem(descr->h.elementRef))
                        {
                            m_NewElement = Element.ElementFactory(descr->h.elementRef, descr->h.dgnModelRef);
                        }
                    }
                    return m_NewElement;
                }
            }

            public unsafe IntPtr NewElementRef
            {
                get
                {
                    msElementDescr* descr = m_NewElementDescrP;
                    if (null != descr)
                    {
                        return new IntPtr(descr->h.elementRef);
                    }
                    return IntPtr.Zero;
                }
            }

            public unsafe IntPtr OldElemDescr
            {
                get
                {
                    return new IntPtr(m_OldElementDescrP);
                }
            }

            public unsafe IntPtr NewElemDescr
            {
                get
                {
                    return new IntPtr(m_NewElementDescrP);
                }
            }
        }

        /// <summary>
        /// Arguments of the XAttributeChangedEvent.
        /// </summary>
        public class XAttributeChangedEventArgs : EventArgs
        {
            private XAttribute m_xInstance;
            private unsafe XAttributeHandle* m_xAttributeHandle;
            public AddIn.ChangeTrackKind Change;
            public int ProcessNumber;
            public short FunctionName;
            public int GroupID;
            private unsafe int* m_cannotBeUndoneFlagP;

            public unsafe XAttributeChangedEventArgs(XAttributeHandle* xattr, AddIn.ChangeTrackKind changeKind, int processNumber, short functionName, int groupID, int* cannotBeUndoneFlagP)
            {
                m_xAttributeHandle = xattr;
                m_xInstance = null;
                Change = changeKind;
                ProcessNumber = processNumber;
                FunctionName = functionName;
                GroupID = groupID;
                m_cannotBeUndoneFlagP = cannotBeUndoneFlagP;
            }

            public unsafe XAttribute XAttribute
            {
                get
                {
                    if (null == m_xInstance)
                    {
                        XAttributeHandle* handle = m_xAttributeHandle;
                        if (null != handle)
                        {
                            m_xInstance = new XAttribute(handle);
                        }
                    }
                    return m_xInstance;
                }
            }

            public unsafe bool Undoable
            {
                get
                {
                    return 0 == *m_cannotBeUndoneFlagP;
                }
                set
                {
                    *m_cannotBeUndoneFlagP = value ? 0 : 1;
                }
            }
        }

        /// <summary>
        /// Arguments of the XAttributeUndoRedoEvent.
        /// </summary>
        public partial class XAttributeUndoRedoEventArgs : EventArgs
        {
            private XAttribute m_xInstance;
            private unsafe XAttributeHandle* m_xAttributeHandle;
            private bool m_infoValid;
            private AddIn.ChangeTrackInfo m_info;
            public AddIn.ChangeTrackKind Change;
            public bool IsUndo;
            public AddIn.ChangeTrackSource Source;

            public unsafe XAttributeUndoRedoEventArgs(XAttributeHandle* xAttr, AddIn.ChangeTrackKind changeKind, bool isUndo, changeTrackInfo* info, AddIn.ChangeTrackSource changeSource)
            {
                m_xAttributeHandle = xAttr;
                m_xInstance = null;
                Change = changeKind;
                IsUndo = isUndo;
                if (null == info)
                {
                    m_infoValid = false;
                }
                else
                {
                    m_infoValid = true;
                    m_info.ProcessNumber = info->processNum;
                    m_info.FunctionName = info->functionName;
                    m_info.GroupID = info->groupID;
                }
                Source = changeSource;
            }

            public unsafe XAttribute XAttribute
            {
                get
                {
                    if (null == m_xInstance)
                    {
                        XAttributeHandle* handle = m_xAttributeHandle;
                        if (null != handle)
                        {
                            m_xInstance = new XAttribute(handle);
                        }
                    }
                    return m_xInstance;
                }
            }
        }

        /// <summary>
        /// Arguments of the SelectionChangedEvent.
        /// </summary>
        public class SelectionChangedEventArgs : EventArgs
        {
            public AddIn.SelectionChangedEventArgs.Response ResponseCode;
            public AddIn.SelectionChangedEventArgs.ActionKind Action;
            public uint FilePosition;
            private ModelReference m_ModelReference;
            private unsafe DgnModelRef* m_DgnModelRefP;

            public unsafe SelectionChangedEventArgs(AddIn.SelectionChangedEventArgs.ActionKind actionKind, uint filePosition, DgnModelRef* modelRefP)
            {
                ResponseCode = Response.SelectProceed;
                Action = actionKind;
                FilePosition = filePosition;
                m_ModelReference = null;
                m_DgnModelRefP = modelRefP;
            }

            public unsafe ModelReference ModelReference
            {
                get
                {
                    if (null == m_ModelReference)
                    {
                        DgnModelRef* modelRef = m_DgnModelRefP;
                        if (null != modelRef)
                        {
                            m_ModelReference = new ModelReference(modelRef);
                        }
                    }
                    return m_ModelReference;
                }
            }

            public enum ActionKind
            {
                Nothing = 0,
                Stretch = 1,
                Window = 2,
                Drag = 3,
                DragNew = 4,
                New = 5,
                SetEmpty = 6,
                Remove = 7,
                SetChanged = 8,
                SetChanging = 9,
                DoubleClickHandle = 10,
                DoubleClickElement = 11,
            }

            public enum Response
            {
                SelectProceed = 0,
                SelectAbort = 1,
            }
        }

        /// <summary>
        /// Arguments of the ReferenceAttachedEvent.
        /// </summary>
        public class ReferenceAttachedEventArgs : EventArgs
        {
            private ReferenceAttachment m_referenceAttachment;
            private unsafe DgnModelRef* m_modelRef;
            private AddIn.ReferenceAttachedEventArgs.AttachCause m_attachCause;

            public unsafe ReferenceAttachedEventArgs(DgnModelRef* modelRefIn, AddIn.ReferenceAttachedEventArgs.AttachCause attachCauseIn)
            {
                m_modelRef = modelRefIn;
                m_referenceAttachment = (mdlModelRef_isReference(modelRefIn) != 0) ? new ReferenceAttachment(modelRefIn) : null;
                m_attachCause = attachCauseIn;
            }

            public ReferenceAttachment ReferenceAttachment
            {
                get
                {
                    return m_referenceAttachment;
                }
            }

            public AddIn.ReferenceAttachedEventArgs.AttachCause Cause
            {
                get
                {
                    return m_attachCause;
                }
            }

            public enum AttachCause
            {
                New = 0,
                ReAttached = 1,
                UndoneDetach = 2,
                RedoneAttach = 3,
                Reloaded = 4,
                ReAttachUndoRedo = 5,
                ReAttachChildrenReloaded = 6,
            }
        }

        /// <summary>
        /// Arguments of the ReferenceDetachedEvent.
        /// </summary>
        public class ReferenceDetachedEventArgs : EventArgs
        {
            private ReferenceAttachment m_referenceAttachment;
            private unsafe DgnModelRef* m_modelRef;
            private String m_fileName;
            private AddIn.ReferenceDetachedEventArgs.DetachCause m_detachCause;

            public unsafe ReferenceDetachedEventArgs(DgnModelRef* modelRefIn, String fileNameIn, AddIn.ReferenceDetachedEventArgs.DetachCause detachCauseIn)
            {
                m_modelRef = modelRefIn;
                m_referenceAttachment = new ReferenceAttachment(modelRefIn);
                m_fileName = fileNameIn;
                m_detachCause = detachCauseIn;
            }

            public ReferenceAttachment ReferenceAttachment
            {
                get
                {
                    return m_referenceAttachment;
                }
            }

            public String FileName
            {
                get
                {
                    return m_fileName;
                }
            }

            public AddIn.ReferenceDetachedEventArgs.DetachCause Cause
            {
                get
                {
                    return m_detachCause;
                }
            }

            public enum DetachCause
            {
                Detached = 0,
                UndoAttach = 1,
                RedoneDetach = 2,
                ReAttached = 3,
                ModelDeleted = 4,
                Reloaded = 5,
            }
        }

        /// <summary>
        /// Arguments of the ReferenceModifiedEvent.
        /// </summary>
        public partial class ReferenceModifiedEventArgs : EventArgs
        {
            private IntPtr m_oldReferenceFile;
            private IntPtr m_newReferenceFile;
            private ReferenceAttachment m_referenceAttachment;
            private unsafe DgnModelRef* m_modelRef;
            private bool m_changesWritten;

            public IntPtr OldReferenceFile
            {
                get
                {
                    return m_oldReferenceFile;
                }
            }

            public IntPtr NewReferenceFile
            {
                get
                {
                    return m_newReferenceFile;
                }
            }

            public ReferenceAttachment ReferenceAttachment
            {
                get
                {
                    return m_referenceAttachment;
                }
            }

            public bool ChangesWritten
            {
                get
                {
                    return m_changesWritten;
                }
            }
        }

        /// <summary>
        /// Arguments of the ModelChangedEvent.
        /// </summary>
        public class ModelChangedEventArgs : EventArgs
        {
            private ModelReference m_modelReference;
            private unsafe DgnModelRef* m_modelRef;
            private AddIn.ModelChangedEventArgs.ChangeType m_change;

            public unsafe ModelChangedEventArgs(DgnModelRef* modelRefIn, AddIn.ModelChangedEventArgs.ChangeType changeIn)
            {
                m_modelRef = modelRefIn;
                m_modelReference = new ModelReference(modelRefIn);
                m_change = changeIn;
            }

            public ModelReference ModelReference
            {
                get
                {
                    return m_modelReference;
                }
            }

            public AddIn.ModelChangedEventArgs.ChangeType Change
            {
                get
                {
                    return m_change;
                }
            }

            public enum ChangeType
            {
                Create = 1,
                Delete = 2,
                Properties = 3,
                Settings = 4,
                Active = 5,
                BeforeDelete = 6,
                UnCreate = 7,
                UnDelete = 8,
                BeforeUnCreate = 9,
                Name = 10,
                BeforeActive = 11,
                BeforeName = 12,
                BeforeSettings = 13,
                BeforeProperties = 14,
                BeforeCreate = 15,
                BeforeUnDelete = 16,
                PropagateAnnotationScale = 17,
                BeforeCopy = 18,
                Copied = 19,
                BeforeUndoProperties = 20,
                UndoProperties = 21,
            }
        }

        /// <summary>
        /// Arguments of the LevelChangeEvent.
        /// </summary>
        public class LevelChangeEventArgs : EventArgs
        {
            private Level m_level;
            private AddIn.LevelChangeEventArgs.ChangeType m_change;

            public LevelChangeEventArgs(Level levelIn, AddIn.LevelChangeEventArgs.ChangeType changeIn)
            {
                m_level = levelIn;
                m_change = changeIn;
            }

            public Level Level
            {
                get
                {
                    return m_level;
                }
            }

            public AddIn.LevelChangeEventArgs.ChangeType Change
            {
                get
                {
                    return m_change;
                }
            }

            public enum ChangeType
            {
                TableRewrite = 1,
                Create = 2,
                Delete = 3,
                ChangeName = 4,
                ChangeCode = 5,
                ChangeParent = 6,
                ChangeDisplay = 7,
                ChangeAttribute = 8,
                ChangeActive = 9,
                LibraryAttach = 10,
                LibraryDetach = 11,
                ChangeUsage = 12,
                ChangeElementCount = 13,
                TableUndo = 14,
                TableRedo = 15,
                TableImport = 16,
                PreChangeActive = 17,
                PreDelete = 18,
            }
        }

        /// <summary>
        /// Arguments of the SelectedViewChangeEvent.
        /// </summary>
        public class SelectedViewChangeEventArgs : EventArgs
        {
            private int m_oldView;
            private int m_newView;
            private bool m_fromButton;

            public SelectedViewChangeEventArgs(int oldViewIn, int newViewIn, bool fromButtonIn)
            {
                m_oldView = oldViewIn;
                m_newView = newViewIn;
                m_fromButton = fromButtonIn;
            }

            public int OldView
            {
                get
                {
                    return m_oldView;
                }
            }

            public int NewView
            {
                get
                {
                    return m_newView;
                }
            }

            public bool FromButton
            {
                get
                {
                    return m_fromButton;
                }
            }
        }

        /// <summary>
        /// Arguments of a text style change notification.
        /// </summary>
        public class TextStyleChangeEventArgs
        {
            private TextStyle m_oldStyle;
            private TextStyle m_newStyle;
            private Bentley.Ustn.Text.TextStyleEventType m_type;

            public TextStyleChangeEventArgs(TextStyle old, TextStyle newStyle, Bentley.Ustn.Text.TextStyleEventType type)
            {
                m_oldStyle = old;
                m_newStyle = newStyle;
                m_type = type;
            }

            public TextStyle OldStyle
            {
                get
                {
                    return m_oldStyle;
                }
            }

            public TextStyle NewStyle
            {
                get
                {
                    return m_newStyle;
                }
            }

            public Bentley.Ustn.Text.TextStyleEventType EventType
            {
                get
                {
                    return m_type;
                }
            }
        }

        /// <summary>
        /// Arguments of the ModelRefDestroyedEvent.
        /// </summary>
        public class ModelRefDestroyedEventArgs : EventArgs
        {
            private unsafe DgnModelRef* m_modelRef;

            public unsafe ModelRefDestroyedEventArgs(DgnModelRef* modelRef)
            {
                m_modelRef = modelRef;
            }

            public unsafe IntPtr ModelRef
            {
                get
                {
                    IntPtr modelRef = new IntPtr(m_modelRef);
                    return modelRef;
                }
            }
        }

        /// <summary>
        /// Arguments of the DimensionStyleChangeEvent.
        /// </summary>
        public class DimensionStyleChangeEventArgs : EventArgs
        {
            private uint m_Style;
            private int m_changeType;

            public DimensionStyleChangeEventArgs(uint style, int changeIn)
            {
                m_Style = style;
                m_changeType = changeIn;
            }

            public int ChangeType
            {
                get
                {
                    return m_changeType;
                }
            }

            public uint Style
            {
                get
                {
                    return m_Style;
                }
            }
        }

        #endregion

        #region Delegates and Enumerations

        public delegate void BeforeNewDesignFileEventHandler(AddIn sender, AddIn.BeforeNewDesignFileEventArgs eventArgs);

        public enum ChangeTrackKind
        {
            Delete = 1,
            Add = 2,
            Modify = 3,
            NewFPosModify = 4,
            ModifyFence = 5,
            Drop = 6,
            Mark = 7,
            AppData = 8,
            ModelAdd = 9,
            ModelDelete = 10,
            AddXAttribute = 11,
            DeleteXAttribute = 12,
            ModifyXAttribute = 13,
            ReplaceXAttribute = 14,
        }

        public enum ChangeTrackSource
        {
            UndoRedo = 1,
            HistoryRestore = 2,
            HistoryMerge = 3,
        }

        public delegate void ChildTerminatedEventHandler(AddIn sender, AddIn.ChildTerminatedEventArgs eventArgs);
        public delegate void CompressDesignFileEventHandler(AddIn sender, AddIn.CompressDesignFileEventArgs eventArgs);
        public delegate void DgnCacheUnloadingEventHandler(AddIn sender, AddIn.DgnCacheUnloadingEventArgs eventArgs);
        public delegate void DimensionStyleChangeEventHandler(AddIn senderIn, AddIn.DimensionStyleChangeEventArgs eventArgsIn);
        public delegate void ElementChangedEventHandler(AddIn sender, AddIn.ElementChangedEventArgs eventArgs);
        public delegate void ElementUndoRedoEventHandler(AddIn sender, AddIn.ElementUndoRedoEventArgs eventArgs);
        public delegate void EventHandler(AddIn sender, EventArgs eventArgs);
        public delegate void ExportDesignFileEventHandler(AddIn sender, AddIn.ExportDesignFileEventArgs eventArgs);
        public delegate void FileSaveAsEventHandler(AddIn sender, AddIn.FileSaveAsEventArgs eventArgs);
        public delegate void FileSaveEventHandler(AddIn sender, AddIn.FileSaveEventArgs eventArgs);
        public delegate void LevelChangeEventHandler(AddIn senderIn, AddIn.LevelChangeEventArgs eventArgsIn);
        public delegate void ModelChangedEventHandler(AddIn senderIn, AddIn.ModelChangedEventArgs eventArgsIn);
        public delegate void ModelRefDestroyedEventHandler(AddIn senderIn, AddIn.ModelRefDestroyedEventArgs eventArgsIn);
        public delegate void NewDesignFileEventHandler(AddIn sender, AddIn.NewDesignFileEventArgs eventArgs);
        internal delegate void ReceiverDelegate(AddIn addIn);
        public delegate void ReferenceAttachedEventHandler(AddIn senderIn, AddIn.ReferenceAttachedEventArgs eventArgsIn);
        public delegate void ReferenceDetachedEventHandler(AddIn senderIn, AddIn.ReferenceDetachedEventArgs eventArgsIn);
        public delegate void ReferenceModifiedEventHandler(AddIn senderIn, AddIn.ReferenceModifiedEventArgs eventArgsIn);
        public delegate void ReloadEventHandler(AddIn sender, AddIn.ReloadEventArgs eventArgs);
        public delegate void SelectedViewChangeEventHandler(AddIn senderIn, AddIn.SelectedViewChangeEventArgs eventArgsIn);
        public delegate void SelectionChangedEventHandler(AddIn sender, AddIn.SelectionChangedEventArgs eventArgs);
        public delegate void TextStyleChangeEventHandler(AddIn senderIn, AddIn.TextStyleChangeEventArgs eventArgsIn);
        public delegate void UndoRedoFinishedEventHandler(AddIn sender, AddIn.UndoRedoFinishedEventArgs eventArgs);
        public delegate void UnloadAnyAppEventHandler(AddIn sender, AddIn.UnloadAnyAppEventArgs eventArgs);

        public enum UnloadReasons
        {
            AppDomainUnloading = -6,
            EnteringRestrictedRightsMode = -5,
            UnloadUserInterfaceServers = -4,
            LibraryUnload = -3,
            Shutdown = -2,
            Fatal = -1,
            Command = 1,
            ExitBySelf = 2,
            ExitByOtherApp = 3,
            Exception = 4,
        }

        public delegate void UnloadedEventHandler(AddIn sender, AddIn.UnloadedEventArgs eventArgs);
        public delegate void UnloadingEventHandler(AddIn sender, AddIn.UnloadingEventArgs eventArgs);
        public delegate void XAttributeChangedEventHandler(AddIn sender, AddIn.XAttributeChangedEventArgs eventArgs);
        public delegate void XAttributeUndoRedoEventHandler(AddIn sender, AddIn.XAttributeUndoRedoEventArgs eventArgs);

        #endregion
        }
}
