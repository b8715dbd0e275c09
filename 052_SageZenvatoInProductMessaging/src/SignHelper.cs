using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Sage.Zenvato.InProductMessaging
{
    /// <summary>
    /// The different types of server configuration that we support
    /// </summary>
    public enum ServerConfig
    {
        /// <summary>
        /// The member order sets the numbers read from the InProductMessageServerLevel setting, so
        /// reordering changes which server each stored number selects.
        /// </summary>
        Production,

        Staging,

        QA,

        Dev
    }
    
    /// <summary>
    /// This class represents the data structure for the message return from the BE, including the Signature
    /// </summary>
    public class SignedMessageReturn
    {
        public List<MessageReturn> Messages { get; set; }

        public string Signature { get; set; }

        public SignedMessageReturn()
        {

        }
    }

    /// <summary>
    /// Getter for all of our embedded certificates based upon the current web server configuration.
    /// Also contains a method that helps us verify that the message retrieved is reliable and trustworthy.
    /// </summary>
    public static class SignHelper
    {
        /// <summary>
        /// Utilizes the embedded certificate to verify the authircity of the message.  Used to verify that 
        /// all messages are from official IPMService backends.
        /// </summary>
        /// <param name="serverConfig">Server configuration right now, since the IPMService allows us to setup different Server configuration environment on the fly.</param>
        /// <param name="signedMessages">SignedMessageReturn object with the required signature for verification.</param>
        /// <returns>True if the signature matches the messages.</returns>
        public static bool VerifyCertificateSign(ServerConfig serverConfig, SignedMessageReturn signedMessages)
        {
            // Staging and any unknown value share the production certificate.
            byte[] pubKey = GetCertificate(serverConfig);
            X509Certificate2 c = new X509Certificate2(pubKey);
            // The cast throws unless the certificate's key is an RSACryptoServiceProvider.
            RSACryptoServiceProvider rsaPub = (RSACryptoServiceProvider)c.PublicKey.Key;

            // The signed bytes are Json.NET's fresh serialization of Messages. Verification passes
            // only if this reproduces exactly what the server signed, so any change to
            // MessageReturn's properties, their order or their formatting makes every signature
            // fail.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(signedMessages.Messages));
            // Signature must be Base64; anything else throws FormatException, which the caller
            // does not catch.
            byte[] hashedData = Convert.FromBase64String(signedMessages.Signature);

            // This returns false, not an exception, when the SHA-1 signature does not match the
            // data.
            return rsaPub.VerifyData(data, CryptoConfig.MapNameToOID("SHA1"), hashedData);
        }

        private static byte[] GetCertificate(ServerConfig myConfig)
        {
            switch (myConfig)
            {
                case ServerConfig.Dev:
                    return Properties.Resources.DevCert_S50IPM_US;

                case ServerConfig.QA:
                    return Properties.Resources.QACert_S50IPM_US;

                case ServerConfig.Staging:
                case ServerConfig.Production:
                default:
                    return Properties.Resources.S50IPM_US;
            }
        }
    }
}
