using Sage.Extraction.Model;
using System.Threading.Tasks;
using Sage.Extraction.Client;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Client contract for continuous assurance. Only the defaults operation is defined, in plain,
    /// WithHttpInfo, Async and AsyncWithHttpInfo forms, all POST with a single body. It follows the
    /// same generic Base Defaults request and response pattern as the payable and receivable
    /// defaults, specialised to continuous assurance workflow parameters. Keep the four forms
    /// matched when editing. Failures are documented as ApiException.
    /// </summary>
    public interface IWorkflowContinuousAssuranceApi : IApiAccessor
    {
        #region Synchronous Operations

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseDefaultsResponseContinuousAssuranceWorkflowParameters_</returns>
        BaseDefaultsResponseContinuousAssuranceWorkflowParameters_ ContinuousAssuranceDefaultsHandlerV2WorkflowContinuousAssuranceDefaultsPost(BaseDefaultsRequestContinuousAssuranceWorkflowParameters_ body);

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseDefaultsResponseContinuousAssuranceWorkflowParameters_</returns>
        ApiResponse<BaseDefaultsResponseContinuousAssuranceWorkflowParameters_> ContinuousAssuranceDefaultsHandlerV2WorkflowContinuousAssuranceDefaultsPostWithHttpInfo(BaseDefaultsRequestContinuousAssuranceWorkflowParameters_ body);
        #endregion Synchronous Operations

        #region Asynchronous Operations

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseDefaultsResponseContinuousAssuranceWorkflowParameters_</returns>
        System.Threading.Tasks.Task<BaseDefaultsResponseContinuousAssuranceWorkflowParameters_> ContinuousAssuranceDefaultsHandlerV2WorkflowContinuousAssuranceDefaultsPostAsync(BaseDefaultsRequestContinuousAssuranceWorkflowParameters_ body);

        /// <summary>
        /// Defaults
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseDefaultsResponseContinuousAssuranceWorkflowParameters_)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseDefaultsResponseContinuousAssuranceWorkflowParameters_>> ContinuousAssuranceDefaultsHandlerV2WorkflowContinuousAssuranceDefaultsPostAsyncWithHttpInfo(BaseDefaultsRequestContinuousAssuranceWorkflowParameters_ body);
        #endregion Asynchronous Operations
    }
}
