using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;

namespace VelriNix.Crypto
{
    /// <summary>
    /// This class decides whether file content is encrypted from its extension plus a regex over
    /// the plain-text form.
    /// </summary>
    public static class AESCryptoUtilities
    {
        public enum EncryptionMethods{
            Automatic, RsaCrypto, BratalinFormsMedia
        }

        public static string GetEncryptionMethodDisplay(EncryptionMethods method)
        {
            switch (method)
            {
                case EncryptionMethods.RsaCrypto:
                    return "RSA Cryptography with Bratalin Signature";

                case EncryptionMethods.BratalinFormsMedia:
                    return "Custom Crypto for AFM";

                default:
                    return "";
            }
        }



        /// <summary>
        /// Each plain extension maps to its encrypted counterpart and back, except that "afm" maps
        /// one way only, to "txt". IsEncrypted and GetEncryptToType look up ExtensionMap[key] for
        /// every key of UnencryptedDataMatches. A key missing here throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, string> ExtensionMap
            = new Dictionary<string, string>
        {
            { "aca", "eaca" },
            { "eaca", "aca" },
            { "ini", "eini" },
            { "eini", "ini" },
            { "auf", "aef" },
            { "aef", "auf" },
            { "xml", "exml" },
            { "exml", "xml" },
            { "afm", "txt" }
        };

        // The official App side encrypted extensions.
        public static readonly List<string> EncryptedExtensions
            = new List<string> { "eaca", "eini", "aef", "exml", "afm" };
        // Other encrypted extensions.
        public static readonly List<string> EncryptedCommonExtensions
            = new List<string>();

        // The official App side non-encrypted extensions.
        public static readonly List<string> UnencryptedExtensions
            = new List<string> { "aca", "ini", "auf", "xml" };
        // A list of matches for grabbing the data type of non-encrypted data.
        public static readonly Dictionary<string, string> UnencryptedDataMatches
            = new Dictionary<string, string>{
                { "aca", @"(?s)^\s*\{\s*"".*?\}.?$" },
                { "ini", @"(?m)^\s*\#?\s*\[\w+\]\s*$" },
                { "auf", @"(?m)^\s*VER.*$\r?\nDAT" },
                { "xml", @"(?m)^\s*<.*?>\s*$" },
                { "afm", @"(?m)^\s*VER.*$\r?\nEVI" }
        };
        // Other non-encrypted extensions.
        public static readonly List<string> UnencryptedCommonExtensions
            = new List<string> { "txt" };



        /// <summary>
        /// Checks if there is an encrypted extension in the file path given,
        /// or if the data exists but does not match any normal file definitions.
        /// </summary>
        /// <param name="path">
        /// The path of the file to check.
        /// </param> 
        /// <returns>
        /// Returns `true` if the data is encrypted, and false if not.
        /// </returns>
        public static bool IsEncrypted(string path)
        {
            string data;
            return IsEncrypted(path, out data);
        }

        /// <summary>
        /// Checks if there is an encrypted extension in the file path given,
        /// or if the data exists but does not match any normal file definitions.
        /// </summary>
        /// <param name="path">
        /// The path of the file to check.
        /// </param> 
        /// <param name="data">
        /// Out value of the read text of the file.
        /// </param> 
        /// <returns>
        /// Returns `true` if the data is encrypted, and false if not.
        /// </returns>
        public static bool IsEncrypted(string path, out string data)
        {
            data = File.ReadAllText(path);

            // The extension is lowercased and its dot removed: "Data.EINI" gives "eini". A path
            // with no extension gives an empty type.
            var type = Path.GetExtension(path).ToLower().TrimStart('.');

            return IsEncrypted(data, type);
        }

        /// <summary>
        /// Checks if there is an encrypted extension in the file path given,
        /// or if the data exists but does not match any normal file definitions.
        /// </summary>
        /// <param name="data">
        /// The string data to check.
        /// </param> 
        /// <param name="type">
        /// The data type to check (extension).
        /// </param> 
        /// <returns>
        /// Returns `true` if the data is encrypted, and false if not.
        /// </returns>
        public static bool IsEncrypted(string data, string type)
        {
            // Either the plain or the encrypted extension selects the pattern. An "eini" file
            // whose text looks like INI therefore counts as not encrypted. An unknown type returns
            // false. A match taking over 5 seconds throws RegexMatchTimeoutException.
            foreach (var uedm in UnencryptedDataMatches)
            {
                if (type == uedm.Key || type == ExtensionMap[uedm.Key])
                {
                    return !Regex.IsMatch(
                        data, uedm.Value, RegexOptions.None, new TimeSpan(0, 0, 5));
                }
            }

            return false;
        }

        public static string GetDecryptedDataType(string data)
        {
            // The first pattern that matches wins, in the order the dictionary enumerates.
            foreach (var uedm in UnencryptedDataMatches)
            {
                if (Regex.IsMatch(
                    data, uedm.Value, RegexOptions.None, new TimeSpan(0, 0, 5)))
                {
                    return uedm.Key;
                }
            }

            return null;
        }

        public static string GetEncryptToType(string data, string type = null)
        {
            if (string.IsNullOrEmpty(type))
            {
                type = GetDecryptedDataType(data);
            }

            if(string.IsNullOrEmpty(type))
            {
                return null;
            }

            // SingleOrDefault throws if more than one entry matches. No match yields the default
            // pair with a null key, which the next check catches.
            var result = UnencryptedDataMatches.SingleOrDefault(
                kvp => type == kvp.Key || type == ExtensionMap[kvp.Key]);

            if (result.Equals(default(KeyValuePair<string, string>)))
            {
                return null;
            }

            // "ini" and "eini" both give "eini". "afm" is itself an encrypted extension, so it
            // gives "afm".
            return EncryptedExtensions.Contains(result.Key)
                ? result.Key : ExtensionMap[result.Key];
        }
    }
}
