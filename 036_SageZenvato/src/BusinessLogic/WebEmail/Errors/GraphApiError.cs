/*
 * Json.NET shapes for a Graph API error body: a top-level "error" object that carries string code
 * and message fields.
 */
using Newtonsoft.Json;

namespace Sage.Zenvato.BusinessLogic.WebEmail.Errors
{
    public class GraphApiErrorResponse
    {
        [JsonProperty("error")]
        public GraphApiErrorDetail Error { get; set; }

    }

    public class GraphApiErrorDetail
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
