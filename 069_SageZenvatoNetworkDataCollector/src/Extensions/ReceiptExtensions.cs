/*
 * Turns a cash receipt into one CSV record for the AR payment columns and selects the receipt's
 * detail rows that carry amounts. ExtractData writes fields in the same order as Columns, because
 * CsvLineBuilder positions must match the header. GetVisibleDetails filters rows and logs a
 * warning when they do not balance against the receipt total. IsOpen decides the open or closed
 * status written into the record.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Extensions;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System.Collections.Generic;
using System.Linq;

using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class ReceiptExtensions
    {
        /// <summary>
        /// Written as the currency code of every payment record, whatever the receipt holds.
        /// </summary>
        private const string Currency_Code = "USD";

        #region CSV Columns

        public static readonly string[] Columns = new string[] {
            "erpKey",
            "companyErpKey",
            "paymentType",
            "isOpen",
            "paymentDate",
            "postDate",
            "paymentAmount",
            "unappliedAmount",
            "currencyRate",
            "baseCurrencyPaymentAmount",
            "baseCurrencyUnappliedAmount",
            "tenderType",
            "memoText",
            "currencyCode",
            "referenceCode",
            "isVoided",
            "onMatchAction"
        };

        #endregion CSV Columns

        public static string GetErpKey(this BLL.CashReceipt receipt)
        {
            return receipt.JournalGUID.ToString();
        }

        public static bool IsOpen(this BLL.CashReceipt receipt)
        {
            // A receipt with money not applied to invoices counts as open. For example,
            // NonInvoiceAmount 25.00 gives true, while 0 or a negative value gives false.
            return receipt.NonInvoiceAmount > 0;
        }

        public static List<CashReceiptDetail> GetVisibleDetails(this BLL.CashReceipt receipt)
        {
            // This selects the cash, invoice and non-invoice rows that carry an amount.
            var visibleDetails = receipt.CashReceiptDetails.Where<CashReceiptDetail>(p => p.RowNumber > 0
                        && ((p.RowType == JrnlRowType.ar_cash) || (p.RowType == JrnlRowType.ar_invoice)
                        || (p.RowType == JrnlRowType.ar_noninvdist))
                        && p.Amount != 0).ToList();

            // Check the lines sum to the total
            if (visibleDetails.Sum(p => p.Amount) != -receipt.MainAmount)
            {
                // A mismatch only logs a warning; the filtered rows are still returned. For
                // example, with MainAmount 100, rows summing to -100 pass without a warning.
                SageNetworkLogFile.Instance.Warning("Lines to not equal total.  Receipt Number:" + receipt.Reference);
            }

            return visibleDetails;
        }

        public static ExtractedRecord ExtractData(this BLL.CashReceipt receipt, string companyErpKey)
        {
            // Each AppendField call fills the next position, so fields must stay in the order of
            // Columns.
            var builder = new CsvLineBuilder(ReceiptExtensions.Columns.Length);

            builder.AppendField(receipt.GetErpKey(), 100);
            builder.AppendField(companyErpKey, 100);
            builder.AppendField("AR Payment");
            builder.AppendField(receipt.IsOpen() ? "Open" : "Closed");
            // The payment date and the post date both come from the ledger date, formatted as
            // yyyy-MM-dd.
            builder.AppendField(receipt.LedgerKey.Date, "yyyy-MM-dd");
            builder.AppendField(receipt.LedgerKey.Date, "yyyy-MM-dd");
            builder.AppendField(receipt.MainAmount);
            builder.AppendField(receipt.NonInvoiceAmount);
            // The rate is fixed at 1.0, so the base currency amounts in the next two fields repeat
            // the payment and unapplied amounts.
            builder.AppendField(1.0m);
            builder.AppendField(receipt.MainAmount);
            builder.AppendField(receipt.NonInvoiceAmount);
            builder.AppendField(receipt.PaymentMethod);
            builder.AppendField(receipt.Memo, 75);
            builder.AppendField(Currency_Code, 3);
            builder.AppendField(receipt.Reference);
            // The receipt is marked voided when TrxVoidedBy is greater than zero.
            builder.AppendField(receipt.TrxVoidedBy > 0 ? true : false);
            builder.AppendField("Update");

            return new ExtractedRecord()
            {
                CsvLine = builder.ToString(),
                ErpKey = receipt.GetErpKey(),
                Revision = receipt.Revision.ToInt(),
                Key = receipt.JournalGUID
            };
        }
    }
}
