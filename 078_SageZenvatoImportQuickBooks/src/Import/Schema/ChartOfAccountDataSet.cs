// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class ChartOfAccountDataSet : DataSet
    {
        public ChartOfAccountDataTable ChartOfAccountTable => (ChartOfAccountDataTable)Tables["ChartOfAccount"];

        public ChartOfAccountDataSet()
        {
            DataSetName = "ChartOfAccountDataSet";
            Tables.Add(new ChartOfAccountDataTable());
        }

        public partial class ChartOfAccountDataTable : QBDataTable<ChartOfAccountRow>
        {
            public ChartOfAccountDataTable() : base("ChartOfAccount", ("Key", typeof(int)), ("AccountNumber", typeof(string)), ("AccountType", typeof(string)), ("Inactive", typeof(string)), ("LastDocNum", typeof(string)), ("Name", typeof(string)), ("SpecialAccount", typeof(string))) { }
            public ChartOfAccountRow NewChartOfAccountRow() => (ChartOfAccountRow)NewRow();
            public void AddChartOfAccountRow(ChartOfAccountRow row) => Rows.Add(row);
        }

        public partial class ChartOfAccountRow : QBDataRow
        {
            public ChartOfAccountRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string AccountNumber { get => GetString("AccountNumber"); set => this["AccountNumber"] = value; }
            public string AccountType { get => GetString("AccountType"); set => this["AccountType"] = value; }
            public string Inactive { get => GetString("Inactive"); set => this["Inactive"] = value; }
            public string LastDocNum { get => GetString("LastDocNum"); set => this["LastDocNum"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public string SpecialAccount { get => GetString("SpecialAccount"); set => this["SpecialAccount"] = value; }
        }
    }
}
