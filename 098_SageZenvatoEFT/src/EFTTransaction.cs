/*
 * Runs credit card operations through the EFT client object obtained from
 * EFTClientInterfaceFactory and copies its results back into an EFTCreditCardInfo. BuildRequest
 * fills a request from the card info and picks a charge, verification, credit or void code.
 * DoManual or DoSwipe then adds the acquisition mode and hands it to ProcessTransaction.
 * ProcessTransaction runs it through ExecuteAsCriticalProcess, copies the response back with
 * MarshalResults, and may issue an automatic void after a failed full credit. Other entry points
 * build their own requests for merchant setup, account encryption, receipt printing and installing
 * the exchange component. The main window handle is cached in a static field shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Zenvato.EFT
{

    public class EFTTransaction
    {
        /// <summary>
        /// Outcome of CreateMerchantAccount: Approved maps to Next, Canceled to Canceled, and any
        /// other result code to Back.
        /// </summary>
        public enum CreateAccountResults
        {
            Back, Next, Canceled
        }

        /// <summary>
        /// Sent to the client as an int in the acquirer values of each transaction run through
        /// ProcessTransaction.
        /// </summary>
        private CreditCardAccessPoint m_AccessPoint;

        /// <summary>
        /// Static, so every EFTTransaction instance and the static ExecuteAsCriticalProcess share
        /// one handle; a value of 0 means not yet known.
        /// </summary>
        private static int  m_hMainWnd;
        /// <summary>
        /// Fetches the handle from GeneralInterop lazily and only while the cached value is 0, so a
        /// 0 result is retried on the next read.
        /// </summary>
        private static int MainWindow 
        {
            get
            {
                if (m_hMainWnd == 0)
                {
                    m_hMainWnd = GeneralInterop.GetMainWindowHandle();
                }
                return m_hMainWnd;
            }
        }


        /// <summary>
        /// Resetting the shared static to 0 forces the next MainWindow read to ask GeneralInterop
        /// again, for all instances.
        /// </summary>
        public EFTTransaction()
        {
            m_AccessPoint = CreditCardAccessPoint.CREDIT_CARD_ACCESS_NONE;
            m_hMainWnd = 0;
        }


        /// <summary>
        /// The given hWnd replaces the shared handle for all instances; passing 0 makes MainWindow
        /// fetch it lazily instead.
        /// </summary>
        public EFTTransaction(CreditCardAccessPoint accessPoint, int hWnd)
        {
            m_AccessPoint = accessPoint;
            m_hMainWnd = hWnd;
        }


        /// <summary>
        /// Stored acquisition mode and AddMerchantAccount ask the client to create the account;
        /// merchantId and merchantKey are overwritten with the response values, or with empty
        /// strings when the response lacks them.
        /// </summary>
        public CreateAccountResults CreateMerchantAccount(ref string merchantId, ref string merchantKey)
        {
            IEFTClientRequestResponse rr = EFTClientInterfaceFactory.CreateEFTClient();
            rr.RequestValues[EFTInfo.RequestValues.AuthorizationObsolete] = false;

            bool eftRetired = ObsoleteService.IsFeatureRetired("Credit Cards");
            rr.RequestValues[EFTInfo.RequestValues.AuthorizationRetired] = eftRetired;

            rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.AddMerchantAccount;
            rr.RequestValues[EFTInfo.RequestValues.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Stored;
            ExecuteAsCriticalProcess(rr);

            merchantId = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.MerchantId);
            merchantKey = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.MerchantKey);

            // The result code is read straight from the response dictionary and cast, unlike the
            // other values read through SafeGetValue.
            switch ((ResultCodes)rr.ResponseValues[EFTInfo.ResponseValues.ResultCode])
            {
                case ResultCodes.Approved:
                    return CreateAccountResults.Next;
                case ResultCodes.Canceled:
                    return CreateAccountResults.Canceled;
                default:
                    return CreateAccountResults.Back;
            }
        }

        /// <summary>
        /// Identical to DoSwipe except for the acquisition mode, which BuildRequest leaves unset
        /// and the caller must supply before processing.
        /// </summary>
        public void DoManual(EFTCreditCardInfo ccInfo)
        {
            IEFTClientRequestResponse rr = BuildRequest(ccInfo, false);
            rr.RequestValues[EFTInfo.RequestValues.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Manual;
            ProcessTransaction(ccInfo, rr);
        }


        public void DoSwipe(EFTCreditCardInfo ccInfo)
        {
            IEFTClientRequestResponse rr = BuildRequest(ccInfo, false);
            rr.RequestValues[EFTInfo.RequestValues.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Swiped;
            ProcessTransaction(ccInfo, rr);
        }


        /// <summary>
        /// Results are written into ccInfo by MarshalResults, so callers read Approved, Amount,
        /// VANReference and the other fields from ccInfo afterwards.
        /// </summary>
        private void ProcessTransaction(EFTCreditCardInfo ccInfo, IEFTClientRequestResponse rr)
        {
            rr.AcquirerValues[EFTInfo.AcquirerValues.AccessPoint] = (int)m_AccessPoint;
            // ExecuteAsCriticalProcess sets hMainWnd again just before executing.
            rr.AcquirerValues["hMainWnd"] = MainWindow;

            // The cached preferences are opened read-only and closed by the using block before any
            // void is attempted.
            using (MachineUserPreferences mup = new MachineUserPreferences(PreferenceGroup.Cache, RegistryOpenMode.Read))
            {
                // The request is skipped only when AVS verification is disabled and the
                // transaction is a verification. In that case ccInfo is not updated here, but the void
                // check below still runs.
                if ((mup.GetValue(Preference.AVSVerificationDisabled, false) == false) ||
                    ((TransactionCodes)rr.RequestValues[EFTInfo.RequestValues.TransactionCode] != TransactionCodes.AuthorizationVerification))
                {
                    ExecuteAsCriticalProcess(rr);
                    MarshalResults(rr, ccInfo);
                }
            }

            // Runs whether or not the request above was executed.
            DoVoidAfterFailedCredit(ccInfo, rr);
        }


        /// <summary>
        /// Issues an automatic VoidCredit when all of these hold: the credit was not approved, the
        /// client did not report Canceled (a missing result code counts as not canceled), the
        /// request was a Credit, and its amount equals the absolute MaxCreditAmount. Example:
        /// Amount -25.00 and MaxCreditAmount -25.00 send 25.00, which equals Math.Abs(-25.00), so a
        /// declined credit is voided. A partial credit of -10.00 against the same maximum is not
        /// voided.
        /// </summary>
        private void DoVoidAfterFailedCredit(EFTCreditCardInfo ccInfo, IEFTClientRequestResponse rr)
        {
            if ((ccInfo.Approved == false) &&
                (!rr.ResponseValues.ContainsKey(EFTInfo.ResponseValues.ResultCode) ||
                 (ResultCodes)rr.ResponseValues[EFTInfo.ResponseValues.ResultCode] != ResultCodes.Canceled) &&
                ((TransactionCodes)rr.RequestValues[EFTInfo.RequestValues.TransactionCode] == TransactionCodes.Credit) &&
                ((decimal)rr.RequestValues[EFTInfo.RequestValues.AuthorizationAmount] == Math.Abs(ccInfo.MaxCreditAmount)))
            {
                // A declined MarshalResults leaves Amount and VANReference unchanged, so
                // rebuilding with buildVoidRequest true yields VoidCredit against the same prior
                // reference.
                IEFTClientRequestResponse voidRR = BuildRequest(ccInfo, true);
                // BuildRequest does not set the acquisition mode, so the void reuses the one from
                // the failed credit.
                voidRR.RequestValues[EFTInfo.RequestValues.AccountDataAcquisitionMode] =
                    rr.RequestValues[EFTInfo.RequestValues.AccountDataAcquisitionMode];
                ExecuteAsCriticalProcess(voidRR);
                // On approval MarshalResults negates the requested amount into ccInfo.Amount and
                // sets AutoVoidProcessed.
                MarshalResults(voidRR, ccInfo);
            }
        }


        /// <summary>
        /// Card number and name are sent only when non-empty, while the expiration date is always
        /// sent. Company path and GUID come from the parameters here, not from ccInfo as in
        /// FillCompanyInfo.
        /// </summary>
        public void EncryptAccountData(EFTCreditCardInfo ccInfo, string companyPath, Guid companyGuid)
        {
            IEFTClientRequestResponse rr = EFTClientInterfaceFactory.CreateEFTClient();

            rr.AcquirerValues[EFTInfo.AcquirerValues.MerchantKey] = ccInfo.MerchantKey;
            rr.AcquirerValues[EFTInfo.AcquirerValues.MerchantId] = ccInfo.MerchantId;
            rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.EncrpytAccountData;
            if (string.IsNullOrEmpty(ccInfo.PAN) == false)
            {
                rr.RequestValues[EFTInfo.RequestValues.PrimaryAccountNumber] = ccInfo.PAN;
            }
            if (string.IsNullOrEmpty(ccInfo.Name) == false)
            {
                rr.RequestValues[EFTInfo.RequestValues.CardHolderName] = ccInfo.Name;
            }
            rr.RequestValues[EFTInfo.RequestValues.ExpirationDate] = ccInfo.ExpirationDate;
            rr.AppDataValues[EFTInfo.AppDataValues.CompanyDataPath] = companyPath;
            // Format "N" gives the 32 hex digits without hyphens, the same form FillCompanyInfo
            // and BuildRequest use.
            rr.AppDataValues[EFTInfo.AppDataValues.CompanyGuid] = companyGuid.ToString("N");
            ExecuteAsCriticalProcess(rr);
            MarshalResults(rr, ccInfo);
        }


        /// <summary>
        /// Static so setup code without an instance can run requests. The client runs between
        /// entering the critical process and disposing it, with the current main window handle
        /// stamped into the acquirer values.
        /// </summary>
        static public void ExecuteAsCriticalProcess(IEFTClientRequestResponse rr)
        {
            PAWCriticalProcess cp = new PAWCriticalProcess();
            cp.DoEnterCriticalProcess();
            rr.AcquirerValues["hMainWnd"] = MainWindow;
            rr.Execute();
            cp.Dispose();
        }


        /// <summary>
        /// Nothing is executed here. The stored results of an earlier transaction are written
        /// directly into both the request and response dictionaries so the client can print a
        /// receipt for them. The transaction code is always Charge and the result is only Approved
        /// or Declined.
        /// </summary>
        public void PrintAuthorizedTransaction(EFTCreditCardInfo ccInfo)
        {
            IEFTClientRequestResponse rr = EFTClientInterfaceFactory.CreateEFTClient();

            rr.RequestValues[EFTInfo.RequestValues.AccountDataAcquisitionMode] = ccInfo.Swiped ? AccountDataAcquisitionModes.Swiped : AccountDataAcquisitionModes.Manual;
            rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.Charge;

            rr.ResponseValues[EFTInfo.ResponseValues.MaskedPrimaryAccountNumber] = ccInfo.MaskedPAN;
            rr.ResponseValues[EFTInfo.ResponseValues.OperatorComments] = ccInfo.Comment;

            rr.RequestValues[EFTInfo.RequestValues.AuthorizationAmount] = ccInfo.Amount;
            rr.RequestValues[EFTInfo.RequestValues.TransactionDate] = ccInfo.ReceiptDate;
            rr.RequestValues[EFTInfo.RequestValues.ReceiptReference] = ccInfo.ReceiptReference;

            rr.ResponseValues[EFTInfo.ResponseValues.ResultCode] = ccInfo.Approved ? ResultCodes.Approved : ResultCodes.Declined;
            rr.ResponseValues[EFTInfo.ResponseValues.AuthorizationCode] = ccInfo.AuthorizationCode;

            // Cardholder address and phone go into the request only for manually keyed cards; the
            // name below is placed in the response for both modes.
            if (ccInfo.Swiped == false)
            {
                rr.RequestValues[EFTInfo.RequestValues.CardHolderName] = ccInfo.Name;
                rr.RequestValues[EFTInfo.RequestValues.CardHolderAddress] = ccInfo.Address;
                rr.RequestValues[EFTInfo.RequestValues.CardHolderCity] = ccInfo.City;
                rr.RequestValues[EFTInfo.RequestValues.CardHolderState] = ccInfo.State;
                rr.RequestValues[EFTInfo.RequestValues.CardHolderZip] = ccInfo.Zip;
                rr.RequestValues[EFTInfo.RequestValues.CustomerTelephoneNumber] = ccInfo.Phone;
            }
            rr.ResponseValues[EFTInfo.ResponseValues.CardHolderName] = ccInfo.Name;
            FillCompanyInfo(rr, ccInfo);

            rr.PrintReceipt();
        }


        /// <summary>
        /// Returns false when the response has no IsSageExchangeInstalled value or it is null.
        /// </summary>
        public static bool InstallSageExchangeWithDummyTransaction()
        {
            IEFTClientRequestResponse rr = EFTClientInterfaceFactory.CreateEFTClient();
            rr.RequestValues[EFTInfo.RequestValues.AuthorizationObsolete] = false;
            bool eftRetired = ObsoleteService.IsFeatureRetired("Credit Cards");
            rr.RequestValues[EFTInfo.RequestValues.AuthorizationRetired] = eftRetired;
            rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.InstallSageExchange;
            rr.RequestValues[EFTInfo.RequestValues.AccountDataAcquisitionMode] = AccountDataAcquisitionModes.Stored;
            ExecuteAsCriticalProcess(rr);
            return SafeGetBool(rr.ResponseValues, EFTInfo.ResponseValues.IsSageExchangeInstalled);
        }


        /// <summary>
        /// Transaction code choice: a positive Amount gives Charge. Otherwise an empty VANReference
        /// gives AuthorizationVerification, and a present one gives Credit, or VoidCredit when
        /// buildVoidRequest is true, both referring to that prior transaction. Example: Amount
        /// -25.00 with a reference gives Credit for 25.00; Amount 0 with no reference gives a
        /// verification for 0.
        /// </summary>
        protected IEFTClientRequestResponse BuildRequest(EFTCreditCardInfo ccInfo, bool buildVoidRequest)
        {
            IEFTClientRequestResponse rr = EFTClientInterfaceFactory.CreateEFTClient();

            rr.AcquirerValues[EFTInfo.AcquirerValues.MerchantKey] = ccInfo.MerchantKey;
            rr.AcquirerValues[EFTInfo.AcquirerValues.MerchantId] = ccInfo.MerchantId;

            rr.RequestValues[EFTInfo.RequestValues.AuthorizationObsolete] = ccInfo.AuthorizationObsolete;

            rr.RequestValues[EFTInfo.RequestValues.AuthorizationRetired] = ccInfo.AuthorizationRetired;

            if (ccInfo.Amount > 0)
            {
                rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.Charge;
            }
            else
            {
                if (string.IsNullOrEmpty(ccInfo.VANReference))
                {
                    rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.AuthorizationVerification;
                }
                else
                {
                    if (buildVoidRequest == false)
                    {
                        rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.Credit;
                        rr.RequestValues[EFTInfo.RequestValues.PriorTransactionReference] = ccInfo.VANReference;
                    }
                    else
                    {
                        rr.RequestValues[EFTInfo.RequestValues.TransactionCode] = TransactionCodes.VoidCredit;
                        rr.RequestValues[EFTInfo.RequestValues.PriorTransactionReference] = ccInfo.VANReference;
                    }
                }
            }

            // Guid.Empty means no stored account, so the reference key is left out entirely.
            if (ccInfo.StoredAccountReference != Guid.Empty)
            {
                rr.RequestValues[EFTInfo.RequestValues.PriorTransactionAccountDataReference] = ccInfo.StoredAccountReference.ToString("N");
            }

            rr.RequestValues[EFTInfo.RequestValues.PrimaryAccountNumber] = ccInfo.PAN;
            rr.RequestValues[EFTInfo.RequestValues.ExpirationDate] = ccInfo.ExpirationDate;
            rr.RequestValues[EFTInfo.RequestValues.CardHolderName] = ccInfo.Name;

            // The amount is always sent as a positive value; the sign is carried by the
            // transaction code chosen above.
            rr.RequestValues[EFTInfo.RequestValues.AuthorizationAmount] = Math.Abs(ccInfo.Amount);
            rr.RequestValues[EFTInfo.RequestValues.TransactionDate] = ccInfo.ReceiptDate;
            rr.RequestValues[EFTInfo.RequestValues.TaxAmount] = ccInfo.TaxAmount;
            rr.RequestValues[EFTInfo.RequestValues.ShippingAmount] = ccInfo.ShippingAmount;
            rr.RequestValues[EFTInfo.RequestValues.ReceiptReference] = ccInfo.ReceiptReference;
            rr.RequestValues[EFTInfo.RequestValues.ApplicationUserId] = ccInfo.CurrentUserName;

            rr.RequestValues[EFTInfo.RequestValues.CardHolderAddress] = ccInfo.Address;
            rr.RequestValues[EFTInfo.RequestValues.CardHolderCity] = ccInfo.City;
            rr.RequestValues[EFTInfo.RequestValues.CardHolderState] = ccInfo.State;
            rr.RequestValues[EFTInfo.RequestValues.CardHolderZip] = ccInfo.Zip;
            rr.RequestValues[EFTInfo.RequestValues.CardHolderCountry] = ccInfo.Country;

            rr.RequestValues[EFTInfo.RequestValues.OperatorComments] = ccInfo.Comment;
            rr.RequestValues[EFTInfo.RequestValues.CustomerTelephoneNumber] = ccInfo.Phone;
            rr.RequestValues[EFTInfo.RequestValues.CustomerNumber] = ccInfo.CustomerNumber;
            rr.RequestValues[EFTInfo.RequestValues.OrderNumber] = ccInfo.OrderNumber;
            FillCompanyInfo(rr, ccInfo);

            return rr;
        }


        /// <summary>
        /// Shared by BuildRequest and PrintAuthorizedTransaction so both send the same company
        /// details.
        /// </summary>
        protected void FillCompanyInfo(IEFTClientRequestResponse rr, EFTCreditCardInfo ccInfo)
        {
            rr.RequestValues[EFTInfo.RequestValues.CompanyName] = ccInfo.CompanyName;
            rr.RequestValues[EFTInfo.RequestValues.CompanyAddress1] = ccInfo.CompanyAddress1;
            rr.RequestValues[EFTInfo.RequestValues.CompanyAddress2] = ccInfo.CompanyAddress2;
            rr.RequestValues[EFTInfo.RequestValues.CompanyCity] = ccInfo.CompanyCity;
            rr.RequestValues[EFTInfo.RequestValues.CompanyState] = ccInfo.CompanyState;
            rr.RequestValues[EFTInfo.RequestValues.CompanyZip] = ccInfo.CompanyZip;
            rr.RequestValues[EFTInfo.RequestValues.CompanyTelephoneNumber] = ccInfo.CompanyTelephone;
            rr.AppDataValues[EFTInfo.AppDataValues.CompanyDataPath] = ccInfo.CompanyDataPath;
            rr.AppDataValues[EFTInfo.AppDataValues.CompanyGuid] = ccInfo.CompanyGuid.ToString("N");
        }


        /// <summary>
        /// Copies a client response into ccInfo. A missing result code is recorded as not approved
        /// with ResultCodes.Invalid. Amount, masked card number and VANReference change only on
        /// approval, and the remaining fields are always overwritten.
        /// </summary>
        protected void MarshalResults(IEFTClientRequestResponse rr, EFTCreditCardInfo ccInfo)
        {
            if (rr.ResponseValues.ContainsKey(EFTInfo.ResponseValues.ResultCode))
            {
                ResultCodes rc = (ResultCodes)rr.ResponseValues[EFTInfo.ResponseValues.ResultCode];
                ccInfo.Approved = (rc == ResultCodes.Approved);
                // The cast maps the EFT result code by its numeric value onto
                // EFTCreditCardInfo.ResultCodes.
                ccInfo.ResultCode = (EFTCreditCardInfo.ResultCodes)rc;
            }
            else
            {
                ccInfo.Approved = false;
                ccInfo.ResultCode = EFTCreditCardInfo.ResultCodes.Invalid;
            }

            if (ccInfo.Approved)
            {
                // Amount sign follows the transaction: VoidCredit stores the negated requested
                // amount, Credit and AuthorizationVerification store the negated response amount,
                // and others store it as returned. Example: an approved Credit returning 25.00
                // sets Amount to -25.00.
                if (rr.ResponseValues.ContainsKey(EFTInfo.ResponseValues.AuthorizationAmount) ||
                    ((TransactionCodes)rr.ResponseValues[EFTInfo.ResponseValues.TransactionCode] == TransactionCodes.VoidCredit))
                {
                    TransactionCodes tCode = (TransactionCodes)rr.RequestValues[EFTInfo.RequestValues.TransactionCode];
                    switch (tCode)
                    {
                        case TransactionCodes.VoidCredit:
                            ccInfo.Amount = -((decimal)rr.RequestValues[EFTInfo.RequestValues.AuthorizationAmount]);
                            ccInfo.AutoVoidProcessed = true;
                            break;
                        case TransactionCodes.Credit:
                        case TransactionCodes.AuthorizationVerification:
                            ccInfo.Amount = -((decimal)rr.ResponseValues[EFTInfo.ResponseValues.AuthorizationAmount]);
                            break;
                        default:
                            ccInfo.Amount = ((decimal)rr.ResponseValues[EFTInfo.ResponseValues.AuthorizationAmount]);
                            break;
                    }
                }

                ccInfo.MaskedPAN = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.MaskedPrimaryAccountNumber);
                // The returned reference becomes VANReference, which BuildRequest later uses to
                // choose Credit or VoidCredit.
                ccInfo.VANReference = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.Reference);
            }

            ccInfo.AuthorizationCode = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.AuthorizationCode);
            ccInfo.Name = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.CardHolderName);
            // Address fields are read from the request, so they reflect what was sent rather than
            // anything the client returns.
            ccInfo.Address = SafeGetValue(rr.RequestValues, EFTInfo.RequestValues.CardHolderAddress);
            ccInfo.City = SafeGetValue(rr.RequestValues, EFTInfo.RequestValues.CardHolderCity);
            ccInfo.State = SafeGetValue(rr.RequestValues, EFTInfo.RequestValues.CardHolderState);
            ccInfo.Zip = SafeGetValue(rr.RequestValues, EFTInfo.RequestValues.CardHolderZip);
            ccInfo.Country = SafeGetValue(rr.RequestValues, EFTInfo.RequestValues.CardHolderCountry);
            ccInfo.ReceiptReference = SafeGetValue(rr.RequestValues, EFTInfo.RequestValues.ReceiptReference);
            ccInfo.Message = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.Message);
            ccInfo.Comment = SafeGetValue(rr.ResponseValues, EFTInfo.ResponseValues.OperatorComments);
            // A missing or null mode yields the zero enum value, which counts as Swiped only if
            // Swiped is zero.
            ccInfo.Swiped = SafeGetEnumeration<AccountDataAcquisitionModes>(rr.RequestValues,
                EFTInfo.RequestValues.AccountDataAcquisitionMode) == AccountDataAcquisitionModes.Swiped;
        }


        /// <summary>
        /// Returns the enum value numbered 0 when the key is absent or null; a stored value of
        /// another boxed type makes the unboxing cast throw.
        /// </summary>
        protected static ET SafeGetEnumeration<ET>(Dictionary<string, object> dictionary, string key)
            where ET : struct
        {
            ET eValue = (ET)Enum.ToObject(typeof(ET), 0);
            if (dictionary.ContainsKey(key))
            {
                if (dictionary[key] != null)
                {
                    eValue = (ET)dictionary[key];
                }
            }
            return eValue;
        }


        /// <summary>
        /// Non-string values are converted with ToString; a missing key or null value gives an
        /// empty string, never null.
        /// </summary>
        protected static string SafeGetValue(Dictionary<string, object> dictionary, string key)
        {
            if (dictionary.ContainsKey(key))
            {
                if (dictionary[key] != null)
                {
                    return dictionary[key].ToString();
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// A missing key or null value gives false; a stored non-bool makes the cast throw.
        /// </summary>
        protected static bool SafeGetBool(Dictionary<string, object> dictionary, string key)
        {
            bool bValue = false;
            if (dictionary.ContainsKey(key))
            {
                if (dictionary[key] != null)
                {
                    bValue = (bool)dictionary[key];
                }
            }
            return bValue;
        }


        /// <summary>
        /// Returns null, not an empty array, when the key is missing or its value is null.
        /// </summary>
        protected static byte[] SafeGetEncryptedValue(Dictionary<string, object> dictionary, string key)
        {
            if (dictionary.ContainsKey(key))
            {
                if (dictionary[key] != null)
                {
                    return (byte[])dictionary[key];
                }
            }
            return null;
        }
    }
}
