/*
 * Computes four aging totals for payables or receivables as of a target date, on a pool thread
 * inherited from the chart executor base. _AsyncExec opens the command's connection and creates
 * two temporary tables named from the AP/AR type. It then runs four SQL steps in order, each
 * produced by SqlFormat from a template with bracketed placeholders: load open transactions, add
 * credit amounts, add linked payments, and select the per-period sums into the target
 * AgingDataSet. The temporary tables are dropped in the finally block whether the run completes,
 * is cancelled or fails.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Data.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Pervasive.Data.SqlClient;

namespace Sage.Zenvato.DataAccess.Query
{
	public class AgingExecutor : BaseChartDataExecutor
	{
		/// <summary>
		/// First temporary table, one row per transaction header. The unique PostOrder index
		/// supports the joins and the update on PostOrder, and the Flag index supports the Flag
		/// filters in the later steps.
		/// </summary>
		private string[] SQL_CREATE1 = new string[]
		{
			"CREATE TABLE {0}(\r\n" +
			"                    PostOrder INTEGER,\r\n" +
			"                    Flag INTEGER,\r\n" +
			"                    CMFlag INTEGER,\r\n" +
            "                    TransactionDate DATE,\r\n" +
			"                    AgeGroup INTEGER,\r\n" +
			"                    InvoiceAmount DECIMAL(23,9),\r\n" +
			"                    AmountPaidAhead DECIMAL(23,9),\r\n" +
			"                    CMAmount DECIMAL(23,9)\r\n" +
			"                )",
			"CREATE UNIQUE INDEX I1 ON {0}(PostOrder)",
			"CREATE INDEX I2 ON {0}(Flag)"
		};

		/// <summary>
		/// Second temporary table, holding the summed linked payment amount for each open
		/// transaction, keyed by PostOrder.
		/// </summary>
		private string[] SQL_CREATE2 = new string[]
		{
			"CREATE TABLE {0}(\r\n" +
			"                            PostOrder INTEGER,\r\n" +
			"                            PMTAmount DECIMAL(23,9)\r\n" +
			"                )",
			"CREATE UNIQUE INDEX I1 ON {0}(PostOrder)"
		};

		/// <summary>
		/// Quoted name template filled with the type and an index. For example, receivables with
		/// index 2 give "#TAR2" in double quotes.
		/// </summary>
		private const string SQL_NAME = "\"#T{0}{1}\"";
		private const string SQL_DROP = "DROP TABLE {0}";
        
		/// <summary>
		/// Loads each posted header whose journal type is in the requested list and that is not
		/// completed by the target date. Flag is 0 when the last activity is on or before the
		/// target date, otherwise 1. AgeGroup buckets the chosen aging date: 3 when it is null or
		/// earlier than Period2From, 2 when earlier than Period1From, 1 when earlier than
		/// Period0From, else 0. Transactions dated after the target date get InvoiceAmount 0.
		/// </summary>
		private const string SQL_BASE = @"
            INSERT INTO [TempTable1]
            SELECT 

	            PostOrder, 
	            IF ( LastActivityDate <= '[TargetDate]', 0, 1) as Flag,
	            IF (TransactionDate <= '[TargetDate]' AND JournalEx in (9,12), 1, 0) as CMFlag,
                TransactionDate,
                CASE 
                        WHEN ([DateToAge] IS NULL) 
                          OR ([DateToAge] < '[Period2FromDate]') THEN 3
                        WHEN [DateToAge] < '[Period1FromDate]' THEN 2
                        WHEN [DateToAge] < '[Period0FromDate]' THEN 1
                        ELSE 0
                END as AgeGroup,
                IF(
                    TransactionDate > '[TargetDate]', 
                    0, 
                    IFNULL(MainAmount,0)
                ) as InvoiceAmount,
                IF ( 
    	            LastActivityDate <= '[TargetDate]', 
    	            IFNULL(-AmountPaid,0), 
    	            0
                ) as AmountPaidAhead,
                0.00 as CMAmount
            FROM JrnlHdr 
            WHERE 
	            JournalEx IN ([JournalExList]) and 
	            trxisposted = 1 and
	            (
	                CompletedDate is null OR 
	                CompletedDate > '[TargetDate]' OR
	                TransactionDate > '[TargetDate]'
	            ) 
                [CustVendRecNumFilter]
        ";

		/// <summary>
		/// Inserted into SQL_BASE only when filtering by record number. It carries its own
		/// [CustVendID] placeholder, which SqlFormat fills afterwards.
		/// </summary>
		private const string SQL_CUSTVENDFILTER = @"
            and CustVendID = [CustVendID] ";

		/// <summary>
		/// For rows with Flag 1 and CMFlag 1 (journal kinds 9 or 12 dated on or before the target
		/// date), CMAmount becomes the sum of that header's rows that link to another transaction.
		/// When no such row exists, the SUM yields NULL, which SQL_FINAL treats as 0.
		/// </summary>
		private const string SQL_CM = @"
            UPDATE [TempTable1] BASE
	            SET CMAmount = (
		            SELECT SUM(Amount) 
		            FROM JrnlRow CROW
		            WHERE
			            ISNULL(LinkToAnotherTrx,0) <> 0 AND
			            CROW.PostOrder = BASE.PostOrder 
	            )
	            WHERE Flag = 1 AND CMFlag = 1
        ";

		/// <summary>
		/// For every Flag 1 transaction, sums the nonzero amounts of posted rows that link to it
		/// and are dated on or before the target date, negating amounts whose header is journal
		/// kind 9 or 12. Columns are inserted by position, so LinkToAnotherTrx lands in PostOrder.
		/// </summary>
		private const string SQL_PMT = @"
            INSERT INTO [TempTable2]
            SELECT
	            PROW.LinkToAnotherTrx,
                SUM(IF (
    	            PHDR.JournalEx in (9,12), 
    	            -ISNULL(PROW.Amount,0), 
    	            ISNULL(PROW.Amount,0)
                )) as Payment
            FROM
	            (
		            SELECT PostOrder
		            FROM [TempTable1] 
		            WHERE Flag = 1
	            ) BASE 
	            INNER JOIN JrnlRow PROW 
	            ON 
		            BASE.PostOrder = PROW.LinkToAnotherTrx AND 
		            PROW.RowDate <= '[TargetDate]' AND
		            PROW.Amount<> 0 

                INNER JOIN JrnlHdr PHDR            	
                ON PHDR.PostOrder = PROW.PostOrder AND
    	            PHDR.TrxIsPosted = 1	
            GROUP BY
	            PROW.LinkToAnotherTrx    	
        ";

		/// <summary>
		/// Rows with Flag 0 keep their AmountPaidAhead. For Flag 1 rows it is replaced by CMAmount
		/// plus PMTAmount, with a missing payment row from the LEFT JOIN counting as 0. Example:
		/// AgeGroup 1, InvoiceAmount 100, CMAmount NULL and PMTAmount -40 adds 60 to Per2. Rows
		/// dated after the target date are kept only if they carry a nonzero paid amount.
		/// </summary>
		private const string SQL_FINAL = @"		
            SELECT
                    SUM(IF (AgeGroup = 0, InvoiceAmount + AmountPaidAhead, 0)) as Per1,
                    SUM(IF (AgeGroup = 1, InvoiceAmount + AmountPaidAhead, 0)) as Per2,
                    SUM(IF (AgeGroup = 2, InvoiceAmount + AmountPaidAhead, 0)) as Per3,
                    SUM(IF (AgeGroup = 3, InvoiceAmount + AmountPaidAhead, 0)) as Per4 
            FROM (
	            SELECT
		            BASE.PostOrder,
		            BASE.InvoiceAmount,
                            BASE.AgeGroup,
                            BASE.TransactionDate,
		            IF (
			            BASE.Flag = 0,
			            AmountPaidAhead,
			            ISNULL(BASE.CMAmount, 0) + ISNULL(PMT.PMTAmount, 0)
		            ) AS AmountPaidAhead
	            FROM
		            [TempTable1] BASE
		            LEFT JOIN [TempTable2] PMT
		            ON BASE.PostOrder = PMT.PostOrder
            ) TOTAL
            WHERE
                    TransactionDate <= '[TargetDate]' OR
                    AmountPaidAhead <> 0
        ";

		public AgingExecutor(ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId) : base(TargetPoolId, new AgingDataSet())
		{
		}

		/// <summary>
		/// Formats with the invariant culture so the quoted date literal has the same shape
		/// whatever the thread culture is.
		/// </summary>
		private static string DateToSQL(DateTime givenDate)
		{
			return givenDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns "AR" for aged receivables and "AP" otherwise; null settings give an empty
		/// string.
		/// </summary>
		private string Type(AgingDataQuerySettings settings)
		{
			if (settings == null)
				return string.Empty;

			if (!settings.AsAgedReceivables)
			{
				return "AP";
			}
			return "AR";
		}

		private string TempTableName(AgingDataQuerySettings settings, int index)
		{
			return string.Format(SQL_NAME, Type(settings), index);
		}

		/// <summary>
		/// Each statement's {0} is filled with the table name and run in array order, so the table
		/// exists before its indexes are created.
		/// </summary>
		private void CreateTempTable(IDbCommand cmd, String tableName, String[] sqlCreate)
		{
			for (int j=0; j< sqlCreate.Length; j++)
            {
				ExecuteNonQuery(cmd, String.Format(sqlCreate[j], tableName));
			}
		}

		/// <summary>
		/// Clears the shared builder first, so one StringBuilder can be reused for every step.
		/// </summary>
		private static void SqlFormat(StringBuilder sqlBuilder, 
			String sql, 
			AgingDataQuerySettings settings, 
			String tempTable1, String tempTable2,
			String dateToAge)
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

			// The journal-type list is joined with commas to fill the IN list; for example, 1, 2
			// and 3 give "1,2,3".
			sqlBuilder.Replace("[JournalExList]", string.Join(",", settings.JournalEx.ConvertAll<string>(Convert.ToString).ToArray()));
			sqlBuilder.Replace("[TargetDate]", DateToSQL(settings.TargetDate));

			sqlBuilder.Replace("[DateToAge]", dateToAge);

			// This replacement must precede the [CustVendID] one, because the inserted filter text
			// contains that placeholder.
			if (settings.FilterByCustVendRecordNumber)
				sqlBuilder.Replace("[CustVendRecNumFilter]", SQL_CUSTVENDFILTER);
			else
				sqlBuilder.Replace("[CustVendRecNumFilter]", string.Empty);

			sqlBuilder.Replace("[CustVendID]", settings.CustVendRecordNumber.ToString());
		}

		private void ExecuteNonQuery(IDbCommand cmd, StringBuilder sqlBuilder)
		{
			ExecuteNonQuery(cmd, sqlBuilder.ToString());
		}

		private void ExecuteNonQuery(IDbCommand cmd, String sqlText)
		{
			cmd.CommandText = StripControlChars(sqlText);
			cmd.ExecuteNonQuery();
		}

		private object ExecuteScalar(IDbCommand cmd, String sqlText)
		{
			cmd.CommandText = StripControlChars(sqlText);
			return cmd.ExecuteScalar();
		}
        
        
		private void ExecuteFormat(IDbCommand cmd, StringBuilder sqlBuilder, 
			String sql, AgingDataQuerySettings m_settings,
			String tempTable1, String tempTable2,
			String dateToAge)
		{
			SqlFormat(sqlBuilder, sql, m_settings, tempTable1, tempTable2, dateToAge);
			ExecuteNonQuery(cmd, sqlBuilder);
		}

		protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
		{
			// The pool passes the settings given to Execute as the state; they must be
			// AgingDataQuerySettings, since settings is dereferenced just below.
			AgingDataQuerySettings settings = objState as AgingDataQuerySettings;
			Debug.Assert (settings != null);

			AgingDataSet outputDataSet;
			string dateToAge;

			string tempTable1, tempTable2;

			// Chooses the column substituted for [DateToAge], so aging runs by invoice date or by
			// due date.
			if (settings.UseInvoiceDate)
				dateToAge = "TransactionDate";
			else
				dateToAge = "DateDue";

			tempTable1 = TempTableName(settings, 1);
			tempTable2 = TempTableName(settings, 2);

			try
			{
				cmd.Connection.Open();

				CreateTempTable(cmd, tempTable1, SQL_CREATE1);
				CreateTempTable(cmd, tempTable2, SQL_CREATE2);

				StringBuilder sqlBuilder = new StringBuilder();

				// The order is required: CM and PMT read Flag, CMFlag and PostOrder from the rows
				// SQL_BASE inserts, and SQL_FINAL reads both tables.
				ExecuteFormat(cmd, sqlBuilder, SQL_BASE, settings, tempTable1, tempTable2, dateToAge);
				ExecuteFormat(cmd, sqlBuilder, SQL_CM, settings, tempTable1, tempTable2, dateToAge);
				ExecuteFormat(cmd, sqlBuilder, SQL_PMT, settings, tempTable1, tempTable2, dateToAge);

				CheckForUserCancel();

				cmd.CommandType = CommandType.Text;

				SqlFormat(sqlBuilder, SQL_FINAL, settings, tempTable1, tempTable2, dateToAge);
				cmd.CommandText = StripControlChars(sqlBuilder.ToString());

				outputDataSet = TargetDataSet as AgingDataSet;
				// Constraint checking is turned off before the fill so the loaded result is not
				// validated against the dataset's schema constraints.
				outputDataSet.EnforceConstraints = false;

				CheckForUserCancel();

				IDbDataAdapter dataAdapter = dbContext.CreateDataAdapter(cmd);
				// Maps the adapter's default result table name to "Chart", so the fill writes into
				// the dataset's Chart table.
				dataAdapter.TableMappings.Add("Table", "Chart");

				CheckForUserCancel();
                
				dbContext.FillDataAdapter(dataAdapter, outputDataSet);

				// Each SUM is NULL when no rows qualify, so every null total in the first row is
				// set to 0.
				if (outputDataSet.Tables[0].Rows.Count > 0) 
				{
					DataRow row = outputDataSet.Tables[0].Rows[0];
					row[0] = row.IsNull(0) ? 0 : row[0];
					row[1] = row.IsNull(1) ? 0 : row[1];
					row[2] = row.IsNull(2) ? 0 : row[2];
					row[3] = row.IsNull(3) ? 0 : row[3];
				}
			}
			catch (UserCancelException uce)
			{
#pragma warning disable CS0168
				Trace.WriteLine(uce.ToString());
#pragma warning restore CS0168
			}
			catch (Exception e)
			{
				Debug.WriteLine(e.ToString());
				throw;
			}
			finally
			{
				// Dropping uses the same command before the connection closes, and each drop is
				// attempted even if the other fails.
				DropTempTable(cmd, tempTable1);
				DropTempTable(cmd, tempTable2);
				cmd.Connection.Close();
			}
		}

		/// <summary>
		/// Drop errors are logged and swallowed. This covers a table that was never created when an
		/// earlier step threw, and it keeps the original exception and the remaining cleanup
		/// intact.
		/// </summary>
		private void DropTempTable(IDbCommand cmd, String tableName)
		{
			try
			{
				String sql = String.Format(SQL_DROP, tableName);
				ExecuteNonQuery(cmd, sql);
			}
			catch (Exception e)
			{
#pragma warning disable CS0168
				Trace.WriteLine(e.ToString());
#pragma warning restore CS0168

				// Silently drop the exception, since this table will be dropped on the next chart call
			}
		}
	}
}
