// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class JobTypeDataSet : DataSet
    {
        public JobTypeDataTable JobType => (JobTypeDataTable)Tables["JobType"];

        public JobTypeDataSet()
        {
            DataSetName = "JobTypeDataSet";
            Tables.Add(new JobTypeDataTable());
        }

        public partial class JobTypeDataTable : QBDataTable<JobTypeRow>
        {
            public JobTypeDataTable() : base("JobType", ("Key", typeof(int)), ("Name", typeof(string))) { }
            public JobTypeRow NewJobTypeRow() => (JobTypeRow)NewRow();
            public void AddJobTypeRow(JobTypeRow row) => Rows.Add(row);
        }

        public partial class JobTypeRow : QBDataRow
        {
            public JobTypeRow(DataRowBuilder builder) : base(builder) { }
            public int Key { get => Get<int>("Key"); set => this["Key"] = value; }
            public string Name { get => GetString("Name"); set => this["Name"] = value; }
        }
    }
}
