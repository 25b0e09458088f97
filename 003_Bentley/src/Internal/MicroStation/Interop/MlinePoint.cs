/*
 * A struct with sequential layout for native interop that holds one point record: a 3D point,
 * flags, a reserved field, a break number, a break count and a radius.
 */
namespace Bentley.Internal.MicroStation.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using Bentley.Geometry;

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode), Guid("D14F4B42-D2B0-42C7-A6FB-689EA82A1B16"), ComVisible(false)]
    internal struct MlinePoint
    {
        public DPoint3d point;
        public ushort flags;
        public ushort reserved;
        public ushort breakNo;
        public ushort nBreaks;
        public double radius;
    }
}
