/*
 * Runs a card-present account capabilities query through the shared TransactionExecutor forwarding
 * path and shows an error message for any result code other than Success.
 */
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
    class AccountCapabilitiesQuery : TransactionExecutor
    {
        public override bool ExecuteTransaction(IEFTRequestResponse rr)
        {
            rr.SystemValues["TransactionCode"] = TransactionCodes.QueryAccountCapabilities;
            rr.ResponseValues["TransactionCode"] = TransactionCodes.QueryAccountCapabilities;
            rr.RequestValues["AccountDataAcquisitionMode"] = AccountDataAcquisitionModes.CardPresent;
            rr.SystemValues["AccountDataAcquisitionMode"] = AccountDataAcquisitionModes.CardPresent;
            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, "Account capabilities query");
            bool success = ForwardTransaction(rr);

            // ForwardTransaction returns true whenever a server object exists, so the result code
            // decides whether HandleErrorResults runs; its return value is not used here.
            if ((ResultCodes)rr.ResponseValues["ResultCode"] != ResultCodes.Success)
            {
                HandleErrorResults(rr);
            }

            return success;
        }
    }
}
