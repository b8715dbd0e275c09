/*
 * Describes one account segment by name, length and separator, with value equality and a Clone
 * that copies. Equals compares all three fields, while GetHashCode uses only the name, so objects
 * that are equal always hash alike.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    [Serializable()]
    public class AccountSegmentData : Object, ICloneable
    {
        public AccountSegmentData() :
            base()
        {
        }

        /// <summary>
        /// Stores the values as given; no field is checked for null or range.
        /// </summary>
        public AccountSegmentData(String name, int length, String separator) :
            base()
        {
            m_name = name;
            m_length = length;
            m_separator = separator;
        }

        private int m_length;
        public int Length
        {
            set
            {
                m_length = value;
            }
            get
            {
                return m_length;
            }
        }

        private String m_name;
        public String Name
        {
            set
            {
                m_name = value;
            }
            get
            {
                return m_name;
            }
        }

        private String m_separator;
        public String Separator
        {
            set
            {
                m_separator = value;
            }
            get
            {
                return m_separator;
            }
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            AccountSegmentData theOther = obj as AccountSegmentData;
            if (theOther == null)
            {
                return false;
            }
            // String == compares by value, and two null names or two null separators count as
            // equal.
            return this.m_name == theOther.m_name
                    && this.m_length == theOther.m_length
                    && this.m_separator == theOther.m_separator;
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0. Length and separator are left out, which keeps the hash
            // consistent because they only narrow equality.
            int hashCode = 0;
            if (m_name != null)
            {
                hashCode = m_name.GetHashCode();
            }
            return hashCode;
        }

        public Object Clone()
        {
            // Strings are immutable, so passing the same references gives a fully independent
            // copy.
            return new AccountSegmentData(m_name, m_length, m_separator);
        }
    }
}
