// Stand-in for the file token storage of the cloud sign-in client library (Sage.CloudID.OAuthClient,
// Storage and Storage.Internal), not in the repository and not served: tokens kept per client in
// AES-encrypted files under a folder, the persistent refresh-token storage over them, the token's
// serialised form, and the SHA-1 names the files take. Shaped by what 036's CloudID storages call.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Sage.CloudID.OAuthClient.Storage.Internal;

namespace Sage.CloudID.OAuthClient
{
    public static class StringExtensions
    {
        /// <summary>The SHA-1 of the text (UTF-8) in hex, upper or lower case, cut to the length given (0: whole).</summary>
        public static string GetSHA1(this string text, bool upperCase, int length = 0)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder hex = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    hex.Append(b.ToString(upperCase ? "X2" : "x2"));
                string result = hex.ToString();
                return length > 0 && length < result.Length ? result.Substring(0, length) : result;
            }
        }
    }
}

namespace Sage.CloudID.OAuthClient.Storage.Internal
{
    /// <summary>Values and tokens kept by key in encrypted files.</summary>
    public interface IEncryptedFileStorage : IDisposable
    {
        bool DeleteAll();
        bool DeleteValue(string key);
        Token ReadToken(string key);
        string ReadValue(string key);
        void StoreValue(string key, Token token, bool overwrite = true);
        void StoreValue(string key, string value, bool overwrite = true);
    }

    /// <summary>A token in the text form the storages keep: its expiry (UTC ticks), a new line, the raw token.</summary>
    public class SerialisableToken
    {
        public SerialisableToken(Token token)
        {
            RawToken = Plain(token.RawToken);
            ExpiresAt = token.Expiry.ExpiresAt;
        }

        private SerialisableToken(string rawToken, DateTimeOffset expiresAt)
        {
            RawToken = rawToken;
            ExpiresAt = expiresAt;
        }

        public string RawToken { get; }

        public DateTimeOffset ExpiresAt { get; }

        public string Serialise() => ExpiresAt.UtcTicks + "\n" + RawToken;

        public static SerialisableToken Deserialise(string text)
        {
            int newLine = text.IndexOf('\n');
            long ticks = long.Parse(text.Substring(0, newLine));
            return new SerialisableToken(text.Substring(newLine + 1), new DateTimeOffset(ticks, TimeSpan.Zero));
        }

        public Token ToToken() => new Token(RawToken, ExpiresAt);

        private static string Plain(SecureString secure)
        {
            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try { return Marshal.PtrToStringUni(ptr); }
            finally { Marshal.ZeroFreeGlobalAllocUnicode(ptr); }
        }
    }

    /// <summary>
    /// Files under a folder, AES-encrypted with a key made from the client ID; a key names a file
    /// (relative to the folder, or a full path).
    /// </summary>
    public class EncryptedFileStorage : IEncryptedFileStorage
    {
        private readonly byte[] _key;
        private readonly byte[] _iv;

        public EncryptedFileStorage(string clientID, string storageLocation)
        {
            StorageLocation = storageLocation;
            using (SHA256 sha = SHA256.Create())
            {
                _key = sha.ComputeHash(Encoding.UTF8.GetBytes(clientID ?? string.Empty));
                byte[] iv = sha.ComputeHash(_key);
                Array.Resize(ref iv, 16);
                _iv = iv;
            }
            Directory.CreateDirectory(StorageLocation);
        }

        public string StorageLocation { get; }

        private string PathOf(string key) => Path.Combine(StorageLocation, key);

        public bool DeleteAll()
        {
            try
            {
                if (Directory.Exists(StorageLocation))
                    Directory.Delete(StorageLocation, true);
                return true;
            }
            catch (IOException) { return false; }
            finally { Directory.CreateDirectory(StorageLocation); }
        }

        public bool DeleteValue(string key)
        {
            string path = PathOf(key);
            if (File.Exists(path))
                File.Delete(path);
            return true;
        }

        public Token ReadToken(string key)
        {
            string value = ReadValue(key);
            return string.IsNullOrEmpty(value) ? null : SerialisableToken.Deserialise(value).ToToken();
        }

        public string ReadValue(string key)
        {
            string path = PathOf(key);
            if (!File.Exists(path))
                return string.Empty;
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(_key, _iv))
            {
                byte[] data = File.ReadAllBytes(path);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public void StoreValue(string key, Token token, bool overwrite = true) =>
            StoreValue(key, new SerialisableToken(token).Serialise(), overwrite);

        public void StoreValue(string key, string value, bool overwrite = true)
        {
            string path = PathOf(key);
            if (!overwrite && File.Exists(path))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(_key, _iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(value ?? string.Empty);
                File.WriteAllBytes(path, encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public void Dispose()
        {
        }
    }
}

namespace Sage.CloudID.OAuthClient.Storage
{
    /// <summary>
    /// Refresh tokens kept on disk: one encrypted file per client, scope and audience
    /// ("rt-…oa.cid" in the client's folder, named by SHA-1) under the storage location.
    /// </summary>
    public class PersistentOAuthRefreshTokenStorage : IOAuthRefreshTokenStorageOverride
    {
        public PersistentOAuthRefreshTokenStorage(string storageLocation)
        {
            StorageLocation = storageLocation;
        }

        public string StorageLocation { get; }

        private static string KeyOf(string clientID, string scope, string audience) =>
            Path.Combine(clientID.GetSHA1(true, 12), "rt-" + (scope + "\n" + audience).GetSHA1(true, 12) + "oa.cid");

        public Token Read(string clientID, string scope, string audience, string storagePartition = null)
        {
            using (EncryptedFileStorage storage = new EncryptedFileStorage(clientID, storagePartition ?? StorageLocation))
                return storage.ReadToken(KeyOf(clientID, scope, audience));
        }

        public void Store(Token refreshToken, string clientID, string scope, string audience, string storagePartition = null)
        {
            using (EncryptedFileStorage storage = new EncryptedFileStorage(clientID, storagePartition ?? StorageLocation))
                storage.StoreValue(KeyOf(clientID, scope, audience), refreshToken);
        }

        public void Clear(string clientID, string scope, string audience, string storagePartition = null)
        {
            using (EncryptedFileStorage storage = new EncryptedFileStorage(clientID, storagePartition ?? StorageLocation))
                storage.DeleteValue(KeyOf(clientID, scope, audience));
        }

        /// <summary>Forgets every refresh token of the client.</summary>
        public void ClearAll(string clientID)
        {
            string folder = Path.Combine(StorageLocation, clientID.GetSHA1(true, 12));
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
