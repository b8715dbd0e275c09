// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class InventoryItemDataSet : DataSet
    {
        public InventoryItemDataTable InventoryItem => (InventoryItemDataTable)Tables["InventoryItem"];

        public InventoryItemDataSet()
        {
            DataSetName = "InventoryItemDataSet";
            Tables.Add(new InventoryItemDataTable());
        }

        public partial class InventoryItemDataTable : QBDataTable<InventoryItemRow>
        {
            public InventoryItemDataTable() : base("InventoryItem", ("Key", typeof(int)), ("Name", typeof(string)), ("ItemType", typeof(string)), ("Description", typeof(string)), ("PurchaseDescription", typeof(string)), ("InActive", typeof(string)), ("AccountAsset", typeof(int)), ("AccountCOGS", typeof(int)), ("AccountIncome", typeof(int)), ("PartItems", typeof(string)), ("PartQty", typeof(string)), ("BuildPoint", typeof(decimal)), ("ReorderPoint", typeof(decimal)), ("EnteredCost", typeof(decimal)), ("UnitPrice", typeof(string)), ("GroupCount", typeof(int)), ("SalesTax", typeof(int)), ("Taxable", typeof(string)), ("Vendor", typeof(int)), ("VendorTax", typeof(int))) { }
            public InventoryItemRow NewInventoryItemRow() => (InventoryItemRow)NewRow();
            public void AddInventoryItemRow(InventoryItemRow row) => Rows.Add(row);
        }

        public partial class InventoryItemRow : QBDataRow
        {
            public InventoryItemRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public string ItemType { get => GetString("ItemType"); set => this["ItemType"] = value; }
            public string Description { get => GetString("Description"); set => this["Description"] = value; }
            public string PurchaseDescription { get => GetString("PurchaseDescription"); set => this["PurchaseDescription"] = value; }
            public string InActive { get => GetString("InActive"); set => this["InActive"] = value; }
            public int AccountAsset { get => Get<int>("AccountAsset"); set => this["AccountAsset"] = value; }
            public int AccountCOGS { get => Get<int>("AccountCOGS"); set => this["AccountCOGS"] = value; }
            public int AccountIncome { get => Get<int>("AccountIncome"); set => this["AccountIncome"] = value; }
            public string PartItems { get => GetString("PartItems"); set => this["PartItems"] = value; }
            public string PartQty { get => GetString("PartQty"); set => this["PartQty"] = value; }
            public decimal BuildPoint { get => Get<decimal>("BuildPoint"); set => this["BuildPoint"] = value; }
            public decimal ReorderPoint { get => Get<decimal>("ReorderPoint"); set => this["ReorderPoint"] = value; }
            public decimal EnteredCost { get => Get<decimal>("EnteredCost"); set => this["EnteredCost"] = value; }
            public string UnitPrice { get => GetString("UnitPrice"); set => this["UnitPrice"] = value; }
            public int GroupCount { get => Get<int>("GroupCount"); set => this["GroupCount"] = value; }
            public int SalesTax { get => Get<int>("SalesTax"); set => this["SalesTax"] = value; }
            public string Taxable { get => GetString("Taxable"); set => this["Taxable"] = value; }
            public int Vendor { get => Get<int>("Vendor"); set => this["Vendor"] = value; }
            public int VendorTax { get => Get<int>("VendorTax"); set => this["VendorTax"] = value; }
        }
    }
}
