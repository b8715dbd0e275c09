using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.CollectData
{
    /// <summary>
    /// Rebuilds the transaction summary after its data file was lost or replaced (a database
    /// upgrade): the open company's posted journals are totalled again per month, year and journal
    /// type and queued on the transaction summary manager.
    /// </summary>
    public static class TransactionSummaryProcessor
    {
        public static void ProcessRetry()
        {
            var totals = new SortedDictionary<string, Tuple<int, int, string, decimal, int>>(StringComparer.Ordinal);
            using (DbOperationContext db = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
            using (IDbCommand cmd = db.CreateCommand("SELECT TransactionDate, JournalEx, MainAmount FROM JrnlHdr WHERE TrxIsPosted = 1"))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (reader.IsDBNull(0))
                    {
                        continue;
                    }
                    DateTime date = Convert.ToDateTime(reader.GetValue(0));
                    string type = ((JournalExType)Convert.ToInt32(reader.GetValue(1))).ToString();
                    decimal amount = Convert.ToDecimal(reader.GetValue(2));
                    string key = string.Format("{0:0000}{1:00}{2}", date.Year, date.Month, type);
                    Tuple<int, int, string, decimal, int> sum;
                    totals[key] = totals.TryGetValue(key, out sum)
                        ? Tuple.Create(sum.Item1, sum.Item2, type, sum.Item4 + amount, sum.Item5 + 1)
                        : Tuple.Create(date.Month, date.Year, type, amount, 1);
                }
            }

            TransactionSummaryInstDataManager manager = TransactionSummaryInstDataManager.TransactionSummaryDataManagerInstance;
            foreach (Tuple<int, int, string, decimal, int> sum in totals.Values)
            {
                manager.AddTransacData(sum.Item1, sum.Item2, sum.Item3, sum.Item4, sum.Item5);
            }
        }
    }
}
