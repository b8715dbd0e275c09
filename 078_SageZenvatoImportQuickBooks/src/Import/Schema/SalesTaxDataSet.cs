// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class SalesTaxDataSet : DataSet
    {
        public SalesTaxDataTable SalesTax => (SalesTaxDataTable)Tables["SalesTax"];

        public SalesTaxDataSet()
        {
            DataSetName = "SalesTaxDataSet";
            Tables.Add(new SalesTaxDataTable());
        }

        public partial class SalesTaxDataTable : QBDataTable<SalesTaxRow>
        {
            public SalesTaxDataTable() : base("SalesTax", ("Key", typeof(int)), ("Name", typeof(string)), ("Taxable", typeof(string))) { }
            public SalesTaxRow NewSalesTaxRow() => (SalesTaxRow)NewRow();
            public void AddSalesTaxRow(SalesTaxRow row) => Rows.Add(row);
        }

        public partial class SalesTaxRow : QBDataRow
        {
            public SalesTaxRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public string Taxable { get => GetString("Taxable"); set => this["Taxable"] = value; }
        }
    }
}
