using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Bitset for tracking which accounting periods have been implicitly or explicitly closed.
    /// </summary>
    [Serializable]
    public class PeriodSetData : BitSetData, ICloneable
    {
        /// <summary>
        /// Number of bits in the bit set.
        /// </summary>
        public const int NUMBER_OF_BITS = 42;
        /// <summary>
        /// Constructor in case there is not an array of bytes already allocated and available.
        /// </summary>
        public PeriodSetData()
            : base(NUMBER_OF_BITS)
        {
        }

        /// <summary>
        /// Constructor in case this bitset is dealing with Zenvato bit information which has
        /// a byte array that is already allocated and initialized for this data.
        /// </summary>
        /// <param name="bytes">Pre-allocated byte array containing the desired bit values.</param>
        public PeriodSetData(byte[] bytes)
            : base(NUMBER_OF_BITS, bytes)
        {
        }

        ///<summary>
        /// Creates a copy of the current instance and associated data.
        /// </summary>
        ///<returns>A new instance of this class with the same property values as the current instance.</returns>
        public override object Clone()
        {
            // The byte array is cloned before it is wrapped, so the copy and the original never
            // share storage and setting a bit on one does not show in the other. The copy goes
            // through the byte-array constructor, so it keeps the same NUMBER_OF_BITS of 42 as
            // this instance.
            return new PeriodSetData((byte[])Bits.Clone());
        }
    }
}
