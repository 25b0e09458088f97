/*
 * A complex element type whose only code is an internal constructor that forwards the native
 * handle and parent to ComplexElement.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using Bentley.Ustn.Element;

    [CLSCompliant(false), ComVisible(true), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    public class ComplexString : ComplexElement
    {
        internal unsafe ComplexString(ElemHandle* el, object parent) : base(el, parent)
        {
        }
    }
}
