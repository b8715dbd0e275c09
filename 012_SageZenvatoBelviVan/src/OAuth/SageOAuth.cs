using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.OAuth
{
    /// <summary>
    /// OAuth 2 authorization-code client of an online service: the derived class names the
    /// client, the sign-in addresses and the preference category; the refresh token is kept in
    /// the current user's preferences (under that category) while SaveToUserPrefs is set.
    /// </summary>
    public abstract class SageOAuth
    {
        private const string REFRESH_TOKEN_KEY = "RefreshToken";

        protected SageOAuth()
        {
            SaveToUserPrefs = true;
            InitClientInfo();
            InitBaseUrl();
            InitRedirectUrl();
            InitAuthorizeUrl();
            InitTokenUrl();
            InitPreferenceCategory();
            RefreshToken = LoadRefreshToken();
        }

        public string ClientID { get; protected set; }
        public string ClientSecret { get; protected set; }
        public string BaseUrl { get; protected set; }
        public string RedirectUrl { get; protected set; }
        public string AuthorizeUrl { get; protected set; }
        public string TokenUrl { get; protected set; }
        public string PreferenceCategory { get; protected set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime AccessTokenExpires { get; set; }
        public bool SaveToUserPrefs { get; set; }

        protected abstract void InitClientInfo();
        protected abstract void InitBaseUrl();
        protected abstract void InitRedirectUrl();
        protected abstract void InitAuthorizeUrl();
        protected abstract void InitTokenUrl();
        protected abstract void InitPreferenceCategory();

        /// <summary>Reads the service's own fields of a token response.</summary>
        protected virtual void GetSpecialTokens(JObject parsedResponse)
        {
        }

        /// <summary>The address the sign-in page is opened at.</summary>
        public string AuthorizationRequestUrl
        {
            get
            {
                return String.Format("{0}?response_type=code&client_id={1}&redirect_uri={2}",
                    AuthorizeUrl, Uri.EscapeDataString(ClientID ?? String.Empty), Uri.EscapeDataString(RedirectUrl ?? String.Empty));
            }
        }

        /// <summary>
        /// True while an access token is held and not expired; otherwise renews it with the
        /// refresh token. False when there is none or the service refuses it.
        /// </summary>
        public bool IsAuthorized()
        {
            if (!String.IsNullOrEmpty(AccessToken) && DateTime.UtcNow < AccessTokenExpires)
            {
                return true;
            }
            if (String.IsNullOrEmpty(RefreshToken))
            {
                return false;
            }
            return RequestToken(new Dictionary<string, string> { { "grant_type", "refresh_token" }, { "refresh_token", RefreshToken } });
        }

        /// <summary>Exchanges the code the sign-in page returned for the tokens.</summary>
        public bool RequestAccessToken(string code)
        {
            return RequestToken(new Dictionary<string, string> { { "grant_type", "authorization_code" }, { "code", code }, { "redirect_uri", RedirectUrl } });
        }

        private bool RequestToken(Dictionary<string, string> fields)
        {
            fields["client_id"] = ClientID;
            fields["client_secret"] = ClientSecret;
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
            {
                if (body.Length > 0) body.Append('&');
                body.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value ?? String.Empty));
            }

            try
            {
                HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(TokenUrl);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                string json;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    json = reader.ReadToEnd();
                }

                JObject parsed = JObject.Parse(json);
                AccessToken = (string)parsed["access_token"];
                if (parsed["refresh_token"] != null)
                {
                    RefreshToken = (string)parsed["refresh_token"];
                }
                int expiresIn = parsed["expires_in"] != null ? (int)parsed["expires_in"] : 0;
                AccessTokenExpires = DateTime.UtcNow.AddSeconds(expiresIn);
                GetSpecialTokens(parsed);
                SaveRefreshToken();
                return !String.IsNullOrEmpty(AccessToken);
            }
            catch (WebException ex)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.CSBL, "OAuth token request to {0} refused: {1}", TokenUrl, ex.Message);
                AccessToken = null;
                return false;
            }
        }

        /// <summary>The user the preference is kept for (as the web mail settings name it).</summary>
        private static string CurrentUserName
        {
            get
            {
                string name = CompanyContext.Instance.CurrentUser.Name;
                return String.IsNullOrEmpty(name) ? "default_user" : name;
            }
        }

        private string LoadRefreshToken()
        {
            if (!SaveToUserPrefs || String.IsNullOrEmpty(PreferenceCategory))
            {
                return String.Empty;
            }
            return new StringUserPreference(PreferenceCategory, CurrentUserName, REFRESH_TOKEN_KEY).UserPreferenceValue ?? String.Empty;
        }

        private void SaveRefreshToken()
        {
            if (SaveToUserPrefs && !String.IsNullOrEmpty(PreferenceCategory))
            {
                StringUserPreference pref = new StringUserPreference(PreferenceCategory, CurrentUserName, REFRESH_TOKEN_KEY);
                pref.UserPreferenceValue = RefreshToken;
                pref.Save();
            }
        }
    }
}
