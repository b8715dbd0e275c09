// Organisation-service REST client class AccountInvitationsApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    public partial class AccountInvitationsApi : IApiAccessor
    {
        public AccountInvitationsApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<Object>> V1RejectAccountInvitationAsyncWithHttpInfo(Guid? accountId, Guid? invitationId, string inviteType, string xIdempotencyKey)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling AccountInvitationsApi->V1RejectAccountInvitation");
            if (invitationId == null)
                throw new ApiException(400, "Missing required parameter 'invitationId' when calling AccountInvitationsApi->V1RejectAccountInvitation");
            if (inviteType == null)
                throw new ApiException(400, "Missing required parameter 'inviteType' when calling AccountInvitationsApi->V1RejectAccountInvitation");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountInvitationsApi->V1RejectAccountInvitation");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1RejectAccountInvitation", Method.DELETE, "v1/accounts/{accountId}/invitations/{inviteType}/{invitationId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "invitationId", invitationId }, { "inviteType", inviteType } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public Task<ApiResponse<V1CreateUserAccountInviteResponseModel>> V1CreateUserAccountInviteAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, V1CreateUserAccountInviteRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountInvitationsApi->V1CreateUserAccountInvite");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling AccountInvitationsApi->V1CreateUserAccountInvite");
            return ApiClient.CallAsync<V1CreateUserAccountInviteResponseModel>(Configuration, ExceptionFactory, "V1CreateUserAccountInvite", Method.POST, "v1/accounts/{accountId}/invitations/user",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<V1CreateGroupAccountInviteResponseModel>> V1CreateGroupAccountInviteAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, V1CreateGroupAccountInviteRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountInvitationsApi->V1CreateGroupAccountInvite");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling AccountInvitationsApi->V1CreateGroupAccountInvite");
            return ApiClient.CallAsync<V1CreateGroupAccountInviteResponseModel>(Configuration, ExceptionFactory, "V1CreateGroupAccountInvite", Method.POST, "v1/accounts/{accountId}/invitations/group",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<V1CreateEmployeeUserAccountInviteResponseModel>> V1CreateEmployeeUserAccountInviteAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, V1CreateEmployeeUserAccountInviteRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountInvitationsApi->V1CreateEmployeeUserAccountInvite");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling AccountInvitationsApi->V1CreateEmployeeUserAccountInvite");
            return ApiClient.CallAsync<V1CreateEmployeeUserAccountInviteResponseModel>(Configuration, ExceptionFactory, "V1CreateEmployeeUserAccountInvite", Method.POST, "v1/accounts/{accountId}/invitations/employee",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<Object>> V1CancelAccountInvitationAsyncWithHttpInfo(Guid? token, string xIdempotencyKey)
        {
            if (token == null)
                throw new ApiException(400, "Missing required parameter 'token' when calling AccountInvitationsApi->V1CancelAccountInvitation");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountInvitationsApi->V1CancelAccountInvitation");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1CancelAccountInvitation", Method.DELETE, "v1/invitations/{token}",
                new Dictionary<string, object> { { "token", token } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public Task<ApiResponse<Object>> V1ResendAccountInvitationAsyncWithHttpInfo(Guid? token, string xIdempotencyKey)
        {
            if (token == null)
                throw new ApiException(400, "Missing required parameter 'token' when calling AccountInvitationsApi->V1ResendAccountInvitation");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountInvitationsApi->V1ResendAccountInvitation");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1ResendAccountInvitation", Method.POST, "v1/invitations/{token}/resend",
                new Dictionary<string, object> { { "token", token } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public Task<ApiResponse<List<InlineResponse2001>>> V1GetAllAccountInvitationsAsyncWithHttpInfo(Guid? accountId, string inviteType = null)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling AccountInvitationsApi->V1GetAllAccountInvitations");
            return ApiClient.CallAsync<List<InlineResponse2001>>(Configuration, ExceptionFactory, "V1GetAllAccountInvitations", Method.GET, "v1/accounts/{accountId}/invitations",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> { { "inviteType", inviteType } },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<V1GetAccountInvitationByTokenResponseModel>> V1GetAccountInvitationByTokenAsyncWithHttpInfo(Guid? token)
        {
            if (token == null)
                throw new ApiException(400, "Missing required parameter 'token' when calling AccountInvitationsApi->V1GetAccountInvitationByToken");
            return ApiClient.CallAsync<V1GetAccountInvitationByTokenResponseModel>(Configuration, ExceptionFactory, "V1GetAccountInvitationByToken", Method.GET, "v1/invitations/{token}",
                new Dictionary<string, object> { { "token", token } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

    }
}
