/*
 * Validation problem for an invalid entity reference, built from a wrapped framework problem and
 * its parent component, or from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class InvalidEntityReferenceProblem : ValidationProblem
{
    internal InvalidEntityReferenceProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
    }

    internal InvalidEntityReferenceProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg)
    {
    }
}
