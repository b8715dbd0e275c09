using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
    /// <summary>
    /// Sends a card transaction whose card data the payment module collects (manual entry or swipe
    /// in the module, or a stored account reference): checks the merchant credentials, sends the
    /// request under the transaction code already set, and shows the error message for a result
    /// other than Success.
    /// </summary>
    public class ManualEntryTransaction : TransactionExecutor
    {
        public override bool ExecuteTransaction(IEFTRequestResponse rr)
        {
            if (!ValidateMerchantAccountData(rr))
            {
                return true;
            }

            if (!rr.SystemValues.ContainsKey(RequestValueKeys.TransactionCode))
            {
                rr.SystemValues[RequestValueKeys.TransactionCode] = rr.RequestValues[RequestValueKeys.TransactionCode];
            }
            rr.ResponseValues[RequestValueKeys.TransactionCode] = rr.SystemValues[RequestValueKeys.TransactionCode];

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, "Manual entry transaction: {0}", rr.SystemValues[RequestValueKeys.TransactionCode].ToString());

            bool result = ForwardTransaction(rr);
            if (result && (ResultCodes)rr.ResponseValues[RequestValueKeys.ResultCode] != ResultCodes.Success)
            {
                HandleErrorResults(rr);
            }
            return true;
        }
    }
}
