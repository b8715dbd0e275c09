/*
 * Holds one report filter value as a raw byte array and gives it value equality, so two instances
 * with the same bytes compare equal and hash alike. The array can be passed in, converted to and
 * from byte[], or read and replaced through Value; none of these paths copy it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Sage.Zenvato.DataAccess
{
    // Adding [Serializable] attribute since we will pass Data transfer objects across boundaries such as between comm. and view
    [Serializable()]
    public class ReportFilterValueData
    {

        private const int MAX_VALUE_SIZE = 121; //Value Reserved up to 120 bytes and a terminating null character
        private byte[] m_value;

        /// <summary>
        /// Starts with a zero-filled buffer of MAX_VALUE_SIZE bytes.
        /// </summary>
        public ReportFilterValueData()
        {
            m_value = new byte[MAX_VALUE_SIZE];
        }

        /// <summary>
        /// Keeps the caller's array reference as is, so later writes to that array show through
        /// this object.
        /// </summary>
        public ReportFilterValueData(byte[] value)
        {
            m_value = value;
        }

        /// <summary>
        /// Shares the other object's array rather than duplicating it, so both instances see each
        /// other's byte changes.
        /// </summary>
        public ReportFilterValueData(ReportFilterValueData obj)
        {
            m_value = obj.m_value;
        }

        public static explicit operator byte[](ReportFilterValueData obj)
        {
            return obj.m_value;
        }

        public static implicit operator ReportFilterValueData(byte[] value)
        {
            return new ReportFilterValueData(value);
        }

        public byte[] Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        #region Object Overrides
        /// <summary>
        /// Same reference or same array counts as equal. Otherwise both arrays must be non-null, of
        /// equal length and match byte by byte, so {1,2} and {1,2} in separate arrays are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true; //if identity then must be equal
            }
            ReportFilterValueData rhsObj = obj as ReportFilterValueData;
            if (rhsObj == null)
            {
                return false;
            }
            if (this.m_value == rhsObj.m_value)
            {
                return true;
            }
            if (this.m_value == null || rhsObj.m_value == null)
            {
                return false;
            }
            if (m_value.Length != rhsObj.m_value.Length)
            {
                return false;
            }
            for (int i = 0; i < m_value.Length; i++)
            {
                if (m_value[i] != rhsObj.m_value[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds up the byte values, so {1,2,3} hashes to 6. Arrays that Equals treats as equal
        /// always give the same sum, which keeps hashing consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int sum = 0;
            for (int i = 0; i < m_value.Length; i++)
            {
                sum += m_value[i];
            }
            return sum;
        }
        #endregion


        #region ICloneable Members

        /// <summary>
        /// The clone wraps the same array reference through the byte[] constructor.
        /// </summary>
        public object Clone()
        {
            return new ReportFilterValueData(this.m_value);
        }

        #endregion
    }
}
