// Stand-in for Auth0Client, Auth0ClientOptions and IAuth0Client of the Auth0 OIDC client library
// (not served by any registry here). It stands in for the cloud sign-in service as well: there is
// no tenant to sign in to, so every sign-in and every user-info request is refused; sign-out has
// nothing to end and succeeds.
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using IdentityModel.OidcClient.Results;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public string Scope { get; set; } = "openid";
        public IBrowser Browser { get; set; }
    }

    public interface IAuth0Client
    {
        Task<LoginResult> LoginAsync(object extraParameters = null, CancellationToken cancellationToken = default);
        Task<BrowserResultType> LogoutAsync(bool federated = false, object extraParameters = null, CancellationToken cancellationToken = default);
        Task<UserInfoResult> GetUserInfoAsync(string accessToken);
    }

    public class Auth0Client : IAuth0Client
    {
        /// <summary>Error code the stand-in sign-in service answers every sign-in with.</summary>
        public const string RefusedError = "user_authentication_failed";

        public Auth0Client(Auth0ClientOptions options)
        {
            Options = options;
        }

        public Auth0ClientOptions Options { get; }

        public Task<LoginResult> LoginAsync(object extraParameters = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult(new LoginResult(RefusedError));
        }

        public Task<BrowserResultType> LogoutAsync(bool federated = false, object extraParameters = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult(BrowserResultType.Success);
        }

        public Task<UserInfoResult> GetUserInfoAsync(string accessToken)
        {
            return Task.FromResult(new UserInfoResult { Error = "invalid_token" });
        }
    }
}
