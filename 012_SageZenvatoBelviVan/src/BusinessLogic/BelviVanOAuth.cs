/*
 * Configures the SageOAuth base for the BelviVan login service by overriding its Init methods to
 * supply client credentials, URLs and a preference category. It also reads the resource owner ID
 * from token responses. BelviVanRequest passes OwnerID, together with AccessToken, into its base
 * constructor. When the config file asks for a login reset, the constructor discards the refresh
 * token and turns off saving to user preferences.
 */
using System;
using Sage.Zenvato.BusinessLogic.OAuth;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BelviVan.DataTypes;
using Newtonsoft.Json.Linq;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    public class BelviVanOAuth : SageOAuth
    {
        #region Public Properties
        public string OwnerID
        {
            get;
            set;
        }
        #endregion Public Properties

        #region Public Constructors
        public BelviVanOAuth() : base()
        {
            // Runs after the base constructor, so any refresh token already set by the base is
            // cleared here.
            if (BelviVanConfigFile.Instance.ResetLogin)
            {
                RefreshToken = String.Empty;
                SaveToUserPrefs = false;
            }
        }
        #endregion Public Constructors

        #region Public Methods
        protected override void InitClientInfo()
        {
            // Retrieve client ID and client secret from unmanaged app constants based on current build
            String clientID = String.Empty;
            String clientSecret = String.Empty;
            // The environment enum is cast to int for the interop call, which fills both strings
            // through their ref parameters.
            GeneralInterop.GetS1ClientInfo((int)BelviVanAPIEnvironment.DetermineAPIEnv(), ref clientID, ref clientSecret);

            ClientID = clientID;
            ClientSecret = clientSecret;
        }

        protected override void InitBaseUrl()
        {
            BaseUrl = "https://login.example/oauth2/";
            // A missing or empty BelviVanOAuthBaseURL app setting keeps the default set just
            // above.
            String url = System.Configuration.ConfigurationManager.AppSettings.Get("BelviVanOAuthBaseURL");
            if (!String.IsNullOrEmpty(url))
            {
                BaseUrl = url;
            }
        }

        protected override void InitRedirectUrl()
        {
            RedirectUrl = "https://www.example/connect/connected.html";
        }

        protected override void InitAuthorizeUrl()
        {
            // Built by plain concatenation, so an overriding BaseUrl needs a trailing slash;
            // without one, "auth" runs straight into the last path segment.
            AuthorizeUrl = BaseUrl + "auth";
        }

        protected override void InitTokenUrl()
        {
            TokenUrl = BaseUrl + "token";
        }

        protected override void InitPreferenceCategory()
        {
            PreferenceCategory = "BelviVanOAuth";
        }

        protected override void GetSpecialTokens(JObject parsedResponse)
        {
            var ownerIDNode = parsedResponse.SelectToken("resource_owner_id");
            // SelectToken returns null when the field is absent, which leaves OwnerID as an empty
            // string.
            OwnerID = ownerIDNode?.ToString() ?? String.Empty;
        }
        #endregion Public Methods
    }


}
