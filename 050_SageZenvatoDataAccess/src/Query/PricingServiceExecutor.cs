/*
 * Looks up the most recent posted unit cost of an inventory item, optionally limited to one
 * customer, as its last sales price. Each public method fills an SQL template with integer record
 * numbers and runs it through ExecuteScalar, which opens a connection, runs the single-value query
 * and closes it again. When no matching row exists, the methods return 0.
 */
using System.Data;

using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    public class PricingServiceExecutor
    {
        /// <summary>
        /// Takes the newest posted row of type 0 in journals 3, 8 or 9, by transaction date. TOP 1
        /// means at most one UnitCost is returned.
        /// </summary>
        private static string LastSalesPriceQueryByItem = @"SELECT    Top 1 R.UnitCost FROM JrnlRow R INNER JOIN JrnlHdr H ON R.PostOrder = H.PostOrder 
                WHERE   R.ItemRecordNumber = {0} AND R.RowType = 0 
                        AND H.JournalEx IN (3,8,9) AND H.TrxIsPosted=1
                ORDER BY H.TransactionDate Desc";

        private static string LastSalesPriceQueryByItemAndCustomer = @"SELECT    Top 1 R.UnitCost FROM JrnlRow R INNER JOIN JrnlHdr H ON R.PostOrder = H.PostOrder 
                WHERE   R.ItemRecordNumber = {0} AND H.CustVendId = {1} AND R.RowType = 0
                        AND H.JournalEx IN (3,8,9) AND H.TrxIsPosted=1
                ORDER BY H.TransactionDate Desc";

        public static decimal LastSalesPrice(int inventoryRecordNumber)
        {
            // The record numbers are formatted straight into the SQL text. Because they are ints,
            // only digits and a minus sign can reach the query.
            object outValue = PricingServiceExecutor.ExecuteScalar(
                string.Format(PricingServiceExecutor.LastSalesPriceQueryByItem, inventoryRecordNumber),
                    null);
            // ExecuteScalar gives null when no row matches, so an item that has never been sold is
            // priced at 0.
            return (outValue == null) ? 0 : (decimal)outValue;

        }

        public static decimal LastSalesPrice(int inventoryRecordNumber, int customerRecordNumber)
        {
            object outValue = PricingServiceExecutor.ExecuteScalar(
                string.Format(PricingServiceExecutor.LastSalesPriceQueryByItemAndCustomer, inventoryRecordNumber, customerRecordNumber), 
                    null);
            return (outValue == null) ? 0 : (decimal)outValue;

        }

        private static object ExecuteScalar(string sqlText, DbOperationContext dbOperation)
        {
            // Callers here always pass null, so a fresh context from DbManager is used for each
            // call.
            if (dbOperation == null)
            {
                dbOperation = DbManager.Instance.GetOperationContext(false);
            }

            try
            {
                dbOperation.Open();

                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    cmd.CommandText = sqlText;
                    return cmd.ExecuteScalar();
                }
            }
            finally
            {
                // Close runs in finally, so the connection is released even when Open, command
                // creation or the query throws.
                dbOperation.Close();
            }
        }
    }
}
