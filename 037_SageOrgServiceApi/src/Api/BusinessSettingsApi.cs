// Organisation-service REST client class BusinessSettingsApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    public partial class BusinessSettingsApi : IBusinessSettingsApi
    {
        public BusinessSettingsApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public V1ApplyBusinessSettingResponseModel V1ApplyBusinessSetting(string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null)
        {
            return V1ApplyBusinessSettingWithHttpInfo(xIdempotencyKey, businessId, key, body).Data;
        }

        public ApiResponse<V1ApplyBusinessSettingResponseModel> V1ApplyBusinessSettingWithHttpInfo(string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null)
        {
            return V1ApplyBusinessSettingAsyncWithHttpInfo(xIdempotencyKey, businessId, key, body).GetAwaiter().GetResult();
        }

        public async Task<V1ApplyBusinessSettingResponseModel> V1ApplyBusinessSettingAsync(string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null)
        {
            return (await V1ApplyBusinessSettingAsyncWithHttpInfo(xIdempotencyKey, businessId, key, body)).Data;
        }

        public Task<ApiResponse<V1ApplyBusinessSettingResponseModel>> V1ApplyBusinessSettingAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessSettingsApi->V1ApplyBusinessSetting");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessSettingsApi->V1ApplyBusinessSetting");
            if (key == null)
                throw new ApiException(400, "Missing required parameter 'key' when calling BusinessSettingsApi->V1ApplyBusinessSetting");
            return ApiClient.CallAsync<V1ApplyBusinessSettingResponseModel>(Configuration, ExceptionFactory, "V1ApplyBusinessSetting", Method.PUT, "v1/businesses/{businessId}/settings/{key}",
                new Dictionary<string, object> { { "businessId", businessId }, { "key", key } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public V1GetBusinessSettingResponseModel V1GetBusinessSetting(Guid? businessId, string key)
        {
            return V1GetBusinessSettingWithHttpInfo(businessId, key).Data;
        }

        public ApiResponse<V1GetBusinessSettingResponseModel> V1GetBusinessSettingWithHttpInfo(Guid? businessId, string key)
        {
            return V1GetBusinessSettingAsyncWithHttpInfo(businessId, key).GetAwaiter().GetResult();
        }

        public async Task<V1GetBusinessSettingResponseModel> V1GetBusinessSettingAsync(Guid? businessId, string key)
        {
            return (await V1GetBusinessSettingAsyncWithHttpInfo(businessId, key)).Data;
        }

        public Task<ApiResponse<V1GetBusinessSettingResponseModel>> V1GetBusinessSettingAsyncWithHttpInfo(Guid? businessId, string key)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessSettingsApi->V1GetBusinessSetting");
            if (key == null)
                throw new ApiException(400, "Missing required parameter 'key' when calling BusinessSettingsApi->V1GetBusinessSetting");
            return ApiClient.CallAsync<V1GetBusinessSettingResponseModel>(Configuration, ExceptionFactory, "V1GetBusinessSetting", Method.GET, "v1/businesses/{businessId}/settings/{key}",
                new Dictionary<string, object> { { "businessId", businessId }, { "key", key } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse20027> V1GetBusinessSettings(Guid? businessId)
        {
            return V1GetBusinessSettingsWithHttpInfo(businessId).Data;
        }

        public ApiResponse<List<InlineResponse20027>> V1GetBusinessSettingsWithHttpInfo(Guid? businessId)
        {
            return V1GetBusinessSettingsAsyncWithHttpInfo(businessId).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse20027>> V1GetBusinessSettingsAsync(Guid? businessId)
        {
            return (await V1GetBusinessSettingsAsyncWithHttpInfo(businessId)).Data;
        }

        public Task<ApiResponse<List<InlineResponse20027>>> V1GetBusinessSettingsAsyncWithHttpInfo(Guid? businessId)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessSettingsApi->V1GetBusinessSettings");
            return ApiClient.CallAsync<List<InlineResponse20027>>(Configuration, ExceptionFactory, "V1GetBusinessSettings", Method.GET, "v1/businesses/{businessId}/settings",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public void V1RemoveBusinessSetting(Guid? businessId, string key, string xIdempotencyKey)
        {
            V1RemoveBusinessSettingWithHttpInfo(businessId, key, xIdempotencyKey);
        }

        public ApiResponse<Object> V1RemoveBusinessSettingWithHttpInfo(Guid? businessId, string key, string xIdempotencyKey)
        {
            return V1RemoveBusinessSettingAsyncWithHttpInfo(businessId, key, xIdempotencyKey).GetAwaiter().GetResult();
        }

        public async Task V1RemoveBusinessSettingAsync(Guid? businessId, string key, string xIdempotencyKey)
        {
            await V1RemoveBusinessSettingAsyncWithHttpInfo(businessId, key, xIdempotencyKey);
        }

        public Task<ApiResponse<Object>> V1RemoveBusinessSettingAsyncWithHttpInfo(Guid? businessId, string key, string xIdempotencyKey)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling BusinessSettingsApi->V1RemoveBusinessSetting");
            if (key == null)
                throw new ApiException(400, "Missing required parameter 'key' when calling BusinessSettingsApi->V1RemoveBusinessSetting");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling BusinessSettingsApi->V1RemoveBusinessSetting");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1RemoveBusinessSetting", Method.DELETE, "v1/businesses/{businessId}/settings/{key}",
                new Dictionary<string, object> { { "businessId", businessId }, { "key", key } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

    }
}
