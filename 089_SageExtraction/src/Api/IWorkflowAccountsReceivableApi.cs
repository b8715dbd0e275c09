using Sage.Extraction.Model;
using System.Threading.Tasks;
using System;
using Sage.Extraction.Client;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Client contract for the accounts receivable workflow. It follows the same four-form pattern
    /// as the payable contract: plain, WithHttpInfo, Async and AsyncWithHttpInfo, all POST with a
    /// single body. Keep the four forms of each operation and the two regions matched when editing.
    /// It offers a smaller set of operations than the payable contract: consumption metrics,
    /// defaults, download, feedback, results, run and status. It has no email, feed or delete
    /// operations. Feedback has no response model, so its plain form is void and its WithHttpInfo
    /// form returns ApiResponse of Object. Status returns an untyped Object that the caller must
    /// interpret. Consumption metrics, download, results and status reuse the same request types as
    /// the payable contract. Only run, defaults and feedback use receivable-specific types, so a
    /// change to the shared request models affects both workflows. Failures are documented as
    /// ApiException.
    /// </summary>
    public interface IWorkflowAccountsReceivableApi : IApiAccessor
    {
        #region Synchronous Operations

        /// <summary>
        /// Accounts receivable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ConsumptionMetricsResponse</returns>
        ConsumptionMetricsResponse AccountsReceivableConsumptionMetricsHandlerV2WorkflowAccountsReceivableConsumptionMetricsPost(ConsumptionMetricsRequest body);

        /// <summary>
        /// Accounts receivable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of ConsumptionMetricsResponse</returns>
        ApiResponse<ConsumptionMetricsResponse> AccountsReceivableConsumptionMetricsHandlerV2WorkflowAccountsReceivableConsumptionMetricsPostWithHttpInfo(ConsumptionMetricsRequest body);
        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseDefaultsResponseAccountsReceivableWorkflowParameters_</returns>
        BaseDefaultsResponseAccountsReceivableWorkflowParameters_ AccountsReceivableDefaultsHandlerV2WorkflowAccountsReceivableDefaultsPost(BaseDefaultsRequestAccountsReceivableWorkflowParameters_ body);

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseDefaultsResponseAccountsReceivableWorkflowParameters_</returns>
        ApiResponse<BaseDefaultsResponseAccountsReceivableWorkflowParameters_> AccountsReceivableDefaultsHandlerV2WorkflowAccountsReceivableDefaultsPostWithHttpInfo(BaseDefaultsRequestAccountsReceivableWorkflowParameters_ body);
        /// <summary>
        /// Accounts receivable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>DownloadResponse</returns>
        DownloadResponse AccountsReceivableDownloadHandlerV2WorkflowAccountsReceivableDownloadPost(DownloadRequest body);

        /// <summary>
        /// Accounts receivable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of DownloadResponse</returns>
        ApiResponse<DownloadResponse> AccountsReceivableDownloadHandlerV2WorkflowAccountsReceivableDownloadPostWithHttpInfo(DownloadRequest body);
        /// <summary>
        /// Accounts receivable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        void AccountsReceivableFeedbackHandlerV2WorkflowAccountsReceivableFeedbackPost(BaseBatchFeedbackRequestAccountsReceivableFeedback_ body);

        /// <summary>
        /// Accounts receivable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> AccountsReceivableFeedbackHandlerV2WorkflowAccountsReceivableFeedbackPostWithHttpInfo(BaseBatchFeedbackRequestAccountsReceivableFeedback_ body);
        /// <summary>
        /// Accounts receivable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseResultsResponseAccountsReceivableResult_</returns>
        BaseResultsResponseAccountsReceivableResult_ AccountsReceivableResultsHandlerV2WorkflowAccountsReceivableResultsPost(ResultsRequest body);

        /// <summary>
        /// Accounts receivable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseResultsResponseAccountsReceivableResult_</returns>
        ApiResponse<BaseResultsResponseAccountsReceivableResult_> AccountsReceivableResultsHandlerV2WorkflowAccountsReceivableResultsPostWithHttpInfo(ResultsRequest body);
        /// <summary>
        /// Accounts receivable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>RunResponse</returns>
        RunResponse AccountsReceivableRunHandlerV2WorkflowAccountsReceivableRunPost(AccountsReceivableRunRequestAccountsReceivableWorkflowParameters_ body);

        /// <summary>
        /// Accounts receivable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of RunResponse</returns>
        ApiResponse<RunResponse> AccountsReceivableRunHandlerV2WorkflowAccountsReceivableRunPostWithHttpInfo(AccountsReceivableRunRequestAccountsReceivableWorkflowParameters_ body);
        /// <summary>
        /// Accounts receivable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object AccountsReceivableStatusHandlerV2WorkflowAccountsReceivableStatusPost(StatusRequest body);

        /// <summary>
        /// Accounts receivable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> AccountsReceivableStatusHandlerV2WorkflowAccountsReceivableStatusPostWithHttpInfo(StatusRequest body);
        #endregion Synchronous Operations

        #region Asynchronous Operations

        /// <summary>
        /// Accounts receivable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ConsumptionMetricsResponse</returns>
        System.Threading.Tasks.Task<ConsumptionMetricsResponse> AccountsReceivableConsumptionMetricsHandlerV2WorkflowAccountsReceivableConsumptionMetricsPostAsync(ConsumptionMetricsRequest body);

        /// <summary>
        /// Accounts receivable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (ConsumptionMetricsResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<ConsumptionMetricsResponse>> AccountsReceivableConsumptionMetricsHandlerV2WorkflowAccountsReceivableConsumptionMetricsPostAsyncWithHttpInfo(ConsumptionMetricsRequest body);
        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseDefaultsResponseAccountsReceivableWorkflowParameters_</returns>
        System.Threading.Tasks.Task<BaseDefaultsResponseAccountsReceivableWorkflowParameters_> AccountsReceivableDefaultsHandlerV2WorkflowAccountsReceivableDefaultsPostAsync(BaseDefaultsRequestAccountsReceivableWorkflowParameters_ body);

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseDefaultsResponseAccountsReceivableWorkflowParameters_)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseDefaultsResponseAccountsReceivableWorkflowParameters_>> AccountsReceivableDefaultsHandlerV2WorkflowAccountsReceivableDefaultsPostAsyncWithHttpInfo(BaseDefaultsRequestAccountsReceivableWorkflowParameters_ body);
        /// <summary>
        /// Accounts receivable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of DownloadResponse</returns>
        System.Threading.Tasks.Task<DownloadResponse> AccountsReceivableDownloadHandlerV2WorkflowAccountsReceivableDownloadPostAsync(DownloadRequest body);

        /// <summary>
        /// Accounts receivable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (DownloadResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<DownloadResponse>> AccountsReceivableDownloadHandlerV2WorkflowAccountsReceivableDownloadPostAsyncWithHttpInfo(DownloadRequest body);
        /// <summary>
        /// Accounts receivable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task AccountsReceivableFeedbackHandlerV2WorkflowAccountsReceivableFeedbackPostAsync(BaseBatchFeedbackRequestAccountsReceivableFeedback_ body);

        /// <summary>
        /// Accounts receivable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> AccountsReceivableFeedbackHandlerV2WorkflowAccountsReceivableFeedbackPostAsyncWithHttpInfo(BaseBatchFeedbackRequestAccountsReceivableFeedback_ body);
        /// <summary>
        /// Accounts receivable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseResultsResponseAccountsReceivableResult_</returns>
        System.Threading.Tasks.Task<BaseResultsResponseAccountsReceivableResult_> AccountsReceivableResultsHandlerV2WorkflowAccountsReceivableResultsPostAsync(ResultsRequest body);

        /// <summary>
        /// Accounts receivable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseResultsResponseAccountsReceivableResult_)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseResultsResponseAccountsReceivableResult_>> AccountsReceivableResultsHandlerV2WorkflowAccountsReceivableResultsPostAsyncWithHttpInfo(ResultsRequest body);
        /// <summary>
        /// Accounts receivable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of RunResponse</returns>
        System.Threading.Tasks.Task<RunResponse> AccountsReceivableRunHandlerV2WorkflowAccountsReceivableRunPostAsync(AccountsReceivableRunRequestAccountsReceivableWorkflowParameters_ body);

        /// <summary>
        /// Accounts receivable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (RunResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<RunResponse>> AccountsReceivableRunHandlerV2WorkflowAccountsReceivableRunPostAsyncWithHttpInfo(AccountsReceivableRunRequestAccountsReceivableWorkflowParameters_ body);
        /// <summary>
        /// Accounts receivable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> AccountsReceivableStatusHandlerV2WorkflowAccountsReceivableStatusPostAsync(StatusRequest body);

        /// <summary>
        /// Accounts receivable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> AccountsReceivableStatusHandlerV2WorkflowAccountsReceivableStatusPostAsyncWithHttpInfo(StatusRequest body);
        #endregion Asynchronous Operations
    }
}
