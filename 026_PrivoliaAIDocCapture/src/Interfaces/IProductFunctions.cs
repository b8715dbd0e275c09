using System;
using System.Collections.Generic;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Resources;

namespace Privolia.AIDocCapture.Interfaces
{
    /// <summary>
    /// Host-side hooks for the capture window: settings, limits, localized text, alerts, posting
    /// and form factories. ProductFunctions supplies the defaults.
    /// ProductFunctions.SetProductFunctions installs a replacement, which every
    /// ProductFunctions.Instance caller then reaches.
    /// </summary>
    public interface IProductFunctions
    {
        string AuthCompanyId { get; }
        string PaymentCloudToken { get; }
        string AIDocCustomerUniqueID { get; }
        string ParentId { get; }
        string EmailForAIDocCapture { get; set; }
        int TotalCredits { get; }
        /// <summary>
        /// A negative value means this month's usage is not known yet. The default
        /// ReachMonthlyCreditLimit then treats the limit as reached.
        /// </summary>
        int CreditsUsed { get; set; }
        string AIDCUploadFileFolder { get; set; }

        bool OutputFileForTesting { get; }

        bool IsVendorMatchingEnabled { get; }

        string GetCountryCode();
        string GetLocale();
        string GetProvinceCode();
        string GetString(string fileName, string key);


        int GetAIDocGridViewID();
        /// <summary>
        /// The defaults are 50 files per batch and 5 uploads at once. The size cap is 20971520,
        /// which is 20 × 1024 × 1024.
        /// </summary>
        int GetMaxBatchFileUploadLimit();
        int GetMaxConcurrentFileUploadLimit();
        int GetMaxFileSizeLimit();
        //version title of window
        string GetDialogTitle();

        //the url for testing purpose
        string TestingAIDocURL();

        /// <summary>
        /// Validate the transaction information.
        /// </summary>
        /// <param name="reviewLine">The review line.</param>
        /// <returns>System.Boolean.</returns>
        bool NeedReview(AIDocReviewLine reviewLine);

        /// <summary>
        /// Validates the transaction amount for the review line.
        /// </summary>
        /// <param name="reviewLine">The review line.</param>
        /// <returns>System.Boolean.</returns>
        bool ValidateTransAmount(AIDocReviewLine reviewLine);

        /// <summary>
        /// The default asks in a message box, then marks the line posted only if feedback
        /// submission succeeds.
        /// </summary>
        void ReviewTransaction(AIDocReviewLine reviewLine);

        void RemainingCreditLink();

        //where to save the filestream into
        string GetTempPathForDownload();

        DateTime GetCalendarStartDate();
        DateTime GetCalendarEndDate();
        DateTime GetCurrentServerDate();

        void StopAlert(string message);
        void InfoAlert(string message);
        void WarnAlert(string message);
        /// <summary>
        /// Returns true only when the user picks Yes in the default message box.
        /// </summary>
        bool AskAlert(string message);

        bool HasAccessRightsToInvoiceType(AIDocReviewLine reviewLine);

        //Action for window_open/close events
        void AIDocCaptureWindowOpened(IntPtr handle);
        void AIDocCaptureWindowClosed();

        //Function to post the given transactions
        void PostAIDocTrans(List<AIDocReviewLine> postList, Action afterPost);

        bool CheckInternetConnection();

        bool ReachMonthlyCreditLimit();

        string GetPostedString();

        string GetDeletePostedMsg();


        //get string value by string name key
        string GetReadyToPostString();

        //get string value by string name key
        string GetPostedCheckBoxString();

        //get string value by string name key
        string GetPostButtonString();

        //get string value by string name key
        string GetClosePurchaseJournalMessage(string journalType);

        //get string value by string name key
        string GetPostTxnConfirmMsg();

        //get string value by string name key
        string GetInsufficientCreditMsg();

        //get string value by string name key
        string GetInsufficientCreditMsgSL();

        //get string value by string name key
        string GetNoCreditsMsg();

        //get string value by string name key
        string GetMultiTxnPostedError();

        //get string value by string name key
        string GetSglTxnPostedError();

        //get string value by string name key
        string GetSglTxnErrorNotif();

        //get string value by string name key
        string GetMultiTxnErrorNotif();

        //get string value by string name key
        string GetSglTxnSuccessNotif();

        //get string value by string name key
        string GetMultiTxnSuccessNotif();

        string GetMultiTxnWarn();

        //get string value by string name key
        string GetSglTxnWarn();

        //get string value by string name key
        string GetSglSuccessMutiFailedWarn();

        //get string value by string name key
        string GetMutiSuccessSglFailedWarn();

        //get string value by string name key
        string GetCreditInfoToolTip();

        //get string value by string name key
        string GetDescritionLabelText();

        /// <summary>
        /// Forms are built through these factories so a host can supply its own subclasses.
        /// </summary>
        AIDocCaptureForm CreateAIDocCaptureForm();

        UploadFilesForm CreateUploadFilesForm();

        StatusForm CreateStatusForm(FormType popupType, List<string> validationMessages);

        StatusForm CreateStatusForm(FormType popupType, List<FileStatusResult> fileStatusResults);

        bool CanPostCreditNote();

        bool IsPurchaseJournalOpen(Guid selectedOrchId);

        /// <summary>
        /// The default returns an empty set whatever ids are passed in.
        /// </summary>
        HashSet<Guid> FilterRegisteredOrchestrationIds(IEnumerable<Guid> orchestrationIds);

        bool DoesCloudTransStatusDependOnLocal();

        HashSet<Guid> GetUnRegisteredPostedTrans();

        void AfterBatchPosting();

        bool DeleteTransaction(AIDocReviewLine line);
    }
}
