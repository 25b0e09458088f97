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
    ///  Wraps a MicroStation plan type view element.
    /// </summary>
    public class PlanView : View
    {
        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe PlanView(ElemHandle* el, object parent) : base(el, parent)
        {
        }
    }
}
