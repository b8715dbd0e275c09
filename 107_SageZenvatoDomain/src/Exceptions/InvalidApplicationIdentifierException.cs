namespace Sage.Zenvato.Domain.Exceptions;

/// <summary>
/// Signifies that the <c>ApplicationIdentifier</c> argument to Domain BootStrapper.BootStrap is invalid.
/// </summary>
public class InvalidApplicationIdentifierException : DomainException
{
    /// <summary>
    /// Raised when the application identifier given to BootStrap is rejected.
    /// </summary>
    public InvalidApplicationIdentifierException(string message) : base(message)
    {
    }
}
