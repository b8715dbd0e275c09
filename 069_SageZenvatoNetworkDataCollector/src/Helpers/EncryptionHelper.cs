/*
 * Encrypts a file into a new file, and decrypts a file back into a stream, with AES. The 256-bit
 * key is derived from a password through PBKDF2, and both the salt and the IV come from the UTF-8
 * bytes of a checksum string. Both methods must receive the same key and checksum for a round trip
 * to succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    internal class EncryptionHelper
    {
        public static void DecryptFile(string inputFullFileName, string key, string checkSum, Action<Stream> action)
        {
            using (Aes aesAlg = Aes.Create())
            {
                // The checksum must encode to at least 16 bytes, because the IV takes the first 16
                // and GetRange throws for shorter input.
                byte[] bTest = Encoding.UTF8.GetBytes(checkSum);
                Rfc2898DeriveBytes passwordBytes = new Rfc2898DeriveBytes(key, bTest);

                aesAlg.Key = passwordBytes.GetBytes(32);
                aesAlg.IV = bTest.ToList().GetRange(0, 16).ToArray();

                // Create the file streams to handle the input and output files.
                using (FileStream fsInput = new FileStream(inputFullFileName, FileMode.Open))
                {
                    using (var cryptoStream = new CryptoStream(fsInput, aesAlg.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        // The decrypted stream can only be read inside action; it and the input
                        // file are disposed as soon as action returns.
                        action(cryptoStream);
                        return;
                    }
                }
            }
        }

        public static void EncryptFile(string inputFullFileName, string outputFullFilename, string key, string checkSum)
        {
            using (Aes aesAlg = Aes.Create())
            {
                byte[] bTest = Encoding.UTF8.GetBytes(checkSum);
                Rfc2898DeriveBytes passwordBytes = new Rfc2898DeriveBytes(key, bTest);

                aesAlg.Key = passwordBytes.GetBytes(32);
                aesAlg.IV = bTest.ToList().GetRange(0, 16).ToArray();

                // Create the file streams to handle the input and output files.
                using (FileStream fsOutput = new FileStream(outputFullFilename, FileMode.Create))
                {
                    // An existing output file is overwritten; disposing the CryptoStream writes
                    // the final padded block.
                    using (var cryptoStream = new CryptoStream(fsOutput, aesAlg.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        using (var fsInput = new FileStream(inputFullFileName, FileMode.Open))
                        {
                            fsInput.CopyTo(cryptoStream);
                            return;
                        }
                    }
                }
            }
        }
    }
}
