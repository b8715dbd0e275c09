namespace Sage.Extraction.Client
{
    /// <summary>Where the extraction service is (BasePath) and the bearer token sent to it.</summary>
    public class Configuration
    {
        private static Configuration _default;
        private string _basePath;
        private ApiClient _apiClient;

        public Configuration()
        {
            Timeout = 100000;
        }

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
                if (_basePath != value)
                    _apiClient = null;
                _basePath = value;
            }
        }

        public string AccessToken { get; set; }

        public int Timeout { get; set; }

        public ApiClient ApiClient
        {
            get { return _apiClient ?? (_apiClient = new ApiClient(this)); }
        }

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
