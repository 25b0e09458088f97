using Bentley.MicroStation.Exceptions;
using Bentley.MicroStation.Internal.Element;
using Bentley.Geometry;
using Bentley.Ustn;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    /// This class wraps a MicroStation Dimension
    /// </summary>
    /// <remarks>
    /// This class represents a DimensionElement in the DOM
    /// </remarks>
    public class Dimension : Element
    {
        internal unsafe Dimension(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        public Dimension()
        {
        }



    }

}
