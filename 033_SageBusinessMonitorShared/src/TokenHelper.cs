using System;
using System.Text;

namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// Reads the stored pairing data and decrypts it, and converts between the "key|token" form and
    /// its parts.
    /// </summary>
    public class TokenHelper
    {
        /// <summary>
        /// Retrieve saved token
        /// </summary>
        /// <param name="controller">Business Monitor pairing controller</param>
        public static DecryptToken GetToken(IBusinessMonitorPairing controller, string companyId)
        {
            // Decrypt receives the stored token string first and the company GUID second.
            string concatenatedEncryptedTokenAndKey = controller.GetToken(companyId);
            string concatenatedIVAndToken = controller.GetCompanyGUID(companyId);
            return GetTokenInternal(controller, concatenatedEncryptedTokenAndKey, concatenatedIVAndToken);
        }

        public static DecryptToken GetToken(IBusinessMonitorPairing controller)
        {
            string concatenatedEncryptedTokenAndKey = controller.GetToken();
            // The overload without a company ID takes the controller's current company.
            string concatenatedIVAndToken = controller.GetCompanyGUID().ToString();
            return GetTokenInternal(controller, concatenatedEncryptedTokenAndKey, concatenatedIVAndToken);
        }

        private static DecryptToken GetTokenInternal(IBusinessMonitorPairing controller, string tokenString, string companyGuid)
        {
            DecryptToken decryptedToken = new DecryptToken();

            try
            {
                decryptedToken.Decrypt(tokenString, companyGuid);
            }
            catch (Exception Ex)
            {
                // Any decrypt failure leaves both parts empty instead of throwing. Callers should
                // test for empty strings.
                decryptedToken.Token = string.Empty;
                decryptedToken.Key = string.Empty;
                // The failure is logged only when the controller reports a pairing, so unpaired
                // companies write nothing to the log.
                if (controller.IsPaired)
                {
                    Logging.BusinessMonitorTraceSource.Instance.TraceException("GetToken Decrypt", Ex);
                }
            }
            
            return decryptedToken;
        }

        public static string CreateConcatenatedTokenAndKey(string encryptionKey, string token)
        {
            string concatenatedTokenAndKey = string.Empty;
            // The key comes first. For example, key "K" and token "T" give "K|T".
            concatenatedTokenAndKey = encryptionKey + '|' + token;
            
            return concatenatedTokenAndKey;
        }

        public struct SplitTokenGuids
        { 
            public string Key;
            public string Token; 
        }

        public static SplitTokenGuids SplitConcatenatedTokenAndKey(string tokenAndKey)
        {
            SplitTokenGuids splitTokenGuids = new SplitTokenGuids();

            // The first piece is the key and the second is the token, and any further '|' pieces
            // are dropped. Input with no '|' throws IndexOutOfRangeException.
            string[] splitGuids = tokenAndKey.Split('|');
            splitTokenGuids.Key = splitGuids[0];
            splitTokenGuids.Token = splitGuids[1];
            
            return splitTokenGuids;
        }

        /// <summary>
        /// The key needs at least 32 characters, or Substring throws. Only the first 32 are used,
        /// giving 32 bytes (256 bits). ASCII turns any non-ASCII character into '?'.
        /// </summary>
        public static byte[] GetEncryptionByteKey(string key)
        {
            // Encoding.UTF8 needed for macs and encryption keys over 128 bit.
            // iOS is trying to create the encryption key using hex, need to be in ascii
            // Encoding.Unicode also causes problems - an emoji character showing up with unkown data (wingdings)
            // http://msdn.microsoft.com/en-us/library/system.text.encoding.ascii.aspx
            // about halfway down shows that Encoding.UTF8 and Ascii are the same after 000-127
            // http://www.unicode.org/L2/L1999/99107-n.pdf 
            // Proposed Encoding Selection Criteria - see listed encoding schemes:
            // US-ASCII, UTF-8, ISO-8859-1, Windows-1252, UTF-16BE, UTF-16LE, and UTF-16.
            var byteKey = Encoding.ASCII.GetBytes(key.Substring(0, 32));
            return byteKey;
        }

        public static string FormatUrl(string unformattedUrl)
        {
            Uri uri = new Uri(unformattedUrl);
            string url = string.Empty;
            if (uri != null)
                url = uri.AbsoluteUri;

            return url;
        }
    }
}
