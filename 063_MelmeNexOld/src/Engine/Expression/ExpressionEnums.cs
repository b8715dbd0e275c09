using System;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Threshold comparison operators
    /// </summary>
    public enum ThresholdOperator
    {
        /// <summary>
        /// The numeric values can appear in persisted rule data, so they shouldn't be renumbered.
        /// </summary>
        Equal = 0,
        GreaterThan = 1,
        GreaterThanOrEqual = 2,
        LessThan = 3,
        LessThanOrEqual = 4
    }

    /// <summary>
    /// Units of a time window
    /// </summary>
    public enum TimeWindowUnit
    {
        /// <summary>
        /// Units are ordered from smallest to largest. Month has no fixed length, so any conversion
        /// to a span has to handle it specially.
        /// </summary>
        Second = 0,
        Minute = 1,
        Hour = 2,
        Day = 3,
        Week = 4,
        Month = 5
    }

    /// <summary>
    /// Value types
    /// </summary>
    public enum ValueTypes
    {
        /// <summary>
        /// Complex covers values that aren't one of the scalar types listed above.
        /// </summary>
        String = 0,
        Boolean = 1,
        Int32 = 2,
        Int64 = 3,
        Double = 4,
        Decimal = 5,
        DateTime = 6,
        Guid = 7,
        Complex = 8
    }
}
