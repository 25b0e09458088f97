using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  A ComplexElement-based element with special surface semantics.
    /// </summary>
    public class Surface : ComplexElement
    {
        #region Constructors
        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe Surface(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }

        /// <summary>
        /// Default constructor, does nothing.
        /// </summary>
        public Surface()
        {
        }
        #endregion
    }
}
