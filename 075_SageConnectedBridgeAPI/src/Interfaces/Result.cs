using System;
using System.Collections.Generic;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Common status part of every bridge result. BridgeResult.Success is 0, so a result whose
    /// BridgeResult was never assigned reads as Success. ErrorDetails may be null rather than empty
    /// when there are no details.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// Represents different kind of result status Codes.
        /// </summary>
        public BridgeResult BridgeResult { get; set; }

        /// <summary>
        /// The machine readable code for the error.
        /// This code may change between API versions so it is not recommended
        /// that the code is used to inspect for specific scenarios unless it is worded
        /// in a manner that the likelihood for change is non-existent.
        /// For example ‘DriveError’ is a very specific error which will not be likely to change
        /// where as ‘ConnectionFailed’ is more likely to have additions.
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Array of error details.
        /// </summary>
        public List<ErrorDetail> ErrorDetails { get; set; }

        /// <summary>
        /// This value enables 4.0 users to track requests between Bridge 3.0 and Bridge 4.0.
        /// Bridge 3.0 should pass an X-Correlation-ID request header which will be included as it is in the
        /// Bridge 4.0 response.
        /// </summary>
        public string CorrelationId { get; set; }
    }
}
