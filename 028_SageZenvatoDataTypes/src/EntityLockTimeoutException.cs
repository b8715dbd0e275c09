/*
 * Serializable DatabaseException subtype raised for an entity lock timeout; each constructor
 * passes its message, inner exception or serialization data straight to the base.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Runtime.Serialization;

namespace Sage.Zenvato.DataTypes
{
    [Serializable]
    public class EntityLockTimeoutException : DatabaseException
    {
        public EntityLockTimeoutException(string message)
            : base(message)
        {
        }

        public EntityLockTimeoutException(string message, Exception innerException)
            :base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor the runtime formatter calls when rebuilding the exception.
        /// </summary>
        public EntityLockTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
