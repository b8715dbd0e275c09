// Stand-in for the OAuth client of the cloud sign-in client library (Sage.CloudID.OAuthClient: IOAuth,
// OAuth, OAuthOptions, AuthorisationResult, Token, IDToken, UserInfoResult), not in the repository and
// not served. Signs in through the Auth0 client that the factory makes, reuses a stored access token
// that has not expired, and keeps the tokens it gets in the storages given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Browser;
using Sage.CloudID.OAuthClient.Exceptions;
using Sage.CloudID.OAuthClient.Storage;

namespace Sage.CloudID.OAuthClient
{
    public class OAuthOptions
    {
        public string DeviceName { get; set; }
        public bool ForceUserInteraction { get; set; }
        public bool SupressUserInteraction { get; set; }
        public string StoragePartition { get; set; }
        public string LoginHint { get; set; }
        /// <summary>Context the sign-in page is given (business, tenant, roles, owner e-mail), as text.</summary>
        public string ContextHint { get; set; }
        /// <summary>Ask the service for the user's identity (ID token) with the access token.</summary>
        public bool RequestAuthorisationIdentity { get; set; }
    }

    public class TokenExpiry
    {
        public TokenExpiry(DateTimeOffset expiresAt) { ExpiresAt = expiresAt; }
        public DateTimeOffset ExpiresAt { get; }
        public TimeSpan ExpiresIn => ExpiresAt - DateTimeOffset.UtcNow;
    }

    public class Token
    {
        public Token(string rawToken, DateTimeOffset expiresAt)
        {
            RawToken = new SecureString();
            foreach (var c in rawToken ?? string.Empty) RawToken.AppendChar(c);
            RawToken.MakeReadOnly();
            Expiry = new TokenExpiry(expiresAt);
        }

        public SecureString RawToken { get; }
        public TokenExpiry Expiry { get; }
    }

    public class IDToken : Token
    {
        public IDToken(string rawToken, DateTimeOffset expiresAt, ClaimsPrincipal user) : base(rawToken, expiresAt)
        {
            User = user;
        }

        public ClaimsPrincipal User { get; }
    }

    public class AuthorisationResult
    {
        public AuthorisationResult(Token accessToken, IDToken idToken)
        {
            AccessToken = accessToken;
            IDToken = idToken;
        }

        public Token AccessToken { get; }
        public IDToken IDToken { get; }
    }

    public class UserInfoResult
    {
        public UserInfoResult(IEnumerable<Claim> claims) { Claims = claims.ToList(); }
        public IEnumerable<Claim> Claims { get; }
    }

    public interface IOAuth
    {
        Task<AuthorisationResult> AuthoriseAsync(Auth0ClientFactory factory, string audience, OAuthOptions options, CancellationToken cancellationToken = default);
        Task LogoutAsync(Auth0ClientFactory factory, CancellationToken cancellationToken = default);
        Task<UserInfoResult> GetUserInfoAsync(Auth0ClientFactory factory, Token accessToken);
    }

    public class OAuth : IOAuth
    {
        private readonly IOAuthAccessTokenStorageOverride _accessTokens;
        private readonly IOAuthRefreshTokenStorageOverride _refreshTokens;

        /// <param name="backChannelHandler">HTTP handler for calls to the service (callers pass null; unused by the stand-in)</param>
        public OAuth(HttpMessageHandler backChannelHandler, IOAuthAccessTokenStorageOverride accessTokens, IOAuthRefreshTokenStorageOverride refreshTokens)
        {
            _accessTokens = accessTokens;
            _refreshTokens = refreshTokens;
        }

        public async Task<AuthorisationResult> AuthoriseAsync(Auth0ClientFactory factory, string audience, OAuthOptions options, CancellationToken cancellationToken = default)
        {
            options = options ?? new OAuthOptions();
            var stored = _accessTokens?.Read(factory.ClientID, factory.Scope, audience, options.StoragePartition);
            if (stored != null && !options.ForceUserInteraction && stored.Expiry.ExpiresIn > TimeSpan.Zero)
            {
                return new AuthorisationResult(stored, null);
            }

            var login = await factory.CreateClientInstance().LoginAsync(
                new { audience, login_hint = options.LoginHint, device = options.DeviceName, prompt = options.SupressUserInteraction ? "none" : null },
                cancellationToken);
            if (login.IsError)
            {
                if (login.Error == BrowserResultType.UserCancel.ToString())
                {
                    throw new OAuthCancelledException();
                }
                throw new OAuthCloudIDWebException(login.Error, login.Error, new OAuthWebException(login.Error));
            }

            var access = new Token(login.AccessToken, login.AccessTokenExpiration);
            _accessTokens?.Store(access, factory.ClientID, factory.Scope, audience, options.StoragePartition);
            if (!string.IsNullOrEmpty(login.RefreshToken))
            {
                _refreshTokens?.Store(new Token(login.RefreshToken, DateTimeOffset.MaxValue), factory.ClientID, factory.Scope, audience, options.StoragePartition);
            }
            return new AuthorisationResult(access, new IDToken(login.IdentityToken, login.AccessTokenExpiration, login.User));
        }

        public async Task LogoutAsync(Auth0ClientFactory factory, CancellationToken cancellationToken = default)
        {
            var result = await factory.CreateClientInstance().LogoutAsync(false, null, cancellationToken);
            if (result != BrowserResultType.Success)
            {
                throw new OAuthException(result.ToString());
            }
        }

        public async Task<UserInfoResult> GetUserInfoAsync(Auth0ClientFactory factory, Token accessToken)
        {
            var bstr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(accessToken.RawToken);
            string raw;
            try { raw = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(bstr); }
            finally { System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(bstr); }

            var info = await factory.CreateClientInstance().GetUserInfoAsync(raw);
            if (info.IsError)
            {
                throw new OAuthWebException(info.Error);
            }
            return new UserInfoResult(info.Claims);
        }
    }
}
