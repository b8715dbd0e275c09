/*
 * Reads a transaction status reply, with BaseXpath set to the TransactionStatusQueryResponseType
 * node, and copies result, card, amount and message values into the response dictionary. It also
 * turns the reported transaction type code into a TransactionStatusCodes value and works out
 * whether the transaction is in the current batch.
 */
using System;
using System.Collections.Generic;
using clSedApi;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    #region TORDALORTransactionStatusResponseDocument

    internal class TORDALORTransactionStatusResponseDocument : TORDALORResponseDocument
    {
        #region Constructors

        public TORDALORTransactionStatusResponseDocument(IModuleResponse mr)
            : base(mr)
        {
        }

        #endregion

        #region Properties

        protected override string BaseXpath
        {
            // The trailing slash lets relative paths such as
            // "TransactionSettlementStatus/TransactionType" be appended directly.
            get { return "/Response_v1/TransactionStatusQueryResponses/TransactionStatusQueryResponseType/"; }
        }

        #endregion
        #region Methods Invoked by FastTap

        public override void MarshalToResponseValues(Dictionary<String, Object> requestValues, Dictionary<String, Object> responseValues)
        {
            responseValues["ResultCode"] = ResultCode;
            responseValues["RawResultCode"] = Code;
            responseValues["AuthorizationCode"] = AuthorizationCode;
            responseValues["Message"] = String.Empty;
            responseValues["CVVResultCode"] = CVVResultCode;
            responseValues["AVSResultCode"] = AVSResultCode;
            responseValues["Reference"] = Reference;
            // The key named for a masked number receives the Last4 value from the reply.
            responseValues["MaskedPrimaryAccountNumber"] = Last4;
            responseValues["AuthorizationAmount"] = Amount;
            responseValues["Message"] = Message;
            //outstanding transaction info
            switch (SafeGetValue("TransactionSettlementStatus/TransactionType", ""))
            {
                // Codes "01" to "04" map to Authorized, Settled, Voided and ReversalReceived. Any
                // other string, including the "" default passed to SafeGetValue, falls to Unknown.
                case "01":
                    responseValues["TransactionStatusCode"] = TransactionStatusCodes.Authorized;
                    break;
                case "02":
                    responseValues["TransactionStatusCode"] = TransactionStatusCodes.Settled;
                    break;
                case "03":
                    responseValues["TransactionStatusCode"] = TransactionStatusCodes.Voided;
                    break;
                case "04":
                    responseValues["TransactionStatusCode"] = TransactionStatusCodes.ReversalReceived;
                    break;
                default:
                    responseValues["TransactionStatusCode"] = TransactionStatusCodes.Unknown;
                    break;
            }
            // Only an exact "0" gives false. If SafeGetValue returns its "" default, or any other
            // text such as "1", IsInCurrentBatch becomes true.
            var isInCurrentBatch = SafeGetValue("TransactionSettlementStatus/SettlementType", "");
            responseValues["IsInCurrentBatch"] = isInCurrentBatch != "0";
        }
        
        #endregion
    }
    #endregion
}
