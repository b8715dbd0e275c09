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
    public interface ISubTypesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2007&gt;</returns>
        List<InlineResponse2007> V1RegistrationNumberTypesGet(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2007&gt;</returns>
        ApiResponse<List<InlineResponse2007>> V1RegistrationNumberTypesGetWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2004&gt;</returns>
        List<InlineResponse2004> V1SubTypesAddressTypesGet(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2004&gt;</returns>
        ApiResponse<List<InlineResponse2004>> V1SubTypesAddressTypesGetWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2005&gt;</returns>
        List<InlineResponse2005> V1SubTypesCompanyStatusGet(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2005&gt;</returns>
        ApiResponse<List<InlineResponse2005>> V1SubTypesCompanyStatusGetWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2008&gt;</returns>
        List<InlineResponse2008> V1SubTypesEmailTypesGet(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2008&gt;</returns>
        ApiResponse<List<InlineResponse2008>> V1SubTypesEmailTypesGetWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2009&gt;</returns>
        List<InlineResponse2009> V1SubTypesPhoneNumberTypesGet(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2009&gt;</returns>
        ApiResponse<List<InlineResponse2009>> V1SubTypesPhoneNumberTypesGetWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2003&gt;</returns>
        List<InlineResponse2003> V1SubTypesRelationshipTypesGet(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2003&gt;</returns>
        ApiResponse<List<InlineResponse2003>> V1SubTypesRelationshipTypesGetWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="companyStatusId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>List&lt;InlineResponse2006&gt;</returns>
        List<InlineResponse2006> V1SubTypesTradingStatusGet(Guid? tenantId, string subTypeId, string companyStatusId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="companyStatusId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse2006&gt;</returns>
        ApiResponse<List<InlineResponse2006>> V1SubTypesTradingStatusGetWithHttpInfo(Guid? tenantId, string subTypeId, string companyStatusId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2007&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2007>> V1RegistrationNumberTypesGetAsync(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2007&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2007>>> V1RegistrationNumberTypesGetAsyncWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2004&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2004>> V1SubTypesAddressTypesGetAsync(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2004&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2004>>> V1SubTypesAddressTypesGetAsyncWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2005&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2005>> V1SubTypesCompanyStatusGetAsync(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2005&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2005>>> V1SubTypesCompanyStatusGetAsyncWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2008&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2008>> V1SubTypesEmailTypesGetAsync(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2008&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2008>>> V1SubTypesEmailTypesGetAsyncWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2009&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2009>> V1SubTypesPhoneNumberTypesGetAsync(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2009&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2009>>> V1SubTypesPhoneNumberTypesGetAsyncWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2003&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2003>> V1SubTypesRelationshipTypesGetAsync(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2003&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2003>>> V1SubTypesRelationshipTypesGetAsyncWithHttpInfo(Guid? tenantId, string subTypeId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="companyStatusId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of List&lt;InlineResponse2006&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse2006>> V1SubTypesTradingStatusGetAsync(Guid? tenantId, string subTypeId, string companyStatusId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);

        /// <remarks>
        /// Returns the full collection of objects
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId"></param>
        /// <param name="subTypeId"></param>
        /// <param name="companyStatusId"></param>
        /// <param name="filter"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageItems"> (optional)</param>
        /// <param name="orderby"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse2006&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse2006>>> V1SubTypesTradingStatusGetAsyncWithHttpInfo(Guid? tenantId, string subTypeId, string companyStatusId, string filter = null, int? page = null, int? pageItems = null, string orderby = null);
        #endregion Asynchronous Operations
    }
}
