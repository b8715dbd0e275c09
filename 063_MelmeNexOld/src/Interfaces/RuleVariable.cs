namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines a rule variable
    /// </summary>
    public class RuleVariable
    {
        /// <summary>
        /// Sets up the rule variable with an unknown type
        /// </summary>
        public RuleVariable()
        {
            // The type stays Unknown until a caller sets it; Value alone carries no type
            // information.
            VariableType = RuleVariableType.Unknown;
        }

        /// <summary>
        /// Stores the rule value
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Stores the rule variable type
        /// </summary>
        public RuleVariableType VariableType { get; set; }
    }
}
