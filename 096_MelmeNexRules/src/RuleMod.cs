using System;
using System.Collections.Generic;

namespace MelmeNex.Rules
{
    /// <summary>
    /// A pair of properties to modified. For use with typed serialization (not primitive types).
    /// </summary>
    [Serializable]
    public class RuleMod
    {
        public RuleMod()
        {
        }

        /// <summary>
        /// The guid of the target rule this rule mod should be applied to.
        /// </summary>
        public Guid TargetRuleGuid { get; set; }

        /// <summary>
        /// Starts as an empty list so that deserialization and ExecuteActionInternal can enumerate
        /// the mods without a null check.
        /// </summary>
        private List<PropertyMod> m_propertyMods = new List<PropertyMod>();
        /// <summary>
        /// The properties to change and their values.
        /// </summary>
        public List<PropertyMod> PropertyMods
        {
            // The setter allows a null list, which would make the loops over PropertyMods throw.
            get { return m_propertyMods; }
            set { m_propertyMods = value; }
        }
    }
}
