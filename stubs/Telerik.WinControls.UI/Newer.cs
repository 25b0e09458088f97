// Stand-in for the third-party WinForms controls library (Telerik.WinControls.UI): the button element a
// native button keeps a handle to.
namespace Telerik.WinControls.UI
{
    public partial class RadButtonElement { }
}
