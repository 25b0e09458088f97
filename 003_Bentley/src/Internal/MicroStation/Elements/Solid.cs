using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  A ComplexElement-based element that represents solid model geometry.
    /// </summary>
    public class Solid : ComplexElement    , IElementVolume
    {
        #region Constructors
        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe Solid(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }

        /// <summary>
        /// Default constructor, does nothing.
        /// </summary>
        public Solid()
        {
        }
        #endregion
    }
}
