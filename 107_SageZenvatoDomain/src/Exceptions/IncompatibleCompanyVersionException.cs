/*
 * Domain exception for an incompatible company version; it requires a message.
 */
namespace Sage.Zenvato.Domain.Exceptions;

public class IncompatibleCompanyVersionException : DomainException
{
    public IncompatibleCompanyVersionException(string message) : base(message)
    {
    }
}
