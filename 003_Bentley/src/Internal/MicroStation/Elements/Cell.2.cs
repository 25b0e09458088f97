/*
 * Represents a cell, a complex element whose renderability and material rules come from its
 * children and its display type. IsRenderable walks the children with the inherited iterator and
 * returns true as soon as one child is renderable. CellType is Point for a snappable,
 * view-independent element and Normal otherwise. ChildrenCanHaveMaterialAttachments is false only
 * for Point, while the cell itself never takes a material attachment.
 */
namespace Bentley.Internal.MicroStation.Elements
{
    using Bentley.Internal.MicroStation.Interop;
    using Bentley.Internal.MicroStation.Wrappers;
    using Bentley.Internal.MicroStation.Xml;
    using Bentley.Geometry;
    using Bentley.Ustn.Element;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;

    [Guid("8C742A67-ACE9-11d4-AD0C-009027DDB799"), CLSCompliant(false), SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode), ComVisible(true)]
    public partial class Cell : ComplexElement, IElementRotation, IElementScale, IAreaPatternHost
    {
        internal unsafe Cell(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        /// <summary>
        /// This is the same sequence as Brep.ApplyTransform: identity, then translation to origin,
        /// then the descriptor transform, all between begin and end.
        /// </summary>
        private unsafe void ApplyTransform(_dPoint3d* origin, transform* transform, msElementDescr* descr)
        {
            NativeMethods.mdlCurrTrans_begin();
            NativeMethods.mdlCurrTrans_identity();
            NativeMethods.mdlCurrTrans_translateOriginWorld(origin);
            NativeMethods.mdlElmdscr_transform(descr, transform);
            NativeMethods.mdlCurrTrans_end();
        }

        /// <summary>
        /// Returns false when there is no iterator, no first child or no renderable child, and null
        /// children are skipped. The do-while tests the child fetched by the first MoveNextElement
        /// before advancing.
        /// </summary>
        protected virtual bool AreChildrenRenderable()
        {
            IIterator childrenIterator = base.GetChildrenIterator();
            if ((null != childrenIterator) && childrenIterator.MoveNextElement())
            {
                do
                {
                    Element currentElement = childrenIterator.CurrentElement;
                    if ((null != currentElement) && currentElement.IsRenderable)
                    {
                        return true;
                    }
                }
                while (childrenIterator.MoveNextElement());
            }
            return false;
        }

        [ComVisible(false)]
        public CellDisplayType CellType
        {
            get
            {
                // Both conditions must hold, so a snappable cell that is view dependent still
                // reports Normal.
                if (base.IsSnappable && !base.IsViewDependent)
                {
                    return CellDisplayType.Point;
                }
                return CellDisplayType.Normal;
            }
        }

        [ComVisible(false)]
        public override bool IsRenderable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.AreChildrenRenderable();
            }
        }

        [ComVisible(false)]
        public override bool CanHaveMaterialAttachment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        [ComVisible(false)]
        public override bool ChildrenCanHaveMaterialAttachments
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // This is the same as CellType != Point.
                return ((CellDisplayType.Point != this.CellType) ? true : false);
            }
        }

        [Guid("4DAC5CF5-419B-4ca5-8C37-B5825ADA4A37"), ComVisible(true)]
        public enum CellDisplayType
        {
            /// <summary>
            /// Normal is 0, so a default-valued CellDisplayType is Normal.
            /// </summary>
            Point = 1,
            Normal = 0
        }
    }
}
