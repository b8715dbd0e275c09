using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Zenvato.BusinessLogic.SageDrive
{
    /// <summary>
    /// Encryption and compression of what the company shares or keeps outside its database (shared
    /// company change sets and payload files, stored passwords). Encryption is AES-256 under a key
    /// derived from a pass phrase (SHA-256); the data is zero-padded to whole blocks, and the pad
    /// length and a checksum of the plain data (SHA-1, Base64) travel with it, so that decryption
    /// gives back exactly the data and detects a wrong key or damaged data.
    /// </summary>
    public static class FileProcessing
    {
        private const int BLOCK = 16;

        /// <summary>Encrypts a text (UTF-8).</summary>
        public static byte[] EncryptString(string text, string passPhrase, out string checkSum, out int padding)
        {
            byte[] encrypted;
            Encrypt(Encoding.UTF8.GetBytes(text ?? string.Empty), passPhrase, out checkSum, out padding, out encrypted);
            return encrypted;
        }

        /// <summary>The text back; throws CryptographicException when the key or data is wrong.</summary>
        public static string DecryptString(byte[] encrypted, string passPhrase, string checkSum, int padding)
        {
            byte[] plain;
            if (!Decrypt(encrypted, passPhrase, checkSum, padding, out plain))
            {
                throw new CryptographicException("The data does not decrypt with this key.");
            }
            return Encoding.UTF8.GetString(plain);
        }

        public static bool Encrypt(byte[] data, string passPhrase, out string checkSum, out int padding, out byte[] encrypted)
        {
            padding = (BLOCK - data.Length % BLOCK) % BLOCK;
            byte[] padded = new byte[data.Length + padding];
            Buffer.BlockCopy(data, 0, padded, 0, data.Length);
            using (SHA1 sha = SHA1.Create())
            {
                checkSum = Convert.ToBase64String(sha.ComputeHash(data));
            }
            using (Aes aes = CreateAes(passPhrase))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                encrypted = encryptor.TransformFinalBlock(padded, 0, padded.Length);
            }
            return true;
        }

        /// <summary>False when the data does not decrypt to what the checksum names.</summary>
        public static bool Decrypt(byte[] encrypted, string passPhrase, string checkSum, int padding, out byte[] data)
        {
            data = null;
            if (encrypted == null || encrypted.Length % BLOCK != 0 || padding < 0 || padding >= BLOCK || padding > encrypted.Length)
            {
                return false;
            }
            byte[] padded;
            using (Aes aes = CreateAes(passPhrase))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                padded = decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);
            }
            byte[] plain = new byte[padded.Length - padding];
            Buffer.BlockCopy(padded, 0, plain, 0, plain.Length);
            using (SHA1 sha = SHA1.Create())
            {
                if (Convert.ToBase64String(sha.ComputeHash(plain)) != checkSum)
                {
                    return false;
                }
            }
            data = plain;
            return true;
        }

        public static bool EncryptFile(string fileName, string passPhrase, out string checkSum, out int padding)
        {
            byte[] encrypted;
            Encrypt(File.ReadAllBytes(fileName), passPhrase, out checkSum, out padding, out encrypted);
            File.WriteAllBytes(fileName, encrypted);
            return true;
        }

        public static bool DecryptFile(string fileName, string passPhrase, string checkSum, int padding)
        {
            byte[] plain;
            if (!Decrypt(File.ReadAllBytes(fileName), passPhrase, checkSum, padding, out plain))
            {
                return false;
            }
            File.WriteAllBytes(fileName, plain);
            return true;
        }

        /// <summary>
        /// Compresses (GZip) the data; when that does not make it smaller the data is kept as it is
        /// and compressed is false.
        /// </summary>
        public static bool Compress(byte[] data, out byte[] result, out bool compressed)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    zip.Write(data, 0, data.Length);
                }
                compressed = output.Length < data.Length;
                result = compressed ? output.ToArray() : data;
            }
            return true;
        }

        public static bool Decompress(byte[] data, out byte[] result)
        {
            using (MemoryStream input = new MemoryStream(data))
            using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                result = output.ToArray();
            }
            return true;
        }

        public static bool CompressFile(string fileName, out bool compressed)
        {
            byte[] result;
            Compress(File.ReadAllBytes(fileName), out result, out compressed);
            if (compressed)
            {
                File.WriteAllBytes(fileName, result);
            }
            return true;
        }

        public static bool DecompressFile(string fileName)
        {
            byte[] result;
            Decompress(File.ReadAllBytes(fileName), out result);
            File.WriteAllBytes(fileName, result);
            return true;
        }

        private static Aes CreateAes(string passPhrase)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.None;
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(passPhrase ?? string.Empty));
            }
            using (MD5 md5 = MD5.Create())
            {
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(passPhrase ?? string.Empty));
            }
            return aes;
        }
    }
}
