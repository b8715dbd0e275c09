using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace RalteVex.Client
{
    /// <summary>Sends the API classes' requests with RestSharp and decodes the JSON answers.</summary>
    public class ApiClient
    {
        public ApiClient(Configuration configuration)
        {
            Configuration = configuration;
            RestClient = new RestClient(configuration.BasePath);
        }

        public Configuration Configuration { get; private set; }
        public RestClient RestClient { get; private set; }

        private RestRequest PrepareRequest(string path, Method method, IEnumerable<KeyValuePair<string, string>> queryParams,
            IDictionary<string, string> headerParams, IDictionary<string, string> pathParams, object body)
        {
            var request = new RestRequest(path, method) { Timeout = Configuration.Timeout };
            foreach (var p in pathParams)
                request.AddUrlSegment(p.Key, p.Value);
            foreach (var h in Configuration.DefaultHeader.Concat(headerParams))
                request.AddHeader(h.Key, h.Value);
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
                request.AddHeader("Authorization", "Bearer " + Configuration.AccessToken);
            foreach (var q in queryParams)
                request.AddQueryParameter(q.Key, q.Value);
            if (body != null)
                request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
            return request;
        }

        public IRestResponse CallApi(string path, Method method, IEnumerable<KeyValuePair<string, string>> queryParams,
            IDictionary<string, string> headerParams, IDictionary<string, string> pathParams, object body = null)
        {
            return RestClient.Execute(PrepareRequest(path, method, queryParams, headerParams, pathParams, body));
        }

        public Task<IRestResponse> CallApiAsync(string path, Method method, IEnumerable<KeyValuePair<string, string>> queryParams,
            IDictionary<string, string> headerParams, IDictionary<string, string> pathParams, object body = null)
        {
            return RestClient.ExecuteTaskAsync(PrepareRequest(path, method, queryParams, headerParams, pathParams, body));
        }

        public object Deserialize(IRestResponse response, Type type)
        {
            if (type == typeof(object) || string.IsNullOrEmpty(response.Content))
                return null;
            return JsonConvert.DeserializeObject(response.Content, type);
        }

        /// <summary>Dates as ISO 8601, everything else by its invariant string form.</summary>
        public static string ParameterToString(object obj)
        {
            if (obj is DateTime)
                return ((DateTime)obj).ToString("o");
            return Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static IDictionary<string, string> Headers(IRestResponse response)
        {
            return response.Headers.GroupBy(h => h.Name).ToDictionary(g => g.Key, g => Convert.ToString(g.First().Value));
        }
    }
}
