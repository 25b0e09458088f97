// Stand-in for the CAD host's native core: the native half of Module1 (the functions and globals that the
// managed layer calls), plain C#. It keeps the state a job reads back: the loaded tasks and their
// descriptors, the callbacks each task registered, the key-in tables, the active design file and the
// status messages. The native core is one per process: its tasks, callbacks, key-in tables, messages,
// key-in queue and design file (elements, levels, references, selection, named groups, history, document
// properties, settings) are kept in the app domain that first asks for them (the host's), and a call made in
// any other app domain goes there through NativeCore, found in the process-wide singleton map (a design-file
// function runs itself there through InHostDomain). Callbacks are held as the function pointers native code
// calls, so each runs in the domain that registered it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;

[assembly: InternalsVisibleTo("CadHost")]
[assembly: InternalsVisibleTo("Host.Tests")]
[assembly: InternalsVisibleTo("TestAddIn")]

internal partial class Module1
{
    // ---- globals
    internal static bool exceptionHandlerOn = true;

    // ---- tasks: one descriptor per loaded application; the descriptor holds its task id in native memory.
    internal const int SYSTEM_UNLOAD_PROGRAM = 1;
    internal const int SYSTEM_RELOAD_PROGRAM = 2;
    internal const int SYSTEM_NEW_DESIGN_FILE = 3;
    internal const int SYSTEM_UNLOAD_ANY_PROGRAM = 4;

    static int s_nextTask;
    static readonly List<IntPtr> s_tasks = new List<IntPtr>();
    static readonly Dictionary<IntPtr, Dictionary<int, NativeFunction>> s_functions = new Dictionary<IntPtr, Dictionary<int, NativeFunction>>();
    static unsafe mdlDesc* s_ustnDesc;

    // ---- one native core per process
    static NativeCore s_core;

    /// <summary>The native core of the domain that holds its state, when this is another app domain; else null.</summary>
    internal static NativeCore Remote
    {
        get
        {
            if (null == s_core)
            {
                // the process-wide singleton map: the add-in manager of the host's domain (a proxy in the others);
                // before the add-in manager starts, only the host's domain is there
                var map = (Bentley.General.ISingletonMap)AppDomain.CurrentDomain.GetData("AppManager.MicroStation");
                if (null == map)
                    return null;
                s_core = (NativeCore)map.GetData(typeof(NativeCore).FullName);
                if (null == s_core)
                    map.SetData(typeof(NativeCore).FullName, s_core = new NativeCore());
            }
            return RemotingServices.IsTransparentProxy(s_core) ? s_core : null;
        }
    }

    // ---- callbacks: the function pointer native code calls, the delegate type and the domain that registered it
    [Serializable]
    internal struct NativeFunction
    {
        internal IntPtr Pointer;
        internal Type Type;
        internal int DomainId;
    }

    /// <summary>This domain's registered delegates by function pointer (kept alive while native code may call them).</summary>
    static readonly Dictionary<IntPtr, Delegate> s_delegates = new Dictionary<IntPtr, Delegate>();
    static readonly Dictionary<KeyValuePair<IntPtr, Type>, Delegate> s_forwarders = new Dictionary<KeyValuePair<IntPtr, Type>, Delegate>();

    static NativeFunction ToNative(Delegate function)
    {
        NativeFunction native = new NativeFunction();
        if (null == function)
            return native;
        native.Pointer = Marshal.GetFunctionPointerForDelegate(function);
        native.Type = function.GetType();
        native.DomainId = AppDomain.CurrentDomain.Id;
        lock (s_delegates)
            s_delegates[native.Pointer] = function;
        return native;
    }

    /// <summary>The delegate that calls a registered function: its own in its domain, else one calling its function pointer.</summary>
    static Delegate FromNative(NativeFunction native)
    {
        if (IntPtr.Zero == native.Pointer)
            return null;
        if (AppDomain.CurrentDomain.Id == native.DomainId)
            lock (s_delegates)
                return s_delegates[native.Pointer];
        KeyValuePair<IntPtr, Type> key = new KeyValuePair<IntPtr, Type>(native.Pointer, native.Type);
        Delegate forwarder;
        lock (s_forwarders)
            if (!s_forwarders.TryGetValue(key, out forwarder))
                s_forwarders[key] = forwarder = CallThroughPointer(native.Pointer, native.Type);
        return forwarder;
    }

    /// <summary>A delegate of the given type whose call goes through the function pointer (as native code calls it).</summary>
    static Delegate CallThroughPointer(IntPtr pointer, Type delegateType)
    {
        MethodInfo invoke = delegateType.GetMethod("Invoke");
        ParameterInfo[] parameters = invoke.GetParameters();
        Type[] managed = new Type[parameters.Length + 1];
        Type[] native = new Type[parameters.Length];
        managed[0] = typeof(object);
        for (int i = 0; i < parameters.Length; i++)
        {
            managed[i + 1] = parameters[i].ParameterType;
            native[i] = NativeType(parameters[i]);
        }
        DynamicMethod method = new DynamicMethod("CallThroughPointer", invoke.ReturnType, managed, typeof(Module1).Module, true);
        ILGenerator il = method.GetILGenerator();
        for (int i = 1; i <= parameters.Length; i++)
            il.Emit(OpCodes.Ldarg, i);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Unbox_Any, typeof(IntPtr));
        var convention = (UnmanagedFunctionPointerAttribute)Attribute.GetCustomAttribute(delegateType, typeof(UnmanagedFunctionPointerAttribute));
        il.EmitCalli(OpCodes.Calli, null == convention ? CallingConvention.Cdecl : convention.CallingConvention, NativeType(invoke.ReturnParameter), native);
        il.Emit(OpCodes.Ret);
        return method.CreateDelegate(delegateType, pointer);
    }

    /// <summary>A parameter's type as the function pointer takes it: a bool is one byte (U1) or four, the rest as they are.</summary>
    static Type NativeType(ParameterInfo parameter)
    {
        if (typeof(bool) != parameter.ParameterType)
            return parameter.ParameterType;
        var marshalAs = (MarshalAsAttribute)Attribute.GetCustomAttribute(parameter, typeof(MarshalAsAttribute));
        return null != marshalAs && UnmanagedType.U1 == marshalAs.Value ? typeof(byte) : typeof(int);
    }

    /// <summary>Messages written to the status and message fields, newest last (in the host's domain).</summary>
    internal static readonly List<string> Messages = new List<string>();
    internal static Action<string> MessageWritten;

    internal static unsafe mdlDesc* CreateTask(string taskId)
    {
        if (null != Remote)
            return (mdlDesc*)Remote.CreateTask(taskId);
        mdlDesc* desc = (mdlDesc*)Marshal.AllocHGlobal(sizeof(mdlDesc));
        string id = taskId.ToUpperInvariant();
        if (id.Length > 15)
            id = id.Substring(0, 15);
        for (int i = 0; i < 16; i++)
            desc->taskId[i] = i < id.Length ? (sbyte)id[i] : (sbyte)0;
        desc->id = ++s_nextTask;
        s_tasks.Add((IntPtr)desc);
        return desc;
    }

    internal static unsafe void DestroyTask(mdlDesc* desc)
    {
        if (null != Remote)
        {
            Remote.DestroyTask((IntPtr)desc);
            return;
        }
        RemoveKeyins(new string(desc->taskId));
        s_tasks.Remove((IntPtr)desc);
        s_functions.Remove((IntPtr)desc);
        Marshal.FreeHGlobal((IntPtr)desc);
    }

    internal static unsafe mdlDesc* FindTask(string taskId)
    {
        if (null != Remote)
            return (mdlDesc*)Remote.FindTask(taskId);
        foreach (IntPtr p in s_tasks)
            if (string.Equals(new string(((mdlDesc*)p)->taskId), taskId, StringComparison.OrdinalIgnoreCase))
                return (mdlDesc*)p;
        return null;
    }

    internal static unsafe IntPtr[] Tasks { get { return null != Remote ? Remote.Tasks() : s_tasks.ToArray(); } }

    internal static unsafe sbyte* mdlSystem_getMdlTaskID(void* desc)
    {
        return ((mdlDesc*)desc)->taskId;
    }

    internal static unsafe mdlDesc* mdlSystem_getUstnMdlDesc()
    {
        if (null != Remote)
            return (mdlDesc*)Remote.UstnDesc();
        if (null == s_ustnDesc)
            s_ustnDesc = CreateTask("USTN");
        return s_ustnDesc;
    }

    /// <summary>Registers a task's callback of the given kind; null removes it.</summary>
    internal static unsafe void mdlSystem_setFunction(void* desc, int type, Delegate function)
    {
        SetFunction((IntPtr)desc, type, ToNative(function));
    }

    internal static void SetFunction(IntPtr desc, int type, NativeFunction function)
    {
        if (null != Remote)
        {
            Remote.SetFunction(desc, type, function);
            return;
        }
        Dictionary<int, NativeFunction> table;
        if (!s_functions.TryGetValue(desc, out table))
            s_functions[desc] = table = new Dictionary<int, NativeFunction>();
        if (IntPtr.Zero == function.Pointer)
            table.Remove(type);
        else
            table[type] = function;
    }

    /// <summary>A task's callback of the given kind (callable from any domain), or null.</summary>
    internal static unsafe Delegate GetFunction(void* desc, int type)
    {
        return FromNative(GetNativeFunction((IntPtr)desc, type));
    }

    internal static NativeFunction GetNativeFunction(IntPtr desc, int type)
    {
        if (null != Remote)
            return Remote.GetFunction(desc, type);
        Dictionary<int, NativeFunction> table;
        NativeFunction function;
        if (s_functions.TryGetValue(desc, out table) && table.TryGetValue(type, out function))
            return function;
        return new NativeFunction();
    }

    /// <summary>The native fork: makes the descriptor of a new task named in the fork parameters.</summary>
    internal static unsafe mdlDesc* ForkTask(Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams forkParams)
    {
        return CreateTask(new string((sbyte*)forkParams.taskIdP));
    }

    /// <summary>Unloads a task: asks its unload hook (which may refuse), tells the others, then drops it.</summary>
    internal static unsafe int ustnmdl_remove(void* descP, int reason)
    {
        if (null != Remote)
            return Remote.Remove((IntPtr)descP, reason);
        mdlDesc* desc = (mdlDesc*)descP;
        if (!s_tasks.Contains((IntPtr)desc))
            return -1;
        // either generation's unload hook: the older returns non-zero, the newer true, to refuse
        Delegate unload = GetFunction(desc, SYSTEM_UNLOAD_PROGRAM);
        var newerUnload = unload as Bentley.Internal.MstnPlatformNET.MdlUnloadProgramDelegate;
        if (null != newerUnload ? newerUnload((UnloadProgramReason)reason) : null != unload && 0 != ((Bentley.Internal.MicroStation.MdlUnloadProgramDelegate)unload)(reason))
            return 1;
        string taskId = new string(desc->taskId);
        foreach (IntPtr other in Tasks)
        {
            Delegate any = GetFunction((void*)other, SYSTEM_UNLOAD_ANY_PROGRAM);
            if (other == (IntPtr)desc || null == any)
                continue;
            var newerAny = any as Bentley.Internal.MstnPlatformNET.MdlUnloadAnyProgramDelegate;
            if (null == newerAny)
                ((Bentley.Internal.MicroStation.MdlUnloadAnyProgramDelegate)any)(desc, reason, desc->taskId);
            else
                fixed (char* id = taskId)
                    newerAny(desc, (short)reason, id, false);
        }
        addInManager_unloadAddInByTaskId(desc->taskId, 0);
        DestroyTask(desc);
        WriteMessage(string.Format("Application {0} unloaded", taskId));
        return 0;
    }

    /// <summary>
    /// Loads an application: NAME (a .dll in the host's folder or its mdlapps folder, found through
    /// MS_ADDINPATH) with the task id and app domain in "TASK,DOMAIN" and the argument text. Managed
    /// add-ins go through the add-in manager's entry point; returns its status (0 when loaded) and reports failures.
    /// </summary>
    internal static unsafe int mdlSystem_loadMdlProgram(string name, string taskIdAndDomain, string arguments)
    {
        if (null != Remote)
            return Remote.LoadMdlProgram(name, taskIdAndDomain, arguments);
        string[] td = (taskIdAndDomain ?? "").Split(',');
        string taskId = td[0].Length > 0 ? td[0] : System.IO.Path.GetFileNameWithoutExtension(name);
        string domain = td.Length > 1 && td[1].Length > 0 ? td[1] : "DEFAULT";
        if (null != FindTask(taskId) || null != Bentley.Internal.MicroStation.DotNetShim.AppManager.Instance.Domains.FindMdlAppByNameFuzzy(System.IO.Path.GetFileNameWithoutExtension(name)))
        {
            WriteMessage(string.Format("Application {0} is already loaded", taskId));
            return -1;
        }
        int status = 0;
        Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams fork = new Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams();
        IntPtr args = null != arguments ? Marshal.StringToHGlobalAnsi(arguments) : IntPtr.Zero;
        fork.loadInfoP = args;
        delegate*<Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams, mdlDesc*> forkFunc = &ForkTask;
        IntPtr maName = Marshal.StringToHGlobalAnsi(name), taskIdA = Marshal.StringToHGlobalAnsi(taskId), domainA = Marshal.StringToHGlobalAnsi(domain);
        try
        {
            mdlDesc* desc = addInManager_loadAddInViaMA(&status, (sbyte*)maName, (sbyte*)taskIdA, (sbyte*)domainA, (IntPtr)(void*)forkFunc, (IntPtr)(&fork));
            if (0 != status || null == desc)
            {
                WriteMessage(string.Format(-113 == status ? "Application {0} not found" : "Application {0} not loaded, status {1}", name, status));
                if (null != desc && 0 != status)
                    DestroyTask(desc);
                if (0 == status)
                    status = -1;
            }
            else
                WriteMessage(string.Format("Application {0} loaded", new string(desc->taskId)));
        }
        finally
        {
            if (IntPtr.Zero != args) Marshal.FreeHGlobal(args);
            Marshal.FreeHGlobal(maName);
            Marshal.FreeHGlobal(taskIdA);
            Marshal.FreeHGlobal(domainA);
        }
        return status;
    }

    // ---- key-in tables: the key-ins of the loaded tasks' command tables, each with the handler the host
    // calls with the rest of the key-in (in the domain of the task that registered it)
    sealed class KeyinEntry
    {
        internal string[] Words;
        internal string TaskId;
        internal NativeFunction Handler;
    }

    static readonly List<KeyinEntry> s_keyins = new List<KeyinEntry>();

    static string[] SplitWords(string text)
    {
        return text.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    }

    internal static void AddKeyin(string taskId, string keyin, Bentley.Internal.MstnPlatformNET.MstnCmdDelegateUnsafe handler)
    {
        AddKeyin(taskId, keyin, ToNative(handler));
    }

    internal static void AddKeyin(string taskId, string keyin, NativeFunction handler)
    {
        if (null != Remote)
        {
            Remote.AddKeyin(taskId, keyin, handler);
            return;
        }
        KeyinEntry entry = new KeyinEntry();
        entry.Words = SplitWords(keyin);
        entry.TaskId = taskId;
        entry.Handler = handler;
        lock (s_keyins)
            s_keyins.Add(entry);
    }

    /// <summary>Drops a task's key-ins (when it unloads).</summary>
    internal static void RemoveKeyins(string taskId)
    {
        if (null != Remote)
        {
            Remote.RemoveKeyins(taskId);
            return;
        }
        lock (s_keyins)
            s_keyins.RemoveAll(entry => string.Equals(entry.TaskId, taskId, StringComparison.OrdinalIgnoreCase));
    }

    internal static string[] GetKeyins(string taskId)
    {
        if (null != Remote)
            return Remote.GetKeyins(taskId);
        List<string> keyins = new List<string>();
        lock (s_keyins)
            foreach (KeyinEntry entry in s_keyins)
                if (string.Equals(entry.TaskId, taskId, StringComparison.OrdinalIgnoreCase))
                    keyins.Add(string.Join(" ", entry.Words));
        return keyins.ToArray();
    }

    /// <summary>Runs the handler of the key-in whose words match the most (whole words, any case); false when no task has it.</summary>
    internal static unsafe bool DispatchKeyin(string keyin)
    {
        if (null != Remote)
            return Remote.DispatchKeyin(keyin);
        string[] words = SplitWords(keyin);
        KeyinEntry best = null;
        lock (s_keyins)
            foreach (KeyinEntry entry in s_keyins)
            {
                if (entry.Words.Length > words.Length || (null != best && best.Words.Length >= entry.Words.Length))
                    continue;
                bool match = true;
                for (int i = 0; i < entry.Words.Length && match; i++)
                    match = 0 == string.Compare(entry.Words[i], words[i], StringComparison.OrdinalIgnoreCase);
                if (match)
                    best = entry;
            }
        if (null == best)
            return false;
        string unparsed = string.Join(" ", words, best.Words.Length, words.Length - best.Words.Length);
        var handler = (Bentley.Internal.MstnPlatformNET.MstnCmdDelegateUnsafe)FromNative(best.Handler);
        fixed (char* p = unparsed)
            handler(p);
        return true;
    }

    // ---- input queue: key-ins queued by the managed side, read by the host's command loop (one per process)
    internal sealed class ProcessKeyinQueue : MarshalByRefObject
    {
        readonly Queue<string> m_queue = new Queue<string>();
        public override object InitializeLifetimeService() { return null; }
        public int Count { get { lock (m_queue) return m_queue.Count; } }
        public void Enqueue(string keyin) { lock (m_queue) m_queue.Enqueue(keyin); }
        public string Dequeue() { lock (m_queue) return m_queue.Dequeue(); }
    }

    static readonly ProcessKeyinQueue s_keyinQueue = new ProcessKeyinQueue();
    internal static ProcessKeyinQueue KeyinQueue { get { return null != Remote ? Remote.KeyinQueue : s_keyinQueue; } }

    // ---- alert box
    /// <summary>Shows the host's alert box; the host may show it its own way.</summary>
    internal static Action<string> OpenAlert = text => System.Windows.Forms.MessageBox.Show(text, "Alert");

    internal static unsafe void mdlDialog_openAlert(char* text)
    {
        string s = new string(text);
        if (null != Remote)
            Remote.OpenAlert(s);
        else
            OpenAlert(s);
    }

    /// <summary>
    /// In another app domain: runs the calling native-core function (by its metadata token) in the host's domain and
    /// gives its result. Pointers go as IntPtr, callbacks as their function pointers; out and ref values come back in args.
    /// </summary>
    internal static object InHostDomain(MethodBase function, params object[] args)
    {
        for (int i = 0; i < args.Length; i++)
            if (args[i] is Delegate)
                args[i] = ToNative((Delegate)args[i]);
        object[] results = Remote.Call(function.MetadataToken, args);
        Array.Copy(results, 1, args, 0, args.Length);
        return results[0];
    }

    /// <summary>Calls a native-core function with its arguments as objects (pointers as IntPtr), as reflection cannot pass pointers everywhere.</summary>
    static Func<object[], object> Invoker(MethodInfo function)
    {
        ParameterInfo[] parameters = function.GetParameters();
        DynamicMethod method = new DynamicMethod("InHostDomain", typeof(object), new[] { typeof(object[]) }, typeof(Module1).Module, true);
        ILGenerator il = method.GetILGenerator();
        LocalBuilder[] byRef = new LocalBuilder[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
            Type boxed = type.IsPointer ? typeof(IntPtr) : type;
            if (parameters[i].ParameterType.IsByRef)
                byRef[i] = il.DeclareLocal(boxed);
            if (!parameters[i].IsOut)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldelem_Ref);
                il.Emit(OpCodes.Unbox_Any, boxed);
                if (null != byRef[i])
                    il.Emit(OpCodes.Stloc, byRef[i]);
            }
            if (null != byRef[i])
                il.Emit(OpCodes.Ldloca, byRef[i]);
        }
        il.Emit(OpCodes.Call, function);
        if (typeof(void) == function.ReturnType)
            il.Emit(OpCodes.Ldnull);
        else
            il.Emit(OpCodes.Box, function.ReturnType.IsPointer ? typeof(IntPtr) : function.ReturnType);
        for (int i = 0; i < parameters.Length; i++)
            if (null != byRef[i])
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldloc, byRef[i]);
                il.Emit(OpCodes.Box, byRef[i].LocalType);
                il.Emit(OpCodes.Stelem_Ref);
            }
        il.Emit(OpCodes.Ret);
        return (Func<object[], object>)method.CreateDelegate(typeof(Func<object[], object>));
    }

    static readonly Dictionary<int, Func<object[], object>> s_invokers = new Dictionary<int, Func<object[], object>>();

    /// <summary>The native core's entry points as the other app domains reach them: each runs here, where the state is.</summary>
    internal sealed unsafe class NativeCore : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }
        public IntPtr CreateTask(string taskId) { return (IntPtr)Module1.CreateTask(taskId); }
        public void DestroyTask(IntPtr desc) { Module1.DestroyTask((mdlDesc*)desc); }
        public IntPtr FindTask(string taskId) { return (IntPtr)Module1.FindTask(taskId); }
        public IntPtr[] Tasks() { return Module1.Tasks; }
        public IntPtr UstnDesc() { return (IntPtr)Module1.mdlSystem_getUstnMdlDesc(); }
        public void SetFunction(IntPtr desc, int type, NativeFunction function) { Module1.SetFunction(desc, type, function); }
        public NativeFunction GetFunction(IntPtr desc, int type) { return Module1.GetNativeFunction(desc, type); }
        public int Remove(IntPtr desc, int reason) { return Module1.ustnmdl_remove((void*)desc, reason); }
        public int LoadMdlProgram(string name, string taskIdAndDomain, string arguments) { return Module1.mdlSystem_loadMdlProgram(name, taskIdAndDomain, arguments); }
        public void WriteMessage(string text) { Module1.WriteMessage(text); }
        public void AddKeyin(string taskId, string keyin, NativeFunction handler) { Module1.AddKeyin(taskId, keyin, handler); }
        public void RemoveKeyins(string taskId) { Module1.RemoveKeyins(taskId); }
        public string[] GetKeyins(string taskId) { return Module1.GetKeyins(taskId); }
        public bool DispatchKeyin(string keyin) { return Module1.DispatchKeyin(keyin); }
        public ProcessKeyinQueue KeyinQueue { get { return Module1.KeyinQueue; } }
        public void OpenAlert(string text) { Module1.OpenAlert(text); }
        public void AddCommandTableKeyin(string application, string keyin) { Module1.mdlParse_addCommandTableKeyin(application, keyin); }
        public int SetMdlAppClass(string taskId, MdlApplicationClass appClass) { fixed (char* id = taskId) return Module1.mdlSystem_setMdlAppClass(id, appClass); }

        /// <summary>Runs the native-core function of that metadata token here; gives its result, then the arguments (out and ref values set).</summary>
        public object[] Call(int token, object[] args)
        {
            for (int i = 0; i < args.Length; i++)
                if (args[i] is NativeFunction)
                    args[i] = FromNative((NativeFunction)args[i]);
            Func<object[], object> invoke;
            lock (s_invokers)
                if (!s_invokers.TryGetValue(token, out invoke))
                    s_invokers[token] = invoke = Invoker((MethodInfo)typeof(Module1).Module.ResolveMethod(token));
            object result = invoke(args);
            object[] results = new object[args.Length + 1];
            results[0] = result;
            for (int i = 0; i < args.Length; i++)
                results[i + 1] = args[i] is Delegate ? null : args[i];
            return results;
        }
    }

    internal static unsafe void WriteMessage(string text)
    {
        fixed (char* p = text)
            mdlOutput_statusU(p);
    }

    // ---- design file
    static string s_activeFile;
    static IntPtr s_activeFileName;

    internal static unsafe MSDgnFile* mdlDesign_getActiveFile()
    {
        if (null != Remote)
            return (MSDgnFile*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod());
        return null == s_activeFile ? null : (MSDgnFile*)s_activeFileName;
    }

    /// <summary>
    /// Makes a new design file the active one (its name is what FILENAML reads back), or closes the active
    /// one (null). The newer generation's session is told: the old file changing (or stopping, when none
    /// follows), then the new file starting and its model becoming the active one.
    /// </summary>
    internal static unsafe void SetActiveDesignFile(string name)
    {
        if (null != Remote)
        {
            InHostDomain(MethodBase.GetCurrentMethod(), name);
            return;
        }
        if (null != name)
            BeforeNewDesignFile(name);
        var oldModel = (Bentley.DgnPlatform.DgnModelRef*)activeDesign_getModel();
        if (null != s_activeFile)
            OnMasterFileChangingOrStop(null, (Bentley.DgnPlatform.DgnFile*)s_activeFileName, null != name);
        if (IntPtr.Zero != s_activeFileName)
            Marshal.FreeHGlobal(s_activeFileName);
        s_activeFile = name;
        s_activeFileName = null == name ? IntPtr.Zero : Marshal.StringToHGlobalUni(name);
        if (null == name)
            return;
        RecordFileOpened(DesignFileHistory, name);
        OnMasterFileStart(null, (Bentley.DgnPlatform.DgnFile*)s_activeFileName);
        var newModel = (Bentley.DgnPlatform.DgnModelRef*)activeDesign_getModel();
        OnModelRefPreActivate(null, newModel);
        OnModelRefActivate(null, newModel, oldModel);
        OnModelRefActivated(null, newModel, oldModel);
        ModelChanged(5);    // the model became the active one
    }

    // ---- output
    internal static unsafe void mdlOutput_statusU(char* text)
    {
        string s = new string(text);
        if (null != Remote)
        {
            Remote.WriteMessage(s);
            return;
        }
        Messages.Add(s);
        MessageWritten?.Invoke(s);
    }

    internal static int ustnmdl_isMainThread() { return 1; }

    // ---- C runtime
    internal static unsafe void* @new(ulong size) { return (void*)Marshal.AllocHGlobal((IntPtr)(long)size); }
    internal static unsafe void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }
    internal static unsafe void delete(void* p, ulong size) { Marshal.FreeHGlobal((IntPtr)p); }
}

public unsafe struct MSDgnFile { }

