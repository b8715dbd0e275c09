using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes; 

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data Logic Object (DLO) for Tickets implementing the basic set of operations
    /// that can be performed on Tickets.
    /// </summary>
    /// <remarks> 
    /// This file is maintained by the code generator.  Any changes made 
    /// to this file will be overwritten the next time any Entity is 
    /// generated. All custom modifications should be added to the 
    /// TicketDLO class in the NON-GENERATED File.
    /// </remarks>
    public abstract class TicketDLO : ZenvatoDLO
    {
        /// <summary>
        /// Ticket length of field, Number
        /// </summary>
        private const uint LENGTH_TICKET_NUMBER = 20;


        /// <summary>
        /// Constructor.
        /// </summary>
        protected TicketDLO() : base()
        {
        }
    
    
        /// <summary>
        /// Given a Ticket name, retrieves the name of the table which holds 
        /// this info.
        /// </summary> 
        public override string TableName
        {
            get
            {
                return "Ticket";
            }
        }
    
    
        /// <summary>
        /// Returns the name of the column which holds revision data in Ticket.
        /// </summary>
        /// <returns>the name of the revision column(s)</returns>
        public override string RevisionColumnNames
        {            
            get
            {                
                return "LastUpdateCounter";                
            }
        }
        
        
        ///<summary>
        /// Given a KeyInfo value, return WHERE clauses for querying the key.
        ///</summary>
        /// <param name="key">the values to look up</param>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            //get a hold of the column names we use for lookups.
            String[] keyNames;
            #region Ticket Key Column Names
    
            // A Guid key looks up by the GUID column and a string key by TicketNumber. Any other
            // key type is rejected rather than producing a query with no WHERE column.
            if (key is KeyInfo<Guid>)
            {
                keyNames = new string[] { "GUID" };
            }
            else if (key is KeyInfo<String>)
            {
                keyNames = new string[] { "TicketNumber" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.Database, "Bad key type given for Ticket");
                throw(new ArgumentException("Unknown key type", "key"));
            }

            #endregion
            
            //return the set of key column names
            return keyNames;
        }
    
    
        /// <summary>
        /// Validates the length of the key value before this value is used in 
        /// SQL being executed. To minimize issues a common pattern is to 
        /// check the length of (0)th key value using GetString before 
        /// beginning any database operation. This guarantees that even for a 
        /// composite key (with multiple columns) in one of the columns has a value length 
        /// which doesn't match the database column type will be 
        /// found and avoids the need to check all key values.
        /// </summary>
        /// <param name="key">the key value which needs to be checked for valid length</param>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool isValid = true;

            #region Ticket Key Column Lengths

            String[] columnNames = LookupKeyColumnNames(key);
            for (int i = 0; i < columnNames.Length; i++)
            {
                String columnName = columnNames[i];
                if ("TicketNumber" == columnName)
                {                    
                    // Only TicketNumber has a length limit here. A 21-character number fails
                    // before any SQL is built, instead of being truncated or rejected by the
                    // database. GUID keys always pass.
                    isValid = (key.KeyValue(i) as string).Length <= LENGTH_TICKET_NUMBER;
                }
                
                // The loop stops at the first failing column, so isValid reports the first
                // violation and is never reset by a later column.
                if (!isValid)
                {
                    break;
                }
            }
            #endregion

            return isValid;
        }


        /// <summary>
        /// Copy the current row of the IDataReader to the Ticket.
        /// </summary>
        /// <param name="groupNumber">
        /// The object's group of properties which will be loaded by the reader.
        /// If the reader does not load all the fields of a single group
        /// (that are associated with the object), the reader has a larger impact
        /// on the object.  The reader method out parameters would be used to 
        /// the first and last columns of the group of properties.
        ///</param>
        /// <param name="record">A record which holds the row of data to be copied into the DHO</param>
        /// <param name="baseDHO">The DHO to fill</param>
        /// <param name="currentColumn">The column to start with for copying data from the reader</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base fields come first and advance currentColumn. That is why this group's
            // columns are appended after the base select list in SelectFieldsForGroup.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            TicketDHO myTicket = (TicketDHO)baseDHO;
    
            switch (groupNumber)
            {
                case (int)DHOGroup.Group1 : 
                    // The uint fields are stored as signed 32-bit integers and cast back here, the
                    // reverse of the (Int32) casts used when writing.
                    myTicket.ActLineItemIdent = (uint)EntityDLO.GetInt32(record, currentColumn++);
                    myTicket.AlreadyUsedInPayroll = EntityDLO.GetBooleanByte(record, currentColumn++);
                    myTicket.AlreadyUsedInSales = (uint)EntityDLO.GetInt32(record, currentColumn++);
                    myTicket.BillAmount = EntityDLO.GetDecimal(record, currentColumn++);
                    myTicket.BillRateUnitPrice = EntityDLO.GetDecimal(record, currentColumn++);
                    myTicket.BillStatus = (TicketBillingStatus) EntityDLO.GetUInt16(record, currentColumn++);
                    myTicket.BillType = (TicketBillingType) EntityDLO.GetUInt16(record, currentColumn++);
                    myTicket.CharMemo = EntityDLO.GetString(record, currentColumn++);
                    myTicket.CustJobAdmSel = (TicketToBeApplied) EntityDLO.GetUInt16(record, currentColumn++);
                    myTicket.CustomerRecordNumber = EntityDLO.GetInt32(record, currentColumn++);
                    myTicket.DurationUnitQty = EntityDLO.GetDecimal(record, currentColumn++);
                    myTicket.EmpReimbursable = EntityDLO.GetBooleanByte(record, currentColumn++);
                    myTicket.EmpVendRecordNumber = EntityDLO.GetInt32(record, currentColumn++);
                    myTicket.EmpVendSel = (EmployeeVendorSelectionType) EntityDLO.GetUInt16(record, currentColumn++);
                    myTicket.Guid = EntityDLO.GetGuid(record, currentColumn++);
                    myTicket.InternalMemo = EntityDLO.GetString(record, currentColumn++);
                    myTicket.JobPhaseCostCode.JobNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
                    myTicket.JobPhaseCostCode.PhaseNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
                    myTicket.JobPhaseCostCode.CostCodeNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
                    myTicket.PayLevel = EntityDLO.GetUInt16(record, currentColumn++);
                    myTicket.Period = EntityDLO.GetUInt16(record, currentColumn++);
                    // LastUpdateCounter is loaded into the revision so the next update can compare
                    // against the value read now.
                    myTicket.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
                    myTicket.TicketDate = EntityDLO.GetNullableDateTime(record, currentColumn++);
                    myTicket.TicketNumber = EntityDLO.GetString(record, currentColumn++);
                    myTicket.Tickettype = (TicketType) EntityDLO.GetUInt16(record, currentColumn++);
                    //Once a new DHO is created or updated it is unchanged
                    myTicket.IsUnchanged = true;
                    break;
                default:
                    // Only Group1 is mapped for Ticket. Any other group number is a programming
                    // error, not a data condition.
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }


        /// <summary>
        /// Returns the SQL field names for a particular DHOGroup.
        /// </summary>
        /// <returns>SQL field name string</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // The base list may be null or empty. A separator is added only when there is
            // something to separate, so the SQL never starts with a stray comma.
            string selectFields = base.SelectFieldsForGroup(groupNumber);
            if (null != selectFields && selectFields.Length > 0)
            {
                selectFields += ", ";
            }
    
            switch (groupNumber)
            {
                case (int)DHOGroup.Group1 : 
                    // Column order here is the read order in FillDHOFromReader, which advances
                    // currentColumn one by one. Adding, removing or swapping a column means
                    // changing both in step, or every later field is read from the wrong column.
                    selectFields += @"""ActLineItemIdent"", ""AlreadyUsedInPayroll"", ""AlreadyUsedInSales"", ""BillAmount"", ""BillRateUnitPrice"", ""BillStatus"", ";
                    selectFields += @"""BillType"", ""CharMemo"", ""CustJobAdmSel"", ""CustomerRecordNumber"", ""DurationUnitQty"", ""EmpReimbursable"", ";
                    selectFields += @"""EmpVendRecordNumber"", ""EmpVendSel"", ""GUID"", ""InternalMemo"", ""ProjectRecordNumber"", ""PhaseRecordNumber"", ";
                    selectFields += @"""CostRecordNumber"", ""PayLevel"", ""Period"", ""LastUpdateCounter"", ""TicketDate"", ""TicketNumber"", ";
                    selectFields += @"""TicketType""";
                    break;
                default:
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            return selectFields;
        }
    
    
        /// <summary>
        /// Update the Ticket parameters for insert that come from a Ticket.
        /// </summary>
        /// <param name="baseDHO">DHO with the data to be used to add parameters</param>
        /// <param name="command">Database command to be updated with the parameters</param>
        /// <param name="dbOperation">The operation's database context</param>
        /// <param name="isReusingCmd">are we reusing the command without reverification</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            TicketDHO ticket = (TicketDHO)baseDHO;
    
            // For insert, parameter order follows the insert column list of the base class's SQL.
            // Keep it in the same order as the update list below.
            parameter = AddParameter(command, isReusingCmd, ":TicketNumber", DbType.String, ticket.TicketNumber);
            parameter = AddParameter(command, isReusingCmd, ":Period", DbType.UInt16, (UInt16)ticket.Period);
            parameter = AddParameter(command, isReusingCmd, ":TicketType", DbType.UInt16, (UInt16)ticket.Tickettype);
            parameter = AddParameter(command, isReusingCmd, ":TicketDate", DbType.Date, ticket.TicketDate);
            parameter = AddParameter(command, isReusingCmd, ":EmpVendSel", DbType.UInt16, (UInt16)ticket.EmpVendSel);
            parameter = AddParameter(command, isReusingCmd, ":EmpVendRecordNumber", DbType.Int32, ticket.EmpVendRecordNumber);
            parameter = AddParameter(command, isReusingCmd, ":ActLineItemIdent", DbType.Int32, (Int32)ticket.ActLineItemIdent);
            parameter = AddParameter(command, isReusingCmd, ":CustJobAdmSel", DbType.UInt16, (UInt16)ticket.CustJobAdmSel);
            parameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, ticket.CustomerRecordNumber);
            // JobPhaseCostCode maps to the Project/Phase/Cost record number columns. The property
            // and column names differ, so the SELECT list and the reader order must keep them
            // paired.
            parameter = AddParameter(command, isReusingCmd, ":ProjectRecordNumber", DbType.Int32, (Int32)ticket.JobPhaseCostCode.JobNumber);
            parameter = AddParameter(command, isReusingCmd, ":PhaseRecordNumber", DbType.Int32, (Int32)ticket.JobPhaseCostCode.PhaseNumber);
            parameter = AddParameter(command, isReusingCmd, ":CostRecordNumber", DbType.Int32, (Int32)ticket.JobPhaseCostCode.CostCodeNumber);
            parameter = AddGuidParameter(command, isReusingCmd, ":GUID", ticket.Guid);
            parameter = AddParameter(command, isReusingCmd, ":PayLevel", DbType.UInt16, (UInt16)ticket.PayLevel);
            parameter = AddParameter(command, isReusingCmd, ":DurationUnitQty", DbType.Decimal, ticket.DurationUnitQty);
            // Each decimal parameter gets precision 39 and scale 19. These are set right after the
            // matching AddParameter, because parameter is reassigned on the next call.
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":BillType", DbType.UInt16, (UInt16)ticket.BillType);
            parameter = AddParameter(command, isReusingCmd, ":BillRateUnitPrice", DbType.Decimal, ticket.BillRateUnitPrice);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":BillStatus", DbType.UInt16, (UInt16)ticket.BillStatus);
            parameter = AddParameter(command, isReusingCmd, ":BillAmount", DbType.Decimal, ticket.BillAmount);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":CharMemo", DbType.String, ticket.CharMemo);
            parameter = AddParameter(command, isReusingCmd, ":EmpReimbursable", DbType.Byte, ticket.EmpReimbursable);
            parameter = AddParameter(command, isReusingCmd, ":AlreadyUsedInPayroll", DbType.Byte, ticket.AlreadyUsedInPayroll);
            parameter = AddParameter(command, isReusingCmd, ":AlreadyUsedInSales", DbType.Int32, (int)ticket.AlreadyUsedInSales);
            parameter = AddParameter(command, isReusingCmd, ":InternalMemo", DbType.String, ticket.InternalMemo);
            // A new row starts one above the DHO's revision, so a fresh DHO at 0 is stored as 1.
            // This keeps insert and update advancing the counter the same way.
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, ticket.MyRevision.RevisionNumber + 1U);
        }
    
    
        /// <summary>
        /// Update the Ticket parameters from a Ticket.
        /// </summary>
        /// <param name="groupNumber">The record's group of properties which are being updated</param>
        /// <param name="baseDHO">DHO with the data to be used to add parameters</param>
        /// <param name="command">Database command to be updated with the parameters</param>
        /// <param name="dbOperation">The operation's database context</param>
        /// <param name="isReusingCmd">are we reusing the command without reverification</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            TicketDHO ticket = (TicketDHO)baseDHO;
            
            switch (groupNumber)
            {
                case (int)DHOGroup.Group1 :
                    
                    parameter = AddParameter(command, isReusingCmd, ":TicketNumber", DbType.String, ticket.TicketNumber);
                    parameter = AddParameter(command, isReusingCmd, ":Period", DbType.UInt16, (UInt16)ticket.Period);
                    parameter = AddParameter(command, isReusingCmd, ":TicketType", DbType.UInt16, (UInt16)ticket.Tickettype);
                    parameter = AddParameter(command, isReusingCmd, ":TicketDate", DbType.Date, ticket.TicketDate);
                    parameter = AddParameter(command, isReusingCmd, ":EmpVendSel", DbType.UInt16, (UInt16)ticket.EmpVendSel);
                    parameter = AddParameter(command, isReusingCmd, ":EmpVendRecordNumber", DbType.Int32, ticket.EmpVendRecordNumber);
                    parameter = AddParameter(command, isReusingCmd, ":ActLineItemIdent", DbType.Int32, (Int32)ticket.ActLineItemIdent);
                    parameter = AddParameter(command, isReusingCmd, ":CustJobAdmSel", DbType.UInt16, (UInt16)ticket.CustJobAdmSel);
                    parameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, ticket.CustomerRecordNumber);
                    parameter = AddParameter(command, isReusingCmd, ":ProjectRecordNumber", DbType.Int32, (Int32)ticket.JobPhaseCostCode.JobNumber);
                    parameter = AddParameter(command, isReusingCmd, ":PhaseRecordNumber", DbType.Int32, (Int32)ticket.JobPhaseCostCode.PhaseNumber);
                    parameter = AddParameter(command, isReusingCmd, ":CostRecordNumber", DbType.Int32, (Int32)ticket.JobPhaseCostCode.CostCodeNumber);
                    parameter = AddGuidParameter(command, isReusingCmd, ":GUID", ticket.Guid);
                    parameter = AddParameter(command, isReusingCmd, ":PayLevel", DbType.UInt16, (UInt16)ticket.PayLevel);
                    parameter = AddParameter(command, isReusingCmd, ":DurationUnitQty", DbType.Decimal, ticket.DurationUnitQty);
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    parameter = AddParameter(command, isReusingCmd, ":BillType", DbType.UInt16, (UInt16)ticket.BillType);
                    parameter = AddParameter(command, isReusingCmd, ":BillRateUnitPrice", DbType.Decimal, ticket.BillRateUnitPrice);
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    parameter = AddParameter(command, isReusingCmd, ":BillStatus", DbType.UInt16, (UInt16)ticket.BillStatus);
                    parameter = AddParameter(command, isReusingCmd, ":BillAmount", DbType.Decimal, ticket.BillAmount);
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    parameter = AddParameter(command, isReusingCmd, ":CharMemo", DbType.String, ticket.CharMemo);
                    parameter = AddParameter(command, isReusingCmd, ":EmpReimbursable", DbType.Byte, ticket.EmpReimbursable);
                    parameter = AddParameter(command, isReusingCmd, ":AlreadyUsedInPayroll", DbType.Byte, ticket.AlreadyUsedInPayroll);
                    parameter = AddParameter(command, isReusingCmd, ":AlreadyUsedInSales", DbType.Int32, (int)ticket.AlreadyUsedInSales);
                    parameter = AddParameter(command, isReusingCmd, ":InternalMemo", DbType.String, ticket.InternalMemo);
                    // This binds the revision as read, and the SET clause adds one in SQL ("?+1").
                    // A stored 7 with RevisionNumber 7 is written back as 8. Passing
                    // RevisionNumber + 1 here would skip a value.
                    parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, ticket.MyRevision.RevisionNumber);
                    
                    break;
                default:
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }
       
    
        /// <summary>
        /// Update the Ticket parameters for update Where from a Ticket.
        /// </summary>
        /// <param name="groupNumber">The record's group of properties which are being updated</param>
        /// <param name="baseDHO">DHO with the data to be used to add parameters</param>
        /// <param name="command">Database command to be updated with the parameters</param>
        /// <param name="dbOperation">The operation's database context</param>
        /// <param name="isReusingCmd">are we reusing the command without reverification</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            TicketDHO ticket = (TicketDHO)baseDHO;
            
            parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", ticket.Guid);
            // The WHERE value is the revision the caller last read. A row another writer has
            // already bumped no longer matches, so the update touches zero rows, and that is how a
            // concurrent edit is caught.
            uint LastUpdateCounter = ticket.MyRevision.RevisionNumber;
            // Any group numbered above Group1 expects the counter to be one higher than the DHO's
            // revision. An earlier group in the same save would already have raised it by one.
            // Group1 itself compares against the revision as read.
            if(DHOGroup.Group1 < (DHOGroup)groupNumber)
            {
                LastUpdateCounter++;
            }
            parameter = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, LastUpdateCounter);
        }
    
    
        /// <summary>
        /// Returns the SQL update column names for a particular DHOGroup.
        /// </summary>
        /// <returns>SQL update column name string</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
            if (null != updateColumns && updateColumns.Length > 0)
            {
                updateColumns += ", ";
            }
    
            switch (groupNumber)
            {
                case (int)DHOGroup.Group1 : 
                    // The placeholders are positional. Their order must match the order of
                    // AddParameter calls in AddUpdateCommandParametersForDHO, and after them the
                    // WHERE parameters: GUID, then LastUpdateCounter. Reordering either list
                    // silently binds values to the wrong columns.
                    updateColumns += @"""TicketNumber"" = ?, ""Period"" = ?, ""TicketType"" = ?, ""TicketDate"" = ?, ";
                    updateColumns += @"""EmpVendSel"" = ?, ""EmpVendRecordNumber"" = ?, ""ActLineItemIdent"" = ?, ""CustJobAdmSel"" = ?, ";
                    updateColumns += @"""CustomerRecordNumber"" = ?, ""ProjectRecordNumber"" = ?, ""PhaseRecordNumber"" = ?, ""CostRecordNumber"" = ?, ";
                    updateColumns += @"""GUID"" = ?, ""PayLevel"" = ?, ""DurationUnitQty"" = ?, ""BillType"" = ?, ""BillRateUnitPrice"" = ?, ";
                    updateColumns += @"""BillStatus"" = ?, ""BillAmount"" = ?, ""CharMemo"" = ?, ""EmpReimbursable"" = ?, ";
                    // The "?+1" makes the database do the increment, so the counter always moves
                    // forward by exactly one on each successful Group1 update. The parameter bound
                    // last in AddUpdateCommandParametersForDHO fills this placeholder.
                    updateColumns += @"""AlreadyUsedInPayroll"" = ?, ""AlreadyUsedInSales"" = ?, ""InternalMemo"" = ?, ""LastUpdateCounter"" = ?+1";
                    break;
                default:
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
            return updateColumns;
        }
    
    
        /// <summary>
        /// Get the WHERE clause used by the SQL Update statement
        /// </summary>
        /// <returns>SQL WHERE clause string</returns>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();
            // GUID plus LastUpdateCounter must stay in this order to match the ":WhGUID",
            // ":WhLastUpdateCounter" parameters. Matching on GUID alone would let a stale copy
            // overwrite newer data.
            string wClause = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";
            if (null == whereClause || whereClause.Length == 0)
            {
                whereClause = wClause;
            }
            else
            {
                //enclose the passed in where clause in ()
                whereClause = String.Format("({0}) AND ({1})", whereClause, wClause);
            }
            return whereClause;
        }
    
        /// <summary>
        /// Checks if Ticket Exists.
        /// </summary>
        /// <param name="key">KeyInfo which indentifies the Ticket to be retrieved</param>
        /// <returns>True if Ticket exists</returns>
        public bool DoesTicketExist(KeyInfoBase key)
        {
            // Opens its own operation context, passing true, and disposes it after the single
            // count query.
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                return DoesTicketExist(key, dbOperation);
            }
        }
    
    
        /// <summary>
        /// Checks if Ticket Exists.
        /// </summary>
        /// <param name="key">KeyInfo which indentifies the Ticket to be retrieved</param>
        /// <param name="dbOperation">The operation's database context</param>
        /// <returns>True if Ticket exists</returns>
        public bool DoesTicketExist(KeyInfoBase key, DbOperationContext dbOperation)
        {
            System.Text.StringBuilder selectCountWhereStatement = new System.Text.StringBuilder(60);
            // The count statement comes from a shared format string with the table name filled in.
            // The key conditions are appended after it.
            string formatStatement = EntityDLO.SqlStringManager.GetString("SelectCountWhere");
            selectCountWhereStatement.AppendFormat(formatStatement, TableName);
            long entityCount = 0;
    
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                String[] columnNames = LookupKeyColumnNames(key);
                // If no key columns are found or no parameters can be created, no query runs, and
                // the method reports that the ticket does not exist.
                if (null != columnNames)
                {
                    IDbDataParameter[] parameters = null;
                    if (CreateDbParametersForKey(key, out parameters))
                    {
                        bool first = true;
                        for (int i = 0; i < columnNames.Length; ++i)
                        {
                            if (first == false )
                            {
                                // The conjunction is written before every condition except the
                                // first. This gives "A=? AND B=?" with no leading AND.
                                selectCountWhereStatement.AppendFormat(" {0} ", EntityDLO.SqlStringManager.GetString("And"));
                            }
                            else
                            {
                                first= false;
                            }
                            // Parameters are named P0, P1, … by position, so parameters[i] must
                            // correspond to columnNames[i].
                            String parameterName = DbManager.Instance.FormatParameter("P" + i);
                            selectCountWhereStatement.AppendFormat("{0}={1}", DbManager.Instance.FormatIdentifier(columnNames[i]), parameterName);
                            parameters[i].ParameterName = parameterName;
                            command.Parameters.Add(parameters[i]);
                        }
                        command.CommandText = selectCountWhereStatement.ToString();
                        command.CommandType = CommandType.Text;
                        // Convert.ToInt64 accepts whatever numeric type the provider returns for
                        // COUNT.
                        entityCount = Convert.ToInt64(command.ExecuteScalar());
                    }
                }
            }
            // Any count of at least one means the ticket exists. Duplicate ticket numbers still
            // return true.
            return (entityCount >= 1);
        }
    }
}
