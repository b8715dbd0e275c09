/*
 * Holds one price level's settings as a serializable value object with value equality and cloning.
 * All state sits in ten fields set by the constructor or by properties. Equals compares every
 * field, while GetHashCode uses only the name.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    [Serializable]
    public class PriceLevelData : ICloneable
    {
        private string m_name;
        private int m_level;
        private int m_calculationBase;
        private int m_operation;
        private int m_rounding;
        private decimal m_incDecValue;
        private decimal m_roundToCent;
        private decimal m_unitPrice;
        private decimal m_invCalculationBase;
        private bool m_enabled;

        /// <summary>
        /// Leaves the name null, every number at zero and Enabled false.
        /// </summary>
        public PriceLevelData()
        {
        }

        public PriceLevelData(string name, int level, int calculationBase, int operation, int rounding, decimal incDecValue, decimal roundToCent, decimal unitPrice, decimal invCalculationBase,
            bool enabled)
        {
            m_name = name;
            m_level = level;
            m_calculationBase = calculationBase;
            m_operation = operation;
            m_rounding = rounding;
            m_incDecValue = incDecValue;
            m_roundToCent = roundToCent;
            m_unitPrice = unitPrice;
            m_invCalculationBase = invCalculationBase;
            m_enabled = enabled;
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public int Level
        {
            get
            {
                return m_level;
            }
            set
            {
                m_level = value;
            }
        }

        public int CalculationBase
        {
            get
            {
                return m_calculationBase;
            }
            set
            {
                m_calculationBase = value;
            }
        }

        public int Operation
        {
            get
            {
                return m_operation;
            }
            set
            {
                m_operation = value;
            }
        }

        public int Rounding
        {
            get
            {
                return m_rounding;
            }
            set
            {
                m_rounding = value;
            }
        }

        public decimal IncDecValue
        {
            get
            {
                return m_incDecValue;
            }
            set
            {
                m_incDecValue = value;
            }
        }

        public decimal RoundToCent
        {
            get
            {
                return m_roundToCent;
            }
            set
            {
                m_roundToCent = value;
            }
        }

        public decimal UnitPrice
        {
            get
            {
                return m_unitPrice;
            }
            set
            {
                m_unitPrice = value;
            }
        }

        public decimal InvCalculationBase
        {
            get
            {
                return m_invCalculationBase;
            }
            set
            {
                m_invCalculationBase = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                m_enabled = value;
            }
        }

        public override bool Equals(object obj)
        {
            // Because obj is typed as object, == compares references here, which gives a fast path
            // when an instance is compared with itself.
            if (this == obj)
                return true;

            PriceLevelData p = obj as PriceLevelData;

            if (p == null)
                return false;

            // String == is an ordinal, case-sensitive comparison, and two null names count as
            // equal. Decimal == compares values, so 1.0m equals 1.00m.
            return (m_name == p.m_name
                    && m_level == p.m_level
                    && m_calculationBase == p.m_calculationBase
                    && m_operation == p.m_operation
                    && m_rounding == p.m_rounding
                    && m_incDecValue == p.m_incDecValue
                    && m_roundToCent == p.m_roundToCent
                    && m_unitPrice == p.m_unitPrice
                    && m_invCalculationBase == p.m_invCalculationBase
                    && m_enabled == p.m_enabled);
        }

        public override int GetHashCode()
        {
            // Only the name feeds the hash, so instances that Equals calls equal always share a
            // hash, and levels with the same name but other values collide. A null name hashes to
            // 0. Changing Name while an instance sits in a hashed collection makes it unfindable
            // there.
            return m_name == null ? 0 : m_name.GetHashCode();
        }

        #region ICloneable Members

        /// <summary>
        /// Every field is a value type or an immutable string, so the copy shares no mutable state
        /// with the original and later setter calls on either one leave the other unchanged.
        /// </summary>
        public object Clone()
        {
            return new PriceLevelData(m_name, m_level, m_calculationBase, m_operation, m_rounding, m_incDecValue, m_roundToCent, m_unitPrice, m_invCalculationBase, m_enabled);
        }

        #endregion
    }
}
