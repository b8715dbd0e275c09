// Connected-bridge REST client class ProductInstancesApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.ConnectedBridge.Client;
using Sage.ConnectedBridge.Model;

namespace Sage.ConnectedBridge.Api
{
    public partial class ProductInstancesApi : IApiAccessor
    {
        public ProductInstancesApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<Object>> V1ProductInstanceUnlinkUserAsyncWithHttpInfo(string accountId, string productInstanceId, string userId, string xIdempotencyKey)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1ProductInstanceUnlinkUser");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1ProductInstanceUnlinkUser");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling ProductInstancesApi->V1ProductInstanceUnlinkUser");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1ProductInstanceUnlinkUser");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1ProductInstanceUnlinkUser", Method.DELETE, "v1/accounts/{accountId}/product-instances/{productInstanceId}/users/{userId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public Task<ApiResponse<Object>> V1ProductInstanceUnlinkBusinessAsyncWithHttpInfo(string productInstanceId, string businessId, string xIdempotencyKey)
        {
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1ProductInstanceUnlinkBusiness");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling ProductInstancesApi->V1ProductInstanceUnlinkBusiness");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1ProductInstanceUnlinkBusiness");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1ProductInstanceUnlinkBusiness", Method.DELETE, "v1/product-instances/{productInstanceId}/businesses/{businessId}",
                new Dictionary<string, object> { { "productInstanceId", productInstanceId }, { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

    }
}
