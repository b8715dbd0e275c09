// Organisation-service REST client class ProductSubscriptionsApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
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

        public Task<ApiResponse<List<InlineResponse20012>>> V1GetProductSubscriptionsAsyncWithHttpInfo(Guid? accountId)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductSubscriptionsApi->V1GetProductSubscriptions");
            return ApiClient.CallAsync<List<InlineResponse20012>>(Configuration, ExceptionFactory, "V1GetProductSubscriptions", Method.GET, "v1/accounts/{accountId}/product-subscriptions",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<V1GetProductSubscriptionByIdResponseModel>> V1GetProductSubscriptionByIdAsyncWithHttpInfo(Guid? accountId, Guid? productSubscriptionId)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductSubscriptionsApi->V1GetProductSubscriptionById");
            if (productSubscriptionId == null)
                throw new ApiException(400, "Missing required parameter 'productSubscriptionId' when calling ProductSubscriptionsApi->V1GetProductSubscriptionById");
            return ApiClient.CallAsync<V1GetProductSubscriptionByIdResponseModel>(Configuration, ExceptionFactory, "V1GetProductSubscriptionById", Method.GET, "v1/accounts/{accountId}/product-subscriptions/{productSubscriptionId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productSubscriptionId", productSubscriptionId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

    }
}
