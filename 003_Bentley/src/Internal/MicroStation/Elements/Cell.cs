using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.ApplicationBlocks;
using Bentley.Internal.MicroStation.Geometry;
using Bentley.Internal.Exceptions;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  The Cell class corresponds to a MicroStation cell element.
    /// </summary>
    public partial class Cell : ComplexElement, IElementRotation, IElementScale, IAreaPatternHost
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe Cell(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///  Returns NORMAL or POINT, depending on which display type this cell is (pointcell or ordinaryCell).
        /// </summary>
        public Cell.CellDisplayType CellType
        {
            get
            {
                if (this.IsSnappable && !this.IsViewDependent)
                {
                    return CellDisplayType.Point;
                }
                else
                {
                    return CellDisplayType.Normal;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Transforms the element descriptor about the given origin.
        /// </summary>
        /// <param name="origin">
        ///  Origin of the transformation in world coordinates
        /// </param>
        /// <param name="transform">
        ///  The transformation to apply
        /// </param>
        /// <param name="descr">
        ///  The element descriptor to transform
        /// </param>
        private unsafe void ApplyTransform(_dPoint3d* origin, transform* transform, msElementDescr* descr)
        {
            Module1.mdlCurrTrans_begin();
            Module1.mdlCurrTrans_identity();
            Module1.mdlCurrTrans_translateOriginWorld(origin);
            Module1.mdlElmdscr_transform(descr, transform);
            Module1.mdlCurrTrans_end();
        }

        /// <summary>
        ///  Returns true if this cell contains at least one renderable element 
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual unsafe bool AreChildrenRenderable()
        {
            IIterator iter = this.GetChildrenIterator();
            if (null != iter)
            {
                while (iter.MoveNextElement())
                {
                    Element child = iter.CurrentElement;
                    if (null != child && child.IsRenderable)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Element Overrides

        /// <summary>
        /// Returns true if this element is renderable (elements visibility)
        /// </summary>
        public override bool IsRenderable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return AreChildrenRenderable(); }
        }

        public override bool CanHaveMaterialAttachment
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return false; }
        }

        /// <summary>
        /// Returns true if this element allows material assignments on its children
        /// </summary>
        public override bool ChildrenCanHaveMaterialAttachments
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return !this.IsSnappable || this.IsViewDependent;
            }
        }

        #endregion
    }
}
