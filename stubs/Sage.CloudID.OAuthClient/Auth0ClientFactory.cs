// Stand-in for Sage.CloudID.OAuthClient.Auth0ClientFactory of the cloud sign-in client library (not
// in the repository, not served): holds the tenant, client and scope and makes the Auth0 client.
using Auth0.OidcClient;
using IdentityModel.OidcClient.Browser;

namespace Sage.CloudID.OAuthClient
{
    public abstract class Auth0ClientFactory
    {
        protected Auth0ClientFactory(string domain, string clientID, string scope, IBrowser browser)
        {
            Domain = domain;
            ClientID = clientID;
            Scope = scope;
            Browser = browser;
        }

        public string Domain { get; }
        public string ClientID { get; }
        public string Scope { get; }
        public IBrowser Browser { get; }

        public abstract IAuth0Client CreateClientInstance();
    }
}
