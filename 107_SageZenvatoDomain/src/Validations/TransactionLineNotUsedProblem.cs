/*
 * Validation problem for an unused transaction line, created from a wrapped framework problem plus
 * its parent component, or directly from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class TransactionLineNotUsedProblem : ValidationProblem
{
    internal TransactionLineNotUsedProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem) { }

    internal TransactionLineNotUsedProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg) {}
}
