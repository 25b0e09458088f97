// Stand-in for the CAD host's native core: what the newer generation's detailing symbol style editor reads of the
// active settings — the active model, the active line weight, the active level's name and the active line style's
// name (the standard styles 0 to 7 are named by their number; the stand-in keeps no custom line styles).
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
    /// <summary>The active model (a pointer to its name, as activeDesign_getModel hands it over).</summary>
    internal static IntPtr activeModelReference() { return (IntPtr)activeDesign_getModel(); }

    internal static uint mossSettings_getUInt32(ActiveUInt32Params id) { object v; return ActiveParams.TryGetValue(id, out v) ? (uint)v : 0; }
    internal static int mossSettings_getInt32(ActiveInt32Params id) { object v; return ActiveParams.TryGetValue(id, out v) ? (int)v : 0; }

    internal static uint mdlLevel_getActive() { return RefUtil.s_activeLevel; }

    /// <summary>The name of the model's level of that id; null when it has none.</summary>
    internal static string mdlLevel_getName(void* modelRef, uint levelId)
    {
        foreach (KeyValuePair<string, uint> level in s_levelNames)
            if (level.Value == levelId)
                return level.Key;
        return null;
    }

    internal static string mdlLineStyle_nameFromNumber(int styleNumber, void* modelRef)
    {
        return 0 <= styleNumber && styleNumber <= 7 ? styleNumber.ToString() : null;
    }
}
