/*
 * Lists five comparison operators, from equality through less-than-or-equal.
 */
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    public enum ThresholdOperator
    {
        Equal,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
    }
}
