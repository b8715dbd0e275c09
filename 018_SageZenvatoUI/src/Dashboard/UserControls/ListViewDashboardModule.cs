using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Dashboard.Controllers;
using Sage.Zenvato.UI.ListView;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// A dashboard module that shows a list view (customers, invoices, tickets...) in a grid: the
    /// list-view controller of its dialog id reads the rows when the module loads and again on each
    /// refresh. Information modules (a record's header) have no filter control.
    /// </summary>
    public class ListViewDashboardModule : DashboardModule
    {
        private readonly bool m_isMyDashboardSource;
        private Control m_filterControl;
        protected readonly DataGridView m_grid;

        public ListViewDashboardModule(DialogID dialogID, int moduleType, bool isMyDashboardSource)
            : this(dialogID, moduleType, isMyDashboardSource, null, true)
        {
        }

        /// <param name="filterControl">The filter control shown above the list, or null for the plain one.</param>
        /// <param name="showFilter">Whether the module starts with a filter control.</param>
        public ListViewDashboardModule(DialogID dialogID, int moduleType, bool isMyDashboardSource, Control filterControl, bool showFilter)
        {
            IsDataModule = true;
            m_moduleType = moduleType;
            m_isMyDashboardSource = isMyDashboardSource;
            Controller = ListViewControllerBase.CreateListViewController(dialogID);
            ModuleTitle = ((DashboardModuleType)moduleType).GetDescription();

            m_grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                BackgroundColor = Color.White,
                BorderStyle = BorderStyle.None,
                Name = "m_grid"
            };
            panelTop.Controls.Add(m_grid);
            if (showFilter)
            {
                m_filterControl = filterControl ?? new Panel { Height = 28, Name = "m_filterControl" };
                m_filterControl.Dock = DockStyle.Top;
                panelTop.Controls.Add(m_filterControl);
            }
            if (Controller != null)
                Controller.DataLoaded += OnDataLoaded;
        }

        public ListViewControllerBase Controller { get; private set; }

        /// <summary>The rows the grid shows.</summary>
        public DataTable Data
        {
            get { return m_grid.DataSource as DataTable; }
        }

        public void RemoveFilterControl()
        {
            if (m_filterControl == null)
                return;
            panelTop.Controls.Remove(m_filterControl);
            m_filterControl.Dispose();
            m_filterControl = null;
        }

        public override void LoadModuleInternal()
        {
            base.LoadModuleInternal();
            Controller?.LoadData();
        }

        protected override void RefreshModuleInternal()
        {
            base.RefreshModuleInternal();
            Controller?.LoadData();
        }

        public override void CancelRefresh()
        {
            Controller?.CancelLoad();
        }

        public override void UnloadModuleInternal()
        {
            Controller?.CancelLoad();
            base.UnloadModuleInternal();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Controller != null)
                Controller.DataLoaded -= OnDataLoaded;
            base.Dispose(disposing);
        }

        private void OnDataLoaded(object sender, EventArgs e)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(ShowData);
            else
                ShowData();
        }

        private void ShowData()
        {
            if (IsDisposed)
                return;
            DataTimeStamp = DateTime.Now;
            m_grid.DataSource = ShownRows(Controller.Data);
        }

        /// <summary>The rows as the grid shows them.</summary>
        protected virtual DataTable ShownRows(DataTable rows)
        {
            return rows;
        }
    }

    /// <summary>A list module whose last row totals the list's number columns.</summary>
    public class ListViewDashboardModuleWithTotalRow : ListViewDashboardModule
    {
        public ListViewDashboardModuleWithTotalRow(DialogID dialogID, int moduleType, bool isMyDashboardSource)
            : base(dialogID, moduleType, isMyDashboardSource)
        {
        }

        protected override DataTable ShownRows(DataTable rows)
        {
            if (rows == null)
                return null;
            DataTable shown = rows.Copy();
            DataRow total = shown.NewRow();
            foreach (DataColumn column in shown.Columns)
            {
                if (column.DataType == typeof(decimal) || column.DataType == typeof(double) || column.DataType == typeof(float))
                {
                    decimal sum = 0;
                    foreach (DataRow row in rows.Rows)
                        if (row[column.Ordinal] != DBNull.Value)
                            sum += Convert.ToDecimal(row[column.Ordinal]);
                    total[column] = Convert.ChangeType(sum, column.DataType);
                }
            }
            shown.Rows.Add(total);
            return shown;
        }
    }

    /// <summary>A list module for one item's records (purchases by vendor, items by customer).</summary>
    public class ListViewWithItemSDEModule : ListViewDashboardModule
    {
        public ListViewWithItemSDEModule(DialogID dialogID, int moduleType, bool isMyDashboardSource)
            : base(dialogID, moduleType, isMyDashboardSource)
        {
        }
    }

    /// <summary>The jobs' to-date profitability, totalled.</summary>
    public class JobToDateProfitModule : ListViewDashboardModuleWithTotalRow
    {
        public JobToDateProfitModule(DialogID dialogID, int moduleType, bool isMyDashboardSource)
            : base(dialogID, moduleType, isMyDashboardSource)
        {
        }
    }

    /// <summary>The current user's workflow inbox.</summary>
    public class ListViewInboxPerUserModule : ListViewDashboardModule
    {
        public ListViewInboxPerUserModule(DialogID dialogID, int moduleType, bool isMyDashboardSource)
            : base(dialogID, moduleType, isMyDashboardSource)
        {
        }
    }
}
