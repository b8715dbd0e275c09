using System;
using System.Data;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI.Dashboard.Controllers
{
    /// <summary>
    /// The Vendors to Pay grid's rows: the posted, unpaid bills (050's bills-to-pay list), as vendor
    /// ID, vendor name, amount due and due date, read on the module's pool group.
    /// </summary>
    public class VendorsToPayGridController : GridController
    {
        private static readonly string[] Fields = { "VendorID", "VendorName", PurchaseListViewColumns.NetDue, "DueDate" };
        private readonly ListViewBillsToPayMap m_map = new ListViewBillsToPayMap();
        private ListViewExecutor m_executor;

        public VendorsToPayGridController(ZenvatoThreadPool.ThreadPoolGroupIds threadPoolId)
        {
            ThreadPoolID = threadPoolId;
        }

        public ZenvatoThreadPool.ThreadPoolGroupIds ThreadPoolID { get; set; }

        /// <summary>The name of the view (the module's cache key).</summary>
        public string ViewName { get; set; }

        /// <summary>The shape of the rows; cached rows of another version are not used.</summary>
        public string Version
        {
            get { return "1.0"; }
        }

        public void LoadSettings()
        {
            var required = new RequiredMapperFields();
            foreach (string field in Fields)
                required.Add(new RequiredMapField(field));
            m_map.RuntimeData = RuntimeData();
            m_map.RequireFields = required;
        }

        public void SaveSettings()
        {
        }

        /// <summary>Starts reading the rows.</summary>
        public void Load()
        {
            if (m_executor == null)
            {
                m_executor = new ListViewExecutor(ThreadPoolID, m_map);
                m_executor.DataUpdate += OnDataUpdate;
            }
            var settings = new ListViewQuerySettings { RuntimeData = RuntimeData() };
            settings.PrimarySort.FieldName = "DueDate";
            settings.PrimarySort.AscendingSort = true;
            m_executor.Execute(settings);
        }

        public void Refresh()
        {
            Load();
        }

        public void Unload()
        {
            m_executor?.Cancel();
        }

        /// <summary>The accounting basis and the working date, which decide what a bill still owes.</summary>
        private static PurchaseRuntimeDataContainer RuntimeData()
        {
            return new PurchaseRuntimeDataContainer(Company.Instance.IsCashBasis, Company.WorkingDate);
        }

        private void OnDataUpdate(object sender, EventArgs e)
        {
            DataSet data = m_executor.TargetDataSet;
            if (data.Tables.Count == 0)
                return;
            DataTable bills = data.Tables[0];
            DataTable rows = new DataTable(ViewName);
            rows.Columns.Add("Vendor ID", typeof(string));
            rows.Columns.Add("Vendor Name", typeof(string));
            rows.Columns.Add("Amount Due", typeof(decimal));
            rows.Columns.Add("Due Date", typeof(DateTime));
            foreach (DataRow bill in bills.Rows)
            {
                rows.Rows.Add(Convert.ToString(bill[Fields[0]]).Trim(), Convert.ToString(bill[Fields[1]]).Trim(),
                    -Convert.ToDecimal(bill[Fields[2]]), bill[Fields[3]] == DBNull.Value ? (object)DBNull.Value : Convert.ToDateTime(bill[Fields[3]]));
            }
            DataSource = rows;
            RaiseUpdate();
        }
    }
}
