using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Zenvato.BusinessLogic.OAuth
{
    /// <summary>
    /// One call to an online service's REST API: the address (base URL, resource, appended key,
    /// query parameters), the body and the headers that carry the OAuth access token, the
    /// resource owner, the subscription key and a request signature made with the signing secret.
    /// </summary>
    public abstract class APIRequest
    {
        private readonly List<KeyValuePair<string, string>> m_urlParams = new List<KeyValuePair<string, string>>();
        private string m_bodyOverride;

        protected APIRequest(string accessToken, string ownerID)
        {
            AccessToken = accessToken;
            OwnerID = ownerID;
            ContentType = "application/json";
        }

        public string AccessToken { get; set; }
        public string OwnerID { get; set; }
        public string BaseUrl { get; set; }
        public string SigningSecret { get; set; }
        public string SubscriptionKey { get; set; }
        public string UserAgent { get; set; }
        public string Method { get; set; }
        public string ResourceName { get; set; }
        public string ResourceNameAppend { get; set; }
        public string ContentType { get; set; }

        /// <summary>True when the request carries a body (set by SetBodyOverride).</summary>
        public bool SendBody
        {
            get { return m_bodyOverride != null; }
        }

        public void AddUrlParam(string name, string value)
        {
            m_urlParams.Add(new KeyValuePair<string, string>(name, value));
        }

        public void SetBodyOverride(string body)
        {
            m_bodyOverride = body;
        }

        public string BodyToString()
        {
            return m_bodyOverride ?? String.Empty;
        }

        public string GetCompleteUrl()
        {
            StringBuilder url = new StringBuilder(BaseUrl ?? String.Empty);
            if (url.Length > 0 && url[url.Length - 1] != '/')
            {
                url.Append('/');
            }
            url.Append(ResourceName);
            if (!String.IsNullOrEmpty(ResourceNameAppend))
            {
                url.Append('/').Append(ResourceNameAppend);
            }
            for (int i = 0; i < m_urlParams.Count; i++)
            {
                url.Append(i == 0 ? '?' : '&');
                url.Append(Uri.EscapeDataString(m_urlParams[i].Key)).Append('=').Append(Uri.EscapeDataString(m_urlParams[i].Value ?? String.Empty));
            }
            return url.ToString();
        }

        protected void SetHeaders(HttpWebRequest target)
        {
            target.UserAgent = UserAgent;
            target.Accept = "application/json";
            target.Headers[HttpRequestHeader.Authorization] = "Bearer " + AccessToken;
            if (!String.IsNullOrEmpty(OwnerID))
            {
                target.Headers["X-Site"] = OwnerID;
            }
            if (!String.IsNullOrEmpty(SubscriptionKey))
            {
                target.Headers["Ocp-Apim-Subscription-Key"] = SubscriptionKey;
            }

            string nonce = Guid.NewGuid().ToString("N");
            string method = String.IsNullOrEmpty(Method) || !SendBody ? "GET" : Method;
            string baseString = String.Join("&", method, Uri.EscapeDataString(GetCompleteUrl()), Uri.EscapeDataString(BodyToString()), nonce);
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes((SigningSecret ?? String.Empty) + "&" + (AccessToken ?? String.Empty))))
            {
                target.Headers["X-Signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)));
            }
            target.Headers["X-Nonce"] = nonce;
        }
    }
}
