using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.BelviVan.DataTypes;


namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    public class BelviVanReceipt
    {
        /// <summary>
        /// This class models a receipt and its corresponding detail lines for upload, which is a consolidated analog to an c_customer_receipt
        /// object containing custormer_payment objects in S1. In PSOne, this consolidated package maps well to a CashReceipt domain object but cannot
        /// otherwise be serialized directly into either a payment or prepayment due to ambiguity in the data model. The service layer must converge 
        /// certain attributes of multiple child objects in order to be mapped correctly
        /// </summary>
        #region Public Properties
        public CashReceipt ReceiptTrx { get; set; }
        public BelviVanReceiptDetail[] Details { get; set; }
        #endregion Public Properties
        public BelviVanReceipt()
        { }

        /// <summary>
        /// Adds a receipt invoice line for each detail. Returns false when there are no details,
        /// meaning the receipt should become a prepayment. Throws when a detail's invoice is
        /// missing or when the detail amounts do not add up to the receipt amount, e.g. receipt 100
        /// with details 60 and 30.
        /// </summary>
        public bool TryCreateReceiptInvoiceAndSalesLines(SalesInvoice invoice)
        {
            var receiptAmount = this.ReceiptTrx.Amount;
            var totalDetailAmount = default(decimal);
            var hasInvoices = false;
            // The same invoice object is reloaded for each detail, so each line is added from the
            // invoice just loaded.
            foreach (var detail in Details)
            {
                hasInvoices = true;
                try
                {
                    // If this fails to load, we've received an invoice guid from S1 upload that does not exist
                    invoice.Load(EntityReference.Create<SalesInvoice>(detail.InvoiceGuid));
                }
                catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
                {
                    throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.InvoiceNotFoundError));
                }

                var rcptInvoice = this.ReceiptTrx.AddReceiptInvoiceLine(invoice);
                rcptInvoice.AmountPaid = detail.AmountPaid;
                totalDetailAmount += rcptInvoice.AmountPaid;
                rcptInvoice.DiscountAmount = detail.Discount;
            }
            // Only checked when details exist, since a receipt with none is handled as a
            // prepayment.
            if (hasInvoices && (receiptAmount != totalDetailAmount))
            {
                throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.PrepayWithAppliedReceiptError));
            }
            return hasInvoices;
        }

        /// <summary>
        /// Copies the shared header fields and puts the whole receipt amount on one detail posted
        /// to the given receivables account.
        /// </summary>
        public void TransformToPrepayment(AdvanceCashReceipt prepayment, EntityReference<Account> defaultARAcct)
        {
            // Common properties
            prepayment.JournalGuid = this.ReceiptTrx.JournalGuid;
            prepayment.CustomerReference = this.ReceiptTrx.CustomerReference;
            prepayment.ReferenceNumber = ReceiptTrx.ReferenceNumber;
            prepayment.Date = this.ReceiptTrx.Date;
            prepayment.MainAccountNumber = this.ReceiptTrx.MainAccountNumber;


            var prepayDetl = prepayment.AddAdvanceReceiptDetail();
            prepayDetl.Amount = this.ReceiptTrx.Amount;
            prepayDetl.AccountReference = defaultARAcct;

        }
    }
}
