namespace Sage.OrgService.API.Interfaces
{
    /// <summary>
    /// Typed outcomes of service calls; Success is the first member, so it is the default value.
    /// </summary>
    public enum OrgServiceResult
    {
        Success, BadRequest, Unauthorized, Forbidden, NotFound, RequestTimeout, Conflict,
        NotProcessable, TooManyRequests, InternalServerError, ServerUnavailable, Timeout,
        Unknown,
        // The callers' starting value before a call has answered (056 OrgServiceUserManagement).
        Failed
    }
}
