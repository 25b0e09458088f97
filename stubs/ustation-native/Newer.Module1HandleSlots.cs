// Stand-in for the CAD host's native core: what Module1.HandleSlots reaches in the native half of Module1 (the
// GCHandle slots of native records, named tools and tool boxes, the module start-up and unload state of
// the C++ runtime, the exit-callback lists, the lock object) and the native records it handles by pointer.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

public partial struct SyncToken { }
public partial struct TimeSlot { }
public partial struct UnitRecord { }
public partial struct MDLElement { }
public partial struct UxHandle { }
public partial struct StyleSheetImpl { }
public partial struct RadObject { }
public partial struct PropertySetting { }
public partial struct PropertySettingGroup { }
public partial struct NamedToolsGlobals { }
namespace std
{
    public partial struct tb { } public partial struct tk { } public partial struct tm { } public partial struct tt { } public partial struct tu { }
    public partial struct tv { } public partial struct tw { } public partial struct tx { } public partial struct ty { } public partial struct uh { }
    public partial struct ul { } public partial struct up { } public partial struct us { } public partial struct dh { } public partial struct _Ref_count_base { }
}
namespace msclr
{
    public partial struct tc { } public partial struct tz { } public partial struct ua { } public partial struct ub { } public partial struct ug { }
    public partial struct ui { } public partial struct uk { }
}
namespace Bentley.MstnPlatformNET { public partial struct tn { } }
public enum __scrt_native_startup_state { uninitialized = 0, initializing = 1, initialized = 2 }
namespace n { public partial struct __clr_placement_new_t { } }

// The C++ runtime's module start-up types: the load failures, the start-up progress, the language support
// record (its first 8 bytes: the GCHandle of the failure text), and the list of handlers run when the
// domain unloads or the process exits (the last added first).
namespace b
{
    public partial struct LanguageSupport { }
    public enum Progress { NotStarted = 0, Started = 1, Finished = 2 }
    public class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
    }
    public class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public Exception NestedException { get; }
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }
    public class ModuleUninitializer : System.Collections.Stack
    {
        public static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
        ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += RunHandlers;
            AppDomain.CurrentDomain.ProcessExit += RunHandlers;
        }
        public void AddHandler(EventHandler handler) { lock (this) Push(handler); }
        void RunHandlers(object sender, EventArgs e)
        {
            lock (this)
                while (Count > 0)
                    ((EventHandler)Pop())(null, null);
        }
    }
}

internal unsafe partial class Module1
{
    // ---- native values the managed side builds in caller storage: a pair of pointers; destroying one
    // clears it. A reference count (std::_Ref_count_base: the counts after the 8-byte table pointer)
    // drops its use count, and its weak count with the last use.
    internal static void pointerPair_construct(std.tv* storage, std.tt* first, std.tu* second)
    {
        ((void**)storage)[0] = first;
        ((void**)storage)[1] = second;
    }
    internal static void pointerPair_destroy(std.tk* storage) { ((void**)storage)[0] = ((void**)storage)[1] = null; }
    internal static void pointerPairRef_destroy(std.tw* reference) { ((void**)reference)[0] = ((void**)reference)[1] = null; }
    internal static void refCount_releaseUse(std._Ref_count_base* counter)
    {
        int* counts = (int*)((byte*)counter + 8);
        if (0 == Interlocked.Decrement(ref counts[0]))
            Interlocked.Decrement(ref counts[1]);
    }

    // ---- wide strings: a std::wstring here is its null-terminated UTF-16 characters (as wstring_c_str reads them)
    internal static char* wstring_getChars(std.dh* text) { return (char*)text; }
    internal static ulong wstring_getLength(std.dh* text)
    {
        ulong length = 0;
        while (0 != ((char*)text)[length])
            length++;
        return length;
    }
    /// <summary>Writes a string into a wide string record as its null-terminated characters (as String_GetChars reads them).</summary>
    internal static void WString_assign(Bentley.WString* target, string value)
    {
        fixed (char* chars = value)
            Buffer.MemoryCopy(chars, target, (value.Length + 1) * 2, value.Length * 2);
        ((char*)target)[value.Length] = '\0';
    }

    /// <summary>Applies a style sheet to a native dialog element: the host stand-in draws no native dialogs.</summary>
    internal static void styleSheet_applyToElement(StyleSheetImpl* styleSheet, MDLElement* element, bool initializing) { }

    // ---- named tools and tool boxes: the tool boxes (for 2D or 3D models) hold the key-ins of the command
    // tables read so far; a named tool is started by the hash of its key-in, which queues that key-in.
    internal static NamedToolsGlobals* namedToolsGlobalsNewer;
    internal static bool? ToolBoxes3D;
    static readonly Dictionary<int, string> s_namedTools = new Dictionary<int, string>();
    internal static void* guiDialog_mdlCalloc(ulong count, ulong size) { return guiDialog_mdlCalloc((int)count, (int)size); }
    /// <summary>The hash of a tool's key-in (32-bit FNV-1a over its upper-case characters).</summary>
    internal static int NamedToolHash(string keyin)
    {
        uint hash = 2166136261;
        foreach (char c in keyin.ToUpperInvariant())
            hash = (hash ^ c) * 16777619;
        return (int)hash;
    }
    internal static void namedTools_initializeToolBoxes(bool is3D)
    {
        ToolBoxes3D = is3D;
        s_namedTools.Clear();
        foreach (List<string> keyins in CommandTableKeyins.Values)
            foreach (string keyin in keyins)
                s_namedTools[NamedToolHash(keyin)] = keyin;
    }
    internal static int namedTools_startByHash(int hashValue)
    {
        string keyin;
        if (!s_namedTools.TryGetValue(hashValue, out keyin))
            return 32768;
        lock (KeyinQueue)
            KeyinQueue.Enqueue(keyin);
        return 0;
    }
    /// <summary>Template association of the named tools: the int at +16 of their globals (as Module1.OlderDialogs keeps it).</summary>
    internal static void namedTools_setTemplateAssociationLocked(bool locked)
    {
        if (null != namedToolsGlobalsNewer)
            *(int*)((byte*)namedToolsGlobalsNewer + 16) = locked ? 1 : 0;
    }
    internal static bool namedTools_isTemplateAssociationLocked() { return null != namedToolsGlobalsNewer && 0 != *(int*)((byte*)namedToolsGlobalsNewer + 16); }
    /// <summary>The current settings, their customize settings, and loading or saving them (as Module1.OlderDialogs does).</summary>
    internal static ActiveSettings* customizeSettings_getActiveSettings() { return g_currSettings; }
    internal static void* customizeSettings_getOf(ActiveSettings* settings) { return GetCustomizeSettings(settings); }
    internal static void customizeSettings_loadOrSave(void* customizeSettings) { LoadSaveCustomizeSettings(customizeSettings); }

    // ---- user preferences and theme of the product
    internal static bool UseDarkTheme;
    internal static int ProductColorScheme;
    internal static bool mdlUserPrefs_getUseDarkTheme() { return UseDarkTheme; }
    internal static int mdlDialog_getProductColorScheme() { return ProductColorScheme; }
    internal static bool mdlSystem_isFeatureAspectAllowed(int aspect)
    {
        return Bentley.PowerPlatform.FeatureAspects.IsAllowed(unchecked((Bentley.PowerPlatform.AspectID)aspect));
    }
    internal static bool mdlWindow_isDoEventsAllowed() { return true; }

    // ---- managed runtime start: the full name of the managed layer's assembly (GCHandle in managedLayerNameHandle), by which
    // the app domain finds that assembly by its simple name
    internal static long managedLayerNameHandle;
    internal static void managedRuntime_resolveManagedLayer()
    {
        ResolveManagedLayerBy(() => managedLayerNameHandle);
    }

    // ---- the C++ runtime's lock: its object is held by a GCHandle (in lockObjectHandle), entered lockEntryCount times
    internal static long lockObjectHandle;
    internal static int lockEntryCount;
    internal static object lockObject_get()
    {
        ValueType handle = GetManagedValueHandle();
        return null == handle ? null : ((GCHandle)handle).Target;
    }
    internal static void lockObject_set(object value)
    {
        if (0 != lockObjectHandle)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(lockObjectHandle));
            handle.Target = value;
        }
        else
            lockObjectHandle = (long)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }
    internal static void lockObject_free()
    {
        if (0 == lockObjectHandle)
            return;
        GCHandle.FromIntPtr(new IntPtr(lockObjectHandle)).Free();
        lockObjectHandle = 0;
    }

    // ---- exit-callback lists (process and app domain): begin and end pointers kept encoded, the functions
    // run last added first; running a list frees it
    static readonly long s_pointerCookie = DateTime.Now.Ticks | 1;
    internal static void* EncodePointer(void* pointer) { return (void*)((long)pointer ^ s_pointerCookie); }
    internal static void* DecodePointer(void* pointer) { return (void*)((long)pointer ^ s_pointerCookie); }
    internal static void* __onexitbegin_process, __onexitend_process, __onexitbegin_app_domain, __onexitend_app_domain;
    internal static ulong __exit_list_size, __exit_list_size_app_domain;
    static void RunExitList(ref void* begin, ref void* end, ref ulong size)
    {
        if (null == begin)
            return;
        IntPtr* first = (IntPtr*)DecodePointer(begin);
        for (IntPtr* p = (IntPtr*)DecodePointer(end); p > first; )
            ((delegate*<void>)*--p)();
        Marshal.FreeHGlobal((IntPtr)first);
        begin = end = null;
        size = 0;
    }
    internal static void _exit_callback() { RunExitList(ref __onexitbegin_process, ref __onexitend_process, ref __exit_list_size); }
    internal static void _app_exit_callback() { RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain); }
    /// <summary>Ends the native runtime's use by the process: its own exit list (the stand-in has no other).</summary>
    internal static void _cexit() { _exit_callback(); }

    // ---- module start-up of the C++ runtime: the language support record holds the failure text of the
    // stage under way; a load initializes the default domain (its per-process part once, until the last
    // module unloads), marks the module initialized and registers its unload handler. The stand-in module
    // has per-process initializers and no native ones.
    internal static uint __scrt_native_dllmain_reason;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    internal static int moduleUnloadStarted, loadedModuleCount, moduleInitialized;
    internal static bool dpj, perProcessInitialized, dpo, dpp, nativeInitialized;
    internal static b.Progress dpg, dpi, dpq, dps;
    internal static bool module_hasPerProcessInitializers() { return true; }
    internal static bool module_hasNativeInitializers() { return false; }
    internal static void module_runPerProcessInitializers()
    {
        if (ShouldRunNativeStartup())
            perProcessInitialized = true;
    }
    internal static void languageSupport_construct(UxHandle* languageSupport) { *(long*)languageSupport = (long)GCHandle.ToIntPtr(GCHandle.Alloc(null)); }
    internal static void languageSupport_setFailureText(UxHandle* languageSupport, string message)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)languageSupport));
        handle.Target = message;
    }
    internal static void languageSupport_destroy(UxHandle* languageSupport)
    {
        GCHandle.FromIntPtr(new IntPtr(*(long*)languageSupport)).Free();
        *(long*)languageSupport = 0;
    }
    internal static void module_loadIntoDefaultDomain(b.LanguageSupport* languageSupport)
    {
        InitializeDefaultAppDomain(languageSupport);
        moduleInitialized = 1;
        RegisterUnloadEvents(languageSupport);
    }
    /// <summary>The last module's unload: the default domain's exit steps.</summary>
    internal static void module_runLastUnloadExitSteps() { RunNativeExitCallbacks(null); }
}
