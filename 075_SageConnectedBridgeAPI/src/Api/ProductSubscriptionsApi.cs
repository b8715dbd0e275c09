// Connected-bridge REST client class ProductSubscriptionsApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.ConnectedBridge.Client;
using Sage.ConnectedBridge.Model;

namespace Sage.ConnectedBridge.Api
{
    public partial class ProductSubscriptionsApi : IApiAccessor
    {
        public ProductSubscriptionsApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<Object>> V1UpdateProductSubscriptionLicensesAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productSubscriptionId, List<RequestmodelV19Inner> body)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductSubscriptionsApi->V1UpdateProductSubscriptionLicenses");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductSubscriptionsApi->V1UpdateProductSubscriptionLicenses");
            if (productSubscriptionId == null)
                throw new ApiException(400, "Missing required parameter 'productSubscriptionId' when calling ProductSubscriptionsApi->V1UpdateProductSubscriptionLicenses");
            if (body == null)
                throw new ApiException(400, "Missing required parameter 'body' when calling ProductSubscriptionsApi->V1UpdateProductSubscriptionLicenses");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1UpdateProductSubscriptionLicenses", Method.PUT, "v1/accounts/{accountId}/product-subscriptions/{productSubscriptionId}/licences",
                new Dictionary<string, object> { { "accountId", accountId }, { "productSubscriptionId", productSubscriptionId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

    }
}
