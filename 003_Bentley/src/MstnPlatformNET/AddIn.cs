/*
 * Wraps a native application descriptor in a managed base class that every add-in derives from.
 * Construction stores the descriptor, creates the handler set and native hooks, and loads the
 * command table. It then registers an unload hook unless the task identity equals SystemTaskId.
 * The task identity is read lazily from the descriptor and keys the static type and receiver
 * tables, the application-class getter and setter, and the unload calls. Each native callback
 * enters a private generate method, which turns raw pointers and codes into a nested argument
 * object and passes it to a raise method that fires through the shared handler set. Unloading
 * first consults Unloading subscribers, then fires Unloaded and disposes the lifetime collection,
 * the instance and the handler set, in that order.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Bentley.Interop;
using Bentley.Internal.MstnPlatformNET;

namespace Bentley.MstnPlatformNET
{
	/// <summary>
	/// Base class of every managed add-in loaded by the host application.
	/// </summary>
	public abstract unsafe partial class AddIn : MarshalByRefObject, Bentley.ResourceManagement.IMatchLifetime, IMdlAttributes
	{
		/// <summary>
		/// Native descriptor handed to the constructor. MdlTaskId, the hooks, LoadAddIn and
		/// GetMdlDescriptor all read it. Nothing in this class frees it, so its lifetime belongs to
		/// the host.
		/// </summary>
		private global::mdlDesc* m_mdlDesc;
		/// <summary>
		/// Copied from the static s_maFileFqn during Initialize and read only through the private
		/// MaFileFqn property.
		/// </summary>
		private string m_maFileFqn;
		private Bentley.Internal.MstnPlatformNET.Hooks m_hooks;
		/// <summary>
		/// Stays null until Disposables is first read. OnUnloaded checks for null before disposing
		/// it, so an add-in that never asks for it pays nothing.
		/// </summary>
		private Bentley.ResourceManagement.LifetimeCollection m_lifetimeCollection;
		/// <summary>
		/// Cached task identity, null until the first read of MdlTaskId. After that read it never
		/// changes for the life of the instance.
		/// </summary>
		private string m_mdlTaskId;
		/// <summary>
		/// Cached per-type temporary folder path, built on the first read of LocalUserTempPath.
		/// </summary>
		private string m_LocalUserTempPath;
		/// <summary>
		/// Becomes true after the first ApplicationType read, so the attribute's class is applied
		/// at most once per instance.
		/// </summary>
		private bool m_firstCallToApplicationTypeGetterCompleted;
		/// <summary>
		/// Static map from task identity to add-in type, shared by every instance in the
		/// application domain. It stays null until set_AddInTypeToInstance first stores an entry.
		/// </summary>
		private static Hashtable s_AddInTypesDict;
		/// <summary>
		/// Static map from task identity to a one-shot receiver callback.
		/// SetAddInInstanceInLauncher invokes the callback for this instance and then removes the
		/// entry.
		/// </summary>
		private static Hashtable s_AddInReceiverDict;
		/// <summary>
		/// Holds every subscriber list for this instance. OnUnloaded disposes it and sets it to
		/// null, so events must not be subscribed or raised after unloading.
		/// </summary>
		private EventHandlerSet m_eventSet;
		/// <summary>
		/// Each delegate field from here on is the first argument the matching raise method passes
		/// to m_eventSet.Fire. That is the same position where the Unloading and Unloaded events
		/// pass their static key objects.
		/// </summary>
		private MdlReloadProgramDelegate m_OnReloadGeneratorDelegate;
		private MdlUnloadProgramDelegate m_OnUnloadGeneratorDelegate;
		private MdlUnloadAnyProgramDelegate m_OnUnloadAnyAppGeneratorDelegate;
		private MdlChildTerminatedDelegate m_OnChildTerminatedGeneratorDelegate;
		private SimpleDelegate m_OnExitDesignFileStateGeneratorDelegate;
		private MdlCompressDesignFileDelegate m_OnCompressDesignFileGeneratorDelegate;
		private MdlBeforeNewDesignFileDelegate m_OnBeforeNewDesignFileGeneratorDelegate;
		private MdlNewDesignFileDelegate m_OnNewDesignFileGeneratorDelegate;
		private DgnCacheUnloadingDelegateUnsafe m_OnDgnCacheUnloadingGeneratorDelegate;
		private FileSaveDelegateUnsafe m_OnFileSaveGeneratorDelegate;
		private FileSaveAsDelegateUnsafe m_OnFileSaveAsGeneratorDelegate;
		private UndoRedoFinishedDelegate m_OnUndoRedoFinishedGeneratorDelegate;
		private ElementChangedDelegateUnsafe m_OnElementChangedGeneratorDelegate;
		private ElementUndoRedoDelegateUnsafe m_OnElementUndoRedoGeneratorDelegate;
		private XAttributeChangedDelegateUnsafe m_OnXAttributeChangedGeneratorDelegate;
		private XAttributeUndoRedoDelegateUnsafe m_OnXAttributeUndoRedoGeneratorDelegate;
		private SelectCmdFilterDelegateUnsafe m_OnSelectionChangedGeneratorDelegate;
		private MdlReferenceAttachedDelegate m_OnReferenceAttachedGeneratorDelegate;
		private MdlReferenceDetachedDelegate m_OnReferenceDetachedGeneratorDelegate;
		private MdlReferenceModifiedDelegate m_OnReferenceModifiedGeneratorDelegate;
		/// <summary>
		/// Reset to zero by the constructor and overwritten by ReportException with the most recent
		/// code. Only the latest code is kept.
		/// </summary>
		private uint g_dwLastExceptionCode;
		private MdlModelChangedDelegate m_OnModelChangedGeneratorDelegate;
		private MdlLevelChangeDelegate m_onLevelChangeGeneratorDelegate;
		private MdlMessageCenterWriteDelegate m_OnMessageCenterWriteGeneratorDelegate;
		private MdlCmdWindowOpenDelegate m_OnCmdWindowOpenDelegate;
		private MdlViewGroupChangeDelegate m_OnViewGroupChangeDelegate;
		private MdlViewGroupCacheChangeDelegate m_OnViewGroupCacheChangeDelegate;
		private MdlAcsOperationDelegate m_OnAcsOperationDelegate;
		private MdlSelectedViewChangedDelegate m_OnSelectedViewChangedDelegate;
		private MdlActiveParamChangedDelegate m_OnActiveParamChangedGeneratorDelegate;
		private MdlActiveLockChangedDelegate m_OnActiveLockChangedGeneratorDelegate;
		private MdlLevelFilterChangedDelegate m_OnLevelFilterChangedGeneratorDelegate;
		private MdlLevelMaskPostChangeDelegate m_OnLevelMaskPostChangeGeneratorDelegate;
		private MdlColorMapChangedDelegate m_OnColorMapChangedGeneratorDelegate;
		private MdlCellLibraryChangedDelegate m_OnCellLibraryChangedDelegate;

		/// <summary>
		/// Identity that Initialize compares against with an ordinal comparison. An add-in whose
		/// task identity matches it exactly gets no unload hook. The field is public and mutable,
		/// so a change affects only instances built afterwards.
		/// </summary>
		public static string SystemTaskId = "USTN";
		/// <summary>
		/// Whatever value this holds at construction is copied into the new instance's m_maFileFqn.
		/// </summary>
		private static string s_maFileFqn = null;
		/// <summary>
		/// Each key is a distinct object compared by identity. Unloading and Unloaded handlers
		/// therefore stay in separate lists inside the one handler set.
		/// </summary>
		private static object s_UnloadingEventKey = new object();
		private static object s_UnloadedEventKey = new object();

		/// <summary>
		/// Derived add-ins supply this. Nothing in this class calls it, and the meaning of the
		/// returned integer is left to whoever does.
		/// </summary>
		protected abstract int Run(string[] commandLine);

		public virtual string MdlTaskId
		{
			get
			{
				// The native call returns a character pointer, which is copied into a managed
				// string once. Later reads never touch native memory again.
				if (null == m_mdlTaskId)
				{
					m_mdlTaskId = new string(global::Module1.mdlSystem_getMdlTaskID(m_mdlDesc));
				}
				// Keeps the instance reachable until after the descriptor has been used. Otherwise
				// a finalizer could run while the raw pointer read from a field is still in use.
				// The same call recurs after most native or handler-set accesses in this class.
				GC.KeepAlive(this);
				return m_mdlTaskId;
			}
		}

		/// <summary>
		/// Wraps the raw descriptor address in an IntPtr without copying anything or passing
		/// ownership.
		/// </summary>
		public virtual IntPtr GetMdlDescriptor()
		{
			IntPtr descriptor = new IntPtr((void*)m_mdlDesc);
			GC.KeepAlive(this);
			return descriptor;
		}

		/// <summary>
		/// Lazily created. Anything added here is disposed in OnUnloaded, right after the Unloaded
		/// handlers have run.
		/// </summary>
		public virtual Bentley.ResourceManagement.LifetimeCollection Disposables
		{
			get
			{
				if (null == m_lifetimeCollection)
				{
					m_lifetimeCollection = new Bentley.ResourceManagement.LifetimeCollection();
				}
				return m_lifetimeCollection;
			}
		}

		/// <summary>
		/// The descriptor must be stored before MdlTaskId is read, because that getter passes
		/// m_mdlDesc to native code. The hooks are also built from the stored pointer.
		/// </summary>
		private void Initialize(IntPtr mdlDescriptor)
		{
			m_maFileFqn = s_maFileFqn;
			m_mdlDesc = (global::mdlDesc*)mdlDescriptor.ToPointer();
			m_eventSet = new EventHandlerSet();
			m_hooks = new Bentley.Internal.MstnPlatformNET.Hooks(m_mdlDesc);
			LoadCommandTable();
			string systemTaskId = SystemTaskId;
			string taskId = MdlTaskId;
			// CompareOrdinal returns zero only on an exact character match. For example, a task
			// identity equal to SystemTaskId skips the hook, while a differently cased one such as
			// the lower-case form does not. A null identity also compares unequal, so it gets the
			// hook.
			if (0 != string.CompareOrdinal(taskId, systemTaskId))
			{
				SetUnloadHook();
			}
		}

		/// <summary>
		/// Clears the last exception code before initialization, so any code recorded later comes
		/// from this instance's own run.
		/// </summary>
		protected AddIn(IntPtr mdlDescriptor)
		{
			g_dwLastExceptionCode = 0u;
			Initialize(mdlDescriptor);
		}

		/// <summary>
		/// Returns null for a null attribute instead of throwing, so callers can pass the result of
		/// an attribute lookup directly.
		/// </summary>
		public static string GetMdlTaskID(AddInAttribute addInAttribute)
		{
			if (null == addInAttribute)
			{
				return null;
			}
			return addInAttribute.MdlTaskID;
		}

		private string MaFileFqn
		{
			get
			{
				return m_maFileFqn;
			}
		}

		/// <summary>
		/// Runs inside the temporary domain, where it reads the path stored under the "FileName"
		/// key by LoadUnattachedCommandTable. The assembly is loaded reflection-only, so its code
		/// cannot execute, and its command table is read with two zero arguments.
		/// ReflectionOnlyLoad resolves by full assembly name rather than by path, so the assembly
		/// must be findable through that domain's probing. Every exception is swallowed, so a bad
		/// path or unreadable file simply yields no table.
		/// </summary>
		private static void LoadUnattachedCommandTableInTempDomain()
		{
			string fileName = AppDomain.CurrentDomain.GetData("FileName") as string;
			if (null != fileName)
			{
				try
				{
					AssemblyName assemblyName = AssemblyName.GetAssemblyName(fileName);
					if (null != assemblyName)
					{
						System.Reflection.Assembly assembly = System.Reflection.Assembly.ReflectionOnlyLoad(assemblyName.FullName);
						if (null != assembly)
						{
							ReadCommandTable(assembly, 0L, 0L);
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Builds a throwaway domain so the reflection-only load never stays in the current domain,
		/// then unloads it to release the assembly. The callback is static because it executes in
		/// the other domain, where no AddIn instance exists. Exceptions inside the callback are
		/// swallowed there, so control always reaches the Unload call.
		/// </summary>
		public static void LoadUnattachedCommandTable(string fileName)
		{
			AppDomain tempDomain = AppDomain.CreateDomain("FindCommandTable");
			tempDomain.SetData("FileName", fileName);
			tempDomain.DoCallBack(new CrossAppDomainDelegate(LoadUnattachedCommandTableInTempDomain));
			AppDomain.Unload(tempDomain);
		}

		/// <summary>
		/// GetType returns the runtime type, so this is the derived add-in's own assembly rather
		/// than the assembly declaring this base class.
		/// </summary>
		internal System.Reflection.Assembly Assembly
		{
			get
			{
				System.Reflection.Assembly assembly = GetType().Assembly;
				GC.KeepAlive(this);
				return assembly;
			}
		}

		/// <summary>
		/// Folder named after the full type name under the local user temporary path. For example,
		/// a type Sample.MyAddIn maps to that temporary path plus the segment Sample.MyAddIn. The
		/// folder is created on first read if it does not exist, and the path is cached for later
		/// reads.
		/// </summary>
		private string LocalUserTempPath
		{
			get
			{
				if (null == m_LocalUserTempPath)
				{
					string typeName = GetType().FullName;
					string path = Path.Combine(Bentley.General.Switchboard.StandardFileLocations.LocalUserTemporaryPath, typeName);
					m_LocalUserTempPath = path;
					if (!Directory.Exists(path))
					{
						Directory.CreateDirectory(m_LocalUserTempPath);
					}
				}
				GC.KeepAlive(this);
				return m_LocalUserTempPath;
			}
		}

		internal global::mdlDesc* MdlDescriptor
		{
			get
			{
				return m_mdlDesc;
			}
		}

		/// <summary>
		/// Returns true only when the attribute is present and marks its application type as
		/// specified. The out value is always assigned, falling back to User when the type carries
		/// no attribute.
		/// </summary>
		internal static bool GetApplicationTypeFromAddInType(out MdlApplicationType outputType, Type addInType)
		{
			AddInAttribute attribute = (AddInAttribute)Attribute.GetCustomAttribute(addInType, typeof(AddInAttribute));
			bool specified;
			if (null != attribute)
			{
				outputType = attribute.ApplicationType;
				specified = attribute.ApplicationTypeSpecified;
			}
			else
			{
				outputType = MdlApplicationType.User;
				specified = false;
			}
			return specified;
		}

		public MdlApplicationType ApplicationType
		{
			// Stores the class with the native host, keyed by task identity. The ScopedString
			// keeps the native string alive only for the duration of the call.
			set
			{
				using (ScopedString taskId = new ScopedString(MdlTaskId))
				{
					global::Module1.mdlSystem_setMdlAppClass(taskId.Uni(), (global::MdlApplicationClass)value);
				}
				GC.KeepAlive(this);
			}
			get
			{
				MdlApplicationType result;
				using (ScopedString taskId = new ScopedString(MdlTaskId))
				{
					// The first read applies the attribute's class through the setter, but only
					// when the attribute marks it as specified. The flag is set even when nothing
					// was applied, so later reads never look at the attribute again. A class
					// stored through the setter before that first read is replaced on that read
					// when the attribute specifies one.
					if (!m_firstCallToApplicationTypeGetterCompleted)
					{
						MdlApplicationType attributeType = MdlApplicationType.User;
						if (GetApplicationTypeFromAddInType(out attributeType, GetType()))
						{
							ApplicationType = attributeType;
						}
						m_firstCallToApplicationTypeGetterCompleted = true;
					}
					// The getter reads the current class by passing -1 to the same native call the
					// setter uses, then returns what that call answers.
					result = (MdlApplicationType)global::Module1.mdlSystem_setMdlAppClass(taskId.Uni(), (global::MdlApplicationClass)(-1));
				}
				GC.KeepAlive(this);
				return result;
			}
		}

		internal Bentley.Internal.MstnPlatformNET.Hooks Hooks
		{
			get
			{
				return m_hooks;
			}
		}

		public static AddIn FindAddInByTaskId(string taskId)
		{
			return global::Module1.FindAddInByTaskId(taskId);
		}

		public static void DeactivateExceptionHandler()
		{
			// CoreHook is static, so switching the handler off here affects every add-in in the
			// application domain, not just one instance.
			CoreHook.IsExceptionHandlerOn = false;
		}

		public static void ActivateExceptionHandler()
		{
			CoreHook.IsExceptionHandlerOn = true;
		}

		/// <summary>
		/// Returns null for an identity that was never registered, since the Hashtable indexer
		/// yields null for an absent key. It requires that set_AddInTypeToInstance has already run
		/// at least once, because that method creates the table.
		/// </summary>
		private static Type get_AddInTypeToInstance(string taskID)
		{
			return (Type)s_AddInTypesDict[taskID];
		}

		/// <summary>
		/// A second registration under the same identity replaces the first; the table keeps one
		/// type per task identity.
		/// </summary>
		internal static void set_AddInTypeToInstance(string taskID, Type addInType)
		{
			if (null == s_AddInTypesDict)
			{
				s_AddInTypesDict = new Hashtable(2);
			}
			s_AddInTypesDict[taskID] = addInType;
		}

		/// <summary>
		/// Same lazy creation and replacement rule as the type table, applied to receiver
		/// callbacks.
		/// </summary>
		internal static void set_AddInReceiverDelegate(string taskID, ReceiverDelegate ard)
		{
			if (null == s_AddInReceiverDict)
			{
				s_AddInReceiverDict = new Hashtable(2);
			}
			s_AddInReceiverDict[taskID] = ard;
		}

		/// <summary>
		/// Hands this instance to the receiver registered under its task identity, then removes the
		/// entry so the callback fires only once. A receiver must already be registered for this
		/// identity before the call.
		/// </summary>
		private void SetAddInInstanceInLauncher()
		{
			string taskId = MdlTaskId;
			((ReceiverDelegate)s_AddInReceiverDict[taskId]).Invoke(this);
			s_AddInReceiverDict.Remove(taskId);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Both strings are marshalled only for the duration of the native call. Zero is passed for
		/// the message option, and the native status is returned unchanged.
		/// </summary>
		public static int LoadApplicationListByConfigVar(string cfgVarName, string firstArg, MdlApplicationType appType)
		{
			int status;
			using (ScopedString cfgVar = new ScopedString(cfgVarName))
			{
				using (ScopedString argument = new ScopedString(firstArg))
				{
					char* argumentP = argument.Uni();
					status = global::Module1.mdlSystem_loadApplicationListByCfgExt(cfgVar.Uni(), argumentP, (global::MdlApplicationClass)appType, (global::MdlLoadMessages)0);
				}
			}
			return status;
		}

		/// <summary>
		/// Joins the two parts with a comma and keeps the domain in second position. Worked cases:
		/// ("T", "D") gives "T,D"; (null, "D") gives ",D"; ("T", null) gives a copy of "T"; and
		/// (null, null) gives null.
		/// </summary>
		private static string ConcatenateTaskIDAndAppDomain(string taskIdP, string appDomainP)
		{
			string result = null;
			if (null == taskIdP)
			{
				if (null != appDomainP)
				{
					result = string.Concat(",", appDomainP);
				}
			}
			else if (null == appDomainP)
			{
				result = string.Copy(taskIdP);
			}
			else
			{
				result = string.Concat(taskIdP, ",", appDomainP);
			}
			return result;
		}

		/// <summary>
		/// Loads another add-in with this add-in's descriptor as its parent. By contrast,
		/// LoadLibraryAddIn passes the host's own descriptor.
		/// </summary>
		public int LoadAddIn(string pathP, string taskIdP, string appDomainP, string pArgument)
		{
			int status = LoadAddInByParent(pathP, taskIdP, appDomainP, pArgument, MdlDescriptor);
			GC.KeepAlive(this);
			return status;
		}

		/// <summary>
		/// Shortcut that passes a null application domain to the four-argument overload.
		/// </summary>
		public int LoadAddIn(string pathP, string taskIdP, string pArgument)
		{
			return LoadAddIn(pathP, taskIdP, (string)null, pArgument);
		}

		/// <summary>
		/// Static form that uses the host's own descriptor as the parent, so no AddIn instance is
		/// needed.
		/// </summary>
		public static int LoadLibraryAddIn(string pathP, string taskIdP, string appDomainP, string pArgument)
		{
			return LoadAddInByParent(pathP, taskIdP, appDomainP, pArgument, global::Module1.mdlSystem_getUstnMdlDesc());
		}

		public static int LoadLibraryAddIn(string pathP, string taskIdP, string pArgument)
		{
			return LoadLibraryAddIn(pathP, taskIdP, (string)null, pArgument);
		}

		/// <summary>
		/// Resolves the task identity from the instance, so the argument must not be null.
		/// </summary>
		public static int UnloadAddIn(AddIn addIn)
		{
			return UnloadAddIn(addIn.MdlTaskId);
		}

		/// <summary>
		/// Asks the host to unload the program with this task identity and returns the native
		/// status unchanged.
		/// </summary>
		public static int UnloadAddIn(string taskId)
		{
			int status;
			using (ScopedString taskIdString = new ScopedString(taskId))
			{
				status = global::Module1.mdlSystem_unloadMdlProgram(taskIdString.Uni());
			}
			return status;
		}

		/// <summary>
		/// Packs the native argument count and argument array into ReloadEventArgs before firing.
		/// </summary>
		private void generateReloadEvent(int argc, char** argv)
		{
			ReloadEventArgs eventArgs = new ReloadEventArgs(argc, argv);
			raise_ReloadEvent(this, eventArgs);
		}

		private void raise_ReloadEvent(AddIn sender, ReloadEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnReloadGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Unloaded handlers run first, while the handler set and disposables are still live. The
		/// lifetime collection is disposed next, then the instance itself if it implements
		/// IDisposable, and finally the handler set, which is set to null. An override should call
		/// the base method to keep this order.
		/// </summary>
		protected virtual void OnUnloaded(UnloadedEventArgs eventArgs)
		{
			raise_UnloadedEvent(this, eventArgs);
			Bentley.ResourceManagement.LifetimeCollection lifetimeCollection = m_lifetimeCollection;
			if (null != lifetimeCollection)
			{
				((IDisposable)lifetimeCollection).Dispose();
			}
			IDisposable disposable = this as IDisposable;
			if (null != disposable)
			{
				disposable.Dispose();
			}
			EventHandlerSet eventSet = m_eventSet;
			if (null != eventSet)
			{
				((IDisposable)eventSet).Dispose();
				m_eventSet = null;
			}
		}

		public event UnloadedEventHandler UnloadedEvent
		{
			add
			{
				// Handlers are filed under the static Unloaded key, which keeps them apart from
				// the Unloading list.
				m_eventSet.AddHandler(s_UnloadedEventKey, value);
				GC.KeepAlive(this);
			}
			remove
			{
				m_eventSet.RemoveHandler(s_UnloadedEventKey, value);
				GC.KeepAlive(this);
			}
		}

		private void raise_UnloadedEvent(AddIn sender, UnloadedEventArgs eventArgs)
		{
			m_eventSet.Fire(s_UnloadedEventKey, sender, eventArgs);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Negative reasons, from Fatal (-1) down to AppDomainUnloading (-6), skip OnUnloading and
		/// go straight to OnUnloaded. Reasons of zero or more consult OnUnloading first, using the
		/// same args object for both steps. The method returns true only on abort, and in that case
		/// OnUnloaded is not called and nothing is disposed.
		/// </summary>
		private bool generateUnloadEvents(global::UnloadProgramReason eventType)
		{
			UnloadingEventArgs eventArgs = new UnloadingEventArgs((UnloadReasons)eventType);
			if ((int)eventType >= 0)
			{
				OnUnloading(eventArgs);
				// The args begin at UnloadProceed, and the base OnUnloading fires handlers only at
				// UnloadProceed. For example, with reason Command (1) and a handler setting
				// UnloadAbort, this branch returns true and OnUnloaded is skipped.
				if (UnloadingEventArgs.Response.UnloadAbort == eventArgs.ResponseCode)
				{
					return true;
				}
			}
			OnUnloaded(eventArgs);
			return false;
		}

		/// <summary>
		/// Handlers run only when the shared args already carry UnloadProceed. An override that
		/// wants subscribers consulted must set that code before calling the base method.
		/// </summary>
		protected virtual void OnUnloading(UnloadingEventArgs eventArgs)
		{
			if (UnloadingEventArgs.Response.UnloadProceed == eventArgs.ResponseCode)
			{
				raise_UnloadingEvent(this, eventArgs);
			}
		}

		public event UnloadingEventHandler UnloadingEvent
		{
			add
			{
				m_eventSet.AddHandler(s_UnloadingEventKey, value);
				GC.KeepAlive(this);
			}
			remove
			{
				m_eventSet.RemoveHandler(s_UnloadingEventKey, value);
				GC.KeepAlive(this);
			}
		}

		private void raise_UnloadingEvent(AddIn sender, UnloadingEventArgs eventArgs)
		{
			// The predicate reports whether the shared args now carry UnloadAbort. This lets one
			// handler's answer decide for the whole chain.
			EventHandlerSet.CutPredicate cut = new EventHandlerSet.CutPredicate(UnloadingEventCut);
			m_eventSet.Fire(s_UnloadingEventKey, sender, eventArgs, cut);
			GC.KeepAlive(this);
		}

		private bool UnloadingEventCut(object sender, System.EventArgs eventArgs)
		{
			UnloadingEventArgs unloadingArgs = (UnloadingEventArgs)eventArgs;
			return UnloadingEventArgs.Response.UnloadAbort == unloadingArgs.ResponseCode;
		}

		/// <summary>
		/// The exit reason is cast straight to UnloadReasons, and the native task-identity buffer
		/// is copied into a managed string for handlers to keep.
		/// </summary>
		private void generateUnloadAnyAppEvent(global::mdlDesc* unloadedApp, short exitReason, char* taskIdP, [MarshalAs(UnmanagedType.U1)] bool keepStub)
		{
			UnloadAnyAppEventArgs eventArgs = new UnloadAnyAppEventArgs((UnloadReasons)exitReason, new string(taskIdP));
			raise_UnloadAnyAppEvent(this, eventArgs);
		}

		private void raise_UnloadAnyAppEvent(AddIn sender, UnloadAnyAppEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnUnloadAnyAppGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateChildTerminatedEvent(global::MdlChildTerminated* childTerminatedP)
		{
			ChildTerminatedEventArgs eventArgs = new ChildTerminatedEventArgs(childTerminatedP);
			raise_ChildTerminatedEvent(this, eventArgs);
		}

		private void raise_ChildTerminatedEvent(AddIn sender, ChildTerminatedEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnChildTerminatedGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateExitDesignFileStateEvent()
		{
			// Passes the shared System.EventArgs.Empty instance, since this notification carries
			// no data.
			raise_ExitDesignFileStateEvent(this, System.EventArgs.Empty);
		}

		private void raise_ExitDesignFileStateEvent(AddIn sender, System.EventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnExitDesignFileStateGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The args begin at CompressionProceed with no message. After the handlers run, a message
		/// is copied back into the host's buffer only for the before-compress phase; 256 is passed
		/// as the buffer size. The response is returned as an integer, so 0 means proceed and 1
		/// means abort.
		/// </summary>
		private int generateCompressDesignFileEvent(char* outErrMsgP, global::CompressType @when)
		{
			CompressDesignFileEventArgs eventArgs = new CompressDesignFileEventArgs(outErrMsgP, @when);
			raise_CompressDesignFileEvent(this, eventArgs);
			if (null != eventArgs.ReturnErrorMsg && eventArgs.WhenCode == CompressDesignFileEventArgs.When.BeforeDesignFileCompress)
			{
				using (ScopedString errorMsg = new ScopedString(eventArgs.ReturnErrorMsg))
				{
					char* errorMsgP = errorMsg.Uni();
					global::Module1.CopyWideString(outErrMsgP, 256ul, errorMsgP, ulong.MaxValue);
				}
			}
			GC.KeepAlive(this);
			return (int)eventArgs.ResponseCode;
		}

		private void raise_CompressDesignFileEvent(AddIn sender, CompressDesignFileEventArgs eventArgs)
		{
			// Handlers can stop the chain by setting CompressionAbort; the predicate below checks
			// exactly that code.
			EventHandlerSet.CutPredicate cut = new EventHandlerSet.CutPredicate(CompressDesignFileEventCut);
			m_eventSet.Fire(m_OnCompressDesignFileGeneratorDelegate, sender, eventArgs, cut);
			GC.KeepAlive(this);
		}

		private bool CompressDesignFileEventCut(object sender, System.EventArgs eventArgs)
		{
			CompressDesignFileEventArgs compressArgs = (CompressDesignFileEventArgs)eventArgs;
			return CompressDesignFileEventArgs.Response.CompressionAbort == compressArgs.ResponseCode;
		}

		/// <summary>
		/// The host's file name buffer is copied into a managed string inside the args constructor.
		/// </summary>
		private void generateBeforeNewDesignFileEvent(char* filename)
		{
			BeforeNewDesignFileEventArgs eventArgs = new BeforeNewDesignFileEventArgs(filename);
			raise_BeforeNewDesignFileEvent(this, eventArgs);
		}

		private void raise_BeforeNewDesignFileEvent(AddIn sender, BeforeNewDesignFileEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnBeforeNewDesignFileGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The native reason travels as an integer into When. A value of 0 means
		/// BeforeDesignFileClose and 1 means AfterDesignFileOpen, so the native numbering must
		/// match.
		/// </summary>
		private void generateNewDesignFileEvent(char* filenameP, global::NewDesignFileReason @when)
		{
			NewDesignFileEventArgs eventArgs = new NewDesignFileEventArgs(filenameP, (int)@when);
			raise_NewDesignFileEvent(this, eventArgs);
		}

		private void raise_NewDesignFileEvent(AddIn sender, NewDesignFileEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnNewDesignFileGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateDgnCacheUnloadingEvent(Bentley.DgnPlatform.DgnModel* dgnCache)
		{
			// Handlers receive the raw model address as an IntPtr; no managed wrapper is built
			// here.
			DgnCacheUnloadingEventArgs eventArgs = new DgnCacheUnloadingEventArgs(new IntPtr((void*)dgnCache));
			raise_DgnCacheUnloadingEvent(this, eventArgs);
		}

		private void raise_DgnCacheUnloadingEvent(AddIn sender, DgnCacheUnloadingEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnDgnCacheUnloadingGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateFileSaveEvent(Bentley.DgnPlatform.ProcessChangesWhen @when, Bentley.DgnPlatform.DgnFileChanges changesFlag, Bentley.DgnPlatform.DgnSaveReason reason, double timestamp, Bentley.DgnPlatform.DgnFile* fileP)
		{
			// The args also record the session's master file name, read when the args are
			// constructed.
			FileSaveEventArgs eventArgs = new FileSaveEventArgs(@when, changesFlag, reason, timestamp);
			raise_FileSaveEvent(this, eventArgs);
		}

		private void raise_FileSaveEvent(AddIn sender, FileSaveEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnFileSaveGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateFileSaveAsEvent([MarshalAs(UnmanagedType.U1)] bool @when, char* filenameP)
		{
			// The boolean becomes 0 or 1 for When: false maps to BeforeSaveAsFileCreated and true
			// to AfterSaveAsFileCreated.
			FileSaveAsEventArgs eventArgs = new FileSaveAsEventArgs(filenameP, @when ? 1 : 0);
			raise_FileSaveAsEvent(this, eventArgs);
		}

		private void raise_FileSaveAsEvent(AddIn sender, FileSaveAsEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnFileSaveAsGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateUndoRedoFinishedEvent([MarshalAs(UnmanagedType.U1)] bool isUndo)
		{
			UndoRedoFinishedEventArgs eventArgs = new UndoRedoFinishedEventArgs(isUndo);
			raise_UndoRedoFinishedEvent(this, eventArgs);
		}

		private void raise_UndoRedoFinishedEvent(AddIn sender, UndoRedoFinishedEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnUndoRedoFinishedGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void raise_ElementChangedEvent(AddIn sender, ElementChangedEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnElementChangedGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void raise_ElementUndoRedoEvent(AddIn sender, ElementUndoRedoEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnElementUndoRedoGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void raise_XAttributeChangedEvent(AddIn sender, XAttributeChangedEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnXAttributeChangedGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateXAttributeUndoRedoEvent(Bentley.DgnPlatform.XAttributeHandle* xAttr, Bentley.DgnPlatform.ChangeTrackAction action, [MarshalAs(UnmanagedType.U1)] bool isUndo, Bentley.DgnPlatform.ChangeTrackInfo* info, Bentley.DgnPlatform.ChangeTrackSource source)
		{
			// The native action and source are cast directly to ChangeTrackKind and
			// ChangeTrackSource, so those enums must keep the native numbers.
			XAttributeUndoRedoEventArgs eventArgs = new XAttributeUndoRedoEventArgs(xAttr, (ChangeTrackKind)action, isUndo, info, (ChangeTrackSource)source);
			raise_XAttributeUndoRedoEvent(this, eventArgs);
		}

		private void raise_XAttributeUndoRedoEvent(AddIn sender, XAttributeUndoRedoEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnXAttributeUndoRedoGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The action pointer is read as a raw int and cast to ActionKind; for example, a native 6
		/// becomes SetEmpty. After the handlers run, the response is returned as an integer: 0
		/// means proceed and 1 means abort.
		/// </summary>
		private int generateSelectionChangedEvent(Bentley.DgnPlatform.SelectionSetAction* actionP, uint filePos, Bentley.DgnPlatform.DgnModelRef* modelRef)
		{
			SelectionChangedEventArgs eventArgs = new SelectionChangedEventArgs((SelectionChangedEventArgs.ActionKind)(*(int*)actionP), filePos, modelRef);
			raise_SelectionChangedEvent(this, eventArgs);
			return (int)eventArgs.ResponseCode;
		}

		private void raise_SelectionChangedEvent(AddIn sender, SelectionChangedEventArgs eventArgs)
		{
			EventHandlerSet.CutPredicate cut = new EventHandlerSet.CutPredicate(SelectionChangedEventCut);
			m_eventSet.Fire(m_OnSelectionChangedGeneratorDelegate, sender, eventArgs, cut);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns true once a handler has set SelectAbort on the shared args.
		/// </summary>
		private bool SelectionChangedEventCut(object sender, System.EventArgs eventArgs)
		{
			SelectionChangedEventArgs selectionArgs = (SelectionChangedEventArgs)eventArgs;
			return SelectionChangedEventArgs.Response.SelectAbort == selectionArgs.ResponseCode;
		}

		private void generateReferenceAttachedEvent(Bentley.DgnPlatform.DgnModelRef* modelRefIn, Bentley.DgnPlatform.DgnAttachmentAttachedReason attachCauseIn)
		{
			// The native attach reason is cast directly to AttachCause, so the values must line
			// up.
			ReferenceAttachedEventArgs eventArgs = new ReferenceAttachedEventArgs(modelRefIn, (ReferenceAttachedEventArgs.AttachCause)attachCauseIn);
			raise_ReferenceAttachedEvent(this, eventArgs);
		}

		private void raise_ReferenceAttachedEvent(AddIn senderIn, ReferenceAttachedEventArgs eventArgsIn)
		{
			m_eventSet.Fire(m_OnReferenceAttachedGeneratorDelegate, senderIn, eventArgsIn);
			GC.KeepAlive(this);
		}

		private void generateReferenceDetachedEvent(Bentley.DgnPlatform.DgnModelRef* modelRefIn, char* fileNameIn, Bentley.DgnPlatform.DgnAttachmentDetachedReason detachCauseIn)
		{
			// The file name is copied into a managed string, so handlers can keep it after the
			// callback returns.
			ReferenceDetachedEventArgs eventArgs = new ReferenceDetachedEventArgs(modelRefIn, new string(fileNameIn), (ReferenceDetachedEventArgs.DetachCause)detachCauseIn);
			raise_ReferenceDetachedEvent(this, eventArgs);
		}

		private void raise_ReferenceDetachedEvent(AddIn senderIn, ReferenceDetachedEventArgs eventArgsIn)
		{
			m_eventSet.Fire(m_OnReferenceDetachedGeneratorDelegate, senderIn, eventArgsIn);
			GC.KeepAlive(this);
		}

		private void generateReferenceModifiedEvent(Bentley.DgnPlatform.DgnAttachment* oldReferenceFileIn, Bentley.DgnPlatform.DgnAttachment* newReferenceFileIn, Bentley.DgnPlatform.DgnModelRef* modelRefIn, [MarshalAs(UnmanagedType.U1)] bool changesWrittenIn, [MarshalAs(UnmanagedType.U1)] bool isUndo)
		{
			// The args take both attachment pointers, the model reference and the written flag.
			ReferenceModifiedEventArgs eventArgs = new ReferenceModifiedEventArgs(oldReferenceFileIn, newReferenceFileIn, modelRefIn, changesWrittenIn);
			raise_ReferenceModifiedEvent(this, eventArgs);
		}

		private void raise_ReferenceModifiedEvent(AddIn senderIn, ReferenceModifiedEventArgs eventArgsIn)
		{
			m_eventSet.Fire(m_OnReferenceModifiedGeneratorDelegate, senderIn, eventArgsIn);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Records only the exception code, overwriting any earlier one; the exception-information
		/// pointer is not kept.
		/// </summary>
		private void ReportException(uint dwExceptionCode, global::_EXCEPTION_POINTERS* pExceptionInfo)
		{
			g_dwLastExceptionCode = dwExceptionCode;
		}

		/// <summary>
		/// After the handlers run, the managed model-ref wrapper is disposed and cleared, then the
		/// args themselves if they are disposable. Handlers must therefore not keep DgnModelRef
		/// beyond the call. The method always returns 0, whatever the handlers did.
		/// </summary>
		private int generateModelChangedEvent(Bentley.DgnPlatform.DgnModelRef* modelRefIn, global::ModelChangeType changeIn)
		{
			ModelChangedEventArgs eventArgs = new ModelChangedEventArgs(modelRefIn, (ModelChangedEventArgs.ChangeType)changeIn);
			raise_ModelChangedEvent(this, eventArgs);
			eventArgs.ClearDgnModelRef();
			IDisposable disposable = eventArgs as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
			return 0;
		}

		private void raise_LevelChangeEvent(AddIn senderIn, LevelChangeEventArgs eventArgsIn)
		{
			m_eventSet.Fire(m_onLevelChangeGeneratorDelegate, senderIn, eventArgsIn);
			GC.KeepAlive(this);
		}

		private void generateMessageCenterWriteEvent(int messageType, char* pMessage, char* pDetail, int detailMessageAttributes)
		{
			// Message and detail pointers are copied into managed strings by the args constructor.
			MessageCenterWriteEventArgs eventArgs = new MessageCenterWriteEventArgs(messageType, pMessage, pDetail, detailMessageAttributes);
			raise_MessageCenterWriteEvent(this, eventArgs);
		}

		private void raise_MessageCenterWriteEvent(AddIn sender, MessageCenterWriteEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnMessageCenterWriteGeneratorDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateCmdWindowOpenEvent(void* cmdWindow)
		{
			// The window pointer is handed to the args constructor, which stores it as an int.
			CmdWindowOpenEventArgs eventArgs = new CmdWindowOpenEventArgs(cmdWindow);
			raise_CmdWindowOpenEvent(this, eventArgs);
		}

		private void raise_CmdWindowOpenEvent(AddIn sender, CmdWindowOpenEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnCmdWindowOpenDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateViewGroupChangeEvent(Bentley.DgnPlatform.ViewGroup* currentViewGroup, Bentley.DgnPlatform.ViewGroup* newViewGroup, global::VIEWGROUP_ChangeType changeType)
		{
			// The view-group pointers and change type are handed to the args constructor.
			ViewGroupChangeEventArgs eventArgs = new ViewGroupChangeEventArgs(currentViewGroup, newViewGroup, changeType);
			raise_ViewGroupChangeEvent(this, eventArgs);
		}

		private void raise_ViewGroupChangeEvent(AddIn sender, ViewGroupChangeEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnViewGroupChangeDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateViewGroupCacheChangeEvent(char* nameP, char* descriptionP, global::ViewGroupChangeType type)
		{
			// Name and description buffers are copied into managed strings, and the change type is
			// stored as an int.
			ViewGroupCacheChangeEventArgs eventArgs = new ViewGroupCacheChangeEventArgs(nameP, descriptionP, type);
			raise_ViewGroupCacheChangeEvent(this, eventArgs);
		}

		private void raise_ViewGroupCacheChangeEvent(AddIn sender, ViewGroupCacheChangeEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnViewGroupCacheChangeDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateAcsOperationEvent(char* acsNameP, char* acsDescP, Bentley.DgnPlatform.ACSType acsType, global::AcsChangeType opType, Bentley.DgnPlatform.IAuxCoordSys* acs, Bentley.DgnPlatform.ACSEventType eventType)
		{
			// Name and description are copied, the type enums are cast to their managed forms, and
			// the coordinate-system pointer is passed through raw.
			AcsOperationEventArgs eventArgs = new AcsOperationEventArgs(acsNameP, acsDescP, acsType, opType, acs, eventType);
			raise_AcsOperationEvent(this, eventArgs);
		}

		private void raise_AcsOperationEvent(AddIn sender, AcsOperationEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnAcsOperationDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateSelectedViewChangedEvent(int oldViewIndex, int newViewIndex, [MarshalAs(UnmanagedType.U1)] bool fromButtonEvent)
		{
			// Both view indices and the button flag are passed through unchanged.
			SelectedViewChangedEventArgs eventArgs = new SelectedViewChangedEventArgs(oldViewIndex, newViewIndex, fromButtonEvent);
			raise_SelectedViewChangedEvent(this, eventArgs);
		}

		private void raise_SelectedViewChangedEvent(AddIn sender, SelectedViewChangedEventArgs eventArgs)
		{
			m_eventSet.Fire(m_OnSelectedViewChangedDelegate, sender, eventArgs);
			GC.KeepAlive(this);
		}

		private void generateActiveParamChangedEvent(uint activeParam)
		{
			// The unsigned identifier goes through int before ActiveParamId, so a value above
			// int.MaxValue wraps negative. For example, 0xFFFFFFFF becomes -1.
			ActiveParamChangedEventArgs eventArgs = new ActiveParamChangedEventArgs(activeParam);
			raise_ActiveParamChangedEvent(this, eventArgs);
		}

		private void raise_ActiveParamChangedEvent(AddIn sender, ActiveParamChangedEventArgs args)
		{
			m_eventSet.Fire(m_OnActiveParamChangedGeneratorDelegate, sender, args);
			GC.KeepAlive(this);
		}

		private void generateActiveLockChangedEvent(global::LockChanged_Events id)
		{
			// The native lock event is cast directly to LockChangedId.
			ActiveLockChangedEventArgs eventArgs = new ActiveLockChangedEventArgs(id);
			raise_ActiveLockChangedEvent(this, eventArgs);
		}

		private void raise_ActiveLockChangedEvent(AddIn sender, ActiveLockChangedEventArgs args)
		{
			m_eventSet.Fire(m_OnActiveLockChangedGeneratorDelegate, sender, args);
			GC.KeepAlive(this);
		}

		private void generateLevelFilterChangedEvent(char* wFilterName, uint filterId, global::FilterChangeType type)
		{
			// The filter name is copied to a managed string, and the native change type is cast to
			// FilterChangeType.
			LevelFilterChangedEventArgs eventArgs = new LevelFilterChangedEventArgs(new string(wFilterName), filterId, (LevelFilterChangedEventArgs.FilterChangeType)type);
			raise_LevelFilterChangedEvent(this, eventArgs);
		}

		private void raise_LevelFilterChangedEvent(AddIn senderIn, LevelFilterChangedEventArgs eventArgsIn)
		{
			m_eventSet.Fire(m_OnLevelFilterChangedGeneratorDelegate, senderIn, eventArgsIn);
			GC.KeepAlive(this);
		}

		private void generateLevelMaskPostChangeEvent(Bentley.DgnPlatform.DgnModelRef* modelRefIn, uint viewNumber)
		{
			// The unsigned view number is cast to int before being stored.
			LevelMaskPostChangeEventArgs eventArgs = new LevelMaskPostChangeEventArgs(modelRefIn, (int)viewNumber);
			raise_LevelMaskPostChangeEvent(this, eventArgs);
		}

		private void raise_LevelMaskPostChangeEvent(AddIn senderIn, LevelMaskPostChangeEventArgs eventArgsIn)
		{
			m_eventSet.Fire(m_OnLevelMaskPostChangeGeneratorDelegate, senderIn, eventArgsIn);
			GC.KeepAlive(this);
		}

		private void generateColorMapChangedEvent(int screen, byte* colorTable, uint* colorMap, Bentley.DgnPlatform.DgnModelRef* modelRefIn)
		{
			// The args are built from the model reference and wrap it lazily when DgnModelRef is
			// read.
			ColorMapChangedEventArgs eventArgs = new ColorMapChangedEventArgs(modelRefIn);
			raise_ColorMapChangedEvent(this, eventArgs);
		}

		private void raise_ColorMapChangedEvent(AddIn senderIn, ColorMapChangedEventArgs eventArgsIn)
		{
			m_eventSet.Fire(m_OnColorMapChangedGeneratorDelegate, senderIn, eventArgsIn);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Always false, so the predicate never stops delivery; every cell-library handler runs.
		/// </summary>
		private bool CellLibraryChangedEventCut(object sender, System.EventArgs e)
		{
			return false;
		}

		private void raise_CellLibraryChangedEvent(AddIn sender, CellLibraryChangedEventArgs e)
		{
			EventHandlerSet.CutPredicate cut = new EventHandlerSet.CutPredicate(CellLibraryChangedEventCut);
			m_eventSet.Fire(m_OnCellLibraryChangedDelegate, sender, e, cut);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The base args carry only the reason. UnloadingEventArgs extends it, so one object can
		/// serve both the Unloading and Unloaded steps.
		/// </summary>
		public class UnloadedEventArgs : System.EventArgs
		{
			public UnloadReasons UnloadKind;

			public UnloadedEventArgs(UnloadReasons reasonCode)
			{
				UnloadKind = reasonCode;
			}
		}

		public class UnloadingEventArgs : UnloadedEventArgs
		{
			public Response ResponseCode;

			public UnloadingEventArgs(UnloadReasons reasonCode)
				: base(reasonCode)
			{
				// Begins at UnloadProceed, so the base OnUnloading consults its subscribers unless
				// something sets UnloadAbort first.
				ResponseCode = Response.UnloadProceed;
			}

			public enum Response : int
			{
				UnloadProceed = 0,
				UnloadAbort = 1,
			}
		}

		public class UnloadAnyAppEventArgs : System.EventArgs
		{
			public UnloadReasons UnloadKind;
			public string MdlTaskId;

			public UnloadAnyAppEventArgs(UnloadReasons reasonCode, string mdlTaskId)
			{
				UnloadKind = reasonCode;
				MdlTaskId = mdlTaskId;
			}
		}

		/// <summary>
		/// WhenCode comes from the native type cast: 1 means BeforeDesignFileCompress and 2 means
		/// AfterDesignFileCompress. ReturnErrorMsg is copied back to the host only for the first of
		/// these.
		/// </summary>
		public class CompressDesignFileEventArgs : System.EventArgs
		{
			public When WhenCode;
			public Response ResponseCode;
			public string ReturnErrorMsg;
			private char* m_outErrorMsgP;

			internal CompressDesignFileEventArgs(char* outErrMsg, global::CompressType preOrPost)
			{
				ReturnErrorMsg = null;
				WhenCode = (When)preOrPost;
				// Begins at proceed, so compression continues unless some handler sets
				// CompressionAbort.
				ResponseCode = Response.CompressionProceed;
				m_outErrorMsgP = outErrMsg;
			}

			public enum Response : int
			{
				CompressionAbort = 1,
				CompressionProceed = 0,
			}

			public enum When : int
			{
				BeforeDesignFileCompress = 1,
				AfterDesignFileCompress = 2,
			}
		}

		public class BeforeNewDesignFileEventArgs : System.EventArgs
		{
			public string Name;

			public BeforeNewDesignFileEventArgs(char* filenameP)
			{
				Name = new string(filenameP);
			}
		}

		public class NewDesignFileEventArgs : System.EventArgs
		{
			public When WhenCode;
			public string Name;

			public NewDesignFileEventArgs(char* filenameP, int preOrPost)
			{
				Name = new string(filenameP);
				WhenCode = (When)preOrPost;
			}

			public enum When : int
			{
				BeforeDesignFileClose = 0,
				AfterDesignFileOpen = 1,
			}
		}

		public class DgnCacheUnloadingEventArgs : System.EventArgs
		{
			public IntPtr DgnCachePtr;

			internal DgnCacheUnloadingEventArgs(IntPtr dgnCachePtr)
			{
				DgnCachePtr = dgnCachePtr;
			}
		}

		public class FileSaveEventArgs : System.EventArgs
		{
			public When WhenCode;
			public Changes ChangesCode;
			public Reason ReasonCode;
			public double TimeStamp;
			public string MasterFileName;

			internal FileSaveEventArgs(Bentley.DgnPlatform.ProcessChangesWhen @when, Bentley.DgnPlatform.DgnFileChanges changes, Bentley.DgnPlatform.DgnSaveReason reason, double timestamp)
			{
				WhenCode = (When)@when;
				ChangesCode = (Changes)changes;
				ReasonCode = (Reason)reason;
				TimeStamp = timestamp;
				// Reads the session's master file name when the args are built, not when a handler
				// looks at it.
				MasterFileName = Session.Instance.GetMasterFileName();
				GC.KeepAlive(this);
			}

			public enum Changes : int
			{
				Abandon = 0,
				Save = 1,
				FullSave = 2,
			}

			public enum Reason : int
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

			public enum When : int
			{
				BeforeProcessing = 0,
				AfterProcessing = 1,
			}
		}

		public class FileSaveAsEventArgs : System.EventArgs
		{
			public When WhenCode;
			public string DestinationFileName;

			internal FileSaveAsEventArgs(char* filenameP, int preOrPost)
			{
				DestinationFileName = new string(filenameP);
				WhenCode = (When)preOrPost;
			}

			public enum When : int
			{
				BeforeSaveAsFileCreated = 0,
				AfterSaveAsFileCreated = 1,
			}
		}

		public class UndoRedoFinishedEventArgs : System.EventArgs
		{
			public bool IsUndo;

			public UndoRedoFinishedEventArgs([MarshalAs(UnmanagedType.U1)] bool isUndo)
			{
				IsUndo = isUndo;
			}
		}

		/// <summary>
		/// The constructor is private, so other code fills the fields one by one, as
		/// ElementChangedEventArgs does.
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
		/// Holds raw host pointers that are valid only while the host keeps them. Undoable writes
		/// through one of them into host memory.
		/// </summary>
		public class ElementChangedEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatform.MSElementDescr* m_NewMSElementDescrP;
			private Bentley.DgnPlatform.MSElementDescr* m_OldMSElementDescrP;
			private Bentley.DgnPlatformNET.Elements.Element m_NewElement;
			public IntPtr OldElementRef;
			public IntPtr OldModelRef;
			public ChangeTrackKind Change;
			public ChangeTrackInfo Info;
			private bool* m_cannotBeUndoneFlagP;

			public ElementChangedEventArgs(Bentley.DgnPlatform.MSElementDescr* newElemDescrP, Bentley.DgnPlatform.MSElementDescr* oldElemDescrP, IntPtr oldElemRef, IntPtr oldModelRef, ChangeTrackKind changeKind, int processNumber, short functionName, int groupID, bool* cannotBeUndoneFlagP)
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
			}

			/// <summary>
			/// Reads the first byte of the host flag, where zero means undoable. Setting true
			/// writes 0 and setting false writes 1, which the host sees directly.
			/// </summary>
			public bool Undoable
			{
				get
				{
					return 0 == *(byte*)m_cannotBeUndoneFlagP;
				}
				set
				{
					*(byte*)m_cannotBeUndoneFlagP = (byte)(value ? 0 : 1);
				}
			}

			/// <summary>
			/// Returns the stored address as an IntPtr without copying the descriptor.
			/// </summary>
			public IntPtr OldElemDescr
			{
				get
				{
					IntPtr descr = new IntPtr((void*)m_OldMSElementDescrP);
					GC.KeepAlive(this);
					return descr;
				}
			}

			public IntPtr NewElemDescr
			{
				get
				{
					IntPtr descr = new IntPtr((void*)m_NewMSElementDescrP);
					GC.KeepAlive(this);
					return descr;
				}
			}
		}

		public class ElementUndoRedoEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatform.MSElementDescr* m_NewMSElementDescrP;
			private Bentley.DgnPlatform.MSElementDescr* m_OldMSElementDescrP;
			private Bentley.DgnPlatformNET.Elements.Element m_NewElement;
			private bool m_infoValid;
			private ChangeTrackInfo m_info;
			public IntPtr OldElementRef;
			public IntPtr OldModelRef;
			public ChangeTrackKind Change;
			/// <summary>
			/// IsUndo tells the direction, and Source records whether the change came from undo and
			/// redo or from history.
			/// </summary>
			public bool IsUndo;
			public ChangeTrackSource Source;

			public IntPtr OldElemDescr
			{
				get
				{
					IntPtr descr = new IntPtr((void*)m_OldMSElementDescrP);
					GC.KeepAlive(this);
					return descr;
				}
			}

			public IntPtr NewElemDescr
			{
				get
				{
					IntPtr descr = new IntPtr((void*)m_NewMSElementDescrP);
					GC.KeepAlive(this);
					return descr;
				}
			}
		}

		/// <summary>
		/// Same flag rule as ElementChangedEventArgs: Undoable reads and writes one byte in host
		/// memory, where zero means undoable.
		/// </summary>
		public class XAttributeChangedEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.Elements.XAttribute m_xInstance;
			private Bentley.DgnPlatform.XAttributeHandle* m_xAttributeHandle;
			public ChangeTrackKind Change;
			public int ProcessNumber;
			public short FunctionName;
			public int GroupID;
			private bool* m_cannotBeUndoneFlagP;

			public XAttributeChangedEventArgs(Bentley.DgnPlatform.XAttributeHandle* xattr, ChangeTrackKind changeKind, int processNumber, short functionName, int groupID, bool* cannotBeUndoneFlagP)
			{
				m_xAttributeHandle = xattr;
				m_xInstance = null;
				Change = changeKind;
				ProcessNumber = processNumber;
				FunctionName = functionName;
				GroupID = groupID;
				m_cannotBeUndoneFlagP = cannotBeUndoneFlagP;
			}

			public bool Undoable
			{
				get
				{
					return 0 == *(byte*)m_cannotBeUndoneFlagP;
				}
				set
				{
					*(byte*)m_cannotBeUndoneFlagP = (byte)(value ? 0 : 1);
				}
			}
		}

		/// <summary>
		/// ResponseCode begins at SelectProceed. A handler sets SelectAbort to stop later handlers
		/// and to report abort back to the host.
		/// </summary>
		public class SelectionChangedEventArgs : System.EventArgs
		{
			public Response ResponseCode;
			public ActionKind Action;
			public uint FilePosition;
			private Bentley.DgnPlatformNET.DgnModelRef m_DgnModelRef;
			private Bentley.DgnPlatform.DgnModelRef* m_DgnModelRefP;

			public SelectionChangedEventArgs(ActionKind actionKind, uint filePosition, Bentley.DgnPlatform.DgnModelRef* modelRefP)
			{
				ResponseCode = Response.SelectProceed;
				Action = actionKind;
				FilePosition = filePosition;
				m_DgnModelRef = null;
				m_DgnModelRefP = modelRefP;
			}

			/// <summary>
			/// The gaps in these values are deliberate, because generateSelectionChangedEvent casts
			/// the raw native int. An unlisted number such as 5 still casts but matches no named
			/// member.
			/// </summary>
			public enum ActionKind : int
			{
				Nothing = 0,
				Stretch = 1,
				Window = 2,
				Drag = 3,
				DragNew = 4,
				SetEmpty = 6,
				SetChanged = 8,
				DoubleClickHandle = 10,
				DoubleClickElement = 11,
			}

			public enum Response : int
			{
				SelectAbort = 1,
				SelectProceed = 0,
			}
		}

		public class ReferenceAttachedEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.DgnAttachment m_dgnAttachment;
			private Bentley.DgnPlatform.DgnModelRef* m_modelRef;
			private AttachCause m_attachCause;

			public ReferenceAttachedEventArgs(Bentley.DgnPlatform.DgnModelRef* modelRefIn, AttachCause attachCauseIn)
			{
				m_modelRef = modelRefIn;
				m_dgnAttachment = null;
				m_attachCause = attachCauseIn;
			}

			public Bentley.DgnPlatformNET.DgnAttachment DgnAttachment
			{
				get
				{
					// Builds the managed attachment only when the host reports the model as a
					// reference. Otherwise the property returns null and re-checks on every read.
					if (null == m_dgnAttachment && global::Module1.mdlModelRef_isReference(m_modelRef))
					{
						IntPtr modelRefPtr = new IntPtr((void*)m_modelRef);
						m_dgnAttachment = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(modelRefPtr).AsDgnAttachment();
					}
					GC.KeepAlive(this);
					return m_dgnAttachment;
				}
			}

			public AttachCause Cause
			{
				get
				{
					return m_attachCause;
				}
			}

			public enum AttachCause : int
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

		public class ReferenceDetachedEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.DgnAttachment m_dgnAttachment;
			private Bentley.DgnPlatform.DgnModelRef* m_modelRef;
			private string m_fileName;
			private DetachCause m_detachCause;

			public ReferenceDetachedEventArgs(Bentley.DgnPlatform.DgnModelRef* modelRefIn, string fileNameIn, DetachCause detachCauseIn)
			{
				m_modelRef = modelRefIn;
				m_dgnAttachment = null;
				m_fileName = fileNameIn;
				m_detachCause = detachCauseIn;
			}

			public Bentley.DgnPlatformNET.DgnAttachment DgnAttachment
			{
				get
				{
					// Same lazy rule: the attachment is built only for a reference model and
					// cached after the first successful build.
					if (null == m_dgnAttachment && global::Module1.mdlModelRef_isReference(m_modelRef))
					{
						IntPtr modelRefPtr = new IntPtr((void*)m_modelRef);
						m_dgnAttachment = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(modelRefPtr).AsDgnAttachment();
					}
					GC.KeepAlive(this);
					return m_dgnAttachment;
				}
			}

			public string FileName
			{
				get
				{
					return m_fileName;
				}
			}

			public DetachCause Cause
			{
				get
				{
					return m_detachCause;
				}
			}

			public enum DetachCause : int
			{
				Detached = 0,
				UndoAttach = 1,
				RedoneDetach = 2,
				ReAttached = 3,
				ModelDeleted = 4,
				Reloaded = 5,
			}
		}

		public class ReferenceModifiedEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatform.DgnAttachment* m_oldReferenceFile;
			private Bentley.DgnPlatform.DgnAttachment* m_newReferenceFile;
			private Bentley.DgnPlatformNET.DgnAttachment m_dgnAttachment;
			private Bentley.DgnPlatform.DgnModelRef* m_modelRef;
			private bool m_changesWritten;

			public ReferenceModifiedEventArgs(Bentley.DgnPlatform.DgnAttachment* oldReferenceFileIn, Bentley.DgnPlatform.DgnAttachment* newReferenceFileIn, Bentley.DgnPlatform.DgnModelRef* modelRefIn, [MarshalAs(UnmanagedType.U1)] bool changesWrittenIn)
			{
				m_oldReferenceFile = oldReferenceFileIn;
				m_newReferenceFile = newReferenceFileIn;
				m_modelRef = modelRefIn;
				m_dgnAttachment = null;
				m_changesWritten = changesWrittenIn;
			}

			/// <summary>
			/// Both attachment pointers are exposed as raw addresses, with no wrapper and no copy.
			/// </summary>
			public Bentley.DgnPlatform.DgnAttachment* OldReferenceFile
			{
				get
				{
					return m_oldReferenceFile;
				}
			}

			public Bentley.DgnPlatform.DgnAttachment* NewReferenceFile
			{
				get
				{
					return m_newReferenceFile;
				}
			}

			public Bentley.DgnPlatformNET.DgnAttachment DgnAttachment
			{
				get
				{
					// Same lazy rule as the attach and detach args: the wrapper is built only for
					// references.
					if (null == m_dgnAttachment && global::Module1.mdlModelRef_isReference(m_modelRef))
					{
						IntPtr modelRefPtr = new IntPtr((void*)m_modelRef);
						m_dgnAttachment = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(modelRefPtr).AsDgnAttachment();
					}
					GC.KeepAlive(this);
					return m_dgnAttachment;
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

		public class ModelChangedEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.DgnModelRef m_managedModelRef;
			private Bentley.DgnPlatform.DgnModelRef* m_modelRef;
			private ChangeType m_change;

			public ModelChangedEventArgs(Bentley.DgnPlatform.DgnModelRef* modelRefIn, ChangeType changeIn)
			{
				m_modelRef = modelRefIn;
				m_managedModelRef = null;
				m_change = changeIn;
			}

			public Bentley.DgnPlatformNET.DgnModelRef DgnModelRef
			{
				get
				{
					// Wraps the raw model reference on first read and caches the wrapper. After
					// ClearDgnModelRef, the next read builds a fresh wrapper.
					if (null == m_managedModelRef)
					{
						IntPtr modelRefPtr = new IntPtr((void*)m_modelRef);
						m_managedModelRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(modelRefPtr);
					}
					GC.KeepAlive(this);
					return m_managedModelRef;
				}
			}

			public ChangeType Change
			{
				get
				{
					return m_change;
				}
			}

			/// <summary>
			/// Disposes the cached wrapper if there is one and sets it to null.
			/// generateModelChangedEvent calls this after the handlers run.
			/// </summary>
			public void ClearDgnModelRef()
			{
				Bentley.DgnPlatformNET.DgnModelRef managedModelRef = m_managedModelRef;
				if (null != managedModelRef)
				{
					IDisposable disposable = managedModelRef as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
					m_managedModelRef = null;
				}
			}

			/// <summary>
			/// generateModelChangedEvent casts the native change type directly to these values, so
			/// the numbering must match the host's.
			/// </summary>
			public enum ChangeType : int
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

		public class LevelChangeEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.LevelHandle m_level;
			private ChangeType m_change;

			public LevelChangeEventArgs(Bentley.DgnPlatformNET.LevelHandle levelIn, ChangeType changeIn)
			{
				m_level = levelIn;
				m_change = changeIn;
			}

			public Bentley.DgnPlatformNET.LevelHandle Level
			{
				get
				{
					return m_level;
				}
			}

			public ChangeType Change
			{
				get
				{
					return m_change;
				}
			}

			/// <summary>
			/// These values carry the level change kind, from TableRewrite (1) to PreDelete (18).
			/// </summary>
			public enum ChangeType : int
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

		public class MessageCenterWriteEventArgs : System.EventArgs
		{
			public int MessageType;
			public string Message;
			public string Detail;
			public int DetailMessageAttributes;

			/// <summary>
			/// Both text pointers are copied into managed strings. The type and attribute integers
			/// pass through unchanged.
			/// </summary>
			public MessageCenterWriteEventArgs(int messageType, char* pMessage, char* pDetail, int detailMessageAttributes)
			{
				this.MessageType = messageType;
				Message = new string(pMessage);
				Detail = new string(pDetail);
				DetailMessageAttributes = detailMessageAttributes;
			}
		}

		public class CmdWindowOpenEventArgs : System.EventArgs
		{
			public int CmdWindow;

			/// <summary>
			/// The pointer passes through long and is stored as int, so only its low 32 bits are
			/// kept.
			/// </summary>
			public CmdWindowOpenEventArgs(void* cmdWindow)
			{
				CmdWindow = (int)(long)cmdWindow;
			}
		}

		public partial class ViewGroupChangeEventArgs : System.EventArgs
		{
			public Bentley.DgnPlatformNET.ViewGroup CurrentViewGroup;
			public Bentley.DgnPlatformNET.ViewGroup NewViewGroup;
			/// <summary>
			/// Public backing field for Change, so it can be set and read directly as well as
			/// through the property.
			/// </summary>
			public ChangeType m_change;

			public ChangeType Change
			{
				get
				{
					return m_change;
				}
			}

			public enum ChangeType : int
			{
				BeforeFileClose = 1,
				BeforeApply = 2,
				AfterApply = 3,
				BeforeSaveAs = 4,
			}
		}

		public class ViewGroupCacheChangeEventArgs : System.EventArgs
		{
			public string Name;
			public string Description;
			/// <summary>
			/// The native change type is stored as a plain int rather than as an enum.
			/// </summary>
			public int ChangeType;

			public ViewGroupCacheChangeEventArgs(char* nameP, char* descriptionP, global::ViewGroupChangeType type)
			{
				Name = new string(nameP);
				Description = new string(descriptionP);
				ChangeType = (int)type;
			}
		}

		public class AcsOperationEventArgs : System.EventArgs
		{
			public string Name;
			public string Description;
			public Bentley.DgnPlatformNET.ACSType Type;
			public int OpType;
			/// <summary>
			/// The raw coordinate-system pointer is exposed directly, with no managed wrapper.
			/// </summary>
			public Bentley.DgnPlatform.IAuxCoordSys* ACS;
			public Bentley.DgnPlatformNET.ACSEventType EventType;

			public AcsOperationEventArgs(char* acsNameP, char* acsDescP, Bentley.DgnPlatform.ACSType acsType, global::AcsChangeType opType, Bentley.DgnPlatform.IAuxCoordSys* acs, Bentley.DgnPlatform.ACSEventType eventType)
			{
				Name = new string(acsNameP);
				Description = new string(acsDescP);
				Type = (Bentley.DgnPlatformNET.ACSType)acsType;
				OpType = (int)opType;
				ACS = acs;
				EventType = (Bentley.DgnPlatformNET.ACSEventType)eventType;
			}
		}

		public class SelectedViewChangedEventArgs : System.EventArgs
		{
			public int OldViewIndex;
			public int NewViewIndex;
			public bool FromButtonEvent;

			public SelectedViewChangedEventArgs(int oldViewIndex, int newViewIndex, [MarshalAs(UnmanagedType.U1)] bool fromButtonEvent)
			{
				OldViewIndex = oldViewIndex;
				NewViewIndex = newViewIndex;
				FromButtonEvent = fromButtonEvent;
			}
		}

		public class ActiveParamChangedEventArgs : System.EventArgs
		{
			private ActiveParamId m_id;

			public ActiveParamChangedEventArgs(ActiveParamId id)
			{
				m_id = id;
			}

			/// <summary>
			/// The unsigned identifier is cast through int, with the same wrap above int.MaxValue
			/// as generateActiveParamChangedEvent.
			/// </summary>
			internal ActiveParamChangedEventArgs(uint id)
			{
				m_id = (ActiveParamId)(int)id;
			}

			public ActiveParamId Id
			{
				get
				{
					return m_id;
				}
			}
		}

		public class ActiveLockChangedEventArgs : System.EventArgs
		{
			private LockChangedId m_id;

			public ActiveLockChangedEventArgs(LockChangedId id)
			{
				m_id = id;
			}

			/// <summary>
			/// The native lock event is cast directly, so LockChangedId must keep the native
			/// numbering.
			/// </summary>
			internal ActiveLockChangedEventArgs(global::LockChanged_Events id)
			{
				m_id = (LockChangedId)id;
			}

			public LockChangedId Id
			{
				get
				{
					return m_id;
				}
			}
		}

		public class LevelFilterChangedEventArgs : System.EventArgs
		{
			private string m_FilterName;
			private uint m_FilterId;
			private FilterChangeType m_ChangeType;

			public LevelFilterChangedEventArgs(string name, uint filterId, FilterChangeType changeType)
			{
				m_FilterName = name;
				m_FilterId = filterId;
				m_ChangeType = changeType;
			}

			public string FilterName
			{
				get
				{
					return m_FilterName;
				}
			}

			public FilterChangeType ChangeType
			{
				get
				{
					return m_ChangeType;
				}
			}

			public uint FilterId
			{
				get
				{
					return m_FilterId;
				}
			}

			/// <summary>
			/// generateLevelFilterChangedEvent casts the native type directly, so these numbers
			/// must match the host's.
			/// </summary>
			public enum FilterChangeType : int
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
			}
		}

		public class LevelMaskPostChangeEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.DgnModelRef m_managedModelRef;
			private Bentley.DgnPlatform.DgnModelRef* m_modelRef;
			private int m_viewNumber;

			public LevelMaskPostChangeEventArgs(Bentley.DgnPlatform.DgnModelRef* modelRefIn, int viewNumber)
			{
				m_modelRef = modelRefIn;
				m_viewNumber = viewNumber;
			}

			public Bentley.DgnPlatformNET.DgnModelRef DgnModelRef
			{
				get
				{
					// Wraps the raw model reference on first read and caches the wrapper for later
					// reads.
					if (null == m_managedModelRef)
					{
						IntPtr modelRefPtr = new IntPtr((void*)m_modelRef);
						m_managedModelRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(modelRefPtr);
					}
					GC.KeepAlive(this);
					return m_managedModelRef;
				}
			}

			public int ViewNumber
			{
				get
				{
					return m_viewNumber;
				}
			}
		}

		public class ColorMapChangedEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.DgnModelRef m_managedModelRef;
			private Bentley.DgnPlatform.DgnModelRef* m_modelRef;

			public ColorMapChangedEventArgs(Bentley.DgnPlatform.DgnModelRef* modelRefIn)
			{
				m_modelRef = modelRefIn;
				m_managedModelRef = null;
			}

			public Bentley.DgnPlatformNET.DgnModelRef DgnModelRef
			{
				get
				{
					// Same lazy wrapping and caching as the level-mask args.
					if (null == m_managedModelRef)
					{
						IntPtr modelRefPtr = new IntPtr((void*)m_modelRef);
						m_managedModelRef = Bentley.DgnPlatformNET.DgnModelRef.GetModelRef(modelRefPtr);
					}
					GC.KeepAlive(this);
					return m_managedModelRef;
				}
			}
		}

		public class CellLibraryChangedEventArgs : System.EventArgs
		{
			private string m_libraryPath;
			private ChangeType m_type;

			public string LibraryPath
			{
				get
				{
					return m_libraryPath;
				}
				set
				{
					m_libraryPath = value;
				}
			}

			public ChangeType Type
			{
				get
				{
					return m_type;
				}
				set
				{
					m_type = value;
				}
			}

			/// <summary>
			/// Goes through the property setters, so the stored values are exactly the ones passed
			/// in.
			/// </summary>
			public CellLibraryChangedEventArgs(string path, ChangeType type)
			{
				LibraryPath = path;
				Type = type;
			}

			public enum ChangeType : int
			{
				/// <summary>
				/// Errpr takes the value -1; the remaining members run from PreAttach (0) to
				/// PostCreate (5).
				/// </summary>
				Errpr = -1,
				PreAttach = 0,
				PostAttach = 1,
				PreDetach = 2,
				PostDetach = 3,
				PreCreate = 4,
				PostCreate = 5,
			}
		}

		public delegate void AcsOperationEventHandler(AddIn sender, AcsOperationEventArgs eventArgs);
		public delegate void ActiveLockChangedEventHandler(AddIn sender, ActiveLockChangedEventArgs args);
		public delegate void ActiveParamChangedEventHandler(AddIn sender, ActiveParamChangedEventArgs args);
		public delegate void BeforeNewDesignFileEventHandler(AddIn sender, BeforeNewDesignFileEventArgs eventArgs);
		public delegate void CellLibraryChangedEventHandler(AddIn sender, CellLibraryChangedEventArgs e);

		/// <summary>
		/// generateXAttributeUndoRedoEvent casts the native action straight to this enum, so each
		/// number must equal the host's code.
		/// </summary>
		public enum ChangeTrackKind : int
		{
			Delete = 1,
			Add = 2,
			Modify = 3,
			ModifyFence = 5,
			Mark = 7,
			ModelAdd = 9,
			ModelDelete = 10,
			AddXAttribute = 11,
			DeleteXAttribute = 12,
			ModifyXAttribute = 13,
			ReplaceXAttribute = 14,
		}

		public enum ChangeTrackSource : int
		{
			UndoRedo = 1,
			HistoryRestore = 2,
			HistoryMerge = 3,
		}

		public partial class ChildTerminatedEventArgs : System.EventArgs
		{
			public UnloadReasons UnloadKind;
			public int UnloadStatus;
			public string MdlTaskId;
		}

		public delegate void ChildTerminatedEventHandler(AddIn sender, ChildTerminatedEventArgs eventArgs);
		public delegate void CmdWindowOpenEventHandler(AddIn sender, CmdWindowOpenEventArgs eventArgs);
		public delegate void ColorMapChangedEventHandler(AddIn senderIn, ColorMapChangedEventArgs eventArgsIn);
		public delegate void CompressDesignFileEventHandler(AddIn sender, CompressDesignFileEventArgs eventArgs);
		public delegate void DgnCacheUnloadingEventHandler(AddIn sender, DgnCacheUnloadingEventArgs eventArgs);
		public delegate void ElementChangedEventHandler(AddIn sender, ElementChangedEventArgs eventArgs);
		public delegate void ElementUndoRedoEventHandler(AddIn sender, ElementUndoRedoEventArgs eventArgs);
		public delegate void EventHandler(AddIn sender, System.EventArgs eventArgs);
		public delegate void FileSaveAsEventHandler(AddIn sender, FileSaveAsEventArgs eventArgs);
		public delegate void FileSaveEventHandler(AddIn sender, FileSaveEventArgs eventArgs);
		public delegate void LevelChangeEventHandler(AddIn senderIn, LevelChangeEventArgs eventArgsIn);
		public delegate void LevelFilterChangedEventHandler(AddIn senderIn, LevelFilterChangedEventArgs eventArgsIn);
		public delegate void LevelMaskPostChangeEventHandler(AddIn senderIn, LevelMaskPostChangeEventArgs eventArgsIn);
		public delegate void MessageCenterWriteEventHandler(AddIn sender, MessageCenterWriteEventArgs eventArgs);
		public delegate void ModelChangedEventHandler(AddIn senderIn, ModelChangedEventArgs eventArgsIn);
		public delegate void NewDesignFileEventHandler(AddIn sender, NewDesignFileEventArgs eventArgs);
		/// <summary>
		/// Internal callback type stored in s_AddInReceiverDict and invoked once with the new
		/// instance.
		/// </summary>
		internal delegate void ReceiverDelegate(AddIn addIn);
		public delegate void ReferenceAttachedEventHandler(AddIn senderIn, ReferenceAttachedEventArgs eventArgsIn);
		public delegate void ReferenceDetachedEventHandler(AddIn senderIn, ReferenceDetachedEventArgs eventArgsIn);
		public delegate void ReferenceModifiedEventHandler(AddIn senderIn, ReferenceModifiedEventArgs eventArgsIn);

		public partial class ReloadEventArgs : System.EventArgs
		{
			public string[] CommandLine;
		}

		public delegate void ReloadEventHandler(AddIn sender, ReloadEventArgs eventArgs);
		public delegate void SelectedViewChangedEventHandler(AddIn sender, SelectedViewChangedEventArgs eventArgs);
		public delegate void SelectionChangedEventHandler(AddIn sender, SelectionChangedEventArgs eventArgs);
		public delegate void UndoRedoFinishedEventHandler(AddIn sender, UndoRedoFinishedEventArgs eventArgs);
		public delegate void UnloadAnyAppEventHandler(AddIn sender, UnloadAnyAppEventArgs eventArgs);

		/// <summary>
		/// In generateUnloadEvents, negative reasons bypass the Unloading step and go straight to
		/// Unloaded, while positive reasons consult OnUnloading first.
		/// </summary>
		public enum UnloadReasons : int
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

		public delegate void UnloadedEventHandler(AddIn sender, UnloadedEventArgs eventArgs);
		public delegate void UnloadingEventHandler(AddIn sender, UnloadingEventArgs eventArgs);
		public delegate void ViewGroupCacheChangeEventHandler(AddIn sender, ViewGroupCacheChangeEventArgs eventArgs);
		public delegate void ViewGroupChangeEventHandler(AddIn sender, ViewGroupChangeEventArgs eventArgs);
		public delegate void XAttributeChangedEventHandler(AddIn sender, XAttributeChangedEventArgs eventArgs);

		public partial class XAttributeUndoRedoEventArgs : System.EventArgs
		{
			private Bentley.DgnPlatformNET.Elements.XAttribute m_xInstance;
			private Bentley.DgnPlatform.XAttributeHandle* m_xAttributeHandle;
			private bool m_infoValid;
			private ChangeTrackInfo m_info;
			public ChangeTrackKind Change;
			public bool IsUndo;
			public ChangeTrackSource Source;
		}

		public delegate void XAttributeUndoRedoEventHandler(AddIn sender, XAttributeUndoRedoEventArgs eventArgs);
	}
}
