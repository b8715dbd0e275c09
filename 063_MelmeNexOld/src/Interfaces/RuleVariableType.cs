using System;
namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the rule variable types
    /// </summary>
    public enum RuleVariableType
    {
        /// <summary>
        /// Unknown is the first value (0), which matches the default RuleVariable sets in its
        /// constructor.
        /// </summary>
        Unknown,
        Int,
        Double,
        String,
        Date,
        IList,
        IDictionary
    }
}
