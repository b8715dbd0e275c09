// The list windows the host opens by DialogID (the bridge image's Show...ListView hand-offs): a
// window over a list-view controller that loads the list's rows and shows them in a grid.
using System;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.ListView
{
    /// <summary>
    /// A list window: its controller's rows in a read-only grid, loaded when the window opens and
    /// shown when the load ends (the load runs on the list-view pool; the rows are bound on the
    /// window's thread).
    /// </summary>
    public class ListViewWindow : ZenvatoForm
    {
        private readonly DataGridView m_grid = new DataGridView();

        public ListViewWindow(ListViewControllerBase controller)
        {
            Controller = controller;
            m_grid.Dock = DockStyle.Fill;
            m_grid.ReadOnly = true;
            m_grid.AllowUserToAddRows = false;
            Controls.Add(m_grid);
            ClientSize = new System.Drawing.Size(640, 400);
            controller.DataLoaded += OnDataLoaded;
            Load += (s, e) => controller.LoadData();
            FormClosed += (s, e) =>
            {
                controller.DataLoaded -= OnDataLoaded;
                controller.CancelLoad();
            };
        }

        public ListViewControllerBase Controller { get; private set; }

        /// <summary>The grid of the list's rows.</summary>
        public DataGridView Grid
        {
            get { return m_grid; }
        }

        /// <summary>Raised on the window's thread once the loaded rows are shown.</summary>
        public event EventHandler RowsShown;

        private void OnDataLoaded(object sender, EventArgs e)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                m_grid.DataSource = Controller.Data;
                RowsShown?.Invoke(this, EventArgs.Empty);
            });
        }
    }

    /// <summary>The Customers list (the host's customer list view).</summary>
    [Dialog(DialogID.CustomerListView)]
    public class CustomerListView : ListViewWindow
    {
        public CustomerListView() : base(ListViewControllerBase.CreateListViewController(DialogID.CustomerListDialog))
        {
            Text = "Customers";
        }
    }
}
