// Stand-in for the CAD host maker's managed geometry library (Bentley.GeometryNET): the point and
// matrix value types the newer generation's add-in layer uses.
namespace Bentley.GeometryNET
{
    public partial struct DPoint3d
    {
        public double X, Y, Z;
    }

    public partial struct DMatrix3d
    {
        public double XX, XY, XZ, YX, YY, YZ, ZX, ZY, ZZ;

        public static DMatrix3d Identity { get { DMatrix3d m = new DMatrix3d(); m.XX = m.YY = m.ZZ = 1.0; return m; } }
    }
}

namespace Bentley.GeometryNET.Internal
{
    /// <summary>The library's internal helpers: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class InternalHelpers { }
}
