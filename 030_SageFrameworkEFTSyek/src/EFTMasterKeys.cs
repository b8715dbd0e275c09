using System;
using System.Collections.Generic;
using Sage.Framework.KMS.Interfaces;
using System.Security.Cryptography;
using System.Reflection;
using System.Text;


namespace Sage.Framework.EFT.Syek
{
	public class EFTMasterKeys : IMasterKeys
	{
		#region Variable Declarations

		const int MASTER_CATEGORYID = 0;
		const int INVALID_ID = -1;
		const int CURRENT_VERSION = 1;
		const int MAX_VERSION = 2;

		#endregion Variable Declarations
		private Dictionary<int, IKeyData> m_masterKeys = new Dictionary<int, IKeyData>();

		public EFTMasterKeys(IKeyDataFactory keyDataMaker, string saltFactor)
		{
			// A null or empty salt leaves Salt null, and CreateHash then hashes the raw material
			// alone, giving different keys than any salted store.
			if (!String.IsNullOrEmpty(saltFactor))
				Salt = Encoding.UTF8.GetBytes(saltFactor);
			
			CreateMasterKeys(keyDataMaker, m_masterKeys);
		}

		
		private byte[] Salt { get; set; }

		/// <summary>
		/// Internal Add Master Key
		/// </summary>
		/// <param name="version"></param>
		/// <param name="key"></param>
		/// <param name="iv"></param>
		private void AddMasterKey(IKeyDataFactory keyDataMaker, Dictionary<int, IKeyData> masterKeys, int version, byte[] key, int keySize, byte[] iv, int ivSize)
		{
            IKeyData masterKey = keyDataMaker.CreateKeyData();
			masterKey.CategoryID = MASTER_CATEGORYID;
			masterKey.KeyID = version;
			// Master keys have no parent, marked by -1.
			masterKey.ParentKeyID = INVALID_ID;

			// Hash the raw key data using the hash provider and Salt Factor, if specified. Return the number of bytes specified by the size argument.
			masterKey.Key = CreateHash(key, keySize);

			// Hash the raw init vector data using the hash provider and Salt Factor, if specified. Return the number of bytes specified by the size argument.
			masterKey.IV = CreateHash(iv, ivSize);

			// Add to the master list
			masterKeys.Add(version, masterKey);
		}

		/// <summary>
		/// Create SAGE Master Keys which are 128 bits long
		/// </summary>
		private void CreateMasterKeys(IKeyDataFactory keyDataMaker, Dictionary<int, IKeyData> masterKeys)
        {
			const int MASTERKEY_SIZE = 128 / 8;
			const int MASTERIV_SIZE = 128 / 8;

			// Version 1 Key and IV (placeholder key material)
			byte[] tempKey = new byte[256];
			byte[] tempIV = new byte[256];
			
			// Dictionary.Add throws on a repeated version, so each version may be added only once.
			AddMasterKey(keyDataMaker, masterKeys, 1, tempKey, MASTERKEY_SIZE, tempIV, MASTERIV_SIZE);

			// Version 2 Key and IV (placeholder key material)
			tempKey = new byte[256];
			tempIV = new byte[256];
			
			AddMasterKey(keyDataMaker, masterKeys, 2, tempKey, MASTERKEY_SIZE, tempIV, MASTERIV_SIZE);
		}

		/// <summary>
		/// Returns the Key Data for a particular key version in the Dictionary
		/// </summary>
		/// <param name="version"></param>
		/// <returns></returns>
		public IKeyData GetKey(int version)
		{
			// Versions outside 1..MAX_VERSION are rejected up front, so the dictionary lookup
			// below only sees keys CreateMasterKeys added; raising MAX_VERSION without adding a
			// version there turns this into a KeyNotFoundException.
			if (version <= 0 || version > MAX_VERSION)
				throw new ArgumentOutOfRangeException("Master Key Version", "Master key version is out of range");

			return m_masterKeys[version];
		}

		private Dictionary<int, IKeyData> MasterKeyList
		{
			get { return m_masterKeys; }
		}

		
		/// <summary>
		/// Create a hash using the hash provider and the Salt Factor. 
		/// </summary>
		/// <param name="src"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		private byte[] CreateHash(byte[] src, int size)
		{
			byte[] saltedSrc = null;
			if (Salt != null)
			{
				// Combine src with our salt value
				saltedSrc = new byte[src.Length + Salt.Length];
				// Salt goes first, then src: with a 4-byte salt and 256-byte src the hashed buffer
				// is 260 bytes, salt at 0..3 and src from 4.
				Salt.CopyTo(saltedSrc, 0);
				src.CopyTo(saltedSrc, Salt.Length);
			}
			else
			{
				saltedSrc = new byte[src.Length];
				src.CopyTo(saltedSrc, 0);
			}

			// Hash(Salt + src)
			byte[] hash = HashProvider().ComputeHash(saltedSrc);

			// Keeps only the first size bytes of the 64-byte SHA-512 digest, so size must not
			// exceed 64; with 16 the key is digest bytes 0..15.
			byte[] hashSrc = new byte[size];
			for (int index = 0; index < size; index++)
				hashSrc[index] = hash[index];

			// return hash value as raw data
			return (hashSrc);
		}

		// the genuine Sage EFT Master Keys use the SHA-512 algorithm
		public static HashAlgorithm HashProvider()
		{
			return new SHA512Managed();
		}

		public int CurrentVersion
		{
			get
			{
				return CURRENT_VERSION;
			}
		}

		public string AssemblyVersion
		{
			get
			{
				// Reads the version from the assembly file on disk rather than the loaded
				// assembly.
				Module mod = Assembly.GetExecutingAssembly().ManifestModule;
				AssemblyName assemName = AssemblyName.GetAssemblyName(mod.FullyQualifiedName);
				return assemName.Version.ToString();
			}
		}

		public int FirstAvailableKeyId
		{
			get  
			{
				return 100;  
			}
		}

		public bool IsAMasterKey(int keyID)
		{
			// Ids below 100 count as master keys, which covers versions 1 and 2; ordinary key ids
			// must start at FirstAvailableKeyId.
			return keyID < FirstAvailableKeyId;
		}



	}
}
