using System.Data;

namespace Sage.Zenvato.Common.Query
{
    /// <summary>
    /// Aging buckets per customer or vendor (050's AgingExecutorSync with ReturnCustVendAgingList),
    /// one row each in table "Chart", which the fill gives its columns.
    /// </summary>
    public class CustVendAgingDataSet : DataSet
    {
        public CustVendAgingDataSet() : base("CustVendAgingDataSet") { Tables.Add("Chart"); }
    }
}
