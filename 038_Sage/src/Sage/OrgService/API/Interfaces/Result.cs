using System.Collections.Generic;

namespace Sage.OrgService.API.Interfaces
{
    /// <summary>
    /// Outcome of an organisation-service call: the mapped status, the service's correlation id and,
    /// for rejected requests, the error code and details of its error body.
    /// </summary>
    public class Result
    {
        public OrgServiceResult OrgResult { get; set; }

        public string CorrelationId { get; set; }

        public string ErrorCode { get; set; }

        public List<ErrorDetail> ErrorDetails { get; set; }
    }

    public class ErrorDetail
    {
        public string Code { get; set; }

        public string Field { get; set; }
    }
}
