/*
 * Holds one cash-receipt detail row: the check-detail fields it inherits, plus customer, vendor,
 * sales-tax and tax-authority values and an attached sales invoice. The constructor sets the
 * journal to cash receipts, and the row is keyed by its GUID. GetGroupNumber puts the added
 * properties in group 0. IsPropertyLoaded uses that group number to check whether group 0 has been
 * loaded, and hands every other name to the base class. Clone lets the base classes copy the
 * object, then gives the copy its own clone of the sales invoice if one exists.
 */
using System;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This class is used to store the CashReceiptDetail information in the Dho object.
    /// </summary>
    [Serializable()]
    public class CashReceiptDetailDHO : CheckDetailDHO
    {
        public CashReceiptDetailDHO() : base()
        {
            // Every new instance starts in the cash-receipts journal, so callers need not set
            // Journal themselves.
            Journal = JournalType.CashReceipts;
        }

        public override KeyInfoBase Key
        {
            get
            {
                // A new key object is built on each read, so it always carries the current GUID
                // value.
                return new KeyInfo<Guid>(GUID);
            }
        }

        #region Custom Variables
        private uint m_customerRecordNumber;
        public uint CustomerRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_customerRecordNumber; }
            [System.Diagnostics.DebuggerStepThrough]
            set { this.m_customerRecordNumber = value; }
        }

        private uint m_salesTaxType;
        public uint SalesTaxType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_salesTaxType; }
            [System.Diagnostics.DebuggerStepThrough]
            set { this.m_salesTaxType = value; }
        }

        private string m_taxAuthorityCode = string.Empty;
        public string TaxAuthorityCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_taxAuthorityCode; }
            [System.Diagnostics.DebuggerStepThrough]
            set { this.m_taxAuthorityCode = value; }
        }

        private uint m_vendorRecordNumber;
        public uint VendorRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_vendorRecordNumber; }
            [System.Diagnostics.DebuggerStepThrough]
            set { this.m_vendorRecordNumber = value; }
        }

        private SalesInvoiceDHO m_salesInvoice;
        /// <summary>
        /// True only once SalesInvoice has been read or assigned, because the getter creates an
        /// empty invoice on first access; check this first to avoid creating one.
        /// </summary>
        public bool HasSalesInvoiceBeenLoaded { get { return (m_salesInvoice != null); } }
        public SalesInvoiceDHO SalesInvoice
        {
            get
            {
                if (m_salesInvoice == null)
                {
                    m_salesInvoice = new SalesInvoiceDHO();
                }

                return m_salesInvoice;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set { this.m_salesInvoice = value; }
        }
        #endregion


        /// <summary>
        /// This method is used to help the data access classes know from what table
        /// to retrieve this property.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public override int GetGroupNumber(string propertyName)
        {
            if (propertyName == "CustomerRecordNumber" ||
                propertyName == "SalesInvoice" || 
                propertyName == "SalesTaxType" ||
                propertyName == "TaxAuthorityCode" || 
                propertyName == "VendorRecordNumber")
            {
                // This property is from the "cashReceiptDetail" table.
                return 0;
            }
            
            // Check the parent group.
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // For example, "SalesTaxType" gives 0, so the answer depends on whether group 0 has
            // loaded; "Amount" gives -1 and is answered by the base class.
            int groupNumber = this.GetGroupNumber(propertyName);

            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }

            return base.IsPropertyLoaded(propertyName);
        }

        public override Object Clone()
        {
            // Let the base classes clone this object.
            CashReceiptDetailDHO o = (CashReceiptDetailDHO)base.Clone();

            // Clone sub-objects
            if (m_salesInvoice != null)
            {
                // Each copy gets its own invoice clone here, so edits to one copy's invoice do not
                // reach the other's.
                o.m_salesInvoice = (SalesInvoiceDHO)this.m_salesInvoice.Clone();
            }
  
            return o;
        }
    }              
}
