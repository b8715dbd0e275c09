using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Text;

using Sage.BusinessMonitor.Shared.Logging;

namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// Communicate with the Business Monitor api.
    /// </summary>
    public class BizMonAPI
    {
        /// <summary>
        /// The BM Connector Version Number
        /// </summary>
        public const string CONNECTOR_VER_NUM = "v2.0";

        /// <summary>
        /// Issue request to Business Monitor API
        /// </summary>
        /// <param name="method">Http method</param>
        /// <param name="url">Url</param>
        /// <param name="headers">Http request headers</param>
        /// <param name="post_data">Http post data</param>
        /// <returns>Http response from Business Monitor</returns>
        private static string apiRequest(string method, string url, List<String> headers, String post_data = "", string contentType = "application/json; charset=utf-8")
        {
            // Sends one request and returns the whole response body as a string. Headers arrive
            // already formatted as "Name: value".
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = contentType;
            request.Method = method;

            // Add any method-specific headers (X_AUTH_TOKEN, UPN, etc...)
            if (headers != null)
            {
                // WebHeaderCollection.Add(string) parses the "Name: value" form, which is why
                // Header joins names and values with a colon.
                headers.ForEach(header => request.Headers.Add(header));
            }
                
            // Add global headers
            request.Headers.Add("ACCEPT_VERSION", "1.0.0.0");

            BusinessMonitorTraceSource.Instance.TraceDebug(string.Format("ApiRequest: {0} - {1}", request.Method, request.RequestUri.AbsoluteUri));

            // Handle POST data
            byte[] bytes = null;
            // Only POST sends a body. ContentLength must be set before GetRequestStream is called.
            if (request.Method == "POST")
            {
                // ContentLength counts UTF-8 bytes, not characters. For example, "é" contributes
                // 2.
                bytes = Encoding.UTF8.GetBytes(post_data);
                request.ContentLength = bytes.Length;
            }

            HttpWebResponse response = null;
            string json = "";

            try
            {
                if (request.Method == "POST")
                {
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }

                // GetResponse throws WebException for 4xx and 5xx statuses. That exception reaches
                // the caller, so none of the public methods return on an error status.
                response = (HttpWebResponse)request.GetResponse();
                
                using (var readStream = new StreamReader(response.GetResponseStream()))
                {
                    json = readStream.ReadToEnd();
                }
            }
            catch (WebException webException)
            {
                throw webException;
            }

            // An empty response body yields "". The deserializing callers then get whatever
            // Newtonsoft makes of empty input.
            return json;
        }

        /// <summary>
        /// Issue POST request to Business Monitor API
        /// </summary>
        /// <param name="url">Url</param>
        /// <param name="route">url suffix</param>
        /// <param name="headers">http request headers</param>
        /// <param name="post_data">http post data</param>
        /// <param name="contentType"></param>
        /// <returns></returns>
        private static string apiPost(string url, string route, List<String> headers, String post_data, string contentType = "application/json; charset=utf-8")
        {
            return apiRequest("POST", apiURL(url, route), headers, post_data, contentType);
        }

        /// <summary>
        /// Issue GET request to the Business Monitor API
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="route">url suffix</param>
        /// <param name="headers">http request headers</param>
        /// <returns></returns>
        private static string apiGet(string url, string route, List<String> headers)
        {
            return apiRequest("GET", apiURL(url, route), headers);
        }

        /// <summary>
        /// Issue DELETE request to the Business Monitor API
        /// </summary>
        /// <param name="url"></param>
        /// <param name="route"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        private static string apiDelete(string url, string route, List<String> headers)
        {
            return apiRequest("DELETE", apiURL(url, route), headers);
        }

        #region headers
        /// <summary>
        /// Build a request header
        /// </summary>
        /// <param name="name">Header's name</param>
        /// <param name="value">Header's value</param>
        /// <returns>Formatted header</returns>
        private static string Header(string name, string value)
        {
            // For example, Header("UPN", "abc") gives "UPN: abc".
            return name + ": " + value;
        }

        /// <summary>
        /// Build pairing token header
        /// </summary>
        /// <param name="token">Pairing Token</param>
        /// <returns></returns>
        private static string tokenHeader(string token)
        {
            // Every call that acts on an existing pairing sends the pairing token in this header.
            return Header("X_AUTH_TOKEN", token);
        }

        /// <summary>
        /// Build machine guid header
        /// </summary>
        /// <param name="machineGuid">Machine Guid</param>
        /// <returns></returns>
        private static string machineGuidHeader(string machineGuid)
        {
            return Header("UPN", machineGuid);
        }

        /// <summary>
        /// Build the connector version header
        /// </summary>
        /// <returns></returns>
        private static string connectorVersionHeader()
        {
            return Header("SV_CONNECT_VERS", CONNECTOR_VER_NUM);
        }

        /// <summary>
        /// Build as of header
        /// </summary>
        /// <param name="asOf">The as of date</param>
        /// <returns></returns>
        private static string asOfHeader(string asOf)
        {
            return Header("UPASOF", asOf);
        }

        /// <summary>
        /// Build a fully qualified Url to the Business Monitor API
        /// </summary>
        /// <param name="URL">The base url</param>
        /// <param name="route">The route of the Business Monitor api</param>
        /// <returns>The fully qualified url</returns>
        private static string apiURL(string URL, string route)
        {
            if (String.IsNullOrEmpty(URL))
            {
                // An empty base URL means the settings URL. All public calls except dateQuery and
                // UploadData always pass "".
                URL = apiDefaultURL();
            }
            return new Uri(new Uri(URL), route).AbsoluteUri;
        }
        #endregion

        /// <summary>
        /// Obtain the base Business Monitor API URL
        /// </summary>
        /// <returns>The base api url</returns>
        private static string apiDefaultURL()
        {
            // Normalizes the setting through Uri. A relative or malformed value throws
            // UriFormatException here.
            return TokenHelper.FormatUrl(Settings.Default.BusinessMonitorServiceUrl);
        }

        private static TokenJson deserializeOneTimeData(string json)
        {
            // The one-time key response wraps the auth data in an "auth_data" object. The
            // auth_data responses below carry the same fields at the top level.
            ApiOneTimeData refresh = JsonSerialization.Deserialize<ApiOneTimeData>(json);
            TokenJson token = new TokenJson();
            token.fromApiAuthData(refresh.auth_data);
            return token;
        }
        
        /// <summary>
        /// Convert serialized token data to corresponding object
        /// </summary>
        /// <param name="json">Serialized token</param>
        private static TokenJson deserializeToken(string json)
        {
            ApiAuthData refresh = JsonSerialization.Deserialize<ApiAuthData>(json);
            TokenJson token = new TokenJson();
            token.fromApiAuthData(refresh);
            return token;
        }

        /// <summary>
        /// Serialize api auth data.
        /// </summary>
        /// <param name="auth_data"></param>
        /// <returns></returns>
        private static string serializeAuthData(ApiAuthData auth_data)
        {
            var json = JsonSerialization.Serialize(auth_data);
            return json;
        }

        /// <summary>
        /// Ask Business Monitor API for a token
        /// </summary>
        /// <param name="inviteCode">Invite code</param>
        /// <returns>The requested token</returns>
        public static Token RequestTokenForInviteCode(string inviteCode)
        {
            // No token header is sent here: the invite code in the path identifies the pairing.
            string oneTimeData = apiGet("", "one_time_key/" + inviteCode, null);
            var token = new Token();
            token.tokenJson = deserializeOneTimeData(oneTimeData);
            return token;
        }

        /// <summary>
        /// Unpair with Business Monitor
        /// </summary>
        /// <param name="token">Business Monitor token</param>
        /// <returns>Bad token object</returns>
        public static Token unpair(Token token)
        {
            // The server answers a DELETE with the auth data of the removed pairing. It is
            // returned to the caller as a new Token.
            string json = apiDelete("", "auth_data", new List<String>() { tokenHeader(token.PairingToken) });
            var badToken = new Token();
            badToken.tokenJson = deserializeToken(json);
            return badToken;
        }

        /// <summary>
        /// OK - if you already have a token as per the API documentation the "one time" key is not required in the URI
        /// you can simply delete auth_data with your PAIRING_TOKEN. 
        /// </summary>
        /// <param name="pairingToken"></param>
        public static void unpair(string pairingToken)
        {
            // The response body is ignored. Errors still surface as WebException.
            apiDelete("", "auth_data", new List<String>() { tokenHeader(pairingToken) });
        }

        /// <summary>
        /// Retrieve api auth data  -- aka token;
        /// </summary>
        /// <param name="token"></param>
        public static Token getAuthData(Token token)
        {
            string json = apiGet("", "auth_data", new List<String>() { tokenHeader(token.PairingToken) });
            var authDataToken = new Token();
            authDataToken.tokenJson = deserializeToken(json);
            return authDataToken;
        }

        /// <summary>
        /// Check a tokens status - aka getAuthData
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static string CheckTokenStatus(string token)
        {
            // Returns the raw JSON so the caller can inspect the status fields itself.
            string json = apiGet("", "auth_data", new List<String>() { tokenHeader(token) });
            return json;
        }

        /// <summary>
        /// Ask the server to refresh a token
        /// </summary>
        /// <param name="token">Token to refresh</param>
        /// <returns>Refreshed token</returns>
        public static Token refresh(Token token)
        {
            // Refreshing is the same GET as reading the auth data.
            return BizMonAPI.getAuthData(token);
        }

        /// <summary>
        /// Ask the server enable/disable client uploads/submission
        /// </summary>
        /// <param name="token"></param>
        /// <param name="enabled"></param>
        public static Token setClientEnabled(Token token, bool enabled)
        {
            // Enabled is changed on the caller's token before the POST, so it stays changed even
            // if the request throws.
            token.Enabled = enabled;
            string json = apiPost("", "auth_data", new List<String>() { tokenHeader(token.PairingToken) }, serializeAuthData(token.getAuthData), "application/json; charset=utf-8");
            var newToken = new Token();
            newToken.tokenJson = deserializeToken(json);
            return newToken;
        }

        /// <summary>
        /// Query Business Monitor about an as of date
        /// </summary>
        /// <param name="asOf">The as of date</param>
        /// <param name="machine_guid">The machine guid</param>
        /// <param name="URL">The base Business Monitor URL</param>
        /// <param name="token">The token</param>
        public static DateQueryResult dateQuery(string asOf, string machine_guid, String URL, Token token)
        {
            // The empty route sends the request to the given base URL itself. An empty URL falls
            // back to the settings URL.
            string json = apiGet(URL, "",
                new List<String>() 
                {
                    tokenHeader(token.PairingToken),
                    connectorVersionHeader(),
                    machineGuidHeader(machine_guid), 
                    asOfHeader(asOf), 
                });
            DateQueryResult dateQueryResult = DateQueryResult.fromJson(json);
            return dateQueryResult;
        }

        /// <summary>
        /// Upload data to Business Monitor
        /// </summary>
        /// <param name="asof">The as of date</param>
        /// <param name="machineguid">The machine guid</param>
        /// <param name="URL">The URL to use</param>
        /// <param name="token">The pairing token</param>
        /// <param name="payload">The data to upload</param>
        /// <param name="IV">The initialization vector used in the encryption</param>
        public static Token UploadData(string asof, string machineguid, String URL, Token token, String payload, string IV)
        {
            
            // The payload is sent as text/plain because it is already an encrypted string. The IV
            // travels in the X_IV header instead of the body.
            string json = apiPost(URL, String.Empty,
            Headers(token.PairingToken, machineguid, asof, IV),
            payload, "text/plain; charset=utf-8");
            
            var uploadStatus = new Token();
            uploadStatus.tokenJson = deserializeToken(json);
            return uploadStatus;
        }

        /// <summary>
        /// Gets the headers needed for the upload request.
        /// </summary>
        /// <param name="pairingToken">The token used in pairing</param>
        /// <param name="machineguid">The machine guid</param>
        /// <param name="asof">The date being uploaded</param>
        /// <param name="IV">The initialization vector used in the encryption</param>
        /// <returns>A list of all the required HTTP headers</returns>
        private static List<String> Headers(string pairingToken, string machineguid, string asof, string IV)
        {
            // These are the same headers as dateQuery plus X_IV.
            List<string> headers = new List<string>() 
                {
                    tokenHeader(pairingToken),
                    connectorVersionHeader(),
                    machineGuidHeader(machineguid),
                    asOfHeader(asof),
                    IVHeader(IV)
                };

            return headers;
        }

        /// <summary>
        /// Builds the initialization vector header.
        /// </summary>
        /// <param name="IV">The initialization vector used in encryption.</param>
        /// <returns></returns>
        private static string IVHeader(string IV)
        {
            return Header("X_IV", IV);
        }
    }
}
