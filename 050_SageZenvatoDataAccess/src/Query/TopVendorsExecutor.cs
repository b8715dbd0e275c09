/*
 * Computes chart data ranking vendors by total purchases. _AsyncExec creates two temporary tables.
 * It fills the first with per-vendor sums of journal rows and copies every vendor into the second
 * in descending total order, where the IDENTITY Rank column numbers the rows. It then reads the
 * rows ranked 10 or better into a "Chart" table of TargetDataSet. SqlFormat fills in the
 * placeholders of each SQL template from the settings, and the finally block drops both tables and
 * closes the connection however the run ends.
 */
using System;
using System.Data;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using static Sage.Zenvato.Common.ZenvatoThreadPool;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// The value matches the TotalPurchases alias used in the fill and result SQL.
    /// </summary>
    public static class TopVendorsColumns
    {
        public static readonly string TotalPurchases = "TotalPurchases";
    }

    public class TopVendorsExecutor : BaseChartDataExecutor
    {
        #region Constants
        /// <summary>
        /// For example, TempTableName("TCRaw", 1) produces "#TTCRaw1" wrapped in double quotes.
        /// </summary>
        private const string SQL_NAME = "\"#T{0}{1}\"";
        private const string SQL_DROP = "DROP TABLE {0}";
        /// <summary>
        /// Appended after "Where Rank &lt;= 10", so the requested vendor's row is returned even
        /// when it ranks below the top ten. SqlFormat replaces [VendorRecordNumber] with the
        /// settings value.
        /// </summary>
        private const string SQL_REQUIREVENDOR = "OR VendorRecordNumber = [VendorRecordNumber]";
        #endregion
        #region Private Members

        /// <summary>
        /// Sums JROW.Amount per vendor over purchases and vendor credits (JournalEx 11 or 12),
        /// using rows of type 0 or 5 with a nonzero amount and no tax authority code. [DateFilter]
        /// is either removed or replaced by SQL_RAWDATA_DATEFILTER.
        /// </summary>
        private const string SQL_FILL_RAWDATA = @"
        INSERT INTO [rawDataTable]
            SELECT   
                JROW.VendorRecordNumber,
                SUM(JROW.Amount) as TotalPurchases 
            FROM JrnlHdr HDR
                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendId
                INNER JOIN JrnlRow JROW ON HDR.PostOrder = JROW.PostOrder AND JROW.RowNumber <> 0
                AND JROW.Amount <> 0 AND ISNULL(JROW.TaxAuthorityCode, '') = '' AND JROW.RowType IN(0,5)
            WHERE
                [DateFilter] 
                (HDR.JournalEx = 11 OR HDR.JournalEx = 12)
                AND HDR.JrnlKey_Partner = 0
                AND HDR.JrnlKey_Shadow = 0
                AND HDR.IsBegBal = 0
            GROUP BY JROW.VendorRecordNumber";
        /// <summary>
        /// The trailing AND joins this condition to the journal-type test that follows
        /// [DateFilter], so the WHERE clause stays valid whether or not the filter is inserted.
        /// </summary>
        private const string SQL_RAWDATA_DATEFILTER = "HDR.TransactionDate BETWEEN '[BeginDate]' AND '[EndDate]' AND ";

        /// <summary>
        /// Starts from all vendors with a LEFT OUTER JOIN, so vendors without purchases appear with
        /// a total of 0. Equal totals are ordered by VendorID ascending, and the 0 given for Rank
        /// goes into the IDENTITY column.
        /// </summary>
        private const string SQL_FILL_RANKEDDATA = @"
        INSERT INTO [rankedDataTable]
            Select 
	            0 as Rank,
	            VendorID AS VendorId, 
	            Name AS VendorName,
	            ISNULL(Data.TotalPurchases, 0) as TotalPurchases,
	            Vendors.GUID AS VendorGuid,
                Vendors.VendorRecordNumber as VendorRecordNumber
	        from vendors as Vendors 
	        left outer join [rawDataTable] as Data on Vendors.VendorRecordNumber = Data.vendorrecordnumber
            Order By TotalPurchases DESC, Vendors.VendorID ASC";

        private const string SQL_GET_RESULTS = @"
            Select 
	            Rank,
	            VendorId,
	            VendorName,
	            TotalPurchases,
	            VendorGuid
	        from [rankedDataTable] 
	            Where Rank <= 10 
                [RequireVendor]
	            Order By Rank ASC";

        /// <summary>
        /// The unique index allows only one row per VendorRecordNumber; the GROUP BY in
        /// SQL_FILL_RAWDATA produces exactly one.
        /// </summary>
        private string[] SQL_CREATE1 = new string[] { @"CREATE TABLE {0}(
                    VendorRecordNumber INTEGER,
                    TotalPurchases DECIMAL(39,19)
                )",
                @"CREATE UNIQUE INDEX I2 ON {0}(VendorRecordNumber)"
        };

        private string[] SQL_CREATE2 = new string[] { @"CREATE TABLE {0}(
                    Rank IDENTITY PRIMARY KEY,
                    VendorID VARCHAR(20),
                    VendorName VARCHAR(39), 
                    TotalPurchases DECIMAL(39,19),
                    VendorGuid BINARY(16),
                    VendorRecordNumber INTEGER
                )"
        };

        #endregion

        #region Constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public TopVendorsExecutor(ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new DataSet())
        {
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Formats with the invariant culture as four-digit year, month and day separated by
        /// hyphens, so the literal does not depend on the current culture.
        /// </summary>
        private static string DateToSQL(DateTime givenDate)
        {
            return givenDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        private string TempTableName(string baseTableName, int index)
        {
            return string.Format(SQL_NAME, baseTableName, index);
        }

        private void CreateTempTable(IDbCommand cmd, string tableName, string[] sqlCreate)
        {
            for (int i = 0; i < sqlCreate.Length; ++i)
            {
                ExecuteNonQuery(cmd, string.Format(sqlCreate[i], tableName));
            }
        }

        /// <summary>
        /// Clears the builder so one StringBuilder can be reused across statements, then
        /// substitutes every placeholder; a placeholder missing from the template is simply not
        /// replaced. The date filter is dropped only when both FromDate and ToDate equal
        /// DateTime.MinValue. If only one is MinValue, the filter is still applied with that bound
        /// formatted from MinValue.
        /// </summary>
        private static void SqlFormat(StringBuilder sqlBuilder, string sql, TopVendorsQuerySettings settings, string rawDataTable, string rankedDataTable)
        {
            if (sqlBuilder.Length > 0)
            {
                sqlBuilder.Remove(0, sqlBuilder.Length);
            }
            sqlBuilder.Append(sql);
            sqlBuilder.Replace("[rawDataTable]", rawDataTable);
            sqlBuilder.Replace("[rankedDataTable]", rankedDataTable);
            if (settings.FromDate == DateTime.MinValue && settings.ToDate == DateTime.MinValue)
            {
                sqlBuilder.Replace("[DateFilter]", string.Empty);
            }
            else
            {
                sqlBuilder.Replace("[DateFilter]", SQL_RAWDATA_DATEFILTER);
            }
            sqlBuilder.Replace("[BeginDate]", DateToSQL(settings.FromDate));
            sqlBuilder.Replace("[EndDate]", DateToSQL(settings.ToDate));
            if (settings.IncludeSpecificVendor)
            {
                sqlBuilder.Replace("[RequireVendor]", SQL_REQUIREVENDOR);
            }
            else
            {
                sqlBuilder.Replace("[RequireVendor]", string.Empty);
            }
            sqlBuilder.Replace("[VendorRecordNumber]", settings.VendorRecordNumber.ToString());
        }
        private void ExecuteNonQuery(IDbCommand cmd, StringBuilder sqlBuilder)
        {
            ExecuteNonQuery(cmd, sqlBuilder.ToString());
        }

        private void ExecuteNonQuery(IDbCommand cmd, string sqlText)
        {
            // Each command's text passes through StripControlChars before it runs.
            cmd.CommandText = StripControlChars(sqlText);
            cmd.ExecuteNonQuery();
        }

        private object ExecuteScalar(IDbCommand cmd, string sqlText)
        {
            cmd.CommandText = StripControlChars(sqlText);
            return cmd.ExecuteScalar();
        }

        private void ExecuteFormat(IDbCommand cmd, StringBuilder sqlBuilder, string sql, TopVendorsQuerySettings settings, string rawDataTable, string rankedDataTable)
        {
            SqlFormat(sqlBuilder, sql, settings, rawDataTable, rankedDataTable);
            ExecuteNonQuery(cmd, sqlBuilder);
        }

        /// <summary>
        /// Exceptions from the drop are swallowed, for example when an earlier failure meant the
        /// table was never created. This keeps the original exception from being masked and still
        /// lets the second drop and the connection close run.
        /// </summary>
        private void DropTempTable(IDbCommand cmd, string tableName)
        {
            try
            {
                string sqlDrop = string.Format(SQL_DROP, tableName);
                ExecuteNonQuery(cmd, sqlDrop);
            }
            catch (Exception)
            {}
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// objState must be a TopVendorsQuerySettings instance. The connection is opened here and
        /// closed in finally.
        /// </summary>
        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            TopVendorsQuerySettings settings = (objState as TopVendorsQuerySettings);

            StringBuilder sqlBuilder = new StringBuilder();
            string tempRawData = TempTableName("TCRaw", 1);
            string tempRankData = TempTableName("TCRank", 1);

            try
            {
                cmd.Connection.Open();

                CreateTempTable(cmd, tempRawData, SQL_CREATE1);
                CreateTempTable(cmd, tempRankData, SQL_CREATE2);

                StringBuilder sqlFill = new StringBuilder();


                // When a specific vendor is required but VendorRecordNumber is 0 or less, both
                // fill steps are skipped. The ranked table then stays empty, and the result is an
                // empty Chart table.
                if (!settings.IncludeSpecificVendor || settings.VendorRecordNumber > 0)
                {
                    ExecuteFormat(cmd, sqlFill, SQL_FILL_RAWDATA, settings, tempRawData, tempRankData);
                    CheckForUserCancel();

                    ExecuteFormat(cmd, sqlFill, SQL_FILL_RANKEDDATA, settings, tempRawData, tempRankData);
                    CheckForUserCancel();
                }
                cmd.CommandType = CommandType.Text;

                SqlFormat(sqlFill, SQL_GET_RESULTS, settings, tempRawData, tempRankData);
                cmd.CommandText = StripControlChars(sqlFill.ToString());

                CheckForUserCancel();

                IDbDataAdapter adap = dbContext.CreateDataAdapter(cmd);
                // Maps the adapter's default table name "Table" to "Chart", so the filled table in
                // TargetDataSet is named Chart.
                adap.TableMappings.Add("Table", "Chart");

                CheckForUserCancel();

                dbContext.FillDataAdapter(adap, this.TargetDataSet);
            }
            catch (UserCancelException)
            {
                // When user cancellation has been requested, we don't want to propagate this exception
                // but just exit gracefully.
                return;
            }
            catch (Exception)
            {
                // We don't want to log the exception since it could happen normally due to NOLOCK tried constraint.
                // Let the caller side take responsiblity to log it.
                throw;
            }
            finally
            {
                // Runs after success, cancellation or error, so the fixed-name temporary tables do
                // not remain on the connection.
                DropTempTable(cmd, tempRawData);
                DropTempTable(cmd, tempRankData);
                cmd.Connection.Close();
            }

            return;
        }

        #endregion
    }
}
