/*
 * Extracts credit memo lines as CSV rows, one per visible detail, and resolves the sales invoice
 * each line applies to. A line is linked only when it has a nonzero link, is a Register row and
 * points at a sales invoice journal. Unlinked lines leave the invoice key and apply date empty.
 * IsRelatedInvoiceExtracted also requires that the invoice is posted and already has a stored
 * network hash.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Collections.Generic;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    internal static class CreditMemoDetailExtensions
    {
        public static string GetErpKey(this CustomerCreditMemoDetail detail) => $"{detail.GUID}";

        public static readonly string[] Columns =
        {
            "erpKey",
            "invoiceErpKey",
            "creditMemoInvoiceErpKey",
            "entryNumber",
            "applyToInvoiceDate",
            "creditMemoAppliedAmount",
            "onMatchAction"
        };
        /// <summary>
        /// Returns null in the three no-link cases. When a link exists but the invoice fails to
        /// load, it throws RecordNotFoundException, so a broken link surfaces as a failure rather
        /// than as an unlinked line.
        /// </summary>
        private static SalesInvoice GetRelatedSalesInvoice(this CustomerCreditMemoDetail creditMemoDetail)
        {
            int relatedInvoice = creditMemoDetail.LinkToAnotherTrx;
            if (relatedInvoice == 0) return null;
            if (creditMemoDetail.RowType != JrnlRowType.Register) return null;
            if (creditMemoDetail.AnotherTrxJournalExType != JournalExType.SalesInvoice) return null;

            var salesInvoice = new SalesInvoice();
            if (!salesInvoice.TryLoad(new KeyInfo<int>(relatedInvoice)))
            {
                throw new RecordNotFoundException($"Key : {relatedInvoice}",
                    $"Couldn't load sales invoice: {relatedInvoice}");
            }

            return salesInvoice;
        }

        /// <summary>
        /// Examples: a line with LinkToAnotherTrx 0 gives false, and a linked invoice with
        /// TrxIsPosted 0 gives false. Only a posted invoice whose erp key has a stored hash gives
        /// true.
        /// </summary>
        public static bool IsRelatedInvoiceExtracted(this CustomerCreditMemoDetail creditMemoDetail)
        {
            var salesInvoice = creditMemoDetail.GetRelatedSalesInvoice();
            if (salesInvoice == null) return false;
            if (salesInvoice.TrxIsPosted == 0) return false;

            return SageNetworkHash.DoesSageNetworkHashExist(7, salesInvoice.GetErpKey());
        }

        /// <summary>
        /// A single builder is reused for every visible detail and cleared after each row. Each
        /// ExtractedRecord is keyed by the detail GUID, not the memo's.
        /// </summary>
        public static List<ExtractedRecord> ExtractDetailData(this CustomerCreditMemo creditMemo)
        {
            List<ExtractedRecord> extractedRecords = new List<ExtractedRecord>();
            var creditMemoLineBuilder = new CsvLineBuilder(Columns.Length);
            foreach (var detail in creditMemo.GetVisibleDetails())
            {
                creditMemoLineBuilder.AppendField(detail.GetErpKey(), 100);
                // The invoice is loaded once per detail and used for both the invoice key and the
                // date column. This call can throw when a linked invoice is missing.
                var relatedSalesInvoice = detail.GetRelatedSalesInvoice();
                if (relatedSalesInvoice != null)
                {
                    creditMemoLineBuilder.AppendField(relatedSalesInvoice.GetErpKey(), 100);
                }
                else
                {
                    creditMemoLineBuilder.AppendField(string.Empty);
                }
                creditMemoLineBuilder.AppendField(creditMemo.GetErpKey(), 100);
                creditMemoLineBuilder.AppendField(detail.DistNumber);
                if (relatedSalesInvoice != null)
                {
                    // The apply date is the credit memo's ledger date, not the invoice's date.
                    creditMemoLineBuilder.AppendField(creditMemo.LedgerKey.Date, "yyyy-MM-dd");
                }
                else
                {
                    creditMemoLineBuilder.AppendField(string.Empty);
                }
                creditMemoLineBuilder.AppendField(detail.Amount);
                creditMemoLineBuilder.AppendField("Update");

                extractedRecords.Add(new ExtractedRecord
                {
                    ErpKey = detail.GetErpKey(),
                    CsvLine = creditMemoLineBuilder.ToString(),
                    Revision = detail.Revision.ToInt(),
                    Key = detail.GUID
                });

                // Without Clear, the next detail's fields would be appended after this row's.
                creditMemoLineBuilder.Clear();
            }

            return extractedRecords;
        }
    }
}
