// Stand-in for the CAD host maker's managed DGN platform library (Bentley.DgnPlatformNET): the value
// types and model wrappers the newer generation's settings use.
using System;
using System.Runtime.InteropServices;

namespace Bentley.DgnPlatformNET
{
    public partial struct LevelId
    {
        readonly uint m_id;
        public LevelId(uint id) { m_id = id; }
        public static explicit operator uint(LevelId id) { return id.m_id; }
    }

    /// <summary>A design file, looked up by its native name.</summary>
    public partial class DgnFile
    {
        string m_fileName;

        public static DgnFile GetDgnFile(IntPtr native)
        {
            return IntPtr.Zero == native ? null : new DgnFile { m_fileName = Marshal.PtrToStringUni(native) };
        }

        public string GetFileName() { return m_fileName; }
    }

    /// <summary>Which of the host's DGN libraries to walk.</summary>
    public enum DgnLibSelector { ElementStyles }
    public enum CellLibraryOptions { Default = 0 }
    public enum CellLibraryGroup { }
    public enum CellLibraryType { }

    /// <summary>A color of an element: a raw color index into the model's color table.</summary>
    public partial class ElementColor
    {
        int m_index;
        public ElementColor(int rawIndex) { m_index = rawIndex; }
        public int GetRawColorIndex(DgnModel model) { return m_index; }
    }

    public enum DgnElementClass { Primary = 0, PatternComponent = 1, Construction = 2, Dimension = 3, PrimaryRule = 4, LinearPatterned = 5, ConstructionRule = 6 }
    public enum SurfaceCapModeType { Open = 0, Capped = 1 }
    public enum FillModeType { None = 0, Opaque = 1, Outlined = 2 }
    public enum DgnUnitFormat { MU = 0, MUSU = 1, MUSUPU = 2 }
    public enum PrecisionFormat { DecimalWhole = 100, Decimal1Place = 101, Decimal2Places = 102, Decimal3Places = 103, Decimal4Places = 104 }
    public enum AngleMode { Degrees = 0, DegMinSec = 1, Centesimal = 2, Radians = 3, DegMin = 4 }
    public enum AnglePrecision { Whole = 0, Use1Place = 1, Use2Places = 2, Use3Places = 3, Use4Places = 4 }
    public enum SnapMode { None = 0, Nearest = 1, Keypoint = 2, MidPoint = 3, Center = 4, Origin = 5 }
    public enum GridOrientationType { View = 0, WorldXY = 1, WorldYZ = 2, WorldXZ = 3, ACS = 4 }
    public enum IsoPlaneValue { Top = 1, Left = 2, Right = 3 }
    public enum TextElementJustification { LeftTop = 0, LeftMiddle = 1, LeftBaseline = 2, CenterTop = 6, CenterMiddle = 7, CenterBaseline = 8, RightTop = 12, RightMiddle = 13, RightBaseline = 14 }
}

namespace Bentley.DgnPlatformNET.Internal
{
    /// <summary>The library's internal helpers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class InternalHelpers { }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>A model reference that is a reference attachment.</summary>
    public partial class DgnAttachment : DgnModelRef { }

    public partial class DgnModelRef
    {
        /// <summary>This model reference as an attachment (null when it is none).</summary>
        public DgnAttachment AsDgnAttachment() { return this as DgnAttachment; }
    }

    public partial class LevelHandle { }
    public partial class ViewGroup { }
    public enum ACSType { }
    public enum ACSEventType { }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public partial class Element { }
    public partial class XAttribute { }
}

namespace Bentley.Internal.DgnPlatformNET
{
    /// <summary>The library's internal helpers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class InternalHelpers { }
}
