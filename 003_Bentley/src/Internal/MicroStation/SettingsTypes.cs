/*
 * The kinds of the active settings: each is the host's setting value cast to a named type.
 */
namespace Bentley.Internal.MicroStation
{
    public enum PointType { }
    public enum ElementClassType { }
    public enum SurfaceCapModeType { }
    public enum FillModeType { None = 0, Opaque = 1, Filled = 2 }
    public enum CoordinateFormatType { SubUnits = 1 }
    public enum CoordinateAccuracyType { CoordinateAccuracy0th = 0, CoordinateAccuracyHalf = 0x81, CoordinateAccuracy4 = 4 }
    public enum AngleFormatType { }
    public enum AngleModeType { }
    public enum AngleAccuracyType { }
    public enum GridOrientationType { }
    public enum IsoPlaneModeType { }
    public enum TextJustificationType { }
    public enum NodeJustificationType { }
}
