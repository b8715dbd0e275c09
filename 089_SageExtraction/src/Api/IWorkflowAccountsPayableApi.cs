using Sage.Extraction.Model;
using System.Threading.Tasks;
using System;
using Sage.Extraction.Client;

namespace Sage.Extraction.Api
{
    public interface IWorkflowAccountsPayableApi : IApiAccessor
    {
        #region Synchronous Operations

        /// <summary>
        /// Accounts payable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ConsumptionMetricsResponse</returns>
        ConsumptionMetricsResponse AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPost(ConsumptionMetricsRequest body);

        /// <summary>
        /// Accounts payable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of ConsumptionMetricsResponse</returns>
        ApiResponse<ConsumptionMetricsResponse> AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostWithHttpInfo(ConsumptionMetricsRequest body);
        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseDefaultsResponseAccountsPayableWorkflowParameters_</returns>
        BaseDefaultsResponseAccountsPayableWorkflowParameters_ AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPost(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body);

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseDefaultsResponseAccountsPayableWorkflowParameters_</returns>
        ApiResponse<BaseDefaultsResponseAccountsPayableWorkflowParameters_> AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostWithHttpInfo(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body);
        /// <summary>
        /// Accounts payable delete extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        void AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePost(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body);

        /// <summary>
        /// Accounts payable delete extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostWithHttpInfo(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body);
        /// <summary>
        /// Accounts payable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>DownloadResponse</returns>
        DownloadResponse AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPost(DownloadRequest body);

        /// <summary>
        /// Accounts payable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of DownloadResponse</returns>
        ApiResponse<DownloadResponse> AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostWithHttpInfo(DownloadRequest body);
        /// <summary>
        /// Accounts payable feed
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPost(FeedRequest body);

        /// <summary>
        /// Accounts payable feed
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostWithHttpInfo(FeedRequest body);
        /// <summary>
        /// Accounts payable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        void AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPost(BaseBatchFeedbackRequestAccountsPayableFeedback_ body);

        /// <summary>
        /// Accounts payable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostWithHttpInfo(BaseBatchFeedbackRequestAccountsPayableFeedback_ body);
        /// <summary>
        /// Accounts payable fetch email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>EmailAddressResponse</returns>
        EmailAddressResponse AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPost(FetchEmailAddressRequest body);

        /// <summary>
        /// Accounts payable fetch email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of EmailAddressResponse</returns>
        ApiResponse<EmailAddressResponse> AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostWithHttpInfo(FetchEmailAddressRequest body);
        /// <summary>
        /// Accounts payable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseResultsResponseAccountsPayableResult_</returns>
        BaseResultsResponseAccountsPayableResult_ AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPost(ResultsRequest body);

        /// <summary>
        /// Accounts payable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseResultsResponseAccountsPayableResult_</returns>
        ApiResponse<BaseResultsResponseAccountsPayableResult_> AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostWithHttpInfo(ResultsRequest body);
        /// <summary>
        /// Accounts payable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>RunResponse</returns>
        RunResponse AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPost(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body);

        /// <summary>
        /// Accounts payable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of RunResponse</returns>
        ApiResponse<RunResponse> AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostWithHttpInfo(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body);
        /// <summary>
        /// Accounts payable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPost(StatusRequest body);

        /// <summary>
        /// Accounts payable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostWithHttpInfo(StatusRequest body);
        /// <summary>
        /// Accounts payable update email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>EmailAddressResponse</returns>
        EmailAddressResponse AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPost(UpdateEmailAddressRequest body);

        /// <summary>
        /// Accounts payable update email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of EmailAddressResponse</returns>
        ApiResponse<EmailAddressResponse> AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostWithHttpInfo(UpdateEmailAddressRequest body);
        /// <summary>
        /// Accounts payable update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPost(UpdateEmailSettingsRequest body);

        /// <summary>
        /// Accounts payable update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostWithHttpInfo(UpdateEmailSettingsRequest body);
        /// <summary>
        /// Accounts payable fetch email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>EmailSettingsResponse</returns>
        EmailSettingsResponse AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPost(FetchEmailSettingsRequest body);

        /// <summary>
        /// Accounts payable fetch email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of EmailSettingsResponse</returns>
        ApiResponse<EmailSettingsResponse> AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostWithHttpInfo(FetchEmailSettingsRequest body);
        #endregion Synchronous Operations

        #region Asynchronous Operations

        /// <summary>
        /// Accounts payable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ConsumptionMetricsResponse</returns>
        System.Threading.Tasks.Task<ConsumptionMetricsResponse> AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostAsync(ConsumptionMetricsRequest body);

        /// <summary>
        /// Accounts payable consumption metrics
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (ConsumptionMetricsResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<ConsumptionMetricsResponse>> AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostAsyncWithHttpInfo(ConsumptionMetricsRequest body);
        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseDefaultsResponseAccountsPayableWorkflowParameters_</returns>
        System.Threading.Tasks.Task<BaseDefaultsResponseAccountsPayableWorkflowParameters_> AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostAsync(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body);

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseDefaultsResponseAccountsPayableWorkflowParameters_)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseDefaultsResponseAccountsPayableWorkflowParameters_>> AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostAsyncWithHttpInfo(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body);
        /// <summary>
        /// Accounts payable delete extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostAsync(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body);

        /// <summary>
        /// Accounts payable delete extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostAsyncWithHttpInfo(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body);
        /// <summary>
        /// Accounts payable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of DownloadResponse</returns>
        System.Threading.Tasks.Task<DownloadResponse> AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostAsync(DownloadRequest body);

        /// <summary>
        /// Accounts payable download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (DownloadResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<DownloadResponse>> AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostAsyncWithHttpInfo(DownloadRequest body);
        /// <summary>
        /// Accounts payable feed
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostAsync(FeedRequest body);

        /// <summary>
        /// Accounts payable feed
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostAsyncWithHttpInfo(FeedRequest body);
        /// <summary>
        /// Accounts payable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostAsync(BaseBatchFeedbackRequestAccountsPayableFeedback_ body);

        /// <summary>
        /// Accounts payable feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostAsyncWithHttpInfo(BaseBatchFeedbackRequestAccountsPayableFeedback_ body);
        /// <summary>
        /// Accounts payable fetch email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of EmailAddressResponse</returns>
        System.Threading.Tasks.Task<EmailAddressResponse> AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostAsync(FetchEmailAddressRequest body);

        /// <summary>
        /// Accounts payable fetch email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (EmailAddressResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<EmailAddressResponse>> AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostAsyncWithHttpInfo(FetchEmailAddressRequest body);
        /// <summary>
        /// Accounts payable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseResultsResponseAccountsPayableResult_</returns>
        System.Threading.Tasks.Task<BaseResultsResponseAccountsPayableResult_> AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostAsync(ResultsRequest body);

        /// <summary>
        /// Accounts payable results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseResultsResponseAccountsPayableResult_)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseResultsResponseAccountsPayableResult_>> AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostAsyncWithHttpInfo(ResultsRequest body);
        /// <summary>
        /// Accounts payable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of RunResponse</returns>
        System.Threading.Tasks.Task<RunResponse> AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostAsync(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body);

        /// <summary>
        /// Accounts payable run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (RunResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<RunResponse>> AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostAsyncWithHttpInfo(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body);
        /// <summary>
        /// Accounts payable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostAsync(StatusRequest body);

        /// <summary>
        /// Accounts payable status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostAsyncWithHttpInfo(StatusRequest body);
        /// <summary>
        /// Accounts payable update email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of EmailAddressResponse</returns>
        System.Threading.Tasks.Task<EmailAddressResponse> AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostAsync(UpdateEmailAddressRequest body);

        /// <summary>
        /// Accounts payable update email address
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (EmailAddressResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<EmailAddressResponse>> AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostAsyncWithHttpInfo(UpdateEmailAddressRequest body);
        /// <summary>
        /// Accounts payable update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostAsync(UpdateEmailSettingsRequest body);

        /// <summary>
        /// Accounts payable update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostAsyncWithHttpInfo(UpdateEmailSettingsRequest body);
        /// <summary>
        /// Accounts payable fetch email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of EmailSettingsResponse</returns>
        System.Threading.Tasks.Task<EmailSettingsResponse> AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostAsync(FetchEmailSettingsRequest body);

        /// <summary>
        /// Accounts payable fetch email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (EmailSettingsResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<EmailSettingsResponse>> AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostAsyncWithHttpInfo(FetchEmailSettingsRequest body);
        #endregion Asynchronous Operations
    }
}
