/*
 * Maps job records between the Jobs table and JobDHO objects, and runs job-level phase, revenue,
 * proposal and balance queries against the journal tables. The MaintenanceDLO base class drives
 * reads, inserts and updates by calling the overrides here for column lists, positional "?"
 * parameters and reader mapping. Because of that, the select list and FillDHOFromReader must stay
 * in the same order, and so must each update column list and its parameter calls. Updates match a
 * row only by JobGUID together with LastUpdateCounter, and both insert and update store the
 * counter one above the loaded revision. Deleting children turns parent keys into job record
 * numbers and hands them to JobEstDLO. One shared instance is reached through Instance, and the
 * query methods keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Reads and writes job records and provides job revenue and balance queries
    /// </summary>
    public class JobDLO : MaintenanceDLO
    {
        /// <summary>
        /// Sums the sign-flipped Amount of posted journal rows for one job, dated on or before the
        /// first parameter. A row counts if it matches any of three branches: the income-account
        /// branch for journal 0, normal rows in the sales journal or in non-beginning-balance cash
        /// receipts, or beginning-balance cash receipts. For example, a counted row with Amount
        /// -250 adds 250. The NOT IN filter sits in WHERE rather than in the LEFT JOIN, so a row
        /// with no Chart match has a NULL AccountType and drops out. The first "?" is the date and
        /// the second is the job record number.
        /// </summary>
        private const string SQLTotalActualRevenue = "\r\n            SELECT \r\n            IFNULL(SUM( \r\n             CASE  \r\n             WHEN ( \r\n              (Journal = 0) AND \r\n              ( IFNULL(CHT.AccountType,0) = 21) ) OR /* General(0), Income(21) */  \r\n              (  \r\n               (RowType = 0) /* JrnlRowType_Normal(0) */  AND \r\n               ( \r\n                (Journal = 3) OR  /* Sales(3) */ \r\n                ( \r\n                 (JROW.Journal = 1) AND \r\n                 (HDR.IsBegBal != 1)\r\n                ) /* CashReceipts (1) */ \r\n               ) \r\n              ) OR \r\n              ( \r\n               (JROW.Journal = 1) AND \r\n               (HDR.IsBegBal = 1)\r\n              ) /* CashReceipts (1) */ \r\n             THEN -IFNULL(Amount,0) \r\n             ELSE  0 \r\n             END\r\n            ), 0) AS TotalActualRevenue  \r\n            FROM Jobs JOB INNER JOIN \r\n            JrnlRow JROW \r\n            ON JOB.JobRecordNumber = JROW.JobRecordNumber AND \r\n            JROW.RowDate <= ? INNER JOIN \r\n            JrnlHdr HDR ON \r\n            HDR.PostOrder = JROW.PostOrder AND \r\n            HDR.TrxIsPosted = 1  LEFT JOIN \r\n            Chart CHT \r\n            ON CHT.GLAcntNumber = JROW.GLAcntNumber \r\n            WHERE JOB.JobRecordNumber = ? AND CHT.AccountType NOT IN (3, 11) /* retainage acnts*/ \r\n            GROUP BY JOB.JobRecordNumber";

        /// <summary>
        /// Sums -Amount over every journal row of the job whose header has JournalEx 20 and
        /// ProposalAccepted 1; there is no date limit. With no IFNULL, the SUM is NULL when all
        /// amounts are NULL, and the caller treats that as zero.
        /// </summary>
        private const string SQLTotalEstimatedRevenue = "\r\n            SELECT SUM(-JROW.Amount)\r\n            FROM Jobs JOB INNER JOIN \r\n            JrnlRow JROW \r\n            ON JOB.JobRecordNumber = JROW.JobRecordNumber INNER JOIN \r\n            JrnlHdr HDR ON \r\n            ( HDR.PostOrder = JROW.PostOrder ) AND \r\n            ( (HDR.JournalEx = 20) AND \r\n                (HDR.ProposalAccepted = 1) )\r\n            WHERE JOB.JobRecordNumber = ?\r\n            GROUP BY JOB.JobRecordNumber";

        /// <summary>
        /// Counts headers with JournalEx 20 that have at least one row for the job (first "?") and
        /// whose POSOisClosed equals the second "?". The query ends without a trailing clause, so
        /// SQLAppendAccepted can be concatenated directly after it.
        /// </summary>
        private const string SQLProposalVerification = "\r\nSELECT  COUNT(*)\r\nFROM jrnlhdr\r\nWHERE PostOrder IN\r\n  (SELECT postorder FROM jrnlrow WHERE jobrecordnumber=?) AND\r\n  JournalEx = 20 AND\r\n  POSOisClosed=?";

        /// <summary>
        /// Starts with a space and an AND so it can be appended to SQLProposalVerification as an
        /// extra condition.
        /// </summary>
        private const string SQLAppendAccepted = " AND ProposalAccepted=1";

        /// <summary>
        /// Sums non-beginning-balance headers from modules 'P' and 'R' dated on or before the first
        /// "?". Headers with JournalEx 8, 9 or 10 add MainAmount - AmountPaid, so 1000 and 400 give
        /// 600; other headers add TotalInvoicePaid. The IN subquery on JrnlRow counts each header
        /// once, even when several of its rows carry the job.
        /// </summary>
        private const string SQLCurrentBalanceJrnlHdr = "SELECT IFNULL(SUM (CASE WHEN JournalEx IN (8, 9, 10) THEN MainAmount - AmountPaid ELSE TotalInvoicePaid END ), 0) FROM JrnlHdr WHERE IsBegBal = 0 AND TransactionDate<=? AND Module IN ('P','R') AND PostOrder IN \r\n            (SELECT PostOrder FROM JrnlRow WHERE JobRecordNumber=?)";

        /// <summary>
        /// Adds the beginning-balance part of the balance: for rows of beginning-balance headers
        /// dated on or before the first "?" and belonging to the job in the second "?", journal 1
        /// rows add Amount and all others subtract it. IFNULL makes an empty match return 0 instead
        /// of NULL.
        /// </summary>
        private const string SQLCurrentBalanceJrnlRow = "SELECT IFNULL(SUM (CASE WHEN JrnlKey_Journal = 1 THEN Amount ELSE -Amount END), 0)  \r\n              FROM JrnlRow, JrnlHdr \r\n              WHERE JrnlRow.PostOrder = JrnlHdr.PostOrder AND JrnlHdr.IsBegBal = 1 AND JrnlRow.RowDate <=? AND JrnlRow.JobRecordNumber=?";

        /// <summary>
        /// Longest JobID accepted by ValidateKeyLengths; it equals the Size given to the ID
        /// parameter in AppendValueParameter, so a 21-character ID fails and a 20-character one
        /// passes.
        /// </summary>
        private const uint LENGTH_JOB_ID = 20u;

        /// <summary>
        /// Holds the lazily created shared instance. It is volatile so a thread that reads it
        /// outside the lock sees the fully constructed object once it is set.
        /// </summary>
        private static volatile JobDLO s_DLO;

        /// <summary>
        /// Lock object used only while creating s_DLO, so two threads cannot both construct the
        /// instance.
        /// </summary>
        private static object s_syncRoot = new object();

        /// <summary>
        /// Protected so outside callers go through Instance while subclasses can still construct
        /// the type.
        /// </summary>
        protected JobDLO()
        {
        }

        /// <summary>
        /// Returns the single shared instance
        /// </summary>
        public static JobDLO Instance
        {
            get
            {
                // The first null check skips the lock on every call after creation. The second
                // check inside the lock stops a thread that waited on the lock from replacing an
                // instance another thread has just built.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new JobDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        /// <summary>
        /// Also formatted by DbManager in DeleteChildrenOf, so any change here affects that SELECT
        /// as well as the base class's generated statements.
        /// </summary>
        public override string TableName
        {
            get { return "Jobs"; }
        }

        /// <summary>
        /// The same column is used in GetWhereClause, so updates locate a row by its GUID and not
        /// by JobRecordNumber.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get { return "JobGUID"; }
        }

        /// <summary>
        /// The revision column is compared in the WHERE clause and raised by one on every write.
        /// Together these let an update fail to match when another writer has already changed the
        /// row.
        /// </summary>
        public override string RevisionColumnNames
        {
            get { return "LastUpdateCounter"; }
        }

        /// <summary>
        /// The same column is the first part of the KeyInfo&lt;bool, string&gt; lookup key in
        /// LookupKeyColumnNames.
        /// </summary>
        protected override string InactiveColumnName
        {
            get { return "JobIsInactive"; }
        }

        /// <summary>
        /// Returns true if any journal row of the job references a phase
        /// </summary>
        public bool IsUsedWithPhase(DbOperationContext dbOperation, int jobRecordNumber)
        {
            // Stays false unless the query returns a non-zero phase number.
            bool isUsed = false;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                // TOP 1 stops at the first row that has a phase, so the method costs one row
                // whatever the size of the job's history.
                command.CommandText = "SELECT TOP 1 PhaseRecordNumber FROM JrnlRow WHERE JobRecordNumber=? AND PhaseRecordNumber!=0";
                IDbDataParameter parameter = command.CreateParameter();
                parameter.DbType = DbType.Int32;
                // The text uses a positional "?", so the value binds by its position and not by
                // this name.
                parameter.ParameterName = ":p0";
                parameter.Value = jobRecordNumber;
                command.Parameters.Add(parameter);
                // When no row has a phase, ExecuteScalar returns null, Convert.ToInt64 turns null
                // into 0, and the result is false.
                isUsed = Convert.ToInt64(command.ExecuteScalar()) > 0L;
            }
            return isUsed;
        }

        /// <summary>
        /// Returns the posted revenue of the job up to the given date
        /// </summary>
        public decimal GetTotalActualRevenue(DbOperationContext dbOperation, int jobRecordNumber, DateTime companyWorkingDate)
        {
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                // The constant's two placeholders are positional, so the date parameter must be
                // added before the job record number.
                command.CommandText = SQLTotalActualRevenue;
                IDbDataParameter parameter = command.CreateParameter();
                parameter.DbType = DbType.Date;
                parameter.ParameterName = ":p0";
                // The time of day is stripped, so rows dated later on the same day still meet the
                // RowDate <= condition.
                parameter.Value = companyWorkingDate.Date;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.DbType = DbType.Int32;
                parameter.ParameterName = ":p1";
                parameter.Value = jobRecordNumber;
                command.Parameters.Add(parameter);
                object result = command.ExecuteScalar();
                // A DBNull result gives zero. If the grouped query matches no row, ExecuteScalar
                // returns null, which Convert.ToDecimal also turns into zero.
                if (Convert.IsDBNull(result))
                {
                    return decimal.Zero;
                }
                // The SQL already flips the sign, so the result is positive when revenue rows hold
                // negative amounts.
                return Convert.ToDecimal(result);
            }
        }

        /// <summary>
        /// Returns the revenue of the job's accepted proposals
        /// </summary>
        public decimal GetTotalEstimatedRevenue(DbOperationContext dbOperation, int jobRecordNumber)
        {
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                // Only the job record number is bound, because the estimated revenue query has no
                // date limit.
                command.CommandText = SQLTotalEstimatedRevenue;
                IDbDataParameter parameter = command.CreateParameter();
                parameter.DbType = DbType.Int32;
                parameter.ParameterName = ":p0";
                parameter.Value = jobRecordNumber;
                command.Parameters.Add(parameter);
                object result = command.ExecuteScalar();
                // SUM over rows whose amounts are all NULL yields DBNull, which becomes zero here
                // rather than a conversion error.
                if (Convert.IsDBNull(result))
                {
                    return decimal.Zero;
                }
                return Convert.ToDecimal(result);
            }
        }

        /// <summary>
        /// Returns true if the job has open proposals, or closed accepted ones when not looking for open proposals
        /// </summary>
        public bool VerifyProposalsForValidation(DbOperationContext dbOperation, bool lookForOpenProposals, int jobID)
        {
            // Opens the connection itself, unlike GetBalanceAsOf, which requires the caller to
            // have opened it already.
            dbOperation.Open();
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                string sql = SQLProposalVerification;
                // When looking for closed proposals, only accepted ones are counted, so the
                // appended condition narrows the count.
                if (!lookForOpenProposals)
                {
                    sql += SQLAppendAccepted;
                }
                command.CommandText = sql;
                IDbDataParameter parameter = command.CreateParameter();
                parameter.DbType = DbType.Int32;
                parameter.ParameterName = ":p0";
                parameter.Value = jobID;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                // The closed flag is bound as a Boolean for the POSOisClosed placeholder, which
                // comes after the job placeholder.
                parameter.DbType = DbType.Boolean;
                parameter.ParameterName = ":p1";
                // True selects open proposals (POSOisClosed false, accepted or not); false selects
                // closed ones with ProposalAccepted 1.
                parameter.Value = !lookForOpenProposals;
                command.Parameters.Add(parameter);
                // Any non-zero count means at least one matching proposal exists, for example 2
                // gives true and 0 gives false.
                return Convert.ToInt64(command.ExecuteScalar()) != 0L;
            }
        }

        /// <summary>
        /// Returns the balance of the job as of the given date; the connection must already be open
        /// </summary>
        public virtual decimal GetBalanceAsOf(int jobRecordNumber, DateTime date, DbOperationContext dbOperation)
        {
            // Starts at zero so each of the two queries adds its part; an empty reader leaves that
            // part at zero.
            decimal balance = 0.0m;
            // The connection is not opened here. The check is logged and fails early, before any
            // command is built.
            if (!dbOperation.IsOpen)
            {
                Log.Error(LogFile.LogCategory.DataAccess, "Connection is not open");
                throw new InvalidOperationException("The connection must already be open");
            }

            // The balance is the sum of two queries: non-beginning-balance header totals first,
            // then beginning-balance row amounts.
            IDbCommand command = dbOperation.CreateCommand();
            command.CommandText = SQLCurrentBalanceJrnlHdr;
            command.CommandType = CommandType.Text;
            IDbDataParameter parameter = command.CreateParameter();
            parameter.DbType = DbType.Date;
            parameter.Value = date;
            // Names come from DbManager, but the SQL text uses positional "?" markers, so the date
            // must still be added before the job number.
            parameter.ParameterName = DbManager.Instance.FormatParameter("Date");
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.DbType = DbType.Int32;
            parameter.Value = jobRecordNumber;
            parameter.ParameterName = DbManager.Instance.FormatParameter("JobRecordNumber");
            command.Parameters.Add(parameter);
            // SingleResult and SingleRow tell the provider only one scalar row is expected, which
            // matches the aggregate with no GROUP BY.
            CommandBehavior behavior = CommandBehavior.SingleResult;
            behavior |= CommandBehavior.SingleRow;
            // The aggregate always returns exactly one row and IFNULL keeps it non-null, so
            // GetDecimal(0) does not meet DBNull.
            using (IDataReader reader = command.ExecuteReader(behavior))
            {
                while (reader.Read())
                {
                    balance = reader.GetDecimal(0);
                }
            }

            // A fresh command is needed because the first one already holds the header query and
            // its parameters.
            command = dbOperation.CreateCommand();
            command.CommandText = SQLCurrentBalanceJrnlRow;
            command.CommandType = CommandType.Text;
            parameter = command.CreateParameter();
            parameter.DbType = DbType.Date;
            parameter.Value = date;
            parameter.ParameterName = DbManager.Instance.FormatParameter("Date");
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.DbType = DbType.Int32;
            parameter.Value = jobRecordNumber;
            parameter.ParameterName = DbManager.Instance.FormatParameter("JobRecordNumber");
            command.Parameters.Add(parameter);
            behavior = CommandBehavior.SingleResult;
            behavior |= CommandBehavior.SingleRow;
            // Adds rather than assigns, so the result combines both parts; for example 600 from
            // headers plus -150 from beginning-balance rows gives 450.
            using (IDataReader reader = command.ExecuteReader(behavior))
            {
                while (reader.Read())
                {
                    balance += reader.GetDecimal(0);
                }
            }
            // The returned figure uses the date exactly as passed, time included, whereas
            // GetTotalActualRevenue strips the time.
            return balance;
        }

        /// <summary>
        /// Supplies the empty job object that the base class fills through FillDHOFromReader.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new JobDHO();
        }

        /// <summary>
        /// Translates a JobProperty to its Jobs column. Any value without a case, including values
        /// outside the listed set, returns null, so callers must handle a missing column.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            switch ((JobProperty)value)
            {
                case JobProperty.ActiveDates_From:
                    columnName = "StartDate";
                    break;
                case JobProperty.ActiveDates_To:
                    columnName = "EndDate";
                    break;
                case JobProperty.Address_Name:
                    // Address_Name is stored in the column named ProjectUnused1, and every mapping
                    // in this class uses that same column for the name.
                    columnName = "ProjectUnused1";
                    break;
                case JobProperty.Address_Address1:
                    columnName = "Address1";
                    break;
                case JobProperty.Address_Address2:
                    columnName = "Address2";
                    break;
                case JobProperty.Address_City:
                    columnName = "City";
                    break;
                case JobProperty.Address_State:
                    columnName = "State";
                    break;
                case JobProperty.Address_Zip:
                    columnName = "ZIP";
                    break;
                case JobProperty.Address_Country:
                    columnName = "Country";
                    break;
                case JobProperty.BillingMethod:
                    columnName = "BillingMethod";
                    break;
                case JobProperty.ChangeOrdersApplied:
                    columnName = "ChangeOrdersApplied";
                    break;
                case JobProperty.CustomerRecordNumber:
                    columnName = "CustomerRecordNumber";
                    break;
                case JobProperty.Description:
                    columnName = "JobDescription";
                    break;
                case JobProperty.Guid:
                    columnName = "JobGUID";
                    break;
                case JobProperty.HasPhases:
                    columnName = "HasPhases";
                    break;
                case JobProperty.ID:
                    columnName = "JobID";
                    break;
                case JobProperty.IsInactive:
                    columnName = "JobIsInactive";
                    break;
                case JobProperty.LaborBurdenPercent:
                    columnName = "LaborBurdenPercent";
                    break;
                case JobProperty.Note:
                    columnName = "Note";
                    break;
                case JobProperty.OriginalExpense:
                    columnName = "OriginalExpense";
                    break;
                case JobProperty.OriginalRevenue:
                    columnName = "OriginalRevenue";
                    break;
                case JobProperty.PercentComplete:
                    columnName = "PercentComplete";
                    break;
                case JobProperty.PONumber:
                    columnName = "PONumber";
                    break;
                case JobProperty.ProjectedEndDate:
                    columnName = "ProjectedEndDate";
                    break;
                case JobProperty.RecordNumber:
                    columnName = "JobRecordNumber";
                    break;
                case JobProperty.RetainagePercent:
                    columnName = "RetainagePercent";
                    break;
                case JobProperty.Revision:
                    columnName = "LastUpdateCounter";
                    break;
                case JobProperty.StatusGuid:
                    columnName = "StatusGuid";
                    break;
                case JobProperty.Supervisor:
                    columnName = "Supervisor";
                    break;
                case JobProperty.Type:
                    columnName = "JobType";
                    break;
            }
            // Null here means the property has no column mapping; no exception is thrown.
            return columnName;
        }

        /// <summary>
        /// Same mapping as ColumnNameFromEnum, keyed by the property's name as a string. The two
        /// switches must be kept in step when a column is added or renamed.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;
            switch (propertyName)
            {
                case "ActiveDates_From":
                    columnName = "StartDate";
                    break;
                case "ActiveDates_To":
                    columnName = "EndDate";
                    break;
                case "Address_Name":
                    columnName = "ProjectUnused1";
                    break;
                case "Address_Address1":
                    columnName = "Address1";
                    break;
                case "Address_Address2":
                    columnName = "Address2";
                    break;
                case "Address_City":
                    columnName = "City";
                    break;
                case "Address_State":
                    columnName = "State";
                    break;
                case "Address_Zip":
                    columnName = "ZIP";
                    break;
                case "Address_Country":
                    columnName = "Country";
                    break;
                case "BillingMethod":
                    columnName = "BillingMethod";
                    break;
                case "ChangeOrdersApplied":
                    columnName = "ChangeOrdersApplied";
                    break;
                case "CustomerRecordNumber":
                    columnName = "CustomerRecordNumber";
                    break;
                case "Description":
                    columnName = "JobDescription";
                    break;
                case "Guid":
                    columnName = "JobGUID";
                    break;
                case "HasPhases":
                    columnName = "HasPhases";
                    break;
                case "ID":
                    columnName = "JobID";
                    break;
                case "IsInactive":
                    columnName = "JobIsInactive";
                    break;
                case "LaborBurdenPercent":
                    columnName = "LaborBurdenPercent";
                    break;
                case "Note":
                    columnName = "Note";
                    break;
                case "OriginalExpense":
                    columnName = "OriginalExpense";
                    break;
                case "OriginalRevenue":
                    columnName = "OriginalRevenue";
                    break;
                case "PercentComplete":
                    columnName = "PercentComplete";
                    break;
                case "PONumber":
                    columnName = "PONumber";
                    break;
                case "ProjectedEndDate":
                    columnName = "ProjectedEndDate";
                    break;
                case "RecordNumber":
                    columnName = "JobRecordNumber";
                    break;
                case "RetainagePercent":
                    columnName = "RetainagePercent";
                    break;
                case "Revision":
                    columnName = "LastUpdateCounter";
                    break;
                case "StatusGuid":
                    columnName = "StatusGuid";
                    break;
                case "Supervisor":
                    columnName = "Supervisor";
                    break;
                case "Type":
                    columnName = "JobType";
                    break;
            }
            // An unknown or differently cased name falls through the exact-match switch and
            // returns null.
            return columnName;
        }

        /// <summary>
        /// Builds one typed parameter holding the job's current value for the property in
        /// sortOrder, for example so a query can compare against that value. The given name is
        /// applied and the parameter is added to the command before it is returned.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            JobDHO job = (JobDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();
            // The switch selects both the value and the database type; string cases also set a
            // Size limit for the column.
            switch ((JobProperty)sortOrder.Property)
            {
                case JobProperty.ActiveDates_From:
                    parameter.Value = job.ActiveDates.From;
                    parameter.DbType = DbType.Date;
                    break;
                case JobProperty.ActiveDates_To:
                    parameter.Value = job.ActiveDates.To;
                    parameter.DbType = DbType.Date;
                    break;
                case JobProperty.Address_Name:
                    parameter.Value = job.Address.Name;
                    parameter.DbType = DbType.String;
                    // String sizes here cap each value's length. For example a State of "CA" fits
                    // Size 2, and the JobID size of 20 equals LENGTH_JOB_ID.
                    parameter.Size = 39;
                    break;
                case JobProperty.Address_Address1:
                    parameter.Value = job.Address.Address1;
                    parameter.DbType = DbType.String;
                    parameter.Size = 50;
                    break;
                case JobProperty.Address_Address2:
                    parameter.Value = job.Address.Address2;
                    parameter.DbType = DbType.String;
                    parameter.Size = 50;
                    break;
                case JobProperty.Address_City:
                    parameter.Value = job.Address.City;
                    parameter.DbType = DbType.String;
                    parameter.Size = 20;
                    break;
                case JobProperty.Address_State:
                    parameter.Value = job.Address.State;
                    parameter.DbType = DbType.String;
                    parameter.Size = 2;
                    break;
                case JobProperty.Address_Zip:
                    parameter.Value = job.Address.Zip;
                    parameter.DbType = DbType.String;
                    parameter.Size = 12;
                    break;
                case JobProperty.Address_Country:
                    parameter.Value = job.Address.Country;
                    parameter.DbType = DbType.String;
                    parameter.Size = 15;
                    break;
                case JobProperty.BillingMethod:
                    parameter.Value = job.BillingMethod;
                    parameter.DbType = DbType.UInt32;
                    break;
                case JobProperty.ChangeOrdersApplied:
                    parameter.Value = job.ChangeOrdersApplied;
                    parameter.DbType = DbType.Byte;
                    break;
                case JobProperty.CustomerRecordNumber:
                    parameter.Value = job.CustomerRecordNumber;
                    parameter.DbType = DbType.UInt32;
                    break;
                case JobProperty.Description:
                    parameter.Value = job.Description;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case JobProperty.Guid:
                    parameter.Value = job.Guid.ToByteArray();
                    // The GUID is sent as its 16 bytes, matching its 16-byte storage.
                    parameter.DbType = DbType.Binary;
                    parameter.Size = 16;
                    break;
                case JobProperty.HasPhases:
                    parameter.Value = job.HasPhases;
                    parameter.DbType = DbType.Byte;
                    break;
                case JobProperty.ID:
                    parameter.Value = job.ID;
                    parameter.DbType = DbType.String;
                    // Same limit as LENGTH_JOB_ID, so an ID that passes key validation also fits
                    // this parameter.
                    parameter.Size = 20;
                    break;
                case JobProperty.IsInactive:
                    parameter.Value = job.IsInactive;
                    parameter.DbType = DbType.Byte;
                    break;
                case JobProperty.LaborBurdenPercent:
                    parameter.Value = job.LaborBurdenPercent;
                    parameter.DbType = DbType.Decimal;
                    // Precision 39 with scale 19 is used for every decimal column in this class,
                    // in both this method and the insert and update parameters.
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case JobProperty.Note:
                    parameter.Value = job.Note;
                    parameter.DbType = DbType.String;
                    parameter.Size = 2000;
                    break;
                case JobProperty.OriginalExpense:
                    parameter.Value = job.OriginalExpense;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case JobProperty.OriginalRevenue:
                    parameter.Value = job.OriginalRevenue;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case JobProperty.PercentComplete:
                    parameter.Value = job.PercentComplete;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case JobProperty.PONumber:
                    parameter.Value = job.PONumber;
                    parameter.DbType = DbType.String;
                    parameter.Size = 20;
                    break;
                case JobProperty.ProjectedEndDate:
                    parameter.Value = job.ProjectedEndDate;
                    parameter.DbType = DbType.Date;
                    break;
                case JobProperty.RecordNumber:
                    parameter.Value = job.RecordNumber;
                    parameter.DbType = DbType.Int32;
                    break;
                case JobProperty.RetainagePercent:
                    parameter.Value = job.RetainagePercent;
                    parameter.DbType = DbType.Decimal;
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                    break;
                case JobProperty.Revision:
                    parameter.Value = job.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case JobProperty.Supervisor:
                    parameter.Value = job.Supervisor;
                    parameter.DbType = DbType.String;
                    parameter.Size = 30;
                    break;
                case JobProperty.Type:
                    parameter.Value = job.Type;
                    parameter.DbType = DbType.String;
                    parameter.Size = 8;
                    break;
                // Any property without a case here throws, even if ColumnNameFromEnum maps it to a
                // column.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }
            // The name is set after the switch so every case shares it. Adding the parameter here
            // means callers need not add it again.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Returns the key columns in the same order as the key's values, because
        /// ValidateKeyLengths and GetKeyFromReader read them by index. The type tests run in order:
        /// the two-part inactive/ID key first, then record number, GUID and ID alone.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columnNames = null;
            // A two-part key lists JobIsInactive before JobID, so value 0 is the flag and value 1
            // is the ID.
            if (key is KeyInfo<bool, string>)
            {
                columnNames = new string[] { "JobIsInactive", "JobID" };
            }
            else if (key is KeyInfo<int>)
            {
                columnNames = new string[] { "JobRecordNumber" };
            }
            else if (key is KeyInfo<Guid>)
            {
                columnNames = new string[] { "JobGUID" };
            }
            else if (key is KeyInfo<string>)
            {
                columnNames = new string[] { "JobID" };
            }
            else
            {
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for Job");
                // An unsupported key type is logged before the exception, so ValidateKeyLengths
                // also fails for it, because it calls this method first.
                throw new ArgumentException("Unknown key type", "key");
            }
            return columnNames;
        }

        /// <summary>
        /// Walks the key columns by index and checks only JobID values. For example a
        /// KeyInfo&lt;bool, string&gt; with ID "J-100" passes, because index 1 has length 5, which
        /// is at most 20.
        /// </summary>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool isValid = true;
            string[] columnNames = LookupKeyColumnNames(key);
            for (int index = 0; index < columnNames.Length; index++)
            {
                string columnName = columnNames[index];
                if (columnName == "JobID")
                {
                    // KeyValue(index) follows the column order from LookupKeyColumnNames, so the
                    // JobID value is read at the same position as its column name.
                    isValid = (key.KeyValue(index) as string).Length <= LENGTH_JOB_ID;
                }
                // Stops at the first column that fails, so isValid stays false once any ID is too
                // long.
                if (!isValid)
                {
                    break;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Only the two-part key needs custom reading; record number, GUID and ID keys are left to
        /// the base class.
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;
            if (keyInfoType is KeyInfo<bool, string>)
            {
                // Columns are read at 0 then 1, matching the JobIsInactive, JobID order in
                // LookupKeyColumnNames, and the flag is stored as a byte.
                bool isInactive = GetBooleanByte(reader, 0);
                string id = GetString(reader, 1);
                key = new KeyInfo<bool, string>(isInactive, id);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }
            return key;
        }

        /// <summary>
        /// Runs the base step first, then copies the database-assigned record number back into a
        /// newly added job after its insert.
        /// </summary>
        protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
            // Other operations return after the base call. DeleteChildrenOf passes a null DHO with
            // Select, and that null is never cast here.
            if (operation == EntityDLO.DbOperationType.Insert)
            {
                JobDHO job = (JobDHO)dho;
                // Only group 0 is inserted with the output parameter, and only jobs still flagged
                // as added need their record number filled in.
                if (groupNumber == 0 && job.IsAdded)
                {
                    // Index 0 is where AddInsertCommandParametersForDHO puts the output
                    // :JobRecordNumber parameter when the base call adds none before it, so
                    // reordering those calls would read a different value.
                    IDbDataParameter recordNumberParameter = command.Parameters[0] as IDbDataParameter;
                    if (recordNumberParameter != null)
                    {
                        job.RecordNumber = Convert.ToInt32(recordNumberParameter.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the job columns in exactly the order SelectFieldsForGroup lists them.
        /// currentColumn continues from where the base class stopped and ends 35 columns further
        /// on.
        /// </summary>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class consumes its own columns first and advances currentColumn, so the job
            // fields start at the next index.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            JobDHO job = (JobDHO)baseDHO;
            // Only group 0 exists for jobs; any other group number falls through to the exception
            // below.
            if (groupNumber == 0)
            {
                job.ActiveDates.From = GetNullableDateTime(record, currentColumn++);
                job.ActiveDates.To = GetNullableDateTime(record, currentColumn++);
                job.Address.Name = GetString(record, currentColumn++);
                job.Address.Address1 = GetString(record, currentColumn++);
                job.Address.Address2 = GetString(record, currentColumn++);
                job.Address.City = GetString(record, currentColumn++);
                job.Address.State = GetString(record, currentColumn++);
                job.Address.Zip = GetString(record, currentColumn++);
                job.Address.Country = GetString(record, currentColumn++);
                job.BillingMethod = (int)GetUInt32(record, currentColumn++);
                job.ChangeOrdersApplied = GetBooleanByte(record, currentColumn++);
                job.CustomerRecordNumber = (int)GetUInt32(record, currentColumn++);
                // The five custom fields are read in a row, matching CustomField0 through
                // CustomField4 in the select list.
                for (int index = 0; index < 5; index++)
                {
                    job.CustomFields[index] = GetString(record, currentColumn++);
                }
                job.Description = GetString(record, currentColumn++);
                job.Guid = GetGuid(record, currentColumn++);
                job.HasPhases = GetBooleanByte(record, currentColumn++);
                job.ID = GetString(record, currentColumn++);
                job.IsInactive = GetBooleanByte(record, currentColumn++);
                job.LaborBurdenPercent = GetDecimal(record, currentColumn++);
                job.Note = GetString(record, currentColumn++);
                job.OriginalExpense = GetDecimal(record, currentColumn++);
                job.OriginalRevenue = GetDecimal(record, currentColumn++);
                job.PercentComplete = GetDecimal(record, currentColumn++);
                job.PONumber = GetString(record, currentColumn++);
                job.ProjectedEndDate = GetNullableDateTime(record, currentColumn++);
                job.RecordNumber = GetInt32(record, currentColumn++);
                job.RetainagePercent = GetDecimal(record, currentColumn++);
                // The stored counter becomes the loaded revision, which the insert and update
                // parameters later raise or compare against.
                job.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                job.StatusGuid = GetGuid(record, currentColumn++);
                job.Supervisor = GetString(record, currentColumn++);
                job.Type = GetString(record, currentColumn++);
                // Marks the freshly read job as unmodified, so values set by the reads above do
                // not count as pending changes.
                job.IsUnchanged = true;
                return;
            }
            // Any group other than 0 is rejected with the group number and the runtime type name
            // in the message.
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }

        /// <summary>
        /// Appends the job column list to whatever the base class selects. For example, a base list
        /// "A" becomes "A, \"StartDate\", ...", while an empty or null base list gets no leading
        /// comma.
        /// </summary>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string fields = base.SelectFieldsForGroup(groupNumber);
            // A separator is needed only when the base class returned columns, otherwise the list
            // would start with a comma.
            if (fields != null && fields.Length != 0)
            {
                fields += ", ";
            }
            if (groupNumber == 0)
            {
                // The order here defines the reader indexes used by FillDHOFromReader; moving a
                // column means moving its read as well.
                fields += "\"StartDate\", \"EndDate\", \"ProjectUnused1\", \"Address1\", \"Address2\", \"City\", \"State\", \"ZIP\", \"Country\", \"BillingMethod\", \"ChangeOrdersApplied\", \"CustomerRecordNumber\", \"CustomField0\", \"CustomField1\", \"CustomField2\", \"CustomField3\", \"CustomField4\", \"JobDescription\", \"JobGUID\", \"HasPhases\", \"JobID\", \"JobIsInactive\", \"LaborBurdenPercent\", \"Note\", \"OriginalExpense\", \"OriginalRevenue\", \"PercentComplete\", \"PONumber\", \"ProjectedEndDate\", \"JobRecordNumber\", \"RetainagePercent\", \"LastUpdateCounter\", \"StatusGuid\", \"Supervisor\", \"JobType\"";
            }
            else
            {
                // Only group 0 has a column list, in step with FillDHOFromReader and the update
                // methods.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return fields;
        }

        /// <summary>
        /// Adds the insert parameters by name and type after the base class's own. The record
        /// number is added first as an output so the database can assign it.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            JobDHO job = (JobDHO)baseDHO;
            // Starts at 0 only as a placeholder; the real value comes back through this output
            // parameter and is copied into the job by PostExecuteCommand.
            parameter = AddParameter(command, isReusingCmd, ":JobRecordNumber", DbType.UInt32, 0);
            // Without the Output direction, the assigned record number could not be read back
            // after the insert.
            parameter.Direction = ParameterDirection.Output;
            parameter = AddParameter(command, isReusingCmd, ":JobID", DbType.String, job.ID);
            parameter = AddParameter(command, isReusingCmd, ":JobDescription", DbType.String, job.Description);
            parameter = AddParameter(command, isReusingCmd, ":StartDate", DbType.Date, job.ActiveDates.From);
            parameter = AddParameter(command, isReusingCmd, ":EndDate", DbType.Date, job.ActiveDates.To);
            parameter = AddParameter(command, isReusingCmd, ":ProjectedEndDate", DbType.Date, job.ProjectedEndDate);
            parameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.UInt32, (uint)job.CustomerRecordNumber);
            parameter = AddParameter(command, isReusingCmd, ":Note", DbType.String, job.Note);
            parameter = AddParameter(command, isReusingCmd, ":JobIsInactive", DbType.Byte, job.IsInactive);
            parameter = AddParameter(command, isReusingCmd, ":JobType", DbType.String, job.Type);
            parameter = AddParameter(command, isReusingCmd, ":Supervisor", DbType.String, job.Supervisor);
            parameter = AddParameter(command, isReusingCmd, ":PercentComplete", DbType.Decimal, job.PercentComplete);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":HasPhases", DbType.Byte, job.HasPhases);
            parameter = AddParameter(command, isReusingCmd, ":PONumber", DbType.String, job.PONumber);
            // Runs for indexes 0 through 4 inclusive, five fields, the same count
            // FillDHOFromReader reads.
            for (int index = 0; index <= 4; index++)
            {
                parameter = AddParameter(command, isReusingCmd, string.Format(":CustomField{0}", index), DbType.String, job.CustomFields[index]);
            }
            parameter = AddGuidParameter(command, isReusingCmd, ":JobGUID", job.Guid);
            parameter = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, job.RetainagePercent);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":ProjectUnused1", DbType.String, job.Address.Name);
            parameter = AddParameter(command, isReusingCmd, ":Address1", DbType.String, job.Address.Address1);
            parameter = AddParameter(command, isReusingCmd, ":Address2", DbType.String, job.Address.Address2);
            parameter = AddParameter(command, isReusingCmd, ":City", DbType.String, job.Address.City);
            parameter = AddParameter(command, isReusingCmd, ":State", DbType.String, job.Address.State);
            parameter = AddParameter(command, isReusingCmd, ":ZIP", DbType.String, job.Address.Zip);
            parameter = AddParameter(command, isReusingCmd, ":Country", DbType.String, job.Address.Country);
            parameter = AddParameter(command, isReusingCmd, ":BillingMethod", DbType.UInt32, (uint)job.BillingMethod);
            parameter = AddParameter(command, isReusingCmd, ":LaborBurdenPercent", DbType.Decimal, job.LaborBurdenPercent);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = AddGuidParameter(command, isReusingCmd, ":StatusGuid", job.StatusGuid);
            parameter = AddParameter(command, isReusingCmd, ":ChangeOrdersApplied", DbType.Byte, job.ChangeOrdersApplied);
            parameter = AddParameter(command, isReusingCmd, ":OriginalRevenue", DbType.Decimal, job.OriginalRevenue);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = AddParameter(command, isReusingCmd, ":OriginalExpense", DbType.Decimal, job.OriginalExpense);
            parameter.Precision = 39;
            parameter.Scale = 19;
            // A new row is stored one above the job's current revision, for example 0 becomes 1.
            // This is the same result an update gets from "?+1".
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, job.MyRevision.RevisionNumber + 1u);
        }

        /// <summary>
        /// Adds the group 0 update values in exactly the order of the "?" markers in
        /// GetUpdateColumnsForGroup, because the markers bind by position.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters come first, matching the base columns that GetUpdateColumnsForGroup
            // places before the job columns.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            JobDHO job = (JobDHO)baseDHO;
            if (groupNumber == 0)
            {
                parameter = AddParameter(command, isReusingCmd, ":JobID", DbType.String, job.ID);
                parameter = AddParameter(command, isReusingCmd, ":JobDescription", DbType.String, job.Description);
                parameter = AddParameter(command, isReusingCmd, ":StartDate", DbType.Date, job.ActiveDates.From);
                parameter = AddParameter(command, isReusingCmd, ":EndDate", DbType.Date, job.ActiveDates.To);
                parameter = AddParameter(command, isReusingCmd, ":ProjectedEndDate", DbType.Date, job.ProjectedEndDate);
                parameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.UInt32, (uint)job.CustomerRecordNumber);
                parameter = AddParameter(command, isReusingCmd, ":Note", DbType.String, job.Note);
                parameter = AddParameter(command, isReusingCmd, ":JobIsInactive", DbType.Byte, job.IsInactive);
                parameter = AddParameter(command, isReusingCmd, ":JobType", DbType.String, job.Type);
                parameter = AddParameter(command, isReusingCmd, ":Supervisor", DbType.String, job.Supervisor);
                parameter = AddParameter(command, isReusingCmd, ":PercentComplete", DbType.Decimal, job.PercentComplete);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = AddParameter(command, isReusingCmd, ":HasPhases", DbType.Byte, job.HasPhases);
                parameter = AddParameter(command, isReusingCmd, ":PONumber", DbType.String, job.PONumber);
                for (int index = 0; index <= 4; index++)
                {
                    parameter = AddParameter(command, isReusingCmd, string.Format(":CustomField{0}", index), DbType.String, job.CustomFields[index]);
                }
                parameter = AddGuidParameter(command, isReusingCmd, ":JobGUID", job.Guid);
                parameter = AddParameter(command, isReusingCmd, ":RetainagePercent", DbType.Decimal, job.RetainagePercent);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = AddParameter(command, isReusingCmd, ":ProjectUnused1", DbType.String, job.Address.Name);
                parameter = AddParameter(command, isReusingCmd, ":Address1", DbType.String, job.Address.Address1);
                parameter = AddParameter(command, isReusingCmd, ":Address2", DbType.String, job.Address.Address2);
                parameter = AddParameter(command, isReusingCmd, ":City", DbType.String, job.Address.City);
                parameter = AddParameter(command, isReusingCmd, ":State", DbType.String, job.Address.State);
                parameter = AddParameter(command, isReusingCmd, ":ZIP", DbType.String, job.Address.Zip);
                parameter = AddParameter(command, isReusingCmd, ":Country", DbType.String, job.Address.Country);
                parameter = AddParameter(command, isReusingCmd, ":BillingMethod", DbType.UInt32, (uint)job.BillingMethod);
                parameter = AddParameter(command, isReusingCmd, ":LaborBurdenPercent", DbType.Decimal, job.LaborBurdenPercent);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = AddGuidParameter(command, isReusingCmd, ":StatusGuid", job.StatusGuid);
                parameter = AddParameter(command, isReusingCmd, ":ChangeOrdersApplied", DbType.Byte, job.ChangeOrdersApplied);
                parameter = AddParameter(command, isReusingCmd, ":OriginalRevenue", DbType.Decimal, job.OriginalRevenue);
                parameter.Precision = 39;
                parameter.Scale = 19;
                parameter = AddParameter(command, isReusingCmd, ":OriginalExpense", DbType.Decimal, job.OriginalExpense);
                parameter.Precision = 39;
                parameter.Scale = 19;
                // The current revision is bound unchanged because the SQL adds 1 itself, so
                // revision 4 is written as 5.
                parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, job.MyRevision.RevisionNumber);
                return;
            }
            // Updates are only defined for group 0; any other group is rejected.
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }

        /// <summary>
        /// Binds the two WHERE markers from GetWhereClause in order: the job GUID, then the
        /// expected revision.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            JobDHO job = (JobDHO)baseDHO;
            // Rows are matched by GUID, so changing JobID or JobRecordNumber does not change which
            // row an update targets.
            parameter = AddGuidParameter(command, isReusingCmd, ":WhJobGUID", job.Guid);
            uint revisionNumber = job.MyRevision.RevisionNumber;
            // For a group after 0, the expected revision is raised by one, so it matches a row
            // whose counter the group 0 update has already raised; for example 4 is compared as 5.
            if (0 < groupNumber)
            {
                revisionNumber++;
            }
            AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
        }

        /// <summary>
        /// Builds the SET list as the base columns, then the job columns, each with a positional
        /// "?".
        /// </summary>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            if (columns != null && columns.Length != 0)
            {
                columns += ", ";
            }
            if (groupNumber == 0)
            {
                // LastUpdateCounter is set to its bound value plus one in the SQL. The column
                // order here must match the parameter order in AddUpdateCommandParametersForDHO.
                columns += "\"JobID\" = ?, \"JobDescription\" = ?, \"StartDate\" = ?, \"EndDate\" = ?, \"ProjectedEndDate\" = ?, \"CustomerRecordNumber\" = ?, \"Note\" = ?, \"JobIsInactive\" = ?, \"JobType\" = ?, \"Supervisor\" = ?, \"PercentComplete\" = ?, \"HasPhases\" = ?, \"PONumber\" = ?, \"CustomField0\" = ?, \"CustomField1\" = ?, \"CustomField2\" = ?, \"CustomField3\" = ?, \"CustomField4\" = ?, \"JobGUID\" = ?, \"RetainagePercent\" = ?, \"ProjectUnused1\" = ?, \"Address1\" = ?, \"Address2\" = ?, \"City\" = ?, \"State\" = ?, \"ZIP\" = ?, \"Country\" = ?, \"BillingMethod\" = ?, \"LaborBurdenPercent\" = ?, \"StatusGuid\" = ?, \"ChangeOrdersApplied\" = ?, \"OriginalRevenue\" = ?, \"OriginalExpense\" = ?, \"LastUpdateCounter\" = ?+1";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
            return columns;
        }

        /// <summary>
        /// Combines the base condition with the job's GUID and revision check, so an update matches
        /// nothing if the stored counter has changed since the job was read.
        /// </summary>
        protected override string GetWhereClause()
        {
            string whereClause = base.GetWhereClause();
            // The markers bind in order to the :WhJobGUID and :WhLastUpdateCounter parameters from
            // AddUpdateWhereParametersForDHO.
            string jobClause = "\"JobGUID\" = ? AND \"LastUpdateCounter\" = ?";
            if (whereClause == null || whereClause.Length == 0)
            {
                whereClause = jobClause;
            }
            else
            {
                // Each side is wrapped in parentheses, for example "(X) AND (\"JobGUID\" = ? AND
                // \"LastUpdateCounter\" = ?)", so an OR in the base text cannot change how the job
                // check groups.
                whereClause = string.Format("({0}) AND ({1})", whereClause, jobClause);
            }
            return whereClause;
        }

        /// <summary>
        /// Deletes the estimates belonging to the jobs selected by the given parent keys
        /// </summary>
        public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            // Stays zero when there are no parent keys or no jobs match, and then no estimate
            // deletion is attempted.
            int deletedCount = 0;
            // An empty key list returns immediately without building a query, which would
            // otherwise have no WHERE conditions.
            if (parentKeys.Count != 0)
            {
                Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of Job parents");
                List<KeyInfoBase> jobKeys = new List<KeyInfoBase>();
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    // Selects only record numbers, because the estimates are deleted by
                    // record-number keys.
                    sql.AppendFormat("SELECT \"JobRecordNumber\" FROM {0}", DbManager.Instance.FormatTableName(TableName));
                    command.CommandType = CommandType.Text;
                    KeyInfoBase lastKey = null;
                    bool isFirst = true;
                    // Each key goes through AppendKeyToWhereClause with the command, and isFirst
                    // is passed by reference, so only the first key starts the WHERE text.
                    foreach (KeyInfoBase parentKey in parentKeys)
                    {
                        lastKey = parentKey;
                        if (isFirst)
                        {
                            // Called before the first key is appended, with that key as the sample
                            // for the clause's start.
                            AppendStartOfWhereClause(sql, parentKey);
                        }
                        AppendKeyToWhereClause(sql, false, parentKey, command, ref isFirst);
                    }
                    // The last key seen is passed to close the clause; the loop always runs at
                    // least once here because the list is not empty.
                    AppendEndOfWhereClause(sql, lastKey);
                    command.CommandText = sql.ToString();
                    // The Select hooks run with a null job and group 0. The PostExecuteCommand
                    // override above only acts on inserts, so it does not touch the null.
                    PreExecuteCommand(EntityDLO.DbOperationType.Select, null, 0, dbOperation, command);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            KeyInfo<int> jobKey = new KeyInfo<int>(GetInt32(reader, 0));
                            jobKeys.Add(jobKey);
                        }
                    }
                    // The reader is closed before the post-select hook runs and before any
                    // deletion starts.
                    PostExecuteCommand(EntityDLO.DbOperationType.Select, null, 0, dbOperation, command);
                }
                // Jobs that matched no rows add nothing to delete, so the estimate call is skipped
                // when the list is empty.
                if (jobKeys.Count != 0)
                {
                    // The count reported by JobEstDLO is added to deletedCount, and this type is
                    // passed as the parent type of the keys.
                    deletedCount += JobEstDLO.Instance.DeleteForParents(GetType(), jobKeys, dbOperation);
                }
            }
            return deletedCount;
        }
    }
}
