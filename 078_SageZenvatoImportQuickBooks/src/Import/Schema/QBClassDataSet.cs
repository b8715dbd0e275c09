// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class QBClassDataSet : DataSet
    {
        public QBClassDataTable QBClass => (QBClassDataTable)Tables["QBClass"];

        public QBClassDataSet()
        {
            DataSetName = "QBClassDataSet";
            Tables.Add(new QBClassDataTable());
        }

        public partial class QBClassDataTable : QBDataTable<QBClassRow>
        {
            public QBClassDataTable() : base("QBClass", ("Key", typeof(int)), ("Name", typeof(string))) { }
            public QBClassRow NewQBClassRow() => (QBClassRow)NewRow();
            public void AddQBClassRow(QBClassRow row) => Rows.Add(row);
        }

        public partial class QBClassRow : QBDataRow
        {
            public QBClassRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
        }
    }
}
