using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace Sage.OrgService.Client
{
    /// <summary>
    /// Raises the exception for a failed call; the Api classes use Configuration.DefaultExceptionFactory unless one is set.
    /// </summary>
    public delegate Exception ExceptionFactory(string methodName, IRestResponse response);

    /// <summary>
    /// What every Api class of the organisation service client exposes.
    /// </summary>
    public interface IApiAccessor
    {
        Configuration Configuration { get; set; }

        ExceptionFactory ExceptionFactory { get; set; }
    }

    /// <summary>
    /// Base address, bearer token and error handling of the organisation service client.
    /// </summary>
    public class Configuration
    {
        public string BasePath { get; set; } = "https://api.sandbox.example/organisation/";

        public string AccessToken { get; set; }

        public int Timeout { get; set; } = 100000;

        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
            {
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.Content), response.Content);
            }
            if (status == 0)
            {
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.ErrorMessage), response.ErrorMessage);
            }
            return null;
        };
    }

    public class ApiException : Exception
    {
        public int ErrorCode { get; set; }

        public string ErrorContent { get; private set; }

        public ApiException(int errorCode, string message, string errorContent = null) : base(message)
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }
    }

    public class ApiResponse<T>
    {
        public int StatusCode { get; private set; }

        public IDictionary<string, string> Headers { get; private set; }

        public T Data { get; private set; }

        public ApiResponse(int statusCode, IDictionary<string, string> headers, T data)
        {
            StatusCode = statusCode;
            Headers = headers;
            Data = data;
        }
    }

    /// <summary>
    /// Sends one REST call of the organisation service: path parameters put into the route, the
    /// rest as query, header or JSON body; answers are read with Newtonsoft.Json.
    /// </summary>
    public static class ApiClient
    {
        public static async Task<ApiResponse<T>> CallAsync<T>(Configuration configuration, ExceptionFactory exceptionFactory, string methodName, Method method, string path,
            IDictionary<string, object> pathParams, IDictionary<string, object> queryParams, IDictionary<string, string> headerParams, object body)
        {
            RestClient client = new RestClient(configuration.BasePath) { Timeout = configuration.Timeout };
            RestRequest request = new RestRequest(path, method);
            foreach (KeyValuePair<string, object> p in pathParams)
            {
                request.AddParameter(p.Key, ParameterToString(p.Value), ParameterType.UrlSegment);
            }
            foreach (KeyValuePair<string, object> p in queryParams)
            {
                if (p.Value != null)
                {
                    request.AddQueryParameter(p.Key, ParameterToString(p.Value));
                }
            }
            foreach (KeyValuePair<string, string> h in headerParams)
            {
                if (h.Value != null)
                {
                    request.AddHeader(h.Key, h.Value);
                }
            }
            if (!string.IsNullOrEmpty(configuration.AccessToken))
            {
                request.AddHeader("Authorization", "Bearer " + configuration.AccessToken);
            }
            request.AddHeader("Accept", "application/json");
            if (body != null)
            {
                request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
            }

            IRestResponse response = await client.ExecuteAsync(request).ConfigureAwait(false);

            Exception exception = (exceptionFactory ?? Configuration.DefaultExceptionFactory)(methodName, response);
            if (exception != null)
            {
                throw exception;
            }

            IDictionary<string, string> headers = response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString());
            T data = default(T);
            if (typeof(T) != typeof(object) && !string.IsNullOrEmpty(response.Content))
            {
                data = JsonConvert.DeserializeObject<T>(response.Content);
            }
            return new ApiResponse<T>((int)response.StatusCode, headers, data);
        }

        public static string ParameterToString(object value)
        {
            if (value is DateTime dateTime)
            {
                return dateTime.ToString("o");
            }
            if (value is bool b)
            {
                return b ? "true" : "false";
            }
            if (value is System.Collections.IEnumerable list && !(value is string))
            {
                return string.Join(",", list.Cast<object>());
            }
            return Convert.ToString(value);
        }
    }
}
