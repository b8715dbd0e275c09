/*
 * Validation problem for transaction detail properties that are not set, built from a wrapped
 * framework problem and parent component, or from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class TransactionDetailPropertiesNotSetProblem : ValidationProblem
{
    internal TransactionDetailPropertiesNotSetProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
    }

    internal TransactionDetailPropertiesNotSetProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg)
    {
    }
}
