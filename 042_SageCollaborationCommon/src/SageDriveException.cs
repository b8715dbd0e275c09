using System;

namespace Sage.Collaboration.Common
{
    /// <summary>
    /// Additional error information for exceptions thrown by the either ACS server or Storage Server.
    /// </summary>
    public class SageDriveException : Exception
    {
        /// <summary>
        /// Carries only a message; any status or diagnosis details have to be folded into that
        /// text.
        /// </summary>
        public SageDriveException(string message)
            : base(message)
        {
        }
    }

}
