using System.Collections.Generic;

namespace Sage.Extraction.Client
{
    /// <summary>The HTTP status, headers and typed body of one call.</summary>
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
