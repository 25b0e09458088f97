using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Bentley.UI.Drawing;
using Bentley.UI.Vendor.Wpf.App;
using System.Windows.Controls;

namespace Bentley.MstnPlatformNET.WPF
{
    /// <summary>
    /// Specifies a theme style resource to load for a WPF add-in
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class ThemeStyleAttribute : Attribute
    {
        string m_uri = null;
        ColorScheme m_scheme = ColorScheme.NotSet;
        /// <summary>
        /// Theme style constructor
        /// </summary>
        /// <param name="uri">fully specified uri for theme xmal resource</param>
        public ThemeStyleAttribute(string uri)
        {
            this.Uri = uri;
        }

        /// <summary>
        /// Theme style constructor
        /// </summary>
        /// <param name="assemblyName">Name of assembly where resource is located</param>
        /// <param name="path">Resource path in assembly</param>
        public ThemeStyleAttribute(string assemblyName, string path)
        {
            m_scheme = ColorScheme.NotSet;
            string trimmedPath = path.TrimStart(new char[] { '/' });
            string uri = string.Format("pack://application:,,,/{0};component/{1}", assemblyName, trimmedPath);
            this.Uri = uri;
        }

        /// <summary>
        /// Uri to load
        /// </summary>
        public virtual string Uri
        {
            get { return m_uri; }
            private set { m_uri = value; }
        }

        /// <summary>
        /// Theme color
        /// </summary>
        public virtual ColorScheme Scheme
        {
            get { return m_scheme; }
            set { m_scheme = value; }
        }
    }

    /// <summary>
    /// AddIn base class for WPF add-ins
    /// </summary>
    public abstract class WpfAddIn : AddIn
    {
        /// <summary>
        /// AddIn base class for WPF add-ins
        /// </summary>
        /// <param name="mdlDescriptor">AddIn handle passed in through Main entrypoint</param>
        protected WpfAddIn(IntPtr mdlDescriptor)
            : base(mdlDescriptor)
        {
            RegisterThemeDefinitions();
        }

        private void RegisterThemeDefinitions()
        {
            object[] attributes = this.GetType().GetCustomAttributes(typeof(ThemeStyleAttribute), false);
            if (attributes.Length > 0)
            {
                BentleyApplication app = BentleyApplication.CurrentBentleyApp;
                if (null != app)
                {
                    //Load Default Themes
                    LoadThemeForScheme(ColorScheme.NotSet);
                    LoadThemeForScheme(app.Theme.ColorScheme);

                    app.ThemeChanged += HandleThemeChange;
                }
            }
        }

        /// <summary>
        /// Handles Bentley UI theme change event to support add-in styles
        /// </summary>
        /// <param name="sender"> sender of event</param>
        /// <param name="args">Contains information about the theme state change</param>
        public void HandleThemeChange(object sender, ThemeChangedEventArgs args)
        {
            if (Enum.IsDefined(typeof(ColorScheme), args.OldScheme))
                UnloadThemeForScheme(args.OldScheme);
            if (Enum.IsDefined(typeof(ColorScheme), args.NewScheme))
                LoadThemeForScheme(args.NewScheme);
        }

        private void LoadThemeForScheme(ColorScheme scheme)
        {
            foreach (ThemeStyleAttribute attribute in GetThemeAttributeForScheme(scheme))
            {
                WpfThemeManager.LoadExternalStyles(attribute.Uri);
            }
        }
        private void UnloadThemeForScheme(ColorScheme scheme)
        {
            foreach (ThemeStyleAttribute attribute in GetThemeAttributeForScheme(scheme))
            {
                WpfThemeManager.UnloadExternalStyles(attribute.Uri);
            }
        }

        private List<ThemeStyleAttribute> GetThemeAttributeForScheme(ColorScheme scheme)
        {
            object[] attributes = this.GetType().GetCustomAttributes(typeof(ThemeStyleAttribute), false);
            List<ThemeStyleAttribute> styles = new List<ThemeStyleAttribute>();
           
            for (int i = 0; i < attributes.Length; ++i)
            {
                object attribute = attributes[i];
                if (attribute.GetType() == typeof(ThemeStyleAttribute))
                {
                    if (((ThemeStyleAttribute)attribute).Scheme == scheme)
                    {
                        styles.Add((ThemeStyleAttribute)attribute);
                    }
                }
            }
            return styles;
        }
    }  
}
