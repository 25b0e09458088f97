// Stand-in for the CAD host's native core: the work space manager, the work set / work space macro
// accessors, builder options and builder strategies that 003's work-set wrappers hold by pointer.
// An accessor keeps the macros of the work set or work space it was built for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Bentley.MstnPlatform;
using DgnPlatformNET = Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatform
{
    public struct WorkSpaceManager { }
    public struct NonActiveMacrosAccessor { }
    public struct WorkSetMacrosAccessor { }
    public struct iTwinWorkSetMacrosAccessor { }
    public struct WorkSpaceMacrosAccessor { }
    public struct NonActiveConfigurationMacrosAccessor { }
    public struct WorkSetClonerOptions { public bool copyDirectoryOnly; }
    public struct MSWorkSetBuilderStrategyBase { }
    public unsafe struct MSWorkSetBuilderStrategyManager { public MSWorkSetBuilderStrategyBase* strategy; }
}

namespace Bentley.DgnPlatform
{
    public struct DgnWorkSet { }
    public struct DgnWorkSpace { }
}

internal partial class Module1
{
    // ---- work space manager: one per session
    static unsafe WorkSpaceManager* s_workSpaceManager;
    static IntPtr s_noWorkSetName;
    /// <summary>Where the session's configuration comes from (0 standalone files, 1 managed).</summary>
    internal static int s_configurationSource;
    internal static bool s_noWorkSetAllowed;
    internal static bool s_changingWorkSets;
    /// <summary>The work spaces read per configuration folder, until the collection is cleared.</summary>
    internal static readonly Dictionary<string, List<DgnPlatformNET.DgnWorkSpace>> s_workSpaces = new Dictionary<string, List<DgnPlatformNET.DgnWorkSpace>>();

    internal static unsafe WorkSpaceManager* workSpaceManager_getInstance()
    {
        if (null == s_workSpaceManager)
            s_workSpaceManager = (WorkSpaceManager*)@new(1);
        return s_workSpaceManager;
    }

    internal static unsafe int workSpaceManager_getConfigurationSource(WorkSpaceManager* mgr) { return s_configurationSource; }
    internal static unsafe bool workSpaceManager_isChangingWorkSets(WorkSpaceManager* mgr) { return s_changingWorkSets; }
    internal static bool workSpaceManager_isNoWorkSetAllowed() { return s_noWorkSetAllowed; }
    internal static unsafe void workSpaceManager_clearWorkSpaces(WorkSpaceManager* mgr) { s_workSpaces.Clear(); }

    internal static unsafe char* workSpaceManager_getNoWorkSetName()
    {
        if (IntPtr.Zero == s_noWorkSetName)
            s_noWorkSetName = Marshal.StringToHGlobalUni("(none)");
        return (char*)s_noWorkSetName;
    }

    /// <summary>The work spaces of the configuration in a folder: WorkSpaces/*.cfg.</summary>
    internal static List<DgnPlatformNET.DgnWorkSpace> WorkSpaceManager_getWorkSpaces(string configurationRoot)
    {
        List<DgnPlatformNET.DgnWorkSpace> list;
        if (s_workSpaces.TryGetValue(configurationRoot, out list))
            return list;
        list = new List<DgnPlatformNET.DgnWorkSpace>();
        if (String.IsNullOrEmpty(configurationRoot))
            return list;
        string dir = Path.Combine(configurationRoot, "WorkSpaces");
        if (Directory.Exists(dir))
            foreach (string cfg in Directory.GetFiles(dir, "*.cfg"))
            {
                string name = Path.GetFileNameWithoutExtension(cfg);
                list.Add(new DgnPlatformNET.DgnWorkSpace(name, Path.Combine(dir, name)));
            }
        s_workSpaces[configurationRoot] = list;
        return list;
    }

    // ---- macro accessors: the macros each one resolves, by accessor
    static readonly Dictionary<IntPtr, Dictionary<string, string>> s_accessorMacros = new Dictionary<IntPtr, Dictionary<string, string>>();

    static unsafe void* NewAccessor(void* allocated, Dictionary<string, string> macros)
    {
        s_accessorMacros[(IntPtr)allocated] = macros;
        return allocated;
    }

    static Dictionary<string, string> WorkSetMacros(DgnPlatformNET.DgnWorkSet ws)
    {
        return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "_USTN_WORKSETNAME", ws.Name },
            { "_USTN_WORKSETROOT", ws.Folder + Path.DirectorySeparatorChar },
        };
    }

    internal static unsafe WorkSetMacrosAccessor* workSetMacrosAccessor_construct(WorkSetMacrosAccessor* allocated, Bentley.DgnPlatform.DgnWorkSet* ws)
    {
        return (WorkSetMacrosAccessor*)NewAccessor(allocated, WorkSetMacros(DgnPlatformNET.DgnWorkSetBase.FromNative<DgnPlatformNET.DgnWorkSet>((IntPtr)ws)));
    }

    internal static unsafe iTwinWorkSetMacrosAccessor* iTwinWorkSetMacrosAccessor_construct(iTwinWorkSetMacrosAccessor* allocated, Bentley.DgnPlatform.DgnWorkSet* ws)
    {
        return (iTwinWorkSetMacrosAccessor*)NewAccessor(allocated, WorkSetMacros(DgnPlatformNET.DgnWorkSetBase.FromNative<DgnPlatformNET.DgnWorkSet>((IntPtr)ws)));
    }

    internal static unsafe WorkSpaceMacrosAccessor* workSpaceMacrosAccessor_construct(WorkSpaceMacrosAccessor* allocated, Bentley.DgnPlatform.DgnWorkSpace* ws)
    {
        DgnPlatformNET.DgnWorkSpace space = DgnPlatformNET.DgnWorkSetBase.FromNative<DgnPlatformNET.DgnWorkSpace>((IntPtr)ws);
        return (WorkSpaceMacrosAccessor*)NewAccessor(allocated, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "_USTN_WORKSPACENAME", space.Name },
            { "_USTN_WORKSPACEROOT", space.Folder + Path.DirectorySeparatorChar },
        });
    }

    /// <summary>The value of a macro as the accessor resolves it; null when it does not define it.</summary>
    internal static unsafe string NonActiveMacrosAccessor_getVariable(void* accessor, string name)
    {
        Dictionary<string, string> macros;
        string value;
        if (s_accessorMacros.TryGetValue((IntPtr)accessor, out macros) && macros.TryGetValue(name, out value))
            return value;
        return null;
    }

    /// <summary>Destructor of an accessor (its memory stays with the caller).</summary>
    internal static unsafe void nonActiveMacrosAccessor_destruct(NonActiveMacrosAccessor* accessor) { s_accessorMacros.Remove((IntPtr)accessor); }

    /// <summary>Deleting destructors: flag 1 also frees the memory.</summary>
    internal static unsafe void workSetMacrosAccessor_destroy(WorkSetMacrosAccessor* accessor, uint flags) { DeleteAccessor(accessor, flags); }
    internal static unsafe void iTwinWorkSetMacrosAccessor_destroy(iTwinWorkSetMacrosAccessor* accessor, uint flags) { DeleteAccessor(accessor, flags); }

    static unsafe void DeleteAccessor(void* accessor, uint flags)
    {
        s_accessorMacros.Remove((IntPtr)accessor);
        if (0 != (flags & 1))
            delete(accessor);
    }

    // ---- builder options and strategies
    internal static unsafe void workSetBuilderOptions_destruct(IWorkSetBuilderOptions* options) { }
    internal static unsafe void workSetClonerOptions_setCopyDirectoryOnly(WorkSetClonerOptions* options, bool copyDirectoryOnly) { options->copyDirectoryOnly = copyDirectoryOnly; }

    internal static unsafe MSWorkSetBuilderStrategyManager* workSetBuilderStrategyManager_construct(MSWorkSetBuilderStrategyManager* allocated, MSWorkSetBuilderStrategyBase* strategy)
    {
        allocated->strategy = strategy;
        return allocated;
    }
}
