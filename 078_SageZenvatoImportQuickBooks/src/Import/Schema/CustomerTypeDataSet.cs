// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class CustomerTypeDataSet : DataSet
    {
        public CustomerTypeDataTable CustomerType => (CustomerTypeDataTable)Tables["CustomerType"];

        public CustomerTypeDataSet()
        {
            DataSetName = "CustomerTypeDataSet";
            Tables.Add(new CustomerTypeDataTable());
        }

        public partial class CustomerTypeDataTable : QBDataTable<CustomerTypeRow>
        {
            public CustomerTypeDataTable() : base("CustomerType", ("Key", typeof(int)), ("Name", typeof(string))) { }
            public CustomerTypeRow NewCustomerTypeRow() => (CustomerTypeRow)NewRow();
            public void AddCustomerTypeRow(CustomerTypeRow row) => Rows.Add(row);
        }

        public partial class CustomerTypeRow : QBDataRow
        {
            public CustomerTypeRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
        }
    }
}
