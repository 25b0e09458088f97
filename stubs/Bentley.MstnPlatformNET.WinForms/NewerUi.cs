// Stand-in for the CAD host maker's WinForms library (Bentley.MstnPlatformNET.WinForms): what 003's element
// template code asks of an object behind property pane values (the model whose colors it uses).
using Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatformNET.WinForms.ECPropertyPane
{
    /// <summary>Names the model whose color table the colors of a property pane refer to.</summary>
    public partial interface IColorDgnModelProvider
    {
        DgnModel GetColorModel();
    }
}

namespace Bentley.MstnPlatformNET.WinForms.ElementColor
{
    /// <summary>The element color editors: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class ElementColorEditors { }
}
