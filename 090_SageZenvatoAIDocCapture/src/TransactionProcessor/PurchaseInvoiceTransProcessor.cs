/*
 * Converts a captured AI document into a purchase invoice through the shared TransactionProcessor
 * base. It attaches detail lines, fills the due date and distribution counter, and opens the
 * purchases window. It does not override sign switching, so the base behaviour applies.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Privolia.AIDocCapture.Model;
using Sage.Zenvato.InterOp.Managed;
namespace Sage.Zenvato.AIDocCapture.TransactionProcessor
{
    public class PurchaseInvoiceTransProcessor : TransactionProcessor<PurchaseInvoice, PurchaseInvoiceDetail>
    {
        protected override void AddTransactionDetail(PurchaseInvoice transaction, PurchaseInvoiceDetail transactionDetail)
        {
            transaction.PurchaseInvoiceDetails.Add(transactionDetail);
        }

        protected override void MapAdditionalTransactionProperties(PurchaseInvoice transaction, AIDoc_Result aiDocResult)
        {
            // GetDefaultDueDate is consulted only when GetDueDate returns null.
            transaction.DateDue = GetDueDate(aiDocResult) ?? GetDefaultDueDate(aiDocResult);

            // Holds the detail count minus one at the time it runs: five details give 4.
            transaction.LastUsedDistNumber = (uint)(transaction.PurchaseInvoiceDetails.Count - 1);
        }

        public override void LaunchTransactionWindow(Guid JournalGuid)
        {
            // DrillDownKeys is read only after the base call has run.
            base.LaunchTransactionWindow(JournalGuid);
            LaunchUnmanagedWindow.LaunchPurchasesWindow(DrillDownKeys);
        }
    }
}
