/*
 * Runs a service check against the stored account data service. It marks the request as
 * ServiceCheck, forces Manual acquisition in both the request and system values, then forwards it
 * through the base executor and returns that result.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Sage.Framework.EFT.Interfaces;
using Sage.Framework.EFT.Client;

namespace Sage.Framework.EFT.Client
{
    class StoredAccountDataServiceCheck : TransactionExecutor
    {
        /// <summary>
        /// Method to execute the StoredAccountDataServiceCheck transaction.
        /// </summary>
        /// <param name="rr"></param>
        /// <returns></returns>
        public override bool ExecuteTransaction(IEFTRequestResponse rr)
        {
            rr.SystemValues["TransactionCode"] = TransactionCodes.ServiceCheck;

            rr.ResponseValues["TransactionCode"] = TransactionCodes.ServiceCheck;

            // Service Check Diagnostic AccountDataAcquisitionMode None + PerformDiagnostics - Not supported
            //
            rr.RequestValues["AccountDataAcquisitionMode"] = AccountDataAcquisitionModes.Manual;
            // The caller's own acquisition mode is overwritten in the request values, so any mode
            // it set is lost.
            rr.SystemValues["AccountDataAcquisitionMode"] = AccountDataAcquisitionModes.Manual;

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"Store account data (vault) transaction");

            return this.ForwardTransaction(rr);
        }
    }
}
