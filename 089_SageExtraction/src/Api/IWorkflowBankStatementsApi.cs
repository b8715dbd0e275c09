using Sage.Extraction.Model;
using System.Threading.Tasks;
using System;
using Sage.Extraction.Client;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Client contract for the bank statements workflow. It exposes only feedback, results and run,
    /// each in plain, WithHttpInfo, Async and AsyncWithHttpInfo forms sent as POST with one body.
    /// There is no status, download or defaults operation here, so progress cannot be checked
    /// through this contract. Feedback has no response model: its plain form is void and its
    /// WithHttpInfo form returns ApiResponse of Object. Results takes the ResultsRequest type
    /// shared with the payable and receivable contracts but returns a bank-statement-specific
    /// result. Keep each operation's four forms in step when editing. Failures are documented as
    /// ApiException.
    /// </summary>
    public interface IWorkflowBankStatementsApi : IApiAccessor
    {
        #region Synchronous Operations

        /// <summary>
        /// Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        void BankStatementsFeedbackHandlerV2WorkflowBankStatementsFeedbackPost(BaseBatchFeedbackRequestBankStatementsFeedback_ body);

        /// <summary>
        /// Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> BankStatementsFeedbackHandlerV2WorkflowBankStatementsFeedbackPostWithHttpInfo(BaseBatchFeedbackRequestBankStatementsFeedback_ body);
        /// <summary>
        /// Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>BaseResultsResponseBankStatementResult_</returns>
        BaseResultsResponseBankStatementResult_ BankStatementsResultsHandlerV2WorkflowBankStatementsResultsPost(ResultsRequest body);

        /// <summary>
        /// Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of BaseResultsResponseBankStatementResult_</returns>
        ApiResponse<BaseResultsResponseBankStatementResult_> BankStatementsResultsHandlerV2WorkflowBankStatementsResultsPostWithHttpInfo(ResultsRequest body);
        /// <summary>
        /// Run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>RunResponse</returns>
        RunResponse BankStatementsRunHandlerV2WorkflowBankStatementsRunPost(BankStatementsRunRequestBankStatementsWorkflowParameters_ body);

        /// <summary>
        /// Run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of RunResponse</returns>
        ApiResponse<RunResponse> BankStatementsRunHandlerV2WorkflowBankStatementsRunPostWithHttpInfo(BankStatementsRunRequestBankStatementsWorkflowParameters_ body);
        #endregion Synchronous Operations

        #region Asynchronous Operations

        /// <summary>
        /// Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task BankStatementsFeedbackHandlerV2WorkflowBankStatementsFeedbackPostAsync(BaseBatchFeedbackRequestBankStatementsFeedback_ body);

        /// <summary>
        /// Feedback
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> BankStatementsFeedbackHandlerV2WorkflowBankStatementsFeedbackPostAsyncWithHttpInfo(BaseBatchFeedbackRequestBankStatementsFeedback_ body);
        /// <summary>
        /// Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of BaseResultsResponseBankStatementResult_</returns>
        System.Threading.Tasks.Task<BaseResultsResponseBankStatementResult_> BankStatementsResultsHandlerV2WorkflowBankStatementsResultsPostAsync(ResultsRequest body);

        /// <summary>
        /// Results
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (BaseResultsResponseBankStatementResult_)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseResultsResponseBankStatementResult_>> BankStatementsResultsHandlerV2WorkflowBankStatementsResultsPostAsyncWithHttpInfo(ResultsRequest body);
        /// <summary>
        /// Run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of RunResponse</returns>
        System.Threading.Tasks.Task<RunResponse> BankStatementsRunHandlerV2WorkflowBankStatementsRunPostAsync(BankStatementsRunRequestBankStatementsWorkflowParameters_ body);

        /// <summary>
        /// Run
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (RunResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<RunResponse>> BankStatementsRunHandlerV2WorkflowBankStatementsRunPostAsyncWithHttpInfo(BankStatementsRunRequestBankStatementsWorkflowParameters_ body);
        #endregion Asynchronous Operations
    }
}
