// Stand-in for the CAD host maker's WPF UI library (Bentley.UI): the third-party controls' dark theme the
// application adds or removes, its answer to a system colour change, the Windows Forms dark flag, and
// pumping the WPF dispatcher.
using System.Windows.Threading;

namespace Bentley.UI.Vendor.Wpf.App
{
    public partial class BentleyApplication
    {
        /// <summary>Whether the third-party controls' Expression dark theme is in the application's styles.</summary>
        public static bool IsTelerikExpressionDarkThemeAdded { get; private set; }
        public static void AddTelerikExpressionDarkTheme() { IsTelerikExpressionDarkThemeAdded = true; }
        public static void RemoveTelerikExpressionDarkTheme() { IsTelerikExpressionDarkThemeAdded = false; }

        /// <summary>System colours changed: the running application applies its theme again.</summary>
        public static void HandleSystemChange()
        {
            BentleyApplication app = CurrentBentleyApp;
            if (null != app)
                app.Theme = app.Theme;
        }
    }
}

namespace Bentley.UI.Controls.WinForms
{
    public partial class ThemeManager
    {
        public bool IsDarkThemeEnabled { get; set; }
    }
}

namespace Bentley.UI.Threading
{
    public static partial class DispatcherHelper
    {
        /// <summary>Processes the dispatcher's pending work down to background priority, then returns.</summary>
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f => { ((DispatcherFrame)f).Continue = false; return null; }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
