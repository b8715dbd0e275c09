using System;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using System.Text;

namespace VelriNix.Crypto
{
    /// <summary>
    /// Provides methods for encryption and decryption AES.
    /// </summary>
    public static class AESCrypto
    {
        /// <summary>
        /// This is a signature for a file with aes encryption glue applied
        /// and is prepended when a file is encrypted
        /// </summary>
        const string Signature05 = "Bratalin05";

        /// <summary>
        /// This is the signature for version 4 encryption
        /// </summary>
        const string Signature04 = "BRATALIN04";

        const string KeyName = "Key01";

        const string RsaXml = "<RSAKeyValue>"
            + "<Modulus>"
            + "l0EG8ftSrAOg8/I9ssJVcuwJc534XdMmNm9aLvHvp8qP1KahzO48UD7O1nHGJfoBlKkxQJGTMyjvKUQhQqx59yb5n7SWIRoIa4M+637"
            + "vBO4UUxFGeKTOKflwbi7yehx4FqD4Lbg8M/vj0Kow2qj7oubGNHqvf087KPrmvPftPkE="
            + "</Modulus>"
            + "<Exponent>EQ==</Exponent>"
            + "</RSAKeyValue>";

        public const Int32 KeyLengthLowerLimit = 16;
        public const Int32 KeyLengthUpperLimit = 32;

        static RSACryptoServiceProvider _rsa;

        public static RSACryptoServiceProvider Rsa {
            get
            {
                if (_rsa == null) 
                {
                    _rsa = new RSACryptoServiceProvider();
                    _rsa.FromXmlString(RsaXml);
                }

                return _rsa;
            }
        }

        /// <summary>
        /// Determines whether encryption methods use the key as given,
        /// without padding or truncating it.
        /// (Keys of 16, 24, and 32 bytes long are allowed by System.Security.Cryptography.AesCryptoServiceProvider).
        /// </summary>
        public static bool AllowKeyLengthExceptions { get; set; }

        /// <summary>
        /// Forces keys to be of the higher limit length specified.
        /// </summary>
        public static bool ForceKeyLengthUpperLimit { get; set; }

        /// <summary>
        /// Path of a private key file.
        /// </summary>
        public static string GlobalPrivateKeyFile { get; set; }

        // Encryption Data Offsets
        /// <summary>
        /// Offset of the Signature within an AES encrypted file
        /// </summary>
        public static Int32 SignatureOffset { get; private set; }
        /// <summary>
        /// Offset of the KeyLen within an AES encrypted file
        /// </summary>
        public static Int32 KeyLenOffset { get; private set; }
        /// <summary>
        /// Offset of the IVLen within an encrypted file
        /// </summary>
        public static Int32 IVLenOffset { get; private set; }
        /// <summary>
        /// Offset of the Key within an encrypted file
        /// </summary>
        public static Int32 KeyOffset { get; private set; }
        /// <summary>
        /// Offset of the IV within an encrypted file
        /// </summary>
        public static Int32 IVOffset { get; private set; }
        /// <summary>
        /// Offset of the message text
        /// </summary>
        public static Int32 DataOffset { get; private set; }


        #region MinimalPublic

        /// <summary>
        /// Encrypts using the given key and a dynamic IV, where the key is any string.
        /// </summary>
        /// <param name="data">
        /// A string to encrypt.
        /// </param> 
        /// <param name="key">
        /// A key to use for encryption.
        /// </param> 
        /// <returns>
        /// Returns an encrypted string.
        /// </returns>
        public static string Encrypt(string data, string key)
            => Encrypt(data, GetBytes(key));

        /// <summary>
        /// Encrypts using the given key and a dynamic IV, where the key is a byte array.
        /// </summary>
        /// <param name="data">
        /// A string to encrypt.
        /// </param> 
        /// <param name="key">
        /// A key to use for encryption.
        /// </param> 
        /// <returns>
        /// Returns an encrypted string.
        /// </returns>
        public static string Encrypt(string data, byte[] key)
        {
            using (var ms = new MemoryStream())
            {
                _encrypt(data, key, ms);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Encrypts to a file using the given key and a dynamic IV, where the key is string.
        /// </summary>
        /// <param name="data">
        /// A string to encrypt.
        /// </param> 
        /// <param name="filePath">
        /// Path where encrypted file will be written.
        /// </param> 
        /// <param name="key">
        /// A key to use for encryption.
        /// </param> 
        public static void EncryptToFile(string data, string filePath, string key)
        => EncryptToFile(data, filePath, GetBytes(key));

        /// <summary>
        /// Encrypts to a file using the given key and a dynamic IV.
        /// </summary>
        /// <param name="data">
        /// A string to encrypt.
        /// </param> 
        /// <param name="filePath">
        /// Path where encrypted file will be written.
        /// </param> 
        /// <param name="key">
        /// A key to use for encryption.
        /// </param> 
        public static void EncryptToFile(string data, string filePath, byte[] key)
        {
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                _encrypt(data, key, fs);
            }
        }

        /// <summary>
        /// Encrypts a string using the AES method with a fixed IV.
        /// The key can be any string, and the fixed salt/IV will not be shifted.
        /// </summary>
        /// <param name="data">
        /// The string to be encrypted.
        /// </param> 
        /// <param name="key">
        /// A key used for encryption.
        /// </param>
        /// <returns>
        /// A byte array of the encrypted data.
        /// </returns>
        public static byte[] EncryptString(string data, string key)
            => EncryptStringFixedIV(data, GetBytes(key));

        /// <summary>
        /// Encrypts a string using the AES method with a fixed IV.
        /// The key should be given as bytes,
        /// and the fixed salt/IV will not be shifted.
        /// </summary>
        /// <param name="data">
        /// The string to be encrypted.
        /// </param> 
        /// <param name="key">
        /// A key used for encryption.
        /// </param>
        /// <returns>
        /// A byte array of the encrypted data.
        /// </returns>
        public static byte[] EncryptStringFixedIV(string data, byte[] key)
            // AES takes a 16-byte IV and the text is 18 bytes long, so only its first 16 are used.
            => _encryptAesString(data, key, GetBytes("BRATALIN SOFTWARE\0").Take(16).ToArray());

        /// <summary>
        /// Encrypts string data to a file using the given key and a given IV.
        /// The key and the IV should be given as bytes.
        /// </summary>
        /// <param name="data">
        /// A string to encrypt.
        /// </param> 
        /// <param name="filePath">
        /// Path where encrypted file will be written.
        /// </param> 
        /// <param name="key">
        /// A key to use for encryption.
        /// </param> 
        /// <param name="iv">
        /// A byte array to use as the IV for encryption.
        /// </param> 
        public static void EncryptStringWithGivenIV(string data, string filePath, byte[] key, byte[] iv)
        {
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                _encrypt(data, key, fs, iv);
            }
        }

        /// <summary>
        /// Fills out the encryption data offsets of RSA, key, IV, and message.
        /// This method also encrypts and writes the data to a provided stream.
        /// </summary>
        /// <param name="data">
        /// Data to be encrypted and written to the stream. 
        /// </param> 
        /// <param name="keyEncrypted">
        /// The encrypted key.
        /// </param> 
        /// <param name="stream">
        /// Stream to write the encrypted data to.
        /// </param> 
        /// <param name="myAes">
        /// The initialized AES cryptography object.
        /// </param> 
        public static void FillEncryptionOffsetValues(
            string data = null, 
            byte[] keyEncrypted = null,
            Stream stream = null, 
            AesCryptoServiceProvider myAes = null)
        {
            var lenSignature = GetBytes(Signature05);
            var lenKeyInt = keyEncrypted == null ? 0 : keyEncrypted.Length;
            var lenKey = BitConverter.GetBytes(lenKeyInt);
            var lenIVInt = myAes == null ? 0 : myAes.IV.Length;
            var lenIV = BitConverter.GetBytes(lenIVInt);

            SignatureOffset = 0;
            KeyLenOffset = lenSignature.Length;
            IVLenOffset = KeyLenOffset + 4;
            KeyOffset = IVLenOffset + 4;
            IVOffset = KeyOffset + lenKeyInt;
            DataOffset = IVOffset + lenIVInt;

            // Write to stream.
            if (stream != null)
            {
                _writeToStream(data, stream, myAes, keyEncrypted, lenSignature,
                    lenKeyInt, lenKey, lenIVInt, lenIV);
            }
        }

        /// <summary>
        /// Decrypts a file using the given key, where the key is given as string.
        /// Determines whether the the file is an old AES file or a new one.
        /// </summary>
        /// <param name="filePath">
        /// Path of the encrypted file to decrypt.
        /// </param> 
        /// <param name="key">
        /// Key used to decrypt data.
        /// </param> 
        /// <returns>
        /// Returns decrypted text string of file's contents.
        /// </returns>
        public static string DecryptFile(string filePath, string key, string privateKey = null)
            => DecryptFile(filePath, GetBytes(key), privateKey);

        /// <summary>
        /// Decrypts a file using the given key, where the key is given as a byte array.
        /// Determines whether the the file is an old AES file or a new one.
        /// </summary>
        /// <param name="filePath">
        /// Path of the encrypted file to decrypt.
        /// </param> 
        /// <param name="key">
        /// Key used to decrypt data.
        /// </param> 
        /// <returns>
        /// Returns decrypted text string of file's contents.
        /// </returns>
        public static string DecryptFile(string filePath, byte[] key, string privateKey)
            => _decrypt(filePath, key);

        /// <summary>
        /// Decrypts an old version file using the given key, where the key is given as a byte array.
        /// </summary>
        /// <param name="filePath">
        /// Path of the encrypted file to decrypt.
        /// </param> 
        /// <param name="key">
        /// Key used to decrypt data.
        /// </param> 
        /// <returns>
        /// Returns decrypted text string of file's contents.
        /// </returns>
        public static string DecryptOldFile(string filePath, byte[] key)
            => _decryptOldFile(filePath, key);

        /// <summary>
        /// Gets byte array from a string, encoded using ASCII encoding.
        /// </summary>
        /// <param name="toBytes">
        /// String to convert to bytes.
        /// </param> 
        /// <returns>
        /// Returns byte array of string.
        /// </returns>
        public static byte[] GetBytes(string toBytes)
            => Encoding.ASCII.GetBytes(toBytes);

        /// <summary>
        /// Gets string from a byte array, encoded using ASCII encoding.
        /// </summary>
        /// <param name="toString">
        /// Byte array to convert to string.
        /// </param> 
        /// <returns>
        /// Returns string of byte array.
        /// </returns>
        public static string GetString(byte[] toString)
            => Encoding.ASCII.GetString(toString);

        #endregion MinimalPublic

        /// <summary>
        /// Encrypts using the given key and a dynamic IV, where the key is any string.
        /// </summary>
        /// <param name="data">
        /// Data to be encrypted.
        /// </param> 
        /// <param name="key">
        /// Key used for encryption.
        /// </param> 
        /// <param name="stream">
        /// Stream to write encrypted values to.
        /// </param>
        /// <param name="iv">
        /// IV to use for encryption.
        /// </param> 
        static void _encrypt(
            string data, byte[] key, Stream stream, byte[] iv = null)
        {
            if (stream == null)
            {
                throw new Exception("Encryption stream cannot be null.");
            }

            var paddedKey = _generatePaddedKey(false, key, ForceKeyLengthUpperLimit);

            if (iv != null)
            {
                using (var myAes = new AesCryptoServiceProvider())
                {
                    myAes.Key = paddedKey;
                    myAes.IV = iv;
                    
                    var myIV = myAes.IV;

                    // Replace all 0 bytes with '1' characters as they break decryption.
                    for (var i = 0; i < myIV.Length; i++)
                    {
                        if (myIV[i] == 0) myIV[i] = 49;
                    }

                    myAes.IV = myIV;

                    Rsa.FromXmlString(RsaXml);
                    var keyEncrypted = Rsa.Encrypt(paddedKey, true);
                    FillEncryptionOffsetValues(data, keyEncrypted, stream, myAes);
                }
            }
            else
            {
                using (var myAes = new AesCryptoServiceProvider())
                {
                    myAes.Key = paddedKey;

                    var myIV = myAes.IV;

                    // Replace all 0 bytes with '1' characters as they break decryption.
                    for (var i = 0; i < myIV.Length; i++)
                    {
                        if (myIV[i] == 0) myIV[i] = 49;
                    }

                    myAes.IV = myIV;

                    Rsa.FromXmlString(RsaXml);
                    var keyEncrypted = Rsa.Encrypt(paddedKey, true);
                    FillEncryptionOffsetValues(data, keyEncrypted, stream, myAes);
                }
            }
        }

        /// <summary>
        /// Encrypts a string using the AES method.
        /// </summary>
        /// <param name="data">
        /// The string to be encrypted.
        /// </param> 
        /// <param name="key">
        /// A key used for encryption.
        /// </param> 
        /// <returns>
        /// A byte array of the encrypted data.
        /// </returns>
        static byte[] _encryptAesString(string data, byte[] key, byte[] iv)
        {
            var keyBytes = new byte[KeyLengthUpperLimit];
            byte[] encryptedValues;

            if (key.Length < KeyLengthUpperLimit)
            {
                for (var i = 0; i < KeyLengthUpperLimit; i++)
                {
                    if (i < key.Length)
                        keyBytes[i] = key[i];
                    else
                        keyBytes[i] = (byte) '*';
                }
            }
            else if (key.Length > KeyLengthUpperLimit)
            {
                keyBytes = key.Take(KeyLengthUpperLimit).ToArray();
            }
            else
            {
                keyBytes = key;
            }

            using (var aesAlg = new AesCryptoServiceProvider())
            {
                var encryptor = aesAlg.CreateEncryptor(keyBytes, iv);

                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(data);
                        }

                        encryptedValues = msEncrypt.ToArray();
                    }
                }
            }

            return encryptedValues;
        }

        /// <summary>
        /// Decrypts a file with given path and key. Handles decrypting key, IV,
        /// presence/absence of a signature.
        /// </summary>
        /// <param name="filePath">
        /// Path of the file to decrypt.
        /// </param> 
        /// <param name="key">
        /// Key to use for decryption.
        /// </param>
        /// <returns>
        /// A string of decrypted data.
        /// </returns>
        static string _decrypt(string filePath, byte[] key)
        {
            var signatureLength = GetBytes(Signature05).Length;
            var signatureRead = new byte[signatureLength];

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Check for signature.
                fs.Seek(0, SeekOrigin.Begin);
                fs.Read(signatureRead, 0, signatureLength);

                if (!signatureRead.SequenceEqual(GetBytes(Signature05)))
                {
                    // No signature exists.
                    return DecryptOldFile(filePath, key);
                }
                
                var lenKey = new byte[4];
                fs.Read(lenKey, 0, 4);
                var lenKeyInt = BitConverter.ToInt32(lenKey, 0);

                var lenIv = new byte[4];
                fs.Read(lenIv, 0, 4);
                var lenIvInt = BitConverter.ToInt32(lenIv, 0);

                var keyRead = new byte[lenKeyInt];
                var ivRead = new byte[lenIvInt];

                fs.Read(keyRead, 0, lenKeyInt);
                fs.Read(ivRead, 0, lenIvInt);

                var paddedKey = _generatePaddedKey(false, key, ForceKeyLengthUpperLimit);

                using (var myAes = new AesCryptoServiceProvider())
                {
                    myAes.Key = paddedKey;
                    myAes.IV = ivRead;

                    using (var cs = new CryptoStream(fs, myAes.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (var sr = new StreamReader(cs))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts an old file, with or without a signature, with or without the key and IV
        /// written to the file.
        /// </summary>
        /// <param name="filePath">
        /// Path of the file to decrypt.
        /// </param> 
        /// <param name="key">
        /// Key to use for decryption.
        /// </param> 
        /// <returns>
        /// A string of decrypted data.
        /// </returns>
        static string _decryptOldFile(string filePath, byte[] key)
        {
            // AES takes a 16-byte IV and the text is 18 bytes long, so only its first 16 are used.
            var iv = GetBytes("BRATALIN SOFTWARE\0").Take(16).ToArray();
            var signatureLength = GetBytes(Signature04).Length;
            var signatureRead = new byte[signatureLength];

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Check for signature.
                fs.Seek(0, SeekOrigin.Begin);
                fs.Read(signatureRead, 0, signatureLength);

                if (signatureRead.SequenceEqual(GetBytes(Signature04)))
                {
                    // Version 4 file; skip past RSA encrypted Key and IV
                    fs.Seek(144, SeekOrigin.Current);
                }
                else
                {
                    // No signature exists; skip past Key and IV
                    //   Version 1,2,3 files.
                    fs.Seek(120, SeekOrigin.Current);
                }

                using (var myAes = new AesCryptoServiceProvider())
                {
                    myAes.Key = _generatePaddedKey(false, key);
                    myAes.IV = iv;

                    using (var cs = new CryptoStream(fs, myAes.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (var sr = new StreamReader(cs))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
        }

        static void _writeToStream(string data, Stream stream,
            AesCryptoServiceProvider myAes, byte[] keyEncrypted, byte[] signature,
            int lKey, byte[] lenKey, int lIv, byte[] lenIv)
        {
            /* This function writes the signature, the RSA encrypted key, the IV and the
             * encrypted message to the stream.
             * 
             * Format of the file:
             * [ signature 8 bytes ]
             * [ length of encrypted key 4 bytes ]
             * [ length of IV 4 bytes ]
             * [ Key (var length) ] ... Bytes
             * [ IV (var length) ] ... Bytes
             * [ Encrypted message ] ... Bytes
             */

            // Signature first (to be removed by other applications if necessary)
            stream.Write(signature, 0, signature.Length);
            // Length of key
            stream.Write(lenKey, 0, 4);
            // Length of IV
            stream.Write(lenIv, 0, 4);
            // Encrypted AES Key
            stream.Write(keyEncrypted, 0, lKey);
            // IV next
            stream.Write(myAes.IV, 0, lIv);
            // Lastly, actual data
            using (var cs = new CryptoStream(stream, myAes.CreateEncryptor(), CryptoStreamMode.Write))
            {
                using (var sw = new StreamWriter(cs))
                {
                    sw.Write(data);
                }
            }
        }

        /// <summary>
        /// Returns an ASCII encoded string of the padded key.
        /// </summary>
        /// <param name="key">
        /// Key to be padded.
        /// </param> 
        /// <param name="forceLengthUpperLimit">
        /// Whether to force the key length to the upper limit. Default = false
        /// </param> 
        /// <returns>
        /// A padded key of at least 16 bytes.
        /// </returns>
        public static string GeneratePaddedKey(string key, bool forceLengthUpperLimit = false)
            => GetString(_generatePaddedKey(true, GetBytes(key), forceLengthUpperLimit));

        /// <summary>
        /// Returns a padded key of at least 16 bytes.
        /// </summary>
        /// <param name="key">
        /// Key to be padded.
        /// </param> 
        /// <param name="forceLengthUpperLimit">
        /// Whether to force the key length to the upper limit. Default = false
        /// </param> 
        /// <returns>
        /// A padded key of at least 16 bytes.
        /// </returns>
        public static byte[] GeneratePaddedKey(byte[] key, bool forceLengthUpperLimit = false)
            => _generatePaddedKey(true, key, forceLengthUpperLimit);

        /// <summary>
        /// Returns a padded key of at least 16 bytes.
        /// </summary>
        /// <param name="force">
        /// Whether to force generate the key, bypassing AllowKeyLengthExceptions.
        /// </param> 
        /// <param name="key">
        /// Key to be padded.
        /// </param> 
        /// <param name="forceLengthUpperLimit">
        /// Whether to force the key length to the upper limit. Default = false
        /// </param> 
        /// <returns>
        /// A padded key of at least 16 bytes.
        /// </returns>
        static byte[] _generatePaddedKey(
            bool force, byte[] key, bool forceLengthUpperLimit = false)
        {
            byte[] paddedKey = null;

            if (force || !AllowKeyLengthExceptions)
            {
                if (key.Length < KeyLengthLowerLimit && !forceLengthUpperLimit)
                {
                    paddedKey = key
                        .Concat(
                            Encoding.ASCII.GetBytes(
                                new String(
                                    '*',
                                    (KeyLengthLowerLimit - key.Length))))
                                    .ToArray();
                }
                else if (key.Length < KeyLengthUpperLimit & (forceLengthUpperLimit || key.Length % 8 != 0))
                {
                    paddedKey = key
                        .Concat(
                            Encoding.ASCII.GetBytes(
                                new String(
                                    '*',
                                    (KeyLengthUpperLimit - key.Length))))
                                    .ToArray();
                }
                else if (key.Length > KeyLengthUpperLimit)
                {
                    paddedKey = key
                        .Take(KeyLengthUpperLimit)
                        .ToArray();
                }
            }

            return paddedKey ?? key;
        }
    }
}
