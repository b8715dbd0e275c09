using System;
using Entity = Sage.Zenvato.Domain.Entities;
using SBD = Sage.DALRONO.RALNONO.Framework;




namespace Sage.Zenvato.Domain.Validations
{
    /// <summary>
    /// Problem type for a value out of range validation problem. The underlying type
    /// must implement IComparable in order to compute RangeError
    /// </summary>
    /// <typeparam name="T">The type of the value being checked for range.</typeparam>
    public class ValueOutOfRangeProblem<T> : ValidationProblem where T : IComparable<T>
    {
        /// <summary>
        /// Internal based constructor for ValueOutOfRangeProblem
        /// </summary>
        internal ValueOutOfRangeProblem(Entity.ValidatingComponent parent, SBD.DataTypes.ValidationProblem wrappedValidationProblem)
            : base(parent, wrappedValidationProblem)
        {
            // MinValue, MaxValue and RangeError stay at their defaults when the wrapped problem
            // carries no min/max data or carries data for a type other than T.
            if (null != wrappedValidationProblem.MinMaxValue)
            {
                // The "as" cast yields null rather than throwing when the payload's generic type
                // differs from T, so a mismatched payload is silently ignored.
                SBD.BusinessLogic.MinMaxValueProblemData<T> minMaxData
                    = wrappedValidationProblem.MinMaxValue as SBD.BusinessLogic.MinMaxValueProblemData<T>;
                if (null != minMaxData)
                {
                    MinValue = minMaxData.MinValue;
                    MaxValue = minMaxData.MaxValue;
                    // This needs the bounds already assigned, because CalculateErrorRange compares
                    // against the MinValue and MaxValue properties.
                    CalculateErrorRange(minMaxData.Value);
                }
            }
        }

        /// <summary>
        /// A constructor for unit testing and so this class can be
        /// constructed in a non-CLR lists application. Will calculate
        /// the range error if the value is out of range.
        /// </summary>
        /// <param name="severity">The severity to be given to this validation</param>
        /// <param name="propertyName">The property path to give to the UserInputPath</param>
        /// <param name="msg">The message to be given to the validation problem</param>
        /// <param name="value">The value that is to be deemed out of range and the source of the out of range value</param>
        /// <param name="minValue">The minimum value that the value can be without triggering the range checker</param>
        /// <param name="maxValue">The maximum value that the value can be without triggering the range checker</param>
        internal ValueOutOfRangeProblem(ProblemSeverity severity, string propertyName, string msg,
                                      T value, T minValue, T maxValue)
            : base(severity, propertyName, msg)
        {
            this.MinValue = minValue;
            this.MaxValue = maxValue;

            // The bounds must be set before this call; a value inside the range leaves RangeError
            // at its default.
            CalculateErrorRange(value);
        }

        /// <summary>
        /// Gets the MinValue of the valid range for this problem
        /// </summary>
        public T MinValue { get; internal set; }

        /// <summary>
        /// Gets the MaxValue of the valid range for this problem
        /// </summary>
        public T MaxValue { get; internal set; }

        /// <summary>
        /// Enum defining whether the value was out of range below or above the
        /// valid range of the problem
        /// </summary>
        public enum RangeErrorType
        {
            /// <summary>
            /// Below is the first member and therefore the default value of RangeError, which is
            /// what an in-range or unparsed value reports.
            /// </summary>
            Below,
            Above
        }

        public RangeErrorType RangeError { get; internal set; }

        private void CalculateErrorRange(T value)
        {
            // Above is tested first, so if MinValue is greater than MaxValue a value above both
            // bounds reports Above. For example, with range 1..10, a value of 12 gives Above and 0
            // gives Below.
            if (value.CompareTo(this.MaxValue) > 0)
            {
                RangeError = RangeErrorType.Above;
            }
            else if (value.CompareTo(this.MinValue) < 0)
            {
                RangeError = RangeErrorType.Below;
            }
        }
    }
}
