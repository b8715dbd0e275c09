/*
 * Exception for attachment failures, carrying a message and optionally the underlying cause as its
 * inner exception.
 */
using System;

namespace Sage.Zenvato.Domain.Exceptions;

public class AttachmentException : DomainException
{
    public AttachmentException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public AttachmentException(string message)
        : base(message)
    {
    }
}
