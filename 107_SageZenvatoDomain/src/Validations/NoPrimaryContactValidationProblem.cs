/*
 * Validation problem for a missing primary contact, built from a wrapped framework problem and its
 * parent component, or from severity, property name and message; both pass straight to the base.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class NoPrimaryContactValidationProblem : ValidationProblem
{
    internal NoPrimaryContactValidationProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem)
        : base(parent, wrappedValidationProblem)
    {
    }

    internal NoPrimaryContactValidationProblem(ProblemSeverity severity, string propertyName, string msg)
        : base(severity, propertyName, msg)
    {
    }
}
