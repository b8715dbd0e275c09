/*
 * Holds the status code, message and response text of one call.
 */
using System.Net;

namespace Sage.WebRequest.Framework
{
    public class WebResult
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public string Description { get; set; }
        public object Data { get; set; }
    }
}
