using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Geometry;
using Bentley.Internal.Exceptions;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Wraps a MicroStation detail type view element.
    /// </summary>
    public class DetailView : View
    {
        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe DetailView(ElemHandle* el, object parent) : base(el, parent)
        {
        }
    }
}
