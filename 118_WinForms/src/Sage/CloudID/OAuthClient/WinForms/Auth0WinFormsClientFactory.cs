using System.Windows.Forms;
using Auth0.OidcClient;
using IdentityModel.OidcClient.Browser;

namespace Sage.CloudID.OAuthClient.WinForms
{
	/// <summary>
	/// Implementation of Auth0ClientFactory for Windows Forms GUI apps
	/// </summary>
	public class Auth0WinFormsClientFactory : Auth0ClientFactory
	{
		/// <param name="domain">Auth0 domain</param>
		/// <param name="clientID">Auth0 Client ID</param>
		/// <param name="scope">Scopes to be requested during the authorization</param>
		public Auth0WinFormsClientFactory(string domain, string clientID, string scope)
		  : base(domain, clientID, scope, new WebBrowserBrowser("Authenticating...", 1024, 768))
		{ }

		/// <param name="domain">Auth0 domain</param>
		/// <param name="clientID">Auth0 Client ID</param>
		/// <param name="scope">Scopes to be requested during the authorization</param>
		/// <param name="browser">Browser component for Auth0 to use</param>
		public Auth0WinFormsClientFactory(string domain, string clientID, string scope, IBrowser browser)
			: base(domain, clientID, scope, browser)
		{ }

		/// <summary>
		/// Creates an instance of Auth0Client
		/// </summary>
		/// <returns>Auth0Client object which allows for further authorization and authentication</returns>
		public override IAuth0Client CreateClientInstance()
		{
			// Every call builds a new client, but all of them get this factory's single Browser
			// instance. The first constructor supplies a 1024x768 window titled
			// "Authenticating...".
			return new Auth0Client(new Auth0ClientOptions
			{
				Domain = Domain,
				ClientId = ClientID,
				Scope = Scope,
				Browser = Browser
			});
		}
	}
}
