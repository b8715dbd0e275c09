using System.Collections.Generic;
using System.Linq;

using Sage.Framework.EFT.Interfaces;
using Sage.Framework.EFT.Client;

namespace Sage.Framework.EFT.Client
{
    /// <summary>
    /// Refund tags the request and response with the Refund code, then reuses the manual entry flow
    /// to collect card data and send it.
    /// </summary>
    class RefundTransaction : TransactionExecutor
    {
        /// <summary>
        /// Method to execute the Refund transaction.
        /// </summary>
        /// <param name="rr"></param>
        /// <returns></returns>
        public override bool ExecuteTransaction(IEFTRequestResponse rr)
        {
            rr.SystemValues["TransactionCode"] = TransactionCodes.Refund;

            rr.ResponseValues["TransactionCode"] = TransactionCodes.Refund;

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"Refund transaction");

            // The TransactionCode set above must already be in SystemValues and ResponseValues
            // before the manual entry flow runs, or it would not be sent as a refund.
            ManualEntryTransaction metrans = new ManualEntryTransaction();
            bool rv = metrans.ExecuteTransaction(rr);

            return rv;      // Exit with results returned from server
        }
    }
}
