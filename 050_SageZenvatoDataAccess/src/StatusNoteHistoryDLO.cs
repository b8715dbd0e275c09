using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    #region StatusNoteHistoryDLO
    /// <summary>
    /// Data layer object for the StatusHistory table. Column order is fixed across
    /// SelectFieldsForGroup, FillDHOFromReader, AddInsertCommandParametersForDHO and
    /// GetUpdateColumnsForGroup, so a column added to one must be added to all of them at the same
    /// position.
    /// </summary>
    public class StatusNoteHistoryDLO : ZenvatoDLO
    {
        #region Construct
        /// <summary>
        /// Marked volatile so the unlocked null check in Instance never sees a reference to a
        /// partly constructed object.
        /// </summary>
        private static volatile StatusNoteHistoryDLO s_DLO = null;
        private static object s_syncRoot = new object();

        /// <summary>
        /// Protected so callers go through Instance, while a subclass can still derive from this
        /// DLO.
        /// </summary>
        protected StatusNoteHistoryDLO()
        {
        }

        /// <summary>
        /// Single shared instance of the DLO.
        /// </summary>
        public static StatusNoteHistoryDLO Instance
        {
            get
            {
                // The first check skips the lock once the instance exists, so repeated reads do
                // not contend.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one was waiting.
                        if (s_DLO == null)
                        {
                            s_DLO = new StatusNoteHistoryDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        #endregion Construct

        #region Properties

        /// <summary>
        /// Name of table.
        /// </summary>
        /// <returns>table name</returns>
        public override string TableName
        {
            get
            {
                return "StatusHistory";
            }
        }

        /// <summary>
        /// Get the primary key column names.
        /// </summary>
        /// <returns>Column names (comma delimited).</returns>
        public override string PrimaryKeyColumnNames
        {
            get
            {
                // A single column. StatusHistoryKey is also the only column used in
                // GetWhereClause, so updates identify a row by it alone.
                return "StatusHistoryKey";
            }
        }
        /// <summary>
        /// Create a new instance of a DHO.
        /// </summary>
        /// <returns>The instance that was created.</returns>
        public override EntityDHO CreateDHO()
        {
            return new StatusNoteHistoryDHO();
        }

        #endregion /Properties

        #region Properties

        /// <summary>
        /// Given a StatusNoteHistoryProperty enum value, returns the column name that relates to the property name.
        /// </summary>
        /// <param name="value">Enumeration value.</param>
        /// <returns>database column name</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for an enum value not listed below, so callers must handle a null column
            // name.
            string res = null;
            switch((StatusNoteHistoryProperty)value)
            {
                case StatusNoteHistoryProperty.RecordNumber:
                    res = "RecordNumber";
                    break;

                case StatusNoteHistoryProperty.StatusHistoryKey:
                    res = "StatusHistoryKey";
                    break;

                case StatusNoteHistoryProperty.PostOrder:
                    res = "PostOrder";
                    break;

                case StatusNoteHistoryProperty.StatusId:
                    res = "StatusId";
                    break;

                case StatusNoteHistoryProperty.Assignee:
                    res = "Assignee";
                    break;

                case StatusNoteHistoryProperty.AssigneeType:
                    res = "AssigneeType";
                    break;

                case StatusNoteHistoryProperty.CreationDate:
                    res = "CreationDate";
                    break;

                case StatusNoteHistoryProperty.CreatedBy:
                    res = "CreatedBy";
                    break;

                case StatusNoteHistoryProperty.Notes:
                    res = "Notes";
                    break;

            }
            return res;
        }

        /// <summary>
        /// Given a property name, returns the database column name that it maps to.
        /// </summary>
        /// <param name="propertyName">Property of query to return value for.</param>
        /// <returns>database column name</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            // Property names match column names one to one. An unknown name returns null rather
            // than throwing.
            string res = null;
            switch(propertyName)
            {
                case "RecordNumber":
                    res = "RecordNumber";
                    break;

                case "StatusHistoryKey":
                    res = "StatusHistoryKey";
                    break;

                case "PostOrder":
                    res = "PostOrder";
                    break;

                case "StatusId":
                    res = "StatusId";
                    break;

                case "Assignee":
                    res = "Assignee";
                    break;

                case "AssigneeType":
                    res = "AssigneeType";
                    break;

                case "CreationDate":
                    res = "CreationDate";
                    break;

                case "CreatedBy":
                    res = "CreatedBy";
                    break;

                case "Notes":
                    res = "Notes";
                    break;

            }
            return res;
        }

        #endregion /Properties


        #region SQL & data access

        /// <summary>
        /// Append a value parameter to a command.
        /// </summary>
        /// <param name="command">Command (SQL statement) to execute.</param>
        /// <param name="parameterName">Name to give the parameter.</param>
        /// <param name="sortOrder">The sort order in which the values were sorted.</param>
        /// <param name="dho">EntityDHO to get value from.</param>
        /// <returns>Parameter.</returns>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command,
                                                                 string parameterName,
                                                                 PropertySortOrder sortOrder,
                                                                 EntityDHO dho)
        {
            // The cast throws InvalidCastException if a DHO of another type is passed in.
            StatusNoteHistoryDHO dhoCust = (StatusNoteHistoryDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            switch((StatusNoteHistoryProperty)sortOrder.Property)
            {
                case StatusNoteHistoryProperty.RecordNumber:
                    param.Value = dhoCust.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;

                case StatusNoteHistoryProperty.StatusHistoryKey:
                    param.Value = dhoCust.StatusHistoryKey.ToByteArray();
                    // The key is bound as a 16-byte value, which is the size of a Guid.
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;

                case StatusNoteHistoryProperty.PostOrder:
                    param.Value = dhoCust.PostOrder;
                    param.DbType = DbType.Int32;
                    break;

                case StatusNoteHistoryProperty.StatusId:
                    param.Value = dhoCust.StatusId;
                    param.DbType = DbType.Int32;
                    break;

                case StatusNoteHistoryProperty.Assignee:
                    param.Value = dhoCust.Assignee;
                    param.DbType = DbType.String;
                    // Sizes here bound the parameter length: 64 for Assignee, 16 for CreatedBy and
                    // 2000 for Notes. Longer values may be truncated or rejected by the provider.
                    param.Size = 64;
                    break;

                case StatusNoteHistoryProperty.AssigneeType:
                    param.Value = dhoCust.AssigneeType;
                    param.DbType = DbType.Int32;
                    break;

                case StatusNoteHistoryProperty.CreationDate:
                    param.Value = dhoCust.CreationDate;
                    param.DbType = DbType.DateTime;
                    break;

                case StatusNoteHistoryProperty.CreatedBy:
                    param.Value = dhoCust.CreatedBy;
                    param.DbType = DbType.String;
                    param.Size = 16;
                    break;

                case StatusNoteHistoryProperty.Notes:
                    param.Value = dhoCust.Notes;
                    param.DbType = DbType.String;
                    param.Size = 2000;
                    break;

                default:
                    // Reached for any property not mapped above, so a new enum member needs a case
                    // here as well as in ColumnNameFromEnum.
                    throw (new InvalidCastException("Unknown property given."));
            }

            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Return the list of column names used in the key lookup operations.
        /// </summary>
        /// <remarks>
        /// The columns should be in the same order they appear in the key.
        /// </remarks>
        /// <param name="key">Key of query to get names for.</param>
        /// <returns>Names of key columns.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columns = null;

            // An Int32 key looks up by RecordNumber and a Guid key by StatusHistoryKey. Any other
            // key type is logged and rejected.
            if (key is KeyInfo<System.Int32>)
            {
                columns = new string[] {
                    "RecordNumber"
                  };
            }
            else if (key is KeyInfo<Guid>)
            {
                columns = new string[] {
                    "StatusHistoryKey"
                };
            }
            else
            {
                Log.Error(LogFile.LogCategory.DbParameters, "Bad key type given for StatusNoteHistory");
                throw (new ArgumentException("Unknown key type", "key"));
            }

            return(columns);
        }

        /// <summary>
        /// After an insert, copies the database-assigned RecordNumber back into the DHO.
        /// </summary>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            // Base processing runs first so the framework's own post-insert handling is complete
            // before RecordNumber is read.
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if(operation == DbOperationType.Insert)
            {
                StatusNoteHistoryDHO dhoCust = (StatusNoteHistoryDHO)dho;
                if (groupNumber == 0 && dhoCust.IsAdded)
                {
                    // Depends on ":RecordNumber" being the first parameter the derived insert
                    // adds. This holds only if the base insert method adds no parameters ahead of
                    // it.
                    IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
                    if(param != null)
                    {
                        // Convert.ToInt32 throws if the output value is DBNull or outside the
                        // Int32 range.
                        dhoCust.RecordNumber = Convert.ToInt32(param.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Fills out a data object's properties with those retrieved from a database record.
        /// </summary>
        /// <exception cref="System.ArgumentException"/>
        /// <param name="groupNumber">Matches results to a group number</param>
        /// <param name="record">Parameters as they are from the database (ordinal start at zero).</param>
        /// <param name="baseDHO">The object to be filled.</param>
        /// <param name="currentColumn">The current column position in the record we are reading from.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class may consume leading columns. currentColumn is passed by ref so the
            // reads below continue from where the base stopped.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            StatusNoteHistoryDHO dhoCust = (StatusNoteHistoryDHO)baseDHO;
            // Only group 0 exists. Every column is read in one pass, in the same order as
            // SelectFieldsForGroup.
            if (groupNumber == 0)
            {
                dhoCust.RecordNumber                  = GetInt32(record, currentColumn++);
                dhoCust.StatusHistoryKey              = GetGuid(record, currentColumn++);
                dhoCust.PostOrder                     = GetInt32(record, currentColumn++);
                dhoCust.StatusId                      = GetInt32(record, currentColumn++);
                dhoCust.Assignee                      = GetString(record, currentColumn++);
                dhoCust.AssigneeType                  = GetInt32(record, currentColumn++);
                dhoCust.CreationDate                  = GetDateTime(record, currentColumn++);
                dhoCust.CreatedBy                     = GetString(record, currentColumn++);
                dhoCust.Notes                         = GetString(record, currentColumn++);
                // Marks the freshly loaded values as matching the database, so they are not
                // treated as pending changes.
                dhoCust.IsUnchanged = true;
            }
            else
            {
                throw (new ApplicationException( String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
        }

        /// <summary>
        /// Retrieve the table columns needed to return the property data indicated by the groupNumber.
        /// </summary>
        /// <param name="groupNumber">group number to retrieve fields for.</param>
        /// <returns>comma separated list of fields to retrieve</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fields = base.SelectFieldsForGroup(groupNumber);

            // Adds a separator only when the base returned columns, so an empty base result never
            // leaves a leading comma.
            if(fields != null && fields.Length > 0)
            {
                fields += ", ";
            }

            if(groupNumber == 0)
            {
                fields += "\"RecordNumber\", "
                       +  "\"StatusHistoryKey\", "
                       +  "\"PostOrder\", "
                       +  "\"StatusId\", "
                       +  "\"Assignee\", "
                       +  "\"AssigneeType\", "
                       +  "\"CreationDate\", "
                       +  "\"CreatedBy\", "
                       +  "\"Notes\"";
            }
            else
            {
                throw (new ApplicationException( String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

            return(fields);
        }

        /// <summary>
        /// Adds the set of parameters to an existing command that is performing updates using parameters.
        /// </summary>
        /// <param name="command">The command that is being built.</param>
        /// <param name="baseDHO">The object to add parameters for.</param>
        /// <param name="isReusingCmd">If true then a parameter should not be added if a parameter with the name already exists.</param>
        /// <param name="dbOperation">Associated database operation.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter     param;
            StatusNoteHistoryDHO dhoCust = (StatusNoteHistoryDHO)baseDHO;

            // Output parameter that receives the new RecordNumber. The 0 passed in is only a
            // placeholder, and PostExecuteCommand reads this parameter by index 0.
            param                  = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            param.Direction        = ParameterDirection.Output;
            // The remaining parameters follow the column order of the insert. Positional "?"
            // binding means reordering them would put values in the wrong columns.
            param                  = AddGuidParameter(command, isReusingCmd, ":StatusHistoryKey", dhoCust.StatusHistoryKey);
            param                  = AddParameter(command, isReusingCmd, ":PostOrder", DbType.Int32, dhoCust.PostOrder);
            param                  = AddParameter(command, isReusingCmd, ":StatusId", DbType.Int32, dhoCust.StatusId);
            param                  = AddParameter(command, isReusingCmd, ":Assignee", DbType.String, dhoCust.Assignee);
            param                  = AddParameter(command, isReusingCmd, ":AssigneeType", DbType.Int32, dhoCust.AssigneeType);
            param                  = AddParameter(command, isReusingCmd, ":CreationDate", DbType.DateTime, dhoCust.CreationDate);
            param                  = AddParameter(command, isReusingCmd, ":CreatedBy", DbType.String, dhoCust.CreatedBy);
            param                  = AddParameter(command, isReusingCmd, ":Notes", DbType.String, dhoCust.Notes);
        }

        /// <summary>
        /// Adds the set of parameters to an existing command that is performing updates using parameters.
        /// </summary>
        /// <exception cref="System.ApplicationException"/>
        /// <param name="groupNumber">group number of set of parameters to update</param>
        /// <param name="baseDHO">The object to add parameters for.</param>
        /// <param name="command">The command that is being built.</param>
        /// <param name="isReusingCmd">If true then a parameter should not be added if a parameter with the name already exists.</param>
        /// <param name="dbOperation">Associated database operation.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter     param;
            StatusNoteHistoryDHO dhoCust = (StatusNoteHistoryDHO)baseDHO;

            if (groupNumber == 0)
            {
                // Order must match the "?" placeholders in GetUpdateColumnsForGroup. RecordNumber
                // is not updated.
                param                  = AddGuidParameter(command, isReusingCmd, ":StatusHistoryKey", dhoCust.StatusHistoryKey);
                param                  = AddParameter(command, isReusingCmd, ":PostOrder", DbType.Int32, dhoCust.PostOrder);
                param                  = AddParameter(command, isReusingCmd, ":StatusId", DbType.Int32, dhoCust.StatusId);
                param                  = AddParameter(command, isReusingCmd, ":Assignee", DbType.String, dhoCust.Assignee);
                param                  = AddParameter(command, isReusingCmd, ":AssigneeType", DbType.Int32, dhoCust.AssigneeType);
                param                  = AddParameter(command, isReusingCmd, ":CreationDate", DbType.DateTime, dhoCust.CreationDate);
                param                  = AddParameter(command, isReusingCmd, ":CreatedBy", DbType.String, dhoCust.CreatedBy);
                param                  = AddParameter(command, isReusingCmd, ":Notes", DbType.String, dhoCust.Notes);
            }
            else
            {
                throw (new ApplicationException( String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
        }

        /// <summary>
        /// Adds the set of parameters to an existing command that is performing updates using parameters to identify the row.
        /// </summary>
        /// <exception cref="System.ApplicationException"/>
        /// <param name="groupNumber">group number of set of parameters to update</param>
        /// <param name="baseDHO">The object to add parameters for.</param>
        /// <param name="command">The command that is being built.</param>
        /// <param name="isReusingCmd">If true then a parameter should not be added if a parameter with the name already exists.</param>
        /// <param name="dbOperation">Associated database operation.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter     param;
            StatusNoteHistoryDHO dhoCust = (StatusNoteHistoryDHO)baseDHO;

            // Named apart from ":StatusHistoryKey" so the key used in the WHERE clause stays a
            // separate parameter from the SET value when a command is reused. It supplies the "?"
            // in GetWhereClause.
            param                  = AddGuidParameter(command, isReusingCmd, ":WhStatusHistoryKey", dhoCust.StatusHistoryKey);
        }

        /// <summary>
        /// Retrieve a partial SQL statment for the set of columns to update based on a group number.
        /// </summary>
        /// <param name="groupNumber">The group to get the columns for.</param>
        /// <returns>SQL statement fragment (could be an empty string).</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            if(columns != null && columns.Length > 0)
            {
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                // Eight placeholders, filled positionally by AddUpdateCommandParametersForDHO.
                columns += "\"StatusHistoryKey\" = ?, "
                        +  "\"PostOrder\" = ?, "
                        +  "\"StatusId\" = ?, "
                        +  "\"Assignee\" = ?, "
                        +  "\"AssigneeType\" = ?, "
                        +  "\"CreationDate\" = ?, "
                        +  "\"CreatedBy\" = ?, "
                        +  "\"Notes\" = ?";
            }
            else
            {
                throw (new ApplicationException( String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
            return(columns);
        }

        protected override string GetWhereClause()
        {
            string where = base.GetWhereClause();

            // Wraps both the base condition and the key test in brackets before joining with AND,
            // so an OR inside the base condition cannot widen the match.
            string keyWhere = "\"StatusHistoryKey\" = ?";
            if(where == null || where.Length == 0)
            {
                where = keyWhere;
            }
            else
            {
                where = String.Format("({0}) AND ({1})", where, keyWhere);
            }

            return(where);
        }
        #endregion /SQL & data access


        #region Helpers\Related Data

        /// <summary>
        /// Associate the parent with the child (e.g. make sure the correct keys are set).
        /// </summary>
        public override void ResolveParentRelationships(Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO parent, Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO child)
        {
            StatusNoteHistoryDHO dhoCust = (StatusNoteHistoryDHO)child;

            // A child of a status note is linked through PostOrder, so the parent's PostOrder is
            // copied onto the history record.
            if(parent is StatusNoteDHO)
            {
                StatusNoteDHO parCust = parent as StatusNoteDHO;
                dhoCust.PostOrder = parCust.PostOrder;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Delete the associated entities for the parent object(s).
        /// </summary>
        /// <remarks>
        /// It is assumed that the parent no longer exists.
        /// </remarks>
        /// <param name="parentDLOType">Type of parentKeys that were passed.</param>
        /// <param name="parentKeys">Key of parent to get rid of kids for.</param>
        /// <param name="dbOperation">Current database operation handle (so that we participate in the transaction).</param>
        /// <returns>The number of associated entities deleted.</returns>
        public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int total = 0;
            // An empty key list deletes nothing and returns 0 without checking the parent type.
            if(parentKeys.Count > 0)
            {
                // Accepts StatusNoteDLO and its subclasses. Any other parent type throws rather
                // than silently leaving orphaned rows.
                if(parentDLOType == typeof(StatusNoteDLO) || parentDLOType.IsSubclassOf(typeof(StatusNoteDLO)))
                {
                    total = DeleteForStatusNoteParents(parentKeys, dbOperation);
                }
                else
                {
                    throw (new InvalidOperationException("Trying to delete statusNoteHistories for unknown parent type."));
                }
            }
            return(total);
        }

        /// <summary>
        /// Delete the statusNoteHistories for the passed parents.
        /// </summary>
        /// <remarks>
        /// It is assumed that the parent no longer exists.
        /// </remarks>
        /// <param name="parentKeys">Key of parent to get rid of kids for.</param>
        /// <param name="dbOperation">Current database operation handle (so that we participate in the transaction).</param>
        /// <returns>The number of associated entities deleted.</returns>
        protected int DeleteForStatusNoteParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.DbParameters, "Deleting statusNoteHistories for StatusNote parents");

            List<KeyInfoBase> iphoneKeys = new List<KeyInfoBase>();
            int rows = 0;
            using(IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                StringBuilder parmList = new StringBuilder();
                for(int i=0; i < parentKeys.Count; i++)
                {
                    // Every parent key must be a KeyInfo<int>; any other kind fails this cast. Its
                    // value is matched against PostOrder.
                    KeyInfo<int>  pk = (KeyInfo<int>)parentKeys[i];
                    if(i>0)
                    {
                        parmList.Append(" OR (");
                    }
                    string parmName = String.Format( ":wh{0}", i.ToString());
                    // Builds "PostOrder=? OR (PostOrder=?)" and so on, with one parameter per key.
                    // For example, 3 keys give 3 placeholders and 3 parameters in the same order.
                    parmList.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
                    AddParameter(command, false, parmName, DbType.Int32, pk.Key);
                    if(i > 0)
                    {
                        parmList.Append(")");
                    }
                }

                // Get the list of children first.
                // Call code cannot give us the list of children because too many may exist
                // and this may occur after the parent has already been deleted.
                command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}",
                                                     this.PrimaryKeyColumnNames,
                                                     DbManager.Instance.FormatTableName(this.TableName),
                                                     parmList.ToString());
                // Collects the keys of the rows that are about to be deleted, so their own
                // children can be removed before the rows themselves are.
                using (IDataReader reader = command.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        KeyInfoBase key = this.GetKeyFromReader(reader);
                        iphoneKeys.Add(key);
                    }
                }

                // Delete any children the statusNoteHistories may have
                rows = this.DeleteChildrenOf(iphoneKeys, dbOperation);

                // The same command is reused, so the parameters bound for the SELECT also apply
                // here and the DELETE hits exactly the rows that were selected.
                command.CommandText = String.Format("DELETE FROM {0} WHERE {1}",
                                                    DbManager.Instance.FormatTableName(this.TableName),
                                                    parmList.ToString());

                Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting statusNoteHistories: {0}", Helpers.DumpCommandAndParameters(command));
                int temp = command.ExecuteNonQuery();

                // A changeset is recorded only when at least one row was actually deleted.
                if(temp > 0)
                {
                    if(DbInstances.ChangesetRecorder != null)
                    {
                        DbInstances.ChangesetRecorder.CaptureChangeset(command, this.TableName, dbOperation);
                    }
                }

                // The total counts both the grandchildren and the history rows that were deleted.
                rows +=  temp;
            }
            Log.DebugFormat(LogFile.LogCategory.DbParameters, "Deleted {0} statusNoteHistories.", rows.ToString());

            return(rows);
        }

        #endregion /helpers
    }
    #endregion
}
