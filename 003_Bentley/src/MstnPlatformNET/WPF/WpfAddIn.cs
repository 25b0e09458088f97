/*
 * Loads the theme styles an add-in declares through ThemeStyleAttribute into the WPF theme manager
 * when the add-in is constructed, and swaps them as the application's color scheme changes.
 * Attributes with the -1 scheme and those matching the current scheme load first. After that, each
 * ThemeChanged event unloads the old scheme's styles and loads the new one's.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Bentley.MstnPlatformNET.WPF
    {


    public abstract class WpfAddIn : AddIn
        {
        protected WpfAddIn (System.IntPtr mdlDescriptor)
            : base (mdlDescriptor)
            {
            RegisterThemeDefinitions ();
            }

        private void RegisterThemeDefinitions ()
            {
            // Only attributes declared directly on the concrete add-in class count, not those on
            // its base classes.
            object[] attrs = GetType ().GetCustomAttributes (typeof (ThemeStyleAttribute), inherit: false);

            // we don't have any theme definition
            if (0 == attrs.Length)
                return;

            Bentley.UI.Vendor.Wpf.App.BentleyApplication app = Bentley.UI.Vendor.Wpf.App.BentleyApplication.CurrentBentleyApp;

            // Without a running application nothing loads and no handler is attached, so later
            // scheme changes are not followed either.
            if (null != app)
                {
                LoadThemeForScheme (unchecked((Bentley.UI.Drawing.ColorScheme)(-1)));
                LoadThemeForScheme (app.Theme.ColorScheme);

                app.ThemeChanged += HandleThemeChange;
                }
            }

        public void HandleThemeChange (object sender, Bentley.UI.Vendor.Wpf.App.ThemeChangedEventArgs args)
            {
            // Enum.IsDefined skips any scheme value not declared in ColorScheme, so a -1 value is
            // neither unloaded nor loaded here unless it is a member.
            if (System.Enum.IsDefined (typeof (Bentley.UI.Drawing.ColorScheme), args.OldScheme))
                UnloadThemeForScheme (args.OldScheme);

            if (System.Enum.IsDefined (typeof (Bentley.UI.Drawing.ColorScheme), args.NewScheme))
                LoadThemeForScheme (args.NewScheme);
            }

        private void LoadThemeForScheme (Bentley.UI.Drawing.ColorScheme scheme)
            {
            foreach (ThemeStyleAttribute themeStyleAttribute in GetThemeAttributeForScheme (scheme))
                Bentley.UI.Vendor.Wpf.App.WpfThemeManager.LoadExternalStyles (themeStyleAttribute.Uri);
            }

        private void UnloadThemeForScheme (Bentley.UI.Drawing.ColorScheme scheme)
            {
            foreach (ThemeStyleAttribute themeStyleAttribute in GetThemeAttributeForScheme (scheme))
                Bentley.UI.Vendor.Wpf.App.WpfThemeManager.UnloadExternalStyles (themeStyleAttribute.Uri);
            }

        private List<ThemeStyleAttribute> GetThemeAttributeForScheme (Bentley.UI.Drawing.ColorScheme scheme)
            {
            object[] attrs = GetType ().GetCustomAttributes (typeof (ThemeStyleAttribute), inherit: false);
            List<ThemeStyleAttribute> foundStyles = new List<ThemeStyleAttribute> ();
            for (int index = 0; index < attrs.Length; ++index)
                {
                object attr = attrs[index];
                // The exact-type test leaves out instances of classes derived from
                // ThemeStyleAttribute.
                if (attr.GetType () != typeof (ThemeStyleAttribute))
                    continue;

                ThemeStyleAttribute themeStyleAttribute = (ThemeStyleAttribute) attr;

                if (themeStyleAttribute.Scheme != scheme)
                    continue;

                foundStyles.Add (themeStyleAttribute);
                }
            return foundStyles;
            }

        }
    }
