// The new advisor family's copy of MelmeNex.Old.IncompatibleVersionException (063).

using System;

namespace MelmeNex.Shared
{
    /// <summary>
    /// The exception that is thrown when an incompatible version of a Business Rule is detected.
    /// </summary>
    public class IncompatibleVersionException : ApplicationException
    {
        #region Member Variables

        /// <summary>
        /// Used by the single-argument constructor, so the message does not include the supported
        /// version; callers wanting it must pass their own text.
        /// </summary>
        private static readonly string DEFAULT_MESSAGE = "An incompatible version was encountered.";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IncompatibleVersionException"/> class.
        /// </summary>
        public IncompatibleVersionException(uint maxSupportedVersion)
            : base(DEFAULT_MESSAGE)
        {
            // Every constructor takes the supported maximum first, so the highest version that can
            // be processed travels with each throw of this error.
            MaxSupportedVersion = maxSupportedVersion;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IncompatibleVersionException"/> class.
        /// </summary>
        /// <param name="message"></param>
        public IncompatibleVersionException(uint maxSupportedVersion, string message)
            : base(message)
        {
            MaxSupportedVersion = maxSupportedVersion;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IncompatibleVersionException"/> class.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public IncompatibleVersionException(uint maxSupportedVersion, string message, Exception innerException)
            : base(message, innerException)
        {
            MaxSupportedVersion = maxSupportedVersion;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The maximum version that MelmeNex can process.
        /// </summary>
        public uint MaxSupportedVersion { get; set; }

        #endregion
    }
}
