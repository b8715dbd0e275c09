// The list window that shows a list-view controller's rows (see ListViewControllerBase: "shown by a list
// window or a dashboard list module"), as the screen automation service (045) opens it through the
// window manager for its list requests, the controller being the window's argument: the rows in a grid,
// loaded when the window opens.
using System;
using System.Data;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.ListView
{
    [Dialog(DialogID.dlgCustomer)]
    [Dialog(DialogID.dlgVendor)]
    [Dialog(DialogID.dlgSalesInvoiceListview)]
    [Dialog(DialogID.dlgSalesOrderListView)]
    [Dialog(DialogID.dlgReceiptsListview)]
    [Dialog(DialogID.dlgCustomerCreditMemoListview)]
    [Dialog(DialogID.dlgQuoteListview)]
    public class ListViewWindow : Form
    {
        private readonly DataGridView m_grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            Name = "m_grid"
        };

        public ListViewWindow(ListViewControllerBase controller)
        {
            Controller = controller;
            Text = controller.DialogID.ToString();
            Width = 800;
            Height = 500;
            Controls.Add(m_grid);
            controller.DataLoaded += OnDataLoaded;
        }

        public ListViewControllerBase Controller { get; private set; }

        /// <summary>The rows the grid shows, or null before they are in.</summary>
        public DataTable Data
        {
            get { return m_grid.DataSource as DataTable; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Controller.LoadData();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Controller.DataLoaded -= OnDataLoaded;
            Controller.CancelLoad();
            base.OnFormClosed(e);
        }

        // Raised on a pool thread: the rows are shown on the window's.
        private void OnDataLoaded(object sender, EventArgs e)
        {
            if (!IsDisposed && IsHandleCreated)
                BeginInvoke((Action)(() => { if (!IsDisposed) m_grid.DataSource = Controller.Data; }));
        }
    }
}
