using System;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// This is handy for comparing multiple values with one.  You can even make a collection type
    /// of such pairs.
    /// </summary>
    public struct ValuePair
    {
        /// <summary>
        /// Copy constructor; the two values are copied as references, not cloned.
        /// </summary>
        public ValuePair(ValuePair other)
        {
            m_first = other.m_first;
            m_second = other.m_second;
        }

        /// <summary>
        /// Both values null; equal to any pair built from two nulls.
        /// </summary>
        public static readonly ValuePair Empty = new ValuePair(null, null);

        /// <summary>
        /// The constructor.
        /// </summary>
        public ValuePair(object first, object second)
        {
            m_first = first;
            m_second = second;
        }

        /// <summary>
        /// The first item in the sequence
        /// </summary>
        public object First
        {
            get { return m_first; }
            // Changing a value after the pair is used as a key changes its hash, so it can no
            // longer be found in a hash table.
            set { m_first = value; }
        }

        /// <summary>
        /// The second of two ordered sequence items
        /// </summary>
        public object Second
        {
            get { return m_second; }
            set { m_second = value; }
        }

        private object m_first, m_second;

        /// <summary>
        /// Determines if the other value pair is equal to this value pair
        /// </summary>
        /// <param name="obj">An object to compare</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is ValuePair))
                return false;
            ValuePair vp = (ValuePair)obj;

            // object.Equals handles nulls, so two null values compare equal.
            return object.Equals(m_first, vp.m_first) && object.Equals(m_second, vp.m_second);
        }

        /// <summary>
        /// The calculated hash code for the value pair
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            // XOR makes the hash order-independent: (a, b) and (b, a) hash the same, and (x, x)
            // hashes to 0.
            int retVal = 0;

            if (null != m_first)
                retVal ^= m_first.GetHashCode();

            if (null != m_second)
                retVal ^= m_second.GetHashCode();

            return retVal;
        }
    }
}
