using System;
using System.Collections.Generic;
using RestSharp;
using RalteVex.Client;
using RalteVex.Model;

namespace RalteVex.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ICountriesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Read all countries
        /// </summary>
        /// <remarks>
        /// Returns a list of all countries.
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId">ID of the client tenant, specified as a GUID.</param>
        /// <param name="page">page number (optional)</param>
        /// <param name="pageItems">number of items on a page (optional)</param>
        /// <returns>List&lt;InlineResponse20032&gt;</returns>
        List<InlineResponse20032> V1CountriesReadCountries (Guid? tenantId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Read all countries
        /// </summary>
        /// <remarks>
        /// Returns a list of all countries.
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId">ID of the client tenant, specified as a GUID.</param>
        /// <param name="page">page number (optional)</param>
        /// <param name="pageItems">number of items on a page (optional)</param>
        /// <returns>ApiResponse of List&lt;InlineResponse20032&gt;</returns>
        ApiResponse<List<InlineResponse20032>> V1CountriesReadCountriesWithHttpInfo (Guid? tenantId, int? page = null, int? pageItems = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Read all countries
        /// </summary>
        /// <remarks>
        /// Returns a list of all countries.
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId">ID of the client tenant, specified as a GUID.</param>
        /// <param name="page">page number (optional)</param>
        /// <param name="pageItems">number of items on a page (optional)</param>
        /// <returns>Task of List&lt;InlineResponse20032&gt;</returns>
        System.Threading.Tasks.Task<List<InlineResponse20032>> V1CountriesReadCountriesAsync (Guid? tenantId, int? page = null, int? pageItems = null);

        /// <summary>
        /// Read all countries
        /// </summary>
        /// <remarks>
        /// Returns a list of all countries.
        /// </remarks>
        /// <exception cref="RalteVex.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="tenantId">ID of the client tenant, specified as a GUID.</param>
        /// <param name="page">page number (optional)</param>
        /// <param name="pageItems">number of items on a page (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;InlineResponse20032&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<InlineResponse20032>>> V1CountriesReadCountriesAsyncWithHttpInfo (Guid? tenantId, int? page = null, int? pageItems = null);
        #endregion Asynchronous Operations
    }
}
