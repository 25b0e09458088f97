// Stand-in for the CAD host's native core: the active settings the customization editor reads back as a tool's
// defaults (those the newer generation's Settings wrote; 0 while unset), and the grid mode, which nothing in 003 sets.
internal unsafe partial class Module1
{
    internal static double mossSettings_getDouble(ActiveDoubleParams id) { object v; return ActiveParams.TryGetValue(id, out v) ? (double)v : 0.0; }

    internal static int s_gridMode;
    internal static int mossSettings_getGridMode() { return s_gridMode; }
}
