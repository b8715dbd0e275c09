using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Net;
using Sage.Framework.EFT;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer {

    // The class VaultWebServiceRequest_Class encapsulates the communication with the
    // OLTP Credit Card WebService (Vault WebService). This WebService can register,
    // store, and retrieve a PAN (primary account number) and its ExpirationDate.

    public class VaultWebServiceRequest : IDisposable {

        public VaultWebServiceRequest() {
            Vault = new wsVault();
            VaultRecord = null;
        }

        public VaultWebServiceRequest(string id, string key)
            : this() {
            MerchantId = id;
            MerchantKey = key;
        }

        public VaultWebServiceRequest(string id, string key, string guid)
            : this(id, key) {
            GuidAsString = guid;
        }

        protected wsVault Vault { get; set; }

        // Merchant credentials for the vault service
        public string MerchantId { get; set; }

        public string MerchantKey { get; set; }

        // This is the Vault forward referencing ID for the account PAN (and expiration date)
        public string GuidAsString { get; set; }

        /*
The results of the last VaultWebServiceRequest
*/
        public bool Success { get; set; }

        public string Message { get; set; }

        public string MaskedPAN { get; protected set; }

        public DateTime ExpirationDate { get; protected set; }

        protected ResultCodes WebRequestResultCode { get; set; }

        protected bool AccountDataExists { get; set; }

        protected DataTable VaultRecord { get; set; }

        protected void ResetResults() {
            VaultRecord = null;
            GuidAsString = string.Empty;
            Success = false;
            Message = "None";
            MaskedPAN = string.Empty;
            ExpirationDate = new DateTime();
            WebRequestResultCode = ResultCodes.None;
            AccountDataExists = false;
        }

        public bool Create(string pan, DateTime expDate) {
            DataSet ws = null;
            VaultRecord = null;
            // ResetResults clears GuidAsString, so after a call that gets no result set the object
            // no longer refers to any earlier record, and Delete will target an empty
            // reference.
            ResetResults();
            var cm = new CreateVaultRecordServiceRequest(MerchantId, MerchantKey, pan, expDate);
            ExecuteServiceRequest(cm);
            ws = cm.WebResults;
            // WebResults stays null when every attempt failed; the record fields are then left at
            // their reset values and AccountDataExists stays false, so no reference is passed to
            // the till.
            if (ws != null) {
                VaultRecord = ws.Tables[0];
                // Reads the first row of the first table only; the casts throw if the service
                // returns no row, a DBNull or a different column type.
                GuidAsString = (string)VaultRecord.Rows[0]["GUID"];
                Success = (bool)VaultRecord.Rows[0]["SUCCESS"];
                Message = (string)VaultRecord.Rows[0]["MESSAGE"];
                // Only the masked form of the PAN is kept on this object; the full number is sent
                // but not stored here.
                MaskedPAN = EFTDiagnosticTools.MaskPAN(pan);
                // The vault takes only month and year ("MMyy"), so the stored expiry is moved to
                // the last day of that month: 2025-03-14 becomes 2025-03-31. The day of expDate is
                // ignored.
                var tmp = new DateTime(expDate.Year, expDate.Month, 1);
                ExpirationDate = tmp.AddMonths(1).AddDays(-1);
                // Create and Update report StoredIndicator (as the TORDALOR vault reply does) or
                // Declined from the SUCCESS column, while Verify and Delete set Success or Declined,
                // so callers must check for the code that matches the operation.
                WebRequestResultCode = Success ? ResultCodes.StoredIndicator : ResultCodes.Declined;
                AccountDataExists = true;
            }
            return (ws != null);
        }

        public bool Update(string guid, string pan, DateTime expDate) {
            DataSet ws = null;
            VaultRecord = null;
            ResetResults();
            var um = new UpdateVaultRecordServiceRequest(MerchantId, MerchantKey, guid, pan, expDate);
            ExecuteServiceRequest(um);
            ws = um.WebResults;
            if (ws != null) {
                VaultRecord = ws.Tables[0];
                GuidAsString = (string)VaultRecord.Rows[0]["GUID"];
                Success = (bool)VaultRecord.Rows[0]["SUCCESS"];
                Message = (string)VaultRecord.Rows[0]["MESSAGE"];
                MaskedPAN = EFTDiagnosticTools.MaskPAN(pan);
                var tmp = new DateTime(expDate.Year, expDate.Month, 1);
                ExpirationDate = tmp.AddMonths(1).AddDays(-1);
                WebRequestResultCode = Success ? ResultCodes.StoredIndicator : ResultCodes.Declined;
                AccountDataExists = true;
            }
            return (ws != null);
        }

        /// <summary>
        /// Reads through the object's own proxy without retry, and no result fields are set.
        /// </summary>
        public string Retrieve() {
            // Retrieve data for the object's GuidAsString value.
            return Vault.SELECT_DATA(MerchantId, MerchantKey, GuidAsString);
        }

        public string Retrieve(string guid) {
            return Vault.SELECT_DATA(MerchantId, MerchantKey, guid);
        }

        public bool Delete() {
            // Delete the OLTP VaultWebService data.
            bool serviceCallResult = ExecuteServiceRequest(new DeleteVaultRecordServiceRequest(MerchantId, MerchantKey, GuidAsString));
            // Delete compares against Success because DeleteVaultRecordServiceRequest sets that
            // code, not Approved. It does not call ResetResults, so the earlier Success and record
            // fields stay in place.
            if (WebRequestResultCode == ResultCodes.Success) {
                Message = "Deleted";
            } else {
                Message = WebRequestResultCode.ToString();
            }
            return serviceCallResult;
        }

        public bool VerifyService() {
            // Clears the record state first, so a successful verify leaves no account reference to
            // marshal.
            ResetResults();
            return ExecuteServiceRequest(new VerifyServiceRequest(MerchantId, MerchantKey));
        }

        public void MarshalToResponseValues(Dictionary<string, object> responseValues) {
            // The Message entry depends on the result code: StoredIndicator maps to "Stored" and a
            // communication failure to fixed text; every other code passes the service message
            // through.
            responseValues["ResultCode"] = WebRequestResultCode;
            if (WebRequestResultCode == ResultCodes.StoredIndicator) {
                responseValues["Message"] = "Stored";
            } else if (WebRequestResultCode == ResultCodes.CommunicationError_001) {
                responseValues["Message"] = "Communication Error";
            } else {
                responseValues["Message"] = Message;
            }
            // Adding the following information to the response values allows the POS
            // to retain this information for future transactions.

            // Ability to retain the guid for subsequent transactions will allow for
            // less PCI scope for the merchant
            if (AccountDataExists) {
                responseValues["AccountDataReference"] = GuidAsString;
                responseValues["MaskedPrimaryAccountNumber"] = MaskedPAN;
                responseValues["ExpirationDate"] = ExpirationDate;
            }
        }

        public void Dispose() {
            // Disposing releases the object's own proxy only; the vault record for GuidAsString
            // stays, as the till keeps its reference for later sales. Delete removes a record.
            Vault.Dispose();
        }

        /// <summary>
        /// Execute the webservice request using a retry semantic
        /// </summary>
        public bool ExecuteServiceRequest(ServiceRequest serviceRequest) {
            // The result code is copied from the request even on failure, so it reflects the last
            // attempt made.
            var result = serviceRequest.ExecuteWithRecovery();
            WebRequestResultCode = serviceRequest.ServiceResultCode;
            return result;
        }

        #region ServiceRequests

        public abstract class ServiceRequest {
            public abstract bool Execute();

            public ServiceRequest() {
                // Nothing to do here
            }
            public ServiceRequest(string merchantId, string merchantKey) {
                MerchantId = merchantId;
                MerchantKey = merchantKey;
                ServiceResultCode = ResultCodes.None;
            }
            public string MerchantId { get; set; }
            public string MerchantKey { get; set; }
            public ResultCodes ServiceResultCode { get; set; }
            public string ServiceName { get; set; }
            protected int RetryCount {
                get { return 3; }
            }

            /// <summary>
            /// Execute the service request repeatedly until it succeeds or the retries run out
            /// </summary>
            public bool ExecuteWithRecovery() {
                var success = false;
                // At most RetryCount (3) attempts. Only a WebException leads to another attempt;
                // any other exception ends the loop at once.
                for (var attempt = 0; !success && attempt < RetryCount; attempt++) {
                    EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Information, "{0} attempt: {1}", ServiceName,
                                                    attempt + 1);
                    try {
                        success = Execute();
                    } catch (WebException ex) {
                        // This can occur when the active network connection has been lost
                        EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.ErrorWarning, "Web exception executing {0}: {1}",
                                                        ServiceName, ex.Message);
                        success = false;
                        ServiceResultCode = ResultCodes.CommunicationError_001;
                        // only wait if more attempts will be made
                        if (attempt < RetryCount - 1)  {
                            // Linear back off on the retries
                            var sleepTime = (attempt + 1) * 1000;
                            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Information,
                                                            "Waiting to retry (ms): {0}", sleepTime);
                            Thread.Sleep(sleepTime);
                        }
                    } catch (Exception ex) {
                        EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.ErrorWarning, "Exception executing {0}: {1}",
                                                        ServiceName, ex.Message);
                        // A non-network exception is reported as Declined, not as a communication
                        // error, so the till sees it as a refusal rather than a reason to retry
                        // later.
                        ServiceResultCode = ResultCodes.Declined;
                        return false;
                    }
                }
                return success;
            }
        }

        public class VerifyServiceRequest : ServiceRequest {
            public VerifyServiceRequest(string merchantId, string merchantKey)
                : base(merchantId, merchantKey) {
                ServiceName = "VerifyService";
            }

            public override bool Execute() {
                // A new proxy is built on each attempt, so no connection state carries over
                // between retries.
                var vault = new wsVault();
                var success = vault.VERIFY_SERVICE(MerchantId, MerchantKey);
                ServiceResultCode = success ? ResultCodes.Success : ResultCodes.Declined;
                return success;
            }
        }

        public class DeleteVaultRecordServiceRequest : ServiceRequest {
            public string GuidAsString { get; set; }
            public DeleteVaultRecordServiceRequest(string merchantId, string merchantKey, string guid)
                : base(merchantId, merchantKey) {
                ServiceName = "DeleteVaultRecordService";
                GuidAsString = guid;
            }

            public override bool Execute() {
                wsVault vault = new wsVault();
                var success = vault.DELETE_DATA(MerchantId, MerchantKey, GuidAsString);

                ServiceResultCode = success ? ResultCodes.Success : ResultCodes.Declined;
                return success;
            }
        }

        public class CreateVaultRecordServiceRequest : ServiceRequest {
            public DataSet WebResults { get; set; }
            public string PAN { get; set; }
            public DateTime ExpirationDate { get; set; }
            public CreateVaultRecordServiceRequest(string merchantId, string merchantKey, string pan, DateTime expDate)
                : base(merchantId, merchantKey) {
                ServiceName = "CreateVaultRecordService";
                PAN = pan;
                ExpirationDate = expDate;
            }

            public override bool Execute() {
                wsVault vault = new wsVault();
                // Execute returns true whatever the service sends back; the outcome of the insert
                // is read from the SUCCESS column of WebResults, not from this return value.
                WebResults = vault.INSERT_CREDIT_CARD_DATA(MerchantId, MerchantKey, PAN, ExpirationDate.ToString("MMyy"));
                return true;
            }
        }

        public class UpdateVaultRecordServiceRequest : ServiceRequest {
            public DataSet WebResults { get; set; }
            public string VaultId { get; set; }
            public string PAN { get; set; }
            public DateTime ExpirationDate { get; set; }
            public UpdateVaultRecordServiceRequest(string merchantId, string merchantKey, string vaultId, string pan, DateTime expDate)
                : base(merchantId, merchantKey) {
                ServiceName = "UpdateVaultRecordService";
                VaultId = vaultId;
                PAN = pan;
                ExpirationDate = expDate;
            }

            public override bool Execute() {
                wsVault vault = new wsVault();
                // As with create, the update outcome comes from the returned data set; the return
                // value only marks that the call completed without an exception.
                WebResults = vault.UPDATE_CREDIT_CARD_DATA(MerchantId, MerchantKey, VaultId, PAN, ExpirationDate.ToString("MMyy"));
                return true;
            }
        }
        #endregion
    }
}
