using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System.Collections.Generic;

using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    /// <summary>
    /// Builds "paymentapplied" rows, one per invoice application of a cash receipt.
    /// </summary>
    static class ReceiptDetailsExtensions
    {
        #region CSV Columns

        /// <summary>
        /// The field order in ExtractDetailData must match this array position by position.
        /// </summary>
        public static readonly string[] Columns = new string[] {
            "erpKey",
            "invoiceErpKey",
            "paymentErpKey",
            "entryNumber",
            "applyToInvoiceDate",
            "paymentAppliedAmount",
            "onMatchAction"
        };

        #endregion CSV Columns

        public static string GetErpKey(this BLL.CashReceiptDetail receiptDetail)
        {
            return receiptDetail.GUID.ToString();
        }

        public static List<ExtractedRecord> ExtractDetailData(this BLL.CashReceipt receipt)
        {
            List<ExtractedRecord> list = new List<ExtractedRecord>();

            // Create the CDV column mapping for these detail onject.  The columns should be the same size as the Columns array and in specific positions
            var builder = new CsvLineBuilder(ReceiptDetailsExtensions.Columns.Length);
            // Only rows with a nonzero amount and an ar_cash, ar_invoice or ar_noninvdist row type
            // are returned, and a sum mismatch is only logged.
            var lines = receipt.GetVisibleDetails();
            foreach (var line in lines)
            {
                // If a Null happens on the SalesInvoice then we the remaining lines would be
                // non AR activities and the syntax doesn't apply to these objects, so skip them.
                if (line.SalesInvoice == null)
                    break;

                builder.Clear();
                builder.AppendField(line.GetErpKey(), 100);
                builder.AppendField(line.SalesInvoice.GetErpKey(), 100);
                builder.AppendField(receipt.GetErpKey(), 100);
                builder.AppendField(line.DistNumber);
                if (line.SalesInvoice != null)
                {
                    // The receipt's ledger date is used as the apply date, not a date taken from
                    // the line.
                    builder.AppendField(receipt.LedgerKey.Date, "yyyy-MM-dd");
                }
                else
                {
                    builder.AppendField(string.Empty, 0);
                }
                
                builder.AppendField(line.Amount);
                // Regular extracts always ask for an upsert. Only deletion records send "Delete".
                builder.AppendField("Update");

                list.Add(new ExtractedRecord()
                {
                    ErpKey = line.GetErpKey(),
                    CsvLine = builder.ToString(),
                    Revision = line.Revision.ToInt(),
                    Key = line.GUID
                });
            }

            return list;
        }
    }
}
