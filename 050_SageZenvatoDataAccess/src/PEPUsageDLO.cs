/*
 * Maps rows of the PEPUsage table to PEPUsageDHO objects. It supplies the table and column names,
 * the select, update-set and where SQL fragments, and the matching command parameters, and it
 * fills DHOs from data readers. Only field group 0 is supported, and the group-aware methods throw
 * for any other group. An insert adds RecordNumber as an output parameter, and PostExecuteCommand
 * copies the value the database returns back onto the DHO, while updates find their row by Guid.
 * One shared instance is created lazily through Instance, and FindMatch runs its own query that
 * reuses the select list and reader logic.
 */
using System;
using System.Data;
using Sage.Collaboration.Common;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// DLO class for PEPUsage
    /// </summary>
    public class PEPUsageDLO : ZenvatoDLO
    {
        /// <summary>
        /// Lock object used only by Instance, so that when two threads race on first use just one
        /// of them constructs the singleton.
        /// </summary>
        private static object s_syncRoot = new object();
        /// <summary>
        /// Marked volatile so that the unlocked first check in Instance reads the latest published
        /// reference instead of a value cached by another thread.
        /// </summary>
        private static volatile PEPUsageDLO s_DLO = null;
           
        /// <summary>
        /// Constructor.
        /// </summary>
        protected PEPUsageDLO()
        {
        }

        /// <summary>
        /// Return the database table name for this DLO
        /// </summary>
        public override string TableName
        {
            // Used unquoted in FindMatch's FROM clause, while the column lists elsewhere in this
            // class quote every identifier.
            get { return "PEPUsage"; }
        }

        /// <summary>
        /// Create a new DLO.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            // Gives the base class an empty PEPUsageDHO to fill, so callers get the concrete type
            // that the casts in this class expect.
            return new PEPUsageDHO();
        }

        /// <summary>
        /// Get the column name from the specified enum value.
        /// </summary>
        /// <param name="value">The PEPUsageProperty enum</param>
        /// <returns>The column name, or NULL if the enum is invalid.</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Each known property maps to a column of the same name. A value that matches no
            // listed member falls through the switch and gets null.
            switch((PEPUsageProperty) value)
            {    
                case PEPUsageProperty.ActivationCount:
                    return "ActivationCount";
                case PEPUsageProperty.Guid:
                    return "Guid";
                case PEPUsageProperty.HelpPresses:
                    return "HelpPresses";
                case PEPUsageProperty.MachineId:
                    return "MachineId";
                case PEPUsageProperty.PTUserGuid:
                    return "PTUserGuid";
                case PEPUsageProperty.RecordNumber:
                    return "RecordNumber";
                case PEPUsageProperty.TotalTime:
                    return "TotalTime";
                case PEPUsageProperty.TrackingId:
                    return "TrackingId";
                case PEPUsageProperty.TrackingType:
                    return "TrackingType";
                case PEPUsageProperty.UsageDate:
                    return "UsageDate";
                case PEPUsageProperty.UserId:
                    return "UserId";
            }

            // Null tells the caller that the enum value has no column in this table.
            return null;
        }

        /// <summary>
        /// Get the column name from the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>The column name, or NULL if the property name is invalid.</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // A C# string switch compares exactly, so a name in different case such as "guid" gets
            // null. A null propertyName matches no case and also gets null.
            switch (propertyName)
            {
                case "ActivationCount":
                    return "ActivationCount";
                case "Guid":
                    return "Guid";
                case "HelpPresses":
                    return "HelpPresses";
                case "MachineId":
                    return "MachineId";
                case "PTUserGuid":
                    return "PTUserGuid";
                case "RecordNumber":
                    return "RecordNumber";
                case "TotalTime":
                    return "TotalTime";
                case "TrackingId":
                    return "TrackingId";
                case "TrackingType":
                    return "TrackingType";
                case "UsageDate":
                    return "UsageDate";
                case "UserId":
                    return "UserId";
            }

            return null;
        }

        /// <summary>
        /// Add parameter for DB command parameter value
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Throws InvalidCastException if the DHO is of another entity type.
            PEPUsageDHO concreteDHO = (PEPUsageDHO)dho;

            // The parameter is created here but is added to the command only after the switch
            // succeeds, so a failing property leaves the command unchanged.
            IDbDataParameter param = command.CreateParameter();

            // Picks the DHO value and database type for the single column named by the sort-order
            // property.
            switch ((PEPUsageProperty)sortOrder.Property)
            {
                case PEPUsageProperty.ActivationCount:
                    param.Value = concreteDHO.ActivationCount;
                    param.DbType = DbType.Int32;
                    break;
            
                case PEPUsageProperty.Guid:
                    // Guids are bound as their 16-byte array form with a fixed Binary size of 16,
                    // which is the length ToByteArray always returns.
                    param.Value = concreteDHO.Guid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
            
                case PEPUsageProperty.HelpPresses:
                    param.Value = concreteDHO.HelpPresses;
                    param.DbType = DbType.Int32;
                    break;
            
                case PEPUsageProperty.MachineId:
                    param.Value = concreteDHO.MachineId;
                    param.DbType = DbType.String;
                    // For string columns the Size sets the parameter's maximum length: 64 here, 99
                    // for TrackingId and 21 for UserId.
                    param.Size = 64;
                    break;
            
                case PEPUsageProperty.PTUserGuid:
                    param.Value = concreteDHO.PTUserGuid.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
            
                case PEPUsageProperty.RecordNumber:
                    param.Value = concreteDHO.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;
            
                case PEPUsageProperty.TotalTime:
                    param.Value = concreteDHO.TotalTime;
                    param.DbType = DbType.Int32;
                    break;
            
                case PEPUsageProperty.TrackingId:
                    param.Value = concreteDHO.TrackingId;
                    param.DbType = DbType.String;
                    param.Size = 99;
                    break;
            
                case PEPUsageProperty.TrackingType:
                    param.Value = concreteDHO.TrackingType;
                    // TrackingType is bound as UInt32, which is the same type that
                    // FillDHOFromReader reads back with GetUInt32.
                    param.DbType = DbType.UInt32;
                    break;
            
                case PEPUsageProperty.UsageDate:
                    param.Value = concreteDHO.UsageDate;
                    // UsageDate uses DbType.Date in every method of this class, including the
                    // insert, update and FindMatch parameters.
                    param.DbType = DbType.Date;
                    break;
            
                case PEPUsageProperty.UserId:
                    param.Value = concreteDHO.UserId;
                    param.DbType = DbType.String;
                    param.Size = 21;
                    break;
            
                default:
                    // Any property without a case, including ones the cast accepts but this switch
                    // does not list, ends here before the parameter is named or added.
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after the type and value, and the parameter is then appended to
            // the command's collection, which the method also returns.
            param.ParameterName = parameterName;
            command.Parameters.Add(param);

            return param;
        }

        /// <summary>
        /// Return a list of primary key column names for the specified key object.
        /// </summary>
        /// <param name="key">The key object</param>
        /// <returns>The array of column names as strings.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // Starts as null, but every path either assigns it or throws, so the method never
            // returns null.
            string[] columnNames = null;

            // Only an Int32 key is accepted, and it maps to the single RecordNumber column. A null
            // key fails the is test and goes to the error branch.
            if( key is KeyInfo<Int32> )
                columnNames = new string[] { "RecordNumber" };
            else
            {
                // Logs the failure before throwing, so a bad key is recorded even if the caller
                // catches the ArgumentException.
                Log.Error( LogFile.LogCategory.Database, "Bad key type given for PEPUsage" );
                throw new ArgumentException("Unknown key type", "key");
            }

            return columnNames;

        }

        /// <summary>
        /// Executed after executing a command of the specified type
        /// </summary>
        /// <param name="operation">The database operation that was executed.</param>
        /// <param name="dho">The DHO used to add, update or remove the entity.</param> 
        /// <param name="groupNumber">The DHO group that generated the command.</param>
        /// <param name="dbOperation">The database operation in which to perform the execution.</param>
        /// <param name="command">The command that was executed.</param>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber,
            DbOperationContext dbOperation, IDbCommand command)
        {
            // The base class runs its own post-processing first, and this override adds work only
            // for inserts.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if (operation == DbOperationType.Insert)
            {
                PEPUsageDHO concreteDHO = (PEPUsageDHO)dho;
                                                                       
                // Only group 0 carries the RecordNumber output, so other groups are ignored.
                if (groupNumber == 0)
                {
                    // Copies the key only for DHOs flagged as newly added, so running an insert
                    // again on an existing DHO leaves its RecordNumber alone.
                    if (concreteDHO.IsAdded)
                    {
                        // Assumes index 0 holds the RecordNumber output that
                        // AddInsertCommandParametersForDHO adds as its first parameter, after
                        // whatever the base call adds. If that order changes, this reads the wrong
                        // value. The as cast yields null instead of throwing when the entry is not
                        // an IDbDataParameter.
                        IDbDataParameter recordNumberParam = command.Parameters[0] as IDbDataParameter;
                        if (recordNumberParam != null)
                        {
                            // Convert.ToInt32 turns the provider's value into the DHO's int. A
                            // null value becomes 0, while DBNull or a value above Int32.MaxValue
                            // throws.
                            concreteDHO.RecordNumber = Convert.ToInt32(recordNumberParam.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fill an DHO from a database query
        /// </summary>
        /// <param name="groupNumber">The group to fill.</param>
        /// <param name="record">The data reader.</param>
        /// <param name="baseDHO">The DHO object.</param>
        /// <param name="currentColumn">The current column number.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base reads its own columns first and advances currentColumn, so the reads below
            // start at the first PEPUsage column.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            PEPUsageDHO concreteDHO = (PEPUsageDHO)baseDHO;
            // Only group 0 is readable, and any other group falls through to the exception below.
            if (groupNumber == 0)
            {
                // The reads must follow exactly the column order of SelectFieldsForGroup(0). For
                // example, starting at column 0, ActivationCount is column 0, RecordNumber is
                // column 5 and UserId is column 10, and currentColumn ends at 11.
                concreteDHO.ActivationCount = GetInt32(record, currentColumn++);
                concreteDHO.Guid = GetGuid(record, currentColumn++);
                concreteDHO.HelpPresses = GetInt32(record, currentColumn++);
                concreteDHO.MachineId = GetString(record, currentColumn++);
                concreteDHO.PTUserGuid = GetGuid(record, currentColumn++);
                concreteDHO.RecordNumber = GetInt32(record, currentColumn++);
                concreteDHO.TotalTime = GetInt32(record, currentColumn++);
                concreteDHO.TrackingId = GetString(record, currentColumn++);
                concreteDHO.TrackingType = GetUInt32(record, currentColumn++);
                concreteDHO.UsageDate = GetDateTime(record, currentColumn++);
                concreteDHO.UserId = GetString(record, currentColumn++);
                // Since we just read the data out of the DB, the DHO is not changed
                concreteDHO.IsUnchanged = true;
                // Returns early so the successful path skips the unsupported-group exception.
                return;
            }

            // Reached for every group number other than 0, and names the concrete DLO type in the
            // message.
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                            groupNumber.ToString(),
                                                            GetType().Name ));
        }

        /// <summary>
        /// Return a string containing the fields to select
        /// </summary>
        /// <param name="groupNumber">The group of fields to select</param>
        /// <returns>The string containing the fields</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base columns come first. The comma is added only when the base returned a non-empty
            // list, so an empty or null base result gives only this class's list, because
            // concatenating onto null yields the appended text alone.
            string selectFields = base.SelectFieldsForGroup(groupNumber);
            if (selectFields != null && selectFields.Length > 0)
            {
                selectFields += ", ";
            }

            if (groupNumber == 0)
            {
                // Eleven quoted columns in alphabetical order. FillDHOFromReader depends on this
                // exact order, so adding or reordering columns means changing both lists.
                selectFields += "\"ActivationCount\", \"Guid\", \"HelpPresses\", \"MachineId\", \"PTUserGuid\", \"RecordNumber\", \"TotalTime\", \"TrackingId\", \"TrackingType\", \"UsageDate\", \"UserId\"";
                return selectFields;
            }

            // Reached for any group other than 0, as in FillDHOFromReader.
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                            groupNumber.ToString(),
                                                            GetType().Name ));
        }

        /// <summary>
        /// Add the command parameters for an insert
        /// </summary>
        /// <param name="baseDHO">The object to insert.</param>
        /// <param name="command">The command object.</param>
        /// <param name="dbOperation">Database operation</param>
        /// <param name="isReusingCmd">True if builder is reusing the cached command object.</param>
        protected override void AddInsertCommandParametersForDHO(
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            // The base parameters are added first, so this class's parameters follow them in the
            // command's collection.
            base.AddInsertCommandParametersForDHO(
                baseDHO,
                command,
                dbOperation,
                isReusingCmd);

            IDbDataParameter param = null;
            PEPUsageDHO concreteDHO = (PEPUsageDHO)baseDHO;

            // The RecordNumber placeholder starts at 0 and is marked as an output just below, so
            // the database supplies the new record number, which PostExecuteCommand reads back
            // from Parameters[0].
            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":RecordNumber",
               DbType.UInt32,
               0);
            // Output direction is what lets the provider write the generated value back into the
            // parameter after execution.
            param.Direction = ParameterDirection.Output;

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":UsageDate",
               DbType.Date,
               concreteDHO.UsageDate);

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":TrackingType",
               DbType.UInt32,
               concreteDHO.TrackingType);

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":TrackingId",
               DbType.String,
               concreteDHO.TrackingId);

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":MachineId",
               DbType.String,
               concreteDHO.MachineId);

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":UserId",
               DbType.String,
               concreteDHO.UserId);

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":ActivationCount",
               DbType.Int32,
               concreteDHO.ActivationCount);

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":TotalTime",
               DbType.Int32,
               concreteDHO.TotalTime);

            param = EntityDLO.AddParameter(
               command,
               isReusingCmd,
               ":HelpPresses",
               DbType.Int32,
               concreteDHO.HelpPresses);

            // Guid values go through AddGuidParameter, while AppendValueParameter builds the Guid
            // byte array by hand.
            param = EntityDLO.AddGuidParameter(
               command,
               isReusingCmd,
               ":Guid",
               concreteDHO.Guid);

            param = EntityDLO.AddGuidParameter(
               command,
               isReusingCmd,
               ":PTUserGuid",
               concreteDHO.PTUserGuid);
        }

        /// <summary>
        /// Add the command parameters for the update command.
        /// </summary>
        /// <param name="groupNumber">The current DHO group being processed.</param>
        /// <param name="baseDHO">The DHO object.</param>
        /// <param name="command">The command object.</param>
        /// <param name="dbOperation">Database operation</param>
        /// <param name="isReusingCmd">True if builder is reusing the cached command object.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            // Base parameters are added first, in line with the base columns that
            // GetUpdateColumnsForGroup puts ahead of this class's SET list.
            base.AddUpdateCommandParametersForDHO(
                groupNumber,
                baseDHO,
                command,
                dbOperation,
                isReusingCmd);

            // Only written to, because each helper call's return value is kept but not read
            // afterwards.
            IDbDataParameter param = null;
            PEPUsageDHO concreteDHO = (PEPUsageDHO)baseDHO;
            if (groupNumber == 0)
            {
                // The update SQL uses positional "?" markers, so these ten parameters must stay in
                // the same order as the SET list in GetUpdateColumnsForGroup: UsageDate,
                // TrackingType, TrackingId, MachineId, UserId, ActivationCount, TotalTime,
                // HelpPresses, Guid, PTUserGuid.
                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":UsageDate",
                   DbType.Date,
                   concreteDHO.UsageDate);

                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":TrackingType",
                   DbType.UInt32,
                   concreteDHO.TrackingType);

                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":TrackingId",
                   DbType.String,
                   concreteDHO.TrackingId);

                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":MachineId",
                   DbType.String,
                   concreteDHO.MachineId);

                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":UserId",
                   DbType.String,
                   concreteDHO.UserId);

                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":ActivationCount",
                   DbType.Int32,
                   concreteDHO.ActivationCount);

                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":TotalTime",
                   DbType.Int32,
                   concreteDHO.TotalTime);

                param = EntityDLO.AddParameter(
                   command,
                   isReusingCmd,
                   ":HelpPresses",
                   DbType.Int32,
                   concreteDHO.HelpPresses);

                param = EntityDLO.AddGuidParameter(
                   command,
                   isReusingCmd,
                   ":Guid",
                   concreteDHO.Guid);

                param = EntityDLO.AddGuidParameter(
                   command,
                   isReusingCmd,
                   ":PTUserGuid",
                   concreteDHO.PTUserGuid);

                // Returns early so group 0 skips the exception below.
                return;
            }

            // Any group other than 0 is rejected after the base parameters have already been added
            // to the command.
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                            groupNumber.ToString(),
                                                            GetType().Name ));
        }

        /// <summary>
        /// Add the command parameters for update where clause.
        /// </summary>
        /// <param name="groupNumber">The current DHO group being processed.</param>
        /// <param name="baseDHO">The DHO object.</param>
        /// <param name="command">The command object.</param>
        /// <param name="dbOperation">Database operation</param>
        /// <param name="isReusingCmd">True if builder is reusing the cached command object.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber,
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            // Base where parameters come first, matching the base where clause that GetWhereClause
            // places ahead of the Guid condition.
            base.AddUpdateWhereParametersForDHO(
                groupNumber,
                baseDHO,
                command,
                dbOperation,
                isReusingCmd);

            IDbDataParameter param = null;
            PEPUsageDHO concreteDHO = (PEPUsageDHO)baseDHO;

            // Supplies the value for the "Guid" = ? condition from GetWhereClause, so the update
            // targets the row whose Guid equals the DHO's current Guid.
            param = EntityDLO.AddGuidParameter(
               command,
               isReusingCmd,
               ":WhGuid",
               concreteDHO.Guid);
        }

        /// <summary>
        /// Returns a string containing columns an values to set in an update command for a particular group
        /// </summary>
        /// <param name="groupNumber">The current group number.</param>
        /// <returns>The string of columns to set with values.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // Same separator rule as SelectFieldsForGroup: the comma is added only after a
            // non-empty base list.
            string selectFields = base.GetUpdateColumnsForGroup(groupNumber);
            if (selectFields != null && selectFields.Length > 0)
            {
                selectFields += ", ";
            }

            if (groupNumber == 0)
            {
                // Sets ten columns but not RecordNumber. Guid is written back with the same value
                // the where clause matches on.
                selectFields += "\"UsageDate\" = ?, \"TrackingType\" = ?, \"TrackingId\" = ?, \"MachineId\" = ?, \"UserId\" = ?, \"ActivationCount\" = ?, \"TotalTime\" = ?, \"HelpPresses\" = ?, \"Guid\" = ?, \"PTUserGuid\" = ?";
                return selectFields;
            }

            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                            groupNumber.ToString(),
                                                            GetType().Name ));
        }

        /// <summary>
        /// Add where conditions for an update command
        /// </summary>
        /// <returns>The string of where clause conditions.</returns>
        protected override string GetWhereClause()
        {
            // The base may add conditions of its own, which are kept and combined below.
            string whereClause = base.GetWhereClause();

            // The key condition for updates is Guid, not the RecordNumber used by
            // LookupKeyColumnNames.
            string keyColumnsWhereClause = "\"Guid\" = ?";
            // With no base clause, the result is just the Guid condition. Otherwise both are
            // wrapped, so a base "A = ?" gives "(A = ?) AND ("Guid" = ?)".
            if (whereClause == null || whereClause.Length == 0)
                whereClause = keyColumnsWhereClause;
            else
                whereClause = string.Format("({0}) AND ({1})", whereClause, keyColumnsWhereClause);

            return whereClause;
        }

        /// <summary>
        /// Get singleton instance
        /// </summary>
        public static PEPUsageDLO Instance
        {
            get 
            {
                // Double-checked locking: the common case after creation skips the lock, and the
                // second check inside the lock stops a thread that waited from creating a second
                // instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new PEPUsageDLO();
                    }
                }
                // Every caller gets the same shared instance, so the class must not hold per-call
                // state.
                return s_DLO;
            }
        }

        /// <summary>
        /// Find a PEPUsage record matching the given DHO.
        /// Match on all values besides TotalTime and RecordNumber
        /// </summary>
        /// <param name="previousDho">The query DHO</param>
        /// <returns>The matching DHO</returns>
        public PEPUsageDHO FindMatch(PEPUsageDHO previousDho)
        {
            // Stays null when the query returns no rows.
            PEPUsageDHO returnValue = null;

            // The using block disposes the operation context after the reader has been read.
            using (DbOperationContext dbContext = DbManager.Instance.GetOperationContext(true))
            {
                IDbCommand cmd = dbContext.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Selects the full group 0 column list, so FillDHOFromReader can read the rows.
                // Matches on six columns and ignores RecordNumber, ActivationCount, TotalTime,
                // HelpPresses and Guid.
                cmd.CommandText = "SELECT " +
                                   SelectFieldsForGroup(0) +
                                   "FROM " +
                                    TableName +
                                   " WHERE " +
                                  "UsageDate = ? " +
                                  " AND TrackingType = ?" + 
                                  " AND TrackingId = ?" +
                                  " AND MachineId = ?" +
                                  " AND UserId = ?" +
                                  " AND PTUserGuid = ?";

                // Bound in the same order as the six "?" markers in the WHERE clause, because the
                // markers are positional.
                EntityDLO.AddParameter(cmd, ":usageDate", DbType.Date, previousDho.UsageDate);
                EntityDLO.AddParameter(cmd, ":TrackingType", DbType.UInt32, previousDho.TrackingType);
                EntityDLO.AddParameter(cmd, ":TrackingId", DbType.String, previousDho.TrackingId);
                EntityDLO.AddParameter(cmd, ":MachineId", DbType.String, previousDho.MachineId);
                EntityDLO.AddParameter(cmd, ":UserId", DbType.String, previousDho.UserId);
                EntityDLO.AddGuidParameter(cmd, ":PTUserGuid", previousDho.PTUserGuid);

                using (var reader = cmd.ExecuteReader())
                {
                    // Every row is read into the same DHO, so when several rows match, the values
                    // of the last row read are returned.
                    while (reader.Read())
                    {
                        if (returnValue == null)
                        {
                            returnValue = new PEPUsageDHO();
                        }
                        // The local serves as both the group number and the starting column. Both
                        // are 0, which suits a query holding only the group 0 select list. It is
                        // declared again on each row, so the column index that the ref call
                        // advances never carries into the next row.
                        int groupNumber = 0;
                        FillDHOFromReader(groupNumber, reader, returnValue, ref groupNumber);
                    }
                }
            }
            // Returns null when nothing matched. Otherwise the DHO's IsUnchanged flag is set by
            // FillDHOFromReader.
            return returnValue;
        }


    }
}
