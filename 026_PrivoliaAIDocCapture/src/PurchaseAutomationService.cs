/*
 * Wraps the extraction service's generated API clients for company setup, accounts payable
 * extraction runs, status and result retrieval, feedback, downloads, deletion, consumption
 * metrics, vendor sync and email settings. Each method that calls an endpoint builds a fresh API
 * client from the configuration property, which reads the base URL and access token at that
 * moment, and sends the request through CallWithRetryAndErrorHandling. That wrapper uses one
 * static semaphore shared by every instance, so at most five requests run at once; it retries
 * transient HTTP failures and turns any failure into a ProcessingException with a localized
 * message. Bulk reads page orchestration ids from the feed, split them into batches of 100 and
 * send the batches in parallel. A testing flag can also write downloaded results and submitted
 * feedback to JSON files.
 */
using Newtonsoft.Json;
using Sage.Extraction.Api;
using Sage.Extraction.Client;
using Sage.Extraction.Model;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Model;
using Privolia.UI.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Privolia.AIDocCapture
{
    /// <summary>
    /// Holds no instance state, so all instances share the same concurrency limit and read the same
    /// configuration sources.
    /// </summary>
    public class PurchaseAutomationService
    {
        private const string AI_DOC_ENVIRONMENT_URL = "https://api.extraction.example/external";
        /// <summary>
        /// A non-blank testing URL from ProductFunctions replaces the built-in endpoint; null,
        /// empty or whitespace falls back to the constant.
        /// </summary>
        public static string PurchaseAutomationBaseUrl
        {
            get
            {
                var testingBaseUrl = ProductFunctions.Instance.TestingAIDocURL();
                return string.IsNullOrWhiteSpace(testingBaseUrl)
                    ? AI_DOC_ENVIRONMENT_URL
                    : testingBaseUrl;
            }
        }

        /// <summary>
        /// Read on every client construction, so a changed testing URL or token takes effect for
        /// the next API client without restarting.
        /// </summary>
        private static Configuration PurchaseAutomationConfiguation
        {
            get
            {
                var token = ProductFunctions.Instance.PaymentCloudToken;
                var configuration = Configuration.Default;
                configuration.BasePath = PurchaseAutomationBaseUrl;
                configuration.AccessToken = token;
                return configuration;
            }
        }

        /// <summary>
        /// Despite the name, this is the batch size for both the status and the results requests.
        /// </summary>
        private const int GET_STATUS_MAXLEN = 100;
        /// <summary>
        /// Page size for each feed request in GetAllOrchestrationIds.
        /// </summary>
        private const int GET_FEED_SIZE = 1000;
        /// <summary>
        /// Static, so the limit of five concurrent attempts applies across all instances and all
        /// parallel batch requests together.
        /// </summary>
        private static readonly SemaphoreSlim semaphore = new SemaphoreSlim(5, 5);

        public PurchaseAutomationService()
        {
        }

        /// <summary>
        /// Wraps any exception, or null when there is no underlying cause, with the generic
        /// localized failure message.
        /// </summary>
        public ProcessingException CreateDefaultException(Exception e)
        {
            return new ProcessingException(
                ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_GENERIC_FAILURE"),
                e);
        }
        /// <summary>
        /// Pairs the localized authentication message with a fresh UnauthorizedAccessException as
        /// the inner exception.
        /// </summary>
        public ProcessingException CreateUnauthorizedException()
        {
            return new ProcessingException(
                ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_AUTHENTICATION_FAILURE"),
                new UnauthorizedAccessException());
        }

        /// <summary>
        /// Every endpoint method goes through here, so errors reach callers only as
        /// ProcessingException; successful responses come back unchanged.
        /// </summary>
        public async Task<ApiResponse<T>> CallWithRetryAndErrorHandling<T>(Func<Task<ApiResponse<T>>> apiCall)
        {
            int maxRetries = 3;
            // Only these status codes lead to another attempt; any other ApiException fails on the
            // first try.
            List<HttpStatusCode> needRetryCodes = new List<HttpStatusCode>{
                HttpStatusCode.InternalServerError, // for 500
                HttpStatusCode.ServiceUnavailable, // for 503
                HttpStatusCode.GatewayTimeout, // for 504
                (HttpStatusCode)429, // for 429)
                HttpStatusCode.RequestTimeout, // for 408
                HttpStatusCode.BadGateway, // for 502
            };
            // Trace: a 503 on attempts 1 and 2 waits 500 ms each time and retries; a 503 on
            // attempt 3 fails the attempt < maxRetries test and is thrown through
            // HandleAPICallResponse.
            for (int attempt = 1; attempt <= maxRetries; attempt++)
            {
                // The slot is taken per attempt, and because the delay runs inside the catch,
                // before the finally, a retrying call keeps its slot while it waits.
                await semaphore.WaitAsync();
                try
                {
                    return await apiCall();
                }
                catch (Exception e)
                {
                    // Non-API exceptions such as network or deserialization errors are never
                    // retried and become the generic ProcessingException.
                    if (e is ApiException apiException)
                    {
                        // ErrorCode is cast to HttpStatusCode, so 429, which has no named member
                        // in the enum list, is matched by its numeric value.
                        if (needRetryCodes.Contains((HttpStatusCode)apiException.ErrorCode) && attempt < maxRetries)
                        {
                            // Handle throttling or retry logic
                            // Delay before retrying
                            await Task.Delay(500);
                        }
                        else
                        {
                            throw HandleAPICallResponse(apiException);
                        }
                    }
                    else throw CreateDefaultException(e);
                }
                finally
                {
                    // Released in every path, including returns and throws, so a failed call
                    // cannot permanently reduce the five slots.
                    semaphore.Release();
                }
            }
            throw CreateDefaultException(null);
        }

        /// <summary>
        /// Chooses a localized message from the HTTP status and records that status on the
        /// resulting ProcessingException so callers can branch on it.
        /// </summary>
        private Exception HandleAPICallResponse(ApiException e, string defaultMsg = "")
        {
            var code = (HttpStatusCode)e.ErrorCode;
            // An empty defaultMsg, the default when callers omit it, starts from the generic
            // failure text.
            var msg = defaultMsg;
            if (string.IsNullOrEmpty(msg))
                msg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_GENERIC_FAILURE");

            // 429 and 502 are retried above but have no case here, so once retries run out they
            // get the default message.
            switch (code)
            {
                case HttpStatusCode.Forbidden:
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.NonAuthoritativeInformation:
                    msg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_AUTHENTICATION_FAILURE");
                    break;
                // These four codes share the server-unavailable message.
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                case HttpStatusCode.GatewayTimeout:
                case HttpStatusCode.RequestTimeout:
                    msg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_SERVER_UNAVAILABLE");
                    break;
                case HttpStatusCode.Conflict:
                    msg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_SERVER_BUSY");
                    break;
                case HttpStatusCode.NotFound:
                    msg = ProductFunctions.Instance.GetString("NET_AIDocCapture", "APICALL_RECORD_NOTFOUND");
                    break;
                // Keeps the caller's message for unlisted codes; with none given, msg is still the
                // generic text set earlier.
                default:
                    if (!string.IsNullOrEmpty(defaultMsg))
                        msg = defaultMsg;
                    break;
            }
            // The original ApiException is kept as the inner exception for its response details.
            ProcessingException newE = new ProcessingException(msg, e);
            newE.APICallResult = code;
            return newE;
        }


        /// <summary>
        /// Registers the current company with the service and returns the create response data.
        /// </summary>
        public async Task<CompanyCreateResponse> CreateAIDocCompany()
        {
            var clientManagementAPI = new ClientManagementApi(
                PurchaseAutomationConfiguation);
            // Filled positionally with mostly nulls, then IsActive, ParentId, Localization and
            // Preferences are set as properties below.
            var company = new CompanyEvent(
                    Sage50UIControlSupport.Instance.GetCompanyName(),
                    ProductFunctions.Instance.AuthCompanyId,
                    DateTime.Now.ToUniversalTime(),
                    null,
                    true,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    false
                );
            company.IsActive = true;
            company.ParentId = ProductFunctions.Instance.ParentId;
            // Created empty and then filled, so Country, Locale and ProvinceCode are set on the
            // object the company holds.
            company.Localization = new Localization(
                    null,
                    null,
                    null
                );
            company.Localization.Country = ProductFunctions.Instance.GetCountryCode();
            company.Localization.Locale = ProductFunctions.Instance.GetLocale();
            // Joins country and province with a hyphen; for example country "CA" and province "ON"
            // give "CA-ON".
            company.Localization.ProvinceCode = $"{ProductFunctions.Instance.GetCountryCode()}-{ProductFunctions.Instance.GetProvinceCode()}";
            company.Preferences = new CompanyPreferences(
                    null,
                    null,
                    null,
                    null
                );
            // The base currency is the code of the home currency returned by the UI support
            // singleton.
            company.Preferences.BaseCurrency = Sage50UIControlSupport.Instance.GetHomeCurrency().CurrCode;
            var request = new CompanyCreateRequest(company);

            var result = await CallWithRetryAndErrorHandling(() =>
                clientManagementAPI.CreateCompanyEndpointV2CompanyCreatePostAsyncWithHttpInfo(request));
            return result.Data;
        }

        /// <summary>
        /// Returns true for any status below 400; failing statuses normally surface as a thrown
        /// ProcessingException from the wrapper instead.
        /// </summary>
        public async Task<bool> UpdateAIDocCompanyParent(string uniqueID, string newParent)
        {
            var clientManagementAPI = new ClientManagementApi(
                PurchaseAutomationConfiguation);
            var request = new CompanyUpdateParentRequest(uniqueID, newParent);

            var result = await CallWithRetryAndErrorHandling(() =>
                clientManagementAPI.CompanyUpdateParentEndpointV2CompanyUpdatePatchAsyncWithHttpInfo(request));
            return result.StatusCode < 400;
        }

        /// <summary>
        /// Starts an accounts payable extraction for the given input and returns the orchestration
        /// id of the new run.
        /// </summary>
        public async Task<string> PostExtractionRun(AIDoc_FileMetadata metadata, string input)
        {
            // Null or empty input returns null without contacting the service.
            if (string.IsNullOrEmpty(input))
                return null;

            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            var isVendorMatchingEnabled = ProductFunctions.Instance.IsVendorMatchingEnabled;
            // Override parameters are sent only when vendor matching is enabled; otherwise the
            // request carries null.
            AIDoc_OverrideParameters overrideParameters = !isVendorMatchingEnabled
                ? null
                : new AIDoc_OverrideParameters
                {
                    Vms = new AIDoc_Vms
                    {
                        Active = true
                    }
                };
            var request = new AccountsPayableRunRequestAccountsPayableWorkflowParameters_(
                inputData: input,
                overrideParameters: overrideParameters,
                metadata: metadata,
                customerUniqueId: ProductFunctions.Instance.AIDocCustomerUniqueID
            );
            var result = await CallWithRetryAndErrorHandling(() =>
                workflowAPI.AccountsPayableRunHandlerV2WorkflowAccountsPayableRunPostAsyncWithHttpInfo(request));
            // The "as string" cast gives null when the orchestration id is not a string.
            return result.Data.OrchestrationId as string;
        }

        /// <summary>
        /// Reads one page of orchestration ids from the feed for the date range, with both dates
        /// converted to UTC.
        /// </summary>
        public async Task<List<string>> GetOrchestrationIds(DateTime startDate, DateTime endDate, int size, object skip = null)
        {
            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            var request = new FeedRequest(
                ProductFunctions.Instance.AIDocCustomerUniqueID,
                startDate.ToUniversalTime(),
                endDate.ToUniversalTime(),
                size,
                skip
                );

            var result = await CallWithRetryAndErrorHandling(() =>
                workflowAPI.AccountsPayableFeedHandlerV2WorkflowAccountsPayableFeedPostAsyncWithHttpInfo(request));
            // The response data is turned back into text with ToString and parsed as a JSON array
            // of id strings.
            return JsonConvert.DeserializeObject<List<string>>(result.Data.ToString());
        }

        /// <summary>
        /// Pages through the feed until a page comes back null or empty, using the number of ids
        /// collected so far as the skip value.
        /// </summary>
        public async Task<List<string>> GetAllOrchestrationIds(DateTime startDate, DateTime endDate)
        {
            var orchestrationIds = new List<string>();
            while (true)
            {
                // Trace: with 2500 ids the skips are 0, 1000 and 2000, and the request at 2500
                // returns an empty page and ends the loop.
                var tempOrchestrationIds = await GetOrchestrationIds(startDate, endDate, GET_FEED_SIZE, orchestrationIds.Count);
                if (tempOrchestrationIds == null || tempOrchestrationIds.Count == 0)
                {
                    break;
                }
                orchestrationIds.AddRange(tempOrchestrationIds);
            }
            return orchestrationIds;
        }

        /// <summary>
        /// Get all orchestrations between two dates.
        /// </summary>
        public async Task<object> GetAllOrchestrations(DateTime startDate, DateTime endDate)
        {
            // Get orchestration ids.
            var orchestrationIdStrings = await GetAllOrchestrationIds(startDate, endDate);
            List<AIDoc_Result> allExtractions = new List<AIDoc_Result>();
            List<AIDoc_Status> allStatuses = new List<AIDoc_Status>();
            // The fetch methods throw on an empty id list, so with no ids both result lists stay
            // empty and no request is made.
            if (orchestrationIdStrings.Count > 0)
            {
                var extractionsTask = FetchExtractionResults(orchestrationIdStrings);
                var statusesTask = FetchExtractionStatus(orchestrationIdStrings);
                // Both fetches run at the same time and share the five-slot semaphore.
                await Task.WhenAll(extractionsTask, statusesTask);
                allExtractions = extractionsTask.Result;
                allStatuses = statusesTask.Result;
            }

            // Parse the string guids into Guid structures.
            var orchestrationIds = orchestrationIdStrings.Select(s =>
            {
                // Unparsable ids become Guid.Empty, so the Guid list keeps the same length and
                // order as the id strings.
                var result = Guid.TryParse(s, out var guid);
                return result ? guid : Guid.Empty;

            }).ToList();

            // Returned as object, so callers must cast it to this exact tuple type to read the
            // ids, results and statuses.
            return new Tuple<List<Guid>, List<AIDoc_Result>, List<AIDoc_Status>>(orchestrationIds, allExtractions, allStatuses);
        }

        /// <summary>
        /// Gets the processing status for every given orchestration id, querying in batches of 100
        /// in parallel.
        /// </summary>
        public async Task<List<AIDoc_Status>> FetchExtractionStatus(List<string> orchestrationIds)
        {
            // Null or empty input throws the generic ProcessingException with no inner exception.
            if (orchestrationIds == null || orchestrationIds.Count == 0)
                throw CreateDefaultException(null);
            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            List<AIDoc_Status> statuses = new List<AIDoc_Status>();

            // ToList materializes the batches so Count and indexing can be used.
            var batches = GetOrchestrationBatch(orchestrationIds, GET_STATUS_MAXLEN).ToList();
            List<Task<ApiResponse<object>>> taskList = new List<Task<ApiResponse<object>>>(batches.Count);
            for (int i = 0; i < batches.Count; i++)
            {
                // Declared inside the loop, so each lambda captures its own batch request rather
                // than the last one.
                var request = new StatusRequest(
                    ProductFunctions.Instance.AIDocCustomerUniqueID,
                    batches[i]
                );
                taskList.Add(CallWithRetryAndErrorHandling(() =>
                    workflowAPI.AccountsPayableStatusHandlerV2WorkflowAccountsPayableStatusPostAsyncWithHttpInfo(request)));
            }


            // WhenAll returns results in the order the tasks were added, so statuses keep batch
            // order; if any batch fails, the await throws.
            var results = await Task.WhenAll(taskList);
            for (int i = 0; i < results.Length; i++)
            {
                // Each batch response is serialized to text and parsed as a status list; a null
                // parse adds nothing.
                var result = results[i].Data.ToString();
                var extractionsOneBatch = JsonConvert.DeserializeObject<List<AIDoc_Status>>(result);
                if (extractionsOneBatch != null)
                {
                    statuses.AddRange(extractionsOneBatch);
                }
            }
            return statuses;
        }

        /// <summary>
        /// Same batching as FetchExtractionStatus, but for extraction results, which are read from
        /// the response's Results property.
        /// </summary>
        public async Task<List<AIDoc_Result>> FetchExtractionResults(List<string> orchestrationIds)
        {
            if (orchestrationIds == null || orchestrationIds.Count == 0)
                throw CreateDefaultException(null);
            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            List<AIDoc_Result> extractions = new List<AIDoc_Result>();

            var batches = GetOrchestrationBatch(orchestrationIds, GET_STATUS_MAXLEN).ToList();
            List<Task<ApiResponse<BaseResultsResponseAccountsPayableResult_>>> taskList = new List<Task<ApiResponse<BaseResultsResponseAccountsPayableResult_>>>(batches.Count);
            for (int i = 0; i < batches.Count; i++)
            {
                var request = new ResultsRequest(
                    ProductFunctions.Instance.AIDocCustomerUniqueID,
                    batches[i]
                );
                taskList.Add(CallWithRetryAndErrorHandling(() =>
                    workflowAPI.AccountsPayableResultsHandlerV2WorkflowAccountsPayableResultsPostAsyncWithHttpInfo(request)));
            }

            var results = await Task.WhenAll(taskList);

            // Only built when the testing output flag is on; a null builder turns off the
            // per-batch export below.
            StringBuilder exportString;
            if (ProductFunctions.Instance.OutputFileForTesting)
                exportString = new StringBuilder();
            else exportString = null;
            for (int i = 0; i < results.Length; i++)
            {
                // Only batches that parse to a non-null list are appended to the export text, one
                // raw JSON block per line.
                var result = results[i].Data.Results.ToString();
                var extractionsOneBatch = JsonConvert.DeserializeObject<List<AIDoc_Result>>(result);
                if (extractionsOneBatch != null)
                {
                    extractions.AddRange(extractionsOneBatch);
                    if (exportString != null)
                    {
                        exportString.AppendLine(result);
                    }
                }
            }

            if (exportString != null)
            {
                // Written as a Download file after all batches are merged.
                ExportData(exportString.ToString(), true);
            }
            return extractions;
        }
        /// <summary>
        /// Splits a sequence lazily into arrays of batchSize; for example 250 ids with size 100
        /// give 100, 100 and 50, and an empty input gives no batches.
        /// </summary>
        private IEnumerable<IEnumerable<string>> GetOrchestrationBatch(IEnumerable<string> orchestrationIds, int batchSize = 100)
        {
            string[] bucket = null;
            int count = 0;
            foreach (var id in orchestrationIds)
            {
                if (bucket == null)
                {
                    bucket = new string[batchSize];
                    count = 0;
                }
                // count is reset only when a new bucket starts, so it tracks the fill level of the
                // current array.
                bucket[count++] = id;
                if (count == batchSize)
                {
                    yield return bucket;
                    // Clearing the reference makes the next id allocate a new array, so a yielded
                    // batch is never overwritten.
                    bucket = null;
                }
            }
            if (bucket != null && count > 0)
            {
                // Trims the final partial bucket so it holds no trailing null entries.
                Array.Resize(ref bucket, count);
                yield return bucket;
            }
        }

        /// <summary>
        /// Sends the feedback list as one batch request for the current customer.
        /// </summary>
        public async Task<bool> SubmitFeedbackForInvoice(List<AIDoc_Feedback> feedbacks)
        {
            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            // Written before the call, so the export exists even if the request fails; ExportData
            // returns at once when the testing flag is off.
            ExportData(JsonConvert.SerializeObject(feedbacks, Formatting.Indented), false);
            var request = new BaseBatchFeedbackRequestAccountsPayableFeedback_(
                ProductFunctions.Instance.AIDocCustomerUniqueID, 
                feedbacks
            );
            var result = await CallWithRetryAndErrorHandling(() =>
                workflowAPI.AccountsPayableFeedbackHandlerV2WorkflowAccountsPayableFeedbackPostAsyncWithHttpInfo(request));
            return result.StatusCode < 400;
        }

        /// <summary>
        /// Fetches the file of one orchestration; a null or empty id throws before any request.
        /// </summary>
        public async Task<DownloadResponse> DownloadExtractionFile(string orchestrationId)
        {
            if (string.IsNullOrEmpty(orchestrationId))
                throw CreateDefaultException(null);
            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            var request = new DownloadRequest(
                ProductFunctions.Instance.AIDocCustomerUniqueID,
                orchestrationId
            );
            var result = await CallWithRetryAndErrorHandling(() =>
                workflowAPI.AccountsPayableDownloadHandlerV2WorkflowAccountsPayableDownloadPostAsyncWithHttpInfo(request));

            return result.Data;
        }

        /// <summary>
        /// Deletes one orchestration's extraction and reports success as a status code below 400.
        /// </summary>
        public async Task<bool> DeleteExtraction(string orchestrationId)
        {
            if (string.IsNullOrEmpty(orchestrationId))
                throw CreateDefaultException(null);
            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            // This request takes the orchestration id first and the customer id second.
            var request = new MercuryServiceServersEntitiesBaseDeleteExtractionRequest(
                orchestrationId,
                ProductFunctions.Instance.AIDocCustomerUniqueID
            );
            var result = await CallWithRetryAndErrorHandling(() =>
                workflowAPI.AccountsPayableDeleteExtractionHandlerV2WorkflowAccountsPayableDeletePostAsyncWithHttpInfo(request));
            return result.StatusCode < 400;
        }

        /// <summary>
        /// Reads consumption metrics for the given customer and date range; unlike the feed, the
        /// dates are sent without UTC conversion.
        /// </summary>
        public async Task<ConsumptionMetricsResponse> GetConsumption(string customerUniqueID, DateTime startDate, DateTime endDate)
        {
            var workflowAPI = new WorkflowAccountsPayableApi(
              PurchaseAutomationConfiguation);
            var request = new ConsumptionMetricsRequest(
                customerUniqueID,
                startDate,
                endDate,
                false
            );
            // Overrides the false passed to the constructor, so related companies are always
            // included.
            request.IncludeRelatedCompanies = true;
            var result = await CallWithRetryAndErrorHandling(() =>
                workflowAPI.AccountsPayableConsumptionMetricsHandlerV2WorkflowAccountsPayableConsumptionMetricsPostAsyncWithHttpInfo(request));
            return result.Data;
        }

        /// <summary>
        /// Pushes vendor records to the service as vendor-type business events.
        /// </summary>
        public async Task<BaseDataSyncResponse> SyncVendors(string customerUniqueID, List<AIDoc_VendorSync> vendors)
        {
            // Validation failures are wrapped as ProcessingException, with the ArgumentException
            // kept inside.
            if (string.IsNullOrWhiteSpace(customerUniqueID))
            {
                throw CreateDefaultException(new ArgumentException("Customer unique ID must be provided."));
            }
            if (vendors == null || vendors.Count == 0)
            {
                throw CreateDefaultException(new ArgumentException("Vendor list must be provided."));
            }

            // Use the proper API client for this method
            var clientManagementApi = new ClientManagementApi(
                PurchaseAutomationConfiguation);

            // Map vendor data to BusinessEvent objects
            var vendorEvents = MapVendorsToBusinessEvents(vendors);

            // Create the BusinessUpsertRequest object
            var request = new BusinessUpsertRequest(vendorEvents);

            // Directly call the implementation of the API
            var result = await CallWithRetryAndErrorHandling(() =>
                clientManagementApi.DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostAsyncWithHttpInfo(request, customerUniqueID));
            return result.Data;
        }

        /// <summary>
        /// Returns the customer's email address as text from the fetch-email response.
        /// </summary>
        public async Task<string> GetEmailAddress(string customerUniqueID)
        {
            if (string.IsNullOrEmpty(customerUniqueID))
                throw CreateDefaultException(null);
            var workflowAPI = new WorkflowAccountsPayableApi(
                PurchaseAutomationConfiguation);
            var request = new FetchEmailAddressRequest(
                customerUniqueID
                );
            var result = await CallWithRetryAndErrorHandling(() =>
              workflowAPI.AccountsPayableFetchEmailAddressHandlerV2WorkflowAccountsPayableFetchEmailAddressPostAsyncWithHttpInfo(request));

            return result.Data.EmailAddress.ToString();
        }

        /// <summary>
        /// Sends the enable flag in an email-settings update request; returns true when the status
        /// is below 400.
        /// </summary>
        public async Task<bool> UpdateEmailAddressEnable(string customerUniqueID, bool enable)
        {
            if (string.IsNullOrEmpty(customerUniqueID))
                throw CreateDefaultException(null);
            var workflowAPI = new WorkflowAccountsPayableApi(
             PurchaseAutomationConfiguation);
            var request = new UpdateEmailSettingsRequest(
                customerUniqueID,
                enable,
                true,
                null
            );
            var result = await CallWithRetryAndErrorHandling(() =>
                workflowAPI.AccountsPayableUpdateEmailSettingsHandlerV2WorkflowAccountsPayableEmailSettingsPostAsyncWithHttpInfo(request));

            return result.StatusCode < 400;
        }
        /// <summary>
        /// Reads whether the email setting is enabled through a cast of the response's Enabled
        /// value to bool.
        /// </summary>
        public async Task<bool> GetEmailAddressEnabled(string customerUniqueID)
        {
            if (string.IsNullOrEmpty(customerUniqueID))
                throw CreateDefaultException(null);
            var workflowAPI = new WorkflowAccountsPayableApi(PurchaseAutomationConfiguation);
            var request = new FetchEmailSettingsRequest(
                customerUniqueID
            );
            var result = await CallWithRetryAndErrorHandling(() =>
              workflowAPI.AccountsPayableFetchEmailSettingsHandlerV2WorkflowAccountsPayableFetchEmailSettingsPostAsyncWithHttpInfo(request));

            return (bool)result.Data.Enabled;
        }
        /// <summary>
        /// Writes text to a numbered JSON file under the public documents folder when the testing
        /// output flag is on; any exception is caught and discarded.
        /// </summary>
        private void ExportData(string data, bool download)
        {
            try
            {
                if (!ProductFunctions.Instance.OutputFileForTesting)
                    return;
                var path = @"C:\Users\Public\Documents\AIDocCapture\";
                // download picks the base name: true gives Download, false gives Feedback.
                var fileName = path + (download == true ? "Download" : "Feedback") + ".json";
                var index = 1;
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // Finds the first unused name; with Download.json present the next tries are
                // Download1.json, then Download2.json, and so on.
                while (File.Exists(fileName))
                {
                    fileName = path + (download == true ? "Download" : "Feedback") + (index++).ToString() + ".json";
                }
                File.WriteAllText(fileName, data);
            }
            catch { }
        }

        /// <summary>
        /// Converts each sync record to a vendor BusinessEvent; null or empty input returns an
        /// empty list.
        /// </summary>
        private List<BusinessEvent> MapVendorsToBusinessEvents(List<AIDoc_VendorSync> vendors)
        {
            List<BusinessEvent> vendorEvents = new List<BusinessEvent>();

            if (vendors != null && vendors.Count > 0)
            {
                // Copies the vendor fields across as they are, fixes the type to Vendor, and
                // leaves updatedAt, parentId and filePath null.
                vendorEvents = vendors.Select(vendor => new BusinessEvent
                (
                    name: vendor.Name,
                    uniqueId: vendor.UniqueId,
                    createdAt: vendor.CreatedAt,
                    legalName: vendor.LegalName,                  
                    isActive: vendor.IsActive,
                    officialRef: vendor.OfficialRef,
                    officialTaxRef: vendor.OfficialTaxRef,
                    localization: vendor.Localization,
                    emails: vendor.Emails,
                    urls: vendor.Urls,
                    addresses: vendor.Addresses,
                    phoneNumbers: vendor.PhoneNumbers,
                    updatedAt: null,
                    parentId: null,
                    type: Sage.Extraction.Model.BusinessType.Vendor,
                    filePath: null,
                    preferences: vendor.Preferences  
                )).ToList();
            }
            return vendorEvents;
        }


    }
}
