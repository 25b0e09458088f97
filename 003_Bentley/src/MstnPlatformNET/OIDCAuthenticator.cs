/*
 * Obtains OIDC tokens through an authenticator fetched from the API entry point. The constructor
 * builds it only when all four settings are non-empty; otherwise it stays null and both token
 * methods return an empty string. Each token request calls Login again.
 */
using Bentley.OidcAuthentication.Api;
using System;

namespace Bentley.MstnPlatformNET
{
    public class OIDCAuthenticator
    {
        private IAuthenticationApi m_AuthApi;
        private IAuthenticator m_Authenticator;
    
        private void InitializeAuthenticator(string authority, string client, string scopes, string url)
        {
            m_AuthApi = EntryPoint.GetApi();
            m_Authenticator = m_AuthApi.GetAuthenticator(authority, client, scopes, url);
        }

        public OIDCAuthenticator(string authority, string client, string scopes, string redirectUrl)
        {
            // One null or empty setting skips setup silently, with no exception thrown.
            if (!String.IsNullOrEmpty(authority) &&
                !String.IsNullOrEmpty(client) &&
                !String.IsNullOrEmpty(scopes) &&
                !String.IsNullOrEmpty(redirectUrl))
            {
                InitializeAuthenticator(authority, client, scopes, redirectUrl);
            }
        }

        public string GetBearerToken()
        {
            if (m_Authenticator == null)
            {
                return "";
            }

            string token = m_Authenticator.Login();

            // An empty login result stays empty instead of becoming a bare "Bearer " value.
            if (String.IsNullOrEmpty(token))
                return "";

            return "Bearer " + token;
        }

        public string GetBearerTokenWithoutPrefix()
        {
            if (m_Authenticator == null)
            {
                return "";
            }

            // Unlike GetBearerToken, whatever Login returns, null or empty included, is passed
            // through unchanged.
            return m_Authenticator.Login();
        }
    }
}
