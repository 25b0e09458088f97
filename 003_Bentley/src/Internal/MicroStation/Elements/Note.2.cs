/*
 * A complex element for notes. Its static IsValid passes a raw element handle to the native note
 * test and returns that answer.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Wrappers;
    using Bentley.Internal.MicroStation.Xml;
    using Bentley.Ustn.Element;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [ComVisible(true), Guid("367AA21E-B242-4a22-B11D-FFBBF3A6949F"), CLSCompliant(false), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
    public class Note : ComplexElement
    {
        internal unsafe Note(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        [ComVisible(false)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(ElemHandle* el)
        {
            // The native test returns a bool directly, so its answer passes through unchanged.
            if (!NativeMethods.mdlNote_isNote(el))
            {
                return false;
            }
            return true;
        }
    }
}
