/*
 * A Brep subtype identified by attribute 0x5229. IsValid returns true when the native attribute
 * lookup on the raw element reports a nonzero result, and false when it reports 0.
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

    [CLSCompliant(false), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), Guid("8C742A69-ACE9-11d4-AD0C-009027DDB799"), ComVisible(true)]
    public class FeatureSolid : Brep
    {
        internal unsafe FeatureSolid(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        [ComVisible(false)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(msElementUnion* el)
        {
            // This uses 0x5229, where Brep.IsValid and SmartSolid.IsValid use 0x522E.
            if (0 == NativeMethods.mdlElement_attributePresent(el, 0x5229, 0))
            {
                return false;
            }
            return true;
        }
    }
}
