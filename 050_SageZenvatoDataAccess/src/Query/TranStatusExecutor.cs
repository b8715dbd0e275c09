/*
 * Produces per-status counts, amounts and shares of the total for one transaction type within a
 * date range, filling a TranStatusDataSet. SqlFormat copies the SQL_BASE template and replaces its
 * brace placeholders using GetJournalExValuesForTransactionType, GetNegateAmount and DateToSQL.
 * _AsyncExec then opens the command's connection, runs the text through an adapter and closes the
 * connection in finally. Both public static lookups accept the same eleven StatusCodeType values
 * and throw ArgumentOutOfRangeException for any other.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes;
using static Sage.Zenvato.Common.ZenvatoThreadPool;

namespace Sage.Zenvato.DataAccess.Query
{
    public class TranStatusExecutor : BaseChartDataExecutor
    {
        #region Constructor

        public TranStatusExecutor(ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new TranStatusDataSet())
        {
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Brace tokens such as {JournalEx_list} are replaced by SqlFormat, while the {d '...'}
        /// parts are ODBC date escapes left in place. The blank-status label is read from resources
        /// per instance, with single quotes doubled so it stays one literal. The first SELECT
        /// groups matching headers by status, using 0 and that label where no note exists, and
        /// divides by the single-row TA total joined to every header with PostOrder &gt; 0. A zero
        /// or missing total gives 0 percent. The UNION adds, with zero figures, status codes of the
        /// requested type that no matching header uses.
        /// </summary>
        string SQL_BASE = @"
            SELECT 
	            CASE
                    WHEN SC.RecordNumber IS NULL THEN 0
                    ELSE SC.RecordNumber
                END AS StatusID, 
	            CASE 
                    WHEN SC.StatusName IS NULL THEN '" + ResourceManager.Instance.GetString("Processflow.StatusNoteHistory.BlankAssigneeOrStatusId", false).Replace("'", "''") + @"'
                    ELSE SC.StatusName
                END AS StatusName, 
	            COUNT(JH.PostOrder) AS StatusCount, 
	            SUM({NegateAmount}JH.MainAmount) AS StatusAmount, 
	            CASE 
		            WHEN TA.TotalAmount IS NULL OR TA.TotalAmount = 0 THEN 0
		            ELSE SUM({NegateAmount}JH.MainAmount) / TA.TotalAmount
	            END AS StatusPercent
            FROM JrnlHdr JH 
	            LEFT JOIN StatusNote SN ON JH.PostOrder = SN.PostOrder
	            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
	            LEFT JOIN (
                        SELECT SUM({NegateAmount}MainAmount) AS TotalAmount
			            FROM JrnlHdr 
			            WHERE JournalEx in ({JournalEx_list}) 
                            AND IsBegBal = 0 AND JrnlKey_Shadow = 0 AND JrnlKey_Partner = 0
                            AND TransactionDate BETWEEN {d '{TransactionDate0}'} AND {d '{TransactionDate1}'}
                ) TA ON JH.PostOrder > 0
            WHERE JH.JournalEx in ({JournalEx_list}) 
                    AND JH.IsBegBal = 0 AND JH.JrnlKey_Shadow = 0 AND JH.JrnlKey_Partner = 0
                    AND JH.TransactionDate BETWEEN {d '{TransactionDate0}'} AND {d '{TransactionDate1}'}
            GROUP BY SC.RecordNumber, SC.StatusName, TA.TotalAmount   
            UNION
            SELECT RecordNumber, StatusName, 0, 0, 0
            FROM StatusCode
            WHERE StatusType = {StatusCodeValue}
                AND RecordNumber NOT IN (
	            SELECT DISTINCT StatusID 
                FROM StatusNote SN
                    INNER JOIN JrnlHdr JH ON JH.PostOrder = SN.PostOrder 
                WHERE JH.JournalEx in ({JournalEx_list}) 
                    AND JH.IsBegBal = 0 AND JH.JrnlKey_Shadow = 0 AND JH.JrnlKey_Partner = 0
                    AND JH.TransactionDate BETWEEN {d '{TransactionDate0}'} AND {d '{TransactionDate1}'}
            )
            ORDER BY StatusAmount DESC
        ";

        #endregion


        #region Methods

        protected override void _AsyncExec(DbOperationContext dbContext, IDbCommand cmd, object objState)
        {
            TranStatusDataSet dataSet = null;
            TranStatusQuerySettings settings = objState as TranStatusQuerySettings;

            try
            {
                // The connection is opened directly on the command and closed in finally, so it is
                // closed after a cancel, an unknown transaction type or a failed fill.
                cmd.Connection.Open();

                StringBuilder sql = new StringBuilder();

                CheckForUserCancel();

                cmd.CommandType = CommandType.Text;
                // SqlFormat throws for an unknown TransactionType before CommandText is set.
                SqlFormat(sql, settings, SQL_BASE);
                cmd.CommandText = StripControlChars(sql.ToString());

                dataSet = this.TargetDataSet as TranStatusDataSet;
                // With EnforceConstraints off, the fill loads rows that break the typed dataset's
                // keys or non-null columns without throwing during the load.
                dataSet.EnforceConstraints = false;

                CheckForUserCancel();

                IDbDataAdapter adapter = dbContext.CreateDataAdapter(cmd);
                // Routes the adapter's default result table into the dataset's TransactionStatus
                // table.
                adapter.TableMappings.Add("Table", "TransactionStatus");

                dbContext.FillDataAdapter(adapter, dataSet);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Clears any existing builder content, then substitutes every occurrence of each
        /// placeholder, since StringBuilder.Replace replaces all matches. Example: Payments sets
        /// {JournalEx_list} to "5,6" and {NegateAmount} to "-", so sums become SUM(-JH.MainAmount),
        /// and {StatusCodeValue} becomes the enum's integer value.
        /// </summary>
        private static void SqlFormat(StringBuilder sqlBuilder, TranStatusQuerySettings settings, string sql)
        {
            if (sqlBuilder.Length > 0)
            {
                sqlBuilder.Remove(0, sqlBuilder.Length);
            }

            sqlBuilder.Append(sql);

            List<int> journalEx = GetJournalExValuesForTransactionType(settings.TransactionType);
            bool negate = GetNegateAmount(settings.TransactionType);

            sqlBuilder.Replace("{JournalEx_list}", string.Join(",", journalEx.ConvertAll<string>(Convert.ToString).ToArray()));
            sqlBuilder.Replace("{StatusCodeValue}", ((int)settings.TransactionType).ToString());
            sqlBuilder.Replace("{NegateAmount}", negate ? "-" : "");
            sqlBuilder.Replace("{TransactionDate0}", DateToSQL(settings.StartDate));
            sqlBuilder.Replace("{TransactionDate1}", DateToSQL(settings.EndDate));
        }

        /// <summary>
        /// Maps a status type to the JournalEx codes written into each IN list. Sales, Receipts and
        /// Payments map to two codes each, and the other listed types to one.
        /// </summary>
        public static List<int> GetJournalExValuesForTransactionType(StatusCodeType transactionType)
        {
            List<int> journalExTransactionTypes = new List<int>();

            switch (transactionType)
            {
                case (StatusCodeType.Quotes):
                    journalExTransactionTypes.Add(21);
                    break;
                case (StatusCodeType.SalesOrder):
                    journalExTransactionTypes.Add(19);
                    break;
                case (StatusCodeType.Proposal):
                    journalExTransactionTypes.Add(20);
                    break;
                case (StatusCodeType.Sales):
                    journalExTransactionTypes.Add(8);
                    journalExTransactionTypes.Add(10);
                    break;
                case (StatusCodeType.Receipts):
                    journalExTransactionTypes.Add(3);
                    journalExTransactionTypes.Add(4);
                    break;
                case (StatusCodeType.Expense):
                    journalExTransactionTypes.Add(9);
                    break;
                case (StatusCodeType.InventoryOrder):
                    journalExTransactionTypes.Add(18);
                    break;
                case (StatusCodeType.Invoices):
                    journalExTransactionTypes.Add(11);
                    break;
                case (StatusCodeType.Payments):
                    journalExTransactionTypes.Add(5);
                    journalExTransactionTypes.Add(6);
                    break;
                case (StatusCodeType.Timesheet):
                    journalExTransactionTypes.Add(7);
                    break;
                case (StatusCodeType.Credit):
                    journalExTransactionTypes.Add(12);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Transaction Type " + transactionType.ToString() + " is unknown.");
            }

            return journalExTransactionTypes;
        }

        /// <summary>
        /// True makes the query sum negated MainAmount and covers Invoices, InventoryOrder,
        /// Timesheet, Payments and Expense. The other six listed types keep the stored sign, and
        /// any other type throws.
        /// </summary>
        public static bool GetNegateAmount(StatusCodeType statusType)
        {
            bool negateAmount = false;

            switch (statusType)
            {
                case StatusCodeType.Invoices:
                case StatusCodeType.InventoryOrder:
                case StatusCodeType.Timesheet:
                case StatusCodeType.Payments:
                case StatusCodeType.Expense:
                    negateAmount = true;
                    break;

                case StatusCodeType.Credit:
                case StatusCodeType.Proposal:
                case StatusCodeType.Quotes:
                case StatusCodeType.Sales:
                case StatusCodeType.Receipts:
                case StatusCodeType.SalesOrder:
                    break;

                default:
                    throw new ArgumentOutOfRangeException("Status Code Type " + statusType.ToString() + " is unknown.");
            }

            return negateAmount;
        }

        /// <summary>
        /// Formats with invariant culture so the text inside the ODBC date escape stays yyyy-MM-dd
        /// whatever the thread culture is.
        /// </summary>
        private static string DateToSQL(DateTime givenDate)
        {
            return givenDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
