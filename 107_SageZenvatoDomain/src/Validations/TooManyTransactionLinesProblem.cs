/*
 * Validation problem for too many transaction lines, created from a wrapped framework problem plus
 * its parent component, or directly from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class TooManyTransactionLinesProblem : ValidationProblem
{
    internal TooManyTransactionLinesProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem) { }

    internal TooManyTransactionLinesProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg) {}
}
