// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class TransactionDataSet : DataSet
    {
        public TranDocsDataTable TranDocs => (TranDocsDataTable)Tables["TranDocs"];
        public TranLinesDataTable TranLines => (TranLinesDataTable)Tables["TranLines"];
        public TranLinksDataTable TranLinks => (TranLinksDataTable)Tables["TranLinks"];
        public OrderTransactionMapDataTable OrderTransactionMap => (OrderTransactionMapDataTable)Tables["OrderTransactionMap"];
        public AssetAndCOGSDataTable AssetAndCOGS => (AssetAndCOGSDataTable)Tables["AssetAndCOGS"];

        public TransactionDataSet()
        {
            DataSetName = "TransactionDataSet";
            Tables.Add(new TranDocsDataTable());
            Tables.Add(new TranLinesDataTable());
            Tables.Add(new TranLinksDataTable());
            Tables.Add(new OrderTransactionMapDataTable());
            Tables.Add(new AssetAndCOGSDataTable());
        }

        public partial class TranDocsDataTable : QBDataTable<TranDocsRow>
        {
            public TranDocsDataTable() : base("TranDocs", ("Key", typeof(int)), ("TransactionType", typeof(string)), ("Date", typeof(DateTime)), ("DocumentNumber", typeof(string)), ("DocumentNumber2", typeof(string)), ("Memo", typeof(string)), ("DocumentMessage", typeof(string)), ("CustomerMessage", typeof(int)), ("FirstLink", typeof(int)), ("FirstTransaction", typeof(int)), ("SalesRepKey", typeof(int)), ("ShipDate", typeof(DateTime)), ("ShipmentMethod", typeof(int)), ("Terms", typeof(int)), ("Address1", typeof(string)), ("Address2", typeof(string)), ("Address3", typeof(string)), ("Address4", typeof(string)), ("Address5", typeof(string)), ("City", typeof(string)), ("State", typeof(string)), ("PostalCode", typeof(string)), ("CompanyAddress1", typeof(string)), ("CompanyAddress2", typeof(string)), ("CompanyAddress3", typeof(string)), ("CompanyAddress4", typeof(string)), ("CompanyAddress5", typeof(string)), ("CompanyCity", typeof(string)), ("CompanyState", typeof(string)), ("CompanyPostalCode", typeof(string))) { }
            public TranDocsRow NewTranDocsRow() => (TranDocsRow)NewRow();
            public void AddTranDocsRow(TranDocsRow row) => Rows.Add(row);
        }

        public partial class TranDocsRow : QBDataRow
        {
            public TranDocsRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string TransactionType { get => GetString("TransactionType"); set => this["TransactionType"] = value; }
            public DateTime Date { get => Get<DateTime>("Date"); set => this["Date"] = value; }
            public string DocumentNumber { get => GetString("DocumentNumber"); set => this["DocumentNumber"] = value; }
            public string DocumentNumber2 { get => GetString("DocumentNumber2"); set => this["DocumentNumber2"] = value; }
            public string Memo { get => GetString("Memo"); set => this["Memo"] = value; }
            public string DocumentMessage { get => GetString("DocumentMessage"); set => this["DocumentMessage"] = value; }
            public int CustomerMessage { get => Get<int>("CustomerMessage"); set => this["CustomerMessage"] = value; }
            public int FirstLink { get => Get<int>("FirstLink"); set => this["FirstLink"] = value; }
            public int FirstTransaction { get => Get<int>("FirstTransaction"); set => this["FirstTransaction"] = value; }
            public int SalesRepKey { get => Get<int>("SalesRepKey"); set => this["SalesRepKey"] = value; }
            public DateTime ShipDate { get => Get<DateTime>("ShipDate"); set => this["ShipDate"] = value; }
            public int ShipmentMethod { get => Get<int>("ShipmentMethod"); set => this["ShipmentMethod"] = value; }
            public int Terms { get => Get<int>("Terms"); set => this["Terms"] = value; }
            public string Address1 { get => GetString("Address1"); set => this["Address1"] = value; }
            public string Address2 { get => GetString("Address2"); set => this["Address2"] = value; }
            public string Address3 { get => GetString("Address3"); set => this["Address3"] = value; }
            public string Address4 { get => GetString("Address4"); set => this["Address4"] = value; }
            public string Address5 { get => GetString("Address5"); set => this["Address5"] = value; }
            public string City { get => GetString("City"); set => this["City"] = value; }
            public string State { get => GetString("State"); set => this["State"] = value; }
            public string PostalCode { get => GetString("PostalCode"); set => this["PostalCode"] = value; }
            public string CompanyAddress1 { get => GetString("CompanyAddress1"); set => this["CompanyAddress1"] = value; }
            public string CompanyAddress2 { get => GetString("CompanyAddress2"); set => this["CompanyAddress2"] = value; }
            public string CompanyAddress3 { get => GetString("CompanyAddress3"); set => this["CompanyAddress3"] = value; }
            public string CompanyAddress4 { get => GetString("CompanyAddress4"); set => this["CompanyAddress4"] = value; }
            public string CompanyAddress5 { get => GetString("CompanyAddress5"); set => this["CompanyAddress5"] = value; }
            public string CompanyCity { get => GetString("CompanyCity"); set => this["CompanyCity"] = value; }
            public string CompanyState { get => GetString("CompanyState"); set => this["CompanyState"] = value; }
            public string CompanyPostalCode { get => GetString("CompanyPostalCode"); set => this["CompanyPostalCode"] = value; }
        }

        public partial class TranLinesDataTable : QBDataTable<TranLinesRow>
        {
            public TranLinesDataTable() : base("TranLines", ("Key", typeof(int)), ("Document", typeof(int)), ("Line", typeof(uint)), ("TransactionType", typeof(string)), ("Date", typeof(DateTime)), ("DocumentMain", typeof(string)), ("DocumentNumber", typeof(string)), ("Due", typeof(DateTime)), ("Entity", typeof(uint)), ("EntityType", typeof(string)), ("Account", typeof(uint)), ("AccountType", typeof(string)), ("AccountAsset", typeof(int)), ("AccountCOGS", typeof(int)), ("DebitCOGS", typeof(int)), ("Amount", typeof(decimal)), ("Item", typeof(uint)), ("ItemType", typeof(string)), ("ItemCount", typeof(decimal)), ("UnitPrice", typeof(string)), ("InvoicedCount", typeof(decimal)), ("ReceivedCount", typeof(decimal)), ("IsClosed", typeof(string)), ("Memo", typeof(string)), ("NextTransaction", typeof(int)), ("PaymentMethod", typeof(int)), ("SalesTaxKey", typeof(int)), ("NoPost", typeof(string)))
            {
                // A line that doesn't say otherwise posts (the balances add up the lines with NoPost<>'T').
                Columns["NoPost"].DefaultValue = "F";
            }
            public TranLinesRow NewTranLinesRow() => (TranLinesRow)NewRow();
            public void AddTranLinesRow(TranLinesRow row) => Rows.Add(row);
        }

        public partial class TranLinesRow : QBDataRow
        {
            public TranLinesRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public int Document { get => Get<int>("Document"); set => this["Document"] = value; }
            public uint Line { get => Get<uint>("Line"); set => this["Line"] = value; }
            public string TransactionType { get => GetString("TransactionType"); set => this["TransactionType"] = value; }
            public DateTime Date { get => Get<DateTime>("Date"); set => this["Date"] = value; }
            public string DocumentMain { get => GetString("DocumentMain"); set => this["DocumentMain"] = value; }
            public string DocumentNumber { get => GetString("DocumentNumber"); set => this["DocumentNumber"] = value; }
            public DateTime Due { get => Get<DateTime>("Due"); set => this["Due"] = value; }
            public bool IsDueNull() => IsNull("Due");
            public uint Entity { get => Get<uint>("Entity"); set => this["Entity"] = value; }
            public string EntityType { get => GetString("EntityType"); set => this["EntityType"] = value; }
            public uint Account { get => Get<uint>("Account"); set => this["Account"] = value; }
            public int AccountAsset { get => Get<int>("AccountAsset"); set => this["AccountAsset"] = value; }
            public int AccountCOGS { get => Get<int>("AccountCOGS"); set => this["AccountCOGS"] = value; }
            public int DebitCOGS { get => Get<int>("DebitCOGS"); set => this["DebitCOGS"] = value; }
            public decimal Amount { get => Get<decimal>("Amount"); set => this["Amount"] = value; }
            public uint Item { get => Get<uint>("Item"); set => this["Item"] = value; }
            public string ItemType { get => GetString("ItemType"); set => this["ItemType"] = value; }
            public decimal ItemCount { get => Get<decimal>("ItemCount"); set => this["ItemCount"] = value; }
            public string UnitPrice { get => GetString("UnitPrice"); set => this["UnitPrice"] = value; }
            public decimal InvoicedCount { get => Get<decimal>("InvoicedCount"); set => this["InvoicedCount"] = value; }
            public decimal ReceivedCount { get => Get<decimal>("ReceivedCount"); set => this["ReceivedCount"] = value; }
            public string IsClosed { get => GetString("IsClosed"); set => this["IsClosed"] = value; }
            public string Memo { get => GetString("Memo"); set => this["Memo"] = value; }
            public int NextTransaction { get => Get<int>("NextTransaction"); set => this["NextTransaction"] = value; }
            public int PaymentMethod { get => Get<int>("PaymentMethod"); set => this["PaymentMethod"] = value; }
            public int SalesTaxKey { get => Get<int>("SalesTaxKey"); set => this["SalesTaxKey"] = value; }
        }

        public partial class TranLinksDataTable : QBDataTable<TranLinksRow>
        {
            public TranLinksDataTable() : base("TranLinks", ("Key", typeof(int)), ("TransactionType", typeof(string)), ("DocumentFrom", typeof(int)), ("LineFrom", typeof(int)), ("TransactionTypeTo", typeof(string)), ("DocumentTo", typeof(int)), ("LineTo", typeof(int)), ("Amount", typeof(decimal)), ("Balance", typeof(decimal)), ("Date", typeof(DateTime))) { }
            public TranLinksRow NewTranLinksRow() => (TranLinksRow)NewRow();
            public void AddTranLinksRow(TranLinksRow row) => Rows.Add(row);
        }

        public partial class TranLinksRow : QBDataRow
        {
            public TranLinksRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string TransactionType { get => GetString("TransactionType"); set => this["TransactionType"] = value; }
            public int DocumentFrom { get => Get<int>("DocumentFrom"); set => this["DocumentFrom"] = value; }
            public int LineFrom { get => Get<int>("LineFrom"); set => this["LineFrom"] = value; }
            public string TransactionTypeTo { get => GetString("TransactionTypeTo"); set => this["TransactionTypeTo"] = value; }
            public int DocumentTo { get => Get<int>("DocumentTo"); set => this["DocumentTo"] = value; }
            public int LineTo { get => Get<int>("LineTo"); set => this["LineTo"] = value; }
            public decimal Amount { get => Get<decimal>("Amount"); set => this["Amount"] = value; }
            public decimal Balance { get => Get<decimal>("Balance"); set => this["Balance"] = value; }
            public DateTime Date { get => Get<DateTime>("Date"); set => this["Date"] = value; }
        }

        public partial class OrderTransactionMapDataTable : QBDataTable<OrderTransactionMapRow>
        {
            public OrderTransactionMapDataTable() : base("OrderTransactionMap", ("TransactionKey", typeof(int)), ("TransactionType", typeof(string)), ("InvoiceLine", typeof(int)), ("OrderKey", typeof(int)), ("OrderLine", typeof(int))) { }
            public OrderTransactionMapRow NewOrderTransactionMapRow() => (OrderTransactionMapRow)NewRow();
            public void AddOrderTransactionMapRow(OrderTransactionMapRow row) => Rows.Add(row);
        }

        public partial class OrderTransactionMapRow : QBDataRow
        {
            public OrderTransactionMapRow(DataRowBuilder builder) : base(builder) { }
            public int TransactionKey { get => Get<int>("TransactionKey"); set => this["TransactionKey"] = value; }
            public string TransactionType { get => GetString("TransactionType"); set => this["TransactionType"] = value; }
            public int InvoiceLine { get => Get<int>("InvoiceLine"); set => this["InvoiceLine"] = value; }
            public int OrderKey { get => Get<int>("OrderKey"); set => this["OrderKey"] = value; }
            public int OrderLine { get => Get<int>("OrderLine"); set => this["OrderLine"] = value; }
        }

        public partial class AssetAndCOGSDataTable : QBDataTable<AssetAndCOGSRow>
        {
            public AssetAndCOGSDataTable() : base("AssetAndCOGS", ("Account", typeof(int)), ("Amount", typeof(decimal)), ("Date", typeof(DateTime))) { }
            public AssetAndCOGSRow NewAssetAndCOGSRow() => (AssetAndCOGSRow)NewRow();
            public void AddAssetAndCOGSRow(AssetAndCOGSRow row) => Rows.Add(row);
        }

        public partial class AssetAndCOGSRow : QBDataRow
        {
            public AssetAndCOGSRow(DataRowBuilder builder) : base(builder) { }
            public int Account { get => Get<int>("Account"); set => this["Account"] = value; }
            public decimal Amount { get => Get<decimal>("Amount"); set => this["Amount"] = value; }
            public DateTime Date { get => Get<DateTime>("Date"); set => this["Date"] = value; }
        }
    }
}
