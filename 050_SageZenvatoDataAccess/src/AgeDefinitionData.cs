/*
 * Holds one aging column, a label and a day count, with value equality and a Clone that copies;
 * APDefaultsDHO creates four of these by default.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    [Serializable()]
    public class AgeDefinitionData : ICloneable
    {
        private string m_label;
        /// <summary>
        /// UInt16, so the day count ranges from 0 to 65535.
        /// </summary>
        private ushort m_numberOfDays;

        public AgeDefinitionData()
        {
        }

        public AgeDefinitionData(string label, UInt16 numberOfDays)
        {
            m_label = label;
            m_numberOfDays = numberOfDays;
        }

        public string Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
            }
        }

        public UInt16 NumberOfDays
        {
            get
            {
                return m_numberOfDays;
            }
            set
            {
                m_numberOfDays = value;
            }
        }

        #region Implementation of ICloneable

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            AgeDefinitionData theOther = obj as AgeDefinitionData;
            if (theOther == null)
            {
                return false;
            }
            // Labels compare by value, and two null labels are equal.
            return this.m_label == theOther.m_label
                && this.m_numberOfDays == theOther.m_numberOfDays;
        }

        public override int GetHashCode()
        {
            // The day count is the hash only when the label is null; otherwise the label's hash
            // replaces it. Objects that are equal still hash alike. Example: a null label with 30
            // days hashes to 30.
            int hashCode = this.m_numberOfDays;
            if (m_label != null)
            {
                hashCode = m_label.GetHashCode();
            }
            return hashCode;
        }

        public Object Clone()
        {
            // The label is an immutable string, so the new object shares nothing mutable with this
            // one.
            return new AgeDefinitionData(m_label, m_numberOfDays);
        }
        #endregion
    }
}
