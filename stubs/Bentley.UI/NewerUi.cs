// Stand-in for the CAD host maker's WPF UI library (Bentley.UI): the color scheme, the WPF application that
// carries the current theme, and the theme manager that merges add-in style dictionaries into the application.
using System;
using System.Linq;
using System.Windows;

namespace Bentley.UI.Drawing
{
    /// <summary>The UI color schemes.</summary>
    public enum ColorScheme { NotSet = -1, Light = 0, Dark = 1 }
}

namespace Bentley.UI.Vendor.Wpf.App
{
    using Bentley.UI.Drawing;

    /// <summary>A theme: its color scheme.</summary>
    public partial class WpfTheme
    {
        public WpfTheme(ColorScheme scheme) { ColorScheme = scheme; }
        public ColorScheme ColorScheme { get; private set; }
    }

    /// <summary>The old and the new scheme of a theme change.</summary>
    public partial class ThemeChangedEventArgs : EventArgs
    {
        public ThemeChangedEventArgs(ColorScheme oldScheme, ColorScheme newScheme) { OldScheme = oldScheme; NewScheme = newScheme; }
        public ColorScheme OldScheme { get; private set; }
        public ColorScheme NewScheme { get; private set; }
    }

    /// <summary>The WPF application of the product: its theme, and an event when the theme changes.</summary>
    public partial class BentleyApplication : Application
    {
        WpfTheme m_theme = new WpfTheme(ColorScheme.Light);

        /// <summary>The running application when it is one of these; else null.</summary>
        public static BentleyApplication CurrentBentleyApp { get { return Current as BentleyApplication; } }

        public WpfTheme Theme
        {
            get { return m_theme; }
            set
            {
                WpfTheme old = m_theme;
                m_theme = value;
                ThemeChanged?.Invoke(this, new ThemeChangedEventArgs(old.ColorScheme, value.ColorScheme));
            }
        }

        public event EventHandler<ThemeChangedEventArgs> ThemeChanged;
    }

    /// <summary>Merges style dictionaries named by pack URI into the running application's resources.</summary>
    public static partial class WpfThemeManager
    {
        public static void LoadExternalStyles(string uri)
        {
            if (null == Application.Current)
                return;
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(uri, UriKind.RelativeOrAbsolute) });
        }

        public static void UnloadExternalStyles(string uri)
        {
            if (null == Application.Current)
                return;
            var dictionaries = Application.Current.Resources.MergedDictionaries;
            foreach (ResourceDictionary dictionary in dictionaries.Where(d => null != d.Source && d.Source.OriginalString == uri).ToList())
                dictionaries.Remove(dictionary);
        }
    }
}
