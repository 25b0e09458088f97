using System;

namespace Bentley.MstnPlatform
{
/// <summary>
/// Class that represents proxy server information.
/// </summary>
/// <group>Framework</group> 
    public class ProxyInfo 
    {            
        /// <summary>
        /// Flag that is true when we need to autheticate when accessing the proxy server; otherwise false.
        /// </summary>
        public Boolean NeedsAuthentication;
        private String m_proxy;
        private String m_userName;
        private String m_domain;
        private String m_password;

        /// <summary>
        /// Gets or sets the proxy server information.
        /// </summary>
        /// <returns>
        /// A string that represents the proxy server.
        /// </returns>
        public String Proxy
        {
            get { return m_proxy; }
            set { m_proxy = value; }
        }

        /// <summary>
        /// Gets or sets the user name for the proxy authentication.
        /// </summary>
        /// <returns>
        /// A string that is the user name of the proxy authentication.
        /// </returns>
        public String UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        /// <summary>
        /// Gets or sets the domain to authenticate against.
        /// </summary>
        /// <returns>
        /// A string that is the domain to authenticate against.
        /// </returns>
        public String Domain
        {
            get { return m_domain; }
            set { m_domain = value; }
        }

        /// <summary>
        /// Gets or sets the password for the domain user to authenticate against.
        /// </summary>
        /// <returns>
        /// A string that is the user's password.
        /// </returns>
        public String Password
        {
            get { return m_password; }
            set { m_password = value; }
        }
    }
}
