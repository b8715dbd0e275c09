// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class PaymentMethodsDataSet : DataSet
    {
        public PaymentMethodsDataTable PaymentMethods => (PaymentMethodsDataTable)Tables["PaymentMethods"];

        public PaymentMethodsDataSet()
        {
            DataSetName = "PaymentMethodsDataSet";
            Tables.Add(new PaymentMethodsDataTable());
        }

        public partial class PaymentMethodsDataTable : QBDataTable<PaymentMethodsRow>
        {
            public PaymentMethodsDataTable() : base("PaymentMethods", ("Key", typeof(int)), ("Name", typeof(string))) { }
            public PaymentMethodsRow NewPaymentMethodsRow() => (PaymentMethodsRow)NewRow();
            public void AddPaymentMethodsRow(PaymentMethodsRow row) => Rows.Add(row);
        }

        public partial class PaymentMethodsRow : QBDataRow
        {
            public PaymentMethodsRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
        }
    }
}
