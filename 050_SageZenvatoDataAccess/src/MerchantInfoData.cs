using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This type holds the public and private merchant
	/// data that is stored in the database including a
	/// Kms key ID, identifier length and key length
	/// </summary>
    [Serializable]
    public sealed class MerchantInfoData : ICloneable
	{
        /// <summary>
        /// Default constructor that initializes everything to 0/null
        /// </summary>
        public MerchantInfoData() : this( 0, 0, null , 0, null ) { }

        // value initialized to -1. For any database column where kmsKeyId == -1, no data is present
        private int m_kmsKeyId = -1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="kmsKeyID">Key Id from which version of the encryption key was used for database column encryption</param>
        /// <param name="idLength">length of the merchant id</param>
        /// <param name="id">merchant id</param>
        /// <param name="keyLength">length of the encryption key</param>
        /// <param name="key">encryption key</param>
        public MerchantInfoData( int kmsKeyID, byte idLength, byte[] id, byte keyLength, byte[] key ) 
		{
			// The ID and key are copied only up to their stated lengths, so later changes to the
			// caller's arrays do not reach this object.
			m_kmsKeyId = kmsKeyID;
			m_idLength = idLength;
            // A zero length or a null or empty array stores null, and the constructor relies on
            // this for equality checks.
            m_id = CloneByteArray(id, m_idLength);

			m_keyLength = keyLength;
			m_key = CloneByteArray(key, m_keyLength);
		}

    #region Properties

		/// <summary>
		/// The key id
		/// </summary>
		public int KmsKeyId
		{
			// -1 means no data is present. The parameterless constructor sets 0, not -1.
			get { return m_kmsKeyId; }
			set { m_kmsKeyId = value; }
		}

        /// <summary>
		/// Merchant Id length
		/// </summary>
		public byte IdLength
		{
			get { return m_idLength; }
			set { m_idLength = value; }
		}

		/// <summary>
		/// Merchant Id
		/// </summary>
		public byte[] Id
		{
			// The setter stores the given reference without copying and does not update IdLength.
			// SetId keeps the two in step.
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// encryption key length
		/// </summary>
		public byte KeyLength
		{
			get { return m_keyLength; }
			set { m_keyLength = value; }
		}

		/// <summary>
		/// encryption key
		/// </summary>
		public byte[] Key
		{
			get { return m_key; }
			set { m_key = value; }
		}

    #endregion


    #region ICloneable Members

        /// <summary>
        /// Clone the object
        /// </summary>
        /// <returns>Returns a clone of the object on which it is called</returns>
        public object Clone()
        {
            // Clone runs through the constructor, so the clone gets its own arrays cut to
            // m_idLength and m_keyLength.
            return new MerchantInfoData(m_kmsKeyId, m_idLength, m_id, m_keyLength, m_key);  
        }

    #endregion
        
        /// <summary>
        /// Allows safe update of byte[] + length values
        /// </summary>
        /// <param name="newId"></param>
        public void SetId( byte[] newId )
        {
            // A null newId throws NullReferenceException here, after Id has already been replaced.
            Id = newId;
            // The unchecked byte cast wraps lengths above 255. For example, a 300-byte array
            // records a length of 44, and a later FixDataLength or Clone cuts it to 44 bytes.
            IdLength = (byte)newId.Length;
        }

        /// <summary>
        /// Allows safe update of byte[] + length values
        /// </summary>
        /// <param name="newKey"></param>
        public void SetKey( byte[] newKey )
        {
            Key = newKey;
            // The same byte cast wraps here. The new array is kept by reference, not copied.
            KeyLength = (byte)newKey.Length;
        }

        /// <summary>
        /// Ensure that the lengths of m_id/m_key match
        /// the length specified as m_idLength/m_keyLength.
        /// This method will rarely need to be used - it
        /// is provided for testing purposes.  See SetId(id) 
        /// and SetKey(key) for the recommended outward-facing interface.
        /// 
        /// This method takes advantage of the fact that this class always 
        /// makes a clone of any data member sent to the constructor.
        /// </summary>
        public void FixDataLength()
        {
            // This only shortens an array. An array shorter than its stated length is left as it
            // is.
            if ( ( m_id != null ) &&  ( m_id.Length > m_idLength ) )
            {
                m_id = CloneByteArray(m_id, m_idLength);
            }
            if ((m_key != null) && (m_key.Length > m_keyLength))
            {
                m_key = CloneByteArray(m_key, m_keyLength);
            }
        }
        #region Object Overrides
        
        public override int GetHashCode()
        {
            // The hash uses only the key ID and the two lengths, not the bytes. For example, ID 5
            // with lengths 16 and 32 gives 5 ^ 4096 ^ 2097152 = 2101253. Changing these properties
            // while the object is in a hash set changes its bucket.
            return m_kmsKeyId ^ (m_idLength << 8) ^ (m_keyLength << 16);
        }

        public override bool Equals(object obj)
        {
            MerchantInfoData other = obj as MerchantInfoData;
            if (obj == null || other == null) return false;
            // Equals changes both objects by trimming their arrays, so comparing has side effects
            // on this object and on the argument.
            FixDataLength();
            other.FixDataLength();
            return
                m_kmsKeyId == other.KmsKeyId &&
                ByteArraysEqual(m_idLength, m_id, other.IdLength, other.Id) &&
                ByteArraysEqual(m_keyLength, m_key, other.KeyLength, other.Key);
        }
 
        private bool ByteArraysEqual(byte leftLength, byte[] left, byte rightLength, byte[] right)
        {
            // Constructor assures that array will always be null if length is zero.
            if (leftLength == 0 && rightLength == 0)
            {
                // Two zero lengths count as equal whatever the arrays hold.
                return true;
            }
            
            // If lengths don't match, the arrays differ
            if (leftLength != rightLength)
            {
                return false;
            }

            if (left == null || right == null)
            {
                // With equal non-zero lengths, one null and one non-null array are unequal.
                return left == null && right == null;
            }

            // Array lengths are compared separately because FixDataLength never lengthens a short
            // array.
            if (left.Length != right.Length)
            {
                return false;
            }

            for (int i = 0; i < left.Length; i++)
            {
                if (left[i] != right[i])
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Private Helpers

        // Return a clone of the array with length set to the value arrayLength
        // rather than blindly using the value in src.Length.  This allows clients
        // to embed extra data in m_id or m_key but treat their length as if they
        // are smaller.
        private byte[] CloneByteArray(byte[] src, byte arrayLength)
        {
            // A null result also stands for empty data. No empty array is ever created here.
            if (arrayLength == 0 || src == null || src.Length == 0)
            {
                return null;
            }

            // Otherwise clone it
            byte[] newArray = new byte[arrayLength];
            // If src holds fewer than arrayLength bytes, only the available bytes are copied.
            Array.Copy(src, newArray, Math.Min(src.Length, arrayLength));
            return newArray;
        }

        #endregion

        #region Data Members

        // if ( src.Length < m_idLength ) then only that portion of the array will be copied or cloned.
        // if ( src.Length > m_idLength ) then src will be cloned but will have a length of m_idLength.
        // when using the methods SetId/SetKey, this behavior will be transparent to the client.
        private byte m_idLength;
		private byte[] m_id;

        private byte m_keyLength;
		private byte[] m_key;

        /// <summary>
        /// This shared instance has length 0, so its contents cannot be changed. Passing it to the
        /// constructor stores null.
        /// </summary>
        public static readonly byte[] EmptyData = new byte[0];

        #endregion
	
	}
}
