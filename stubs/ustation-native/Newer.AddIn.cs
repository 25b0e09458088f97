// Stand-in for the CAD host's native core: the native types the newer generation's add-in base and its
// callback delegates name (records used only through pointers, and the host's event codes).
using System;
using System.Collections.Generic;

public struct DialogMessage { }
public struct DialogItemMessage { }
public unsafe struct cellLibAsyncMsg { public int type; public char* libraryPath; }
public unsafe struct MdlChildTerminated { public int exitReason; public int exitStatus; public char* taskIdP; }
public struct _EXCEPTION_POINTERS { }
public enum CompressType { Before = 0, After = 1 }
public enum NewDesignFileReason { BeforeDesignFileClose = 0, AfterDesignFileOpen = 1 }
public enum UnloadProgramReason { Unload = 0, Shutdown = -2 }
public enum ModelChangeType { }
public enum FilterChangeType { }
public enum LevelChangeType { }
public enum LockChanged_Events { }
public enum VIEWGROUP_ChangeType { }
public enum ViewGroupChangeType { BeforeApply = 0, AfterApply = 1, BeforeSaveAs = 2 }
public enum AcsChangeType { }
public enum ModifyElementSource { }
public enum ActiveParamId { }
public enum LockChangedId { }

namespace Bentley.DgnPlatform
{
    public partial struct DgnModelRef { }
    public partial struct DgnAttachment { }
    public partial struct DgnModel { }
    public partial struct DgnFile { }
    public partial struct MSElementDescr { }
    public partial struct MSElement { }
    public partial struct ElementRefBase { }
    public partial struct ScanCriteria { }
    public partial struct XAttributeHandle { }
    public partial struct IAuxCoordSys { }
    public partial struct ViewGroup { }
    public partial struct ChangeTrackInfo { public int processNumber; public short functionName; public int groupID; }
    public enum ProcessChangesWhen { }
    public enum DgnSaveReason { }
    public enum DgnFileChanges { }
    public enum ACSType { }
    public enum ACSEventType { }
    public enum SelectionSetAction { }
    public enum DgnAttachmentAttachedReason { }
    public enum DgnAttachmentDetachedReason { }
    public enum ChangeTrackSource { }
    public enum ChangeTrackAction { }
}

public enum MdlApplicationClass { Query = -1 }
public enum MdlLoadMessages { MDL_LOAD_MSG_NONE = 0 }

/// <summary>The host's system functions reached through the mdlSystem holder.</summary>
internal static unsafe class mdlSystem
{
    internal static sbyte* mdlSystem_getMdlTaskID(void* desc) { return Module1.mdlSystem_getMdlTaskID(desc); }
}

internal unsafe partial class Module1
{
    // ---- the newer generation's own kinds of host event callback (the others share the older generation's kinds in
    // Module1.Native.cs and Module1.Design.cs); the stand-in does none of these things, so they are only held.
    internal const int SYSTEM_MESSAGE_CENTER_WRITE = 41;
    internal const int SYSTEM_CMD_WINDOW_OPEN = 42;
    internal const int SYSTEM_VIEW_GROUP_CHANGE = 43;
    internal const int SYSTEM_VIEW_GROUP_CACHE_CHANGE = 44;
    internal const int SYSTEM_ACS_OPERATION = 45;
    internal const int SYSTEM_ACTIVE_PARAM_CHANGED = 46;
    internal const int SYSTEM_ACTIVE_LOCK_CHANGED = 47;
    internal const int SYSTEM_LEVEL_FILTER_CHANGED = 48;
    internal const int SYSTEM_LEVEL_MASK_POST_CHANGE = 49;
    internal const int SYSTEM_COLOR_MAP_CHANGED = 50;
    internal const int SYSTEM_CELL_LIBRARY_CHANGED = 51;

    // ---- application class of each task (-1 asks without changing it)
    static readonly Dictionary<string, MdlApplicationClass> s_appClassesByTask = new Dictionary<string, MdlApplicationClass>(StringComparer.OrdinalIgnoreCase);
    internal static int mdlSystem_setMdlAppClass(char* taskId, MdlApplicationClass appClass)
    {
        string id = new string(taskId);
        if (null != Remote)
            return Remote.SetMdlAppClass(id, appClass);
        if (MdlApplicationClass.Query != appClass)
            s_appClassesByTask[id] = appClass;
        MdlApplicationClass current;
        return s_appClassesByTask.TryGetValue(id, out current) ? (int)current : 0;
    }

    /// <summary>Loads each application the configuration variable lists (separated by ';' or blanks); the last failure's status, else 0.</summary>
    internal static int mdlSystem_loadApplicationListByCfgExt(char* cfgVar, char* firstArg, MdlApplicationClass appClass, MdlLoadMessages messages)
    {
        string list = Environment.GetEnvironmentVariable(new string(cfgVar));
        if (string.IsNullOrEmpty(list))
            return -1;
        int status = 0;
        foreach (string app in list.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int one = mdlSystem_loadMdlProgram(app, null, null == firstArg ? null : new string(firstArg));
            if (0 != one)
                status = one;
        }
        return status;
    }

    /// <summary>Unloads a task as the unload command does (the task may refuse); 0 when it is gone.</summary>
    internal static int mdlSystem_unloadMdlProgram(char* taskId)
    {
        mdlDesc* desc = FindTask(new string(taskId));
        return null == desc ? -1 : ustnmdl_remove(desc, 1);
    }

    /// <summary>Copies at most count characters of src into dest (size characters), always ending it.</summary>
    internal static int wideChars_copyAtMost(char* dest, ulong size, char* src, ulong count)
    {
        if (null == dest || 0 == size)
            return -1;
        ulong i = 0;
        for (; i + 1 < size && i < count && null != src && 0 != src[i]; i++)
            dest[i] = src[i];
        dest[i] = '\0';
        return 0;
    }

    internal static bool getM_HandlerOn() { return exceptionHandlerOn; }
    internal static void setM_HandlerOn(bool on) { exceptionHandlerOn = on; }

    /// <summary>Key-ins of the command tables read into the host, by application.</summary>
    internal static readonly Dictionary<string, List<string>> CommandTableKeyins = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
    internal static void mdlParse_addCommandTableKeyin(string application, string keyin)
    {
        if (null != Remote)
        {
            Remote.AddCommandTableKeyin(application, keyin);
            return;
        }
        List<string> keyins;
        if (!CommandTableKeyins.TryGetValue(application, out keyins))
            CommandTableKeyins[application] = keyins = new List<string>();
        if (!keyins.Contains(keyin))
            keyins.Add(keyin);
    }
}
