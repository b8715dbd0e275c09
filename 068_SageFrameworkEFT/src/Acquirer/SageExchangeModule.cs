/*
 * Takes one EFT request, held in shared dictionaries, sends it to the TORDALOR gateway or the
 * vault web service, and writes the outcome into ResponseValues. The caller fills RequestValues,
 * AcquirerValues, SystemValues and AppDataValues and then calls Execute. Execute checks the
 * merchant credentials, marks the result as not sent, and dispatches on the transaction code in
 * SystemValues. Most handlers build a typed TORDALOR request document from three of the input
 * dictionaries and pass it to ForwardTransaction, which runs it and copies the reply into the
 * response. The vault handlers call VaultWebServiceRequest directly instead. An exception from any
 * handler becomes a SystemError result carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    class SageExchangeModule : IEFTAcquirerRequestResponse
    {
        /// <summary>
        /// Primary business logic entry point
        /// </summary>
        public void Execute()
        {
            // SystemValues must hold TransactionCode before Execute, because validation reads it
            // outside the try block below. On failure, ValidateMerchantAccount has already written
            // the result code and message, so returning here keeps that HostNoConfiguration
            // response and sends nothing.
            if (!this.ValidateMerchantAccount())
            {
                return;
            }


            // This default is set before dispatch, so a handler that writes no reply leaves
            // TransactionNotSent as the outcome. One example is ForwardTransaction getting a null
            // response document. Validation failures return before this line, so their result code
            // is not overwritten.
            ResponseValues[ResponseKeys.ResultCode] = ResultCodes.TransactionNotSent;
            try
            {
                // Refund and Credit both go to ExecuteCredit, and CreateAccountDataReference and
                // StoreAccountData both go to ExecuteStoreAccountData. An unknown code is only
                // logged, so the response keeps TransactionNotSent with no message.
                switch ((TransactionCodes)SystemValues[RequestKeys.TransactionCode])
                {
                    case TransactionCodes.Sale:
                        ExecuteSale();
                        break;
                    case TransactionCodes.Authorization:
                        ExecutePreAuthorization();
                        break;
                    case TransactionCodes.PostAuthorization:
                        ExecutePriorAuthorizationSale();
                        break;
                    case TransactionCodes.Force:
                        ExecuteForce();
                        break;
                    case TransactionCodes.Void:
                        ExecuteVoid();
                        break;
                    case TransactionCodes.Refund:
                    case TransactionCodes.Credit:
                        ExecuteCredit();
                        break;
                    case TransactionCodes.UnlinkedRefund:
                        ExecuteCreditWithoutRef();
                        break;
                    case TransactionCodes.CreateAccountDataReference:
                        ExecuteStoreAccountData();
                        break;
                    case TransactionCodes.TransactionStatusQuery:
                        ExecuteTransactionStatusQuery();
                        break;
                    case TransactionCodes.AccountDataServiceCheck:
                        this.ExecuteAccountDataServiceCheck();
                        break;
                    case TransactionCodes.StoreAccountData:
                        ExecuteStoreAccountData();
                        break;
                    case TransactionCodes.DeleteAccountData:
                        ExecuteDeleteAccountData();
                        break;
                    case TransactionCodes.CreateMerchantAccount:
                        ExecuteCreateMerchantAccount();
                        break;
                    case TransactionCodes.AccountCapabilityQuery:
                        ExecuteAccountCapabilitiesQuery();
                        break;
                    default:
                        EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Unsupported transaction code: {0}", SystemValues[RequestKeys.TransactionCode].ToString());
                        break;
                }
            }
            catch (KeyNotFoundException knfe)
            {
                // A missing dictionary entry inside a handler ends the same way as any other
                // exception. The result becomes SystemError and the exception message is returned
                // to the caller. The stack trace goes only to the event log.
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "KeyNotFoundException trying to process {0}: {1}", SystemValues[RequestKeys.TransactionCode].ToString(), knfe.Message);
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Stack trace: {0}", knfe.StackTrace);
                this.ResponseValues[ResponseKeys.ResultCode] = ResultCodes.SystemError;
                this.ResponseValues[ResponseKeys.Message] = knfe.Message;
            }
            catch (Exception e)
            {
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Exception trying to process {0}: {1}", SystemValues[RequestKeys.TransactionCode].ToString(), e.Message);
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, "Stack trace: {0}", e.StackTrace);
                this.ResponseValues[ResponseKeys.ResultCode] = ResultCodes.SystemError;
                this.ResponseValues[ResponseKeys.Message] = e.Message;
            }
        }

        /// <summary>
        /// Returns true if merchant account exists with valid host values ; Else returns false
        /// </summary>
        /// <returns></returns>
        private bool ValidateMerchantAccount()
        {
            // CreateMerchantAccount skips the credential check entirely. Every other code needs
            // both MerchantId and MerchantKey in AcquirerValues.
            TransactionCodes transCode = (TransactionCodes)SystemValues[RequestKeys.TransactionCode];
            if (transCode == TransactionCodes.CreateMerchantAccount)
            {
                return true;
            }

            // A missing entry and an empty string are treated alike. The ID is checked before the
            // key, so when both are missing the message names the ID.
            if (!AcquirerValues.ContainsKey("MerchantId") || string.IsNullOrEmpty((string)AcquirerValues["MerchantId"]))
            {
                this.ResponseValues[ResponseKeys.ResultCode] = ResultCodes.HostNoConfiguration;
                this.ResponseValues[ResponseKeys.Message] = "Acquirer merchant ID missing";
                return false;
            }

            if (!AcquirerValues.ContainsKey("MerchantKey") || string.IsNullOrEmpty((string)AcquirerValues["MerchantKey"]))
            {
                this.ResponseValues[ResponseKeys.ResultCode] = ResultCodes.HostNoConfiguration;
                this.ResponseValues[ResponseKeys.Message] = "Acquirer merchant key missing";
                return false;
            }

            return true;
        }

        public void PrintReceipt()
        {

        }

        #region "Transaction Type Handlers"

        /// <summary>
        /// Processes a account capability query request.
        /// </summary>
        private void ExecuteAccountCapabilitiesQuery()
        {
            // Like the other TORDALOR handlers, this builds its request document from the
            // acquirer, system and application-data dictionaries; only the document type differs.
            TORDALORAccountCapabilitiesRequestDocument requestDocument
                = new TORDALORAccountCapabilitiesRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        private void ExecuteCreateMerchantAccount()
        {
            TORDALORVaultAccountRequestDocument requestDocument
                = new TORDALORVaultAccountRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        /// <summary>
        /// Calls the vault service with the merchant ID and key without any TORDALOR document.
        /// MarshalToResponseValues copies the VerifyService outcome into ResponseValues.
        /// </summary>
        private void ExecuteAccountDataServiceCheck()
        {
            // get our key's
            VaultWebServiceRequest request = new VaultWebServiceRequest(AcquirerValues[RequestKeys.MerchantId].ToString(), AcquirerValues[RequestKeys.MerchantKey].ToString());
            request.VerifyService();
            request.MarshalToResponseValues(ResponseValues);
        }

        /// <summary>
        /// When SystemValues has no prior account data reference, GetOptionalRequestString supplies
        /// an empty string as the record to delete.
        /// </summary>
        private void ExecuteDeleteAccountData()
        {
            // The vault record named by the prior account data reference
            VaultWebServiceRequest request = new VaultWebServiceRequest(AcquirerValues[RequestKeys.MerchantId].ToString(), AcquirerValues[RequestKeys.MerchantKey].ToString(),
                GetOptionalRequestString(RequestKeys.PriorTransactionAccountDataReference));
            request.Delete();
            request.MarshalToResponseValues(ResponseValues);
        }

        private void ExecuteTransactionStatusQuery()
        {
            TORDALORTransactionStatusRequestDocument requestDocument
                = new TORDALORTransactionStatusRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        private void ExecuteStoreAccountData()
        {
            // pull in the request
            string creditCardNumber = CreditCardUtils.RemoveSeparators(GetOptionalRequestString(RequestKeys.PrimaryAccountNumber));
            // DateTime.MinValue stands for no expiration date supplied, and the branch below tests
            // against it.
            DateTime expirationDate = DateTime.MinValue;
            if (SystemValues.ContainsKey(RequestKeys.ExpirationDate))
                expirationDate = (DateTime)SystemValues[RequestKeys.ExpirationDate];

            // The direct vault call is used when either a card number or an expiration date is
            // supplied; with neither, the request goes to TORDALOR instead.
            if (!String.IsNullOrEmpty(creditCardNumber) || expirationDate != DateTime.MinValue)
            {
                // get our local config or a sane default
                ComponentConfiguration configuration = new ComponentConfiguration();
                string vaultErrorCheck = configuration.GetValue("VaultRecordErrorCheck");

                // Card validation runs when VaultRecordErrorCheck is unset, empty, or equal to
                // true in any letter case. Any other value, such as false, skips it and sends the
                // number to the vault unchecked. For example, with an expiration date but no card
                // number, validation runs and the empty number fails the 13 to 19 digit length
                // test. The result is ValueInvalid with the blank-number message.
                if (string.IsNullOrEmpty(vaultErrorCheck) || vaultErrorCheck.ToLower() == "true")
                {
                    if (!CreditCardUtils.IsCreditCardNumberValid(creditCardNumber))
                    {
                        this.ResponseValues[ResponseKeys.ResultCode] = ResultCodes.ValueInvalid;
                        if (string.IsNullOrEmpty(creditCardNumber))
                        {
                            ResponseValues[ResponseKeys.Message] = "Invalid blank credit card number";
                        }
                        else
                        {
                            ResponseValues[ResponseKeys.Message] = "Invalid credit card number";
                        }
                        return;
                    }
                }

                VaultWebServiceRequest request = new VaultWebServiceRequest(AcquirerValues[RequestKeys.MerchantId].ToString(), AcquirerValues[RequestKeys.MerchantKey].ToString());

                // A prior account data reference in SystemValues selects Update of that vault
                // record; otherwise a new record is created. In both cases the service result is
                // copied into ResponseValues.
                if (SystemValues.ContainsKey(RequestKeys.PriorTransactionAccountDataReference))
                {
                    request.Update(SystemValues[RequestKeys.PriorTransactionAccountDataReference].ToString(), creditCardNumber, expirationDate);
                    request.MarshalToResponseValues(ResponseValues);
                    return;
                }
                request.Create(creditCardNumber, expirationDate);
                request.MarshalToResponseValues(ResponseValues);
                return;
            }

            // submit the vault update request to TORDALOR
            TORDALORVaultRequestDocument requestDocument
                = new TORDALORVaultRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            // This point is reached only when neither a card number nor an expiration date was
            // supplied.
            ForwardTransaction(requestDocument);
        }

        private void ExecuteCreditWithoutRef()
        {
            TORDALORCreditWithoutRefRequestDocument requestDocument
                = new TORDALORCreditWithoutRefRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        private void ExecuteCredit()
        {
            TORDALORCreditRequestDocument requestDocument
                = new TORDALORCreditRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        private void ExecutePriorAuthorizationSale()
        {
            // confirm prior authorization
            TORDALORPriorAuthSaleRequestDocument requestDocument
                = new TORDALORPriorAuthSaleRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        private void ExecuteForce()
        {
            // offline sale
            // this is the only transaction in this module that does not have positive outcome by default

            this.ResponseValues[ResponseKeys.ResultCode] = ResultCodes.TransactionNotSent;
            // Force never reaches the host, and the result code written here matches the default
            // that Execute set before dispatch.
            this.ResponseValues[ResponseKeys.Message] = "Not supported";
        }

        private void ExecuteVoid()
        {
            // submit the void request to TORDALOR
            TORDALORVoidRequestDocument requestDocument
                = new TORDALORVoidRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        private void ExecutePreAuthorization()
        {
            // do the pre auth
            TORDALORPreAuthRequestDocument requestDocument
                = new TORDALORPreAuthRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        private void ExecuteSale()
        {
            // do the sale
            TORDALORSaleRequestDocument requestDocument
                = new TORDALORSaleRequestDocument(AcquirerValues, SystemValues, AppDataValues);

            ForwardTransaction(requestDocument);
        }

        /// <summary>
        /// When the request's Execute returns null, nothing is marshalled. ResponseValues then
        /// keeps what Execute set before dispatch, which is TransactionNotSent. RequestValues is
        /// passed alongside ResponseValues so the response document can read the original request
        /// while filling the reply.
        /// </summary>
        private TORDALORResponseDocument ForwardTransaction(TORDALORRequestDocument requestDocument)
        {
            TORDALORResponseDocument responseDocument = requestDocument.Execute();

            if (responseDocument != null)
            {
                responseDocument.MarshalToResponseValues(RequestValues, ResponseValues);
            }
            return responseDocument;
        }


        /// <summary>
        /// A missing key yields an empty string instead of throwing, so callers can pass the result
        /// straight to string methods such as RemoveSeparators.
        /// </summary>
        private string GetOptionalRequestString(string requestKey)
        {
            if (SystemValues.ContainsKey(requestKey))
            {
                return SystemValues[requestKey].ToString();
            }
            return string.Empty;
        }

        #endregion

        #region "Public Members"

        /// <summary>
        /// The caller fills these dictionaries before Execute. AcquirerValues holds the merchant
        /// credentials, SystemValues the transaction code and card data, and ResponseValues
        /// receives the outcome. RequestValues is read only when a TORDALOR response is marshalled.
        /// </summary>
        public Dictionary<string, object> RequestValues { get; set; }

        public Dictionary<string, object> AcquirerValues { get; set; }

        public Dictionary<string, object> SystemValues { get; set; }

        public Dictionary<string, object> ResponseValues { get; set; }

        public Dictionary<string, object> AppDataValues { get; set; }
        
        #endregion

        #region "Private Members"

        /// <summary>
        /// Returns notfoundvalue when the document is null or the XPath matches no node. A matched
        /// node yields true only when its trimmed text equals true, ignoring case. For example, "
        /// TRUE " gives true, while "1" or an empty element gives false.
        /// </summary>
        public bool SafeGetBooleanValueByXPath(XmlDocument doc, string xpath, bool notfoundvalue)
        {
            if (doc != null)
            {
                XmlNode xmlNode = doc.DocumentElement.SelectSingleNode(xpath);
                
            if (xmlNode != null)
            {
                string str = xmlNode.InnerText.Trim();
                if (str.ToLower() == "true")
                    return true;
                else
                    return false;
            }
            }
            return notfoundvalue;
        }

        #endregion

    }
}
