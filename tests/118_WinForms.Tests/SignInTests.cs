using System.Threading.Tasks;
using Auth0.OidcClient;
using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Exceptions;
using Sage.CloudID.OAuthClient.WinForms;
using Xunit;

public class SignInTests
{
    [Fact]
    public async Task SignInThroughTheWinFormsFactoryIsRefusedByTheStandInService()
    {
        var browser = new SignInWebBrowser();
        var factory = new Auth0WinFormsClientFactory("127.0.0.1", "client-1", "openid offline_access", browser);

        var client = (Auth0Client)factory.CreateClientInstance();
        Assert.Equal("127.0.0.1", client.Options.Domain);
        Assert.Equal("client-1", client.Options.ClientId);
        Assert.Same(browser, client.Options.Browser);

        var oauth = new OAuth(null, null, null);
        var ex = await Assert.ThrowsAsync<OAuthCloudIDWebException>(
            () => oauth.AuthoriseAsync(factory, "audience", new OAuthOptions { DeviceName = "Welvivio" }));
        Assert.IsType<OAuthWebException>(ex.InnerException);
        Assert.Equal("user_authentication_failed", ex.InnerException.Message);
    }
}
