using System;

namespace Sage.Framework.KMS.Interfaces
{
	/// <summary>
	/// One key of the key-management service: a master key (category 0), a key-encryption key or a
	/// data-encryption key, with its parent key, its IV and the hash that checks it.
	/// </summary>
	public interface IKeyData
	{
		int KeyID { get; set; }
		int CategoryID { get; set; }
		int ParentKeyID { get; set; }
		byte[] Key { get; set; }
		byte[] IV { get; set; }
		byte[] CheckValue { get; }
		DateTime CreationDate { get; }
		bool IsAMasterKey { get; }

		IKeyData Duplicate();
	}

	/// <summary>Makes blank key records, so a master-key provider needs no key class of its own.</summary>
	public interface IKeyDataFactory
	{
		IKeyData CreateKeyData();
	}

	/// <summary>The master keys the key vaults encrypt their key-encryption keys with.</summary>
	public interface IMasterKeys
	{
		/// <summary>Master key of the given version (its KeyID).</summary>
		IKeyData GetKey(int version);

		/// <summary>Version of the master key new key-encryption keys are made under.</summary>
		int CurrentVersion { get; }

		/// <summary>Lowest id a key of the vault may have; ids below it belong to master keys.</summary>
		int FirstAvailableKeyId { get; }

		bool IsAMasterKey(int keyID);
	}
}
