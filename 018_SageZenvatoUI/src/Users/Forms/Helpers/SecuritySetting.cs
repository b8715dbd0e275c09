/*
 * Models one row of a role's security tree. A row is either a leaf bound to a permission, whose
 * access level is read from and written back to the role, or a summary whose level and
 * availability are aggregated from the children attached by AddChild. Setting AccessLevel first
 * normalizes the value by the row's SettingType, then pushes it down to the children or, on a
 * leaf, into the role. Module rows carry ModuleArgs and report availability from the module's
 * security method instead of an access level.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using System.Collections;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public class SecuritySetting
    {
        #region Enums
        /// <summary>
        /// These values decide how SetSafeAccess snaps a requested level. None and Custom get no
        /// snapping, so such rows store whatever level they are given. NoneFull is an alias of
        /// Standard, not a separate value.
        /// </summary>
        public enum SettingType
        {
            Standard = 0,
            Advanced = 4,
            ReadFull = 1,
            None = -1,
            Custom = 5,
            // The name SecurityControl gives the rows that only switch between no access and full.
            NoneFull = Standard
        }

        /// <summary>
        /// The numeric order matters: AddChild sums these values, so Available must stay 0 and
        /// NotAvailable 1 for the summary test in AvailableTypeSetting to work.
        /// </summary>
        public enum AvailableType
        {
            Available,
            NotAvailable,
            Custom
        }
        #endregion
        #region Members
        private string m_name;
        private PermissionType m_permission;
        private Role m_role;
        private AccessLevel m_accessLevel;
        private SecuritySetting m_parent;
        private SettingType m_settingType;
        private ArrayList m_children = new ArrayList();
        private bool m_bIsSummary;
        private string m_helpText;
        private AvailableType m_availableType;
        private bool m_needsModuleTranslation;
        /// <summary>
        /// This is the sum of the children's AvailableType values, taken as each child is added.
        /// Later changes to a child's availability don't update it.
        /// </summary>
        private int m_sumChildLevel;
        private ModuleArgs m_module;
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="permission"></param>
        /// <param name="role"></param>
        /// <param name="settingType"></param>
        /// <param name="parent"></param>
        public SecuritySetting(string name,
            PermissionType permission,
            Role role,
            SettingType settingType,
            SecuritySetting parent,
            string helpText,
            ModuleArgs module)
        {
            m_needsModuleTranslation = (PermissionType.AvailableForModules == permission);
            m_name = name;
            m_permission = permission;
            m_role = role;
            m_settingType = settingType;
            m_parent = parent;
            m_helpText = helpText;
            m_module = module;
            if (null != module)
            {
                m_availableType = TranslateAvailableType(module);
            }
            // NoPermission marks an ordinary group summary, and AvailableForModules without a
            // module marks a module group summary. Neither reads an access level from the role; a
            // summary's level comes from AddChild.
            if (PermissionType.NoPermission == permission
                || (PermissionType.AvailableForModules == permission && null == module))
            {
                m_bIsSummary = true;
            }
            else
            {
                m_bIsSummary = false;
                // Reads the stored level only for permissions at or above NoPermission in the
                // enum's underlying values. For other permissions the field keeps its default.
                if (permission >= PermissionType.NoPermission)
                {
                    this.m_accessLevel = role.GetAccessLevel(permission);
                }
            }
        }
        #region Properties
        /// <summary>
        /// Child rows get four leading spaces and rows without a parent get one, which gives the
        /// list its indentation. Callers comparing names trim first.
        /// </summary>
        public string Name
        {
            get
            {
                string ret = null;
                ret = " " + m_name;
                if (null != m_parent)
                {
                    ret = "    " + m_name;
                }
                return ret;
            }
        }
        public string Name2
        {
            get
            {
                return "Hack";
            }
        }
        public string AccessLevelString 
        { 
            // Returns the enum's underlying integer as text. Assigning to this property has no
            // effect.
            get { return ((int)m_accessLevel).ToString(); } 
            set { } 
        }
        public string AccessLevelStringPFA
        {
            get
            {
                // Module rows answer by availability, and summaries by their children's sum. Other
                // rows map the access level, and any level not listed, including Custom, reads as
                // custom access.
                if (m_needsModuleTranslation)
                {
                    switch (AvailableTypeSetting)
                    {
                        case AvailableType.Available:
                            return " Available";
                        case AvailableType.NotAvailable:
                            return " Not Currently Available";
                        case AvailableType.Custom:
                        default:
                            return " Custom";
                    }
                }
                else if (m_accessLevel == AccessLevel.FullAccess)
                    return " Full Access";
                else if(m_accessLevel == AccessLevel.Edit)
                    return " Edit";
                else if(m_accessLevel == AccessLevel.Add)
                    return " Add";
                else if(m_accessLevel == AccessLevel.ViewOnly)
                    return " View Only";
                else if (m_accessLevel == AccessLevel.None)
                    return " No Access";
                else
                    return " Custom Access";
            }
        }
        /// <summary>
        /// Access level property.  When access level is changed to a more restrictive
        /// value, all child access will be changed to a more restrictive level if necessary
        /// </summary>
        public AccessLevel AccessLevel
        {
            get { return m_accessLevel; }
            set
            {
                // SetSafeAccess stores the normalized level. On Custom it stores Custom and stops
                // here, so neither the children nor the role change.
                if (!SetSafeAccess(value)) {return;}

                SecuritySetting setting;
                if (m_children.Count > 0)
                {
                    IEnumerator enu = m_children.GetEnumerator();
                    while (enu.MoveNext())
                    {
                        if (enu.Current is SecuritySetting)
                        {
                            setting = (SecuritySetting)enu.Current;
                            // Children receive the parent's normalized level and normalize it
                            // again by their own type. For example, an advanced summary set to
                            // Edit passes Edit, which a standard child turns into FullAccess. The
                            // parent's own field is not recomputed afterwards.
                            setting.AccessLevel = m_accessLevel;
                        }
                    }
                }
                else
                {
                    // Only leaves write to the role; summaries reach it through their children.
                    m_role.SetAccessLevel(m_permission, m_accessLevel);
                }
            }
        }

        public PermissionType Permission
        {
            get { return m_permission; }
        }
        public SettingType SecuritySettingType
        {
            get { return m_settingType; }
        }
        public AvailableType AvailableTypeSetting
        {
            get
            {
                // For a summary, a sum of 0 means every child is available, and a sum equal to the
                // child count means every child is unavailable, given children valued 0 or 1. For
                // example, three children with one unavailable sum to 1 and read as Custom.
                if (m_children.Count > 0)
                {
                    if (0 == m_sumChildLevel)
                    {
                        return AvailableType.Available;
                    }
                    else if (m_sumChildLevel == m_children.Count)
                    {
                        return AvailableType.NotAvailable;
                    }
                    else
                    {
                        return AvailableType.Custom;
                    }
                }
                else
                {
                    return m_availableType;
                }
            }
        }
        public bool IsSummary { get { return m_bIsSummary; } }
        public string HelpText { get { return m_helpText; } }
        public SecuritySetting Parent { get { return m_parent; } }
        public ArrayList Children { get { return m_children; } }
        public bool IsForModule { get { return m_needsModuleTranslation; } }
        #endregion
        #region Methods
        public void AddChild(SecuritySetting child)
        {
            m_children.Add(child);
            // Recomputes the summary level over all children: the common level if they all match,
            // otherwise Custom. It writes the field directly, so the setter's propagation and role
            // update are bypassed.
            AccessLevel sumLevel = child.AccessLevel;
            m_sumChildLevel += (int)child.AvailableTypeSetting;
            foreach (SecuritySetting setting in m_children)
            {
                if (setting.AccessLevel != sumLevel)
                {
                    sumLevel = AccessLevel.Custom;
                    break;
                }
            }
            m_accessLevel = sumLevel;
        }
        protected bool SetSafeAccess(AccessLevel accessLevel)
        {
            m_accessLevel = accessLevel;
            if (AccessLevel.Custom == accessLevel) 
            { 
                return false; 
            }
            if (SettingType.Advanced == SecuritySettingType)
            {
                m_accessLevel = accessLevel;
            }
            else if (SettingType.Standard == SecuritySettingType)
            {
                // Standard rows become two-state: Edit or above, by underlying value, stores
                // FullAccess, and anything lower stores None.
                if (accessLevel >= AccessLevel.Edit)
                {
                    m_accessLevel = AccessLevel.FullAccess;
                }
                else
                {
                    m_accessLevel = AccessLevel.None;
                }
            }
            else if (SettingType.ReadFull == SecuritySettingType)
            {
                // Read/full rows store ViewOnly rather than None when the requested level is below
                // Edit.
                if (accessLevel >= AccessLevel.Edit)
                {
                    m_accessLevel = AccessLevel.FullAccess;
                }
                else
                {
                    m_accessLevel = AccessLevel.ViewOnly;
                }
            }
            return true;
        }
        private AvailableType TranslateAvailableType(ModuleArgs module)
        {
            if (null != module && null != module.SecurityMethod)
            {
                // The module method is called statically with the role as its single argument, and
                // its result is cast to bool, so it must return a bool. A missing module or method
                // means NotAvailable.
                if ((bool)module.SecurityMethod.Invoke(null, new object[] { m_role }))
                {
                    return AvailableType.Available;
                }
            }
            return AvailableType.NotAvailable;
        }
        #endregion

        /// <summary>
        /// Re-runs the module's security method for this row, e.g. after the role changes. A
        /// parent's aggregated sum is not refreshed by it.
        /// </summary>
        public void TranslateAvailableType()
        {
            m_availableType = TranslateAvailableType(m_module);
        }
    }
}
