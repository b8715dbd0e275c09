using System;
using System.Collections.Generic;
using RestSharp;
using Sage.OrgService.Client;
using Sage.OrgService.Model;

namespace Sage.OrgService.Api {
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IBusinessSettingsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Add or update a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Add or update a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>V1ApplyBusinessSettingResponseModel</returns>
        V1ApplyBusinessSettingResponseModel V1ApplyBusinessSetting(string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null);

        /// <summary>
        /// Add or update a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Add or update a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of V1ApplyBusinessSettingResponseModel</returns>
        ApiResponse<V1ApplyBusinessSettingResponseModel> V1ApplyBusinessSettingWithHttpInfo(string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null);
        /// <summary>
        /// Get information about a business setting
        /// </summary>
        /// <remarks>
        /// Get information about a business setting
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <returns>V1GetBusinessSettingResponseModel</returns>
        V1GetBusinessSettingResponseModel V1GetBusinessSetting(Guid? businessId, string key);

        /// <summary>
        /// Get information about a business setting
        /// </summary>
        /// <remarks>
        /// Get information about a business setting
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <returns>ApiResponse of V1GetBusinessSettingResponseModel</returns>
        ApiResponse<V1GetBusinessSettingResponseModel> V1GetBusinessSettingWithHttpInfo(Guid? businessId, string key);
        /// <summary>
        /// Return all settings related to a business
        /// </summary>
        /// <remarks>
        /// Return all settings related to a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <returns>List&lt;InlineResponse20027&gt;</returns>
        List<InlineResponse20027> V1GetBusinessSettings(Guid? businessId);

        /// <summary>
        /// Return all settings related to a business
        /// </summary>
        /// <remarks>
        /// Return all settings related to a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <returns>ApiResponse of List&lt;InlineResponse20027&gt;</returns>
        ApiResponse<List<InlineResponse20027>> V1GetBusinessSettingsWithHttpInfo(Guid? businessId);
        /// <summary>
        /// Remove a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Remove a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns></returns>
        void V1RemoveBusinessSetting(Guid? businessId, string key, string xIdempotencyKey);

        /// <summary>
        /// Remove a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Remove a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> V1RemoveBusinessSettingWithHttpInfo(Guid? businessId, string key, string xIdempotencyKey);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Add or update a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Add or update a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of V1ApplyBusinessSettingResponseModel</returns>
        System.Threading.Tasks.Task<V1ApplyBusinessSettingResponseModel> V1ApplyBusinessSettingAsync (string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null);

        /// <summary>
        /// Add or update a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Add or update a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse (V1ApplyBusinessSettingResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1ApplyBusinessSettingResponseModel>> V1ApplyBusinessSettingAsyncWithHttpInfo(string xIdempotencyKey, Guid? businessId, string key, V1ApplyBusinessSettingRequestModel body = null);
        /// <summary>
        /// Get information about a business setting
        /// </summary>
        /// <remarks>
        /// Get information about a business setting
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <returns>Task of V1GetBusinessSettingResponseModel</returns>
        System.Threading.Tasks.Task<V1GetBusinessSettingResponseModel> V1GetBusinessSettingAsync (Guid? businessId, string key);

        /// <summary>
        /// Get information about a business setting
        /// </summary>
        /// <remarks>
        /// Get information about a business setting
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <returns>Task of ApiResponse (V1GetBusinessSettingResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1GetBusinessSettingResponseModel>> V1GetBusinessSettingAsyncWithHttpInfo(Guid? businessId, string key);
        /// <summary>
        /// Return all settings related to a business
        /// </summary>
        /// <remarks>
        /// Return all settings related to a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <returns>Task of List&lt;InlineResponse20027&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse20027>> V1GetBusinessSettingsAsync (Guid? businessId);

        /// <summary>
        /// Return all settings related to a business
        /// </summary>
        /// <remarks>
        /// Return all settings related to a business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse20027&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse20027>>> V1GetBusinessSettingsAsyncWithHttpInfo(Guid? businessId);
        /// <summary>
        /// Remove a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Remove a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1RemoveBusinessSettingAsync (Guid? businessId, string key, string xIdempotencyKey);

        /// <summary>
        /// Remove a setting for a particular business
        /// </summary>
        /// <remarks>
        /// Remove a setting for a particular business
        /// </remarks>
        /// <exception cref="Sage.OrgService.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="businessId"></param>
        /// <param name="key"></param>
        /// <param name="xIdempotencyKey">Please confirm that you are using 33 random alphanumeric characters.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> V1RemoveBusinessSettingAsyncWithHttpInfo(Guid? businessId, string key, string xIdempotencyKey);
        #endregion Asynchronous Operations
    }
}
