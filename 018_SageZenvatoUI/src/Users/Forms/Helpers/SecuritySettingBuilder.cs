/*
 * Base class that turns a role's permissions into a flat list of SecuritySetting rows forming a
 * two-level tree. Each constructor stores the role and then calls the subclass's SetSecurityList,
 * which adds rows through AddSecuritySummary and AddSecurity. The last summary added becomes the
 * parent of later rows, so call order defines the grouping. CleanSecurityList then removes
 * summaries that gained no children. Static helpers create a builder by BuilderType, assign levels
 * in bulk, and reduce a list to one summary level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using System.Collections;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public abstract class SecuritySettingBuilder
    {
        public enum BuilderType
        {
            Customers,
            Vendors,
            GL,
            Employees,
            Inventory,
            Company,
            DashBoard,
            MyDashboard
        }

        /// <summary>
        /// Compared against trimmed row names and summary names to pick the My Dashboard resource
        /// keys and rows.
        /// </summary>
        internal static string MyDashboardTab = @"My Dashboard tab";

        #region Constructors
        /// <summary>
        /// SetSecurityList runs from the base constructor, before any subclass constructor body.
        /// Overrides can therefore rely only on base fields, whose initializers have already run.
        /// </summary>
        public SecuritySettingBuilder(Role role)
        {
            m_role = role;
            m_accessLevel = AccessLevel.None;
            
            // Without an access level, AddSecurity leaves the role's stored levels unchanged.
            m_bUseAccess = false;
            SetSecurityList();
            CleanSecurityList();
        }
        public SecuritySettingBuilder(Role role, AccessLevel accessLevel)
        {
            m_role = role;
            m_accessLevel = accessLevel;
            // With an access level, each valid permission added is also written to the role at
            // that level.
            m_bUseAccess = true;
            SetSecurityList();
            CleanSecurityList();
        }
        #endregion
        #region Members
        /// <summary>
        /// Holds summaries and leaves in the order they were added. Children also remain reachable
        /// through their summary's Children list.
        /// </summary>
        private ArrayList m_securityArray = new ArrayList();
        private Role m_role;
        private AccessLevel m_accessLevel;
        private bool m_bUseAccess;
        protected SecuritySetting.SettingType standard = SecuritySetting.SettingType.Standard;
        protected SecuritySetting.SettingType advanced = SecuritySetting.SettingType.Advanced;
        protected SecuritySetting.SettingType readFull = SecuritySetting.SettingType.ReadFull;
        /// <summary>
        /// The current summary. It is null until the first AddSecuritySummary call, so rows added
        /// earlier have no parent.
        /// </summary>
        private SecuritySetting m_parent;
        #endregion
        #region Properties
        public ArrayList Settings
        {
            get { return m_securityArray; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Summaries come before their children in the list. Each child's final level therefore
        /// comes from its own direct assignment, normalized by its own type, rather than from the
        /// summary's push.
        /// </summary>
        public static void InitializeAll(ArrayList securityArray, AccessLevel accessLevel)
        {
            IEnumerator enu = securityArray.GetEnumerator();
            while (enu.MoveNext())
            {
                if (enu.Current is SecuritySetting)
                {
                    SecuritySetting setting = (SecuritySetting)enu.Current;
                    setting.AccessLevel = accessLevel;
                }
            }
        }
        /// <summary>
        /// Changes only the rows named exactly like the My Dashboard tab and leaves the others
        /// untouched.
        /// </summary>
        public static void InitializeAllMyDashboard(ArrayList securityArray, AccessLevel accessLevel)
        {
            IEnumerator enu = securityArray.GetEnumerator();
            while (enu.MoveNext())
            {
                if (enu.Current is SecuritySetting)
                {
                    SecuritySetting setting = (SecuritySetting)enu.Current;
                    // Name carries leading indent spaces, so it is trimmed before matching.
                    if (setting.Name.Trim() == MyDashboardTab)
                    {
                        setting.AccessLevel = accessLevel;
                    }
                }
            }
        }

        protected void AddSecuritySummary(SecuritySetting.SettingType settingType,
            string securityName,
            PermissionTypeGroup permissionGroup)
        {
            AddSecuritySummary(settingType, securityName, permissionGroup, true);
        }
        protected void AddSecuritySummary(SecuritySetting.SettingType settingType,
            string securityName, PermissionTypeGroup permissionGroup, bool isFlavorSpecific)
        {
            AddSecuritySummary(settingType, securityName, permissionGroup, isFlavorSpecific, false);
        }
        protected void AddSecuritySummary(SecuritySetting.SettingType settingType,
            string securityName, PermissionTypeGroup permissionGroup, bool isFlavorSpecific, bool isUsedForModules)
        {
            // The help text key is the group name appended to this prefix, e.g.
            // PermissionTypeGroup.Customers gives Security.PermissionTypeGroup.Customers. My
            // Dashboard tab summaries and module summaries use fixed keys instead.
            string resourceKey = "Security.PermissionTypeGroup.";
            if (permissionGroup == PermissionTypeGroup.DashBoard && securityName == MyDashboardTab)
            {
                resourceKey += "MyDashboard.MyDashboardTab";
            }
            else if (isUsedForModules)
            {
                resourceKey += "MyDashboard.AreaGroups";
            }
            else
            {
                resourceKey += permissionGroup.ToString();
            }
            string resourceHelpText = ResourceManager.Instance.GetString(resourceKey, isFlavorSpecific);
            // The CustomerTasks help text is a format string filled with a payment provider name
            // read from resources.
            if (permissionGroup == PermissionTypeGroup.CustomerTasks)
            {
                resourceHelpText = string.Format(resourceHelpText, ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR", isFlavorSpecific));
            }
            PermissionType permissionType = PermissionType.NoPermission;
            // Module summaries format the group name into shared help text. They use
            // AvailableForModules with no module, which SecuritySetting treats as a summary.
            if (isUsedForModules)
            {
                resourceHelpText = string.Format(resourceHelpText, securityName);
                permissionType = PermissionType.AvailableForModules;
            }
            // This summary becomes the parent for AddSecurity calls until the next summary.
            // Summaries are added even if no child follows, and CleanSecurityList removes them
            // later.
            m_parent = new SecuritySetting(securityName,
                permissionType,
                m_role,
                settingType,
                null,
                resourceHelpText,
                null);
            m_securityArray.Add(m_parent);
        }
        protected void AddModuleSecuritySummary(SecuritySetting.SettingType settingType,
            string securityName, PermissionTypeGroup permissionGroup, bool isFlavorSpecific)
        {
            AddSecuritySummary(settingType, securityName, permissionGroup, isFlavorSpecific, true);
        }
        /// <summary>
        /// Returns whether a row was added; the calls shown here ignore the result.
        /// </summary>
        protected bool AddSecurity(SecuritySetting.SettingType settingType,
            string securityName,
            PermissionType permissionType)
        {
            return AddSecurity(settingType, securityName, permissionType, true);
        }
        protected bool AddSecurity(SecuritySetting.SettingType settingType,
            string securityName,
            PermissionType permissionType,
            bool isFlavorSpecific)
        {
            return AddSecurity(settingType, securityName, permissionType, true, null);
        }
        protected bool AddModuleSecurity(ModuleArgs module)
        {
            // Module rows use SettingType.None, so their levels are stored as given, and they take
            // the attribute's description as the row name.
            return AddSecurity(SecuritySetting.SettingType.None, module.SecurityAttribute.Description, PermissionType.AvailableForModules, true, module);
        }

        /// <summary>
        /// When adding a new SecuritySetting object, call this method.
        /// Creates a new SecuritySetting object.  The object is addded to m_securityArray
        /// and role is given the proper permission access level.  Also, any parent summary 
        /// object set in AddSecuritySummary is updated.
        /// </summary>
        /// <param name="settingType"></param>
        /// <param name="securityName"></param>
        /// <param name="permissionType">Permission Type</param>
        /// <param name="isFlavorSpecific"></param>
        /// <returns></returns>
        protected bool AddSecurity(SecuritySetting.SettingType settingType,
            string securityName,
            PermissionType permissionType,
            bool isFlavorSpecific, ModuleArgs module)
        {
            bool ret = false;

            bool isModule = (null != module);
            // Permissions not valid for the current flavor add nothing and return false. A summary
            // left without children is dropped later.
            if (Role.PermissionValidForFlavor(permissionType))
            {
                SecuritySetting newSetting = null;

                string resourceKey = string.Empty;
                string resourceHelpText = string.Empty;
                string helpGroupText = string.Empty;

                if (false == isModule)
                {
                    // Only the My Dashboard tab row with BizStatusCenterTab gets a dedicated key.
                    // The Business Status Center row shares the permission but uses the generic
                    // key.
                    if (permissionType == PermissionType.BizStatusCenterTab && isFlavorSpecific && securityName == MyDashboardTab)
                    {
                        resourceKey = "Security.PermissionType.MyDashboard.MyDashboardTab";
                    }
                    else
                    {
                        // The row help text key is the permission name after this prefix, e.g.
                        // PermissionType.PaymentTab gives Security.PermissionType.PaymentTab.
                        resourceKey = @"Security.PermissionType." + ((PermissionType.Customers == permissionType) ? "Customers" : permissionType.ToString());
                    }
                    resourceHelpText = ResourceManager.Instance.GetString(resourceKey, isFlavorSpecific);
                    // resourceHelpText contains a replaceable parameter for payment provider cloud % name since PPSPayPal078218C that is why it is used PermissionType.PaymentTab below
                    if (permissionType == PermissionType.PaymentTab)
                    {
                        resourceHelpText = string.Format(resourceHelpText, ResourceManager.Instance.GetString("PaymentCloud.PaymentProvider.TORDALOR", isFlavorSpecific));
                    }
                }
                else
                {
                    // Module rows key their help text by the module type's name and prefix it with
                    // a shared My Dashboard help sentence.
                    resourceKey = @"Security.PermissionType.MyDashboard." + module.ModuleType.Name;
                    helpGroupText = ResourceManager.Instance.GetString(@"Security.PermissionType.MyDashboard.HelpPermission", isFlavorSpecific);
                    resourceHelpText = helpGroupText + ResourceManager.Instance.GetString(resourceKey, isFlavorSpecific);
                }
                newSetting = new SecuritySetting(securityName,
                    permissionType,
                    m_role,
                    settingType,
                    m_parent,
                    resourceHelpText,
                    module);
                m_securityArray.Add(newSetting);
                // Attaching the row updates the summary's aggregated level and availability sum.
                if (null != m_parent)
                {
                    m_parent.AddChild(newSetting);
                }
                // This runs after the row was built, so the row holds the level the role had
                // before this write.
                if (m_bUseAccess)
                {
                    m_role.SetAccessLevel(permissionType, m_accessLevel);
                }
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Remove a standing summary which contains no children
        /// </summary>
        protected void CleanSecurityList()
        {
            // The scan restarts after each removal because removing from an ArrayList during
            // foreach invalidates the enumerator. A summary is kept once it has at least one
            // child.
            bool bDone = false;
            while (!bDone)
            {
                bDone = true;
                foreach (object o in m_securityArray)
                {
                    SecuritySetting setting = (SecuritySetting)o;
                    if (setting.IsSummary && setting.Children.Count == 0)
                    {
                        m_securityArray.Remove(o);
                        bDone = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Creates a new builder, and so a fresh list, on each call. Returns null for a type
        /// without a case.
        /// </summary>
        public static ArrayList CreateSettings(BuilderType builderType, Role role)
        {
            SecuritySettingBuilder builder = null;
            switch (builderType)
            {
                case BuilderType.DashBoard:
                    builder = new DashboardSecuritySettingBuilder(role);
                    break;
                case BuilderType.MyDashboard:
                    builder = new Sage.Zenvato.UI.Users.Forms.Helpers.MyDashboardSecuritySettingBuilder(role);
                    break;
                case BuilderType.Customers:
                    builder = new CustomerSecuritySettingBuilder(role);
                    break;
                case BuilderType.Vendors:
                    builder = new VendorSecuritySettingBuilder(role);
                    break;
                case BuilderType.Inventory:
                    builder = new InventorySecuritySettingBuilder(role);
                    break;
                case BuilderType.Employees:
                    builder = new EmployeeSecuritySettingBuilder(role);
                    break;
                case BuilderType.GL:
                    builder = new GLSecuritySettingBuilder(role);
                    break;
                case BuilderType.Company:
                    builder = new CompanySecuritySettingBuilder(role);
                    break;
                default:
                    return null;
            }
            return builder.Settings;
        }
        public static AccessLevel GetSummaryAccessLevel(BuilderType type, Role role, bool highest, bool fromPayroll)
        {
            // When called from payroll, the PayrollEmployees row is left out of the summary;
            // otherwise nothing is excluded.
            ArrayList excludedPermisions = new ArrayList();
            if (fromPayroll)
            {
                excludedPermisions.Add(PermissionType.PayrollEmployees);
            }
            return GetSummaryAccessLevel(type, role, highest, excludedPermisions);
        }

        /// <summary>
        /// Summarizes an ArrayList of SecuritySetting objects.
        /// </summary>
        /// <param name="type">Type to determine the builder by</param>
        /// <param name="role"></param>
        /// <param name="highest">True if highest AccessLevel wanted.  False if lowest AccessLevel wanted</param>
        /// <returns></returns>
        public static AccessLevel GetSummaryAccessLevel(BuilderType type, Role role, bool highest, ArrayList ExcludedPermisions)
        {
            AccessLevel retAccessLevel = AccessLevel.None;
            ArrayList secSettings = CreateSettings(type, role);
            // An empty list returns None.
            if (secSettings.Count > 0)
            {
                // The result starts from the first row's level, which is not checked against the
                // exclusion list. When the builder starts with a summary, that level is the
                // summary's combined child level.
                retAccessLevel = ((SecuritySetting)secSettings[0]).AccessLevel;
                foreach (object o in secSettings)
                {
                    SecuritySetting setting = o as SecuritySetting;
                    if (null != setting)
                    {
                        if (ExcludedPermisions.Count > 0 && ExcludedPermisions.Contains(setting.Permission))
                        {
                            //We are supposed to filter some permissions do not include the access level
                            continue;
                        }
                        // Rows at Custom are ignored. With highest, the largest underlying enum
                        // value wins. Otherwise the first differing level makes the whole result
                        // Custom, e.g. levels ViewOnly, ViewOnly, FullAccess return Custom.
                        if (retAccessLevel != setting.AccessLevel && AccessLevel.Custom != setting.AccessLevel)
                        {
                            if (highest)
                            {
                                if (setting.AccessLevel > retAccessLevel)
                                {
                                    retAccessLevel = setting.AccessLevel;
                                }
                            }
                            else
                            {
                                //1 of the settings is different.  return custom access level
                                retAccessLevel = AccessLevel.Custom;
                                break;
                            }
                        }
                    }
                }
            }
            return retAccessLevel;
        }
        /// <summary>
        /// Implement SetSecurityList to build a list of SecuritySetting objects.
        /// </summary>
        protected abstract void SetSecurityList();

        #endregion
    }
}
