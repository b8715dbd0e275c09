/*
 * Computes aging totals for posted journal transactions as of a target date: four age buckets
 * summed either overall or per customer or vendor. The public Execute opens its own operation
 * context and command and passes them to _Exec, which creates two temp tables, fills the first
 * from journal headers, adds credit-memo amounts to it, fills the second with payments, and then
 * runs a final SELECT into one of two typed datasets. Those datasets are created once in the
 * constructor and returned directly, so every call fills the same instances. Temp tables are
 * dropped and the connection closed in a finally block even when a step fails.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;

namespace Sage.Zenvato.DataAccess.Query
{
    public class AgingExecutorSync : QueryExecutor
    {
        /// <summary>
        /// Set only while Execute(QuerySettings) is running; its finally block clears it again.
        /// </summary>
        private IDbCommand m_DbCommand;
        /// <summary>
        /// Filled when ReturnCustVendAgingList is false: one row holding the four bucket totals.
        /// </summary>
        private DataSet m_ds;
        /// <summary>
        /// Filled when ReturnCustVendAgingList is true: one row per customer or vendor GUID.
        /// </summary>
        private DataSet m_dsList;

        // Temp Table name and Sql Create statement
        const string SQL_NAME = "\"#T{0}{1}\"";
        const string SQL_DROP = "DROP TABLE {0}";
        /// <summary>
        /// Run in array order by CreateTempTable, so the table exists before its indexes are built;
        /// the unique index on PostOrder means each journal header can appear only once.
        /// </summary>
        string[] SQL_CREATE1 = {
            "CREATE TABLE {0}(\r\n" +
            "                    PostOrder INTEGER,\r\n" +
            "                    Flag INTEGER,\r\n" +
            "                    CMFlag INTEGER,\r\n" +
            "                    TransactionDate DATE,\r\n" +
            "                    AgeGroup INTEGER,\r\n" +
            "                    InvoiceAmount DECIMAL(23,9),\r\n" +
            "                    AmountPaidAhead DECIMAL(23,9),\r\n" +
            "                    CMAmount DECIMAL(23,9),\r\n" +
            "                    CustVendId INTEGER\r\n" +
            "                )",
            "CREATE UNIQUE INDEX I1 ON {0}(PostOrder)",
            "CREATE INDEX I2 ON {0}(Flag)",
            "CREATE INDEX I3 ON {0}(CustVendID)"
        };
        /// <summary>
        /// Holds one payment total per PostOrder; SQL_PMT groups by the linked PostOrder, which
        /// keeps the unique index satisfied.
        /// </summary>
        string[] SQL_CREATE2 = {
            "CREATE TABLE {0}(\r\n" +
            "                            PostOrder INTEGER,\r\n" +
            "                            PMTAmount DECIMAL(23,9)\r\n" +
            "                )",
            "CREATE UNIQUE INDEX I1 ON {0}(PostOrder)"
        };

        #region "Query"
        /// <summary>
        /// Bracketed tokens are filled by SqlFormat. Flag is 1 when the header had activity after
        /// the target date, so its paid amount must be rebuilt from rows; CMFlag marks JournalEx 9
        /// or 12 dated on or before the target. AgeGroup is 0 for the newest dates and 3 for the
        /// oldest or a NULL date. InvoiceAmount is zeroed for transactions after the target date,
        /// and only headers still open at the target or dated after it are kept.
        /// </summary>
        private const string SQL_BASE = "\r\n" +
            "            INSERT INTO [TempTable1]\r\n" +
            "            SELECT \r\n" +
            "\r\n" +
            "\t            PostOrder, \r\n" +
            "\t            IF ( LastActivityDate <= '[TargetDate]', 0, 1) as Flag,\r\n" +
            "\t            IF (TransactionDate <= '[TargetDate]' AND JournalEx in (9,12), 1, 0) as CMFlag,\r\n" +
            "                TransactionDate,\r\n" +
            "                CASE \r\n" +
            "                        WHEN ([DateToAge] IS NULL) \r\n" +
            "                          OR ([DateToAge] < '[Period2FromDate]') THEN 3\r\n" +
            "                        WHEN [DateToAge] < '[Period1FromDate]' THEN 2\r\n" +
            "                        WHEN [DateToAge] < '[Period0FromDate]' THEN 1\r\n" +
            "                        ELSE 0\r\n" +
            "                END as AgeGroup,\r\n" +
            "                IF(\r\n" +
            "                    TransactionDate > '[TargetDate]', \r\n" +
            "                    0, \r\n" +
            "                    IFNULL(MainAmount,0)\r\n" +
            "                ) as InvoiceAmount,\r\n" +
            "                IF ( \r\n" +
            "    \t            LastActivityDate <= '[TargetDate]', \r\n" +
            "    \t            IFNULL(-AmountPaid,0), \r\n" +
            "    \t            0\r\n" +
            "                ) as AmountPaidAhead,\r\n" +
            "                0.00 as CMAmount,\r\n" +
            "                CustVendId\r\n" +
            "            FROM JrnlHdr \r\n" +
            "            WHERE \r\n" +
            "\t            JournalEx IN ([JournalExList]) and \r\n" +
            "\t            trxisposted = 1 and\r\n" +
            "\t            (\r\n" +
            "\t                CompletedDate is null OR \r\n" +
            "\t                CompletedDate > '[TargetDate]' OR\r\n" +
            "\t                TransactionDate > '[TargetDate]'\r\n" +
            "\t            ) \r\n" +
            "                [CustVendRecNumFilter]\r\n" +
            "        ";

        /// <summary>
        /// The inserted text still holds the [CustVendID] token, which SqlFormat replaces in a
        /// later step.
        /// </summary>
        private const string SQL_CUSTVENDFILTER = "\r\n" +
            "            and CustVendID = [CustVendID] ";
        
        /// <summary>
        /// Only rows with later activity that are credit memos get CMAmount; a SUM over no matching
        /// rows yields NULL, which SQL_FINAL turns into 0 with ISNULL.
        /// </summary>
        private const string SQL_CM = "\r\n" +
            "            UPDATE [TempTable1] BASE\r\n" +
            "\t            SET CMAmount = (\r\n" +
            "\t\t            SELECT SUM(Amount) \r\n" +
            "\t\t            FROM JrnlRow CROW\r\n" +
            "\t\t            WHERE\r\n" +
            "\t\t\t            ISNULL(LinkToAnotherTrx,0) <> 0 AND\r\n" +
            "\t\t\t            CROW.PostOrder = BASE.PostOrder \r\n" +
            "\t            )\r\n" +
            "\t            WHERE Flag = 1 AND CMFlag = 1\r\n" +
            "        ";

        /// <summary>
        /// For each Flag = 1 header, sums posted journal rows dated on or before the target that
        /// link to it, negating amounts from JournalEx 9 and 12, so payments are counted only up to
        /// the target date.
        /// </summary>
        private const string SQL_PMT = "\r\n" +
            "            INSERT INTO [TempTable2]\r\n" +
            "            SELECT\r\n" +
            "\t            PROW.LinkToAnotherTrx,\r\n" +
            "                SUM(IF (\r\n" +
            "    \t            PHDR.JournalEx in (9,12), \r\n" +
            "    \t            -ISNULL(PROW.Amount,0), \r\n" +
            "    \t            ISNULL(PROW.Amount,0)\r\n" +
            "                )) as Payment\r\n" +
            "            FROM\r\n" +
            "\t            (\r\n" +
            "\t\t            SELECT PostOrder\r\n" +
            "\t\t            FROM [TempTable1] \r\n" +
            "\t\t            WHERE Flag = 1\r\n" +
            "\t            ) BASE \r\n" +
            "\t            INNER JOIN JrnlRow PROW \r\n" +
            "\t            ON \r\n" +
            "\t\t            BASE.PostOrder = PROW.LinkToAnotherTrx AND \r\n" +
            "\t\t            PROW.RowDate <= '[TargetDate]' AND\r\n" +
            "\t\t            PROW.Amount<> 0 \r\n" +
            "\r\n" +
            "                INNER JOIN JrnlHdr PHDR            \t\r\n" +
            "                ON PHDR.PostOrder = PROW.PostOrder AND\r\n" +
            "    \t            PHDR.TrxIsPosted = 1\t\r\n" +
            "            GROUP BY\r\n" +
            "\t            PROW.LinkToAnotherTrx    \t\r\n" +
            "        ";

        /// <summary>
        /// AmountPaidAhead is kept as stored for Flag 0 rows and rebuilt from credit memo plus
        /// payments for Flag 1 rows. Each row adds InvoiceAmount + AmountPaidAhead to the bucket
        /// for its AgeGroup; for example AgeGroup 2 with 100 and -40 adds 60 to Per3. Rows dated
        /// after the target have InvoiceAmount 0 and survive only when AmountPaidAhead is nonzero.
        /// </summary>
        private const string SQL_FINAL = "\t\t\r\n" +
            "            SELECT\r\n" +
            "                    SUM(IF (AgeGroup = 0, InvoiceAmount + AmountPaidAhead, 0)) as Per1,\r\n" +
            "                    SUM(IF (AgeGroup = 1, InvoiceAmount + AmountPaidAhead, 0)) as Per2,\r\n" +
            "                    SUM(IF (AgeGroup = 2, InvoiceAmount + AmountPaidAhead, 0)) as Per3,\r\n" +
            "                    SUM(IF (AgeGroup = 3, InvoiceAmount + AmountPaidAhead, 0)) as Per4 \r\n" +
            "                    [CustVendParameter]\r\n" +
            "            FROM (\r\n" +
            "\t            SELECT\r\n" +
            "\t\t            BASE.PostOrder,\r\n" +
            "\t\t            BASE.InvoiceAmount,\r\n" +
            "                            BASE.AgeGroup,\r\n" +
            "                            BASE.TransactionDate,\r\n" +
            "\t\t            IF (\r\n" +
            "\t\t\t            BASE.Flag = 0,\r\n" +
            "\t\t\t            AmountPaidAhead,\r\n" +
            "\t\t\t            ISNULL(BASE.CMAmount, 0) + ISNULL(PMT.PMTAmount, 0)\r\n" +
            "\t\t            ) AS AmountPaidAhead\r\n" +
            "                    [CustVendParameterWithTableName]\r\n" +
            "\t            FROM\r\n" +
            "\t\t            [TempTable1] BASE\r\n" +
            "\t\t            LEFT JOIN [TempTable2] PMT\r\n" +
            "\t\t            ON BASE.PostOrder = PMT.PostOrder\r\n" +
            "                    [CustVendJoin]\r\n" +
            "            ) TOTAL\r\n" +
            "            WHERE\r\n" +
            "                    TransactionDate <= '[TargetDate]' OR\r\n" +
            "                    AmountPaidAhead <> 0\r\n" +
            "            [CustVendGroupBy]\r\n" +
            "        ";

        /// <summary>
        /// Wraps SQL_FINAL, which in list mode groups by CustVendGuid and AgeGroup, and sums again
        /// so each customer or vendor ends up on a single row.
        /// </summary>
        private const string SQL_CUSTVEND_BREAKDOWN_FINAL = "        \r\n" +
            "            SELECT SUM(Per1) as Per1,\r\n" +
            "                   SUM(Per2) as Per2,\r\n" +
            "                   SUM(Per3) as Per3,\r\n" +
            "                   SUM(Per4) as Per4,\r\n" +
            "                   CustVendGuid\r\n" +
            "            FROM(\r\n" +
            "                \r\n" +
            "                {0}\r\n" +
            "            ) Final\r\n" +
            "            \r\n" +
            "            GROUP BY CustVendGuid\r\n" +
            "        ";
        #endregion

        #region Execute
        public AgingExecutorSync()
        {
            m_ds = new AgingDataSet();
            m_dsList = new Zenvato.Common.Query.CustVendAgingDataSet();
        }

        /// <summary>
        /// Invariant culture keeps the yyyy-MM-dd text independent of the thread's locale; the time
        /// of day is dropped.
        /// </summary>
        static string DateToSQL(DateTime givenDate)
        {
            return givenDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A null settings object yields an empty type, so the temp table name becomes "#T1" or
        /// "#T2".
        /// </summary>
        string Type(AgingDataQuerySettings settings)
        {
            if (settings == null)
                return string.Empty;

            return settings.AsAgedReceivables ? "AR" : "AP";
        }

        string TempTableName(AgingDataQuerySettings settings, int index)
        {
            return string.Format(SQL_NAME, Type(settings), index);
        }

        /// <summary>
        /// Each statement is formatted with the table name and executed on the same command.
        /// </summary>
        void CreateTempTable(IDbCommand cmd, string tableName, string[] sqlCreate)
        {
            for (int index = 0; index < sqlCreate.Length; index++)
            {
                ExecuteNonQuery (cmd, string.Format(sqlCreate[index], tableName));
            }
        }

        /// <summary>
        /// Clears the builder first so one StringBuilder can be reused for each statement. Tokens
        /// absent from the given SQL are left alone by Replace, so every statement can go through
        /// this same method.
        /// </summary>
        static void SqlFormat(StringBuilder sqlBuilder, string sql, AgingDataQuerySettings settings,
            string tempTable1, string tempTable2, string dateToAge)
        {
            if (sqlBuilder.Length > 0)
                sqlBuilder.Remove(0, sqlBuilder.Length);

            sqlBuilder.Append(sql);
            sqlBuilder.Replace("[TempTable1]", tempTable1);
            sqlBuilder.Replace("[TempTable2]", tempTable2);

            sqlBuilder.Replace("[Period0ToDate]", DateToSQL(settings.Period0ToDate));
            sqlBuilder.Replace("[Period0FromDate]", DateToSQL(settings.Period0FromDate));
            sqlBuilder.Replace("[Period1FromDate]", DateToSQL(settings.Period1FromDate));
            sqlBuilder.Replace("[Period2FromDate]", DateToSQL(settings.Period2FromDate));
            // The JournalEx values are joined with commas, so a list of 3 and 4 becomes "3,4"
            // inside the IN clause.
            sqlBuilder.Replace("[JournalExList]", String.Join(",", settings.JournalEx.ConvertAll<string>(Convert.ToString).ToArray()));
            sqlBuilder.Replace("[TargetDate]", DateToSQL(settings.TargetDate));
            sqlBuilder.Replace("[DateToAge]", dateToAge);

            // Without the filter the token is removed, so all customers and vendors are aged.
            if (settings.FilterByCustVendRecordNumber)
            {
                sqlBuilder.Replace("[CustVendRecNumFilter]", SQL_CUSTVENDFILTER);
            }
            else
            {
                sqlBuilder.Replace("[CustVendRecNumFilter]", String.Empty);
            }

            // Must come after the filter replacement, because the filter text is what brings in
            // the [CustVendID] token.
            sqlBuilder.Replace("[CustVendID]", settings.CustVendRecordNumber.ToString());

            // In list mode the final query joins Customers or Vendors by record number and groups
            // by its GUID; otherwise every list token is removed and one overall row results.
            if (settings.ReturnCustVendAgingList)
            {
                string custVendParameterValue = "CustVendGuid";
                string custVendTableNameValue = settings.AsAgedReceivables ? "Customers" : "Vendors";
                string custVendIdColumnName = settings.AsAgedReceivables ? "CustomerRecordNumber" : "VendorRecordNumber";

                sqlBuilder.Replace("[CustVendParameter]", string.Format(",{0}", custVendParameterValue));
                sqlBuilder.Replace("[CustVendParameterWithTableName]", string.Format(",CUSTVEND.GUID AS {0}", custVendParameterValue));
                sqlBuilder.Replace("[CustVendJoin]", string.Format("LEFT JOIN {0} CUSTVEND ON BASE.CustVendId = CUSTVEND.{1}", custVendTableNameValue, custVendIdColumnName));
                sqlBuilder.Replace("[CustVendGroupBy]", string.Format("GROUP BY {0}, AgeGroup", custVendParameterValue));
            }
            else
            {
                sqlBuilder.Replace("[CustVendParameter]", string.Empty);
                sqlBuilder.Replace("[CustVendParameterWithTableName]", string.Empty);
                sqlBuilder.Replace("[CustVendJoin]", string.Empty);
                sqlBuilder.Replace("[CustVendGroupBy]", string.Empty);
            }
        }

        void ExecuteNonQuery(IDbCommand cmd, StringBuilder sqlBuilder)
        {
            ExecuteNonQuery(cmd, sqlBuilder.ToString());
        }

        void ExecuteNonQuery(IDbCommand cmd, string sqlText)
        {
            cmd.CommandText = StripControlChars(sqlText);
            cmd.ExecuteNonQuery();
        }

        object ExecuteScalar(IDbCommand cmd, string sqlText)
        {
            cmd.CommandText = StripControlChars(sqlText);
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Formats and runs a statement that returns no rows, such as an INSERT or UPDATE into the
        /// temp tables.
        /// </summary>
        void ExecuteFormat(IDbCommand cmd, StringBuilder sqlBuilder, string sql,
            AgingDataQuerySettings m_settings, string tempTable1, string tempTable2, string dateToAge)
        {
            SqlFormat(sqlBuilder, sql, m_settings, tempTable1, tempTable2, dateToAge);
            ExecuteNonQuery(cmd, sqlBuilder);
        }

        /// <summary>
        /// baseSettings is expected to be an AgingDataQuerySettings; the result depends on
        /// ReturnCustVendAgingList and is one of the instance's two reused datasets.
        /// </summary>
        public  override DataSet Execute(QuerySettings baseSettings, DbOperationContext dbOperation)
        {
            Execute(baseSettings);
            AgingDataQuerySettings settings = baseSettings as AgingDataQuerySettings;

            if (settings.ReturnCustVendAgingList)
            {
                return m_dsList;
            }

            return m_ds;
        }

        /// <summary>
        /// Any exception is passed on to the caller, and the command field is cleared either
        /// way.
        /// </summary>
        void Execute(QuerySettings settings)
        {
            try
            {
                // The command is created from this context and disposed by the inner using before
                // the context itself.
                using (DbOperationContext dbContext = DbManager.Instance.GetOperationContext(false))
                {
                    using (m_DbCommand = dbContext.CreateCommand())
                    {
                        _Exec(dbContext, m_DbCommand, settings);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                m_DbCommand = null;
            }
        }

        void _Exec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            AgingDataQuerySettings settings = objState as AgingDataQuerySettings;
            // Aging is based on the invoice date or on the due date; the chosen column name
            // replaces [DateToAge] in SQL_BASE.
            string dateToAge = settings.UseInvoiceDate ? "TransactionDate" : "DateDue";
            string tempTable1 = TempTableName (settings, 1);
            string tempTable2 = TempTableName (settings, 2);
            try
            {
                // All statements go through this one command and connection, so the temp tables
                // created here stay reachable by the later statements.
                cmd.Connection.Open ();

                CreateTempTable (cmd, tempTable1, SQL_CREATE1);
                CreateTempTable (cmd, tempTable2, SQL_CREATE2);

                StringBuilder sqlBuilder = new StringBuilder();
                // Order matters: SQL_CM updates rows inserted by SQL_BASE, and SQL_PMT reads the
                // Flag values those rows carry.
                ExecuteFormat (cmd, sqlBuilder, SQL_BASE, settings, tempTable1, tempTable2, dateToAge);
                ExecuteFormat (cmd, sqlBuilder, SQL_CM, settings, tempTable1, tempTable2, dateToAge);
                ExecuteFormat (cmd, sqlBuilder, SQL_PMT, settings, tempTable1, tempTable2, dateToAge);

                cmd.CommandType = CommandType.Text;
                if (!settings.ReturnCustVendAgingList)
                {
                    SqlFormat(sqlBuilder, SQL_FINAL, settings, tempTable1, tempTable2, dateToAge);
                    cmd.CommandText = StripControlChars(sqlBuilder.ToString());

                    AgingDataSet ds = m_ds as AgingDataSet;
                    // Constraint checking is turned off so the query results can be loaded into
                    // the typed dataset without being rejected by its declared constraints.
                    ds.EnforceConstraints = false;
                    IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);
                    // Maps the adapter's default result table "Table" onto the dataset's "Chart"
                    // table.
                    adapter.TableMappings.Add("Table", "Chart");
                    dbContext.FillDataAdapter(adapter, ds);

                    // A SUM with no GROUP BY returns one row even when nothing matched, and its
                    // sums are then NULL; those are replaced with 0 so callers always read
                    // numbers.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow row = ds.Tables[0].Rows[0];
                        row[0] = (row.IsNull (0) ? (object)0 : row[0]);
                        row[1] = (row.IsNull (1) ? (object)0 : row[1]);
                        row[2] = (row.IsNull (2) ? (object)0 : row[2]);
                        row[3] = (row.IsNull (3) ? (object)0 : row[3]);
                    }
                }
                else
                {
                    // The list query is built by nesting SQL_FINAL inside the breakdown query
                    // before the tokens are replaced.
                    SqlFormat(sqlBuilder, string.Format(SQL_CUSTVEND_BREAKDOWN_FINAL, SQL_FINAL), settings, tempTable1, tempTable2, dateToAge);
                    cmd.CommandText = StripControlChars(sqlBuilder.ToString());

                    var ds = m_dsList as Zenvato.Common.Query.CustVendAgingDataSet;
                    ds.EnforceConstraints = false;
                    IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);
                    adapter.TableMappings.Add("Table", "Chart");

                    dbContext.FillDataAdapter(adapter, ds);

                    // Each customer or vendor row gets the same NULL-to-zero replacement on its
                    // four bucket columns.
                    for (int y = 0; y < ds.Tables[0].Rows.Count; y++)
                    {
                        DataRow row = ds.Tables[0].Rows[y];
                        row[0] = (row.IsNull(0) ? (object)0 : row[0]);
                        row[1] = (row.IsNull(1) ? (object)0 : row[1]);
                        row[2] = (row.IsNull(2) ? (object)0 : row[2]);
                        row[3] = (row.IsNull(3) ? (object)0 : row[3]);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs after success or failure so both temp tables are always dropped before the
                // connection closes.
                DropTempTable(cmd, tempTable1);
                DropTempTable(cmd, tempTable2);
                cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Errors are swallowed, so a table that was never created does not hide the original
        /// exception or stop the connection from closing.
        /// </summary>
        void DropTempTable(IDbCommand cmd, string tableName)
        {
            try
            {
                string sqlDrop = string.Format(SQL_DROP, tableName);
                ExecuteNonQuery(cmd, sqlDrop);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
