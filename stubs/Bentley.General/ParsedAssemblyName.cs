// Stand-in for the CAD host maker's general library: an assembly display name parsed for matching.
using System;
using System.Globalization;
using System.Reflection;

namespace Bentley.General.Process
{
    /// <summary>An assembly display name split into simple name, version, culture and public key token.</summary>
    public class ParsedAssemblyName
    {
        readonly AssemblyName m_name;

        public ParsedAssemblyName(string fullName)
        {
            m_name = new AssemblyName(fullName);
        }

        public string TextName
        {
            get { return m_name.Name; }
        }

        /// <summary>Same simple name, and the same version, culture and key token where both names give them.</summary>
        public bool IsMatch(ParsedAssemblyName other)
        {
            if (null == other || 0 != string.Compare(TextName, other.TextName, true, CultureInfo.InvariantCulture))
                return false;
            if (null != m_name.Version && null != other.m_name.Version && m_name.Version != other.m_name.Version)
                return false;
            if (null != m_name.CultureInfo && null != other.m_name.CultureInfo && m_name.CultureInfo.Name != other.m_name.CultureInfo.Name)
                return false;
            byte[] token = m_name.GetPublicKeyToken(), otherToken = other.m_name.GetPublicKeyToken();
            if (null != token && null != otherToken && 0 != token.Length && 0 != otherToken.Length)
                return Convert.ToBase64String(token) == Convert.ToBase64String(otherToken);
            return true;
        }
    }
}
