/*
 * Recipient of a notification rule: a Guid, a flag telling a role from a user, and a selection
 * state. Equality and hashing use all three, and the ID string is carried alongside without
 * affecting either.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public class NotificationRuleRecipient
    {
        private Guid m_guid;
        private bool m_isRole;
        private bool m_isSelected;
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        private string m_id;

        public NotificationRuleRecipient(Guid guid, bool isRole, bool isSelected)
        {
            this.m_guid = guid;
            this.m_isRole = isRole;
            this.m_isSelected = isSelected;
        }

        public override bool Equals(object obj)
        {
            bool areEqual = false;
            NotificationRuleRecipient ruleRecipient = obj as NotificationRuleRecipient;

            if (ruleRecipient != null)
            {
                areEqual = this.IsRole == ruleRecipient.IsRole &&
                           this.Guid == ruleRecipient.Guid &&
                           this.IsSelected == ruleRecipient.IsSelected;
            }
            return areEqual;
        }
        public override int GetHashCode()
        {
            // A selected user and an unselected role with the same Guid both add 1 and so hash
            // alike while being unequal.
            return this.Guid.GetHashCode() + (this.IsRole ? 1 : 0) +
                            (this.IsSelected ? 1 : 0);
        }

        #region Accessors

        public Guid Guid
        {
            get { return this.m_guid; }
        }

        public bool IsRole
        {
            get { return this.m_isRole; }
        }

        public bool IsSelected
        {
            get { return this.m_isSelected; }
            // Changing selection changes Equals and GetHashCode, so an instance already in a
            // hashed collection is not found after the change.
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
