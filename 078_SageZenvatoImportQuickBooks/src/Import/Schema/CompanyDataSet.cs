// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class CompanyDataSet : DataSet
    {
        public CompanyDataTable Company => (CompanyDataTable)Tables["Company"];

        public CompanyDataSet()
        {
            DataSetName = "CompanyDataSet";
            Tables.Add(new CompanyDataTable());
        }

        public partial class CompanyDataTable : QBDataTable<CompanyRow>
        {
            public CompanyDataTable() : base("Company", ("Address1", typeof(string)), ("Address2", typeof(string)), ("Address3", typeof(string)), ("Address4", typeof(string)), ("City", typeof(string)), ("CompanyName", typeof(string)), ("Country", typeof(string)), ("FederalNumber", typeof(string)), ("FiscalMonth", typeof(string)), ("LegalName", typeof(string)), ("PostalCode", typeof(string)), ("State", typeof(string)), ("State1", typeof(string)), ("State1TaxNumber", typeof(string)), ("StateCount", typeof(int)), ("TaxForm", typeof(string))) { }
            public CompanyRow NewCompanyRow() => (CompanyRow)NewRow();
            public void AddCompanyRow(CompanyRow row) => Rows.Add(row);
        }

        public partial class CompanyRow : QBDataRow
        {
            public CompanyRow(DataRowBuilder builder) : base(builder) { }
            public string Address1 { get => GetString("Address1"); set => this["Address1"] = value; }
            public string Address2 { get => GetString("Address2"); set => this["Address2"] = value; }
            public string Address3 { get => GetString("Address3"); set => this["Address3"] = value; }
            public string Address4 { get => GetString("Address4"); set => this["Address4"] = value; }
            public string City { get => GetString("City"); set => this["City"] = value; }
            public string CompanyName { get => GetString("CompanyName"); set => this["CompanyName"] = value; }
            public string Country { get => GetString("Country"); set => this["Country"] = value; }
            public string FederalNumber { get => GetString("FederalNumber"); set => this["FederalNumber"] = value; }
            public string FiscalMonth { get => GetString("FiscalMonth"); set => this["FiscalMonth"] = value; }
            public string LegalName { get => GetString("LegalName"); set => this["LegalName"] = value; }
            public string PostalCode { get => GetString("PostalCode"); set => this["PostalCode"] = value; }
            public string State { get => GetString("State"); set => this["State"] = value; }
            public string State1 { get => GetString("State1"); set => this["State1"] = value; }
            public string State1TaxNumber { get => GetString("State1TaxNumber"); set => this["State1TaxNumber"] = value; }
            public int StateCount { get => Get<int>("StateCount"); set => this["StateCount"] = value; }
            public string TaxForm { get => GetString("TaxForm"); set => this["TaxForm"] = value; }
        }
    }
}
