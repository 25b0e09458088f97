/*
 * A complex element for a shared cell definition. Its write-only IsAnnotation property sends the
 * flag straight to the native element.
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

    [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), Guid("019AD010-D2AC-11d5-80DA-00010240B5EC"), ComVisible(true), CLSCompliant(false)]
    public class SharedCellDefinition : ComplexElement
    {
        internal unsafe SharedCellDefinition(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        [ComVisible(false)]
        public unsafe bool IsAnnotation
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The bool becomes 1 or 0 and is written to the native element obtained from
                // EditHandle.
                NativeMethods.mdlSharedCellDef_setIsAnnotation(NativeMethods.GetNativeElement(base.EditHandle), value ? 1 : 0);
            }
        }
    }
}
