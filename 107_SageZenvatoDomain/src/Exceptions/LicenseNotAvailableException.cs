/*
 * Domain exception for an unavailable license; it requires a message.
 */
namespace Sage.Zenvato.Domain.Exceptions;

public class LicenseNotAvailableException : DomainException
{
    public LicenseNotAvailableException(string message) : base(message)
    {
    }
}
