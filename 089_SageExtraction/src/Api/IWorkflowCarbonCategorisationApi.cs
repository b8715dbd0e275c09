using Sage.Extraction.Model;
using System.Threading.Tasks;
using Sage.Extraction.Client;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Client contract for carbon categorisation. Its single run operation returns a
    /// CarbonCategorisationResult directly rather than a RunResponse, so no separate results or
    /// status call is defined for this workflow. The operation comes in plain, WithHttpInfo, Async
    /// and AsyncWithHttpInfo forms, and these must stay matched. Failures are documented as
    /// ApiException.
    /// </summary>
    public interface IWorkflowCarbonCategorisationApi : IApiAccessor
    {
        #region Synchronous Operations

        /// <summary>
        /// Run sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>CarbonCategorisationResult</returns>
        CarbonCategorisationResult CarbonCategorisationRunSyncHandlerV2WorkflowCarbonCategorisationRunSyncPost(CarbonCategorisationRunRequestCarbonCategorisationWorkflowParameters_ body);

        /// <summary>
        /// Run sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of CarbonCategorisationResult</returns>
        ApiResponse<CarbonCategorisationResult> CarbonCategorisationRunSyncHandlerV2WorkflowCarbonCategorisationRunSyncPostWithHttpInfo(CarbonCategorisationRunRequestCarbonCategorisationWorkflowParameters_ body);
        #endregion Synchronous Operations

        #region Asynchronous Operations

        /// <summary>
        /// Run sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of CarbonCategorisationResult</returns>
        System.Threading.Tasks.Task<CarbonCategorisationResult> CarbonCategorisationRunSyncHandlerV2WorkflowCarbonCategorisationRunSyncPostAsync(CarbonCategorisationRunRequestCarbonCategorisationWorkflowParameters_ body);

        /// <summary>
        /// Run sync
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (CarbonCategorisationResult)</returns>
        System.Threading.Tasks.Task<ApiResponse<CarbonCategorisationResult>> CarbonCategorisationRunSyncHandlerV2WorkflowCarbonCategorisationRunSyncPostAsyncWithHttpInfo(CarbonCategorisationRunRequestCarbonCategorisationWorkflowParameters_ body);
        #endregion Asynchronous Operations
    }
}
