/*
 * Lists the keys a caller uses to fill a transaction request, each tagged with the type its value
 * should hold. Every constant's string equals its field name except TransactionCodeKey. The values
 * live in Object dictionaries, so these tags are the only place the expected types are written
 * down, and a reader unboxing a value must cast to exactly that type. Two untagged constants at
 * the end give other names for keys already listed.
 */
using System;
using System.Security;

namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// Many of these strings recur in SystemValueKeys and ResponseValueKeys; equal strings address
    /// the same dictionary entry, whichever class is used to name them.
    /// </summary>
    public class RequestValueKeys
    {
        [KeyName]
        [DataType(typeof(string))]
        public const string RequestId = @"RequestId";

        /// <summary>
        /// Holds a TransactionTypes value, for example CreditCard, which is 1.
        /// </summary>
        [KeyName]
        [DataType(typeof(TransactionTypes))]
        public const string TransactionType = @"TransactionType";

        /// <summary>
        /// The field is named TransactionCodeKey but its string is "TransactionCode"; the
        /// TransactionCode constant at the end is that same string, so either name reaches one
        /// entry.
        /// </summary>
        [KeyName]
        [DataType(typeof(TransactionCodes))]
        public const string TransactionCodeKey = @"TransactionCode";

        /// <summary>
        /// Holds an AccountDataAcquisitionModes value; several of its names share a number, so
        /// Swipe, Swiped and MSR are all stored as 1.
        /// </summary>
        [KeyName]
        [DataType(typeof(AccountDataAcquisitionModes))]
        public const string AccountDataAcquisitionMode = @"AccountDataAcquisitionMode";

        /// <summary>
        /// The plain account number is a string, while EncryptedPrimaryAccountNumber holds a byte
        /// array under its own key, so both can sit in one dictionary.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string PrimaryAccountNumber = @"PrimaryAccountNumber";

        /// <summary>
        /// Holds a DateTime rather than text, so card input has to be turned into a DateTime before
        /// it is stored.
        /// </summary>
        [KeyName]
        [DataType(typeof(DateTime))]
        public const string ExpirationDate = @"ExpirationDate";

        /// <summary>
        /// The three Encrypted keys each hold a byte array; SavedAccountDataEncryptionKeyId below
        /// is the only key in this class tagged as an integer.
        /// </summary>
        [KeyName]
        [DataType(typeof(byte[]))]
        public const string EncryptedPrimaryAccountNumber = @"EncryptedPrimaryAccountNumber";

        [KeyName]
        [DataType(typeof(byte[]))]
        public const string EncryptedExpirationDate = @"EncryptedExpirationDate";

        [KeyName]
        [DataType(typeof(byte[]))]
        public const string EncryptedCardHolderName = @"EncryptedCardHolderName";

        [KeyName]
        [DataType(typeof(Int32))]
        public const string SavedAccountDataEncryptionKeyId = @"SavedAccountDataEncryptionKeyId";

        [KeyName]
        [DataType(typeof(DateTime))]
        public const string TransactionDate = @"TransactionDate";

        /// <summary>
        /// AuthorizationAmount, TaxAmount and ShippingAmount are decimal, so a boxed double or int
        /// stored under them fails a cast to decimal.
        /// </summary>
        [KeyName]
        [DataType(typeof(decimal))]
        public const string AuthorizationAmount = @"AuthorizationAmount";

        [KeyName]
        [DataType(typeof(decimal))]
        public const string TaxAmount = @"TaxAmount";

        /// <summary>
        /// Boolean is the same type as the bool used for the two Authorization flags near the end.
        /// </summary>
        [KeyName]
        [DataType(typeof(Boolean))]
        public const string TaxExempt = @"TaxExempt";

        [KeyName]
        [DataType(typeof(decimal))]
        public const string ShippingAmount = @"ShippingAmount";

        /// <summary>
        /// A string key with no counterpart in SystemValueKeys.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string ISOCurrencyCode = @"ISOCurrencyCode";

        /// <summary>
        /// Tagged decimal, unlike the string-valued references elsewhere in this class;
        /// SystemValueKeys also tags it decimal.
        /// </summary>
        [KeyName]
        [DataType(typeof(decimal))]
        public const string ReceiptReference = @"ReceiptReference";

        [KeyName]
        [DataType(typeof(string))]
        public const string ApplicationUserId = @"ApplicationUserId";

        [KeyName]
        [DataType(typeof(string))]
        public const string SystemUserId = @"SystemUserId";

        /// <summary>
        /// The CardHolder keys through CardHolderEmailAddress are all strings, and the address is
        /// one string, not split into two lines as the Company and Contact addresses are.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderName = @"CardHolderName";

        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderAddress = @"CardHolderAddress";

        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderCity = @"CardHolderCity";

        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderState = @"CardHolderState";

        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderZip = @"CardHolderZip";

        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderCountry = @"CardHolderCountry";

        [KeyName]
        [DataType(typeof(string))]
        public const string CardHolderEmailAddress = @"CardHolderEmailAddress";

        [KeyName]
        [DataType(typeof(string))]
        public const string OrderNumber = @"OrderNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string CustomerNumber = @"CustomerNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string CustomerTelephoneNumber = @"CustomerTelephoneNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string CustomerFaxNumber = @"CustomerFaxNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string OperatorComments = @"OperatorComments";

        /// <summary>
        /// Recipient is a separate key from RecipientName, so a value stored under one is not found
        /// under the other.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientName = @"RecipientName";

        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientAddress = @"RecipientAddress";

        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientCity = @"RecipientCity";

        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientState = @"RecipientState";

        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientZip = @"RecipientZip";

        [KeyName]
        [DataType(typeof(string))]
        public const string RecipientCountry = @"RecipientCountry";

        [KeyName]
        [DataType(typeof(string))]
        public const string Recipient = @"Recipient";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyName = @"CompanyName";

        /// <summary>
        /// Company and Contact addresses each take two string keys, Address1 and Address2.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyAddress1 = @"CompanyAddress1";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyAddress2 = @"CompanyAddress2";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyCity = @"CompanyCity";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyState = @"CompanyState";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyZip = @"CompanyZip";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyCountry = @"CompanyCountry";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyTelephoneNumber = @"CompanyTelephoneNumber";

        /// <summary>
        /// The fax keys differ in form: CustomerFaxNumber, but CompanyFax and ContactFax. The
        /// default string comparer of Dictionary matches exactly, so "CompanyFaxNumber" would not
        /// find this entry.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyFax = @"CompanyFax";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyEmailAddress = @"CompanyEmailAddress";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactName = @"ContactName";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactAddress1 = @"ContactAddress1";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactAddress2 = @"ContactAddress2";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactCity = @"ContactCity";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactState = @"ContactState";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactZip = @"ContactZip";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactCountry = @"ContactCountry";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactTelephoneNumber = @"ContactTelephoneNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactEmailAddress = @"ContactEmailAddress";

        [KeyName]
        [DataType(typeof(string))]
        public const string ContactFax = @"ContactFax";

        /// <summary>
        /// The four PriorTransaction keys are strings; SystemValueKeys has a PriorTransactionID key
        /// that has no counterpart here.
        /// </summary>
        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionAuthorizationCode = @"PriorTransactionAuthorizationCode";

        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionReference = @"PriorTransactionReference";

        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionOrderNumber = @"PriorTransactionOrderNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string PriorTransactionAccountDataReference = @"PriorTransactionAccountDataReference";

        /// <summary>
        /// AuthorizationObsolete and AuthorizationRetired are bool keys with different strings, so
        /// setting one leaves the other absent.
        /// </summary>
        [KeyName]
        [DataType(typeof(bool))]
        public const string AuthorizationObsolete = @"AuthorizationObsolete";

        [KeyName]
        [DataType(typeof(bool))]
        public const string AuthorizationRetired = @"AuthorizationRetired";

        /// <summary>
        /// The names the EFT client uses for the transaction code key and for the response's
        /// result code key.
        /// </summary>
        public const string TransactionCode = TransactionCodeKey;
        /// <summary>
        /// Borrows ResponseValueKeys.ResultCode, whose ResultCodes tag lives there, not here. Being
        /// const, both aliases are copied into callers when they compile, so changing a string
        /// means recompiling them. Neither alias carries KeyName or DataType, so a search for
        /// tagged fields finds each string once, under its main name.
        /// </summary>
        public const string ResultCode = ResponseValueKeys.ResultCode;
    }
}
