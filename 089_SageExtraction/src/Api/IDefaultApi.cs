using System;
using System.Threading.Tasks;
using RestSharp;
using Sage.Extraction.Client;
using Sage.Extraction.Model;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IDefaultApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Autoentry Extraction Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="productId"></param>
        /// <param name="requestUuid"></param>
        /// <returns>ExtractionResponse</returns>
        ExtractionResponse AutoentryExtractionResultsExtractionResultProductIdRequestUuidGet(object productId, object requestUuid);

        /// <summary>
        /// Autoentry Extraction Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="productId"></param>
        /// <param name="requestUuid"></param>
        /// <returns>ApiResponse of ExtractionResponse</returns>
        ApiResponse<ExtractionResponse> AutoentryExtractionResultsExtractionResultProductIdRequestUuidGetWithHttpInfo(object productId, object requestUuid);
        /// <summary>
        /// Carbon Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object CarbonCategorisationCarbonCategorisationPost(Object body);

        /// <summary>
        /// Carbon Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> CarbonCategorisationCarbonCategorisationPostWithHttpInfo(Object body);
        /// <summary>
        /// Delete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns></returns>
        void DeleteDeletePost(MercuryServiceLegacyEntitiesDeleteExtractionHandlerDeleteExtractionRequest body);

        /// <summary>
        /// Delete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> DeleteDeletePostWithHttpInfo(MercuryServiceLegacyEntitiesDeleteExtractionHandlerDeleteExtractionRequest body);
        /// <summary>
        /// Document Extraction Sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object DocumentExtractionSyncExtractionPost(Object body);

        /// <summary>
        /// Document Extraction Sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> DocumentExtractionSyncExtractionPostWithHttpInfo(Object body);
        /// <summary>
        /// Email Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object EmailExtractionEmailExtractionPost(EmailExtractionRequest body);

        /// <summary>
        /// Email Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> EmailExtractionEmailExtractionPostWithHttpInfo(EmailExtractionRequest body);
        /// <summary>
        /// Extraction Complete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object ExtractionCompleteExtractionCompletePost(DocumentResult body);

        /// <summary>
        /// Extraction Complete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> ExtractionCompleteExtractionCompletePostWithHttpInfo(DocumentResult body);
        /// <summary>
        /// Get Document Type And Id
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object GetDocumentTypeAndIdGetDocumentTypeAndIdPost(Object body);

        /// <summary>
        /// Get Document Type And Id
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> GetDocumentTypeAndIdGetDocumentTypeAndIdPostWithHttpInfo(Object body);
        /// <summary>
        /// Intacct Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object IntacctFeedbackFeedbackPost(Object body);

        /// <summary>
        /// Intacct Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> IntacctFeedbackFeedbackPostWithHttpInfo(Object body);
        /// <summary>
        /// Rtt Automation Accuracy
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object RttAutomationAccuracyRttAutomationAccuracyGet();

        /// <summary>
        /// Rtt Automation Accuracy
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> RttAutomationAccuracyRttAutomationAccuracyGetWithHttpInfo();
        /// <summary>
        /// Send Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns></returns>
        void SendFeedbackSendFeedbackPost(Object body);

        /// <summary>
        /// Send Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> SendFeedbackSendFeedbackPostWithHttpInfo(Object body);
        /// <summary>
        /// Split Document
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object SplitDocumentSplitPost(SplitRequest body);

        /// <summary>
        /// Split Document
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> SplitDocumentSplitPostWithHttpInfo(SplitRequest body);
        /// <summary>
        /// Transactions Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchId"></param>
        /// <returns>Object</returns>
        Object TransactionsBatchResultsTransactionsAutoCategorisationPollBatchIdGet(Object batchId);

        /// <summary>
        /// Transactions Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchId"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> TransactionsBatchResultsTransactionsAutoCategorisationPollBatchIdGetWithHttpInfo(Object batchId);
        /// <summary>
        /// Transactions Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object TransactionsCategorisationTransactionsAutoCategorisationPost(Object body);

        /// <summary>
        /// Transactions Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> TransactionsCategorisationTransactionsAutoCategorisationPostWithHttpInfo(Object body);
        /// <summary>
        /// Update Settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object UpdateSettingsSettingsUpdatePost(Object body);

        /// <summary>
        /// Update Settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> UpdateSettingsSettingsUpdatePostWithHttpInfo(Object body);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Autoentry Extraction Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="productId"></param>
        /// <param name="requestUuid"></param>
        /// <returns>Task of ExtractionResponse</returns>
        System.Threading.Tasks.Task<ExtractionResponse> AutoentryExtractionResultsExtractionResultProductIdRequestUuidGetAsync(object productId, object requestUuid);

        /// <summary>
        /// Autoentry Extraction Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="productId"></param>
        /// <param name="requestUuid"></param>
        /// <returns>Task of ApiResponse (ExtractionResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<ExtractionResponse>> AutoentryExtractionResultsExtractionResultProductIdRequestUuidGetAsyncWithHttpInfo(object productId, object requestUuid);
        /// <summary>
        /// Carbon Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> CarbonCategorisationCarbonCategorisationPostAsync(Object body);

        /// <summary>
        /// Carbon Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> CarbonCategorisationCarbonCategorisationPostAsyncWithHttpInfo(Object body);
        /// <summary>
        /// Delete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteDeletePostAsync(MercuryServiceLegacyEntitiesDeleteExtractionHandlerDeleteExtractionRequest body);

        /// <summary>
        /// Delete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteDeletePostAsyncWithHttpInfo(MercuryServiceLegacyEntitiesDeleteExtractionHandlerDeleteExtractionRequest body);
        /// <summary>
        /// Document Extraction Sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> DocumentExtractionSyncExtractionPostAsync(Object body);

        /// <summary>
        /// Document Extraction Sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DocumentExtractionSyncExtractionPostAsyncWithHttpInfo(Object body);
        /// <summary>
        /// Email Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> EmailExtractionEmailExtractionPostAsync(EmailExtractionRequest body);

        /// <summary>
        /// Email Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> EmailExtractionEmailExtractionPostAsyncWithHttpInfo(EmailExtractionRequest body);
        /// <summary>
        /// Extraction Complete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> ExtractionCompleteExtractionCompletePostAsync(DocumentResult body);

        /// <summary>
        /// Extraction Complete
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> ExtractionCompleteExtractionCompletePostAsyncWithHttpInfo(DocumentResult body);
        /// <summary>
        /// Get Document Type And Id
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> GetDocumentTypeAndIdGetDocumentTypeAndIdPostAsync(Object body);

        /// <summary>
        /// Get Document Type And Id
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> GetDocumentTypeAndIdGetDocumentTypeAndIdPostAsyncWithHttpInfo(Object body);
        /// <summary>
        /// Intacct Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> IntacctFeedbackFeedbackPostAsync(Object body);

        /// <summary>
        /// Intacct Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> IntacctFeedbackFeedbackPostAsyncWithHttpInfo(Object body);
        /// <summary>
        /// Rtt Automation Accuracy
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> RttAutomationAccuracyRttAutomationAccuracyGetAsync();

        /// <summary>
        /// Rtt Automation Accuracy
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> RttAutomationAccuracyRttAutomationAccuracyGetAsyncWithHttpInfo();
        /// <summary>
        /// Send Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task SendFeedbackSendFeedbackPostAsync(Object body);

        /// <summary>
        /// Send Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> SendFeedbackSendFeedbackPostAsyncWithHttpInfo(Object body);
        /// <summary>
        /// Split Document
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> SplitDocumentSplitPostAsync(SplitRequest body);

        /// <summary>
        /// Split Document
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> SplitDocumentSplitPostAsyncWithHttpInfo(SplitRequest body);
        /// <summary>
        /// Transactions Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchId"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> TransactionsBatchResultsTransactionsAutoCategorisationPollBatchIdGetAsync(Object batchId);

        /// <summary>
        /// Transactions Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchId"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> TransactionsBatchResultsTransactionsAutoCategorisationPollBatchIdGetAsyncWithHttpInfo(Object batchId);
        /// <summary>
        /// Transactions Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> TransactionsCategorisationTransactionsAutoCategorisationPostAsync(Object body);

        /// <summary>
        /// Transactions Categorisation
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> TransactionsCategorisationTransactionsAutoCategorisationPostAsyncWithHttpInfo(Object body);
        /// <summary>
        /// Update Settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> UpdateSettingsSettingsUpdatePostAsync(Object body);

        /// <summary>
        /// Update Settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> UpdateSettingsSettingsUpdatePostAsyncWithHttpInfo(Object body);
        #endregion Asynchronous Operations
    }
}
