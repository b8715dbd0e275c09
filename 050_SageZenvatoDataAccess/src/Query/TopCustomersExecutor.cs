using System;
using System.Data;
using System.Linq;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using System.Text;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    ///  Executor for Top 10 Customer chart
    /// </summary>
    public class TopCustomersExecutor : BaseChartDataExecutor
    {
        #region CONSTANTS

        /// <summary>
        /// Produces a quoted name beginning with #, such as "#TTCRaw1", which the database treats
        /// as a temporary table.
        /// </summary>
        const string SQL_NAME = "\"#T{0}{1}\"";
        const string SQL_DROP = "DROP TABLE {0}";
        /// <summary>
        /// Applied only when a specific customer is requested, so that customer is returned even
        /// when they fall outside the top ten.
        /// </summary>
        const string SQL_REQUIRECUSTOMER = "OR CustomerRecordNumber = [CustomerRecordNumber]";
        /// <summary>
        /// The unique index allows only one raw row per customer; the GROUP BY in the fill query is
        /// what guarantees that.
        /// </summary>
        string[] SQL_CREATE1 = { 
            @"CREATE TABLE {0}(
                    CustomerRecordNumber INTEGER,
                    GrossProfit DECIMAL(23,9)
                )",
            "CREATE UNIQUE INDEX I2 ON {0}(CustomerRecordNumber)"
        };
        /// <summary>
        /// Rank is an identity column, so rows are numbered in the order of insertion; the 0
        /// supplied for Rank on insert lets the engine assign the value.
        /// </summary>
        string[] SQL_CREATE2 = {
            @"CREATE TABLE {0}(
                    Rank IDENTITY PRIMARY KEY,
                    CustomerID VARCHAR(20),
                    CustomerName VARCHAR(39), 
                    GrossProfit DECIMAL(23,9),
                    CustomerGuid BINARY(16),
                    CustomerRecordNumber INTEGER
                )" };
        /// <summary>
        /// Gross profit is sales minus cost. Tax rows are skipped on both sides, zero-amount rows
        /// count no revenue, and freight rows count neither revenue nor cost. Zero-amount rows take
        /// their cost from InventoryCosts, or from the cash-basis amount when no cost row exists.
        /// </summary>
        const string SQL_FILL_RAWDATA =
        @"
        INSERT INTO [rawDataTable]
             SELECT   
                 JrnlRow.customerrecordnumber,
                 SUM(
                       IF((JrnlRow.Amount = 0.0) OR (JrnlRow.TaxAuthorityCode <> '' /*isTaxEntry*/), /* THEN */ 
                           0.0,
                       /* ELSE */
	                       CASE JrnlRow.Journal
	                         WHEN 1 THEN /*CashReceipts*/
	                           IF((JrnlRow.RowType IN (0,5)) , 
                                 -JrnlRow.Amount, 
                                 0.0)
	                         WHEN 3 THEN /*Sales*/
	                           IF( (JrnlRow.RowType <> 6 /*JrnRowType_Freight*/) AND (JrnlRow.RowType IN (0,5,11)) , 
                                 -JrnlRow.Amount, 
                                 0.0)
	                         ELSE 0.0
	                       END
                         )
     	            )  /*AS bySO_TRANS_AMT,*/ -                 
                    SUM( 
                       IF((JrnlRow.TaxAuthorityCode <> ''), /* THEN */
                           0.0,
                       /* ELSE */
                           CASE JrnlRow.Journal
						     WHEN 1 THEN /*CashReceipts*/
			  		             IF(JrnlRow.Amount != 0.0,  
			  		               IF(JrnlRow.RowType = 1, JrnlRow.Amount, 0.0),
                                   CASE
                                     WHEN (INV.PostOrderNumber IS NOT NULL) THEN
                                       IFNULL(-INV.TransAmount, 0.0)
                                     ELSE
                                       {CASH-BASIS-AMOUNT}
                                   END)
						     WHEN 3 THEN /*Sales*/
						       IF(JrnlRow.RowType = 6, 0.0, 
			  		             IF(JrnlRow.Amount = 0.0, 
                                   CASE
                                     WHEN (INV.PostOrderNumber IS NOT NULL) THEN
                                       IFNULL(-INV.TransAmount, 0.0)
                                     ELSE
                                       {CASH-BASIS-AMOUNT}
                                   END,
                                   IF(JrnlRow.RowType = 1, JrnlRow.Amount, 0.0)
                                ))  
						     ELSE 0.0
                           END
					   )
			        ) /*AS bySO_COST_OF_SALES*/ as GrossProfit		
             FROM JrnlHdr
                 INNER JOIN JrnlRow 
                   ON JrnlHdr.PostOrder = JrnlRow.PostOrder
                   AND JrnlRow.Journal IN (1,3) 
                   AND ((JrnlRow.LinkToAnotherTrx = 0) OR (JrnlRow.Journal = 3))	
                   AND JrnlRow.RowNumber != 0
                 LEFT OUTER JOIN InventoryCosts INV
                   ON INV.PostOrderNumber = JrnlRow.PostOrder
                   AND INV.ItemRecNumber  = JrnlRow.itemRecordNumber
                   AND INV.JournalType    = JrnlRow.Journal
                   AND INV.RowNumber      = JrnlRow.RowNumber
                   AND (INV.RecordType = 40 OR INV.RecordType = 20)
                   AND JrnlRow.RowType = 1  
                 {CASH-BASIS-LEFT-JOIN}                 
             WHERE
                 [DateFilter] 
                 JrnlHdr.Module = 'R'
                 AND JrnlHdr.JrnlKey_Shadow = 0
                 AND JrnlHdr.IsBegBal != 1
             GROUP BY JrnlRow.customerrecordnumber";

        /// <summary>
        /// Ends with AND so it can be placed directly before the Module condition in the WHERE
        /// clause.
        /// </summary>
        const string SQL_RAWDATA_DATEFILTER =
            @"JrnlHdr.TransactionDate BETWEEN '[BeginDate]' AND '[EndDate]' AND ";

        // Cash-basis company-specific query and fields
        const string CASH_BASIS_AMOUNT_ID = @"{CASH-BASIS-AMOUNT}";
        /// <summary>
        /// On a cash-basis company the cost is the linked sale's cost multiplied by the fraction of
        /// the sale this receipt pays.
        /// </summary>
        const string CASH_BASIS_AMOUNT_FIELD =
          @"IFNULL(-PSALE.TransAmount * RDIST.PercentSale, 0.0)";

        const string NON_CASH_BASIS_AMOUNT_FIELD =
          @"0.0";

        const string CASH_BASIS_LEFT_JOIN_ID = @"{CASH-BASIS-LEFT-JOIN}";
        /// <summary>
        /// The cost row is matched by offsetting this receipt row number by the receipt tag's
        /// starting row number.
        /// </summary>
        const string CASH_BASIS_LEFT_JOIN_QUERY =
            @"
                            LEFT OUTER JOIN ReceiptTags RDIST
                              ON JrnlRow.PostOrder = RDIST.PostOrderRecpt AND
                                 (RDIST.PostedSale = 1 OR RDIST.PostedRecpt = 1)
                            LEFT OUTER JOIN InventoryCosts PSALE
                              ON PSALE.PostOrderNumber = RDIST.PostOrderSale AND
                                 PSALE.RowNumber = JrnlRow.RowNumber - RDIST.ReceiptRowNumber";

        /// <summary>
        /// Customers without activity are kept with zero profit. The ORDER BY fixes the insertion
        /// order, so ties are ranked by CustomerID.
        /// </summary>
        const string SQL_FILL_RANKEDDATA =
        @"
        INSERT INTO [rankedDataTable]
            Select 
	            0 as Rank,
	            CustomerID AS CustomerId, 
	            Customer_Bill_Name AS CustomerName,
	            ISNULL(Data.GrossProfit, 0) as GrossProfit,
	            Customers.GUID AS CustomerGuid,
                Customers.CustomerRecordNumber as CustomerRecordNumber
	        from customers as Customers 
	        left outer join [rawDataTable] as Data on Customers.CustomerRecordNumber = Data.customerrecordnumber
            Order By GrossProfit DESC, Customers.CustomerID ASC";

        /// <summary>
        /// A bracket is left in place when no customer is required; otherwise it adds an OR so that
        /// customer also appears.
        /// </summary>
        const string SQL_GET_RESULTS =
          @"
            Select 
	            Rank,
	            CustomerId,
	            CustomerName,
	            GrossProfit,
	            CustomerGuid
	        from [rankedDataTable] 
	            Where Rank <= 10 
                [RequireCustomer]
	            Order By GrossProfit DESC, Rank ASC";

        #endregion

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="TargetPoolId"></param>
        public TopCustomersExecutor(ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId) :
            base(TargetPoolId, new DataSet())
        {
        }

        #region SQL Helper Methods
        /// <summary>
        /// Convert a given DateTime value into an SQL-ready string, ignoring the time part
        /// </summary>
        /// <param name="givenDate">The given date</param>
        /// <returns>String value for SQL query</returns>
        static private string DateToSQL(DateTime givenDate)
        {
            // Only the date part is written, so BETWEEN matches the whole end day only if stored
            // dates carry no time.
            return givenDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Get a name for a temporary table from a base name and an index
        /// </summary>
        /// <param name="baseTableName">The given base table name</param>
        /// <param name="index">The given base table index</param>
        /// <returns>A temporary table name</returns>
        private string TempTableName(String baseTableName, int index)
        {
            // The fixed index 1 means concurrent runs on the same connection would use the same
            // table names.
            return String.Format(SQL_NAME, baseTableName, index);
        }

        /// <summary>
        /// Create a given temporary table using the given create statments
        /// </summary>
        /// <param name="cmd">The DB command</param>
        /// <param name="tableName">The given table name</param>
        /// <param name="sqlCreate">Temp table create statements</param>
        private void CreateTempTable(IDbCommand cmd, string tableName, string[] sqlCreate)
        {
            for (int index = 0; index < sqlCreate.Length; index++)
            {
                ExecuteNonQuery(cmd, string.Format(sqlCreate[index], tableName));
            }
        }

        /// <summary>
        /// Format a given SQL statement using the given string builder
        /// </summary>
        /// <param name="sqlBuilder">The string builder</param>
        /// <param name="sql">The SQL statement</param>
        /// <param name="settings">Query settings</param>
        /// <param name="rawDataTable">Raw table name</param>
        /// <param name="rankedDataTable">Rank table name</param>
        private static void SqlFormat(StringBuilder sqlBuilder, string sql, TopCustomersQuerySettings settings,
            String rawDataTable, String rankedDataTable)
        {
            // The builder is reused between statements and cleared first, so text from the
            // previous statement is never carried over.
            if (sqlBuilder.Length > 0)
            {
                sqlBuilder.Remove(0, sqlBuilder.Length);
            }
            sqlBuilder.Append(sql);
            sqlBuilder.Replace("[rawDataTable]", rawDataTable);
            sqlBuilder.Replace("[rankedDataTable]", rankedDataTable);
            // The date filter is dropped only when both dates are MinValue; if just one is set,
            // the other is still written as 0001-01-01.
            if ((settings.FromDate == DateTime.MinValue) && (settings.ToDate == DateTime.MinValue))
            {
                sqlBuilder.Replace("[DateFilter]", string.Empty);
            }
            else
            {
                sqlBuilder.Replace("[DateFilter]", SQL_RAWDATA_DATEFILTER);
            }
            sqlBuilder.Replace("[BeginDate]", DateToSQL(settings.FromDate));
            sqlBuilder.Replace("[EndDate]", DateToSQL(settings.ToDate));
            if (settings.IncludeSpecificCustomer)
            {
                sqlBuilder.Replace("[RequireCustomer]", SQL_REQUIRECUSTOMER);
            }
            else
            {
                sqlBuilder.Replace("[RequireCustomer]", string.Empty);
            }
            // Replaced on every statement; it has no effect unless a RequireCustomer clause was
            // inserted earlier in the same statement.
            sqlBuilder.Replace("[CustomerRecordNumber]", settings.CustomerRecordNumber.ToString());
            // The two placeholders must always be replaced together so the amount field never
            // refers to the RDIST and PSALE joins when they are absent.
            if (settings.IsCashBasisCompany)
            {
                sqlBuilder.Replace(CASH_BASIS_LEFT_JOIN_ID, CASH_BASIS_LEFT_JOIN_QUERY);
                sqlBuilder.Replace(CASH_BASIS_AMOUNT_ID, CASH_BASIS_AMOUNT_FIELD);
            }
            else
            {
                sqlBuilder.Replace(CASH_BASIS_LEFT_JOIN_ID, string.Empty);
                sqlBuilder.Replace(CASH_BASIS_AMOUNT_ID, NON_CASH_BASIS_AMOUNT_FIELD);
            }
        }

        /// <summary>
        /// Execute a non-query SQL statement
        /// </summary>
        /// <param name="cmd">The DB command</param>
        /// <param name="sqlBuilder">The SQL statement</param>
        private void ExecuteNonQuery(IDbCommand cmd, StringBuilder sqlBuilder)
        {
            ExecuteNonQuery(cmd, sqlBuilder.ToString());
        }

        /// <summary>
        /// Execute a non-query SQL statement
        /// </summary>
        /// <param name="cmd">The DB command</param>
        /// <param name="sqlText">The SQL statement</param>
        private void ExecuteNonQuery(IDbCommand cmd, string sqlText)
        {
            cmd.CommandText = StripControlChars(sqlText);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Execute a SQL statement and return the output
        /// </summary>
        /// <param name="cmd">The DB command</param>
        /// <param name="sqlText">The SQL statement</param>
        private object ExecuteScalar(IDbCommand cmd, string sqlText)
        {
            cmd.CommandText = StripControlChars(sqlText);
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Format a given SQL statement using the given string builder and execute
        /// </summary>
        /// <param name="cmd">The DB command</param>
        /// <param name="sqlBuilder">The string builder</param>
        /// <param name="sql">The SQL statement</param>
        /// <param name="settings">Query settings</param>
        /// <param name="rawDataTable">Raw table name</param>
        /// <param name="rankedDataTable">Rank table name</param>
        private void ExecuteFormat(IDbCommand cmd, StringBuilder sqlBuilder, string sql, TopCustomersQuerySettings settings,
            String rawDataTable, String rankedDataTable)
        {
            SqlFormat(sqlBuilder, sql, settings, rawDataTable, rankedDataTable);
            ExecuteNonQuery(cmd, sqlBuilder);
        }

        /// <summary>
        /// Drop a temporary table by name
        /// </summary>
        /// <param name="cmd">The DB command</param>
        /// <param name="tableName">The given table name</param>
        private void DropTempTable(IDbCommand cmd, string tableName)
        {
            // Failures are ignored so cleanup still runs when a table was never created.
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

        /// <summary>
        /// Called by infrastructure to execute the sql.
        /// </summary>
        /// <param name="dbContext"></param>
        /// <param name="cmd"></param>
        /// <param name="objState"></param>
        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            // Get the additional query settings from the object
            TopCustomersQuerySettings settings = objState as TopCustomersQuerySettings;
            // Build a SQL statement
            StringBuilder sqlBldr = new StringBuilder();
            // Build the temp table names
            string rawDataTable = TempTableName("TCRaw", 1);
            // Tables are created before the try block's work, and the finally block drops them
            // even after a cancel or error.
            string rankedDataTable = TempTableName("TCRank", 1);
            try
            {
                // Open the database connection
                cmd.Connection.Open();
                // Create the two temp tables....raw data and rank
                CreateTempTable(cmd, rawDataTable, this.SQL_CREATE1);
                CreateTempTable(cmd, rankedDataTable, this.SQL_CREATE2);
                // Fill the tables unless a specific customer is required but has no valid record number
                // Step 1 - Fill the rawdata table
                // Step 2 - Fill the rankeddata table
                StringBuilder sqlBuilder = new StringBuilder();
                // A specific customer with a record number of zero or less skips filling, and the
                // final select then runs against empty tables.
                if (!settings.IncludeSpecificCustomer || (settings.CustomerRecordNumber > 0))
                {
                    ExecuteFormat(cmd, sqlBuilder, SQL_FILL_RAWDATA, settings, rawDataTable, rankedDataTable);
                    
                    CheckForUserCancel();

                    // The ranked fill must run after the raw fill, because it joins the raw table.
                    ExecuteFormat(cmd, sqlBuilder, SQL_FILL_RANKEDDATA, settings, rawDataTable, rankedDataTable);
                    
                    CheckForUserCancel();
                }
                // Now adjust the select statement to the results
                cmd.CommandType = CommandType.Text;
                SqlFormat(sqlBuilder, SQL_GET_RESULTS, settings, rawDataTable, rankedDataTable);
                cmd.CommandText = this.StripControlChars(sqlBuilder.ToString());

                CheckForUserCancel();

                // Blast the results into the dataset
                IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);
                // The result is mapped to "Chart" because the target is a plain DataSet that has
                // no schema of its own.
                adapter.TableMappings.Add("Table", "Chart");

                CheckForUserCancel();

                dbContext.FillDataAdapter(adapter, TargetDataSet);
            }
            catch (UserCancelException)
            {
                // User canceled this task.  Stop
            }
            catch (Exception)
            {
                // Any error other than a cancel is rethrown after the finally block drops the
                // temporary tables and closes the connection.
                throw;
            }
            finally
            {
                // Both drops run before the connection closes, because temporary tables are tied
                // to the session.
                DropTempTable(cmd, rawDataTable);
                DropTempTable(cmd, rankedDataTable);
                cmd.Connection.Close();
            }
        }
    }
}
