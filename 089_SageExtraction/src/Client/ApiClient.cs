using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace Sage.Extraction.Client
{
    /// <summary>
    /// The HTTP layer of the extraction client: one RestSharp client per configuration; every call
    /// carries the configuration's bearer token and sends its body as JSON.
    /// </summary>
    public class ApiClient
    {
        public ApiClient(Configuration configuration)
        {
            Configuration = configuration;
            RestClient = new RestClient(configuration.BasePath);
        }

        public Configuration Configuration { get; private set; }

        public RestClient RestClient { get; private set; }

        private RestRequest PrepareRequest(string path, Method method, IDictionary<string, string> pathParams, object body)
        {
            var request = new RestRequest(path, method) { Timeout = Configuration.Timeout };
            if (pathParams != null)
                foreach (var p in pathParams)
                    request.AddUrlSegment(p.Key, p.Value);
            request.AddHeader("Accept", "application/json");
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
                request.AddHeader("Authorization", "Bearer " + Configuration.AccessToken);
            if (body != null)
                request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
            return request;
        }

        public IRestResponse CallApi(string path, Method method, IDictionary<string, string> pathParams, object body)
        {
            return RestClient.Execute(PrepareRequest(path, method, pathParams, body));
        }

        public Task<IRestResponse> CallApiAsync(string path, Method method, IDictionary<string, string> pathParams, object body)
        {
            return RestClient.ExecuteTaskAsync(PrepareRequest(path, method, pathParams, body));
        }

        /// <summary>An untyped (object) answer comes back as the JSON tree, so its ToString is the JSON text.</summary>
        public object Deserialize(IRestResponse response, Type type)
        {
            if (string.IsNullOrEmpty(response.Content))
                return null;
            return JsonConvert.DeserializeObject(response.Content, type);
        }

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
