using System.ComponentModel.Composition;

namespace MelmeNex.Core
{
    /// <summary>
    /// This structure is used throughout the the system to hold the three components that make up an advisor variable.
    /// The Key is koey that is both unique, and tells us where it is stored, it can be either based on the key itself, or
    /// a context.  Providing the context of the key is know as a fully qualified key name, and should be what becomes of the
    /// advisor config file and auditing file.
    /// </summary>
    public class RuleKeyTypeVariablexxxx
    {
        /// <summary>
        /// Key is a public field, not a property, so it is not exposed where only properties are
        /// read, such as data binding.
        /// </summary>
        public string Key;
        public string Value
        {
            get;
            set;
        }
        public RuleVariableType VariableType
        {
            get;
            set;
        }
    }

}
