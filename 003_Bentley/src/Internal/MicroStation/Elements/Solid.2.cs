/*
 * A complex element that supports volume measurement. It keeps its volume, surface area and
 * m_lastMeasurementTaken value in private fields.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [CLSCompliant(false), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), Guid("8C742A6A-ACE9-11d4-AD0C-009027DDB799"), ComVisible(true)]
    public class Solid : ComplexElement, IElementVolume
    {
        private double m_volume;
        private double m_surfaceArea;
        private double m_lastMeasurementTaken;
    }
}
