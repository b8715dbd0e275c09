/*
 * Domain exception for a closed company, built with or without a message.
 */
namespace Sage.Zenvato.Domain.Exceptions;

public class CompanyClosedException : DomainException
{
    public CompanyClosedException()
    {
    }
    public CompanyClosedException(string message)
        : base(message)
    {
    }
}
