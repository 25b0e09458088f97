/*
 * A complex element that keeps a surface area and an m_lastMeasurementTaken value in private
 * fields. Unlike Solid, it has no volume field.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [Guid("8C742A6B-ACE9-11d4-AD0C-009027DDB799"), CLSCompliant(false), ComVisible(true), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    public class Surface : ComplexElement
    {
        private double m_surfaceArea;
        private double m_lastMeasurementTaken;
    }
}
