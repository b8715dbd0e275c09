namespace Sage.Zenvato.Domain.Exceptions;

/// <summary>
/// Signifies that the entity is <c>ReadOnly</c>.
/// </summary>
public class ReadOnlyEntityException : ZenvatoInvalidOperationException
{
    /// <summary>
    /// Subclass of ZenvatoInvalidOperationException, so catch blocks for that type also catch this
    /// one.
    /// </summary>
    public ReadOnlyEntityException(string message) : base(message)
    {
    }
}
