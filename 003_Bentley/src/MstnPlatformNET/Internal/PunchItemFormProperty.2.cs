/*
 * Pairs a property key with the display name shown for it, both held as plain settable strings.
 */
namespace Bentley.MstnPlatformNET.Internal
    {
    public class PunchItemFormProperty
        {
        private string m_propKey;
        private string m_displayName;

        public string PropertyKey { get { return m_propKey; } set { m_propKey = value; } }

        public string DisplayName { get { return m_displayName; } set { m_displayName = value; } }
        }
    }
