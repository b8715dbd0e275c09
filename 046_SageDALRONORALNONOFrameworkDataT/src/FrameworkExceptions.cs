using System;
using System.Runtime.Serialization;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// Root of the exceptions the data framework raises itself.
    /// </summary>
    [Serializable]
    public class FrameworkException : Exception
    {
        public FrameworkException() { }
        public FrameworkException(string message) : base(message) { }
        public FrameworkException(string message, Exception innerException) : base(message, innerException) { }
        public FrameworkException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A failure reported by the data store. The data manager turns provider exceptions into this
    /// class or into one of its subclasses.
    /// </summary>
    [Serializable]
    public class DatabaseException : FrameworkException
    {
        public DatabaseException(string message) : base(message) { }
        public DatabaseException(string message, Exception innerException) : base(message, innerException) { }
        public DatabaseException(Exception innerException) : base(innerException.Message, innerException) { }
        public DatabaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The record changed or vanished under the caller, or a lock on it could not be had.
    /// </summary>
    [Serializable]
    public class ConcurrencyException : DatabaseException
    {
        public ConcurrencyException(string message) : base(message) { }
        public ConcurrencyException(string message, Exception innerException) : base(message, innerException) { }
        public ConcurrencyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A write would give a unique key a value that is already stored. (Btrieve 5)
    /// </summary>
    [Serializable]
    public class DuplicateValueException : DatabaseException
    {
        public DuplicateValueException(string message) : base(message) { }
        public DuplicateValueException(Exception innerException) : base(innerException) { }
        public DuplicateValueException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A write tried to change a key that may not be modified. (Btrieve 10)
    /// </summary>
    [Serializable]
    public class ModifiedImmutableKeyException : DatabaseException
    {
        public ModifiedImmutableKeyException(Exception innerException) : base(innerException) { }
        public ModifiedImmutableKeyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The database server refused the connection.
    /// </summary>
    [Serializable]
    public class ConnectionRefusedException : DatabaseException
    {
        public ConnectionRefusedException(Exception innerException) : base(innerException) { }
        public ConnectionRefusedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The database engine has no connection licence left for this session. (Btrieve 161)
    /// </summary>
    [Serializable]
    public class ConnectionLicenseException : DatabaseException
    {
        public ConnectionLicenseException(Exception innerException) : base(innerException) { }
        public ConnectionLicenseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A table is locked by another user or could not be opened. (Btrieve 85, 88)
    /// </summary>
    [Serializable]
    public class TableLockedException : DatabaseException
    {
        public TableLockedException(string message) : base(message) { }
        public TableLockedException(Exception innerException) : base(innerException) { }
        public TableLockedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A context (global or company) was asked for while none is open.
    /// </summary>
    [Serializable]
    public class ContextUnavailableException : FrameworkException
    {
        public ContextUnavailableException() : base("The requested context is not available.") { }
        public ContextUnavailableException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
