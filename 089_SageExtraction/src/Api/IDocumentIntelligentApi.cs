using System.Threading.Tasks;
using RestSharp;
using Sage.Extraction.Client;
using Sage.Extraction.Model;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IDocumentIntelligentApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Async Initiate Document Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseAsyncResponse</returns>
        BaseAsyncResponse AsyncInitiateDocumentExtractionV1DocumentsInitiateExtractionPost(DocumentUploadRequestInternal body);

        /// <summary>
        /// Async Initiate Document Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseAsyncResponse</returns>
        ApiResponse<BaseAsyncResponse> AsyncInitiateDocumentExtractionV1DocumentsInitiateExtractionPostWithHttpInfo(DocumentUploadRequestInternal body);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Async Initiate Document Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseAsyncResponse</returns>
        System.Threading.Tasks.Task<BaseAsyncResponse> AsyncInitiateDocumentExtractionV1DocumentsInitiateExtractionPostAsync(DocumentUploadRequestInternal body);

        /// <summary>
        /// Async Initiate Document Extraction
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseAsyncResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseAsyncResponse>> AsyncInitiateDocumentExtractionV1DocumentsInitiateExtractionPostAsyncWithHttpInfo(DocumentUploadRequestInternal body);
        #endregion Asynchronous Operations
    }
}
