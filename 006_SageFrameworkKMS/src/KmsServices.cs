using System;
using System.Collections.Generic;
using System.Text;

namespace Sage.Framework.KMS
{
    /// <summary>
    /// Provides the key management functionality.
    /// </summary>
	public sealed class KmsServices
	{
		private IKeyVault									m_keyVault;
		private Cryptography								m_cryptoProvider;
		private	RandomGenerator								m_randomGenerator;
		private Interfaces.IKeyDataFactory					m_keyDataMaker;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vaultConfiguration">The configuration of the Key Vault.</param>
		public KmsServices(KeyVaultConfiguration vaultConfiguration)
		{
			m_cryptoProvider = new Cryptography();
			m_keyVault = KeyVaultFactory.CreateKeyVault(vaultConfiguration);
			m_randomGenerator = new RandomGenerator();
			m_keyDataMaker = new KeyDataFactory();
		}

		/// <summary>
		/// Initializes and sets up the Key Vault.
		/// </summary>
		/// <param name="newConfig">The configuration of the Key Vault.</param>
		public static void InitializeKeyVault(KeyVaultConfiguration newConfig)
		{
			// Only XMLFile vaults can be initialized; newConfig must then be a
			// KeyVaultXMLFileConfiguration or the cast throws InvalidCastException.
			switch (newConfig.VaultType)
			{
				case KeyVaultType.Memory:
					throw new NotImplementedException("Memory Key Vault");

				case KeyVaultType.XMLFile:
					KeyVaultXMLFileConfiguration xmlFile = (KeyVaultXMLFileConfiguration) newConfig;
					KeyVaultXMLFileAdapter xmlFileAdapter = new KeyVaultXMLFileAdapter(xmlFile.FileName);
					xmlFileAdapter.InitializeKeyVault();
					break;

				case KeyVaultType.Pervasive:
				case KeyVaultType.MSSQL:
					throw new NotImplementedException("SQL Key Vault");

				default:
					throw new KMSKeyVaultException("Unknown KeyVaultConfiguration", null);

			}
		}

		/// <summary>
		/// Reports is the Key Vault has already been initialized.
		/// </summary>
		/// <param name="newConfig">The configuration of the Key Vault.</param>
		/// <returns>True iff the Key Vault has already been initialized.</returns>
		public static bool IsKeyVaultInitialized(KeyVaultConfiguration newConfig)
		{
			bool retVal = false;

			// Same dispatch as InitializeKeyVault: only XMLFile answers, every other type throws.
			switch (newConfig.VaultType)
			{
				case KeyVaultType.Memory:
					throw new NotImplementedException("Memory Key Vault");

				case KeyVaultType.XMLFile:
					KeyVaultXMLFileConfiguration xmlFile = (KeyVaultXMLFileConfiguration) newConfig;
					KeyVaultXMLFileAdapter xmlFileAdapter = new KeyVaultXMLFileAdapter(xmlFile.FileName);
					retVal = xmlFileAdapter.IsKeyVaultInitialized();
					break;

				case KeyVaultType.Pervasive:
				case KeyVaultType.MSSQL:
					throw new NotImplementedException("SQL Key Vault");

				default:
					throw new KMSKeyVaultException("Unknown KeyVaultConfiguration", null);

			}

			return retVal;
		}

		/// <summary>
		/// Creates a KEK only for the optionally specified category.
		/// </summary>
		/// <param name="categoryID">The category for the KEK.</param>
		/// <returns>The KeyData of the KEK that was created.</returns>
		public Interfaces.IKeyData CreateNewKEK(int categoryID)
		{
			// The new KEK is wrapped by the key at its ParentKeyID, which this method leaves as
			// CreateBlankKEKData set it.
			Interfaces.IKeyData retVal = KeyVault.CreateBlankKEKData();
			retVal.CategoryID = categoryID;
			GenerateAndInsertKey(retVal);
			return retVal;
		}

        /// <summary>
        /// Creates both a KEK and a DEK for the optionally specified category.
        /// </summary>
        /// <param name="categoryID">The category for the KEK and DEK.</param>
        /// <returns>The KeyData of the DEK that was created.</returns>
		public Interfaces.IKeyData CreateNewKEKDEK(int categoryID)
		{
            Interfaces.IKeyData kek = CreateNewKEK(categoryID);
			// The KEK must be stored before the DEK, because wrapping the DEK looks its parent up
			// in the vault by ID.
			return CreateNewDEK(categoryID, kek.KeyID);
		}

		/// <summary>
		/// Creates a new Data Encryption Key for the optionally specified category.
		/// </summary>
		/// <param name="categoryID">The category for the DEK.</param>
		/// <param name="parentKeyID">The ID of the parent KEK for the DEK.</param>
		/// <returns>The KeyData of the DEK that was created.</returns>
		public Interfaces.IKeyData CreateNewDEK(int categoryID, int parentKeyID)
		{
			Interfaces.IKeyData retVal = KeyVault.CreateBlankDEKData();
			// Must be set before GenerateAndInsertKey, which finds the wrapping key through
			// ParentKeyID.
			retVal.ParentKeyID = parentKeyID;
			retVal.CategoryID = categoryID;
			GenerateAndInsertKey(retVal);
			// Runs after the insert, so the key is already stored when it is made the category's
			// current DEK.
			KeyVault.SetCurrentDEK(categoryID, retVal.KeyID);
			return retVal;
		}

		/// <summary>
		/// Creates new keys for all known categories.
		/// </summary>
		/// <param name="dekOnly">If set to true only newly create a DEK, do not create a new KEK.</param>
		public void CreateAllKeys(bool dekOnly)
		{
			List<int> allCategories = KeyVault.Categories;
			
			for (int ccnt = 0; ccnt < allCategories.Count; ccnt++)
			{
				int currentCategory = allCategories[ccnt];
				Interfaces.IKeyData encryptedKey = null;

				if (dekOnly)
				{
					try
					{
						encryptedKey = this.GetEncryptedKey(true, currentCategory);
						// A current DEK with ID zero or below counts as missing, so this category
						// gets a fresh KEK as well.
						if (encryptedKey.KeyID <= 0)
						{
							encryptedKey = null;
						}
					}
					catch(KMSCurrentDEKNotFoundException)
					{
						encryptedKey = null;
					}
				}

				if (encryptedKey == null)
				{
					this.CreateNewKEKDEK(currentCategory);
				}
				else
				{
					// Keeps the existing KEK and only adds a new DEK under it.
					this.CreateNewDEK(currentCategory, encryptedKey.ParentKeyID);
				}

			}

		}

		private DecryptedKey GenerateKeyIV()
		{
			DecryptedKey retVal = new DecryptedKey();
			retVal.Key = m_randomGenerator.GenerateBytes(m_cryptoProvider.KeySize);			
			retVal.IV = m_randomGenerator.GenerateBytes(m_cryptoProvider.IVSize);
			return retVal;
		}

		/// <summary>
		/// Expires all the keys
		/// The definition of an expired key is that the DEK for a given category has
		/// a creation date older than the expriedDate or its parent KEK has a creation 
		/// date older than the expiredDate.
		/// </summary>
		/// <param name="expiredDate">The date used to determine if an 
		/// existing DEK or its parent KEK is expired.</param>
		/// <returns>An array of integers of the categories that have had their keys expired.</returns>
		public int[] ExpireKeys(DateTime expiredDate)
		{
			List<int> expiredCategories = new List<int>();

			Dictionary<int, Interfaces.IKeyData> allDEKs = KeyVault.GetAllDEKs();

			foreach (Interfaces.IKeyData dekData in allDEKs.Values)
			{
				bool expired = false;
				// Uses <=, so a key created exactly at expiredDate is expired; the parent KEK is
				// only read when the DEK itself is still valid.
				if (dekData.CreationDate <= expiredDate)
				{
					expired = true;
				}
				else 
				{
					Interfaces.IKeyData kekData = GetEncryptedKey(false, dekData.ParentKeyID);
					if (kekData.CreationDate <= expiredDate)
					{
						expired = true;
					}
				}

				if (expired)
				{
					int catID = dekData.CategoryID;
					// An expired category gets both a new KEK and a new DEK, even when only the
					// KEK was old.
					this.CreateNewKEKDEK(catID);
					expiredCategories.Add(catID);
				}

			}

			return expiredCategories.ToArray();
		}

		/// <summary>
		/// Decrypts the passed in data.  
		/// </summary>
		/// <param name="encryptedData">The encrypted data.</param>
		/// <param name="keyID">The Key ID used to encrypt the data.</param>
		/// <returns>The decrypted data.</returns>
		public byte[] Decrypt(byte[] encryptedData, int keyID)
		{
			DecryptedKey dk = GetDecryptedKey(false, keyID);
			return CryptoProvider.Decrypt(encryptedData, dk.Key, dk.IV);
		}

		/// <summary>
		/// Gets the pass phrase hash as key.
		/// </summary>
		/// <param name="passPhrase">The pass phrase.</param>
		/// <param name="iv">The IV.</param>
		/// <returns>The hash of the pass phrase sized as a key.</returns>
		private byte[] GetPassPhraseHashAsKey(string passPhrase, byte[] iv)
		{
			// ASCIIEncoding turns every non-ASCII character into '?', so only that ASCII form
			// reaches the hash.
			ASCIIEncoding encoder = new ASCIIEncoding();
			byte[] hashKey = encoder.GetBytes(passPhrase);
			hashKey = HashProvider.CreateHash(hashKey, iv, this.m_cryptoProvider.KeySize);

			return hashKey;
		}

		/// <summary>
		/// Gets a hash as a IV given a key and its IV.  The key is 
		/// meant to be one of the DEK's Key.  The IV is that same keys IV.
		/// </summary>
		/// <param name="key">The DEK Key data.</param>
		/// <returns>The hash as an IV.</returns>
		private byte[] GetKeyHashAsIV(Interfaces.IKeyData key)
		{
			return HashProvider.CreateHash(key.Key, key.IV, this.m_cryptoProvider.IVSize);
		}

		/// <summary>
		/// Creates a simple hash of the passed in data.
		/// </summary>
		/// <param name="hashData">The hash input data.</param>
		/// <param name="size">The size of the key.</param>
		/// <returns>The hash of the input data.</returns>
		private byte[] GetSimpleHash(string hashData, int size)
		{
			ASCIIEncoding encoder = new ASCIIEncoding();
			byte[] retVal = encoder.GetBytes(hashData);
			// The input also serves as the hash salt; the output is cut or sized to size bytes.
			retVal = HashProvider.CreateHash(retVal, retVal, size);
			return retVal;
		}

		/// <summary>
		/// Decrypts the data given the enccrypted data based on the 
		/// pass phrase and the Master KEK ID.  The MasterKeyID is ignored
		/// in this implementation
		/// </summary>
		/// <param name="passPhrase">The pass phrase.</param>
		/// <param name="encryptedData">The encrypted data.</param>
		/// <param name="masterKeyID">The ID of the encrypting key (Ignored).</param>
		/// <returns>The decrypted data.</returns>
		public byte[] Decrypt(string passPhrase, byte[] encryptedData, int masterKeyID)
		{
			byte[] retVal = null;
			byte[] hashKey = GetSimpleHash(passPhrase, this.m_cryptoProvider.KeySize);
			// Doubling the pass phrase gives a different IV from the key, e.g. "abc" is hashed as
			// "abcabc". Encrypt derives both the same way, so the two must change together.
			byte[] hashIV = GetSimpleHash(passPhrase + passPhrase, this.m_cryptoProvider.IVSize);

			try
			{
				retVal = CryptoProvider.Decrypt(encryptedData, hashKey, hashIV);
			}
			catch (KMSCryptographicException kcEx)
			{
				// A wrong pass phrase surfaces as a cryptographic failure and is reported as a
				// pass phrase mismatch.
				throw new KMSPassPhraseException("Decrypting pass phrase does not match encrypting pass phrase", kcEx);
			}

			return retVal;
		}

		/// <summary>
		/// Encrypts the data based on the pass phrase and returns the 
		/// Master KeyID that is used to encrypt the data.  The MasterKeyID
		/// will be the same in this implementation.
		/// </summary>
		/// <param name="passPhrase">The pass phrase.</param>
		/// <param name="plainData">The plain data.</param>
		/// <param name="masterKeyID">The master key ID (Will always be the same) </param>
		/// <param name="encryptedBytes">The encrypted data.</param>
		public void Encrypt(string passPhrase, byte[] plainData,
			out int masterKeyID, out byte[] encryptedBytes)
		{
			//Encrypt the data
			byte[] hashKey = GetSimpleHash(passPhrase, this.m_cryptoProvider.KeySize);
			byte[] hashIV = GetSimpleHash(passPhrase + passPhrase, this.m_cryptoProvider.IVSize);

			encryptedBytes = CryptoProvider.Encrypt(plainData, hashKey, hashIV);

			//Get the Master Key ID
			Interfaces.IKeyData kd = this.m_keyVault.GetKey(this.m_keyVault.CurrentMasterKeyId);
			masterKeyID = kd.KeyID;
		}

		/// <summary>
		/// Encrypts the data given the KeyID.
		/// </summary>
		/// <param name="plainData">The plain data.</param>
		/// <param name="keyID">The key ID.</param>
		/// <returns>The encrypted data</returns>
		public byte[] Encrypt(byte[] plainData, int keyID)
		{
			DecryptedKey dk = GetDecryptedKey(false, keyID);
			return CryptoProvider.Encrypt(plainData, dk.Key, dk.IV);
		}

		/// <summary>
		/// Encrypts the data given a certain category.
		/// </summary>
		/// <param name="plainData">The plain data.</param>
		/// <param name="categoryID">The category ID.</param>
		/// <param name="keyID">The key ID.</param>
		/// <param name="encryptedData"> encrypted data</param>
		public void Encrypt(byte[] plainData, int categoryID, out int keyID, out byte[] encryptedData)
		{
			DecryptedKey dk = GetDecryptedKey(true, categoryID);
			encryptedData =  CryptoProvider.Encrypt(plainData, dk.Key, dk.IV);
			// The ID of the category's DEK is returned so the data can later be decrypted with
			// Decrypt(data, keyID).
			keyID = dk.KeyId;
		}

		/// <summary>
		/// Gets the key ID given an integer that represents a category.
		/// </summary>
		/// <param name="category">The category.</param>
		/// <returns>The Key ID of the DEK for the given category.</returns>
		public int GetKeyID(int category)
		{
			Interfaces.IKeyData kd = GetEncryptedKey(true, category);
			return kd.KeyID;
		}

		private Interfaces.IKeyData GetEncryptedKey(bool idIsACategory, int id)
		{
			Interfaces.IKeyData retVal;
			if (idIsACategory)
			{
				retVal = this.KeyVault.GetDEKByCategory(id);
			}
			else
			{
				retVal = this.KeyVault.GetKey(id);
			}

			return retVal;
		}

		private DecryptedKey GetDecryptedKey(bool idIsACategory, int id)
		{
			Interfaces.IKeyData encryptedKey = GetEncryptedKey(idIsACategory, id);

			DecryptedKey retVal;
			// Master keys are stored unwrapped and used directly. Every other key is unwrapped
			// through its parent chain, which ends at a master key.
			if (encryptedKey.IsAMasterKey)
			{
				retVal = new DecryptedKey();
				retVal.KeyId = encryptedKey.KeyID;
				retVal.Key = encryptedKey.Key;
				retVal.IV = encryptedKey.IV;
			}
			else
			{
				retVal = DecryptKey(encryptedKey);
			}

			return retVal;
		}

		private DecryptedKey GetParentKey(Interfaces.IKeyData srcKey)
		{
			try 
			{
				DecryptedKey parentKey = GetDecryptedKey(false, srcKey.ParentKeyID);
				// If the vault returns a key with another ID, this falls through to
				// KMSParentKeyNotFoundException.
				if (parentKey.KeyId == srcKey.ParentKeyID)
				{
					return parentKey;
				}
			} 
			catch (KMSIDNotFoundException idNFEx)
			{
				// A missing ID further up the chain is rethrown unchanged, so the caller sees
				// which ancestor is missing.
				if (idNFEx.ProblemID != srcKey.ParentKeyID) 
				{
					throw;
				}
			}

			//Should not get this far if the right situation applies
			throw new KMSParentKeyNotFoundException(srcKey.ParentKeyID, srcKey.KeyID);

		}

		private void EncryptKey(DecryptedKey plainKey, Interfaces.IKeyData srcKey)
		{
			DecryptedKey parentKey = GetParentKey(srcKey);

			// Both the key and the IV are wrapped with the parent's key and IV. This overwrites
			// the stored values, so the plain values remain only in plainKey.
			srcKey.Key = CryptoProvider.Encrypt(plainKey.Key, parentKey.Key, parentKey.IV);
			srcKey.IV = CryptoProvider.Encrypt(plainKey.IV, parentKey.Key, parentKey.IV);
		}

		private DecryptedKey DecryptKey(Interfaces.IKeyData srcKey)
		{
			DecryptedKey parentKey = GetParentKey(srcKey);
			DecryptedKey retVal = new DecryptedKey();
			retVal.KeyId = srcKey.KeyID;
			retVal.Key = CryptoProvider.Decrypt(srcKey.Key, parentKey.Key, parentKey.IV);
			retVal.IV = CryptoProvider.Decrypt(srcKey.IV, parentKey.Key, parentKey.IV);

			return retVal;
		}

		private static string ByteArray2HexString(byte[] src)
		{
			StringBuilder retVal = new StringBuilder(src.Length);

			for (int icnt = 0; icnt < src.Length; icnt++)
			{
				// Two uppercase hex digits per byte, e.g. 10 becomes "0A".
				retVal.Append(src[icnt].ToString("X2"));
			}

			return retVal.ToString();
		}

		private void GenerateAndInsertKey(Interfaces.IKeyData keyData)
		{
            // The key and IV are sized from the crypto provider, so they match what Cryptography
            // encrypts with.
            DecryptedKey plainKey = GenerateKeyIV();

			EncryptKey(plainKey, keyData);

			KeyVault.InsertKey(keyData);
		}

		private string KeyDataToString(Interfaces.IKeyData keyData)
		{
			StringBuilder retVal = new StringBuilder();

			retVal.AppendFormat("{0}", keyData.KeyID);
			retVal.AppendFormat("\t{0}", keyData.CategoryID);
			retVal.AppendFormat("\t{0}", keyData.ParentKeyID);
			retVal.AppendFormat("\t{0}", keyData.CreationDate);
			retVal.AppendFormat("\t{0}", ByteArray2HexString(keyData.Key));
			retVal.AppendFormat("\t{0}", ByteArray2HexString(keyData.IV));

			return retVal.ToString();
		}

		public Dictionary<int, Interfaces.IKeyData> GetAllKeys()
		{
			return KeyVault.GetAllKeys();
		}

		/// <summary>
		/// Gets all DEKs stored in this Vault
		/// </summary>
		/// <returns>A dictionary indexed by the category of a DEK of the key data.</returns>
		public Dictionary<int, Interfaces.IKeyData> GetAllDEKs()
		{
			return KeyVault.GetAllDEKs();
		}

		/// <summary>
		/// Creates any missing DEKs in the database.
		/// </summary>
		public void CreateMissingDEKs()
		{
			Dictionary<int, Interfaces.IKeyData> currentDEKs = KeyVault.GetAllDEKs();

			List<int> allCategories = KeyVault.Categories;

			for (int ccnt = 0; ccnt < allCategories.Count; ccnt++)
			{
				int curCatID = allCategories[ccnt];
				// Only categories without a DEK get a new KEK and DEK; existing keys are left
				// alone.
				if (!currentDEKs.ContainsKey(curCatID))
				{
					CreateNewKEKDEK(curCatID);
				}
			}
		}

		/// <summary>
		/// This has to be called to put the IKeyVault 
		/// into bulk update mode which helps speed up key generation.
		/// </summary>
		public void BeginVaultUpdate()
		{
			KeyVault.BeginUpdate();
		}

		/// <summary>
		/// This has to be called so that the IKeyVault
		/// commits any pending changes.
		/// </summary>
		public void EndVaultUpdate()
		{
			KeyVault.EndUpdate();
		}

		/// <summary>
		/// Gets the key vault.
		/// </summary>
		private IKeyVault KeyVault
		{
			get
			{
				return m_keyVault;
			}
		}

		/// <summary>
		/// Gets the crypto provider.
		/// </summary>
		private Cryptography CryptoProvider
		{
			get
			{
				return m_cryptoProvider;
			}
		}

	}
}
