using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Represents a row in the Check table.
    /// </summary>
    [Serializable()]
    public abstract class CheckDHO : TransactionDHO
    {
        /// <summary>
        /// Constructor, sets any default values for an instance of the DHO.
        /// </summary>
        public CheckDHO()
        {
        }

        /// <summary>
        /// Base key property, every derived class must have a key representation,
        /// however that representation can map to one or more columns (key parts).
        /// </summary>
        public override KeyInfoBase Key => new KeyInfo<Guid>(this.JournalGUID);

        #region Property Members

        /// <summary>
        /// Loaded from a 32-bit column and written back as UInt32, so the full uint range
        /// round-trips.
        /// </summary>
        private uint m_custVendRecNumber;
        /// <summary>
        /// Refers to the A/P vendor or A/R customer number, returned to its original source.
        /// </summary>
        public uint CustVendRecNumber { [DebuggerStepThrough] get { return m_custVendRecNumber; } [DebuggerStepThrough] set { m_custVendRecNumber = value; } }

        /// <summary>
        /// Starts empty rather than null, so a new check writes an empty memo unless one is set.
        /// </summary>
        private string m_memo = string.Empty;
        /// <summary>
        /// Memo of the Check.
        /// </summary>
        public string Memo { [DebuggerStepThrough] get { return m_memo; } [DebuggerStepThrough] set { m_memo = value; } }

        private bool m_payCustOrRecVend;
        /// <summary>
        /// (Formerly Check.) Identifies a pay to customer or receive from vendor.
        /// True = pay to customer
        /// False = receive from vendor
        /// </summary>
        public bool PayCustOrRecVend { [DebuggerStepThrough] get { return m_payCustOrRecVend; } [DebuggerStepThrough] set { m_payCustOrRecVend = value; } }

        private decimal m_totalInvoicePaid;
        /// <summary>
        /// (Formerly InvoicePaid) Holds the total amount to be paid against a pre-entered invoice
        /// </summary>
        public decimal TotalInvoicePaid { [DebuggerStepThrough] get { return m_totalInvoicePaid; } [DebuggerStepThrough] set { m_totalInvoicePaid = value; } }

        private bool m_trxIsPrepay;
        /// <summary>
        /// Identifies if the check is a prepayment.
        /// </summary>
        public bool IsPrepayment { [DebuggerStepThrough] get { return m_trxIsPrepay; } [DebuggerStepThrough] set { m_trxIsPrepay = value; } }

        /// <summary>
        /// Held as uint but written as ushort, so values above 65535 are truncated on insert and
        /// update.
        /// </summary>
        private uint m_trxIsReadOnly;
        /// <summary>
        /// Identifies that a (Form) Check transaction is readonly. It will be set for 
        /// drop ship orders and receipts, and for backup withholding orders
        /// </summary>
        public uint TrxIsReadOnly { [DebuggerStepThrough] get { return m_trxIsReadOnly; } [DebuggerStepThrough] set { m_trxIsReadOnly = value; } }

        /// <summary>
        /// Created on first read, so loading and parameter building never see null; Clone copies it
        /// only if already created.
        /// </summary>
        private EBPData m_eBP_Data;
        /// <summary>
        /// Holds all the fields for Vendor EBP (Electronic Bill Payment).
        /// </summary>
        public EBPData EBP_Data { get { if (m_eBP_Data == null) { m_eBP_Data = new EBPData(); } return m_eBP_Data; } [DebuggerStepThrough] set { m_eBP_Data = value; } }

        private NameAndAddressData m_mainAddress;
        /// <summary>
        /// Holds the contact information for the main address of the transaction address.
        /// </summary>
        public NameAndAddressData MainAddress { get { if (m_mainAddress == null) { m_mainAddress = new NameAndAddressData(); }  return m_mainAddress; } [DebuggerStepThrough] set { m_mainAddress = value; } }



        #endregion
        #region Virtual Properties and Methods

        /// <summary>
        /// Gets the group number (if it exists) that the property belongs to. If group zero
        /// is returned for a property, this method is configured to return 0. If group one is
        /// returned for a property, this method is configured to return 1. If the
        /// propertyName does not exist or the definition of groups has changed, this method
        /// will return -1.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            // Every property listed here is loaded by the one default group; a new persisted
            // property must be added here and to the select, fill, insert and update lists in
            // CheckDLO.
            switch (propertyName)
            {
                case "CustVendRecNumber":
                case "EBP_Data":
                case "MainAddress":
                case "Memo":
                case "PayCustOrRecVend":
                case "TotalInvoicePaid":
                case "IsPrepayment":
                case "TrxIsReadOnly":
                    return 0;
                default:
                    // -1 makes IsPropertyLoaded defer to the base class, which handles inherited
                    // transaction properties.
                    return -1; // Property not known, return group unknown;
            }
        }

        /// <summary>
        /// Determines if a property has been loaded, without having to call GetGroupNumber()
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);

            // If group number isn't an error, return whether or not the group has been loaded.
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                // Properties this class does not group are checked against the base transaction
                // groups.
                return base.IsPropertyLoaded(propertyName);
            }
        }

        /// <summary>
        /// Implements ICloneable so that the DHO can make copies of itself.
        /// </summary>
        public override object Clone()
        {
            // The base clone copies field references, so the lazily created reference members are
            // replaced with their own clones below; otherwise the copy would share and mutate the
            // original's EBP and address data.
            CheckDHO returnObj = (CheckDHO)base.Clone();

            // Tests the field, not the property, so cloning does not create empty EBP data that
            // was never used.
            if (this.m_eBP_Data != null)
            {
                returnObj.m_eBP_Data = (EBPData)this.m_eBP_Data.Clone();
            }

            if (this.m_mainAddress != null)
            {
                returnObj.m_mainAddress = (NameAndAddressData)this.m_mainAddress.Clone();
            }

            return returnObj;
        }
        #endregion
    }
}
