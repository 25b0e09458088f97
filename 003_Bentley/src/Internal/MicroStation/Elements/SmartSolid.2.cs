/*
 * A Brep subtype whose IsValid uses the same attribute 0x522E test as Brep. It reports exactly one
 * assignment whatever it contains and forwards material assignment lookups unchanged to the base
 * class.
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

    [ComVisible(true), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), CLSCompliant(false), Guid("2cc3f4cf-1a51-4cc4-9b61-adca1b1a8d87")]
    public class SmartSolid : Brep
    {
        internal unsafe SmartSolid(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        [ComVisible(false)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(msElementUnion* el)
        {
            if (0 == NativeMethods.mdlElement_attributePresent(el, 0x522E, 0))
            {
                return false;
            }
            return true;
        }

        [ComVisible(false)]
        public override int GetAssignmentsCount()
        {
            // Fixed at 1, in place of ComplexElement's count taken from AssignmentsList.
            return 1;
        }

        [ComVisible(false)]
        public override int GetMaterialAssignment(ref string materialName, ref string paletteName, int index)
        {
            return base.GetMaterialAssignment(ref materialName, ref paletteName, index);
        }
    }
}
