/*
 * Converts a captured AI document into a vendor credit memo through the shared
 * TransactionProcessor base. The base calls back into these overrides to attach detail lines, fill
 * the due date and distribution counter, flip amount signs and open the credit memo window.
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
    public class CreditMemoTransProcessor : TransactionProcessor<VendorCreditMemo, VendorCreditMemoDetail>
    {
        protected override void AddTransactionDetail(VendorCreditMemo transaction, VendorCreditMemoDetail transactionDetail)
        {
            transaction.VendorCreditMemoDetails.Add(transactionDetail);
        }

        protected override void MapAdditionalTransactionProperties(VendorCreditMemo transaction, AIDoc_Result aiDocResult)
        {
            // The ?? operator means GetDefaultDueDate is used only when GetDueDate yields null.
            transaction.DateDue = GetDueDate(aiDocResult) ?? GetDefaultDueDate(aiDocResult);

            // Set from the detail count at the time this runs: with three details it becomes 2.
            transaction.LastUsedDistNumber = (uint)(transaction.VendorCreditMemoDetails.Count - 1);
        }

        protected override void SwitchAccountingSigns(VendorCreditMemo transaction)
        {
            // All three detail figures and both header figures are negated, so 125.50 becomes
            // -125.50 and -4 becomes 4.
            transaction.MainAmount = decimal.Negate(transaction.MainAmount);
            transaction.AmountPaid = decimal.Negate(transaction.AmountPaid);
            foreach (VendorCreditMemoDetail detail in transaction.VendorCreditMemoDetails)
            {
                detail.Amount = decimal.Negate(detail.Amount);
                detail.Quantity = decimal.Negate(detail.Quantity);
                detail.StockingQuantity = decimal.Negate(detail.StockingQuantity);
            }
        }

        public override void LaunchTransactionWindow(Guid JournalGuid)
        {
            // The base call runs first, and DrillDownKeys is read only after it returns.
            base.LaunchTransactionWindow(JournalGuid);
            LaunchUnmanagedWindow.LaunchVendorCreditMemosWindow(DrillDownKeys);
        }
    }
}
