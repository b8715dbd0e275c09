using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Sage.Framework.EFT.Syek;
using Sage.Framework.KMS;
using Sage.Framework.KMS.Interfaces;
using Xunit;

public class MasterKeyTests
{
    [Fact]
    public void MasterKeysAreTheSaltedHashOfTheZeroedMaterialAndServeTheKeyVault()
    {
        var keys = new EFTMasterKeys(new KeyDataFactory(), "salt");

        byte[] digest;
        using (var sha = SHA512.Create())
            digest = sha.ComputeHash(Encoding.UTF8.GetBytes("salt").Concat(new byte[256]).ToArray());
        IKeyData v1 = keys.GetKey(1);
        Assert.Equal(digest.Take(16).ToArray(), v1.Key);
        Assert.Equal(digest.Take(16).ToArray(), v1.IV);
        Assert.Equal(v1.Key, keys.GetKey(2).Key);
        Assert.True(v1.IsAMasterKey);
        Assert.Equal(-1, v1.ParentKeyID);
        Assert.Equal(1, keys.CurrentVersion);
        Assert.True(keys.IsAMasterKey(99));
        Assert.False(keys.IsAMasterKey(keys.FirstAvailableKeyId));
        Assert.NotEqual(v1.Key, new EFTMasterKeys(new KeyDataFactory(), null).GetKey(1).Key);

        // In the key vault: new key-encryption keys hang under version 1; an unknown master
        // version is refused.
        var kms = new KmsServices(new KeyVaultMemConfiguration(keys, new List<int> { 5 }, new Dictionary<int, int>(), new Dictionary<int, IKeyData>()));
        var kek = kms.CreateNewKEK(5);
        Assert.Equal(1, kek.ParentKeyID);
        Assert.Equal(101, kek.KeyID);
        Assert.Throws<KMSMKeyNotSupportedException>(() => kms.Decrypt(new byte[16], 3));
    }
}
