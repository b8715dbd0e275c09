/*
 * Root of the domain exception types, derived from ApplicationException; each constructor passes
 * its arguments straight to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.Zenvato.Domain.Exceptions;

public class DomainException : ApplicationException
{
    public DomainException()
    {
    }

    public DomainException(string message) : base(message)
    {
    }

    /// <summary>
    /// Serialization constructor for rebuilding the exception from stored data.
    /// </summary>
    public DomainException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public DomainException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
