// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class EmployeeDataSet : DataSet
    {
        public EmployeeDataTable Employee => (EmployeeDataTable)Tables["Employee"];

        public EmployeeDataSet()
        {
            DataSetName = "EmployeeDataSet";
            Tables.Add(new EmployeeDataTable());
        }

        public partial class EmployeeDataTable : QBDataTable<EmployeeRow>
        {
            public EmployeeDataTable() : base("Employee", ("Key", typeof(int)), ("Name", typeof(string)), ("FirstName", typeof(string)), ("MiddleName", typeof(string)), ("LastName", typeof(string)), ("Initials", typeof(string)), ("Address1", typeof(string)), ("Address2", typeof(string)), ("City", typeof(string)), ("State", typeof(string)), ("PostalCode", typeof(string)), ("Email", typeof(string)), ("Phone", typeof(string)), ("Hired", typeof(DateTime)), ("Released", typeof(DateTime)), ("InActive", typeof(string)), ("SocialSecurityNumber", typeof(string))) { }
            public EmployeeRow NewEmployeeRow() => (EmployeeRow)NewRow();
            public void AddEmployeeRow(EmployeeRow row) => Rows.Add(row);
        }

        public partial class EmployeeRow : QBDataRow
        {
            public EmployeeRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public string FirstName { get => GetString("FirstName"); set => this["FirstName"] = value; }
            public string MiddleName { get => GetString("MiddleName"); set => this["MiddleName"] = value; }
            public string LastName { get => GetString("LastName"); set => this["LastName"] = value; }
            public string Initials { get => GetString("Initials"); set => this["Initials"] = value; }
            public string Address1 { get => GetString("Address1"); set => this["Address1"] = value; }
            public string Address2 { get => GetString("Address2"); set => this["Address2"] = value; }
            public string City { get => GetString("City"); set => this["City"] = value; }
            public string State { get => GetString("State"); set => this["State"] = value; }
            public string PostalCode { get => GetString("PostalCode"); set => this["PostalCode"] = value; }
            public string Email { get => GetString("Email"); set => this["Email"] = value; }
            public string Phone { get => GetString("Phone"); set => this["Phone"] = value; }
            public DateTime Hired { get => Get<DateTime>("Hired"); set => this["Hired"] = value; }
            public DateTime Released { get => Get<DateTime>("Released"); set => this["Released"] = value; }
            public string InActive { get => GetString("InActive"); set => this["InActive"] = value; }
            public string SocialSecurityNumber { get => GetString("SocialSecurityNumber"); set => this["SocialSecurityNumber"] = value; }
        }
    }
}
