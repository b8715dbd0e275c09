using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Encryption class contains functions for encrypting and decrypting string data and byte arrays.
    /// </summary>
	public sealed class Encryption
	{
        /// <summary>
        /// Rijndael block size and IV length used by all Rijndael methods here; 128 bits is the 16
        /// bytes in IV_KEY_LEN_BYTES, and the two must stay in step.
        /// </summary>
        public const int IV_KEY_LEN_BITS = 128;
        public const int IV_KEY_LEN_BYTES = 16; //  IV_KEY_LEN_BITS / 8;
        /// <summary>
        /// Name of the key container in the CSP (Cryptographic Service Provider).
        /// </summary>
        private const string CONTAINER_NAME = "Welvivio";
        /// <summary>
        /// A 256-bit key is 32 bytes, which is exactly the length of a SHA-256 hash, so a hashed
        /// base key fits without trimming.
        /// </summary>
        private const int RIJNDAEL_KEY_LEN_BITS = 256;

        // define logger
        private static ZenvatoLogFile s_Log = new ZenvatoLogFile(typeof(Encryption));

        private static ZenvatoLogFile Log { get { return s_Log; } }
      
        /// <summary>
        /// Common parts of setting up Cryptographic API
        /// </summary>
        /// <param name="level">How strong should the encryption be.</param>
        /// <param name="key">Secret key to encrypt the data.</param>
        /// <param name="hProv">Crypto Service Provider Handle.</param>
        /// <param name="hKey">Cryptographic Key Handle.</param>
        private static void Setup(EncryptionLevel level, byte[] key, out IntPtr hProv, out IntPtr hKey)
        {
            // Builds a provider context and an RC4 key for the given level. On success the caller
            // owns both hProv and hKey and must destroy the key and then release the context. The
            // key array must not be null, since its length is read.
            uint flags = 0;
            string cspName = null;
            uint err;
            hProv = IntPtr.Zero;
            hKey = IntPtr.Zero;
            IntPtr hHash = IntPtr.Zero;

            try
            {
                string cspType = "Microsoft Base Cryptographic Provider v1.0";
                if (level == EncryptionLevel.Enhanced)
                {
                    cspType = "Microsoft Enhanced Cryptographic Provider v1.0";
                }

                // Only the non-AES levels use the named key container; AES asks for the default
                // provider of type 24 with no container name.
                if (level != EncryptionLevel.AES)
                {
                    flags = 1; // PROV_RSA_FULL
                    cspName = CONTAINER_NAME;
                }
                else
                {
                    cspType = null; //  MS_ENH_RSA_AES_PROV; only supported for XP and later OS.
                    flags = 24; // PROV_RSA_AES: USE only the default AES Provider
                }

                if (!CryptoApi.CryptAcquireContext(ref hProv, cspName, cspType, flags, 0))
                {
                    // Something went wrong
                    err = (uint)Marshal.GetLastWin32Error();

                    // NTE_BAD_KEYSET means the named container does not exist yet, so the call is
                    // retried with CRYPT_NEWKEYSET (8) to create it. The first use on an account
                    // therefore creates the container, and later calls open it.
                    if (0x80090016u == err) // NTE_BAD_KEYSET
                    {
                        if (!CryptoApi.CryptAcquireContext(ref hProv, cspName, cspType, flags, 8)) // CRYPT_NEWKEYSET
                        {
                            Log.InfoFormat(LogFile.LogCategory.Debug, "CryptAcquireContext in Entrypt returned {0}", err.ToString());
                            throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                        }
                    }
                    else
                    {
                        Log.InfoFormat(LogFile.LogCategory.Debug, "CryptAcquireContext in Entrypt returned {0}", err.ToString());
                        throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: {0}", err.ToString("x")));
                    }
                }

                // The key bytes are hashed and the cipher key is derived from the hash, so a key
                // of any length yields a key of the provider's size.
                if (!CryptoApi.CryptCreateHash(hProv,
                                               0x8003, // CALG_MD5
                                               IntPtr.Zero,
                                               0,
                                               ref hHash))
                {
                    err = (uint)Marshal.GetLastWin32Error();
                    Log.InfoFormat(LogFile.LogCategory.Debug, "CryptCreateHash in Entrypt returned {0}", err.ToString()); ;
                    throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                }

                if (!CryptoApi.CryptHashData(hHash,
                                             key,
                                             (uint)key.Length,
                                             0))
                {
                    err = (uint)Marshal.GetLastWin32Error();
                    Log.InfoFormat(LogFile.LogCategory.Debug, "CryptHashData in Entrypt returned {0}", err.ToString());
                    throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                }

                uint dwFlags = (uint)0;
                if (level == EncryptionLevel.Enhanced)
                {
                    // The upper 16 bits of the flags carry the key length in bits: 0x0080 << 16
                    // asks for 128. The other levels pass 0 and get the provider's default length.
                    dwFlags = 0x00800000; // 128 bit key length
                }

                // RC4 is a stream cipher, so ciphertext is exactly as long as plaintext; the
                // in-place methods depend on that.
                if (!CryptoApi.CryptDeriveKey(hProv, 0x6801 /* CALG_RC4 */, hHash, dwFlags, ref hKey))
                {
                    err = (uint)Marshal.GetLastWin32Error();
                    Log.InfoFormat(LogFile.LogCategory.Debug, "CryptGenKey in Entrypt returned {0}", err.ToString());
                    throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                }
            }
            catch (System.Exception)
            {
                // Zeroed here so the finally block does not destroy the same hash a second time.
                if (IntPtr.Zero != hHash)
                {
                    CryptoApi.CryptDestroyHash(hHash);
                    hHash = IntPtr.Zero;
                }
                // On failure the context is released before rethrowing, so callers never receive
                // handles to clean up when Setup throws.
                if (IntPtr.Zero != hProv)
                {
                    CryptoApi.CryptReleaseContext(hProv, 0);
                }
                throw;
            }
            finally
            {
                if (IntPtr.Zero != hHash)
                {
                    CryptoApi.CryptDestroyHash(hHash);
                }
            }
        }

        /// <summary>
        /// Decrypts a byte array modifying the array in place.
        /// </summary>
        /// <param name="level">Encryption level to use for decryption.</param>
        /// <param name="encryptedData">Byte array to be Decrypted (must be encrypted with same level).</param>
        /// <param name="key">The encryption key string.</param>
        /// <remarks>Encrypted data must be encrypted by same level and same key.</remarks>
        public static void DecryptInPlace(EncryptionLevel level, byte[] encryptedData, byte[] key)
        {
            // Needs the same level and key as the encryption. The array is overwritten, and its
            // length does not change.
            IntPtr hProv;
            IntPtr hKey;

            Setup(level, key, out hProv, out hKey);

            uint len = (uint)encryptedData.Length;
            // Final is set to 1, so each call is a complete message and no cipher state carries
            // over to a later call.
            try
            {
                // decrypt the data
                if (!CryptoApi.CryptDecrypt(hKey,
                                          IntPtr.Zero,
                                          1,
                                          0,
                                          encryptedData,
                                          ref len))
                {
                    uint err = (uint)Marshal.GetLastWin32Error();
                    Log.InfoFormat(LogFile.LogCategory.Debug, "CryptDecrypt in Entrypt returned {0}", err.ToString());
                    throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                }
            }
            finally
            {
                // Setup left both handles open, so they are always released here, key before
                // context.
                CryptoApi.CryptDestroyKey(hKey);
                CryptoApi.CryptReleaseContext(hProv, 0);
            }
        }

        /// <summary>
        /// Encrypts a byte array modifying the array in place.
        /// </summary>
        /// <param name="level">Encryption level to use for encryption.</param>
        /// <param name="unencryptedData">Byte array to be encrypted.</param>
        /// <param name="key">The encryption key string.</param>
        public static void EncryptInPlace(EncryptionLevel level, byte[] unencryptedData, byte[] key)
        {
            IntPtr hProv;
            IntPtr hKey;

            Setup(level, key, out hProv, out hKey);

            // The buffer capacity passed is the data length itself, which is enough because the
            // stream cipher adds no bytes.
            uint len = (uint)unencryptedData.Length;
            try
            {
                if (!CryptoApi.CryptEncrypt(hKey,
                                           IntPtr.Zero,
                                           1,
                                           0,
                                           unencryptedData,
                                           ref len,
                                           len))
                {
                    uint err = (uint)Marshal.GetLastWin32Error();
                    Log.InfoFormat(LogFile.LogCategory.Debug, "CryptEncrypt in Entrypt returned {0}", err.ToString());
                    throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                }
            }
            finally
            {
                CryptoApi.CryptDestroyKey(hKey);
                CryptoApi.CryptReleaseContext(hProv, 0);
            }
        }

		/// <summary>
		/// Decrypt a byte array 
		/// </summary>
		/// <param name="level">Encryption level to use for decryption.</param>
		/// <param name="encryptedData">Byte array to be Decrypted (must be encrypted with same level).</param>
		/// <param name="key">The encryption key string.</param>
		/// <returns>Decrypted data as byte array.</returns>
		/// <remarks>Encrypted data must be encrypted by same level and same key.</remarks>
		public static byte[] Decrypt(EncryptionLevel level, byte[] encryptedData, byte[] key)
		{
			// Works on a copy so the caller's array is left unchanged. Empty input returns an
			// empty array without acquiring a provider.
			uint len = (uint)encryptedData.Length;
            byte[] temp = new byte[len];
            Buffer.BlockCopy(encryptedData, 0, temp, 0, encryptedData.Length);

            if (len > 0)
			{
				IntPtr hProv;
				IntPtr hKey;
                
                Setup(level, key, out hProv, out hKey);

				try
				{
					// decrypt the data
					if (!CryptoApi.CryptDecrypt(hKey, 
												IntPtr.Zero, 
												1, 
												0, 
												temp, 
												ref len))
					{
						uint err = (uint)Marshal.GetLastWin32Error();
                        Log.InfoFormat(LogFile.LogCategory.Debug, "CryptDecrypt in Entrypt returned {0}", err.ToString());
                        throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                    }

                    if (len > temp.Length)
                    {
                        // create a byte array sized to the length of the output
                        byte[] copyInto = new byte[len];
                        // move the data into the new array
                        Buffer.BlockCopy(temp, 0, copyInto, 0, copyInto.Length);
                        // return the copied byte array 
                        temp = copyInto;
                    }
                }
				finally
				{
					CryptoApi.CryptDestroyKey(hKey);
					CryptoApi.CryptReleaseContext(hProv, 0);
				}
			}

			return temp;
		}

        /// <summary>
        /// Encrypts a byte array 
        /// </summary>
        /// <param name="level">Encryption level to use for encryption.</param>
        /// <param name="unencryptedData">Byte array to be encrypted.</param>
        /// <param name="key">The encryption key string.</param>
        /// <returns>Encrypted data as byte array.</returns>
        /// <remarks>Data encrypted by using this function must be decrypted with same level and same key.</remarks>
        public static byte[] Encrypt(EncryptionLevel level, byte[] unencryptedData, byte[] key)
        {
            // define returned data array
            byte[] encryptedData = null;

            IntPtr hProv;
            IntPtr hKey;

            Setup(level, key, out hProv, out hKey);

            try
            {
                // The first call passes a null buffer and only reports the output size back
                // through len.
                uint len = (uint)unencryptedData.Length;

                // Determine the size of the output
                if (!CryptoApi.CryptEncrypt(hKey,
                                            IntPtr.Zero,
                                            1,
                                            0,
                                            null,
                                            ref len,
                                            0))
                {
                    uint err = (uint)Marshal.GetLastWin32Error();
                    Log.InfoFormat(LogFile.LogCategory.Debug, "CryptEncrypt in Entrypt returned {0}", err.ToString());
                    throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                }

                // Create the byte[] used to store the encoded data
                encryptedData = new byte[len];

                //Copy the data into the created array
                Buffer.BlockCopy(unencryptedData, 0, encryptedData, 0, unencryptedData.Length);

                // Reset len to the original value
                len = (uint)unencryptedData.Length;
                // The size query overwrote len with the output size, so len is set back to the
                // plaintext length before this call. The last argument is the buffer's capacity.
                if (!CryptoApi.CryptEncrypt(hKey,
                                            IntPtr.Zero,
                                            1,
                                            0,
                                            encryptedData,
                                            ref len,
                                            (uint)encryptedData.Length))
                {
                    uint err = (uint)Marshal.GetLastWin32Error();
                    Log.InfoFormat(LogFile.LogCategory.Debug, "CryptEncrypt in Encrypt returned {0}", err.ToString());
                    throw new System.Security.Cryptography.CryptographicException(string.Format("Error code: 0x{0}", err.ToString("x")));
                }
            }
            finally
            {
                CryptoApi.CryptDestroyKey(hKey);
                CryptoApi.CryptReleaseContext(hProv, 0);
            }
            return encryptedData;
        }

		/// <summary>
		/// Encrypts a string, converts the encrypted data to a string using Base64 conversion, then converts Base64 string to 
		/// string safe to use as a cookie and returns this data.
		/// </summary>
		/// <param name="value">Value to be encrypted and encoded.</param>
		/// <param name="level">Encryption level to use for encryption.</param>
		/// <param name="key">The encryption key string.</param>
		/// <returns>Encoded and encrypted string.</returns>
		/// <remarks>Data encrypted by using this function must be decrypted with same level and same key.</remarks>
		public static string EncodeAndEncrypt(string value, EncryptionLevel level, string key)
		{
			// create key bytes
			byte[] keyBytes = new byte[key.Length];
			// Each char keeps only its low 8 bits, one byte per character; the other overloads
			// convert the same way, so they produce the same bytes for the same text.
			for (int i = 0; i < key.Length; i++)
			{
				keyBytes[i] = (byte) key[i];
			}

			// convert string to byte array
			byte[] valueBytes = new byte[value.Length];
			for(int i=0; i<value.Length; i++)
			{
				valueBytes[i] = (byte)value[i];
			}

            return EncodeAndEncrypt(valueBytes, level, keyBytes);     
		}

        /// <summary>
        /// Encrypts a string, converts the encrypted data to a string using Base64 conversion, 
        /// then converts Base64 string to string safe to use as a cookie and returns this data.
        /// </summary>
        /// <param name="value">Value to be encrypted and encoded.</param>
        /// <param name="level">Encryption level to use for encryption.</param>
        /// <param name="keyBytes">The encryption key bytes.</param>
        /// <returns>Encoded and encrypted string.</returns>
        /// <remarks>Data encrypted by using this function must be decrypted with same level and same key.</remarks>
        public static string EncodeAndEncrypt(string value, EncryptionLevel level, byte[] keyBytes)
        {
            // convert string to byte array
            byte[] valueBytes = new byte[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                valueBytes[i] = (byte)value[i];
            }

            return EncodeAndEncrypt(valueBytes, level, keyBytes);
        }

        public static string EncodeAndEncrypt(byte[] valueBytes, EncryptionLevel level, string key)
        {
            byte[] keyBytes = new byte[key.Length];
            for (int i = 0; i < key.Length; i++)
            {
                keyBytes[i] = (byte)key[i];
            }

            return EncodeAndEncrypt(valueBytes, level, keyBytes);
        }

        public static string EncodeAndEncrypt(byte[] valueBytes, EncryptionLevel level, byte[] keyBytes)
        {
            byte[] encryptedValue = null;
            // Empty input skips encryption, so the result is an empty string (encodeSize stays 0).
            if (valueBytes.Length == 0)
            {
                encryptedValue = new byte[0];
            }
            else
            {
                // encrypt the return value
                encryptedValue = Encrypt(level, valueBytes, keyBytes);
            }

            // create the char buffer for the encoded and encrypted value
            int encodeSize = (int)(1.3333333333333333 * encryptedValue.Length);
            // Rounds up to the Base64 length, which is a multiple of 4. Example: 16 bytes gives 21
            // after truncation, padded to 24 chars.
            if (encodeSize % 4 != 0)
            {
                // add padding
                encodeSize += 4 - (encodeSize % 4);
            }
            char[] encodedEncryptedValue = new char[encodeSize];

            // encode the encrypted return value
            Convert.ToBase64CharArray(encryptedValue, 0, encryptedValue.Length, encodedEncryptedValue, 0);
            // convert the char array to a string
            StringBuilder returnValue = new StringBuilder(encodedEncryptedValue.Length);
            for (int i = 0; i < encodedEncryptedValue.Length; i++)
            {
                returnValue.Append(encodedEncryptedValue[i]);
            }

            // return string
            return returnValue.ToString();
        }

		/// <summary>
		/// Encrypts a string and stores the encrypted data in a byte array from the beginning.  Any unused slots are set to
		/// null.  The size of the returned array is set to the value of the column width argument.  This will enable the 
		/// data to be stored in OLEDB label columns which require the end of the data to be null.  The Set method of the
		/// column will insure that only the first array elements up to the size of the column is stored.  The data left in the
		/// rest of the array will be ignored.
		/// </summary>
		/// <param name="value">String value to be encrypted.</param>
		/// <param name="level">Encryption level to use for encryption.</param>
		/// <param name="key">The encryption key string.</param>
		/// <param name="columnWidth">Numnber of bytes to be encrypted (usually matches the size of the OLEDB coumn).</param>
		/// <returns>Encrypted string as byte array.</returns>
		/// <remarks>Data encrypted by using this function must be decrypted with same level and same key.</remarks>
		public static byte[] EncryptStringAsByteArray(string value, EncryptionLevel level, byte[] key, int columnWidth)
		{
			// define returned data byte array
			byte[] returnedData = new byte[columnWidth];
			// Strings longer than columnWidth are cut off, and shorter ones are zero-filled. The
			// whole width, including the zero padding, is then encrypted.
			for (int i = 0; i < columnWidth; i++)
			{
				if(i < value.Length)
				{
					returnedData[i] = (byte)value[i];
				}
				else
				{
					returnedData[i] = 0;
				}
			}

            EncryptInPlace(level, returnedData, key);

			return returnedData;
		}

        /// <summary>
        /// Encrypts an array of shorts, stores the encrypted data in a byte array from the beginning.
        /// </summary>
        /// <param name="value">Array of shorts to be encrypted.</param>
        /// <param name="level">Encryption level to use for encryption.</param>
        /// <param name="key">The encryption key string.</param>
        /// <returns>Encrypted data as byte array.</returns>
        /// <remarks>Data encrypted by using this function must be decrypted with same level and same key.</remarks>
        public static byte[] EncryptBytes(short[] value, EncryptionLevel level, byte[] key)
        {
            // Each short takes 2 bytes and is copied in the machine's byte order; 3 shorts give 6
            // bytes.
            byte[] returnedData = new byte[value.Length * Marshal.SizeOf(typeof(System.Int16))];
            Buffer.BlockCopy(value, 0, returnedData, 0, returnedData.Length);
            EncryptInPlace(level, returnedData, key);

            return returnedData;
        }

        /// <summary>
        /// Encrypts a string, converts the encrypted data to a string using Base64 conversion, then converts Base64 string to 
        /// string safe to use as a cookie and returns this data.
        /// </summary>
        /// <param name="value">Value to be encrypted and encoded.</param>
        /// <param name="key">The encryption key bytes.</param>
        /// <param name="iv">The initialization vector bytes.</param>
        /// <returns>Encoded and encrypted string.</returns>
        /// <remarks>Data encrypted by using this function must be decrypted with same level and same key.</remarks>
        public static string EncryptStringWithRijndaelToBase64String(string value, byte[] key, byte[] iv)
        {
            RijndaelManaged cryptoProvider = new RijndaelManaged();

            byte[] encryptedValue = RijndaelEncryptHelper(cryptoProvider, value, key, iv);

            return Convert.ToBase64String(encryptedValue, 0, encryptedValue.Length);
        }


        /// <summary>
        /// Sets every parameter on the given provider, replacing any earlier Key and IV. The IV
        /// must be 16 bytes and the key a length Rijndael accepts.
        /// </summary>
        private static byte[] RijndaelEncryptHelper(RijndaelManaged cryptoProvider, string value, byte[] key, byte[] iv)
        {
            // convert the value to bytes
            
            byte[] valueBytes = Encoding.UTF8.GetBytes(value);

            //create the encrypter and transform the data.
            cryptoProvider.BlockSize = Encryption.IV_KEY_LEN_BITS;
            // BlockSize is set first because changing it discards the IV, and the IV length is
            // checked against the current block size.
            cryptoProvider.IV = iv;
            cryptoProvider.Key = key;
            cryptoProvider.Mode = System.Security.Cryptography.CipherMode.CBC;
            // ISO10126 always adds 1 to 16 padding bytes: 5 bytes of UTF-8 become 16 bytes of
            // ciphertext, and 16 bytes become 32. Decryption must use the same mode.
            cryptoProvider.Padding = System.Security.Cryptography.PaddingMode.ISO10126;


            ICryptoTransform transform = cryptoProvider.CreateEncryptor();
            byte[] encryptedValue = transform.TransformFinalBlock(valueBytes, 0, valueBytes.Length);
            return encryptedValue;
        }

        /// <summary>
        /// Decrypt an encrypted, encoded string using the Rijndael algorithm.
        /// </summary>
        /// <returns>A decrypted string.</returns>
        public static string DecryptBase64StringWithRijndael(string value, byte[] key, byte[] iv)
        {
            // get the cryptographic provider
            RijndaelManaged crytoProvider = new RijndaelManaged();

            // convert the value to bytes
            byte[] decodedValue = Convert.FromBase64String(value);

            // Needs the same key and IV as the encryption, and the decoded length must be a
            // multiple of 16.
            byte[] decryptedValue = RijndaelDecryptHelper(crytoProvider, decodedValue, key, iv);

            //convert the bytes to a string
            return Encoding.UTF8.GetString(decryptedValue);
        }

        private static byte[] RijndaelDecryptHelper(RijndaelManaged cryptoProvider, byte[] decodedValue, byte[] key, byte[] iv)
        {
            // These settings must mirror RijndaelEncryptHelper, or the padding check fails or the
            // output is wrong.
            cryptoProvider.BlockSize = IV_KEY_LEN_BITS;
            cryptoProvider.IV = iv;
            cryptoProvider.Key = key;
            cryptoProvider.Mode = System.Security.Cryptography.CipherMode.CBC;
            cryptoProvider.Padding = System.Security.Cryptography.PaddingMode.ISO10126; 

            ICryptoTransform transform = cryptoProvider.CreateDecryptor();
            byte[] decryptedValue = transform.TransformFinalBlock(decodedValue, 0, decodedValue.Length);
            return decryptedValue;
        }

        /// <summary>
        /// Encrypts the data with a key derived from the given base key and a newly generated IV,
        /// and returns the IV followed by the encrypted data as a base64 string.
        /// </summary>
        /// <param name="dataToEncrypt">data to encrypt</param>
        public static string RijndaelEncryptToBase64StringWithIV(string dataToEncrypt, string derivedBaseKey)
        {
            // A fresh IV is generated on each call, so encrypting the same text twice gives
            // different strings; the IV travels with the result.
            RijndaelManaged provider = new RijndaelManaged() { KeySize = RIJNDAEL_KEY_LEN_BITS };
            provider.GenerateIV();

            // hash the key to get a 256 bit length
            UnicodeEncoding contentAsBytes = new UnicodeEncoding();
            SHA256Managed hasher = new SHA256Managed(); // standard .NET built-in hash for Windows 7 and later
            // The key is the SHA-256 of the base key's UTF-16 bytes, 32 bytes long. The decrypt
            // side must hash with the same encoding.
            provider.Key = hasher.ComputeHash(contentAsBytes.GetBytes(derivedBaseKey));

            // Passes the provider its own Key and IV; the helper assigns them again, which leaves
            // them unchanged.
            byte[] encryptedConnectionString = RijndaelEncryptHelper(provider, dataToEncrypt, provider.Key, provider.IV);

            //Emit the encrypted connection string bytes.
            byte[] ivAndEncryptedData = provider.IV.Concat(encryptedConnectionString).ToArray();
            // Layout is the 16-byte IV followed by the ciphertext. A 5-character value gives 16 +
            // 16 = 32 bytes, or 44 Base64 chars.
            return Convert.ToBase64String(ivAndEncryptedData, 0, ivAndEncryptedData.Length);
        }

        /// <summary>
        /// Converts a base64 encoded string holding the IV followed by the encrypted data into a decrypted value,
        /// using a key derived from the given base key.
        /// </summary>
        public static string RijndaelDecryptToBase64StringWithIV(string dataToDecrypt, string derivedBaseKey)
        {
            RijndaelManaged cryptoProvider = new RijndaelManaged() { KeySize = RIJNDAEL_KEY_LEN_BITS };

            byte[] ivAndEncryptedData = Convert.FromBase64String(dataToDecrypt);
            // The first 16 bytes are the IV, matching the layout written by
            // RijndaelEncryptToBase64StringWithIV; the rest is ciphertext.
            cryptoProvider.IV = ivAndEncryptedData.Take(IV_KEY_LEN_BYTES).ToArray();

            // hash the key to get a 256 bit length
            UnicodeEncoding contentAsBytes = new UnicodeEncoding();
            SHA256Managed hasher = new SHA256Managed(); // standard .NET built-in hash for Windows 7 and later

            // Must hash exactly as the encrypt side does, UTF-16 and then SHA-256, to reproduce
            // the key.
            cryptoProvider.Key = hasher.ComputeHash(contentAsBytes.GetBytes(derivedBaseKey));

            byte[] decryptedBytes = RijndaelDecryptHelper(cryptoProvider, ivAndEncryptedData.Skip(IV_KEY_LEN_BYTES).ToArray(), cryptoProvider.Key, cryptoProvider.IV);
            return Encoding.UTF8.GetString(decryptedBytes);
        }
        
        /// <summary>
        /// Uses a simple, uniform method to decrypt Rijndael encode strings.
        /// </summary>
        public static string DecryptRijndaelSimple(string value)
        {
            // Null or empty input returns an empty string without decrypting, mirroring
            // EncryptRijndaelSimple.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty; // can't decrypt nothing
            }

            // Always uses the fixed Key and IV derived from m_master, so only values from
            // EncryptRijndaelSimple decrypt here.
            string result = Encryption.DecryptBase64StringWithRijndael(value, Key, IV);

            return result;
        }

        public static string EncryptRijndaelSimple(string value)
        {
            // Null or empty input returns an empty string, which DecryptRijndaelSimple maps back
            // to empty.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty; // can't encrypt nothing
            }

            string result = Encryption.EncryptStringWithRijndaelToBase64String(value, Key, IV);

            return result;
        }

        /// <summary>
        /// Recomputed on every access as the 32-byte SHA-256 of m_master.
        /// </summary>
        private static byte[] Key
        {
            get
            {
                // hash the value to get a key 256 bits in length
                SHA256Managed cryptographer = new SHA256Managed();
                byte[] key = cryptographer.ComputeHash(m_master);
                return key;
            }
        }

        private static byte[] IV
        {
            get
            {
                // hash the first part of the value
                SHA256Managed cryptographer = new SHA256Managed();
                // Hashes only the first 16 bytes of m_master, which must be at least 16 bytes long
                // or ComputeHash throws. The 32-byte hash is then cut to 16.
                byte[] vector = cryptographer.ComputeHash(m_master, 0, Encryption.IV_KEY_LEN_BYTES);
                // chop off the end; use the first part of the hash as the IV
                Array.Resize(ref vector, Encryption.IV_KEY_LEN_BYTES);
                return vector;
            }
        }

        // value used as both Rijndael Key and IV
        private static byte[] m_master = Encoding.ASCII.GetBytes("MASTER_KEY_PLACEHOLDER");
    }
}
