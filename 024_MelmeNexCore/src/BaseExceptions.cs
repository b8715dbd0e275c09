using System;

namespace MelmeNex.Core
{

    /// <summary>
    /// Holds a value and a tag for its type; nothing here checks that the tag matches the value.
    /// </summary>
    public class RuleVariable
    {
        public RuleVariable()
        {
           // A new variable starts as Unknown and keeps a null Value until one is set.
           VariableType = RuleVariableType.Unknown;
        }

        public RuleVariableType VariableType { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// An exception signifying a database version error when connecting. 
    /// </summary>
    public class DatabaseVersionException : BaseException
    {

        /// <summary>
        /// The expected version for the database reported as a string.
        /// </summary>
        public String ExpectedVersion { get; private set; }

        /// <summary>
        /// The observed version for hte database reported as a string.
        /// </summary>
        public String ObservedVersion { get; private set; }

        /// <summary>
        /// The default constructor for a DatabaseVersionException. 
        /// </summary>
        public DatabaseVersionException()
        {
        }

        /// <summary>
        /// Creates a new exception using the passed in parameters.
        /// </summary>
        /// <param name="message">The custom message for the exception</param>
        /// <param name="innerException">Another exception that led to this exception.</param>
        /// <param name="expectedVersion">A string representation of the expected version i.e 9.1.1.0</param>
        /// <param name="observedVersion">A string representation of the version at the server.</param>
        public DatabaseVersionException(String message, Exception innerException, String expectedVersion, String observedVersion)
            : base(message, innerException)
        {
            // Both versions are stored as given, with no parsing or check, so either may be null.
            ExpectedVersion = expectedVersion;
            ObservedVersion = observedVersion;
        }
    }

}
