using System;
using System.Collections;
using System.Data;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.ListView
{
    /// <summary>
    /// A list of records (customers, invoices, tickets...) shown by a list window or a dashboard list
    /// module: it runs its 050 query mapper on the list-view thread-pool group, every column of the
    /// map selected, and raises DataLoaded with the rows once they are in.
    /// </summary>
    public abstract partial class ListViewControllerBase
    {
        private readonly ListViewBaseMapper m_mapper;
        private ListViewExecutor m_executor;

        protected ListViewControllerBase(DialogID dialogID, ListViewBaseMapper mapper)
        {
            DialogID = dialogID;
            m_mapper = mapper;
        }

        public DialogID DialogID { get; private set; }

        /// <summary>The rows of the last load, or null before the first.</summary>
        public DataTable Data { get; private set; }

        public bool IsLoading { get; private set; }

        /// <summary>Raised on a pool thread when a load has ended (Data holds its rows).</summary>
        public event EventHandler DataLoaded;

        /// <summary>Queues the list's query; DataLoaded follows when the rows are in.</summary>
        public void LoadData()
        {
            if (IsLoading)
                return;
            if (m_executor == null)
            {
                m_mapper.RuntimeData = RuntimeData;
                m_mapper.RequireFields = AllFields(m_mapper);
                m_executor = new ListViewExecutor(ZenvatoThreadPool.ThreadPoolGroupIds.ListViews, m_mapper);
                m_executor.DataUpdate += OnDataUpdate;
                m_executor.Canceled += OnDataUpdate;
            }
            IsLoading = true;
            m_executor.Execute(new ListViewQuerySettings { RuntimeData = RuntimeData });
        }

        public void CancelLoad()
        {
            if (IsLoading && m_executor != null)
                m_executor.Cancel();
        }

        private void OnDataUpdate(object sender, EventArgs e)
        {
            DataSet data = m_executor.TargetDataSet;
            Data = data.Tables.Count > 0 ? data.Tables[0] : null;
            IsLoading = false;
            DataLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>What the list's query needs to know besides its filters (a date, the period, the accounting basis), or null.</summary>
        protected virtual object RuntimeData
        {
            get { return null; }
        }

        /// <summary>The current accounting period's inventory figures, inactive items included.</summary>
        protected static InventoryRuntimeDataContainer CurrentPeriodInventory()
        {
            GLPeriods periods = GLPeriods.Instance;
            uint period = periods.CurrentPeriod;
            return new InventoryRuntimeDataContainer(period, periods.GetFromDateForPeriod(period), periods.GetToDateForPeriod(period), false, false);
        }

        /// <summary>The current period's bill of materials figures, as of the working date.</summary>
        protected static BOMRuntimeDataContainer CurrentPeriodBillOfMaterials()
        {
            GLPeriods periods = GLPeriods.Instance;
            uint period = periods.CurrentPeriod;
            return new BOMRuntimeDataContainer(period, periods.GetFromDateForPeriod(period), periods.GetToDateForPeriod(period), false, Company.WorkingDate, DateTime.MinValue);
        }

        /// <summary>Every field the map knows, read from its complexity map.</summary>
        private static RequiredMapperFields AllFields(ListViewBaseMapper mapper)
        {
            var fields = new RequiredMapperFields();
            mapper.BuildSchemaComplexityMap = true;
            foreach (DictionaryEntry entry in mapper)
                fields.Add(new RequiredMapField((string)entry.Key));
            mapper.BuildSchemaComplexityMap = false;
            return fields;
        }

        /// <summary>A company without users lets everyone in; else the user's read right decides.</summary>
        protected static bool HasRight(IPermissions permissions, PermissionType permission)
        {
            return (!Company.HasUsers && permissions is User) || permissions.CanRead(permission);
        }
    }
}
