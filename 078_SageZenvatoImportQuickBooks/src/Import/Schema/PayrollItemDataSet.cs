// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class PayrollItemDataSet : DataSet
    {
        public PayrollItemDataTable PayrollItem => (PayrollItemDataTable)Tables["PayrollItem"];

        public PayrollItemDataSet()
        {
            DataSetName = "PayrollItemDataSet";
            Tables.Add(new PayrollItemDataTable());
        }

        public partial class PayrollItemDataTable : QBDataTable<PayrollItemRow>
        {
            public PayrollItemDataTable() : base("PayrollItem", ("Key", typeof(int)), ("Name", typeof(string)), ("Inactive", typeof(string)), ("PaymentItemType", typeof(string)), ("SpecialItem", typeof(string)), ("State", typeof(string)), ("TaxNumber", typeof(string)), ("AccountExpense", typeof(int)), ("AccountLiability", typeof(int)), ("AdjustGross", typeof(string)), ("BasedOnQuantity", typeof(string)), ("DefaultAmount", typeof(string)), ("Limit", typeof(decimal)), ("PriorToFUTA", typeof(string)), ("PriorToFederalWH", typeof(string)), ("PriorToMedicareC", typeof(string)), ("PriorToMedicareE", typeof(string)), ("PriorToSUTA", typeof(string)), ("PriorToSocialSecurityC", typeof(string)), ("PriorToSocialSecurityE", typeof(string)), ("PriorToStateDisablity", typeof(string)), ("PriorToStateWH", typeof(string))) { }
            public PayrollItemRow NewPayrollItemRow() => (PayrollItemRow)NewRow();
            public void AddPayrollItemRow(PayrollItemRow row) => Rows.Add(row);
        }

        public partial class PayrollItemRow : QBDataRow
        {
            public PayrollItemRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public string Inactive { get => GetString("Inactive"); set => this["Inactive"] = value; }
            public string PaymentItemType { get => GetString("PaymentItemType"); set => this["PaymentItemType"] = value; }
            public string SpecialItem { get => GetString("SpecialItem"); set => this["SpecialItem"] = value; }
            public string State { get => GetString("State"); set => this["State"] = value; }
            public string TaxNumber { get => GetString("TaxNumber"); set => this["TaxNumber"] = value; }
            public int AccountExpense { get => Get<int>("AccountExpense"); set => this["AccountExpense"] = value; }
            public int AccountLiability { get => Get<int>("AccountLiability"); set => this["AccountLiability"] = value; }
            public string AdjustGross { get => GetString("AdjustGross"); set => this["AdjustGross"] = value; }
            public string BasedOnQuantity { get => GetString("BasedOnQuantity"); set => this["BasedOnQuantity"] = value; }
            public string DefaultAmount { get => GetString("DefaultAmount"); set => this["DefaultAmount"] = value; }
            public decimal Limit { get => Get<decimal>("Limit"); set => this["Limit"] = value; }
            public string PriorToFUTA { get => GetString("PriorToFUTA"); set => this["PriorToFUTA"] = value; }
            public string PriorToFederalWH { get => GetString("PriorToFederalWH"); set => this["PriorToFederalWH"] = value; }
            public string PriorToMedicareC { get => GetString("PriorToMedicareC"); set => this["PriorToMedicareC"] = value; }
            public string PriorToMedicareE { get => GetString("PriorToMedicareE"); set => this["PriorToMedicareE"] = value; }
            public string PriorToSUTA { get => GetString("PriorToSUTA"); set => this["PriorToSUTA"] = value; }
            public string PriorToSocialSecurityC { get => GetString("PriorToSocialSecurityC"); set => this["PriorToSocialSecurityC"] = value; }
            public string PriorToSocialSecurityE { get => GetString("PriorToSocialSecurityE"); set => this["PriorToSocialSecurityE"] = value; }
            public string PriorToStateDisablity { get => GetString("PriorToStateDisablity"); set => this["PriorToStateDisablity"] = value; }
            public string PriorToStateWH { get => GetString("PriorToStateWH"); set => this["PriorToStateWH"] = value; }
        }
    }
}
