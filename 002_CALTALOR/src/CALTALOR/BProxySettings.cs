/*
 * Declares the contract for supplying proxy configuration: a proxy server string, and an
 * authorization string chosen by authentication scheme and realm.
 */
namespace CALTALOR {
public abstract class BProxySettings
{
  public abstract string GetProxyServer();

  public enum BLAuthenticationScheme
  {
    BL_PROXY_SETTINGS_NO_AUTHENTICATION_SCHEME = 0,
    BL_PROXY_SETTINGS_BASIC_AUTHENTICATION_SCHEME = 1,
    BL_PROXY_SETTINGS_DIGEST_AUTHENTICATION_SCHEME = 2,
    BL_PROXY_SETTINGS_PASSPORT_AUTHENTICATION_SCHEME = 3,
    BL_PROXY_SETTINGS_NTLM_AUTHENTICATION_SCHEME = 4,
    BL_PROXY_SETTINGS_NEGOTIATE_AUTHENTICATION_SCHEME = 5
  }

  public abstract string GetProxyAuthorization(BLAuthenticationScheme scheme, string realm);
}

} /* namespace CALTALOR */
