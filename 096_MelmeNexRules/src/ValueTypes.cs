/*
 * Enumerates nine value kinds: eight named after .NET types, plus Complex.
 */
namespace MelmeNex.Rules
{
    public enum ValueTypes
    {
        String,
        Boolean,
        Int32,
        Int64,
        Double,
        Decimal,
        DateTime,
        Guid,
        Complex,
    }
}
