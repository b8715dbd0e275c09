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
    public interface IFeedApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Delete Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns></returns>
        void DeleteExtractionV1DeletePost(MercuryServiceLegacyEntitiesEndpointsDeleteExtractionHandlerDeleteExtractionRequest body);

        /// <summary>
        /// Delete Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> DeleteExtractionV1DeletePostWithHttpInfo(MercuryServiceLegacyEntitiesEndpointsDeleteExtractionHandlerDeleteExtractionRequest body);
        /// <summary>
        /// Extraction Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ExtractionBatchResponse</returns>
        ExtractionBatchResponse ExtractionBatchResultsV1FeedBatchResultsPost(ExtractionBatchRequest body);

        /// <summary>
        /// Extraction Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of ExtractionBatchResponse</returns>
        ApiResponse<ExtractionBatchResponse> ExtractionBatchResultsV1FeedBatchResultsPostWithHttpInfo(ExtractionBatchRequest body);
        /// <summary>
        /// Extraction File Download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>DownloadResponse</returns>
        DownloadResponse ExtractionFileDownloadV1FeedCustomerUniqueIdIdentifierDownloadGet(object customerUniqueId, object identifier);

        /// <summary>
        /// Extraction File Download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>ApiResponse of DownloadResponse</returns>
        ApiResponse<DownloadResponse> ExtractionFileDownloadV1FeedCustomerUniqueIdIdentifierDownloadGetWithHttpInfo(object customerUniqueId, object identifier);
        /// <summary>
        /// Extraction Results Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>FieldPrediction</returns>
        FieldPrediction ExtractionResultsHandlerV1FeedCustomerUniqueIdIdentifierResultsGet(object customerUniqueId, object identifier);

        /// <summary>
        /// Extraction Results Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>ApiResponse of FieldPrediction</returns>
        ApiResponse<FieldPrediction> ExtractionResultsHandlerV1FeedCustomerUniqueIdIdentifierResultsGetWithHttpInfo(object customerUniqueId, object identifier);
        /// <summary>
        /// Get Extraction Batch Statuses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Object</returns>
        Object GetExtractionBatchStatusesV1FeedBatchStatusPost(FeedBatchStatusRequest body);

        /// <summary>
        /// Get Extraction Batch Statuses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> GetExtractionBatchStatusesV1FeedBatchStatusPostWithHttpInfo(FeedBatchStatusRequest body);
        /// <summary>
        /// Get Extraction Ids
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="startDate">start date (optional)</param>
        /// <param name="endDate">end date (optional)</param>
        /// <param name="size">number of records to extract (optional)</param>
        /// <param name="skip">number of records to skip (optional)</param>
        /// <returns>Object</returns>
        Object GetExtractionIdsV1FeedCustomerUniqueIdGet(object customerUniqueId, object startDate = null, object endDate = null, object size = null, object skip = null);

        /// <summary>
        /// Get Extraction Ids
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="startDate">start date (optional)</param>
        /// <param name="endDate">end date (optional)</param>
        /// <param name="size">number of records to extract (optional)</param>
        /// <param name="skip">number of records to skip (optional)</param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> GetExtractionIdsV1FeedCustomerUniqueIdGetWithHttpInfo(object customerUniqueId, object startDate = null, object endDate = null, object size = null, object skip = null);
        /// <summary>
        /// Get Extraction Status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>FeedStatusResponse</returns>
        FeedStatusResponse GetExtractionStatusV1FeedCustomerUniqueIdIdentifierStatusGet(object customerUniqueId, object identifier);

        /// <summary>
        /// Get Extraction Status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>ApiResponse of FeedStatusResponse</returns>
        ApiResponse<FeedStatusResponse> GetExtractionStatusV1FeedCustomerUniqueIdIdentifierStatusGetWithHttpInfo(object customerUniqueId, object identifier);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Delete Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteExtractionV1DeletePostAsync(MercuryServiceLegacyEntitiesEndpointsDeleteExtractionHandlerDeleteExtractionRequest body);

        /// <summary>
        /// Delete Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteExtractionV1DeletePostAsyncWithHttpInfo(MercuryServiceLegacyEntitiesEndpointsDeleteExtractionHandlerDeleteExtractionRequest body);
        /// <summary>
        /// Extraction Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ExtractionBatchResponse</returns>
        System.Threading.Tasks.Task<ExtractionBatchResponse> ExtractionBatchResultsV1FeedBatchResultsPostAsync(ExtractionBatchRequest body);

        /// <summary>
        /// Extraction Batch Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (ExtractionBatchResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<ExtractionBatchResponse>> ExtractionBatchResultsV1FeedBatchResultsPostAsyncWithHttpInfo(ExtractionBatchRequest body);
        /// <summary>
        /// Extraction File Download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>Task of DownloadResponse</returns>
        System.Threading.Tasks.Task<DownloadResponse> ExtractionFileDownloadV1FeedCustomerUniqueIdIdentifierDownloadGetAsync(object customerUniqueId, object identifier);

        /// <summary>
        /// Extraction File Download
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>Task of ApiResponse (DownloadResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<DownloadResponse>> ExtractionFileDownloadV1FeedCustomerUniqueIdIdentifierDownloadGetAsyncWithHttpInfo(object customerUniqueId, object identifier);
        /// <summary>
        /// Extraction Results Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>Task of FieldPrediction</returns>
        System.Threading.Tasks.Task<FieldPrediction> ExtractionResultsHandlerV1FeedCustomerUniqueIdIdentifierResultsGetAsync(object customerUniqueId, object identifier);

        /// <summary>
        /// Extraction Results Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>Task of ApiResponse (FieldPrediction)</returns>
        System.Threading.Tasks.Task<ApiResponse<FieldPrediction>> ExtractionResultsHandlerV1FeedCustomerUniqueIdIdentifierResultsGetAsyncWithHttpInfo(object customerUniqueId, object identifier);
        /// <summary>
        /// Get Extraction Batch Statuses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> GetExtractionBatchStatusesV1FeedBatchStatusPostAsync(FeedBatchStatusRequest body);

        /// <summary>
        /// Get Extraction Batch Statuses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> GetExtractionBatchStatusesV1FeedBatchStatusPostAsyncWithHttpInfo(FeedBatchStatusRequest body);
        /// <summary>
        /// Get Extraction Ids
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="startDate">start date (optional)</param>
        /// <param name="endDate">end date (optional)</param>
        /// <param name="size">number of records to extract (optional)</param>
        /// <param name="skip">number of records to skip (optional)</param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> GetExtractionIdsV1FeedCustomerUniqueIdGetAsync(object customerUniqueId, object startDate = null, object endDate = null, object size = null, object skip = null);

        /// <summary>
        /// Get Extraction Ids
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="startDate">start date (optional)</param>
        /// <param name="endDate">end date (optional)</param>
        /// <param name="size">number of records to extract (optional)</param>
        /// <param name="skip">number of records to skip (optional)</param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> GetExtractionIdsV1FeedCustomerUniqueIdGetAsyncWithHttpInfo(object customerUniqueId, object startDate = null, object endDate = null, object size = null, object skip = null);
        /// <summary>
        /// Get Extraction Status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>Task of FeedStatusResponse</returns>
        System.Threading.Tasks.Task<FeedStatusResponse> GetExtractionStatusV1FeedCustomerUniqueIdIdentifierStatusGetAsync(object customerUniqueId, object identifier);

        /// <summary>
        /// Get Extraction Status
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <param name="identifier">string value that uniquely identifies the document</param>
        /// <returns>Task of ApiResponse (FeedStatusResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<FeedStatusResponse>> GetExtractionStatusV1FeedCustomerUniqueIdIdentifierStatusGetAsyncWithHttpInfo(object customerUniqueId, object identifier);
        #endregion Asynchronous Operations
    }
}
