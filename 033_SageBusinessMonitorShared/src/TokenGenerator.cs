/*
 * Encrypts and decrypts strings with AES (RijndaelManaged with its default 128-bit block, CBC mode
 * and PKCS7 padding) and carries the results as Base64 text. EncryptPayload picks a fresh random
 * IV on each call and returns it beside the ciphertext. EncryptToken and DecryptToken both use the
 * same fixed ASCII IV and a key that TokenHelper derives from a company key, so DecryptToken can
 * undo EncryptToken and then split the recovered text into a token and a key. Every path goes
 * through the two static helpers, which check their arguments and run the stream transforms.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Sage.BusinessMonitor.Shared
{
    public struct EncryptPayload
    {
        public string IV;
        public string Payload;

        /// <summary>
        /// Because this is a struct, calling Encrypt on a copy, such as a value read from a
        /// property, sets IV and Payload only on that copy. The key's ASCII bytes become the AES
        /// key directly, so the key must be 16, 24 or 32 characters long. Any other length makes
        /// the Key setter throw a CryptographicException, which is not caught here.
        /// </summary>
        public void Encrypt(string data, string key)
        {
            string cipher_text = string.Empty;
            using (RijndaelManaged encode = new RijndaelManaged())
            {
                // A new random IV on each call means encrypting the same data twice gives
                // different payloads, so the IV must travel with the payload for decryption.
                encode.GenerateIV();

                try
                {
                    encode.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(key);
                }
                catch (System.ArgumentNullException)
                {
                    throw new System.ArgumentNullException("key");
                }
                catch (System.FormatException)
                {
                    throw new System.FormatException("key");
                }

                try
                {
                    byte[] encrypted = Sage.BusinessMonitor.Shared.Encryption.EncryptStringToBytes_Aes(data, encode.Key, encode.IV);
                    cipher_text = System.Convert.ToBase64String(encrypted);

                    // IV is assigned only after encryption succeeds, and Payload only after the
                    // using block. On any exception, both fields keep their earlier values.
                    IV = System.Convert.ToBase64String(encode.IV);
                }
                catch (System.ArgumentNullException)
                {
                    throw new System.ArgumentNullException("encrypted");
                }
            }
            Payload = cipher_text;
        }
    }

    public struct DecryptToken
    {
        public String Key;
        public String Token;

        public void Decrypt(string data, string company_key)
        {

            string cipher_text = string.Empty;
            // This fixed 16-character IV must match the one in EncryptToken, or decryption of its
            // output fails or yields garbage.
            byte[] IVKeyBytes = System.Text.ASCIIEncoding.ASCII.GetBytes("IV_PLACEHOLDER16");
            byte[] encryptionKeyBytes;

            try
            {
                encryptionKeyBytes = TokenHelper.GetEncryptionByteKey(company_key);
            }
            catch (System.ArgumentNullException)
            {
                throw new System.ArgumentNullException("data");
            }
            catch (System.FormatException)
            {
                throw new System.FormatException("data");
            }

            using (RijndaelManaged decodeRMCrypto = new RijndaelManaged())
            {
                // Key and IV pass through the RijndaelManaged setters, which reject lengths that
                // are wrong for AES before any decryption is tried.
                decodeRMCrypto.IV = IVKeyBytes;
                decodeRMCrypto.Key = encryptionKeyBytes;

                cipher_text = Sage.BusinessMonitor.Shared.Encryption.DecryptString_Aes(data, decodeRMCrypto.Key, decodeRMCrypto.IV);
            }

            // Token and Key are assigned only once decryption and splitting have both succeeded.
            TokenHelper.SplitTokenGuids splitTokens = TokenHelper.SplitConcatenatedTokenAndKey(cipher_text);
            this.Token = splitTokens.Token;
            this.Key = splitTokens.Key;
        }
    }

    public class Encryption
    {

        /// <summary>
        /// A null or empty data string fails the check in EncryptStringToBytes_Aes. It comes back
        /// out as an ArgumentNullException named "Encrypted Token".
        /// </summary>
        public string EncryptToken(string data, string company_key)
        {
            string cipher_text = string.Empty;

            try
            {
                byte[] IVKeyBytes = System.Text.ASCIIEncoding.ASCII.GetBytes("IV_PLACEHOLDER16");
                byte[] encryptionKeyBytes = TokenHelper.GetEncryptionByteKey(company_key);

                using (RijndaelManaged encodeRMCrypto = new RijndaelManaged())
                {   
                    encodeRMCrypto.IV = IVKeyBytes;
                    encodeRMCrypto.Key = encryptionKeyBytes;

                    byte[] encrypted = EncryptStringToBytes_Aes(data, encodeRMCrypto.Key, encodeRMCrypto.IV);
                    cipher_text = System.Convert.ToBase64String(encrypted);
                }
            }
            catch (System.ArgumentNullException)
            {
                throw new System.ArgumentNullException("Encrypted Token");
            }
            catch (System.FormatException)
            {
                throw new System.FormatException("Encrypted Token");
            }

            return cipher_text;
        }

        /// <summary>
        /// Text is written through a StreamWriter, which encodes it as UTF-8 without a byte-order
        /// mark, and is padded to whole 16-byte blocks. For example, 5 ASCII characters give 16
        /// bytes (24 Base64 characters), and 16 characters give 32 bytes because a full padding
        /// block is added.
        /// </summary>
        public static byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                using (ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV))
                {
                    // Create the streams used for encryption.
                    using (MemoryStream msEncrypt = new MemoryStream())
                    {
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            {

                                //Write all data to the stream.
                                swEncrypt.Write(plainText);
                            }
                            // The array is read only after the writer is disposed, because
                            // disposing it closes the CryptoStream, which writes the final padded
                            // block. MemoryStream.ToArray still works on a closed stream.
                            encrypted = msEncrypt.ToArray();
                        }
                    }
                }
            }


            // Return the encrypted bytes from the memory stream.
            return encrypted;

        }

        /// <summary>
        /// Expects Base64 text produced by encryption with the same key and IV.
        /// </summary>
        public static string DecryptString_Aes(string encrypted_data, byte[] Key, byte[] IV)
        {
            string plaintext = "";

            // Check arguments.
            if (encrypted_data == null || encrypted_data.Length <= 0)
                throw new ArgumentNullException("encrypted_data");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("IV");

            byte[] encrypted;
            try
            {
                encrypted = System.Convert.FromBase64String(encrypted_data);
            }
            catch (System.ArgumentNullException)
            {
                throw new System.ArgumentNullException("encrypted_data");
            }
            catch (System.FormatException)
            {
                throw new System.FormatException("encrypted_data");
            }

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = Key;
                rijAlg.IV = IV;
                // Create a decrytor to perform the stream transform.
                using (ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV))
                {
                    // Create the streams used for decryption.
                    using (MemoryStream memStream = new MemoryStream(encrypted))
                    {
                        using (CryptoStream csDecryption = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read))
                        {
                            // A buffer the size of the ciphertext is always big enough, because
                            // padding makes the ciphertext longer than the plaintext: 32 cipher
                            // bytes hold at most 31 plain bytes.
                            byte[] plain = new byte[encrypted.Length];
                            int readChars = csDecryption.Read(plain, 0, plain.Length);
                            // Only the readChars bytes actually read are decoded, so the unused
                            // tail of the buffer is dropped.
                            plaintext = System.Text.ASCIIEncoding.ASCII.GetString(plain, 0, readChars);
                        }
                    }
                }

            }

            return plaintext;
        }

    }

}
