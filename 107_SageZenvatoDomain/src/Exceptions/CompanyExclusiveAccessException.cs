/*
 * Domain exception for exclusive company access, built with or without a message.
 */
namespace Sage.Zenvato.Domain.Exceptions;

public class CompanyExclusiveAccessException : DomainException
{
    public CompanyExclusiveAccessException()
    {
    }
    public CompanyExclusiveAccessException(string message)
        : base(message)
    {
    }
}
