/*
 * Exception for secure-payload failures; every message gets a fixed prefix, and the one-argument
 * constructor passes no inner exception.
 */
using System;

namespace Sage.Zenvato.Collaboration
{
    public class SecurePayloadException : Exception
    {
        public SecurePayloadException(string message) : this(message, null)
        {
        }

        public SecurePayloadException(string message, Exception innerException) : base("A problem occurred processing a secure payload:" + message, innerException)
        {
        }
    }
}
