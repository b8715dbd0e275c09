// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class SettingsDataSet : DataSet
    {
        public CustomFieldLabelsDataTable CustomFieldLabels => (CustomFieldLabelsDataTable)Tables["CustomFieldLabels"];

        public SettingsDataSet()
        {
            DataSetName = "SettingsDataSet";
            Tables.Add(new CustomFieldLabelsDataTable());
        }

        public partial class CustomFieldLabelsDataTable : QBDataTable<CustomFieldLabelsRow>
        {
            public CustomFieldLabelsDataTable() : base("CustomFieldLabels", ("VendorCustomLabel1", typeof(string)), ("VendorCustomLabel2", typeof(string)), ("VendorCustomLabel3", typeof(string)), ("VendorCustomLabel4", typeof(string)), ("VendorCustomLabel5", typeof(string)), ("CustomerCustomLabel1", typeof(string)), ("CustomerCustomLabel2", typeof(string)), ("CustomerCustomLabel3", typeof(string)), ("CustomerCustomLabel4", typeof(string)), ("CustomerCustomLabel5", typeof(string)), ("EmployeeCustomLabel1", typeof(string)), ("EmployeeCustomLabel2", typeof(string)), ("EmployeeCustomLabel3", typeof(string)), ("EmployeeCustomLabel4", typeof(string)), ("EmployeeCustomLabel5", typeof(string)), ("ItemCustomLabel1", typeof(string)), ("ItemCustomLabel2", typeof(string)), ("ItemCustomLabel3", typeof(string)), ("ItemCustomLabel4", typeof(string)), ("ItemCustomLabel5", typeof(string))) { }
            public CustomFieldLabelsRow NewCustomFieldLabelsRow() => (CustomFieldLabelsRow)NewRow();
            public void AddCustomFieldLabelsRow(CustomFieldLabelsRow row) => Rows.Add(row);
        }

        public partial class CustomFieldLabelsRow : QBDataRow
        {
            public CustomFieldLabelsRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
