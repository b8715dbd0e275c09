// LaunchUnmanagedWindow.LaunchTransactionReviewWindow: 090's AI document capture opens a captured purchase
// (or vendor credit memo) for review in the main program's own window. The native window reaches the
// managed transaction through a GCHandle (071's PopulateManagedPurchaseInvoice/VendorCreditMemo read it)
// and hands the document back by orchestration id (010's RegisterAIDCTransInReview).
using System;
using System.Runtime.InteropServices;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.InterOp.Managed
{
    public partial class LaunchUnmanagedWindow
    {
        /// <summary>
        /// Opens the purchases (or vendor credits) window filled from <paramref name="transaction"/>; the IDs
        /// passed are the orchestration id, the document's file name and the transaction's handle.
        /// </summary>
        public static void LaunchTransactionReviewWindow(object transaction, Guid orchestrationId, string fileName, JournalExType journalType)
        {
            int windowType = journalType == JournalExType.VendorCreditMemo
                ? (int)PegMenuCommands.PEGCMD_VENDORCREDITS
                : (int)PegMenuCommands.PEGCMD_PURCHASES;
            IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(transaction));
            LaunchWindow(new[] { orchestrationId.ToString(), fileName ?? string.Empty, handle.ToInt64().ToString() }, windowType, false, 0);
        }
    }
}
