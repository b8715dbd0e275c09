using System;
using System.Text;
using Sage.Framework.KMS;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The program's use of the key management services (006): password salts and hashes, and
    /// string encryption under the company's data encryption keys.
    /// </summary>
    public class PTKmsServices
    {
        private const int SALT_LENGTH = 64;

        private static PTKmsServices s_instance;
        private static KeyVaultConfiguration s_configuration;
        private static bool s_delaySaving;

        private KmsServices m_kms;

        private PTKmsServices(KmsServices kms)
        {
            m_kms = kms;
        }

        /// <summary>
        /// Sets up the services over the company's key vault; with no vault given, the one given
        /// earlier is kept.
        /// </summary>
        public static void Initialize()
        {
            Initialize(s_configuration);
        }

        public static void Initialize(KeyVaultConfiguration configuration)
        {
            s_configuration = configuration;
            s_instance = configuration != null ? new PTKmsServices(new KmsServices(configuration)) : null;
        }

        /// <summary>The services over the company's key vault (Initialize first).</summary>
        public static PTKmsServices Instance()
        {
            if (s_instance == null)
            {
                throw new InvalidOperationException("The key management services are not initialized.");
            }
            return s_instance;
        }

        /// <summary>
        /// While set, changes to the key vault are batched; clearing it ends the batch (and writes
        /// it when asked to).
        /// </summary>
        public static void SetDelaySaving(bool delay, bool saveNow)
        {
            if (delay && !s_delaySaving && s_instance != null)
            {
                s_instance.m_kms.BeginVaultUpdate();
            }
            else if (!delay && s_delaySaving && s_instance != null && saveNow)
            {
                s_instance.m_kms.EndVaultUpdate();
            }
            s_delaySaving = delay;
        }

        /// <summary>A new random salt (64 random bytes, Base64).</summary>
        public static string GetRandomSalt()
        {
            byte[] salt = new byte[SALT_LENGTH];
            using (System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            return Convert.ToBase64String(salt);
        }

        /// <summary>The SHA-512 hash (Base64) of the data with the salt.</summary>
        public static string HashData(string data, string salt)
        {
            return Convert.ToBase64String(HashProvider.CreateHash((data ?? string.Empty) + (salt ?? string.Empty)));
        }

        public void GetKeyIDByCategory(KMSCategory category, out int keyID)
        {
            keyID = m_kms.GetKeyID((int)category);
        }

        public void EncryptString(string plainText, int keyID, out byte[] encryptedData)
        {
            encryptedData = m_kms.Encrypt(Encoding.UTF8.GetBytes(plainText ?? string.Empty), keyID);
        }

        public void DecryptString(byte[] encryptedData, int keyID, out string plainText)
        {
            plainText = Encoding.UTF8.GetString(m_kms.Decrypt(encryptedData, keyID));
        }
    }
}
