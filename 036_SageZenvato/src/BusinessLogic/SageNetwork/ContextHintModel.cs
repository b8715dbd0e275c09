using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.BusinessLogic.SageNetwork
{
    /// <summary>
    /// The context hint applies a Base32 encoding to the JSON structure.
    /// </summary>
    public class ContextHintModel
    {
        /// <summary>
        /// Index is the 5-bit chunk value, so any value 0 to 31 maps to exactly one character.
        /// </summary>
        private const string Base32Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        private static string Base32Encode(string value)
        {
            // Null and empty input both throw ArgumentNullException.
            if (string.IsNullOrEmpty(value)) throw new ArgumentNullException(nameof(value));

            // Create the buffer to perform the conversion
            var bitsBuilder = new System.Text.StringBuilder();
            // Only the final chunk can be shorter than 5 bits, so this ends up holding that
            // chunk's padding only.
            var paddingBits = 0;

            // Copy contents of string to the bit string
            foreach (char c in value)
            {
                // Convert character to 8 bit binary value.
                var s = Convert.ToString(c, 2).PadLeft(8, '0');

                // Concatenate to the bit string
                bitsBuilder.Append(s);
            }

            // Each char takes 8 bits. For example, "Hi" gives 16 bits, read as chunks of 5, 5, 5
            // and 1.
            var bitChars = bitsBuilder.ToString();

            // Create str to store Base32 encoded value
            var base32 = string.Empty;

            // Traverse the bit string in chunks of five.
            for (var i = 0; i < bitChars.Length; i += 5)
            {
                // chunk will contain the sub-string that needs to be converted.
                var chunk = bitChars.Substring(i, Math.Min(5, bitChars.Length - i));

                // Take all the padding bits.
                // This is required when our bit stream is not a multiple of 5
                if (chunk.Length < 5)
                {
                    // A last chunk of "1" becomes "10000", so 4 zero bits are added.
                    paddingBits = 5 - chunk.Length;
                    chunk = chunk + new string('0', paddingBits);
                }

                // Obtain the equivalent character stored at the converted integer.
                var intVal = Convert.ToInt32(chunk, 2);
                base32 += Base32Chars[intVal];
            }

            // Insert '=' into the result if there are paddingBits left.
            // "=" is also known as Filler for Base32 encoding.
            if (paddingBits > 0)
            {
                // One '=' is added for each padding bit. For example, "Hi" encodes to "JBUQ====".
                base32 = base32 + new string('=', paddingBits);
            }

            return base32;
        }

        /// <summary>
        /// RoleIds starts non-null, so an unset model serialises an empty array rather than null.
        /// </summary>
        public ContextHintModel()
        {
            RoleIds = new List<String>();
        }

        // Allow to test the conversions between hint and model
        public override string ToString() => Base32Encode(JsonConvert.SerializeObject(this))?.Replace("=", "~") ?? string.Empty;

        /// <summary>
        /// Null values are still written. On deserialisation, [JsonRequired] makes Json.NET reject
        /// a hint that lacks a property or holds null for it. Property order sets the JSON order,
        /// and so the encoded hint.
        /// </summary>
        [JsonProperty("BusinessId", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public string BusinessId { get; set; }

        [JsonProperty("TenantId", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public string TenantId { get; set; }

        [JsonProperty("RoleIds", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public List<string> RoleIds { get; set; }

        [JsonProperty("OwnerEmailHint", NullValueHandling = NullValueHandling.Include)]
        [JsonRequired]
        public string OwnerEmailHint { get; set; }
    }
}
