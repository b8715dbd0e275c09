/*
 * Lists the keys for values a transaction returns, each tagged with the type its value should
 * hold, and each string equal to its field name except TransactionCodeKey. AccountCapabilities
 * alone is written without the verbatim @ prefix, which makes no difference to its value.
 */
using System;

namespace Sage.Framework.EFT.Interfaces
{
    public class ResponseValueKeys
    {
        /// <summary>
        /// Same string as RequestValueKeys.TransactionCodeKey, so within one dictionary a request's
        /// code and a response's code share one entry.
        /// </summary>
        [KeyName]
        [DataType(typeof(TransactionCodes))]
        public const string TransactionCodeKey = @"TransactionCode";

        /// <summary>
        /// Holds a TransactionStatusCodes value; Settled and Captured are both stored as 3.
        /// </summary>
        [KeyName]
        [DataType(typeof(TransactionStatusCodes))]
        public const string TransactionStatusCode = @"TransactionStatusCode";

        [KeyName]
        [DataType(typeof(bool))]
        public const string IsInCurrentBatch = @"IsInCurrentBatch";

        /// <summary>
        /// Several ResultCodes names share a number: Success and Approved are both 1, and Unknown
        /// and None are 0 like NotExecuted. RawResultCode beside this key is a string kept as a
        /// separate entry.
        /// </summary>
        [KeyName]
        [DataType(typeof(ResultCodes))]
        public const string ResultCode = @"ResultCode";

        [KeyName]
        [DataType(typeof(string))]
        public const string RawResultCode = @"RawResultCode";

        [KeyName]
        [DataType(typeof(string))]
        public const string AuthorizationCode = @"AuthorizationCode";

        [KeyName]
        [DataType(typeof(string))]
        public const string Message = @"Message";

        /// <summary>
        /// CVVResultCode and InitialCVVResultCode are separate entries of the same enum type, so
        /// writing one does not change the other.
        /// </summary>
        [KeyName]
        [DataType(typeof(CVVResultCodes))]
        public const string CVVResultCode = @"CVVResultCode";

        [KeyName]
        [DataType(typeof(CVVResultCodes))]
        public const string InitialCVVResultCode = @"InitialCVVResultCode";

        /// <summary>
        /// AVS codes are flags: a result of AddressMatch | Zip5Match reads back as
        /// AddressAndZip5Match, which is 0x0005.
        /// </summary>
        [KeyName]
        [DataType(typeof(AVSResultCodes))]
        public const string AVSResultCode = @"AVSResultCode";

        [KeyName]
        [DataType(typeof(AVSResultCodes))]
        public const string InitialAVSResultCode = @"InitialAVSResultCode";

        [KeyName]
        [DataType(typeof(string))]
        public const string RiskIndicator = @"RiskIndicator";

        [KeyName]
        [DataType(typeof(string))]
        public const string Reference = @"Reference";

        [KeyName]
        [DataType(typeof(string))]
        public const string OrderNumber = @"OrderNumber";

        [KeyName]
        [DataType(typeof(decimal))]
        public const string AuthorizationAmount = @"AuthorizationAmount";

        [KeyName]
        [DataType(typeof(string))]
        public const string TransactionID = @"TransactionID";

        [KeyName]
        [DataType(typeof(string))]
        public const string AccountDataReference = @"AccountDataReference";

        [KeyName]
        [DataType(typeof(DateTime))]
        public const string ExpirationDate = @"ExpirationDate";

        /// <summary>
        /// Only the masked account number is a string here; the full number comes back, if at all,
        /// as a byte array under EncryptedPrimaryAccountNumber.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string MaskedPrimaryAccountNumber = @"MaskedPrimaryAccountNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderName = @"CardHolderName";

        [KeyName]
        [DataType(typeof(string))]
        public const string OperatorComments = @"OperatorComments";

        [KeyName]
        [DataType(typeof(bool))]
        public const string IsACHAccount = @"IsACHAccount";

        [KeyName]
        [DataType(typeof(bool))]
        public const string IsSageExchangeInstalled = @"IsSageExchangeInstalled";

        [KeyName]
        [DataType(typeof(byte[]))]
        public const string EncryptedPrimaryAccountNumber = @"EncryptedPrimaryAccountNumber";

        [KeyName]
        [DataType(typeof(byte[]))]
        public const string EncryptedExpirationDate = @"EncryptedExpirationDate";

        [KeyName]
        [DataType(typeof(byte[]))]
        public const string EncryptedCardHolderName = @"EncryptedCardHolderName";

        /// <summary>
        /// Tagged int here and Int32 in RequestValueKeys, which are the same type.
        /// </summary>
        [KeyName]
        [DataType(typeof(int))]
        public const string SavedAccountDataEncryptionKeyId = @"SavedAccountDataEncryptionKeyId";

        /// <summary>
        /// MerchantId and MerchantKey use the same strings as the AcquirerValueKeys entries of
        /// those names.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantId = @"MerchantId";

        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantKey = @"MerchantKey";

        /// <summary>
        /// Holds AccountCapabilities flags; for example CreditCard | VaultStorage is 0x0006. The
        /// constant shares its name with the enum, but typeof still resolves to the type, since
        /// typeof takes only a type.
        /// </summary>
        [KeyName]
        [DataType(typeof(AccountCapabilities))]
        public const string AccountCapabilities = "AccountCapabilities";
    }
}
