/*
 * Mutable, serializable date range with value equality: two instances are equal when both From and
 * To match exactly, and Clone copies both dates into a new instance. No ordering between From and
 * To is enforced.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    [Serializable]
    public class FromToDateData : ICloneable
    {
        DateTime m_from;
        DateTime m_to;

        #region Constructors

        /// <summary>
        /// Leaves both dates at default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public FromToDateData()
        {
        }

        public FromToDateData(DateTime from, DateTime to)
        {
            m_from = from;
            m_to = to;
        }
        #endregion

        #region Properties
        public DateTime From
        {
            get { return m_from; }
            set { m_from = value; }
        }

        public DateTime To
        {
            get { return m_to; }
            set { m_to = value; }
        }
        #endregion

        #region Implementation

        /// <summary>
        /// returns a printable string representation of the range
        /// </summary>
        public override string ToString()
        {
            // Both ends use the current culture's default DateTime format.
            return "From(" + From.ToString() + ")  To(" + To.ToString() + ")";
        }

        #region ICloneable Members

        /// <summary>
        /// returns a deep clone of this object.
        /// </summary>
        public object Clone()
        {
            // DateTime is a value type, so building a new instance from the two dates gives an
            // independent copy.
            return new FromToDateData(this.From, this.To);
        }
        #endregion

        public override bool Equals(object obj)
        {
            bool result;

            // The same reference returns true before any cast is tried.
            if (Object.ReferenceEquals(this, obj))
                result = true;
            else
            {
                FromToDateData theDateData = obj as FromToDateData;

                if (theDateData == null)
                    result = false;
                else
                    result = (m_from == theDateData.m_from &&
                        m_to == theDateData.m_to);
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Summing the two hashes keeps equal ranges hashing alike; a swapped range with From
            // and To exchanged hashes the same but is unequal.
            return m_from.GetHashCode() + m_to.GetHashCode();
        }
        #endregion
    }
}
