// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class ShipViaDataSet : DataSet
    {
        public ShipViaDataTable ShipVia => (ShipViaDataTable)Tables["ShipVia"];

        public ShipViaDataSet()
        {
            DataSetName = "ShipViaDataSet";
            Tables.Add(new ShipViaDataTable());
        }

        public partial class ShipViaDataTable : QBDataTable<ShipViaRow>
        {
            public ShipViaDataTable() : base("ShipVia", ("Key", typeof(int)), ("Name", typeof(string))) { }
            public ShipViaRow NewShipViaRow() => (ShipViaRow)NewRow();
            public void AddShipViaRow(ShipViaRow row) => Rows.Add(row);
        }

        public partial class ShipViaRow : QBDataRow
        {
            public ShipViaRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
        }
    }
}
