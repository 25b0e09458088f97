// Stand-in for the CAD host's native core: the active gradient settings, dynamic view settings records, the
// host's display styles and views, its selection (size and elements), its HUD marker tree (the host has no HUD markers), dimension
// styles and drawing property collectors.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Keeps the host's gradient, view, selection, display style, dimension style and drawing collector
/// state as in-process records in unmanaged memory; when Module1.Remote is set, many of these
/// functions instead pass their call and arguments to InHostDomain and return its result. The
/// active gradient starts linear with two keys, and a view element with no dynamic view settings
/// gets new ones on request. A display style record and its name string are allocated on the first
/// request for a style index and reused after that. Selection reads SelectedElementRefs and pairs
/// each element with the active model. The HUD marker tree stays empty, and dimension styles and
/// drawing collectors are tracked only by pointer in lists and dictionaries.
/// </summary>
public enum GradientMode { None = 0, Linear = 1, Curved = 2, Cylindrical = 3, Spherical = 4, Hemispherical = 5 }

/// <summary>A gradient fill: on/off, number of colour keys, mode, flags, shift, tint and angle.</summary>
public struct GradientSymb
{
    public int active;
    public int keyCount;
    public GradientMode mode;
    public ushort flags;
    public double shift, tint, angle;
}

public struct HUDMarkerTreeRoot { }
public struct HUDMarkerCategory { }
public struct HUDManager { }

namespace Bentley.Ustn
{
    /// <summary>Dynamic view settings: display, locate and snap flags and a display style per clip region.</summary>
    public struct DynamicViewSettings
    {
        public int forwardFlags, backwardFlags, cutFlags, outsideFlags;
        public int forwardStyle, backwardStyle, cutStyle, outsideStyle;
        /// <summary>The dynamic states that are on, one bit each (as the view's XAttribute keeps them).</summary>
        public int states;
    }
}

internal unsafe partial class Module1
{
    static readonly Bentley.Ustn.GradientSettings* s_activeGradient = NewGradient();
    static Bentley.Ustn.GradientSettings* NewGradient()
    {
        Bentley.Ustn.GradientSettings* settings = (Bentley.Ustn.GradientSettings*)Marshal.AllocHGlobal(sizeof(Bentley.Ustn.GradientSettings));
        *settings = new Bentley.Ustn.GradientSettings();
        settings->gradient.keyCount = 2;
        settings->gradient.mode = GradientMode.Linear;
        return settings;
    }
    internal static ActiveSettings* g_currSettings { get { return RefUtil.g_currSettings; } }
    internal static Bentley.Ustn.GradientSettings* activeSettings_getGradientSettings(ActiveSettings* settings) { if (null != Remote) return (Bentley.Ustn.GradientSettings*)(IntPtr)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)settings); return s_activeGradient; }
    internal static bool gradientSymb_isActive(GradientSymb* g) { return 0 != g->active; }
    internal static void gradientSymb_setActive(GradientSymb* g, bool active) { g->active = active ? 1 : 0; }
    internal static int gradientSymb_getKeyCount(GradientSymb* g) { return g->keyCount; }
    internal static GradientMode gradientSymb_getMode(GradientSymb* g) { return g->mode; }
    internal static void gradientSymb_setMode(GradientSymb* g, GradientMode mode) { g->mode = mode; }
    internal static ushort gradientSymb_getFlags(GradientSymb* g) { return g->flags; }
    internal static void gradientSymb_setFlags(GradientSymb* g, ushort flags) { g->flags = flags; }
    internal static double gradientSymb_getShift(GradientSymb* g) { return g->shift; }
    internal static void gradientSymb_setShift(GradientSymb* g, double shift) { g->shift = shift; }
    internal static double gradientSymb_getTint(GradientSymb* g) { return g->tint; }
    internal static void gradientSymb_setTint(GradientSymb* g, double tint) { g->tint = tint; }
    internal static double gradientSymb_getAngle(GradientSymb* g) { return g->angle; }
    internal static void gradientSymb_setAngle(GradientSymb* g, double angle) { g->angle = angle; }
}

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        internal static void* @new(uint size) { return (void*)Marshal.AllocHGlobal((int)size); }
        internal static void delete(void* memory) { Marshal.FreeHGlobal((IntPtr)memory); }

        /// <summary>New settings: everything displayed, located and snapped; no display styles (-1).</summary>
        internal static Bentley.Ustn.DynamicViewSettings* ConstructDynamicViewSettings(Bentley.Ustn.DynamicViewSettings* memory)
        {
            *memory = new Bentley.Ustn.DynamicViewSettings { forwardFlags = 1, backwardFlags = 1, cutFlags = 1, outsideFlags = 1, forwardStyle = -1, backwardStyle = -1, cutStyle = -1, outsideStyle = -1 };
            return memory;
        }
        internal static bool DynamicViewSettings_getState(Bentley.Ustn.DynamicViewSettings* settings, int state) { return 0 != (settings->states & (1 << state)); }
        /// <summary>The dynamic view settings of a view element (new settings the first time).</summary>
        internal static Bentley.Ustn.DynamicViewSettings* View_getDynamicViewSettings(void* view)
        {
            global::Module1.ElementData data = global::Module1.ElementOf(view);
            if (IntPtr.Zero == data.ViewSettings)
                data.ViewSettings = (IntPtr)ConstructDynamicViewSettings((Bentley.Ustn.DynamicViewSettings*)@new(72u));
            return (Bentley.Ustn.DynamicViewSettings*)data.ViewSettings;
        }
        internal static void CopyDynamicViewSettings(Bentley.Ustn.DynamicViewSettings* to, Bentley.Ustn.DynamicViewSettings* from, int flags) { *to = *from; }
        internal static void DestroyDynamicViewSettings(Bentley.Ustn.DynamicViewSettings* settings, uint free)
        {
            if (0 != free)
                delete(settings);
        }

        // ---- display styles of the host, by index
        internal static readonly string[] DisplayStyles = { "Wireframe", "Smooth", "Hidden Line", "Illustration" };
        internal static string DisplayStyle_GetName(int index) { return index >= 0 && index < DisplayStyles.Length ? DisplayStyles[index] : null; }
        internal static int DisplayStyle_FindByName(string name) { return Array.FindIndex(DisplayStyles, s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase)); }

        // ---- HUD markers: the tree has its root category and no markers
        static readonly HUDManager* s_hudManager = (HUDManager*)Marshal.AllocHGlobal(8);
        static readonly HUDMarkerTreeRoot* s_markerRoot = (HUDMarkerTreeRoot*)Marshal.AllocHGlobal(8);
        internal static HUDManager* GetHUDManager() { if (null != global::Module1.Remote) return (HUDManager*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod()); return s_hudManager; }
        internal static HUDMarkerTreeRoot* GetMarkerTreeRoot(HUDManager* manager) { if (null != global::Module1.Remote) return (HUDMarkerTreeRoot*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)manager); return s_markerRoot; }
        /// <summary>Loads the markers visible with the settings into the tree: false when there are none.</summary>
        internal static bool LoadMarkerTree(HUDMarkerCategory* root, Bentley.Ustn.DynamicViewSettings* settings) { return false; }
        internal static int HUDMarkerCategory_GetChildCount(HUDMarkerCategory* category) { return 0; }
        internal static HUDMarkerCategory* HUDMarkerCategory_GetChild(HUDMarkerCategory* category, int index) { return null; }
        internal static string HUDMarkerCategory_GetName(HUDMarkerCategory* category) { return null; }
    }
}

// ---- views 1..8 of the host (index 0..7): view 1 is selected; each view has its flags and a display style
// (none until one is given to it)
public struct ViewInfo { }
public struct DisplayStyle { }

internal static unsafe class dlmViewport
{
    internal static int MdlWindow_GetSelectedViewIndex() { return 0; }
}

internal static unsafe class dlmSystem
{
    static readonly IntPtr[] s_views = NewViews();
    internal static readonly int[] DisplayStyleOfView = { -1, -1, -1, -1, -1, -1, -1, -1 };
    static IntPtr[] NewViews()
    {
        IntPtr[] views = new IntPtr[8];
        for (int i = 0; i < views.Length; i++)
            views[i] = Marshal.AllocHGlobal(8);
        return views;
    }
    internal static ViewInfo* MdlView_GetViewInfo(int viewIndex) { if (null != global::Module1.Remote) return (ViewInfo*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), viewIndex); return viewIndex >= 0 && viewIndex < s_views.Length ? (ViewInfo*)s_views[viewIndex] : null; }
    internal static int ViewIndex(ViewInfo* view) { if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)view); return Array.IndexOf(s_views, (IntPtr)view); }
}

internal static unsafe class dlmView
{
    static readonly viewflags[] s_flags = new viewflags[8];
    internal static int MdlView_GetFlags(viewflags* flags, int viewIndex)
    {
        if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)flags, viewIndex);
        if (viewIndex < 0 || viewIndex >= s_flags.Length)
            return 32768;
        *flags = s_flags[viewIndex];
        return 0;
    }
}

internal static unsafe class displayStyles
{
    static readonly Dictionary<int, IntPtr> s_styles = new Dictionary<int, IntPtr>();
    static readonly Dictionary<IntPtr, IntPtr> s_names = new Dictionary<IntPtr, IntPtr>();
    internal static DisplayStyle* ViewInfo_GetDisplayStyle(ViewInfo* view)
    {
        if (null != global::Module1.Remote) return (DisplayStyle*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)view);
        string name = Bentley.Internal.MicroStation.NativeMethods.DisplayStyle_GetName(dlmSystem.DisplayStyleOfView[dlmSystem.ViewIndex(view)]);
        if (null == name)
            return null;
        int index = dlmSystem.DisplayStyleOfView[dlmSystem.ViewIndex(view)];
        IntPtr style;
        if (!s_styles.TryGetValue(index, out style))
        {
            s_styles[index] = style = Marshal.AllocHGlobal(8);
            s_names[style] = Marshal.StringToHGlobalUni(name);
        }
        return (DisplayStyle*)style;
    }
    internal static Bentley.WString* DisplayStyle_GetName(DisplayStyle* style) { if (null != global::Module1.Remote) return (Bentley.WString*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)style); return (Bentley.WString*)s_names[(IntPtr)style]; }
    internal static char* String_GetChars(Bentley.WString* text) { return (char*)text; }
}

internal unsafe partial class Module1
{
    // ---- selection: the host's selection set (the COM API's, see Module1.Design.cs)
    internal static int mdlSelect_numSelected() { return SelectedElementRefs().Count; }
    /// <summary>The selected element at the index and its model (the active one); ERROR past the last.</summary>
    internal static int mdlSelect_getElement(int index, void** elemRef, void** modelRef)
    {
        if (null != Remote) return (int)InHostDomain(MethodBase.GetCurrentMethod(), index, (IntPtr)elemRef, (IntPtr)modelRef);
        List<IntPtr> selected = SelectedElementRefs();
        if (index < 0 || index >= selected.Count)
            return (int)Bentley.BentleyStatus.ERROR;
        *elemRef = (void*)selected[index];
        *modelRef = s_activeModel;
        return 0;
    }
    internal static int dgnFileObj_isOverlay(Bentley.DgnFile* file) { return 0; }
}

// ---- dimension styles: the active one and those saved into the design file
public struct dgndimstyle { }

// ---- drawing property collectors: each remembers the drawing models collected into it
public struct DrawingPropertiesCollector
{
    public enum ResultOfSearch { }
}

internal unsafe partial class Module1
{
    static readonly Dictionary<IntPtr, List<IntPtr>> s_drawingCollectors = new Dictionary<IntPtr, List<IntPtr>>();
    /// <summary>Valid (2) for a collector the host made, else not found (0).</summary>
    internal static DrawingPropertiesCollector.ResultOfSearch verifyValid(DrawingPropertiesCollector* collector)
    {
        return (DrawingPropertiesCollector.ResultOfSearch)(null != collector && s_drawingCollectors.ContainsKey((IntPtr)collector) ? 2 : 0);
    }
    internal static void collectDrawingModelProperties(DrawingPropertiesCollector* collector, Bentley.Ustn.DgnModelRef* modelRef)
    {
        if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)collector, (IntPtr)modelRef); return; }
        List<IntPtr> models;
        if (null != collector && s_drawingCollectors.TryGetValue((IntPtr)collector, out models))
            models.Add((IntPtr)modelRef);
    }
    internal static void freeDrawingPropertiesCollector(DrawingPropertiesCollector* collector) { if (null != Remote) { InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)collector); return; } s_drawingCollectors.Remove((IntPtr)collector); }
}

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        static readonly dgndimstyle* s_activeDimStyle = (dgndimstyle*)Marshal.AllocHGlobal(8);
        static readonly List<IntPtr> s_savedDimStyles = new List<IntPtr>();
        internal static dgndimstyle* mdlDimStyle_getActive() { if (null != global::Module1.Remote) return (dgndimstyle*)(IntPtr)global::Module1.InHostDomain(MethodBase.GetCurrentMethod()); return s_activeDimStyle; }
        internal static int mdlDimStyle_isActive(dgndimstyle* style) { if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)style); return style == s_activeDimStyle ? 1 : 0; }
        internal static Bentley.Ustn.DgnModelRef* mdlDimStyle_getModelRef(dgndimstyle* style) { return global::Module1.mdlModelRef_getActive(); }
        /// <summary>Writes the style into the design file of the model (replacing its earlier copy).</summary>
        internal static int mdlDimStyle_replace(dgndimstyle* style, int options, Bentley.Ustn.DgnModelRef* modelRef)
        {
            if (null != global::Module1.Remote) return (int)global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)style, options, (IntPtr)modelRef);
            if (null == style)
                return 32768;
            if (!s_savedDimStyles.Contains((IntPtr)style))
                s_savedDimStyles.Add((IntPtr)style);
            return 0;
        }
        internal static void mdlDimStyle_free(dgndimstyle* style) { if (null != global::Module1.Remote) { global::Module1.InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)style); return; } s_savedDimStyles.Remove((IntPtr)style); }
    }
}
