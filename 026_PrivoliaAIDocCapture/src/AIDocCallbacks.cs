/*
 * Runs remote document-capture service operations behind a progress dialog and turns their
 * outcomes into plain values, then refreshes the open capture form. Each operation builds a
 * ProcessingTask with messages and a DoActualTaskAsync handler that creates a
 * PurchaseAutomationService and returns a result. ProcessingATask hands that task to a
 * ProcessingDialog and copies the task's unauthorized state into the shared static IsUnauthorized
 * flag. Callers read ResultData right afterwards, treating null as failure. After posting,
 * feedback is submitted, the monthly credit count is refreshed and the form's lines and grid are
 * updated. Extraction results are also converted into feedback objects by copying each field's
 * Value.
 */
using Privolia.AIDocCapture.Interfaces;
using Privolia.UI.Controls;
using Sage.Extraction.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Privolia.AIDocCapture.Model;
using System.Reflection;

namespace Privolia.AIDocCapture
{
    public class AIDocCallbacks
    {
        /// <summary>
        /// Shared by every caller and overwritten after each task, so it reflects only the most
        /// recently run task.
        /// </summary>
        public static bool IsUnauthorized = false;

        /// <summary>
        /// Creates a fresh dialog per task and passes CheckInternetConnection as a delegate for the
        /// dialog to use; every public operation below reads the task's ResultData as soon as this
        /// returns.
        /// </summary>
        public static void ProcessingATask(ProcessingTask task)
        {
            var dialog = new ProcessingDialog(ProductFunctions.Instance.GetDialogTitle());
            dialog.ProcessingTask(task, ProductFunctions.Instance.CheckInternetConnection);

            // Assigned unconditionally, so a successful task resets an earlier true value back to
            // false.
            IsUnauthorized = task.Unauthorized;
        }

        /// <summary>
        /// Downloads the file for the orchestration, writes it into the product's temp download
        /// folder and opens it with Process.Start, which hands the path to the shell's default
        /// program; a null download returns without writing anything.
        /// </summary>
        public static void DownloadAndShowFile(Guid orchestrationId, string fileName)
        {
            string orchestrationIdString = orchestrationId.ToString();

            var fileBytes = DownloadFileByOrchestrationId(orchestrationIdString);

            if (fileBytes == null)
            {
                return;
            }

            try
            {
                // Path.GetFileName keeps only the last segment, so a name like "scans\inv1.pdf" is
                // written as "inv1.pdf" directly in the temp folder; an existing file of that name
                // is overwritten by WriteAllBytes.
                var search = Path.Combine(ProductFunctions.Instance.GetTempPathForDownload(), Path.GetFileName(fileName));
                File.WriteAllBytes(search, fileBytes);
                Process.Start(search);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns true only when the delete task left a true ResultData; a null ResultData maps to
        /// false through the null-coalescing fallback.
        /// </summary>
        public static bool DeleteTransaction(Guid orchestrationId)
        {
            string orchestrationIdString = orchestrationId.ToString();

            var deleteTransaction = new ProcessingTask
            {
                ProcessingMsg = ProductFunctions.Instance.GetString(
                    "NET_AIDocCapture", "DELETETRANSACTION_PROCESSING"),
                FailingMsg = ProductFunctions.Instance.GetString(
                    "NET_AIDocCapture", "DELETETRANSACTION_FAILED"),
                TaskData = orchestrationId
            };

            // The handler ignores its taskData argument and uses the string captured above
            // instead.
            deleteTransaction.DoActualTaskAsync += async (taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();

                return await paService.DeleteExtraction(orchestrationIdString);
            };

            ProcessingATask(deleteTransaction);

            return (bool?)deleteTransaction.ResultData ?? false;
        }

        /// <summary>
        /// Asks whether an email address is enabled for the current customer id; false when the
        /// task produced no result.
        /// </summary>
        public static bool CheckEmailEnabled()
        {
            var checkEmailEnabled = new ProcessingTask
            {
                ProcessingMsg = ProductFunctions.Instance.GetString(
                    "NET_AIDocCapture", "CHECKING_EMAIL_PROCESSING"),
                FailingMsg = ProductFunctions.Instance.GetString(
                    "NET_AIDocCapture", "CHECKING_EMAIL_FAILED")
            };

            checkEmailEnabled.DoActualTaskAsync += async (taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();

                return await paService.GetEmailAddressEnabled(ProductFunctions.Instance.AIDocCustomerUniqueID);
            };

            ProcessingATask(checkEmailEnabled);

            return (bool?)checkEmailEnabled.ResultData ?? false;
        }

        /// <summary>
        /// Sends the feedback list in one call; on success, while the capture window is open, it
        /// also re-fetches this month's credit usage and pushes it to the form's model.
        /// </summary>
        public static bool SubmitFeedback(List<AIDoc_Feedback> feedbacks)
        {
            var submitFeedbackTask = new ProcessingTask();
            submitFeedbackTask.ProcessingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "SUBMITFEEDBACKS_PROCESSING");
            submitFeedbackTask.FailingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "SUBMITFEEDBACKS_FAILED");
            submitFeedbackTask.TaskData = feedbacks;

            // Uses the captured list rather than the taskData argument, though both refer to the
            // same list.
            submitFeedbackTask.DoActualTaskAsync += async (taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();
                return await paService.SubmitFeedbackForInvoice(feedbacks);
            };

            ProcessingATask(submitFeedbackTask);

            // Checks for null before unboxing, so a task without a result yields false instead of
            // throwing.
            bool ret = submitFeedbackTask.ResultData != null && (bool)submitFeedbackTask.ResultData;

            if (ret && AIDocCaptureForm.IsWindowOpen())
            {
                // Runs a second dialog task; it sets CreditsUsed, which SetCreditInformation then
                // displays.
                GetCreditUsedThisMonth();

                (AIDocCaptureForm.Instance.Model as AIDocCaptureModel).SetCreditInformation();
            }

            return ret;
        }

        /// <summary>
        /// Sends a new parent id for the current customer; it reuses the feedback-submission
        /// progress text with a generic failure message, and returns false when no result came
        /// back.
        /// </summary>
        public static bool ChangeParentID(string parentID)
        {
            var ChangeParentIDTask = new ProcessingTask();
            ChangeParentIDTask.ProcessingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "SUBMITFEEDBACKS_PROCESSING");
            ChangeParentIDTask.FailingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "APICALL_GENERIC_FAILURE");
            ChangeParentIDTask.TaskData = parentID;

            ChangeParentIDTask.DoActualTaskAsync += async (taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();
                return await paService.UpdateAIDocCompanyParent(ProductFunctions.Instance.AIDocCustomerUniqueID, parentID);
            };

            ProcessingATask(ChangeParentIDTask);

            return ChangeParentIDTask.ResultData != null && (bool)ChangeParentIDTask.ResultData;
        }

        public static void ShowValidatingErrors(AIDocReviewLine line)
        {
            // Does nothing when the line is null or has a null or empty message list; the status
            // form is disposed after its modal dialog closes.
            if (line?.ValidationMessage?.Any() == true)
            {
                using (var statusForm = ProductFunctions.Instance.CreateStatusForm(FormType.TRANSACTION_VALIDATION_STATUS,
                    line.ValidationMessage))
                {
                    statusForm.ShowDialog();
                }
            }
        }

        public static void ShowFailureErrorMessages(List<string> errorMessages)
        {
            // Does nothing when the list is null or empty.
            if (errorMessages?.Any() == true)
            {
                using (var statusForm = ProductFunctions.Instance.CreateStatusForm(FormType.TRANSACTION_POSTED_ERROR_STATUS,
                    errorMessages))
                {
                    statusForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Collects Feedback only from lines marked Posted and submits them when there are any. If
        /// the capture window is open, it updates the credit count, merges the given lines into the
        /// model, then marks, hides or re-checks lines and refreshes the grid.
        /// </summary>
        public static bool SubmitFeedbackAfterPosting(List<AIDocReviewLine> postLines)
        {
            var posted = postLines.Where(line => line.Posted).ToList();

            var feedbacks = new List<AIDoc_Feedback>();
            foreach (var line in posted)
            {
                feedbacks.Add(line.Feedback);
            }

            var submitted = false;
            // With no posted lines nothing is sent and submitted stays false.
            if (feedbacks.Count > 0)
            {
                submitted = SubmitFeedback(feedbacks);
            }

            // Update product credit count
            if (AIDocCaptureForm.IsWindowOpen())
            {
                bool showPosted = (AIDocCaptureForm.Instance.Model as AIDocCaptureModel).ShowPosted;

                // Computed before any refresh as the local estimate, e.g. CreditsUsed 10 plus 3
                // feedbacks gives 13.
                int NewCreditCount = ProductFunctions.Instance.CreditsUsed + feedbacks.Count;

                // On success the server count is fetched; if that fetch fails,
                // GetCreditUsedThisMonth leaves -1 and the local estimate of 13 is used instead.
                // Without submission the estimate is stored directly, which leaves the count
                // unchanged when there were no feedbacks.
                if (submitted)
                {
                    GetCreditUsedThisMonth();

                    if ((ProductFunctions.Instance.CreditsUsed) == -1)
                            ProductFunctions.Instance.CreditsUsed = NewCreditCount;
                }
                else
                    ProductFunctions.Instance.CreditsUsed = NewCreditCount;

                // The credit display is refreshed only when at least one feedback was collected.
                if (feedbacks.Count > 0)
                {
                    (AIDocCaptureForm.Instance.Model as AIDocCaptureModel).SetCreditInformation();
                }

                // Keyed by OrchestrationId over all given lines, posted or not; duplicate ids
                // among postLines make ToDictionary throw.
                var posting = postLines.ToDictionary(line => line.OrchestrationId);
                var model = (AIDocCaptureForm.Instance.Model as AIDocCaptureModel);
                var alllines = model.AIDocReviewLines;

                // Replaces each model line whose id matches with the instance from postLines.
                // Matched ids are removed so each is applied once, and the loop stops early once
                // all have been placed.
                for (int i = 0; i < alllines.Count && posting.Count > 0; i++)
                {
                    var orchestrationId = alllines[i].OrchestrationId;
                    if (posting.TryGetValue(orchestrationId, out var newLine))
                    {
                        alllines[i] = newLine;
                        posting.Remove(orchestrationId);
                    }
                }

                // The replacement above puts these same instances into the model list, which lets
                // Remove find them when posted lines are hidden.
                foreach (var line in posted)
                {
                    line.StatusOfTrans = AIDocReviewLine.TransStatus.POSTED;
                    if (!showPosted) model.AIDocReviewLines.Remove(line);
                }

                // fix those readyToPost that previously failed to post 
                foreach (var line in model.AIDocReviewLines)
                {
                    // Clears the posting selection on every remaining line.
                    line.ToPost = false;

                    // Ready lines are re-run through NeedReview and demoted to NEEDREVIEW when it
                    // says so.
                    if (line.StatusOfTrans == AIDocReviewLine.TransStatus.READYTOPOST)
                    {
                        if (ProductFunctions.Instance.NeedReview(line))
                            line.StatusOfTrans = AIDocReviewLine.TransStatus.NEEDREVIEW;
                    }
                }

                // Refreshes the grid after the list changes; the notification text is built from
                // every given line.
                AIDocCaptureForm.Instance.UpdateGriView();
                AIDocCaptureForm.Instance.SetNotificationText(postLines);
            }

            // Reports whether feedback submission succeeded, not whether posting did.
            return submitted;
        }

        /// <summary>
        /// Fetches this month's consumption for the current customer and stores its feedback count
        /// in CreditsUsed, or -1 when the task gave no result.
        /// </summary>
        public static void GetCreditUsedThisMonth()
        {
            var getCreditUsageTask = new ProcessingTask();
            getCreditUsageTask.ProcessingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "AIDOCCAPTURE_CHECK_CREDIT_USAGE_MSG");
            getCreditUsageTask.FailingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "AIDOCCAPTURE_CANNOT_GET_CREDIT_USAGE_MSG");
            // This is the only task whose handler reads its input through taskData, so the
            // customer id is checked there.
            getCreditUsageTask.TaskData = ProductFunctions.Instance.AIDocCustomerUniqueID;

            getCreditUsageTask.DoActualTaskAsync += async (taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();
                // A missing or empty customer id ends the task with the service's unauthorized
                // exception.
                if (taskData is string customerId && !string.IsNullOrEmpty(customerId))
                {
                    DateTime currentDate = ProductFunctions.Instance.GetCurrentServerDate();
                    // The range runs from midnight on the 1st to one second before the next
                    // month's 1st, i.e. 23:59:59 on the last day; AddMonths carries December into
                    // the next year.
                    DateTime monthFirstDay = new DateTime(currentDate.Year, currentDate.Month, 1, 0, 0, 0);
                    DateTime monthLastDay = monthFirstDay.AddMonths(1).AddSeconds(-1);
                    var result = await paService.GetConsumption(customerId, monthFirstDay, monthLastDay);
                    // Only FeedbackCount from the consumption result is used as the credit count.
                    return result.FeedbackCount;
                }
                throw paService.CreateUnauthorizedException();
            };
            ProcessingATask(getCreditUsageTask);

            // -1 is the marker SubmitFeedbackAfterPosting checks to fall back to its local
            // estimate.
            ProductFunctions.Instance.CreditsUsed = getCreditUsageTask.ResultData == null ? -1 : Convert.ToInt32(getCreditUsageTask.ResultData);
        }

        /// <summary>
        /// Builds a feedback object by copying only each item's Value string, so confidence and
        /// coordinates are dropped. Header, Payment, Recipient, Vendor and VendorFromDir are always
        /// created, with null fields when the source section or item is null. toClone itself must
        /// not be null.
        /// </summary>
        public static AIDoc_FeedbackExtraction CloneExtraction(AIDoc_Extraction toClone)
        {
            var feedback = new AIDoc_FeedbackExtraction();
            feedback.Header = new AIDoc_FeedbackHeader();
            feedback.Header.BillingAddress = toClone.Header?.BillingAddress?.Value;
            feedback.Header.Currency = toClone.Header?.Currency?.Value;
            feedback.Header.DocumentId = toClone.Header?.DocumentId?.Value;
            feedback.Header.DocumentLanguage = toClone.Header?.DocumentLanguage?.Value;
            feedback.Header.DocumentType = toClone.Header?.DocumentType?.Value;
            feedback.Header.InvoiceType = toClone.Header?.InvoiceType?.Value;
            feedback.Header.IssueDate = toClone.Header?.IssueDate?.Value;
            feedback.Header.TotalAmount = toClone.Header?.TotalAmount?.Value;
            feedback.Header.TotalWithoutTax = toClone.Header?.TotalWithoutTax?.Value;
            feedback.Header.BillOfLadingNum = toClone.Header?.BillOfLadingNum?.Value;
            feedback.Header.RateConfirmationNum = toClone.Header?.RateConfirmationNum?.Value;
            feedback.Header.DueDate = toClone.Header?.DueDate?.Value;
            feedback.Header.poNumber = toClone.Header?.poNumber?.Value;
            feedback.Header.ShippingAmount = toClone.Header?.ShippingAmount?.Value;
            feedback.Header.ReferenceNumber = toClone.Header?.ReferenceNumber?.Value;
            feedback.Header.TaxAmount = toClone.Header?.TaxAmount?.Value;
            feedback.Header.DocumentDescription = toClone.Header?.DocumentDescription?.Value;
            feedback.Header.ShippingLoadNum = toClone.Header?.ShippingLoadNum?.Value;
            feedback.Header.CoreHeadersCorrect = toClone.Header?.CoreHeadersCorrect?.Value;

            // LineItems and TaxTables stay unset when the source list is null, rather than
            // becoming empty lists.
            if (toClone.LineItems != null)
            {
                feedback.LineItems = new List<AIDoc_FeedbackLineItem>();
                // Each element is dereferenced by the helper, so a null entry in the list throws.
                foreach (AIDoc_LineItem toCloneLineItem in toClone.LineItems)
                {
                    feedback.LineItems.Add(CloneLineItemToFeedback(toCloneLineItem));
                }
            }
    

            feedback.Payment = new AIDoc_FeedbackPayment();
            feedback.Payment.PaidAmount = toClone.Payment?.PaidAmount?.Value;
            feedback.Payment.PayableAmount = toClone.Payment?.PayableAmount?.Value;
            feedback.Payment.PaymentMethod = toClone.Payment?.PaymentMethod?.Value;
            feedback.Payment.PaymentStatus = toClone.Payment?.PaymentStatus?.Value;
            feedback.Payment.PaymentTerm = toClone.Payment?.PaymentTerm?.Value;
            feedback.Payment.PaymentTermString = toClone.Payment?.PaymentTermString?.Value;


            feedback.Recipient = new AIDoc_FeedbackRecipient();
            feedback.Recipient.Address = toClone.Recipient?.Address?.Value;
            feedback.Recipient.CompanyId = toClone.Recipient?.CompanyId?.Value;
            feedback.Recipient.Country = toClone.Recipient?.Country?.Value;
            feedback.Recipient.Email = toClone.Recipient?.Email?.Value;
            feedback.Recipient.Name = toClone.Recipient?.Name?.Value;
            feedback.Recipient.PhoneNum = toClone.Recipient?.PhoneNum?.Value;
            feedback.Recipient.TaxId = toClone.Recipient?.TaxId?.Value;
            feedback.Recipient.Website = toClone.Recipient?.Website?.Value;
            feedback.Recipient.Zipcode = toClone.Recipient?.Zipcode?.Value;

            if (toClone.TaxTables != null)
            {
                feedback.TaxTables = new List<AIDoc_FeedbackTaxTable>();
                foreach (AIDoc_TaxTable toCloneTaxTable in toClone.TaxTables)
                {
                    feedback.TaxTables.Add(CloneTaxTableToFeedback(toCloneTaxTable));
                }
            }


            feedback.Vendor = new AIDoc_FeedbackVendor();
            feedback.Vendor.Address = toClone.Vendor?.Address?.Value;
            feedback.Vendor.Bic = toClone.Vendor?.Bic?.Value;
            feedback.Vendor.CompanyId = toClone.Vendor?.CompanyId?.Value;
            feedback.Vendor.Country = toClone.Vendor?.Country?.Value;
            feedback.Vendor.Email = toClone.Vendor?.Email?.Value;
            feedback.Vendor.Iban = toClone.Vendor?.Iban?.Value;
            feedback.Vendor.Name = toClone.Vendor?.Name?.Value;
            feedback.Vendor.Region = toClone.Vendor?.Region?.Value;
            feedback.Vendor.RemittanceAddress = toClone.Vendor?.RemittanceAddress?.Value;
            feedback.Vendor.TaxId = toClone.Vendor?.TaxId?.Value;
            feedback.Vendor.Website = toClone.Vendor?.Website?.Value;
            feedback.Vendor.Zipcode = toClone.Vendor?.Zipcode?.Value;
            feedback.Vendor.ExternalId = toClone.Vendor?.ExternalId?.Value;
            feedback.Vendor.VendorPhoneNumber = toClone.Vendor?.VendorPhoneNumber?.Value;
            feedback.Vendor.DirectoryVendorPhoneNumber = toClone.Vendor?.DirectoryVendorPhoneNumber?.Value;

            // Only seven fields are copied for the directory vendor, fewer than for Vendor.
            feedback.VendorFromDir = (new AIDoc_FeedbackVendor());
            feedback.VendorFromDir.ExternalId = toClone.VendorFromDir?.ExternalId?.Value;
            feedback.VendorFromDir.CompanyId = toClone.VendorFromDir?.CompanyId?.Value;
            feedback.VendorFromDir.Name = toClone.VendorFromDir?.Name?.Value;
            feedback.VendorFromDir.Address = toClone.VendorFromDir?.Address?.Value;
            feedback.VendorFromDir.TaxId = toClone.VendorFromDir?.TaxId?.Value;
            feedback.VendorFromDir.Website = toClone.VendorFromDir?.Website?.Value;
            feedback.VendorFromDir.Zipcode = toClone.VendorFromDir?.Zipcode?.Value;
            return feedback;

        }

        /// <summary>
        /// Copies the six line-item Values; each missing item becomes null, but toClone must be
        /// non-null.
        /// </summary>
        public static AIDoc_FeedbackLineItem CloneLineItemToFeedback(AIDoc_LineItem toClone)
        {
            var feedbackLineItem = new AIDoc_FeedbackLineItem();
            feedbackLineItem.Description = toClone.Description?.Value;
            feedbackLineItem.Quantity = toClone.Quantity?.Value;
            feedbackLineItem.TaxPercentage = toClone.TaxPercentage?.Value;
            feedbackLineItem.TotalAmount = toClone.TotalAmount?.Value;
            feedbackLineItem.TotalWithoutTax = toClone.TotalWithoutTax?.Value;
            feedbackLineItem.UnitPrice = toClone.UnitPrice?.Value;
            return feedbackLineItem;

        }

        /// <summary>
        /// Source names differ from the target's: TaxAmount goes to Tax and TaxName to TaxRateName.
        /// </summary>
        public static AIDoc_FeedbackTaxTable CloneTaxTableToFeedback(AIDoc_TaxTable toClone)
        {
            var feedbackTaxTables = new AIDoc_FeedbackTaxTable();
            feedbackTaxTables.Description = toClone.Description?.Value;
            feedbackTaxTables.Tax = toClone.TaxAmount?.Value;
            feedbackTaxTables.TaxPercentage = toClone.TaxPercentage?.Value;
            feedbackTaxTables.TaxRateName = toClone.TaxName?.Value;
            feedbackTaxTables.TaxRateCode = toClone.TaxRateCode?.Value;
            feedbackTaxTables.TaxableAmount = toClone.TaxableAmount?.Value;
            feedbackTaxTables.TotalAmount = toClone.TotalAmount?.Value;
            return feedbackTaxTables;

        }


        /// <summary>
        /// Creates a new instance of the runtime type, which needs a parameterless constructor, and
        /// copies every field GetFields reports. Only AIDoc_ExtractionItem fields are deep-copied;
        /// all other reference fields are shared with the source.
        /// </summary>
        private static object CloneAllExtractionItems(object toClone)
        {
            object ret = Activator.CreateInstance(toClone.GetType());
            foreach (var field in toClone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Exact type comparison, so fields declared as a subtype or base type are copied
                // by reference.
                if (field.FieldType == typeof(AIDoc_ExtractionItem))
                {
                    AIDoc_ExtractionItem item = (AIDoc_ExtractionItem)field.GetValue(toClone);
                    field.SetValue(ret, CloneExtractionItem(item));
                }
                else
                {
                    field.SetValue(ret, field.GetValue(toClone));
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns null for null input; Coordinates is assigned as is, not cloned, while Value gets
        /// a new string instance.
        /// </summary>
        private static AIDoc_ExtractionItem CloneExtractionItem(AIDoc_ExtractionItem toClone)
        {
            if (toClone == null)
                return null;

            AIDoc_ExtractionItem ret = new AIDoc_ExtractionItem();
            ret.Confidence = toClone.Confidence;
            ret.Coordinates = toClone.Coordinates;
            ret.Tagged = toClone.Tagged;
            if (toClone.Value != null)
                ret.Value = String.Copy(toClone.Value);

            return ret;
        }

        /// <summary>
        /// Works in two steps inside one task: it asks the service for a download URL, then fetches
        /// the bytes from that URL with HttpClient. Any missing id, missing URL or failed fetch
        /// ends in the service's default exception.
        /// </summary>
        private static byte[] DownloadFileByOrchestrationId(string orchestrationId)
        {
            var getDownloadUrlTask = new ProcessingTask();
            getDownloadUrlTask.ProcessingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "DOWNLOADFILE_PROCESSING");
            getDownloadUrlTask.FailingMsg = ProductFunctions.Instance.GetString(
                "NET_AIDocCapture", "DOWNLOADFILE_FAILED");

            getDownloadUrlTask.DoActualTaskAsync += async (taskData) =>
            {
                PurchaseAutomationService paService = new PurchaseAutomationService();
                if (!string.IsNullOrEmpty(orchestrationId))
                {
                    DownloadResponse downloadDetails = await paService.DownloadExtractionFile(orchestrationId);

                    string downloadUrl = downloadDetails?.DownloadUrl;
                    if (string.IsNullOrEmpty(downloadUrl))
                    {
                        throw paService.CreateDefaultException(null);
                    }

                    // The client is created for this single request and disposed when it finishes.
                    using (var httpClient = new HttpClient())
                    {
                        try
                        {
                            return await httpClient.GetByteArrayAsync(downloadUrl);
                        }
                        catch (Exception ex)
                        {
                            // Fetch errors are wrapped so they surface through the service's own
                            // exception type.
                            throw paService.CreateDefaultException(ex);
                        }
                    }

                }

                throw paService.CreateDefaultException(null);
            };
            ProcessingATask(getDownloadUrlTask);

            // Null when the task produced no result, which DownloadAndShowFile treats as nothing
            // to open.
            return (byte[])getDownloadUrlTask.ResultData;
        }
    }
}
