// Organisation-service REST client class BusinessesApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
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

        public Task<ApiResponse<V1GetBusinessByIdResponseModel>> V1GetBusinessByIdAsyncWithHttpInfo(Guid? businessId)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1GetBusinessById");
            return ApiClient.CallAsync<V1GetBusinessByIdResponseModel>(Configuration, ExceptionFactory, "V1GetBusinessById", Method.GET, "v1/businesses/{businessId}",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<V1GetBusinessInformationResponseModel>> V1GetBusinessInformationAsyncWithHttpInfo(Guid? businessId)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1GetBusinessInformation");
            return ApiClient.CallAsync<V1GetBusinessInformationResponseModel>(Configuration, ExceptionFactory, "V1GetBusinessInformation", Method.GET, "v1/businesses/{businessId}/information",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<V1GetBusinessByExternalIdAndSource>> V1GetBusinessByExternalIdAndSourceAsyncWithHttpInfo(string externalSource, string externalId)
        {
            if (externalSource == null)
                throw new ApiException(400, "Missing required parameter 'externalSource' when calling BusinessesApi->V1GetBusinessByExternalIdAndSource");
            if (externalId == null)
                throw new ApiException(400, "Missing required parameter 'externalId' when calling BusinessesApi->V1GetBusinessByExternalIdAndSource");
            return ApiClient.CallAsync<V1GetBusinessByExternalIdAndSource>(Configuration, ExceptionFactory, "V1GetBusinessByExternalIdAndSource", Method.GET, "v1/businesses/external/{externalSource}/{externalId}",
                new Dictionary<string, object> { { "externalSource", externalSource }, { "externalId", externalId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<Object>> V1UpdateBusinessAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, V1UpdateBusinessRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessesApi->V1UpdateBusiness");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1UpdateBusiness");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1UpdateBusiness", Method.PATCH, "v1/businesses/{businessId}",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<List<InlineResponse20020>>> V1GetBusinessRelationshipsAsyncWithHttpInfo(Guid? businessId, string relationshipType = null, Guid? relatedBusinessId = null)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1GetBusinessRelationships");
            return ApiClient.CallAsync<List<InlineResponse20020>>(Configuration, ExceptionFactory, "V1GetBusinessRelationships", Method.GET, "v1/businesses/{businessId}/relationships",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> { { "relationshipType", relationshipType }, { "relatedBusinessId", relatedBusinessId } },
                new Dictionary<string, string> {  },
                null);
        }

        public Task<ApiResponse<Object>> V1UnlinkUserFromBusinessAsyncWithHttpInfo(Guid? businessId, Guid? userId, string xIdempotencyKey)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessesApi->V1UnlinkUserFromBusiness");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling BusinessesApi->V1UnlinkUserFromBusiness");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessesApi->V1UnlinkUserFromBusiness");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1UnlinkUserFromBusiness", Method.DELETE, "v1/businesses/{businessId}/users/{userId}",
                new Dictionary<string, object> { { "businessId", businessId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

    }
}
