/*
 * Encrypts and decrypts byte arrays with Rijndael in CBC mode and PKCS7 padding, using the key and
 * IV the caller supplies. Each call builds a new provider, and CryptographicException failures are
 * rethrown as KMSCryptographicException.
 */
namespace Sage.Framework.KMS
{
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    
	internal sealed class Cryptography
	{
	    /// <summary>
	    /// Null or empty input returns null. PKCS7 always adds padding, so output length is the
	    /// next multiple of 16 bytes: 20 bytes become 32, and 16 bytes also become 32.
	    /// </summary>
	    internal byte[] Encrypt(byte[] plainData, byte[] key, byte[] iv)
		{
			try
			{
				// input nonsense value return nonsense
				if ((plainData == null) || (plainData.Length == 0))
					return null; 
                
				SymmetricAlgorithm provider = GetNewProvider();

				using (MemoryStream ms = new MemoryStream())
				{
					using (CryptoStream cs = new CryptoStream(ms, provider.CreateEncryptor(key, iv), CryptoStreamMode.Write))
					{
						foreach (byte b in plainData)
							cs.WriteByte(b);

						// Closing the CryptoStream writes the final padded block first, and
						// MemoryStream.ToArray still returns the bytes after Close.
						cs.Close();
						ms.Close();

						return ms.ToArray();
					} 
				}
			}
			catch (CryptographicException ex)
			{
				throw CreateKMSException("Error encrypting data", ex);
			}
		}

		internal byte[] Decrypt(byte[] encryptedData, byte[] key, byte[] iv)
		{
			try
			{
				// input nonsense value return nonsense
				if ((encryptedData == null) || (encryptedData.Length == 0))
					return null; 

				SymmetricAlgorithm provider = GetNewProvider();

				using (MemoryStream ms = new MemoryStream(encryptedData))
				{	
					using (CryptoStream cs = new CryptoStream(ms, provider.CreateDecryptor(key, iv), CryptoStreamMode.Read))
					{
						List<byte> am = new List<byte>();
						// Reads one byte at a time until ReadByte returns -1. Padding is stripped
						// from the last block, and a wrong key or IV usually raises
						// CryptographicException at that point.
						int value = cs.ReadByte();
						while (value != -1)
						{
							am.Add((byte)value);
							value = cs.ReadByte();
						}

						cs.Close();
						ms.Close();
						return am.ToArray();
					}
				}
			}
			catch (CryptographicException ex)
			{
				throw CreateKMSException("Error decrypting data", ex);
			}
		}

		private static KMSCryptographicException CreateKMSException(string msg, CryptographicException ex)
		{
			return new KMSCryptographicException(
                string.Format("{0} ({1}) : ", msg, ex.Message), 
                ex);
		}

		internal int IVSize
		{
			get 
            {
				SymmetricAlgorithm provider = GetNewProvider();
				return provider.BlockSize / 8;
			}
		}

		internal int KeySize
		{
            get 
            {
				GetNewProvider();
				// Fixed at 16 bytes, a 128-bit key.
				return 16;
            }
		}

		private static SymmetricAlgorithm GetNewProvider()
		{
			SymmetricAlgorithm provider = new RijndaelManaged();
			provider.Padding = PaddingMode.PKCS7;
			provider.Mode = CipherMode.CBC;
			return provider;
		}
	}
}
