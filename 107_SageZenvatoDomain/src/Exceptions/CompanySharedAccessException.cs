/*
 * Domain exception for shared company access, built with or without a message.
 */
namespace Sage.Zenvato.Domain.Exceptions;

public class CompanySharedAccessException : DomainException
{
    public CompanySharedAccessException()
    {
    }
    public CompanySharedAccessException(string message)
        : base(message)
    {
    }
}
