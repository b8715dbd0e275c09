using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// Marks a dashboard module for the security settings of a role: its description, the permission
    /// group it belongs to, and the name of the module's public static method that tells whether the
    /// user may see it (null: none).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ModuleSecurityAttribute : Attribute
    {
        public ModuleSecurityAttribute(string description, PermissionTypeGroup securityGroup, string securityMethod)
        {
            Description = description;
            SecurityGroup = securityGroup;
            SecurityMethod = securityMethod;
        }

        public string Description { get; }

        public PermissionTypeGroup SecurityGroup { get; }

        public string SecurityMethod { get; }
    }
}
