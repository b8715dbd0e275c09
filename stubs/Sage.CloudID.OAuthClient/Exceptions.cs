// Stand-in for the exceptions of the cloud sign-in client library (Sage.CloudID.OAuthClient.Exceptions),
// not in the repository and not served.
using System;

namespace Sage.CloudID.OAuthClient.Exceptions
{
    public class OAuthException : Exception
    {
        public OAuthException(string message, Exception innerException = null) : base(message, innerException) { }
    }

    /// <summary>An error code answered by the sign-in service; the code is the message.</summary>
    public class OAuthWebException : OAuthException
    {
        public OAuthWebException(string error) : base(error) { }
    }

    /// <summary>The sign-in flow ended with an error from the service.</summary>
    public class OAuthCloudIDWebException : OAuthException
    {
        public OAuthCloudIDWebException(string error, string description, Exception innerException)
            : base(description, innerException)
        {
            Error = error;
        }

        public string Error { get; }
    }

    public class OAuthCancelledException : OAuthException
    {
        public OAuthCancelledException() : base("The user cancelled the sign-in.") { }
    }
}
