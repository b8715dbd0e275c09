/*
 * Selectable value in a notification rule condition, identified by a Guid and a
 * NotificationRulesValueType; equality and hashing use the Guid, type and selection state, while
 * ID is carried alongside and left out of both.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public class NotificationRuleConditionValue
    {
        private Guid m_guid;
        private NotificationRulesValueType m_type;
        private bool m_isSelected;
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        private string m_id;

        public NotificationRuleConditionValue(Guid guid, NotificationRulesValueType type, bool isSelected)
        {
            this.m_guid = guid;
            this.m_type = type;
            this.m_isSelected = isSelected;
        }

        /// <summary>
        /// IsSelected is settable, so toggling it changes Equals and the hash; an instance already
        /// held in a hashed collection is not found after a toggle.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool areEqual = false;
            NotificationRuleConditionValue ruleValue = obj as NotificationRuleConditionValue;

            if (ruleValue != null)
            {
                areEqual = this.Guid == ruleValue.Guid &&
                           this.Type == ruleValue.Type &&
                           this.IsSelected == ruleValue.IsSelected;
            }
            return areEqual;
        }
        public override int GetHashCode()
        {
            // Adds the Guid hash, the type's integer value and 1 when selected, wrapping on
            // overflow; equal objects get equal hashes.
            return this.Guid.GetHashCode() + (int)this.Type +
                (this.IsSelected ? 1 : 0);
        }

        #region Accessors
        public NotificationRulesValueType Type
        {
            get { return this.m_type; }
        }

        public Guid Guid
        {
            get { return this.m_guid; }
        }

        public bool IsSelected
        {
            get { return this.m_isSelected; }
            set { this.m_isSelected = value; }
        }

        public string ID
        {
            get { return this.m_id; }
            set { this.m_id = value; }
        }
        #endregion
    }
}
