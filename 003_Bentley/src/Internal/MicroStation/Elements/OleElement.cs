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
    ///  Represents an OLE object element in MicroStation.
    /// </summary>
    public class OleElement : ComplexElement, IElementScale, IElementRotation
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe OleElement(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///  Ignores the given rotation; the OLE object keeps its current rotation.
        /// </summary>
        /// <param name="rotation">
        ///  The rotation matrix.
        /// </param>
        public virtual void SetRotation(ref DMatrix3d rotation)
        {
        }

        #endregion
    }
}
