using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    /// <summary>
    /// This class holds the individual pieces of data that pertains to the end user's company/
    /// </summary>
    public sealed class TORDALORCreditCardModel
    {
        #region Construction
        /// <summary>
        /// Private TORDALORCreditCardModel constructor. Making it into a singleton.
        /// </summary>
        private TORDALORCreditCardModel() { }
        #endregion

        #region Public Static Members

        /// <summary>
        /// Singelton instance
        /// </summary>
        public static TORDALORCreditCardModel Instance
        {
            get
            {
                // Lazily created without locking.
                if (m_instance == null)
                {
                    m_instance = new TORDALORCreditCardModel();
                }
                return m_instance;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// TORDALOR Application URL Property
        /// </summary>
        public string ApplicationBaseURL
        {
            get { return ResourceManager.Instance.GetString("CreditCardAccessPoint.TORDALORApplication.Url"); }
        }

        /// <summary>
        /// TORDALOR Status URL
        /// </summary>
        public string ApplicationStatusURL
        {
            get { return ResourceManager.Instance.GetString("TORDALORApplicationStatus.Url"); }
        }

        /// <summary>
        /// TORDALOR Base Dashboard URL
        /// </summary>
        public string DashboardURL
        {
            get { return ResourceManager.Instance.GetString("CreditCardAccessPoint.TORDALORDashboard.Url"); }
        }

        /// <summary>
        /// TORDALOR Dashboard URLs for fetching the payment token
        /// </summary>
        public string DashboardAuthorizeURL
        {
            get { return ResourceManager.Instance.GetString("CreditCardAccessPoint.TORDALORDashboard.Authorize.Url"); }
        }

        public string DashboardAuthorizeRedirectURL
        {
            get { return ResourceManager.Instance.GetString("CreditCardAccessPoint.TORDALORDashboard.Authorize.RedirectUrl"); }
        }

        public string DashboardTokensURL
        {
            get { return ResourceManager.Instance.GetString("CreditCardAccessPoint.TORDALORDashboard.Tokens.Url"); }
        }

        /// <summary>
        /// Credit Card Feature is Available
        /// </summary>
        public bool FeatureAvailable
        {
            get
            {
                return FlavorManager.FeatureEnabled(CreditCardsFeatureName) &&
                       !ObsoleteService.IsFeatureObsolete(CreditCardsFeatureName) &&
                       !ObsoleteService.IsFeatureRetired(CreditCardsFeatureName);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the encrypted information that is needed for fetching the TORDALOR application url.
        /// </summary>
        /// <param name="accessPoint">value pair</param>
        /// <param name="launchExternalBrowser">true if going to TORDALOR in the system client, otherwise false.</param>
        /// <returns>Returns the encrypted post data</returns>
        public string GetEncryptedApplicationParameters(CreditCardAccessPoint accessPoint, bool launchExternalBrowser)
        {
            //Setup Post Data
            StringBuilder postData = new StringBuilder();
            // The same GUID suffix, after a pipe, is appended to every value before encryption,
            // which ties all fields of one request together and makes equal values encrypt
            // differently.
            string randomGuid = "|" + Guid.NewGuid();

            string productId = string.Empty;
            string publicKey = string.Empty;
            GeneralInterop.GetTORDALORAppInfo(ref productId, ref publicKey);
            // The interop call returns only the modulus; it is wrapped into RSA key XML with
            // exponent AQAB.
            publicKey = String.Format(PUBLIC_KEY_FORMAT_STRING, publicKey);

            postData.Append("b=");
            //Impossibly unlikely scenario that we would use the default id in a certification application.
            string customerId = Sage.Zenvato.BusinessLogic.ApplicationLogic.SerialNumberManager.Instance.CustomerID;
            // A missing customer ID is replaced by DefaultCustomerID because EncryptPKI throws on
            // empty text.
            if (string.IsNullOrEmpty(customerId))
            {
                customerId = DefaultCustomerID;
            }

            string customerIDAndGuid = customerId + randomGuid;
            postData.Append(EncryptPKI(customerIDAndGuid, publicKey, true));

            //Product ID encryption
            postData.Append("&p=");
            string productIdAndGuid = productId + randomGuid;
            postData.Append(EncryptPKI(productIdAndGuid, publicKey, true));

            //Serial Number Data
            postData.Append("&sn=");
            string serialNumberAndGuid = ApplicationLogic.SerialNumberManager.Instance.CurrentSerialNumber + randomGuid;
            postData.Append(EncryptPKI(serialNumberAndGuid, publicKey, true));

            string federalEIN = Company.Instance.FederalEIN;
            if (!string.IsNullOrEmpty(federalEIN))
            {
                // Dashes are removed before checking, so "12-3456789" becomes "123456789" and
                // passes both the nine-digit and uint checks.
                federalEIN = federalEIN.Replace("-", "");
                uint ein;
                bool conversionSucceeded = uint.TryParse(federalEIN, out ein);
                //If the EIN does not have the required length or can't be parsed it is not passed.
                if (federalEIN.Length == EINRequiredLength && conversionSucceeded)
                {
                    postData.Append("&e=");
                    string einAndGuid = federalEIN + randomGuid;
                    postData.Append(EncryptPKI(einAndGuid, publicKey, true));
                }
            }

            // Sales figures and the website are sent only when not launching an external browser.
            if(!launchExternalBrowser)
            {
                //Sales figures are not sent for the sample company.
                if (!CompanyHelper.IsSampleCompany())
                {
                    DateTime workingDate = Sage.Zenvato.BusinessLogic.Company.WorkingDate;
                    // Figures cover the year up to the company working date, not today's date.
                    DateTime prevYear = workingDate.AddYears(-1);

                    // Amounts are rounded to two decimals and formatted with the current culture.
                    decimal monthSales = decimal.Round(CashReceipt.CalcMonthlySalesVolumeReceipts(prevYear, workingDate), 2);
                    postData.Append("&mv=");
                    string salesAndGuid = monthSales.ToString() + randomGuid;
                    postData.Append(EncryptPKI(salesAndGuid, publicKey, true));

                    decimal maxReceipt = decimal.Round(CashReceipt.LookupMaxReceipt(prevYear, workingDate), 2);
                    postData.Append("&ht=");
                    string maxAndGuid = maxReceipt.ToString() + randomGuid;
                    postData.Append(EncryptPKI(maxAndGuid, publicKey, true));

                    decimal avgReceipt = decimal.Round(CashReceipt.LookupAverageReceipt(prevYear, workingDate), 2);
                    postData.Append("&at=");
                    string avgAndGuid = avgReceipt.ToString() + randomGuid;
                    postData.Append(EncryptPKI(avgAndGuid, publicKey, true));
                }

                string website = Company.Instance.WebSite;
                // An empty website is skipped because EncryptPKI rejects empty text.
                if (!string.IsNullOrEmpty(website))
                {
                    postData.Append("&buri=");
                    string webAndGuid = website + randomGuid;
                    postData.Append(EncryptPKI(webAndGuid, publicKey, true));
                }
            }

            // The access point is always sent last.
            postData.Append("&ap=");
            string accessPointString = accessPoint.ToString() + randomGuid;
            postData.Append(EncryptPKI(accessPointString, publicKey, true));

            return postData.ToString();
        }

        /// <summary>
        /// Gets the Encrypted access token and merchant ID for the URL construction of the iFrame.
        /// </summary>
        /// <param name="accessToken">Access token that can be used to get the settings for the merchant.</param>
        /// <returns>Encrypted parameters</returns>
        public string GetEncryptedDashboardParameters(string accessToken)
        {
            //Setup Post Data
            string randomGuid = "|" + Guid.NewGuid();

            string productId = string.Empty;
            string publicKey = string.Empty;
            GeneralInterop.GetTORDALORAppInfo(ref productId, ref publicKey);
            publicKey = String.Format(PUBLIC_KEY_FORMAT_STRING, publicKey);

            StringBuilder postData = new StringBuilder();

            //Access token encryption
            postData.Append("T=");
            string accessTokenAndGuid = accessToken + randomGuid;
            postData.Append(EncryptPKI(accessTokenAndGuid, publicKey, true));

            //Produce Merchant Id
            postData.Append("&M=");
            // An empty merchant ID still encrypts because the GUID suffix keeps the text
            // non-empty.
            string mIdAndGuid = ARDefaults.Instance.MerchantInfo.Id + randomGuid;
            postData.Append(EncryptPKI(mIdAndGuid, publicKey, true));

            return postData.ToString();
        }

        /// <summary>
        /// Determines if a credit card service is available via the presence of a merchant ID
        /// </summary>
        /// <returns>True if a credit card service is available, False otherwise</returns>
        public bool HasCreditCardService()
        {
            return HasCreditCardService(ARDefaults.Instance.MerchantInfo.Id);
        }
        /// <summary>
        /// Determines if a credit card service is available via the presence of a merchant ID
        /// </summary>
        /// <returns>True if a credit card service is available, False otherwise</returns>
        public bool HasCreditCardService(string merchantID)
        {
            // Any non-empty merchant ID counts as a service; it is not validated.
            return !string.IsNullOrEmpty(merchantID);
        }

        /// <summary>
        /// For building requests to the TORDALOR Web API.  It creates an HMACSHA512 based on:
        /// url,message body, timestamp and nonce, producing a Base64 string and embeds it as part of the json request
        /// 
        /// final message constructed
        ///                          HTTP_METHOD\n
        ///                          PATH_BASE\n
        ///                          PATH\n
        ///                          POST_PARAMETERS and nonce:millis-time-stamp
        /// </summary>
        /// <param name="key">The HMAC key.</param>
        /// <param name="url">The full REST service URL including the REST method name, ex. http://spsserver.example/WebApi/ShareInit</param>
        /// <param name="messageBody">The REST POST message body, ex. "|c7b005f2-7cf8-45c5-9e96-dd16e7386627", NOTE:(must be exactly as current message body).</param>
        /// <param name="messageInfo">The REST message info.</param>
        /// <param name="nonce">The nonce value</param>
        /// <returns>The HMACSHA512 encoded string.</returns>
        public static string CalcHMAC(string key, string url, string messageBody, string messageInfo, ref string nonce)
        {
            GeneralInterop.ValidateFile(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // The interop call fills messageInfo and nonce from the URL; the passed messageInfo is
            // replaced, and the nonce is returned to the caller through ref.
            GeneralInterop.GetTORDALORMessageInfo(ref messageInfo, ref nonce, url);

            // The body must be exactly what is sent, since any change alters the HMAC.
            String message = messageInfo + messageBody;

            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] messageArray = Encoding.UTF8.GetBytes(message);

            HMACSHA512 hmac = new HMACSHA512(keyArray);
            return Convert.ToBase64String(hmac.ComputeHash(messageArray));
        }
        #endregion

        #region Private Static Members
        /// <summary>
        /// Makes the request and a regular expression value from it.
        /// </summary>
        /// <param name="request">The web request.</param>
        /// <param name="regex">The regular expression.</param>
        /// <param name="postData">The POST data.</param>
        /// <returns>The regex matching value.</returns>
        public static Match GetAndParseResponse(HttpWebRequest request, string regex, String postData)
        {
            // Starts as an empty match so callers get a match object even when no response is
            // parsed.
            Match responseMatch = System.Text.RegularExpressions.Regex.Match(string.Empty, string.Empty);

            // If request requires POST data, then set POST method and POST data
            if (postData != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] byteArray = Encoding.UTF8.GetBytes(postData);
                // ContentLength is the UTF-8 byte count, not the character count, so non-ASCII
                // data is sized correctly.
                request.ContentLength = byteArray.Length;

                // Write POST data.
                Stream dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();
            }

            // Non-success status codes make GetResponse throw, and that exception reaches the
            // caller.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            if (response != null)
            {
                responseMatch = Sage.Zenvato.Common.WebUtility.ParseJSONResponse(response, regex);
            }
            response.Close();

            return responseMatch;
        }
        #endregion

        #region Internal Static Members
        /// <summary>
        /// Encrypts the string using the public key provided.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <param name="key">The key.</param>
        /// <param name="urlEncode">True if the text needs to be URL encoded</param>
        /// <returns>The string encrypted using the key.</returns>
        internal static string EncryptPKI(string plainText, string key, bool urlEncode = true)
        {
            // Empty text is rejected as well as null.
            if (String.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("The string to be encrypted cannot be null.");

            // Text is encoded as UTF-16, which doubles its byte length; RSA with PKCS#1 v1.5
            // padding limits how long each value can be.
            byte[] plainBytes = Encoding.Unicode.GetBytes(plainText);

            RSACryptoServiceProvider rsp = new RSACryptoServiceProvider();
            rsp.FromXmlString(key);

            // false selects PKCS#1 v1.5 padding rather than OAEP.
            string cypherText = Convert.ToBase64String(rsp.Encrypt(plainBytes, false));

            if (urlEncode)
                cypherText = HttpUtility.UrlEncode(cypherText);
            return cypherText;
        }
        #endregion

        #region Static Members
        
        private static TORDALORCreditCardModel m_instance = null;
        internal const string PUBLIC_KEY_FORMAT_STRING = "<RSAKeyValue><Modulus>{0}</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        private static readonly string DefaultCustomerID = "0000000000";
        private static readonly int EINRequiredLength = 9;
        private const int NUM_DECIMAL_PLACES = 2;
        private const string CreditCardsFeatureName = "Credit Cards";
        #endregion

    }
}
