// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class PaymentTermsDataSet : DataSet
    {
        public PaymentTermsDataTable PaymentTerms => (PaymentTermsDataTable)Tables["PaymentTerms"];

        public PaymentTermsDataSet()
        {
            DataSetName = "PaymentTermsDataSet";
            Tables.Add(new PaymentTermsDataTable());
        }

        public partial class PaymentTermsDataTable : QBDataTable<PaymentTermsRow>
        {
            public PaymentTermsDataTable() : base("PaymentTerms", ("Key", typeof(int)), ("Name", typeof(string)), ("DateDriven", typeof(string)), ("DiscountBefore", typeof(int)), ("DiscountDays", typeof(int)), ("DiscountPercent", typeof(string)), ("DueBefore", typeof(int)), ("DueDays", typeof(int))) { }
            public PaymentTermsRow NewPaymentTermsRow() => (PaymentTermsRow)NewRow();
            public void AddPaymentTermsRow(PaymentTermsRow row) => Rows.Add(row);
        }

        public partial class PaymentTermsRow : QBDataRow
        {
            public PaymentTermsRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public string DateDriven { get => GetString("DateDriven"); set => this["DateDriven"] = value; }
            public int DiscountBefore { get => Get<int>("DiscountBefore"); set => this["DiscountBefore"] = value; }
            public int DiscountDays { get => Get<int>("DiscountDays"); set => this["DiscountDays"] = value; }
            public string DiscountPercent { get => GetString("DiscountPercent"); set => this["DiscountPercent"] = value; }
            public int DueBefore { get => Get<int>("DueBefore"); set => this["DueBefore"] = value; }
            public int DueDays { get => Get<int>("DueDays"); set => this["DueDays"] = value; }
        }
    }
}
