// Organisation-service REST client class BusinessAddressesApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    public partial class BusinessAddressesApi : IApiAccessor
    {
        public BusinessAddressesApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<V1AddBusinessAddressesResponseModel>> V1AddBusinessAddressesAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1AddBusinessAddressesRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessAddressesApi->V1AddBusinessAddresses");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessAddressesApi->V1AddBusinessAddresses");
            return ApiClient.CallAsync<V1AddBusinessAddressesResponseModel>(Configuration, ExceptionFactory, "V1AddBusinessAddresses", Method.POST, "v1/businesses/{businessId}/addresses",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<List<InlineResponse20025>>> V1GetBusinessAddressesAsyncWithHttpInfo(Guid? businessId)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessAddressesApi->V1GetBusinessAddresses");
            return ApiClient.CallAsync<List<InlineResponse20025>>(Configuration, ExceptionFactory, "V1GetBusinessAddresses", Method.GET, "v1/businesses/{businessId}/addresses",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<Object>> V1UpdateBusinessAddressAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, Guid? businessAddressId, V1UpdateBusinessAddressRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessAddressesApi->V1UpdateBusinessAddress");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessAddressesApi->V1UpdateBusinessAddress");
            if (businessAddressId == null)
                throw new ApiException(400, "Missing required parameter 'businessAddressId' when calling BusinessAddressesApi->V1UpdateBusinessAddress");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1UpdateBusinessAddress", Method.PATCH, "v1/businesses/{businessId}/addresses/{businessAddressId}",
                new Dictionary<string, object> { { "businessId", businessId }, { "businessAddressId", businessAddressId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<Object>> V1DeleteBusinessAddressAsyncWithHttpInfo(Guid? businessId, Guid? businessAddressId, string xIdempotencyKey)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessAddressesApi->V1DeleteBusinessAddress");
            if (businessAddressId == null)
                throw new ApiException(400, "Missing required parameter 'businessAddressId' when calling BusinessAddressesApi->V1DeleteBusinessAddress");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessAddressesApi->V1DeleteBusinessAddress");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1DeleteBusinessAddress", Method.DELETE, "v1/businesses/{businessId}/addresses/{businessAddressId}",
                new Dictionary<string, object> { { "businessId", businessId }, { "businessAddressId", businessAddressId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

    }
}
