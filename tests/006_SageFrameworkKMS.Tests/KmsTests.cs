using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Sage.Framework.EFT.Syek;
using Sage.Framework.KMS;
using Sage.Framework.KMS.Interfaces;
using Xunit;

public class KmsTests : IDisposable
{
    private static readonly byte[] Plain = Encoding.UTF8.GetBytes("4111-1111-1111-1111");
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "kms-" + Guid.NewGuid().ToString("N"));

    public KmsTests() { Directory.CreateDirectory(_dir); }

    public void Dispose()
    {
        foreach (var f in Directory.GetFiles(_dir, "*", SearchOption.AllDirectories)) File.SetAttributes(f, FileAttributes.Normal);
        Directory.Delete(_dir, true);
    }

    private static IMasterKeys MasterKeys() => new EFTMasterKeys(new KeyDataFactory(), "company-salt");

    private static KeyVaultMemConfiguration MemVault() =>
        new KeyVaultMemConfiguration(MasterKeys(), new List<int> { 1, 2 }, new Dictionary<int, int>(), new Dictionary<int, IKeyData>());

    [Fact]
    public void EncryptAndDecryptWithPerCategoryKeysFromTheMemoryVault()
    {
        var kms = new KmsServices(MemVault());
        kms.CreateAllKeys(false);

        kms.Encrypt(Plain, 1, out int keyID1, out byte[] enc1);
        kms.Encrypt(Plain, 2, out int keyID2, out byte[] enc2);

        Assert.Equal(keyID1, kms.GetKeyID(1));
        Assert.NotEqual(keyID1, keyID2);
        Assert.True(keyID1 >= 100 && keyID2 >= 100);
        Assert.NotEqual(enc1, enc2);
        Assert.Equal(Plain, kms.Decrypt(enc1, keyID1));
        Assert.Equal(Plain, kms.Decrypt(kms.Encrypt(Plain, keyID2), keyID2));
        Assert.Throws<KMSCategoryNotFoundException>(() => kms.GetKeyID(3));
    }

    [Fact]
    public void XmlFileVaultKeepsItsKeysAcrossInstancesWithABackup()
    {
        var file = Path.Combine(_dir, "keys.xml");
        var config = new KeyVaultXMLFileConfiguration(MasterKeys(), new List<int> { 7 }, file);
        Assert.False(KmsServices.IsKeyVaultInitialized(config));
        KmsServices.InitializeKeyVault(config);
        Assert.True(KmsServices.IsKeyVaultInitialized(config));

        var kms = new KmsServices(config);
        kms.BeginVaultUpdate();
        kms.CreateAllKeys(false);
        kms.EndVaultUpdate();
        kms.Encrypt(Plain, 7, out int keyID, out byte[] enc);

        var reopened = new KmsServices(new KeyVaultXMLFileConfiguration(MasterKeys(), new List<int> { 7 }, file));
        Assert.Equal(keyID, reopened.GetKeyID(7));
        Assert.Equal(Plain, reopened.Decrypt(enc, keyID));
        Assert.NotEmpty(Directory.GetFiles(Path.Combine(_dir, "KeysBackup")));
        Assert.Contains("<KMS>", File.ReadAllText(file));
    }

    [Fact]
    public void ExpiringKeysRotatesTheCategoryKeyAndOldDataStillDecrypts()
    {
        var kms = new KmsServices(MemVault());
        kms.CreateAllKeys(false);
        kms.Encrypt(Plain, 1, out int oldKey, out byte[] oldEnc);

        Assert.Empty(kms.ExpireKeys(DateTime.Now.AddDays(-1)));
        int[] expired = kms.ExpireKeys(DateTime.Now.AddSeconds(1));

        Assert.Equal(new[] { 1, 2 }, expired.OrderBy(c => c).ToArray());
        Assert.NotEqual(oldKey, kms.GetKeyID(1));
        Assert.Equal(Plain, kms.Decrypt(oldEnc, oldKey));

        // A DEK-only refresh keeps the category's key-encryption key.
        var kek = kms.GetAllKeys()[kms.GetKeyID(2)].ParentKeyID;
        kms.CreateAllKeys(true);
        Assert.Equal(kek, kms.GetAllKeys()[kms.GetKeyID(2)].ParentKeyID);
    }

    [Fact]
    public void HashAPasswordAndEncryptWithAPassPhrase()
    {
        byte[] hash = HashProvider.CreateHash("S3cret!");
        using (var sha = SHA512.Create())
            Assert.Equal(sha.ComputeHash(Encoding.UTF8.GetBytes("S3cret!")), hash);
        Assert.True(HashProvider.CompareHashes(hash, HashProvider.CreateHash("S3cret!")));
        Assert.False(HashProvider.CompareHashes(hash, HashProvider.CreateHash("s3cret!")));
        Assert.Equal(16, HashProvider.CreateHash(new byte[] { 1 }, new byte[] { 2 }, 16).Length);

        var kms = new KmsServices(MemVault());
        kms.Encrypt("pass phrase", Plain, out int masterKeyID, out byte[] enc);
        Assert.Equal(1, masterKeyID);
        Assert.Equal(Plain, kms.Decrypt("pass phrase", enc, masterKeyID));
        Assert.Throws<KMSPassPhraseException>(() => kms.Decrypt("wrong phrase", enc, masterKeyID));
    }
}
