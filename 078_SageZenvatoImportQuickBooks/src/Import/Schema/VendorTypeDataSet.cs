// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class VendorTypeDataSet : DataSet
    {
        public VendorTypeDataTable VendorType => (VendorTypeDataTable)Tables["VendorType"];

        public VendorTypeDataSet()
        {
            DataSetName = "VendorTypeDataSet";
            Tables.Add(new VendorTypeDataTable());
        }

        public partial class VendorTypeDataTable : QBDataTable<VendorTypeRow>
        {
            public VendorTypeDataTable() : base("VendorType", ("Key", typeof(int)), ("Name", typeof(string))) { }
            public VendorTypeRow NewVendorTypeRow() => (VendorTypeRow)NewRow();
            public void AddVendorTypeRow(VendorTypeRow row) => Rows.Add(row);
        }

        public partial class VendorTypeRow : QBDataRow
        {
            public VendorTypeRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
        }
    }
}
