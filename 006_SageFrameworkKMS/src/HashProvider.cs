namespace Sage.Framework.KMS 
{
	using System.Security.Cryptography;
	using System.Text;

	public sealed class HashProvider
	{
		/// <summary>
		/// Every hash in this class is SHA-512, giving 64 byte digests.
		/// </summary>
		internal static HashAlgorithm NewProvider()
		{
			return new SHA512Managed();
		}

		/// <summary>
		/// Copies src into dest from startIndex, silently truncating whatever would run past the
		/// end of dest.
		/// </summary>
		private static void CopyArray(byte[] src, byte[] dest, int startIndex)
		{
            //If the source array is empty, don't try to copy it'
            //  also do not copy if we are over bounds of the destination array
            if (src == null || startIndex >= dest.Length)
            {
                return;
            }

            int endIndex = src.Length;

            //we need to adjust so we don't copy off of the end of the dest array
            //  this is the edge case where one byte array is 64 bytes in length
            //  and her count is within that length, but the other array causes a buffer overflow.
            if (startIndex + src.Length > dest.Length)
            {
                // Example: dest of 64 bytes, startIndex 60 and src of 10 bytes copies only 4
                // bytes.
                endIndex = dest.Length - startIndex;
            }

            int i = 0;
			while(i < endIndex)
			{
				dest[i + startIndex] = src[i];
				i++;
			}
		}

		/// <summary>
		/// Builds a buffer of exactly maxLength holding src1 followed by src2, padded with zeros or
		/// truncated to fit.
		/// </summary>
		private static byte[] CombineArray(byte[] src1, byte[] src2, int maxLength)
		{
			byte[] result;
			int appendIndex;

            result = new byte[maxLength];
            if (src1 != null)
            {
                CopyArray(src1, result, 0);
            }

            if (src2 != null)
            {
                // Dereferences src1, so a null src1 with a non-null src2 throws
                // NullReferenceException.
                appendIndex = src1.Length;
                CopyArray(src2, result, appendIndex);
            }

			return result;
		}

		/// <summary>
		/// Hashes src1 and src2 joined, then sizes the digest to maxLength; a maxLength of 0 hashes
		/// an empty buffer and returns the full 64 bytes.
		/// </summary>
		public static byte[] CreateHash(byte[] src1, byte[] src2, int maxLength)
		{
			byte[] result = null;
            byte[] truncatedResult;

			using (HashAlgorithm theProvider = NewProvider())
			{
				byte[] toHash = CombineArray(src1, src2, maxLength);

				result = theProvider.ComputeHash(toHash);
                                
                //check to see if the returned result is of the calling length
                if (maxLength == 0 || result.Length == maxLength)
                {
                    return result;
                }

                //if not, then return the proper size
                truncatedResult = new byte[maxLength];
                // When maxLength exceeds 64 the remaining bytes stay zero; for example, 100 gives
                // 64 hash bytes followed by 36 zeros.
                for (int i = 0; i < maxLength && i < result.Length; ++i)
                {
                    truncatedResult[i] = result[i];
                }

                return truncatedResult;
			}
		}

        /// <summary>
        /// Output length equals the combined input length; a 16 byte key and a 16 byte IV give a 32
        /// byte check value. Both arguments must be non-null.
        /// </summary>
        public static byte[] CreateHash(byte[] src1, byte[] src2)
        {
            return CreateHash(src1, src2, src1.Length + src2.Length);
        }

        public static byte[] CreateHash(byte[] src)
		{
			byte[] result;
			using (HashAlgorithm theProvider = NewProvider())
			{
				result = theProvider.ComputeHash(src);	
			}
			return result;
		}

		public static byte[] CreateHash(string src)
		{
			byte[] src_bytes = Encoding.UTF8.GetBytes(src);
			return CreateHash(src_bytes);
		}

		/// <summary>
		/// Compares only the first a.Length bytes, so a longer b can still match, and a shorter b
		/// throws IndexOutOfRangeException.
		/// </summary>
		public static bool CompareHashes(byte[] a, byte[] b)
		{
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != b[i])
					return false;
			}
			return true;
		}

        /// <summary>
        /// Recomputes the key and IV hash, which must match the CreateHash(src1, src2) call used in
        /// KeyData.FillDefaults.
        /// </summary>
        internal static bool VerifyHash(byte[] src1, byte[] src2, byte[] checkValue)
        {
            byte[] valueToCheck;

            using (HashAlgorithm theProvider = NewProvider())
            {
                valueToCheck = CreateHash(src1, src2);
                theProvider.Clear();

                return CompareHashes(valueToCheck, checkValue);
            }
        }
	}
}
