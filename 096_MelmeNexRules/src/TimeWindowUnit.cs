/*
 * Names six time units, from seconds up to months.
 */
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    public enum TimeWindowUnit
    {
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month
    }
}
