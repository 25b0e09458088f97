// Stand-in for the CAD host maker's geometry library: the vector type and the point and matrix members
// that the older generation's element wrappers use.
using System;

namespace Bentley.Geometry
{
    public partial struct DVector3d
    {
        public double x, y, z;

        public DVector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public double Magnitude { get { return Math.Sqrt(x * x + y * y + z * z); } }

        public void Init(ref DPoint3d point) { x = point.x; y = point.y; z = point.z; }

        public void ScaleInPlace(double scale) { x *= scale; y *= scale; z *= scale; }
    }

    public partial struct DPoint3d
    {
        public void Init(ref DVector3d vector) { x = vector.x; y = vector.y; z = vector.z; }
    }

    public partial struct DMatrix3d
    {
        /// <summary>Column 0, 1 or 2 (the x, y or z axis of the rotation).</summary>
        public DVector3d GetColumn(int index)
        {
            switch (index)
            {
                case 0: return new DVector3d(XX, YX, ZX);
                case 1: return new DVector3d(XY, YY, ZY);
                default: return new DVector3d(XZ, YZ, ZZ);
            }
        }

        public void SetColumn(int index, ref DVector3d column)
        {
            switch (index)
            {
                case 0: XX = column.x; YX = column.y; ZX = column.z; break;
                case 1: XY = column.x; YY = column.y; ZY = column.z; break;
                default: XZ = column.x; YZ = column.y; ZZ = column.z; break;
            }
        }
    }
}
