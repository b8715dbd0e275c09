/*
 * Carries one direct-deposit distribution record as eight mutable fields: account and routing
 * numbers, allocation method, amount, percentage, a Guid, a transaction code and a locked value.
 * Equals and GetHashCode both cover all eight fields, which gives the type value semantics, and
 * Clone returns an independent copy. Because the hash changes whenever a property is set, an
 * instance should not be modified while it is a key in a hashed collection.
 */
using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Serialization captures all eight private fields, so adding or renaming a field changes what
    /// is written.
    /// </summary>
    [Serializable]
    public sealed class DirectDepositDistributionData : ICloneable
    {
        private string m_dDDistAccountNumber;
        private uint m_dDDistAllocationMethod;
        private decimal m_dDDistAmount;
        private decimal m_dDDistAmtPercentToDistribute;
        private Guid m_dDDistGUID;
        private string m_dDDistRoutingNumber;
        private short m_dDDistTransactionCode;
        private int m_dDDistLocked;

        /// <summary>
        /// Starts with empty strings rather than null, zero for every number and Guid.Empty. Equals
        /// treats an empty string and null as different, so a default instance never equals one
        /// built with null strings.
        /// </summary>
        public DirectDepositDistributionData()
            : this("", 0, 0, 0, Guid.Empty, "", 0, 0)
        {
        }

        /// <summary>
        /// Stores each argument as given, with no range or null checks. Null strings are allowed,
        /// and both Equals and GetHashCode handle them.
        /// </summary>
        public DirectDepositDistributionData(string dDDistAccountNumber, uint dDDistAllocationMethod, decimal dDDistAmount, decimal dDDistAmtPercentToDistribute, Guid dDDistGUID, string dDDistRoutingNumber, short dDDistTransactionCode, int dDDistLocked)
        {
            m_dDDistAccountNumber = dDDistAccountNumber;
            m_dDDistAllocationMethod = dDDistAllocationMethod;
            m_dDDistAmount = dDDistAmount;
            m_dDDistAmtPercentToDistribute = dDDistAmtPercentToDistribute;
            m_dDDistGUID = dDDistGUID;
            m_dDDistRoutingNumber = dDDistRoutingNumber;
            m_dDDistTransactionCode = dDDistTransactionCode;
            m_dDDistLocked = dDDistLocked;
        }

        public string DDDistAccountNumber
        {
            [DebuggerStepThrough] get { return m_dDDistAccountNumber; }
            [DebuggerStepThrough] set { m_dDDistAccountNumber = value; }
        }

        public uint DDDistAllocationMethod
        {
            [DebuggerStepThrough] get { return m_dDDistAllocationMethod; }
            [DebuggerStepThrough] set { m_dDDistAllocationMethod = value; }
        }

        public decimal DDDistAmount
        {
            [DebuggerStepThrough] get { return m_dDDistAmount; }
            [DebuggerStepThrough] set { m_dDDistAmount = value; }
        }

        public decimal DDDistAmtPercentToDistribute
        {
            [DebuggerStepThrough] get { return m_dDDistAmtPercentToDistribute; }
            [DebuggerStepThrough] set { m_dDDistAmtPercentToDistribute = value; }
        }

        public Guid DDDistGUID
        {
            [DebuggerStepThrough] get { return m_dDDistGUID; }
            [DebuggerStepThrough] set { m_dDDistGUID = value; }
        }

        public string DDDistRoutingNumber
        {
            [DebuggerStepThrough] get { return m_dDDistRoutingNumber; }
            [DebuggerStepThrough] set { m_dDDistRoutingNumber = value; }
        }

        public short DDDistTransactionCode
        {
            [DebuggerStepThrough] get { return m_dDDistTransactionCode; }
            [DebuggerStepThrough] set { m_dDDistTransactionCode = value; }
        }

        public int DDDistLocked
        {
            [DebuggerStepThrough] get { return m_dDDistLocked; }
            [DebuggerStepThrough] set { m_dDDistLocked = value; }
        }

        #region ICloneable Members

        public Object Clone()
        {
            // The copy is shallow, but every field is a value type or an immutable string, so
            // changing the clone never affects the original.
            return this.MemberwiseClone();
        }

        #endregion

        public override int GetHashCode()
        {
            // Built from the same fields that Equals compares, so equal instances hash alike.
            unchecked
            {
                // A null string contributes 0. Each later field folds in as hash*31 plus its own
                // hash, wrapping on overflow inside unchecked. For example, with hash 5 and an
                // allocation method of 2, the next value is 157.
                int hash = (m_dDDistAccountNumber == null ? 0 : m_dDDistAccountNumber.GetHashCode());
                hash = (hash * 31) + m_dDDistAllocationMethod.GetHashCode();
                // Decimal equality is numeric, so 1.0m and 1.00m compare equal and also produce
                // the same hash here.
                hash = (hash * 31) + m_dDDistAmount.GetHashCode();
                hash = (hash * 31) + m_dDDistAmtPercentToDistribute.GetHashCode();
                hash = (hash * 31) + m_dDDistGUID.GetHashCode();
                hash = (hash * 31) + (m_dDDistRoutingNumber == null ? 0 : m_dDDistRoutingNumber.GetHashCode());
                hash = (hash * 31) + m_dDDistTransactionCode.GetHashCode();
                hash = (hash * 31) + m_dDDistLocked.GetHashCode();
                return hash;
            }
        }

        public override bool Equals(object obj)
        {
            DirectDepositDistributionData oItem = obj as DirectDepositDistributionData;

            // Because the class is sealed, the cast succeeds only for instances of exactly this
            // type. Anything else, including null, is unequal.
            if (oItem == null || obj == null)
            {
                return false;
            }

            // Strings compare ordinally and case-sensitively, and two null strings count as equal.
            // Every one of the eight fields must match for the result to be true.
            bool isEqual = (m_dDDistAccountNumber == oItem.m_dDDistAccountNumber && m_dDDistAllocationMethod == oItem.m_dDDistAllocationMethod && m_dDDistAmount == oItem.m_dDDistAmount && m_dDDistAmtPercentToDistribute == oItem.m_dDDistAmtPercentToDistribute && m_dDDistGUID == oItem.m_dDDistGUID && m_dDDistRoutingNumber == oItem.m_dDDistRoutingNumber && m_dDDistTransactionCode == oItem.m_dDDistTransactionCode && m_dDDistLocked == oItem.m_dDDistLocked);

            return isEqual;
        }
    }
}
