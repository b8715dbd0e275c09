using System;
using System.Configuration;

namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>
    /// Which of the service's environments the program talks to, and its API addresses. The
    /// app settings BelviVanAPIBaseURL and BelviVanCoreAPIBaseURL point the client at another
    /// server (environment Other, which takes no subscription key).
    /// </summary>
    public static class BelviVanAPIEnvironment
    {
        public enum APIEnvironments
        {
            Production = 0,
            Other = 1,
        }

        private const string PRODUCTION_API_URL = "https://api.example/accounts/v3.1/";
        private const string PRODUCTION_CORE_API_URL = "https://api.example/core/v3.1/";
        private const string API_URL_SETTING = "BelviVanAPIBaseURL";
        private const string CORE_API_URL_SETTING = "BelviVanCoreAPIBaseURL";

        public static APIEnvironments DetermineAPIEnv()
        {
            string url;
            APIEnvironments env;
            DetermineBaseURLAndEnv(false, out url, out env);
            return env;
        }

        public static void DetermineBaseURLAndEnv(bool coreRequest, out string baseUrl, out APIEnvironments apiEnv)
        {
            string setting = ConfigurationManager.AppSettings.Get(coreRequest ? CORE_API_URL_SETTING : API_URL_SETTING);
            if (!String.IsNullOrEmpty(setting))
            {
                baseUrl = setting;
                apiEnv = APIEnvironments.Other;
            }
            else
            {
                baseUrl = coreRequest ? PRODUCTION_CORE_API_URL : PRODUCTION_API_URL;
                apiEnv = APIEnvironments.Production;
            }
        }
    }
}
