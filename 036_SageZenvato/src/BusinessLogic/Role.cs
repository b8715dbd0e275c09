using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A security role: a named set of access levels, one per permission, that users are given.
    /// </summary>
    public partial class Role : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        /// <summary>How much of the program a role (or a user's roles together) opens.</summary>
        public enum AccessSummaryType
        {
            None,
            Partial,
            Full,
            // The names Users and Roles gives these summaries.
            AllAccess = Full,
            SelectedAccess = Partial,
            NoAccess = None,
        }

        public Role()
        {
        }

        public Role(KeyInfoBase key)
            : base(key)
        {
        }

        public Role(ITracksChanges parent, string parentPropertyName, RoleDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected RoleDHO MyDHO
        {
            get { return (RoleDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return RoleDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            RoleDHO dho = (RoleDHO)RoleDLO.Instance.CreateDHO();
            dho.Guid = Guid.NewGuid();
            return dho;
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public Guid Guid
        {
            get { return MyDHO.Guid; }
        }

        public string RoleID
        {
            get { return MyDHO.RoleID; }
            set
            {
                if (RoleID != value)
                {
                    PrePropertySet("RoleID", RoleID, value);
                    try { MyDHO.RoleID = value; }
                    finally { PostPropertySet("RoleID", value); }
                }
            }
        }

        public string Description
        {
            get { return MyDHO.Description; }
            set
            {
                if (Description != value)
                {
                    PrePropertySet("Description", Description, value);
                    try { MyDHO.Description = value; }
                    finally { PostPropertySet("Description", value); }
                }
            }
        }

        public AccessLevel GetAccessLevel(PermissionType permissionType)
        {
            return MyDHO.AccessLevels[(int)permissionType];
        }

        public void SetAccessLevel(PermissionType permissionType, AccessLevel accessLevel)
        {
            AccessLevel current = GetAccessLevel(permissionType);
            if (current != accessLevel)
            {
                string name = "AccessLevels[" + (int)permissionType + "]";
                PrePropertySet(name, current, accessLevel);
                try { MyDHO.AccessLevels[(int)permissionType] = accessLevel; }
                finally { PostPropertySet(name, accessLevel); }
            }
        }

        /// <summary>
        /// True when every permission of the role is at full access; setting it grants (or takes
        /// back to none) every permission but the administrator flag.
        /// </summary>
        public bool FullAccess
        {
            get { return AccessSummary == AccessSummaryType.Full; }
            set
            {
                foreach (PermissionType permission in Permissions)
                {
                    SetAccessLevel(permission, value ? AccessLevel.Full : AccessLevel.None);
                }
            }
        }

        public AccessSummaryType AccessSummary
        {
            get
            {
                bool anyAccess = false;
                bool allFull = true;
                foreach (PermissionType permission in Permissions)
                {
                    AccessLevel level = GetAccessLevel(permission);
                    anyAccess |= level != AccessLevel.None;
                    allFull &= level == AccessLevel.Full;
                }
                return allFull ? AccessSummaryType.Full : (anyAccess ? AccessSummaryType.Partial : AccessSummaryType.None);
            }
        }

        // The permissions a role grants: every defined permission from LedgerReceivables on, as the
        // user's consolidated roles count them.
        private static IEnumerable<PermissionType> Permissions
        {
            get
            {
                for (PermissionType permission = PermissionType.LedgerReceivables; Enum.IsDefined(typeof(PermissionType), (int)permission); permission++)
                {
                    if (permission != PermissionType.IsAdmin)
                    {
                        yield return permission;
                    }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { new KeyInfo<Guid>(Guid) };
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RoleID": return PropertyEnums.RoleProperty.RoleID;
                case "Description": return PropertyEnums.RoleProperty.Description;
                case "Guid": return PropertyEnums.RoleProperty.Guid;
                default:
                    throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        /// <summary>Deletes the roles assigned to a user (when the user is deleted).</summary>
        public static int DeleteForParent(UserDHO userDHO, DbOperationContext dbOperation)
        {
            return RoleDLO.Instance.DeleteForParent(userDHO, dbOperation);
        }

        public static event SavedEventHandler RoleSaved
        {
            add { AddStaticSavedEventHandler(value, typeof(Role)); }
            remove { RemoveStaticSavedEventHandler(value, typeof(Role)); }
        }

        public static event DeletedEventHandler RoleDeleted
        {
            add { AddStaticDeletedEventHandler(value, typeof(Role)); }
            remove { RemoveStaticDeletedEventHandler(value, typeof(Role)); }
        }
    }
}
