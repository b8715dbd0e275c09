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
    public interface IFastaApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Health Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object HealthHandlerHealthzGet();

        /// <summary>
        /// Health Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> HealthHandlerHealthzGetWithHttpInfo();
        /// <summary>
        /// Metrics Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        Object MetricsHandlerMetricszGet();

        /// <summary>
        /// Metrics Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> MetricsHandlerMetricszGetWithHttpInfo();
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Health Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> HealthHandlerHealthzGetAsync();

        /// <summary>
        /// Health Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> HealthHandlerHealthzGetAsyncWithHttpInfo();
        /// <summary>
        /// Metrics Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> MetricsHandlerMetricszGetAsync();

        /// <summary>
        /// Metrics Handler
        /// </summary>
        /// <exception cref="Sage.Extraction.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> MetricsHandlerMetricszGetAsyncWithHttpInfo();
        #endregion Asynchronous Operations
    }
}
