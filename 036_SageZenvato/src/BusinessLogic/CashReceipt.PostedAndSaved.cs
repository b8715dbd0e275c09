// CashReceipt.IsCrossPayment and CashReceipt.PostedAndSaved, which 077's payment cloud uses to tell the service
// about receipts entered by hand for invoices that carry a pay-now link.
using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class CashReceipt
    {
        private static EventHandler s_postedAndSaved;

        /// <summary>True for money paid to a customer (or received from a vendor) instead of received from a customer.</summary>
        public bool IsCrossPayment
        {
            get { return PayCustOrRecVend; }
        }

        /// <summary>
        /// Raised with the receipt as sender after a posted receipt was saved in this program (over the static
        /// saved event, which the save raises with the receipt itself).
        /// </summary>
        public static event EventHandler PostedAndSaved
        {
            add
            {
                if (s_postedAndSaved == null)
                {
                    CashReceiptSaved += OnCashReceiptSavedForPosted;
                }

                s_postedAndSaved += value;
            }
            remove
            {
                s_postedAndSaved -= value;
                if (s_postedAndSaved == null)
                {
                    CashReceiptSaved -= OnCashReceiptSavedForPosted;
                }
            }
        }

        private static void OnCashReceiptSavedForPosted(object sender, SavedEventArgs e)
        {
            if (sender is CashReceipt receipt && receipt.Posted)
            {
                s_postedAndSaved?.Invoke(receipt, EventArgs.Empty);
            }
        }
    }
}
