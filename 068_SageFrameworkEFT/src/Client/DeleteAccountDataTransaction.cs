/*
 * Forwards a delete-account-data request. The transaction code is stamped and the acquisition mode
 * forced to Automatic in both request and system values. The forwarding result is returned, and
 * HandleErrorResults runs only when the response's result code is not Success.
 */
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
  class DeleteAccountDataTransaction : TransactionExecutor
  {
    public override bool ExecuteTransaction(IEFTRequestResponse rr)
    {
      rr.SystemValues[RequestValueKeys.TransactionCode] = TransactionCodes.DeleteAccountData;
      rr.ResponseValues[RequestValueKeys.TransactionCode] = TransactionCodes.DeleteAccountData;
      rr.RequestValues[RequestValueKeys.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Automatic; // Force this.
      rr.SystemValues[RequestValueKeys.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Automatic; // Force this.

      EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, "Delete account data (vault) transaction");

      bool result = ForwardTransaction(rr);

      if ((ResultCodes)rr.ResponseValues[RequestValueKeys.ResultCode] != ResultCodes.Success)
      {
        HandleErrorResults(rr);
      }
      return result;
    }
  }
}
