using System;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using System.Collections.Concurrent;
using static Sage.DALRONO.RALNONO.Framework.Common.Helpers;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// holds the bitset data class
    /// </summary>
    [Serializable]
    public abstract class BitSetData : ICloneable
    {
        //For robustness's sake we want the number of bytes allocated
        //to match the number of bits in the bitSet. We could do this
        //by rounding the number of bits up to the nearest byte and
        //then allocating the array, but it is basically a mod operation
        //on the size designated in numOfBits

        int m_numOfBits;
        int m_numOfBytes;

        /// <summary>
        /// declaration for the BIT status
        /// </summary>
        private byte[] m_bits;

        /// <summary>
        /// creates a clone of the BITSetData object
        /// </summary>
        /// <returns></returns>
        public abstract object Clone();

        /// <summary>
        /// The contructor for the BitsetData for the default values on number of bits
        /// </summary>
        /// <param name="numOfBits"></param>
        public BitSetData(int numOfBits)
        {
            m_numOfBits = numOfBits;
            // Rounds the bit count up to whole bytes: 10 bits give (9/8)+1 = 2 bytes, 16 give 2,
            // 17 give 3. Because integer division truncates toward zero, 0 bits still give 1 byte.
            m_numOfBytes = ((m_numOfBits-1)/8) +1;
            m_bits = new byte[m_numOfBytes];
        }
        /// <summary>
        /// constructor for the bitSetdata that takes the number of bits as well as the initial bytes
        /// </summary>
        /// <param name="numOfBits"></param>
        /// <param name="bytes"></param>
        public BitSetData(int numOfBits, byte[] bytes): this(numOfBits)
        {
            int bytesLen = (bytes == null) ? 0 : bytes.Length;
            if (bytes != null && bytes.Length == m_numOfBytes)
            {
                // An array of exactly the right length is kept by reference, so the caller and
                // this set share and change the same bytes.
                m_bits = bytes;
            }
            else
            {
                // Any other length gets a fresh array. Leading bytes are copied, extra input bytes
                // are dropped, and a short or null input is padded with zeros.
                m_bits = new byte[m_numOfBytes];
                for (int i = 0; i < m_bits.Length; i++)
                {
                    if (i < bytesLen)
                        m_bits[i] = bytes[i];
                    else
                        m_bits[i] = 0x0;
                }
            }
        }

        /// <summary>
        /// THis property stores the bits at a certain position
        /// </summary>
        public bool this[int index]
        {
            //Given an index from 0 to #ofBits-1, returns corresponding bit.            
            get
            {
                // Bit n lives in byte n/8 at position n%8, least significant bit first. For
                // example, index 10 maps to byte 1 with mask 0x04.
                int byteLoc     = index / 8;
                int loc         = index % 8;
                byte mask       = (byte)((1 << loc));
                return ((m_bits[byteLoc] & mask) != 0x0);
            }
            //Given an index from 0 to #ofBits-1, sets corresponding bit.
            set
            {
                // Only the array bounds limit index here, so unused bits in the last byte can be
                // written, and a negative or too-large byte position throws.
                int byteLoc     = index / 8;
                int loc         = index % 8;
                byte mask       = (byte)(1 << loc);

                if (value)
                    m_bits[byteLoc] |= mask;    //Byte Or
                else
                    m_bits[byteLoc] &= (byte)~mask;
            }
        }

        /// <summary>
        /// This property holds the underlying bytes of the bits
        /// </summary>
        public byte[] Bits
        {
            //Returns the underlying machine representation of the bits.
            get
            {
                return this.m_bits;
            }
            set
            {
                // Replaces the storage wholesale. NumberOfBits and the byte count used by ClearAll
                // and SetAll stay as set in the constructor.
                this.m_bits = value;
            }
        }

        /// <summary>
        /// This property returns the number of bits in the set
        /// </summary>
        public int NumberOfBits
        {
            get
            {
                return m_numOfBits;
            }
        }

        /// <summary>
        /// This method checks whether the index lies within the range of bits.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsIndexValid(int index)
        {
            return ((index >= 0) && (index < m_numOfBits));
        }

        #region Override Methods

        /// <summary>
        /// Compares the bits with those of another bit set
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Reference check first, so comparing a set with itself skips the byte loop.
            if (this == obj)
            {
                return true;
            }
            BitSetData bsd = obj as BitSetData;
            if (bsd == null)
            {
                return false;
            }
            //Check each byte of the bit mask 
            if (this.m_bits.Length != bsd.m_bits.Length) 
            {
                return false;
            }
            // Equal byte lengths can still hold different bit counts, for example 9 and 16 bits,
            // so both lengths must match.
            if (this.NumberOfBits != bsd.NumberOfBits)
            {
                return false;
            }
            bool result = true;
            // Stops at the first differing byte. Unused high bits in the last byte take part in
            // the comparison.
            for (int i = 0; result && i < m_bits.Length; i++)
            {
                result = (this.m_bits[i] == bsd.m_bits[i]);
            }
            return result;
        }

        /// <summary>
        /// This method clears all bits
        /// </summary>
        public void ClearAll()
        {
            for (int i = 0; i < m_numOfBytes; i++)
            {
                m_bits[i] = 0x0;
            }
        }

        /// <summary>
        /// This method sets all bits
        /// </summary>
        public void SetAll()
        {
            for (int i = 0; i < m_numOfBytes; i++)
            {
                // Also sets the unused bits in the last byte. A set filled this way can therefore
                // compare unequal to one whose bits were all set one at a time.
                m_bits[i] = 0xFF;
            }
        }
        /// <summary>
        /// Returns the hash code of the underlying byte array
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            int hash = 0;
            if (this.m_bits != null)
            {
                // Hashes the byte contents, so sets that compare equal hash alike.
                unchecked
                {
                    foreach (byte b in this.m_bits)
                    {
                        hash = hash * 31 + b;
                    }
                }
            }
            return hash;
        }
        #endregion

    }
}
