using System;
using System.Collections.Generic;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.WebRequest.Framework;

namespace Sage.Zenvato.InProductMessaging
{      /// <summary>
       /// This class makes a call and retrieves the messages for in product to the external web service
       /// </summary>
    public class InProductMessagingServiceAPI
    {
        private static InProductMessagingServiceAPI m_instance;
        private const string SERVER_KEY_IPM = "InProductMessageServerLevel";
        private const string SERVER_URL_KEY_IPM = "InProductMessageServerUrl";
        private const string DATABASE_VERSION_API = "CurrentDatabaseVersion";
        /// <summary>
        /// The placeholders take, in order, the uniqueID, product, version and cloudEntitled
        /// arguments of GetMesssages.
        /// </summary>
        private const string MESSAGES_API = "GetMessages?uniqueId={0}&product={1}&version={2}&cloudEntitled={3}";

        /// <summary>
        /// Each base address ends in "/" so that a relative path such as CurrentDatabaseVersion is
        /// appended after "api/" rather than replacing the last segment.
        /// </summary>
        private const string PRODUCTION_BASE_URL = "https://messaging.example/api/";
        private const string STAGING_BASE_URL = "https://staging-messaging.example/api/";
        private const string DEV_BASE_URL = "https://dev-messaging.example/api/";
        private const string QA_BASE_URL = "https://qa-messaging.example/api/";


        private System.Uri BaseWebServiceUri { get; set; }
        private ServerConfig IPMConfig { get; set; }

        /// <summary>
        /// Singleton InProductMessagingServiceAPI object
        /// </summary>
        public static InProductMessagingServiceAPI Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new InProductMessagingServiceAPI();
                }
                return m_instance;
            }
        }

        private InProductMessagingServiceAPI()
        {
            SetServerConfiguration();
        }

        /// <summary>
        /// Makes a web request to get the database version
        /// </summary>
        /// <returns>The latest version of the database</returns>
        public int GetDataBaseVersion()
        {
            int dataBaseVersion = 0;

            // For example, ".../api/" combined with "CurrentDatabaseVersion" gives
            // ".../api/CurrentDatabaseVersion".
            Uri myWebServiceURL = new Uri(BaseWebServiceUri, DATABASE_VERSION_API);
            
            // A failed request or a non-numeric reply leaves 0, which callers treat as "no newer
            // version".
            int.TryParse( Get(myWebServiceURL.ToString()), out dataBaseVersion);

            return dataBaseVersion;
        }

        /// <summary>
        /// Makes a web requests to get the appropriate messages for the user
        /// </summary>
        /// <param name="uniqueID">The serial number for this installation</param>
        /// <param name="product">The flavor and country code of the installation</param>
        /// <param name="version">The version of the program</param>
        /// <param name="cloudEntitled">True if the user is cloud entitled, false otherwise</param>
        /// <returns>A list of messages that are relevant and need to be displayed for the user</returns>
        public List<InProductMessage> GetMesssages(string uniqueID, string product, string version, string cloudEntitled)
        {
            Uri myMessagesWebServiceURL = new Uri(BaseWebServiceUri, string.Format(MESSAGES_API, uniqueID, product, version, cloudEntitled));

            string rawJsonString = Get(myMessagesWebServiceURL.ToString());
            // Get returns an empty string after an error. An empty reply, or one that fails
            // verification, gives null.
            if (!string.IsNullOrEmpty(rawJsonString))
            {

                SignedMessageReturn messagesJson = Newtonsoft.Json.JsonConvert.DeserializeObject<SignedMessageReturn>(rawJsonString);
                // Messages are returned only when the signature checks out against the certificate
                // for the current server configuration.
                if (SignHelper.VerifyCertificateSign(IPMConfig, messagesJson))
                {
                    // return messages here
                    List<InProductMessage> result = new List<InProductMessage>();
                    foreach(var message in messagesJson.Messages)
                    {
                        result.Add(new InProductMessage(message));
                    }
                    return result;
                }
            }
            return null;
        }

        private string Get(string url)
        {
            string response = string.Empty;
            try
            {
                WebRequestFramework webRequest = new WebRequestFramework(url);
                WebResult myresult = webRequest.Get();
                // If Data is not a string, the result is null.
                response = myresult.Data as string;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; callers see an empty or null reply.
                WriteLogException(ex.Message);
            }
            return response;
        }

        private void WriteLogException(String text)
        {
            ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.InProductMessaging, text);
        }

        private void SetServerConfiguration()
        {
            // The setting must hold the enum's number: 0 Production, 1 Staging, 2 QA, 3 Dev. The
            // default text "Production" does not parse as a number, which leaves 0, and that also
            // means Production.
            string currentConfigValue = AppConfigAccessor.GetAppConfigValue(SERVER_KEY_IPM, ServerConfig.Production.ToString());
            int enumValue = 0;
            int.TryParse(currentConfigValue, out enumValue);

            // An unknown number falls to the production address. It also picks the production
            // certificate in SignHelper.
            IPMConfig = (ServerConfig)enumValue;

            switch(IPMConfig)
            {
                case ServerConfig.Dev:
                    BaseWebServiceUri = new Uri(DEV_BASE_URL);
                    break;
                case ServerConfig.QA:
                    BaseWebServiceUri = new Uri(QA_BASE_URL);
                    break;
                case ServerConfig.Staging:
                    BaseWebServiceUri = new Uri(STAGING_BASE_URL);
                    break;
                case ServerConfig.Production:
                default:
                    BaseWebServiceUri = new Uri(PRODUCTION_BASE_URL);
                    break;
            }
            // The program's settings may name the service's base address (a server of its own).
            BaseWebServiceUri = new Uri(AppConfigAccessor.GetAppConfigValue(SERVER_URL_KEY_IPM, BaseWebServiceUri.ToString()));
        }
    }
}
