namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// API Authentication Data - unencrypted full info
    /// </summary>
    public class ApiAuthData
    {
        /// <summary>
        /// Token
        /// </summary>
        public string token { get; set; }

        /// <summary>
        /// Expiration
        /// </summary>
        public string expires { get; set; }

        /// <summary>
        /// Encryption Key
        /// </summary>
        public string encryption_key { get; set; }

        /// <summary>
        /// Messages
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// Error code
        /// </summary>
        public int error_code { get; set; }

        /// <summary>
        /// Client Enabled
        /// </summary>
        public bool client_enabled { get; set; }

        /// <summary>
        /// Upload Ready
        /// </summary>
        public bool upload_ready { get; set; }
    }
    /// <summary>
    /// Class to hold the one time pairing from the website
    /// </summary>
    public class ApiOneTimeData
    {
        /// <summary>
        /// The auth data from the one time pairing code
        /// </summary>
        public ApiAuthData auth_data { get; set; }
    }
}
