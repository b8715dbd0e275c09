using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of user role object properties.
    /// </summary>
    [Serializable]
    public enum UserRoleProperty
    {
        /// <summary>
        /// Only two members exist: PermissGuid is 0 and RoleGuid is 1.
        /// </summary>
        PermissGuid,
        RoleGuid,
        // Names the callers in 050 use for the user's column (the permission row's Guid).
        PermissionGuid = PermissGuid,
        UserGuid = PermissGuid,
    }
}
