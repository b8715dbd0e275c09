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
    public interface ILegislationsApi : IApiAccessor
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
        /// <returns>List&lt;InlineResponse2002&gt;</returns>
        List<InlineResponse2002> V1LegislationsGet(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2002&gt;</returns>
        ApiResponse<List<InlineResponse2002>> V1LegislationsGetWithHttpInfo(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="legislationId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2001&gt;</returns>
        List<InlineResponse2001> V1LegislationsSubTypesGet(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="legislationId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2001&gt;</returns>
        ApiResponse<List<InlineResponse2001>> V1LegislationsSubTypesGetWithHttpInfo(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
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
        /// <returns>Task of List&lt;InlineResponse2002&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2002>> V1LegislationsGetAsync(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2002&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2002>>> V1LegislationsGetAsyncWithHttpInfo(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="legislationId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2001&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2001>> V1LegislationsSubTypesGetAsync(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="legislationId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2001&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2001>>> V1LegislationsSubTypesGetAsyncWithHttpInfo(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        #endregion Asynchronous Operations
    }
}
