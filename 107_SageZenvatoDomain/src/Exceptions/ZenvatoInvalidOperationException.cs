namespace Sage.Zenvato.Domain.Exceptions;

/// <summary>
/// Signifies that the current execution context is invalid for the current operation. For example, attempting to modify
/// a <c>ReadOnly</c> entity will result in a <c>ZenvatoInvalidOperationException</c>.
/// </summary>
public class ZenvatoInvalidOperationException : DomainException
{
    /// <summary>
    /// Base type for operations that are invalid in the current context, such as writing to
    /// read-only entities.
    /// </summary>
    public ZenvatoInvalidOperationException(string message) : base(message)
    {
    }
}
