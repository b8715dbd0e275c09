/*
 * Maps SmartPostingStatus rows to SmartPostingStatusDHO objects for the EntityDLO framework,
 * supplying the table name, the column names, the SELECT list, and the insert, update and where
 * parameters for the only supported column group, group 0. The framework calls these overrides
 * while it builds and runs commands. The SELECT list in SelectFieldsForGroup must match the read
 * order in FillDHOFromReader, and the SET list in GetUpdateColumnsForGroup must match the order in
 * which update parameters are added, because the placeholders are positional "?" marks. One shared
 * instance is reached through Instance.
 */
using System;
using System.Data;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Every group number other than 0 makes the group-aware overrides throw ApplicationException.
    /// </summary>
    public class SmartPostingStatusDLO : ZenvatoDLO
    {
        /// <summary>
        /// Lock object that only the first creation of the singleton in Instance uses.
        /// </summary>
        private static object s_syncRoot = new Object();
        /// <summary>
        /// Marked volatile so that the unlocked first check in Instance reads a fully published
        /// instance.
        /// </summary>
        private static volatile SmartPostingStatusDLO s_DLO = null;
        
        /// <summary>
        /// Protected, so other code reaches the class through Instance instead of constructing it.
        /// </summary>
        protected SmartPostingStatusDLO()
        {
        }

        public override string TableName
        {
            get
            {
                return "SmartPostingStatus";
            }
            
        }

        public override string PrimaryKeyColumnNames
        {
            get
            {
                return "SPStatusRecNo";
            }
            
        }

        #region Misc methods

        public override EntityDHO CreateDHO()
        {
            return new SmartPostingStatusDHO();
        }
        /// <summary>
        /// Reads column 0 as the Int32 key, which matches the SPStatusRecNo column that
        /// SelectFieldsForGroup puts first.
        /// </summary>
        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            int key = GetInt32(reader, 0);
            return new KeyInfo<Int32>(key);
        }
        /// <summary>
        /// Turns a SmartPostingStatusProperty into its column name. Every property maps to a column
        /// of the same name except RecordNumber, which maps to SPStatusRecNo. Any value without a
        /// case returns null rather than throwing.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            switch ((SmartPostingStatusProperty)value)
            {
                case SmartPostingStatusProperty.RecordNumber:
                    columnName = "SPStatusRecNo";
                    break;

                case SmartPostingStatusProperty.CompanyID:
                    columnName = "CompanyID";
                    break;

                case SmartPostingStatusProperty.FolderCreationTime:
                    columnName = "FolderCreationTime";
                    break;

                case SmartPostingStatusProperty.CompanyPath:
                    columnName = "CompanyPath";
                    break;

                case SmartPostingStatusProperty.Status:
                    columnName = "Status";
                    break;

                case SmartPostingStatusProperty.LastScanTime:
                    columnName = "LastScanTime";
                    break;

                case SmartPostingStatusProperty.InsertTime:
                    columnName = "InsertTime";
                    break;

                case SmartPostingStatusProperty.ErrorCount:
                    columnName = "ErrorCount";
                    break;

                case SmartPostingStatusProperty.ErrorJournal:
                    columnName = "ErrorJournal";
                    break;

                case SmartPostingStatusProperty.CountToPost:
                    columnName = "CountToPost";
                    break;

                case SmartPostingStatusProperty.CountPosted:
                    columnName = "CountPosted";
                    break;

                case SmartPostingStatusProperty.LastUpdateCounter:
                    columnName = "LastUpdateCounter";
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// The string form of ColumnNameFromEnum: "RecordNumber" gives "SPStatusRecNo", the other
        /// known names return themselves, and unknown names return null.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            switch (propertyName)
            {
                case "RecordNumber":
                    columnName = "SPStatusRecNo";
                    break;
                case "CompanyID":
                    columnName = "CompanyID";
                    break;
                case "FolderCreationTime":
                    columnName = "FolderCreationTime";
                    break;
                case "CompanyPath":
                    columnName = "CompanyPath";
                    break;
                case "Status":
                    columnName = "Status";
                    break;
                case "LastScanTime":
                    columnName = "LastScanTime";
                    break;
                case "InsertTime":
                    columnName = "InsertTime";
                    break;
                case "ErrorCount":
                    columnName = "ErrorCount";
                    break;
                case "ErrorJournal":
                    columnName = "ErrorJournal";
                    break;
                case "CountToPost":
                    columnName = "CountToPost";
                    break;
                case "CountPosted":
                    columnName = "CountPosted";
                    break;
                case "LastUpdateCounter":
                    columnName = "LastUpdateCounter";
                    break;
            }
            return columnName;
        }

        /// <summary>
        /// Builds one typed parameter from the DHO value of the sort property and adds it to the
        /// command under parameterName. CompanyID is sent as its 16-byte Guid array. CompanyPath
        /// and Status get fixed string sizes. A property with no case throws InvalidCastException
        /// before anything is added to the command.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            SmartPostingStatusDHO sdho = (SmartPostingStatusDHO)dho;
            IDbDataParameter param = command.CreateParameter();
            switch ((SmartPostingStatusProperty)sortOrder.Property)
            {
                case SmartPostingStatusProperty.RecordNumber:
                    param.Value = sdho.RecordNumber;
                    param.DbType = DbType.Int32;
                    break;
                case SmartPostingStatusProperty.CompanyID:
                    param.Value = sdho.CompanyID.ToByteArray();
                    param.DbType = DbType.Binary;
                    param.Size = 16;
                    break;
                case SmartPostingStatusProperty.FolderCreationTime:
                    param.Value = sdho.FolderCreationTime;
                    param.DbType = DbType.UInt32;
                    break;
                case SmartPostingStatusProperty.CompanyPath:
                    param.Value = sdho.CompanyPath;
                    param.DbType = DbType.String;
                    param.Size = 259;
                    break;
                case SmartPostingStatusProperty.Status:
                    param.Value = sdho.Status;
                    param.DbType = DbType.String;
                    param.Size = 4;
                    break;
                case SmartPostingStatusProperty.LastScanTime:
                    param.Value = sdho.LastScanTime;
                    param.DbType = DbType.UInt32;
                    break;
                case SmartPostingStatusProperty.InsertTime:
                    param.Value = sdho.InsertTime;
                    param.DbType = DbType.UInt32;
                    break;
                case SmartPostingStatusProperty.ErrorCount:
                    param.Value = sdho.ErrorCount;
                    param.DbType = DbType.UInt32;
                    break;
                case SmartPostingStatusProperty.ErrorJournal:
                    param.Value = sdho.ErrorJournal;
                    param.DbType = DbType.UInt32;
                    break;
                case SmartPostingStatusProperty.CountToPost:
                    param.Value = sdho.CountToPost;
                    param.DbType = DbType.UInt32;
                    break;
                case SmartPostingStatusProperty.CountPosted:
                    param.Value = sdho.CountPosted;
                    param.DbType = DbType.UInt32;
                    break;
                case SmartPostingStatusProperty.LastUpdateCounter:
                    param.Value = sdho.LastUpdateCounter;
                    param.DbType = DbType.UInt32;
                    break;
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            param.ParameterName = parameterName;
            command.Parameters.Add(param);
            return param;
        }

        /// <summary>
        /// Chooses the lookup column from the runtime key type. An Int32 key searches
        /// SPStatusRecNo, a UInt32 key searches FolderCreationTime, and any other type is logged as
        /// a programming error and rejected with ArgumentException.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            String[] columnName = null;
            KeyInfo<Int32> intKey = key as KeyInfo<Int32>;
            KeyInfo<UInt32> uintKey = key as KeyInfo<UInt32>;
            if (intKey != null)
            {
                columnName = new String[] { "SPStatusRecNo" };
            }
            else if (uintKey != null)
            {
                columnName = new String[] { "FolderCreationTime" };

            }
            else
            {
                Log.Error(LogFile.LogCategory.ProgrammingError, "Bad key type given for SmartPostingStatus");
                throw new ArgumentException("Unknown key type", "key");
            }
            return columnName;
        }
        #endregion // Misc methods

        /// <summary>
        /// Double-checked locking: after the first call, reads skip the lock, and the second null
        /// check inside the lock stops two threads that raced past the first check from creating
        /// two instances.
        /// </summary>
        public new static SmartPostingStatusDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new SmartPostingStatusDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }
        /// <summary>
        /// Because PervasiveDbManager is not a valid employee
        /// we will override this method so we can manually put in a
        /// valid userID until we enable authentication with Pervasive
        /// </summary>
        /// <param name="openConnection"></param>
        /// <returns></returns>
        public override DbOperationContext GetDbOperationContext(bool openConnection
        )
        {
            return DbManager.Instance.GetOperationContext(openConnection, "SYSTEM");
        }

        #region Overrides of EntityDLO

        /// <summary>
        /// After a group 0 insert of an added DHO, copies the value of the command's parameter at
        /// index 0 into RecordNumber so the DHO carries its new key. This relies on that parameter
        /// being the ":SPStatusRecNo" output parameter that AddInsertCommandParametersForDHO adds
        /// first. Any parameter placed in front of it would send the wrong value into RecordNumber.
        /// </summary>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            if (operation == DbOperationType.Insert)
            {
                SmartPostingStatusDHO customerDHO = (SmartPostingStatusDHO)dho;
                if ((groupNumber == 0) && (customerDHO.IsAdded))
                {
                    IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
                    if (param != null)
                    {
                        customerDHO.RecordNumber = Convert.ToInt32(param.Value);
                    }
                }
            }

        }

        /// <summary>
        /// Reads the twelve group 0 columns in the exact order SelectFieldsForGroup lists them,
        /// moving currentColumn past each one, so the caller's column index ends just after this
        /// group.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            SmartPostingStatusDHO dho = (SmartPostingStatusDHO)baseDHO;
            if (groupNumber == 0)
            {
                dho.RecordNumber = GetInt32(record, currentColumn++);
                dho.CompanyID = GetGuid(record, currentColumn++);
                dho.FolderCreationTime = GetUInt32(record, currentColumn++);
                dho.CompanyPath = GetString(record, currentColumn++);
                dho.Status = GetString(record, currentColumn++);
                dho.LastScanTime = GetUInt32(record, currentColumn++);
                dho.InsertTime = GetUInt32(record, currentColumn++);
                dho.ErrorCount = GetUInt32(record, currentColumn++);
                dho.ErrorJournal = GetUInt32(record, currentColumn++);
                dho.CountToPost = GetUInt32(record, currentColumn++);
                dho.CountPosted = GetUInt32(record, currentColumn++);
                dho.LastUpdateCounter = GetUInt32(record, currentColumn++);
                // Marks the freshly loaded DHO as unchanged so the setters above do not make it
                // look modified.
                dho.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Appends the group 0 column list after whatever the base returns, with a comma separator
        /// when the base list is non-empty. If the base returns null, C# string concatenation
        /// yields the list alone.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string output = base.SelectFieldsForGroup(groupNumber);
            if ((output != null) && (output.Length > 0))
            {
                output += ", ";
            }
            if (groupNumber == 0)
            {
                output += "\"SPStatusRecNo\", \"CompanyID\", \"FolderCreationTime\", \"CompanyPath\", \"Status\", \"LastScanTime\", \"InsertTime\", \"ErrorCount\", \"ErrorJournal\", \"CountToPost\", \"CountPosted\", \"LastUpdateCounter\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            return output;
        }

        /// <summary>
        /// Adds every insert parameter. ":SPStatusRecNo" is an output parameter that starts at 0,
        /// and PostExecuteCommand reads it back as the new record number. The parameters that
        /// follow carry the DHO values.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            SmartPostingStatusDHO dho = (SmartPostingStatusDHO)baseDHO;
            param = AddParameter(command, isReusingCmd, ":SPStatusRecNo", DbType.UInt32, 0);
            param.Direction = ParameterDirection.Output;
            param = AddParameter(command, isReusingCmd, ":FolderCreationTime", DbType.UInt32, dho.FolderCreationTime);
            param = AddGuidParameter(command, isReusingCmd, ":CompanyID", dho.CompanyID);
            param = AddParameter(command, isReusingCmd, ":CompanyPath", DbType.String, dho.CompanyPath);
            param = AddParameter(command, isReusingCmd, ":Status", DbType.String, dho.Status);
            param = AddParameter(command, isReusingCmd, ":LastScanTime", DbType.UInt32, dho.LastScanTime);
            param = AddParameter(command, isReusingCmd, ":InsertTime", DbType.UInt32, dho.InsertTime);
            param = AddParameter(command, isReusingCmd, ":ErrorCount", DbType.UInt32, dho.ErrorCount);
            param = AddParameter(command, isReusingCmd, ":ErrorJournal", DbType.UInt32, dho.ErrorJournal);
            param = AddParameter(command, isReusingCmd, ":CountToPost", DbType.UInt32, dho.CountToPost);
            param = AddParameter(command, isReusingCmd, ":CountPosted", DbType.UInt32, dho.CountPosted);
            param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.LastUpdateCounter);
        }

        /// <summary>
        /// Adds the update values in the same order as the "?" placeholders in
        /// GetUpdateColumnsForGroup. RecordNumber is absent because it identifies the row and only
        /// appears in the where parameters.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            SmartPostingStatusDHO dho = (SmartPostingStatusDHO)baseDHO;
            if (groupNumber == 0)
            {
                param = AddParameter(command, isReusingCmd, ":FolderCreationTime", DbType.UInt32, dho.FolderCreationTime);
                param = AddGuidParameter(command, isReusingCmd, ":CompanyID", dho.CompanyID);
                param = AddParameter(command, isReusingCmd, ":CompanyPath", DbType.String, dho.CompanyPath);
                param = AddParameter(command, isReusingCmd, ":Status", DbType.String, dho.Status);
                param = AddParameter(command, isReusingCmd, ":LastScanTime", DbType.UInt32, dho.LastScanTime);
                param = AddParameter(command, isReusingCmd, ":InsertTime", DbType.UInt32, dho.InsertTime);
                param = AddParameter(command, isReusingCmd, ":ErrorCount", DbType.UInt32, dho.ErrorCount);
                param = AddParameter(command, isReusingCmd, ":ErrorJournal", DbType.UInt32, dho.ErrorJournal);
                param = AddParameter(command, isReusingCmd, ":CountToPost", DbType.UInt32, dho.CountToPost);
                param = AddParameter(command, isReusingCmd, ":CountPosted", DbType.UInt32, dho.CountPosted);
                param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.LastUpdateCounter);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Supplies the record number for the "SPStatusRecNo = ?" condition built in
        /// GetWhereClause.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter param;

            SmartPostingStatusDHO dho = (SmartPostingStatusDHO)baseDHO;
            param = AddParameter(command, isReusingCmd, ":WhSPStatusRecNo", DbType.Int32, dho.RecordNumber);
        }

        /// <summary>
        /// The column order here must match the parameter order in
        /// AddUpdateCommandParametersForDHO, since "?" placeholders bind by position. A base prefix
        /// is joined with a comma.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
            if ((updateColumns != null) && (updateColumns.Length > 0))
            {
                updateColumns += ", ";
            }
            if (groupNumber == 0)
            {
                updateColumns += "\"FolderCreationTime\" = ?, \"CompanyID\" = ?, \"CompanyPath\" = ?, \"Status\" = ?, \"LastScanTime\" = ?, \"InsertTime\" = ?, \"ErrorCount\" = ?, \"ErrorJournal\" = ?, \"CountToPost\" = ?, \"CountPosted\" = ?, \"LastUpdateCounter\" = ?";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            return updateColumns;
        }

        /// <summary>
        /// Combines the key condition with any base condition. A base clause "A" becomes "(A) AND
        /// ("SPStatusRecNo" = ?)", and a null or empty base gives the key condition alone.
        /// </summary>
        protected override string GetWhereClause()
        {
            string retval = base.GetWhereClause();
            String whereClause = "\"SPStatusRecNo\" = ?";
            if ((retval == null) || (retval.Length == 0))
            {
                retval = whereClause;
            }
            else
            {
                retval = string.Format("({0}) AND ({1})", retval, whereClause);
            }
            return retval;
        }
    }
        #endregion Overrides of EntityDLO

}
