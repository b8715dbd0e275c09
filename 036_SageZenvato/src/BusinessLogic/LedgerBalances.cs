using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Balances read from the company's journals as of a day: a customer's or vendor's ledger, a job's
    /// rows, an item's inventory ledger. Only transactions dated on or before the day count.
    /// </summary>
    internal static class LedgerBalances
    {
        /// <summary>The net of the customer's ('R') or vendor's ('P') transactions up to the day.</summary>
        public static decimal CustomerVendor(char module, int recordNumber, DateTime asOf)
        {
            return Sum("SELECT SUM(MainAmount) FROM JrnlHdr WHERE CustVendId = ? AND Module = ? AND TransactionDate <= ?",
                recordNumber, module.ToString(), asOf.Date);
        }

        /// <summary>The net of the general ledger rows charged to the job up to the day.</summary>
        public static decimal Job(int recordNumber, DateTime asOf)
        {
            return Sum("SELECT SUM(Amount) FROM JrnlRow WHERE JobRecordNumber = ? AND IncludeInGL = 1 AND RowDate <= ?",
                recordNumber, asOf.Date);
        }

        /// <summary>The item's quantity on hand: its inventory ledger rows up to the day.</summary>
        public static decimal ItemQuantity(int recordNumber, DateTime asOf)
        {
            return Sum("SELECT SUM(StockingQuantity) FROM JrnlRow WHERE ItemRecordNumber = ? AND IncludeInInvLedger = 1 AND RowDate <= ?",
                recordNumber, asOf.Date);
        }

        /// <summary>The item's inventory value: quantity times unit cost of its inventory ledger rows up to the day.</summary>
        public static decimal ItemValue(int recordNumber, DateTime asOf)
        {
            return Sum("SELECT SUM(StockingQuantity * StockingUnitCost) FROM JrnlRow WHERE ItemRecordNumber = ? AND IncludeInInvLedger = 1 AND RowDate <= ?",
                recordNumber, asOf.Date);
        }

        /// <summary>
        /// The item's quantity on the open (not completed) orders of a journal (sales or purchase
        /// orders) dated on or before the day.
        /// </summary>
        public static decimal ItemOnOpenOrders(int recordNumber, int journal, DateTime asOf)
        {
            return Sum("SELECT SUM(JrnlRow.StockingQuantity) FROM JrnlRow JOIN JrnlHdr ON JrnlHdr.PostOrder = JrnlRow.PostOrder WHERE JrnlRow.ItemRecordNumber = ? AND JrnlHdr.JrnlKey_Journal = ? AND JrnlHdr.CompletedDate IS NULL AND JrnlHdr.TransactionDate <= ?",
                recordNumber, journal, asOf.Date);
        }

        private static decimal Sum(string sql, params object[] values)
        {
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = sql;
                foreach (object value in values)
                {
                    IDbDataParameter param = command.CreateParameter();
                    param.Value = value;
                    command.Parameters.Add(param);
                }
                object result = command.ExecuteScalar();
                return result == null || result is DBNull ? 0m : Convert.ToDecimal(result);
            }
        }
    }
}
