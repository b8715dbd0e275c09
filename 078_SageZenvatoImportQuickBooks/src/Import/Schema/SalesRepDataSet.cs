// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class SalesRepDataSet : DataSet
    {
        public SalesRepDataTable SalesRep => (SalesRepDataTable)Tables["SalesRep"];

        public SalesRepDataSet()
        {
            DataSetName = "SalesRepDataSet";
            Tables.Add(new SalesRepDataTable());
        }

        public partial class SalesRepDataTable : QBDataTable<SalesRepRow>
        {
            public SalesRepDataTable() : base("SalesRep", ("Key", typeof(int)), ("Entity", typeof(int)), ("Initials", typeof(string))) { }
            public SalesRepRow NewSalesRepRow() => (SalesRepRow)NewRow();
            public void AddSalesRepRow(SalesRepRow row) => Rows.Add(row);
        }

        public partial class SalesRepRow : QBDataRow
        {
            public SalesRepRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public int Entity { get => Get<int>("Entity"); set => this["Entity"] = value; }
            public string Initials { get => GetString("Initials"); set => this["Initials"] = value; }
        }
    }
}
