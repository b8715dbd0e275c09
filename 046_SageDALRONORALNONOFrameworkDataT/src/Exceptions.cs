using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// Invalid Datbase (user) Connection Password. (10)
    /// </summary>
    [Serializable]
    public class InvalidConnectionPasswordException : DatabaseException
    {
        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidConnectionPasswordException(string message) : this(message, null) { }
        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public InvalidConnectionPasswordException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public InvalidConnectionPasswordException(Exception innerException) : base(innerException.Message, innerException)
        {
        }
        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public InvalidConnectionPasswordException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    #region InvokeSafeException
    /// <summary>
    /// Indicates a Framework Exception was encountered while evaluating an invoke-safe MethodCall.
    /// </summary> 
    [Serializable]
    public class InvokeSafeException : FrameworkException
    {
        /// <summary>
        /// This stays null until the setter assigns a list, and no constructor fills it.
        /// </summary>
        private ArrayList m_exceptionList;

        #region Constructors
        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvokeSafeException(string message) : base(message) { }

        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public InvokeSafeException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public InvokeSafeException(Exception innerException) : base(innerException.Message, innerException) { }

        /// <summary>
        /// Constructs the exception.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public InvokeSafeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        /// <summary>
        /// The list of exceptions that was encountered on execution
        /// </summary>
        public ArrayList ExceptionList
        {
            // Returns the list reference itself, so callers that add to it change the exception's
            // contents.
            get { return m_exceptionList; }
            set { m_exceptionList = value; }
        }
    }
    #endregion // InvokeSafeException 

    /// <summary>
    /// Information about rows that could not be merged.
    /// </summary>
    public class MergePropertyException : DatabaseException
    {
        /// <summary>
        /// The exception message is always empty, so the conflict details travel only in the public
        /// fields below.
        /// </summary>
        public MergePropertyException(string entityName, string propName, object changedValue, object conflictValue) :
            base(String.Empty)
        {
            EntityName = entityName;
            PropertyName = propName;
            ChangedPropValue = changedValue;
            ConflictPropValue = conflictValue;
        }

        /// <summary>
        /// Gets the merge information.
        /// </summary>
        public string EntityName;

        /// <summary>
        /// Gets the merge information.
        /// </summary>
        public string PropertyName;

        /// <summary>
        /// Gets the merge information.
        /// </summary>
        public object ChangedPropValue;

        /// <summary>
        /// Gets the merge information.
        /// </summary>
        public object ConflictPropValue;
    }

    /// <summary>
    /// A rollback or merge is required.
    /// </summary>
    public class MergeRequiredException : DatabaseException
    {
        /// <summary>
        /// Carries no message or data. The exception type alone signals the condition.
        /// </summary>
        public MergeRequiredException() : base(String.Empty) { }
    }

    /// <summary>
    /// Indicates an attempt was made to translate from a foreign system to an internal system with no FK mappings present in the system.
    /// </summary>
    [Serializable]
    public sealed class MissingDataException : FrameworkException
    {
        /// <summary>
        /// Keeps the original key object so handlers can read it without parsing the message.
        /// </summary>
        private object m_keyMissingData;

        /// <summary>
        /// The key is formatted into the message with String.Format, so a null key shows as an
        /// empty gap in the text.
        /// </summary>
        public MissingDataException(object missingKey) : base(String.Format("Key value {0} not found in data source", missingKey))
        {
            m_keyMissingData = missingKey;
        }

        public object KeyMissingData
        {
            get { return m_keyMissingData; }
        }
    }

    /// <summary>
    /// The base class for query settings used for the loading and caching of data.
    /// </summary>
    [Serializable]
    public abstract class QuerySettings : ICloneable
    {
        /// <summary>
        /// Added to allow inheritors to construct QuerySettings instances.
        /// </summary>
        protected QuerySettings()
        {
        }

        /// <summary>
        /// Creates a shallow copy of this object.
        /// </summary>
        /// <returns>A shallow copy of this object.</returns>
        public object Clone()
        {
            // This is a shallow copy: reference-typed fields in subclasses are shared between the
            // copy and the original.
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// Indicates a record is locked in the data store.
    /// </summary>
    [Serializable]
    public class RecordInUseException : DatabaseException
    {
        /// <summary>
        /// Can be used to indicate a record is in use. Typical message might be a SQL dump.
        /// </summary>
        /// <param name="message">The message.</param>
        public RecordInUseException(string message) : this(message, null) { }

        /// <summary>
        /// Can be used to indicate a record is in use. Typical message might be a SQL dump.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public RecordInUseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Alternative constructor for a RecordInUseException.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public RecordInUseException(Exception innerException) : base(innerException.Message, innerException)
        {
        }

        /// <summary>
        /// Constructor for Serialization support.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public RecordInUseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Indicates a specific entity typically indexed by key was not found.
    /// </summary>
    [Serializable]
    public class RecordNotFoundException : DatabaseException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordNotFoundException"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="message">The message.</param>
        public RecordNotFoundException(string key, string message) : this(key, message, null) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordNotFoundException"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="innerException">The inner exception.</param>
        public RecordNotFoundException(string key, Exception innerException) : this(key, innerException.Message, innerException) { }
        #endregion // Constructors

        /// <summary>
        /// Starts as empty, so an instance built by the serialization constructor reports an empty
        /// key.
        /// </summary>
        private string m_key = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordNotFoundException"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public RecordNotFoundException(string key, string message, Exception innerException)
            : base(message, innerException)
        {
            // A null key passed here is stored as null and overrides the empty default.
            this.m_key = key;
        }
        /// <summary>
        /// Constructor for Serialization support.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public RecordNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// The key for the record type this exception is thrown for.
        /// </summary>
        /// <value>The key.</value>
        public string Key
        {
            // Returns the key text supplied when the exception was built, or empty when none was
            // set.
            get { return m_key; }
        }
    }

    /// <summary>
    /// An exception thrown to indicate that an attempted action is not allowed based upon security model
    /// </summary>
    [Serializable]
    public class SecurityException : FrameworkException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SecurityException.
        /// </summary>
        public SecurityException() { }

        /// <summary>
        /// Initializes a new instance of the SecurityException.
        /// </summary>
        /// <param name="message">The message provided with this exception.</param>
        public SecurityException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the SecurityException.
        /// </summary>
        /// <param name="message">The message provided with this exception.</param>
        /// <param name="innerException">The inner exception previously thrown.</param>
        public SecurityException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Constructor for Serialization support.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public SecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion // Constructors
    }

    /// <summary>
    /// Indicates stale data was encountered while trying to update database.
    /// </summary>
    [Serializable]
    public class StaleRecordException : DatabaseException
    {
        /// <summary>
        /// Indicates stale data was encountered while trying to update database.
        /// </summary>
        /// <param name="message">The message.</param>
        public StaleRecordException(string message) : this(message, null) { }

        /// <summary>
        /// Indicates stale data was encountered while trying to update database.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public StaleRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Alternative constructor for StaleRecordException.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public StaleRecordException(Exception innerException) : base(innerException.Message, innerException)
        {
        }

        /// <summary>
        /// Constructor for Serialization support.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public StaleRecordException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Invalid index is requested on database table.
    /// </summary>
    [Serializable]
    public class TableNotFoundException : DatabaseException
    {
        /// <summary>
        /// Invalid index is requested on database table.
        /// </summary>
        /// <param name="message">The message.</param>
        public TableNotFoundException(string message) : this(message, null) { }

        /// <summary>
        /// Invalid index is requested on database table.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public TableNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Alternative constructor for TableNotFoundException.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public TableNotFoundException(Exception innerException) : base(innerException.Message, innerException)
        {
        }

        /// <summary>
        /// Constructor for Serialization support.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public TableNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
