/*
 * Managed holders for named expressions: a lookup spec pairing a name with a file, keywords with
 * name, label, description and icon, and expressions carrying text plus required symbol sets and
 * keywords. The internal constructors set defaults and then fill the object from a native
 * XAttribute through LoadFromXAttribute. The public constructors copy caller collections into new
 * StringCollections. Both Label properties fall back to the name, and ToString returns Label, so
 * display text follows the label or else the name.
 */
using System;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Stores the name and file name exactly as given, null included, and offers no way to change
    /// them afterwards.
    /// </summary>
    public class NamedExpressionLookupSpec
    {
        private string   m_Name;
        private string   m_Filename;

        public
        NamedExpressionLookupSpec (string    name,
                                   string    filename)
        {
            m_Name      = name;
            m_Filename  = filename;
        }

        public string Name
        {
            get
                { return m_Name;  }
        }

        public string Filename
        {
            get
                { return m_Filename; }
        }
    };

    public partial class NamedExpressionKeyword
    {
        private string              m_name;
        private string              m_label;
        private string              m_description;
        private string              m_iconName;

        /// <summary>
        /// Label, description and icon name start empty before the native attribute is read; m_name
        /// gets no default here.
        /// </summary>
        internal
        unsafe
        NamedExpressionKeyword (Bentley.DgnPlatform.XAttributeHandle*     xAttr)
        {
            m_iconName      = string.Empty;
            m_label         = string.Empty;
            m_description   = string.Empty;
            LoadFromXAttribute (xAttr);
        }

        /// <summary>
        /// Each null argument becomes an empty string, so ("total", null, null, null) gives Label
        /// "total" through the fallback in Label.
        /// </summary>
        public 
        NamedExpressionKeyword
        (
        string    name,
        string    label,
        string    description,
        string    iconName
        )
        {
            m_name          = (null != name)            ? name : string.Empty;
            m_label         = (null != label)           ? label : string.Empty;
            m_description   = (null != description)     ? description : string.Empty;
            m_iconName      = (null != iconName)        ? iconName : string.Empty;
        }

        public
        NamedExpressionKeyword()
        {
            m_name          = string.Empty;
            m_label         = string.Empty;
            m_description   = string.Empty;
            m_iconName      = string.Empty;
        }

        public string Name
        {
            get
                { return m_name; }
            set
                { m_name = value; }
        }

        public string Label
        {
            // Falls back to the name when the label is null or empty, unlike
            // NamedExpression.Label, which falls back only on null.
            get
                { return (string.IsNullOrEmpty (m_label)) ? m_name : m_label; }
            set
                { m_label = value; }
        }

        public string Description
        {
            get
                { return m_description; }
            set
                { m_description = value; }
        }

        public string IconName
        {
            get
                { return m_iconName; }
            set
                { m_iconName = value; }
        }

        public
        override
        string ToString()
        {
            return Label;
        }
    }

    public partial class NamedExpression
    {
        private string                              m_name;
        private string                              m_label;
        private string                              m_description;
        private string                              m_expression;
        /// <summary>
        /// Each constructor creates both collections before returning or before loading from the
        /// attribute.
        /// </summary>
        private System.Collections.Specialized.StringCollection     m_requiredSymbolSets;
        private System.Collections.Specialized.StringCollection     m_keywords;

        public string Name
        {
            get
                { return m_name; }
            set
                { m_name = value; }
        }
        public String Label
        {
            // Falls back only on a null label, so an empty label is returned as empty; the
            // six-argument constructor with a null label gives Label equal to Name.
            get
                { return ((null == m_label)) ? m_name : m_label; }
            set
                { m_label = value; }
        }

        public String Description
        {
            get
                { return m_description; }
            set
                { m_description = value; }
        }

        public string Expression
        {
            get
                { return m_expression; }
            set
                { m_expression = value; }
        }

        /// <summary>
        /// Returns the stored collection itself, so a caller adding or removing entries changes
        /// this expression's keywords.
        /// </summary>
        public System.Collections.Specialized.StringCollection Keywords
        {
            get
                { return m_keywords; }
        }
        public System.Collections.Specialized.StringCollection RequiredSymbolSets
        {
            get
                { return m_requiredSymbolSets; }
        }

        public override string ToString()
        {
            return Label;
        }

        internal
        unsafe
        NamedExpression (Bentley.DgnPlatform.XAttributeHandle*     xAttr)
        {
            // m_label starts empty rather than null, so unless LoadFromXAttribute assigns one,
            // Label returns an empty string instead of the name.
            m_description           = string.Empty;
            m_expression            = string.Empty;
            m_label                 = string.Empty;
            m_requiredSymbolSets    = new System.Collections.Specialized.StringCollection();
            m_keywords              = new System.Collections.Specialized.StringCollection();
            LoadFromXAttribute (xAttr);
            return;
        }

        /// <summary>
        /// Null strings are skipped and leave their fields null; entries are copied one by one into
        /// new collections, so later changes to the caller's collections do not reach this object.
        /// </summary>
        public
        NamedExpression
        (
            string              name,
            string              label,
            string              description,
            string              expression,
            System.Collections.Specialized.StringCollection       requiredSymbolSets,
            System.Collections.Specialized.StringCollection       keyWords
        )
        {
            if (null != name)           m_name          = name;
            if (null != label)          m_label         = label;
            if (null != description)    m_description   = description;
            if (null != expression)     m_expression    = expression;

            m_requiredSymbolSets = new System.Collections.Specialized.StringCollection();
            
            if (null != requiredSymbolSets)
                {
                foreach (string s in requiredSymbolSets)
                    m_requiredSymbolSets.Add (s);
                }

            m_keywords = new System.Collections.Specialized.StringCollection();

            if (null != keyWords)
                {
                foreach (string k in keyWords)
                    m_keywords.Add (k);
                }
        }

        /// <summary>
        /// Uses the name as both name and label and starts with no keywords; a null name leaves
        /// both fields null, so Label returns null.
        /// </summary>
        public
        NamedExpression
        (
            string              name,
            string              description,
            string              expression,
            System.Collections.Specialized.StringCollection       requiredSymbolSets
        )
        {
            if (null != name)
                {
                m_name          = name;
                m_label         = name;
                }

            m_description   = (null != description) ? description : string.Empty;
            m_expression    = (null != expression)  ? expression  : string.Empty;

            m_requiredSymbolSets = new System.Collections.Specialized.StringCollection();
            
            if (null != requiredSymbolSets)
                {
                foreach (string s in requiredSymbolSets)
                    m_requiredSymbolSets.Add (s);
                }

            m_keywords = new System.Collections.Specialized.StringCollection();
        }

        /// <summary>
        /// m_label stays null, so Label returns the name, which is empty here.
        /// </summary>
        public NamedExpression ()
        {
            m_name                  = string.Empty;
            m_description           = string.Empty;
            m_expression            = string.Empty;
            m_requiredSymbolSets    = new System.Collections.Specialized.StringCollection();
            m_keywords              = new System.Collections.Specialized.StringCollection();
        }
    }
}
