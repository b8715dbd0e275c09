using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Storage.Internal;
using Sage.Zenvato.Common;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Sage.Zenvato.BusinessLogic.CloudID
{
	/// <summary>
	/// Stores each value as its own encrypted file named by the key under StorageLocation, so keys
	/// may hold subfolder parts.
	/// </summary>
	public class SharedEncryptedFileStorage : IEncryptedFileStorage, IDisposable
	{
		private string StorageLocation { get; set; }

		private static readonly byte[] m_master = new byte[] 
		{ 
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
		};

		/// <summary>
		/// Initialize storage based on the stored folder path
		/// </summary>
		/// <param name="storageLocation">Value to be used as the storage location</param>
		public SharedEncryptedFileStorage(string storageLocation)
		{
			StorageLocation = storageLocation;

			// Creates the folder up front so later reads and writes can assume it exists; an
			// existing folder is left as is.
			System.IO.Directory.CreateDirectory(StorageLocation);
		}

		#region Properties

		/// <summary>
		/// A 32-byte key: the SHA-256 hash of all of m_master, recomputed on each read.
		/// </summary>
		private byte[] Key
		{
			get
			{
				SHA256Managed managedSha256 = new SHA256Managed();

				byte[] key = managedSha256.ComputeHash(m_master);

				return key;
			}
		}

		private byte[] IV
		{
			get
			{
				SHA256Managed managedSha256 = new SHA256Managed();

				// Hashes only the first 16 bytes of m_master, then keeps the first 16 of the 32
				// hash bytes, because the IV must be 16 bytes long.
				byte[] iv = managedSha256.ComputeHash(m_master, 0, 16);
				Array.Resize(ref iv, 16);

				return iv;
			}
		}

		#endregion Properties

		#region IDisposable Support

		public void Dispose()
		{
			//Needed for interface compliance
		}

		#endregion IDisposable Support

		#region Public Methods

		/// <summary>
		/// Delete all data and files used to store data for this storage
		/// object
		/// </summary>
		/// <returns>Returns a success value</returns>
		public bool DeleteAll()
		{
			// A missing folder counts as success.
			try
			{
				if (System.IO.Directory.Exists(StorageLocation))
				{
					System.IO.Directory.Delete(StorageLocation, true);
				}

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				// Runs even when the delete fails, so the storage folder exists again afterwards.
				System.IO.Directory.CreateDirectory(StorageLocation);
			}
		}

		/// <summary>
		/// Delete the string value stored against a particular key by removing
		/// its file
		/// </summary>
		/// <param name="key">Identifies the value entry to delete</param>
		/// <returns>Returns a success bool</returns>
		public bool DeleteValue(string key)
		{
			string fileLocation = Path.Combine(StorageLocation, key);
			bool deleted;
			// A key with no file is reported as deleted, so deleting twice still returns true.
			if (File.Exists(fileLocation))
			{
				try
				{
					File.Delete(fileLocation);
					deleted = true;
				}
				catch
				{
					deleted = false;
				}
			}
			else
			{
				return true;
			}

			return deleted;
		}

		/// <summary>
		/// Read string token data from a storage source, based on a key
		/// ID
		/// </summary>
		/// <param name="key">String used to identify the relevant token</param>
		/// <returns>Token data read from the storage location</returns>
		public Sage.CloudID.OAuthClient.Token ReadToken(string key)
		{
			if (!String.IsNullOrEmpty(key))
			{
				string token = ReadValue(key);
				// ReadValue gives an empty string for an empty key or a missing file; both become
				// null here.
				if (!String.IsNullOrEmpty(token))
				{
					return SerialisableToken.Deserialise(token).ToToken();
				}
			}

			return null;
		}

		/// <summary>
		/// Read a stored string from a storage location
		/// </summary>
		/// <param name="key">Key to use when storing or accessing encrypted data</param>
		/// <returns>Decrypted string read from storage, or an empty string</returns>
		public string ReadValue(string key)
		{
			if (!String.IsNullOrEmpty(key))
			{
				string fileLocation = Path.Combine(StorageLocation, key);

				if (File.Exists(fileLocation))
				{
					return Encryption.DecryptBase64StringWithRijndael(File.ReadAllText(fileLocation), Key, IV);
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Store a value into a storage source as an encrypted string
		/// </summary>
		/// <param name="key">Unique key identifying allowed storage and access methods</param>
		/// <param name="token">Token data to save to storage</param>
		/// <param name="overwrite">Whether this operation will update and overwrite any
		/// existing stored data against the input key, if set to false, existing tokens
		/// will not be overwritten and this method will return with no action</param>
		public void StoreValue(string key, Sage.CloudID.OAuthClient.Token token, bool overwrite = true)
		{
			// A null token or empty key is ignored silently and writes nothing.
			if (token != null && !String.IsNullOrEmpty(key))
			{
				StoreValue(key, new SerialisableToken(token).Serialise(), overwrite);
			}
		}

		/// <summary>
		/// Store a value into a storage source as an encrypted string
		/// </summary>
		/// <param name="key">Unique key identifying allowed storage and access methods</param>
		/// <param name="value">String data to save to storage</param>
		/// <param name="overwrite">Whether this operation will update and overwrite any
		/// existing stored data against the input key, if set to false, existing tokens
		/// will not be overwritten and this method will return with no action</param>
		public void StoreValue(string key, string value, bool overwrite = true)
		{
			if (!String.IsNullOrEmpty(key))
			{
				string fileLocation = Path.Combine(StorageLocation, key);
				// Keys such as "Company\rda.dat" name a file in a subfolder, which must exist
				// before the write.
				System.IO.Directory.CreateDirectory(Path.GetDirectoryName(fileLocation));
				// With overwrite false, an existing file is kept unchanged, and no error is
				// raised.
				if (overwrite || !File.Exists(fileLocation))
				{
					File.WriteAllText(fileLocation, Encryption.EncryptStringWithRijndaelToBase64String(value, Key, IV));
				}
			}
		}

		#endregion Public Methods

	}
}
