/*
 * Voids an earlier transaction by forwarding the caller's PriorTransactionReference under the Void
 * code.
 */
using System;
using System.Collections.Generic;

using Sage.Framework.EFT.Interfaces;
using Sage.Framework.EFT.Client;

namespace Sage.Framework.EFT.Client
{
    class VoidTransaction : TransactionExecutor
    {
        /// <summary>
        /// Method to execute the Void transaction.
        /// </summary>
        /// <param name="rr"></param>
        /// <returns></returns>
        public override bool ExecuteTransaction(IEFTRequestResponse rr)
        {
            bool rv = true;

            // Without a reference the request is never forwarded. A Data_Missing result and a
            // message go back instead, yet the method still returns true, so callers must check
            // ResultCode rather than the return value.
            if (!rr.RequestValues.ContainsKey("PriorTransactionReference"))
            {
                rr.ResponseValues["ResultCode"] = ResultCodes.Data_Missing;
                rr.ResponseValues["Message"] = "Missing Reference value";
                return rv;
            }

            rr.SystemValues["TransactionCode"] = TransactionCodes.Void;
            rr.ResponseValues["TransactionCode"] = TransactionCodes.Void;
            // Copied into the system values so the forwarded request carries the reference.
            rr.SystemValues["PriorTransactionReference"] = rr.RequestValues["PriorTransactionReference"];
            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"Void transaction");
            rv = this.ForwardTransaction(rr);

            return rv;
        }
    }
}
