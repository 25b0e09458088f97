/*
 * TableEntry subtype for line styles that passes its native handle to the base constructor and
 * overrides the write-only Name property.
 */
using Bentley.Ustn.Element;
namespace Bentley.Internal.MicroStation.Elements
    {
    public class LineStyle : TableEntry
        {
        unsafe internal LineStyle (ElemHandle *el, object parent): base (el, parent)
            {
            }
        public override string Name
            {
            set
                {
                }
            }
        }
    }
