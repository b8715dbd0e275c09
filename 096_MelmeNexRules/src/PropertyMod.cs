using System;

namespace MelmeNex.Rules
{
    /// <summary>
    /// A pair of properties to modified. For use with primitive types (including strings).
    /// </summary>
    [Serializable]
    public class PropertyMod
    {
        /// <summary>
        /// The parameterless constructor is needed for XML serialization.
        /// </summary>
        public PropertyMod()
        {
        }

        public PropertyMod(string propertyName, string propertyValue)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        /// <summary>
        /// When set and found among the expression variables, this variable's value overrides
        /// PropertyValue at execution.
        /// </summary>
        public string PropertyVariable { get; set; }
    }
}
