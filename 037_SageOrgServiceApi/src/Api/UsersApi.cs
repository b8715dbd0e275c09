// Organisation-service REST client class UsersApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    public partial class UsersApi : IApiAccessor
    {
        public UsersApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<List<InlineResponse20030>>> V1GetAccountUsersAsyncWithHttpInfo(Guid? accountId)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling UsersApi->V1GetAccountUsers");
            return ApiClient.CallAsync<List<InlineResponse20030>>(Configuration, ExceptionFactory, "V1GetAccountUsers", Method.GET, "v1/accounts/{accountId}/users",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<V2GetUserByIdResponseModel>> V2GetUserByIdAsyncWithHttpInfo(Guid? userId)
        {
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling UsersApi->V2GetUserById");
            return ApiClient.CallAsync<V2GetUserByIdResponseModel>(Configuration, ExceptionFactory, "V2GetUserById", Method.GET, "v2/users/{userId}",
                new Dictionary<string, object> { { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<List<InlineResponse20032>>> V1GetBusinessUsersAsyncWithHttpInfo(Guid? businessId, int? page = null, int? pageItems = null)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling UsersApi->V1GetBusinessUsers");
            return ApiClient.CallAsync<List<InlineResponse20032>>(Configuration, ExceptionFactory, "V1GetBusinessUsers", Method.GET, "v1/businesses/{businessId}/users",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> { { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<Object>> V1ChangeUserEmailAsyncWithHttpInfo(string xIdempotencyKey, Guid? userId, string email)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling UsersApi->V1ChangeUserEmail");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling UsersApi->V1ChangeUserEmail");
            if (email == null)
                throw new ApiException(400, "Missing required parameter 'email' when calling UsersApi->V1ChangeUserEmail");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1ChangeUserEmail", Method.PUT, "v1/users/{userId}/email",
                new Dictionary<string, object> { { "userId", userId } },
                new Dictionary<string, object> { { "email", email } },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public Task<ApiResponse<V1RecordUserLoginByJWTResponseModel>> V1RecordUserLoginByJWTAsyncWithHttpInfo(string xIdempotencyKey, V1RecordUserLoginByJWTRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling UsersApi->V1RecordUserLoginByJWT");
            return ApiClient.CallAsync<V1RecordUserLoginByJWTResponseModel>(Configuration, ExceptionFactory, "V1RecordUserLoginByJWT", Method.POST, "v1/users/me/logins",
                new Dictionary<string, object> {  },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

    }
}
