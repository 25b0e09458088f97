/*
 * Binds a managed add-in to its native MDL descriptor and turns native system callbacks into .NET
 * events. The constructor stores the descriptor and creates the EventHandlerSet and Hooks. It then
 * loads the command table and sets the unload hook when the task id is not USTN. Every public
 * event except UnloadedEvent and UnloadingEvent registers a private generate method with
 * mdlSystem_setFunction on its first add; native code calls that method, which copies the native
 * arguments into an EventArgs object and passes it to m_eventSet.Fire under the generator
 * delegate's key. Unloading runs the vetoable UnloadingEvent, then UnloadedEvent, and then
 * disposes Disposables, the add-in and the handler set. Static helpers load, unload and find
 * add-ins by task id and keep per-task tables of add-in types and receiver delegates.
 */
using System;
using System.Collections;
using System.IdentityModel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

namespace Bentley.MstnPlatformNET // namespace in which the class is declared
{
   /// <summary>                                                              
   /// the base class for all conceivable MicroStation Managed APPs and applications             
   /// that are supposed to be run as MicroStation applications. 
   /// Besides naming it also doubles as an abstract base class.                                         
   /// It provides default implementations to ensure proper functioning of           
   /// MicroStation Managed APPs and to preclude the need for implementing code that is
   /// never needed (in all but extremely unusual) cases                  
   /// </summary>                                                             
   public abstract partial class AddIn : MarshalByRefObject, Bentley.ResourceManagement.IMatchLifetime,
                                 Bentley.Internal.MstnPlatformNET.IMdlAttributes
   {
      /// <summary>
      /// Native descriptor of this add-in's MDL task, set once in Initialize. MdlTaskId,
      /// ApplicationType, the event registrations and LoadAddIn all pass it, or a value read
      /// through it, to native calls.
      /// </summary>
      unsafe private mdlDesc* m_mdlDesc;
      /// <summary>
      /// Per-instance copy of s_maFileFqn taken during Initialize, so reassigning the static later
      /// does not change what an existing add-in sees.
      /// </summary>
      private string m_maFileFqn;
      /// <summary>
      /// Built from m_mdlDesc in Initialize and handed out through the internal Hooks property.
      /// </summary>
      private Bentley.Internal.MstnPlatformNET.Hooks m_hooks;
      /// <summary>
      /// Created on the first read of Disposables and disposed in OnUnloaded; if nothing ever read
      /// Disposables it stays null and OnUnloaded skips it.
      /// </summary>
      private Bentley.ResourceManagement.LifetimeCollection m_lifetimeCollection;
      /// <summary>
      /// Cache for MdlTaskId; null until the first read copies the task id out of native memory.
      /// </summary>
      private string m_mdlTaskId;
      /// <summary>
      /// Cache for LocalUserTempPath; null until the first read, which also creates the folder on
      /// disk.
      /// </summary>
      private string m_LocalUserTempPath;
      /// <summary>
      /// Becomes true once the ApplicationType getter has applied the type declared in
      /// AddInAttribute, so that step runs at most once per instance.
      /// </summary>
      private bool m_firstCallToApplicationTypeGetterCompleted = false;

      /// <summary>
      /// Task id of the host itself. Initialize compares each new add-in's task id against it and
      /// skips SetUnloadHook on a match.
      /// </summary>
      public static string SystemTaskId = "USTN";
      /// <summary>
      /// Task id to add-in Type table, created lazily with capacity 2 by set_AddInTypeToInstance
      /// and read by get_AddInTypeToInstance.
      /// </summary>
      private static Hashtable s_AddInTypesDict;
      /// <summary>
      /// Task id to ReceiverDelegate table; SetAddInInstanceInLauncher invokes the entry for a task
      /// once and then removes it.
      /// </summary>
      private static Hashtable s_AddInReceiverDict;
      /// <summary>
      /// Source value for m_maFileFqn; Initialize reads it for each instance.
      /// </summary>
      private static string s_maFileFqn = null;
	  /// <summary>
	  /// Key objects for the Unloading and Unloaded handler lists. The keys are static, but each
	  /// AddIn owns a separate EventHandlerSet, so the handler lists are still per instance.
	  /// </summary>
	  static object s_UnloadingEventKey = new object();
      static object s_UnloadedEventKey = new object();

      /// <summary>
      /// Holds the handler lists for all events, keyed either by the matching generator delegate
      /// field or by one of the two static keys. OnUnloaded disposes it and sets the field to null.
      /// </summary>
      private Bentley.Internal.MstnPlatformNET.EventHandlerSet m_eventSet;
      /// <summary>
      /// Generator delegates: each wraps one generate method. It is created on the first add of its
      /// event and passed to mdlSystem_setFunction, and it is then used as that event's key in
      /// m_eventSet. Storing it in a field keeps the delegate object referenced for as long as this
      /// AddIn is.
      /// </summary>
      private Bentley.Internal.MstnPlatformNET.MdlReloadProgramDelegate m_OnReloadGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlUnloadProgramDelegate m_OnUnloadGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlUnloadAnyProgramDelegate m_OnUnloadAnyAppGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlChildTerminatedDelegate m_OnChildTerminatedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.SimpleDelegate m_OnExitDesignFileStateGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlCompressDesignFileDelegate m_OnCompressDesignFileGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlBeforeNewDesignFileDelegate m_OnBeforeNewDesignFileGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlNewDesignFileDelegate m_OnNewDesignFileGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.DgnCacheUnloadingDelegateUnsafe m_OnDgnCacheUnloadingGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.FileSaveDelegateUnsafe m_OnFileSaveGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.FileSaveAsDelegateUnsafe m_OnFileSaveAsGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.UndoRedoFinishedDelegate m_OnUndoRedoFinishedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.ElementChangedDelegateUnsafe m_OnElementChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.ElementUndoRedoDelegateUnsafe m_OnElementUndoRedoGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.XAttributeChangedDelegateUnsafe m_OnXAttributeChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.XAttributeUndoRedoDelegateUnsafe m_OnXAttributeUndoRedoGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.SelectCmdFilterDelegateUnsafe m_OnSelectionChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlReferenceAttachedDelegate m_OnReferenceAttachedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlReferenceDetachedDelegate m_OnReferenceDetachedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlReferenceModifiedDelegate m_OnReferenceModifiedGeneratorDelegate;
      /// <summary>
      /// Last exception code recorded by ReportException; the constructor resets it to zero before
      /// Initialize runs.
      /// </summary>
      private uint g_dwLastExceptionCode;
      private Bentley.Internal.MstnPlatformNET.MdlModelChangedDelegate m_OnModelChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlLevelChangeDelegate m_onLevelChangeGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlMessageCenterWriteDelegate m_OnMessageCenterWriteGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlCmdWindowOpenDelegate m_OnCmdWindowOpenDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlViewGroupChangeDelegate m_OnViewGroupChangeDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlViewGroupCacheChangeDelegate m_OnViewGroupCacheChangeDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlAcsOperationDelegate m_OnAcsOperationDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlSelectedViewChangedDelegate m_OnSelectedViewChangedDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlActiveParamChangedDelegate m_OnActiveParamChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlActiveLockChangedDelegate m_OnActiveLockChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlLevelFilterChangedDelegate m_OnLevelFilterChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlLevelMaskPostChangeDelegate m_OnLevelMaskPostChangeGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlColorMapChangedDelegate m_OnColorMapChangedGeneratorDelegate;
      private Bentley.Internal.MstnPlatformNET.MdlCellLibraryChangedDelegate m_OnCellLibraryChangedDelegate;

      /// <summary>
      /// This method must be implemented by each concrete class.
      /// </summary>
      abstract protected int Run (string[] commandLine);

      /// <summary>
      /// Returns the mdlTaskId for this mdl task.
      /// </summary>                               
      virtual unsafe public string MdlTaskId
      {
         get
         {
            // The first read copies the native task id string, reached through m_mdlDesc, into a
            // managed string; every later read returns that cached copy without a native call.
            if (null == m_mdlTaskId)
            {
               m_mdlTaskId = new string (Module1.mdlSystem_getMdlTaskID (m_mdlDesc));
            }
            // Keeps this instance reachable until after the native call has used m_mdlDesc, so the
            // object cannot be finalized while that call is still running.
            GC.KeepAlive (this);
            return m_mdlTaskId;
         }
      } // of get mdlTaskId

      /// <summary>
      /// Wraps the stored pointer in an IntPtr; the value is exactly what Initialize received, and
      /// no native data is read or copied.
      /// </summary>
      virtual unsafe public IntPtr GetMdlDescriptor ()
      {
         IntPtr mdlDescPointer = new IntPtr (m_mdlDesc);
         return mdlDescPointer;
      } // of GetMdlDescriptor

      /// <summary>
      /// Provides access to the collection that objects (e.g. Forms and Windows) may be added to
      /// for guaranteed cleanup of static resources at unload.  The collection is automatically
      /// disposed at unload of the AddIn.
      /// </summary>
      virtual public Bentley.ResourceManagement.LifetimeCollection Disposables
      {
         get
         {
            // Created on first access, so an add-in that never uses Disposables has nothing to
            // dispose at unload. OnUnloaded disposes whatever was added here after the
            // UnloadedEvent handlers have run.
            if (null == m_lifetimeCollection)
            {
               m_lifetimeCollection = new Bentley.ResourceManagement.LifetimeCollection ();
            }
            return m_lifetimeCollection;
         } // of get
      }

		/// <summary>
		/// Order matters here: m_mdlDesc must be set before MdlTaskId is read, because the getter
		/// passes it to native code. m_eventSet must exist before anything adds a handler.
		/// LoadCommandTable runs only after the descriptor and Hooks are in place.
		/// </summary>
		private unsafe void Initialize (IntPtr mdlDescriptor)
		{
			m_maFileFqn = s_maFileFqn;
			m_mdlDesc = (mdlDesc*) mdlDescriptor.ToPointer ();
			m_eventSet = new Bentley.Internal.MstnPlatformNET.EventHandlerSet ();
			m_hooks = new Bentley.Internal.MstnPlatformNET.Hooks (m_mdlDesc);
			LoadCommandTable ();
			// CompareOrdinal is case-sensitive, so a task named "ustn" does not match SystemTaskId
			// and still gets the unload hook; only the exact id USTN skips it.
			if (String.CompareOrdinal (MdlTaskId, SystemTaskId) != 0)
			{
				SetUnloadHook ();
			}
		} // of Initialize

      /// <summary>
      /// Derived classes pass on the descriptor they receive. Because a base constructor finishes
      /// before the derived body starts, MdlTaskId, Hooks and the events are already usable inside
      /// a subclass constructor.
      /// </summary>
      protected AddIn (IntPtr mdlDescriptor)
      {
         g_dwLastExceptionCode = 0;
         Initialize (mdlDescriptor);
      } // of ctor

      /// <summary>
      /// Returns null for a null attribute instead of throwing; otherwise it returns the
      /// attribute's MdlTaskID as is.
      /// </summary>
      public static string GetMdlTaskID (AddInAttribute addInAttribute)
      {
         if (null == addInAttribute)
         {
            return null;
         }
         return addInAttribute.MdlTaskID;
      } // of GetMdlTaskID

      private string MaFileFqn
      {
         get
         {
            return m_maFileFqn;
         }
      }

      /// <summary>
      /// Runs inside the temporary domain made by LoadUnattachedCommandTable and takes its path
      /// from that domain's FileName data slot; if the slot is empty it does nothing.
      /// </summary>
      static private void LoadUnattachedCommandTableInTempDomain ()
      {
         string fileName = AppDomain.CurrentDomain.GetData ("FileName") as String;
         if (null != fileName)
         {
            try
            {
               AssemblyName an = null;
               // Reads only the assembly identity from the file; the full name it yields is then
               // used to load the assembly.
               an = AssemblyName.GetAssemblyName (fileName);
               if (null != an)
               {
                  Assembly nextCSAssignmentAssembly = null;
                  // ReflectionOnlyLoad loads the assembly for inspection only, so its code cannot
                  // run while the command table is read.
                  nextCSAssignmentAssembly = Assembly.ReflectionOnlyLoad (an.FullName);
                  if (null != nextCSAssignmentAssembly)
                  {
                     // Both extra arguments are passed as 0. Any exception from GetAssemblyName,
                     // the load or this read is caught below and dropped, so a bad file yields no
                     // table and no error for the caller.
                     ReadCommandTable (nextCSAssignmentAssembly, 0, 0);
                  }
               }
            }
            catch (System.Exception)
            {
            }
         } // of file exists
      } // of LoadUnattachedCommandTableInTempDomain

      public static void LoadUnattachedCommandTable (string fileName)
      {
         // A fresh domain per call keeps the inspected assembly out of the caller's domain; the
         // path travels through SetData because the callback itself takes no arguments.
         AppDomain tempAppDomain = AppDomain.CreateDomain ("FindCommandTable");
         tempAppDomain.SetData ("FileName", fileName);

         // this loads the command table in a different appdomain
         CrossAppDomainDelegate unloadDel = new CrossAppDomainDelegate (LoadUnattachedCommandTableInTempDomain);
         // DoCallBack runs the static loader inside the temporary domain and returns when it
         // finishes.
         tempAppDomain.DoCallBack (unloadDel);

         // Unloading the domain releases the assembly that was loaded for inspection together with
         // the domain.
         AppDomain.Unload (tempAppDomain);
      } // of LoadUnattachedCommandTable

      /// <summary>
      /// Uses the runtime type, so for a derived add-in this is the assembly that declares the
      /// subclass, not the library that declares AddIn.
      /// </summary>
      internal Assembly Assembly
      {
         get
         {
            return this.GetType ().Assembly;
         } // of get Assembly
      } // of accessor Assembly

      /// <summary>
      /// Combines the standard local temporary path with the runtime type's full name, so each
      /// add-in class gets its own folder. For example, a type Sample.Tools.MyAddIn yields a folder
      /// named Sample.Tools.MyAddIn under that path. The path is cached before the folder is
      /// created, and the existence check and CreateDirectory run only on this first read.
      /// </summary>
      private string LocalUserTempPath
      {
         get
         {
            if (null == m_LocalUserTempPath)
            {
               string localUserTempPath = Path.Combine (
                                             Bentley.General.Switchboard.StandardFileLocations.LocalUserTemporaryPath,
                                                                                               GetType ().FullName);
               m_LocalUserTempPath = localUserTempPath;
               if (!Directory.Exists (localUserTempPath))
               {
                  Directory.CreateDirectory (m_LocalUserTempPath);
               }
            }
            return m_LocalUserTempPath;
         }
      }

      /// <summary>
      /// Raw pointer form of the descriptor for internal callers; GetMdlDescriptor returns the same
      /// value as an IntPtr.
      /// </summary>
      internal unsafe mdlDesc* MdlDescriptor
      {
         get
         {
            return m_mdlDesc;
         }
      }

      /// <summary>
      /// Reports whether AddInAttribute explicitly set an application type; GetCustomAttribute with
      /// this overload also searches base classes. Without the attribute, outputType is User and
      /// the result is false, so a caller can tell a default from a declared type.
      /// </summary>
      [return: MarshalAs (UnmanagedType.U1)]
      internal static bool GetApplicationTypeFromAddInType (out MdlApplicationType outputType, Type addInType)
      {
         AddInAttribute addInAttribute = (AddInAttribute) Attribute.GetCustomAttribute (addInType,
                                                                                      typeof (AddInAttribute));
         bool isApplicationTypeSpecified;
         if (null != addInAttribute)
         {
            outputType = addInAttribute.ApplicationType;
            isApplicationTypeSpecified = addInAttribute.ApplicationTypeSpecified;
         }
         else
         {
            outputType = MdlApplicationType.User;
            isApplicationTypeSpecified = false;
         }
         return isApplicationTypeSpecified;
      } // of GetApplicationTypeFromAddInType

      unsafe public MdlApplicationType ApplicationType
      {
         // Marshals the task id to a native string and passes the value, cast to
         // MdlApplicationClass, to mdlSystem_setMdlAppClass. The returned class is stored in a
         // local and not used, and the ScopedString is disposed when the using block ends.
         set
         {
            MdlApplicationType mdlApplicationType;
            using (Interop.ScopedString mdlTaskIdUniP = new Interop.ScopedString (MdlTaskId))
            {
               mdlApplicationType = (MdlApplicationType) Module1.mdlSystem_setMdlAppClass (mdlTaskIdUniP.Uni (),
                                                                                      (MdlApplicationClass) value);
            } // of using ScopedString
            GC.KeepAlive (this);
         } // of set
         get
         {
            MdlApplicationType mdlApplicationType;
            using (Interop.ScopedString mdlTaskIdUniP = new Interop.ScopedString (MdlTaskId))
            {
               // On the first read only, a type that AddInAttribute declares explicitly is pushed
               // to native code through the setter, so later reads report it even if nothing
               // assigned ApplicationType. An attribute that specifies no type, or no attribute at
               // all, leaves the native class as it was. The flag is set in either case.
               if (!m_firstCallToApplicationTypeGetterCompleted)
               {
                  Bentley.MstnPlatformNET.MdlApplicationType appType = MdlApplicationType.User;
                  if (GetApplicationTypeFromAddInType (out appType, GetType ()))
                  {
                     ApplicationType = appType;
                  }
                  m_firstCallToApplicationTypeGetterCompleted = true;
               }
               // The getter makes the same native call as the setter, but with -1 as the class,
               // and returns that call's result cast to MdlApplicationType.
               mdlApplicationType = (MdlApplicationType) Module1.mdlSystem_setMdlAppClass (
                                                           mdlTaskIdUniP.Uni (), (MdlApplicationClass) (-1));
            } // using ScopedString
            GC.KeepAlive (this);
            return mdlApplicationType;
         } // of get
      } // of accessor ApplicationType

      internal Bentley.Internal.MstnPlatformNET.Hooks Hooks
      {
         get
         {
            return m_hooks;
         }
      } // of accessor Hooks

      /// <summary>
      /// Casts whatever FindAddInByTaskIdNewer returns to AddIn; a null result comes back as null,
      /// and an object of another type throws InvalidCastException.
      /// </summary>
      public static AddIn FindAddInByTaskId (string taskId)
      {
         return (AddIn) Module1.FindAddInByTaskIdNewer (taskId);
      } // of FindAddInByTaskId

      /// <summary>
      /// The flag is static on CoreHook, so clearing it affects every add-in in the domain, not
      /// just one; ActivateExceptionHandler sets it back.
      /// </summary>
      public static void DeactivateExceptionHandler ()
      {
         Bentley.Internal.MstnPlatformNET.CoreHook.IsExceptionHandlerOn = false;
      }

      public static void ActivateExceptionHandler ()
      {
         Bentley.Internal.MstnPlatformNET.CoreHook.IsExceptionHandlerOn = true;
      } // of ActivateExceptionHandler

      /// <summary>
      /// A task id with no entry yields null, because Hashtable's indexer returns null for a
      /// missing key.
      /// </summary>
      private static Type get_AddInTypeToInstance (string taskID)
      {
         return (Type) s_AddInTypesDict[taskID];
      } // of AddInTypeToInstance

      /// <summary>
      /// Creates the table on first use. A second call with the same task id replaces the earlier
      /// type rather than adding a second entry.
      /// </summary>
      internal static void set_AddInTypeToInstance (string taskID, Type addInType)
      {
         if (null == s_AddInTypesDict)
         {
            s_AddInTypesDict = new Hashtable (2);
         }
         s_AddInTypesDict[taskID] = addInType;
      } // of AddInTypeToInstance

      /// <summary>
      /// Callback that receives a newly constructed AddIn. It is registered per task id through
      /// set_AddInReceiverDelegate and invoked once by SetAddInInstanceInLauncher.
      /// </summary>
      internal delegate void ReceiverDelegate (AddIn instance);

      /// <summary>
      /// Creates the table lazily; a later registration for the same task id replaces the earlier
      /// delegate.
      /// </summary>
      internal static void set_AddInReceiverDelegate (string taskID, ReceiverDelegate ard)
      {
         if (null == s_AddInReceiverDict)
         {
            s_AddInReceiverDict = new Hashtable (2);
         }
         s_AddInReceiverDict[taskID] = ard;
      } // of set_AddInReceiverDelegate

      /// <summary>
      /// Looks up the receiver registered under this add-in's task id, hands it this instance and
      /// then drops the entry, so each registration is used once. The id is read once into a local
      /// so that the lookup and the removal use the same key.
      /// </summary>
      private void SetAddInInstanceInLauncher ()
      {
         string mdlTaskId = MdlTaskId;
         ((ReceiverDelegate) s_AddInReceiverDict[mdlTaskId]).Invoke (this);
         // need to remove it because its finalize method occurs after its owner.dispose occurs
         s_AddInReceiverDict.Remove (mdlTaskId);
      } // of SetAddInInstanceInLauncher

      /// <summary>
      /// Marshals the configuration variable name and the first argument to native strings and
      /// passes the application type as an MdlApplicationClass. It requests no load messages and
      /// returns the native status unchanged. The nested usings keep both strings alive through the
      /// call and dispose the inner one first.
      /// </summary>
      public static unsafe int LoadApplicationListByConfigVar (string cfgVarName, string firstArg,
                                                                                               MdlApplicationType appType)
      {
         int mdlLoadApplicationResult;
         using (Interop.ScopedString cfgVarNameUniP = new Interop.ScopedString (cfgVarName))
         {
            using (Interop.ScopedString firstArgUniP = new Interop.ScopedString (firstArg))
            {
               mdlLoadApplicationResult = Module1.mdlSystem_loadApplicationListByCfgExt (cfgVarNameUniP.Uni (),
                                                                                           firstArgUniP.Uni (),
                                                                                           (MdlApplicationClass) appType,
                                                                                    MdlLoadMessages.MDL_LOAD_MSG_NONE);
            } // end using ScopedString for firstArgUniP
         } // end using ScopedString for cfgVarNameUniP
         return mdlLoadApplicationResult;
      } // of LoadApplicationListByConfigVar

      /// <summary>
      /// Builds "task,domain" from whichever parts are present. For example, ("T","D") gives "T,D";
      /// (null,"D") gives ",D", with the leading comma keeping the domain in second place;
      /// ("T",null) gives a copy of "T"; and (null,null) gives null.
      /// </summary>
      private static string ConcatenateTaskIDAndAppDomain (string taskIdP, string appDomainP)
      {
         string concatenatedTaskIdString = null;
         if (null == taskIdP)
         {
            if (null != appDomainP)
            {
               concatenatedTaskIdString = "," + appDomainP;
            }
         }
         else
         {
            if (null == appDomainP)
            {
               concatenatedTaskIdString = string.Copy (taskIdP);
            }
            else
            {
               concatenatedTaskIdString = taskIdP + ',' + appDomainP;
            }
         }
         return concatenatedTaskIdString;
      } // of ConcatenateTaskIDAndAppDomain

      /// <summary>
      /// Loads another add-in with this add-in's descriptor as its parent, whereas LoadLibraryAddIn
      /// uses the host's descriptor. The result is the status from LoadAddInByParent.
      /// </summary>
      unsafe public int LoadAddIn (string pathP, string taskIdP, string appDomainP, string pArgument)
      {
         return LoadAddInByParent (pathP, taskIdP, appDomainP, pArgument, MdlDescriptor);
      } // of LoadAddIn

      /// <summary>
      /// Same as the four-argument form with a null app domain name.
      /// </summary>
      public int LoadAddIn (string pathP, string taskIdP, string pArgument)
      {
         return LoadAddIn (pathP, taskIdP, null, pArgument);
      } // of LoadAddIn

      /// <summary>
      /// Takes the parent descriptor from mdlSystem_getUstnMdlDesc, so no AddIn instance is needed
      /// and the method can be static.
      /// </summary>
      unsafe public static int LoadLibraryAddIn (string pathP, string taskIdP, string appDomainP, string pArgument)
      {
         return LoadAddInByParent (pathP, taskIdP, appDomainP, pArgument, Module1.mdlSystem_getUstnMdlDesc ());
      } // of LoadLibraryAddIn

      /// <summary>
      /// Passes null for the app domain name, like the three-argument LoadAddIn.
      /// </summary>
      public static int LoadLibraryAddIn (string pathP, string taskIdP, string pArgument)
      {
         return LoadLibraryAddIn (pathP, taskIdP, null, pArgument);
      } // of LoadLibraryAddIn

      /// <summary>
      /// Unloads by the instance's task id; addIn must not be null, because MdlTaskId is read from
      /// it before any native call.
      /// </summary>
      public static int UnloadAddIn (AddIn addIn)
      {
         return UnloadAddIn (addIn.MdlTaskId);
      } // of UnloadAddIn

      /// <summary>
      /// Marshals the id, keeps the ScopedString alive through the native call, and returns
      /// mdlSystem_unloadMdlProgram's status unchanged.
      /// </summary>
      unsafe public static int UnloadAddIn (string taskId)
      {
         int unloadResult;
         using (Interop.ScopedString mdlTaskIdUniP = new Interop.ScopedString (taskId))
         {
            unloadResult = Module1.mdlSystem_unloadMdlProgram (mdlTaskIdUniP.Uni ());
         } // using ScopedString
         return unloadResult;
      } // of UnloadAddIn

      /// <summary>
      /// Native code calls this with the reload argument count and vector. ReloadEventArgs is built
      /// from them and fired under the reload generator key.
      /// </summary>
      unsafe private void generateReloadEvent (int argc, char** argv)
      {
         ReloadEventArgs cea = new ReloadEventArgs (argc, argv);
         raise_ReloadEvent (this, cea);
      }

      public event ReloadEventHandler ReloadEvent
      {
         add
         {
            // The first add creates the generator delegate and registers it with native code under
            // SYSTEM_RELOAD_PROGRAM; later adds only append to the list keyed by that delegate.
            // Every event below that has a generator field repeats this pattern with its own
            // SYSTEM_ constant.
            if (null == m_OnReloadGeneratorDelegate)
            {
               unsafe
               {
                  m_OnReloadGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlReloadProgramDelegate (generateReloadEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_RELOAD_PROGRAM, m_OnReloadGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnReloadGeneratorDelegate, value);
         } // of add ReloadEvent
         remove
         {
            // A remove before any add does nothing, since the key delegate does not exist yet.
            // Removing the last handler leaves the native registration and the delegate in place,
            // and a later add reuses them.
            if (null != m_OnReloadGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnReloadGeneratorDelegate, value);
            }
         } // of remove ReloadEvent
      } // of ReloadEvent

      /// <summary>
      /// Fires without a cut predicate. Only the Unloading, CompressDesignFile, SelectionChanged
      /// and CellLibraryChanged raises pass one.
      /// </summary>
      private void raise_ReloadEvent (AddIn sender, ReloadEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnReloadGeneratorDelegate, sender, eventArgs);
      } // of raise_ReloadEvent

      /// <summary>
      /// Cleanup runs in a fixed order: the Unloaded handlers, then the Disposables collection,
      /// then the add-in itself if a subclass implements IDisposable, and last the handler set.
      /// Nulling m_eventSet ends this instance's handler lists. An override that does not call this
      /// base method skips all of this cleanup.
      /// </summary>
      protected virtual void OnUnloaded (UnloadedEventArgs eventArgs)
      {
         raise_UnloadedEvent (this, eventArgs);

         // cleanup resources after calling raise_UnloadedEvent so their events can access these objects
         Bentley.ResourceManagement.LifetimeCollection disposables = m_lifetimeCollection;
         if (null != disposables)
         {
            ((IDisposable) disposables).Dispose ();
         }

         // A derived add-in that implements IDisposable is disposed here, after its Disposables
         // but while its handler set still exists.
         IDisposable disposable = this as IDisposable;
         if (null != disposable)
         {
            disposable.Dispose ();
         }

         // The field is copied to a local before the check, then disposed and set to null, so a
         // second pass through OnUnloaded finds null and skips this step.
         Bentley.Internal.MstnPlatformNET.EventHandlerSet eventSet = m_eventSet;
         if (null != eventSet)
         {
            ((IDisposable) eventSet).Dispose ();
            m_eventSet = null;
         }
      } // of OnUnloaded

      /// <summary>
      /// Keyed by the static s_UnloadedEventKey, with no native registration in the accessor. When
      /// the call comes through generateUnloadEvents, handlers receive an UnloadingEventArgs object
      /// at run time, because that object is passed on to OnUnloaded.
      /// </summary>
      public event UnloadedEventHandler UnloadedEvent
      {
         add
         {
            m_eventSet.AddHandler (s_UnloadedEventKey, value);
         }
         remove
         {
            m_eventSet.RemoveHandler (s_UnloadedEventKey, value);
         }
      } // of UnloadedEvent

      /// <summary>
      /// Fires under the static key with no cut predicate, so every Unloaded handler gets the call
      /// whatever the response code is.
      /// </summary>
      private void raise_UnloadedEvent (AddIn sender, UnloadedEventArgs eventArgs)
      {
         m_eventSet.Fire (s_UnloadedEventKey, sender, eventArgs);
      } // of raise_UnloadedEvent

      /// <summary>
      /// Returns true to tell native code that the unload is refused and false to let it go on. The
      /// native reason is cast to UnloadReasons, and the numeric values carry over unchanged.
      /// </summary>
      [return: MarshalAs (UnmanagedType.U1)]
      private bool generateUnloadEvents (UnloadProgramReason eventType)
      {
         UnloadingEventArgs cea = new UnloadingEventArgs ((UnloadReasons) eventType);
         unsafe
         {
            // Reasons of zero or more, such as Command (1), go through OnUnloading and can be
            // vetoed; negative ones, such as Shutdown (-2) or Fatal (-1), skip straight to
            // OnUnloaded. For example, Command with a handler setting UnloadAbort returns true and
            // OnUnloaded never runs, while Shutdown runs OnUnloaded and returns false.
            if (eventType >= 0)
            {
               OnUnloading (cea);
               // return true if someone does not want this app to be unloaded
               if (UnloadingEventArgs.Response.UnloadAbort == cea.ResponseCode)
               {
                  return true;
               }
            }
            OnUnloaded (cea);
         } // of unsafe

         return false;
      } // of generateUnloadEvents

      /// <summary>
      /// A fresh UnloadingEventArgs starts at UnloadProceed, so handlers are asked unless an
      /// override sets UnloadAbort before calling this base method; that veto then skips every
      /// handler.
      /// </summary>
      protected virtual void OnUnloading (UnloadingEventArgs eventArgs)
      {
         if (UnloadingEventArgs.Response.UnloadProceed == eventArgs.ResponseCode)
         {
            // Nobody has objected, ask again
            raise_UnloadingEvent (this, eventArgs);
         }
      } // of OnUnloading

      /// <summary>
      /// Uses the static Unloading key with no native registration; which calls reach the handlers
      /// is decided in generateUnloadEvents.
      /// </summary>
      public event UnloadingEventHandler UnloadingEvent
      {
         add
         {
            m_eventSet.AddHandler (s_UnloadingEventKey, value);
         }
         remove
         {
            m_eventSet.RemoveHandler (s_UnloadingEventKey, value);
         }
      } // of UnloadingEvent

      /// <summary>
      /// Gives Fire a predicate that reports true once ResponseCode is UnloadAbort, together with
      /// the same args object that every handler writes to.
      /// </summary>
      private void raise_UnloadingEvent (AddIn sender, UnloadingEventArgs eventArgs)
      {
         Bentley.Internal.MstnPlatformNET.EventHandlerSet.CutPredicate cutter = UnloadingEventCut;
         m_eventSet.Fire (s_UnloadingEventKey, sender, eventArgs, cutter);
      } // of raise_UnloadingEvent

      /// <summary>
      /// Casts the args without checking their type, so it only fits events whose args are
      /// UnloadingEventArgs; it returns true only for UnloadAbort.
      /// </summary>
      [return: MarshalAs (UnmanagedType.U1)]
      private bool UnloadingEventCut (object sender, EventArgs eventArgs)
      {
         UnloadingEventArgs unloadingEventArgs = (UnloadingEventArgs) eventArgs;
         bool cut = (UnloadingEventArgs.Response.UnloadAbort == unloadingEventArgs.ResponseCode);
         return cut;
      } // of UnloadingEventCut

      /// <summary>
      /// The exit reason is cast to UnloadReasons, and the native task id is copied into a managed
      /// string before the handlers run. The descriptor pointer and the keepStub flag do not reach
      /// the args.
      /// </summary>
      unsafe private void generateUnloadAnyAppEvent (mdlDesc* unloadedApp, short exitReason, char* taskIdP,
                                                                                     [MarshalAs (UnmanagedType.U1)]
                                                                                                          bool keepStub)
      {
         UnloadAnyAppEventArgs cea = new UnloadAnyAppEventArgs ((UnloadReasons) exitReason, new string (taskIdP));
         raise_UnloadAnyAppEvent (this, cea);
      }

      public event UnloadAnyAppEventHandler UnloadAnyAppEvent
      {
         add
         {
            // Registers generateUnloadAnyAppEvent under SYSTEM_UNLOAD_ANY_PROGRAM. Each call
            // carries its own task id in the args, separate from this add-in's MdlTaskId, and
            // offers no veto.
            if (null == m_OnUnloadAnyAppGeneratorDelegate)
            {
               unsafe
               {
                  m_OnUnloadAnyAppGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlUnloadAnyProgramDelegate (generateUnloadAnyAppEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_UNLOAD_ANY_PROGRAM, m_OnUnloadAnyAppGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnUnloadAnyAppGeneratorDelegate, value);
         } // of add UnloadAnyAppEvent
         remove
         {
            if (null != m_OnUnloadAnyAppGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnUnloadAnyAppGeneratorDelegate, value);
            }
         } // of remove UnloadAnyAppEvent
         } // of UnloadAnyAppEvent

      private void raise_UnloadAnyAppEvent (AddIn sender, UnloadAnyAppEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnUnloadAnyAppGeneratorDelegate, sender, eventArgs);
      } // of raise_UnloadAnyAppEvent

         /// <summary>
         /// Wraps the native child-termination record in ChildTerminatedEventArgs and fires it
         /// under the child-terminated generator key.
         /// </summary>
         unsafe private void generateChildTerminatedEvent (MdlChildTerminated* childTerminatedP)
      {
         ChildTerminatedEventArgs cea = new ChildTerminatedEventArgs (childTerminatedP);
         raise_ChildTerminatedEvent (this, cea);
      } // of generateChildTerminatedEvent

      public event ChildTerminatedEventHandler ChildTerminatedEvent
      {
         add
         {
            // Registers under SYSTEM_CHILD_TERMINATED on the first add; later adds only extend the
            // handler list.
            if (null == m_OnChildTerminatedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnChildTerminatedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlChildTerminatedDelegate (generateChildTerminatedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_CHILD_TERMINATED, m_OnChildTerminatedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnChildTerminatedGeneratorDelegate, value);
         } 
         remove
         {
            if (null != m_OnChildTerminatedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnChildTerminatedGeneratorDelegate, value);
            }
         } // of remove ChildTerminatedEvent
      } // of ChildTerminatedEvent

      private void raise_ChildTerminatedEvent (AddIn sender, ChildTerminatedEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnChildTerminatedGeneratorDelegate, sender, eventArgs);
      } // of raise_ChildTerminatedEvent

      /// <summary>
      /// No data comes from native code, so every handler receives the shared EventArgs.Empty
      /// instance.
      /// </summary>
      private void generateExitDesignFileStateEvent()
      {
         raise_ExitDesignFileStateEvent (this, EventArgs.Empty);
      } // of generateExitDesignFileStateEvent

      /// <summary>
      /// Handlers take AddIn's own EventHandler delegate (AddIn sender, EventArgs), not
      /// System.EventHandler; registration uses SYSTEM_EXIT_DESIGN_FILE_STATE with a SimpleDelegate
      /// that takes no arguments.
      /// </summary>
      public event EventHandler ExitDesignFileStateEvent
      {
         add
         {
            if (null == m_OnExitDesignFileStateGeneratorDelegate)
            {
               unsafe
               {
                  m_OnExitDesignFileStateGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.SimpleDelegate (generateExitDesignFileStateEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_EXIT_DESIGN_FILE_STATE, m_OnExitDesignFileStateGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnExitDesignFileStateGeneratorDelegate, value);
         } // of add ExitDesignFileStateEvent
         remove
         {
            if (null != m_OnExitDesignFileStateGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnExitDesignFileStateGeneratorDelegate, value);
            }
         } // of remove ExitDesignFileStateEvent
         } // of ExitDesignFileStateEvent

      private void raise_ExitDesignFileStateEvent (AddIn sender, EventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnExitDesignFileStateGeneratorDelegate, sender, eventArgs);
      } // of raise_ExitDesignFileStateEvent

      /// <summary>
      /// Returns the handlers' response as an int, where 0 lets the compress go on and 1 stops it.
      /// The When phase comes straight from the native CompressType.
      /// </summary>
      unsafe private int generateCompressDesignFileEvent (char* outErrMsgP, CompressType when)
      {
         CompressDesignFileEventArgs cea = new CompressDesignFileEventArgs (outErrMsgP, when);
         raise_CompressDesignFileEvent (this, cea);
         // A handler's ReturnErrorMsg goes back to native code only in the
         // BeforeDesignFileCompress phase; in the After phase it is ignored. For example, before
         // compressing, a handler sets CompressionAbort and the message "locked": "locked" is
         // copied out and 1 is returned.
         if ((null != cea.ReturnErrorMsg) &&
             (cea.WhenCode == CompressDesignFileEventArgs.When.BeforeDesignFileCompress))
         {
            // Converts the message to a native wide string and copies it into outErrMsgP through
            // wideChars_copyAtMost with the limits given in the call; the ScopedString is disposed
            // after the copy.
            using (Interop.ScopedString errorMsgUnip = new Interop.ScopedString (cea.ReturnErrorMsg))
            {
               char* cPtr = errorMsgUnip.Uni ();
               Module1.wideChars_copyAtMost (outErrMsgP, 256, cPtr, 0xffffffffffffffff);
            } // using ScopedString
         }
         GC.KeepAlive (this);
         // Casting the enum gives CompressionProceed as 0 and CompressionAbort as 1, which is the
         // status native code receives.
         return (int) cea.ResponseCode;
      } // of generateCompressDesignFileEvent

      public event CompressDesignFileEventHandler CompressDesignFileEvent
      {
         add
         {
            // Registers generateCompressDesignFileEvent under SYSTEM_COMPRESS_DESIGN_FILE on the
            // first add.
            if (null == m_OnCompressDesignFileGeneratorDelegate)
            {
               unsafe
               {
                  m_OnCompressDesignFileGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlCompressDesignFileDelegate (generateCompressDesignFileEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_COMPRESS_DESIGN_FILE, m_OnCompressDesignFileGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnCompressDesignFileGeneratorDelegate, value);
         } // of add CompressDesignFile
         remove
         {
            if (null != m_OnCompressDesignFileGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnCompressDesignFileGeneratorDelegate, value);
            }
         } // of remove CompressDesignFile
      } // of CompressDesignFileEvent

      /// <summary>
      /// Passes CompressDesignFileEventCut, which reports true once any handler has set
      /// CompressionAbort in the shared args.
      /// </summary>
      private void raise_CompressDesignFileEvent (AddIn sender, CompressDesignFileEventArgs eventArgs)
      {
         Bentley.Internal.MstnPlatformNET.EventHandlerSet.CutPredicate cutter = CompressDesignFileEventCut;
         m_eventSet.Fire (m_OnCompressDesignFileGeneratorDelegate, sender, eventArgs, cutter);
      } // of raise_CompressDesignFileEvent

      /// <summary>
      /// Casts without a type check and returns true only for CompressionAbort; CompressionProceed
      /// gives false.
      /// </summary>
      [return: MarshalAs (UnmanagedType.U1)]
      private bool CompressDesignFileEventCut (object sender, EventArgs eventArgs)
      {
         CompressDesignFileEventArgs compressDesignFileEventArgs = (CompressDesignFileEventArgs) eventArgs;
         bool cut = (CompressDesignFileEventArgs.Response.CompressionAbort == compressDesignFileEventArgs.ResponseCode);
         return cut;
      } // of CompressDesignFileEventCut

      /// <summary>
      /// Copies the native file name into a managed string in the args before any handler runs.
      /// </summary>
      unsafe private void generateBeforeNewDesignFileEvent (char* filename)
      {
         BeforeNewDesignFileEventArgs cea = new BeforeNewDesignFileEventArgs (filename);
         raise_BeforeNewDesignFileEvent (this, cea);
      }

      public event BeforeNewDesignFileEventHandler BeforeNewDesignFileEvent
      {
         add
         {
            // Registers under SYSTEM_BEFORE_NEW_DESIGN_FILE on the first add.
            if (null == m_OnBeforeNewDesignFileGeneratorDelegate)
            {
               unsafe
               {
                  m_OnBeforeNewDesignFileGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlBeforeNewDesignFileDelegate (generateBeforeNewDesignFileEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_BEFORE_NEW_DESIGN_FILE, m_OnBeforeNewDesignFileGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnBeforeNewDesignFileGeneratorDelegate, value);
         } // of add BeforeNewDesignFile
         remove
         {
            if (null != m_OnBeforeNewDesignFileGeneratorDelegate)
            {
               // The field is read into a local and checked, because OnUnloaded sets m_eventSet to
               // null; a remove after unload is then ignored instead of reaching a null set.
               // NewDesignFile, MessageCenterWrite, CmdWindowOpen, both ViewGroup events,
               // AcsOperation and SelectedViewChanged remove the same way.
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnBeforeNewDesignFileGeneratorDelegate, value);
               }
            }
         } // of remove BeforeNewDesignFile
      } // of BeforeNewDesignFileEvent

      private void raise_BeforeNewDesignFileEvent (AddIn sender, BeforeNewDesignFileEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnBeforeNewDesignFileGeneratorDelegate, sender, eventArgs);
      } // of raise_BeforeNewDesignFileEvent

      /// <summary>
      /// The reason goes through int into NewDesignFileEventArgs.When, so a native 0 arrives as
      /// BeforeDesignFileClose and 1 as AfterDesignFileOpen. The file name is copied into a managed
      /// string.
      /// </summary>
      unsafe private void generateNewDesignFileEvent (char* filenameP, NewDesignFileReason when)
      {
         NewDesignFileEventArgs cea = new NewDesignFileEventArgs (filenameP, (int) when);
         raise_NewDesignFileEvent (this, cea);
      }

      public event NewDesignFileEventHandler NewDesignFileEvent
      {
         add
         {
            // Registers generateNewDesignFileEvent under SYSTEM_NEW_DESIGN_FILE on the first add.
            if (null == m_OnNewDesignFileGeneratorDelegate)
            {
               unsafe
               {
                  m_OnNewDesignFileGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlNewDesignFileDelegate (generateNewDesignFileEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_NEW_DESIGN_FILE, m_OnNewDesignFileGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnNewDesignFileGeneratorDelegate, value);
         } // of add NewDesignFile
         remove
         {
            if (null != m_OnNewDesignFileGeneratorDelegate)
            {
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnNewDesignFileGeneratorDelegate, value);
               }
            }
         } // of remove NewDesignFile
         } // of NewDesignFileEvent

      private void raise_NewDesignFileEvent (AddIn sender, NewDesignFileEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnNewDesignFileGeneratorDelegate, sender, eventArgs);
      } // of raise_NewDesignFileEvent

      /// <summary>
      /// The native model pointer reaches handlers only as an IntPtr in DgnCachePtr; no managed
      /// wrapper is built.
      /// </summary>
      unsafe private void generateDgnCacheUnloadingEvent (Bentley.DgnPlatform.DgnModel* dgnCache)
      {
         DgnCacheUnloadingEventArgs cea = new DgnCacheUnloadingEventArgs ((IntPtr) dgnCache);
         raise_DgnCacheUnloadingEvent (this, cea);
      } // of generateDgnCacheUnloadingEvent

      public event DgnCacheUnloadingEventHandler DgnCacheUnloadingEvent
      {
         add
         {
            if (null == m_OnDgnCacheUnloadingGeneratorDelegate)
            {
               unsafe
               {
                  m_OnDgnCacheUnloadingGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.DgnCacheUnloadingDelegateUnsafe (generateDgnCacheUnloadingEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_DGN_CACHE_UNLOADING, m_OnDgnCacheUnloadingGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnDgnCacheUnloadingGeneratorDelegate, value);
         } // of add DgnCacheUnloading
         remove
         {
            if (null != m_OnDgnCacheUnloadingGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnDgnCacheUnloadingGeneratorDelegate, value);
            }
         } // of remove DgnCacheUnloading
      } // of DgnCacheUnloadingEvent

      private void raise_DgnCacheUnloadingEvent (AddIn sender, DgnCacheUnloadingEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnDgnCacheUnloadingGeneratorDelegate, sender, eventArgs);
      } // of raise_DgnCacheUnloadingEvent

      /// <summary>
      /// Only when, changesFlag, reason and timestamp reach the args; the file pointer does not.
      /// FileSaveEventArgs looks up the master file name itself as it is built.
      /// </summary>
      unsafe private void generateFileSaveEvent (Bentley.DgnPlatform.ProcessChangesWhen when,
                                                                         Bentley.DgnPlatform.DgnFileChanges changesFlag,
                                                                                    Bentley.DgnPlatform.DgnSaveReason reason,
                                                                                                  double timestamp,
                                                                                 Bentley.DgnPlatform.DgnFile* fileP)
      {
         FileSaveEventArgs cea = new FileSaveEventArgs (when, changesFlag, reason, timestamp);
         raise_FileSaveEvent (this, cea);
      } // of generateFileSaveEvent

      public event FileSaveEventHandler FileSaveEvent
      {
         add
         {
            if (null == m_OnFileSaveGeneratorDelegate)
            {
               unsafe
               {
                  m_OnFileSaveGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.FileSaveDelegateUnsafe (generateFileSaveEvent);
                  // Registers generateFileSaveEvent under SYSTEM_FILE_SAVE on the first add.
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_FILE_SAVE, m_OnFileSaveGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnFileSaveGeneratorDelegate, value);
         } // of add FileSave
         remove
         {
            if (null != m_OnFileSaveGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnFileSaveGeneratorDelegate, value);
            }
         } // of remove FileSave
         } // of FileSaveEvent

      private void raise_FileSaveEvent (AddIn sender, FileSaveEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnFileSaveGeneratorDelegate, sender, eventArgs);
      } // of raise_FileSaveEvent

      /// <summary>
      /// The bool is turned into an int for the args: true gives 1 (AfterSaveAsFileCreated) and
      /// false gives 0 (BeforeSaveAsFileCreated). The destination name is copied into a managed
      /// string.
      /// </summary>
      unsafe private void generateFileSaveAsEvent ([MarshalAs (UnmanagedType.U1)] bool when, char* filenameP)
      {
         FileSaveAsEventArgs cea = new FileSaveAsEventArgs (filenameP, when ? 1 : 0);
         raise_FileSaveAsEvent (this, cea);
      } // of generateFileSaveAsEvent

      public event FileSaveAsEventHandler FileSaveAsEvent
      {
         add
         {
            if (null == m_OnFileSaveAsGeneratorDelegate)
            {
               unsafe
               {
                  m_OnFileSaveAsGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.FileSaveAsDelegateUnsafe (generateFileSaveAsEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_FILE_SAVE_AS, m_OnFileSaveAsGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnFileSaveAsGeneratorDelegate, value);
         } // of add FileSaveAs
         remove
         {
            if (null != m_OnFileSaveAsGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnFileSaveAsGeneratorDelegate, value);
            }
         } // of remove FileSaveAs
         } // of FileSaveAsEvent

      private void raise_FileSaveAsEvent (AddIn sender, FileSaveAsEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnFileSaveAsGeneratorDelegate, sender, eventArgs);
      } // of raise_FileSaveAsEvent

      /// <summary>
      /// Wraps the undo flag in UndoRedoFinishedEventArgs and fires it under
      /// m_OnUndoRedoFinishedGeneratorDelegate.
      /// </summary>
      private void generateUndoRedoFinishedEvent ([MarshalAs (UnmanagedType.U1)] bool isUndo)
      {
         UndoRedoFinishedEventArgs cea = new UndoRedoFinishedEventArgs (isUndo);
         raise_UndoRedoFinishedEvent (this, cea);
      } // of generateUndoRedoFinishedEvent

      private void raise_UndoRedoFinishedEvent (AddIn sender, UndoRedoFinishedEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnUndoRedoFinishedGeneratorDelegate, sender, eventArgs);
      } // of raise_UndoRedoFinishedEvent

      private void raise_ElementChangedEvent (AddIn sender, ElementChangedEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnElementChangedGeneratorDelegate, sender, eventArgs);
      } // of raise_ElementChangedEvent

      private void raise_ElementUndoRedoEvent (AddIn sender, ElementUndoRedoEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnElementUndoRedoGeneratorDelegate, sender, eventArgs);
      } // of raise_ElementUndoRedoEvent

      private void raise_XAttributeChangedEvent (AddIn sender, XAttributeChangedEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnXAttributeChangedGeneratorDelegate, sender, eventArgs);
      } // of raise_XAttributeChangedEvent 

      /// <summary>
      /// The undo bool goes through a byte of 1 or 0 and back to bool before it reaches the args.
      /// </summary>
      unsafe private void generateXAttributeUndoRedoEvent (Bentley.DgnPlatform.XAttributeHandle* xAttr,
                                                                                        Bentley.DgnPlatform.ChangeTrackAction action,
                                                                                                      [MarshalAs (UnmanagedType.U1)] bool isUndo,
                                                                                     Bentley.DgnPlatform.ChangeTrackInfo* info,
                                                                         Bentley.DgnPlatform.ChangeTrackSource source)
      {
         byte tmp;
         if (isUndo)
         {
            tmp = 1;
         }
         else
         {
            tmp = 0;
         }
         byte isUndoByte = tmp;
         // Action and source are cast to this class's ChangeTrackKind and ChangeTrackSource, so
         // their numeric values must line up; for example, a native 11 arrives as AddXAttribute.
         XAttributeUndoRedoEventArgs cea = new XAttributeUndoRedoEventArgs (xAttr, (ChangeTrackKind) action,
                                                                            (isUndoByte != 0), info,
                                                                            (ChangeTrackSource) source);
         raise_XAttributeUndoRedoEvent (this, cea);
      }

      private void raise_XAttributeUndoRedoEvent (AddIn sender, XAttributeUndoRedoEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnXAttributeUndoRedoGeneratorDelegate, sender, eventArgs);
      } // of raise_XAttributeUndoRedoEvent 

      /// <summary>
      /// Reads the action through the native pointer and casts it to ActionKind, so a native 6
      /// arrives as SetEmpty. The file position and the model ref pointer pass through unchanged.
      /// </summary>
      unsafe private int generateSelectionChangedEvent (Bentley.DgnPlatform.SelectionSetAction* actionP,
                                                                                        uint filePos,
                                                                    Bentley.DgnPlatform.DgnModelRef* modelRef)
      {
         SelectionChangedEventArgs cea = new SelectionChangedEventArgs (
                                                                      (SelectionChangedEventArgs.ActionKind) (*actionP),
                                                                                                       filePos, modelRef);
         raise_SelectionChangedEvent (this, cea);
         // Handlers may set SelectAbort; the int returned to native code is then 1, and it is 0
         // when the selection may go through.
         return (int) cea.ResponseCode;
      } // of generateSelectionChangedEvent

      private void raise_SelectionChangedEvent (AddIn sender, SelectionChangedEventArgs eventArgs)
      {
         Bentley.Internal.MstnPlatformNET.EventHandlerSet.CutPredicate cutter = SelectionChangedEventCut;
         m_eventSet.Fire (m_OnSelectionChangedGeneratorDelegate, sender, eventArgs, cutter);
      } // of raise_SelectionChangedEvent

      /// <summary>
      /// Casts without a type check and reports true only for SelectAbort.
      /// </summary>
      [return: MarshalAs (UnmanagedType.U1)]
      private bool SelectionChangedEventCut (object sender, EventArgs eventArgs)
      {
         SelectionChangedEventArgs selectionChangedEventArgs = (SelectionChangedEventArgs) eventArgs;
         bool cut = SelectionChangedEventArgs.Response.SelectAbort == selectionChangedEventArgs.ResponseCode;
         return cut;
      } // of SelectionChangedEventCut

      /// <summary>
      /// Keeps the native model ref pointer and casts the cause to AttachCause; the managed
      /// DgnAttachment is built only if a handler reads it.
      /// </summary>
      unsafe private void generateReferenceAttachedEvent (Bentley.DgnPlatform.DgnModelRef* modelRefIn,
                                                                                     Bentley.DgnPlatform.DgnAttachmentAttachedReason attachCauseIn)
      {
         ReferenceAttachedEventArgs cea = new ReferenceAttachedEventArgs (modelRefIn, (ReferenceAttachedEventArgs.AttachCause) attachCauseIn);
         raise_ReferenceAttachedEvent (this, cea);
      } // of generateReferenceAttachedEvent

      public event ReferenceAttachedEventHandler ReferenceAttachedEvent
      {
         add
         {
            if (null == m_OnReferenceAttachedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnReferenceAttachedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlReferenceAttachedDelegate (generateReferenceAttachedEvent);
                  // Registers under SYSTEM_REFERENCE_ATTACHED on the first add; the attached,
                  // detached and modified events each have their own generator and handler list.
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_REFERENCE_ATTACHED, m_OnReferenceAttachedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnReferenceAttachedGeneratorDelegate, value);
         } // of add ReferenceAttached
         remove
         {
            if (null != m_OnReferenceAttachedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnReferenceAttachedGeneratorDelegate, value);
            }
         } // of remove ReferenceAttached
      } // of ReferenceAttachedEvent

      private void raise_ReferenceAttachedEvent (AddIn senderIn, ReferenceAttachedEventArgs eventArgsIn)
      {
         m_eventSet.Fire (m_OnReferenceAttachedGeneratorDelegate, senderIn, eventArgsIn);
      } // of raise_ReferenceAttachedEvent

      /// <summary>
      /// Copies the file name into a managed string at once, so handlers can still read it after
      /// the native buffer is gone; the model ref pointer is kept as given.
      /// </summary>
      unsafe private void generateReferenceDetachedEvent (Bentley.DgnPlatform.DgnModelRef* modelRefIn, char* fileNameIn,
                                                                                     Bentley.DgnPlatform.DgnAttachmentDetachedReason detachCauseIn)
      {
         ReferenceDetachedEventArgs cea = new ReferenceDetachedEventArgs (modelRefIn, new string (fileNameIn), (ReferenceDetachedEventArgs.DetachCause) detachCauseIn);
         raise_ReferenceDetachedEvent (this, cea);
      } // of generateReferenceDetachedEvent

      public event ReferenceDetachedEventHandler ReferenceDetachedEvent
      {
         add
         {
            if (null == m_OnReferenceDetachedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnReferenceDetachedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlReferenceDetachedDelegate (generateReferenceDetachedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_REFERENCE_DETACHED, m_OnReferenceDetachedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnReferenceDetachedGeneratorDelegate, value);
         } // of add ReferenceDetached
         remove
         {
            if (null != m_OnReferenceDetachedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnReferenceDetachedGeneratorDelegate, value);
            }
         } // of remove ReferenceDetached
      } // of ReferenceDetachedEvent

      private void raise_ReferenceDetachedEvent (AddIn senderIn, ReferenceDetachedEventArgs eventArgsIn)
      {
         m_eventSet.Fire (m_OnReferenceDetachedGeneratorDelegate, senderIn, eventArgsIn);
      } // of raise_ReferenceDetachedEvent

      /// <summary>
      /// Passes the old and new attachment pointers, the model ref and the changes-written flag on
      /// to the args; the isUndo flag is not stored.
      /// </summary>
      unsafe private void generateReferenceModifiedEvent (Bentley.DgnPlatform.DgnAttachment* oldReferenceFileIn, Bentley.DgnPlatform.DgnAttachment* newReferenceFileIn,
                                                                                    Bentley.DgnPlatform.DgnModelRef* modelRefIn,
                                                                 [MarshalAs (UnmanagedType.U1)] bool changesWrittenIn,
                                                                [MarshalAs (UnmanagedType.U1)] bool isUndo)
      {
         ReferenceModifiedEventArgs cea = new ReferenceModifiedEventArgs (oldReferenceFileIn, newReferenceFileIn,
                                                                          modelRefIn, changesWrittenIn);
         raise_ReferenceModifiedEvent (this, cea);
      } // of generateReferenceModifiedEvent

      public event ReferenceModifiedEventHandler ReferenceModifiedEvent
      {
         add
         {
            if (null == m_OnReferenceModifiedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnReferenceModifiedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlReferenceModifiedDelegate (generateReferenceModifiedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_REFERENCE_MODIFIED, m_OnReferenceModifiedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnReferenceModifiedGeneratorDelegate, value);
         } // of add ReferenceModified
         remove
         {
            if (null != m_OnReferenceModifiedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnReferenceModifiedGeneratorDelegate, value);
            }
         } // of remove ReferenceModified
      } // of ReferenceModifiedEvent

      private void raise_ReferenceModifiedEvent (AddIn senderIn, ReferenceModifiedEventArgs eventArgsIn)
      {
         m_eventSet.Fire (m_OnReferenceModifiedGeneratorDelegate, senderIn, eventArgsIn);
      } // of raise_ReferenceModifiedEvent

      /// <summary>
      /// Records only the exception code; the exception pointer record is not read, and each report
      /// overwrites the value from the previous one.
      /// </summary>
      unsafe private void ReportException (uint dwExceptionCode, _EXCEPTION_POINTERS* pExceptionInfo)
      {
         g_dwLastExceptionCode = dwExceptionCode;
      } // of ReportException

      /// <summary>
      /// Builds the args, runs the handlers and then releases what they used. The value returned to
      /// native code is 0 whatever the handlers did.
      /// </summary>
      unsafe private int generateModelChangedEvent (Bentley.DgnPlatform.DgnModelRef* modelRefIn, ModelChangeType changeIn)
      {
         ModelChangedEventArgs modelChangedEventArgs = new ModelChangedEventArgs (modelRefIn, (ModelChangedEventArgs.ChangeType) changeIn);
         raise_ModelChangedEvent (this, modelChangedEventArgs);
         // Any DgnModelRef wrapper a handler obtained through the args is disposed here, so
         // handlers must not keep that object after the event returns.
         modelChangedEventArgs.ClearDgnModelRef ();  // very important
         IDisposable disposable = modelChangedEventArgs as IDisposable;
         if (null != disposable)
         {
            disposable.Dispose ();
         }
         return 0;
      } // of generateModelChangedEvent

      public event ModelChangedEventHandler ModelChangedEvent
      {
         add
         {
            if (null == m_OnModelChangedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnModelChangedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlModelChangedDelegate (generateModelChangedEvent);
                  // Registers generateModelChangedEvent under SYSTEM_MODEL_CHANGED on the first
                  // add.
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_MODEL_CHANGED, m_OnModelChangedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnModelChangedGeneratorDelegate, value);
         } // of add ModelChanged
         remove
         {
            if (null != m_OnModelChangedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnModelChangedGeneratorDelegate, value);
            }
         } // of remove ModelChanged
      } // of ModelChangedEvent

      /// <summary>
      /// Builds a LevelHandle from the raw level id by way of LevelId and casts the change to
      /// LevelChangeEventArgs.ChangeType, so a native 3 arrives as Delete. The model ref pointer
      /// does not reach the args, and 0 is returned every time.
      /// </summary>
      unsafe private int generateLevelChangeEvent (Bentley.DgnPlatform.DgnModelRef* modelRefIn, uint levelIdIn, LevelChangeType changeIn)
      {
         LevelChangeEventArgs cea = new LevelChangeEventArgs (new Bentley.DgnPlatformNET.LevelHandle (new Bentley.DgnPlatformNET.LevelId (levelIdIn)),
                                                              (LevelChangeEventArgs.ChangeType) changeIn);
         raise_LevelChangeEvent (this, cea);
         return 0;
      } // of generateLevelChangeEvent

      public event LevelChangeEventHandler LevelChangeEvent
      {
         add
         {
            if (null == m_onLevelChangeGeneratorDelegate)
            {
               unsafe
               {
                  m_onLevelChangeGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlLevelChangeDelegate (generateLevelChangeEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_LEVEL_CHANGED, m_onLevelChangeGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_onLevelChangeGeneratorDelegate, value);
         } // of add LevelChanged
         remove
         {
            if (null != m_onLevelChangeGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_onLevelChangeGeneratorDelegate, value);
            }
         } // of remove LevelChanged
      } // of LevelChangeEvent

      private void raise_LevelChangeEvent (AddIn senderIn, LevelChangeEventArgs eventArgsIn)
      {
         m_eventSet.Fire (m_onLevelChangeGeneratorDelegate, senderIn, eventArgsIn);
      } // of raise_LevelChangeEvent

      /// <summary>
      /// Both native strings are copied into managed strings before the handlers run; the message
      /// type and the detail attributes pass through as ints.
      /// </summary>
      unsafe private void generateMessageCenterWriteEvent (int messageType, char* pMessage, char* pDetail, int detailMessageAttributes)
      {
         MessageCenterWriteEventArgs cea = new MessageCenterWriteEventArgs (messageType, pMessage, pDetail, detailMessageAttributes);
         raise_MessageCenterWriteEvent (this, cea);
      } // of generateMessageCenterWriteEvent

      public event MessageCenterWriteEventHandler MessageCenterWriteEvent
      {
         add
         {
            if (null == m_OnMessageCenterWriteGeneratorDelegate)
            {
               unsafe
               {
                  m_OnMessageCenterWriteGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlMessageCenterWriteDelegate (generateMessageCenterWriteEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_MESSAGE_CENTER_WRITE, m_OnMessageCenterWriteGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnMessageCenterWriteGeneratorDelegate, value);
         } // of add MessageCenterWrite
         remove
         {
            if (null != m_OnMessageCenterWriteGeneratorDelegate)
            {
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnMessageCenterWriteGeneratorDelegate, value);
               }
            }
         } // of remove MessageCenterWrite
      } // of MessageCenterWriteEvent

      private void raise_MessageCenterWriteEvent (AddIn sender, MessageCenterWriteEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnMessageCenterWriteGeneratorDelegate, sender, eventArgs);
      } // of raise_MessageCenterWriteEvent

      /// <summary>
      /// Hands the native command window pointer to CmdWindowOpenEventArgs, which stores it in its
      /// int field.
      /// </summary>
      unsafe private void generateCmdWindowOpenEvent (void* cmdWindow)
      {
         CmdWindowOpenEventArgs cea = new CmdWindowOpenEventArgs (cmdWindow);
         raise_CmdWindowOpenEvent (this, cea);
      } // of generateCmdWindowOpenEvent

      public event CmdWindowOpenEventHandler CmdWindowOpenEvent
      {
         add
         {
            if (null == m_OnCmdWindowOpenDelegate)
            {
               unsafe
               {
                  m_OnCmdWindowOpenDelegate = new Bentley.Internal.MstnPlatformNET.MdlCmdWindowOpenDelegate (generateCmdWindowOpenEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_CMD_WINDOW_OPEN, m_OnCmdWindowOpenDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnCmdWindowOpenDelegate, value);
         } // of add CmdWindowOpen
         remove
         {
            if (null != m_OnCmdWindowOpenDelegate)
            {
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnCmdWindowOpenDelegate, value);
               }
            }
         } // of remove CmdWindowOpen
      } // of CmdWindowOpenEvent

      private void raise_CmdWindowOpenEvent (AddIn sender, CmdWindowOpenEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnCmdWindowOpenDelegate, sender, eventArgs);
      } // of raise_CmdWindowOpenEvent

      /// <summary>
      /// Passes both native view group pointers and the change type to the ViewGroupChangeEventArgs
      /// constructor.
      /// </summary>
      unsafe private void generateViewGroupChangeEvent (Bentley.DgnPlatform.ViewGroup*    currentViewGroup,
                                                        Bentley.DgnPlatform.ViewGroup*    newViewGroup,
                                                        VIEWGROUP_ChangeType changeType)
      {
         ViewGroupChangeEventArgs cea =
                                    new ViewGroupChangeEventArgs (currentViewGroup, newViewGroup, changeType);
         raise_ViewGroupChangeEvent (this, cea);
      } // of generateViewGroupChangeEvent

      public event ViewGroupChangeEventHandler ViewGroupChangeEvent
      {
         add
         {
            if (null == m_OnViewGroupChangeDelegate)
            {
               unsafe
               {
                  m_OnViewGroupChangeDelegate = new Bentley.Internal.MstnPlatformNET.MdlViewGroupChangeDelegate (generateViewGroupChangeEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_VIEW_GROUP_CHANGE, m_OnViewGroupChangeDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnViewGroupChangeDelegate, value);
         } // of add ViewGroupChange
         remove
         {
            if (null != m_OnViewGroupChangeDelegate)
            {
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnViewGroupChangeDelegate, value);
               }
            }
         } // of remove ViewGroupChange
      } // of ViewGroupChangeEvent

      private void raise_ViewGroupChangeEvent (AddIn sender, ViewGroupChangeEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnViewGroupChangeDelegate, sender, eventArgs);
      } // of raise_ViewGroupChangeEvent

      /// <summary>
      /// Copies the name and description into managed strings and hands the change type to the
      /// args, which store it as an int.
      /// </summary>
      unsafe private void generateViewGroupCacheChangeEvent (char* nameP, char* descriptionP, ViewGroupChangeType type)
      {
         ViewGroupCacheChangeEventArgs cea =
                                             new ViewGroupCacheChangeEventArgs (nameP, descriptionP, type);
         raise_ViewGroupCacheChangeEvent (this, cea);
      } // of generateViewGroupCacheChangeEvent

      public event ViewGroupCacheChangeEventHandler ViewGroupCacheChangeEvent
      {
         add
         {
            if (null == m_OnViewGroupCacheChangeDelegate)
            {
               unsafe
               {
                  m_OnViewGroupCacheChangeDelegate = new Bentley.Internal.MstnPlatformNET.MdlViewGroupCacheChangeDelegate (generateViewGroupCacheChangeEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_VIEW_GROUP_CACHE_CHANGE, m_OnViewGroupCacheChangeDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnViewGroupCacheChangeDelegate, value);
         } // of add ViewGroupCacheChange
         remove
         {
            if (null != m_OnViewGroupCacheChangeDelegate)
            {
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnViewGroupCacheChangeDelegate, value);
               }
            }
         } // of remove ViewGroupCacheChange
      } // of ViewGroupCacheChangeEvent

      private void raise_ViewGroupCacheChangeEvent (AddIn sender, ViewGroupCacheChangeEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnViewGroupCacheChangeDelegate, sender, eventArgs);
      } // of raise_ViewGroupCacheChangeEvent

      /// <summary>
      /// Copies the name and description, casts the ACS type and event type to their DgnPlatformNET
      /// forms, stores the operation type as an int, and keeps the raw IAuxCoordSys pointer.
      /// </summary>
      unsafe private void generateAcsOperationEvent (char* acsNameP, char* acsDescP,
                                                         Bentley.DgnPlatform.ACSType acsType,
                                                                          AcsChangeType opType,
                                             Bentley.DgnPlatform.IAuxCoordSys* acs,
                                                             Bentley.DgnPlatform.ACSEventType eventType)
      {
         AcsOperationEventArgs cea = new AcsOperationEventArgs (acsNameP, acsDescP,
                                                                                   acsType, opType, acs, eventType);
         raise_AcsOperationEvent (this, cea);
      } // of generateAcsOperationEvent

      public event AcsOperationEventHandler AcsOperationEvent
      {
         add
         {
            if (null == m_OnAcsOperationDelegate)
            {
               unsafe
               {
                  m_OnAcsOperationDelegate = new Bentley.Internal.MstnPlatformNET.MdlAcsOperationDelegate (generateAcsOperationEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_ACS_OPERATION, m_OnAcsOperationDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnAcsOperationDelegate, value);
         } // of add AcsOperation
         remove
         {
            if (null != m_OnAcsOperationDelegate)
            {
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnAcsOperationDelegate, value);
               }
            }
         } // of remove AcsOperation
      } // of AcsOperationEvent

      private void raise_AcsOperationEvent (AddIn sender, AcsOperationEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnAcsOperationDelegate, sender, eventArgs);
      } // of raise_AcsOperationEvent

      /// <summary>
      /// The old and new view indexes pass through unchanged along with the button flag.
      /// </summary>
      private void generateSelectedViewChangedEvent (int oldViewIndex, int newViewIndex,
                                                       [MarshalAs (UnmanagedType.U1)]
                                                                                   bool fromButtonEvent)
      {
         SelectedViewChangedEventArgs cea = new SelectedViewChangedEventArgs (oldViewIndex, newViewIndex, fromButtonEvent);
         raise_SelectedViewChangedEvent (this, cea);
      } // of generateSelectedViewChangedEvent

      public event SelectedViewChangedEventHandler SelectedViewChangedEvent
      {
         add
         {
            if (null == m_OnSelectedViewChangedDelegate)
            {
               unsafe
               {
                  m_OnSelectedViewChangedDelegate = new Bentley.Internal.MstnPlatformNET.MdlSelectedViewChangedDelegate (generateSelectedViewChangedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_SELECTED_VIEW_CHANGED, m_OnSelectedViewChangedDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnSelectedViewChangedDelegate, value);
         } // of add SelectedViewChanged
         remove
         {
            if (null != m_OnSelectedViewChangedDelegate)
            {
               Bentley.Internal.MstnPlatformNET.EventHandlerSet ehs = m_eventSet;
               if (null != ehs)
               {
                  ehs.RemoveHandler (m_OnSelectedViewChangedDelegate, value);
               }
            }
         } // of remove SelectedViewChanged
      } // of SelectedViewChangedEvent

      private void raise_SelectedViewChangedEvent (AddIn sender, SelectedViewChangedEventArgs eventArgs)
      {
         m_eventSet.Fire (m_OnSelectedViewChangedDelegate, sender, eventArgs);
      } // of raise_SelectedViewChangedEvent

      /// <summary>
      /// The raw id is cast to ActiveParamId by the internal ActiveParamChangedEventArgs
      /// constructor.
      /// </summary>
      private void generateActiveParamChangedEvent (uint activeParam)
      {
         ActiveParamChangedEventArgs cea = new ActiveParamChangedEventArgs (activeParam);
         raise_ActiveParamChangedEvent (this, cea);
      } // of generateActiveParamChangedEvent

      public event ActiveParamChangedEventHandler ActiveParamChangedEvent
      {
         add
         {
            if (null == m_OnActiveParamChangedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnActiveParamChangedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlActiveParamChangedDelegate (generateActiveParamChangedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_ACTIVE_PARAM_CHANGED, m_OnActiveParamChangedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnActiveParamChangedGeneratorDelegate, value);
         } // of add ActiveParamChanged
         remove
         {
            if (null != m_OnActiveParamChangedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnActiveParamChangedGeneratorDelegate, value);
            }
         } // of remove ActiveParamChanged
      } // of ActiveParamChanged

      private void raise_ActiveParamChangedEvent (AddIn sender, ActiveParamChangedEventArgs args)
      {
         m_eventSet.Fire (m_OnActiveParamChangedGeneratorDelegate, sender, args);
      } // of raise_ActiveParamChangedEvent

      /// <summary>
      /// The native lock event value is cast to LockChangedId by the internal
      /// ActiveLockChangedEventArgs constructor.
      /// </summary>
      private void generateActiveLockChangedEvent (LockChanged_Events id)
      {
         ActiveLockChangedEventArgs cea = new ActiveLockChangedEventArgs (id);
         raise_ActiveLockChangedEvent (this, cea);
      } // of generateActiveLockChangedEvent

      public event ActiveLockChangedEventHandler ActiveLockChangedEvent
      {
         add
         {
            if (null == m_OnActiveLockChangedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnActiveLockChangedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlActiveLockChangedDelegate (generateActiveLockChangedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_ACTIVE_LOCK_CHANGED, m_OnActiveLockChangedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnActiveLockChangedGeneratorDelegate, value);
         } // of add ActiveLockChanged
         remove
         {
            if (null != m_OnActiveLockChangedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnActiveLockChangedGeneratorDelegate, value);
            }
         } // of remove ActiveLockChanged
      } // of ActiveLockChanged

      private void raise_ActiveLockChangedEvent (AddIn sender, ActiveLockChangedEventArgs args)
      {
         m_eventSet.Fire (m_OnActiveLockChangedGeneratorDelegate, sender, args);
      } // of raise_ActiveLockChangedEvent

      /// <summary>
      /// Copies the filter name and casts the change type to
      /// LevelFilterChangedEventArgs.FilterChangeType, so a native 3 arrives as Create.
      /// </summary>
      unsafe private void generateLevelFilterChangedEvent (char* wFilterName, uint filterId, FilterChangeType type)
      {
         LevelFilterChangedEventArgs cea = new LevelFilterChangedEventArgs (new string (wFilterName), filterId, (LevelFilterChangedEventArgs.FilterChangeType) type);
         raise_LevelFilterChangedEvent (this, cea);
      } // of generateLevelFilterChangedEvent

      public event LevelFilterChangedEventHandler LevelFilterChangedEvent
      {
         add
         {
            if (null == m_OnLevelFilterChangedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnLevelFilterChangedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlLevelFilterChangedDelegate (generateLevelFilterChangedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_LEVEL_FILTER_CHANGED, m_OnLevelFilterChangedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnLevelFilterChangedGeneratorDelegate, value);
         } // of add LevelFilterChanged
         remove
         {
            if (null != m_OnLevelFilterChangedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnLevelFilterChangedGeneratorDelegate, value);
            }
         } // of remove LevelFilterChanged
      } // of LevelFilterChangedEvent

      private void raise_LevelFilterChangedEvent (AddIn senderIn, LevelFilterChangedEventArgs eventArgsIn)
      {
         m_eventSet.Fire (m_OnLevelFilterChangedGeneratorDelegate, senderIn, eventArgsIn);
      } // of raise_LevelFilterChangedEvent

      /// <summary>
      /// The view number is cast from uint to int on the way into the args.
      /// </summary>
      unsafe private void generateLevelMaskPostChangeEvent (Bentley.DgnPlatform.DgnModelRef* modelRefIn, uint viewNumber)
      {
         LevelMaskPostChangeEventArgs cea = new LevelMaskPostChangeEventArgs (modelRefIn, (int) viewNumber);
         raise_LevelMaskPostChangeEvent (this, cea);
      } // of generateLevelMaskPostChangeEvent

      public event LevelMaskPostChangeEventHandler LevelMaskPostChangeEvent
      {
         add
         {
            if (null == m_OnLevelMaskPostChangeGeneratorDelegate)
            {
               unsafe
               {
                  m_OnLevelMaskPostChangeGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlLevelMaskPostChangeDelegate (generateLevelMaskPostChangeEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_LEVEL_MASK_POST_CHANGE, m_OnLevelMaskPostChangeGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnLevelMaskPostChangeGeneratorDelegate, value);
         } // of add LevelMaskPostChange
         remove
         {
            if (null != m_OnLevelMaskPostChangeGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnLevelMaskPostChangeGeneratorDelegate, value);
            }
         } // of remove LevelMaskPostChange
      } // of LevelMaskPostChangeEvent

      private void raise_LevelMaskPostChangeEvent (AddIn senderIn, LevelMaskPostChangeEventArgs eventArgsIn)
      {
         m_eventSet.Fire (m_OnLevelMaskPostChangeGeneratorDelegate, senderIn, eventArgsIn);
      } // of raise_LevelMaskPostChangeEvent

      /// <summary>
      /// Only the model ref reaches the args; the screen, colour table and colour map arguments are
      /// not read.
      /// </summary>
      unsafe private void generateColorMapChangedEvent (int screen, byte* colorTable, uint* colorMap,
                                                        Bentley.DgnPlatform.DgnModelRef* modelRefIn)
      {
         ColorMapChangedEventArgs cea = new ColorMapChangedEventArgs (modelRefIn);
         raise_ColorMapChangedEvent (this, cea);
      } // of generateColorMapChangedEvent

      public event ColorMapChangedEventHandler ColorMapChangedEvent
      {
         add
         {
            if (null == m_OnColorMapChangedGeneratorDelegate)
            {
               unsafe
               {
                  m_OnColorMapChangedGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlColorMapChangedDelegate (generateColorMapChangedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_COLOR_MAP_CHANGED, m_OnColorMapChangedGeneratorDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnColorMapChangedGeneratorDelegate, value);
         } // of add ColorMapChanged
         remove
         {
            if (null != m_OnColorMapChangedGeneratorDelegate)
            {
               m_eventSet.RemoveHandler (m_OnColorMapChangedGeneratorDelegate, value);
            }
         } // of remove Color Map Changed
      } // of ColorMapChangedEvent

      private void raise_ColorMapChangedEvent (AddIn senderIn, ColorMapChangedEventArgs eventArgsIn)
      {
         m_eventSet.Fire (m_OnColorMapChangedGeneratorDelegate, senderIn, eventArgsIn);
      } // of raise_ColorMapChangedEvent

      /// <summary>
      /// Returns false for every call, so the predicate handed to Fire never reports a cut for this
      /// event.
      /// </summary>
      [return: MarshalAs (UnmanagedType.U1)]
      private bool CellLibraryChangedEventCut (object sender, EventArgs e)
      {
         return false;
      }

      /// <summary>
      /// Copies libraryPath out of the native message and casts its type to ChangeType, so a native
      /// 1 arrives as PostAttach. The value returned to native code is 0 whatever the handlers did.
      /// </summary>
      unsafe private int generateCellLibraryChangedEvent (cellLibAsyncMsg* msg)
      {
         CellLibraryChangedEventArgs cea = new CellLibraryChangedEventArgs (new string (msg->libraryPath), (CellLibraryChangedEventArgs.ChangeType) msg->type);
         raise_CellLibraryChangedEvent (this, cea);
         return 0;
      } // of generateCellLibraryChangedEvent

      public event CellLibraryChangedEventHandler CellLibraryChangedEvent
      {
         add
         {
            if (null == m_OnCellLibraryChangedDelegate)
            {
               unsafe
               {
                  m_OnCellLibraryChangedDelegate = new Bentley.Internal.MstnPlatformNET.MdlCellLibraryChangedDelegate (generateCellLibraryChangedEvent);
                  Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_CELL_LIBRARY_CHANGED, m_OnCellLibraryChangedDelegate);
               }
            }
            m_eventSet.AddHandler (m_OnCellLibraryChangedDelegate, value);
         } // of add CellLibraryChanged
         remove
         {
            if (null != m_OnCellLibraryChangedDelegate)
            {
               m_eventSet.RemoveHandler (m_OnCellLibraryChangedDelegate, value);
            }
         } // of remove Cell Library Changed
      } // of CellLibraryChangedEvent

      /// <summary>
      /// Passes CellLibraryChangedEventCut, which never reports a cut.
      /// </summary>
      private void raise_CellLibraryChangedEvent (AddIn sender, CellLibraryChangedEventArgs e)
      {
         Bentley.Internal.MstnPlatformNET.EventHandlerSet.CutPredicate cutter = CellLibraryChangedEventCut;
         m_eventSet.Fire (m_OnCellLibraryChangedDelegate, sender, e, cutter);
      } // of raise_CellLibraryChangedEvent

      #region class_UnloadedEventArgs
      /// <summary>
      /// Args for UnloadedEvent; UnloadKind carries the reason as cast from native code.
      /// </summary>
      public class UnloadedEventArgs : EventArgs
		{
				public UnloadReasons UnloadKind;
				public UnloadedEventArgs (UnloadReasons reasonCode)
				{
					UnloadKind = reasonCode;
				} // of ctor
		}
		#endregion

		#region class_UnloadingEventArgs
      /// <summary>
      /// Derives from UnloadedEventArgs, so generateUnloadEvents can pass one object to the
      /// Unloading handlers and then to the Unloaded handlers with the same reason and response.
      /// </summary>
      public class UnloadingEventArgs : UnloadedEventArgs
		{
			/// <summary>
			/// Handlers write UnloadAbort here to veto; every Unloading handler shares this field.
			/// </summary>
			public Response ResponseCode;
			public UnloadingEventArgs (UnloadReasons reasonCode) : base (reasonCode)
			{
				ResponseCode = Response.UnloadProceed;
			} // of ctor

			#region class Response
			public enum Response
			{
				UnloadProceed = 0,  // Permit unloading to continue
				UnloadAbort   = 1,  // Stop unloading attempt
			} 
			#endregion
		} 
		#endregion

		#region class_UnloadAnyAppEventArgs
      /// <summary>
      /// Args for UnloadAnyAppEvent; MdlTaskId is the id copied from native code for that call.
      /// </summary>
      public class UnloadAnyAppEventArgs : EventArgs
		{
				public UnloadReasons UnloadKind;
				public String MdlTaskId;
				public UnloadAnyAppEventArgs (UnloadReasons reasonCode, String mdlTaskId)
				{
					UnloadKind = reasonCode;
					MdlTaskId = mdlTaskId;
				} // of ctor
		}
		#endregion

      #region class_CompressDesignFileEventArgs
      /// <summary>
      /// Handlers set ResponseCode to stop compression and ReturnErrorMsg to explain why;
      /// generateCompressDesignFileEvent reads both after the handlers return.
      /// </summary>
      public class CompressDesignFileEventArgs : EventArgs
      {
         /// <summary>
         /// Native buffer pointer kept from the constructor; the copy-back in
         /// generateCompressDesignFileEvent writes through that method's own parameter, which has
         /// the same value.
         /// </summary>
         unsafe private char* m_outErrorMsgP;
         public When             WhenCode;
         public Response  ResponseCode;
         public string    ReturnErrorMsg;

         // construction
         unsafe internal CompressDesignFileEventArgs (char* outErrMsg, CompressType preOrPost) // constructor
         {
            ReturnErrorMsg = null; // default, no messaging
            // CompressType is cast directly, so a native 1 becomes BeforeDesignFileCompress and a
            // native 2 becomes AfterDesignFileCompress.
            WhenCode = (When) preOrPost;
            ResponseCode = Response.CompressionProceed;
            m_outErrorMsgP = outErrMsg;
         } // designated constructor

         // enumerations
         public enum Response
         {
            CompressionAbort     = 1,  // Stop file compress processing
            CompressionProceed   = 0,  // Permit file compress processing to continue
         } // resposne enum

         public enum When
         {
            BeforeDesignFileCompress = 1,  // File compress is beginning
            AfterDesignFileCompress  = 2,  // Just after successful DGN file compress complete
         }
      }
      #endregion

      #region class_BeforeNewDesignFileEventArgs
      public class BeforeNewDesignFileEventArgs : EventArgs
      {
         public string Name;
         unsafe public BeforeNewDesignFileEventArgs (char* filenameP)
         {
            Name = new string (filenameP);
         } // of ctor 
      } // of BeforeNewDesignFileEventArgs

      #endregion

      #region class_NewDesignFileEventArgs
      public class NewDesignFileEventArgs : EventArgs
      {
         public When           WhenCode;
         public string   Name;

         unsafe public NewDesignFileEventArgs (char* filenameP, int preOrPost)
         {
            Name = new string (filenameP);
            WhenCode = (When) preOrPost;
         } // of ctor 

         #region enum_When
         public enum When
         {
            BeforeDesignFileClose = 0,  // Caught just before the current design file is to be closed
            AfterDesignFileOpen   = 1,  // Caught just after the design file has been opened and sanitized
         } // of enum
         #endregion
      } // of NewDesignFileEventArgs
      #endregion

      #region class_DgnCacheUnloadingEventArgs
      public class DgnCacheUnloadingEventArgs : EventArgs
      {
         internal DgnCacheUnloadingEventArgs (IntPtr dgnCachePtr)
         {
            DgnCachePtr = dgnCachePtr;
         } // of ctor 
         public IntPtr DgnCachePtr;
      } // of DgnCacheUnloadingEventArgs
      #endregion

      #region class_FileSaveEventArgs
      /// <summary>
      /// The enum fields are cast straight from DgnPlatform values, so their numbers must match;
      /// for example, a native reason of 6 becomes FileSaveAs.
      /// </summary>
      public class FileSaveEventArgs : EventArgs
      {
         public When           WhenCode;
         public Changes        ChangesCode;
         public Reason         ReasonCode;
         public double         TimeStamp;
         public string         MasterFileName;
         internal FileSaveEventArgs (Bentley.DgnPlatform.ProcessChangesWhen when, // constructor                                            
                                     Bentley.DgnPlatform.DgnFileChanges     changes,
                                     Bentley.DgnPlatform.DgnSaveReason      reason,
                                     double timestamp)
         {
            WhenCode       = (When) when;
            ChangesCode    = (Changes) changes;
            ReasonCode     = (Reason) reason;
            TimeStamp      = timestamp;
            // Reads the master file name from Session.Instance while the args are built, so it
            // names the file that was master when the callback arrived.
            MasterFileName = Session.Instance.GetMasterFileName();         
         } // of designated ctor 

         #region enum_When
         public enum When
         {
            BeforeProcessing = 0,  // Caught just before updating the current design file
            AfterProcessing  = 1,  // Caught just after the current design file has been updated
         }
         #endregion

         #region enum_Changes
         public enum Changes
         {
            Abandon     = 0,  // No change has been made to the file since it was read in.
            Save        = 1,  // A change has been made to the file since it was read in.
            FullSave    = 2,
         }
         #endregion
         #region enum_Reason

         public enum Reason
         {
            UserInitiated    = 1,  // The user has requested a save operation.
            ApplInitiated    = 2,
            ReffileSave      = 3,  // The file was attached as a reference and its source is being saved.
            FileClose        = 4,
            FileCompress     = 5,  // The file is being compressed.
            FileSaveAs       = 6,  // The file is being saved under a different name.
            AutoTime         = 7,
            PreCommit        = 8,
            SaveSettings     = 9,
            Backup           = 10,
            Encrypt          = 11,
            Precompress      = 12,
         }
         #endregion
      } // of class FileSaveEventArgs 

      #endregion

      #region class_FileSaveAsEventArgs
      public class FileSaveAsEventArgs : EventArgs
      {
         public When           WhenCode;
         public string         DestinationFileName;

         unsafe internal FileSaveAsEventArgs (char* filenameP, int preOrPost)
         {
            DestinationFileName = new string (filenameP);
            WhenCode = (When) preOrPost;
         } // of ctor 

         #region enum_When
         public enum When
         {
            BeforeSaveAsFileCreated = 0,  // Caught when the current design file is about to be saved as
            AfterSaveAsFileCreated  = 1,  // Caught when the current design file has been saved as
         } // of enum
         #endregion
      } // of FileSaveAsEventArgs
      #endregion

      #region class_UndoRedoFinishedEventArgs
      public class UndoRedoFinishedEventArgs : EventArgs
      {
         public bool IsUndo;

         /// <summary>
         /// The bool is turned into 1 or 0 and compared with zero again, so IsUndo ends up equal to
         /// isUndo.
         /// </summary>
         public UndoRedoFinishedEventArgs ([MarshalAs (UnmanagedType.U1)] bool isUndo)
         {
            int tmp;
            if (isUndo)
            {
               tmp = 1;
            }
            else
            {
               tmp = 0;
            }
            int boolCodeAsInt = tmp;
            IsUndo = (boolCodeAsInt != 0);
         } // of ctor 
      } // of class UndoRedoFinishedEventArgs 
      #endregion

      #region struct ChangeTrackInfo
      /// <summary>
      /// Value record of change-tracking data. Its constructor is private, so outside code starts
      /// from zeros and fills the public fields, as ElementChangedEventArgs does.
      /// </summary>
      public struct ChangeTrackInfo
      {
         // constructors
         private ChangeTrackInfo (int processNumber, Int16 functionName, int groupID)
         {
            ProcessNumber = processNumber;
            FunctionName = functionName;
            GroupID = groupID;
         } // of ctor

         // members
         public int ProcessNumber;
         public Int16 FunctionName;
         public int GroupID;
      } // of class ChangeTrackInfo
      #endregion

      #region class_ElementChangedEventArgs
      /// <summary>
      /// Wraps native element descriptors and a native flag saying whether the change can be
      /// undone. Every pointer comes from native code and is used as given.
      /// </summary>
      public class ElementChangedEventArgs : EventArgs
      {
         unsafe private Bentley.DgnPlatform.MSElementDescr* m_NewMSElementDescrP;
         unsafe private Bentley.DgnPlatform.MSElementDescr* m_OldMSElementDescrP;
         private Bentley.DgnPlatformNET.Elements.Element m_NewElement;
         public IntPtr OldElementRef;
         public IntPtr OldModelRef;
         public ChangeTrackKind Change;
         public ChangeTrackInfo Info;

         /// <summary>
         /// Points at a native one-byte flag where nonzero means the change cannot be undone;
         /// Undoable reads and writes it in place.
         /// </summary>
         unsafe private bool* m_cannotBeUndoneFlagP;

         unsafe public ElementChangedEventArgs(Bentley.DgnPlatform.MSElementDescr* newElemDescrP,
                                               Bentley.DgnPlatform.MSElementDescr* oldElemDescrP,
                                               IntPtr oldElemRef,
                                               IntPtr oldModelRef,
                                               ChangeTrackKind changeKind,
                                               int processNumber,
                                               Int16 functionName,
                                               int groupID,
                                               bool* cannotBeUndoneFlagP)
         {
            m_NewMSElementDescrP = newElemDescrP;
            m_NewElement = null;
            m_OldMSElementDescrP = oldElemDescrP;
            OldElementRef = oldElemRef;
            OldModelRef = oldModelRef;
            Change = changeKind;
            Info.ProcessNumber = processNumber;
            Info.FunctionName = functionName;
            Info.GroupID = groupID;
            m_cannotBeUndoneFlagP = cannotBeUndoneFlagP;
         } // of ctor

         /// <summary>
         /// Inverts the native flag, so a stored 0 reads as true.
         /// </summary>
         unsafe public bool Undoable
         {
            [return: MarshalAs (UnmanagedType.U1)]
            get
            {
               return (0 == *(byte*) m_cannotBeUndoneFlagP);
            } // of get
            // Writes into native memory: true stores 0 and false stores 1, so a handler that sets
            // Undoable to false marks the change as not undoable.
            [param: MarshalAs (UnmanagedType.U1)]
            set
            {
               int tmp;
               if (value)
               {
                  tmp = 0;
               }
               else
               {
                  tmp = 1;
               }
               int boolCodeAsInt = tmp;
               *(sbyte*) m_cannotBeUndoneFlagP = (sbyte) boolCodeAsInt;
            } // of set
         } // of accessor

         /// <summary>
         /// Returns the raw descriptor pointers as IntPtr; no managed element is built here, and
         /// m_NewElement stays null.
         /// </summary>
         unsafe public IntPtr OldElemDescr
         {
            get
            {
               return (IntPtr) m_OldMSElementDescrP;
            } // of get
         } // of accessor

         unsafe public IntPtr NewElemDescr
         {
            get
            {
               return (IntPtr) m_NewMSElementDescrP;
            } // of get
         } // of accessor
      } // of class ElementChangedEventArgs 
      #endregion

      #region class_ElementUndoRedoEventArgs
      /// <summary>
      /// Gives the same descriptor access as ElementChangedEventArgs, plus IsUndo and Source, and
      /// has no Undoable flag.
      /// </summary>
      public class ElementUndoRedoEventArgs : EventArgs
      {
         unsafe private Bentley.DgnPlatform.MSElementDescr* m_NewMSElementDescrP;
         unsafe private Bentley.DgnPlatform.MSElementDescr* m_OldMSElementDescrP;
         private Bentley.DgnPlatformNET.Elements.Element m_NewElement;
         private bool m_infoValid;
         private ChangeTrackInfo m_info;

         public IntPtr OldElementRef;
         public IntPtr OldModelRef;
         public ChangeTrackKind Change;
         public bool IsUndo;
         public ChangeTrackSource Source;

         unsafe public IntPtr OldElemDescr
         {
            get
            {
               return (IntPtr) m_OldMSElementDescrP;
            } // of get
         } // of accessor

         unsafe public IntPtr NewElemDescr
         {
            get
            {
               return (IntPtr) m_NewMSElementDescrP;
            } // of get
         } // of accessor
      } // of class ElementUndoRedoEventArgs 
      #endregion

      #region class_XAttributeChangedEventArgs
      /// <summary>
      /// Handles the Undoable flag the same way as ElementChangedEventArgs and keeps the tracking
      /// data as separate fields instead of a ChangeTrackInfo.
      /// </summary>
      public class XAttributeChangedEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.Elements.XAttribute m_xInstance;
         unsafe Bentley.DgnPlatform.XAttributeHandle* m_xAttributeHandle;
         public ChangeTrackKind Change;
         public int ProcessNumber;
         public Int16 FunctionName;
         public int GroupID;

         unsafe private bool* m_cannotBeUndoneFlagP;

         unsafe public XAttributeChangedEventArgs (Bentley.DgnPlatform.XAttributeHandle* xattr,
                                                   ChangeTrackKind changeKind,
                                                   int processNumber, Int16 functionName, int groupID,
                                                   bool* cannotBeUndoneFlagP)
         {
            m_xAttributeHandle = xattr;
            m_xInstance = null;
            Change = changeKind;
            ProcessNumber = processNumber;
            FunctionName = functionName;
            GroupID = groupID;
            m_cannotBeUndoneFlagP = cannotBeUndoneFlagP;
         } // of ctor

         /// <summary>
         /// Reads and writes the native byte like ElementChangedEventArgs.Undoable: 0 means
         /// undoable, and setting false stores 1.
         /// </summary>
         unsafe public bool Undoable
         {
            [return: MarshalAs (UnmanagedType.U1)]
            get
            {
               return (0 == *(byte*) m_cannotBeUndoneFlagP);
            } // of get
            [param: MarshalAs (UnmanagedType.U1)]
            set
            {
               int tmp;
               if (value)
               {
                  tmp = 0;
               }
               else
               {
                  tmp = 1;
               }
               int boolCodeAsInt = tmp;
               *(sbyte*) m_cannotBeUndoneFlagP = (sbyte) boolCodeAsInt;
            } // of set
         } // of accessor
      } // of XAttributeChangedEventArgs 
      #endregion

      #region class_SelectionChangedEventArgs
      /// <summary>
      /// Args for selection changes; FilePosition and the native model ref pointer are stored as
      /// given.
      /// </summary>
      public class SelectionChangedEventArgs : EventArgs
      {
         public Response                  ResponseCode;
         public ActionKind      Action; // The type of selection set modification.
         public uint            FilePosition;
         Bentley.DgnPlatformNET.DgnModelRef m_DgnModelRef;
         unsafe private Bentley.DgnPlatform.DgnModelRef* m_DgnModelRefP;

         unsafe public SelectionChangedEventArgs (ActionKind actionKind,
                                                                 uint filePosition,
                                           Bentley.DgnPlatform.DgnModelRef* modelRefP)
         {
            // Starts at SelectProceed, so the selection goes through unless a handler sets
            // SelectAbort.
            ResponseCode = Response.SelectProceed;
            Action = actionKind;
            FilePosition = filePosition;
            m_DgnModelRef = null;
            m_DgnModelRefP = modelRefP;
         } // designated ctor

         #region enum ActionKind
         public enum ActionKind
         {
            Nothing              = 0, // Nothing is to be done with the selection set.
            Stretch              = 1, // The selection set is about to be stretched.
            Window               = 2, // The selection set is about to be windowed.
            Drag                 = 3, // The selection set is about to be dragged.
            DragNew              = 4, // The selection set is about to be dragged; dragging will create new elements.
            SetEmpty             = 6, // The selection set is about to be set to empty.
            SetChanged           = 8, // The selection set has been changed.
            DoubleClickHandle    = 10, // handle click event which disallows cell editing
            DoubleClickElement   = 11, // element double click event that allows cell editing
         } // of enum ActionKind
         #endregion

         #region enum Response
         public enum Response
         {
            SelectAbort  = 1,  // Stop selection processing to disallow the selection.
            SelectProceed  = 0,  // Permit the selection to go through.
         } // of enum Response
         #endregion
      } // of SelectionChangedEventArgs
      #endregion

      #region class_ReferenceAttachedEventArgs
      public class ReferenceAttachedEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.DgnAttachment m_dgnAttachment;
         unsafe Bentley.DgnPlatform.DgnModelRef* m_modelRef;
         AttachCause m_attachCause;

         unsafe public ReferenceAttachedEventArgs (Bentley.DgnPlatform.DgnModelRef* modelRefIn,
                                                   AttachCause attachCauseIn)
         {
            m_modelRef = modelRefIn;
            m_dgnAttachment = null; // just in case ends up not being instantiated
            m_attachCause = attachCauseIn;
         } // of ctor

         /// <summary>
         /// Built only on first read, and only when mdlModelRef_isReference returns nonzero;
         /// otherwise null is returned and the check runs again on the next read.
         /// </summary>
         unsafe public Bentley.DgnPlatformNET.DgnAttachment DgnAttachment
         {
            get
            {
               // Once built, the attachment is cached; GC.KeepAlive below keeps these args alive
               // until the native calls on m_modelRef have finished.
               if ((null == m_dgnAttachment) && 0 != Module1.mdlModelRef_isReference(m_modelRef))
               {
                  IntPtr modelRef = new IntPtr (m_modelRef);
                  m_dgnAttachment = (Bentley.DgnPlatformNET.DgnModelRef.GetModelRef (modelRef)).AsDgnAttachment();
               }
               GC.KeepAlive (this);
               return m_dgnAttachment;
            } // of get
         } // of accessor

         public AttachCause Cause
         {
            get {return m_attachCause;}
         } // of accessor

         #region enum_AttachCause
         public enum AttachCause
         {
            New                     = 0, // A new attach.
            ReAttached              = 1, // An attach of an attachment which was removed on an earlier
                                         //    operation; the undo/redo queue is no longer consistent.
            UndoneDetach            = 2, // An attach which was caused by an undo of a MODIFY_DETACH.
            RedoneAttach            = 3, // An attach which was caused by a redo of an ADD.
            Reloaded                = 4, // An attach which was caused by a model refresh (load).
            ReAttachUndoRedo        = 5, // An attach which was caused by the need to purge the Undo/Redo queue.
                                         //   This often implies the attachment now represents multiple attachments.
            ReAttachChildrenReloaded = 6 // An attach caused by a child model refresh.
         } // of enum AttachCause
         #endregion
      } // of ReferenceAttachedEventArgs

      #endregion

      #region class_ReferenceDetachedEventArgs
      public class ReferenceDetachedEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.DgnAttachment m_dgnAttachment;
         unsafe Bentley.DgnPlatform.DgnModelRef* m_modelRef;
         string m_fileName;
         DetachCause m_detachCause;

         unsafe public ReferenceDetachedEventArgs (Bentley.DgnPlatform.DgnModelRef* modelRefIn,
                                                   string fileNameIn,
                                                   DetachCause detachCauseIn)
         {
            m_modelRef = modelRefIn;
            m_dgnAttachment = null; // just in case ends up not being instantiated
            m_fileName = fileNameIn;
            m_detachCause = detachCauseIn;
         } // of ctor

         /// <summary>
         /// Follows the same lazy rule as ReferenceAttachedEventArgs.DgnAttachment: built once, and
         /// only for a model ref that is a reference.
         /// </summary>
         unsafe public Bentley.DgnPlatformNET.DgnAttachment DgnAttachment
         {
            get
            {
               if ((null == m_dgnAttachment) && 0 != Module1.mdlModelRef_isReference (m_modelRef))
               {
                  IntPtr modelRef = new IntPtr (m_modelRef);
                  m_dgnAttachment = (Bentley.DgnPlatformNET.DgnModelRef.GetModelRef (modelRef)).AsDgnAttachment();
               } 
               GC.KeepAlive (this);
               return m_dgnAttachment;
            } // of get
         } // of accessor

         public string FileName 
         {
            get {return m_fileName;}
         } // of FileName

         public DetachCause Cause
         {
            get {return m_detachCause;}
         } // of Cause

         #region enum_DetachCause
         public enum DetachCause
         {
            Detached         = 0, // An attachment detach.
            UndoAttach       = 1, // A detach which was caused by an undo of a ADD/MODIFY_ATTACH.
            RedoneDetach     = 2, // A detach which was caused by a redo of a MODIFY_DETACH.
            ReAttached       = 3, // A detach which was caused by an undo/redo of a ADD/MODIFY_ATTACH.
            ModelDeleted     = 4, // A detach which was caused by a model deletion.
            Reloaded         = 5, // A detach which was caused by a model refresh (unload).
         } // of enum DetachCause
         #endregion
      } // of ReferenceDetachedEventArgs
      #endregion

      #region class_ReferenceModifiedEventArgs
      public class ReferenceModifiedEventArgs : EventArgs
      {
         unsafe private Bentley.DgnPlatform.DgnAttachment* m_oldReferenceFile;
         unsafe private Bentley.DgnPlatform.DgnAttachment* m_newReferenceFile;
         Bentley.DgnPlatformNET.DgnAttachment m_dgnAttachment;
         unsafe Bentley.DgnPlatform.DgnModelRef* m_modelRef;
         bool m_changesWritten;

         unsafe public ReferenceModifiedEventArgs (Bentley.DgnPlatform.DgnAttachment* oldReferenceFileIn,
                                                   Bentley.DgnPlatform.DgnAttachment* newReferenceFileIn,
                                                   Bentley.DgnPlatform.DgnModelRef* modelRefIn,
                                                   [MarshalAs (UnmanagedType.U1)]
                                                                          bool changesWrittenIn)
         {
            m_oldReferenceFile = oldReferenceFileIn;
            m_newReferenceFile = newReferenceFileIn;
            m_modelRef = modelRefIn;
            m_dgnAttachment = null; // just in case ends up not being instantiated
            m_changesWritten = changesWrittenIn;
         } // of ctor

         /// <summary>
         /// The raw native attachment pointers are returned as is, so callers need unsafe code to
         /// use them.
         /// </summary>
         unsafe public Bentley.DgnPlatform.DgnAttachment* OldReferenceFile
         {
            get
            {
               return m_oldReferenceFile;
            } // of get
         } // of accessor

         unsafe public Bentley.DgnPlatform.DgnAttachment* NewReferenceFile
         {
            get
            {
               return m_newReferenceFile;
            } // of get
         } // of accessor

         /// <summary>
         /// Built on first read for a reference model ref, then cached; a non-reference model ref
         /// yields null.
         /// </summary>
         unsafe public Bentley.DgnPlatformNET.DgnAttachment DgnAttachment
         {
            get
            {
               if ((null == m_dgnAttachment) && 0 != Module1.mdlModelRef_isReference (m_modelRef))
               {
                  IntPtr modelRef = new IntPtr (m_modelRef);
                  m_dgnAttachment = (Bentley.DgnPlatformNET.DgnModelRef.GetModelRef (modelRef)).AsDgnAttachment();
               }
               GC.KeepAlive (this);
               return m_dgnAttachment;
            } // of get
         } // of accessor
       
         public bool ChangesWritten
         {
            [return: MarshalAs (UnmanagedType.U1)]
            get
            {
               return m_changesWritten;
            } // of get
         } // of ChangesWritten
      } // of ReferenceModifiedEventArgs
      #endregion

      #region class_ModelChangedEventArgs
      /// <summary>
      /// Args for model changes; the managed wrapper is lazy and is cleared by
      /// generateModelChangedEvent once the handlers return.
      /// </summary>
      public class ModelChangedEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.DgnModelRef m_managedModelRef;
         unsafe Bentley.DgnPlatform.DgnModelRef* m_modelRef;
         ChangeType m_change;

         unsafe public ModelChangedEventArgs (Bentley.DgnPlatform.DgnModelRef* modelRefIn,
                                                                         ChangeType changeIn)
         {
            m_modelRef = modelRefIn;
            m_managedModelRef = null;
            m_change = changeIn;
         } // of ctor

         /// <summary>
         /// Wraps the native pointer on the first read and reuses that wrapper. After
         /// ClearDgnModelRef, the next read builds a new one.
         /// </summary>
         unsafe public Bentley.DgnPlatformNET.DgnModelRef DgnModelRef
         {
            get
            {
               if (null == m_managedModelRef)
               {
                  IntPtr modelRef = new IntPtr (m_modelRef);
                  m_managedModelRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef (modelRef);
               }
               return m_managedModelRef;
            } // of get
         } // of accessor

         public ChangeType Change
         {
            get
            {
               return m_change;
            } // of get
         } // of accessor

         /// <summary>
         /// Disposes the wrapper if its type implements IDisposable, then forgets it; calling this
         /// with no wrapper does nothing.
         /// </summary>
         public void ClearDgnModelRef ()
         {
            Bentley.DgnPlatformNET.DgnModelRef dgnModelRef = m_managedModelRef;
            if (null != dgnModelRef)
            {
               IDisposable disposable = dgnModelRef as IDisposable;
               if (null != disposable)
               {
                  disposable.Dispose ();
               }
               m_managedModelRef = null;
            }
         } // of ClearDgnModelRef

         #region enum_ChangeType
         public enum ChangeType
         {
            Create         = 1, // A new model ref was just created.
            Delete         = 2, // A model ref has had All Models from it removed.
            Properties     = 3, // Project Area of a model ref changed (msCluster or msModelInfo changed).
            Settings       = 4, // Settings changed: (ActiveRotation, ModelType, RenderBackgroundColor, HasBackground,
                              //   ColorTableModelRef, ActiveUnits, SubUnits, MasterToSubScale, MasterUnits, UnifiedUnits,
                              //   AnnotationScale, Category).
            Active         = 5, // Active model has changed.
            BeforeDelete   = 6, // About to actually delete a model (all reference attachments have been removed).
            UnCreate       = 7, // Before actually deleting a model created with a reference attachment
                              //   (normally when the reference file is deleted).
            UnDelete       = 8, // Same as create but model is a redo of a model delete normally because the undo of the
                              //   attachment failed and can't be redone so we add the attachment back and redo the model delete.
            BeforeUnCreate = 9, // Just before creating the actual model for a reference attachment (normally means
                              //   the reference file was just opened).
            Name           = 10, // The model name was changed (normally because someone attached the same file as a reference multiple times
                              //   and we renamed that attachment because its model name would otherwise not have been unique).
            BeforeActive   = 11, // About to change active model by activating new model.
            BeforeName     = 12, // Test if it is OK to change the model name.
            BeforeSettings = 13, // Test if it is OK to change the model settings.
            BeforeProperties = 14, // Test if it is OK to change the project area.
            BeforeCreate   = 15, // Same as BeforeUnCreate but model created for a session model ref normally means new file was created.
            BeforeUnDelete = 16, // Same as before create but attachment already exists.
            PropagateAnnotationScale = 17, //AnnotationScale need to be propagated through refrences
            BeforeCopy = 18, // Before copy a model 
            Copied = 19, // After copy a model from source to destination
            BeforeUndoProperties = 20, // Test if it is OK to change the project area in undo/redo.
            UndoProperties = 21, // The ModelProperties element is changed in the undo/redo and DMRs need to be updated accordingly.
         } // of enum ChangeType
         #endregion

      } // of ModelChangedEventArgs
      #endregion

      #region class_LevelChangeEventArgs
      /// <summary>
      /// Holds the level handle and change type that generateLevelChangeEvent built.
      /// </summary>
      public class LevelChangeEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.LevelHandle m_level;
         ChangeType m_change;

         public LevelChangeEventArgs (Bentley.DgnPlatformNET.LevelHandle levelIn,
                                      ChangeType changeIn)
         {
            m_level = levelIn;
            m_change = changeIn;
         } // of ctor

         public Bentley.DgnPlatformNET.LevelHandle Level
         {
            get
            {
               return m_level;
            } // of get
         } // of accessor

         public ChangeType Change
         {
            get
            {
               return m_change;
            } // of get
         } // of accessor

         #region enum_ChangeType
         public enum ChangeType
         {
            TableRewrite = 1, // The whole level table has been rewritten. An intrusive event.
            Create = 2, // A new level has been created.
            Delete = 3, // A level has been deleted.
            ChangeName = 4, // A level name has been changed.
            ChangeCode = 5, // A level code has been changed.
            ChangeParent = 6, // MDL D&C: To be defined.
            ChangeDisplay = 7, // A level display attribute has changed (color, style, weight or priority).
            ChangeAttribute = 8, // A level attribute has been changed (visible, visible in attachment, snappable, locateable, plottable,
            // unused, non-displayable, read-only, full-element, lock-color, lock-style, lock-weight).
            ChangeActive = 9, // The active level has been changed.
            LibraryAttach = 10, // A level library has been attached.
            LibraryDetach = 11, // A level library has been detached.
            ChangeUsage = 12, // A level has been changed to or from used (session file).
            ChangeElementCount = 13, // The number of elements using a level has changed.
            TableUndo = 14, // The whole level table in the current session file was rewritten by an undo. Existing LevelHandles can be salvaged.
            TableRedo = 15, // The whole level table in the current session file was rewritten by a redo. Existing LevelHandles can be salvaged.
            TableImport = 16, // The whole level table in the current session file was rewritten by an import of a level library or an implicit level definition from a cell.
            //        All existing LevelHandles are inherently invalid (i.e the pointer is wrong), but can be salvaged if necessary.
            PreChangeActive = 17, // The active level is about to be changed.
            PreDelete = 18, // One or more levels are about to be deleted.
         } // of enum ChangeType

         #endregion

      } // of LevelChangeEventArgs
      #endregion

      #region class_MessageCenterWriteEventArgs
      /// <summary>
      /// Holds managed copies of the message and detail text, so handlers can keep them after the
      /// event.
      /// </summary>
      public class MessageCenterWriteEventArgs : EventArgs
      {
         public int MessageType;
         public string Message;
         public string Detail;
         public int DetailMessageAttributes;

         unsafe public MessageCenterWriteEventArgs (int messageType,
                                                    char* pMessage, char*pDetail,
                                                    int detailMessageAttributes)
         {
            this.MessageType = messageType;
            Message = new string (pMessage);
            Detail = new string (pDetail);
            DetailMessageAttributes = detailMessageAttributes;
         } // of ctor
      } // of MessageCenterWriteEventArgs
      #endregion

      #region class_CmdWindowOpenEventArgs
      public class CmdWindowOpenEventArgs : EventArgs
      {
         public int CmdWindow; // must be an int to be CLS-compliant

         unsafe public CmdWindowOpenEventArgs (void* cmdWindow)
         {
            CmdWindow = (int) cmdWindow;
         } // of ctor 
      } // of CmdWindowOpenEventArgs
      #endregion

      #region class_ViewGroupChangeEventArgs
      public partial class ViewGroupChangeEventArgs : EventArgs
      {
         public Bentley.DgnPlatformNET.ViewGroup          CurrentViewGroup;
         public Bentley.DgnPlatformNET.ViewGroup          NewViewGroup;
         public ChangeType         m_change;

         public ChangeType  Change
         {
            get
            {
               return m_change;
            } // of get
         } // of accessor

         #region enum_ChangeType
         public enum ChangeType
         {
            BeforeFileClose   = 1, // fileChanging -> ViewGroupChangeType.BeforeApply
            BeforeApply       = 2, // fileChanging -> ViewGroupChangeType.BeforeApply
            AfterApply        = 3, // fileNew      -> ViewGroupChangeType.AfterApply
            BeforeSaveAs      = 4, // ViewGroup.Save -> ViewGroupChangeType.BeforeSaveAs
         } // of enum ChangeType
         #endregion
      } // of ViewGroupChangeEventArgs 
      #endregion

      #region class_ViewGroupCacheChangeEventArgs
      /// <summary>
      /// ChangeType holds the native ViewGroupChangeType as an int, not as an enum.
      /// </summary>
      public class ViewGroupCacheChangeEventArgs : EventArgs
      {
         public string Name;
         public string Description;
         public int ChangeType;

         unsafe public ViewGroupCacheChangeEventArgs (char* nameP, char* descriptionP, ViewGroupChangeType type)
         {
            Name = new string (nameP);
            Description = new string (descriptionP);
            ChangeType = (int) type;
         } // of ctor 
      } // of ViewGroupCacheChangeEventArgs
      #endregion

      #region class_AcsOperationEventArgs
      /// <summary>
      /// ACS is a raw native pointer, while Name and Description are managed copies made in the
      /// constructor.
      /// </summary>
      public class AcsOperationEventArgs : EventArgs
      {
         public string Name;
         public string Description;
         public Bentley.DgnPlatformNET.ACSType Type;
         public int OpType;
         unsafe public Bentley.DgnPlatform.IAuxCoordSys* ACS;
         public Bentley.DgnPlatformNET.ACSEventType EventType;

         unsafe public AcsOperationEventArgs (char* acsNameP, char* acsDescP,
                                                 Bentley.DgnPlatform.ACSType acsType,
                                                   AcsChangeType opType,
                                                               Bentley.DgnPlatform.IAuxCoordSys* acs,
                                                Bentley.DgnPlatform.ACSEventType eventType)
         {
            Name = new string (acsNameP);
            Description = new string (acsDescP);
            Type = (Bentley.DgnPlatformNET.ACSType) acsType;
            OpType = (int) opType;
            ACS = acs;
            EventType = (Bentley.DgnPlatformNET.ACSEventType) eventType;
         } // of ctor 
      } // of AcsOperationEventArgs
      #endregion

      #region class_SelectedViewChangedEventArgs
      public class SelectedViewChangedEventArgs : EventArgs
      {
         public int OldViewIndex;

         public int NewViewIndex;
         public bool FromButtonEvent;

         public SelectedViewChangedEventArgs (int oldViewIndex, int newViewIndex, 
                                              [MarshalAs (UnmanagedType.U1)] 
                                                                             bool fromButtonEvent)
         {
            OldViewIndex = oldViewIndex;
            NewViewIndex = newViewIndex;
            FromButtonEvent = fromButtonEvent;
         } // of ctor
      } // of SelectedViewChangedEventArgs
      #endregion

      #region class_ActiveParamChangedEventArgs
      /// <summary>
      /// The public constructor takes a typed id; the internal one below casts the raw native
      /// value.
      /// </summary>
      public class ActiveParamChangedEventArgs : EventArgs
      {
         ActiveParamId m_id;

         public ActiveParamChangedEventArgs (ActiveParamId id)
         {
            m_id = id;
         } // of ctor

         /// <summary>
         /// Casts without a range check, so an unknown native value still becomes an ActiveParamId
         /// holding that number.
         /// </summary>
         internal ActiveParamChangedEventArgs (uint id)
         {
            m_id = (ActiveParamId) id;
         } // of ctor

         public ActiveParamId Id
         {
            get
            {
               return m_id;
            } // of get
         } // of accessor
      } // of ActiveParamChangedEventArgs
      #endregion

      #region class_ActiveLockChangedEventArgs
      /// <summary>
      /// The public constructor takes a typed id; the internal one casts the native
      /// LockChanged_Events value.
      /// </summary>
      public class ActiveLockChangedEventArgs : EventArgs
      {
         LockChangedId m_id;

         public ActiveLockChangedEventArgs (LockChangedId id)
         {
            m_id = id;
         } // of ctor

         internal ActiveLockChangedEventArgs (LockChanged_Events id)
         {
            m_id = (LockChangedId) id;
         } // of ctor

         public LockChangedId Id
         {
            get
            {
               return m_id;
            } // of get
         } // of accessor
      } // of ActiveLockChangedEventArgs
      #endregion

      #region class_LevelFilterChangedEventArgs
      public class LevelFilterChangedEventArgs : EventArgs
      {
         private string m_FilterName;
         private uint m_FilterId;
         private FilterChangeType m_ChangeType;

         public LevelFilterChangedEventArgs (string name, uint filterId, FilterChangeType changeType)
         {
            m_FilterName = name;
            m_FilterId = filterId;
            m_ChangeType = changeType;
         } // of ctor

         public string FilterName
         {
            get
            {
               return m_FilterName;
            } // of get
         } // of accessor

         public FilterChangeType ChangeType
         {
            get
            {
               return m_ChangeType;
            } // of get
         } // of accessor


         public uint FilterId
         {
            get
            {
               return m_FilterId;
            } // of get
         } // of accessor

         #region enum_ChangeType
         public enum FilterChangeType
         {
            Change = 1,
            Active = 2,
            Create = 3,
            Delete = 4,
            ChangeName = 5,
            ChangeDescription = 6,
            ChangeType = 7,
            ChangePersistent = 8,
            ChangeFlag = 9,
            ChangeParent = 10,
            ChangeExpression = 11,
            TableImport = 12,
            TableUndo = 13,
            TableRedo = 14,
         } // of enum ChangeType

         #endregion

      } // of LevelFilterChangedEventArgs
      #endregion

      #region class_LevelMaskPostChangeEventArgs
      public class LevelMaskPostChangeEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.DgnModelRef m_managedModelRef;
         unsafe Bentley.DgnPlatform.DgnModelRef* m_modelRef;
         int m_viewNumber;

         unsafe public LevelMaskPostChangeEventArgs (Bentley.DgnPlatform.DgnModelRef* modelRefIn,
                                                                               int viewNumber)
         {
            m_modelRef = modelRefIn;
            m_viewNumber = viewNumber;
         } // of ctor

         /// <summary>
         /// Built on first read and then reused; unlike ModelChangedEventArgs, this class has no
         /// method to clear the wrapper.
         /// </summary>
         unsafe public Bentley.DgnPlatformNET.DgnModelRef DgnModelRef
         {
            get
            {
               if (null == m_managedModelRef)
               {
                  IntPtr modelRef = new IntPtr (m_modelRef);
                  m_managedModelRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef (modelRef);
               }
               return m_managedModelRef;
            } // of get
         } // of accessor

         public int ViewNumber
         {
            get
            {
               return m_viewNumber;
            } // of get
         } // of ViewNumber
      } // of LevelMaskPostChangeEventArgs
      #endregion

      #region class_ColorMapChangedEventArgs
      public class ColorMapChangedEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.DgnModelRef m_managedModelRef;
         unsafe Bentley.DgnPlatform.DgnModelRef* m_modelRef;

         unsafe public ColorMapChangedEventArgs (Bentley.DgnPlatform.DgnModelRef* modelRefIn)
         {
            m_modelRef = modelRefIn;
            m_managedModelRef = null;
         } // of ctor

         /// <summary>
         /// Wraps the native pointer on first read and reuses the wrapper on later reads.
         /// </summary>
         unsafe public Bentley.DgnPlatformNET.DgnModelRef DgnModelRef
         {
            get
            {
               if (null == m_managedModelRef)
               {
                  IntPtr modelRef = new IntPtr (m_modelRef);
                  m_managedModelRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef (modelRef);
               }
               return m_managedModelRef;
            } // of get
         } // of accessor
      } // of ColorMapChangedEventArgs
      #endregion

      #region class_CellLibraryChangedEventArgs
      public class CellLibraryChangedEventArgs : EventArgs
      {
         #region enum ChangeType
         /// <summary>
         /// generateCellLibraryChangedEvent casts the native type straight to this enum, so the
         /// numbers must match; for example, a native 4 becomes PreCreate.
         /// </summary>
         public enum ChangeType
         {
            Errpr = -1, // for signaling non compliant tool types
            PreAttach = 0, // natural order
            PostAttach = 1, // natural order
            PreDetach = 2, // natural order
            PostDetach = 3, // natural order
            PreCreate	= 4, // natural order
            PostCreate = 5, // natural order
         } // of ChangeType
         #endregion ChangeType

         private string m_libraryPath;
         public string LibraryPath
         {
            get
            {
               return m_libraryPath;
            } // of get
            set
            {
               m_libraryPath = value;
            } // of set
         } // of accessor LibraryPath

         private ChangeType m_type;
         public ChangeType Type
         {
            get
            {
               return m_type;
            } // of get
            set
            {
               m_type = value;
            } // of set
         } // of accessor Type


         public CellLibraryChangedEventArgs (string path, ChangeType type)
         {
            LibraryPath = path;
            Type = type;
         } // of ctor
      } // of class CellLibraryChangedEventArgs
      #endregion class CellLibraryChangedEvent

      // Service delegates. //
      #region delegate
      public delegate void AcsOperationEventHandler (AddIn sender, AcsOperationEventArgs eventArgs);
      public delegate void ActiveLockChangedEventHandler (AddIn sender, ActiveLockChangedEventArgs args);
      public delegate void ActiveParamChangedEventHandler (AddIn sender, ActiveParamChangedEventArgs args);

      public delegate void BeforeNewDesignFileEventHandler (AddIn sender, BeforeNewDesignFileEventArgs eventArgs);
      public delegate void CellLibraryChangedEventHandler (AddIn sender, CellLibraryChangedEventArgs e);

      /// <summary>
      /// The values must match the native change-track actions, because
      /// generateXAttributeUndoRedoEvent casts them directly; the numbers 4, 6 and 8 have no
      /// member.
      /// </summary>
      public enum ChangeTrackKind
      {
         Delete               =  1,
         Add                  =  2,
         Modify               =  3,
         ModifyFence          =  5,
         Mark                 =  7,
         ModelAdd             =  9,
         ModelDelete          = 10,
         AddXAttribute        = 11,
         DeleteXAttribute     = 12,
         ModifyXAttribute     = 13,
         ReplaceXAttribute    = 14,
      } // of enum ChangeTrackKind

      /// <summary>
      /// Cast directly from the native source in generateXAttributeUndoRedoEvent, so a native 2
      /// becomes HistoryRestore.
      /// </summary>
      public enum ChangeTrackSource
      {
         UndoRedo       = 1,
         HistoryRestore = 2,
         HistoryMerge   = 3,
      } // of enum ChangeTrackSource

      public partial class ChildTerminatedEventArgs : EventArgs
      {
         public UnloadReasons UnloadKind;
         public int UnloadStatus;
         public string MdlTaskId;
      }
      public delegate void ChildTerminatedEventHandler ( AddIn sender, ChildTerminatedEventArgs eventArgs);
      
      public delegate void CmdWindowOpenEventHandler (AddIn sender, CmdWindowOpenEventArgs eventArgs);
      public delegate void ColorMapChangedEventHandler (AddIn senderIn, ColorMapChangedEventArgs eventArgsIn);
      public delegate void CompressDesignFileEventHandler (AddIn sender, CompressDesignFileEventArgs eventArgs);

      public delegate void DgnCacheUnloadingEventHandler (AddIn sender, DgnCacheUnloadingEventArgs eventArgs);

      public delegate void ElementChangedEventHandler (AddIn sender, ElementChangedEventArgs eventArgs);
      public delegate void ElementUndoRedoEventHandler (AddIn sender, ElementUndoRedoEventArgs eventArgs);
      /// <summary>
      /// Hides System.EventHandler inside AddIn; ExitDesignFileStateEvent is declared with this
      /// form, so its handlers receive an AddIn sender.
      /// </summary>
      public delegate void EventHandler (AddIn sender, EventArgs eventArgs);

      public delegate void FileSaveAsEventHandler (AddIn sender, FileSaveAsEventArgs eventArgs);
      public delegate void FileSaveEventHandler (AddIn sender, FileSaveEventArgs eventArgs);

      public delegate void LevelChangeEventHandler ( AddIn senderIn, LevelChangeEventArgs eventArgsIn);
      public delegate void LevelFilterChangedEventHandler ( AddIn senderIn, LevelFilterChangedEventArgs eventArgsIn);
      public delegate void LevelMaskPostChangeEventHandler ( AddIn senderIn, LevelMaskPostChangeEventArgs eventArgsIn);

      public delegate void MessageCenterWriteEventHandler (AddIn sender, MessageCenterWriteEventArgs eventArgs);
      public delegate void ModelChangedEventHandler ( AddIn senderIn, ModelChangedEventArgs eventArgsIn);
      public delegate void NewDesignFileEventHandler (AddIn sender, NewDesignFileEventArgs eventArgs);

      public delegate void ReferenceAttachedEventHandler ( AddIn senderIn, ReferenceAttachedEventArgs eventArgsIn);
      public delegate void ReferenceDetachedEventHandler ( AddIn senderIn, ReferenceDetachedEventArgs eventArgsIn);
      public delegate void ReferenceModifiedEventHandler ( AddIn senderIn, ReferenceModifiedEventArgs eventArgsIn);

      public partial class ReloadEventArgs : EventArgs
      {
         public string[] CommandLine;
      }
      public delegate void ReloadEventHandler (AddIn sender, ReloadEventArgs eventArgs);

      public delegate void SelectedViewChangedEventHandler (AddIn sender, SelectedViewChangedEventArgs eventArgs);
      public delegate void SelectionChangedEventHandler (AddIn sender, SelectionChangedEventArgs eventArgs);

      public delegate void UndoRedoFinishedEventHandler (AddIn sender, UndoRedoFinishedEventArgs eventArgs);

      public delegate void UnloadAnyAppEventHandler (AddIn sender, UnloadAnyAppEventArgs eventArgs);

      /// <summary>
      /// Negative values are unloads that generateUnloadEvents does not let handlers veto, while
      /// values of zero or more go through UnloadingEvent first. No member has the value 0.
      /// </summary>
      public enum UnloadReasons
      {
         AppDomainUnloading = -6,  // The application managed code host has determined
                              //        that the app domain has been unloaded.
         EnteringRestrictedRightsMode = -5,  // Signal stub with active rights character to quit dropping out of RR mode
         UnloadUserInterfaceServers = -4,  // User Interface servers are being unloaded.
         LibraryUnload = -3,  // The MDL program or message server is being unloaded as a result
                              //        of a call to mdlSystem_unloadMdlProgram.
         Shutdown = -2,  // The MDL program or message server is being unloaded because
                              //        MicroStation is shutting down.
         Fatal = -1,  // The MDL program or message server is being unloaded as a
                              //        response to an error.
         Command = 1,  // The MDL program or message server is being unloaded as a
                              //        response to the unload command.
         ExitBySelf = 2,  // The MDL program or message server is exiting
                              //        via mdlSystem_exit for any reason but the unload command.
         ExitByOtherApp = 3,  // The MDL program is being unloaded as a result of another
                              //        application receiving the unload message.
         Exception = 4,  // This app is an MdlApp and it has caused a CPP exception
      } // of enum UnloadReasons

      public delegate void UnloadedEventHandler ( AddIn sender, UnloadedEventArgs eventArgs);
      public delegate void UnloadingEventHandler ( AddIn sender, UnloadingEventArgs eventArgs);

      public delegate void ViewGroupCacheChangeEventHandler (AddIn sender, ViewGroupCacheChangeEventArgs eventArgs);
      public delegate void ViewGroupChangeEventHandler (AddIn sender, ViewGroupChangeEventArgs eventArgs);

      public delegate void XAttributeChangedEventHandler (AddIn sender, XAttributeChangedEventArgs eventArgs);

      public partial class XAttributeUndoRedoEventArgs : EventArgs
      {
         Bentley.DgnPlatformNET.Elements.XAttribute m_xInstance;
         unsafe Bentley.DgnPlatform.XAttributeHandle* m_xAttributeHandle;
         private bool m_infoValid;
         private ChangeTrackInfo m_info;

         public ChangeTrackKind Change;
         public bool IsUndo;
         public ChangeTrackSource Source;
      } // of XAttributeUndoRedoEventArgs

      public delegate void XAttributeUndoRedoEventHandler (AddIn sender, XAttributeUndoRedoEventArgs eventArgs);
      #endregion delegate
   } // of class AddIn
}
