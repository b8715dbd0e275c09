// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class CustomerJobDataSet : DataSet
    {
        public CustomerJobDataTable CustomerJob => (CustomerJobDataTable)Tables["CustomerJob"];

        public CustomerJobDataSet()
        {
            DataSetName = "CustomerJobDataSet";
            Tables.Add(new CustomerJobDataTable());
        }

        public partial class CustomerJobDataTable : QBDataTable<CustomerJobRow>
        {
            public CustomerJobDataTable() : base("CustomerJob", ("Key", typeof(int)), ("Name", typeof(string)), ("Parent", typeof(int)), ("NestLevel", typeof(int)), ("Account", typeof(string)), ("Balance", typeof(decimal)), ("BillAddress1", typeof(string)), ("BillAddress2", typeof(string)), ("BillAddress3", typeof(string)), ("BillAddress4", typeof(string)), ("BillAddress5", typeof(string)), ("BillCity", typeof(string)), ("BillState", typeof(string)), ("BillPostalCode", typeof(string)), ("CompanyName", typeof(string)), ("Contact", typeof(string)), ("CreditLimit", typeof(decimal)), ("CustomField1", typeof(string)), ("CustomField2", typeof(string)), ("CustomField3", typeof(string)), ("CustomField4", typeof(string)), ("CustomField5", typeof(string)), ("CustomerType", typeof(int)), ("Email", typeof(string)), ("InActive", typeof(string)), ("JobActualEnd", typeof(DateTime)), ("JobDescription", typeof(string)), ("JobProjectedEnd", typeof(DateTime)), ("JobStart", typeof(DateTime)), ("JobStatus", typeof(string)), ("JobType", typeof(int)), ("Notes", typeof(string)), ("Phone", typeof(string)), ("Phone2", typeof(string)), ("PhoneFax", typeof(string)), ("ReSaleNumber", typeof(string)), ("SalesRepKey", typeof(int)), ("ShipmentAddress1", typeof(string)), ("ShipmentAddress2", typeof(string)), ("ShipmentAddress3", typeof(string)), ("ShipmentAddress4", typeof(string)), ("ShipmentAddress5", typeof(string)), ("ShipmentCity", typeof(string)), ("ShipmentState", typeof(string)), ("ShipmentPostalCode", typeof(string)), ("TaxItem", typeof(int)), ("Terms", typeof(int))) { }
            public CustomerJobRow NewCustomerJobRow() => (CustomerJobRow)NewRow();
            public void AddCustomerJobRow(CustomerJobRow row) => Rows.Add(row);
        }

        public partial class CustomerJobRow : QBDataRow
        {
            public CustomerJobRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
            public int Parent { get => Get<int>("Parent"); set => this["Parent"] = value; }
            public int NestLevel { get => Get<int>("NestLevel"); set => this["NestLevel"] = value; }
            public string Account { get => GetString("Account"); set => this["Account"] = value; }
            public decimal Balance { get => Get<decimal>("Balance"); set => this["Balance"] = value; }
            public string BillAddress1 { get => GetString("BillAddress1"); set => this["BillAddress1"] = value; }
            public string BillAddress2 { get => GetString("BillAddress2"); set => this["BillAddress2"] = value; }
            public string BillAddress3 { get => GetString("BillAddress3"); set => this["BillAddress3"] = value; }
            public string BillAddress4 { get => GetString("BillAddress4"); set => this["BillAddress4"] = value; }
            public string BillAddress5 { get => GetString("BillAddress5"); set => this["BillAddress5"] = value; }
            public string BillCity { get => GetString("BillCity"); set => this["BillCity"] = value; }
            public string BillState { get => GetString("BillState"); set => this["BillState"] = value; }
            public string BillPostalCode { get => GetString("BillPostalCode"); set => this["BillPostalCode"] = value; }
            public string CompanyName { get => GetString("CompanyName"); set => this["CompanyName"] = value; }
            public string Contact { get => GetString("Contact"); set => this["Contact"] = value; }
            public decimal CreditLimit { get => Get<decimal>("CreditLimit"); set => this["CreditLimit"] = value; }
            public string CustomField1 { get => GetString("CustomField1"); set => this["CustomField1"] = value; }
            public string CustomField2 { get => GetString("CustomField2"); set => this["CustomField2"] = value; }
            public string CustomField3 { get => GetString("CustomField3"); set => this["CustomField3"] = value; }
            public string CustomField4 { get => GetString("CustomField4"); set => this["CustomField4"] = value; }
            public string CustomField5 { get => GetString("CustomField5"); set => this["CustomField5"] = value; }
            public int CustomerType { get => Get<int>("CustomerType"); set => this["CustomerType"] = value; }
            public string Email { get => GetString("Email"); set => this["Email"] = value; }
            public string InActive { get => GetString("InActive"); set => this["InActive"] = value; }
            public DateTime JobActualEnd { get => Get<DateTime>("JobActualEnd"); set => this["JobActualEnd"] = value; }
            public string JobDescription { get => GetString("JobDescription"); set => this["JobDescription"] = value; }
            public DateTime JobProjectedEnd { get => Get<DateTime>("JobProjectedEnd"); set => this["JobProjectedEnd"] = value; }
            public DateTime JobStart { get => Get<DateTime>("JobStart"); set => this["JobStart"] = value; }
            public string JobStatus { get => GetString("JobStatus"); set => this["JobStatus"] = value; }
            public int JobType { get => Get<int>("JobType"); set => this["JobType"] = value; }
            public string Notes { get => GetString("Notes"); set => this["Notes"] = value; }
            public string Phone { get => GetString("Phone"); set => this["Phone"] = value; }
            public string Phone2 { get => GetString("Phone2"); set => this["Phone2"] = value; }
            public string PhoneFax { get => GetString("PhoneFax"); set => this["PhoneFax"] = value; }
            public string ReSaleNumber { get => GetString("ReSaleNumber"); set => this["ReSaleNumber"] = value; }
            public int SalesRepKey { get => Get<int>("SalesRepKey"); set => this["SalesRepKey"] = value; }
            public string ShipmentAddress1 { get => GetString("ShipmentAddress1"); set => this["ShipmentAddress1"] = value; }
            public string ShipmentAddress2 { get => GetString("ShipmentAddress2"); set => this["ShipmentAddress2"] = value; }
            public string ShipmentAddress3 { get => GetString("ShipmentAddress3"); set => this["ShipmentAddress3"] = value; }
            public string ShipmentAddress4 { get => GetString("ShipmentAddress4"); set => this["ShipmentAddress4"] = value; }
            public string ShipmentAddress5 { get => GetString("ShipmentAddress5"); set => this["ShipmentAddress5"] = value; }
            public string ShipmentCity { get => GetString("ShipmentCity"); set => this["ShipmentCity"] = value; }
            public string ShipmentState { get => GetString("ShipmentState"); set => this["ShipmentState"] = value; }
            public string ShipmentPostalCode { get => GetString("ShipmentPostalCode"); set => this["ShipmentPostalCode"] = value; }
            public int TaxItem { get => Get<int>("TaxItem"); set => this["TaxItem"] = value; }
            public int Terms { get => Get<int>("Terms"); set => this["Terms"] = value; }
        }
    }
}
