// Stand-in for the CAD host maker's sign-in library (Bentley.OidcAuthentication.Api): an authenticator
// for an authority and client. Signing in needs the maker's identity service, which the stand-in does not
// reach: every login is refused (no token).
namespace Bentley.OidcAuthentication.Api
{
    public partial interface IAuthenticator
    {
        /// <summary>Signs the user in; the access token, or null when sign-in is refused.</summary>
        string Login();
    }

    public partial interface IAuthenticationApi
    {
        IAuthenticator GetAuthenticator(string authority, string clientId, string scopes, string redirectUrl);
    }

    public static partial class EntryPoint
    {
        public static IAuthenticationApi GetApi() { return new AuthenticationApi(); }

        class AuthenticationApi : IAuthenticationApi
        {
            public IAuthenticator GetAuthenticator(string authority, string clientId, string scopes, string redirectUrl)
            {
                return new RefusingAuthenticator();
            }
        }

        class RefusingAuthenticator : IAuthenticator
        {
            public string Login() { return null; }
        }
    }
}
