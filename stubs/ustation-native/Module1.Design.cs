// Stand-in for the CAD host's native core: the design-file, model, element, level and session functions
// that the managed element, model, level and session wrappers call. The host stand-in keeps one design
// file with one (2D, read-write, active) model; state is kept where a wrapper reads back
// what it set (capabilities, level settings, display sets).
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal const int TRUE = 1;
    internal const int FALSE = 0;

    static Bentley.Ustn.DgnModelRef* s_activeModel = (Bentley.Ustn.DgnModelRef*)Marshal.AllocHGlobal(16);
    static Bentley.DgnCache* s_activeCache = (Bentley.DgnCache*)Marshal.AllocHGlobal(16);
    static Bentley.DgnFile* s_activeDgnFile = (Bentley.DgnFile*)Marshal.AllocHGlobal(16);
    static TerminalControlBlock* s_tcb = NewTcb();
    static TerminalControlBlock* NewTcb()
    {
        // the whole block: callers also read and write it at raw offsets (locks, snap modes)
        TerminalControlBlock* t = (TerminalControlBlock*)Marshal.AllocHGlobal(0x4000);
        for (int i = 0; i < 0x4000; i++) ((byte*)t)[i] = 0;
        t->dimension = 2;
        return t;
    }
    internal static TerminalControlBlock* tcb { get { if (null != Remote) return (TerminalControlBlock*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod()); return s_tcb; } }

    static readonly HashSet<uint> s_disabledCapabilities = new HashSet<uint>();

    // ---- session
    internal static void* session_getActiveDgnFile() { if (null != Remote) return (void*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod()); return s_activeDgnFile; }
    internal static int mdlSystem_compressDgnFile() { return 0; }
    internal static int mdlSystem_closeDesignFile()
    {
        foreach (var function in Registered<Bentley.Internal.MicroStation.SimpleDelegate>(SYSTEM_EXIT_DESIGN_FILE_STATE))
            function();
        foreach (var function in Registered<Bentley.Internal.MstnPlatformNET.SimpleDelegate>(SYSTEM_EXIT_DESIGN_FILE_STATE))
            function();
        SetActiveDesignFile(null);
        return 0;
    }
    static char* s_commandName = (char*)Marshal.StringToHGlobalUni("");
    internal static char* mdlState_getCurrentCommandName() { if (null != Remote) return (char*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod()); return s_commandName; }
    internal static int mdlState_restartCurrentCommand() { return 0; }
    internal static int mdlUndo_mark() { return 0; }
    internal static int mdlUndo_startGroup() { return 0; }
    internal static int mdlUndo_endGroup() { return 0; }
    internal static int mdlDependency_processAffected() { return 0; }
    internal static int mdlActiveModel_isReadonly() { return 0; }
    internal static int mdlSelect_isActive() { return 0 != SelectedElementRefs().Count ? 1 : 0; }
    internal static int mdlCapability_isEnabled(uint capability) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), capability); return s_disabledCapabilities.Contains(capability) ? 0 : 1; }
    internal static int mdlCapability_set(uint capability, int enabled)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), capability, enabled);
        if (0 != enabled) s_disabledCapabilities.Remove(capability); else s_disabledCapabilities.Add(capability);
        return 0;
    }
    internal static int mdlVersion_getProductID() { return 0; }
    /// <summary>
    /// Gives back the requested size unchanged, whatever the display, so a 24-pixel icon stays 24
    /// here; the host scales the size by the display's DPI.
    /// </summary>
    internal static int mdlWindow_getDPIAdjustedIconSize(int size) { return size; }
    internal static int mdlDialog_getShowMainInTaskNavigation() { return 1; }
    internal static int mdlDialog_getShowNavToolsInTaskNavigation() { return 1; }
    internal static int ustationDLL_initialize() { return 0; }
    internal static int ustationDLL_terminate() { return 0; }

    // ---- design file and model
    internal static Bentley.DgnFile* dgnFileObj_getActive() { if (null != Remote) return (Bentley.DgnFile*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod()); return s_activeDgnFile; }
    internal static char* dgnFileObj_wGetName(void* file)
    {
        if (null != Remote) return (char*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file);
        IntPtr name;
        return s_referenceFileNames.TryGetValue((IntPtr)file, out name) ? (char*)name : null == s_activeFile ? s_commandName : (char*)s_activeFileName;
    }
    internal static Bentley.Ustn.DgnModelRef* msDgnFile_getFirstModelRef(void* file) { if (null != Remote) return (Bentley.Ustn.DgnModelRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file); return s_activeModel; }
    static char* s_fileExt = (char*)Marshal.StringToHGlobalUni("dgn");
    internal static char* msDgnFile_getFileExt(void* file) { if (null != Remote) return (char*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)file); return s_fileExt; }
    internal static Bentley.Ustn.DgnModelRef* mdlModelRef_getActive() { if (null != Remote) return (Bentley.Ustn.DgnModelRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod()); return s_activeModel; }
    internal static Bentley.DgnCache* mdlModelRef_getCache(void* modelRef) { if (null != Remote) return (Bentley.DgnCache*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef); return s_activeCache; }
    internal static Bentley.DgnFile* mdlModelRef_getDgnFile(void* modelRef) { if (null != Remote) return (Bentley.DgnFile*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef); IntPtr file; return s_referenceFiles.TryGetValue((IntPtr)modelRef, out file) ? (Bentley.DgnFile*)file : s_activeDgnFile; }
    internal static Bentley.Ustn.DgnModelRef* mdlModelRef_getParent(void* modelRef) { if (null != Remote) return (Bentley.Ustn.DgnModelRef*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef); return IsReference(modelRef) ? s_activeModel : null; }
    internal static int mdlModelRef_isReference(void* modelRef) { return IsReference(modelRef) ? 1 : 0; }
    internal static int mdlModelRef_isReadOnly(void* modelRef) { return 0; }
    internal static int mdlModelRef_isActiveModel(void* modelRef) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef); return modelRef == s_activeModel ? 1 : 0; }
    internal static int mdlModelRef_is3D(void* modelRef) { return 0; }
    internal static int mdlModelRef_treatAs3D(void* modelRef) { return 0; }
    internal static int mdlModelRef_inMasterFile(void* modelRef) { return IsReference(modelRef) ? 0 : 1; }
    /// <summary>
    /// The unit factors are fixed and the model reference is ignored: one storage unit is one UOR,
    /// and 10000 UORs make both a meter and a master unit, so master units behave as meters. The
    /// host reads these factors from each model's own unit settings.
    /// </summary>
    internal static double mdlModelRef_getUorPerStorage(void* modelRef) { return 1.0; }
    internal static double mdlModelRef_getUorPerMeter(void* modelRef) { return 10000.0; }
    internal static double mdlModelRef_getUorPerMaster(void* modelRef) { return 10000.0; }
    static int s_modelType, s_modelFlags;
    internal static int mdlModelRef_getModelType(void* modelRef) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef); return s_modelType; }
    internal static int mdlModelRef_setModelType(void* modelRef, int type) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, type); s_modelType = type; return 0; }
    internal static int mdlModelRef_getExtendedModelType(void* modelRef) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef); return 0 != dgnCache_isDrawing(null) ? 3 : s_modelType; }
    /// <summary>
    /// Every model reference gives id 0 here, whereas the host gives each model of a file its own
    /// id.
    /// </summary>
    internal static int mdlModelRef_getModelID(void* modelRef) { return 0; }
    internal static int mdlModelRef_getModelFlag(void* modelRef, int flag) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, flag); return (s_modelFlags >> flag) & 1; }
    internal static int mdlModelRef_setModelFlag(void* modelRef, int flag, int value)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, flag, value);
        s_modelFlags = 0 != value ? s_modelFlags | (1 << flag) : s_modelFlags & ~(1 << flag);
        return 0;
    }
    internal static int mdlModelRef_setIsDrawing(void* modelRef, int isDrawing) { return mdlModelRef_setModelFlag(modelRef, 8, isDrawing); }
    /// <summary>
    /// No rights are checked: any mask on any model reference passes with 0, and nothing is sent to
    /// the destination.
    /// </summary>
    internal static int mdlModelRef_checkAllRights(void* modelRef, uint rightsMask, MessageDestination destination) { return 0; }
    internal static int mdlRefFile_isSelfAttachment(void* modelRef) { return 0; }
    /// <summary>
    /// Gives null for every model reference, including those recorded in s_referenceFiles, where
    /// the host gives the reference's attachment information.
    /// </summary>
    internal static referenceFile* mdlRefFile_getInfo(void* modelRef) { return null; }
    internal static int dgnCache_isNonModel(void* cache) { return 0; }
    internal static int dgnCache_isDrawing(void* cache) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)cache); return (s_modelFlags >> 8) & 1; }

    // ---- host events: the other kinds of callback a task registers with mdlSystem_setFunction (the first four
    // are in Module1.Native.cs). The element store, the level table, opening and closing a design file, model
    // activation and attaching a reference raise theirs; the stand-in has no undo, save, compress, export, XAttribute
    // changes, reference detaching or changes, selected-view changes or dimension styles, so those are only held.
    internal const int SYSTEM_CHILD_TERMINATED = 10;
    internal const int SYSTEM_EXIT_DESIGN_FILE_STATE = 11;
    internal const int SYSTEM_COMPRESS_DESIGN_FILE = 12;
    internal const int SYSTEM_BEFORE_NEW_DESIGN_FILE = 13;
    internal const int SYSTEM_EXPORT_DESIGN_FILE = 14;
    internal const int SYSTEM_DGN_CACHE_UNLOADING = 15;
    internal const int SYSTEM_FILE_SAVE = 16;
    internal const int SYSTEM_FILE_SAVE_AS = 17;
    internal const int SYSTEM_ELEMENT_CHANGED = 18;
    internal const int SYSTEM_ELEMENT_UNDO_REDO = 19;
    internal const int SYSTEM_XATTRIBUTE_CHANGED = 20;
    internal const int SYSTEM_XATTRIBUTE_UNDO_REDO = 21;
    internal const int SYSTEM_REFERENCE_ATTACHED = 22;
    internal const int SYSTEM_REFERENCE_DETACHED = 23;
    internal const int SYSTEM_REFERENCE_MODIFIED = 24;
    internal const int SYSTEM_MODEL_CHANGED = 25;
    internal const int SYSTEM_LEVEL_CHANGED = 26;
    internal const int SYSTEM_SELECTED_VIEW_CHANGED = 27;
    internal const int SYSTEM_MODEL_REF_DESTROYED = 28;
    internal const int SYSTEM_DIMENSION_STYLE_CHANGED = 29;

    /// <summary>The callbacks of that kind the loaded tasks registered.</summary>
    static List<T> Registered<T>(int type) where T : class
    {
        List<T> functions = new List<T>();
        foreach (IntPtr task in Tasks)
        {
            T function = GetFunction((void*)task, type) as T;
            if (null != function)
                functions.Add(function);
        }
        return functions;
    }

    /// <summary>Tells the tasks that a level of the active model was created, changed or deleted (the change kind).</summary>
    static int LevelChanged(uint id, int change)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), id, change);
        foreach (var function in Registered<Bentley.Internal.MicroStation.MdlLevelChangeDelegate>(SYSTEM_LEVEL_CHANGED))
            function(s_activeModel, id, change);
        foreach (var function in Registered<Bentley.Internal.MstnPlatformNET.MdlLevelChangeDelegate>(SYSTEM_LEVEL_CHANGED))
            function((Bentley.DgnPlatform.DgnModelRef*)s_activeModel, id, (LevelChangeType)change);
        return 0;
    }

    /// <summary>Tells the tasks that the design file of that name is about to be opened.</summary>
    internal static void BeforeNewDesignFile(string name)
    {
        fixed (char* p = name)
        {
            foreach (var function in Registered<Bentley.Internal.MicroStation.MdlBeforeNewDesignFileDelegate>(SYSTEM_BEFORE_NEW_DESIGN_FILE))
                function(p);
            foreach (var function in Registered<Bentley.Internal.MstnPlatformNET.MdlBeforeNewDesignFileDelegate>(SYSTEM_BEFORE_NEW_DESIGN_FILE))
                function(p);
        }
    }

    /// <summary>Tells the tasks that the active model changed in that way (5: it became the active one).</summary>
    internal static void ModelChanged(int change)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), change); return; }
        foreach (var function in Registered<Bentley.Internal.MicroStation.MdlModelChangedDelegate>(SYSTEM_MODEL_CHANGED))
            function(s_activeModel, change);
        foreach (var function in Registered<Bentley.Internal.MstnPlatformNET.MdlModelChangedDelegate>(SYSTEM_MODEL_CHANGED))
            function((Bentley.DgnPlatform.DgnModelRef*)s_activeModel, (ModelChangeType)change);
    }

    // ---- selection: the COM API keeps the active model's selection; these read it as refs of the element store
    /// <summary>The callback kind of a task's selection-changed function.</summary>
    internal const int SYSTEM_SELECTION_CHANGED = 40;
    /// <summary>The selected elements, in the order they were selected.</summary>
    internal static List<IntPtr> SelectedElementRefs()
    {
        if (null != Remote) return (List<IntPtr>)InHostDomain(MethodBase.GetCurrentMethod());
        List<IntPtr> refs = new List<IntPtr>();
        Bentley.Interop.MicroStationDGN.ModelReference model = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference;
        for (Bentley.Interop.MicroStationDGN.ElementEnumerator selected = model.GetSelectedElements(); selected.MoveNext(); )
        {
            IntPtr elemRef = ComElementRef(selected.Current);
            if (IntPtr.Zero != elemRef)
                refs.Add(elemRef);
        }
        return refs;
    }
    static IntPtr ComElementRef(Bentley.Interop.MicroStationDGN.Element element) { return s_elementRefs.Find(r => s_elementData[r].Com == element); }

    /// <summary>Tells each task that registered for selection changes: an element selected (New), unselected (Remove)
    /// or every element unselected (SetEmpty), with the element's file position in the active model.</summary>
    internal static void RaiseSelectionChanged(Bentley.Interop.MicroStationDGN.Element element, bool selected)
    {
        int action = selected ? 5 : null == element ? 6 : 7;
        uint filePos = null == element ? 0 : elementRef_getFilePos((void*)ComElementRef(element));
        foreach (var handler in Registered<Bentley.Internal.MicroStation.SelectCmdFilterDelegateUnsafe>(SYSTEM_SELECTION_CHANGED))
            handler((SelectionSetAction*)&action, filePos, s_activeModel);
    }

    // ---- elements: see Older.Elements.cs (the element store)

    // ---- levels: per level id, the settings written through the level wrappers
    class LevelState { public uint Code; public uint Color; public uint Weight; public ushort Access; public int Display = 1, Frozen, Plot = 1, Style; }
    static readonly Dictionary<uint, LevelState> s_levels = new Dictionary<uint, LevelState>();
    static LevelState Level(uint id)
    {
        LevelState l;
        if (!s_levels.TryGetValue(id, out l))
            s_levels[id] = l = new LevelState();
        return l;
    }
    internal static int mdlLevel_setCode(void* modelRef, uint id, uint code) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id, code); Level(id).Code = code; return LevelChanged(id, 5); }
    internal static int mdlLevel_setElementColor(void* modelRef, uint id, uint color) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id, color); Level(id).Color = color; return LevelChanged(id, 8); }
    /// <summary>
    /// The flag is ignored and nothing is stored, so, unlike the other level setters here, no
    /// level-changed callback is raised either.
    /// </summary>
    internal static int mdlLevel_setColorBookFromMaster(void* modelRef, uint id, int fromMaster) { return 0; }
    internal static int mdlLevel_setElementWeight(void* modelRef, uint id, uint weight) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id, weight); Level(id).Weight = weight; return LevelChanged(id, 8); }
    internal static int mdlLevel_isElementLocked(void* modelRef, uint id) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id); return 0 != Level(id).Access ? 1 : 0; }
    internal static int mdlLevel_setElementAccess(void* modelRef, uint id, ushort access) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id, access); Level(id).Access = access; return LevelChanged(id, 8); }
    internal static int mdlLevel_setDisplay(void* modelRef, uint id, int on) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id, on); Level(id).Display = on; return LevelChanged(id, 7); }
    internal static int mdlLevel_setFrozen(void* modelRef, uint id, int kind, int on) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id, kind, on); Level(id).Frozen = on; return LevelChanged(id, 7); }
    internal static int mdlLevel_setDisplayOn(int a, int b, int c, void* modelRef, uint id) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), a, b, c, (IntPtr)modelRef, id); Level(id).Display = 1; return LevelChanged(id, 7); }
    internal static int mdlLevel_setPlot(void* modelRef, uint id, int on) { if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, id, on); Level(id).Plot = on; return LevelChanged(id, 8); }
    /// <summary>
    /// Reports success without writing anything; level settings live only in s_levels for the life
    /// of the process.
    /// </summary>
    internal static int mdlLevelTable_rewrite(void* modelRef) { return 0; }
    static readonly Dictionary<string, uint> s_levelNames = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase) { { "Default", 64 } };
    /// <summary>The id of a named level of the model (0 when it has none of that name).</summary>
    internal static uint mdlLevel_getIdFromName(void* modelRef, string name)
    {
        if (null != Remote) return (uint)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)modelRef, name);
        uint id;
        return null != name && s_levelNames.TryGetValue(name, out id) ? id : 0;
    }
    /// <summary>Iterates the model's named levels by id; past the last one it gives 0xFFFFFFFF (no level).</summary>
    internal static LevelIterator* mdlLevelIterator_create(void* modelRef) { LevelIterator* iterator = (LevelIterator*)Marshal.AllocHGlobal(8); *(int*)iterator = 0; return iterator; }
    internal static uint mdlLevelIterator_getFirst(void* iterator) { *(int*)iterator = 0; return mdlLevelIterator_getNext(iterator); }
    internal static uint mdlLevelIterator_getNext(void* iterator)
    {
        if (null != Remote) return (uint)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)iterator);
        List<uint> ids = new List<uint>(s_levelNames.Values);
        ids.Sort();
        int next = (*(int*)iterator)++;
        return next < ids.Count ? ids[next] : uint.MaxValue;
    }
    internal static void mdlLevelIterator_free(void* iterator) { Marshal.FreeHGlobal((IntPtr)iterator); }

    // ---- model index items
    internal static int mdlModelItem_getModelID(void* item) { return 0; }
    internal static int mdlModelItem_getExtendedModelType(void* item) { return 0; }
    internal static int mdlModelItem_getCellType(void* item) { return 0; }

    // ---- design history: see Older.Files.cs

    // ---- element colors and materials written through the element wrappers
    static readonly Dictionary<IntPtr, string> s_materials = new Dictionary<IntPtr, string>();
    internal static int mdlMaterial_setElementMaterial(void* elemRef, void* modelRef, string material, string palette, ulong flags)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)elemRef, (IntPtr)modelRef, material, palette, flags);
        if (null == elemRef)
            return 32768;
        s_materials[(IntPtr)elemRef] = palette + ";" + material;
        return 0;
    }

    // ---- input queue: key-ins queued by the managed side, read by the host's command loop
    internal static int mdlInput_sendKeyin(char* keyin, int literal, int position, char* taskId)
    {
        // Only the key-in text is queued; the literal flag, the queue position and the task id are
        // ignored, so every key-in goes to the end of the queue and is read in arrival order.
        lock (KeyinQueue)
            KeyinQueue.Enqueue(new string(keyin));
        return 0;
    }
}

/// <summary>The host's settings block (fields the settings wrappers read and write).</summary>
public struct TerminalControlBlock
{
    public int dimension;
    public Units units;
    public PointData ptdata;
    public int lockFlags;
    public int azimuthFmt;
    public struct Units { public short coord; public sbyte accuracy; public short angle; public short angleacc; }
    public struct PointData { public int type; }
}
public enum MessageDestination { NONE = 0, MESSAGE_DEST_None = 0 }
public enum MstnDrawMode { NORMALDRAW = 0 }
public enum HiddenLineCachingOption { }
public enum RightsStatus { RIGHTS_STATUS_NO_FILE_SET = 0x10000 }

internal static unsafe class LowLevelMdlModelRef
{
    internal static int isReference(void* modelRef) { return Module1.mdlModelRef_isReference(modelRef); }
    internal static Bentley.Ustn.DgnModelRef* getParent(void* modelRef) { return Module1.mdlModelRef_getParent(modelRef); }
    internal static int isReadOnly(void* modelRef) { return Module1.mdlModelRef_isReadOnly(modelRef); }
}

internal static unsafe class LowLevelMdlRefFile
{
    /// <summary>
    /// Each reference-file call here reports success and changes nothing, getInfo gives null, and
    /// visible-edge display is never supported, so reference parameters, hidden-line options and
    /// reference updates have no effect.
    /// </summary>
    internal static int setParameters<T>(T value, int param, void* modelRef) { return 0; }
    internal static int writeAttachmentExtended(void* modelRef, int a, int b, bool write) { return 0; }
    internal static referenceFile* getInfo(void* modelRef) { return null; }
    internal static int getHiddenLineCachingOption(void* info) { return 0; }
    internal static int setHiddenLineCachingOption(void* info, HiddenLineCachingOption option, int flag) { return 0; }
    internal static bool isVisibleEdgeDisplaySupported(void* modelRef) { return false; }
    internal static int updateReference(void* modelRef, MstnDrawMode mode) { return 0; }
}

namespace Bentley
{
    internal static unsafe class DgnDeprecated
    {
        internal static int mdlModelRef_isReference(void* modelRef) { return global::Module1.mdlModelRef_isReference(modelRef); }
        /// <summary>
        /// The cache argument is ignored: every cache maps to the one active file and to the single
        /// model's flags and type, read as the Module1 functions read them for a null model
        /// reference.
        /// </summary>
        internal static Bentley.DgnFile* dgnCache_getDgnFile(void* cache) { return (Bentley.DgnFile*)global::Module1.dgnFileObj_getActive(); }
        internal static int dgnCache_getModelID(void* cache) { return 0; }
        internal static int dgnCache_is3D(void* cache) { return 0; }
        internal static int dgnCache_getModelFlag(void* cache, int flag) { return global::Module1.mdlModelRef_getModelFlag(null, flag); }
        internal static int dgnCache_getModelType(void* cache) { return global::Module1.mdlModelRef_getModelType(null); }
        internal static double dgnCache_getUorPerMaster(void* cache) { return 10000.0; }
    }
}

/// <summary>The host's settings functions reached through Settings (values are kept so getters read them back).</summary>
internal static unsafe class Utilities
{
    static readonly Dictionary<int, int> s_ints = new Dictionary<int, int>();
    static readonly Dictionary<int, double> s_doubles = new Dictionary<int, double>();
    static readonly Dictionary<int, int> s_locks = new Dictionary<int, int>();
    static int s_locateTolerance = 10;
    internal static void mossSettings_setInt(int value, int id) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), value, id); return; } s_ints[id] = value; }
    internal static int mossSettings_getInt(int id) { if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), id); int v; return s_ints.TryGetValue(id, out v) ? v : 0; }
    internal static void mossSettings_setDouble(double value, int id) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), value, id); return; } s_doubles[id] = value; }
    internal static void mossSettings_setCGGroup(int value) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), value); return; } s_ints[-1] = value; }
    internal static int mossSettings_getLocateTolerance() { if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod()); return s_locateTolerance; }
    internal static void mossSettings_setLocateTolerance(int value) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), value); return; } s_locateTolerance = value; }
    internal static int mdlParams_getLock(int id) { if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), id); int v; return s_locks.TryGetValue(id, out v) ? v : 0; }
    internal static void mdlParams_setLock(int value, int id) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), value, id); return; } s_locks[id] = value; }
    /// <summary>
    /// Text spacing converts to 0 UORs, and no text-style property is ever reported as active,
    /// whatever property is asked about.
    /// </summary>
    internal static double mdlText_getSpacingToUors(TextStyleProperty property) { return 0; }
    internal static bool mdlText_isActiveTermProperty(TextStyleProperty property) { return false; }
}

/// <summary>The host's functions and globals reached through RefUtil.</summary>
internal static unsafe partial class RefUtil
{
    internal const int NULL = 0;
    internal static TerminalControlBlock* tcb { get { return Module1.tcb; } }
    internal static ActiveSettings* g_currSettings = (ActiveSettings*)Marshal.AllocHGlobal(16);
    static double s_transparency;
    static int s_priority;
    internal static uint s_activeLevel;
    static char* s_mlineStyle = (char*)Marshal.StringToHGlobalUni("");
    internal static Bentley.Ustn.DgnModelRef* mdlModelRef_getActive() { return Module1.mdlModelRef_getActive(); }
    internal static double mdlModelRef_getUorPerMaster(void* modelRef) { return Module1.mdlModelRef_getUorPerMaster(modelRef); }
    internal static int mdlCapability_isEnabled(uint capability) { return Module1.mdlCapability_isEnabled(capability); }
    internal static int mdlLevel_setActive(uint levelId) { if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), levelId); s_activeLevel = levelId; return 0; }
    internal static int mdlParams_setActive(int value, int id) { Utilities.mossSettings_setInt(value, id); return 0; }
    /// <summary>
    /// Empty body: no dialog or synonym is updated.
    /// </summary>
    internal static void mdlDialog_synonymsSynch(uint a, int id, uint b) { }
    internal static char* mdlMlineStyle_getName() { if (null != global::Module1.Remote) return (char*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod()); return s_mlineStyle; }
    internal static void dirFormat_setMode(int* format, int mode) { *format = mode; }
    internal static int dirFormat_getMode(int* format) { return *format; }
    /// <summary>
    /// The settings pointer is returned as the cache itself. The transparency and priority
    /// accessors below ignore it and keep one value each in statics.
    /// </summary>
    internal static void* getElementTransparencyCache(void* settings) { return settings; }
    internal static void* getElementPriorityCache(void* settings) { return settings; }
    internal static void mdlPScanCacheP_setActiveElemTransparency(void* cache, double value) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)cache, value); return; } s_transparency = value; }
    internal static double mdlPScanCacheP_getActiveElemTransparency(void* cache) { if (null != global::Module1.Remote) return (double)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)cache); return s_transparency; }
    internal static void mdlPScanCacheP_setActiveElemPriority(void* cache, int value) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)cache, value); return; } s_priority = value; }
    internal static int mdlPScanCacheP_getActiveElemPriority(void* cache) { if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)cache); return s_priority; }
}

internal unsafe partial class Module1
{
    // ---- authorized assembly lists (the stand-in host authorizes none)
    internal static uint authorizedAssemblies_entries(Bentley.Bstdcxx.NativeRecord86* list) { return 0; }
    internal static void* authorizedAssemblies_entries(Bentley.Bstdcxx.NativeRecord86* list, uint index) { return null; }
    internal static bool authorizedAssembly_isByPublicKeyToken(void* entry) { return false; }
    internal static bool authorizedAssembly_isByAssemblyName(void* entry) { return false; }
    internal static byte* authorizedAssembly_getPublicKeyToken(void* entry) { return null; }
    internal static sbyte* authorizedAssembly_getAssemblyName(void* entry) { return null; }
}
