// Organisation-service REST client class ProductInstancesApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api
{
    public partial class ProductInstancesApi : IProductInstancesApi
    {
        public ProductInstancesApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public List<InlineResponse2003> V1GetAllManagedProductInstances(Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null)
        {
            return V1GetAllManagedProductInstancesWithHttpInfo(accountId, providerId, providerType, userId, businessId, featureCode, productType, status, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse2003>> V1GetAllManagedProductInstancesWithHttpInfo(Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null)
        {
            return V1GetAllManagedProductInstancesAsyncWithHttpInfo(accountId, providerId, providerType, userId, businessId, featureCode, productType, status, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2003>> V1GetAllManagedProductInstancesAsync(Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null)
        {
            return (await V1GetAllManagedProductInstancesAsyncWithHttpInfo(accountId, providerId, providerType, userId, businessId, featureCode, productType, status, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2003>>> V1GetAllManagedProductInstancesAsyncWithHttpInfo(Guid? accountId, string providerId = null, string providerType = null, Guid? userId = null, Guid? businessId = null, string featureCode = null, string productType = null, string status = null, int? page = null, int? pageItems = null)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1GetAllManagedProductInstances");
            return ApiClient.CallAsync<List<InlineResponse2003>>(Configuration, ExceptionFactory, "V1GetAllManagedProductInstances", Method.GET, "v1/accounts/{accountId}/product-instances/managed",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> { { "providerId", providerId }, { "providerType", providerType }, { "userId", userId }, { "businessId", businessId }, { "featureCode", featureCode }, { "productType", productType }, { "status", status }, { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse2002> V1GetAllProductInstancesForAccount(Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null)
        {
            return V1GetAllProductInstancesForAccountWithHttpInfo(accountId, businessId, productLicenseId, productType, page, pageItems, includeSoftDeleted, expand).Data;
        }

        public ApiResponse<List<InlineResponse2002>> V1GetAllProductInstancesForAccountWithHttpInfo(Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null)
        {
            return V1GetAllProductInstancesForAccountAsyncWithHttpInfo(accountId, businessId, productLicenseId, productType, page, pageItems, includeSoftDeleted, expand).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2002>> V1GetAllProductInstancesForAccountAsync(Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null)
        {
            return (await V1GetAllProductInstancesForAccountAsyncWithHttpInfo(accountId, businessId, productLicenseId, productType, page, pageItems, includeSoftDeleted, expand)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2002>>> V1GetAllProductInstancesForAccountAsyncWithHttpInfo(Guid? accountId, Guid? businessId = null, Guid? productLicenseId = null, string productType = null, int? page = null, int? pageItems = null, bool? includeSoftDeleted = null, string expand = null)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1GetAllProductInstancesForAccount");
            return ApiClient.CallAsync<List<InlineResponse2002>>(Configuration, ExceptionFactory, "V1GetAllProductInstancesForAccount", Method.GET, "v1/accounts/{accountId}/product-instances",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> { { "businessId", businessId }, { "productLicenseId", productLicenseId }, { "productType", productType }, { "page", page }, { "pageItems", pageItems }, { "includeSoftDeleted", includeSoftDeleted }, { "expand", expand } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse2007> V1GetBusinessProductInstances(Guid? businessId, int? page = null, int? pageItems = null)
        {
            return V1GetBusinessProductInstancesWithHttpInfo(businessId, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse2007>> V1GetBusinessProductInstancesWithHttpInfo(Guid? businessId, int? page = null, int? pageItems = null)
        {
            return V1GetBusinessProductInstancesAsyncWithHttpInfo(businessId, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2007>> V1GetBusinessProductInstancesAsync(Guid? businessId, int? page = null, int? pageItems = null)
        {
            return (await V1GetBusinessProductInstancesAsyncWithHttpInfo(businessId, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2007>>> V1GetBusinessProductInstancesAsyncWithHttpInfo(Guid? businessId, int? page = null, int? pageItems = null)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling ProductInstancesApi->V1GetBusinessProductInstances");
            return ApiClient.CallAsync<List<InlineResponse2007>>(Configuration, ExceptionFactory, "V1GetBusinessProductInstances", Method.GET, "v1/businesses/{businessId}/product-instances",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> { { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse2007> V1GetBusinessUserProductInstances(Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null)
        {
            return V1GetBusinessUserProductInstancesWithHttpInfo(userId, businessId, product, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse2007>> V1GetBusinessUserProductInstancesWithHttpInfo(Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null)
        {
            return V1GetBusinessUserProductInstancesAsyncWithHttpInfo(userId, businessId, product, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2007>> V1GetBusinessUserProductInstancesAsync(Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null)
        {
            return (await V1GetBusinessUserProductInstancesAsyncWithHttpInfo(userId, businessId, product, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2007>>> V1GetBusinessUserProductInstancesAsyncWithHttpInfo(Guid? userId, Guid? businessId, string product = null, int? page = null, int? pageItems = null)
        {
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling ProductInstancesApi->V1GetBusinessUserProductInstances");
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling ProductInstancesApi->V1GetBusinessUserProductInstances");
            return ApiClient.CallAsync<List<InlineResponse2007>>(Configuration, ExceptionFactory, "V1GetBusinessUserProductInstances", Method.GET, "v1/businesses/{businessId}/users/{userId}/product-instances",
                new Dictionary<string, object> { { "userId", userId }, { "businessId", businessId } },
                new Dictionary<string, object> { { "product", product }, { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse20035> V1GetProductExternalFeatures(Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null)
        {
            return V1GetProductExternalFeaturesWithHttpInfo(userId, tenantId, productCode, configType, configSubType, region).Data;
        }

        public ApiResponse<List<InlineResponse20035>> V1GetProductExternalFeaturesWithHttpInfo(Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null)
        {
            return V1GetProductExternalFeaturesAsyncWithHttpInfo(userId, tenantId, productCode, configType, configSubType, region).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse20035>> V1GetProductExternalFeaturesAsync(Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null)
        {
            return (await V1GetProductExternalFeaturesAsyncWithHttpInfo(userId, tenantId, productCode, configType, configSubType, region)).Data;
        }

        public Task<ApiResponse<List<InlineResponse20035>>> V1GetProductExternalFeaturesAsyncWithHttpInfo(Guid? userId, Guid? tenantId, string productCode, string configType, string configSubType = null, string region = null)
        {
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling ProductInstancesApi->V1GetProductExternalFeatures");
            if (tenantId == null)
                throw new ApiException(400, "Missing required parameter 'tenantId' when calling ProductInstancesApi->V1GetProductExternalFeatures");
            if (productCode == null)
                throw new ApiException(400, "Missing required parameter 'productCode' when calling ProductInstancesApi->V1GetProductExternalFeatures");
            if (configType == null)
                throw new ApiException(400, "Missing required parameter 'configType' when calling ProductInstancesApi->V1GetProductExternalFeatures");
            return ApiClient.CallAsync<List<InlineResponse20035>>(Configuration, ExceptionFactory, "V1GetProductExternalFeatures", Method.GET, "v1/users/{userId}/tenants/{tenantId}/products/{productCode}/external-features/{configType}",
                new Dictionary<string, object> { { "userId", userId }, { "tenantId", tenantId }, { "productCode", productCode }, { "configType", configType } },
                new Dictionary<string, object> { { "configSubType", configSubType }, { "region", region } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse2005> V1GetProductInstanceFeatureAllowances(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null)
        {
            return V1GetProductInstanceFeatureAllowancesWithHttpInfo(accountId, productInstanceId, page, pageItems, filter, orderby).Data;
        }

        public ApiResponse<List<InlineResponse2005>> V1GetProductInstanceFeatureAllowancesWithHttpInfo(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null)
        {
            return V1GetProductInstanceFeatureAllowancesAsyncWithHttpInfo(accountId, productInstanceId, page, pageItems, filter, orderby).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2005>> V1GetProductInstanceFeatureAllowancesAsync(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null)
        {
            return (await V1GetProductInstanceFeatureAllowancesAsyncWithHttpInfo(accountId, productInstanceId, page, pageItems, filter, orderby)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2005>>> V1GetProductInstanceFeatureAllowancesAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null, string filter = null, string orderby = null)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1GetProductInstanceFeatureAllowances");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1GetProductInstanceFeatureAllowances");
            return ApiClient.CallAsync<List<InlineResponse2005>>(Configuration, ExceptionFactory, "V1GetProductInstanceFeatureAllowances", Method.GET, "v1/accounts/{accountId}/product-instances/{productInstanceId}/feature-allowances",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> { { "page", page }, { "pageItems", pageItems }, { "filter", filter }, { "orderby", orderby } },
                new Dictionary<string, string> {  },
                null);
        }

        public V1GetProductInstanceForAccountResponseModel V1GetProductInstanceForAccount(Guid? accountId, Guid? productInstanceId)
        {
            return V1GetProductInstanceForAccountWithHttpInfo(accountId, productInstanceId).Data;
        }

        public ApiResponse<V1GetProductInstanceForAccountResponseModel> V1GetProductInstanceForAccountWithHttpInfo(Guid? accountId, Guid? productInstanceId)
        {
            return V1GetProductInstanceForAccountAsyncWithHttpInfo(accountId, productInstanceId).GetAwaiter().GetResult();
        }

        public async Task<V1GetProductInstanceForAccountResponseModel> V1GetProductInstanceForAccountAsync(Guid? accountId, Guid? productInstanceId)
        {
            return (await V1GetProductInstanceForAccountAsyncWithHttpInfo(accountId, productInstanceId)).Data;
        }

        public Task<ApiResponse<V1GetProductInstanceForAccountResponseModel>> V1GetProductInstanceForAccountAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1GetProductInstanceForAccount");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1GetProductInstanceForAccount");
            return ApiClient.CallAsync<V1GetProductInstanceForAccountResponseModel>(Configuration, ExceptionFactory, "V1GetProductInstanceForAccount", Method.GET, "v1/accounts/{accountId}/product-instances/{productInstanceId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse2004> V1GetProductInstanceLicenses(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null)
        {
            return V1GetProductInstanceLicensesWithHttpInfo(accountId, productInstanceId, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse2004>> V1GetProductInstanceLicensesWithHttpInfo(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null)
        {
            return V1GetProductInstanceLicensesAsyncWithHttpInfo(accountId, productInstanceId, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2004>> V1GetProductInstanceLicensesAsync(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null)
        {
            return (await V1GetProductInstanceLicensesAsyncWithHttpInfo(accountId, productInstanceId, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2004>>> V1GetProductInstanceLicensesAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, int? page = null, int? pageItems = null)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1GetProductInstanceLicenses");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1GetProductInstanceLicenses");
            return ApiClient.CallAsync<List<InlineResponse2004>>(Configuration, ExceptionFactory, "V1GetProductInstanceLicenses", Method.GET, "v1/accounts/{accountId}/product-instances/{productInstanceId}/licenses",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> { { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public V1GetProductInstanceSettingResponseModel V1GetProductInstanceSetting(Guid? accountId, Guid? productInstanceId, string key)
        {
            return V1GetProductInstanceSettingWithHttpInfo(accountId, productInstanceId, key).Data;
        }

        public ApiResponse<V1GetProductInstanceSettingResponseModel> V1GetProductInstanceSettingWithHttpInfo(Guid? accountId, Guid? productInstanceId, string key)
        {
            return V1GetProductInstanceSettingAsyncWithHttpInfo(accountId, productInstanceId, key).GetAwaiter().GetResult();
        }

        public async Task<V1GetProductInstanceSettingResponseModel> V1GetProductInstanceSettingAsync(Guid? accountId, Guid? productInstanceId, string key)
        {
            return (await V1GetProductInstanceSettingAsyncWithHttpInfo(accountId, productInstanceId, key)).Data;
        }

        public Task<ApiResponse<V1GetProductInstanceSettingResponseModel>> V1GetProductInstanceSettingAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, string key)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1GetProductInstanceSetting");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1GetProductInstanceSetting");
            if (key == null)
                throw new ApiException(400, "Missing required parameter 'key' when calling ProductInstancesApi->V1GetProductInstanceSetting");
            return ApiClient.CallAsync<V1GetProductInstanceSettingResponseModel>(Configuration, ExceptionFactory, "V1GetProductInstanceSetting", Method.GET, "v1/accounts/{accountId}/product-instances/{productInstanceId}/settings/{key}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId }, { "key", key } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse20034> V1GetProductInstancesByUserGroupRoles(Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null)
        {
            return V1GetProductInstancesByUserGroupRolesWithHttpInfo(userId, page, pageItems, businessId).Data;
        }

        public ApiResponse<List<InlineResponse20034>> V1GetProductInstancesByUserGroupRolesWithHttpInfo(Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null)
        {
            return V1GetProductInstancesByUserGroupRolesAsyncWithHttpInfo(userId, page, pageItems, businessId).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse20034>> V1GetProductInstancesByUserGroupRolesAsync(Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null)
        {
            return (await V1GetProductInstancesByUserGroupRolesAsyncWithHttpInfo(userId, page, pageItems, businessId)).Data;
        }

        public Task<ApiResponse<List<InlineResponse20034>>> V1GetProductInstancesByUserGroupRolesAsyncWithHttpInfo(Guid? userId, int? page = null, int? pageItems = null, Guid? businessId = null)
        {
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling ProductInstancesApi->V1GetProductInstancesByUserGroupRoles");
            return ApiClient.CallAsync<List<InlineResponse20034>>(Configuration, ExceptionFactory, "V1GetProductInstancesByUserGroupRoles", Method.GET, "v1/users/{userId}/product-instances/user-group-roles",
                new Dictionary<string, object> { { "userId", userId } },
                new Dictionary<string, object> { { "page", page }, { "pageItems", pageItems }, { "businessId", businessId } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse2007> V1GetUserProductInstances(Guid? userId, int? page = null, int? pageItems = null)
        {
            return V1GetUserProductInstancesWithHttpInfo(userId, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse2007>> V1GetUserProductInstancesWithHttpInfo(Guid? userId, int? page = null, int? pageItems = null)
        {
            return V1GetUserProductInstancesAsyncWithHttpInfo(userId, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2007>> V1GetUserProductInstancesAsync(Guid? userId, int? page = null, int? pageItems = null)
        {
            return (await V1GetUserProductInstancesAsyncWithHttpInfo(userId, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2007>>> V1GetUserProductInstancesAsyncWithHttpInfo(Guid? userId, int? page = null, int? pageItems = null)
        {
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling ProductInstancesApi->V1GetUserProductInstances");
            return ApiClient.CallAsync<List<InlineResponse2007>>(Configuration, ExceptionFactory, "V1GetUserProductInstances", Method.GET, "v1/users/{userId}/product-instances",
                new Dictionary<string, object> { { "userId", userId } },
                new Dictionary<string, object> { { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

        public V1ApplyProductInstanceSettingResponseModel V1ApplyProductInstanceSetting(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null)
        {
            return V1ApplyProductInstanceSettingWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, key, body).Data;
        }

        public ApiResponse<V1ApplyProductInstanceSettingResponseModel> V1ApplyProductInstanceSettingWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null)
        {
            return V1ApplyProductInstanceSettingAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, key, body).GetAwaiter().GetResult();
        }

        public async Task<V1ApplyProductInstanceSettingResponseModel> V1ApplyProductInstanceSettingAsync(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null)
        {
            return (await V1ApplyProductInstanceSettingAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, key, body)).Data;
        }

        public Task<ApiResponse<V1ApplyProductInstanceSettingResponseModel>> V1ApplyProductInstanceSettingAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string key, V1ApplyProductInstanceSettingRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1ApplyProductInstanceSetting");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1ApplyProductInstanceSetting");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1ApplyProductInstanceSetting");
            if (key == null)
                throw new ApiException(400, "Missing required parameter 'key' when calling ProductInstancesApi->V1ApplyProductInstanceSetting");
            return ApiClient.CallAsync<V1ApplyProductInstanceSettingResponseModel>(Configuration, ExceptionFactory, "V1ApplyProductInstanceSetting", Method.PUT, "v1/accounts/{accountId}/product-instances/{productInstanceId}/settings/{key}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId }, { "key", key } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public V1CreateProductInstanceResponseModel V1CreateProductInstance(string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null)
        {
            return V1CreateProductInstanceWithHttpInfo(xIdempotencyKey, accountId, body).Data;
        }

        public ApiResponse<V1CreateProductInstanceResponseModel> V1CreateProductInstanceWithHttpInfo(string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null)
        {
            return V1CreateProductInstanceAsyncWithHttpInfo(xIdempotencyKey, accountId, body).GetAwaiter().GetResult();
        }

        public async Task<V1CreateProductInstanceResponseModel> V1CreateProductInstanceAsync(string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null)
        {
            return (await V1CreateProductInstanceAsyncWithHttpInfo(xIdempotencyKey, accountId, body)).Data;
        }

        public Task<ApiResponse<V1CreateProductInstanceResponseModel>> V1CreateProductInstanceAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, V1CreateProductInstanceRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1CreateProductInstance");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1CreateProductInstance");
            return ApiClient.CallAsync<V1CreateProductInstanceResponseModel>(Configuration, ExceptionFactory, "V1CreateProductInstance", Method.POST, "v1/accounts/{accountId}/product-instances",
                new Dictionary<string, object> { { "accountId", accountId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public void V1DeleteProductInstance(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            V1DeleteProductInstanceWithHttpInfo(accountId, productInstanceId, xIdempotencyKey);
        }

        public ApiResponse<Object> V1DeleteProductInstanceWithHttpInfo(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            return V1DeleteProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, xIdempotencyKey).GetAwaiter().GetResult();
        }

        public async Task V1DeleteProductInstanceAsync(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            await V1DeleteProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, xIdempotencyKey);
        }

        public Task<ApiResponse<Object>> V1DeleteProductInstanceAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1DeleteProductInstance");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1DeleteProductInstance");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1DeleteProductInstance");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1DeleteProductInstance", Method.DELETE, "v1/accounts/{accountId}/product-instances/{productInstanceId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public void V1LinkProductInstanceToLicense(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null)
        {
            V1LinkProductInstanceToLicenseWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, body);
        }

        public ApiResponse<Object> V1LinkProductInstanceToLicenseWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null)
        {
            return V1LinkProductInstanceToLicenseAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, body).GetAwaiter().GetResult();
        }

        public async Task V1LinkProductInstanceToLicenseAsync(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null)
        {
            await V1LinkProductInstanceToLicenseAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, body);
        }

        public Task<ApiResponse<Object>> V1LinkProductInstanceToLicenseAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1LinkProductInstanceToLicenseRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1LinkProductInstanceToLicense");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1LinkProductInstanceToLicense");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1LinkProductInstanceToLicense");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1LinkProductInstanceToLicense", Method.POST, "v1/accounts/{accountId}/product-instances/{productInstanceId}/licenses",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public V1LinkUserToProductInstanceResponseModel V1LinkUserToProductInstance(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            return V1LinkUserToProductInstanceWithHttpInfo(accountId, productInstanceId, userId, xIdempotencyKey).Data;
        }

        public ApiResponse<V1LinkUserToProductInstanceResponseModel> V1LinkUserToProductInstanceWithHttpInfo(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            return V1LinkUserToProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, userId, xIdempotencyKey).GetAwaiter().GetResult();
        }

        public async Task<V1LinkUserToProductInstanceResponseModel> V1LinkUserToProductInstanceAsync(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            return (await V1LinkUserToProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, userId, xIdempotencyKey)).Data;
        }

        public Task<ApiResponse<V1LinkUserToProductInstanceResponseModel>> V1LinkUserToProductInstanceAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1LinkUserToProductInstance");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1LinkUserToProductInstance");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling ProductInstancesApi->V1LinkUserToProductInstance");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1LinkUserToProductInstance");
            return ApiClient.CallAsync<V1LinkUserToProductInstanceResponseModel>(Configuration, ExceptionFactory, "V1LinkUserToProductInstance", Method.POST, "v1/accounts/{accountId}/product-instances/{productInstanceId}/users/{userId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public void V1RemoveProductInstanceSetting(Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey)
        {
            V1RemoveProductInstanceSettingWithHttpInfo(accountId, productInstanceId, key, xIdempotencyKey);
        }

        public ApiResponse<Object> V1RemoveProductInstanceSettingWithHttpInfo(Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey)
        {
            return V1RemoveProductInstanceSettingAsyncWithHttpInfo(accountId, productInstanceId, key, xIdempotencyKey).GetAwaiter().GetResult();
        }

        public async Task V1RemoveProductInstanceSettingAsync(Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey)
        {
            await V1RemoveProductInstanceSettingAsyncWithHttpInfo(accountId, productInstanceId, key, xIdempotencyKey);
        }

        public Task<ApiResponse<Object>> V1RemoveProductInstanceSettingAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, string key, string xIdempotencyKey)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1RemoveProductInstanceSetting");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1RemoveProductInstanceSetting");
            if (key == null)
                throw new ApiException(400, "Missing required parameter 'key' when calling ProductInstancesApi->V1RemoveProductInstanceSetting");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1RemoveProductInstanceSetting");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1RemoveProductInstanceSetting", Method.DELETE, "v1/accounts/{accountId}/product-instances/{productInstanceId}/settings/{key}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId }, { "key", key } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public void V1ToggleProductInstanceModule(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null)
        {
            V1ToggleProductInstanceModuleWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, moduleCode, body);
        }

        public ApiResponse<Object> V1ToggleProductInstanceModuleWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null)
        {
            return V1ToggleProductInstanceModuleAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, moduleCode, body).GetAwaiter().GetResult();
        }

        public async Task V1ToggleProductInstanceModuleAsync(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null)
        {
            await V1ToggleProductInstanceModuleAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, moduleCode, body);
        }

        public Task<ApiResponse<Object>> V1ToggleProductInstanceModuleAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, string moduleCode, V1ToggleProductInstanceModuleResponseModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1ToggleProductInstanceModule");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1ToggleProductInstanceModule");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1ToggleProductInstanceModule");
            if (moduleCode == null)
                throw new ApiException(400, "Missing required parameter 'moduleCode' when calling ProductInstancesApi->V1ToggleProductInstanceModule");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1ToggleProductInstanceModule", Method.PUT, "v1/accounts/{accountId}/product-instances/{productInstanceId}/modules/{moduleCode}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId }, { "moduleCode", moduleCode } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public void V1UnLinkUserFromProductInstance(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            V1UnLinkUserFromProductInstanceWithHttpInfo(accountId, productInstanceId, userId, xIdempotencyKey);
        }

        public ApiResponse<Object> V1UnLinkUserFromProductInstanceWithHttpInfo(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            return V1UnLinkUserFromProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, userId, xIdempotencyKey).GetAwaiter().GetResult();
        }

        public async Task V1UnLinkUserFromProductInstanceAsync(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            await V1UnLinkUserFromProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, userId, xIdempotencyKey);
        }

        public Task<ApiResponse<Object>> V1UnLinkUserFromProductInstanceAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, Guid? userId, string xIdempotencyKey)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1UnLinkUserFromProductInstance");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1UnLinkUserFromProductInstance");
            if (userId == null)
                throw new ApiException(400, "Missing required parameter 'userId' when calling ProductInstancesApi->V1UnLinkUserFromProductInstance");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1UnLinkUserFromProductInstance");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1UnLinkUserFromProductInstance", Method.DELETE, "v1/accounts/{accountId}/product-instances/{productInstanceId}/users/{userId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId }, { "userId", userId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public void V1UpdateProductInstance(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null)
        {
            V1UpdateProductInstanceWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, body);
        }

        public ApiResponse<Object> V1UpdateProductInstanceWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null)
        {
            return V1UpdateProductInstanceAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, body).GetAwaiter().GetResult();
        }

        public async Task V1UpdateProductInstanceAsync(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null)
        {
            await V1UpdateProductInstanceAsyncWithHttpInfo(xIdempotencyKey, accountId, productInstanceId, body);
        }

        public Task<ApiResponse<Object>> V1UpdateProductInstanceAsyncWithHttpInfo(string xIdempotencyKey, Guid? accountId, Guid? productInstanceId, V1UpdateProductInstanceRequestModel body = null)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V1UpdateProductInstance");
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V1UpdateProductInstance");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V1UpdateProductInstance");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V1UpdateProductInstance", Method.PATCH, "v1/accounts/{accountId}/product-instances/{productInstanceId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public void V2DeleteProductInstance(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            V2DeleteProductInstanceWithHttpInfo(accountId, productInstanceId, xIdempotencyKey);
        }

        public ApiResponse<Object> V2DeleteProductInstanceWithHttpInfo(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            return V2DeleteProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, xIdempotencyKey).GetAwaiter().GetResult();
        }

        public async Task V2DeleteProductInstanceAsync(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            await V2DeleteProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, xIdempotencyKey);
        }

        public Task<ApiResponse<Object>> V2DeleteProductInstanceAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, string xIdempotencyKey)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V2DeleteProductInstance");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V2DeleteProductInstance");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling ProductInstancesApi->V2DeleteProductInstance");
            return ApiClient.CallAsync<Object>(Configuration, ExceptionFactory, "V2DeleteProductInstance", Method.DELETE, "v2/accounts/{accountId}/product-instances/{productInstanceId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                null);
        }

        public V2GetProductInstanceForAccountResponseModel V2GetProductInstanceForAccount(Guid? accountId, Guid? productInstanceId, List<string> keys = null)
        {
            return V2GetProductInstanceForAccountWithHttpInfo(accountId, productInstanceId, keys).Data;
        }

        public ApiResponse<V2GetProductInstanceForAccountResponseModel> V2GetProductInstanceForAccountWithHttpInfo(Guid? accountId, Guid? productInstanceId, List<string> keys = null)
        {
            return V2GetProductInstanceForAccountAsyncWithHttpInfo(accountId, productInstanceId, keys).GetAwaiter().GetResult();
        }

        public async Task<V2GetProductInstanceForAccountResponseModel> V2GetProductInstanceForAccountAsync(Guid? accountId, Guid? productInstanceId, List<string> keys = null)
        {
            return (await V2GetProductInstanceForAccountAsyncWithHttpInfo(accountId, productInstanceId, keys)).Data;
        }

        public Task<ApiResponse<V2GetProductInstanceForAccountResponseModel>> V2GetProductInstanceForAccountAsyncWithHttpInfo(Guid? accountId, Guid? productInstanceId, List<string> keys = null)
        {
            if (accountId == null)
                throw new ApiException(400, "Missing required parameter 'accountId' when calling ProductInstancesApi->V2GetProductInstanceForAccount");
            if (productInstanceId == null)
                throw new ApiException(400, "Missing required parameter 'productInstanceId' when calling ProductInstancesApi->V2GetProductInstanceForAccount");
            return ApiClient.CallAsync<V2GetProductInstanceForAccountResponseModel>(Configuration, ExceptionFactory, "V2GetProductInstanceForAccount", Method.GET, "v2/accounts/{accountId}/product-instances/{productInstanceId}",
                new Dictionary<string, object> { { "accountId", accountId }, { "productInstanceId", productInstanceId } },
                new Dictionary<string, object> { { "keys", keys } },
                new Dictionary<string, string> {  },
                null);
        }

        public List<InlineResponse2008> GetBusinessProductInstancesV2(Guid? businessId, int? page = null, int? pageItems = null)
        {
            return GetBusinessProductInstancesV2WithHttpInfo(businessId, page, pageItems).Data;
        }

        public ApiResponse<List<InlineResponse2008>> GetBusinessProductInstancesV2WithHttpInfo(Guid? businessId, int? page = null, int? pageItems = null)
        {
            return GetBusinessProductInstancesV2AsyncWithHttpInfo(businessId, page, pageItems).GetAwaiter().GetResult();
        }

        public async Task<List<InlineResponse2008>> GetBusinessProductInstancesV2Async(Guid? businessId, int? page = null, int? pageItems = null)
        {
            return (await GetBusinessProductInstancesV2AsyncWithHttpInfo(businessId, page, pageItems)).Data;
        }

        public Task<ApiResponse<List<InlineResponse2008>>> GetBusinessProductInstancesV2AsyncWithHttpInfo(Guid? businessId, int? page = null, int? pageItems = null)
        {
            if (businessId == null)
                throw new ApiException(400, "Missing required parameter 'businessId' when calling ProductInstancesApi->GetBusinessProductInstancesV2");
            return ApiClient.CallAsync<List<InlineResponse2008>>(Configuration, ExceptionFactory, "GetBusinessProductInstancesV2", Method.GET, "v2/businesses/{businessId}/product-instances",
                new Dictionary<string, object> { { "businessId", businessId } },
                new Dictionary<string, object> { { "page", page }, { "pageItems", pageItems } },
                new Dictionary<string, string> {  },
                null);
        }

    }
}
