/*
 * Specializes the sales invoice record by fixing its journal, extended type and ledger module in
 * the constructor, and adds a lazily created list of credit memo detail lines. Only
 * "CreditMemoDetails" is placed in group 0; every other name goes to the inherited loaded check.
 * The key comes from JournalGUID.
 */
namespace Sage.Zenvato.DataAccess
{
    using Sage.Zenvato.DataAccess.Collections;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using System;
    using System.Runtime.CompilerServices;

    [Serializable]
    public class CustomerCreditMemoDHO : SalesInvoiceDHO
    {
        // Fields
        private EntityDHOList m_creditMemoDetails;

        // Methods
        public CustomerCreditMemoDHO()
        {
            // These run after the base constructor, so they overwrite any journal settings it
            // assigned.
            this.JournalKey.Journal = JournalType.CashReceipts;
            this.ExtendedType = JournalTypesEx.XJTCustomerCreditMemo;
            this.JournalEx = JournalExType.CustomerCreditMemoEx;
            this.LedgerKey.Module = 'R';
        }

        public override object Clone()
        {
            CustomerCreditMemoDHO objCustomerCreditMemoDHO = (CustomerCreditMemoDHO)base.Clone();
            if (this.m_creditMemoDetails != null)
            {
                // Built over the copy rather than over this instance, so the copied list is bound
                // to the clone.
                CustomerCreditMemoDetailDHODataSource creditMemoDetailDHODataSource = new CustomerCreditMemoDetailDHODataSource(objCustomerCreditMemoDHO, false);
                objCustomerCreditMemoDHO.m_creditMemoDetails = new EntityDHOList(creditMemoDetailDHODataSource);
                objCustomerCreditMemoDHO.m_creditMemoDetails.CopyFrom(this.m_creditMemoDetails);
            }
            return objCustomerCreditMemoDHO;
        }

        public override int GetGroupNumber(string propertyName)
        {
            // Returns 0 only for "CreditMemoDetails"; every other name, including inherited
            // property names, gets -1 and so falls to base.IsPropertyLoaded.
            return propertyName == "CreditMemoDetails" ? 0 : -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            return groupNumber >= 0 ? base.HasGroupBeenLoaded(groupNumber) : base.IsPropertyLoaded(propertyName);
        }

        // Properties
        public EntityDHOList CreditMemoDetails
        {
            get
            {
                // Created on first read; HasCreditMemoDetailsBeenLoaded becomes true as soon as
                // this getter runs.
                if (this.m_creditMemoDetails == null)
                {
                    CustomerCreditMemoDetailDHODataSource memoDetailDHODataSource = new CustomerCreditMemoDetailDHODataSource(this);
                    this.m_creditMemoDetails = new EntityDHOList(memoDetailDHODataSource);
                }
                return this.m_creditMemoDetails;
            }
        }

        public bool HasCreditMemoDetailsBeenLoaded
        {
            get
            {
                return this.m_creditMemoDetails != null;
            }
        }

        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<Guid>(this.JournalGUID);
            }
        }
    }
}
