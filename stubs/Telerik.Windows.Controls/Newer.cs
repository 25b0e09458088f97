// Stand-in for the third-party WPF controls library (Telerik.Windows.Controls): the ribbon view the main
// window hosts (a plain WPF control here).
namespace Telerik.Windows.Controls
{
    public partial class RadRibbonView : System.Windows.Controls.Control { }
}
