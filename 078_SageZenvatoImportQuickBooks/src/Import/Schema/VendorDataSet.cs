// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class VendorDataSet : DataSet
    {
        public VendorDataTable _Vendor => (VendorDataTable)Tables["Vendor"];

        public VendorDataSet()
        {
            DataSetName = "VendorDataSet";
            Tables.Add(new VendorDataTable());
        }

        public partial class VendorDataTable : QBDataTable<VendorRow>
        {
            public VendorDataTable() : base("Vendor", ("Key", typeof(int)), ("Name", typeof(string)), ("CompanyName", typeof(string)), ("Account", typeof(string)), ("Address1", typeof(string)), ("Address2", typeof(string)), ("Address3", typeof(string)), ("Address4", typeof(string)), ("Address5", typeof(string)), ("City", typeof(string)), ("State", typeof(string)), ("PostalCode", typeof(string)), ("Contact", typeof(string)), ("CreditLimit", typeof(decimal)), ("CustomField1", typeof(string)), ("CustomField2", typeof(string)), ("CustomField3", typeof(string)), ("CustomField4", typeof(string)), ("CustomField5", typeof(string)), ("Email", typeof(string)), ("Inactive", typeof(string)), ("Phone", typeof(string)), ("Phone2", typeof(string)), ("PhoneFax", typeof(string)), ("TaxNumber", typeof(string)), ("Terms", typeof(int)), ("VendorType", typeof(int)), ("1099", typeof(string))) { }
            public VendorRow NewVendorRow() => (VendorRow)NewRow();
            public void AddVendorRow(VendorRow row) => Rows.Add(row);
        }

        public partial class VendorRow : QBDataRow
        {
            public VendorRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public string CompanyName { get => GetString("CompanyName"); set => this["CompanyName"] = value; }
            public string Account { get => GetString("Account"); set => this["Account"] = value; }
            public string Address1 { get => GetString("Address1"); set => this["Address1"] = value; }
            public string Address2 { get => GetString("Address2"); set => this["Address2"] = value; }
            public string Address3 { get => GetString("Address3"); set => this["Address3"] = value; }
            public string Address4 { get => GetString("Address4"); set => this["Address4"] = value; }
            public string Address5 { get => GetString("Address5"); set => this["Address5"] = value; }
            public string City { get => GetString("City"); set => this["City"] = value; }
            public string State { get => GetString("State"); set => this["State"] = value; }
            public string PostalCode { get => GetString("PostalCode"); set => this["PostalCode"] = value; }
            public string Contact { get => GetString("Contact"); set => this["Contact"] = value; }
            public decimal CreditLimit { get => Get<decimal>("CreditLimit"); set => this["CreditLimit"] = value; }
            public string CustomField1 { get => GetString("CustomField1"); set => this["CustomField1"] = value; }
            public string CustomField2 { get => GetString("CustomField2"); set => this["CustomField2"] = value; }
            public string CustomField3 { get => GetString("CustomField3"); set => this["CustomField3"] = value; }
            public string CustomField4 { get => GetString("CustomField4"); set => this["CustomField4"] = value; }
            public string CustomField5 { get => GetString("CustomField5"); set => this["CustomField5"] = value; }
            public string Email { get => GetString("Email"); set => this["Email"] = value; }
            public string Inactive { get => GetString("Inactive"); set => this["Inactive"] = value; }
            public string Phone { get => GetString("Phone"); set => this["Phone"] = value; }
            public string Phone2 { get => GetString("Phone2"); set => this["Phone2"] = value; }
            public string PhoneFax { get => GetString("PhoneFax"); set => this["PhoneFax"] = value; }
            public string TaxNumber { get => GetString("TaxNumber"); set => this["TaxNumber"] = value; }
            public int Terms { get => Get<int>("Terms"); set => this["Terms"] = value; }
            public int VendorType { get => Get<int>("VendorType"); set => this["VendorType"] = value; }
            public string _1099 { get => GetString("1099"); set => this["1099"] = value; }
        }
    }
}
