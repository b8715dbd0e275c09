using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using MelmeNex.Rules;
using MelmeNex.Security.XML;
using MelmeNex.Helpers;
using MelmeNex.Security.Key.Interfaces;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Security
{
    /// <summary>
	/// Static helpers for verifying rule signatures; this class is not instantiated
	/// </summary>
	public sealed class RuleSignature
    {
        /// <summary>
        /// Null until a public key is set. GetSignatureKey then falls back to the default key.
        /// </summary>
        private static DSAParameters? m_signatureKey;

        /// <summary>
        /// Sets the publickey from the seperately installed package
        /// </summary>
        /// <param name="encoded">Encoded publickey</param>
        /// <returns></returns>
        public static bool SetSignatureKey(string encoded)
        {
            DSAParameters? dsap = default(DSAParameters?);
            bool success = false;
            try
            {
                // Only InvalidOperationException from decoding is caught and traced. In that case
                // the method returns false and the stored key is left unchanged.
                dsap = new DSAParameters?(EncodingHelper.DecodeDSA(encoded));
            }
            catch (InvalidOperationException ex)
            {
                AdvisorTraceSource.Instance.TraceException("Failed setting the signature key. Message: " + ex.Message);
            }
            
            if (dsap.HasValue)
            {
                success = SetSignatureKey(dsap.Value);
            }
            return success;
        }

        /// <summary>
        /// Accepts public parameters only. A non-null X means a private part is present, so the key
        /// is traced and rejected, and any earlier key stays in place.
        /// </summary>
        public static bool SetSignatureKey(DSAParameters dsap)
        {
            bool isSet = false;
            // Make sure this is for signature and not encryption!
            if (dsap.X == null)
            {
                m_signatureKey = new DSAParameters?(dsap);
                isSet = true;
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("From RuleSignature SetSignatureKey. A PRIVATE key is being loaded. RuleSignature should not use the private key.");
            }
            return isSet;
        }

        public static DSAParameters GetSignatureKey()
        {
            // Loads the default key lazily on first use. If even that key is rejected, for
            // instance because it carries X, a NullReferenceException is thrown.
            if (!m_signatureKey.HasValue)
            {
                ISignatureKey defaultDSA = new AdvisorDefaultDSAKey();
                SetSignatureKey(defaultDSA.SignatureKey);
                if (!m_signatureKey.HasValue)
                {
                    AdvisorTraceSource.Instance.TraceError("From RuleSignature GetSignatureKey.  A public key is being requested where a key has not been set. Using default key failed.");
                    throw new NullReferenceException("The signature key has not been set and the generic key could not be loaded.");
                }
            }
            return m_signatureKey.Value;
        }

        /// <summary>
        /// Clears the signature key setting
        /// </summary>
        public static void ClearSignatureKey()
        {
            // After clearing, the next GetSignatureKey call reloads the default key.
            m_signatureKey = default(DSAParameters?);
        }

        private RuleSignature()
        {
        }
        
        /// <summary>
        /// Validates the XMLSignature element
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public static bool Validate(XmlNode xmlNode)
        {
            bool success = false;
            // Without signable properties the node is reported unsigned. Any exception during
            // verification also gives false, including the one raised when no XMLSignature element
            // exists.
            XmlElement signableContent = XMLSigningHelper.GetSignableProperties(xmlNode);
            if (signableContent != null)
            {
                try
                {
                    success = XMLSigningHelper.VerifyXmlSignature(signableContent, (xmlNode.SelectSingleNode("//XMLSignature").FirstChild as XmlElement), GetSignatureKey());
                }
                catch (Exception exception)
                {
                    exception.ToString();
                    success = false;
                }
            }
            return success;
        }


        /// <summary>
        /// This function serializes the signed properties of the advisor rule.
        /// </summary>
        /// <param name="rule"></param>
        /// <returns>The serialized signature properties. </returns>
        public static string SerializeSignatureProperties(Rule rule)
        {
            // The parts are concatenated in a fixed order: Criteria, GUID, Actions,
            // MetaDataFields. A signature computed over this string depends on that exact order
            // and formatting.
            string serializedData = SignatureCleanedSerialize(rule.Criteria);
            serializedData += SignatureCleanedSerialize(rule.GUID);
            serializedData += SignatureCleanedSerialize(rule.Actions);
            serializedData += SignatureCleanedSerialize(rule.MetaDataFields);
            return serializedData;
        }

        private static string SignatureCleanedSerialize(Object obj)
        {
            var serialized = String.Empty;
            serialized = RuleSignature.Serialize(obj);
            // Strips the xsi/xsd namespace declarations from each serialized part, so they never
            // appear in the concatenated output.
            serialized = Regex.Replace(serialized, @"\s*xmlns:(xsi|xsd)=(""|')http\S*(""|')", ""); // remove xmlns defenitions since they are repeated over and over.
            return serialized;
        }

        private static string Serialize(Object obj)
        {
            string serialized = string.Empty;
            try
            {
                MemoryStream mstream = new MemoryStream();
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                using (XmlTextWriter xmlWriter = new XmlTextWriter(mstream, System.Text.Encoding.UTF8))
                {
                    // Serialize the object to the specified stream
                    serializer.Serialize(xmlWriter, obj);

                    // Get the memory stream
                    mstream = (MemoryStream)xmlWriter.BaseStream;

                    // Use the UTF8 encoding convert the binary data in MemoryStream
                    // to a XML string.
                    UTF8Encoding enc = new UTF8Encoding();
                    serialized = enc.GetString(mstream.ToArray());
                    // The output of the serializer has png slop before the order is important so instead of looking for the < at the beginning of the output...
                    // get the leader info like <?xml version="1.0" encoding="uft-8" ?>\r\n ...
                    serialized = serialized.Remove(0, serialized.IndexOf("?>") + 2);
                }
            }
            catch (Exception ex)
            {
                
                throw;
            }
            return serialized;
        }

        /// <summary>
        /// Verify signature of the XML array using the signature public key.
        /// </summary>
        /// <param name="rawXml"></param>
        /// <param name="signatureChecksum"></param>
        /// <returns></returns>
        internal static bool VerifySignature(byte[] rawXml, byte[] signatureChecksum)
        {
            try
            {
                // The SHA1 hash is computed here, so the deformatter must be told SHA1 for the
                // hash to match.
                SHA1 sha1 = new SHA1CryptoServiceProvider();

                // You need calc SHA1 ourselfs so we can use the HashAlgName parameter.
                byte[] theHash = sha1.ComputeHash(rawXml);

                using (DSACryptoServiceProvider csp = new DSACryptoServiceProvider())
                {
                    csp.ImportParameters(RuleSignature.GetSignatureKey());
                    DSASignatureDeformatter deform = new DSASignatureDeformatter(csp);
                    deform.SetHashAlgorithm("SHA1");
                    // A CryptographicException, such as one from malformed signature bytes, gives
                    // false. A NullReferenceException from GetSignatureKey is not caught here.
                    return deform.VerifySignature(theHash, signatureChecksum);
                }
            }
            catch (CryptographicException ce)
            {
                return false;
            }
        }
    }
}
