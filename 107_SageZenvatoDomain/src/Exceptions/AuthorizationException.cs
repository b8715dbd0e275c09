/*
 * Domain exception that records which authorization result caused the failure, alongside its
 * message and optional inner exception.
 */
using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Exceptions;

public class AuthorizationException : DomainException
{
    /// <summary>
    /// Set only by the constructors, so the failure code is fixed once the exception is built.
    /// </summary>
    public AuthorizationResult AuthorizationFailureCode { get; private set; }

    public AuthorizationException(AuthorizationResult failureCode, string message, Exception innerException)
        : base(message, innerException)
    {
        this.AuthorizationFailureCode = failureCode;
    }

    public AuthorizationException(AuthorizationResult failureCode, string message)
        : base(message)
    {
        this.AuthorizationFailureCode = failureCode;
    }
}
