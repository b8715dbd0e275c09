using System.Threading.Tasks;
using RestSharp;
using Sage.Extraction.Client;
using Sage.Extraction.Model;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISageAIInternalApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Internal Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseFeedbackResponse</returns>
        BaseFeedbackResponse InternalBatchFeedbackV1DocumentsInternalFeedbackPost(InternalBatchFieldFeedback body);

        /// <summary>
        /// Internal Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseFeedbackResponse</returns>
        ApiResponse<BaseFeedbackResponse> InternalBatchFeedbackV1DocumentsInternalFeedbackPostWithHttpInfo(InternalBatchFieldFeedback body);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Internal Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseFeedbackResponse</returns>
        System.Threading.Tasks.Task<BaseFeedbackResponse> InternalBatchFeedbackV1DocumentsInternalFeedbackPostAsync(InternalBatchFieldFeedback body);

        /// <summary>
        /// Internal Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseFeedbackResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseFeedbackResponse>> InternalBatchFeedbackV1DocumentsInternalFeedbackPostAsyncWithHttpInfo(InternalBatchFieldFeedback body);
        #endregion Asynchronous Operations
    }
}
