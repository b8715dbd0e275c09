using System;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Card payment request and response in one object, covering cardholder input, processing data
    /// and the authorization result.
    /// </summary>
    public class EFTCreditCardInfo
    {
        /// <summary>
        /// Explicit numbers, so values may be stored or exchanged by number. Keep existing numbers
        /// unchanged.
        /// </summary>
        public enum ResultCodes
        {
            Invalid                     = -1,
            NotExecuted		            = 0,
			Approved		            = 1,
			VoiceApproved	            = 2, // Approved via Voice Auth
			AccountDataSaved            = 3,
			Declined		            = 4,
			Referral		            = 5, // Call for voice authorization
			Canceled		            = 6,
			CommunicationError          = 7, // Communication error with host computer
			RequestValueError           = 8, // Check one or more values in request
			AcquirerValueError          = 9  // Check one or more values in request
        }

        public EFTCreditCardInfo() { }

        #region Cardholder properties visible by the UI

        public string Name {get; set;}

        public string Address {get; set;}

        public string City {get; set;}

        public string State {get; set;}

        public string Zip {get; set;}

        public string Country {get; set;}

        public string Email {get; set;}

        public string Phone {get; set;}

        public string Comment {get; set;}

        public DateTime ReceiptDate {get; set;}

        public decimal Amount { get; set;}

        public decimal TaxAmount {get; set;}

        public decimal ShippingAmount {get; set;}

        public Guid StoredAccountReference {get; set;}

        #endregion

        #region Properties used for the MS layer

        // PAN - Personal Account Number, or Credit Card Number
        public string PAN {get; set;}

        public DateTime ExpirationDate {get; set;}

        public string CustomerNumber {get; set;}

        public string ReceiptReference {get; set;}

        #endregion

        #region Service response properties

        /// <summary>
        /// Defaults to NotExecuted (0) until a response is applied.
        /// </summary>
        public ResultCodes ResultCode {get; set;}

        /// <summary>
        /// Set separately from ResultCode. Nothing in this class keeps the two consistent.
        /// </summary>
        public bool Approved {get; set;}

        // Bank authorization number that identifies the online transaction
        public string AuthorizationCode {get; set;}

        // Alphanumeric authorization response string
        public string Message {get; set;}

        // Masked Personal Account Number or Credit Card Number
        public string MaskedPAN {get; set;}

        // Virtual Authorized Node reference value that identifies the online transaction
        public string VANReference {get; set;}

        // Maximum credit amount that can be credited after the transaction is approved
        public decimal MaxCreditAmount {get; set;}

        // set to true if the merchant attempt to void a successfully approved payment and fail
        public bool AutoVoidProcessed {get; set;}

        // reference to an order number
        public string OrderNumber {get; set;}

        // did we get the data by swiping the magnetic stripe reader
        public bool Swiped {get; set;}

        public string MerchantKey { get; set; }

        #endregion

        #region credit card authorization properties

        public string MerchantId { get; set; }

        public bool AuthorizationObsolete { get; set; }

        public bool AuthorizationRetired { get; set; }

        public string CompanyName { get; set; }

        public string CompanyAddress1 { get; set; }

        public string CompanyAddress2 { get; set; }

        public string CompanyCity { get; set; }

        public string CompanyState { get; set; }

        public string CompanyZip { get; set; }

        public string CompanyTelephone { get; set; }

        public string CompanyDataPath { get; set; }

        public Guid CompanyGuid { get; set; }

        public string CurrentUserName { get; set; }

        #endregion
    }
}
