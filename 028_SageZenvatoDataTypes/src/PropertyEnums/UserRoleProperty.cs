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
        // Members the callers in 050 use; their values follow the highest above.
        PermissionGuid = 2,
        UserGuid = 3,
    }
}
