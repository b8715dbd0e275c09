using Sage.Zenvato.Domain.Entities;

namespace Sage.Zenvato.Domain.Validations;

/// <summary>
/// A conversion target used when there is no mapping for the specific wrapped validation problem.
/// </summary>
public class UnspecifiedValidationProblem : ValidationProblem
{
    /// <summary>
    /// Only a wrapping constructor exists, so this type is produced only by converting a wrapped
    /// problem.
    /// </summary>
    internal UnspecifiedValidationProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedProblem) : base(parent, wrappedProblem)
    { }
}
