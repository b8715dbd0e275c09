// Organisation-service REST client class AccountsApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    public partial class AccountsApi : IApiAccessor
    {
        public AccountsApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<List<InlineResponse20014>>> V1GetAccountUserRolesAsyncWithHttpInfo(Guid? accountId, Guid? userId)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling AccountsApi->V1GetAccountUserRoles");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling AccountsApi->V1GetAccountUserRoles");
            return ApiClient.CallAsync<List<InlineResponse20014>>(Configuration, ExceptionFactory, "V1GetAccountUserRoles", Method.GET, "v1/accounts/{accountId}/users/{userId}/roles",
                new Dictionary<string, object> { { "accountId", accountId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<Object>> V1UpdateAccountUserAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? userId, V1UpdateAccountUserRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountsApi->V1UpdateAccountUser");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling AccountsApi->V1UpdateAccountUser");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling AccountsApi->V1UpdateAccountUser");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1UpdateAccountUser", Method.PATCH, "v1/accounts/{accountId}/users/{userId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<V1GetAccountByOwnerEmailResponseModel>> V1GetAccountByOwnerEmailAsyncWithHttpInfo(string email, string platform = null, bool? includeSoftDeleted = null, bool? onlyGMOOwners = null)
        {
            if (email == null)
                throw new ApiException(400, "Missing required parameter 'email' when calling AccountsApi->V1GetAccountByOwnerEmail");
            return ApiClient.CallAsync<V1GetAccountByOwnerEmailResponseModel>(Configuration, ExceptionFactory, "V1GetAccountByOwnerEmail", Method.GET, "v1/accounts/owner",
                new Dictionary<string, object> {  },
                new Dictionary<string, object> { { "email", email }, { "platform", platform }, { "includeSoftDeleted", includeSoftDeleted }, { "onlyGMOOwners", onlyGMOOwners } },
                new Dictionary<string, string> {  },
                null);
        }

    }
}
