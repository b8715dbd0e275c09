/*
 * Domain exception for a type mismatch; it requires a message.
 */
namespace Sage.Zenvato.Domain.Exceptions;

public class TypeMismatchException : DomainException
{
    public TypeMismatchException(string message) : base(message)
    {
    }
}
