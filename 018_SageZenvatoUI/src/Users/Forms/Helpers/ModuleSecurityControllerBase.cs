/*
 * Discovers module types in the running assembly by their ModuleSecurityAttribute and packages
 * each match for the security builders. GetModules scans every type and keeps the attributes whose
 * group matches the filter. It then resolves the public static method named by each attribute and
 * returns the list sorted by description through ModuleArgs.CompareTo. ModuleArgs holds the type,
 * that method and the attribute, set once in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    class ModuleSecurityController
    {
        static internal List<ModuleArgs> GetModules()
        {
            return GetModules(PermissionTypeGroup.All);
        }

        static internal List<ModuleArgs> GetModules(PermissionTypeGroup group)
        {
            List<ModuleArgs> moduleList = new List<ModuleArgs>();
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (Type t in assembly.GetTypes())
            {
                // Inherited attributes are not searched. A type carrying several of these
                // attributes yields one entry per attribute.
                foreach (object attribute in t.GetCustomAttributes(typeof(ModuleSecurityAttribute), false))
                {
                    // PermissionTypeGroup.All acts as no filter; any other value must equal the
                    // attribute's group exactly.
                    if (PermissionTypeGroup.All == group
                        || ((ModuleSecurityAttribute)attribute).SecurityGroup == group)
                    {
                        moduleList.Add(new ModuleArgs(t, GetSecurityMethod(t,(ModuleSecurityAttribute)attribute), (ModuleSecurityAttribute)attribute));
                    }
                }
            }

            SortModules(moduleList);
            return moduleList;
        }
        /// <summary>
        /// Returns null when the attribute names no method or no public static method has that
        /// name, and SecuritySetting then treats the module as not available. Reflection's
        /// GetMethod throws if the name is overloaded.
        /// </summary>
        static private MethodInfo GetSecurityMethod(Type module, ModuleSecurityAttribute attribute)
        {
            MethodInfo mtdInfo = null;
            if (null != attribute.SecurityMethod)
            {
                mtdInfo = module.GetMethod(attribute.SecurityMethod, BindingFlags.Public | BindingFlags.Static);
                if (null != mtdInfo)
                {
                    ParameterInfo[] info = mtdInfo.GetParameters();
                }
            }
            return mtdInfo;
        }
        static private void SortModules(List<ModuleArgs> moduleList)
        {
            moduleList.Sort();
        }
    }
    public class ModuleArgs : IComparable
    {
        private Type m_moduleType;
        private MethodInfo m_securityMethod;
        private ModuleSecurityAttribute m_attribute;
        public ModuleArgs(Type typeOfModule, MethodInfo securityAccessMethodInfo, ModuleSecurityAttribute attribute)
        {
            m_moduleType = typeOfModule;
            m_securityMethod = securityAccessMethodInfo;
            m_attribute = attribute;
        }
        public Type ModuleType
        {
            get { return m_moduleType; }
        }
        public MethodInfo SecurityMethod
        {
            get { return m_securityMethod; }
        }
        public ModuleSecurityAttribute SecurityAttribute
        {
            get { return m_attribute; }
        }
        /// <summary>
        /// Implement this method to compare two ModuleArgs objects.  Compare descriptions
        /// associated with the module.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            int compareResult = 0;
            ModuleArgs modArgs = obj as ModuleArgs;
            if (modArgs != null)
            {
                // Orders by the attributes' Description strings using the current culture's
                // comparison. A non-ModuleArgs argument, including null, throws instead of being
                // ordered.
                compareResult = m_attribute.Description.CompareTo(modArgs.m_attribute.Description);
            }
            else
            {
                throw new Exception("expecting a type of ModuleArgs");
            }
            return compareResult;
        }
    }

} 
