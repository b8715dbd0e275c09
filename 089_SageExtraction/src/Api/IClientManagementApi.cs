using System;
using System.Threading.Tasks;
using RestSharp;
using Sage.Extraction.Client;
using Sage.Extraction.Model;

namespace Sage.Extraction.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IClientManagementApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Extract Email Addresses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>GetEmailAddressesResponse</returns>
        GetEmailAddressesResponse CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGet(object customerUniqueId);

        /// <summary>
        /// Extract Email Addresses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>ApiResponse of GetEmailAddressesResponse</returns>
        ApiResponse<GetEmailAddressesResponse> CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetWithHttpInfo(object customerUniqueId);
        /// <summary>
        /// Update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Object</returns>
        Object CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPost(EmailSettingsRequest body, object customerUniqueId);

        /// <summary>
        /// Update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostWithHttpInfo(EmailSettingsRequest body, object customerUniqueId);
        /// <summary>
        /// Update Parent endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns></returns>
        void CompanyUpdateParentEndpointV2CompanyUpdatePatch(CompanyUpdateParentRequest body);

        /// <summary>
        /// Update Parent endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> CompanyUpdateParentEndpointV2CompanyUpdatePatchWithHttpInfo(CompanyUpdateParentRequest body);
        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>CompanyCreateResponse</returns>
        CompanyCreateResponse CreateCompanyEndpointV1CompanyCreatePost(CompanyCreateRequest body);

        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of CompanyCreateResponse</returns>
        ApiResponse<CompanyCreateResponse> CreateCompanyEndpointV1CompanyCreatePostWithHttpInfo(CompanyCreateRequest body);
        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>CompanyCreateResponse</returns>
        CompanyCreateResponse CreateCompanyEndpointV2CompanyCreatePost(CompanyCreateRequest body);

        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of CompanyCreateResponse</returns>
        ApiResponse<CompanyCreateResponse> CreateCompanyEndpointV2CompanyCreatePostWithHttpInfo(CompanyCreateRequest body);
        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>BaseDataSyncResponse</returns>
        BaseDataSyncResponse DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPost(BusinessUpsertRequest body, object customerUniqueId);

        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>ApiResponse of BaseDataSyncResponse</returns>
        ApiResponse<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId);
        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>BaseDataSyncResponse</returns>
        BaseDataSyncResponse DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPost(BusinessUpsertRequest body, object customerUniqueId);

        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>ApiResponse of BaseDataSyncResponse</returns>
        ApiResponse<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId);
        /// <summary>
        /// Insert Privolia client data endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns></returns>
        void InsertSage50ClientDataV1CompanyInsertSage50ClientDataPost(InsertSage50ClientDataRequest body);

        /// <summary>
        /// Insert Privolia client data endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostWithHttpInfo(InsertSage50ClientDataRequest body);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Extract Email Addresses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of GetEmailAddressesResponse</returns>
        System.Threading.Tasks.Task<GetEmailAddressesResponse> CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetAsync(object customerUniqueId);

        /// <summary>
        /// Extract Email Addresses
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of ApiResponse (GetEmailAddressesResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetEmailAddressesResponse>> CompanyGetEmailAddressesV1CompanyCustomerUniqueIdEmailAddressesGetAsyncWithHttpInfo(object customerUniqueId);
        /// <summary>
        /// Update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostAsync(EmailSettingsRequest body, object customerUniqueId);

        /// <summary>
        /// Update email settings
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> CompanyPostEmailSettingsV1CompanyCustomerUniqueIdEmailSettingsPostAsyncWithHttpInfo(EmailSettingsRequest body, object customerUniqueId);
        /// <summary>
        /// Update Parent endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task CompanyUpdateParentEndpointV2CompanyUpdatePatchAsync(CompanyUpdateParentRequest body);

        /// <summary>
        /// Update Parent endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> CompanyUpdateParentEndpointV2CompanyUpdatePatchAsyncWithHttpInfo(CompanyUpdateParentRequest body);
        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of CompanyCreateResponse</returns>
        System.Threading.Tasks.Task<CompanyCreateResponse> CreateCompanyEndpointV1CompanyCreatePostAsync(CompanyCreateRequest body);

        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (CompanyCreateResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<CompanyCreateResponse>> CreateCompanyEndpointV1CompanyCreatePostAsyncWithHttpInfo(CompanyCreateRequest body);
        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of CompanyCreateResponse</returns>
        System.Threading.Tasks.Task<CompanyCreateResponse> CreateCompanyEndpointV2CompanyCreatePostAsync(CompanyCreateRequest body);

        /// <summary>
        /// Create Company Endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (CompanyCreateResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<CompanyCreateResponse>> CreateCompanyEndpointV2CompanyCreatePostAsyncWithHttpInfo(CompanyCreateRequest body);
        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of BaseDataSyncResponse</returns>
        System.Threading.Tasks.Task<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostAsync(BusinessUpsertRequest body, object customerUniqueId);

        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of ApiResponse (BaseDataSyncResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseDataSyncResponse>> DatasyncBusinessUpsertEndpointV1DataSyncCustomerUniqueIdBusinessUpsertPostAsyncWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId);
        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of BaseDataSyncResponse</returns>
        System.Threading.Tasks.Task<BaseDataSyncResponse> DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostAsync(BusinessUpsertRequest body, object customerUniqueId);

        /// <summary>
        /// Datasync Create
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="customerUniqueId">client unique identifier</param>
        /// <returns>Task of ApiResponse (BaseDataSyncResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<BaseDataSyncResponse>> DatasyncBusinessUpsertEndpointV2DataSyncCustomerUniqueIdBusinessUpsertPostAsyncWithHttpInfo(BusinessUpsertRequest body, object customerUniqueId);
        /// <summary>
        /// Insert Privolia client data endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostAsync(InsertSage50ClientDataRequest body);

        /// <summary>
        /// Insert Privolia client data endpoint
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> InsertSage50ClientDataV1CompanyInsertSage50ClientDataPostAsyncWithHttpInfo(InsertSage50ClientDataRequest body);
        #endregion Asynchronous Operations
    }
}
