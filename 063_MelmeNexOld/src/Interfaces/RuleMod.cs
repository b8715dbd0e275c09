using System;
using System.Collections.Generic;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Contains information on the rule to modify, and the properties that should be modified. <see cref="IRuleModifier">IRuleModifier</see>
    /// </summary>
    [Serializable]
    public class RuleMod
    {
        public RuleMod()
        {
        }

        /// <summary>
        /// Starts as an empty list, but the setter accepts null, so readers cannot rely on a
        /// non-null list.
        /// </summary>
        private List<PropertyMod> m_propertyMods = new List<PropertyMod>();

        /// <summary>
        /// The GUID for the rule that should be modified.
        /// </summary>
        public Guid TargetRuleGuid { get; set; }

        /// <summary>
        /// The property changes that should be applied to the targeted rule.
        /// </summary>
        public List<PropertyMod> PropertyMods
        {
            get
            {
                return m_propertyMods;
            }
            set
            {
                m_propertyMods = value;
            }
        }
    }

    /// <summary>
    /// Name and value are both plain strings; turning the value into the property's own type is
    /// left to whoever applies the change.
    /// </summary>
    [Serializable]
    public class PropertyMod
    {
        public PropertyMod()
        {
        }

        public PropertyMod(string propertyName, string propertyValue)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }

        /// <summary>
        /// The rule property that should be changed.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// The value that the specified property should be set to.
        /// </summary>
        public string PropertyValue { get; set; }
    }
}
