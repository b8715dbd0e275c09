namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// The short key-name sets the EFT client and its acquirer use; each name is the same key text
    /// as in RequestValueKeys, ResponseValueKeys, AcquirerValueKeys and SystemValueKeys.
    /// </summary>
    public class RequestKeys
    {
        public const string TransactionCode = SystemValueKeys.TransactionCodeKey;
        public const string PrimaryAccountNumber = SystemValueKeys.PrimaryAccountNumber;
        public const string ExpirationDate = SystemValueKeys.ExpirationDate;
        public const string PriorTransactionAccountDataReference = SystemValueKeys.PriorTransactionAccountDataReference;
        public const string MerchantId = AcquirerValueKeys.MerchantId;
        public const string MerchantKey = AcquirerValueKeys.MerchantKey;
    }

    public class ResponseKeys
    {
        public const string ResultCode = ResponseValueKeys.ResultCode;
        public const string Message = ResponseValueKeys.Message;
    }

    public class ResultCodeKeys
    {
        public const string ResultCode = ResponseValueKeys.ResultCode;
    }

    public class MerchantCredentialKeys
    {
        public const string MerchantId = ResponseValueKeys.MerchantId;
        public const string MerchantKey = ResponseValueKeys.MerchantKey;
    }

    public class TransactionProcessorKeys
    {
        public const string TransactionProcessorName = SystemValueKeys.TransactionProcessorName;
    }
}
