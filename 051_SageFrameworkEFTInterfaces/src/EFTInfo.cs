namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// The dictionary key names the program uses, one class per dictionary; each is the same key
    /// text as in RequestValueKeys, ResponseValueKeys, AcquirerValueKeys and AppDataValueKeys.
    /// </summary>
    public static class EFTInfo
    {
        public static class RequestValues
        {
            public const string TransactionCode = RequestValueKeys.TransactionCodeKey;
            public const string AccountDataAcquisitionMode = RequestValueKeys.AccountDataAcquisitionMode;
            public const string AuthorizationObsolete = RequestValueKeys.AuthorizationObsolete;
            public const string AuthorizationRetired = RequestValueKeys.AuthorizationRetired;
            public const string PrimaryAccountNumber = RequestValueKeys.PrimaryAccountNumber;
            public const string ExpirationDate = RequestValueKeys.ExpirationDate;
            public const string CardHolderName = RequestValueKeys.CardHolderName;
            public const string CardHolderAddress = RequestValueKeys.CardHolderAddress;
            public const string CardHolderCity = RequestValueKeys.CardHolderCity;
            public const string CardHolderState = RequestValueKeys.CardHolderState;
            public const string CardHolderZip = RequestValueKeys.CardHolderZip;
            public const string CardHolderCountry = RequestValueKeys.CardHolderCountry;
            public const string AuthorizationAmount = RequestValueKeys.AuthorizationAmount;
            public const string TransactionDate = RequestValueKeys.TransactionDate;
            public const string TaxAmount = RequestValueKeys.TaxAmount;
            public const string ShippingAmount = RequestValueKeys.ShippingAmount;
            public const string ReceiptReference = RequestValueKeys.ReceiptReference;
            public const string ApplicationUserId = RequestValueKeys.ApplicationUserId;
            public const string OperatorComments = RequestValueKeys.OperatorComments;
            public const string CustomerTelephoneNumber = RequestValueKeys.CustomerTelephoneNumber;
            public const string CustomerNumber = RequestValueKeys.CustomerNumber;
            public const string OrderNumber = RequestValueKeys.OrderNumber;
            public const string PriorTransactionReference = RequestValueKeys.PriorTransactionReference;
            public const string PriorTransactionAccountDataReference = RequestValueKeys.PriorTransactionAccountDataReference;
            public const string CompanyName = RequestValueKeys.CompanyName;
            public const string CompanyAddress1 = RequestValueKeys.CompanyAddress1;
            public const string CompanyAddress2 = RequestValueKeys.CompanyAddress2;
            public const string CompanyCity = RequestValueKeys.CompanyCity;
            public const string CompanyState = RequestValueKeys.CompanyState;
            public const string CompanyZip = RequestValueKeys.CompanyZip;
            public const string CompanyTelephoneNumber = RequestValueKeys.CompanyTelephoneNumber;
        }

        public static class ResponseValues
        {
            public const string TransactionCode = ResponseValueKeys.TransactionCodeKey;
            public const string ResultCode = ResponseValueKeys.ResultCode;
            public const string Message = ResponseValueKeys.Message;
            public const string AuthorizationCode = ResponseValueKeys.AuthorizationCode;
            public const string AuthorizationAmount = ResponseValueKeys.AuthorizationAmount;
            public const string Reference = ResponseValueKeys.Reference;
            public const string MaskedPrimaryAccountNumber = ResponseValueKeys.MaskedPrimaryAccountNumber;
            public const string CardHolderName = ResponseValueKeys.CardHolderName;
            public const string OperatorComments = ResponseValueKeys.OperatorComments;
            public const string MerchantId = ResponseValueKeys.MerchantId;
            public const string MerchantKey = ResponseValueKeys.MerchantKey;
            public const string IsSageExchangeInstalled = ResponseValueKeys.IsSageExchangeInstalled;
        }

        public static class AcquirerValues
        {
            public const string MerchantId = AcquirerValueKeys.MerchantId;
            public const string MerchantKey = AcquirerValueKeys.MerchantKey;
            public const string AccessPoint = AcquirerValueKeys.AccessPoint;
        }

        public static class AppDataValues
        {
            public const string CompanyDataPath = Sage.Zenvato.EFT.Interfaces.AppDataValueKeys.CompanyDataPath;
            public const string CompanyGuid = Sage.Zenvato.EFT.Interfaces.AppDataValueKeys.CompanyGuid;
        }
    }
}
