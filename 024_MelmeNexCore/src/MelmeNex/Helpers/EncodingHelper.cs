using System;
using System.Security.Cryptography;
using System.Text;

namespace MelmeNex.Helpers
{
    /// <summary>
    /// Decodes keys handed to the advisor as text.
    /// </summary>
    public static class EncodingHelper
    {
        /// <summary>
        /// Decodes a DSA key given as Base64 of its XML form (DSA.ToXmlString). Throws
        /// InvalidOperationException when the text is not such a key.
        /// </summary>
        public static DSAParameters DecodeDSA(string encoded)
        {
            try
            {
                string xml = Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
                using (DSA dsa = new DSACryptoServiceProvider())
                {
                    dsa.FromXmlString(xml);
                    return dsa.ExportParameters(false);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentNullException || ex is System.Xml.XmlException)
            {
                throw new InvalidOperationException("The text is not an encoded DSA key.", ex);
            }
        }
    }
}
