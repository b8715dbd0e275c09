using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>Class EarningsTypeData</summary>
    [Serializable()]
    public class EarningsTypeData : ICloneable
    {
        #region Instance Variables
        /// <summary>
        /// All three arrays are created lazily by their getters, so a null field means the array
        /// was never read or was explicitly set to null.
        /// </summary>
        decimal[] m_amounts;
        short m_weeks;
        decimal[] m_hours;
        decimal[] m_pay;
        #endregion
        #region Constructors
        /// <summary>Class Constructor, does nothing interesting.</summary>
        public EarningsTypeData()
        {
        }
        #endregion // Constructors
        #region Public Properties
        /// <summary>Implementation - Initialize with deferred creation as extent of array is project-specific.</summary>
        public decimal[] Amounts
        {
            [DebuggerStepThrough]
            get {
                // The getter allocates 41 zeroed entries on first read, so even reading Amounts
                // changes how Equals treats this object.
                if (m_amounts == null)
                    m_amounts = new decimal[41];
                return m_amounts; }
            [DebuggerStepThrough]
            set { m_amounts = value; }
        }
        /// <summary>.</summary>
        public short Weeks
        {
            [DebuggerStepThrough]
            get { return m_weeks; }
            [DebuggerStepThrough]
            set { m_weeks = value; }
        }
        /// <summary>Implementation - Initialize with creation of typical size as this array is sparse.</summary>
        public decimal[] Hours
        {
            [DebuggerStepThrough]
            get { 
                // Hours and Pay are created with 20 zeroed entries on first read; a setter can
                // replace them with arrays of any length.
                if (m_hours == null)
                    m_hours = new decimal[20];
                return m_hours; }
            [DebuggerStepThrough]
            set { m_hours = value; }
        }
        /// <summary>Implementation - Initialize with creation of typical size as this array is sparse.</summary>
        public decimal[] Pay
        {
            [DebuggerStepThrough]
            get { 
                if (m_pay == null)
                    m_pay = new decimal[20];
                return m_pay; }
            [DebuggerStepThrough]
            set { m_pay = value; }
        }

        #endregion //Public Properties
        #region Public Methods
        /// <summary>
        /// Returns a copy (.Net clone) of this object. Method of ICloneable
        /// </summary>
        /// <returns>The copy</returns>
        public object Clone()
        {
            // MemberwiseClone copies the array references, not the arrays, so a clone and its
            // source share Amounts, Hours and Pay until one of them is replaced.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Determines whether the specified System.Object instances are considered equal.
        /// </summary>
        /// <param name="obj">Instance of object to compare with this.</param>
        /// <returns>Whether obj has the same data as this.</returns>
        public override bool Equals(Object obj)
        {

            // See whether they're the same object.
            if (Object.ReferenceEquals(this, obj)) return true;

            // Make sure the type is the same.
            EarningsTypeData cdata = obj as EarningsTypeData;
            if (cdata == null)
            {
                return false;
            }

            // Ensure one of each Lazy Initialized Array doesn't exist while the other does
            if (m_amounts == null && cdata.m_amounts != null ||
                m_amounts != null && cdata.m_amounts == null)
            {
                return false;
            }
            // An array that was never created counts as different from one that was, even if the
            // created array holds only zeros.
            if (m_hours == null && cdata.m_hours != null ||
                m_hours != null && cdata.m_hours == null)
            {
                return false;
            }
            if (m_pay == null && cdata.m_pay != null ||
                m_pay != null && cdata.m_pay == null)
            {
                return false;
            }

            if (m_weeks != cdata.m_weeks)
            {
                return false;
            }

            // Use operator == on the value types.
            bool bRet = true;
            if (m_amounts != null)
            {
                // Arrays of different lengths are unequal. Elements are compared with decimal ==,
                // so 1.0 equals 1.00.
                bRet = m_amounts.Length == cdata.m_amounts.Length;
                for (int i = 0; bRet && i < m_amounts.Length; i++)
                {
                    bRet = m_amounts[i] == cdata.m_amounts[i];
                }
            }
            if (bRet && m_hours != null)
            {
                bRet = m_hours.Length == cdata.m_hours.Length;
                for (int i = 0; bRet && i < m_hours.Length; i++)
                {
                    bRet = m_hours[i] == cdata.m_hours[i];
                }
            }
            if (bRet && m_pay != null)
            {
                bRet = m_pay.Length == cdata.m_pay.Length;
                for (int i = 0; bRet && i < m_pay.Length; i++)
                {
                    bRet = m_pay[i] == cdata.m_pay[i];
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is built from the weeks and the array elements that Equals compares, so
            // two objects that are equal by Equals hash alike.
            unchecked
            {
                int hash = m_weeks.GetHashCode();
                foreach (decimal[] values in new decimal[][] { m_amounts, m_hours, m_pay })
                {
                    hash = (hash * 31) + (values == null ? 0 : values.Length);
                    if (values != null)
                    {
                        foreach (decimal value in values)
                        {
                            hash = (hash * 31) + value.GetHashCode();
                        }
                    }
                }
                return hash;
            }
        }
        #endregion // Public Methods
    }
}
