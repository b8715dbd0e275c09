/*
 * Base class for EFT transaction handlers. Subclasses implement ExecuteTransaction and call
 * ForwardTransaction, which hands the request's value collections to a server object from
 * EFTServerFactory and then puts that object's collections back on the caller. After each forward,
 * callers read ResponseValues["ResultCode"]. HandleErrorResults turns failure codes into message
 * boxes, and for one raw code it runs an account-capabilities check through
 * HandleSecurityViolation. ConvertPriorAuthorizationToSale and VoidPriorAuthorization rewrite a
 * pre-authorization into a Sale or Reversal and retry up to ErrorRetryCount times. After a host
 * error they use QueryTransactionStatus to learn whether an earlier attempt took effect.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Client
{
    /// <summary>
    /// Holds no fields, so all state travels in the IEFTRequestResponse passed to each method.
    /// </summary>
    public abstract class TransactionExecutor : IEFTTransactionHandler
    {
        /// <summary>
        /// Implementations fill rr, call ForwardTransaction and decide from
        /// ResponseValues["ResultCode"] what to do next.
        /// </summary>
        public abstract bool ExecuteTransaction(IEFTRequestResponse rr);

        /// <summary>
        /// Upper bound on send attempts in the two pre-authorization loops. With the default of 3,
        /// a host error followed by an uncaptured status is tried three times before returning
        /// false. An override of 0 skips the loop entirely and returns false.
        /// </summary>
        public virtual int ErrorRetryCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Returns true whenever the factory yields a server object, whatever the transaction
        /// outcome, so callers must check ResponseValues["ResultCode"]. It returns false only when
        /// the factory returns null, and that path sets a Message but no ResultCode.
        /// </summary>
        public bool ForwardTransaction(IEFTRequestResponse rr)
        {
            IEFTRequestResponse eftClient = EFTServerFactory.Create("EFTServer");
            if (eftClient != null)
            {
                // The caller's five collections go to the server object before execution.
                eftClient.RequestValues = rr.RequestValues;
                eftClient.ResponseValues = rr.ResponseValues;
                eftClient.AcquirerValues = rr.AcquirerValues;
                eftClient.SystemValues = rr.SystemValues;
                eftClient.AppDataValues = rr.AppDataValues;

                // Only an explicitly non-card-present mode goes through the modal
                // AsyncRequestResponseDialog. A missing key or CardPresent runs the server
                // synchronously through Execute.
                if (eftClient.RequestValues.ContainsKey("AccountDataAcquisitionMode") &&
                    (AccountDataAcquisitionModes)eftClient.RequestValues["AccountDataAcquisitionMode"] != AccountDataAcquisitionModes.CardPresent)
                {
                    AsyncRequestResponseDialog asyncDialog = new AsyncRequestResponseDialog();
                    asyncDialog.ShowDialog(StringResources.Asynch_Transaction_Message, eftClient);
                    asyncDialog.Dispose();
                }
                else
                {
                    eftClient.Execute();
                }

                // Assigning back leaves rr with whatever the server object holds after execution,
                // including any collection it replaced.
                rr.RequestValues = eftClient.RequestValues;
                rr.ResponseValues = eftClient.ResponseValues;
                rr.AcquirerValues = eftClient.AcquirerValues;
                rr.AppDataValues = eftClient.AppDataValues;
                rr.SystemValues = eftClient.SystemValues;

                return true;
            }
            else
            {
                rr.ResponseValues["Message"] = "EFTServer was not found in the configuration";
                return false;
            }
        }

        /// <summary>
        /// Shows at most one message box per failure code. Returns true only when
        /// HandleSecurityViolation ran, which happens for one particular RawResultCode under
        /// RequestValueError; every other path returns false.
        /// </summary>
        protected bool HandleErrorResults(IEFTRequestResponse rr)
        {
            bool authenticate = false;
            string msg = string.Empty;
            // The cast needs ResponseValues to hold a ResultCode, and ForwardTransaction's
            // no-server path does not set one.
            ResultCodes code = (ResultCodes)rr.ResponseValues["ResultCode"];
            switch(code)
            {
                case ResultCodes.HostError:
                    EFTMessageBox.Show(null, 0L, StringResources.ResourceManager.GetString("Host_Communication_Error"), StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
                        MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                    break;

                case ResultCodes.Declined:
                case ResultCodes.Aborted:
                    {
                        string rc = string.Empty;
                        // SafeGetValue makes a missing or null AuthorizationCode read as empty, so
                        // such a response shows the raw result code instead.
                        if (string.IsNullOrEmpty(SafeGetValue(rr.ResponseValues, "AuthorizationCode")))
                        {
                            rc = string.Format(StringResources.ResourceManager.GetString("ResultCodeFormat"),
                                   SafeGetValue(rr.ResponseValues, "RawResultCode"));
                        }
                        else
                        {
                            rc = string.Format(StringResources.ResourceManager.GetString("AuthorizationCodeFormat"),
                                    SafeGetValue(rr.ResponseValues, "AuthorizationCode"));
                        }

                        // The detail block is two line breaks, the code line, a line break and the
                        // processor's Message, all inserted into the Declined_Error_Message
                        // template.
                        msg = string.Format(StringResources.ResourceManager.GetString("Declined_Error_Message"),
                            string.Format("\r\n\r\n{0}\r\n{1}", rc, SafeGetValue(rr.ResponseValues, "Message")));
                        EFTMessageBox.Show(null, 0L, msg, StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
                            MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;

                case ResultCodes.RequestValueError:
                    {
                        // Two raw codes get their own handling. Any other value shows the generic
                        // request-value message followed by the processor's Message.
                        string rvm = SafeGetValue(rr.ResponseValues, "RawResultCode");

                        if (rvm == "911911")
                        {
                            authenticate = HandleSecurityViolation(rr);
                        }
                        else if (rvm == "920001")
                        {
                            EFTMessageBox.Show(null, 0L, StringResources.ResourceManager.GetString("Credit_Vol_Exceeded_Message"),
                                StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
                                MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            msg = string.Format(StringResources.ResourceManager.GetString("Request_Value_Error_Message"),
                                string.Format("\r\n\r\n{0}", SafeGetValue(rr.ResponseValues, "Message")));
                            EFTMessageBox.Show(null, 0L, msg, StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
                                MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    break;

                case ResultCodes.Success:
                case ResultCodes.StoredIndicator:
                case ResultCodes.Voided:
                    // intentionally ignore, not a failure
                    break;

                default:
                    // Unlisted codes fill the default status template with a fixed processor name,
                    // the response Message and the support number read through ZenvatoINIFile.
                    msg = string.Format(StringResources.SEM_Status_Error_Default_Message, "Paya",
                        SafeGetValue(rr.ResponseValues, "Message"), 
                        ZenvatoINIFile.GetTORDALORSupportTelephoneNumber());
                    EFTMessageBox.Show(null, 0L, msg, StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
                        MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                    break;
            }

            return authenticate;
        }

        /// <summary>
        /// Looks up the account's capabilities with a separate query and chooses the message from
        /// them; returns true on every path.
        /// </summary>
        protected bool HandleSecurityViolation(IEFTRequestResponse rr)
        {
            string msg = string.Empty;
            IEFTRequestResponse account = QueryAccountCapabilities(rr);
            ResultCodes code = (ResultCodes)account.ResponseValues["ResultCode"];
            // A failed capabilities query falls back to the general security-violation message.
            if (code != ResultCodes.Success)
            {
                msg = string.Format(StringResources.Security_Violation_Message, "Paya", ZenvatoINIFile.GetTORDALORSupportTelephoneNumber());
            }
            else
            {
                AccountCapabilities accountCapabilities = (AccountCapabilities)account.ResponseValues["AccountCapabilities"];
                // The flag test requires every bit of Value to be set; if any bit is missing, the
                // account-inactive message is used.
                if ((accountCapabilities & AccountCapabilities.Value) != AccountCapabilities.Value)
                {
                    msg = string.Format(StringResources.Security_Violation_Account_Inactive, "Paya", ZenvatoINIFile.GetTORDALORSupportTelephoneNumber());
                }
                else
                {
                    // Starts from the general message; the switch below may replace it or skip the
                    // message box entirely.
                    msg = string.Format(StringResources.Security_Violation_Message, "Paya", ZenvatoINIFile.GetTORDALORSupportTelephoneNumber());

                    switch((TransactionCodes)rr.RequestValues["TransactionCode"])
                    {
                        case TransactionCodes.Authorize:
                        case TransactionCodes.ForceAuthorization:
                        case TransactionCodes.Authorize_CapturePreviouslyAuthorized:
                        case TransactionCodes.Sale:
                        case TransactionCodes.PriorAuthorizationSale:
                        case TransactionCodes.Refund:
                        case TransactionCodes.Reversal:
                            // A financial transaction on an account without the Financial flag
                            // opens the account dialog instead of the message box. The dialog
                            // needs AccessPoint and hMainWnd in AcquirerValues as boxed ints.
                            if ((accountCapabilities & AccountCapabilities.Financial) != AccountCapabilities.Financial)
                            {
                                ZenvatoPaymentSolutionsDialog dialog = new ZenvatoPaymentSolutionsDialog();
                                dialog.AccessPoint = (int)rr.AcquirerValues["AccessPoint"];
                                dialog.hMainWnd = (int)rr.AcquirerValues["hMainWnd"];
                                dialog.ShowDialog();
                                dialog.Dispose();

                                return true;
                            }
                            break;

                        case TransactionCodes.VaultInsert:
                        case TransactionCodes.VaultUpdate:
                            // Vault operations without VaultStorage switch to the no-vault
                            // message; with it, the general message still shows.
                            if ((accountCapabilities & AccountCapabilities.VaultStorage) != AccountCapabilities.VaultStorage)
                            {
                                msg = string.Format(StringResources.Security_Violation_No_Vault_Storage, "Paya", ZenvatoINIFile.GetTORDALORSupportTelephoneNumber());
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

            EFTMessageBox.Show(null, 0L, msg, StringResources.ResourceManager.GetString("Default_MessageBox_Caption"),
                MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);

            return true;
        }

        /// <summary>
        /// Turns the pre-authorization response in rr into a Sale that references it, retrying up
        /// to ErrorRetryCount times. Returns true once the Sale succeeds or a status query reports
        /// the prior transaction as Captured.
        /// </summary>
        protected bool ConvertPriorAuthorizationToSale(IEFTRequestResponse rr)
        {
            rr.SystemValues["TransactionCode"] = TransactionCodes.Sale;
            rr.ResponseValues["TransactionCode"] = TransactionCodes.Sale;
            // The prior reference and ID come from the pre-authorization's response, so rr must
            // still hold that response when this method is called.
            rr.SystemValues["PriorTransactionReference"] = rr.ResponseValues["Reference"];
            rr.SystemValues["PriorTransactionID"] = rr.ResponseValues["TransactionID"];
            string priorTransactionId = (string)rr.ResponseValues["TransactionID"];

            bool captured = false;
            for (int i = 0; !captured && i < ErrorRetryCount; ++i)
            {
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, "Converting pre-auth to sale, attempt: {0}", i + 1);
                captured = ForwardTransaction(rr);
                if ((ResultCodes)rr.ResponseValues["ResultCode"] == ResultCodes.Success)
                {
                    captured = true;
                }
                else if ((ResultCodes)rr.ResponseValues["ResultCode"] == ResultCodes.HostError)
                {
                    // This uses the pre-auth's TransactionID saved before the first forward.
                    IEFTRequestResponse inquiryRR = QueryTransactionStatus(rr, priorTransactionId);
                    // Unknown and RequestValueError from the status query both allow another
                    // attempt while attempts remain.
                    if ((ResultCodes)inquiryRR.ResponseValues["ResultCode"] == ResultCodes.Unknown)
                    {
                        captured = false;
                    }
                    else if ((ResultCodes)inquiryRR.ResponseValues["ResultCode"] == ResultCodes.RequestValueError)
                    {
                        captured = false;
                    }
                    else if ((ResultCodes)inquiryRR.ResponseValues["ResultCode"] == ResultCodes.Success)
                    {
                        // Only a Captured status counts. The inquiry's response values then
                        // overwrite rr's, so the caller sees the captured transaction's data.
                        if ((TransactionStatusCodes)inquiryRR.RequestValues["TransactionStatusCode"] ==
                            TransactionStatusCodes.Captured)
                        {
                            MergeResponseValues(rr, inquiryRR);
                            captured = true;
                        }
                        else
                        {
                            captured = false;
                        }
                    }
                }
                else if ((ResultCodes)rr.ResponseValues["ResultCode"] == ResultCodes.RequestValueError)
                {
                    // A RequestValueError on the Sale itself ends the loop at once, whereas host
                    // errors and other codes use up the remaining attempts.
                    captured = false;
                    break;
                }
                else
                {
                    captured = false;
                }
            }

            return captured;
        }

        /// <summary>
        /// Turns the pre-authorization in rr into a Reversal, using the same retry and status-query
        /// pattern as the sale conversion but treating a Voided status as success. For example, a
        /// RequestValueError on the first send returns false after one attempt.
        /// </summary>
        protected bool VoidPriorAuthorization(IEFTRequestResponse rr)
        {
            // Saved before the loop because each forward reassigns rr.ResponseValues, which can
            // change TransactionID.
            string priorTransactionId = rr.ResponseValues["TransactionID"].ToString();
            rr.SystemValues["TransactionCode"] = TransactionCodes.Reversal;
            rr.ResponseValues["TransactionCode"] = TransactionCodes.Reversal;
            // Only the reference is written here; unlike the sale conversion, no
            // PriorTransactionID is set.
            rr.SystemValues["PriorTransactionReference"] = rr.ResponseValues["Reference"];

            bool success = false;
            for (int i = 0; !success && i < ErrorRetryCount; ++i )
            {
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, "Voiding pre-auth, attempt: {0}", i + 1);
                success = ForwardTransaction(rr);
                if ((ResultCodes)rr.ResponseValues["ResultCode"] == ResultCodes.Success)
                {
                    success = true;
                }
                else if ((ResultCodes)rr.ResponseValues["ResultCode"] == ResultCodes.HostError)
                {
                    IEFTRequestResponse inquiryRR = QueryTransactionStatus(rr, priorTransactionId);
                    if ((ResultCodes)inquiryRR.ResponseValues["ResultCode"] == ResultCodes.Unknown)
                    {
                        success = false;
                    }
                    else if ((ResultCodes)inquiryRR.ResponseValues["ResultCode"] == ResultCodes.RequestValueError)
                    {
                        success = false;
                    }
                    else if ((ResultCodes)inquiryRR.ResponseValues["ResultCode"] == ResultCodes.Success)
                    {
                        if ((TransactionStatusCodes)inquiryRR.RequestValues["TransactionStatusCode"] ==
                            TransactionStatusCodes.Voided)
                        {
                            MergeResponseValues(rr, inquiryRR);
                            success = true;
                        }
                        else
                        {
                            success = false;
                        }
                    }
                }
                else if ((ResultCodes)rr.ResponseValues["ResultCode"] == ResultCodes.RequestValueError)
                {
                    success = false;
                    break;
                }
                else
                {
                    success = false;
                }
            }

            if (success)
            {
                // Only a plain Success is relabelled Voided. A status-query merge keeps its
                // own result code.
                if ((ResultCodes)rr.ResponseValues["ResultCode"] == ResultCodes.Success)
                {
                    rr.ResponseValues["ResultCode"] = ResultCodes.Voided;
                    rr.ResponseValues["Message"] = "VOIDED";
                }

                // On success, the pre-authorization's AuthorizationCode, Reference and OrderNumber
                // are removed from the response when present.
                if (rr.ResponseValues.ContainsKey("AuthorizationCode"))
                {
                    rr.ResponseValues.Remove("AuthorizationCode");
                }

                if (rr.ResponseValues.ContainsKey("Reference"))
                {
                    rr.ResponseValues.Remove("Reference");
                }

                if (rr.ResponseValues.ContainsKey("OrderNumber"))
                {
                    rr.ResponseValues.Remove("OrderNumber");
                }
            }

            return success;
        }

        /// <summary>
        /// Sends a status query for transactionId on a new EFTClient that shares rr's
        /// AcquirerValues and processor name. Callers read the result code from the returned
        /// object's ResponseValues and the status from its RequestValues.
        /// </summary>
        protected IEFTRequestResponse QueryTransactionStatus(IEFTRequestResponse rr, string transactionId)
        {
            IEFTRequestResponse inquiryRR = new EFTClient();
            inquiryRR.AcquirerValues = rr.AcquirerValues;
            inquiryRR.SystemValues["TransactionProcessorName"] = rr.SystemValues["TransactionProcessorName"];
            inquiryRR.SystemValues["TransactionCode"] = TransactionCodes.Query;
            inquiryRR.SystemValues["PriorTransactionID"] = transactionId;
            // The forward's return value is ignored, so a missing server shows up only as the
            // Message on the returned object.
            ForwardTransaction(inquiryRR);
            return inquiryRR;
        }

        /// <summary>
        /// Works like QueryTransactionStatus but sends the capabilities transaction code and no
        /// prior ID. HandleSecurityViolation reads ResultCode and AccountCapabilities from the
        /// returned object.
        /// </summary>
        protected IEFTRequestResponse QueryAccountCapabilities(IEFTRequestResponse rr)
        {
            IEFTRequestResponse accountRR = new EFTClient();
            accountRR.AcquirerValues = rr.AcquirerValues;
            accountRR.SystemValues["TransactionProcessorName"] = rr.SystemValues["TransactionProcessorName"];
            accountRR.SystemValues["TransactionCode"] = TransactionCodes.QueryAccountCapabilities;
            ForwardTransaction(accountRR);
            return accountRR;
        }

        /// <summary>
        /// Copies every response entry from source into target: matching keys are overwritten, new
        /// keys are added and keys only in target are kept. For example, target {A:1,B:2} merged
        /// with source {B:3,C:4} gives {A:1,B:3,C:4}.
        /// </summary>
        protected void MergeResponseValues(IEFTRequestResponse target, IEFTRequestResponse source)
        {
            foreach (KeyValuePair<string, object> keyValue in source.ResponseValues)
            {
                target.ResponseValues[keyValue.Key] = keyValue.Value;
            }
        }

        /// <summary>
        /// Returns true when MerchantId and MerchantKey are both present and non-empty strings.
        /// Otherwise it opens the account dialog, sets ResultCode to MerchantAccountError and
        /// returns false.
        /// </summary>
        protected bool ValidateMerchantAccountData(IEFTClientRequestResponse rr)
        {
            if (rr.AcquirerValues.ContainsKey("MerchantId") &&
                rr.AcquirerValues.ContainsKey("MerchantKey"))
            {
                string merchantId = (string)rr.AcquirerValues["MerchantId"];
                string merchantKey = (string)rr.AcquirerValues["MerchantKey"];
                if (!string.IsNullOrEmpty(merchantId) && !string.IsNullOrEmpty(merchantKey))
                {
                    return true;
                }
            }

            // This path needs AccessPoint and hMainWnd to hold boxed ints for the casts.
            ZenvatoPaymentSolutionsDialog dialog = new ZenvatoPaymentSolutionsDialog();
            dialog.AccessPoint = (int)rr.AcquirerValues["AccessPoint"];
            dialog.hMainWnd = (int)rr.AcquirerValues["hMainWnd"];
            dialog.ShowDialog();
            dialog.Dispose();

            rr.ResponseValues["ResultCode"] = ResultCodes.MerchantAccountError;
            return false;
        }

        /// <summary>
        /// Returns the value's ToString, or an empty string when the key is missing or maps to
        /// null. The values dictionary itself must not be null.
        /// </summary>
        public static string SafeGetValue(Dictionary<string, object> values, string key)
        {
            if (values.ContainsKey(key) && values[key] != null)
            {
                return values[key].ToString();
            }

            return string.Empty;
        }
    }
}
