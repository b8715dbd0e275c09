/*
 * Supplies the network-specific settings and token stores that the CloudIDAuthModel base class
 * uses to obtain OAuth tokens. The constructor pairs a per-instance access-token store with a
 * refresh-token store backed by SageNetworkSystemPreferences. The overrides hand both stores, plus
 * the domain, client id, scope and audience filled in by SetupClientAndScope, to the base class.
 * CalculateOptionsParameter builds each request's options from the open company and the stored
 * preferences, and Authorize reports whether the base GetAccessToken produced a non-empty token.
 */
using System;
using System.Collections.Generic;
using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Storage;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic.SageNetwork
{
    public class SageNetworkAuthModel : CloudIDAuthModel
    {
        private const string SAGE_NETWORK_SERVER_ENVIRONMENT_KEY = "SageNetworkServer";

        public SageNetworkAuthModel()
        {
            // A new access-token store is created for every instance, while the refresh-token
            // store reads and writes the system preferences, so every instance shares one refresh
            // token.
            m_accessTokenStorage = new InMemoryOAuthAccessTokenStorage(null);
            m_refreshTokenStorage = new SageNetworkOAuthRefreshTokenStorage();
        }

        #region Properties
        /// <summary>
        /// In-memory storage of the access tokens.
        /// </summary>
        private InMemoryOAuthAccessTokenStorage m_accessTokenStorage { get; set; }
        /// <summary>
        /// Storage of the refresh token in the company preferences.
        /// </summary>
        private SageNetworkOAuthRefreshTokenStorage m_refreshTokenStorage { get; set; }
        /// <summary>
        /// These stay null until SetupClientAndScope assigns them from resources, and the Domain,
        /// Audience, ClientID and Scope overrides return them unchanged.
        /// </summary>
        private string m_clientId { get; set; }
        private string m_scope { get; set; }
        private string m_audience { get; set; }
        private string m_domain { get; set; }


        protected override string Domain { get { return m_domain; } }
        protected override string Audience { get { return m_audience; } }
        protected override string ClientID { get { return m_clientId; } }
        protected override string Scope { get { return m_scope; } }

        /// <summary>
        /// This is the same key that SageNetworkModel.GetSageConnectURL reads to choose the server
        /// environment.
        /// </summary>
        protected override string ServerEnvironmentConfigurationKey
        {
            get { return SAGE_NETWORK_SERVER_ENVIRONMENT_KEY; }
        }
        protected override IOAuthAccessTokenStorageOverride OAuthAccessToken { get { return m_accessTokenStorage; } }
        protected override IOAuthRefreshTokenStorageOverride OAuthRefreshToken { get { return m_refreshTokenStorage; } }
        protected override bool IsUserLogin { get { return false; } }

        #endregion

        #region Methods
        /// <summary>
        /// The context hint carries the company's cloud business id, the stored tenant id, a single
        /// role and the primary owner email; ContextHintModel.ToString turns it into JSON,
        /// Base32-encodes it and writes each '=' pad as '~'.
        /// </summary>
        protected override OAuthOptions CalculateOptionsParameter(
            bool supressInteractive,
            string loginHintEmail = null)
        {
            var sysPref = new SageNetworkSystemPreferences();

            var context = new ContextHintModel
            {
                BusinessId = Company.Instance.CloudBusinessId.ToString(),
                TenantId = sysPref.TenantID,
                RoleIds = new List<string> { "erp" },
                OwnerEmailHint = CloudServiceModel.GetPrimaryOwnerEmail(SageNetworkModel.INTERNAL_SHORTNAME_NETWORK)
            };

            var options = new OAuthOptions()
            {
                DeviceName = "on Windows device " + Environment.MachineName,
                ForceUserInteraction = false,
                SupressUserInteraction = supressInteractive,
                StoragePartition = context.TenantId +" "+ context.OwnerEmailHint,
                ContextHint = context.ToString(),
                RequestAuthorisationIdentity = true,
                LoginHint = loginHintEmail
            };

            return options;
        }

        protected override void SetupClientAndScope(CloudIdConfiguration configuration)
        {
            // Production reads the keys without the Staging segment, and Custom or any unlisted
            // value leaves the four fields as they were.
            switch (configuration)
            {
                case CloudIdConfiguration.Development:
                    m_domain = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.Domain");
                    m_clientId = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.OAuthClientId");
                    m_scope = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.OAuthScope");
                    m_audience = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.Audience");
                    break;
                case CloudIdConfiguration.Staging:
                    m_domain = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.Domain");
                    m_clientId = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.OAuthClientId");
                    m_scope = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.OAuthScope");
                    m_audience = ResourceManager.Instance.GetString("SageNetwork.Config.Staging.Audience");
                    break;
                case CloudIdConfiguration.Production:
                    m_domain = ResourceManager.Instance.GetString("SageNetwork.Config.Domain");
                    m_clientId = ResourceManager.Instance.GetString("SageNetwork.Config.OAuthClientId");
                    m_scope = ResourceManager.Instance.GetString("SageNetwork.Config.OAuthScope");
                    m_audience = ResourceManager.Instance.GetString("SageNetwork.Config.Audience");
                    break;
                default:
                    // No need to initialize.
                    break;
            }

        }

        /// <summary>
        /// With accessOnly true only the access tokens are dropped; otherwise the saved refresh
        /// token is also emptied, and Read then returns null for it.
        /// </summary>
        public override void CleanUpToken(bool accessOnly = false)
        {
            m_accessTokenStorage.Clear();

            if (!accessOnly)
            {
                m_refreshTokenStorage.Clear();
            }
        }

        protected override void DoClearStoredAccessTokens()
        {
            m_accessTokenStorage.Clear();
        }

        protected override void DoClearStoredRefreshTokens()
        {
            m_refreshTokenStorage.Clear();
        }
        
        /// <summary>
        /// Success means a non-empty token; promptUser is passed straight through, together with
        /// the email required for administrative tasks.
        /// </summary>
        public bool Authorize(bool promptUser)
        {
            return !string.IsNullOrEmpty(GetAccessToken(promptUser, SageNetworkModel.AdministrativeTaskRequiredEmail()));
        }

        #endregion
    }
}
