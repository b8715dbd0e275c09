/*
 * Models a pairing token from the service and fetches it over HTTP. TokenJson holds the snake_case
 * fields that JavaScriptSerializer fills, and Token exposes them as properties. makeTokenRequest
 * sends the request, reads the whole body and passes it to deserializeToken. URI and web failures
 * are turned into TokenException. KeyAndToken and UnpairClientToken rely on the pairing held by
 * the BizmonPairingController singleton.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.IO;

namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// A new Token starts with an empty pairing_token and message, and key stays null until JSON or
    /// ApiAuthData fills it. Initialize replaces the whole TokenJson, so earlier fields are lost.
    /// </summary>
    public class Token
    {
        public Token()
        {
            tokenJson = new TokenJson();
        }

        public void Initialize(string token)
        {
            tokenJson = new TokenJson(token);
        }

        public class TokenException : System.SystemException
        {
            public TokenException() { }
            public TokenException(string message) : base(message) { }
            public TokenException(string message, Exception inner) : base(message, inner) { }

            /// <summary>
            /// For a protocol error carrying an HttpWebResponse, the message is the name of the
            /// status code, so a 404 becomes "NotFound". Other failures, such as timeouts, use the
            /// exception's own message. The WebException is kept as the inner exception.
            /// </summary>
            public static TokenException TokenExceptionFromWebException(WebException ex)
            {
                string message = null;

                if (ex.Status == WebExceptionStatus.ProtocolError && ex.Response.GetType() == typeof(HttpWebResponse))
                {
                    message = ((HttpWebResponse)ex.Response).StatusCode.ToString();
                }

                if (message == null)
                {
                    message = ex.Message;
                }

                return new TokenException(message, ex);
            }
        }
        /// <summary>
        /// A public field, so deserializeToken can swap in a parsed TokenJson directly.
        /// </summary>
        public TokenJson tokenJson;
        private const int _max_token_length = 20; 

        public string PairingToken
        {
            get { return tokenJson.pairing_token; }
        }

        public string Key
        {
            get { return tokenJson.key; }
        }

        /// <summary>
        /// Recomputed on each read. The key and token are concatenated by TokenHelper and then
        /// encrypted, with the company GUID string as the second argument. This requires
        /// BizmonPairingController.Instance.BusinessMonitorPairing to be set.
        /// </summary>
        public string KeyAndToken
        {
            get {
                Encryption encryption = new Encryption();
                string concatToken = TokenHelper.CreateConcatenatedTokenAndKey(Key, PairingToken);
                return encryption.EncryptToken(concatToken, BizmonPairingController.Instance.BusinessMonitorPairing.GetCompanyGUID().ToString());
            }
        }

        public string Message
        {
            get { return tokenJson.message;  }
        }

        public static int MaxTokenLength
        {
            get { return _max_token_length; }
        }

        public bool Enabled
        {
            get { return tokenJson.client_enabled; }
            // Writes straight into the underlying TokenJson.
            set {tokenJson.client_enabled = value;}
        }

        public bool UploadReady
        {
            get { return tokenJson.upload_ready; }
        }

        /// <summary>
        /// Reads the setting and formats it through TokenHelper.FormatUrl on every access.
        /// </summary>
        public static string AdvisorSeviceUrl
        {
            get
            {
                return TokenHelper.FormatUrl(Settings.Default.AdvisorServiceUrl);
            }
        }
      
        /// <summary>
        /// Only the token and the message are written. The key is left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[Token: pairing_token={0}, message={1}]", PairingToken, Message);
        }

        /// <summary>
        /// Builds a new ApiAuthData from the current fields on each read.
        /// </summary>
        public ApiAuthData getAuthData
        {
            get { return tokenJson.toApiAuthData(); }
        }

        public const char GUID_DELIMITER = '|';

        /// <summary>
        /// When no pairing exists, an error is logged and nothing is thrown, so the caller cannot
        /// tell whether the delete happened.
        /// </summary>
        public static void UnpairClientToken(Token token)
        {
            if (BizmonPairingController.Instance.BusinessMonitorPairing != null)
            {
                BizmonPairingController.Instance.BusinessMonitorPairing.DeleteToken(token);
                Logging.BusinessMonitorTraceSource.Instance.TraceDebug("Client side token deleted.");
            }
            else
            {
                Logging.BusinessMonitorTraceSource.Instance.TraceError("BusinessMonitorPairing is null.  Can not unpair the token.");
            }
        }

        /// <summary>
        /// HttpWebRequest defaults to GET. The headers string goes to
        /// WebHeaderCollection.Add(string), which expects a single "Name: value" entry. A bad URL
        /// raises TokenException directly, and a WebException is mapped through
        /// TokenExceptionFromWebException.
        /// </summary>
        private static Token makeTokenRequest(string url, string headers)
        {
            Logging.BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("makeTokenRequest: {0}", url));

            Token newToken = null;

            HttpWebRequest request = null;
            try
            {
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.ContentType = "application/json; charset=utf-8";
                request.Headers.Add(headers);
            }
            catch (System.UriFormatException ex)
            {
                Logging.BusinessMonitorTraceSource.Instance.TraceException(string.Format("{1}: Couldn't create a URI from : {0}", url, ex.Message));
                throw new Token.TokenException(string.Format("{1}: Couldn't create a URI from : {0}", url, ex.Message));
            }
            HttpWebResponse response = null;
            string responseString = "";
            try
            {
                response = (HttpWebResponse)request.GetResponse();

                using (var sr = new StreamReader(response.GetResponseStream()))
                {
                    responseString = sr.ReadToEnd();
                }
            }
            catch (WebException wex)
            {
                Logging.BusinessMonitorTraceSource.Instance.TraceException("makeTokenRequest", wex);
                throw Token.TokenException.TokenExceptionFromWebException(wex);
            }
            // The whole body has been read into memory before parsing. A body that is not valid
            // JSON makes the serializer throw here.
            newToken = deserializeToken(responseString);

            if (newToken != null)
            {
                Logging.BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("makeTokenRequest response: {0}", newToken.Message));
            }
            else
            {
                Logging.BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("makeTokenRequest response not a token: {0}", responseString));
            }

            return newToken;
        }

        /// <summary>
        /// JavaScriptSerializer matches JSON member names such as "pairing_token" and
        /// "upload_ready" to TokenJson properties by name. The result is wrapped in a new Token.
        /// </summary>
        public static Token deserializeToken(string tokenJsonString)
        {
            Token returnValue = null;

            System.Web.Script.Serialization.JavaScriptSerializer jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            TokenJson newTokenJson = jsSerializer.Deserialize<TokenJson>(tokenJsonString);
            returnValue = new Token();
            returnValue.tokenJson = newTokenJson;

            return returnValue;
        }

    }

    /// <summary>
    /// Property names mirror the service's JSON. fromApiAuthData copies token, key, enabled and
    /// upload-ready flags from an ApiAuthData.
    /// </summary>
    public class TokenJson
    {
        public TokenJson()
        {
            pairing_token = string.Empty;
            message = string.Empty;
        }

        public TokenJson(string token)
        {
            pairing_token = token;
            message = string.Empty;
        }

        public string pairing_token { get; set; }
        public string key { get; set; }
        public string message { get; set; }
        public bool client_enabled { get; set; }
        public bool upload_ready { get; set; }

        public void fromApiAuthData(ApiAuthData auth_data)
        {
            pairing_token = auth_data.token;
            key = auth_data.encryption_key;
            client_enabled = auth_data.client_enabled;
            upload_ready = auth_data.upload_ready;
        }

        /// <summary>
        /// Only the token, key and enabled flag are copied into the new ApiAuthData.
        /// </summary>
        public ApiAuthData toApiAuthData()
        {
            ApiAuthData returnValue = new ApiAuthData
            {
                token = pairing_token,
                encryption_key = key,
                client_enabled = client_enabled
            };

            return returnValue;
        }
    }
}
