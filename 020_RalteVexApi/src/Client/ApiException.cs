using System;

namespace RalteVex.Client
{
    /// <summary>A call that the API answered with an error status, or that did not reach it.</summary>
    public class ApiException : Exception
    {
        public ApiException(int errorCode, string message, object errorContent = null)
            : base(message)
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }

        /// <summary>The HTTP status code (0 when no answer came).</summary>
        public int ErrorCode { get; private set; }

        public object ErrorContent { get; private set; }
    }
}
