/*
 * Serializable DatabaseException subtype; constructors accept a message, a message with an inner
 * exception, an inner exception alone, or serialization data.
 */
using System;
using System.Runtime.Serialization;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.DataTypes
{
    [Serializable]
    public class InvalidDNSException : DatabaseException
    {
        /// <summary>
        /// Chains to the two-argument form with a null inner exception.
        /// </summary>
        public InvalidDNSException(String message)
            : this(message, null)
        {
        }

        public InvalidDNSException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Reuses the inner exception's message, so a null innerException throws
        /// NullReferenceException before the base runs.
        /// </summary>
        public InvalidDNSException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        public InvalidDNSException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
