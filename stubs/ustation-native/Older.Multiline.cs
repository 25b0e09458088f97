// Stand-in for the CAD host's native core: multiline caps and profiles. A multiline in the element store keeps its
// three caps (start, end, joints), each with its line definition bits, flags and angle.
using System;
using System.Collections.Generic;
using System.Reflection;
using Bentley.Ustn.Element;

internal unsafe partial class Module1
{
    internal sealed class MultilineCap : MarshalByRefObject
    {
        public uint Definition, Flags;
        public double Angle;
    }

    /// <summary>The cap (0 start, 1 end, 2 joints) of a multiline, kept in the element's parameters (edits copy them).</summary>
    internal static MultilineCap mdlMline_getCap(void* element, uint cap)
    {
        if (null != Remote) return (MultilineCap)InHostDomain(MethodBase.GetCurrentMethod(), (IntPtr)element, cap);
        ElementData data = ElementOf(element);
        object stored;
        int key = -1000 - (int)cap;
        if (!data.Parameters.TryGetValue(key, out stored))
            data.Parameters[key] = stored = new MultilineCap();
        return (MultilineCap)stored;
    }
}

/// <summary>A multiline element record as the multiline functions read it.</summary>
public struct mlineElm { public int numProfiles; }
/// <summary>One line of a multiline's profile.</summary>
public struct mlineprofile { public double dist; }
/// <summary>The symbology of a multiline profile line or cap.</summary>
public struct mlinesymbology { public uint color; }
/// <summary>A custom line style parameter set.</summary>
public struct StyleParam { public uint modifiers; }

namespace Bentley.Internal.MicroStation
{
    internal static unsafe partial class NativeMethods
    {
        /// <summary>The first profile after the multiline record: the element store keeps no profiles there.</summary>
        internal static mlineprofile* mdlMline_firstProfile(mlineElm* element) { return null; }
        /// <summary>The custom line style of a profile or cap: the element store keeps none.</summary>
        internal static int mdlMline_extractCustomStyle(int* styleNo, StyleParam* @params, msElementUnion* element, int isCap, int index) { *styleNo = 0; return 32768; }
    }
}
/// <summary>The element header's data part as the linear functions read it: the point count.</summary>
public struct msElementHeader { public msElementHeaderData DATA; }
public struct msElementHeaderData { public msLineCircleData LINE_CIRCLE; }
public struct msLineCircleData { public uint numPts; }
