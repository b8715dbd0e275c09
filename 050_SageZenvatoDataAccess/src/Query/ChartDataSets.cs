using System.Data;

namespace Sage.Zenvato.DataAccess.Query
{
    // The data sets the dashboard executors fill (their adapters map the query's "Table" onto the
    // table named here); each starts with that one empty table, which the fill gives its columns.

    /// <summary>Aging buckets of AgingExecutor/AgingExecutorSync, table "Chart".</summary>
    public class AgingDataSet : DataSet
    {
        public AgingDataSet() : base("AgingDataSet") { Tables.Add("Chart"); }
    }

    /// <summary>Account balances of AccountBalancesExecutor, table "Chart".</summary>
    public class AccountBalancesDataSet : DataSet
    {
        public AccountBalancesDataSet() : base("AccountBalancesDataSet") { Tables.Add("Chart"); }
    }

    /// <summary>Revenue per period of RevenueExecutor, table "Chart".</summary>
    public class RevenueDataSet : DataSet
    {
        public RevenueDataSet() : base("RevenueDataSet") { Tables.Add("Chart"); }
    }

    /// <summary>Transaction statuses of TranStatusExecutor, table "TransactionStatus".</summary>
    public class TranStatusDataSet : DataSet
    {
        public TranStatusDataSet() : base("TranStatusDataSet") { Tables.Add("TransactionStatus"); }
    }
}
