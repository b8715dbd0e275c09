// Stand-in for AuthenticationHelper and GraphConfig of the Microsoft Graph client library
// (Sage.Core.Microsoft.Graph.Client), not in the repository and served by no registry. It stands in
// for the cloud sign-in service as well: there is no tenant to sign in to, so every sign-in, silent
// or prompted, is refused; the token cache it keeps stays empty, and clearing it succeeds.
using System;
using System.Configuration;
using System.Security;
using System.Threading.Tasks;

namespace Sage.Core.Microsoft.Graph.Client
{
    /// <summary>Where the Graph sign-in goes; each address comes from the setting of its name.</summary>
    public static class GraphConfig
    {
        public static string GraphApiUri => Setting("GraphApiUri");
        public static string AzureAdUri => Setting("AzureAdUri");
        public static string ClientId => Setting("GraphClientId") ?? string.Empty;
        public static string ClientIdRedirectUri => Setting("GraphClientIdRedirectUri") ?? "http://127.0.0.1/";

        private static string Setting(string name)
        {
            return ConfigurationManager.AppSettings[name] ?? (name.EndsWith("Uri") ? "http://127.0.0.1/" : null);
        }
    }

    public class AuthenticationHelper
    {
        private readonly SecureString tokenCache = new SecureString();

        public AuthenticationHelper(string graphApiUri, string azureAdUri, string clientId, Uri redirectUri)
        {
            GraphApiUri = graphApiUri;
            AzureAdUri = azureAdUri;
            ClientId = clientId;
            RedirectUri = redirectUri;
        }

        public string GraphApiUri { get; }
        public string AzureAdUri { get; }
        public string ClientId { get; }
        public Uri RedirectUri { get; }

        /// <summary>Signs the user in (prompting always when asked): refused.</summary>
        public Task GetTokenForUser(bool promptBehaviorAlways)
        {
            return Task.FromException(Refused());
        }

        /// <summary>The sign-in result as JSON (silent unless prompt): refused.</summary>
        public Task<SecureString> GetAuthenticationResultForUser(bool prompt)
        {
            return Task.FromException<SecureString>(Refused());
        }

        public SecureString GetTokenCache()
        {
            return tokenCache.Copy();
        }

        public void ClearTokenCache()
        {
            tokenCache.Clear();
        }

        private Exception Refused()
        {
            return new InvalidOperationException("Sign-in to " + AzureAdUri + " refused: no cloud sign-in service here.");
        }
    }
}
