using System.Threading.Tasks;
using RestSharp;
using Sage.Extraction.Client;
using Sage.Extraction.Model;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IFeedbackApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>BaseFeedbackResponse</returns>
        BaseFeedbackResponse BatchFeedbackV1DocumentsFeedbackCustomerUniqueIdPost(BatchFieldFeedback body, object customerUniqueId);

        /// <summary>
        /// Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>ApiResponse of BaseFeedbackResponse</returns>
        ApiResponse<BaseFeedbackResponse> BatchFeedbackV1DocumentsFeedbackCustomerUniqueIdPostWithHttpInfo(BatchFieldFeedback body, object customerUniqueId);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of BaseFeedbackResponse</returns>
        System.Threading.Tasks.Task<BaseFeedbackResponse> BatchFeedbackV1DocumentsFeedbackCustomerUniqueIdPostAsync(BatchFieldFeedback body, object customerUniqueId);

        /// <summary>
        /// Batch Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of ApiResponse (BaseFeedbackResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseFeedbackResponse>> BatchFeedbackV1DocumentsFeedbackCustomerUniqueIdPostAsyncWithHttpInfo(BatchFieldFeedback body, object customerUniqueId);
        #endregion Asynchronous Operations
    }
}
