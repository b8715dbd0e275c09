/*
 * Domain exception for an unregistered product; its constructors are internal, so only this
 * assembly can create it.
 */
using System;

namespace Sage.Zenvato.Domain.Exceptions;

public class ProductNotRegisteredException : DomainException
{
    internal ProductNotRegisteredException(string message) : base(message)
    {
    }

    internal ProductNotRegisteredException(string message, System.Exception innerException) : base(message, innerException)
    {
    }
}
