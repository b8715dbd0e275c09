/*
 * Maps change-order records between ChangeOrderDHO objects and the ChangeOrder table for a
 * maintenance data-access base class. The base class drives each operation and calls these
 * overrides to get column names, SQL fragments and typed parameters, and to fill objects from
 * result rows. Each override calls its base first and then appends its own part, so the positions
 * of "?" placeholders and the order in which parameters are added must stay in step. Updates match
 * a row on GUID plus LastUpdateCounter and bump the counter in SQL. After an insert, the generated
 * RecordNumber is read back from an output parameter. Child deletion collects change-order record
 * numbers and passes them to ChangeOrderDetailDLO, and a lazily created singleton supplies the one
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Column mapping and parameter building for the ChangeOrder table. Only group 0 is supported
    /// by the group-based overrides, and any other group number throws ApplicationException.
    /// </summary>
    public class ChangeOrderDLO : MaintenanceDLO
    {
        #region Constructor
        /// <summary>
        /// Protected, so outside code gets the shared object through Instance rather than
        /// constructing its own.
        /// </summary>
        protected ChangeOrderDLO()
        {
        }
        #endregion

        #region Methods

        #region Implement Base Class Methods
        /// <summary>
        /// Returns an empty holder that the base class fills through FillDHOFromReader.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new ChangeOrderDHO();
        }
        
        public override string TableName 
        { 
            get { return "ChangeOrder"; } 
        }

        /// <summary>
        /// The column used as the revision counter, which doubles as the concurrency check in
        /// GetWhereClause.
        /// </summary>
        public override string RevisionColumnNames
        {
            get { return "LastUpdateCounter"; }
        }

        /// <summary>
        /// The column the base class uses for the inactive flag, which ColumnNameFromEnum also maps
        /// from IsInactive.
        /// </summary>
        protected override string InactiveColumnName
        {
            get { return "IsInactive"; }
        }

        /// <summary>
        /// Translates a property enum value to its column name. Most columns share the property's
        /// name, except Guid, which maps to "GUID", ID, which maps to "ChangeOrderID", and
        /// Revision, which maps to "LastUpdateCounter". A value with no case returns null rather
        /// than throwing.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string name = null;
            
            switch (((ChangeOrderProperty)value))
            {
                case ChangeOrderProperty.AppliedDateTime:
                    name = "AppliedDateTime";
                    break;
                case ChangeOrderProperty.AppliedToJob:
                    name = "AppliedToJob";
                    break;
                case ChangeOrderProperty.AppliedToTrx:
                    name = "AppliedToTrx";
                    break;
                case ChangeOrderProperty.ApprovalDate:
                    name = "ApprovalDate";
                    break;
                case ChangeOrderProperty.Approved:
                    name = "Approved";
                    break;
                case ChangeOrderProperty.ApprovedBy:
                    name = "ApprovedBy";
                    break;
                case ChangeOrderProperty.ChangeDescription:
                    name = "ChangeDescription";
                    break;
                case ChangeOrderProperty.ChangeInSchedule:
                    name = "ChangeInSchedule";
                    break;
                case ChangeOrderProperty.ChangeNote:
                    name = "ChangeNote";
                    break;
                case ChangeOrderProperty.ChangeToEstExpenses:
                    name = "ChangeToEstExpenses";
                    break;
                case ChangeOrderProperty.ChangeToEstRevenues:
                    name = "ChangeToEstRevenues";
                    break;
                case ChangeOrderProperty.Guid:
                    name = "GUID";
                    break;
                case ChangeOrderProperty.ID:
                    name = "ChangeOrderID";
                    break;
                case ChangeOrderProperty.IsInactive:
                    name = "IsInactive";
                    break;
                case ChangeOrderProperty.JobRecordNumber:
                    name = "JobRecordNumber";
                    break;
                case ChangeOrderProperty.ProjectedEndDate:
                    name = "ProjectedEndDate";
                    break;
                case ChangeOrderProperty.RecordNumber:
                    name = "RecordNumber";
                    break;
                case ChangeOrderProperty.RequestDate:
                    name = "RequestDate";
                    break;
                case ChangeOrderProperty.Revision:
                    name = "LastUpdateCounter";
                    break;
            }
            return (name);
        }

        /// <summary>
        /// Same mapping as ColumnNameFromEnum, keyed by property name text. The switch is
        /// case-sensitive, so "id" or an unknown name returns null. Keep both methods in step when
        /// a column is added or renamed.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string name = null;

            switch (propertyName)
            {
                case "AppliedDateTime":
                    name = "AppliedDateTime";
                    break;
                case "AppliedToJob":
                    name = "AppliedToJob";
                    break;
                case "AppliedToTrx":
                    name = "AppliedToTrx";
                    break;
                case "ApprovalDate":
                    name = "ApprovalDate";
                    break;
                case "Approved":
                    name = "Approved";
                    break;
                case "ApprovedBy":
                    name = "ApprovedBy";
                    break;
                case "ChangeDescription":
                    name = "ChangeDescription";
                    break;
                case "ChangeInSchedule":
                    name = "ChangeInSchedule";
                    break;
                case "ChangeNote":
                    name = "ChangeNote";
                    break;
                case "ChangeToEstExpenses":
                    name = "ChangeToEstExpenses";
                    break;
                case "ChangeToEstRevenues":
                    name = "ChangeToEstRevenues";
                    break;
                case "Guid":
                    name = "GUID";
                    break;
                case "ID":
                    name = "ChangeOrderID";
                    break;
                case "IsInactive":
                    name = "IsInactive";
                    break;
                case "JobRecordNumber":
                    name = "JobRecordNumber";
                    break;
                case "ProjectedEndDate":
                    name = "ProjectedEndDate";
                    break;
                case "RecordNumber":
                    name = "RecordNumber";
                    break;
                case "RequestDate":
                    name = "RequestDate";
                    break;
                case "Revision":
                    name = "LastUpdateCounter";
                    break;
            }
            return (name);
        }

        /// <summary>
        /// Builds one typed parameter holding the DHO's current value for the property named by the
        /// sort order, then adds it to the command under the given name. The DbType, size and
        /// precision chosen here mirror those used for inserts and updates. A property with no case
        /// throws InvalidCastException before anything is added.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            ChangeOrderDHO myDHO = ((ChangeOrderDHO)dho);
            IDbDataParameter newParam = command.CreateParameter();

            switch (((ChangeOrderProperty)sortOrder.Property))
            {
                case ChangeOrderProperty.AppliedDateTime:
                    newParam.Value = myDHO.AppliedDateTime;
                    newParam.DbType = DbType.DateTime;
                    break;
                case ChangeOrderProperty.AppliedToJob:
                    newParam.Value = myDHO.AppliedToJob;
                    newParam.DbType = DbType.Byte;
                    break;
                case ChangeOrderProperty.AppliedToTrx:
                    newParam.Value = myDHO.AppliedToTrx;
                    newParam.DbType = DbType.Byte;
                    break;
                case ChangeOrderProperty.ApprovalDate:
                    newParam.Value = myDHO.ApprovalDate;
                    newParam.DbType = DbType.Date;
                    break;
                case ChangeOrderProperty.Approved:
                    newParam.Value = myDHO.Approved;
                    newParam.DbType = DbType.Byte;
                    break;
                case ChangeOrderProperty.ApprovedBy:
                    newParam.Value = myDHO.ApprovedBy;
                    newParam.DbType = DbType.String;
                    newParam.Size = 30;
                    break;
                case ChangeOrderProperty.ChangeDescription:
                    newParam.Value = myDHO.ChangeDescription;
                    newParam.DbType = DbType.String;
                    newParam.Size = 250;
                    break;
                case ChangeOrderProperty.ChangeInSchedule:
                    newParam.Value = myDHO.ChangeInSchedule;
                    newParam.DbType = DbType.Byte;
                    break;
                case ChangeOrderProperty.ChangeNote:
                    newParam.Value = myDHO.ChangeNote;
                    newParam.DbType = DbType.String;
                    newParam.Size = 2000;
                    break;
                case ChangeOrderProperty.ChangeToEstExpenses:
                    newParam.Value = myDHO.ChangeToEstExpenses;
                    newParam.DbType = DbType.Decimal;
                    // Precision 39 and scale 19 match the settings used for the same decimal
                    // columns in the insert and update parameters.
                    newParam.Precision = 39;
                    newParam.Scale = 19;
                    break;
                case ChangeOrderProperty.ChangeToEstRevenues:
                    newParam.Value = myDHO.ChangeToEstRevenues;
                    newParam.DbType = DbType.Decimal;
                    newParam.Precision = 39;
                    newParam.Scale = 19;
                    break;
                case ChangeOrderProperty.Guid:
                    // The GUID column is bound as raw binary, so the value is sent as the 16 bytes
                    // from Guid.ToByteArray rather than as text.
                    newParam.Value = myDHO.Guid.ToByteArray();
                    newParam.DbType = DbType.Binary;
                    newParam.Size = 16;
                    break;
                case ChangeOrderProperty.ID:
                    newParam.Value = myDHO.ID;
                    newParam.DbType = DbType.String;
                    // Uses the same 20-character limit that ValidateKeyLengths enforces on
                    // change-order ID keys.
                    newParam.Size = (int)LENGTH_CHANGE_ORDER_ID;
                    break;
                case ChangeOrderProperty.IsInactive:
                    newParam.Value = myDHO.IsInactive;
                    newParam.DbType = DbType.Byte;
                    break;
                case ChangeOrderProperty.JobRecordNumber:
                    newParam.Value = myDHO.JobRecordNumber;
                    newParam.DbType = DbType.UInt32;
                    break;
                case ChangeOrderProperty.ProjectedEndDate:
                    newParam.Value = myDHO.ProjectedEndDate;
                    newParam.DbType = DbType.Date;
                    break;
                case ChangeOrderProperty.RecordNumber:
                    newParam.Value = myDHO.RecordNumber;
                    newParam.DbType = DbType.Int32;
                    break;
                case ChangeOrderProperty.RequestDate:
                    newParam.Value = myDHO.RequestDate;
                    newParam.DbType = DbType.Date;
                    break;
                case ChangeOrderProperty.Revision:
                    newParam.Value = myDHO.Revision;
                    newParam.DbType = DbType.UInt32;
                    break;
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            // The name is set after the switch, so an unknown property never leaves a half-built
            // parameter on the command.
            newParam.ParameterName = parameterName;
            command.Parameters.Add(newParam);
            return newParam;
        }
        /// <summary>
        /// Adds insert parameters after those from the base class. RecordNumber goes first, as an
        /// output parameter whose value the database assigns, and PostExecuteCommand reads it back
        /// by position.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter paramAdded;
            ChangeOrderDHO iDHO = (ChangeOrderDHO)baseDHO;
            // The 0 is only a placeholder value. The Output direction set next is what lets
            // PostExecuteCommand read the generated number from parameter index 0 after execution.
            paramAdded = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            paramAdded.Direction = ParameterDirection.Output;
            paramAdded = AddParameter(command, isReusingCmd, ":ChangeOrderID", DbType.String, iDHO.ID);
            // JobRecordNumber is held as int on the DHO but bound as UInt32, which is the same
            // conversion FillDHOFromReader reverses with its cast to int.
            paramAdded = AddParameter(command, isReusingCmd, ":JobRecordNumber", DbType.UInt32, (uint)iDHO.JobRecordNumber);
            paramAdded = AddParameter(command, isReusingCmd, ":RequestDate", DbType.Date, iDHO.RequestDate);
            paramAdded = AddParameter(command, isReusingCmd, ":ChangeInSchedule", DbType.Byte, iDHO.ChangeInSchedule);
            paramAdded = AddParameter(command, isReusingCmd, ":ProjectedEndDate", DbType.Date, iDHO.ProjectedEndDate);
            paramAdded = AddParameter(command, isReusingCmd, ":ChangeNote", DbType.String, iDHO.ChangeNote);
            paramAdded = AddParameter(command, isReusingCmd, ":ChangeDescription", DbType.String, iDHO.ChangeDescription);
            paramAdded = AddParameter(command, isReusingCmd, ":ChangeToEstExpenses", DbType.Decimal, iDHO.ChangeToEstExpenses);
            paramAdded.Precision = 39;
            paramAdded.Scale = 19;
            paramAdded = AddParameter(command, isReusingCmd, ":ChangeToEstRevenues", DbType.Decimal, iDHO.ChangeToEstRevenues);
            paramAdded.Precision = 39;
            paramAdded.Scale = 19;
            paramAdded = AddParameter(command, isReusingCmd, ":Approved", DbType.Byte, iDHO.Approved);
            paramAdded = AddParameter(command, isReusingCmd, ":ApprovalDate", DbType.Date, iDHO.ApprovalDate);
            paramAdded = AddParameter(command, isReusingCmd, ":ApprovedBy", DbType.String, iDHO.ApprovedBy);
            paramAdded = AddParameter(command, isReusingCmd, ":AppliedToJob", DbType.Byte, iDHO.AppliedToJob);
            paramAdded = AddParameter(command, isReusingCmd, ":AppliedDateTime", DbType.DateTime, iDHO.AppliedDateTime);
            paramAdded = AddParameter(command, isReusingCmd, ":AppliedToTrx", DbType.Byte, iDHO.AppliedToTrx);
            paramAdded = AddParameter(command, isReusingCmd, ":IsInactive", DbType.Byte, iDHO.IsInactive);
            paramAdded = AddGuidParameter(command, isReusingCmd, ":GUID", iDHO.Guid);
            // On insert the incremented revision is computed here, so a holder at revision 4 is
            // stored with LastUpdateCounter 5. Updates instead pass the current value and let the
            // SQL add 1.
            paramAdded = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, iDHO.MyRevision.RevisionNumber + 1u);
        }
        /// <summary>
        /// Adds the SET-clause values for an update in exactly the order of the "?" placeholders
        /// built by GetUpdateColumnsForGroup, from ChangeOrderID through LastUpdateCounter.
        /// Reordering either list without the other would bind values to the wrong columns.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter paramAdded;
            ChangeOrderDHO iDHO = (ChangeOrderDHO)baseDHO;
            switch (groupNumber)
            {
                case 0:
                    paramAdded = AddParameter(command, isReusingCmd, ":ChangeOrderID", DbType.String, iDHO.ID);
                    paramAdded = AddParameter(command, isReusingCmd, ":JobRecordNumber", DbType.UInt32, (uint)iDHO.JobRecordNumber);
                    paramAdded = AddParameter(command, isReusingCmd, ":RequestDate", DbType.Date, iDHO.RequestDate);
                    paramAdded = AddParameter(command, isReusingCmd, ":ChangeInSchedule", DbType.Byte, iDHO.ChangeInSchedule);
                    paramAdded = AddParameter(command, isReusingCmd, ":ProjectedEndDate", DbType.Date, iDHO.ProjectedEndDate);
                    paramAdded = AddParameter(command, isReusingCmd, ":ChangeNote", DbType.String, iDHO.ChangeNote);
                    paramAdded = AddParameter(command, isReusingCmd, ":ChangeDescription", DbType.String, iDHO.ChangeDescription);
                    paramAdded = AddParameter(command, isReusingCmd, ":ChangeToEstExpenses", DbType.Decimal, iDHO.ChangeToEstExpenses);
                    paramAdded.Precision = 39;
                    paramAdded.Scale = 19;
                    paramAdded = AddParameter(command, isReusingCmd, ":ChangeToEstRevenues", DbType.Decimal, iDHO.ChangeToEstRevenues);
                    paramAdded.Precision = 39;
                    paramAdded.Scale = 19;
                    paramAdded = AddParameter(command, isReusingCmd, ":Approved", DbType.Byte, iDHO.Approved);
                    paramAdded = AddParameter(command, isReusingCmd, ":ApprovalDate", DbType.Date, iDHO.ApprovalDate);
                    paramAdded = AddParameter(command, isReusingCmd, ":ApprovedBy", DbType.String, iDHO.ApprovedBy);
                    paramAdded = AddParameter(command, isReusingCmd, ":AppliedToJob", DbType.Byte, iDHO.AppliedToJob);
                    paramAdded = AddParameter(command, isReusingCmd, ":AppliedDateTime", DbType.DateTime, iDHO.AppliedDateTime);
                    paramAdded = AddParameter(command, isReusingCmd, ":AppliedToTrx", DbType.Byte, iDHO.AppliedToTrx);
                    paramAdded = AddParameter(command, isReusingCmd, ":IsInactive", DbType.Byte, iDHO.IsInactive);
                    paramAdded = AddGuidParameter(command, isReusingCmd, ":GUID", iDHO.Guid);
                    // Passes the unincremented revision because the SET fragment is
                    // "LastUpdateCounter = ?+1". A holder at revision 4 therefore writes 5.
                    paramAdded = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, iDHO.MyRevision.RevisionNumber);
                    break;
                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
        }
        /// <summary>
        /// Adds the two WHERE values in the order GetWhereClause places its placeholders: GUID
        /// first, then LastUpdateCounter. If the counter in the row no longer equals the expected
        /// revision, the statement matches no row.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter paramAdded;
            ChangeOrderDHO iDHO = (ChangeOrderDHO)baseDHO;
            paramAdded = AddGuidParameter(command, isReusingCmd, ":WhGUID", iDHO.Guid);
            uint myRevision = iDHO.MyRevision.RevisionNumber;
            
            // For group numbers above 0, the expected counter is one higher. For revision 4 that
            // means the WHERE compares against 5, which is the value a group-0 update writes.
            if (0 < groupNumber)
                ++myRevision;
            
            paramAdded = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, myRevision);
        }
        /// <summary>
        /// Returns the SET list for a group, appended after any columns supplied by the base class
        /// with a ", " separator. The order here fixes the order in which
        /// AddUpdateCommandParametersForDHO must add its values.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string part = base.GetUpdateColumnsForGroup(groupNumber);

            // The separator is added only when the base returned text, so an empty or null base
            // part yields no leading comma.
            if ((part != null) && (0 < part.Length))
                part += ", ";

            switch (groupNumber)
            {
                case 0:
                    part += "\"ChangeOrderID\" = ?, \"JobRecordNumber\" = ?, \"RequestDate\" = ?, \"ChangeInSchedule\" = ?, \"ProjectedEndDate\" = ?, \"ChangeNote\" = ?, \"ChangeDescription\" = ?, \"ChangeToEstExpenses\" = ?, \"ChangeToEstRevenues\" = ?, \"Approved\" = ?, \"ApprovalDate\" = ?, \"ApprovedBy\" = ?, \"AppliedToJob\" = ?, \"AppliedDateTime\" = ?, \"AppliedToTrx\" = ?, \"IsInactive\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1";
                    break;
                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

            return (part);
        }
        /// <summary>
        /// Combines any base WHERE text with the GUID and revision check. A base part "A" becomes
        /// "(A) AND (\"GUID\" = ? AND \"LastUpdateCounter\" = ?)", and an empty or null base part
        /// yields just the check.
        /// </summary>
        protected override string GetWhereClause()
        {
            string part = base.GetWhereClause();
            string myWhere = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
            
            if ((part == null) || (part.Length == 0))
                part = myWhere;
            else
                part = string.Format("({0}) AND ({1})", part, myWhere);

            return (part);
        }
        /// <summary>
        /// After an insert, copies the database-assigned record number back into the holder so
        /// later key lookups by RecordNumber can find it.
        /// </summary>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if (operation == DbOperationType.Insert)
            {
                IDbDataParameter paramAdded;
                ChangeOrderDHO iDHO = (ChangeOrderDHO)dho;
         
                // Done only for group 0 and only for holders still flagged as added.
                if ((groupNumber == 0) && iDHO.IsAdded)
                {
                    // Relies on the RecordNumber output parameter being at index 0, so the base
                    // class must add no insert parameters ahead of it. The "as" cast returns null
                    // for anything that is not an IDbDataParameter, and the copy is then skipped.
                    paramAdded = command.Parameters[0] as IDbDataParameter;
            
                    if (paramAdded != null)
                        iDHO.RecordNumber = Convert.ToInt32(paramAdded.Value);
                }
            }
        }
        /// <summary>
        /// Reads the group-0 columns in the exact order SelectFieldsForGroup lists them, starting
        /// at currentColumn. The column index is passed by reference and advanced past each field,
        /// so the base class's columns come first and any later reader continues after these 19.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            ChangeOrderDHO iDHO = (ChangeOrderDHO)baseDHO;
            switch (groupNumber)
            {
                case 0:
                    iDHO.AppliedDateTime = GetNullableDateTime(record, currentColumn++);
                    iDHO.AppliedToJob = GetBooleanByte(record, currentColumn++);
                    iDHO.AppliedToTrx = GetBooleanByte(record, currentColumn++);
                    iDHO.ApprovalDate = GetNullableDateTime(record, currentColumn++);
                    iDHO.Approved = GetBooleanByte(record, currentColumn++);
                    iDHO.ApprovedBy = GetString(record, currentColumn++);
                    iDHO.ChangeDescription = GetString(record, currentColumn++);
                    iDHO.ChangeInSchedule = GetBooleanByte(record, currentColumn++);
                    iDHO.ChangeNote = GetString(record, currentColumn++);
                    iDHO.ChangeToEstExpenses = GetDecimal(record, currentColumn++);
                    iDHO.ChangeToEstRevenues = GetDecimal(record, currentColumn++);
                    iDHO.Guid = GetGuid(record, currentColumn++);
                    iDHO.ID = GetString(record, currentColumn++);
                    iDHO.IsInactive = GetBooleanByte(record, currentColumn++);
                    // The column is read as UInt32 and narrowed to int to match the DHO's property
                    // type.
                    iDHO.JobRecordNumber = (int)GetUInt32(record, currentColumn++);
                    iDHO.ProjectedEndDate = GetNullableDateTime(record, currentColumn++);
                    iDHO.RecordNumber = GetInt32(record, currentColumn++);
                    iDHO.RequestDate = GetNullableDateTime(record, currentColumn++);
                    // Loading the stored counter here gives later updates the revision their WHERE
                    // clause must match.
                    iDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                    // Marks the freshly loaded holder as unchanged after all of its fields have
                    // been set from the row.
                    iDHO.IsUnchanged = true;
                    break;
                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }
        }
        /// <summary>
        /// Returns the SELECT column list for a group, after the base class's columns. This order,
        /// which differs from the update order, is the one FillDHOFromReader depends on.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string columns = base.SelectFieldsForGroup(groupNumber);

            if ((columns != null) && (0 < columns.Length))
                columns += ", ";

            switch (groupNumber)
            {
                case 0:
                    columns += "\"AppliedDateTime\", \"AppliedToJob\", \"AppliedToTrx\", \"ApprovalDate\", \"Approved\", \"ApprovedBy\", \"ChangeDescription\", \"ChangeInSchedule\", \"ChangeNote\", \"ChangeToEstExpenses\", \"ChangeToEstRevenues\", \"GUID\", \"ChangeOrderID\", \"IsInactive\", \"JobRecordNumber\", \"ProjectedEndDate\", \"RecordNumber\", \"RequestDate\", \"LastUpdateCounter\"";
                    break;
                default:
                    throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
            }

            return (columns);
        }
        /// <summary>
        /// Maximum length of a change-order ID. It sets the size of the ID parameter and the limit
        /// checked in ValidateKeyLengths.
        /// </summary>
        private const uint LENGTH_CHANGE_ORDER_ID = 20;            // CHANGEORDER..CHANGEORDERID

        /// <summary>
        /// Chooses the lookup columns from the key's runtime type. KeyInfo&lt;int, string&gt; maps
        /// to JobRecordNumber and ChangeOrderID in that order, KeyInfo&lt;int&gt; maps to
        /// RecordNumber, and KeyInfo&lt;Guid&gt; maps to GUID. Any other key type is logged and
        /// rejected with ArgumentException.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {            
            string[] By = null;

            if (key is KeyInfo<int, string>)
                By = new string[] { ColumnNameFromEnum(ChangeOrderProperty.JobRecordNumber),
                                    ColumnNameFromEnum(ChangeOrderProperty.ID) };
            else if (key is KeyInfo<int>)
                By = new string[] { ColumnNameFromEnum(ChangeOrderProperty.RecordNumber) };
            else if (key is KeyInfo<Guid>)
                By = new string[] { ColumnNameFromEnum(ChangeOrderProperty.Guid) };
            else
            {
                Log.Error(LogFile.LogCategory.DLOAccess, "Bad key type given for ChangeOrder");
                throw new ArgumentException("Unknown key type", "key");
            }
            return (By);
        }
        /// <summary>
        /// Checks only string key parts that land on the change-order ID column against the
        /// 20-character limit. For a (job, ID) key, position 1 is tested, so an ID of 7 characters
        /// passes and one of 21 fails. The loop stops at the first failure.
        /// </summary>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool isValid = true;
            string[] columns = LookupKeyColumnNames(key);

            for (int i = 0; i < columns.Length; ++i)
            {
                string column = columns[i];

                if (column == ColumnNameFromEnum(ChangeOrderProperty.ID))
                    isValid = ((key.KeyValue(i) as string).Length <= LENGTH_CHANGE_ORDER_ID);

                if (!isValid)
                    break;
            }
            return (isValid);
        }

        /// <summary>
        /// Builds a composite key from column 0, the job record number read as UInt32 and narrowed
        /// to int, and column 1, the change-order ID. All other key types are left to the base
        /// class.
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            if (keyInfoType is KeyInfo<int, string>)
            {
                int jobNum = (int)GetUInt32(reader, 0);
                string changeOrderID = GetString(reader, 1);
                key = new KeyInfo<int, string>(jobNum, changeOrderID);
            }
            else
                key = base.GetKeyFromReader(reader, keyInfoType);

            return (key);
        }

        #endregion

        #region ChildManagement for ChangeOrderDLO
        /// <summary>
        /// Deletes the detail rows belonging to every change order that matches the given parent
        /// keys, and returns how many rows the detail deletion reports. An empty key list returns 0
        /// without running any query.
        /// </summary>
        public override int DeleteChildrenOf(List<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int count = 0;

            if (0 < parentKeys.Count)
            {
                Log.Debug(LogFile.LogCategory.DLOAccess, "Deleting children of ChangeOrder parents");

                List<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase> changeOrderKeys = new List<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase>();
                using (IDbCommand cmdSelectKeys = dbOperation.CreateCommand())
                {
                    StringBuilder query = new StringBuilder();
                    // Selects only RecordNumber, because ChangeOrderDetailDLO takes KeyInfo<int>
                    // parent keys built from it.
                    query.AppendFormat("SELECT \"{0}\" FROM {1}",
                        ColumnNameFromEnum(ChangeOrderProperty.RecordNumber),
                        DbManager.Instance.FormatTableName(TableName));
                    cmdSelectKeys.CommandType = CommandType.Text;

                    KeyInfoBase key = null;
                    bool isFirstKeySet = true;

                    foreach (KeyInfoBase thisKey in parentKeys)
                    {
                        key = thisKey;

                        // The opening of the WHERE clause is written once, before the first key.
                        // AppendKeyToWhereClause clears isFirstKeySet through its ref argument, so
                        // later keys are joined rather than restarting the clause.
                        if (isFirstKeySet)
                            AppendStartOfWhereClause(query, thisKey);

                        AppendKeyToWhereClause(query, false, thisKey, cmdSelectKeys, ref isFirstKeySet);
                    }
                    // Closes the clause using the last key iterated, which is non-null here
                    // because the list was checked to be non-empty.
                    AppendEndOfWhereClause(query, key);
                    cmdSelectKeys.CommandText = query.ToString();

                    // Running the select through the same pre- and post-execute hooks as other
                    // commands keeps the base class's handling consistent. This class's
                    // PostExecuteCommand acts only on inserts, so the select passes through it
                    // unchanged.
                    PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmdSelectKeys);
                    using (IDataReader reader = cmdSelectKeys.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each returned RecordNumber becomes an integer key for the detail
                            // deletion.
                            KeyInfo<int> changeOrderKey = new KeyInfo<int>(GetInt32(reader, 0));
                            changeOrderKeys.Add(changeOrderKey);
                        }
                    }
                    PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, cmdSelectKeys);
                }

                // Detail deletion is skipped when no change orders matched, so an empty key list
                // never reaches ChangeOrderDetailDLO.
                if (0 < changeOrderKeys.Count)
                    count += ChangeOrderDetailDLO.Instance.DeleteForParents(this.GetType(), changeOrderKeys, dbOperation);
            }
            return (count);
        }
        #endregion

        #region ChangeOrder DLO-Specific
        /// <summary>
        /// Returns the change-order ID from the job's row with the highest RecordNumber. This is
        /// the most recently inserted row only if record numbers grow with each insert. A database
        /// NULL returns string.Empty, and so does the case of no row, because ExecuteScalar then
        /// yields null and Convert.ToString turns null into an empty string.
        /// </summary>
        public string GetLastChangeOrderNoForJob(int jobRecordNumber, DbOperationContext dbOperation)
        {
            using (IDbCommand cmdSelect = dbOperation.CreateCommand())
            {
                cmdSelect.CommandType = CommandType.Text;
                cmdSelect.CommandText = string.Format(
@"SELECT TOP 1 {0} 
                FROM ChangeOrder
                WHERE JobRecordNumber = ?
                ORDER BY RecordNumber DESC",
                    ColumnNameFromEnum(ChangeOrderProperty.ID));

                // The job number is widened to Int64 for the single positional placeholder in the
                // query.
                AddParameter(cmdSelect, ":JobRecordNumber", DbType.Int64, jobRecordNumber);

                object result = cmdSelect.ExecuteScalar();
                if (Convert.IsDBNull(result))
                    return string.Empty;
                return Convert.ToString(result);
            }
        }
        #endregion

        #region singleton repository
        /// <summary>
        /// Lock object used only while the singleton is first created.
        /// </summary>
        private static object s_syncRoot = new object();          // for singleton thread-safety
        /// <summary>
        /// Marked volatile so a thread that sees a non-null reference outside the lock also sees a
        /// fully constructed instance.
        /// </summary>
        private static volatile ChangeOrderDLO s_DLO = null;      // singleton instance
        /// <summary>
        /// Double-checked locking: the outer null test avoids taking the lock once the instance
        /// exists, and the inner test stops two threads that both passed the outer check from
        /// creating two instances.
        /// </summary>
        public static ChangeOrderDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new ChangeOrderDLO();
                    }
                }

                return (s_DLO);
            }
        }
        #endregion        
        #endregion

    }
}
