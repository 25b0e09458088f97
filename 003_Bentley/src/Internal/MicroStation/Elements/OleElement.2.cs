/*
 * A complex element for embedded OLE objects that declares scale and rotation support. It has a
 * constructor that forwards the native handle and parent, and an enum of three view rotation
 * modes.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Wrappers;
    using Bentley.Internal.MicroStation.Xml;
    using Bentley.Geometry;
    using Bentley.Ustn.Element;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), CLSCompliant(false), Guid("A1C7A5C1-9ACD-4b36-A4BC-922166A8B528"), ComVisible(true)]
    public class OleElement : ComplexElement, IElementScale, IElementRotation
    {
        internal unsafe OleElement(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        [ComVisible(false)]
        public virtual void SetRotation(ref DMatrix3d rotation)
        {
        }

        [Guid("6758B4B8-5B5B-4cfb-9816-C1932CE91F8B"), ComVisible(true)]
        public enum OleViewRotationMode
        {
            OleViewRotation_AutoCAD = 2,
            OleViewRotation_ViewDependent = 1,
            /// <summary>
            /// ViewIndependent is 0, so a default-valued OleViewRotationMode is ViewIndependent.
            /// </summary>
            OleViewRotation_ViewIndependent = 0
        }
    }
}
