/*
 * Routes a credit request. A request carrying a prior transaction reference is forwarded as a
 * referenced credit. Otherwise the acquisition mode selects manual entry (Manual and SemiAutomatic
 * alike) or a no-op. The boolean goes back to EFTClient.Execute, where true ends its loop.
 */
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
  class CreditTransaction : TransactionExecutor
  {
    public override bool ExecuteTransaction(IEFTRequestResponse rr)
    {
      bool result = true;
      // The acquisition mode is read only when no prior reference is present, since unboxing
      // throws when the request lacks one.
      AccountDataAcquisitionModes acquisitionMode;

      if(rr.RequestValues.ContainsKey(RequestValueKeys.PriorTransactionReference))
      {
        result = DoCreditTransaction(rr);
      }
      else
      {
        // Modes with no case, such as Automatic, leave result true and send nothing.
        acquisitionMode = (AccountDataAcquisitionModes)rr.RequestValues[RequestValueKeys.AccountDataAcquisitionMode];
        switch(acquisitionMode)
        {
          case AccountDataAcquisitionModes.Manual:
            result = DoManualCreditTransaction(rr);
            break;
          case AccountDataAcquisitionModes.SemiAutomatic:
            result = DoManualCreditTransaction(rr);
            break;
          case AccountDataAcquisitionModes.NoPrompt:
            result = DoNoPromptCreditTransaction(rr);
            break;
        }
      }
      return result;
    }

    protected bool DoCreditTransaction(IEFTRequestResponse rr)
    {
      rr.SystemValues[RequestValueKeys.TransactionCode] = TransactionCodes.Credit;
      rr.ResponseValues[RequestValueKeys.TransactionCode] = TransactionCodes.Credit;
      // AuthorizationAmount must be present in RequestValues or the indexer throws; the reference
      // is guaranteed by the check in ExecuteTransaction.
      rr.SystemValues[RequestValueKeys.AuthorizationAmount] = rr.RequestValues[RequestValueKeys.AuthorizationAmount];
      rr.SystemValues[RequestValueKeys.PriorTransactionReference] = rr.RequestValues[RequestValueKeys.PriorTransactionReference];

      EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, "Credit transaction");

      bool result = ForwardTransaction(rr);
      // Error handling runs whatever the result.
      this.HandleErrorResults(rr);
      return result;
    }

    protected bool DoManualCreditTransaction(IEFTRequestResponse rr)
    {
      ManualEntryTransaction met;
      
      rr.SystemValues[RequestValueKeys.TransactionCode] = TransactionCodes.Credit;
      rr.ResponseValues[RequestValueKeys.TransactionCode] = TransactionCodes.Credit;
      // The credit code is set first so that the manual-entry executor carries it.
      met = new ManualEntryTransaction();
      return met.ExecuteTransaction(rr);
    }

    protected bool DoNoPromptCreditTransaction(IEFTRequestResponse rr)
    {
      // Reports completion without changing rr.
      return true;
    }
  }
}
