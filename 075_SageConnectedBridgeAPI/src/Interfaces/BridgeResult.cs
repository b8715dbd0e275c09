using System;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Represents different kind of result status Codes.
    /// </summary>
    public enum BridgeResult
    {
        /// <summary>
        /// The request was successful.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Bad Request. User/application submitting the request has send an invalid request.
        /// </summary>
        BadRequest = 1,

        /// <summary>
        /// Unauthorized. User/application submitting the request has not been authenticated by 
        /// a security provider.
        /// </summary>
        Unauthorized,

        /// <summary>
        /// Forbidden. User/application submitting the request is not authorized for the action 
        /// and resource requested.
        /// </summary>
        Forbidden,

        /// <summary>
        /// The resource requested by the user/application submitting the request was not found. 
        /// Ensure the Uri used for the request is correct and consult the API Documentation if unsure.
        /// </summary>
        NotFound,

        /// <summary>
        /// The request to the Bridge has timed out. Ensure the server is online.
        /// </summary>
        RequestTimeout,

        /// <summary>
        /// The action attempted by the user/application submitting the request has conflicted 
        /// with the resource. The resource may already exist.
        /// If this occurs when trying to provision an account with a generated Id, then it is recommended 
        /// trying using the provided idPassthrough option.
        /// </summary>
        Conflict,

        /// <summary>
        /// The user/application submitting the request has sent a request which is not processable. 
        /// For example data has been sent which cannot be processed.
        /// </summary>
        NotProcessable,

        /// <summary>
        /// The rate-limit has been breached. You have been rate-limited via the API gateway. 
        /// Please ensure that you are retrying requests appropriately. 
        /// Some endpoints have specific caching requirements that are used by the rate-limiter.
        /// </summary>
        TooManyRequests,

        /// <summary>
        /// An internal server error, generic failure. 
        /// An unspecified unidentified error has occured while processing the user/application request 
        /// in the Bridge API. However, the user/application can retry the request.
        /// </summary>
        InternalServerError,

        /// <summary>
        /// The action requested of the resource by the user/application makes a request which failed at 
        /// the time the resource was intended to process the request. 
        /// Ensure the resource is online consult the API Documentation if unsure.
        /// </summary>
        ServerUnavailable,

        /// <summary>
        /// Request has timed-out. The report has failed to run in the specified timeframe. 
        /// Ensure the API is not under heavy usage and exceeding maximum execution time.
        /// </summary>
        Timeout,

        /// <summary>
        /// Unknown. There’s been a general failure, but it is not known what the problem 
        /// is so there was no specific status code that could be returned.
        /// </summary>
        Unknown,

        // Outcomes that the callers set themselves (056's connected-bridge service, 077's banking
        // provisioning); the API never returns them.

        /// <summary>The call failed before any answer was read.</summary>
        Errored,

        /// <summary>An exception that nothing handled ended the operation.</summary>
        UnhandledException
    }
}
