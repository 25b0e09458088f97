using Bentley.MstnPlatformNET;
using Xunit;

// Sign-in goes to the maker's identity service, which the stand-in refuses: no token comes back.
public class SignInTests
{
    [Fact]
    public void SignInIsRefusedSoThereIsNoBearerToken()
    {
        OIDCAuthenticator authenticator = new OIDCAuthenticator("https://authority.invalid", "client", "scope", "http://localhost/");
        Assert.Equal("", authenticator.GetBearerToken());
        Assert.Null(authenticator.GetBearerTokenWithoutPrefix());
        Assert.Equal("", new OIDCAuthenticator(null, "client", "scope", "url").GetBearerTokenWithoutPrefix());
    }
}
