using System;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// Encrypts and decrypts merchant credentials and configured application keys as Base64 text,
    /// with Rijndael under a key and IV taken from the SHA-512 hash of a key phrase (the merchant
    /// id, or a MasterKey phrase). An empty text stays empty.
    /// </summary>
    internal static class MerchantCryptography
    {
        public static string EncryptMerchantKey(string keyPhrase, string merchantKey)
        {
            if (string.IsNullOrEmpty(merchantKey))
            {
                return string.Empty;
            }
            byte[] key, iv;
            DeriveKey(keyPhrase, out key, out iv);
            return Convert.ToBase64String(Cryptography.Encrypt(Encoding.UTF8.GetBytes(merchantKey), key, iv));
        }

        public static string DecryptMerchantKey(string keyPhrase, string encryptedMerchantKey)
        {
            if (string.IsNullOrEmpty(encryptedMerchantKey))
            {
                return string.Empty;
            }
            byte[] key, iv;
            DeriveKey(keyPhrase, out key, out iv);
            return Encoding.UTF8.GetString(Cryptography.Decrypt(Convert.FromBase64String(encryptedMerchantKey), key, iv));
        }

        private static void DeriveKey(string keyPhrase, out byte[] key, out byte[] iv)
        {
            byte[] hash;
            using (HashAlgorithm sha = Cryptography.CreateHash())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(keyPhrase ?? string.Empty));
            }
            key = new byte[Cryptography.KeySize];
            iv = new byte[Cryptography.IVBlockSize];
            Array.Copy(hash, 0, key, 0, key.Length);
            Array.Copy(hash, key.Length, iv, 0, iv.Length);
        }
    }

    /// <summary>
    /// Key phrases for MerchantCryptography. The product's phrase for the configured application
    /// id and client key is not part of this source and is not supplied here: values encrypted
    /// under it do not decrypt, and an empty setting stays empty.
    /// </summary>
    internal static class MasterKey
    {
        public static readonly string ApplicationIdEncoder = string.Empty;
    }
}
