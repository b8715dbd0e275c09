/*
 * Domain exception for drive access failures, with a message and optionally the underlying cause
 * as inner exception.
 */
using System;

namespace Sage.Zenvato.Domain.Exceptions;

public class SageDriveAccessException : DomainException
{
    public SageDriveAccessException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public SageDriveAccessException(string message)
        : base(message)
    {
    }
}
