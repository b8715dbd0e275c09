using System;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Framework.EFT.Syek;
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
        private static bool s_delaySaving;

        private KmsServices m_kms;

        private PTKmsServices(KmsServices kms)
        {
            m_kms = kms;
        }

        /// <summary>
        /// Sets up the services over the open company's own key vault (006's SQL vault: the company
        /// database's KMSKey and KMSDEK tables, under the master keys of 030); they are made on first
        /// use, once the company's database is set.
        /// </summary>
        public static void Initialize()
        {
            s_instance = null;
        }

        /// <summary>
        /// The services over the open company's key vault; a key category that has no keys yet is
        /// given them.
        /// </summary>
        public static PTKmsServices Instance()
        {
            DbManager db = DbManager.Instance;
            if (s_instance == null && db != null && db.DefaultDatabase != null)
            {
                s_instance = new PTKmsServices(new KmsServices(new KeyVaultSQLConfiguration(new EFTMasterKeys(new KeyDataFactory(), null),
                    KMSCategoryHelper.GetAllCategories(), new PervasiveDbConfiguration(db.DefaultServer, db.DefaultDatabase, db.DefaultUser, db.DefaultPassword, string.Empty))));
                s_instance.m_kms.CreateMissingDEKs();
            }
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
