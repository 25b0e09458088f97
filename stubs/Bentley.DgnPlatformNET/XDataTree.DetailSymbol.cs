// Stand-in for the CAD host maker's managed DGN platform library (Bentley.DgnPlatformNET): what 003's detailing
// symbol style editor uses — an element color from a raw color index, and the detailing symbol style schema
// with its base class (the class every detailing symbol style instance has).
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.DgnPlatformNET
{
    public partial class ElementColor
    {
        public ElementColor(uint rawIndex, DgnModel model) { m_index = (int)rawIndex; }
    }
}

namespace Bentley.DgnPlatformNET.XDataTree
{
    public static partial class DetailingSymbolStyleManager
    {
        public const string BaseClassName = "DetailingSymbolStyle";
        public static readonly IECSchema BaseSchema = new ECSchema("DetailingSymbolStyle", 1, 0, new IECClass[] { new ECClass(BaseClassName, new List<string>()) });
    }
}
