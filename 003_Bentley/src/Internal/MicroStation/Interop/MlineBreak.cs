/*
 * A struct with sequential layout for native interop that describes one break by its line mask,
 * flags, offset, length and angle.
 */
namespace Bentley.Internal.MicroStation.Interop
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode), Guid("26F8FCB4-1984-4FCB-BEAC-978D0908D6C5"), ComVisible(false)]
    internal struct MlineBreak
    {
        public uint lineMask;
        public uint flags;
        public double offset;
        public double length;
        public double angle;
    }
}
