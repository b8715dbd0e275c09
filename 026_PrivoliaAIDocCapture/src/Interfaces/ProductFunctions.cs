/*
 * Supplies default host behaviour for AI document capture through a lazily created singleton that
 * implements IProductFunctions. It provides fixed regional settings and limits, localized text
 * read from the NET_AIDocCapture resource file, message-box alerts, and hooks that return
 * permissive values. Every member is virtual, so a host can subclass the class and register the
 * subclass with SetProductFunctions. Many members call back through Instance, so the registered
 * object, not necessarily the current one, supplies strings, titles and credit counts. NeedReview
 * checks an extracted document and records messages on its review line. ReviewTransaction and
 * PostAIDocTrans attach feedback built from a cloned extraction and submit it through
 * AIDocCallbacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Privolia.AIDocCapture.Resources;
using Privolia.AIDocCapture.Model;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace Privolia.AIDocCapture.Interfaces
{
    /// <summary>
    /// Class ProductFunctions.
    /// </summary>
    public class ProductFunctions : IProductFunctions
    {
        /// <summary>
        /// Holds whichever implementation is active: either the one built on first use of Instance
        /// or the one passed to SetProductFunctions.
        /// </summary>
        static IProductFunctions m_productFunctions;
        public static IProductFunctions Instance
        {
            get
            {
                // Builds the default object only when nothing has been registered. A later
                // SetProductFunctions call replaces it, and any object cached elsewhere keeps
                // pointing at the old one.
                if (m_productFunctions == null)
                {
                    m_productFunctions = new ProductFunctions();
                    // Starts usage at -1, which ReachMonthlyCreditLimit treats as having reached
                    // the limit until usage is refreshed. An object registered through
                    // SetProductFunctions does not get this starting value.
                    m_productFunctions.CreditsUsed = -1;
                }

                return m_productFunctions;
            }
        }

        /// <summary>
        /// Registering null makes the next Instance read build a fresh default object with
        /// CreditsUsed at -1.
        /// </summary>
        public static void SetProductFunctions(IProductFunctions functions)
        {
            m_productFunctions = functions;
        }

        public virtual string AuthCompanyId { get; set; }

        public virtual string PaymentCloudToken { get; set; }

        public virtual string AIDocCustomerUniqueID { get; set; }

        public virtual string EmailForAIDocCapture { get; set; }

        public virtual string ParentId { get; set; }
        public virtual int TotalCredits { get; set; }
        public virtual int CreditsUsed { get; set; }
        public virtual string AIDCUploadFileFolder { get; set; }

        public virtual bool OutputFileForTesting => false;

        public virtual bool IsVendorMatchingEnabled => false;

        public virtual string GetCountryCode()
        {
            return "CA";
        }

        public virtual string GetLocale()
        {
            return "en_CA";
        }

        public virtual string GetProvinceCode()
        {
            return "BC";
        }

        /// <summary>
        /// Every text lookup in this class ends here, keyed by resource file name and key, and is
        /// delegated to ResourceHelper.
        /// </summary>
        public virtual string GetString(string fileName, string key)
        {
            return ResourceHelper.GetString(fileName, key);
        }


        public virtual int GetAIDocGridViewID()
        {
            return 1;
        }

        public virtual int GetMaxBatchFileUploadLimit()
        {
            return 50;
        }

        public virtual int GetMaxConcurrentFileUploadLimit()
        {
            return 5;
        }

        public virtual int GetMaxFileSizeLimit()
        {
            return 20971520;
        }

        public virtual string GetDialogTitle()
        {
            // Goes through Instance so that a registered subclass's GetString supplies the title,
            // including the title that AskAlert shows.
            return Instance.GetString("NET_AIDocCapture", "DIALOG_TITLE");
        }



        public virtual string TestingAIDocURL()
        {
            // The program's setting "AIDocCapture.TestingURL" points the service elsewhere (a
            // stand-in on this machine); unset, the normal endpoint is used.
            return System.Configuration.ConfigurationManager.AppSettings["AIDocCapture.TestingURL"];
        }

        public virtual void ReviewTransaction(AIDocReviewLine reviewLine)
        {
            // Shows the line's validation errors first, then asks whether to post. Only a Yes
            // answer builds and submits feedback.
            AIDocCallbacks.ShowValidatingErrors(reviewLine);
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Review Transaction. This method needs to pass trans info and get result of review. Post the transaction?",
                string.Empty, System.Windows.Forms.MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                System.Windows.Forms.MessageBox.Show("Transaction reviewed and posted!");

                // Feedback carries a cloned extraction, so later edits to the transaction do not
                // change what is submitted. Its general-ledger list is empty.
                reviewLine.Feedback = new AIDoc_Feedback()
                {
                    OrchestrationId = reviewLine.OrchestrationId,
                    Extraction = AIDocCallbacks.CloneExtraction(reviewLine.AIDocTransaction.Extraction),
                    GeneralLedger = new List<AIDoc_GeneralLedger>()
                };

                List<AIDocReviewLine> postedReviewLines = new List<AIDocReviewLine>();
                postedReviewLines.Add(reviewLine);
                bool feedbackRes = AIDocCallbacks.SubmitFeedbackAfterPosting(postedReviewLines);
                // The line is marked POSTED only when the feedback submission succeeds. On failure
                // it keeps its status and records the error text instead.
                if (feedbackRes)
                {
                    reviewLine.StatusOfTrans = AIDocReviewLine.TransStatus.POSTED;
                    reviewLine.Posted = true;
                    System.Windows.Forms.MessageBox.Show("Feedback submitted successfully.");
                }
                else
                {
                    reviewLine.PostingError = "Failed to submit feedback.";
                    System.Windows.Forms.MessageBox.Show("Failed to submit feedback.");
                }

                AIDocCaptureForm.Instance.SetNotificationText(new List<AIDocReviewLine>() { reviewLine });
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Transaction review cancelled.");
            }
            // Refreshes the grid after both Yes and No answers, so the grid reflects any status
            // change.
            AIDocCaptureForm.Instance.UpdateGriView();
        }

        public virtual string GetTempPathForDownload()
        {
            return System.IO.Path.GetTempPath();
        }

        public virtual DateTime GetCalendarStartDate()
        {
            return new DateTime(1990, 1, 1);
        }

        public virtual DateTime GetCalendarEndDate()
        {
            return new DateTime(2099, 12, 31);
        }

        public virtual DateTime GetCurrentServerDate()
        {
            // Reads the local machine clock rather than a server.
            return DateTime.Now;
        }

        /// <summary>
        /// The stop, info and warn alerts all show the same plain message box, with no title or
        /// icon.
        /// </summary>
        public virtual void StopAlert(string message)
        {
            System.Windows.Forms.MessageBox.Show(message);
        }

        public virtual void InfoAlert(string message)
        {
            System.Windows.Forms.MessageBox.Show(message);
        }


        public virtual void WarnAlert(string message)
        {
            System.Windows.Forms.MessageBox.Show(message);
        }

        public virtual bool NeedReview(AIDocReviewLine reviewLine)
        {
            bool needReview = false;
            AIDoc_Result res = reviewLine.AIDocTransaction;
            // Clears the line's messages first so that repeated calls do not pile up old messages.
            // The list ends up holding only this run's findings.
            reviewLine.ValidationMessage.Clear();

            List<string> messages = new List<string>();
            // A missing Vendor or Name object, a null value or an empty value all count as no
            // vendor name and add the same message.
            if (res.Extraction.Vendor?.Name == null || string.IsNullOrEmpty(res.Extraction.Vendor.Name.Value))
            {
                messages.Add(GetString("NET_AIDocCapture", "VALIDATE_NO_VENDORNAME"));
                needReview = true;
            }

            if(res.Extraction.Header?.DocumentId == null || string.IsNullOrEmpty(res.Extraction.Header.DocumentId.Value))
            {
                messages.Add(GetString("NET_AIDocCapture", "VALIDATE_NO_SOURCE"));
                needReview = true;
            }

            // Despite its name, this flag becomes true when at least one line item's amounts
            // disagree. An absent or empty LineItems list leaves it false.
            bool lineAmountValid = false;
            if (res.Extraction.LineItems != null && res.Extraction.LineItems.Count > 0)
            {
                foreach (var item in res.Extraction.LineItems)
                {
                    // Missing or unparsable amounts become 0, so a line with none of the four
                    // values compares 0 with 0 and passes.
                    decimal totalAmt = ParseStringToDecimal(item.TotalAmount?.Value);
                    decimal quantity = ParseStringToDecimal(item.Quantity?.Value);
                    decimal unitPrice = ParseStringToDecimal(item.UnitPrice?.Value);
                    decimal totalWithoutTax = ParseStringToDecimal(item.TotalWithoutTax?.Value);
                    // The amount without tax is preferred, and the total amount is used only when
                    // the amount without tax is 0. For example, quantity 3 at 2.50 gives 7.50.
                    // With no pre-tax amount and a total of 7.52, the difference of 0.02 exceeds
                    // 0.01, so the line is flagged.
                    decimal adjustAmt = totalWithoutTax == 0 ? totalAmt : totalWithoutTax;
                    decimal calAmt = quantity * unitPrice;
                    decimal deltaAmt = 0.01m;
                    // A difference of exactly 0.01 still passes, because the test is strictly
                    // greater than the tolerance.
                    if (Math.Abs(adjustAmt - calAmt) > deltaAmt)
                    {
                        lineAmountValid = true;
                    }
                }
            }
            
            if (lineAmountValid)
            {
                messages.Add(GetString("NET_AIDocCapture", "VALIDATE_WRONGLINEAMT"));
                needReview = true;
            }

            // Messages are appended in a fixed order: vendor name, then source, then line amount.
            // The result is true if any message was added.
            reviewLine.ValidationMessage.AddRange(messages);
            return needReview;
        }

        public virtual bool ValidateTransAmount(AIDocReviewLine reviewLine)
        {
            return true;
        }

        public virtual void RemainingCreditLink()
        {
        }

        public virtual bool HasAccessRightsToInvoiceType(AIDocReviewLine reviewLine)
        {
            return true;
        }

        public virtual void AIDocCaptureWindowOpened(IntPtr handle)
        {
        }

        public virtual void AIDocCaptureWindowClosed()
        {
        }

        /// <summary>
        /// Each line gets its own feedback object. Feedback for the whole list is then submitted
        /// once, and that call's result is not checked.
        /// </summary>
        public virtual void PostAIDocTrans(List<AIDocReviewLine> postList, Action afterPost)
        {
            foreach (AIDocReviewLine line in postList)
            {
                line.Feedback = new AIDoc_Feedback()
                {
                    OrchestrationId = line.OrchestrationId,
                    Extraction = AIDocCallbacks.CloneExtraction(line.AIDocTransaction?.Extraction),
                    GeneralLedger = new List<AIDoc_GeneralLedger>()
                };

                line.Posted = true;
                if (!line.Posted)
                {
                    line.PostingError = "Unknown posting error occurred!";
                }
            }

            AIDocCallbacks.SubmitFeedbackAfterPosting(postList);
            // The callback runs after submission, and only when a callback was supplied.
            afterPost?.Invoke();
        }

        public virtual bool CheckInternetConnection()
        {
            return true;
        }

        public virtual bool ReachMonthlyCreditLimit()
        {
            // Refreshes usage through AIDocCallbacks before reading CreditsUsed from the active
            // instance.
            AIDocCallbacks.GetCreditUsedThisMonth();
            // A negative count, such as the -1 set when Instance first builds the object, returns
            // true without showing any alert.
            if (ProductFunctions.Instance.CreditsUsed < 0)
            {
                return true;
            }
            else
            {
                // With TotalCredits 100 and CreditsUsed 100, 0 credits remain, so a stop alert is
                // shown and true is returned. With 99 used, 1 remains and the method returns
                // false.
                int remainingCredits = ProductFunctions.Instance.TotalCredits - ProductFunctions.Instance.CreditsUsed;

                if (remainingCredits <= 0)
                {
                    StopAlert(ProductFunctions.Instance.GetString("NET_AIDocCapture", "AIDOCCAPTURE_REACH_CREDIT_LIMIT_MSG"));
                    return true;
                }
                else
                {
                    return false;
                }
            }                      
        }

        public virtual string GetPostedString()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_POSTED");
        }

        public virtual string GetDeletePostedMsg()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "DELETE_POSTED_WARNING");
        }


        public virtual bool AskAlert(string message)
        {
            // Only a Yes answer returns true. Any other dialog result returns false.
            return MessageBox.Show(message, ProductFunctions.Instance.GetDialogTitle(), MessageBoxButtons.YesNo).Equals(DialogResult.Yes);
        }

        /// <summary>
        /// These factory methods let a host subclass supply its own form types in place of the
        /// default forms.
        /// </summary>
        public virtual AIDocCaptureForm CreateAIDocCaptureForm()
        {
            return new AIDocCaptureForm();
        }

        public virtual UploadFilesForm CreateUploadFilesForm()
        {
            return new UploadFilesForm();
        }

        public virtual StatusForm CreateStatusForm(FormType popupType, List<string> validationMessages)
        {
            return new StatusForm(popupType, validationMessages);
        }

        public virtual StatusForm CreateStatusForm(FormType popupType, List<FileStatusResult> fileStatusResults)
        {
            return new StatusForm(popupType, fileStatusResults);
        }

        public virtual bool CanPostCreditNote()
        {
            return true;
        }

        public virtual bool IsPurchaseJournalOpen(Guid selectedOrchId)
        {
            return false;
        }

        /// <summary>
        /// Returns an empty set whatever ids are passed in.
        /// </summary>
        public virtual HashSet<Guid> FilterRegisteredOrchestrationIds(IEnumerable<Guid> orchestrationIds)
        {
            return new HashSet<Guid>();
        }

        public virtual bool DoesCloudTransStatusDependOnLocal()
        {
            return false;
        }

        public virtual string GetReadyToPostString()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_READYTOPOST");
        }

        public virtual string GetPostedCheckBoxString()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "POSTED_CHECKBOX");
        }

        public virtual string GetPostButtonString()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "POSTBUTTON_TEXT");
        }

        public virtual string GetPostTxnConfirmMsg()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "POST_TRANSACTION_CONFIRMATION");
        }

        public virtual string GetInsufficientCreditMsg()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "INSUFFICIENT_CREDIT_WARNING");
        }

        public virtual string GetInsufficientCreditMsgSL()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "INSUFFICIENT_CREDIT_WARNING_SINGULAR");
        }

        public virtual string GetNoCreditsMsg()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "OUT_OF_CREDIT_WARNING");
        }

        public virtual string GetMultiTxnPostedError()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "MULTTRANSACTION_POSTED_ERROR_MESSAGE");
        }

        public virtual string GetSglTxnPostedError()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "SINGLE_TRANSACTION_POSTED_ERROR_MESSAGE");
        }

        public virtual string GetSglTxnErrorNotif()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "TRANSACTIONPOSTED_ERROR_NOTIFICATION");
        }

        public virtual string GetMultiTxnErrorNotif()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "MULTTRANSACTIONPOSTED_ERROR_NOTIFICATION");
        }

        public virtual string GetSglTxnSuccessNotif()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "TRANSACTIONPOSTED_SUCCESS_NOTIFICATION");
        }

        public virtual string GetMultiTxnSuccessNotif()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "MULTTRANSACTIONPOSTED_SUCCESS_NOTIFICAITON");
        }

        public virtual string GetMultiTxnWarn()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "MULTTRANSACTIONPOSTED_WARNING_NOTIFICATION");
        }

        public virtual string GetSglTxnWarn()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "TRANSACTIONPOSTED_WARNING_NOTIFICATION");
        }

        public virtual string GetSglSuccessMutiFailedWarn()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "SINGLE_SUCCESS_MULTTRANSACTIONPOSTED_WARNING_NOTIFICATION");
        }

        public virtual string GetMutiSuccessSglFailedWarn()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "SINGLE_ERROR_MULTTRANSACTIONPOSTED_WARNING_NOTIFICATION");
        }

        public virtual string GetCreditInfoToolTip()
        {
            return ProductFunctions.Instance.GetString("NET_AIDocCapture", "CREDITINFO_TOOLTIP");
        }

        public virtual string GetDescritionLabelText()
        {
            // Chooses between two description texts according to the registered instance's
            // CanPostCreditNote.
            if (Instance.CanPostCreditNote())
                return ProductFunctions.Instance.GetString("NET_AIDocCapture", "DESCRIPTION_LABEL");
            else return ProductFunctions.Instance.GetString("NET_AIDocCapture", "DESCRIPTION_LABEL_NO_CREDITNOTE");
        }

        public virtual HashSet<Guid> GetUnRegisteredPostedTrans()
        {
            return new HashSet<Guid>();
        }

        public virtual void AfterBatchPosting()
        {
        }

        public virtual bool DeleteTransaction(AIDocReviewLine line)
        {
            return true;
        }

        /// <summary>
        /// Parses with invariant culture and NumberStyles.Number, so "1,234.50" gives 1234.50.
        /// Null, empty or differently formatted text such as "1.234,50" fails, and TryParse then
        /// leaves the result at 0.
        /// </summary>
        protected decimal ParseStringToDecimal(string number)
        {
            decimal.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out var result);
            return result;
        }

        public virtual string GetClosePurchaseJournalMessage(string journalType)
        {
            string messageValue = string.Empty;
            // Matches journalType against the localized invoice and credit-memo type names,
            // ignoring case. Any other value leaves the inserted text empty, and the warning is
            // still formatted.
            if (journalType.Equals(Instance.GetString("NET_AIDocCapture", "TYPE_INVOICE"), StringComparison.InvariantCultureIgnoreCase))
            {
                messageValue = Instance.GetString("NET_AIDocCapture", "PURCHASE_INVOICE_WINDOW_TYPE");
            }
            else if (journalType.Equals(Instance.GetString("NET_AIDocCapture", "TYPE_CREDITMEMO"), StringComparison.InvariantCultureIgnoreCase))
            {
                messageValue = Instance.GetString("NET_AIDocCapture", "CREDIT_MEMO_WINDOW_TYPE");
            }

            // The chosen window-type text replaces placeholder {0} in the localized warning.
            return string.Format(Instance.GetString("NET_AIDocCapture", "CLOSE_JOURNAL_WARNING_FOR_POSTING"), messageValue);
        }
    }
}
