using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    ///  A DHO to hold cash disbursement data.
    /// </summary>
    [Serializable]
    public class CashDisbursementDHO : CheckDHO
    {
        private EntityDHOList m_cashDisbursementDetails;
        private Guid m_creditCardStoredAcctRef;
        private int m_paymentMethodRecNum;

        /// <summary>
        /// Create a new CashDisbursementDHO with default property values.
        /// </summary>
        public CashDisbursementDHO()
            : base()
        {
            // A new payment starts in the cash disbursement journal with the accounts payable
            // extension.
            JournalKey.Journal = JournalType.CashDisbursements;
            JournalEx = JournalExType.CashDisbursementEx;

            // The ledger module for these payments is 'P'.
            LedgerKey.Module = 'P';
        }

        /// <summary>
        /// The key for this DHO
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // The key is built from JournalGUID, and a new KeyInfo is created on each call.
                return new KeyInfo<Guid>(JournalGUID);
            }
        }

        /// <summary>
        /// The GUID for the stored credit card associated with the transaction.
        /// </summary>
        public Guid CreditCardStoredAcctRef
        {
            [DebuggerStepThrough]
            get
            {
                return m_creditCardStoredAcctRef;
            }

            [DebuggerStepThrough]
            set
            {
                m_creditCardStoredAcctRef = value;
            }
        }

        /// <summary>
        /// The payment method record number.
        /// </summary>
        public int PaymentMethodRecNum
        {
            [DebuggerStepThrough]
            get
            {
                return m_paymentMethodRecNum;
            }

            [DebuggerStepThrough]
            set
            {
                m_paymentMethodRecNum = value;
            }
        }

        /// <summary>
        /// Has the cashDisbursementDetails property been loaded?
        /// </summary>
        public bool HasCashDisbursementDetailsBeenLoaded
        {
            get
            {
                // This stays false until CashDisbursementDetails is first read; reading it creates
                // the list.
                return m_cashDisbursementDetails != null;
            }
        }

        /// <summary>
        /// The cash disbursement details for this cash disbursement.
        /// </summary>
        public EntityDHOList CashDisbursementDetails
        {
            get
            {
                // The list is created on first access and bound to a data source for this payment.
                if (m_cashDisbursementDetails == null)
                {
                    m_cashDisbursementDetails = new EntityDHOList(new CashDisbursementDetailDHODataSource(this));
                }
                return m_cashDisbursementDetails;
            }
        }

        /// <summary>
        /// Get the group (indexed-base 0) a specified property is in.
        /// </summary>
        /// <param name="propertyName">Name of the property to search for.</param>
        /// <returns>The group number, or -1 if unknown</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // These properties all load as group 0. Any other name returns -1 and is left to the
            // base class.
            switch (propertyName)
            {
                case "CashDisbursementDetails": return 0;
                case "CreditCardStoredAcctRef": return 0;
                case "PaymentMethodRecNum": return 0;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Has the specified property been loaded?
        /// </summary>
        /// <param name="propertyName">The name of the property to check on.</param>
        /// <returns>true if loaded, false if not.</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int group = GetGroupNumber(propertyName);
            // For a -1 group the check falls through to the base class's properties.
            if (group >= 0)
            {
                return HasGroupBeenLoaded(group);
            }

            return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            // The details list is copied only if it was loaded. Otherwise the clone's field stays
            // null, and the clone builds its own list on first access.
            CashDisbursementDHO clone = (CashDisbursementDHO)base.Clone();

            // Note: If the "lazy loaded" children have been loaded we must copy their data over.
            if (m_cashDisbursementDetails != null)
            {
                CashDisbursementDetailDHODataSource cashDisbursementDetailsDataSource = new CashDisbursementDetailDHODataSource(clone, false);
                clone.m_cashDisbursementDetails = new EntityDHOList(cashDisbursementDetailsDataSource);
                // The loaded detail entries are copied into a new list so the clone does not share
                // this instance's list.
                clone.m_cashDisbursementDetails.CopyFrom(m_cashDisbursementDetails);
            }

            return clone;
        }
    }
}
