/*
 * Supplies the Cloud ID sign-in settings for the connected bridge. SetupClientAndScope picks the
 * domain, client ID, scope, audience and bridge URL from resource strings according to the
 * configuration. The overridden getters then hand those stored values to the CloudIDAuthModel
 * base. InitSharedRefreshTokenStorage reads the refresh token keyed by those same values and
 * passes no email. It therefore depends on SetupClientAndScope having run first, since until then
 * every one of those getters returns null.
 */
using Sage.CloudID.OAuthClient;
using Sage.Zenvato.BusinessLogic.CloudID;
using static Sage.Zenvato.BusinessLogic.CloudID.TokenStorage;
using Sage.Zenvato.Common;
using System;

namespace Sage.Zenvato.BusinessLogic.ConnectedBridge
{
    public class ConnectedBridgeAuthModel : CloudIDAuthModel
    {
        #region C'tor

        /// <summary>
        /// Sets nothing of its own; all sign-in values stay null until SetupClientAndScope stores
        /// them.
        /// </summary>
        public ConnectedBridgeAuthModel() : base()
        {

        }

        #endregion

        #region Constants  

        /// <summary>
        /// Handed to the base class through ServerEnvironmentConfigurationKey as the name of this
        /// model's server environment setting.
        /// </summary>
        private const String CONNECTED_BRIDGE_SERVER_ENVIRONMENT_KEY = "ConnectedBridgeServer";
        #endregion

        #region Properties

        /// <summary>
        /// Written only inside SetupClientAndScope because the setter is private, so it is null
        /// until that runs and then holds the URL for the chosen configuration.
        /// </summary>
        public string ConnectedBridgeUrl
        {
            get;
            private set;
        }
        #endregion

        #region Overrides

        // The connected bridge app does not need to use the shared refresh token storage since it is only being used by
        // our own application and not third parties.
        public override void InitSharedRefreshTokenStorage()
        {
            // Pass in a null Email because having a user name for Connected Bridge is not relevant (since
            // we only read the refresh token for the bridge when we don't have a company open).
            RefreshTokenStorage.Read(this.ClientID, this.Scope, this.Audience, null);
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Backing values for the protected overrides below; only SetupClientAndScope writes them,
        /// so each is null before it runs.
        /// </summary>
        private string m_clientId { get; set; }

        private string m_scope { get; set; }

        private string m_audience { get; set; }

        private string m_domain { get; set; }

        /// <summary>
        /// Like Audience, ClientID and Scope, this override does no lookup of its own and only
        /// returns what SetupClientAndScope last stored.
        /// </summary>
        protected override String Domain
        {
            get
            {
                return m_domain;
            }
        }

        protected override String Audience
        {
            get
            {
                return m_audience;
            }
        }
        
        protected override String ClientID
        {
            get
            {
                return m_clientId;
            }
        }

        protected override String Scope
        {
            get { return m_scope; }
        }

        /// <summary>
        /// Unlike the other overrides this value is a constant, so it is available even before
        /// SetupClientAndScope has run.
        /// </summary>
        protected override String ServerEnvironmentConfigurationKey
        {
            get { return CONNECTED_BRIDGE_SERVER_ENVIRONMENT_KEY; }
        }

        /// <summary>
        /// Each call overwrites all five values together, so calling again with another
        /// configuration switches every setting at once; a configuration value not listed in the
        /// switch leaves the previous values in place.
        /// </summary>
        protected override void SetupClientAndScope(CloudIdConfiguration configuration)
        {
            switch (configuration)
            {
                // Development reads the Staging resource keys for all five values, so it behaves
                // like a staging setup.
                case CloudIdConfiguration.Development:
                    m_domain = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.Domain");
                    m_clientId = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.OAuthClientId");
                    m_scope = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.OAuthScope");
                    m_audience = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.Audience");
                    ConnectedBridgeUrl = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.ConnectedBridgeUrl");
                    break;

                // The four sign-in values come from the Staging keys, while the bridge URL is read
                // from a separate Sandbox key.
                case CloudIdConfiguration.Staging:
                    m_domain = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.Domain");
                    m_clientId = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.OAuthClientId");
                    m_scope = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.OAuthScope");
                    m_audience = ResourceManager.Instance.GetString("ConnectedBridge.Config.Staging.Audience");
                    ConnectedBridgeUrl = ResourceManager.Instance.GetString("ConnectedBridge.Config.Sandbox.ConnectedBridgeUrl");
                    break;

                // Production keys carry no environment segment in their names.
                case CloudIdConfiguration.Production:
                    m_domain = ResourceManager.Instance.GetString("ConnectedBridge.Config.Domain");
                    m_clientId = ResourceManager.Instance.GetString("ConnectedBridge.Config.OAuthClientId");
                    m_scope = ResourceManager.Instance.GetString("ConnectedBridge.Config.OAuthScope");
                    m_audience = ResourceManager.Instance.GetString("ConnectedBridge.Config.Audience");
                    ConnectedBridgeUrl = ResourceManager.Instance.GetString("ConnectedBridge.Config.ConnectedBridgeUrl");
                    break;
            }
        }
        #endregion
    }
}
