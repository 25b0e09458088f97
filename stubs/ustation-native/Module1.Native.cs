// Stand-in for the CAD host's native core: the native half of Module1 (the functions and globals that the
// managed layer calls), plain C#. It keeps the state a job reads back: the loaded tasks and their
// descriptors, the callbacks each task registered, the active design file and the status messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: InternalsVisibleTo("CadHost")]

internal partial class Module1
{
    // ---- globals
    internal static bool yn = true;

    // ---- tasks: one descriptor per loaded application; the descriptor holds its task id in native memory.
    internal const int SYSTEM_UNLOAD_PROGRAM = 1;
    internal const int SYSTEM_RELOAD_PROGRAM = 2;
    internal const int SYSTEM_NEW_DESIGN_FILE = 3;
    internal const int SYSTEM_UNLOAD_ANY_PROGRAM = 4;

    static int s_nextTask;
    static readonly List<IntPtr> s_tasks = new List<IntPtr>();
    static readonly Dictionary<IntPtr, Dictionary<int, Delegate>> s_functions = new Dictionary<IntPtr, Dictionary<int, Delegate>>();
    static unsafe mdlDesc* s_ustnDesc;

    /// <summary>Messages written to the status and message fields, newest last.</summary>
    internal static readonly List<string> Messages = new List<string>();
    internal static Action<string> MessageWritten;

    internal static unsafe mdlDesc* CreateTask(string taskId)
    {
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
        s_tasks.Remove((IntPtr)desc);
        s_functions.Remove((IntPtr)desc);
        Marshal.FreeHGlobal((IntPtr)desc);
    }

    internal static unsafe mdlDesc* FindTask(string taskId)
    {
        foreach (IntPtr p in s_tasks)
            if (string.Equals(new string(((mdlDesc*)p)->taskId), taskId, StringComparison.OrdinalIgnoreCase))
                return (mdlDesc*)p;
        return null;
    }

    internal static unsafe IntPtr[] Tasks { get { return s_tasks.ToArray(); } }

    internal static unsafe sbyte* mdlSystem_getMdlTaskID(void* desc)
    {
        return ((mdlDesc*)desc)->taskId;
    }

    internal static unsafe mdlDesc* mdlSystem_getUstnMdlDesc()
    {
        if (null == s_ustnDesc)
            s_ustnDesc = CreateTask("USTN");
        return s_ustnDesc;
    }

    /// <summary>Registers a task's callback of the given kind; null removes it.</summary>
    internal static unsafe void mdlSystem_setFunction(void* desc, int type, Delegate function)
    {
        Dictionary<int, Delegate> table;
        if (!s_functions.TryGetValue((IntPtr)desc, out table))
            s_functions[(IntPtr)desc] = table = new Dictionary<int, Delegate>();
        if (null == function)
            table.Remove(type);
        else
            table[type] = function;
    }

    internal static unsafe Delegate GetFunction(void* desc, int type)
    {
        Dictionary<int, Delegate> table;
        Delegate function;
        if (s_functions.TryGetValue((IntPtr)desc, out table) && table.TryGetValue(type, out function))
            return function;
        return null;
    }

    /// <summary>The native fork: makes the descriptor of a new task named in the fork parameters.</summary>
    internal static unsafe mdlDesc* ForkTask(Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams forkParams)
    {
        return CreateTask(new string((sbyte*)forkParams.taskIdP));
    }

    /// <summary>Unloads a task: asks its unload hook (which may refuse), tells the others, then drops it.</summary>
    internal static unsafe int ustnmdl_remove(void* descP, int reason)
    {
        mdlDesc* desc = (mdlDesc*)descP;
        if (!s_tasks.Contains((IntPtr)desc))
            return -1;
        var unload = (Bentley.Internal.MicroStation.MdlUnloadProgramDelegate)GetFunction(desc, SYSTEM_UNLOAD_PROGRAM);
        if (null != unload && 0 != unload(reason))
            return 1;
        foreach (IntPtr other in Tasks)
        {
            var any = (Bentley.Internal.MicroStation.MdlUnloadAnyProgramDelegate)GetFunction((void*)other, SYSTEM_UNLOAD_ANY_PROGRAM);
            if (other != (IntPtr)desc && null != any)
                any(desc, reason, desc->taskId);
        }
        string taskId = new string(desc->taskId);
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
        return null == s_activeFile ? null : (MSDgnFile*)s_activeFileName;
    }

    /// <summary>
    /// Makes a new design file the active one (its name is what FILENAML reads back), or closes the active
    /// one (null). The newer generation's session is told: the old file changing (or stopping, when none
    /// follows), then the new file starting and its model becoming the active one.
    /// </summary>
    internal static unsafe void SetActiveDesignFile(string name)
    {
        if (null != name)
            BeforeNewDesignFile(name);
        var oldModel = (Bentley.DgnPlatform.DgnModelRef*)feb();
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
        var newModel = (Bentley.DgnPlatform.DgnModelRef*)feb();
        OnModelRefPreActivate(null, newModel);
        OnModelRefActivate(null, newModel, oldModel);
        OnModelRefActivated(null, newModel, oldModel);
        ModelChanged(5);    // the model became the active one
    }

    // ---- output
    internal static unsafe void mdlOutput_statusU(char* text)
    {
        string s = new string(text);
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

