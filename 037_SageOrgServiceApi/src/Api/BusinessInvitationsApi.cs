// Organisation-service REST client class BusinessInvitationsApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    public partial class BusinessInvitationsApi : IBusinessInvitationsApi
    {
        public BusinessInvitationsApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public V1CreateEmployeeUserBusinessInviteResponseModel V1CreateEmployeeUserBusinessInvite(string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null)
        {
            return V1CreateEmployeeUserBusinessInviteWithHttpInfo(xIdempotencyKey, businessId, body).Data;
        }

        public ApiResponse<V1CreateEmployeeUserBusinessInviteResponseModel> V1CreateEmployeeUserBusinessInviteWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null)
        {
            return V1CreateEmployeeUserBusinessInviteAsyncWithHttpInfo(xIdempotencyKey, businessId, body).GetAwaiter().GetResult();
        }

        public async Task<V1CreateEmployeeUserBusinessInviteResponseModel> V1CreateEmployeeUserBusinessInviteAsync(string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null)
        {
            return (await V1CreateEmployeeUserBusinessInviteAsyncWithHttpInfo(xIdempotencyKey, businessId, body)).Data;
        }

        public Task<ApiResponse<V1CreateEmployeeUserBusinessInviteResponseModel>> V1CreateEmployeeUserBusinessInviteAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateEmployeeUserBusinessInviteRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessInvitationsApi->V1CreateEmployeeUserBusinessInvite");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessInvitationsApi->V1CreateEmployeeUserBusinessInvite");
            return ApiClient.CallAsync<V1CreateEmployeeUserBusinessInviteResponseModel>(Configuration, ExceptionFactory, "V1CreateEmployeeUserBusinessInvite", Method.POST, "v1/businesses/{businessId}/invitations/employee",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public V1CreateUserBusinessInviteResponseModel V1CreateUserBusinessInvite(string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null)
        {
            return V1CreateUserBusinessInviteWithHttpInfo(xIdempotencyKey, businessId, body).Data;
        }

        public ApiResponse<V1CreateUserBusinessInviteResponseModel> V1CreateUserBusinessInviteWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null)
        {
            return V1CreateUserBusinessInviteAsyncWithHttpInfo(xIdempotencyKey, businessId, body).GetAwaiter().GetResult();
        }

        public async Task<V1CreateUserBusinessInviteResponseModel> V1CreateUserBusinessInviteAsync(string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null)
        {
            return (await V1CreateUserBusinessInviteAsyncWithHttpInfo(xIdempotencyKey, businessId, body)).Data;
        }

        public Task<ApiResponse<V1CreateUserBusinessInviteResponseModel>> V1CreateUserBusinessInviteAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1CreateUserBusinessInviteRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessInvitationsApi->V1CreateUserBusinessInvite");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessInvitationsApi->V1CreateUserBusinessInvite");
            return ApiClient.CallAsync<V1CreateUserBusinessInviteResponseModel>(Configuration, ExceptionFactory, "V1CreateUserBusinessInvite", Method.POST, "v1/businesses/{businessId}/invitations/user",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public List<InlineResponse20018> V1GetAccountInvitationsSentFromBusiness(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            return V1GetAccountInvitationsSentFromBusinessWithHttpInfo(businessId, filter, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse20018>> V1GetAccountInvitationsSentFromBusinessWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            return V1GetAccountInvitationsSentFromBusinessAsyncWithHttpInfo(businessId, filter, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse20018>> V1GetAccountInvitationsSentFromBusinessAsync(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            return (await V1GetAccountInvitationsSentFromBusinessAsyncWithHttpInfo(businessId, filter, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse20018>>> V1GetAccountInvitationsSentFromBusinessAsyncWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessInvitationsApi->V1GetAccountInvitationsSentFromBusiness");
            return ApiClient.CallAsync<List<InlineResponse20018>>(Configuration, ExceptionFactory, "V1GetAccountInvitationsSentFromBusiness", Method.GET, "v1/businesses/{businessId}/invitations/sent",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> { { "filter", filter }, { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse20019> V1GetAccountInvitationsSentToBusiness(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            return V1GetAccountInvitationsSentToBusinessWithHttpInfo(businessId, filter, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse20019>> V1GetAccountInvitationsSentToBusinessWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            return V1GetAccountInvitationsSentToBusinessAsyncWithHttpInfo(businessId, filter, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse20019>> V1GetAccountInvitationsSentToBusinessAsync(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            return (await V1GetAccountInvitationsSentToBusinessAsyncWithHttpInfo(businessId, filter, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse20019>>> V1GetAccountInvitationsSentToBusinessAsyncWithHttpInfo(Guid? businessId, string filter = null, int? page = null, int? pageItems = null)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessInvitationsApi->V1GetAccountInvitationsSentToBusiness");
            return ApiClient.CallAsync<List<InlineResponse20019>>(Configuration, ExceptionFactory, "V1GetAccountInvitationsSentToBusiness", Method.GET, "v1/businesses/{businessId}/invitations/received",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> { { "filter", filter }, { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public V1GetBusinessInvitationResponseModel V1GetBusinessInvitation(Guid? businessId, Guid? invitationId, string inviteType)
        {
            return V1GetBusinessInvitationWithHttpInfo(businessId, invitationId, inviteType).Data;
        }

        public ApiResponse<V1GetBusinessInvitationResponseModel> V1GetBusinessInvitationWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType)
        {
            return V1GetBusinessInvitationAsyncWithHttpInfo(businessId, invitationId, inviteType).GetAwaiter().GetResult();
        }

        public async Task<V1GetBusinessInvitationResponseModel> V1GetBusinessInvitationAsync(Guid? businessId, Guid? invitationId, string inviteType)
        {
            return (await V1GetBusinessInvitationAsyncWithHttpInfo(businessId, invitationId, inviteType)).Data;
        }

        public Task<ApiResponse<V1GetBusinessInvitationResponseModel>> V1GetBusinessInvitationAsyncWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessInvitationsApi->V1GetBusinessInvitation");
            if (invitationId == null)
                throw new ApiException(400, "Missing required parameter 'invitationId' when calling BusinessInvitationsApi->V1GetBusinessInvitation");
            if (inviteType == null)
                throw new ApiException(400, "Missing required parameter 'inviteType' when calling BusinessInvitationsApi->V1GetBusinessInvitation");
            return ApiClient.CallAsync<V1GetBusinessInvitationResponseModel>(Configuration, ExceptionFactory, "V1GetBusinessInvitation", Method.GET, "v1/businesses/{businessId}/invitations/{inviteType}/{invitationId}",
                new Dictionary<string, object> { { "businessId", businessId }, { "invitationId", invitationId }, { "inviteType", inviteType } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public void V1RejectBusinessInvitation(Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey)
        {
            V1RejectBusinessInvitationWithHttpInfo(businessId, invitationId, inviteType, xIdempotencyKey);
        }

        public ApiResponse<Object> V1RejectBusinessInvitationWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey)
        {
            return V1RejectBusinessInvitationAsyncWithHttpInfo(businessId, invitationId, inviteType, xIdempotencyKey).GetAwaiter().GetResult();
        }

        public async Task V1RejectBusinessInvitationAsync(Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey)
        {
            await V1RejectBusinessInvitationAsyncWithHttpInfo(businessId, invitationId, inviteType, xIdempotencyKey);
        }

        public Task<ApiResponse<Object>> V1RejectBusinessInvitationAsyncWithHttpInfo(Guid? businessId, Guid? invitationId, string inviteType, string xIdempotencyKey)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessInvitationsApi->V1RejectBusinessInvitation");
            if (invitationId == null)
                throw new ApiException(400, "Missing required parameter 'invitationId' when calling BusinessInvitationsApi->V1RejectBusinessInvitation");
            if (inviteType == null)
                throw new ApiException(400, "Missing required parameter 'inviteType' when calling BusinessInvitationsApi->V1RejectBusinessInvitation");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessInvitationsApi->V1RejectBusinessInvitation");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1RejectBusinessInvitation", Method.DELETE, "v1/businesses/{businessId}/invitations/{inviteType}/{invitationId}",
                new Dictionary<string, object> { { "businessId", businessId }, { "invitationId", invitationId }, { "inviteType", inviteType } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

    }
}
