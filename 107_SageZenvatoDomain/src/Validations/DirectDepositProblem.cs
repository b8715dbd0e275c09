/*
 * Validation problem about direct deposit, created from a wrapped framework problem plus its
 * parent component, or directly from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class DirectDepositProblem : ValidationProblem
{
    internal DirectDepositProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
    }

    internal DirectDepositProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg)
    {
    }
}
