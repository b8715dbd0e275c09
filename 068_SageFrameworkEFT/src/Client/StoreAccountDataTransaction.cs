/*
 * Runs a store-account-data (vault) request. It stamps the transaction code into the system and
 * response values and forwards the request through the base executor. It then reads the result
 * code and passes a failure to the base error handling only when the account data was captured in
 * a mode other than Manual or None.
 */
using System.Collections.Generic;

using Sage.Framework.EFT.Interfaces;
using Sage.Framework.EFT.Client;

namespace Sage.Framework.EFT.Client
{
    class StoreAccountDataTransaction : TransactionExecutor
    {
        /// <summary>
        /// Method to execute the StoreAccountData transaction.
        /// </summary>
        /// <param name="rr"></param>
        /// <returns></returns>
        public override bool ExecuteTransaction(IEFTRequestResponse rr)
        {
            rr.SystemValues["TransactionCode"] = TransactionCodes.StoreAccountData;

            rr.ResponseValues["TransactionCode"] = TransactionCodes.StoreAccountData;

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"Store account data (vault) transaction");

            bool rv = this.ForwardTransaction(rr);

            // Both casts rely on the forward having left a ResultCode in ResponseValues and on the
            // request carrying an AccountDataAcquisitionMode.
            ResultCodes rsCode = (ResultCodes)rr.ResponseValues["ResultCode"];

            if (rsCode != ResultCodes.Success
                && (AccountDataAcquisitionModes)rr.RequestValues["AccountDataAcquisitionMode"] != AccountDataAcquisitionModes.Manual
                && (AccountDataAcquisitionModes)rr.RequestValues["AccountDataAcquisitionMode"] != AccountDataAcquisitionModes.None)
            {
                this.HandleErrorResults(rr);
            }

            // The forwarding result is returned whether or not error handling ran.
            return rv;
        }
    }
}
