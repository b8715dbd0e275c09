using System;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // What Users and Roles (018) asks of a role: load it by its name, whether a user has it, copy
    // another role's access, and which permissions the product shows.
    public partial class Role
    {
        /// <summary>Loads the role named roleID.</summary>
        public void Load(string roleID)
        {
            RoleList roles = new RoleList();
            PropertyFilterGroup filter = new PropertyFilterGroup();
            filter.Operands.Add(new EqualFilter(Sage.Zenvato.DataTypes.PropertyEnums.RoleProperty.RoleID, roleID));
            roles.Load(filter);
            if (roles.Count == 0)
            {
                throw new ArgumentException("No role named " + roleID + ".", nameof(roleID));
            }
            Load(roles[0].Key);
        }

        /// <summary>True when some user has this role.</summary>
        public bool RoleAssignedToUser
        {
            get
            {
                UserList users = new UserList();
                users.LoadAll();
                foreach (User user in users)
                {
                    foreach (Role role in user.Roles)
                    {
                        if (role.Guid == Guid)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>Gives this role every access level of other.</summary>
        public void CopyAccessLevelsFromRole(Role other)
        {
            foreach (PermissionType permission in Permissions)
            {
                SetAccessLevel(permission, other.GetAccessLevel(permission));
            }
        }

        /// <summary>A permission the role stores (the security rows' markers are not).</summary>
        public static bool PermissionValidForFlavor(PermissionType permission)
        {
            return permission >= PermissionType.LedgerReceivables && Enum.IsDefined(typeof(PermissionType), permission);
        }
    }
}
