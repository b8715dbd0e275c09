using System.Collections.Generic;

namespace RalteVex.Client
{
    /// <summary>A decoded response with its HTTP status code and headers.</summary>
    public class ApiResponse<T>
    {
        public ApiResponse(int statusCode, IDictionary<string, string> headers, T data)
        {
            StatusCode = statusCode;
            Headers = headers;
            Data = data;
        }

        public int StatusCode { get; private set; }
        public IDictionary<string, string> Headers { get; private set; }
        public T Data { get; private set; }
    }
}
