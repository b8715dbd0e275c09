/*
 * Wraps the .NET cryptography classes. A shared random generator supplies random bytes, CreateHash
 * returns SHA-512, and Rijndael encryption and decryption use the caller's key and IV with
 * RijndaelManaged's default mode and padding. IVBlockSize and KeySize report the byte sizes
 * callers need when preparing those arguments.
 */
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Sage.Framework.EFT
{
  class Cryptography
  {
	  public Cryptography() 
    {
	  }

    /// <summary>
    /// A single static generator serves every call.
    /// </summary>
    static private RNGCryptoServiceProvider m_rng = new RNGCryptoServiceProvider();

    /// <summary>
    /// Generate some random bytes
    /// </summary>
    public static byte[] GenerateRandomBytes(int length)
    {
      byte[] bytes = new byte[length];

      m_rng.GetBytes(bytes);
      return bytes;
    }

    /// <summary>
    /// Create a hash
    /// </summary>
    public static HashAlgorithm CreateHash()
    {
      return new SHA512Managed();
    }

    /// <summary>
    /// Encrypt some data using Rijndael
    /// </summary>
    public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
    {
      RijndaelManaged crypt = new RijndaelManaged();
      MemoryStream mem = new MemoryStream();
      CryptoStream stream = new CryptoStream(mem, crypt.CreateEncryptor(key, iv), CryptoStreamMode.Write);

      foreach (byte b in data)
      {
        stream.WriteByte(b);
      }
      // Closing the CryptoStream flushes the final padded block; MemoryStream.ToArray still
      // returns the buffer after Close.
      stream.Close();
      mem.Close();
      
      return mem.ToArray();
    }

    /// <summary>
    /// Decrypt some data using Rijndael
    /// </summary>
    public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
    {
      RijndaelManaged crypt = new RijndaelManaged();
      MemoryStream mem = new MemoryStream(data);
      CryptoStream stream = new CryptoStream(mem, crypt.CreateDecryptor(key, iv), CryptoStreamMode.Read);
      List<byte> listBytes = new List<byte>();
      int value = stream.ReadByte();

      // ReadByte returns -1 at the end of the decrypted data.
      while (value != -1)
      {
        listBytes.Add((byte)value);
        value = stream.ReadByte();
      }
      stream.Close();
      mem.Close();
      return listBytes.ToArray();
    }

    /// <summary>
    /// Size of the IV block
    /// </summary>
    public static int IVBlockSize
    {
      get
      {
        RijndaelManaged rm = new RijndaelManaged();

        // BlockSize is in bits; the default 128 gives 16 bytes.
        return (rm.BlockSize / 8);
      }
    }

    /// <summary>
    /// Size of the key block
    /// </summary>
    public static int KeySize
    {
      get
      {
        RijndaelManaged rm = new RijndaelManaged();

        // Fixed at 16 bytes, that is a 128-bit key.
        return (16);
      }
    }
  }
}
