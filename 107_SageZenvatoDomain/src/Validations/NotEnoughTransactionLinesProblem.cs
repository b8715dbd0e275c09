/*
 * Validation problem for too few transaction lines that can also report the expected line count,
 * taken from the wrapped problem or passed in directly.
 */
using System;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class NotEnoughTransactionLinesProblem : ValidationProblem
{
    internal NotEnoughTransactionLinesProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
        // With no MinMaxValue the count stays 0; otherwise it is converted to int, so a boxed 2,
        // for example, gives an ExpectedCount of 2.
        if (wrappedValidationProblem.MinMaxValue != null)
            ExpectedCount = Convert.ToInt32(wrappedValidationProblem.MinMaxValue);
    }

    internal NotEnoughTransactionLinesProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg)
    {}

    internal NotEnoughTransactionLinesProblem(ProblemSeverity severity, string propertyName, string msg, int expectedCount) : base(severity, propertyName , msg)
    {
        ExpectedCount = expectedCount;
    }

    public int ExpectedCount { get; internal set; }
}
