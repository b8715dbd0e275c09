using System;

namespace Sage.Extraction.Client
{
    /// <summary>A failed call: ErrorCode is the HTTP status (0 when no answer came), ErrorContent the body.</summary>
    public class ApiException : Exception
    {
        public ApiException(int errorCode, string message, string errorContent = null)
            : base(message)
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }

        public int ErrorCode { get; private set; }

        public string ErrorContent { get; private set; }
    }
}
