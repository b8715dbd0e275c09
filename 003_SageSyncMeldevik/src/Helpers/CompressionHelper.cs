using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ionic.Zlib;
using System.IO;

namespace Sage.Sync.Meldevik.Helpers
{
    /// <summary>
    /// Turns payload text into the wire form and back: text is zlib-deflated, prefixed with its
    /// original length and a colon, then base64 encoded. The payload text is encoded with
    /// PayloadEncoding, so both ends must agree on it; the compressed bytes are carried as
    /// iso-8859-1 text, one character per byte.
    /// </summary>
    internal class CompressionHelper
    {
        #region Ctor
        
        /// <summary>
        /// Creates an instance of CompressionHelper.
        /// </summary>
        /// <param name="payloadEncoding">Encoding to use for payload compression.</param>
        public CompressionHelper(Encoding payloadEncoding)
        {
            // Every conversion goes through PayloadEncoding, so a null encoding would only fail
            // later inside Compress or Decompress.
            if (payloadEncoding == null)
            {
                throw new ArgumentNullException("payloadEncoding");
            }
            PayloadEncoding = payloadEncoding;
        }

        #endregion
        #region Properties

        private static readonly Encoding CompressedEncoding = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Gets the encoding used for compression and decompression of payload data.
        /// </summary>
        public Encoding PayloadEncoding { get; private set; }

        #endregion
        #region Compression

        /// <summary>
        /// Compress and base64 encode a string value.
        /// </summary>
        /// <param name="strIn">String to compress and encode.</param>
        /// <returns>A base64 encoded string of the deflated string value.</returns>
        public string Compress(string strIn)
        {
            // Null or empty input gives an empty string rather than an exception, so an empty
            // payload travels as an empty string.
            string result = string.Empty;
            if (!string.IsNullOrEmpty(strIn))
            {
                string deflatedString = DeflateStream(strIn);

                // DeflateStream swallows its own exceptions and returns empty on failure, so an
                // empty result is the only failure signal here.
                if (deflatedString.Length > 0)
                {
                    string encodedString = Base64Encode(deflatedString);

                    if (encodedString.Length > 0)
                    {
                        result = encodedString;
                    }
                    else
                    {
                        throw new SystemException("Failed to base64 encode");
                    }
                }
                else
                {
                    throw new SystemException("Data compression failed");
                }
            }
            return result;
        }

        /// <summary>
        /// Decode and decompress a base64 encoded string.
        /// </summary>
        /// <param name="strIn">Base64 string to decode and decompress.</param>
        /// <returns>A decoded and Inflated string value.</returns>
        public string Decompress(string strIn)
        {
            // Null or empty input returns empty, matching Compress, so an empty payload
            // round-trips without error.
            string result = string.Empty;
            if (!string.IsNullOrEmpty(strIn))
            {
                string decodedString = Base64Decode(strIn);
                // Base64Decode throws FormatException on malformed base64 before this check is
                // reached.
                if (decodedString.Length > 0)
                {
                    result = InflateStream(decodedString);
                    // InflateStream returns empty on any failure, including a missing length
                    // prefix, so empty output is treated as an error. A payload that really
                    // inflates to an empty string would fail here too.
                    if (result.Length == 0)
                    {
                        throw new SystemException("Data decompression failed");
                    }
                }
                else 
                {
                    throw new SystemException("Failed to decode data");
                }
            }
            return result;
        }

        #endregion
        #region Private Functions

        /// <summary>
        /// Decompress deflated data
        /// </summary>
        private string InflateStream(string strCompressed)
        {
            string result = string.Empty;
            try
            {
                // get original length
                int indexOfSeparator = strCompressed.IndexOf(":");
                // Without the "length:" prefix the data is not in the format DeflateStream
                // produces, so it is rejected as a failure.
                if (indexOfSeparator < 0)
                {
                    return string.Empty;
                }

                // The prefix is a character count, not a byte count. For example, "5:..." keeps
                // the first 5 characters of the inflated text.
                int originalLength = Convert.ToInt32(strCompressed.Substring(0, indexOfSeparator));
                strCompressed = strCompressed.Substring(indexOfSeparator + 1);
                using (var compressedStream = new MemoryStream(CompressedEncoding.GetBytes(strCompressed)))
                using (var outputStream = new MemoryStream())
                {
                    // leaveOpen is true so outputStream is still readable after the decompressor
                    // is disposed. Disposing it flushes the last inflated bytes, so the read must
                    // come after this block.
                    using (var decompressor = new ZlibStream(outputStream, CompressionMode.Decompress, true))
                    {
                        compressedStream.CopyTo(decompressor);
                    }
                    // Substring throws if the inflated text is shorter than the prefix; the catch
                    // below turns that into an empty result.
                    result = MemoryStreamToString(outputStream).Substring(0, originalLength);
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Output layout: original character count, a colon, then the compressed bytes as
        /// iso-8859-1 text. For example, "hello" becomes "5:" followed by that text.
        /// </summary>
        private string DeflateStream(string strIn)
        {
            string result = string.Empty;
            try
            {
                using (MemoryStream outputStream = new MemoryStream())
                {
                    // leaveOpen is true and the compressor is disposed before outputStream is
                    // read, so the zlib trailer is written before ToArray.
                    using (ZlibStream compressorStream = new ZlibStream(outputStream, CompressionMode.Compress, CompressionLevel.Default, true))
                    using (var inputStream = StringToMemoryStream(strIn))
                    {
                        inputStream.CopyTo(compressorStream);
                    }
                    result = CompressedEncoding.GetString(outputStream.ToArray());
                }
                if (string.IsNullOrWhiteSpace(result))
                {
                    return string.Empty;
                }
                else
                {
                    // Records the character length so InflateStream can trim anything beyond the
                    // original text.
                    int origlength = strIn.Length;
                    result = Convert.ToString(origlength) + ":" + result;
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Encode string in base64.
        /// </summary>
        /// <param name="strIn">String to encode in base64.</param>
        /// <returns></returns>
        private string Base64Encode(string strIn)
        {
            var bytes = CompressedEncoding.GetBytes(strIn);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Decode base64 encoded string.
        /// </summary>
        /// <param name="base64In">Base64 encoded string to decode.</param>
        /// <returns></returns>
        private string Base64Decode(string base64In)
        {
            var bytes = Convert.FromBase64String(base64In);
            return CompressedEncoding.GetString(bytes);
        }

        /// <summary>
        /// Convert a string to a correctly encoded MemoryStream
        /// </summary>
        private MemoryStream StringToMemoryStream(string s)
        {
            return new MemoryStream(PayloadEncoding.GetBytes(s));
        }

        /// <summary>
        /// Convert a memory stream to a correctly encoded string
        /// </summary>
        private string MemoryStreamToString(MemoryStream ms)
        {
            var bytes = ms.ToArray();
            var str = PayloadEncoding.GetString(bytes);
            // Trailing NUL characters are removed; the length prefix is what limits the inflated
            // text.
            return str.TrimEnd('\0');
        }

        #endregion
    }
}
