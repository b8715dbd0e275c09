using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using RalteVex.Client;
using RalteVex.Model;

namespace RalteVex.Api
{
    /// <summary>
    /// The legislation lists: GET v1/legislations and v1/legislations/{legislationId}/subTypes,
    /// for the tenant named in the "tenantId" header, filtered and paged by query parameters.
    /// </summary>
    public class LegislationsApi : ILegislationsApi
    {
        public LegislationsApi(Configuration configuration = null)
        {
            Configuration = configuration ?? Configuration.Default;
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public LegislationsApi(string basePath)
            : this(new Configuration { BasePath = basePath })
        {
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public string GetBasePath()
        {
            return Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        public List<InlineResponse2002> V1LegislationsGet(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            return V1LegislationsGetWithHttpInfo(tenantId, filter, page, pageItems, orderby).Data;
        }

        public ApiResponse<List<InlineResponse2002>> V1LegislationsGetWithHttpInfo(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            var path = new Dictionary<string, string>();
            return Answer<List<InlineResponse2002>>("V1LegislationsGet", Configuration.ApiClient.CallApi("/v1/legislations", Method.GET,
                Query(filter, page, pageItems, orderby), Header(tenantId, "V1LegislationsGet"), path));
        }

        public async Task<List<InlineResponse2002>> V1LegislationsGetAsync(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            return (await V1LegislationsGetAsyncWithHttpInfo(tenantId, filter, page, pageItems, orderby)).Data;
        }

        public async Task<ApiResponse<List<InlineResponse2002>>> V1LegislationsGetAsyncWithHttpInfo(Guid? tenantId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            var path = new Dictionary<string, string>();
            return Answer<List<InlineResponse2002>>("V1LegislationsGet", await Configuration.ApiClient.CallApiAsync("/v1/legislations", Method.GET,
                Query(filter, page, pageItems, orderby), Header(tenantId, "V1LegislationsGet"), path));
        }

        public List<InlineResponse2001> V1LegislationsSubTypesGet(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            return V1LegislationsSubTypesGetWithHttpInfo(tenantId, legislationId, filter, page, pageItems, orderby).Data;
        }

        public ApiResponse<List<InlineResponse2001>> V1LegislationsSubTypesGetWithHttpInfo(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            return Answer<List<InlineResponse2001>>("V1LegislationsSubTypesGet", Configuration.ApiClient.CallApi("/v1/legislations/{legislationId}/subTypes", Method.GET,
                Query(filter, page, pageItems, orderby), Header(tenantId, "V1LegislationsSubTypesGet"), Path(legislationId)));
        }

        public async Task<List<InlineResponse2001>> V1LegislationsSubTypesGetAsync(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            return (await V1LegislationsSubTypesGetAsyncWithHttpInfo(tenantId, legislationId, filter, page, pageItems, orderby)).Data;
        }

        public async Task<ApiResponse<List<InlineResponse2001>>> V1LegislationsSubTypesGetAsyncWithHttpInfo(Guid? tenantId, string legislationId, string filter = null, int? page = null, int? pageItems = null, string orderby = null)
        {
            return Answer<List<InlineResponse2001>>("V1LegislationsSubTypesGet", await Configuration.ApiClient.CallApiAsync("/v1/legislations/{legislationId}/subTypes", Method.GET,
                Query(filter, page, pageItems, orderby), Header(tenantId, "V1LegislationsSubTypesGet"), Path(legislationId)));
        }

        private static Dictionary<string, string> Header(Guid? tenantId, string methodName)
        {
            if (tenantId == null)
                throw new ApiException(400, "Missing required parameter 'tenantId' when calling LegislationsApi->" + methodName);
            return new Dictionary<string, string> { { "tenantId", ApiClient.ParameterToString(tenantId) } };
        }

        private static Dictionary<string, string> Path(string legislationId)
        {
            if (legislationId == null)
                throw new ApiException(400, "Missing required parameter 'legislationId' when calling LegislationsApi->V1LegislationsSubTypesGet");
            return new Dictionary<string, string> { { "legislationId", legislationId } };
        }

        private static List<KeyValuePair<string, string>> Query(string filter, int? page, int? pageItems, string orderby)
        {
            var query = new List<KeyValuePair<string, string>>();
            if (filter != null) query.Add(new KeyValuePair<string, string>("filter", filter));
            if (page != null) query.Add(new KeyValuePair<string, string>("page", ApiClient.ParameterToString(page)));
            if (pageItems != null) query.Add(new KeyValuePair<string, string>("pageItems", ApiClient.ParameterToString(pageItems)));
            if (orderby != null) query.Add(new KeyValuePair<string, string>("orderby", orderby));
            return query;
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
