using System.Security;

namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// Key names for the SystemValues dictionary, which only IEFTRequestResponse exposes.
    /// </summary>
    public class SystemValueKeys
    {
        // RR Property: Required, set by Client.  One of these values:
        //		TransactionTypes.CreditCard 
        //		TransactionTypes.DebitCard
        [KeyName]
        [DataType(typeof(TransactionTypes))]
        public const string TransactionType = @"TransactionType";

        // RR Property: Required, set by Client
        [KeyName]
        [DataType(typeof(TransactionCodes))]
        public const string TransactionCodeKey = @"TransactionCode";

        // RR Property: Required when TransactionCode is Sale, Pre-Authorization
        [KeyName]
        [DataType(typeof(AccountDataAcquisitionModes))]
        public const string AccountDataAcquisitionMode = @"AccountDataAcquisitionMode";

        // RR Property: Required when AccountDataAcquisitionMode is ManualEntry and the RR has not been
        // initialized with a reference to an entity's default or
        // AccountDataReferenceKeys.PrimaryAccountNumber, plus additional AccountDataReferenceKeys,
        // if required, for the entity type
        [KeyName]
        [DataType(typeof(string))]
        public const string PrimaryAccountNumber = @"PrimaryAccountNumber";	// RR Property: Required when the above key is set

        /// <summary>
        /// The DateTime counterpart to PrimaryAccountNumber above.
        /// </summary>
        [KeyName]
        [DataType(typeof(System.DateTime))]
        public const string ExpirationDate = @"ExpirationDate"; // RR Property: Required when the above key is set

        // RR Property: date/time (from local computer clock
        [KeyName]
        [DataType(typeof(System.DateTime))]
        public const string TransactionDate = @"TransactionDate";	// RR Property: Optional

        // RR Property: The dollar amount to be authorized.  
        [KeyName]
        [DataType(typeof(decimal))]
        public const string AuthorizationAmount = @"AuthorizationAmount";

        // RR Property: SaleTax or other levied tax amount not included the the authorization amount.
        [KeyName]
        [DataType(typeof(decimal))]
        public const string TaxAmount = @"TaxAmount";

        // RR Property: An authorization amount tax exemption indicator. This
        // value is only used when required (e.g. ZeroTaxIndicator=2 TXSERIES).
        [KeyName]
        [DataType(typeof(bool))]
        public const string TaxExempt = @"TaxExempt";

        // RR Property: Authorization amount shipping charges not included in the authorization amount.
        [KeyName]
        [DataType(typeof(decimal))]
        public const string ShippingAmount = @"ShippingAmount";

        // RR Property: Required, set by client
        [KeyName]
        [DataType(typeof(string))]
        public const string ApplicationUserId = @"ApplicationUserId";   // RR Property: Required, by client

        // RR Property: Optional, to be created as part of the process of being a RR
        [KeyName]
        [DataType(typeof(string))]
        public const string SystemUserId = @"SystemUserId"; // RR Property: Optional as described

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderName = @"CardHolderName";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderAddress = @"CardHolderAddress";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderCity = @"CardHolderCity";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderState = @"CardHolderState";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderZip = @"CardHolderZip";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderCountry = @"CardHolderCountry";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderEmailAddress = @"CardHolderEmailAddress";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string OrderNumber = @"OrderNumber";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CustomerNumber = @"CustomerNumber";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CustomerTelephoneNumber = @"CustomerTelephoneNumber";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CustomerFaxNumber = @"CustomerFaxNumber";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientName = @"RecipientName";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientAddress = @"RecipientAddress";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientCity = @"RecipientCity";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientState = @"RecipientState";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientZip = @"RecipientZip";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientCountry = @"RecipientCountry";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string Recipient = @"Recipient";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyName = @"CompanyName";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyAddress1 = @"CompanyAddress1";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyAddress2 = @"CompanyAddress2";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyCity = @"CompanyCity";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyState = @"CompanyState";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyZip = @"CompanyZip";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyCountry = @"CompanyCountry";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyTelephoneNumber = @"CompanyTelephoneNumber";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyFax = @"CompanyFax";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyEmailAddress = @"CompanyEmailAddress";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactName = @"ContactName";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactAddress1 = @"ContactAddress1";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactAddress2 = @"ContactAddress2";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactCity = @"ContactCity";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactState = @"ContactState";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactZip = @"ContactZip";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactCountry = @"ContactCountry";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactTelephoneNumber = @"ContactTelephoneNumber";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactEmailAddress = @"ContactEmailAddress";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string ContactFax = @"ContactFax";

        // RR Property: Optional, decimal
        [KeyName]
        [DataType(typeof(decimal))]
        public const string ReceiptReference = @"ReceiptReference";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionAuthorizationCode = @"PriorTransactionAuthorizationCode";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionReference = @"PriorTransactionReference";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionOrderNumber = @"PriorTransactionOrderNumber";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionID = @"PriorTransactionID";

        // RR Property: Optional
        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionAccountDataReference = @"PriorTransactionAccountDataReference";

        /// <summary>
        /// Compare with TransactionProcessorNames constants.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string TransactionProcessorName = @"TransactionProcessorName";

        /// <summary>
        /// Track data and CVV are stored as SecureString and not string, so readers must cast to
        /// SecureString.
        /// </summary>
        [KeyName]
        [DataType(typeof(SecureString))]
        public const string TrackData = @"TrackData";

        [KeyName]
        [DataType(typeof(SecureString))]
        public const string CVV = @"CVV";

        // device code identifies the device's Hardware (registry setting ImageEngine/RequestValueKeys/{Device}/Device/DeviceCode)
        [KeyName]
        [DataType(typeof(string))]
        public const string DeviceCode = @"DeviceCode";

        /// <summary>
        /// A string code with no enum behind it.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string IndustryCode = @"IndustryCode";
    }
}
