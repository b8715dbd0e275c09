/*
 * Maps the time-ticket entity between database rows and TimeTicketDHO objects, adding fifteen
 * time-of-day, duration and break columns to the ticket columns the TicketDLO base handles. A
 * shared instance comes from Instance. Every read, insert and update first runs the base step and
 * then appends this class's columns or parameters. That keeps one fixed column order across
 * SelectFieldsForGroup, FillDHOFromReader, GetUpdateColumnsForGroup and
 * AddUpdateCommandParametersForDHO. Two lookup tables turn property enums or property-path strings
 * into column names, and AppendValueParameter builds one typed parameter per property. Only group
 * 0 is supported; any other group throws ApplicationException, and WhereFilter hides tickets of
 * the COGSOnly type.
 */
using System;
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
    /// Data-layer object for time tickets. It overrides the TicketDLO hooks so the extra time
    /// columns take part in select, insert, update, key lookup and parameter building.
    /// </summary>
    public class TimeTicketDLO : TicketDLO
    {
        #region Constructors

        /// <summary>
        /// The constructor is protected, so outside code cannot create instances; the shared object
        /// comes from the Instance property.
        /// </summary>
        protected TimeTicketDLO()
        {
        }

        #endregion

        #region CreateDHO
        /// <summary>
        /// Factory used by the base when it needs an empty entity. The other overrides cast
        /// EntityDHO to TimeTicketDHO, so any DHO passed to them must come from here or be of that
        /// type.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new TimeTicketDHO();
        }

        #endregion

        # region ColumnNames

        /// <summary>
        /// Translates a TimeTicketProperty value into its database column name. Values not listed
        /// fall through the switch and return null, so adding an enum member without a case gives a
        /// null column name rather than an error.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            // The incoming Enum is cast to TimeTicketProperty, so callers must pass values of that
            // enum.
            switch ((TimeTicketProperty)value)
            {
                case TimeTicketProperty.ActLineItemIdent:
                    columnName = "ActLineItemIdent";
                    break;
                case TimeTicketProperty.AlreadyUsedInPayroll:
                    columnName = "AlreadyUsedInPayroll";
                    break;
                case TimeTicketProperty.AlreadyUsedInSales:
                    columnName = "AlreadyUsedInSales";
                    break;
                case TimeTicketProperty.BillAmount:
                    columnName = "BillAmount";
                    break;
                case TimeTicketProperty.BillRateUnitPrice:
                    columnName = "BillRateUnitPrice";
                    break;
                case TimeTicketProperty.BillStatus:
                    columnName = "BillStatus";
                    break;
                case TimeTicketProperty.BillType:
                    columnName = "BillType";
                    break;
                case TimeTicketProperty.CharMemo:
                    columnName = "CharMemo";
                    break;
                case TimeTicketProperty.CustJobAdmSel:
                    columnName = "CustJobAdmSel";
                    break;
                case TimeTicketProperty.CustomerRecordNumber:
                    columnName = "CustomerRecordNumber";
                    break;
                case TimeTicketProperty.DurationUnitQty:
                    columnName = "DurationUnitQty";
                    break;
                case TimeTicketProperty.EmpReimbursable:
                    columnName = "EmpReimbursable";
                    break;
                case TimeTicketProperty.EmpVendRecordNumber:
                    columnName = "EmpVendRecordNumber";
                    break;
                case TimeTicketProperty.EmpVendSel:
                    columnName = "EmpVendSel";
                    break;
                case TimeTicketProperty.GUID:
                    columnName = "GUID";
                    break;
                case TimeTicketProperty.InternalMemo:
                    columnName = "InternalMemo";
                    break;
                // Several properties map to columns with different names. For example,
                // CostCodeRecordNumber maps to "CostRecordNumber" and PhaseNumber maps to
                // "PhaseRecordNumber".
                case TimeTicketProperty.CostCodeRecordNumber:
                    columnName = "CostRecordNumber";
                    break;
                case TimeTicketProperty.PhaseNumber:
                    columnName = "PhaseRecordNumber";
                    break;
                case TimeTicketProperty.ProjectRecordNumber:
                    columnName = "ProjectRecordNumber";
                    break;
                case TimeTicketProperty.PayLevel:
                    columnName = "PayLevel";
                    break;
                case TimeTicketProperty.Period:
                    columnName = "Period";
                    break;
                // Revision is stored in the "LastUpdateCounter" column, not in a column named
                // Revision.
                case TimeTicketProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case TimeTicketProperty.TicketDate:
                    columnName = "TicketDate";
                    break;
                case TimeTicketProperty.TicketNumber:
                    columnName = "TicketNumber";
                    break;
                // The enum member is spelled Tickettype, but the column is "TicketType";
                // WhereFilter uses this mapping to build its filter.
                case TimeTicketProperty.Tickettype:
                    columnName = "TicketType";
                    break;


                // The remaining cases cover the fifteen time columns that this class adds on top
                // of the base ticket columns. Each compound property such as BreakTime_Hours maps
                // to one flat column.
                case TimeTicketProperty.BreakTime_Hours:
                    columnName = "Break_Duration_Hrs";
                    break;
                case TimeTicketProperty.BreakTime_Minutes:
                    columnName = "Break_Duration_Mins";
                    break;
                case TimeTicketProperty.BreakTime_Seconds:
                    columnName = "Break_Duration_Secs";
                    break;
                case TimeTicketProperty.DurationTime_Hours:
                    columnName = "Duration_Hours";
                    break;
                case TimeTicketProperty.DurationTime_Minutes:
                    columnName = "Duration_Minutes";
                    break;
                case TimeTicketProperty.DurationTime_Seconds:
                    columnName = "Duration_Seconds";
                    break;
                case TimeTicketProperty.EndTime_AMorPM:
                    columnName = "End_AMPM";
                    break;
                case TimeTicketProperty.EndTime_Hours:
                    columnName = "End_Hour";
                    break;
                case TimeTicketProperty.EndTime_Minutes:
                    columnName = "End_Minute";
                    break;
                case TimeTicketProperty.EndTime_Seconds:
                    columnName = "End_Second";
                    break;
                case TimeTicketProperty.StartTime_AMorPM:
                    columnName = "Start_AMPM";
                    break;
                case TimeTicketProperty.StartTime_Hours:
                    columnName = "Start_Hour";
                    break;
                case TimeTicketProperty.StartTime_Minutes:
                    columnName = "Start_Minute";
                    break;
                case TimeTicketProperty.StartTime_Seconds:
                    columnName = "Start_Second";
                    break;
                case TimeTicketProperty.TimedDuration:
                    columnName = "TimedDuration";
                    break;
            }
            // Returns null when no case matched.
            return columnName;
        }

        /// <summary>
        /// Same mapping as ColumnNameFromEnum, but keyed by the property-path string. Nested
        /// members are written with an underscore, as in "JobPhaseCostCode_JobNumber". The two
        /// tables must stay in step when columns are added or renamed.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;

            // The string switch is case-sensitive and exact. "Guid" matches, but "GUID" or "guid"
            // return null.
            switch (propertyName)
            {
                case "ActLineItemIdent":
                    columnName = "ActLineItemIdent";
                    break;
                case "AlreadyUsedInPayroll":
                    columnName = "AlreadyUsedInPayroll";
                    break;
                case "AlreadyUsedInSales":
                    columnName = "AlreadyUsedInSales";
                    break;
                case "BillAmount":
                    columnName = "BillAmount";
                    break;
                case "BillRateUnitPrice":
                    columnName = "BillRateUnitPrice";
                    break;
                case "BillStatus":
                    columnName = "BillStatus";
                    break;
                case "BillType":
                    columnName = "BillType";
                    break;
                case "CharMemo":
                    columnName = "CharMemo";
                    break;
                case "CustJobAdmSel":
                    columnName = "CustJobAdmSel";
                    break;
                case "CustomerRecordNumber":
                    columnName = "CustomerRecordNumber";
                    break;
                case "DurationUnitQty":
                    columnName = "DurationUnitQty";
                    break;
                case "EmpReimbursable":
                    columnName = "EmpReimbursable";
                    break;
                case "EmpVendRecordNumber":
                    columnName = "EmpVendRecordNumber";
                    break;
                case "EmpVendSel":
                    columnName = "EmpVendSel";
                    break;
                // The property string is "Guid" while the column is "GUID". The enum-based table
                // uses TimeTicketProperty.GUID for the same column.
                case "Guid":
                    columnName = "GUID";
                    break;
                case "InternalMemo":
                    columnName = "InternalMemo";
                    break;
                // The three JobPhaseCostCode parts map to separate record-number columns. For
                // example, "JobPhaseCostCode_JobNumber" maps to "ProjectRecordNumber".
                case "JobPhaseCostCode_CostCodeNumber":
                    columnName = "CostRecordNumber";
                    break;
                case "JobPhaseCostCode_PhaseNumber":
                    columnName = "PhaseRecordNumber";
                    break;
                case "JobPhaseCostCode_JobNumber":
                    columnName = "ProjectRecordNumber";
                    break;
                case "PayLevel":
                    columnName = "PayLevel";
                    break;
                case "Period":
                    columnName = "Period";
                    break;
                // As in the enum table, "Revision" resolves to "LastUpdateCounter".
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
                case "TicketDate":
                    columnName = "TicketDate";
                    break;
                case "TicketNumber":
                    columnName = "TicketNumber";
                    break;
                case "Tickettype":
                    columnName = "TicketType";
                    break;


                case "BreakTime_Hours":
                    columnName = "Break_Duration_Hrs";
                    break;
                case "BreakTime_Minutes":
                    columnName = "Break_Duration_Mins";
                    break;
                case "BreakTime_Seconds":
                    columnName = "Break_Duration_Secs";
                    break;
                case "DurationTime_Hours":
                    columnName = "Duration_Hours";
                    break;
                case "DurationTime_Minutes":
                    columnName = "Duration_Minutes";
                    break;
                case "DurationTime_Seconds":
                    columnName = "Duration_Seconds";
                    break;
                case "EndTime_AMorPM":
                    columnName = "End_AMPM";
                    break;
                case "EndTime_Hours":
                    columnName = "End_Hour";
                    break;
                case "EndTime_Minutes":
                    columnName = "End_Minute";
                    break;
                case "EndTime_Seconds":
                    columnName = "End_Second";
                    break;
                case "StartTime_AMorPM":
                    columnName = "Start_AMPM";
                    break;
                case "StartTime_Hours":
                    columnName = "Start_Hour";
                    break;
                case "StartTime_Minutes":
                    columnName = "Start_Minute";
                    break;
                case "StartTime_Seconds":
                    columnName = "Start_Second";
                    break;
                case "TimedDuration":
                    columnName = "TimedDuration";
                    break;
            }

            // An unrecognised name returns null.
            return columnName;
        }

        #endregion

        #region AppendValueParameter
        /// <summary>
        /// Builds one typed parameter holding the DHO's current value for the property named by
        /// sortOrder. It sets the value, the DbType and, where needed, size or precision, then
        /// names the parameter and adds it to the command. Unlike ColumnNameFromEnum, an unknown
        /// property throws instead of returning null.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(
            IDbCommand command,
            String parameterName,
            PropertySortOrder sortOrder,
            Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho)
        {
            // The cast requires a TimeTicketDHO; any other DHO type throws InvalidCastException
            // here.
            TimeTicketDHO timeTicketDHO = (TimeTicketDHO)dho;

            // The parameter is created before the switch but only added to command.Parameters
            // after it. If the default case throws, nothing is added to the command.
            IDbDataParameter parameter = command.CreateParameter();
            // The switch is on the property carried by the sort order, so the parameter's type and
            // value follow that property and not the parameterName text.
            switch ((TimeTicketProperty)sortOrder.Property)
            {
                case TimeTicketProperty.ActLineItemIdent:
                    parameter.Value = timeTicketDHO.ActLineItemIdent;
                    parameter.DbType = DbType.Int32;
                    break;
                case TimeTicketProperty.AlreadyUsedInPayroll:
                    parameter.Value = timeTicketDHO.AlreadyUsedInPayroll;
                    parameter.DbType = DbType.Byte;
                    break;
                case TimeTicketProperty.AlreadyUsedInSales:
                    parameter.Value = timeTicketDHO.AlreadyUsedInSales;
                    parameter.DbType = DbType.Int32;
                    break;
                case TimeTicketProperty.BillAmount:
                    parameter.Value = timeTicketDHO.BillAmount;
                    parameter.DbType = DbType.Decimal;
                    // Money and quantity decimals use precision 39 and scale 19, which allows up
                    // to 19 digits after the decimal point. BillRateUnitPrice and DurationUnitQty
                    // use the same settings.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case TimeTicketProperty.BillRateUnitPrice:
                    parameter.Value = timeTicketDHO.BillRateUnitPrice;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case TimeTicketProperty.BillStatus:
                    parameter.Value = timeTicketDHO.BillStatus;
                    parameter.DbType = DbType.UInt16;
                    break;
                case TimeTicketProperty.BillType:
                    parameter.Value = timeTicketDHO.BillType;
                    parameter.DbType = DbType.UInt16;
                    break;
                case TimeTicketProperty.CharMemo:
                    parameter.Value = timeTicketDHO.CharMemo;
                    parameter.DbType = DbType.String;
                    // String sizes bound the parameter length: 2000 for CharMemo, 160 for
                    // InternalMemo and 20 for TicketNumber. The 20 matches LENGTH_TICKET_NUMBER
                    // used in ValidateKeyLengths.
                    parameter.Size = 2000;
                    break;
                case TimeTicketProperty.CustJobAdmSel:
                    parameter.Value = timeTicketDHO.CustJobAdmSel;
                    parameter.DbType = DbType.UInt16;
                    break;
                case TimeTicketProperty.CustomerRecordNumber:
                    parameter.Value = timeTicketDHO.CustomerRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case TimeTicketProperty.DurationUnitQty:
                    parameter.Value = timeTicketDHO.DurationUnitQty;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case TimeTicketProperty.EmpReimbursable:
                    parameter.Value = timeTicketDHO.EmpReimbursable;
                    parameter.DbType = DbType.Byte; //DBColumn is bit type which is maped to Byte
                    break;
                case TimeTicketProperty.EmpVendRecordNumber:
                    parameter.Value = timeTicketDHO.EmpVendRecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case TimeTicketProperty.EmpVendSel:
                    parameter.Value = timeTicketDHO.EmpVendSel;
                    parameter.DbType = DbType.UInt16;
                    break;
                case TimeTicketProperty.GUID:
                    // The GUID is sent as a 16-byte binary value with DbType.Binary, not as
                    // DbType.Guid.
                    parameter.Value = timeTicketDHO.Guid.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case TimeTicketProperty.InternalMemo:
                    parameter.Value = timeTicketDHO.InternalMemo;
                    parameter.DbType = DbType.String;
                    parameter.Size = 160;
                    break;
                case TimeTicketProperty.CostCodeRecordNumber:
                    // The three cost, phase and project record numbers are read from the nested
                    // JobPhaseCostCode object, not from fields on the DHO itself.
                    parameter.Value = timeTicketDHO.JobPhaseCostCode.CostCodeNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case TimeTicketProperty.PhaseNumber:
                    parameter.Value = timeTicketDHO.JobPhaseCostCode.PhaseNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case TimeTicketProperty.ProjectRecordNumber:
                    parameter.Value = timeTicketDHO.JobPhaseCostCode.JobNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case TimeTicketProperty.PayLevel:
                    parameter.Value = timeTicketDHO.PayLevel;
                    parameter.DbType = DbType.UInt16;
                    break;
                case TimeTicketProperty.Period:
                    parameter.Value = timeTicketDHO.Period;
                    parameter.DbType = DbType.UInt16;
                    break;
                case TimeTicketProperty.Revision:
                    parameter.Value = timeTicketDHO.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case TimeTicketProperty.TicketDate:
                    parameter.Value = timeTicketDHO.TicketDate;
                    // TicketDate uses DbType.Date.
                    parameter.DbType = DbType.Date;
                    break;
                case TimeTicketProperty.TicketNumber:
                    parameter.Value = timeTicketDHO.TicketNumber;
                    parameter.DbType = DbType.String;
                    // TicketNumber is limited to 20 characters, the same limit ValidateKeyLengths
                    // applies to string keys.
                    parameter.Size = 20;
                    break;
                case TimeTicketProperty.Tickettype:
                    parameter.Value = timeTicketDHO.Tickettype;
                    parameter.DbType = DbType.UInt16;
                    break;


                // Each time component is sent as Int16. These cases match the columns and types
                // used by the insert and update parameter builders further down.
                case TimeTicketProperty.BreakTime_Hours:
                    parameter.Value = timeTicketDHO.BreakTime.Hours;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.BreakTime_Minutes:
                    parameter.Value = timeTicketDHO.BreakTime.Minutes;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.BreakTime_Seconds:
                    parameter.Value = timeTicketDHO.BreakTime.Seconds;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.DurationTime_Hours:
                    parameter.Value = timeTicketDHO.DurationTime.Hours;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.DurationTime_Minutes:
                    parameter.Value = timeTicketDHO.DurationTime.Minutes;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.DurationTime_Seconds:
                    parameter.Value = timeTicketDHO.DurationTime.Seconds;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.EndTime_AMorPM:
                    // The AMorPM value is passed as the DHO holds it, with DbType Int16. The
                    // insert and update builders instead cast it explicitly to short.
                    parameter.Value = timeTicketDHO.EndTime.AMorPM;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.EndTime_Hours:
                    parameter.Value = timeTicketDHO.EndTime.Hours;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.EndTime_Minutes:
                    parameter.Value = timeTicketDHO.EndTime.Minutes;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.EndTime_Seconds:
                    parameter.Value = timeTicketDHO.EndTime.Seconds;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.StartTime_AMorPM:
                    parameter.Value = timeTicketDHO.StartTime.AMorPM;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.StartTime_Hours:
                    parameter.Value = timeTicketDHO.StartTime.Hours;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.StartTime_Minutes:
                    parameter.Value = timeTicketDHO.StartTime.Minutes;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.StartTime_Seconds:
                    parameter.Value = timeTicketDHO.StartTime.Seconds;
                    parameter.DbType = DbType.Int16;
                    break;
                case TimeTicketProperty.TimedDuration:
                    parameter.Value = timeTicketDHO.TimedDuration;
                    parameter.DbType = DbType.Byte; //DBColumn is bit type which is mapped to Byte
                    break;
                // Any property without a case, including ones ColumnNameFromEnum does know, ends
                // up here with InvalidCastException.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after the value and type have been chosen, and then the
            // parameter is added to the command and returned to the caller.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);

            return parameter;
        }
        #endregion

        #region LookupKeyColumnNames()
        /// <summary>
        /// Picks the key column from the runtime type of the key. A Guid key selects the "GUID"
        /// column and a string key selects "TicketNumber". Each result holds exactly one column.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumnNames;

            // The type tests run in order, Guid first and then String. Any other key type reaches
            // the else branch.
            if (key is KeyInfo<System.Guid>)
            {
                keyColumnNames =
                    new string[] {
                  "GUID"
                           };
            }
            else if (key is KeyInfo<System.String>)
            {
                keyColumnNames =
                    new string[] {
                    "TicketNumber"
                           };
            }
            else
            {
                //
                // invalid key type.
                //
                Log.Error(LogFile.LogCategory.SqlOperation, "Bad key type given for TimeTicket");
                // After logging, an unsupported key type throws ArgumentException naming the "key"
                // parameter. ValidateKeyLengths inherits this behaviour because it calls this
                // method.
                throw new ArgumentException("Unknown key type", "key");
            }
            return keyColumnNames;
        }

        /// <summary>
        /// Checks string key values against their column limits before they are used. Only
        /// "TicketNumber" has a limit here. A Guid key resolves to "GUID", which has no check, so
        /// it always passes.
        /// </summary>
        protected override Boolean ValidateKeyLengths(KeyInfoBase key)
        {
            Boolean lengthValidated = true;

            // Uses the same column lookup as key queries, so unsupported key types throw here
            // rather than returning false.
            string[] keyColumnNames = LookupKeyColumnNames(key);
            for (int i = 0; i < keyColumnNames.Length; i++)
            {
                string keyColumnName = keyColumnNames[i];

                // Key value i lines up with key column i, so the loop index picks the matching
                // value.
                if (keyColumnName == "TicketNumber")
                {
                    string val = key.KeyValue(i) as String;
                    // For example, a 20-character ticket number passes and a 21-character one
                    // fails, since LENGTH_TICKET_NUMBER is 20.
                    lengthValidated = val.Length <= LENGTH_TICKET_NUMBER;
                }

                // The loop stops at the first failing column and returns false.
                if (!lengthValidated)
                {
                    break;
                }
            }

            return lengthValidated;
        }
        #endregion

        #region FillDHOFromReader
        /// <summary>
        /// Reads one result row into the DHO. It continues from the column position the base leaves
        /// in currentColumn, so the reads must follow the exact order of SelectFieldsForGroup.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base fills the shared ticket fields first. currentColumn is passed by ref, so
            // this method starts at whatever position the base leaves.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            TimeTicketDHO newDHO = (TimeTicketDHO)baseDHO;

            // Only group 0 is understood. Other groups throw after the base has already run,
            // leaving the DHO partly filled.
            if (groupNumber == 0)
            {
                // The fifteen reads follow the SELECT order: break hours, minutes and seconds;
                // duration hours, minutes and seconds; end hour, minute, second and AM/PM; start
                // hour, minute, second and AM/PM; then TimedDuration. Each one advances
                // currentColumn by one.
                newDHO.BreakTime.Hours = (ushort)GetInt16(record, currentColumn++);
                newDHO.BreakTime.Minutes = (ushort)GetInt16(record, currentColumn++);
                newDHO.BreakTime.Seconds = (ushort)GetInt16(record, currentColumn++);
                newDHO.DurationTime.Hours = (ushort)GetInt16(record, currentColumn++);
                newDHO.DurationTime.Minutes = (ushort)GetInt16(record, currentColumn++);
                newDHO.DurationTime.Seconds = (ushort)GetInt16(record, currentColumn++);
                newDHO.EndTime.Hours = (ushort)GetInt16(record, currentColumn++);
                newDHO.EndTime.Minutes = (ushort)GetInt16(record, currentColumn++);
                newDHO.EndTime.Seconds = (ushort)GetInt16(record, currentColumn++);
                // Columns are read as Int16 and cast. A negative stored value cast to ushort
                // wraps, so -1 would become 65535.
                newDHO.EndTime.AMorPM = (AMorPMType)GetInt16(record, currentColumn++);
                newDHO.StartTime.Hours = (ushort)GetInt16(record, currentColumn++);
                newDHO.StartTime.Minutes = (ushort)GetInt16(record, currentColumn++);
                newDHO.StartTime.Seconds = (ushort)GetInt16(record, currentColumn++);
                newDHO.StartTime.AMorPM = (AMorPMType)GetInt16(record, currentColumn++);
                // TimedDuration is a bit column carried as a byte and read through GetBooleanByte.
                newDHO.TimedDuration = GetBooleanByte(record, currentColumn++);

                // Marks the DHO as unchanged once all columns are loaded.
                newDHO.IsUnchanged = true;
            }
            else
            {
                //
                //Unhandled group number- don't know how to handle this request
                //
                throw new System.ApplicationException(
                    String.Format(
                    "Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name));
            }
        }
        #endregion

        #region SelectFieldsForGroup
        /// <summary>
        /// Builds the SELECT column list for a group: the base list, then a comma, then the fifteen
        /// time columns. For example, a base list of "\"A\"" becomes "\"A\",
        /// \"Break_Duration_Hrs\", … \"TimedDuration\"".
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string returnValue = base.SelectFieldsForGroup(groupNumber);

            // The separator is added only when the base returned text. If the base returns null,
            // the += below starts from null, which string concatenation treats as empty.
            if ((returnValue != null) &&
              (returnValue.Length > 0))
            {
                returnValue = returnValue + ", ";
            }

            // The column order here is the contract FillDHOFromReader relies on. Reordering one
            // side without the other would put values into the wrong fields.
            if (groupNumber == 0)
            {
                returnValue += "\"Break_Duration_Hrs\", \"Break_Duration_Mins\", \"Break_Duration_Secs\", " +
                               "\"Duration_Hours\", \"Duration_Minutes\", \"Duration_Seconds\", " +
                               "\"End_Hour\", \"End_Minute\", \"End_Second\", \"End_AMPM\", " +
                               "\"Start_Hour\", \"Start_Minute\", \"Start_Second\", \"Start_AMPM\", " +
                               "\"TimedDuration\"";
            }
            else
            {
                //
                //Unhandled group number- don't know how to handle this request
                //
                throw new System.ApplicationException(
                    String.Format(
                    "Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name));
            }

            return (returnValue);
        }
        #endregion

        #region AddInsertCommandParametersForDHO
        /// <summary>
        /// Adds the fifteen time-column parameters after those the base adds for the shared ticket
        /// fields. The isReusingCmd flag is passed through to EntityDLO.AddParameter.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // The base parameters are added first, so the time parameters always follow them in
            // the command.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;

            TimeTicketDHO timeTicketDHO = (TimeTicketDHO)baseDHO;
            // TimedDuration goes first as a byte, then start, end, break and duration components
            // as Int16. The ushort and AMorPM values are cast to short.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TimedDuration", DbType.Byte, timeTicketDHO.TimedDuration);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_Hour", DbType.Int16, (short)timeTicketDHO.StartTime.Hours);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_Minute", DbType.Int16, (short)timeTicketDHO.StartTime.Minutes);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_Second", DbType.Int16, (short)timeTicketDHO.StartTime.Seconds);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_AMPM", DbType.Int16, (short)timeTicketDHO.StartTime.AMorPM);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_Hour", DbType.Int16, (short)timeTicketDHO.EndTime.Hours);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_Minute", DbType.Int16, (short)timeTicketDHO.EndTime.Minutes);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_Second", DbType.Int16, (short)timeTicketDHO.EndTime.Seconds);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_AMPM", DbType.Int16, (short)timeTicketDHO.EndTime.AMorPM);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Break_Duration_Hrs", DbType.Int16, (short)timeTicketDHO.BreakTime.Hours);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Break_Duration_Mins", DbType.Int16, (short)timeTicketDHO.BreakTime.Minutes);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Break_Duration_Secs", DbType.Int16, (short)timeTicketDHO.BreakTime.Seconds);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Duration_Hours", DbType.Int16, (short)timeTicketDHO.DurationTime.Hours);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Duration_Minutes", DbType.Int16, (short)timeTicketDHO.DurationTime.Minutes);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Duration_Seconds", DbType.Int16, (short)timeTicketDHO.DurationTime.Seconds);
        }
        #endregion

        #region AddUpdateCommandParametersForDHO
        /// <summary>
        /// Adds the update parameters for a group, in the same order as GetUpdateColumnsForGroup
        /// lists its "= ?" placeholders. Positional placeholders bind by order, so the two lists
        /// must stay aligned.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            TimeTicketDHO timeTicketDHO = (TimeTicketDHO)baseDHO;

            // For group 0 the order is TimedDuration, start hour, minute, second and AM/PM, end
            // hour, minute, second and AM/PM, break hours, minutes and seconds, then duration
            // hours, minutes and seconds.
            if (groupNumber == 0)
            {
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TimedDuration", DbType.Byte, timeTicketDHO.TimedDuration);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_Hour", DbType.Int16, (short)timeTicketDHO.StartTime.Hours);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_Minute", DbType.Int16, (short)timeTicketDHO.StartTime.Minutes);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_Second", DbType.Int16, (short)timeTicketDHO.StartTime.Seconds);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Start_AMPM", DbType.Int16, (short)timeTicketDHO.StartTime.AMorPM);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_Hour", DbType.Int16, (short)timeTicketDHO.EndTime.Hours);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_Minute", DbType.Int16, (short)timeTicketDHO.EndTime.Minutes);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_Second", DbType.Int16, (short)timeTicketDHO.EndTime.Seconds);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":End_AMPM", DbType.Int16, (short)timeTicketDHO.EndTime.AMorPM);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Break_Duration_Hrs", DbType.Int16, (short)timeTicketDHO.BreakTime.Hours);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Break_Duration_Mins", DbType.Int16, (short)timeTicketDHO.BreakTime.Minutes);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Break_Duration_Secs", DbType.Int16, (short)timeTicketDHO.BreakTime.Seconds);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Duration_Hours", DbType.Int16, (short)timeTicketDHO.DurationTime.Hours);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Duration_Minutes", DbType.Int16, (short)timeTicketDHO.DurationTime.Minutes);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Duration_Seconds", DbType.Int16, (short)timeTicketDHO.DurationTime.Seconds);
            }
            else
            {
                //
                //Unhandled group number- don't know how to handle this request
                //
                throw new System.ApplicationException(
                    String.Format(
                    "Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name));
            }
        }
        #endregion

        #region GetUpdateColumnsForGroup

        /// <summary>
        /// Builds the SET clause for an update: the base assignments, a comma, then fifteen "column
        /// = ?" pairs for group 0. Any other group throws ApplicationException.
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string returnValue = base.GetUpdateColumnsForGroup(groupNumber);
            // As in SelectFieldsForGroup, the comma is added only when the base returned a
            // non-empty clause.
            if ((returnValue != null) &&
              (returnValue.Length > 0))
            {
                returnValue += ", ";
            }

            if (groupNumber == 0)
            {
                // Each "?" is positional and is filled by the parameter at the same place in
                // AddUpdateCommandParametersForDHO. Both lists begin with TimedDuration and end
                // with Duration_Seconds.
                returnValue += "\"TimedDuration\" = ?, \"Start_Hour\" = ?, \"Start_Minute\" = ?, " +
                               "\"Start_Second\" = ?, \"Start_AMPM\" = ?, \"End_Hour\" = ?, " +
                               "\"End_Minute\" = ?, \"End_Second\" = ?, \"End_AMPM\" = ?, " +
                               "\"Break_Duration_Hrs\" = ?, \"Break_Duration_Mins\" = ?, \"Break_Duration_Secs\" = ?, " +
                               "\"Duration_Hours\" = ?, \"Duration_Minutes\" = ?, \"Duration_Seconds\" = ?";
            }
            else
            {
                //
                //Unhandled group number- don't know how to handle this request
                //
                throw new System.ApplicationException(
                    String.Format(
                    "Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name));
            }

            return (returnValue);
        }

        #endregion

        /// <summary>
        /// Lazily creates the single shared TimeTicketDLO using double-checked locking on
        /// s_syncRoot.
        /// </summary>
        public static TimeTicketDLO Instance
        {
            get
            {
                // The first check skips the lock once the instance exists, so later calls only
                // read the volatile field.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        // The second check inside the lock stops two threads that both passed the
                        // first check from each creating an instance.
                        if (s_DLO == null)
                        {
                            s_DLO = new TimeTicketDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        /// <summary>
        /// Filter applied to queries on this entity. It excludes rows whose ticket type equals the
        /// COGSOnly value, for example producing "\"TicketType\" != n", where n is that enum
        /// member's UInt16 value.
        /// </summary>
        protected override string WhereFilter
        {
            get
            {
                string returnValue;

                // The column name comes from ColumnNameFromEnum, so renaming the TicketType
                // mapping also changes this filter.
                returnValue = String.Format(
                    "\"{0}\" != {1}",
                    ColumnNameFromEnum(TimeTicketProperty.Tickettype), (UInt16)TimeTicketType.COGSOnly);

                return (returnValue);
            }
        }

        #region Fields
        /// <summary>
        /// Maximum TicketNumber length, checked in ValidateKeyLengths. It matches the parameter
        /// Size of 20 used in AppendValueParameter.
        /// </summary>
        private const uint LENGTH_TICKET_NUMBER = 20;

        /// <summary>
        /// Lock object used only by Instance to guard creation of s_DLO.
        /// </summary>
        private static object s_syncRoot = new object();
        /// <summary>
        /// Holds the shared instance. It is volatile so the unlocked first check in Instance sees
        /// the value published by the thread that created it.
        /// </summary>
        private static volatile TimeTicketDLO s_DLO = null;
        #endregion
    }

}
