/*
 * Hashes bytes, strings and files with SHA-256 and returns the 32-byte digest as a 44-character
 * Base64 string. A single SHA256 instance is created lazily under a lock and shared by every call
 * until ReleaseInstance disposes it.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    public static class HashHelper
    {
        private static object s_lockobj = new object();
        private static SHA256 s_hasher;
        private static SHA256 Hasher
        {
            get
            {
                lock (s_lockobj)
                {
                    if (s_hasher == null)
                    {
                        s_hasher = SHA256.Create();
                    }
                }

                return s_hasher;
            }
        }

        /// <summary>
        /// After release the field is null, so the next hash call creates a fresh instance.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (s_hasher != null)
            {
                s_hasher.Dispose();
                s_hasher = null;
            }
        }

        public static string ComputeHash(byte[] bytes)
        {
            return System.Convert.ToBase64String(Hasher.ComputeHash(bytes));
        }

        public static string ComputeHash(this string text)
        {
            return System.Convert.ToBase64String(Hasher.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }

        public static string ComputeFileHash(string filePathName)
        {
            // The file is opened read-only and hashed as a stream, so it is never loaded into
            // memory all at once.
            using (FileStream fileStream = new FileStream(filePathName, FileMode.Open, FileAccess.Read))
            {
                return System.Convert.ToBase64String(Hasher.ComputeHash(fileStream));
            }
        }
    }
}
