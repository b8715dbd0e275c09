/*
 * Holds a state and locality pair as a serializable value with equality over both strings and
 * cloning.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    [Serializable]
    public class ResidenceCodeData : ICloneable
    {
        private string m_state;
        private string m_locality;

        /// <summary>
        /// Starts both fields as empty strings rather than null.
        /// </summary>
        public ResidenceCodeData() : this(String.Empty, String.Empty)
        {
        }

        public ResidenceCodeData(string state, string locality)
        {
            m_state = state;
            m_locality = locality;
        }

        public string State
        {
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;
            }
        }

        public string Locality
        {
            get
            {
                return m_locality;
            }
            set
            {
                m_locality = value;
            }
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            ResidenceCodeData p = obj as ResidenceCodeData;

            if (p == null)
                return false;

            return (m_state == p.m_state && m_locality == p.m_locality);
        }

        public override int GetHashCode()
        {
            // Concatenating the two strings makes ("AB","C") and ("A","BC") hash alike, although
            // Equals still tells them apart. A null field concatenates as empty, so this never
            // throws.
            return (m_state + m_locality).GetHashCode();
        }

        #region ICloneable Members

        public object Clone()
        {
            return new ResidenceCodeData(m_state, m_locality);
        }

        #endregion
    }
}
