/*
 * Pairs the key of a JSON property in an issue instance with the display text shown for it in the
 * punch item details table. Both are plain settable strings with no checks, so null or empty
 * values pass through unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace Bentley.MstnPlatformNET.Internal
{
    /// <summary>
    /// Class to maintain properties associated with the details view in punch item.
    /// This is a superset of all the elements that might be hidden based on user selection. The strings are localizable
    /// key values that will be used to display user preference properties correctly.
    /// </summary>
    public class PunchItemFormProperty
    {
        /// <summary>
        /// Expected to match a JSON element name under the issue instance's properties.
        /// </summary>
        private string m_propKey;
        private string m_displayName;

        /// <summary>
        /// Property Key to be displayed. Corresponds to a JSON element in the properties of the issue
        /// instance.
        /// </summary>
        public string PropertyKey
        {
            get { return m_propKey; }
            set { m_propKey = value; }
        }

        /// <summary>
        /// Name to be displayed in the table. These are Localizable Strings.
        /// </summary>
        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }
    }
}
