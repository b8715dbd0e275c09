using System;

namespace MelmeNex.Core
{
    /// <summary>
    /// Used to identify exceptions into AdvisorSystem
    /// </summary>
    public class AdvisorSystemException : BaseException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AdvisorSystemException() : base() {}

        /// <summary>
        /// Constructor
        /// </summary>
        public AdvisorSystemException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
