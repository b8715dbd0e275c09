using System;
using System.Collections.Generic;
using RestSharp;
using System.ComponentModel.DataAnnotations;
using RalteVex.Client;
using RalteVex.Model;

namespace RalteVex.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IFoldersApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse20030&gt;</returns>
        List<InlineResponse20030> V1FolderGet(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse20030&gt;</returns>
        ApiResponse<List<InlineResponse20030>> V1FolderGetWithHttpInfo(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        void V1FoldersActivate(Guid? tenantId, Guid? folderId, string xIdempotencyKey);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1FoldersActivateWithHttpInfo(Guid? tenantId, Guid? folderId, string xIdempotencyKey);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        void V1FoldersDeactivate(Guid? tenantId, Guid? folderId, string xIdempotencyKey);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1FoldersDeactivateWithHttpInfo(Guid? tenantId, Guid? folderId, string xIdempotencyKey);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        void V1FoldersDelete(Guid? tenantId, Guid? folderId, string xIdempotencyKey);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> V1FoldersDeleteWithHttpInfo(Guid? tenantId, Guid? folderId, string xIdempotencyKey);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>RecordCreated</returns>
        RecordCreated V1FoldersFolder(string xIdempotencyKey, Guid? tenantId, V1CreateFolderRequestModel body = null);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of RecordCreated</returns>
        ApiResponse<RecordCreated> V1FoldersFolderWithHttpInfo(string xIdempotencyKey, Guid? tenantId, V1CreateFolderRequestModel body = null);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <returns>V1GetFolderByIdResponseModel</returns>
        V1GetFolderByIdResponseModel V1FoldersGetById(Guid? tenantId, Guid? folderId);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <returns>ApiResponse of V1GetFolderByIdResponseModel</returns>
        ApiResponse<V1GetFolderByIdResponseModel> V1FoldersGetByIdWithHttpInfo(Guid? tenantId, Guid? folderId);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>V1GetFolderByIdResponseModel</returns>
        V1GetFolderByIdResponseModel V1FoldersUpdate(string xIdempotencyKey, Guid? tenantId, Guid? folderId, V1UpdateFolderRequestModel body = null);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>ApiResponse of V1GetFolderByIdResponseModel</returns>
        ApiResponse<V1GetFolderByIdResponseModel> V1FoldersUpdateWithHttpInfo(string xIdempotencyKey, Guid? tenantId, Guid? folderId, V1UpdateFolderRequestModel body = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse20030&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse20030>> V1FolderGetAsync(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse20030&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse20030>>> V1FolderGetAsyncWithHttpInfo(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1FoldersActivateAsync(Guid? tenantId, Guid? folderId, string xIdempotencyKey);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1FoldersActivateAsyncWithHttpInfo(Guid? tenantId, Guid? folderId, string xIdempotencyKey);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1FoldersDeactivateAsync(Guid? tenantId, Guid? folderId, string xIdempotencyKey);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1FoldersDeactivateAsyncWithHttpInfo(Guid? tenantId, Guid? folderId, string xIdempotencyKey);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task V1FoldersDeleteAsync(Guid? tenantId, Guid? folderId, string xIdempotencyKey);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> V1FoldersDeleteAsyncWithHttpInfo(Guid? tenantId, Guid? folderId, string xIdempotencyKey);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of RecordCreated</returns>
        System.Threading.Tasks.Task<RecordCreated> V1FoldersFolderAsync(string xIdempotencyKey, Guid? tenantId, V1CreateFolderRequestModel body = null);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse (RecordCreated)</returns>
        System.Threading.Tasks.Task<ApiResponse<RecordCreated>> V1FoldersFolderAsyncWithHttpInfo(string xIdempotencyKey, Guid? tenantId, V1CreateFolderRequestModel body = null);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <returns>Task of V1GetFolderByIdResponseModel</returns>
        System.Threading.Tasks.Task<V1GetFolderByIdResponseModel> V1FoldersGetByIdAsync(Guid? tenantId, Guid? folderId);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <returns>Task of ApiResponse (V1GetFolderByIdResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1GetFolderByIdResponseModel>> V1FoldersGetByIdAsyncWithHttpInfo(Guid? tenantId, Guid? folderId);
        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of V1GetFolderByIdResponseModel</returns>
        System.Threading.Tasks.Task<V1GetFolderByIdResponseModel> V1FoldersUpdateAsync(string xIdempotencyKey, Guid? tenantId, Guid? folderId, V1UpdateFolderRequestModel body = null);

        /// <remarks>
        /// Remarks
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="folderId"></param>
        /// <param name="xIdempotencyKey"></param>
        /// <param name="body"> (optional)</param>
        /// <returns>Task of ApiResponse (V1GetFolderByIdResponseModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<V1GetFolderByIdResponseModel>> V1FoldersUpdateAsyncWithHttpInfo(string xIdempotencyKey, Guid? tenantId, Guid? folderId, V1UpdateFolderRequestModel body = null);
        #endregion Asynchronous Operations
    }
}
