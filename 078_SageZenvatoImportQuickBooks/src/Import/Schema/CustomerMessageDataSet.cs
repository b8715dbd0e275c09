// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class CustomerMessageDataSet : DataSet
    {
        public CustomerMessageDataTable CustomerMessage => (CustomerMessageDataTable)Tables["CustomerMessage"];

        public CustomerMessageDataSet()
        {
            DataSetName = "CustomerMessageDataSet";
            Tables.Add(new CustomerMessageDataTable());
        }

        public partial class CustomerMessageDataTable : QBDataTable<CustomerMessageRow>
        {
            public CustomerMessageDataTable() : base("CustomerMessage", ("Key", typeof(int)), ("Name", typeof(string))) { }
            public CustomerMessageRow NewCustomerMessageRow() => (CustomerMessageRow)NewRow();
            public void AddCustomerMessageRow(CustomerMessageRow row) => Rows.Add(row);
        }

        public partial class CustomerMessageRow : QBDataRow
        {
            public CustomerMessageRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
        }
    }
}
