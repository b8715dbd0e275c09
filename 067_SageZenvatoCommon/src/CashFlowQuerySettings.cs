/*
 * Carries the options for a cash flow query as a settings object built on QuerySettings: which
 * kind of data to fetch, a date range and period, and flags naming the document kinds to include.
 * Every property is a plain get/set over a backing field, with no validation and no link between
 * properties, so FromDate may follow ToDate and Period may be zero or negative. A new instance
 * includes most posted document kinds and both keep flags. It leaves orders, proposals, quotes,
 * overdue items, inactive accounts and average days to pay switched off.
 */
using Sage.Zenvato.DataTypes;
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    public class CashFlowQuerySettings : QuerySettings
    {
        /// <summary>
        /// Members take the implicit values 0, 1 and 2 in the order listed.
        /// </summary>
        public enum CashFlowQueryType
        {
            CashAccounts,
            Transactions,
            HistoricalTransactions
        };
        /// <summary>
        /// Defaults to CashAccounts, the member with value zero, because an unset enum field holds
        /// zero.
        /// </summary>
        private CashFlowQueryType m_queryType;
        public CashFlowQueryType QueryType
        {
            get { return this.m_queryType; }
            set { this.m_queryType = value; }
        }

        /// <summary>
        /// Both dates hold DateTime.MinValue until set, and nothing here checks that the range is
        /// ordered.
        /// </summary>
        private DateTime m_fromDate;
        public DateTime FromDate
        {
            get { return this.m_fromDate; }
            set { this.m_fromDate = value; }
        }

        private DateTime m_toDate;
        public DateTime ToDate
        {
            get { return this.m_toDate; }
            set { this.m_toDate = value; }
        }

        /// <summary>
        /// Plain integer with no range check; an unset instance holds zero.
        /// </summary>
        private int m_period;
        public int Period
        {
            get { return this.m_period; }
            set { this.m_period = value; }
        }

        private bool m_useInactiveAccount;
        public bool UseInactiveAccount
        {
            get { return this.m_useInactiveAccount; }
            set { this.m_useInactiveAccount = value; }
        }

        /// <summary>
        /// The Include flags initialised to true, receipts through vendor receipts, are on for a
        /// new instance, so a caller wanting a narrower query must turn each one off.
        /// </summary>
        private bool m_includeReceipt = true;
        public bool IncludeReceipt
        {
            get { return this.m_includeReceipt; }
            set { this.m_includeReceipt = value; }
        }

        private bool m_includePayment = true;
        public bool IncludePayment
        {
            get { return this.m_includePayment; }
            set { this.m_includePayment = value; }
        }

        private bool m_includeSalesCreditMemo = true;
        public bool IncludeSalesCreditMemo
        {
            get { return this.m_includeSalesCreditMemo; }
            set { this.m_includeSalesCreditMemo = value; }
        }

        private bool m_includeInvoice = true;
        public bool IncludeInvoice
        {
            get { return this.m_includeInvoice; }
            set { this.m_includeInvoice = value; }
        }

        private bool m_includePurchase = true;
        public bool IncludePurchase
        {
            get { return this.m_includePurchase; }
            set { this.m_includePurchase = value; }
        }

        private bool m_includePurchaseCreditMemo = true;
        public bool IncludePurchaseCreditMemo
        {
            get { return this.m_includePurchaseCreditMemo; }
            set { this.m_includePurchaseCreditMemo = value; }
        }

        private bool m_includePayroll = true;
        public bool IncludePayroll
        {
            get { return this.m_includePayroll; }
            set { this.m_includePayroll = value; }
        }

        /// <summary>
        /// Order, proposal and quote flags have no initialiser, so they start false until a caller
        /// sets them.
        /// </summary>
        private bool m_includePurchaseOrder;
        public bool IncludePurchaseOrder
        {
            get { return this.m_includePurchaseOrder; }
            set { this.m_includePurchaseOrder = value; }
        }

        private bool m_includeSalesOrder;
        public bool IncludeSalesOrder
        {
            get { return this.m_includeSalesOrder; }
            set { this.m_includeSalesOrder = value; }
        }

        private bool m_includeProposal;
        public bool IncludeProposal
        {
            get { return this.m_includeProposal; }
            set { this.m_includeProposal = value; }                                                               
        }

        private bool m_includeQuote;
        public bool IncludeQuote
        {
            get { return this.m_includeQuote; }
            set { this.m_includeQuote = value; }
        }

        private bool m_includeMoneyInJournalEntry = true;
        public bool IncludeMoneyInJournalEntry
        {
            get { return this.m_includeMoneyInJournalEntry; }
            set { this.m_includeMoneyInJournalEntry = value; }
        }

        private bool m_includeMoneyOutJournalEntry = true;
        public bool IncludeMoneyOutJournalEntry
        {
            get { return this.m_includeMoneyOutJournalEntry; }
            set { this.m_includeMoneyOutJournalEntry = value; }
        }

        private bool m_includeCustomerPrepayment = true;
        public bool IncludeCustomerPrepayment
        {
            get { return this.m_includeCustomerPrepayment; }
            set { this.m_includeCustomerPrepayment = value; }
        }

        private bool m_includeVendorPrepayment = true;
        public bool IncludeVendorPrepayment
        {
            get { return this.m_includeVendorPrepayment; }
            set { this.m_includeVendorPrepayment = value; }
        }

        private bool m_includeCustomerPayment = true;
        public bool IncludeCustomerPayment
        {
            get { return this.m_includeCustomerPayment; }
            set { this.m_includeCustomerPayment = value; }
        }

        private bool m_includeVendorReceipt = true;
        public bool IncludeVendorReceipt
        {
            get { return this.m_includeVendorReceipt; }
            set { this.m_includeVendorReceipt = value; }
        }

        /// <summary>
        /// Both keep flags start true.
        /// </summary>
        private bool m_keepModifications = true;

        public bool KeepModifications
        {
            get { return m_keepModifications; }
            set { m_keepModifications = value; }
        }

        private bool m_keepAdjustments = true;

        public bool KeepAdjustments
        {
            get { return this.m_keepAdjustments; }
            set { this.m_keepAdjustments = value; }
        }
        /// <summary>
        /// The two overdue flags and UseAverageDayToPay start false.
        /// </summary>
        private bool m_include30DaysOverdueInvoice;
        public bool Include30DaysOverdueInvoice
        {
            get { return m_include30DaysOverdueInvoice; }
            set { m_include30DaysOverdueInvoice = value; }
        }
        private bool m_include30DaysOverduePurchase;
        public bool Include30DaysOverduePurchase
        {
            get { return m_include30DaysOverduePurchase; }
            set { m_include30DaysOverduePurchase = value; }
        }
        
        private bool m_useAverageDayToPay;

        public bool UseAverageDayToPay
        {
            get { return m_useAverageDayToPay; }
            set { m_useAverageDayToPay = value; }
        }

        /// <summary>
        /// Null until assigned, because no list is created here, so code reading Periods must
        /// handle null. The setter stores the caller's list reference, so later changes to that
        /// list show through this property.
        /// </summary>
        private List<CashFlowPeriod> m_periods;
        public List<CashFlowPeriod> Periods {
            get { return m_periods; }
            set { m_periods = value; }
        }
    }
}
