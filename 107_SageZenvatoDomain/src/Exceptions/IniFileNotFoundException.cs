/*
 * Domain exception for a missing ini file; it requires a message.
 */
namespace Sage.Zenvato.Domain.Exceptions;

public class IniFileNotFoundException : DomainException
{
    public IniFileNotFoundException(string message) : base(message)
    {
    }
}
