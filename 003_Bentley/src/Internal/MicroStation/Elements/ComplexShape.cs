/*
 * A complex element that can host area patterns. Its only code is an internal constructor that
 * passes the native handle and parent to ComplexElement.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using Bentley.Ustn.Element;

    [ComVisible(true), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), CLSCompliant(false)]
    public partial class ComplexShape : ComplexElement, IAreaPatternHost
    {
        internal unsafe ComplexShape(ElemHandle* el, object parent) : base(el, parent)
        {
        }
    }
}
