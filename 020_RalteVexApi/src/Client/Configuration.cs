using System.Collections.Generic;

namespace RalteVex.Client
{
    /// <summary>
    /// Where the API is and how to call it. The base path has no built-in address: it comes from
    /// the appSetting "RalteVex.BasePath" (read when the configuration is made) unless the caller sets it.
    /// </summary>
    public class Configuration
    {
        public const string BasePathSetting = "RalteVex.BasePath";

        private static Configuration _default;
        private string _basePath;
        private ApiClient _apiClient;

        public Configuration()
        {
            DefaultHeader = new Dictionary<string, string>();
            Timeout = 100000;
            _basePath = System.Configuration.ConfigurationManager.AppSettings[BasePathSetting];
        }

        /// <summary>The configuration the API classes use when none is given.</summary>
        public static Configuration Default
        {
            get { return _default ?? (_default = new Configuration()); }
            set { _default = value; }
        }

        public string BasePath
        {
            get { return _basePath; }
            set
            {
                _basePath = value;
                _apiClient = null;
            }
        }

        /// <summary>The bearer token sent with every call, when set.</summary>
        public string AccessToken { get; set; }

        public IDictionary<string, string> DefaultHeader { get; set; }

        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; }

        public ApiClient ApiClient
        {
            get { return _apiClient ?? (_apiClient = new ApiClient(this)); }
        }

        /// <summary>Gives the exception for a response with an error status, null otherwise.</summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.Content), response.Content);
            if (status == 0)
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.ErrorMessage), response.ErrorMessage);
            return null;
        };
    }
}
