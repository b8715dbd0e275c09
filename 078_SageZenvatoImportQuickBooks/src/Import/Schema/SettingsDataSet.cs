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
            public CustomFieldLabelsDataTable() : base("CustomFieldLabels", ("Key", typeof(int))) { }
            public CustomFieldLabelsRow NewCustomFieldLabelsRow() => (CustomFieldLabelsRow)NewRow();
            public void AddCustomFieldLabelsRow(CustomFieldLabelsRow row) => Rows.Add(row);
        }

        public partial class CustomFieldLabelsRow : QBDataRow
        {
            public CustomFieldLabelsRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
        }
    }
}
