/*
 * Wraps a stored payment-account record and a merchant capability query around an EFT client. Each
 * instance method builds a fresh client from EFTClientInterfaceFactory, fills in the merchant
 * credentials and request values, and runs it through EFTTransaction.ExecuteAsCriticalProcess. It
 * then reads the response dictionary back into this object's properties. Those properties hold
 * whatever the latest call left: each instance method clears Saved and rewrites Message. Static
 * helpers test the capability flags and map EFT result codes onto the local SADResultCodes.
 */
using Interfaces = Sage.Framework.EFT.Interfaces;
using System;
namespace Sage.Zenvato.EFT
{
    public class StoredAccountData
    {
        #region Enums

        /// <summary>
        /// Returned by CreateRecordForMerchant. TranslateResultCode maps the EFT codes onto this
        /// set, and any EFT code it does not list becomes Canceled.
        /// </summary>
        public enum SADResultCodes
        {
            Approved = 0,
            Declined = 1,
            Canceled = 2,
            AccountDataSaved = 3,
            CommunicationError = 4
        }

        /// <summary>
        /// Values are separate bits, so they combine: an approved account that is active, stores to
        /// the vault and processes cards gives 1 | 2 | 4 = 7. GetMerchantAccountCapabilities sets
        /// the two high bits only on their own, never together with the low three.
        /// </summary>
        [Flags]
        public enum AccountCapabilities
        {
            None = 0,
            Active = 1,
            VaultStorage = 2,
            CreditCard = 4,
            Unavailable = 0x20000000,
            NoInternetConnection = 0x40000000
        }
        #endregion

        #region Class Methods

        /// <summary>
        /// Each test masks its single bit and compares the result to that bit, so other bits are
        /// ignored; for example 7 &amp; 1 == 1 gives true for IsAccountActive.
        /// </summary>
        public static bool HasNoInternetConnection(AccountCapabilities capability)
        {
            return ((capability & AccountCapabilities.NoInternetConnection) == AccountCapabilities.NoInternetConnection);
        }

        public static bool IsAccountActive(AccountCapabilities capability)
        {
            return ((capability & AccountCapabilities.Active) == AccountCapabilities.Active);
        }

        public static bool CanAccountStoreToVault(AccountCapabilities capability)
        {
            return ((capability & AccountCapabilities.VaultStorage) == AccountCapabilities.VaultStorage);
        }

        public static bool CanAccountProcessCreditCard(AccountCapabilities capability)
        {
            return ((capability & AccountCapabilities.CreditCard) == AccountCapabilities.CreditCard);
        }

        /// <summary>
        /// The test is inverted: it is true unless the Unavailable bit is set. So None (0) and
        /// NoInternetConnection both count as available here.
        /// </summary>
        public static bool AreCapabilitiesAvailable(AccountCapabilities capability)
        {
            return !((capability & AccountCapabilities.Unavailable) == AccountCapabilities.Unavailable);
        }

        #endregion

        #region Constructor

        public StoredAccountData() { }

        /// <summary>
        /// Update and Delete overwrite this with their argument before sending, and a successful
        /// save replaces it with the reference the response returns.
        /// </summary>
        public string RecordId
        {
            get;
            set;
        }

        /// <summary>
        /// This and the following protected-set properties are filled only when a save returns
        /// AccountDataSaved; after any other result they keep earlier values.
        /// </summary>
        public string MaskedPAN
        {
            get;
            protected set;
        }

        public DateTime ExpirationDate
        {
            get;
            protected set;
        }

        public bool IsACHAccount
        {
            get;
            protected set;
        }

        public string Message
        {
            get;
            protected set;
        }

        /// <summary>
        /// True only when the most recent save returned AccountDataSaved. Every instance method
        /// resets it to false first.
        /// </summary>
        public bool Saved
        {
            get;
            protected set;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Passing a null record id makes Update leave out PriorTransactionAccountDataReference, so
        /// the request asks for a new record.
        /// </summary>
        public bool Create(string merchantId, string merchantKey)
        {
            return Update(merchantId, merchantKey, null);
        }

        public bool Update(string merchantId, string merchantKey, string recordId)
        {
            // The argument is stored before the request, so after a failed call RecordId still
            // holds the id passed in, or null when called from Create.
            RecordId = recordId;

            // The local result and the Saved property can differ: a Migrated result returns true
            // while Saved stays false and no account fields are refreshed.
            var saved = false;
            Saved = false;

            var eftRequest = EFTClientInterfaceFactory.CreateEFTClient();

            eftRequest.AcquirerValues["MerchantKey"] = merchantKey;
            eftRequest.AcquirerValues["MerchantId"] = merchantId;
            eftRequest.RequestValues["AuthorizationObsolete"] = false;
            // Taken from the ObsoleteService check for the "Credit Cards" feature, whereas
            // CreateRecordForMerchant and GetMerchantAccountCapabilities always send false.
            eftRequest.RequestValues["AuthorizationRetired"] = Sage.Zenvato.Common.ObsoleteService.IsFeatureRetired("Credit Cards");
            eftRequest.RequestValues["TransactionCode"] = Interfaces.TransactionCodes.StoreAccountDataReferenceOnly;
            // No PAN or expiration date is sent from this method, unlike CreateRecordForMerchant.
            eftRequest.RequestValues["AccountDataAcquisitionMode"] = Interfaces.AccountDataAcquisitionModes.NamedReference;

            // A null or empty id sends no prior reference, which is how Create and Update share
            // this body.
            if (!String.IsNullOrEmpty(recordId))
            {
                eftRequest.RequestValues["PriorTransactionAccountDataReference"] = recordId;
            }

            // The response values are read straight after this call returns.
            EFTTransaction.ExecuteAsCriticalProcess(eftRequest);

            // ResultCode is unboxed directly to the interface ResultCodes type, so the response
            // must carry it as that enum.
            if ((Interfaces.ResultCodes)eftRequest.ResponseValues["ResultCode"] == Interfaces.ResultCodes.AccountDataSaved)
            {

                RecordId = eftRequest.ResponseValues["AccountDataReference"].ToString();
                ExpirationDate = (DateTime)eftRequest.ResponseValues["ExpirationDate"];
                MaskedPAN = eftRequest.ResponseValues["MaskedPrimaryAccountNumber"].ToString();
                // Convert.ToBoolean accepts a boxed bool or text such as "True". Update is the
                // only method that sets IsACHAccount.
                IsACHAccount = Convert.ToBoolean(eftRequest.ResponseValues["IsACHAccount"]);
                saved = true;
                Saved = true;
            }
            else
            {
                // Migrated counts as success for the return value only; the account properties are
                // left as they were.
                saved = ((Interfaces.ResultCodes)eftRequest.ResponseValues["ResultCode"] == Interfaces.ResultCodes.Migrated);
            }

            // Message is reset to empty when the response has none, so text from an earlier call
            // does not remain.
            if (eftRequest.ResponseValues.ContainsKey("Message"))
            {
                Message = eftRequest.ResponseValues["Message"].ToString();
            }
            else
            {
                Message = string.Empty;
            }

            return saved;
        }


        /// <summary>
        /// Sends a raw PAN and expiration date and reports the outcome as an SADResultCodes value
        /// instead of a bool.
        /// </summary>
        public SADResultCodes CreateRecordForMerchant(string merchantId, string merchantKey, string pan, DateTime expirationDate)
        {
            // This Declined default is replaced on both branches below.
            var response = SADResultCodes.Declined;
            Saved = false;

            var eftRequest = EFTClientInterfaceFactory.CreateEFTClient();

            eftRequest.AcquirerValues["MerchantKey"] = merchantKey;
            eftRequest.AcquirerValues["MerchantId"] = merchantId;
            eftRequest.RequestValues["AuthorizationObsolete"] = false;
            eftRequest.RequestValues["AuthorizationRetired"] = false;
            eftRequest.RequestValues["TransactionCode"] = Interfaces.TransactionCodes.StoreAccountDataReferenceOnly;
            eftRequest.RequestValues["AccountDataAcquisitionMode"] = Interfaces.AccountDataAcquisitionModes.PrimaryAccountNumberAndExpirationDate;

            eftRequest.RequestValues["PrimaryAccountNumber"] = pan;
            eftRequest.RequestValues["ExpirationDate"] = expirationDate;

            EFTTransaction.ExecuteAsCriticalProcess(eftRequest);

            if ((Interfaces.ResultCodes)eftRequest.ResponseValues["ResultCode"] == Interfaces.ResultCodes.AccountDataSaved)
            {
                // IsACHAccount is not read here, so it keeps whatever an earlier Update set.
                RecordId = eftRequest.ResponseValues["AccountDataReference"].ToString();
                ExpirationDate = (DateTime)eftRequest.ResponseValues["ExpirationDate"];
                MaskedPAN = eftRequest.ResponseValues["MaskedPrimaryAccountNumber"].ToString();
                response = SADResultCodes.AccountDataSaved;
                Saved = true;
            }
            else
            {
                // Codes other than AccountDataSaved pass through TranslateResultCode; for example
                // Migrated is not listed there and comes back as Canceled.
                response = TranslateResultCode((Interfaces.ResultCodes)eftRequest.ResponseValues["ResultCode"]);
            }

            if (eftRequest.ResponseValues.ContainsKey("Message"))
            {
                Message = eftRequest.ResponseValues["Message"].ToString();
            }
            else
            {
                Message = string.Empty;
            }

            return response;
        }

        /// <summary>
        /// RecordId is set to the argument and not changed afterwards. Returns true only for an
        /// Approved result, and leaves MaskedPAN, ExpirationDate and IsACHAccount untouched.
        /// </summary>
        public bool Delete(string merchantId, string merchantKey, string recordId)
        {
            RecordId = recordId;
            Saved = false;

            var eftRequest = EFTClientInterfaceFactory.CreateEFTClient();

            eftRequest.AcquirerValues["MerchantKey"] = merchantKey;
            eftRequest.AcquirerValues["MerchantId"] = merchantId;

            eftRequest.RequestValues["AuthorizationObsolete"] = false;
            eftRequest.RequestValues["AuthorizationRetired"] = Common.ObsoleteService.IsFeatureRetired("Credit Cards");
            eftRequest.RequestValues["TransactionCode"] = Interfaces.TransactionCodes.DeleteAccountData;
            eftRequest.RequestValues["AccountDataAcquisitionMode"] = Interfaces.AccountDataAcquisitionModes.PrimaryAccountNumberAndExpirationDate;
            // The record is identified by this reference; no PAN is sent.
            eftRequest.RequestValues["PriorTransactionAccountDataReference"] = recordId;

            EFTTransaction.ExecuteAsCriticalProcess(eftRequest);

            var deleted = ((Interfaces.ResultCodes)eftRequest.ResponseValues["ResultCode"] == Interfaces.ResultCodes.Approved);

            if (eftRequest.ResponseValues.ContainsKey("Message"))
            {
                Message = eftRequest.ResponseValues["Message"].ToString();
            }
            else
            {
                Message = string.Empty;
            }

            return deleted;
        }

        /// <summary>
        /// Returns local flags built from the EFT response; the local enum's numeric values are not
        /// shared with the interface enum.
        /// </summary>
        public AccountCapabilities GetMerchantAccountCapabilities(string merchantId, string merchantKey)
        {
            var value = AccountCapabilities.None;
            Saved = false;

            var eftRequest = EFTClientInterfaceFactory.CreateEFTClient();

            eftRequest.AcquirerValues["MerchantKey"] = merchantKey;
            eftRequest.AcquirerValues["MerchantId"] = merchantId;
            eftRequest.RequestValues["AuthorizationObsolete"] = false;
            eftRequest.RequestValues["AuthorizationRetired"] = false;
            eftRequest.RequestValues["TransactionCode"] = Interfaces.TransactionCodes.GetAccountCapabilities;
            eftRequest.RequestValues["AccountDataAcquisitionMode"] = Interfaces.AccountDataAcquisitionModes.PrimaryAccountNumberAndExpirationDate;

            EFTTransaction.ExecuteAsCriticalProcess(eftRequest);

            switch ((Interfaces.ResultCodes)eftRequest.ResponseValues["ResultCode"])
            {
                case Interfaces.ResultCodes.Approved:
                    {
                        // Only the three recognised interface bits are copied across, one by one;
                        // any other bits in the response are dropped.
                        var result = (Interfaces.AccountCapabilities)eftRequest.ResponseValues["AccountCapabilities"];

                        if ((result & Interfaces.AccountCapabilities.ActiveAccount) == Interfaces.AccountCapabilities.ActiveAccount)
                            value |= AccountCapabilities.Active;

                        if ((result & Interfaces.AccountCapabilities.CreditCardProcessor) == Interfaces.AccountCapabilities.CreditCardProcessor)
                            value |= AccountCapabilities.CreditCard;

                        if ((result & Interfaces.AccountCapabilities.VaultStorageProcessor) == Interfaces.AccountCapabilities.VaultStorageProcessor)
                            value |= AccountCapabilities.VaultStorage;

                        break;
                    }
                // A communication error returns NoInternetConnection alone, so IsAccountActive and
                // the other capability tests report false.
                case Interfaces.ResultCodes.CommunicationError:
                    value = AccountCapabilities.NoInternetConnection;
                    break;
                // A canceled request returns Unavailable, the only result for which
                // AreCapabilitiesAvailable gives false.
                case Interfaces.ResultCodes.Canceled:
                    value = AccountCapabilities.Unavailable;
                    break;
                // Any other code, such as Declined, gives None, which AreCapabilitiesAvailable
                // still treats as available while every capability test is false.
                default:
                    value = AccountCapabilities.None;
                    break;
            }

            if (eftRequest.ResponseValues.ContainsKey("Message"))
            {
                Message = eftRequest.ResponseValues["Message"].ToString();
            }
            else
            {
                Message = string.Empty;
            }

            return value;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Approved, AccountDataSaved, Declined and CommunicationError map to the like-named local
        /// codes. Every other EFT code, including Canceled and Migrated, returns Canceled.
        /// </summary>
        public static SADResultCodes TranslateResultCode(Interfaces.ResultCodes eftResultCode)
        {
            switch (eftResultCode)
            {
                case Interfaces.ResultCodes.Approved: return SADResultCodes.Approved;
                case Interfaces.ResultCodes.AccountDataSaved: return SADResultCodes.AccountDataSaved;
                case Interfaces.ResultCodes.Declined: return SADResultCodes.Declined;
                case Interfaces.ResultCodes.CommunicationError: return SADResultCodes.CommunicationError;
                default: return SADResultCodes.Canceled;
            }
        }
        #endregion
    }
}
