using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.Extraction.Client;
using Sage.Extraction.Model;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Client management of the extraction service: create a company, move it under a parent, upsert its businesses (vendors), its email-in addresses and settings.
    /// Each operation is one HTTP call on Configuration.BasePath (route in its WithHttpInfo form);
    /// a status of 400 or more, or no answer, throws ApiException.
    /// </summary>
    public class ClientManagementApi : IClientManagementApi
    {
        public ClientManagementApi(Configuration configuration = null)
        {
            Configuration = configuration ?? Configuration.Default;
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public string GetBasePath()
        {
            return Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        public GetEmailAddressesResponse CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGet(object customerUniqueId)
        {
            return CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetWithHttpInfo(customerUniqueId).Data;
        }

        public ApiResponse<GetEmailAddressesResponse> CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetWithHttpInfo(object customerUniqueId)
        {
            return Answer<GetEmailAddressesResponse>("CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGet", Configuration.ApiClient.CallApi("/v1/company/{customer_unique_id}/email-addresses", Method.GET, Segment("customer_unique_id", customerUniqueId, "CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGet"), null));
        }

        public async Task<GetEmailAddressesResponse> CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetAsync(object customerUniqueId)
        {
            return (await CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetAsyncWithHttpInfo(customerUniqueId)).Data;
        }

        public async Task<ApiResponse<GetEmailAddressesResponse>> CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetAsyncWithHttpInfo(object customerUniqueId)
        {
            return Answer<GetEmailAddressesResponse>("CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGet", await Configuration.ApiClient.CallApiAsync("/v1/company/{customer_unique_id}/email-addresses", Method.GET, Segment("customer_unique_id", customerUniqueId, "CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGet"), null));
        }

        public Object CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPost(EmailSettingsRequest body, object customerUniqueId)
        {
            return CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostWithHttpInfo(body, customerUniqueId).Data;
        }

        public ApiResponse<Object> CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostWithHttpInfo(EmailSettingsRequest body, object customerUniqueId)
        {
            return Answer<Object>("CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPost", Configuration.ApiClient.CallApi("/v1/company/{customer_unique_id}/email-settings", Method.POST, Segment("customer_unique_id", customerUniqueId, "CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPost"), body));
        }

        public async Task<Object> CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostAsync(EmailSettingsRequest body, object customerUniqueId)
        {
            return (await CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostAsyncWithHttpInfo(body, customerUniqueId)).Data;
        }

        public async Task<ApiResponse<Object>> CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostAsyncWithHttpInfo(EmailSettingsRequest body, object customerUniqueId)
        {
            return Answer<Object>("CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPost", await Configuration.ApiClient.CallApiAsync("/v1/company/{customer_unique_id}/email-settings", Method.POST, Segment("customer_unique_id", customerUniqueId, "CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPost"), body));
        }

        public void CompanyUpdateParentEndpointV2CompanyUpdatePatch(CompanyUpdateParentRequest body)
        {
            CompanyUpdateParentEndpointV2CompanyUpdatePatchWithHttpInfo(body);
        }

        public ApiResponse<Object> CompanyUpdateParentEndpointV2CompanyUpdatePatchWithHttpInfo(CompanyUpdateParentRequest body)
        {
            return Answer<Object>("CompanyUpdateParentEndpointV2CompanyUpdatePatch", Configuration.ApiClient.CallApi("/v2/company/update", Method.PATCH, null, body));
        }

        public async Task CompanyUpdateParentEndpointV2CompanyUpdatePatchAsync(CompanyUpdateParentRequest body)
        {
            await CompanyUpdateParentEndpointV2CompanyUpdatePatchAsyncWithHttpInfo(body);
        }

        public async Task<ApiResponse<Object>> CompanyUpdateParentEndpointV2CompanyUpdatePatchAsyncWithHttpInfo(CompanyUpdateParentRequest body)
        {
            return Answer<Object>("CompanyUpdateParentEndpointV2CompanyUpdatePatch", await Configuration.ApiClient.CallApiAsync("/v2/company/update", Method.PATCH, null, body));
        }

        public CompanyCreateResponse CreateCompanyEndpointV1CompanyCreatePost(CompanyCreateRequest body)
        {
            return CreateCompanyEndpointV1CompanyCreatePostWithHttpInfo(body).Data;
        }

        public ApiResponse<CompanyCreateResponse> CreateCompanyEndpointV1CompanyCreatePostWithHttpInfo(CompanyCreateRequest body)
        {
            return Answer<CompanyCreateResponse>("CreateCompanyEndpointV1CompanyCreatePost", Configuration.ApiClient.CallApi("/v1/company/create", Method.POST, null, body));
        }

        public async Task<CompanyCreateResponse> CreateCompanyEndpointV1CompanyCreatePostAsync(CompanyCreateRequest body)
        {
            return (await CreateCompanyEndpointV1CompanyCreatePostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<CompanyCreateResponse>> CreateCompanyEndpointV1CompanyCreatePostAsyncWithHttpInfo(CompanyCreateRequest body)
        {
            return Answer<CompanyCreateResponse>("CreateCompanyEndpointV1CompanyCreatePost", await Configuration.ApiClient.CallApiAsync("/v1/company/create", Method.POST, null, body));
        }

        public CompanyCreateResponse CreateCompanyEndpointV2CompanyCreatePost(CompanyCreateRequest body)
        {
            return CreateCompanyEndpointV2CompanyCreatePostWithHttpInfo(body).Data;
        }

        public ApiResponse<CompanyCreateResponse> CreateCompanyEndpointV2CompanyCreatePostWithHttpInfo(CompanyCreateRequest body)
        {
            return Answer<CompanyCreateResponse>("CreateCompanyEndpointV2CompanyCreatePost", Configuration.ApiClient.CallApi("/v2/company/create", Method.POST, null, body));
        }

        public async Task<CompanyCreateResponse> CreateCompanyEndpointV2CompanyCreatePostAsync(CompanyCreateRequest body)
        {
            return (await CreateCompanyEndpointV2CompanyCreatePostAsyncWithHttpInfo(body)).Data;
        }

        public async Task<ApiResponse<CompanyCreateResponse>> CreateCompanyEndpointV2CompanyCreatePostAsyncWithHttpInfo(CompanyCreateRequest body)
        {
            return Answer<CompanyCreateResponse>("CreateCompanyEndpointV2CompanyCreatePost", await Configuration.ApiClient.CallApiAsync("/v2/company/create", Method.POST, null, body));
        }

        public BaseDataSyncResponse DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPost(BusinessUpsertRequest body, object customerUniqueId)
        {
            return DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostWithHttpInfo(body, customerUniqueId).Data;
        }

        public ApiResponse<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId)
        {
            return Answer<BaseDataSyncResponse>("DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPost", Configuration.ApiClient.CallApi("/v1/data-sync/{customer_unique_id}/business/upsert", Method.POST, Segment("customer_unique_id", customerUniqueId, "DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPost"), body));
        }

        public async Task<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostAsync(BusinessUpsertRequest body, object customerUniqueId)
        {
            return (await DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostAsyncWithHttpInfo(body, customerUniqueId)).Data;
        }

        public async Task<ApiResponse<BaseDataSyncResponse>> DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostAsyncWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId)
        {
            return Answer<BaseDataSyncResponse>("DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPost", await Configuration.ApiClient.CallApiAsync("/v1/data-sync/{customer_unique_id}/business/upsert", Method.POST, Segment("customer_unique_id", customerUniqueId, "DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPost"), body));
        }

        public BaseDataSyncResponse DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPost(BusinessUpsertRequest body, object customerUniqueId)
        {
            return DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostWithHttpInfo(body, customerUniqueId).Data;
        }

        public ApiResponse<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId)
        {
            return Answer<BaseDataSyncResponse>("DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPost", Configuration.ApiClient.CallApi("/v2/data-sync/{customer_unique_id}/business/upsert", Method.POST, Segment("customer_unique_id", customerUniqueId, "DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPost"), body));
        }

        public async Task<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostAsync(BusinessUpsertRequest body, object customerUniqueId)
        {
            return (await DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostAsyncWithHttpInfo(body, customerUniqueId)).Data;
        }

        public async Task<ApiResponse<BaseDataSyncResponse>> DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostAsyncWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId)
        {
            return Answer<BaseDataSyncResponse>("DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPost", await Configuration.ApiClient.CallApiAsync("/v2/data-sync/{customer_unique_id}/business/upsert", Method.POST, Segment("customer_unique_id", customerUniqueId, "DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPost"), body));
        }

        public void InsertSage50ClientDataV1CompanyInsertSage50ClientDataPost(InsertSage50ClientDataRequest body)
        {
            InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostWithHttpInfo(body);
        }

        public ApiResponse<Object> InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostWithHttpInfo(InsertSage50ClientDataRequest body)
        {
            return Answer<Object>("InsertSage50ClientDataV1CompanyInsertSage50ClientDataPost", Configuration.ApiClient.CallApi("/v1/company/insert-client-data", Method.POST, null, body));
        }

        public async Task InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostAsync(InsertSage50ClientDataRequest body)
        {
            await InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostAsyncWithHttpInfo(body);
        }

        public async Task<ApiResponse<Object>> InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostAsyncWithHttpInfo(InsertSage50ClientDataRequest body)
        {
            return Answer<Object>("InsertSage50ClientDataV1CompanyInsertSage50ClientDataPost", await Configuration.ApiClient.CallApiAsync("/v1/company/insert-client-data", Method.POST, null, body));
        }

        private static Dictionary<string, string> Segment(string name, object value, string methodName)
        {
            if (value == null)
                throw new ApiException(400, "Missing required parameter '" + name + "' when calling ClientManagementApi->" + methodName);
            return new Dictionary<string, string> { { name, ApiClient.ParameterToString(value) } };
        }

        private ApiResponse<T> Answer<T>(string methodName, IRestResponse response)
        {
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory(methodName, response);
                if (exception != null) throw exception;
            }
            return new ApiResponse<T>((int)response.StatusCode, ApiClient.Headers(response),
                (T)Configuration.ApiClient.Deserialize(response, typeof(T)));
        }
    }
}
