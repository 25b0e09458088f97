// Stand-in for the CAD host maker's geometry library: the point, vector and matrix value types 003 uses.
using System;

namespace Bentley.Geometry
{
    public partial struct DPoint3d
    {
        public double x, y, z;

        public DPoint3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public double Distance(ref DPoint3d other)
        {
            double dx = x - other.x, dy = y - other.y, dz = z - other.z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }

    public struct DPoint2d
    {
        public double x, y;
    }

    public partial struct DMatrix3d
    {
        public double XX, XY, XZ, YX, YY, YZ, ZX, ZY, ZZ;

        public static DMatrix3d Identity
        {
            get { DMatrix3d m = new DMatrix3d(); m.XX = m.YY = m.ZZ = 1; return m; }
        }
    }
}

namespace Bentley.Geometry
{
    public struct Angle
    {
        public double Radians;
    }
}
