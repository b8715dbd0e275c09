/*
 * Validation problem for a reference to an inactive entity, built from a wrapped framework problem
 * and parent component, or from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class InactiveEntityReferenceProblem : ValidationProblem
{
    internal InactiveEntityReferenceProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
    }

    internal InactiveEntityReferenceProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg)
    {
    }
}
