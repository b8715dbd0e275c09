/*
 * Extends the check detail holder for the Cash Disbursements journal, which the constructor sets.
 * It adds customer and vendor record numbers and a linked PurchaseInvoiceDHO that starts out
 * absent. The key comes from the inherited GUID. All three added properties belong to group 0, and
 * other names are passed to the base IsPropertyLoaded. Clone copies the invoice as a separate
 * object when one is held.
 */
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Runtime.CompilerServices;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    [Serializable]
    public class CashDisbursementDetailDHO : CheckDetailDHO
    {
        /// <summary>
        /// Null means not loaded; HasPurchaseInvoiceBeenLoaded tests exactly this field.
        /// </summary>
        private PurchaseInvoiceDHO m_purchaseInvoice;
        /// <summary>Customer's record number. </summary>
        private uint m_customerRecordNumber;
        /// <summary>Vendor's record number.</summary>
        private uint m_vendorRecordNumber;
        public CashDisbursementDetailDHO()
        {
            // Set journal code to Cash Disbursements.
            Journal = JournalType.CashDisbursements;
        }

        /// <summary>
        /// Key object containing just the ID.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<Guid>(GUID);
            }
        }

        public uint CustomerRecordNumber
        {
            get
            {
                return this.m_customerRecordNumber;
            }
            set
            {
                this.m_customerRecordNumber = value;
            }
        }

        public uint VendorRecordNumber
        {
            get
            {
                return this.m_vendorRecordNumber;
            }
            set
            {
                this.m_vendorRecordNumber = value;
            }
        }

        public bool HasPurchaseInvoiceBeenLoaded
        {
            get
            {
                return (this.m_purchaseInvoice != null);
            }
        }

        public PurchaseInvoiceDHO PurchaseInvoice
        {
            get
            {
                // Reading the property while it is null creates an empty invoice, and from then on
                // HasPurchaseInvoiceBeenLoaded returns true. Check that flag first if the
                // difference matters.
                if (this.m_purchaseInvoice == null)
                {
                    this.m_purchaseInvoice = new PurchaseInvoiceDHO();
                }
                return this.m_purchaseInvoice;
            }
            set
            {
                this.m_purchaseInvoice = value;
            }
        }

        public override int GetGroupNumber(string propertyName)
        {
            // The base GetGroupNumber is not consulted, so every other name, including inherited
            // properties, maps to -1 here.
            if (((propertyName == "PurchaseInvoice") || (propertyName == "CustomerRecordNumber")) || (propertyName == "VendorRecordNumber"))
            {
                return 0;
            }
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return base.HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            CashDisbursementDetailDHO oDHO = (CashDisbursementDetailDHO) base.Clone();
            if (this.m_purchaseInvoice != null)
            {
                // Copies the field rather than the property, so an invoice never read stays null
                // in the clone instead of being created. A held invoice is cloned so the two
                // objects do not share it.
                oDHO.m_purchaseInvoice = (PurchaseInvoiceDHO) this.m_purchaseInvoice.Clone();
            }
            return oDHO;
        }
    }
}
