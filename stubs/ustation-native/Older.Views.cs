// Stand-in for the CAD host's native core: the active gradient settings, dynamic view settings records, the
// host's display styles and its HUD marker tree (the host has no HUD markers).
using System;
using System.Runtime.InteropServices;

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
    internal static Bentley.Ustn.GradientSettings* bmt(ActiveSettings* settings) { return s_activeGradient; }
    internal static bool bms(GradientSymb* g) { return 0 != g->active; }
    internal static void bmr(GradientSymb* g, bool active) { g->active = active ? 1 : 0; }
    internal static int bmq(GradientSymb* g) { return g->keyCount; }
    internal static GradientMode bmp(GradientSymb* g) { return g->mode; }
    internal static void bmo(GradientSymb* g, GradientMode mode) { g->mode = mode; }
    internal static ushort bmn(GradientSymb* g) { return g->flags; }
    internal static void bmm(GradientSymb* g, ushort flags) { g->flags = flags; }
    internal static double bml(GradientSymb* g) { return g->shift; }
    internal static void bmk(GradientSymb* g, double shift) { g->shift = shift; }
    internal static double bmj(GradientSymb* g) { return g->tint; }
    internal static void bmi(GradientSymb* g, double tint) { g->tint = tint; }
    internal static double bmh(GradientSymb* g) { return g->angle; }
    internal static void bmg(GradientSymb* g, double angle) { g->angle = angle; }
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
        internal static HUDManager* GetHUDManager() { return s_hudManager; }
        internal static HUDMarkerTreeRoot* GetMarkerTreeRoot(HUDManager* manager) { return s_markerRoot; }
        /// <summary>Loads the markers visible with the settings into the tree: false when there are none.</summary>
        internal static bool LoadMarkerTree(HUDMarkerCategory* root, Bentley.Ustn.DynamicViewSettings* settings) { return false; }
        internal static int HUDMarkerCategory_GetChildCount(HUDMarkerCategory* category) { return 0; }
        internal static HUDMarkerCategory* HUDMarkerCategory_GetChild(HUDMarkerCategory* category, int index) { return null; }
        internal static string HUDMarkerCategory_GetName(HUDMarkerCategory* category) { return null; }
    }
}
