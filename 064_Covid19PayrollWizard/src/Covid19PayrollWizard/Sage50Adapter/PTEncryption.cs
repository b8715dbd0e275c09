/*
 * Encrypts and decrypts byte buffers with the Windows CryptoAPI through the CryptoApi P/Invoke
 * wrapper, and turns decrypted column data into strings or Int16 arrays. Each public crypto method
 * first calls Setup, which acquires a provider handle on a fixed key container, MD5-hashes the
 * caller's key and derives an RC4 key from that digest. The method then makes its CryptEncrypt or
 * CryptDecrypt calls with the Final flag and frees the key and provider in a finally block.
 * PTEncryptionHelper sits on top: it decrypts record columns in place, concatenates inputs for
 * HashProvider.CreateHash and builds printable byte sequences from a seed in GetIt.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common;

namespace Covid19PayrollWizard.Sage50Adapter
{
	/// <summary>
	/// Chooses the provider and key length in Setup: Standard opens the Base provider and derives
	/// the key with no length flag, while Enhanced opens the Enhanced provider and asks
	/// CryptDeriveKey for a 128-bit key.
	/// </summary>
	public enum EncryptionLevel
	{
		Standard = 0,
		Enhanced = 1,
	};

	public sealed class PTEncryption
	{
		const string CONTAINER_NAME = "Welvivio";
		/// <summary>
		/// Win32 error that CryptAcquireContext reports when the named key container doesn't exist
		/// yet; Setup treats it as the signal to create the container rather than to fail.
		/// </summary>
		const uint NTE_BAD_KEYSET = 0x80090016;

		/// <summary>
		/// On success the caller owns hProv and hKey and must CryptDestroyKey and
		/// CryptReleaseContext them. On any exception the provider is already released and the
		/// exception is rethrown, which is why callers run Setup before their own try block.
		/// </summary>
		private static void Setup(EncryptionLevel level, byte[] key,
			out IntPtr hProv, // provider handle
			out IntPtr hKey)  // key handle
		{
			uint errorCode = 0;
			hProv = IntPtr.Zero;
			hKey = IntPtr.Zero;
			IntPtr hHash = IntPtr.Zero;

			try
			{
				string providerType = "Microsoft Base Cryptographic Provider v1.0";
				if (level == EncryptionLevel.Enhanced)
				{
					providerType = "Microsoft Enhanced Cryptographic Provider v1.0";
				}
				// PROV_RSA_FULL with no flags opens the existing container; only NTE_BAD_KEYSET
				// leads to a second call with CRYPT_NEWKEYSET that creates it, and any other error
				// is thrown with its code.
				if (!CryptoApi.CryptAcquireContext(
					ref hProv,
					CONTAINER_NAME,
					providerType,
					1,              // PROV_RSA_FULL
					0))             // No flags
				{
					errorCode = (uint)Marshal.GetLastWin32Error();
					if (NTE_BAD_KEYSET == errorCode)
					{
						if (!CryptoApi.CryptAcquireContext(
							ref hProv,
							CONTAINER_NAME,
							"Microsoft Enhanced Cryptographic Provider v1.0",
							1,              // PROV_RSA_FULL
							CryptoApi.CRYPT_NEWKEYSET))
						{
							throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
						}
					}
					else
					{
						throw new CryptographicException(String.Format("Error code: {0}", errorCode.ToString("x")));
					}
				}

				// The key bytes are never used directly: they are MD5-hashed here, and that digest
				// is what CryptDeriveKey turns into the RC4 key.
				if (!CryptoApi.CryptCreateHash(
					hProv,            // handle of the CSP provider
					0x8003,           // algorithm ID (CALG_MD5)
					IntPtr.Zero,            // no key is needed here
					0,                // must be zero
					ref hHash))       // receives hash object
				{
					errorCode = (uint)Marshal.GetLastWin32Error();
					throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
				}

				if (!CryptoApi.CryptHashData(
					hHash,          // hash object pointer
					key,          // message data buffer
					(uint)key.Length,  // buffer length
					0
				))           // no auxiliary data is used
				{
					errorCode = (uint)Marshal.GetLastWin32Error();
					throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
				}

				uint flags = 0;
				if(level == EncryptionLevel.Enhanced)
				{
					// The upper 16 bits of the CryptDeriveKey flags carry the key length in bits,
					// and 0x0080 there is 128.
					flags = 0x00800000; // 128-bit key length
				}

				if (!CryptoApi.CryptDeriveKey(
					hProv,           // handle of the CSP provider
					0x6801,          // encryption algorithm (CALG_RC4)
					hHash,           // hash object
					flags,
					ref hKey))       // and key object
				{
					errorCode = (uint)Marshal.GetLastWin32Error();
					throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
				}
			}
			catch (Exception)
			{
				// Only clean up if hash was opened
				if (IntPtr.Zero != hHash)
				{
					CryptoApi.CryptDestroyHash(hHash);
					// Zeroing hHash after destroying it stops the finally block from destroying
					// the same handle a second time.
					hHash = IntPtr.Zero;
				}

				// Only clean up if provider was acquired.
				if (IntPtr.Zero != hProv)
					CryptoApi.CryptReleaseContext(hProv, 0);

				// Rethrows the original exception after cleanup so callers see the CryptoAPI error
				// code.
				throw;
			}
			finally
			{
				// Only clean up if hash was opened
				if (IntPtr.Zero != hHash)
					CryptoApi.CryptDestroyHash(hHash);
			}
		}

		/// <summary>
		/// Decrypts the caller's array in place with one final CryptDecrypt call; RC4 is a stream
		/// cipher, so the plaintext fills the same bytes and the length doesn't change.
		/// </summary>
		public static void DecryptInPlace(EncryptionLevel level, byte[] encryptedData, byte[] key)
		{
            IntPtr hProv,
                hKey;

			//
			// Setup the encryptor
			//

			Setup(level, key,
				out hProv,	// provider handle
				out hKey);	// key handle

            uint dwCount = (uint)encryptedData.Length;

            // Setup runs before this try, so if it throws there are no handles for the finally
            // block to free.
            try
			{
				//
				// Do the decryption
				//

				if (!CryptoApi.CryptDecrypt(
						hKey,			// key
						IntPtr.Zero,	// hash
						1,				// Final
						0,				// flags
						encryptedData,			// buffer
						ref dwCount))		// buffer length
				{
					uint errorCode = (uint)Marshal.GetLastWin32Error();
					throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
				}
			}

			//
			// Cleanup
			//

			finally
			{
				// Destroy the key
				CryptoApi.CryptDestroyKey(hKey);
                // The key is destroyed first, then the provider context it was derived from.
                CryptoApi.CryptReleaseContext(hProv, 0);
			}
		}

		/// <summary>
		/// Passes the data length as both the byte count and the buffer size, which is enough
		/// because RC4 output is as long as its input: a 10-byte array stays 10 bytes.
		/// </summary>
		public static void EncryptInPlace(EncryptionLevel level, byte[] unencryptedData, byte[] key)
		{
            IntPtr hProv,
                hKey;

			//
			// Setup the encryptor
			//

			Setup(level, key,
				out hProv,	// provider handle
				out hKey);	// key handle

			uint dwCount3 = (uint)unencryptedData.Length;

			try
			{
				//
				// Do the encryption
				//

				if (!CryptoApi.CryptEncrypt(
						hKey,			// key
						IntPtr.Zero,	// hash
						1,				// Final
						0,				// flags
						unencryptedData,		// buffer
						ref dwCount3,		// buffer length
						dwCount3))		// buffer size
				{
					uint errorCode = (uint)Marshal.GetLastWin32Error();
					throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
				}
			}

			//
			// Cleanup
			//

			finally
			{
				// Destroy the key
				CryptoApi.CryptDestroyKey(hKey);
                CryptoApi.CryptReleaseContext(hProv, 0);
			}
		}

		/// <summary>
		/// Returns a new array and leaves encryptedData unchanged. An empty input returns an empty
		/// array without calling Setup, so a provider or key error only surfaces for non-empty
		/// data.
		/// </summary>
		public static byte[] Decrypt(EncryptionLevel level, byte[] encryptedData, byte[] key)
		{
			uint dwCount = (uint)encryptedData.Length;
			byte[] decryptedData = new byte[(int)dwCount];
			System.Buffer.BlockCopy(encryptedData, 0, decryptedData, 0, encryptedData.Length);

			if (dwCount > 0)
			{
				IntPtr hProv,
					hKey;

				//
				// Setup the encryptor
				//

				Setup(level, key,
					out hProv,	// provider handle
					out hKey);	// key handle

				try
				{
					//
					// Do the decryption
					//

					if (!CryptoApi.CryptDecrypt(
							hKey,			// key
							IntPtr.Zero,	// hash
							1,				// Final
							0,				// flags
							decryptedData,			// buffer
							ref dwCount))		// buffer length
					{
						uint errorCode = (uint)Marshal.GetLastWin32Error();
						throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
					}

					if ((ulong)dwCount > (ulong)decryptedData.Length)
					{
						byte[] newData = new byte[(int)dwCount];
						System.Buffer.BlockCopy(decryptedData, 0, newData, 0, newData.Length);
						decryptedData = newData;
					}

				}

				//
				// Cleanup
				//

				finally
				{
					// Destroy the key
					CryptoApi.CryptDestroyKey(hKey);
					CryptoApi.CryptReleaseContext(hProv, 0);
				}
			}

			return decryptedData;
		}

		/// <summary>
		/// Encrypts into a new array sized by a first CryptEncrypt call with a null buffer, which
		/// only reports the needed length in dwCount2. The second call then encrypts the copied
		/// plaintext inside that buffer. Unlike Decrypt, empty input still goes through Setup.
		/// </summary>
		public static byte[] Encrypt(EncryptionLevel level, byte[] unencryptedData, byte[] key)
		{
			byte[]	encryptedData = null;
			
			IntPtr	hProv,
					hKey;

			//
			// Setup the encryptor
			//

			Setup(level, key,
				out hProv,	// provider handle
				out hKey);	// key handle

			try
			{
				//
				// Do a size check
				//

				uint dwCount2 = (uint)unencryptedData.Length;
				if (!CryptoApi.CryptEncrypt(
						hKey,			// key
						IntPtr.Zero,	// hash
						1,				// Final
						0,				// flags
						null as byte[],				// buffer
						ref dwCount2,		// buffer length
						0))					// buffer size
				{
					uint errorCode = (uint)Marshal.GetLastWin32Error();
					throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
				}
				encryptedData = new byte[(int)dwCount2];
				System.Buffer.BlockCopy(unencryptedData, 0, encryptedData, 0, unencryptedData.Length);
                // The size query replaced dwCount2 with the output size, so it is reset to the
                // plaintext length, which is how many bytes the second call reads.
                dwCount2 = (uint)unencryptedData.Length;
				if (!CryptoApi.CryptEncrypt(
						hKey,			// key
						IntPtr.Zero,	// hash
						1,				// Final
						0,				// flags
						encryptedData,		// buffer
                        ref dwCount2,		// buffer length
                        (uint)encryptedData.Length))		// buffer size
				{
					uint errorCode = (uint)Marshal.GetLastWin32Error();
					throw new CryptographicException(String.Format("Error code: 0x{0}", errorCode.ToString("x")));
				}
			}

			//
			// Cleanup
			//

			finally
			{
				// Destroy the key
				CryptoApi.CryptDestroyKey(hKey);
                CryptoApi.CryptReleaseContext(hProv, 0);
			}

			return encryptedData;
		}
	}

	public class PTEncryptionHelper
	{
		public const byte USER_NAME_SIZE = (17);
		public const byte USER_PASSWORD_SIZE = (17);

		internal static byte[] GetIt(uint num1) { return GetIt(num1, 11); }
		/// <summary>
		/// Produces num2 bytes from seed num1, each in 32..125, because the running value is
		/// reduced mod 94 and shifted by 32 before it is stored and reused. Trace with num1 = 1:
		/// step 0 gives 100 + 1 = 101, then 101 % 94 + 32 = 39; step 1 gives 39 + 1 + 1*39 = 79,
		/// then 79 % 94 + 32 = 111. The one-argument overload asks for 11 bytes.
		/// </summary>
		internal static byte[] GetIt(uint num1, uint num2)
		{
			byte[] result = new byte[num2];
			uint num3 = 100;
			for (uint num4 = 0; num4 < num2; num4++)
			{
				num3 += num1 + (num4) * num3;
				num3 %= 94;
				num3 += 32;
				result[num4] = (byte)(num3 & 0xff);
			}
			return result;
		}

		public PTEncryptionHelper() { }

		/// <summary>
		/// Casts the column straight to byte[], so a DBNull or non-binary value throws
		/// InvalidCastException. The cast array is decrypted in place, then each byte becomes one
		/// char with the same code, stopping at the first zero: decrypted bytes 0x41 0x42 0x00 0x43
		/// give AB. An empty column returns an empty string without decrypting.
		/// </summary>
		public static string GetEncryptedString(
			IDataRecord record,
			int columnIndex,
			EncryptionLevel level, byte[] key)
		{
			byte[] encryptedData = (byte[])record[columnIndex];
			System.Text.StringBuilder decryptedData = new System.Text.StringBuilder(encryptedData.Length);
			if (encryptedData.Length == 0)
			{
				decryptedData.Length = 0;
			}
			else
			{
				PTEncryption.DecryptInPlace(level, encryptedData, key);
				// Remove trailing embedded zeros from the string.
				for (int i = 0; i < encryptedData.Length; i++)
				{
					if (encryptedData[i] == 0)
						break;

					decryptedData.Append((char)encryptedData[i]);
				}
			}

			return decryptedData.ToString();
		}

		/// <summary>
		/// Same conversion as the record overload, but the caller's own array is decrypted in place
		/// and is left holding the plaintext.
		/// </summary>
		public static string GetEncryptedString(
			byte[] encryptedData,
			EncryptionLevel level, byte[] key)
		{
			System.Text.StringBuilder decryptedData = new System.Text.StringBuilder(encryptedData.Length);
			if (encryptedData.Length == 0)
			{
				decryptedData.Length = 0;
			}
			else
			{
				PTEncryption.DecryptInPlace(level, encryptedData, key);
				// Remove trailing embedded zeros from the string.
				for (int i = 0; i < encryptedData.Length; i++)
				{
					if (encryptedData[i] == 0)
						break;

					decryptedData.Append((char)encryptedData[i]);
				}
			}

			return decryptedData.ToString();
		}

		/// <summary>
		/// Decrypts the column and packs its bytes into Int16 values, rounding up: 5 bytes give (1
		/// + 5) / 2 = 3 elements, the last holding one data byte and one zero byte.
		/// Buffer.BlockCopy copies raw bytes, so each pair is read in the machine's byte order.
		/// Unlike the string overloads, empty data still goes to DecryptInPlace.
		/// </summary>
		public static Int16[] GetEncryptedInt16Array(
			IDataRecord record,
			int columnIndex,
			EncryptionLevel level, byte[] key)
		{
			byte[] encryptedData = (byte[])record[columnIndex];
			PTEncryption.DecryptInPlace(level, encryptedData, key);

			// pack it in an int16 array and return that.
			Int16[] decryptedData = new Int16[(1 + encryptedData.Length) / System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int16))];
			Buffer.BlockCopy(encryptedData, 0, decryptedData, 0, encryptedData.Length);

			return decryptedData;
		}

		/// <summary>
		/// Hashes data1 followed directly by data2 with no separator, so the inputs (ab, c) and (a,
		/// bc) hash the same bytes.
		/// </summary>
		public static byte[] HashData(byte[] data1, byte[] data2)
		{
			byte[] data = new byte[data1.Length + data2.Length];
			System.Array.Copy(data1, 0, data, 0, data1.Length);
			System.Array.Copy(data2, 0, data, data1.Length, data2.Length);
			return Sage.Framework.KMS.HashProvider.CreateHash(data);
		}

		/// <summary>
		/// Takes data1 as UTF-8 text but data2 as Base64, which throws FormatException if it isn't
		/// valid, and returns the hash as Base64.
		/// </summary>
		public static string HashData(string data1, string data2)
		{
			byte[] data3 = System.Text.Encoding.UTF8.GetBytes(data1);
			byte[] data4 = Convert.FromBase64String(data2);
			return Convert.ToBase64String(HashData(data3, data4));
		}
	}
}
