/*
 * Declares the attribute an add-in class carries to name a WPF resource dictionary for theme
 * loading, optionally tied to one color scheme.
 */
using Bentley.UI.Drawing;
using Bentley.UI.Vendor.Wpf.App;
using System;

namespace Bentley.MstnPlatformNET.WPF
    {
    [AttributeUsage (AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class ThemeStyleAttribute : System.Attribute
        {
        // ColorScheme.Default value is causing problems, using -1 instead
        const ColorScheme DefaultScheme = unchecked((ColorScheme) (-1)); 

        public ThemeStyleAttribute (string uri)
            {
            Uri = uri;
            }

        public ThemeStyleAttribute (string assemblyName, string path)
            {
            Scheme = DefaultScheme;
            string uri = string.Format ("pack://application:,,,/{0};component/{1}", assemblyName, path.TrimStart ('/'));
            Uri = uri;
            }

        public virtual string Uri
            {
            get
                {
                return m_uri;
                }
            private set
                {
                m_uri = value;
                }
            }

        public virtual ColorScheme Scheme
            {
            get
                {
                return m_scheme;
                }
            set
                {
                m_scheme = value;
                }
            }

        private string m_uri;
        private ColorScheme m_scheme = DefaultScheme;
        }


    }
