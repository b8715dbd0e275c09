using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data-manipulation component responsible for reading and writing zenvato Role(s) from and to the underlying
    /// SBD framework.  This version uses the SBD data access (implemented with DbDataReader) object.  This class
    /// should be used as a singleton, accessed through the sample static methods.
    /// </summary>
    public class RoleDLO : ZenvatoDLO
    {
        // Length for the RoleID column as array
        private const uint LENGTH_ROLE_ID = 16;

       
        // Cache of DLO instance for singleton pattern.
        private static volatile RoleDLO s_DLO;

        #region Constructors/Destructor

        // Making the constructor protected
        protected RoleDLO() { }

        #endregion Constructors/Destructor

        /// <summary>
        /// These values do not change.
        /// </summary>
        #region Sealed
        /// <summary>
        /// SBD DLO: The table name used in SQL queries to access this DLO.
        /// </summary>
        public override string TableName { get { return "Roles"; } }

        /// <summary>
        /// SBD DLO: The name of the revision column of this DLO's table.
        /// </summary>
        public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

        #endregion Sealed

        #region IEntityDLO members
        /// <summary>
        /// SBD DLO: This method is used to create a role DHO.
        /// </summary>
        /// <returns>EntityDHO.</returns>
        public override EntityDHO CreateDHO() { return new RoleDHO(); }

        /// <summary>
        /// SBD DLO: This method returns the column name in the SQL database for a specified
        /// RoleProperty property.
        /// </summary>
        /// <param name="value">The value from the enumeration.</param>
        /// <returns>The mapped column name as a string.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Unwrap and process the enumeration.
            string mappedColumnName = null;
            // An unmapped property returns null rather than throwing, unlike AppendValueParameter.
            switch ((RoleProperty)value)
            {
                case RoleProperty.Description:
                    mappedColumnName = "Description";
                    break;
                case RoleProperty.Guid:
                    mappedColumnName = "GUID";
                    break;
                case RoleProperty.Revision:
                    mappedColumnName = "LastUpdateCounter";
                    break;
                case RoleProperty.RoleID:
                    mappedColumnName = "RoleID";
                    break;
            } // switch
            return mappedColumnName;
        }

        /// <summary>
        /// SBD DLO: This method returns the column name in the SQL database for a specified
        /// DHO property.
        /// </summary>
        /// <param name="propertyName">The string name of the property.</param>
        /// <returns>The mapped column name as a string.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Switch on the enumeration type.
            string mappedColumnName = null;
            // Property names are matched exactly, including case. An unknown name returns null.
            switch (propertyName)
            {
                case "Description":
                    mappedColumnName = "Description";
                    break;
                case "Guid":
                    mappedColumnName = "GUID";
                    break;
                case "Revision":
                    mappedColumnName = "LastUpdateCounter";
                    break;
                case "RoleID":
                    mappedColumnName = "RoleID";
                    break;
            } // switch
            return mappedColumnName;
        }

        #endregion IEntityDLO members

        #region Abstract members
        /// <summary>
        /// SBD DLO: Appends a single value parameter to the SQL statement in the DBDataCommand.
        /// </summary>
        /// <param name="command">Command object representing the current execution state.</param>
        /// <param name="parameterName">The DBDataParameter name.</param>
        /// <param name="sortOrder">The sort order of the specified column.</param>
        /// <param name="dho">The DHO from which to pull parameter data.</param>
        /// <returns>The created DBDataParameter.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Cast passed DHO to specific type.
            RoleDHO the_dho = (RoleDHO) dho;
            IDbDataParameter new_parameter = command.CreateParameter();
            // Unwrap the sort order into the appropriate parameter types.
            switch ((RoleProperty)sortOrder.Property)
            {
                case RoleProperty.Description:
                    new_parameter.Value = the_dho.Description;
                    new_parameter.DbType = DbType.String;
                    // For the Pervasive String type.
                    new_parameter.Size = 160;
                    break;
                case RoleProperty.Guid:
                    new_parameter.Value = the_dho.Guid.ToByteArray();
                    // The GUID parameter is sized to LENGTH_ROLE_ID (16), which is the byte length
                    // of a Guid.
                    new_parameter.DbType = DbType.Binary;
                    // For the Pervasive String type.
                    new_parameter.Size = (int)Sage.Zenvato.DataAccess.RoleDLO.LENGTH_ROLE_ID;
                    break;
                case RoleProperty.Revision:
                    new_parameter.Value = the_dho.Revision;
                    new_parameter.DbType = DbType.UInt32;
                    break;
                case RoleProperty.RoleID:
                    new_parameter.Value = the_dho.RoleID;
                    new_parameter.DbType = DbType.String;
                    // For the Pervasive String type.
                    new_parameter.Size = 16;
                    break;
                default:
                    // Only the four mapped role properties can become parameters. Any other
                    // property throws.
                    throw new InvalidCastException("Unknown property given.");
            } // switch
            new_parameter.ParameterName = parameterName;
            command.Parameters.Add(new_parameter);
            return new_parameter;
        }

        /// <summary>
        /// This method is used to check if the key is of type known for role
        /// and return the proper key fields. Since this DLO supports only
        /// GUID we return the default key GUID.
        /// </summary>
        /// <param name="key">Key for which the corresponding proper keys are to be checked</param>
        /// <returns>Returns the array of Key fields.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] returnColumns = null;

            //Check if the key is of type GUID or STRING
            if (key is KeyInfo<Guid>)
            {
                // Unwrap the key, the key should be a GUID
                returnColumns = new string[1];
                returnColumns[0] = "GUID";
            }
            else if (key is KeyInfo<string>)
            {
                // Unwrap the key, the key should be a RoleID
                returnColumns = new string[1];
                returnColumns[0] = "RoleID";
            }
            else
            {
                // This is an error that should not be occuring, so we log it and throw an exception.
                Log.Error(LogFile.LogCategory.DataDictionary, "Bad key type given for Role");
                throw new ArgumentException("Unknown key type", "key");
            } // if
            return returnColumns;
        }
        
        /// <summary>
        /// Checks if individual fields of a key are of proper length, colums that have length restriction are
        /// GUID and RoleID for role.
        /// </summary>
        /// <param name="key">Key info. whose field lengths are to be checked</param>
        /// <returns>true if lengths are proper, false if some fields in the key dont have proper lengths.</returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool valuesAreOfProperLength = true;
            string[] columnsToCheck = LookupKeyColumnNames(key);
            for (int columnID = 0; columnID < columnsToCheck.Length; ++columnID)
            {
                string column = columnsToCheck[columnID];
                if (column == "RoleID")
                {
                    // Only RoleID has a length limit checked here, at most 16 characters. GUID
                    // keys always pass this check.
                    valuesAreOfProperLength = ((string)key.KeyValue(columnID)).Length <= LENGTH_ROLE_ID;
                }
                if (!valuesAreOfProperLength)
                    break;
            }
            return valuesAreOfProperLength;
        }


        #endregion

        #region Selects
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fieldStr = base.SelectFieldsForGroup(groupNumber);

            // A comma is added only when the base class already returned fields, so the joined
            // list stays valid.
            if (null != fieldStr &&
                fieldStr.Length > 0)
            {
                fieldStr += ", ";
            }
            if (groupNumber == 0)
            {
                // The order of the group-0 select list is the order FillDHOFromReader reads in:
                // PermissionID, Description, GUID, LastUpdateCounter, RoleID. Any other group
                // throws.
                fieldStr += "\"PermissionID\", "
                                + "\"Description\", "
                                + "\"GUID\", "
                                + "\"LastUpdateCounter\", "
                                + "\"RoleID\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return fieldStr;
        }
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            // This is our only group
            RoleDHO dho = (RoleDHO)baseDHO;
            EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);
            // Note: In the event of 2 different groups referencing Revision, this will have to be changed to accomodate the group in use.
            // This can be determined from the groupNumber argument.
            uint revision = dho.MyRevision.RevisionNumber;
            // For group 0 the WHERE revision is the loaded revision unchanged. Any group above 0
            // compares against the next revision instead.
            if (0 < groupNumber)
                ++revision;
            EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
        }
        #endregion Selects

        #region Updates
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string fieldStr = base.GetUpdateColumnsForGroup(groupNumber);

            if (null != fieldStr &&
                fieldStr.Length > 0)
            {
                fieldStr += ", ";
            }
            if (groupNumber == 0)
            {
                fieldStr += "\"RoleID\" = ?, " +
                    "\"Description\" = ?, " +
                    "\"PermissionID\" = ?, " +
                    "\"GUID\" = ?, " +
                    // Note: In the event of 2 different groups referencing Revision, this will have to be changed
                    // to accomodate the group in use.  This can be determined from the groupNumber argument.
                    "\"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return fieldStr;
        }
        #endregion Updates
        /// <summary>
        /// SBD DLO: This method is called to generate the WHERE portion of an update
        /// statement.
        /// The WHERE clause added by the DLO will be ANDed with any clause passed
        /// to the update method.
        /// </summary>
        /// <returns>A string to be added to a SQL command statement.</returns>
        protected override string GetWhereClause()
        {
            string baseClause = base.GetWhereClause();
            // An update applies only if the row still has the GUID and the revision that were
            // loaded, which is an optimistic concurrency check. Any base clause is combined with
            // this one using AND.
            string clause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
            if (null == baseClause ||
                baseClause.Length == 0)
            {
                baseClause = clause;
            }
            else
            {
                baseClause = string.Format("({0}) AND ({1})", baseClause, clause);
            }
            return baseClause;
        }
        /// <summary>
        /// Exposes the single instance of the service for this component type.
        /// </summary>
        public static RoleDLO Instance
        {
            // Double-checked locking. s_DLO is volatile, so a thread never sees a partly
            // constructed instance, and the lock ensures only one instance is created.
            get
            {
                // First test.
                if (null == s_DLO)
                {
                    // Lock for creation.
                    lock (s_syncRoot)
                    {
                        // Second test.
                        if (null == s_DLO)
                        {
                            s_DLO = new RoleDLO();
                        }
                    } // lock
                } // if
                return s_DLO;
            }
        }

        #region PrivateData
        #region Misc.
        /// <summary>
        /// Controls access to the singleton instance.
        /// </summary>
        static object s_syncRoot = new Object();
        #endregion Misc.
        #endregion PrivateData

        /// <summary>
        /// Name of the table in the underlying SQL database that holds the user role assignments.
        /// </summary>
        private string UserRolesTableName { get { return "UserRoles"; } }

        /// <summary>
        /// Name of the table in the underlying SQL database that holds Permission records.
        /// </summary>
        private string PermissionTableName { get { return "Permission"; } }

        #region PrivateHelperMethods
        /// <summary>
        /// Loads only the specified columns of the Role from the DB
        /// About the Guid parameter - this is used by UserDLO to load the roles of a corresponding users
        /// The Guid becomes the "parentGuid" - the parameter is conveyed to LoadDHOFromID via the baseGUID
        /// </summary>
        /// <param name="parentKey">Guid of parent ID as the baseGUID field</param>
        /// <param name="columnNames">A list of enumerations specifying which columns to load.</param>
        /// <param name="dbOperation">The information for the command of the underlying DB operation that is in 
        /// progress.  This allows us to combine multiple commands of the same type if we wish to.</param>
        /// <returns>List of Roles look.</returns>
        protected override List<EntityDHO> LoadChildrenOfInternal(KeyInfoBase parentKey, string[] columnNames, 
            DbOperationContext dbOperation)
        {
            List<EntityDHO> returnList = new List<EntityDHO>();

            // First we need a command to get all of the Roles the named person has.
            string paramRoleGuid = Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.FormatParameter("p" + UserRoleDLO.Instance.ColumnNameFromEnum(UserRoleProperty.PermissionGuid));
            IDbCommand selectRoleGuysCmd = dbOperation.CreateCommand();
            selectRoleGuysCmd.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2} = {3}", 
                DbManager.Instance.FormatIdentifier(UserRoleDLO.Instance.ColumnNameFromEnum(UserRoleProperty.RoleGuid)),
                DbManager.Instance.FormatTableName(UserRoleDLO.Instance.TableName),
                DbManager.Instance.FormatIdentifier(UserRoleDLO.Instance.ColumnNameFromEnum(UserRoleProperty.PermissionGuid)),
                paramRoleGuid);
            selectRoleGuysCmd.CommandType = CommandType.Text;
            IDbDataParameter[] parameterArray = null;
            // Should be set to the parentKey that was passed
            if (CreateDbParametersForKey(parentKey, out parameterArray))
            {
                // The key parameter is renamed to match the placeholder in the SQL text. Only the
                // first key parameter is used, so a single-column key is assumed.
                parameterArray[0].ParameterName = paramRoleGuid;
                selectRoleGuysCmd.Parameters.Add(parameterArray[0]);

                /* First, execute the query to get all the roles for this user 
                    * Here we need a Guid as the key for the where clause.  
                    * The DLO knows this key is required if the BaseGUID property is set for the DHO we want to add a Guid parameter for
                    */
                // Build a SQL command to iteratively select the desired data one entry at a time.
                IDbCommand readCommand = dbOperation.CreateCommand();
                /*
                 * Making sure that the Useraccess command returns all of the columns required by the DHO.
                 * Here the current group is 0 set as default, as there is only one group per DHO/DLO/command as of now.
                 * We are using the same select fields for group as we are not using the columns names supplied.
                 */
                readCommand.CommandText = string.Format("SELECT {0} FROM {1} ", SelectFieldsForGroup(0), DbManager.Instance.FormatTableName(this.TableName));
                readCommand.CommandType = CommandType.Text;
             
                Log.DebugFormat(LogFile.LogCategory.Persistence, "Loading roles: {0}", 
                    Helpers.DumpCommandAndParameters(selectRoleGuysCmd));

                // Execute the command and load each item in the result set.
                bool first = true;
                // The first command finds the role GUIDs linked to the parent key in the UserRole
                // table. Those GUIDs then become the filter for the read from the Roles table.
                using (IDataReader reader = selectRoleGuysCmd.ExecuteReader(CommandBehavior.SingleResult))
                {
                    while (reader.Read())
                    {
                        if (first)
                        {
                            // The WHERE clause is built only as rows arrive, one "GUID = ?" per
                            // role GUID, each with its own positional parameter. If the user has
                            // no roles, no WHERE clause is ever added.
                            readCommand.CommandText += " WHERE (GUID = ?";
                        }
                        else
                        {
                            readCommand.CommandText += " OR GUID = ?";
                        }
                        first = false;
 
                        Guid currentGuid = EntityDLO.GetGuid(reader, 0);
                        EntityDLO.AddGuidParameter(readCommand, ":p", currentGuid);
                    }

                    if (!first)
                    {
                        readCommand.CommandText += ")";
                    }
                }

                // With no matching role GUIDs the read command is never run. It would otherwise
                // have no WHERE clause and return every role, so an empty list is returned
                // instead.
                if (!first)
                {
                    // Execute the command and load each item in the result set.
                    using (IDataReader reader = readCommand.ExecuteReader(CommandBehavior.SingleResult))
                    {
                        // Dynamically generate DHOs from the result set.
                        while (reader.Read())
                        {
                            RoleDHO newDHO = new RoleDHO();
                            int column = 0;

                            /* Fill the DHOs from the Role table
                             * The additional columns are appended towards the end
                             * as a natural consequence.  */
                             // Here the group is set as 0 as there is only one group per DHO/DLO/command as of now
                            FillDHOFromReader(0, reader, newDHO, ref column);
                            returnList.Add(newDHO);
                        } // while
                    } // using
                }
            } // if

            return returnList;
        }

        #endregion PrivateHelperMethods

        #region BaseOverrides

       
        protected override IDbCommand SaveCommandForDHO(int groupNumber, EntityDHO dho, DbOperationContext dbOperation)
        {
            RoleDHO roleDHO = (RoleDHO)dho;
            IDbCommand editCommand = null;
            bool isReusingCommand = false;

            // Saving passes ZenvatoHelpers.GetIt(13) as the extra encryption input, just as
            // FillDHOFromReader passes it when decoding. Both sides must use the same value or the
            // stored permissions will not decode.
            byte [] garbage =  ZenvatoHelpers.GetIt(13);
            // Each AccessLevel is narrowed to a short so the whole set is stored as one encrypted
            // Int16 array in the PermissionID column.
            short [] permissionsForSavingAccessLevels = new short[roleDHO.AccessLevels.Length];
            for (int idx = 0; idx < roleDHO.AccessLevels.Length; ++idx)
                permissionsForSavingAccessLevels[idx] = (short)roleDHO.AccessLevels[idx];

            // The operation type decides whether the previous command can be reused. An add and an
            // edit build different SQL, so they must never share a command.
            LastDbOperationType lastOp = LastDbOperationType.Other;
            if (dho.IsAdded)
                lastOp = LastDbOperationType.Insert;
            else
                lastOp = LastDbOperationType.Update;

            // Is it the same command as last time?
            if (dbOperation.DoesLastCommandMatch(base.LastCommand, lastOp))
            {
                // When the command is reused, its SQL text and parameter list already exist. The
                // isReusingCommand flag passed to the Add* helpers below tells them to reuse those
                // parameters.
                editCommand = base.LastCommand.Command;
                isReusingCommand = true;
            }
            else
            {
                editCommand = dbOperation.CreateCommand();
                editCommand.CommandType = CommandType.Text;


                if (dho.IsAdded)
                {
                    // A new row always starts with a revision counter of 1, so no revision
                    // parameter is bound for inserts.
                    editCommand.CommandText = string.Format("INSERT INTO {0}(RoleID, Description, PermissionID, GUID, LastUpdateCounter) VALUES (?, ?, ?, ?, 1)", this.TableName);
                }
                else
                {
                    // The parameters are positional ('?'), so they must be bound in the order they
                    // appear here: RoleID, Description, PermissionID, LastUpdateCounter, then
                    // GUID. The calls below follow this order.
                    editCommand.CommandText = string.Format("UPDATE {0} SET RoleID=?, Description=?, PermissionID=?, LastUpdateCounter=?  WHERE GUID=?", this.TableName);
                }
            } // if-else

            EntityDLO.AddParameter(editCommand, isReusingCommand, ":RoleID",
                System.Data.DbType.String, roleDHO.RoleID); 
            EntityDLO.AddParameter(editCommand, isReusingCommand, ":Description",
                System.Data.DbType.String, roleDHO.Description);
            AddEncryptedInt16ArrayParameter(editCommand, isReusingCommand, ":PermissionID",
                permissionsForSavingAccessLevels, EncryptionLevel.StrongPermission, garbage);
            // Only an update binds the revision. The stored value becomes the loaded revision plus
            // one; for example, a role loaded at revision 4 is written back as 5.
            if (!dho.IsAdded)
                EntityDLO.AddParameter(editCommand, isReusingCommand, ":Revision",
                    DbType.UInt32, roleDHO.MyRevision.RevisionNumber + 1);
            // GUID comes last in both statements: it is the fourth value of the INSERT and the
            // WHERE key of the UPDATE.
            EntityDLO.AddGuidParameter(editCommand, isReusingCommand, ":Guid", roleDHO.Guid);

            return editCommand;
        }

        /// <summary>
        /// Does the heavy lifting for DeleteCollection.  Some methods that inherit from this class
        /// will override this method in order to do collection-specific tasks after deleting the collection.
        /// </summary>
        /// <param name="keyCollection">Collection of keys to use to select the items to be deleted.</param>
        /// <param name="dbOperation">Everything about the current database operation.</param>
        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            // Can this database command be reused for this operation?
            IDbCommand cmd = null;
            bool commandNeedsCreating = false;
            // A delete command left over from a previous call in the same operation is reused. Its
            // SQL text and single parameter stay as they were, and only the value changes per key.
            if (dbOperation.DoesLastCommandMatch(base.LastCommand, LastDbOperationType.Delete))
            {
                cmd = base.LastCommand.Command;
            }
            else
            {
                commandNeedsCreating = true;
                cmd = dbOperation.CreateCommand();
                base.LastCommand = new LastDbCommand(cmd, LastDbOperationType.Delete);
                dbOperation.LastCommand = base.LastCommand;
                cmd.CommandType = CommandType.Text;
            } // if-else

            // For each Key in the collection...
            foreach (KeyInfoBase key in keyCollection)
            {
                IDbDataParameter[] parameterArray = null;
                // Should be set to the Role that was passed
                if (CreateDbParametersForKey(key, out parameterArray))
                {
                    if (commandNeedsCreating)
                    {
                        commandNeedsCreating = false;
                        // Identifies the given DHO.
                        string[] keyColumns = LookupKeyColumnNames(key);
                        // The key column comes from the first key's type: GUID for a Guid key,
                        // RoleID for a string key. A reused command keeps this column, so every
                        // key in one operation is expected to be of the same kind.
                        cmd.CommandText = string.Format("DELETE from {0} Where {1}=?",
                            TableName, keyColumns[0]);
                        parameterArray[0].ParameterName = ":p";
                        cmd.Parameters.Add(parameterArray[0]);
                    }
                    else
                    {
                        // When the command is reused, only the value of the existing parameter is
                        // replaced instead of adding a second one.
                        IDbDataParameter parameterForKeyValue = (cmd.Parameters as IList)[0] as IDbDataParameter;
                        parameterForKeyValue.Value = parameterArray[0].Value;
                    }

                    Log.DebugFormat(LogFile.LogCategory.Persistence, "Deleting role: {0}",
                        Helpers.DumpCommandAndParameters(cmd));

                    int roleswDeleted = cmd.ExecuteNonQuery();
                    // Each key must remove exactly one row. Zero rows (already deleted) or more
                    // than one are reported as a concurrency error, and the remaining keys are not
                    // processed.
                    if (roleswDeleted != 1)
                    {
                        // This is an error that should not occur, so log and throw
                        // an exception.
                        Log.Error(LogFile.LogCategory.DataDictionary, "Role concurrency error");
                        throw new ConcurrencyException("Role to be deleted was not found");
                    }
                
                } // if
            } // foreach
        }

        /// <summary>
        /// This determines if a user is assigned a role
        /// </summary>
        /// <param name="guid">Guid to search</param>
        /// <returns>Returns true if the Role is assigned to one or more users</returns>
        public bool RoleAssignedToUser(Guid guid, DbOperationContext operation)
        {
            bool isAssigned = false;

            using (IDbCommand selectCommand = operation.CreateCommand())
            {
                // Build a SQL command to iteratively select the desired data one entry at a time.
                StringBuilder readCommand = new StringBuilder();
                // Counts UserRoles rows for this role whose linked Permission record is
                // interactive (IsNonInteractive = 0). Assignments to non-interactive records are
                // not counted.
                readCommand.AppendFormat(EntityDLO.SqlStringManager.GetString( "SelectCount") + " UR ", UserRolesTableName);
                readCommand.AppendFormat(" INNER JOIN {0} P ON UR.permissGUID = P.GUID ", DbManager.Instance.FormatTableName(PermissionTableName));
                string paramGuid = DbManager.Instance.FormatParameter(":p" + DbManager.Instance.FormatIdentifier(UserRoleDLO.Instance.ColumnNameFromEnum(UserRoleProperty.RoleGuid)));
                readCommand.AppendFormat(EntityDLO.SqlStringManager.GetString("Where") + " ({0} = {1}) ",
                    DbManager.Instance.FormatIdentifier(UserRoleDLO.Instance.ColumnNameFromEnum(UserRoleProperty.RoleGuid)),
                    paramGuid);
                readCommand.Append(EntityDLO.SqlStringManager.GetString("And") + " (P.IsNonInteractive = 0) ");
                selectCommand.CommandText = readCommand.ToString();
                selectCommand.CommandType = CommandType.Text;

                KeyInfo<Guid> key = new KeyInfo<Guid>(guid);
                IDbDataParameter[] parameterArray = null;
                // Should be set to the guid that was passed
                if (CreateDbParametersForKey(key, out parameterArray))
                {
                    parameterArray[0].ParameterName = paramGuid;
                    selectCommand.Parameters.Add(parameterArray[0]);

                    
                    // Execute the command and load each item in the result set.
                    // Using ExecuteScalar is standard behaviour when you are expecting only single value to be returned.
                    object retVal = selectCommand.ExecuteScalar();
                    // Any count above zero means the role is still assigned. If no key parameter
                    // could be created, the query never runs and the result is false.
                    isAssigned = (0 < Convert.ToInt32(retVal));          
                }
            } // using    

            return isAssigned;
        }



        /// <summary>
        /// This deletes all of the Roles from this DLO that is the child of a specific parent.
        /// ALL of the Roles are deleted.
        /// </summary>
        /// <param name="userDHO">The user whose assigned Roles are deleted.</param>
        /// <param name="dbOperation">Database connection information.</param>
        /// <returns>Number of Roles deleted.</returns>
        public int DeleteForParent(UserDHO userDHO, DbOperationContext dbOperation)
        {
            IDbCommand selectCmd = dbOperation.CreateCommand();
            selectCmd.CommandText = string.Format("SELECT roleGuid FROM {0} WHERE permissGuid = ?", UserRolesTableName);
            selectCmd.CommandType = CommandType.Text;
           
            KeyInfo<Guid> key = new KeyInfo<Guid>(userDHO.Guid);

            IDbDataParameter[] parameterArray = null;
            int roleswDeleted = 0;

            if (CreateDbParametersForKey(key, out parameterArray))
            {
                // Should be set to the userDHO.Guid that was passed
                parameterArray[0].ParameterName = ":permissGuid";
                selectCmd.Parameters.Add(parameterArray[0]);
                // Build a SQL command to iteratively select the desired data one entry at
                // a time and build the lookup string for the parent with identified child
                // (e.g. select * from roles where GUID = {0}
                IDbCommand deleteCmd = dbOperation.CreateCommand();

                // Set the command up for a delee
                deleteCmd.CommandText = string.Format("DELETE FROM {0} ", TableName);
                deleteCmd.CommandType = CommandType.Text;

                // Execute the command and load each item in the result set.
                CommandBehavior behavior = CommandBehavior.SingleResult;
                bool first = true;
                using (IDataReader reader = selectCmd.ExecuteReader(behavior))
                {
                    // This sets up the command to delete all of the children via their GUID
                    while (reader.Read())
                    {
                        if (first)
                        {
                            // The DELETE gets one "GUID = ?" per assigned role, collected from the
                            // UserRoles rows that belong to this user.
                            deleteCmd.CommandText += "WHERE (GUID = ?";
                        }
                        else
                        {
                            deleteCmd.CommandText += " OR GUID = ?";
                        }
                        
                        first = false;

                        Guid currentGuid = EntityDLO.GetGuid(reader, 0);
                        EntityDLO.AddGuidParameter(deleteCmd, ":p", currentGuid);
                    } // while

                    if (!first)
                    {
                        deleteCmd.CommandText += ")";
                    }
                } // using

                // When the user has no role rows, the DELETE is skipped and 0 is returned.
                // Otherwise it would run without a WHERE clause and remove every role.
                if (!first)
                {
                    Log.DebugFormat(LogFile.LogCategory.Persistence, "Deleting Role: {0}",
                        Helpers.DumpCommandAndParameters(selectCmd));

                    // Now that the child Guids are all loaded'n'stuff execute the deletion.
                    roleswDeleted = deleteCmd.ExecuteNonQuery();

                    Log.DebugFormat(LogFile.LogCategory.DataDictionary, "Deleted {0} Roles", roleswDeleted.ToString());
                }
            } // if

            return roleswDeleted;
        }



        /// <summary>
        /// SBD DLO: This method updates the current position of the record enumerator
        /// with data from a specified group.  You can increment currentColumn yourself
        /// using the statement:
        /// record.GetInt32(currentColumn++).
        /// Take care not to use the ++ operator twice in the same statement - undefined
        /// results follow.
        /// </summary>
        /// <param name="groupNumber">The group from which to get data.</param>
        /// <param name="record">Specified DBDataRecord reader.</param>
        /// <param name="baseDHO">The DHO from which to pull data.</param>
        /// <param name="currentColumn">Column index from which to fetch data.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // Cast the DHO to the correct type for this DLO.
            RoleDHO dhoToUpdate = (RoleDHO)baseDHO;

            // First group of Role
            if (groupNumber == 0)
            {
                // CALLERS BEWARE:  Order is important here.  

                // First handle our own selects for group 0.
                byte[] garbage = ZenvatoHelpers.GetIt(13);
                // The permission column is the first field of group 0 (see SelectFieldsForGroup),
                // so it is decoded before the other columns, with the same encryption level and
                // the same 13-byte helper value used when saving. Only as many entries as
                // AccessLevels already holds are copied back; if the decoded array is shorter, the
                // loop throws.
                Int16[] permissionsForSavingAccessLevels = GetEncryptedInt16Array(record, currentColumn++, EncryptionLevel.StrongPermission, garbage);
                for (int idx = 0; idx < dhoToUpdate.AccessLevels.Length; ++idx)
                    dhoToUpdate.AccessLevels[idx] = (AccessLevel)permissionsForSavingAccessLevels[idx];

                // The remaining reads follow the select list exactly: Description, GUID,
                // LastUpdateCounter, RoleID. Adding or reordering a column in SelectFieldsForGroup
                // requires the same change here.
                dhoToUpdate.Description = EntityDLO.GetString(record, currentColumn++);
                dhoToUpdate.Guid = EntityDLO.GetGuid(record, currentColumn++);
                dhoToUpdate.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
                dhoToUpdate.RoleID = EntityDLO.GetString(record, currentColumn++);

                // The object now matches the stored row, so it is marked unchanged and a save
                // without edits has nothing to write.
                dhoToUpdate.IsUnchanged = true;
            }
            // Otherwise, we don't know how to process it
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            IDbDataParameter parameter;
            RoleDHO dhoToAdd = (RoleDHO)baseDHO;

            byte [] garbage = ZenvatoHelpers.GetIt(13);
            Int16[] permissionsForSavingAccessLevels = new short[dhoToAdd.AccessLevels.Length];
            for (int idx = 0; idx < dhoToAdd.AccessLevels.Length; ++idx)
                permissionsForSavingAccessLevels[idx] = (short)dhoToAdd.AccessLevels[idx];
            AddEncryptedInt16ArrayParameter(command, isReusingCmd, ":PermissionID", permissionsForSavingAccessLevels, EncryptionLevel.StrongPermission, garbage);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Description",
                System.Data.DbType.String, dhoToAdd.Description);
            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", dhoToAdd.Guid);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoleID",
                System.Data.DbType.String, dhoToAdd.RoleID);
        }

       
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            IDbDataParameter parameter;
            // Cast the DHO to the correct type for this DLO.
            RoleDHO dhoToUpdate = (RoleDHO)baseDHO;

            // The revision is captured before the parameters are added, so the WHERE parameters at
            // the end match against the revision as it was loaded.
            uint oldRevision = dhoToUpdate.MyRevision.RevisionNumber;
            byte [] garbage =  ZenvatoHelpers.GetIt(13);
            short [] permissionsForSavingAccessLevels = new short[dhoToUpdate.AccessLevels.Length];
            for (int idx = 0; idx < dhoToUpdate.AccessLevels.Length; ++idx)
                permissionsForSavingAccessLevels[idx] = (short)dhoToUpdate.AccessLevels[idx];
            
            // NOTE: must reflect certain columns from FillDHOFromReader
            // First group of Role
            if (groupNumber == 0)
            {
                // CALLERS BEWARE:  Order is important here.  
                // Here we need to reflect what the overridden method GetUpdateColumnsForGroup happens to be doing ...
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoleID",
                    System.Data.DbType.String, dhoToUpdate.RoleID);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Description",
                    System.Data.DbType.String, dhoToUpdate.Description);
                AddEncryptedInt16ArrayParameter(command, isReusingCmd, ":PermissionID", permissionsForSavingAccessLevels, EncryptionLevel.StrongPermission, garbage);
                parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", dhoToUpdate.Guid);
                // Note: In the event of 2 different groups referencing Revision, this will 
                // have to be changed to accomodate the group in use.  This can be determined
                // from the groupNumber argument.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Revision",
                    DbType.UInt32, dhoToUpdate.MyRevision.RevisionNumber);

            }
            // Don't know how to process these kinds of groups.
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":Guid", dhoToUpdate.Guid);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Revision",
                DbType.UInt32, oldRevision);
        }

        #endregion BaseOverrides

    } // class
} // namespace
