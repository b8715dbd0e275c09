// The list-view controllers that the dashboard's list modules show and that the automation service
// hands to a list window (045): each names the edition feature and the permission its list needs and
// reads its rows through the list-view query mapper of 050 for it.
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.ListView
{
    public abstract partial class ListViewControllerBase
    {
        /// <summary>The controller of the list that the dialog id names, or null for a dialog that is no list.</summary>
        public static ListViewControllerBase CreateListViewController(DialogID dialogID)
        {
            switch (dialogID)
            {
                case DialogID.CustomerListDialog:
                case DialogID.dlgCustomer:
                    return new ListViewCustomerController(dialogID);
                case DialogID.VendorListDialog:
                case DialogID.dlgVendor:
                    return new ListViewVendorController(dialogID);
                case DialogID.EmployeeListDialog:
                    return new ListViewEmployeeController(dialogID);
                case DialogID.ContactListDialog:
                    return new ListViewContactController(dialogID);
                case DialogID.PaymentDialog:
                case DialogID.PaymentListDialog:
                    return new ListViewPaymentsController(dialogID);
                case DialogID.ReceiptDialog:
                case DialogID.ReceiptListDialog:
                case DialogID.dlgReceiptsListview:
                    return new ListViewReceiptsController(dialogID);
                case DialogID.FinanceChargesDialog:
                    return new ListViewFinanceChargesController(dialogID);
                case DialogID.SalesInvoiceListDialog:
                case DialogID.SalesInvoicesNotRecordedListDialog:
                case DialogID.dlgSalesInvoiceListview:
                    return new ListViewSalesInvoicesController(dialogID);
                case DialogID.SalesOrderListDialog:
                case DialogID.SalesOrdersNotInvoicedListDialog:
                case DialogID.dlgSalesOrderListView:
                    return new ListViewSalesOrderController(dialogID);
                case DialogID.SalesOrderBackorderDialog:
                    return new ListViewSalesBackorderController(dialogID);
                case DialogID.QuoteDialog:
                case DialogID.QuoteListDialog:
                case DialogID.dlgQuoteListview:
                    return new ListViewQuotesController(dialogID);
                case DialogID.ProposalDialog:
                case DialogID.ProposalListDialog:
                    return new ListViewProposalsController(dialogID);
                case DialogID.CreditMemoDialog:
                case DialogID.CreditMemoListDialog:
                case DialogID.dlgCustomerCreditMemoListview:
                    return new ListViewCreditMemosController(dialogID);
                case DialogID.VendorCreditMemoListDialog:
                case DialogID.VendorCreditMemosDialog:
                    return new ListViewVendorCreditMemoController(dialogID);
                case DialogID.PurchaseOrderDialog:
                case DialogID.PurchaseOrderListDialog:
                    return new ListViewPurchaseOrderController(dialogID);
                case DialogID.PurchaseListDialog:
                case DialogID.PurchaseBillsDialog:
                    return new ListViewPurchaseController(dialogID);
                case DialogID.WriteChecksDialog:
                    return new ListViewWriteChecksController(dialogID);
                case DialogID.GeneralJournalDialog:
                    return new ListViewGeneralJournalController(dialogID);
                case DialogID.PayrollListDialog:
                    return new ListViewPayrollController(dialogID);
                case DialogID.InventoryItemListDialog:
                    return new ListViewInventoryItemController(dialogID);
                case DialogID.InventoryAdjustmentsForJobDialog:
                    return new ListViewInventoryAdjustmentsController(dialogID);
                case DialogID.InventoryAdjustmentsForItemDialog:
                    return new ListViewInventoryAdjustmentForItemController(dialogID);
                case DialogID.ItemSerialNumbersDialog:
                    return new ListViewItemSerialNumbersController(dialogID);
                case DialogID.AssemblyComponentUseDialog:
                    return new ListViewAssemblyComponentUseController(dialogID);
                case DialogID.AssembliesBuiltUnbuiltDialog:
                    return new ListViewAssembliesBuiltUnbuiltController(dialogID);
                case DialogID.BillOfMaterialsForItemDialog:
                    return new ListViewBillOfMaterialsController(dialogID);
                case DialogID.ItemsByCustomerDialog:
                    return new ListViewItemByCustomerController(dialogID);
                case DialogID.VendorItemPurchaseDetailDialog:
                    return new ListViewItemPurchasesByVendorController(dialogID);
                case DialogID.TimeTicketListDialog:
                case DialogID.TimeTicketsDialog:
                    return new ListViewTimeTicketController(dialogID);
                case DialogID.ExpenseTicketListDialog:
                case DialogID.ExpenseTicketsDialog:
                    return new ListViewExpenseTicketsController(dialogID);
                case DialogID.WorkTicketDialog:
                    return new ListViewWorkTicketController(dialogID);
                case DialogID.InboxPerUserDialog:
                    return new ListViewInboxPerUserController(dialogID);
                case DialogID.CustomerRelatedJobsDialog:
                    return new ListViewJobsForCustomerController(dialogID);
                case DialogID.JobInfoDialog:
                    return new ListViewJobInfoController(dialogID);
                case DialogID.JobToDateProfitabilityDialog:
                    return new ListViewJobToDateProfitabilityController(dialogID);
                case DialogID.ChangeOrderListDialog:
                    return new ListViewChangeOrdersController(dialogID);
                case DialogID.ChangeOrdersForJobDialog:
                    return new ListViewChangeOrdersForJobController(dialogID);
                case DialogID.SalesInvoicesForJobDialog:
                    return new ListViewSalesInvoicesForJobController(dialogID);
                case DialogID.SalesOrdersForJobDialog:
                    return new ListViewSalesOrdersForJobController(dialogID);
                case DialogID.QuotesForJobDialog:
                    return new ListViewQuotesForJobController(dialogID);
                case DialogID.ProposalsForJobDialog:
                    return new ListViewProposalsForJobController(dialogID);
                case DialogID.ReceiptsAppliedToRevenueForJobDialog:
                    return new ListViewReceiptsAppliedToRevenuesForJobController(dialogID);
                case DialogID.PurchasesInventoryReceivedForJobDialog:
                    return new ListViewPurchasesInventoryReceivedForJobController(dialogID);
                case DialogID.PurchaseOrdersForJobDialog:
                    return new ListViewPurchaseOrdersForJobController(dialogID);
                case DialogID.TimeTicketsForJobDialog:
                    return new ListViewTimeTicketForJobController(dialogID);
                case DialogID.ExpenseTicketsForJobDialog:
                    return new ListViewExpenseTicketsForJobController(dialogID);
                case DialogID.GeneralJournalForJobDialog:
                    return new ListViewGeneralJournalForJobController(dialogID);
                case DialogID.PaymentsForJobDialog:
                    return new ListViewPaymentsForJobController(dialogID);
                case DialogID.PayrollEntriesForJobDialog:
                    return new ListViewPayrollEntriesForJobController(dialogID);
                case DialogID.CreditMemosForJobDialog:
                    return new ListViewCreditMemosForJobController(dialogID);
                case DialogID.VendorCreditMemosForJobDialog:
                    return new ListViewVendorCreditMemosForJobController(dialogID);
                case DialogID.WriteChecksForJobDialog:
                    return new ListViewWriteChecksForJobController(dialogID);
                default:
                    return null;
            }
        }
    }

    public class ListViewCustomerController : ListViewControllerBase
    {
        public ListViewCustomerController(DialogID dialogID) : base(dialogID, new CustomerListViewMap()) { }
        protected override object RuntimeData { get { return new CustomerRuntimeData(Company.WorkingDate, false); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Customers); }
    }

    public class ListViewVendorController : ListViewControllerBase
    {
        public ListViewVendorController(DialogID dialogID) : base(dialogID, new VendorListViewMap()) { }
        protected override object RuntimeData { get { return new VendorRuntimeDataContainer(Company.WorkingDate); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Vendors); }
    }

    public class ListViewEmployeeController : ListViewControllerBase
    {
        public ListViewEmployeeController(DialogID dialogID) : base(dialogID, new EmployeeListViewMap()) { }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Employees); }
    }

    public class ListViewContactController : ListViewControllerBase
    {
        public ListViewContactController(DialogID dialogID) : base(dialogID, new ListViewContactMap()) { }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Customers); }
    }

    public class ListViewPaymentsController : ListViewControllerBase
    {
        public ListViewPaymentsController(DialogID dialogID) : base(dialogID, new ListViewPaymentsMap()) { }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Payments); }
    }

    public class ListViewReceiptsController : ListViewControllerBase
    {
        public ListViewReceiptsController(DialogID dialogID) : base(dialogID, new ListViewReceiptsMap()) { }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Receipts); }
    }

    public class ListViewFinanceChargesController : ListViewControllerBase
    {
        public ListViewFinanceChargesController(DialogID dialogID) : base(dialogID, new ListViewFinanceChargesMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.SalesInvoicing); }
    }

    public class ListViewSalesInvoicesController : ListViewControllerBase
    {
        public ListViewSalesInvoicesController(DialogID dialogID) : base(dialogID, new ListViewSalesInvoicesMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.SalesInvoicing); }
    }

    public class ListViewSalesOrderController : ListViewControllerBase
    {
        public ListViewSalesOrderController(DialogID dialogID) : base(dialogID, new ListViewSalesOrdersMap()) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Sales Orders"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.SalesOrders); }
    }

    public class ListViewSalesBackorderController : ListViewControllerBase
    {
        public ListViewSalesBackorderController(DialogID dialogID) : base(dialogID, new ListViewSalesBackordersMap()) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Sales Orders"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.SalesOrders); }
    }

    public class ListViewQuotesController : ListViewControllerBase
    {
        public ListViewQuotesController(DialogID dialogID) : base(dialogID, new ListViewQuotesMap()) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Sales Quotes"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Quotes); }
    }

    public class ListViewProposalsController : ListViewControllerBase
    {
        public ListViewProposalsController(DialogID dialogID) : base(dialogID, new ListViewProposalsMap()) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Proposals"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Quotes); }
    }

    public class ListViewCreditMemosController : ListViewControllerBase
    {
        public ListViewCreditMemosController(DialogID dialogID) : base(dialogID, new ListViewCreditMemosMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.CustomerCreditMemo); }
    }

    public class ListViewVendorCreditMemoController : ListViewControllerBase
    {
        public ListViewVendorCreditMemoController(DialogID dialogID) : base(dialogID, new ListViewVendorCreditMemoMap()) { }
        protected override object RuntimeData { get { return new VendorCreditMemoRuntimeDataContainer(Company.Instance.IsCashBasis); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.VendorCreditMemo); }
    }

    public class ListViewPurchaseOrderController : ListViewControllerBase
    {
        public ListViewPurchaseOrderController(DialogID dialogID) : base(dialogID, new ListViewPurchaseOrdersMap()) { }
        protected override object RuntimeData { get { return new PurchaseOrderRuntimeDataContainer(Company.Instance.IsCashBasis); } }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.PurchaseOrders); }
    }

    public class ListViewPurchaseController : ListViewControllerBase
    {
        public ListViewPurchaseController(DialogID dialogID) : base(dialogID, new ListViewPurchaseMap()) { }
        protected override object RuntimeData { get { return new PurchaseRuntimeDataContainer(Company.Instance.IsCashBasis, Company.WorkingDate); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Purchases); }
    }

    public class ListViewWriteChecksController : ListViewControllerBase
    {
        public ListViewWriteChecksController(DialogID dialogID) : base(dialogID, new ListViewWriteChecksMap()) { }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Payments); }
    }

    public class ListViewGeneralJournalController : ListViewControllerBase
    {
        public ListViewGeneralJournalController(DialogID dialogID) : base(dialogID, new ListViewGeneralJournalMap()) { }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.GeneralJournal); }
    }

    public class ListViewPayrollController : ListViewControllerBase
    {
        public ListViewPayrollController(DialogID dialogID) : base(dialogID, new ListViewPayrollMap()) { }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Payroll"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Payroll); }
    }

    public class ListViewInventoryItemController : ListViewControllerBase
    {
        public ListViewInventoryItemController(DialogID dialogID) : base(dialogID, new InventoryItemListViewMap()) { }
        protected override object RuntimeData { get { return CurrentPeriodInventory(); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool CurrentUserHasAccess() { return HasRight(CompanyContext.Instance.CurrentUser, PermissionType.Inventory); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Inventory); }
    }

    public class ListViewInventoryAdjustmentsController : ListViewControllerBase
    {
        public ListViewInventoryAdjustmentsController(DialogID dialogID) : base(dialogID, new ListViewInventoryAdjustmentForJobMap()) { }
        protected override object RuntimeData { get { return new InventoryAdjustmentRuntimeDataContainer(false); } }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool CurrentUserHasAccess() { return HasRight(CompanyContext.Instance.CurrentUser, PermissionType.InventoryAdjustments); }
    }

    public class ListViewInventoryAdjustmentForItemController : ListViewControllerBase
    {
        public ListViewInventoryAdjustmentForItemController(DialogID dialogID) : base(dialogID, new ListViewInventoryAdjustmentMap()) { }
        protected override object RuntimeData { get { return new InventoryAdjustmentRuntimeDataContainer(false); } }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.InventoryAdjustments); }
    }

    public class ListViewItemSerialNumbersController : ListViewControllerBase
    {
        public ListViewItemSerialNumbersController(DialogID dialogID) : base(dialogID, new ListViewItemSerialNumbersMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool CurrentUserHasAccess() { return HasRight(CompanyContext.Instance.CurrentUser, PermissionType.Inventory); }
    }

    public class ListViewAssemblyComponentUseController : ListViewControllerBase
    {
        public ListViewAssemblyComponentUseController(DialogID dialogID) : base(dialogID, new ListViewAssemblyComponentUseMap()) { }
        protected override object RuntimeData { get { return CurrentPeriodInventory(); } }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Stock and Assemblies"); }
    }

    public class ListViewAssembliesBuiltUnbuiltController : ListViewControllerBase
    {
        public ListViewAssembliesBuiltUnbuiltController(DialogID dialogID) : base(dialogID, new ListViewAssembliesBuiltUnbuiltMap()) { }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Stock and Assemblies"); }
        public static bool CurrentUserHasAccess() { return HasRight(CompanyContext.Instance.CurrentUser, PermissionType.Inventory); }
        /// <summary>Whether opening a row opens its assembly (the list window) rather than the build transaction.</summary>
        public bool GetAssemblyIDFromSelectedRow { get; set; } = true;
    }

    public class ListViewBillOfMaterialsController : ListViewControllerBase
    {
        public ListViewBillOfMaterialsController(DialogID dialogID) : base(dialogID, new ListViewBillOfMaterialsMap()) { }
        protected override object RuntimeData { get { return CurrentPeriodBillOfMaterials(); } }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Stock and Assemblies"); }
    }

    public class ListViewItemByCustomerController : ListViewControllerBase
    {
        public ListViewItemByCustomerController(DialogID dialogID) : base(dialogID, new ListViewItemCustomersMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Inventory); }
    }

    public class ListViewItemPurchasesByVendorController : ListViewControllerBase
    {
        public ListViewItemPurchasesByVendorController(DialogID dialogID) : base(dialogID, new ListViewItemPurchasesByVendorMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Inventory); }
    }

    public class ListViewTimeTicketController : ListViewControllerBase
    {
        public ListViewTimeTicketController(DialogID dialogID) : base(dialogID, new ListViewTicketMap(ListViewTicketMap.TicketQueryToRun.TimeTicketsQuery)) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Time Billing"); }
        public static bool CurrentUserHasAccess() { return HasRight(CompanyContext.Instance.CurrentUser, PermissionType.TimeExpense); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.TimeExpense); }
    }

    public class ListViewExpenseTicketsController : ListViewControllerBase
    {
        public ListViewExpenseTicketsController(DialogID dialogID) : base(dialogID, new ListViewTicketMap(ListViewTicketMap.TicketQueryToRun.ExpenseTicketsQuery)) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Time Billing"); }
        public static bool CurrentUserHasAccess() { return HasRight(CompanyContext.Instance.CurrentUser, PermissionType.TimeExpense); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.TimeExpense); }
    }

    public class ListViewWorkTicketController : ListViewControllerBase
    {
        public ListViewWorkTicketController(DialogID dialogID) : base(dialogID, new ListViewWorkTicketMap()) { }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Stock and Assemblies"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.WorkTickets); }
    }

    public class ListViewInboxPerUserController : ListViewControllerBase
    {
        public ListViewInboxPerUserController(DialogID dialogID) : base(dialogID, new ListViewInboxPerUserMap()) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Workflow Notifications"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.WorkflowNotifications); }
    }

    public class ListViewJobsController : ListViewControllerBase
    {
        public ListViewJobsController(DialogID dialogID) : base(dialogID, new ListViewJobMap()) { }
        protected ListViewJobsController(DialogID dialogID, ListViewBaseMapper mapper) : base(dialogID, mapper) { }
        protected override object RuntimeData { get { return new JobsRuntimeDataContainer(false, Company.WorkingDate, false); } }
        public bool MetroStyle { get; set; }
    }

    public class ListViewJobsForCustomerController : ListViewJobsController
    {
        public ListViewJobsForCustomerController(DialogID dialogID) : base(dialogID, new ListViewJobsForCustomerMap()) { }
        protected override object RuntimeData { get { return new JobsRuntimeDataContainer(false, Company.WorkingDate, false); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Jobs); }
    }

    public class ListViewJobInfoController : ListViewControllerBase
    {
        public ListViewJobInfoController(DialogID dialogID) : base(dialogID, new ListViewJobMap()) { }
        protected override object RuntimeData { get { return new JobsRuntimeDataContainer(false, Company.WorkingDate, false); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Jobs); }
    }

    public class ListViewJobToDateProfitabilityController : ListViewControllerBase
    {
        public ListViewJobToDateProfitabilityController(DialogID dialogID) : base(dialogID, new ListViewJobToDateProfitabilityMap()) { }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.ReportJobs); }
    }

    public class ListViewChangeOrdersController : ListViewControllerBase
    {
        public ListViewChangeOrdersController(DialogID dialogID) : base(dialogID, new ListViewChangeOrdersMap()) { }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Jobs); }
    }

    public class ListViewChangeOrdersForJobController : ListViewControllerBase
    {
        public ListViewChangeOrdersForJobController(DialogID dialogID) : base(dialogID, new ListViewChangeOrdersMap()) { }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Jobs); }
    }

    public class ListViewSalesInvoicesForJobController : ListViewControllerBase
    {
        public ListViewSalesInvoicesForJobController(DialogID dialogID) : base(dialogID, new ListViewSalesInvoicesForJobMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.SalesInvoicing); }
    }

    public class ListViewSalesOrdersForJobController : ListViewControllerBase
    {
        public ListViewSalesOrdersForJobController(DialogID dialogID) : base(dialogID, new ListViewSalesOrdersForJobMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Sales Orders"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.SalesOrders); }
    }

    public class ListViewQuotesForJobController : ListViewControllerBase
    {
        public ListViewQuotesForJobController(DialogID dialogID) : base(dialogID, new ListViewQuotesForJobMap()) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Sales Quotes"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Quotes); }
    }

    public class ListViewProposalsForJobController : ListViewControllerBase
    {
        public ListViewProposalsForJobController(DialogID dialogID) : base(dialogID, new ListViewPropsoalsForJobMap()) { }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Proposals"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Quotes); }
    }

    public class ListViewReceiptsAppliedToRevenuesForJobController : ListViewControllerBase
    {
        public ListViewReceiptsAppliedToRevenuesForJobController(DialogID dialogID) : base(dialogID, new ListViewReceiptsAppliedToRevenuesForJobMap()) { }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Receipts); }
    }

    public class ListViewPurchasesInventoryReceivedForJobController : ListViewControllerBase
    {
        public ListViewPurchasesInventoryReceivedForJobController(DialogID dialogID) : base(dialogID, new ListViewPurchasesInventoryReceivedForJobMap()) { }
        protected override object RuntimeData { get { return new PurchaseRuntimeDataContainer(Company.Instance.IsCashBasis, Company.WorkingDate); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Purchases); }
    }

    public class ListViewPurchaseOrdersForJobController : ListViewControllerBase
    {
        public ListViewPurchaseOrdersForJobController(DialogID dialogID) : base(dialogID, new ListViewPurchaseOrdersForJobMap()) { }
        protected override object RuntimeData { get { return new PurchaseOrderRuntimeDataContainer(Company.Instance.IsCashBasis); } }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.PurchaseOrders); }
    }

    public class ListViewTimeTicketForJobController : ListViewControllerBase
    {
        public ListViewTimeTicketForJobController(DialogID dialogID) : base(dialogID, new ListViewTimeTicketForJobMap()) { }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Time Billing"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.TimeExpense); }
    }

    public class ListViewExpenseTicketsForJobController : ListViewControllerBase
    {
        public ListViewExpenseTicketsForJobController(DialogID dialogID) : base(dialogID, new ListViewTicketMap(ListViewTicketMap.TicketQueryToRun.ExpenseTicketsQuery)) { }
        public static bool AvalableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Time Billing"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.TimeExpense); }
    }

    public class ListViewGeneralJournalForJobController : ListViewControllerBase
    {
        public ListViewGeneralJournalForJobController(DialogID dialogID) : base(dialogID, new ListViewGeneralJournalForJobMap()) { }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.GeneralJournal); }
    }

    public class ListViewPaymentsForJobController : ListViewControllerBase
    {
        public ListViewPaymentsForJobController(DialogID dialogID) : base(dialogID, new ListViewPaymentsForJobMap()) { }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Payments); }
    }

    public class ListViewPayrollEntriesForJobController : ListViewControllerBase
    {
        public ListViewPayrollEntriesForJobController(DialogID dialogID) : base(dialogID, new ListViewPayrollEntriesForJobMap()) { }
        public static bool AvailableInCurrentFlavor() { return FlavorManager.FeatureEnabled("Payroll"); }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Payroll); }
    }

    public class ListViewCreditMemosForJobController : ListViewControllerBase
    {
        public ListViewCreditMemosForJobController(DialogID dialogID) : base(dialogID, new ListViewCreditMemosForJobMap()) { }
        protected override object RuntimeData { get { return Company.WorkingDate; } }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.CustomerCreditMemo); }
    }

    public class ListViewVendorCreditMemosForJobController : ListViewControllerBase
    {
        public ListViewVendorCreditMemosForJobController(DialogID dialogID) : base(dialogID, new ListViewVendorCreditMemosForJobMap()) { }
        protected override object RuntimeData { get { return new VendorCreditMemoRuntimeDataContainer(Company.Instance.IsCashBasis); } }
        public static bool AvalableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.VendorCreditMemo); }
    }

    public class ListViewWriteChecksForJobController : ListViewControllerBase
    {
        public ListViewWriteChecksForJobController(DialogID dialogID) : base(dialogID, new ListViewWriteChecksForJobMap()) { }
        public static bool AvailableInCurrentFlavor() { return true; }
        public static bool HasAccess(IPermissions permissions) { return HasRight(permissions, PermissionType.Payments); }
    }

}
