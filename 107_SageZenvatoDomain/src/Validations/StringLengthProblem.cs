/*
 * Validation problem for a string whose length is out of range, recording the allowed minimum and
 * maximum and whether the actual length fell below or above them.
 */
using System;
using Sage.Zenvato.Domain.Entities;

namespace Sage.Zenvato.Domain.Validations;

public class StringLengthProblem : ValidationProblem
{
    #region RangeErrorType enum

    public enum RangeErrorType
    {
        Below,
        Above
    }
    #endregion

    internal StringLengthProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
        if (wrappedValidationProblem.MinMaxValue != null)
        {
            // If MinMaxValue is not an int min/max record, the cast yields null and the lengths
            // and range error all keep their defaults.
            var minMax = wrappedValidationProblem.MinMaxValue as Sage.DALRONO.RALNONO.Framework.BusinessLogic.MinMaxValueProblemData<Int32>;

            if (minMax != null)
            {
                MinLength = minMax.MinValue;
                MaxLength = minMax.MaxValue;

                // Below is tested second, so it wins if both hold; for value 12 with range 1 to 10
                // only Above is set, and a value within range leaves the default, Below.
                if (minMax.Value.CompareTo(minMax.MaxValue) > 0)
                    RangeError = RangeErrorType.Above;

                if (minMax.Value.CompareTo(minMax.MinValue) < 0)
                    RangeError = RangeErrorType.Below;
            }
        }
    }

    internal StringLengthProblem(ProblemSeverity severity, string propertyName, string msg, int value, int minLength, int maxLength) : base(severity, propertyName, msg)
    {
        MinLength = minLength;
        MaxLength = maxLength;

        if (value.CompareTo(maxLength) > 0)
            RangeError = RangeErrorType.Above;

        if (value.CompareTo(minLength) < 0)
            RangeError = RangeErrorType.Below;    
    }

    public int MinLength { get; internal set; }

    public int MaxLength { get; internal set; }

    public RangeErrorType RangeError { get; internal set; }
}
