using System;
using System.Collections.Generic;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api {
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IBusinessInvitationsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// create an employee user invite for a business
        /// </summary>
        /// <remarks>
        /// Create an employee user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>V1CreateEmployeeUserBusinessInviteResponseModel</returns>
        V1CreateEmployeeUserBusinessInviteResponseModel V1CreateEmployeeUserBusinessInvite(string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null);

        /// <summary>
        /// create an employee user invite for a business
        /// </summary>
        /// <remarks>
        /// Create an employee user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of V1CreateEmployeeUserBusinessInviteResponseModel</returns>
        ApiResponse<V1CreateEmployeeUserBusinessInviteResponseModel> V1CreateEmployeeUserBusinessInviteWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null);
        /// <summary>
        /// create a general user invite for a business
        /// </summary>
        /// <remarks>
        /// Create a general user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>V1CreateUserBusinessInviteResponseModel</returns>
        V1CreateUserBusinessInviteResponseModel V1CreateUserBusinessInvite(string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null);

        /// <summary>
        /// create a general user invite for a business
        /// </summary>
        /// <remarks>
        /// Create a general user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of V1CreateUserBusinessInviteResponseModel</returns>
        ApiResponse<V1CreateUserBusinessInviteResponseModel> V1CreateUserBusinessInviteWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null);
        /// <summary>
        /// find all invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>List&lt;InlineResponse20018&gt;</returns>
        List<InlineResponse20018> V1GetAccountInvitationsSentFromBusiness(Guid? businessId, string filter = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// find all invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse20018&gt;</returns>
        ApiResponse<List<InlineResponse20018>> V1GetAccountInvitationsSentFromBusinessWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// find all invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>List&lt;InlineResponse20019&gt;</returns>
        List<InlineResponse20019> V1GetAccountInvitationsSentToBusiness(Guid? businessId, string filter = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// find all invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse20019&gt;</returns>
        ApiResponse<List<InlineResponse20019>> V1GetAccountInvitationsSentToBusinessWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// get information about an invitation
        /// </summary>
        /// <remarks>
        /// Retrieve information about an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <returns>V1GetBusinessInvitationResponseModel</returns>
        V1GetBusinessInvitationResponseModel V1GetBusinessInvitation(Guid? businessId, Guid? invitationId, string inviteType);

        /// <summary>
        /// get information about an invitation
        /// </summary>
        /// <remarks>
        /// Retrieve information about an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <returns>ApiResponse of V1GetBusinessInvitationResponseModel</returns>
        ApiResponse<V1GetBusinessInvitationResponseModel> V1GetBusinessInvitationWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType);
        /// <summary>
        /// reject an invitation
        /// </summary>
        /// <remarks>
        /// Reject an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns></returns>
        void V1RejectBusinessInvitation(Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey);

        /// <summary>
        /// reject an invitation
        /// </summary>
        /// <remarks>
        /// Reject an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> V1RejectBusinessInvitationWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// create an employee user invite for a business
        /// </summary>
        /// <remarks>
        /// Create an employee user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of V1CreateEmployeeUserBusinessInviteResponseModel</returns>
        System.Threading.Tasks.Task<V1CreateEmployeeUserBusinessInviteResponseModel> V1CreateEmployeeUserBusinessInviteAsync (string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null);

        /// <summary>
        /// create an employee user invite for a business
        /// </summary>
        /// <remarks>
        /// Create an employee user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse (V1CreateEmployeeUserBusinessInviteResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1CreateEmployeeUserBusinessInviteResponseModel>> V1CreateEmployeeUserBusinessInviteAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null);
        /// <summary>
        /// create a general user invite for a business
        /// </summary>
        /// <remarks>
        /// Create a general user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of V1CreateUserBusinessInviteResponseModel</returns>
        System.Threading.Tasks.Task<V1CreateUserBusinessInviteResponseModel> V1CreateUserBusinessInviteAsync (string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null);

        /// <summary>
        /// create a general user invite for a business
        /// </summary>
        /// <remarks>
        /// Create a general user invite for a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse (V1CreateUserBusinessInviteResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1CreateUserBusinessInviteResponseModel>> V1CreateUserBusinessInviteAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null);
        /// <summary>
        /// find all invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse20018&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse20018>> V1GetAccountInvitationsSentFromBusinessAsync (Guid? businessId, string filter = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// find all invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent from a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse20018&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse20018>>> V1GetAccountInvitationsSentFromBusinessAsyncWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// find all invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse20019&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse20019>> V1GetAccountInvitationsSentToBusinessAsync (Guid? businessId, string filter = null, int? page = null, int? pageItems = null);

        /// <summary>
        /// find all invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </summary>
        /// <remarks>
        /// Retrieve invitations sent to a business account that have not yet expired or been accepted or rejected
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse20019&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse20019>>> V1GetAccountInvitationsSentToBusinessAsyncWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null);
        /// <summary>
        /// get information about an invitation
        /// </summary>
        /// <remarks>
        /// Retrieve information about an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <returns>Task of V1GetBusinessInvitationResponseModel</returns>
        System.Threading.Tasks.Task<V1GetBusinessInvitationResponseModel> V1GetBusinessInvitationAsync (Guid? businessId, Guid? invitationId, string inviteType);

        /// <summary>
        /// get information about an invitation
        /// </summary>
        /// <remarks>
        /// Retrieve information about an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <returns>Task of ApiResponse (V1GetBusinessInvitationResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1GetBusinessInvitationResponseModel>> V1GetBusinessInvitationAsyncWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType);
        /// <summary>
        /// reject an invitation
        /// </summary>
        /// <remarks>
        /// Reject an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1RejectBusinessInvitationAsync (Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey);

        /// <summary>
        /// reject an invitation
        /// </summary>
        /// <remarks>
        /// Reject an invitation
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="invitationId"></param>
        /// <param name="inviteType"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> V1RejectBusinessInvitationAsyncWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey);
        #endregion Asynchronous Operations
    }
}
