using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Helper class to create URLs to the company's redirect server.
    /// </summary>
    public static class RedirectURLHelper
    {
        /// <summary>
        /// Constants containing URL destinations
        /// </summary>
        public class Destinations
        {
            /// <summary>
            /// Opaque codes sent as the go parameter. Only the redirect server gives them meaning.
            /// </summary>
            public const string Marketplace                         = "0251DC";
            public const string Advisor_ImportBankStatement         = "AD1001";
            public const string Advisor_ManagementCenters           = "AD1002";
            public const string Advisor_ManagementCentersPTX        = "AD1003";
            public const string Advisor_RelatedTransactions         = "AD1004";
            public const string Advisor_WriteOffBadDebt             = "AD1005";
            public const string Advisor_ShowMeHow                   = "AD1006";
            public const string Advisor_SageUniversity              = "AD1007";
            public const string Advisor_AutoCreatePODemo            = "AD1008";
            public const string Advisor_HideUnusedFields            = "AD1009";
            public const string Advisor_CustomerManagementCenter    = "AD1010";
            public const string BusinessCare                        = "696168";
        }

        /// <summary>
        /// Create a URL to the server's redirect service that will eventually navigate to the desired URL.
        /// </summary>
        /// <param name="destination">URL destination code.</param>
        /// <param name="origination">Flavor passed in from the UI to the redirect server.</param>
        /// <returns></returns>
        public static string CreateRedirectURL(string destination, string origination)
        {
            return CreateRedirectURL(destination, origination, null);
        }

        /// <summary>
        /// Create a URL to the server's redirect service that will eventually navigate to the desired URL.
        /// </summary>
        /// <param name="destination">URL destination code.</param>
        /// <param name="origination">Flavor passed in from the UI to the redirect server.</param>
        /// <param name="extras">Optional. List of name/value pairs to be passed to the server. Encrypted along with the other parameters.</param>
        /// <returns></returns>
        public static string CreateRedirectURL(string destination, string origination, Dictionary<string, object> extras)
        {
            // The resource value is only the fallback. A machine preference overrides it.
            string url = ResourceManager.Instance.GetString("RedirectUrlHelper.BaseRedirectUrl");

            // Check the registry for overrides
            url = MachineUserPreferences.GetValue(PreferenceGroup.Options,
                Preference.Options_RedirectServerHost_string, url);

            // When the preference is set, it replaces the caller's destination on every call.
            destination = MachineUserPreferences.GetValue(PreferenceGroup.Options,
                Preference.Option_RedirectServerCode_string, destination);

            // URL has to already be encoded or this won't work. 
            return string.Format(url + "?go={0}&eparams={1}", destination, CreateEparamsString(origination, extras));
        }

        private static string CreateEparamsString(string origination, Dictionary<string, object> extras)
        {
            StringBuilder output = new StringBuilder();

            // Product ID and Version Name are derived from the solution associated with the executing assembly.
            output.AppendFormat("productID={0}", UrlEncoding(FlavorManager.GetProductID()));
            // The marketing product number is sent as its ToString text.
            output.AppendFormat("&versionName={0}", UrlEncoding(FlavorManager.GetMarketingProductNumber().ToString()));

            output.AppendFormat("&origination={0}", UrlEncoding(origination));

            InterOpEncyptionString interopECustomer = new InterOpEncyptionString(InterOpEncyptionString.InterOpGetEPW(17, 17));
            // Fills m_CustomerID and m_SerialNumber, which are read just below.
            interopECustomer.GetCustomerIDSerialNumber();

            output.AppendFormat("&custID={0}", UrlEncoding(interopECustomer.m_CustomerID));
            output.AppendFormat("&SN={0}", UrlEncoding(interopECustomer.m_SerialNumber));

            if (extras != null)
            {
                foreach (KeyValuePair<string, object> pair in extras)
                {
                    // Keys and values are encoded before joining, so '&' or '=' inside them cannot
                    // split a pair. A null value throws NullReferenceException.
                    output.AppendFormat("&{0}={1}", UrlEncoding(pair.Key), UrlEncoding(pair.Value.ToString()));
                }
            }

            // The whole parameter list becomes one encrypted eparams value. Only go stays readable
            // in the URL.
            return Encrypt(output.ToString());
        }

        private static string UrlEncoding(string toEncode)
        {
            // A null input throws ArgumentNullException from Encoding.GetBytes, so origination
            // must not be null.
            return HttpUtility.UrlEncode(Encoding.UTF8.GetBytes(toEncode));
        }

        private static string Encrypt(string toEncrypt)
        {
            TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
            provider.Key = YekRetsam;
            provider.IV = VI;
            // The receiving side has to use the same key, mode and padding. Changing any of them
            // makes eparams unreadable there.
            provider.Mode = CipherMode.ECB;
            provider.Padding = PaddingMode.PKCS7;

            ICryptoTransform transformer = provider.CreateEncryptor();
            byte[] src = Encoding.UTF8.GetBytes(toEncrypt);
            // PKCS7 pads to whole 8-byte blocks. For example, 20 bytes become 24, and 16 bytes
            // also become 24.
            byte[] encrypted = transformer.TransformFinalBlock(src, 0, src.Length);
            provider.Clear();

            // Base64 output can contain '+', '/' and '=', so it is URL-encoded once more before
            // going into the query.
            return UrlEncoding(System.Convert.ToBase64String(encrypted, 0, encrypted.Length));
        }

        /// <summary>
        /// A 24-byte key selects three-key TripleDES. The IV must be 8 bytes, the cipher's block
        /// size.
        /// </summary>
        private static byte[] YekRetsam = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
        private static byte[] VI = new byte[] { 82, 245, 103, 130, 206, 205, 188, 40 };
    }
}
