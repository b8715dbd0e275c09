/*
 * Validation problem for transaction lines whose sum is not zero, built from a wrapped framework
 * problem and its parent component, or from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class TransactionLinesSumNotZeroProblem : ValidationProblem
{
    internal TransactionLinesSumNotZeroProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
    }

    internal TransactionLinesSumNotZeroProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg)
    {
    }
}
