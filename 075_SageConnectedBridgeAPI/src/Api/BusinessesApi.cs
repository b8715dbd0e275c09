// Connected-bridge REST client class BusinessesApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.ConnectedBridge.Client;
using Sage.ConnectedBridge.Model;

namespace Sage.ConnectedBridge.Api
{
    public partial class BusinessesApi : IApiAccessor
    {
        public BusinessesApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<Object>> V1BusinessesUnlinkUserAsyncWithHttpInfo(string businessId, string userId, string xIdempotencyKey)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1BusinessesUnlinkUser");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling BusinessesApi->V1BusinessesUnlinkUser");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessesApi->V1BusinessesUnlinkUser");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1BusinessesUnlinkUser", Method.DELETE, "v1/businesses/{businessId}/users/{userId}",
                new Dictionary<string, object> { { "businessId", businessId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public Task<ApiResponse<Object>> V1BusinessesUpdateAsyncWithHttpInfo(string businessId, RequestModel3 body, string xIdempotencyKey)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1BusinessesUpdate");
            if (body == null)
                throw new ApiException(400, "Missing required parameter 'body' when calling BusinessesApi->V1BusinessesUpdate");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessesApi->V1BusinessesUpdate");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1BusinessesUpdate", Method.PATCH, "v1/businesses/{businessId}",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<Object>> V1BusinessesUpdateUserAsyncWithHttpInfo(string businessId, string userId, RequestModel1 body, string xIdempotencyKey)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1BusinessesUpdateUser");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling BusinessesApi->V1BusinessesUpdateUser");
            if (body == null)
                throw new ApiException(400, "Missing required parameter 'body' when calling BusinessesApi->V1BusinessesUpdateUser");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessesApi->V1BusinessesUpdateUser");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1BusinessesUpdateUser", Method.PATCH, "v1/businesses/{businessId}/users/{userId}",
                new Dictionary<string, object> { { "businessId", businessId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

    }
}
