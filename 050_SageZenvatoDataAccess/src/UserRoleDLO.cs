using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Singleton data layer for the UserRoles link table, reached through Instance since the
	/// constructor is protected.
	/// </summary>
	public class UserRoleDLO : ZenvatoDLO
	{
        #region DLO Enforcement

        /// <summary>
        /// Volatile so the double-checked lock in Instance never hands out a partly built object.
        /// </summary>
        private static volatile UserRoleDLO s_DLO = null;
        private static object s_syncRoot = new object();
        protected UserRoleDLO() { }

        #endregion

        #region EntityDLO member properties

        public override string TableName
        {
            get { return "UserRoles"; }
        }

        public override string PrimaryKeyColumnNames
        {
            get { return "roleGuid"; }
        }

        #endregion

        public override EntityDHO CreateDHO()
        {
            return new UserRoleDHO();
        }

		/// <summary>
		/// Converts a PropertyEnum value to a column name inside the given table.
		/// Override this method to handle domain object property to table column conversion.
		/// </summary>
		/// <param name="value">The PropertyEnum to convert.</param>
		/// <returns>The resulting column name.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            switch ((UserRoleProperty)value)
            {
                case UserRoleProperty.PermissGuid:
                    {
                        columnName = "permissGuid";
                    } break;
                case UserRoleProperty.RoleGuid:
                    {
                        columnName = "roleGuid";
                    } break;
			}
			return columnName;
		}

		/// <summary>
		/// Converts a property string value to a column name inside the given table. 
		/// Override this method to handle domain object property to table column conversion.
		/// </summary>
		/// <param name="propertyName">The name of the domain object property to convert.</param>
		/// <returns>The resulting column name.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            switch (propertyName)
            {
                case "PermissGuid":
                    {
                        columnName = "permissGuid";
                    } break;
                case "RoleGuid":
                    {
                        columnName = "roleGuid";
                    } break;
			}
			return columnName;
		}

		#region Insert/Update/Delete interface implementations

        /// <summary>
        /// This method override appends a value parameter to the given command to aids in Inserts, Updates
        /// and table Locking.  This method must be implemented by inheriting classes with their own DHO types.
        /// </summary>
        /// <param name="command">The command to which this parameter is being added</param>
        /// <param name="parameterName">The name of the parameter to append to the command's Parameters collection</param>
        /// <param name="sortOrder">The sort order that determines which property's value to locate in the DHO</param>
        /// <param name="dho">The DHO from which to obtain the property value</param>
        /// <returns>A reference to the new parameter object that was added..</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            UserRoleDHO userRoleDHO = (UserRoleDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            switch ((UserRoleProperty)sortOrder.Property)
            {
                case UserRoleProperty.PermissGuid:
                    {
                        param.Value = userRoleDHO.PermissGuid.ToByteArray();
                        param.DbType = DbType.Binary;
                        param.Size = 16;
                    } break;
                case UserRoleProperty.RoleGuid:
                    {
                        param.Value = userRoleDHO.RoleGuid.ToByteArray();
                        param.DbType = DbType.Binary;
                        param.Size = 16;
                    } break;
                default:
                    throw new InvalidCastException("Unknown property given.");
			}
			param.ParameterName = parameterName;
			command.Parameters.Add(param);
			return param;
		}

        /// <summary>
        /// Needed to support EntityKey attribute usage in our DLO
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumns = null;
            return keyColumns;
        }

        /// <summary>
        /// Columns must be read in the order SelectFieldsForGroup lists them: permissGuid, then
        /// roleGuid, after whatever the base class read.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            UserRoleDHO dho = (UserRoleDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                    {
                        dho.PermissGuid = GetGuid(record, currentColumn++);
                        dho.RoleGuid = GetGuid(record, currentColumn++);
                        // Freshly loaded values match the database, so the entity starts out
                        // unchanged.
                        dho.IsUnchanged = true;
                    }
                    break;
                default:
                    {
                        throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), base.GetType().Name));
                    }
            }
        }

        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base fields come first; the comma is added only when the base returned something, so
            // an empty base gives no leading comma.
            string fields = base.SelectFieldsForGroup(groupNumber);

            if (fields != null && fields.Length > 0)
            {
                fields += ", ";
            }

            switch (groupNumber)
            {
                case 0:
                    fields += "\"permissGuid\", \"roleGuid\"";
                    break;
                default:
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), base.GetType().Name));
            }

            return fields;
        }

        /// <summary>
        /// This routine must be overridden by the inheriting layer to add inser command parameters
        /// associated with the inherited layer's group columns
        /// </summary>
        /// <param name="baseDHO">EntityDHO of object being inserted - must be cast to proper DHO type in routine</param>
        /// <param name="command">IDbCommand being inserted</param>
        /// <param name="dbOperation">The database operation context being used to request the insert.</param>
        /// <param name="isReusingCmd">Flag that indicates the IDbCommand object has been
        /// previously prepared and has parameter existing that this routine can resuse.  This flag
        /// is set false the first time the persister object this DLO is passed into saves this type
        /// of object for a particular table. Inheriting DLO's should pass this flag into the
        /// method used to add parameters to the IDbCommand (ex: AddGuidParameter vs. AddGuidVariable)</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters are added first so their positions line up with the insert column
            // order built by the base class.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            
            UserRoleDHO dho = (UserRoleDHO)baseDHO;
            
            // Parameters bind by position, so this order must match the column order permissGuid,
            // roleGuid.
            parameter = AddGuidParameter(command, isReusingCmd, ":permissGuid", dho.PermissGuid);
            parameter = AddGuidParameter(command, isReusingCmd, ":roleGuid", dho.RoleGuid);
        }
        
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;

            UserRoleDHO dho = (UserRoleDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:
                {
                    // Order must match the placeholders in GetUpdateColumnsForGroup, permissGuid
                    // then roleGuid.
                    parameter = AddGuidParameter(command, isReusingCmd, ":permissGuid", dho.PermissGuid);
                    parameter = AddGuidParameter(command, isReusingCmd, ":roleGuid", dho.RoleGuid);
                }
                break;
                default:
                {
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
                }
            }
        }

        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            UserRoleDHO dho = (UserRoleDHO)baseDHO;
            // Bound after the SET parameters because the where placeholders follow them in the
            // statement, permissGuid then roleGuid.
            parameter = AddGuidParameter(command, isReusingCmd, ":WhpermissGuid", dho.PermissGuid);
            parameter = AddGuidParameter(command, isReusingCmd, ":WhroleGuid", dho.RoleGuid);
        }

        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (columns != null && columns.Length > 0)
            {
                columns += ", ";
            }

            switch (groupNumber)
            {
                case 0:
                    // Both columns are rewritten with the values the where clause matches.
                    columns += "\"permissGuid\" = ?, \"roleGuid\" = ?";
                    break;
                default:
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), base.GetType().Name));
            }

            return columns;
        }

        protected override string GetWhereClause()
        {
            string where = base.GetWhereClause();
            // Rows are matched by user and role guid, so an update touches only that one link.
            string newWhere = "\"permissGuid\" = ? AND \"roleGuid\" = ?";
            if (where == null || where.Length == 0)
            {
                where = newWhere;
            }
            else
            {
                where = String.Format("({0}) AND ({1})", where, newWhere);
            }
            return where;
        }

		#endregion

        #region Static Accessors

        /// <summary>
        /// Double-checked lock: the outer test skips locking once built, the inner one stops two
        /// threads both creating an instance.
        /// </summary>
        public static UserRoleDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new UserRoleDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        #endregion
        /// <summary>
        /// Queries the UserRole table for all user guids that are associated with the role guids passed in
        /// </summary>
        /// <param name="roleGuidList">Role guids</param>
        /// <returns>List of user guids associated with the role guids</returns>
        public List<Guid> UserGuidsAssignedToRoleGuids(List<Guid> roleGuidList)
        {
            List<Guid> userGuids = new List<Guid>();
            

            if (roleGuidList.Count > 0)
            {
                using (DbOperationContext dbOperationContext = GetDbOperationContext(true))
                {
                    IDbCommand command = dbOperationContext.CreateCommand();

                    string inList = string.Empty;

                    // Builds one placeholder per role, for example three roles give "?,?,?".
                    for (int id = 0; id < roleGuidList.Count; ++id)
                    {
                        if (id > 0)
                        {
                            inList += ",";
                        }

                        inList += "?";
                    }

                    command.CommandText = string.Format("SELECT DISTINCT permissGuid FROM {0} WHERE roleGuid IN ({1})", this.TableName, inList);
                    command.CommandType = CommandType.Text;

                    // Placeholders are positional, so parameters are added in list order; the
                    // numeric suffix only keeps their names apart.
                    for (int guid = 0; guid < roleGuidList.Count; ++guid)
                    {
                        Guid roleGuid = roleGuidList[guid];
                        IDbDataParameter param = AddGuidParameter(command, false, ":roleGuid" + guid.ToString(), roleGuid);
                    }

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            userGuids.Add(GetGuid(reader, 0));
                        }
                    }
                }
            }

            return userGuids;

        }
        /// <summary>
        /// Returns all roles and all active interactive users together with their access levels.
        /// Roles are flagged as such; users carry their e-mail address.
        /// </summary>
        public static List<StatusUserRolePermission> GetUserRolePermissions()
        {
            List<StatusUserRolePermission> permissions = new List<StatusUserRolePermission>();
            // This context is opened and closed here by hand rather than disposed, so the finally
            // block is what releases it.
            DbOperationContext dbOperationContext = DbManager.Instance.GetOperationContext(false);
            try
            {
                dbOperationContext.Open();
                using (IDbCommand command = dbOperationContext.CreateCommand())
                {
                    // Column order is fixed by the reads below: name, guid, encrypted access
                    // levels, role flag, e-mail; roles get an empty e-mail.
                    command.CommandText = "SELECT DISTINCT R.RoleID, R.GUID, R.PermissionID, 1 as bRole, '' as Email " +
                                          " FROM Roles R " +
                                          "  INNER JOIN UserRoles UR ON R.Guid = UR.roleGuid " +
                                          "  INNER JOIN Permission P ON UR.permissGUID = P.GUID " +
                                          " WHERE R.RoleID <> '' " +
                                          " AND P.IsNonInteractive = 0 " +
                                          " UNION " +
                                          " SELECT P.UserID, P.GUID, R.PermissionID, 0 as bRole, P.Email as Email " +
                                          " FROM Permission P " +
                                          "\tINNER JOIN UserRoles U ON P.GUID = U.permissGUID  " +
                                          "\tINNER JOIN Roles R ON U.roleGUID = R.GUID " +
                                          " WHERE UserID <> '' AND Inactive = 0 AND IsNonInteractive = 0";

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            UserDHO userDHO = new UserDHO();

                            // The key is fetched again for every row.
                            byte[] encryptionKey = ZenvatoHelpers.GetIt(13);
                            short[] accessLevelsArray = ZenvatoDLO.GetEncryptedInt16Array(reader, 2, EncryptionLevel.Role, encryptionKey);
                            // Copies only as many entries as the user object holds; a shorter
                            // decrypted array throws an index error.
                            for (int i = 0; i < userDHO.AccessLevels.Length; i++)
                                userDHO.AccessLevels[i] = (AccessLevel)accessLevelsArray[i];

                            StatusUserRolePermission userRolePermission = new StatusUserRolePermission(reader.GetString(0), GetGuid(reader, 1), GetBooleanByte(reader, 3), userDHO.AccessLevels );
                            // A null e-mail becomes an empty string so callers need no null check.
                            userRolePermission.Email = (reader.IsDBNull(4)) ? String.Empty : reader.GetString(4);
                            permissions.Add(userRolePermission);
                        }
                    }
                }
            }
            finally
            {
                dbOperationContext.Close();
            }
            return permissions;
        }
    }
}
