// Stand-in for the CAD host maker's WPF UI library (Bentley.UI): the product color schemes, the theme
// for a scheme, the dark-theme switch of WPF windows, and the theme manager of the Windows Forms forms
// (it colors the open forms dark or light).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Bentley.UI.Vendor.Wpf.App
{
    using Bentley.UI.Drawing;

    /// <summary>The color schemes of the product (as the UI color schemes).</summary>
    public enum ProductColorScheme { Light = 0, Dark = 1 }

    public static partial class WpfThemeManager
    {
        /// <summary>The theme of a product color scheme.</summary>
        public static WpfTheme GetTheme(ProductColorScheme scheme) { return new WpfTheme((ColorScheme)scheme); }
    }

    /// <summary>Whether WPF windows use the dark theme.</summary>
    public static partial class DarkThemeHelper
    {
        public static bool IsDarkThemeEnabled { get; set; }
    }
}

namespace Bentley.UI.Controls.WinForms
{
    using Bentley.UI.Vendor.Wpf.App;

    /// <summary>Colors the product's open Windows Forms forms for the dark or the light theme.</summary>
    public partial class ThemeManager
    {
        static readonly ThemeManager s_instance = new ThemeManager();

        public static ThemeManager Instance { get { return s_instance; } }
        public static bool IsLegacyDarkTheme { get; set; }
        public static ProductColorScheme TelerikScheme { get; private set; }

        public static IEnumerable<System.Windows.Forms.Form> OpenForms
        {
            get { return System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList(); }
        }

        public void ApplyTheme(System.Windows.Forms.Control control, bool dark)
        {
            control.BackColor = dark ? Color.FromArgb(45, 45, 48) : SystemColors.Control;
            control.ForeColor = dark ? Color.WhiteSmoke : SystemColors.ControlText;
            foreach (System.Windows.Forms.Control child in control.Controls)
                ApplyTheme(child, dark);
        }

        /// <summary>The scheme the third-party WPF controls are styled for.</summary>
        public static void ApplyTelerikTheme(ProductColorScheme scheme) { TelerikScheme = scheme; }
    }
}
