using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.Extraction.Client;
using Sage.Extraction.Model;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// The accounts payable workflow of the extraction service: run an extraction, its feed, status, results, download, delete, feedback, defaults, usage, email-in address and settings.
    /// Each operation is one HTTP call on Configuration.BasePath (route in its WithHttpInfo form);
    /// a status of 400 or more, or no answer, throws ApiException.
    /// </summary>
    public class WorkflowAccountsPayableApi : IWorkflowAccountsPayableApi
    {
        public WorkflowAccountsPayableApi(Configuration configuration = null)
        {
            Configuration = configuration ?? Configuration.Default;
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public string GetBasePath()
        {
            return Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        public ConsumptionMetricsResponse AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPost(ConsumptionMetricsRequest body)
        {
            return AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostWithHttpInfo(body).Data;
        }

        public ApiResponse<ConsumptionMetricsResponse> AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostWithHttpInfo(ConsumptionMetricsRequest body)
        {
            return Answer<ConsumptionMetricsResponse>("AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/consumption-metrics", Method.POST, null, body));
        }

        public async Task<ConsumptionMetricsResponse> AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostAsync(ConsumptionMetricsRequest body)
        {
            return (await AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<ConsumptionMetricsResponse>> AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostAsyncWithHttpInfo(ConsumptionMetricsRequest body)
        {
            return Answer<ConsumptionMetricsResponse>("AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/consumption-metrics", Method.POST, null, body));
        }

        public BaseDefaultsResponseAccountsPayableWorkflowParameters_ AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPost(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body)
        {
            return AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostWithHttpInfo(body).Data;
        }

        public ApiResponse<BaseDefaultsResponseAccountsPayableWorkflowParameters_> AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostWithHttpInfo(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body)
        {
            return Answer<BaseDefaultsResponseAccountsPayableWorkflowParameters_>("AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/defaults", Method.POST, null, body));
        }

        public async Task<BaseDefaultsResponseAccountsPayableWorkflowParameters_> AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostAsync(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body)
        {
            return (await AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<BaseDefaultsResponseAccountsPayableWorkflowParameters_>> AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPostAsyncWithHttpInfo(BaseDefaultsRequestAccountsPayableWorkflowParameters_ body)
        {
            return Answer<BaseDefaultsResponseAccountsPayableWorkflowParameters_>("AccountsPayableDefaultsHandlerV2WorkflowAccountsPayableDefaultsPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/defaults", Method.POST, null, body));
        }

        public void AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePost(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body)
        {
            AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostWithHttpInfo(body);
        }

        public ApiResponse<Object> AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostWithHttpInfo(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body)
        {
            return Answer<Object>("AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/delete", Method.POST, null, body));
        }

        public async Task AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostAsync(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body)
        {
            await AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostAsyncWithHttpInfo(body);
        }

        public async Task<ApiResponse<Object>> AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostAsyncWithHttpInfo(MercuryServiceServersEntitiesBaseDeleteExtractionRequest body)
        {
            return Answer<Object>("AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/delete", Method.POST, null, body));
        }

        public DownloadResponse AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPost(DownloadRequest body)
        {
            return AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostWithHttpInfo(body).Data;
        }

        public ApiResponse<DownloadResponse> AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostWithHttpInfo(DownloadRequest body)
        {
            return Answer<DownloadResponse>("AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/download", Method.POST, null, body));
        }

        public async Task<DownloadResponse> AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostAsync(DownloadRequest body)
        {
            return (await AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<DownloadResponse>> AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostAsyncWithHttpInfo(DownloadRequest body)
        {
            return Answer<DownloadResponse>("AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/download", Method.POST, null, body));
        }

        public Object AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPost(FeedRequest body)
        {
            return AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostWithHttpInfo(body).Data;
        }

        public ApiResponse<Object> AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostWithHttpInfo(FeedRequest body)
        {
            return Answer<Object>("AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/feed", Method.POST, null, body));
        }

        public async Task<Object> AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostAsync(FeedRequest body)
        {
            return (await AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<Object>> AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostAsyncWithHttpInfo(FeedRequest body)
        {
            return Answer<Object>("AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/feed", Method.POST, null, body));
        }

        public void AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPost(BaseBatchFeedbackRequestAccountsPayableFeedback_ body)
        {
            AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostWithHttpInfo(body);
        }

        public ApiResponse<Object> AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostWithHttpInfo(BaseBatchFeedbackRequestAccountsPayableFeedback_ body)
        {
            return Answer<Object>("AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/feedback", Method.POST, null, body));
        }

        public async Task AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostAsync(BaseBatchFeedbackRequestAccountsPayableFeedback_ body)
        {
            await AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostAsyncWithHttpInfo(body);
        }

        public async Task<ApiResponse<Object>> AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostAsyncWithHttpInfo(BaseBatchFeedbackRequestAccountsPayableFeedback_ body)
        {
            return Answer<Object>("AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/feedback", Method.POST, null, body));
        }

        public EmailAddressResponse AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPost(FetchEmailAddressRequest body)
        {
            return AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostWithHttpInfo(body).Data;
        }

        public ApiResponse<EmailAddressResponse> AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostWithHttpInfo(FetchEmailAddressRequest body)
        {
            return Answer<EmailAddressResponse>("AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/fetch-email-address", Method.POST, null, body));
        }

        public async Task<EmailAddressResponse> AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostAsync(FetchEmailAddressRequest body)
        {
            return (await AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<EmailAddressResponse>> AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostAsyncWithHttpInfo(FetchEmailAddressRequest body)
        {
            return Answer<EmailAddressResponse>("AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/fetch-email-address", Method.POST, null, body));
        }

        public BaseResultsResponseAccountsPayableResult_ AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPost(ResultsRequest body)
        {
            return AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostWithHttpInfo(body).Data;
        }

        public ApiResponse<BaseResultsResponseAccountsPayableResult_> AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostWithHttpInfo(ResultsRequest body)
        {
            return Answer<BaseResultsResponseAccountsPayableResult_>("AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/results", Method.POST, null, body));
        }

        public async Task<BaseResultsResponseAccountsPayableResult_> AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostAsync(ResultsRequest body)
        {
            return (await AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<BaseResultsResponseAccountsPayableResult_>> AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostAsyncWithHttpInfo(ResultsRequest body)
        {
            return Answer<BaseResultsResponseAccountsPayableResult_>("AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/results", Method.POST, null, body));
        }

        public RunResponse AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPost(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body)
        {
            return AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostWithHttpInfo(body).Data;
        }

        public ApiResponse<RunResponse> AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostWithHttpInfo(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body)
        {
            return Answer<RunResponse>("AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/run", Method.POST, null, body));
        }

        public async Task<RunResponse> AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostAsync(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body)
        {
            return (await AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<RunResponse>> AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostAsyncWithHttpInfo(AccountsPayableRunRequestAccountsPayableWorkflowParameters_ body)
        {
            return Answer<RunResponse>("AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/run", Method.POST, null, body));
        }

        public Object AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPost(StatusRequest body)
        {
            return AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostWithHttpInfo(body).Data;
        }

        public ApiResponse<Object> AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostWithHttpInfo(StatusRequest body)
        {
            return Answer<Object>("AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/status", Method.POST, null, body));
        }

        public async Task<Object> AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostAsync(StatusRequest body)
        {
            return (await AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<Object>> AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostAsyncWithHttpInfo(StatusRequest body)
        {
            return Answer<Object>("AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/status", Method.POST, null, body));
        }

        public EmailAddressResponse AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPost(UpdateEmailAddressRequest body)
        {
            return AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostWithHttpInfo(body).Data;
        }

        public ApiResponse<EmailAddressResponse> AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostWithHttpInfo(UpdateEmailAddressRequest body)
        {
            return Answer<EmailAddressResponse>("AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/email-address", Method.POST, null, body));
        }

        public async Task<EmailAddressResponse> AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostAsync(UpdateEmailAddressRequest body)
        {
            return (await AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<EmailAddressResponse>> AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPostAsyncWithHttpInfo(UpdateEmailAddressRequest body)
        {
            return Answer<EmailAddressResponse>("AccountsPayableUpdateEmailAddressHandlerV2WorkflowAccountsPayableEmailAddressPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/email-address", Method.POST, null, body));
        }

        public Object AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPost(UpdateEmailSettingsRequest body)
        {
            return AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostWithHttpInfo(body).Data;
        }

        public ApiResponse<Object> AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostWithHttpInfo(UpdateEmailSettingsRequest body)
        {
            return Answer<Object>("AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/email-settings", Method.POST, null, body));
        }

        public async Task<Object> AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostAsync(UpdateEmailSettingsRequest body)
        {
            return (await AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<Object>> AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostAsyncWithHttpInfo(UpdateEmailSettingsRequest body)
        {
            return Answer<Object>("AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/email-settings", Method.POST, null, body));
        }

        public EmailSettingsResponse AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPost(FetchEmailSettingsRequest body)
        {
            return AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostWithHttpInfo(body).Data;
        }

        public ApiResponse<EmailSettingsResponse> AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostWithHttpInfo(FetchEmailSettingsRequest body)
        {
            return Answer<EmailSettingsResponse>("AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPost", Configuration.ApiClient.CallApi("/v2/workflow/accounts-payable/fetch-email-settings", Method.POST, null, body));
        }

        public async Task<EmailSettingsResponse> AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostAsync(FetchEmailSettingsRequest body)
        {
            return (await AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<EmailSettingsResponse>> AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostAsyncWithHttpInfo(FetchEmailSettingsRequest body)
        {
            return Answer<EmailSettingsResponse>("AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPost", await Configuration.ApiClient.CallApiAsync("/v2/workflow/accounts-payable/fetch-email-settings", Method.POST, null, body));
        }

        private ApiResponse<T> Answer<T>(string methodName, IRestResponse response)
        {
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory(methodName, response);
                if (exception != null) throw exception;
            }
            return new ApiResponse<T>((int)response.StatusCode, ApiClient.Headers(response),
                (T)Configuration.ApiClient.Deserialize(response, typeof(T)));
        }
    }
}
