/*
 * Supplies Zenvato behaviour for the capture screens' ProductFunctions hooks. It reads identity
 * values from preference objects, shows alerts with ZenvatoMessageBox, and adds
 * AIDocTransProcessor validation to review checks. It posts batches of lines on a background task
 * and deletes captured transactions together with their stored link records. Reviewing and posting
 * both stop unless pending feedback submits first. A static dictionary, keyed by journal type,
 * holds the orchestration ID currently open in review; the register and unregister methods write
 * it and IsPurchaseJournalOpen reads it.
 */
using Newtonsoft.Json;
using Sage.Zenvato.AIDocCapture.TransactionProcessor;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using static Sage.Zenvato.BusinessLogic.CloudID.CloudIDAuthModel;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.CloudServices.PaymentCloud;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge.Contracts;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Model;
using Privolia.UI.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AIDocCaptureModel = Sage.Zenvato.BusinessLogic.AIDocCapture.AIDocCaptureModel;

namespace Sage.Zenvato.AIDocCapture.ZenvatoProductFunctions
{
    /// <summary>
    /// Zenvato-specific hooks for the capture screens, including account identity, alerts, posting,
    /// deletion and review tracking.
    /// </summary>
    public class ZenvatoProductFunctions : ProductFunctions
    {
        /// <summary>
        /// Fixed values: GetCountryCode and GetLocale return these without reading any company
        /// setting.
        /// </summary>
        private const string COUNTRY_CODE_US = "US";
        private const string LOCALE_EN_US = "en-US";

        /// <summary>
        /// Each read goes to PaymentCloudManager again; nothing is cached in this class.
        /// </summary>
        public override string PaymentCloudToken
        {
            get { return PaymentCloudManager.GetAccessTokenWithRefresh(true); }
        }

        /// <summary>
        /// This getter and the two below construct a fresh preferences or subscription object on
        /// every read.
        /// </summary>
        public override string AuthCompanyId
        {
            get { return new PaymentSystemPreferences().CompanyId; }
        }

        public override string ParentId
        {
            get { return new ProductSubscriptionInfo().BackOfficeId; }
        }

        public override string AIDocCustomerUniqueID
        {
            get { return new AIDocCaptureSystemPreferences().CustomerId; }
        }

        public override string EmailForAIDocCapture
        {
            get
            {
                return new AIDocCaptureSystemPreferences().Email;
            }
            set
            {
                // Builds a new preferences object with only Email assigned and saves it straight
                // away.
                new AIDocCaptureSystemPreferences { Email = value }.Save();
            }
        }

        /// <summary>
        /// Vendor matching is always reported as enabled.
        /// </summary>
        public override bool IsVendorMatchingEnabled => true;
        public override string GetCountryCode()
        {
            return COUNTRY_CODE_US;
        }
        public override string GetLocale()
        {
            return LOCALE_EN_US;
        }

        public override string GetProvinceCode()
        {
            // The province code comes from the state field of the company's name record.
            return Company.Instance.Name.State;
        }

        public override string TestingAIDocURL()
        {
            // Production returns null; any other environment returns the sandbox URL string from
            // resources.
            var envir = AIDocCaptureModel.GetEnvironment();
            string url = null;
            if (envir != CloudIdConfiguration.Production)
            {
                url = ResourceManager.Instance.GetString("AIDocCapture.URL.Sandbox");
            }
            return url;
        }

        public override void AIDocCaptureWindowOpened(IntPtr handle)
        {
            base.AIDocCaptureWindowOpened(handle);
        }

        public override void AIDocCaptureWindowClosed()
        {
            base.AIDocCaptureWindowClosed();
        }

        public override bool NeedReview(AIDocReviewLine reviewLine)
        {
            // The base decision is the starting point. Validation can only turn it to true, never
            // back to false.
            var needReview = base.NeedReview(reviewLine);
            
            AIDocTransProcessor transProc = new AIDocTransProcessor(reviewLine);
            var validateResult = transProc.Validate();
            if (validateResult.Count > 0)
            {
                needReview = true;
                // Messages are appended to the line's existing list rather than replacing it.
                reviewLine.ValidationMessage.AddRange(validateResult);
            }
            return needReview;
        }


        public override void ReviewTransaction(AIDocReviewLine reviewLine)
        {
            try
            {
                // Pending feedback must be submitted before the review window opens. On failure
                // the review is skipped and only logged.
                bool feedbackSubmitted = AIDocCaptureUtils.SubmitPendingFeedback();
                if (feedbackSubmitted)
                {
                    AIDocTransProcessor transProc = new AIDocTransProcessor(reviewLine);
                    transProc.ReviewTransaction();
                }
                else
                {
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.AIDocCapture, "Review transaction aborted due to failure in submitting pending feedback.");
                }
            }
            catch (RecordNotFoundException ex)
            {
                ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow, 0, ResourceManager.Instance.GetString("AIDocCapture.ReviewTransaction.DeletedTransactionError"), MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.AIDocCapture, $"Attempted to review a deleted transaction: {ex.Message}");
            }
            catch (Exception ex)
            {
                ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow, 0, ResourceManager.Instance.GetString("AIDocCapture.ReviewTransaction.Error"), MessageBoxIcon.Error, MessageBoxExButtons.OK);
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.AIDocCapture, $"Error occurred while reviewing transaction: {ex.Message}");
            }
        }

        //for AIDC flow to display info for the selected transaction in AP invoice journal UI
        public override bool IsPurchaseJournalOpen(Guid selectedOrchId)
        {
            // Guid.Empty means a non-captured transaction, so the result is false. Otherwise it is
            // true only when the ID matches the entry stored for PurchaseInvoice or for
            // VendorCreditMemo.
            bool IsAIDCTransaction = (selectedOrchId != Guid.Empty);
            if (IsAIDCTransaction)
            {
                bool IsPurchasesInReview = m_orchestrationIdsInReview.TryGetValue(JournalExType.PurchaseInvoice, out Guid purchInvOrchId) && purchInvOrchId == selectedOrchId;
                bool IsCreditMemoInReview = m_orchestrationIdsInReview.TryGetValue(JournalExType.VendorCreditMemo, out Guid creditMemoOrchId) && creditMemoOrchId == selectedOrchId;
                IsAIDCTransaction = IsPurchasesInReview || IsCreditMemoInReview;
            }
            return IsAIDCTransaction;
        }

        public override void PostAIDocTrans(List<AIDocReviewLine> postList, Action afterPost)
        {
            try
            {
                // Pending feedback has to go out first. If it fails, nothing in the list is posted
                // and the failure is only logged.
                bool feedbackSubmitted = AIDocCaptureUtils.SubmitPendingFeedback();
                if (feedbackSubmitted)
                {
                    var task = new ProcessingTask
                    {
                        ProcessingMsg = ResourceManager.Instance.GetString("AIDocCapture.PostAIDocTrans.ProcessingMessage"),
                        FailingMsg = ResourceManager.Instance.GetString("AIDocCapture.PostAIDocTrans.FailingMessage"),
                        TaskData = postList
                    };

                    // The lambda posts each line in list order on a thread-pool thread. It returns
                    // true whatever each PostTransaction result was, so per-line outcomes live in
                    // each line's Posted and PostingError.
                    task.DoActualTaskAsync += async (taskData) =>
                    {
                        var taskData_listPost = taskData as List<AIDocReviewLine>;

                        return await Task.Run(() =>
                        {
                            foreach (var post in taskData_listPost)
                            {
                                PostTransaction(post);
                            }
                            return true;
                        });
                    };

                    //Callbacks to AIDocCapture
                    AIDocCallbacks.ProcessingATask(task);
                    // Called right after ProcessingATask returns, with the same list and the
                    // caller's afterPost callback.
                    AIDocCaptureUtils.SubmitFeedbacks(postList, afterPost);
                }
                else
                {
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.AIDocCapture, "Review transaction aborted due to failure in submitting pending feedback.");
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.AIDocCapture, $"Error occurred while posting transactions: {ex.Message}");
            }
        }

        /// <summary>
        /// Maps, posts and records one line, then attaches feedback and the link record's key. The
        /// line's Posted flag is returned. Posted is set true only as the last step, so any
        /// exception in an earlier step leaves it as it was.
        /// </summary>
        private bool PostTransaction(AIDocReviewLine post)
        {
            Invoice newInvoice = null;
            AIDocTransaction aidocTransaction = null;
            try
            {
                //Here is the handling of if a payee has tried to post transactions without reviewing everything
                if (!NeedReview(post))
                {
                    // The order matters: the invoice must be saved before its JournalGUID can be
                    // stored on the link record.
                    newInvoice = new AIDocTransProcessor(post).Map();
                    newInvoice.PostAndSave();

                    aidocTransaction = AIDocCaptureUtils.SaveAIDCTransaction(
                        post.OrchestrationId, post.FileName, newInvoice.JournalGUID);

                    post.Feedback = AIDocCaptureUtils.CreateFeedback(post, aidocTransaction);
                    post.ProductTransKey = aidocTransaction.Guid;
                    post.Posted = true;
                }
                else
                {
                    post.PostingError = ResourceManager.Instance.GetString("AIDocCapture.PostTransaction.NeedReviewError");
                    post.Posted = false;
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.AIDocCapture, $"Error occurred while posting a transaction: {ex.Message}");

                // The generic error text is written only if the line is not already marked posted.
                if (!post.Posted)
                {
                    post.PostingError = ResourceManager.Instance.GetString("AIDocCapture.PostTransaction.Error");
                }

                // Null-conditionals pass whatever was created before the failure. If PostAndSave
                // throws, the journal GUID is passed and the link GUID is null; if Map throws,
                // both are null.
                AIDocCaptureUtils.RollbackPostTransaction(newInvoice?.JournalGUID, aidocTransaction?.Guid, post.Type);
            }

            return post.Posted;
        }

        public override HashSet<Guid> GetUnRegisteredPostedTrans()
        {
            // Each returned item is cast to AIDocTransaction, and only its OrchestrationId is
            // kept. Duplicate IDs collapse into one set entry.
            return AIDocCaptureUtils.GetUnRegisteredPostedTrans().Cast<AIDocTransaction>().Select(trans => trans.OrchestrationId).ToHashSet();
        }

        /// <summary>
        /// Delete record in the product for the provided transaction (reviewLine)
        /// </summary>
        /// <param name="line"></param>
        /// <returns>true if the transaction is processed (deleted) successfully</returns>
        public override bool DeleteTransaction(AIDocReviewLine line)
        {
            var deleted = false;

            try
            {
                // Only lines pending deletion look up a link record. If the record exists and its
                // posted invoice is still found, the posted path runs. If the record is missing or
                // the invoice is gone, the simple prompt path runs with whatever record was found.
                // Every other status takes the simple path with no record.
                if (line.StatusOfTrans == AIDocReviewLine.TransStatus.PendingDeletion)
                {
                    var aidcTransaction = AIDocCaptureUtils.GetAIDocTransaction(line.OrchestrationId);
                    var docType = AIDocCaptureUtils.GetDocumentType(line.Type);

                    if (aidcTransaction != null && AIDocCaptureUtils.DoesPostedInvoiceExist(aidcTransaction.JournalGuid, docType))
                    {
                        deleted = DeletePostedTransaction(aidcTransaction, line);
                    }
                    else
                    {
                        deleted = DeleteAIDCTransaction(aidcTransaction, line);
                    }
                }
                else
                {
                    deleted = DeleteAIDCTransaction(null, line);
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception occurred while deleting the transaction with OrchestrationId {line.OrchestrationId}";
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.AIDocCapture, $"{errorMessage}: {ex.Message}");
            }

            return deleted;
        }

        public override HashSet<Guid> FilterRegisteredOrchestrationIds(IEnumerable<Guid> orchestrationIds)
        {
            var filteredIds = new HashSet<Guid>();

            try
            {
                // An empty sequence skips the lookup and returns an empty set. An exception from
                // the lookup also ends in an empty set.
                if (orchestrationIds.Any()) 
                {
                    filteredIds = AIDocCaptureUtils.FilterRegisteredOrchestrationIds(orchestrationIds);
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception occurred while filtering registered orchestration IDs.";
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.AIDocCapture, $"{errorMessage}: {ex.Message}");
            }

            return filteredIds;
        }

        public override bool DoesCloudTransStatusDependOnLocal()
        {
            // Always true: the cloud status is reported as depending on local data.
            return true;
        }

        public override void RemainingCreditLink()
        {
            // Opens the remaining-credit page whose URL is stored in resources.
            Common.WebUtility.LaunchURL(Common.ResourceManager.Instance.GetString("AIDocCapture.RemainingCredit.Link.Url"));
        }

        public override void StopAlert(string message)
        {
            // All four alerts are owned by the capture controller's window and differ only in icon
            // and buttons.
            ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow, 0, message, MessageBoxIcon.Stop, MessageBoxExButtons.OK);
        }

        public override void InfoAlert(string message)
        {
            ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow, 0, message, MessageBoxIcon.Information, MessageBoxExButtons.OK);
        }

        public override void WarnAlert(string message)
        {
            ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow, 0, message, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
        }
        public override bool AskAlert(string message)
        {
            // True only when the user picks Yes; No or closing the box gives false.
            return ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow, 0, message, MessageBoxIcon.Question, MessageBoxExButtons.YesNo) == DialogResult.Yes;
        }
        /// <summary>
        /// Asks Yes/No/Cancel. Cancel does nothing and returns false. Both Yes and No delete the
        /// cloud transaction, and only if that succeeds does anything else happen. Yes also removes
        /// the posted invoice, while No keeps it; both then drop the link record.
        /// </summary>
        private bool DeletePostedTransaction(AIDocTransaction aidcTrans, AIDocReviewLine line)
        {
            var deleted = false;

            try
            {
                var message = ResourceManager.Instance.GetString("AIDocCapture.DeletePostedTransactionWarningText");
                var dialogResult = ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow, 0, message, MessageBoxIcon.Warning, MessageBoxExButtons.YesNoCancel);

                if (dialogResult != DialogResult.Cancel)
                {
                    deleted = AIDocCallbacks.DeleteTransaction(line.OrchestrationId);

                    if (deleted)
                    {
                        if (dialogResult == DialogResult.Yes)
                        {
                            var docType = AIDocCaptureUtils.GetDocumentType(line.Type);
                            var postedInvoice = AIDocCaptureUtils.GetPostedInvoice(aidcTrans.JournalGuid, docType);

                            // If the invoice is not found, the date is null and
                            // IsInClosedFiscalYear returns false. PostAndDelete is then skipped by
                            // the null-conditional. Invoices dated in a closed year are left in
                            // the books.
                            if (!IsInClosedFiscalYear(postedInvoice?.LedgerKey?.Date))
                            {
                                postedInvoice?.PostAndDelete();
                            }
                        }

                        // The link record is removed after a successful cloud delete, whether the
                        // user chose Yes or No.
                        if (aidcTrans != null)
                        {
                            AIDocTransaction.DeleteAIDocTransaction(aidcTrans.Guid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception occurred while deleting the posted transaction with OrchestrationId {line.OrchestrationId}";
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.AIDocCapture, $"{errorMessage}: {ex.Message}");
            }

            return deleted;
        }

        /// <summary>
        /// Needs a Yes from AskAlert before deleting in the cloud. The link record is removed only
        /// when that delete succeeds and a record was passed. This method has no catch of its own;
        /// exceptions reach DeleteTransaction, which logs them.
        /// </summary>
        private bool DeleteAIDCTransaction(AIDocTransaction aidcTrans, AIDocReviewLine line)
        {
            var deleted = false;

            // Uses the base class GetString with the file and key given here, not ResourceManager.
            var message = GetString("NET_AIDocCapture", "DELETE_TRANSACTION_WARNING");

            if (AskAlert(message))
            {
                deleted = AIDocCallbacks.DeleteTransaction(line.OrchestrationId);
            }

            if (deleted && (aidcTrans != null))
            {
                AIDocTransaction.DeleteAIDocTransaction(aidcTrans.Guid);
            }

            return deleted;
        }

        /// <summary>
        /// Indicates whether the transaction was recorded in a closed fiscal year; 
        /// </summary>
        /// <param name="transactionDate"></param>
        /// <returns>true if the transaction was dated in a closed fiscal year; false if not</returns>
        private static bool IsInClosedFiscalYear(DateTime? transactionDate)
        {
            var fromDateForCurrentPeriod = GLPeriods.Instance.GetFromDateForPeriod(15);

            // A null date is never treated as closed. Any other date counts only if it is strictly
            // earlier than the start date returned for period 15.
            return transactionDate.HasValue && transactionDate.Value < fromDateForCurrentPeriod;
        }

        /// <summary>
        /// Guid.Empty is ignored. Otherwise the journal type's entry is set, replacing any ID
        /// stored earlier for that type.
        /// </summary>
        public static void RegisterAIDCTransInReview(Guid orchestrationId, JournalExType journalExType)
        {
            if (orchestrationId != Guid.Empty)
            {
                m_orchestrationIdsInReview[journalExType] = orchestrationId;
                ZenvatoLogFile.Instance.Info(LogFile.LogCategory.AIDocCapture, $"Registered the transaction in review for orchestration ID: {orchestrationId.ToString()}");
            }
        }

        public static void UnregisterAIDCTransInReview(Guid orchestrationId, JournalExType journalExType)
        {
            if (orchestrationId != Guid.Empty)
            {
                // Removes the journal type's entry whatever ID it holds; the passed ID is only
                // checked against Guid.Empty and written to the log.
                m_orchestrationIdsInReview.Remove(journalExType);
                ZenvatoLogFile.Instance.Info(LogFile.LogCategory.AIDocCapture, $"Unregistered transaction in review for orchestration ID: {orchestrationId}");
            }
        }

        //Dictionary containing the information if the current application is in review
        private static readonly Dictionary<JournalExType, Guid> m_orchestrationIdsInReview = new Dictionary<Sage.Zenvato.DataTypes.JournalExType, Guid>();


    }
}
