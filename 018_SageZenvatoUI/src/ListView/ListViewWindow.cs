// The list windows the host opens by DialogID (the bridge image's Show...ListView hand-offs): a
// window over a list-view controller that loads the list's rows and shows them in a grid. The screen
// automation service (045) opens the window itself for its list requests, the controller being the
// window's argument.
using System;
using System.Data;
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
    [Dialog(DialogID.dlgCustomer)]
    [Dialog(DialogID.dlgVendor)]
    [Dialog(DialogID.dlgSalesInvoiceListview)]
    [Dialog(DialogID.dlgSalesOrderListView)]
    [Dialog(DialogID.dlgReceiptsListview)]
    [Dialog(DialogID.dlgCustomerCreditMemoListview)]
    [Dialog(DialogID.dlgQuoteListview)]
    public class ListViewWindow : ZenvatoForm
    {
        private readonly DataGridView m_grid = new DataGridView();
        private readonly string m_customerID;

        public ListViewWindow(ListViewControllerBase controller) : this(controller, null)
        {
        }

        /// <summary>A list of one customer's documents (the host names the customer), or of all when customerID is null.</summary>
        public ListViewWindow(ListViewControllerBase controller, string customerID)
        {
            Controller = controller;
            m_customerID = customerID;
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
                DataTable rows = Controller.Data;
                if (m_customerID != null && rows != null && rows.Columns.Contains("CustomerID"))
                    rows.DefaultView.RowFilter = "CustomerID = '" + m_customerID.Replace("'", "''") + "'";
                m_grid.DataSource = rows == null ? null : rows.DefaultView;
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

    // The other lists the host opens by DialogID, each over its list-view controller (the ones a
    // customer's documents can be listed for take the customer's ID).
    [Dialog(DialogID.ContactsListView)]
    public class ContactsListView : ListViewWindow { public ContactsListView() : base(ListViewControllerBase.CreateListViewController(DialogID.ContactListDialog)) { } }

    [Dialog(DialogID.VendorListView)]
    public class VendorListView : ListViewWindow { public VendorListView() : base(ListViewControllerBase.CreateListViewController(DialogID.VendorListDialog)) { } }

    [Dialog(DialogID.InvItemListView)]
    public class InvItemListView : ListViewWindow { public InvItemListView() : base(ListViewControllerBase.CreateListViewController(DialogID.InventoryItemListDialog)) { } }

    [Dialog(DialogID.EmployeeListView)]
    public class EmployeeListView : ListViewWindow { public EmployeeListView() : base(ListViewControllerBase.CreateListViewController(DialogID.EmployeeListDialog)) { } }

    [Dialog(DialogID.PurchaseListView)]
    public class PurchaseListView : ListViewWindow { public PurchaseListView() : base(ListViewControllerBase.CreateListViewController(DialogID.PurchaseListDialog)) { } }

    [Dialog(DialogID.PurchOrderListView)]
    public class PurchOrderListView : ListViewWindow { public PurchOrderListView() : base(ListViewControllerBase.CreateListViewController(DialogID.PurchaseOrderListDialog)) { } }

    [Dialog(DialogID.PaymentListView)]
    public class PaymentListView : ListViewWindow { public PaymentListView() : base(ListViewControllerBase.CreateListViewController(DialogID.PaymentListDialog)) { } }

    [Dialog(DialogID.VendCrMemoListView)]
    public class VendCrMemoListView : ListViewWindow { public VendCrMemoListView() : base(ListViewControllerBase.CreateListViewController(DialogID.VendorCreditMemoListDialog)) { } }

    [Dialog(DialogID.GenlJournalListView)]
    public class GenlJournalListView : ListViewWindow { public GenlJournalListView() : base(ListViewControllerBase.CreateListViewController(DialogID.GeneralJournalDialog)) { } }

    [Dialog(DialogID.PayrollEntryListView)]
    public class PayrollEntryListView : ListViewWindow { public PayrollEntryListView() : base(ListViewControllerBase.CreateListViewController(DialogID.PayrollListDialog)) { } }

    [Dialog(DialogID.WriteChecksListView)]
    public class WriteChecksListView : ListViewWindow { public WriteChecksListView() : base(ListViewControllerBase.CreateListViewController(DialogID.WriteChecksDialog)) { } }

    [Dialog(DialogID.lvChangeOrders)]
    public class ChangeOrdersListView : ListViewWindow { public ChangeOrdersListView() : base(ListViewControllerBase.CreateListViewController(DialogID.ChangeOrderListDialog)) { } }

    [Dialog(DialogID.SalesInvListView)]
    public class SalesInvListView : ListViewWindow
    {
        public SalesInvListView() : this(null) { }
        public SalesInvListView(string customerID) : base(ListViewControllerBase.CreateListViewController(DialogID.SalesInvoiceListDialog), customerID) { }
    }

    [Dialog(DialogID.SalesOrdersListView)]
    public class SalesOrdersListView : ListViewWindow
    {
        public SalesOrdersListView() : this(null) { }
        public SalesOrdersListView(string customerID) : base(ListViewControllerBase.CreateListViewController(DialogID.SalesOrderListDialog), customerID) { }
    }

    [Dialog(DialogID.QuotesListView)]
    public class QuotesListView : ListViewWindow
    {
        public QuotesListView() : this(null) { }
        public QuotesListView(string customerID) : base(ListViewControllerBase.CreateListViewController(DialogID.QuoteListDialog), customerID) { }
    }

    [Dialog(DialogID.ReceiptsListView)]
    public class ReceiptsListView : ListViewWindow
    {
        public ReceiptsListView() : this(null) { }
        public ReceiptsListView(string customerID) : base(ListViewControllerBase.CreateListViewController(DialogID.ReceiptListDialog), customerID) { }
    }

    [Dialog(DialogID.ProposalsListView)]
    public class ProposalsListView : ListViewWindow
    {
        public ProposalsListView() : this(null) { }
        public ProposalsListView(string customerID) : base(ListViewControllerBase.CreateListViewController(DialogID.ProposalListDialog), customerID) { }
    }

    [Dialog(DialogID.lvTimeTicket)]
    public class TimeTicketsListView : ListViewWindow
    {
        public TimeTicketsListView() : this(null) { }
        public TimeTicketsListView(string customerID) : base(ListViewControllerBase.CreateListViewController(DialogID.TimeTicketListDialog), customerID) { }
    }

    [Dialog(DialogID.lvExpenseTicket)]
    public class ExpenseTicketsListView : ListViewWindow
    {
        public ExpenseTicketsListView() : this(null) { }
        public ExpenseTicketsListView(string customerID) : base(ListViewControllerBase.CreateListViewController(DialogID.ExpenseTicketListDialog), customerID) { }
    }
}
