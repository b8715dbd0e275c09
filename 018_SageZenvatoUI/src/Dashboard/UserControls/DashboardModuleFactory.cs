/*
 * Turns a DashboardModuleType value into a ready-to-place LayoutModule control, and answers
 * whether a module type may be shown and which dashboard category lists contain it.
 * CreateModuleByType first asks ModuleAllowed for the current user and returns null on refusal.
 * Otherwise it builds the matching control in one large switch, gives it the shared static font
 * and a name taken from the enum's description, and applies per-type sizing. Finally it stamps the
 * caller's moduleId onto the control. ModuleAllowed combines a per-type availability check with a
 * permission check. The static arrays at the end back the Is...Module membership tests, and
 * CreateModuleId builds the identifier strings that callers pass back in as moduleId.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.ListView;
using Sage.Zenvato.UI.Dashboard.Controllers;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// Contains the information for creating new instances of dashboard modules.
    /// </summary>
    public static class DashboardModuleFactory
    {
        #region Initial Layout Methods

        /// <summary>
        /// Returns a new instance of the module type requested. Returns null if the given dashboardModuleType
        /// is currently not available with the current license and/or context.
        /// </summary>
        /// <param name="moduleType"></param>
        /// <param name="moduleId"></param>
        /// <param name="isMyDashboardSource"></param>
        /// <returns></returns>
        public static LayoutModule CreateModuleByType(DashboardModuleType moduleType, string moduleId, bool isMyDashboardSource)
        {
            // The result starts as null and stays null in two cases: the type is refused by the
            // gate below, or the type has no case in the switch. Null is therefore the only "not
            // available" signal a caller receives, and the ModuleID assignment at the end is
            // skipped for it.
            LayoutModule returnedModule = null;
            // The gate runs before any control is constructed, so a refused type never creates a
            // control or its controller. This uses the one-argument overload, so the decision
            // always reflects CompanyContext.Instance.CurrentUser and never a caller-supplied
            // permission context.
            if (!ModuleAllowed(moduleType))
            {
                return returnedModule;
            }

            // Most cases follow one recipe. They construct the control with a DialogID, the same
            // enum value cast to int, and isMyDashboardSource. They then set Font to the shared
            // s_ModuleFont, set Name to the type's GetDescription() text, turn TabStop off and set
            // TabIndex to 1. Cases differ mainly in the concrete class, in whether the size is
            // fixed, and in a few extra controller or panel settings.
            switch (moduleType)
            {               
                case DashboardModuleType.Information:
                    // This is the first of four "information strip" cases; VendorInfo,
                    // CustomerInformationForJob and JobInfo follow the same steps. This
                    // constructor overload takes two extra arguments, null and false, which the
                    // plain list cases do not pass. The filter control is removed straight after
                    // construction and before any sizing, so the height fixed below applies to the
                    // module without its filter control.
                    ListViewDashboardModule information = new ListViewDashboardModule(DialogID.CustomerListDialog, (int)DashboardModuleType.Information, isMyDashboardSource, null, false);                                          
                                        information.RemoveFilterControl();
                                            information.Font = s_ModuleFont;
                                            information.Name = DashboardModuleType.Information.GetDescription();
                                            information.TabStop = false;
                                            information.TabIndex = 1;
                                            information.TitleBarVisible = true;
                                            information.BottomPanelVisible = false;
                                            // Resizing is limited to the horizontal direction, and
                                            // both Size and MinModuleSize have their heights
                                            // pinned to INFORATION_MODULE_HEIGHT (122), while each
                                            // width keeps whatever the constructor produced. For
                                            // example, a constructor width of 400 and minimum
                                            // width of 200 become Size 400x122 and MinModuleSize
                                            // 200x122, so the strip can widen but its height stays
                                            // fixed.
                                            information.sizingMode = LayoutModule.SizingMode.HorizontalOnly;
                                            information.Size = new Size(information.Size.Width, INFORATION_MODULE_HEIGHT);
                                            information.MinModuleSize = new Size(information.MinModuleSize.Width, INFORATION_MODULE_HEIGHT);                                    
                        returnedModule = information;
                    break;
                case DashboardModuleType.CustomerList:
                    // CustomerList opens the same CustomerListDialog as Information and shares its
                    // gate in ModuleAllowed. It uses the short constructor, keeps its filter
                    // control and keeps the constructor's default size and sizing mode. The two
                    // types therefore yield differently configured modules over the same dialog.
                    returnedModule = new ListViewDashboardModule(DialogID.CustomerListDialog, (int)DashboardModuleType.CustomerList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.CustomerList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };

                    break;
                case DashboardModuleType.Payments:
                    // Payments uses PaymentDialog and a plain ListViewDashboardModule at its
                    // default size. PaymentsList further down uses a different dialog and the
                    // total-row variant. In ModuleAllowed both are gated by the same
                    // ListViewPaymentsController checks.
                    returnedModule = new ListViewDashboardModule(DialogID.PaymentDialog, (int)DashboardModuleType.Payments, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.Payments.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };

                    break;
                case DashboardModuleType.ReceivedPayment:
                    returnedModule = new ListViewDashboardModule(DialogID.ReceiptDialog, (int)DashboardModuleType.ReceivedPayment, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ReceivedPayment.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };

                    break;
                case DashboardModuleType.FinanceCharges:
                    // FinanceCharges is a plain list module at the default size. Its gate in
                    // ModuleAllowed takes the availability check from the sales-invoice controller
                    // and the access check from the finance-charges controller.
                    returnedModule = new ListViewDashboardModule(DialogID.FinanceChargesDialog, (int)DashboardModuleType.FinanceCharges, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.FinanceCharges.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.SalesInvoicesList:
                    // The object initializer sets Size to 518x360 before the next statement reads
                    // it. MinModuleSize therefore equals the starting size, and the module cannot
                    // be made smaller than it first appears. Several later cases repeat this fixed
                    // 518x360 pattern.
                    ListViewDashboardModule salesInvoicesListModule = new ListViewDashboardModule(DialogID.SalesInvoiceListDialog, (int)DashboardModuleType.SalesInvoicesList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SalesInvoicesList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    // This copy must come after the initializer. If the assignment were moved into
                    // the initializer or placed before it, it would read the constructor's default
                    // size instead of 518x360.
                    salesInvoicesListModule.MinModuleSize = salesInvoicesListModule.Size;
                    returnedModule = salesInvoicesListModule;
                    break;
                case DashboardModuleType.SalesOrdersList:
                    // SalesOrdersList repeats the fixed 518x360 pattern with SalesOrderListDialog,
                    // and its MinModuleSize is copied from that size two statements later.
                    ListViewDashboardModule salesOrdersListModule = new ListViewDashboardModule(DialogID.SalesOrderListDialog, (int)DashboardModuleType.SalesOrdersList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SalesOrdersList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    salesOrdersListModule.MinModuleSize = salesOrdersListModule.Size;
                    returnedModule = salesOrdersListModule;
                    break;
                case DashboardModuleType.SalesOrdersNotInvoicedList:
                    // This is the first of the ListViewDashboardModuleWithTotalRow cases. The
                    // constructor arguments and the common properties match the plain list module,
                    // and no size is set, so the control keeps its constructor's default
                    // dimensions. Its gate reuses the same sales-order controller checks as
                    // SalesOrdersList.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.SalesOrdersNotInvoicedListDialog, (int)DashboardModuleType.SalesOrdersNotInvoicedList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SalesOrdersNotInvoicedList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.SalesInvoicesNotRecordedList:
                    // SalesInvoicesNotRecordedList is built like the case above. It shares the
                    // sales-invoice controller gate with SalesInvoicesList, so both become
                    // available or unavailable together.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.SalesInvoicesNotRecordedListDialog, (int)DashboardModuleType.SalesInvoicesNotRecordedList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SalesInvoicesNotRecordedList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.QuotesList:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.QuoteListDialog, (int)DashboardModuleType.QuotesList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.QuotesList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.ReceiptsList:
                    // ReceiptsList shares the receipts controller gate with ReceivedPayment,
                    // although ReceivedPayment uses ReceiptDialog and a plain list module while
                    // this case uses ReceiptListDialog with a total row.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.ReceiptListDialog, (int)DashboardModuleType.ReceiptsList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ReceiptsList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.PaymentsList:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.PaymentListDialog, (int)DashboardModuleType.PaymentsList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PaymentsList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.PurchasesList:
                    // PurchasesList uses PurchaseOrderListDialog and a total row at the default
                    // size. It shares the purchase-order controller gate with the PurchaseOrder
                    // case below, which uses a different dialog and a fixed size.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.PurchaseOrderListDialog, (int)DashboardModuleType.PurchasesList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PurchasesList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.TimeTicket:
                    // TimeTicket combines the total-row variant with the fixed 518x360 size and
                    // minimum. Its gate calls CurrentUserHasAccess() instead of using the supplied
                    // permission context.
                    ListViewDashboardModuleWithTotalRow timeTicketModule = new ListViewDashboardModuleWithTotalRow(DialogID.TimeTicketListDialog, (int)DashboardModuleType.TimeTicket, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.TimeTicket.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    timeTicketModule.MinModuleSize = timeTicketModule.Size;
                    returnedModule = timeTicketModule;
                    break;
                case DashboardModuleType.ExpenseTicket:
                    // ExpenseTicket mirrors TimeTicket: a total row, a fixed 518x360 size with
                    // MinModuleSize copied from it, and a gate based on CurrentUserHasAccess().
                    ListViewDashboardModuleWithTotalRow expenseTicketModule = new ListViewDashboardModuleWithTotalRow(DialogID.ExpenseTicketListDialog, (int)DashboardModuleType.ExpenseTicket, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ExpenseTicket.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    expenseTicketModule.MinModuleSize = expenseTicketModule.Size;
                    returnedModule = expenseTicketModule;
                    break;
                case DashboardModuleType.ItemSerialNumbers:
                    // ItemSerialNumbers is a plain list module with the fixed 518x360 size and
                    // minimum.
                    ListViewDashboardModule itemSerialNumbersModule = new ListViewDashboardModule(DialogID.ItemSerialNumbersDialog, (int)DashboardModuleType.ItemSerialNumbers, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ItemSerialNumbers.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    itemSerialNumbersModule.MinModuleSize = itemSerialNumbersModule.Size;
                    returnedModule = itemSerialNumbersModule;
                    break;
                case DashboardModuleType.AssemblyComponentUse:
                    // AssemblyComponentUse keeps its default size. Its gate checks availability on
                    // the assembly-component controller but checks access on the inventory-item
                    // controller.
                    returnedModule = new ListViewDashboardModule(DialogID.AssemblyComponentUseDialog, (int)DashboardModuleType.AssemblyComponentUse, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.AssemblyComponentUse.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.AssembliesBuiltUnbuilt:
                    // This case uses plain statements instead of an object initializer because it
                    // adjusts the controller afterwards. Size is still assigned before
                    // MinModuleSize copies it, giving a 518x360 minimum.
                    ListViewDashboardModule assembliesBuiltUnbuiltModule = new ListViewDashboardModule(DialogID.AssembliesBuiltUnbuiltDialog, (int)DashboardModuleType.AssembliesBuiltUnbuilt, isMyDashboardSource);
                    assembliesBuiltUnbuiltModule.Font = s_ModuleFont;
                    assembliesBuiltUnbuiltModule.Name = DashboardModuleType.AssembliesBuiltUnbuilt.GetDescription();
                    assembliesBuiltUnbuiltModule.TabStop = false;
                    assembliesBuiltUnbuiltModule.TabIndex = 1;
                    assembliesBuiltUnbuiltModule.Size = new Size(518, 360);
                    assembliesBuiltUnbuiltModule.MinModuleSize = assembliesBuiltUnbuiltModule.Size;
                    // The controller flag is switched off only when the module is built for "my
                    // dashboard". The as-cast and null test mean that if Controller is null or of
                    // another type, the flag is left alone and the module is still returned
                    // normally.
                    if (isMyDashboardSource)
                    {
                        ListViewAssembliesBuiltUnbuiltController c = assembliesBuiltUnbuiltModule.Controller as ListViewAssembliesBuiltUnbuiltController;
                        if(c!= null)
                         c.GetAssemblyIDFromSelectedRow = false;
                    }

                    returnedModule = assembliesBuiltUnbuiltModule;
                    break;
                case DashboardModuleType.CreditMemo:
                    // CreditMemo uses the fixed 518x360 pattern with a plain list module. It is
                    // gated by the credit-memo controller, which also gates CreditMemosList.
                    ListViewDashboardModule creditMemoModule = new ListViewDashboardModule(DialogID.CreditMemoDialog, (int)DashboardModuleType.CreditMemo, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.CreditMemo.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    creditMemoModule.MinModuleSize = creditMemoModule.Size;
                    returnedModule = creditMemoModule;
                    break;
                case DashboardModuleType.Quote:
                    // Quote and Proposal below both follow the same fixed-size plain-list pattern.
                    // Each shares its gate with the matching QuotesList or ProposalsList type.
                    ListViewDashboardModule quoteModule = new ListViewDashboardModule(DialogID.QuoteDialog, (int)DashboardModuleType.Quote, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.Quote.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    quoteModule.MinModuleSize = quoteModule.Size;
                    returnedModule = quoteModule;
                    break;
                case DashboardModuleType.Proposal:
                    ListViewDashboardModule proposalModule = new ListViewDashboardModule(DialogID.ProposalDialog, (int)DashboardModuleType.Proposal, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.Proposal.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    proposalModule.MinModuleSize = proposalModule.Size;
                    returnedModule = proposalModule;
                    break;
                case DashboardModuleType.JobsForCustomer:
                    // The next statement casts Controller directly to ListViewJobsController and
                    // sets MetroStyle before any other property. Because it is a direct cast, a
                    // controller of another type raises an InvalidCastException and a null
                    // controller raises a NullReferenceException, either of which leaves this
                    // method without returning a module. The module keeps the constructor's
                    // default size.
                    ListViewDashboardModule jobsForCustomerModule = new ListViewDashboardModule(DialogID.CustomerRelatedJobsDialog, (int)DashboardModuleType.JobsForCustomer, isMyDashboardSource);
                    ((ListViewJobsController)jobsForCustomerModule.Controller).MetroStyle = true;
                    jobsForCustomerModule.Font = s_ModuleFont;
                    jobsForCustomerModule.Name = DashboardModuleType.JobsForCustomer.GetDescription();
                    jobsForCustomerModule.TabStop = false;
                    jobsForCustomerModule.TabIndex = 1;
                    returnedModule = jobsForCustomerModule;
                    break;
                case DashboardModuleType.ItemsByCustomer:
                    // ItemsByCustomer uses the ListViewWithItemSDEModule class rather than a plain
                    // list. It follows the fixed 518x360 pattern with MinModuleSize copied
                    // afterwards.
                    ListViewWithItemSDEModule itemsByCustomerModule = new ListViewWithItemSDEModule(DialogID.ItemsByCustomerDialog,
                        (int)DashboardModuleType.ItemsByCustomer, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ItemsByCustomer.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    itemsByCustomerModule.MinModuleSize = itemsByCustomerModule.Size;
                    returnedModule = itemsByCustomerModule;
                    break;
                case DashboardModuleType.InventoryListModule:
                    // The inventory list and inventory adjustments cases below both use the fixed
                    // 518x360 size and minimum. InventoryListModule shares its gate with
                    // InventoryItemsReorders, although that type builds a flow module.
                    ListViewDashboardModule inventoryListModule = new ListViewDashboardModule(DialogID.InventoryItemListDialog, (int)DashboardModuleType.InventoryListModule, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.InventoryListModule.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    inventoryListModule.MinModuleSize = inventoryListModule.Size;
                    returnedModule = inventoryListModule;
                    break;
                case DashboardModuleType.InventoryAdjustmentsFlow:
                    ListViewDashboardModule inventoryAdjustmentsModule = new ListViewDashboardModule(DialogID.InventoryAdjustmentsForItemDialog, (int)DashboardModuleType.InventoryAdjustmentsFlow, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.InventoryAdjustmentsFlow.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    inventoryAdjustmentsModule.MinModuleSize = inventoryAdjustmentsModule.Size;
                    returnedModule = inventoryAdjustmentsModule;
                    break;
                case DashboardModuleType.PurchaseOrder:
                    // PurchaseOrder uses the fixed 518x360 size and minimum. In ModuleAllowed it
                    // is gated by the same purchase-order controller as PurchasesList.
                    ListViewDashboardModule purchaseOrderModule = new ListViewDashboardModule(DialogID.PurchaseOrderDialog, (int)DashboardModuleType.PurchaseOrder, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PurchaseOrder.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    purchaseOrderModule.MinModuleSize = purchaseOrderModule.Size;
                    returnedModule = purchaseOrderModule;
                    break;
                case DashboardModuleType.VendorInfo:
                    // VendorInfo applies the same information-strip steps as Information,
                    // including removing the filter control, horizontal-only sizing and the 122
                    // height, but over VendorListDialog. VendorList below opens the same dialog as
                    // an ordinary resizable list and shares this gate.
                    ListViewDashboardModule vendorInformation = new ListViewDashboardModule(DialogID.VendorListDialog, (int)DashboardModuleType.VendorInfo, isMyDashboardSource, null, false);
                                        vendorInformation.RemoveFilterControl();
                                            vendorInformation.Font = s_ModuleFont;
                                            vendorInformation.Name = DashboardModuleType.VendorInfo.GetDescription();
                                            vendorInformation.TabStop = false;
                                            vendorInformation.TabIndex = 1;
                                            vendorInformation.TitleBarVisible = true;
                                            vendorInformation.BottomPanelVisible = false;
                                            vendorInformation.sizingMode = LayoutModule.SizingMode.HorizontalOnly;
                                            vendorInformation.Size = new Size(vendorInformation.Size.Width, INFORATION_MODULE_HEIGHT);
                                            vendorInformation.MinModuleSize = new Size(vendorInformation.MinModuleSize.Width, INFORATION_MODULE_HEIGHT);
                        returnedModule = vendorInformation;
                    break;
                case DashboardModuleType.VendorList:
                    returnedModule = new ListViewDashboardModule(DialogID.VendorListDialog, (int)DashboardModuleType.VendorList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.VendorList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.EmptyBusinessStatus:
                    // The empty placeholder modules take no constructor arguments and no dialog.
                    // ModuleAllowed returns true for them unconditionally, so these two cases
                    // never return null.
                    returnedModule = new EmptyBusinessStatusModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.EmptyBusinessStatus.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.InventoryItemsReorders:
                    // Flow modules are built without Font, so they keep the font they get from
                    // their own construction or from a parent control, since Font is an ambient
                    // WinForms property. TopPanelVisible is turned off inside the initializer,
                    // before the bottom-panel size is measured on the following lines.
                    InventoryFlowModule inventoryFlowModule = new InventoryFlowModule()
                    {
                        Name = DashboardModuleType.InventoryItemsReorders.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        TopPanelVisible = false
                    };

                    // The minimum is computed from the bottom panel with s_padding, which is 10 on
                    // each side, and Size is then set equal to it, so the module starts at its
                    // smallest allowed size. Measuring before TopPanelVisible is false, or setting
                    // Size first, would base the size on a different layout.
                    inventoryFlowModule.MinModuleSize = inventoryFlowModule.CalculateBottomPanelMinRequiredSize(s_padding);
                    inventoryFlowModule.Size = inventoryFlowModule.MinModuleSize;
                    returnedModule = inventoryFlowModule;
                    break;
                case DashboardModuleType.EmptyMyDashboard:
                    // EmptyMyDashboard is configured like EmptyBusinessStatus, with the shared
                    // font, its description as name and no size settings.
                    returnedModule = new EmptyMyDashboardModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.EmptyMyDashboard.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.EmployeeList:
                    // EmployeeList uses the same flow-module recipe: no font, top panel hidden,
                    // minimum measured from the bottom panel with 10-pixel padding, and Size set
                    // equal to that minimum. Its gate asks EmployeeFlowModule itself rather than a
                    // list controller.
                    EmployeeFlowModule employeeFlowModule = new EmployeeFlowModule()
                    {
                        Name = DashboardModuleType.EmployeeList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        TopPanelVisible = false
                    };

                    employeeFlowModule.MinModuleSize = employeeFlowModule.CalculateBottomPanelMinRequiredSize(s_padding);
                    employeeFlowModule.Size = employeeFlowModule.MinModuleSize;
                    returnedModule = employeeFlowModule;
                    break;
                case DashboardModuleType.CustomersBusinessStatus:
                    // CustomersBusinessStatus follows the flow-module recipe above. Its gate
                    // checks access only and has no availability check.
                    CustomerFlowModule customerFlowModule = new CustomerFlowModule()
                    {
                        Name = DashboardModuleType.CustomersBusinessStatus.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        TopPanelVisible = false
                    };

                    customerFlowModule.MinModuleSize = customerFlowModule.CalculateBottomPanelMinRequiredSize(s_padding);
                    customerFlowModule.Size = customerFlowModule.MinModuleSize;
                    returnedModule = customerFlowModule;
                    break;
                case DashboardModuleType.Employee:
                    // Employee is an ordinary list module over EmployeeListDialog. Unlike
                    // EmployeeList it is not a flow module.
                    returnedModule = new ListViewDashboardModule(DialogID.EmployeeListDialog, (int)DashboardModuleType.Employee, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.Employee.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.VendorsBusinessStatus:
                    // VendorsBusinessStatus follows the flow-module recipe, measuring its minimum
                    // from the bottom panel and starting at that size.
                    VendorFlowModule vendorFlowModule = new VendorFlowModule()
                    {
                        Name = DashboardModuleType.VendorsBusinessStatus.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        TopPanelVisible = false
                    };

                    vendorFlowModule.MinModuleSize = vendorFlowModule.CalculateBottomPanelMinRequiredSize(s_padding);
                    vendorFlowModule.Size = vendorFlowModule.MinModuleSize;
                    returnedModule = vendorFlowModule;
                    break;
                case DashboardModuleType.AgedPayables:
                    // The aged, vendors-to-pay and top-customer modules below are parameterless
                    // controls with only the common properties set. AgedReceivablesByCustomer and
                    // AgedPayablesByVendor share their gates with AgedReceivables and
                    // AgedPayables.
                    returnedModule = new AgedPayablesModule()
                    {
                        Name = DashboardModuleType.AgedPayables.GetDescription(),
                        Font = s_ModuleFont,
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.VendorsToPay:
                    returnedModule = new VendorsToPayModule()
                    {
                        Name = DashboardModuleType.VendorsToPay.GetDescription(),
                        Font = s_ModuleFont,
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.AgedReceivables:
                    returnedModule = new AgedReceivablesModule()
                    {
                        Name = DashboardModuleType.AgedReceivables.GetDescription(),
                        Font = s_ModuleFont,
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.AgedReceivablesByCustomer:
                    returnedModule = new AgedReceivablesByCustomerModule()
                    {
                        Name = DashboardModuleType.AgedReceivablesByCustomer.GetDescription(),
                        Font = s_ModuleFont,
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.CompanyTasks:
                    // CompanyTasks sets neither Font nor size, so it keeps its constructor's size
                    // and the ambient font. Its gate checks access only.
                    returnedModule = new CompanyTasksModule()
                    {
                        Name = DashboardModuleType.CompanyTasks.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.Banking:
                    // Banking is the one flow module that sets Font. Its Size does not equal its
                    // minimum: the minimum is measured from the bottom panel, but the starting
                    // height is forced to 500 while the width keeps the control's current value.
                    BankingFlowModule bankingFlowModule = new BankingFlowModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.Banking.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        TopPanelVisible = false
                    };

                    bankingFlowModule.MinModuleSize = bankingFlowModule.CalculateBottomPanelMinRequiredSize(s_padding);
                    // If the control's width were 400 at this point, the module would start at
                    // 400x500 with MinModuleSize taken from the measurement on the line above.
                    bankingFlowModule.Size = new Size(bankingFlowModule.Size.Width, 500);
                    returnedModule = bankingFlowModule;
                    break;
                case DashboardModuleType.CustomerTotals:
                    // TotalsModule receives moduleId and the module type through its constructor,
                    // and the same moduleId is assigned again as ModuleID at the end of this
                    // method. Neither Font nor Name is set here. The size is fixed at 518x360 with
                    // an equal minimum.
                    TotalsModule customerTotalsModule = new TotalsModule(moduleId, DashboardModuleType.CustomerTotals)
                    {
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    customerTotalsModule.MinModuleSize = customerTotalsModule.Size;
                    returnedModule = customerTotalsModule;
                    break;
                case DashboardModuleType.InventoryTotals:
                    // InventoryTotals uses the same TotalsModule class and fixed size as
                    // CustomerTotals, differing only in the type passed to the constructor. Its
                    // gate is a single call into InventoryTotalsController.
                    TotalsModule inventoryTotalsModule = new TotalsModule(moduleId, DashboardModuleType.InventoryTotals)
                    {
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    inventoryTotalsModule.MinModuleSize = inventoryTotalsModule.Size;
                    returnedModule = inventoryTotalsModule;
                    break;
                case DashboardModuleType.TimeTicketList:
                    // TimeTicketList uses TimeTicketsDialog, a different dialog from TimeTicket.
                    // It is a plain list at the default size, and its gate uses
                    // HasAccess(permissionContext) rather than CurrentUserHasAccess().
                    returnedModule = new ListViewDashboardModule(DialogID.TimeTicketsDialog, (int)DashboardModuleType.TimeTicketList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.TimeTicketList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.ExpenseTicketList:
                    // ExpenseTicketList mirrors TimeTicketList: it uses a different dialog from
                    // ExpenseTicket and is gated through the supplied permission context.
                    returnedModule = new ListViewDashboardModule(DialogID.ExpenseTicketsDialog, (int)DashboardModuleType.ExpenseTicketList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ExpenseTicketList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.TopCustomersByRevenue:
                    returnedModule = new TopCustomersModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.TopCustomersByRevenue.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.TopCustomersByRevenue360:
                    // The 360 variant is built from its own class, TopCustomers360Module, but
                    // ModuleAllowed gates it with TopCustomersModule's checks.
                    returnedModule = new TopCustomers360Module()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.TopCustomersByRevenue360.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.AccountBalance:
                    // AccountBalance is the only case sized 478x265. Its minimum is copied from
                    // that size, TabIndex is set afterwards, and MovelinkCustomize is called last
                    // with the arguments 12 and 0, after all sizing is in place.
                    AccountBalanceModule accountBalanceModule = new AccountBalanceModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.AccountBalance.GetDescription(),
                        TabStop = false,
                        Size = new Size(478, 265)
                    };

                    accountBalanceModule.MinModuleSize = accountBalanceModule.Size;
                    accountBalanceModule.TabIndex = 1;
                    accountBalanceModule.MovelinkCustomize(12, 0);
                    returnedModule = accountBalanceModule;
                    break;
                case DashboardModuleType.CustomersWhoOwe:
                    returnedModule = new CustomersWhoOweModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.CustomersWhoOwe.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.FindReport:
                    returnedModule = new FindReportModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.FindReport.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.Revenue:
                    returnedModule = new RevenueModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.Revenue.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.InboxPerUser:
                    // InboxPerUser has its own list-module class, ListViewInboxPerUserModule,
                    // which takes the same three constructor arguments as the plain list module.
                    returnedModule = new ListViewInboxPerUserModule(DialogID.InboxPerUserDialog, (int)DashboardModuleType.InboxPerUser, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.InboxPerUser.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.ContactInfo:
                    // ContactInfo is an ordinary list module over ContactListDialog at the default
                    // size.
                    returnedModule = new ListViewDashboardModule(DialogID.ContactListDialog, (int)DashboardModuleType.ContactInfo, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ContactInfo.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.TransactionStatus:
                    // TransactionStatus is a parameterless control with the common properties. Its
                    // gate uses the AvalableInCurrentFlavor spelling on the module class.
                    returnedModule = new TransactionStatusModule()
                    {
                        Name = DashboardModuleType.TransactionStatus.GetDescription(),
                        Font = s_ModuleFont,
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.SalesInvoicesForJob:
                    // The job-related cases that follow mostly build total-row list modules at
                    // their default size, each with its own job dialog. Assigning through a local
                    // variable first, instead of directly to returnedModule, does not change the
                    // result.
                    ListViewDashboardModuleWithTotalRow salesInvoicesForJob = new ListViewDashboardModuleWithTotalRow(DialogID.SalesInvoicesForJobDialog, (int)DashboardModuleType.SalesInvoicesForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SalesInvoicesForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = salesInvoicesForJob;
                    break;
                case DashboardModuleType.ProposalsForJob:
                    ListViewDashboardModuleWithTotalRow proposalsForJob = new ListViewDashboardModuleWithTotalRow(DialogID.ProposalsForJobDialog, (int)DashboardModuleType.ProposalsForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ProposalsForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = proposalsForJob;
                    break;
                case DashboardModuleType.CustomerInformationForJob:
                    // CustomerInformationForJob repeats the full information-strip setup over
                    // CustomerListDialog, matching Information in every step except the type value
                    // passed in. It also shares Information's customer-controller gate.
                    ListViewDashboardModule customerInformationForJob = new ListViewDashboardModule(DialogID.CustomerListDialog, (int)DashboardModuleType.CustomerInformationForJob, isMyDashboardSource, null, false);
                                        customerInformationForJob.RemoveFilterControl();
                                            customerInformationForJob.Font = s_ModuleFont;
                                            customerInformationForJob.Name = DashboardModuleType.CustomerInformationForJob.GetDescription();
                                            customerInformationForJob.TabStop = false;
                                            customerInformationForJob.TabIndex = 1;
                                            customerInformationForJob.TitleBarVisible = true;
                                            customerInformationForJob.BottomPanelVisible = false;
                                            customerInformationForJob.sizingMode = LayoutModule.SizingMode.HorizontalOnly;
                                            customerInformationForJob.Size = new Size(customerInformationForJob.Size.Width, INFORATION_MODULE_HEIGHT);
                                            customerInformationForJob.MinModuleSize = new Size(customerInformationForJob.MinModuleSize.Width, INFORATION_MODULE_HEIGHT);
                        returnedModule = customerInformationForJob;
                    break;
                case DashboardModuleType.SalesOrdersForJob:
                    ListViewDashboardModuleWithTotalRow salesOrdersForJob = new ListViewDashboardModuleWithTotalRow(DialogID.SalesOrdersForJobDialog, (int)DashboardModuleType.SalesOrdersForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SalesOrdersForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = salesOrdersForJob;
                    break;
                case DashboardModuleType.ReceiptsAppliedToRevenueForJob:
                    // Here the control is assigned straight to returnedModule, whose static type
                    // is LayoutModule, so Font, Name, TabStop and TabIndex are set through that
                    // base type. The outcome matches the initializer form used elsewhere.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.ReceiptsAppliedToRevenueForJobDialog, (int)DashboardModuleType.ReceiptsAppliedToRevenueForJob, isMyDashboardSource);
                    returnedModule.Font = s_ModuleFont;
                    returnedModule.Name = DashboardModuleType.ReceiptsAppliedToRevenueForJob.GetDescription();
                    returnedModule.TabStop = false;
                    returnedModule.TabIndex = 1;
                    break;
                case DashboardModuleType.TimeTicketsForJob:
                    ListViewDashboardModuleWithTotalRow timeTicketsForJob = new ListViewDashboardModuleWithTotalRow(DialogID.TimeTicketsForJobDialog, (int)DashboardModuleType.TimeTicketsForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.TimeTicketsForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = timeTicketsForJob;
                    break;
                case DashboardModuleType.PurchaseOrdersForJob:
                    // PurchaseOrdersForJob uses the same direct-assignment form as the receipts
                    // case above, setting the common properties through the LayoutModule
                    // reference.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.PurchaseOrdersForJobDialog, (int)DashboardModuleType.PurchaseOrdersForJob, isMyDashboardSource);
                    returnedModule.Font = s_ModuleFont;
                    returnedModule.Name = DashboardModuleType.PurchaseOrdersForJob.GetDescription();
                    returnedModule.TabStop = false;
                    returnedModule.TabIndex = 1;
                    break;
                case DashboardModuleType.PurchasesInventoryReceivedForJob:
                    ListViewDashboardModuleWithTotalRow purchasesInventoryReceived = new ListViewDashboardModuleWithTotalRow(DialogID.PurchasesInventoryReceivedForJobDialog, (int)DashboardModuleType.PurchasesInventoryReceivedForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PurchasesInventoryReceivedForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = purchasesInventoryReceived;
                    break;
                case DashboardModuleType.PurchaseController:
                    // PurchaseController opens PurchaseListDialog, while PurchaseBillsController
                    // further down opens PurchaseBillsDialog. In ModuleAllowed both are gated by
                    // the same ListViewPurchaseController checks.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.PurchaseListDialog, (int)DashboardModuleType.PurchaseController, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PurchaseController.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.QuotesForJob:
                    ListViewDashboardModuleWithTotalRow quotesForJob = new ListViewDashboardModuleWithTotalRow(DialogID.QuotesForJobDialog, (int)DashboardModuleType.QuotesForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.QuotesForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = quotesForJob;
                    break;
                case DashboardModuleType.JobInfo:
                    // JobInfo follows the information-strip steps, but it leaves TitleBarVisible
                    // and BottomPanelVisible at the constructor's values instead of setting them,
                    // unlike the other three strip cases.
                    ListViewDashboardModule jobInfoModule = new ListViewDashboardModule(DialogID.JobInfoDialog, (int)DashboardModuleType.JobInfo, isMyDashboardSource, null, false);
                                        jobInfoModule.RemoveFilterControl();
                                            jobInfoModule.Font = s_ModuleFont;
                                            jobInfoModule.Name = DashboardModuleType.JobInfo.GetDescription();
                                            jobInfoModule.TabStop = false;
                                            jobInfoModule.TabIndex = 1;
                                            jobInfoModule.sizingMode = LayoutModule.SizingMode.HorizontalOnly;
                                            jobInfoModule.Size = new Size(jobInfoModule.Size.Width, INFORATION_MODULE_HEIGHT);
                                            jobInfoModule.MinModuleSize = new Size(jobInfoModule.MinModuleSize.Width, INFORATION_MODULE_HEIGHT);                                    
                        returnedModule = jobInfoModule;
                    break;
                case DashboardModuleType.VendorCreditMemoList:
                    // VendorCreditMemoList shares its gate with VendorCreditMemosController, which
                    // opens a different dialog.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.VendorCreditMemoListDialog, (int)DashboardModuleType.VendorCreditMemoList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.VendorCreditMemoList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.CreditMemosList:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.CreditMemoListDialog, (int)DashboardModuleType.CreditMemosList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.CreditMemosList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.PaymentsForJob:
                    ListViewDashboardModuleWithTotalRow paymentsForJobModule = new ListViewDashboardModuleWithTotalRow(DialogID.PaymentsForJobDialog, (int)DashboardModuleType.PaymentsForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PaymentsForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    
                    returnedModule = paymentsForJobModule;
                    break;
                case DashboardModuleType.GeneralJournalForJob:
                    ListViewDashboardModuleWithTotalRow generalJournalForJobModule = new ListViewDashboardModuleWithTotalRow(DialogID.GeneralJournalForJobDialog, (int)DashboardModuleType.GeneralJournalForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.GeneralJournalForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    
                    returnedModule = generalJournalForJobModule;
                    break;
                case DashboardModuleType.ProposalsList:     
                    ListViewDashboardModuleWithTotalRow proposalListModule = new ListViewDashboardModuleWithTotalRow(DialogID.ProposalListDialog, (int)DashboardModuleType.ProposalsList, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ProposalsList.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = proposalListModule;
                    break;

                case DashboardModuleType.JobToDateProfitability:

                    // JobToDateProfitModule is stored in a ListViewDashboardModuleWithTotalRow
                    // variable, which compiles only because that class is assignable to the
                    // total-row type. BottomPanelVisible is set to true explicitly, and the size
                    // is left at the default.
                    ListViewDashboardModuleWithTotalRow jobProfitModule = new JobToDateProfitModule(DialogID.JobToDateProfitabilityDialog, (int)DashboardModuleType.JobToDateProfitability, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.JobToDateProfitability.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        BottomPanelVisible = true
                       
                    };                  

                    returnedModule = jobProfitModule;
                    break;
                
                case DashboardModuleType.PayrollEntriesForJob:
                    // PayrollEntriesForJob and ChangeOrdersForJob below are total-row list modules
                    // at their default sizes, each gated by its own job controller.
                    ListViewDashboardModuleWithTotalRow payrollEntriesForJobModule = new ListViewDashboardModuleWithTotalRow(DialogID.PayrollEntriesForJobDialog, (int)DashboardModuleType.PayrollEntriesForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PayrollEntriesForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };                    
                    returnedModule = payrollEntriesForJobModule;
                    break;            
                
                case DashboardModuleType.ChangeOrdersForJob:
                    ListViewDashboardModuleWithTotalRow changeOrdersForJobModule = new ListViewDashboardModuleWithTotalRow(DialogID.ChangeOrdersForJobDialog, (int)DashboardModuleType.ChangeOrdersForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ChangeOrdersForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = changeOrdersForJobModule;
                    break;
                case DashboardModuleType.BillOfMaterialsItem:
                    // BillOfMaterialsItem is gated by availability on the bill-of-materials
                    // controller combined with access on the inventory-item controller.
                    ListViewDashboardModuleWithTotalRow billOfMaterials = new ListViewDashboardModuleWithTotalRow(DialogID.BillOfMaterialsForItemDialog, (int)DashboardModuleType.BillOfMaterialsItem, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.BillOfMaterialsItem.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = billOfMaterials;
                    break;
                case DashboardModuleType.SalesOrderBackorder:
                    // SalesOrderBackorder is a total-row list at the default size with its own
                    // backorder controller gate.
                    ListViewDashboardModuleWithTotalRow salesOrderBackorder = new ListViewDashboardModuleWithTotalRow(DialogID.SalesOrderBackorderDialog, (int)DashboardModuleType.SalesOrderBackorder, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SalesOrderBackorder.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = salesOrderBackorder;
                    break;
                case DashboardModuleType.ExpenseTicketsForJob:
                    ListViewDashboardModuleWithTotalRow expenseTicketsForJob = new ListViewDashboardModuleWithTotalRow(DialogID.ExpenseTicketsForJobDialog, (int)DashboardModuleType.ExpenseTicketsForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ExpenseTicketsForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = expenseTicketsForJob;
                    break;
                case DashboardModuleType.CreditMemosForJob:
                    ListViewDashboardModuleWithTotalRow creditMemosForJob = new ListViewDashboardModuleWithTotalRow(DialogID.CreditMemosForJobDialog, (int)DashboardModuleType.CreditMemosForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.CreditMemosForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = creditMemosForJob;
                    break;
                case DashboardModuleType.WorkTicket:
                    // WorkTicket is a total-row module with the fixed 518x360 size and
                    // MinModuleSize copied from it.
                    ListViewDashboardModuleWithTotalRow workTicketModule = new ListViewDashboardModuleWithTotalRow(DialogID.WorkTicketDialog, (int)DashboardModuleType.WorkTicket, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.WorkTicket.GetDescription(),
                        TabStop = false,
                        TabIndex = 1,
                        Size = new Size(518, 360)
                    };

                    workTicketModule.MinModuleSize = workTicketModule.Size;
                    returnedModule = workTicketModule;
                    break;
                case DashboardModuleType.WriteChecksForJob:
                    ListViewDashboardModuleWithTotalRow writeChecksForJob = new ListViewDashboardModuleWithTotalRow(DialogID.WriteChecksForJobDialog, (int)DashboardModuleType.WriteChecksForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.WriteChecksForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = writeChecksForJob;
                    break;
                case DashboardModuleType.VendorCreditMemosForJob:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.VendorCreditMemosForJobDialog, (int)DashboardModuleType.VendorCreditMemosForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.VendorCreditMemosForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.InventoryAdjustmentForJob:
                    // InventoryAdjustmentForJob is a plain ListViewDashboardModule rather than the
                    // total-row variant used by most job cases. Its gate calls
                    // CurrentUserHasAccess().
                    ListViewDashboardModule inventoryAdjustmentForJob = new ListViewDashboardModule(DialogID.InventoryAdjustmentsForJobDialog, (int)DashboardModuleType.InventoryAdjustmentForJob, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.InventoryAdjustmentForJob.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    returnedModule = inventoryAdjustmentForJob;
                    break;
                case DashboardModuleType.ChangeOrdersController:
                    // The controller-named list cases from here to PayrollController use the
                    // total-row variant at the default size, except GeneralJournalController,
                    // which is a plain list module.
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.ChangeOrderListDialog, (int)DashboardModuleType.ChangeOrdersController, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ChangeOrdersController.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.WriteChecks:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.WriteChecksDialog, (int)DashboardModuleType.WriteChecks, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.WriteChecks.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.PurchaseBillsController:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.PurchaseBillsDialog, (int)DashboardModuleType.PurchaseBillsController, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PurchaseBillsController.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.VendorCreditMemosController:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.VendorCreditMemosDialog, (int)DashboardModuleType.VendorCreditMemosController, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.VendorCreditMemosController.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.GeneralJournalController:
                    returnedModule = new ListViewDashboardModule(DialogID.GeneralJournalDialog, (int)DashboardModuleType.GeneralJournalController, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.GeneralJournalController.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.PayrollController:
                    returnedModule = new ListViewDashboardModuleWithTotalRow(DialogID.PayrollListDialog, (int)DashboardModuleType.PayrollController, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.PayrollController.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.AgedPayablesByVendor:
                    // AgedPayablesByVendor is built from its own class but gated exactly like
                    // AgedPayables.
                    returnedModule = new AgedPayablesByVendorModule()
                    {
                        Name = DashboardModuleType.AgedPayablesByVendor.GetDescription(),
                        Font = s_ModuleFont,
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.VendorTotals:
                    // VendorTotals uses TotalsModule like the customer and inventory totals, but
                    // sets no Size or MinModuleSize, so it keeps the constructor's dimensions.
                    returnedModule = new TotalsModule(moduleId, DashboardModuleType.VendorTotals)
                    {
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.ItemPurchasesByVendor:
                    // ItemPurchasesByVendor uses ListViewWithItemSDEModule like ItemsByCustomer
                    // but keeps the default size.
                    returnedModule = new ListViewWithItemSDEModule(DialogID.VendorItemPurchaseDetailDialog, (int)DashboardModuleType.ItemPurchasesByVendor, isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.ItemPurchasesByVendor.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.TopVendorsByExpenses:
                    // TopVendorsModule is the only non-list control here whose constructor takes
                    // isMyDashboardSource.
                    returnedModule = new TopVendorsModule(isMyDashboardSource)
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.TopVendorsByExpenses.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.CompanyInformation:
                    // The company, backup, connected-services, data-integrity, hardware,
                    // maintenance and license modules are parameterless. Their gates check
                    // availability only, so permissionContext never affects them.
                    returnedModule = new CompanyInformationModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.CompanyInformation.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.BackupAndRestore:
                    returnedModule = new BackupAndRestoreModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.BackupAndRestore.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.PhoneAndWeb:
                    // PhoneAndWeb builds a ConnectedServicesModule and, unlike its neighbours,
                    // does not set Font.
                    returnedModule = new ConnectedServicesModule()
                    {
                        Name = DashboardModuleType.PhoneAndWeb.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.DataIntegrity:
                    returnedModule = new DataIntegrityModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.DataIntegrity.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.SystemHardware:
                    returnedModule = new SystemHardwareCheckModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.SystemHardware.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.DataMaintenance:
                    returnedModule = new DataMaintenanceModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.DataMaintenance.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
                case DashboardModuleType.License:
                    returnedModule = new LicensingInformationModule()
                    {
                        Font = s_ModuleFont,
                        Name = DashboardModuleType.License.GetDescription(),
                        TabStop = false,
                        TabIndex = 1
                    };
                    break;
            }

            // The null check is needed because refused types and types without a case arrive here
            // as null. A created module always leaves with ModuleID set to the caller's moduleId,
            // even when that value is null.
            if (returnedModule != null)
            {
                returnedModule.ModuleID = moduleId;
            }

            return returnedModule;
        }
        /// <summary>
        /// Reads CompanyContext.Instance.CurrentUser on every call, so the answer reflects whoever
        /// is the current user at that moment. CreateModuleByType always goes through this
        /// overload.
        /// </summary>
        public static bool ModuleAllowed(DashboardModuleType moduleType)
        {
            return ModuleAllowed(moduleType, CompanyContext.Instance.CurrentUser);
        }

        /// <summary>
        /// allowed starts false and the switch has no default branch, so any module type without a
        /// case here is refused and CreateModuleByType returns null for it. A new module type
        /// therefore needs a case in both switches to appear. Most cases combine an availability
        /// check with an access check using &amp;&amp;, so the access check is not evaluated when
        /// availability is already false.
        /// </summary>
        public static bool ModuleAllowed(DashboardModuleType moduleType, IPermissions permissionContext)
        {
            bool allowed = false;

            switch (moduleType)
            {
                // Information and CustomerList fall through to one shared customer-controller
                // check, so they are always allowed or refused together.
                case DashboardModuleType.Information:
                case DashboardModuleType.CustomerList:
                    allowed = ListViewCustomerController.AvalableInCurrentFlavor() && ListViewCustomerController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.Payments:
                    allowed = ListViewPaymentsController.AvalableInCurrentFlavor() && ListViewPaymentsController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ReceivedPayment:
                    allowed = ListViewReceiptsController.AvalableInCurrentFlavor() && ListViewReceiptsController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.SalesInvoicesList:
                    allowed = ListViewSalesInvoicesController.AvalableInCurrentFlavor() && ListViewSalesInvoicesController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.SalesOrdersList:
                    allowed = ListViewSalesOrderController.AvalableInCurrentFlavor() && ListViewSalesOrderController.HasAccess(permissionContext);
                    break;
                // This case reuses the sales-order controller checks, so it always returns the
                // same answer as SalesOrdersList.
                case DashboardModuleType.SalesOrdersNotInvoicedList:
                    allowed = ListViewSalesOrderController.AvalableInCurrentFlavor() && ListViewSalesOrderController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.VendorCreditMemoList:
                    allowed = ListViewVendorCreditMemoController.AvalableInCurrentFlavor() && ListViewVendorCreditMemoController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.CreditMemosList:
                    allowed = ListViewCreditMemosController.AvalableInCurrentFlavor() && ListViewCreditMemosController.HasAccess(permissionContext);
                    break;
                // This case reuses the sales-invoice controller checks, so it returns the same
                // answer as SalesInvoicesList.
                case DashboardModuleType.SalesInvoicesNotRecordedList:
                    allowed = ListViewSalesInvoicesController.AvalableInCurrentFlavor() && ListViewSalesInvoicesController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.QuotesList:
                    allowed = ListViewQuotesController.AvalableInCurrentFlavor() && ListViewQuotesController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ReceiptsList:
                    allowed = ListViewReceiptsController.AvalableInCurrentFlavor() && ListViewReceiptsController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ProposalsList:
                    allowed = ListViewProposalsController.AvalableInCurrentFlavor() && ListViewProposalsController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PaymentsList:
                    allowed = ListViewPaymentsController.AvalableInCurrentFlavor() && ListViewPaymentsController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PurchasesList:
                    // This controller's method is spelled AvailableInCurrentFlavor, while most
                    // list controllers above use AvalableInCurrentFlavor.
                    allowed = ListViewPurchaseOrderController.AvailableInCurrentFlavor() && ListViewPurchaseOrderController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.TimeTicket:
                    // From here through AssembliesBuiltUnbuilt, and again for
                    // InventoryAdjustmentForJob, access comes from CurrentUserHasAccess() and the
                    // permissionContext argument is not consulted. For example,
                    // ModuleAllowed(TimeTicket, someOtherUser) gives the same answer as the
                    // current user would get.
                    allowed = ListViewTimeTicketController.AvalableInCurrentFlavor() && ListViewTimeTicketController.CurrentUserHasAccess();
                    break;
                case DashboardModuleType.ExpenseTicket:
                    allowed = ListViewExpenseTicketsController.AvalableInCurrentFlavor() && ListViewExpenseTicketsController.CurrentUserHasAccess();
                    break;
                case DashboardModuleType.ItemSerialNumbers:
                    allowed = ListViewItemSerialNumbersController.AvailableInCurrentFlavor() && ListViewItemSerialNumbersController.CurrentUserHasAccess();
                    break;
                case DashboardModuleType.AssemblyComponentUse:
                    // Availability and access come from two different controllers here:
                    // assembly-component use for availability and inventory items for access.
                    allowed = ListViewAssemblyComponentUseController.AvailableInCurrentFlavor() && ListViewInventoryItemController.CurrentUserHasAccess();
                    break;
                case DashboardModuleType.AssembliesBuiltUnbuilt:
                    allowed = ListViewAssembliesBuiltUnbuiltController.AvailableInCurrentFlavor() && ListViewAssembliesBuiltUnbuiltController.CurrentUserHasAccess();
                    break;
                case DashboardModuleType.CreditMemo:
                    allowed = ListViewCreditMemosController.AvalableInCurrentFlavor() && ListViewCreditMemosController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.Quote:
                    allowed = ListViewQuotesController.AvalableInCurrentFlavor() && ListViewQuotesController.HasAccess(permissionContext);
                    break;       
                case DashboardModuleType.Proposal:
                    allowed = ListViewProposalsController.AvalableInCurrentFlavor() && ListViewProposalsController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.FinanceCharges:
                    // Availability is taken from the sales-invoice controller while access is
                    // taken from the finance-charges controller.
                    allowed = ListViewSalesInvoicesController.AvalableInCurrentFlavor() && ListViewFinanceChargesController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.JobsForCustomer:
                    allowed = ListViewJobsForCustomerController.AvalableInCurrentFlavor() && ListViewJobsForCustomerController.HasAccess(permissionContext);
                    break;              
                case DashboardModuleType.PurchaseOrder:
                    allowed = ListViewPurchaseOrderController.AvailableInCurrentFlavor() && ListViewPurchaseOrderController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PurchaseController:
                    allowed = ListViewPurchaseController.AvalableInCurrentFlavor() && ListViewPurchaseController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ItemsByCustomer:
                    allowed = ListViewItemByCustomerController.AvalableInCurrentFlavor() && ListViewItemByCustomerController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.InventoryListModule:
                    allowed = ListViewInventoryItemController.AvalableInCurrentFlavor() && ListViewInventoryItemController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.InventoryItemsReorders:
                    // InventoryItemsReorders builds a flow module but is gated exactly like
                    // InventoryListModule.
                    allowed = ListViewInventoryItemController.AvalableInCurrentFlavor() && ListViewInventoryItemController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.VendorList:
                // VendorList and VendorInfo share one vendor-controller check, mirroring the
                // Information and CustomerList pair.
                case DashboardModuleType.VendorInfo:
                    allowed = ListViewVendorController.AvalableInCurrentFlavor() && ListViewVendorController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.EmployeeList:
                    // EmployeeList is gated by static checks on EmployeeFlowModule, the same class
                    // CreateModuleByType builds for it.
                    allowed = EmployeeFlowModule.AvailableInCurrentFlavor() && EmployeeFlowModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.Employee:
                    allowed = ListViewEmployeeController.AvailableInCurrentFlavor() && ListViewEmployeeController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.CustomersBusinessStatus:
                    // This case checks access only, with no availability check.
                    allowed = CustomerFlowModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.EmptyBusinessStatus:
                case DashboardModuleType.EmptyMyDashboard:
                    // The empty placeholders need neither availability nor access, so this case
                    // always returns true.
                    allowed = true;
                    break;
                case DashboardModuleType.VendorsBusinessStatus:
                    allowed = VendorFlowModule.AvailableInCurrentFlavor() && VendorFlowModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.AgedPayables:
                // Both aged-payables types use AgedPayablesModule's checks, even though
                // AgedPayablesByVendor is built from its own class.
                case DashboardModuleType.AgedPayablesByVendor:
                    allowed = AgedPayablesModule.AvailableInCurrentFlavor() && AgedPayablesModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.VendorsToPay:
                    allowed = VendorsToPayModule.AvailableInCurrentFlavor() && VendorsToPayModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.AgedReceivables:
                // Both aged-receivables types use AgedReceivablesModule's checks.
                case DashboardModuleType.AgedReceivablesByCustomer:
                    allowed = AgedReceivablesModule.AvailableInCurrentFlavor() && AgedReceivablesModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.CompanyTasks:
                    // CompanyTasks and Banking check access only, with no availability test.
                    allowed = CompanyTasksModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.Banking:
                    allowed = BankingFlowModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.CustomerTotals:
                    // Each totals type is decided by one call on its totals controller, which
                    // receives the permission context directly.
                    allowed = CustomerTotalsController.ModuleAvailableWithContext(permissionContext);
                    break;
                case DashboardModuleType.InventoryTotals:
                    allowed = InventoryTotalsController.ModuleAvailableWithContext(permissionContext);
                    break;
                case DashboardModuleType.TimeTicketList:
                    allowed = ListViewTimeTicketController.AvalableInCurrentFlavor() && ListViewTimeTicketController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ExpenseTicketList:
                    allowed = ListViewExpenseTicketsController.AvalableInCurrentFlavor() && ListViewExpenseTicketsController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.TopCustomersByRevenue360:
                    // The 360 variant is gated by TopCustomersModule's checks, not by the
                    // TopCustomers360Module class that CreateModuleByType builds for it.
                    allowed = TopCustomersModule.AvailableInCurrentFlavor() && TopCustomersModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.TopCustomersByRevenue:
                    allowed = TopCustomersModule.AvailableInCurrentFlavor() && TopCustomersModule.HasAccess(permissionContext);
                    break;                
                case DashboardModuleType.CustomersWhoOwe:
                    allowed = CustomersWhoOweModule.AvailableInCurrentFlavor() && CustomersWhoOweModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.AccountBalance:
                    allowed = AccountBalanceModule.AvailableInCurrentFlavor() && AccountBalanceModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.FindReport:
                    allowed = FindReportModule.AvailableInCurrentFlavor() && FindReportModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.Revenue:
                    allowed = RevenueModule.AvailableInCurrentFlavor() && RevenueModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.InboxPerUser:
                    allowed = ListViewInboxPerUserController.AvalableInCurrentFlavor() && ListViewInboxPerUserController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ContactInfo:
                    allowed = ListViewContactController.AvalableInCurrentFlavor() && ListViewContactController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.TransactionStatus:
                    allowed = TransactionStatusModule.AvalableInCurrentFlavor() && TransactionStatusModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.SalesInvoicesForJob:
                    allowed = ListViewSalesInvoicesForJobController.AvalableInCurrentFlavor() && ListViewSalesInvoicesForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ReceiptsAppliedToRevenueForJob:
                    allowed = ListViewReceiptsAppliedToRevenuesForJobController.AvailableInCurrentFlavor() && ListViewReceiptsAppliedToRevenuesForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.SalesOrdersForJob:
                    allowed = ListViewSalesOrdersForJobController.AvailableInCurrentFlavor() && ListViewSalesOrdersForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ProposalsForJob:
                    allowed = ListViewProposalsForJobController.AvailableInCurrentFlavor() && ListViewProposalsForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.CustomerInformationForJob:
                    // CustomerInformationForJob reuses the customer-controller gate, so it is
                    // allowed exactly when Information and CustomerList are.
                    allowed = ListViewCustomerController.AvalableInCurrentFlavor() && ListViewCustomerController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PurchasesInventoryReceivedForJob:
                    allowed = ListViewPurchasesInventoryReceivedForJobController.AvalableInCurrentFlavor() && ListViewPurchasesInventoryReceivedForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.TimeTicketsForJob:
                    allowed = ListViewTimeTicketForJobController.AvailableInCurrentFlavor() && ListViewTimeTicketForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PurchaseOrdersForJob:
                    allowed = ListViewPurchaseOrdersForJobController.AvailableInCurrentFlavor() && ListViewPurchaseOrdersForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.QuotesForJob:
                    allowed = ListViewQuotesForJobController.AvalableInCurrentFlavor() && ListViewQuotesForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.JobInfo:
                    allowed = ListViewJobInfoController.AvalableInCurrentFlavor() && ListViewJobInfoController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.GeneralJournalForJob:
                    allowed = ListViewGeneralJournalForJobController.AvalableInCurrentFlavor() && ListViewGeneralJournalForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PaymentsForJob:
                    allowed = ListViewPaymentsForJobController.AvalableInCurrentFlavor() && ListViewPaymentsForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.JobToDateProfitability:
                    allowed = ListViewJobToDateProfitabilityController.AvailableInCurrentFlavor() && ListViewJobToDateProfitabilityController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PayrollEntriesForJob:
                    allowed = ListViewPayrollEntriesForJobController.AvailableInCurrentFlavor() && ListViewPayrollEntriesForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.InventoryAdjustmentsFlow:
                    // Availability comes from the inventory-adjustments controller while access
                    // comes from the inventory-adjustment-for-item controller.
                    allowed = ListViewInventoryAdjustmentsController.AvailableInCurrentFlavor() && ListViewInventoryAdjustmentForItemController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ChangeOrdersForJob:
                    allowed = ListViewChangeOrdersForJobController.AvalableInCurrentFlavor() && ListViewChangeOrdersForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.BillOfMaterialsItem:
                    // Availability comes from the bill-of-materials controller while access comes
                    // from the inventory-item controller.
                    allowed = ListViewBillOfMaterialsController.AvailableInCurrentFlavor() && ListViewInventoryItemController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.SalesOrderBackorder:
                    allowed = ListViewSalesBackorderController.AvalableInCurrentFlavor() && ListViewSalesBackorderController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.ExpenseTicketsForJob:
                    allowed = ListViewExpenseTicketsForJobController.AvalableInCurrentFlavor() && ListViewExpenseTicketsForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.CreditMemosForJob:
                    allowed = ListViewCreditMemosForJobController.AvailableInCurrentFlavor() && ListViewCreditMemosForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.WorkTicket:
                    allowed = ListViewWorkTicketController.AvailableInCurrentFlavor() && ListViewWorkTicketController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.WriteChecksForJob:
                    allowed = ListViewWriteChecksForJobController.AvailableInCurrentFlavor() && ListViewWriteChecksForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.VendorCreditMemosForJob:
                    allowed = ListViewVendorCreditMemosForJobController.AvalableInCurrentFlavor() && ListViewVendorCreditMemosForJobController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.InventoryAdjustmentForJob:
                    // Access here comes from CurrentUserHasAccess(), so the permissionContext
                    // argument does not affect this type.
                    allowed = ListViewInventoryAdjustmentsController.AvailableInCurrentFlavor() && ListViewInventoryAdjustmentsController.CurrentUserHasAccess();
                    break;
                case DashboardModuleType.ChangeOrdersController:
                    allowed = ListViewChangeOrdersController.AvailableInCurrentFlavor() && ListViewChangeOrdersController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.WriteChecks:
                    allowed = ListViewWriteChecksController.AvailableInCurrentFlavor() && ListViewWriteChecksController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PurchaseBillsController:
                    // PurchaseBillsController shares PurchaseController's checks exactly.
                    allowed = ListViewPurchaseController.AvalableInCurrentFlavor() && ListViewPurchaseController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.VendorCreditMemosController:
                    // VendorCreditMemosController shares VendorCreditMemoList's checks exactly.
                    allowed = ListViewVendorCreditMemoController.AvalableInCurrentFlavor() && ListViewVendorCreditMemoController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.GeneralJournalController:
                    allowed = ListViewGeneralJournalController.AvailableInCurrentFlavor() && ListViewGeneralJournalController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.PayrollController:
                    allowed = ListViewPayrollController.AvailableInCurrentFlavor() && ListViewPayrollController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.VendorTotals:
                    allowed = VendorTotalsController.ModuleAvailableWithContext(permissionContext);
                    break;
                case DashboardModuleType.ItemPurchasesByVendor:
                    allowed = ListViewItemPurchasesByVendorController.AvailableInCurrentFlavor() && ListViewItemPurchasesByVendorController.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.TopVendorsByExpenses:
                    allowed = TopVendorsModule.AvailableInCurrentFlavor() && TopVendorsModule.HasAccess(permissionContext);
                    break;
                case DashboardModuleType.CompanyInformation:
                    // From here to the end of the switch only availability is checked, so every
                    // user gets the same answer for these types.
                    allowed = CompanyInformationModule.AvailableInCurrentFlavor();
                    break;
                case DashboardModuleType.BackupAndRestore:
                    allowed = BackupAndRestoreModule.AvailableInCurrentFlavor();
                    break;
                case DashboardModuleType.DataIntegrity:
                    allowed = DataIntegrityModule.AvailableInCurrentFlavor();
                    break;
                case DashboardModuleType.SystemHardware:
                    allowed = SystemHardwareCheckModule.AvailableInCurrentFlavor();
                    break;
                case DashboardModuleType.DataMaintenance:
                    allowed = DataMaintenanceModule.AvailableInCurrentFlavor();
                    break;
                case DashboardModuleType.License:
                    allowed = LicensingInformationModule.AvailableInCurrentFlavor();
                    break;
                case DashboardModuleType.PhoneAndWeb:
                    allowed = ConnectedServicesModule.AvailableInCurrentFlavor();
                    break;
            }

            // The result is false for any type that matched no case.
            return allowed;
        }

        /// <summary>
        /// Uses the current PanelGuid as unique identifier for the module in conjunction with the passed prefix.
        /// </summary>
        /// <param name="prefix">The prefix of the module identifier</param>
        /// <param name="PanelGuid">The Guid belongs to the panel the module will live in</param>
        /// <returns></returns>
        public static string CreateModuleId(string prefix, Guid PanelGuid)
        {
            // The identifier is the prefix, an underscore and the Guid in its default hyphenated
            // form. For example, prefix "Banking" with Guid 3f2a1c9e-0b7d-4e6a-9c1f-2d8e5a7b4c60
            // gives "Banking_3f2a1c9e-0b7d-4e6a-9c1f-2d8e5a7b4c60".
            StringBuilder result = new StringBuilder(prefix);
            result.Append('_');
            result.Append(PanelGuid.ToString());

            return result.ToString();
        }

        #endregion

        #region Private Field
        /// <summary>
        /// A single Font instance is created once for the class and handed to every module that
        /// sets Font in CreateModuleByType, so all those modules share the same object. It is
        /// 9-point regular Segoe UI, and the last argument is the GDI character set.
        /// </summary>
        static Font s_ModuleFont              =       new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        /// <summary>
        /// This padding, 10 on each side, is passed to CalculateBottomPanelMinRequiredSize for
        /// every flow module, so it feeds into their minimum and starting sizes.
        /// </summary>
        static Padding s_padding             =          new Padding(10, 10, 10, 10);
        #endregion

        #region Static public Methods Added to read the dashboard template
        /// <summary>
        /// This height, 122, is applied to the four information-strip modules as both their Size
        /// height and their MinModuleSize height.
        /// </summary>
        internal const int INFORATION_MODULE_HEIGHT = 122;
        /// <summary>
        /// This list is one of the category lists read by the Is...Module tests. It includes
        /// Information, not CustomerList. Membership here is independent of ModuleAllowed, so a
        /// listed type can still produce null from CreateModuleByType. Order within the array has
        /// no effect on the tests.
        /// </summary>
        private static readonly DashboardModuleType[] customerManagementModules = new DashboardModuleType[]{
            DashboardModuleType.CreditMemo,
            DashboardModuleType.Information, 
            DashboardModuleType.Payments,
            DashboardModuleType.FinanceCharges,
            DashboardModuleType.ItemsByCustomer,
            DashboardModuleType.JobsForCustomer, 
            DashboardModuleType.Proposal,
            DashboardModuleType.Quote,
            DashboardModuleType.ReceivedPayment,
            DashboardModuleType.SalesInvoicesList,
            DashboardModuleType.SalesOrdersList,
            DashboardModuleType.CustomerTotals,
            DashboardModuleType.TimeTicketList,
            DashboardModuleType.ExpenseTicketList,
            DashboardModuleType.ContactInfo,
            DashboardModuleType.ChangeOrdersController
        };

        /// <summary>
        /// This list overlaps heavily with the one above. For example, CreditMemo, Payments and
        /// CustomerTotals appear in both, while CustomerList appears only here and Information only
        /// above.
        /// </summary>
        private static readonly DashboardModuleType[] customerAndSalesModules = new DashboardModuleType[]{
            DashboardModuleType.CreditMemo,
            DashboardModuleType.CustomerList, 
            DashboardModuleType.Payments,
            DashboardModuleType.FinanceCharges,
            DashboardModuleType.JobsForCustomer,
            DashboardModuleType.Proposal,
            DashboardModuleType.Quote,
            DashboardModuleType.ReceivedPayment,
            DashboardModuleType.SalesInvoicesList,
            DashboardModuleType.SalesOrdersList,
            DashboardModuleType.AgedReceivables,
            DashboardModuleType.CustomersBusinessStatus,
            DashboardModuleType.TopCustomersByRevenue,
            DashboardModuleType.CustomersWhoOwe,
            DashboardModuleType.CustomerTotals,
            DashboardModuleType.TransactionStatus,
            DashboardModuleType.InboxPerUser,
            DashboardModuleType.ChangeOrdersController
        };

        /// <summary>
        /// Payments also appears in both customer lists, and TransactionStatus and InboxPerUser
        /// also appear in the customer-and-sales list. One type can therefore satisfy several
        /// Is...Module tests at once.
        /// </summary>
        private static readonly DashboardModuleType[] vendorAndPurchasesModules = new DashboardModuleType[]{
            DashboardModuleType.Payments,
            DashboardModuleType.PurchaseOrder,
            DashboardModuleType.VendorList,
            DashboardModuleType.VendorsBusinessStatus,
            DashboardModuleType.VendorsToPay,
            DashboardModuleType.AgedPayables,
            DashboardModuleType.TransactionStatus,
            DashboardModuleType.InboxPerUser,
            DashboardModuleType.WriteChecks,
            DashboardModuleType.PurchaseBillsController,
            DashboardModuleType.TopVendorsByExpenses,
            DashboardModuleType.VendorCreditMemosController,
            DashboardModuleType.ItemPurchasesByVendor,
            DashboardModuleType.VendorTotals
        };

        /// <summary>
        /// ItemsByCustomer belongs to both this list and the customer-management list.
        /// </summary>
        private static readonly DashboardModuleType[] inventoryAndServicesModules = new DashboardModuleType[]{
            DashboardModuleType.InventoryListModule,
            DashboardModuleType.ItemsByCustomer,
            DashboardModuleType.InventoryItemsReorders,
            DashboardModuleType.InventoryAdjustmentsFlow,
            DashboardModuleType.WorkTicket,
            DashboardModuleType.AssembliesBuiltUnbuilt
        };

        /// <summary>
        /// TimeTicketList and ExpenseTicketList appear here as well as in the customer-management
        /// list.
        /// </summary>
        private static readonly DashboardModuleType[] employeesAndPayrollModules = new DashboardModuleType[]{
            DashboardModuleType.EmployeeList,
            DashboardModuleType.Employee,
            DashboardModuleType.TimeTicketList,
            DashboardModuleType.ExpenseTicketList,
            DashboardModuleType.PayrollController
        };

        private static readonly DashboardModuleType[] companyModules = new DashboardModuleType[]{
            DashboardModuleType.CompanyTasks,
            DashboardModuleType.FindReport
        };

        /// <summary>
        /// AccountBalance and Revenue appear both here and in the business-status list below.
        /// </summary>
        private static readonly DashboardModuleType[] bankingModules = new DashboardModuleType[]{
            DashboardModuleType.Banking,
            DashboardModuleType.AccountBalance,
            DashboardModuleType.Revenue,
            DashboardModuleType.GeneralJournalController
        };

        /// <summary>
        /// Every entry here also appears in at least one other category list, for example
        /// VendorsToPay in the vendor list and FindReport in the company list.
        /// </summary>
        private static readonly DashboardModuleType[] bussinessStatusModules = new DashboardModuleType[]{
            DashboardModuleType.VendorsToPay,
            DashboardModuleType.AgedReceivables,
            DashboardModuleType.AgedPayables,
            DashboardModuleType.TopCustomersByRevenue,
            DashboardModuleType.AccountBalance,
            DashboardModuleType.CustomersWhoOwe,
            DashboardModuleType.FindReport,
            DashboardModuleType.Revenue
        };

        #region public Methods
        /// <summary>
        /// Array.IndexOf scans the list linearly and returns -1 when the type is absent, so the
        /// comparison alone gives the answer and the ternary only restates it. A type that is in no
        /// list, such as License, gets false from all eight tests.
        /// </summary>
        public static bool IsCustomerManagementModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(customerManagementModules, dashboardModuleType) != -1 ? true : false;
        }

        /// <summary>
        /// This test is true for CustomerList and for the shared entries such as Payments, which
        /// also returns true from IsCustomerManagementModule and IsVendorAndPurchasesModule.
        /// </summary>
        public static bool IsCustomerAndSalesModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(customerAndSalesModules, dashboardModuleType) != -1 ? true : false;
        }

        /// <summary>
        /// This test is true for Payments, PurchaseOrder, the vendor modules and the other entries
        /// in vendorAndPurchasesModules.
        /// </summary>
        public static bool IsVendorAndPurchasesModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(vendorAndPurchasesModules, dashboardModuleType) != -1 ? true : false;
        }

        /// <summary>
        /// This test checks membership in the six-entry inventory-and-services list.
        /// </summary>
        public static bool IsInventoryAndServicesModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(inventoryAndServicesModules, dashboardModuleType) != -1 ? true : false;
        }

        /// <summary>
        /// This test checks membership in the five-entry employees-and-payroll list. It is also
        /// true for TimeTicketList and ExpenseTicketList.
        /// </summary>
        public static bool IsEmployeesAndPayrollModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(employeesAndPayrollModules, dashboardModuleType) != -1 ? true : false;
        }

        /// <summary>
        /// Only CompanyTasks and FindReport make this test true.
        /// </summary>
        public static bool IsCompanyModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(companyModules, dashboardModuleType) != -1 ? true : false;
        }

        /// <summary>
        /// This test checks the business-status list. It is true for AccountBalance and Revenue,
        /// which IsBankModule also accepts.
        /// </summary>
        public static bool IsBussinessStatusModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(bussinessStatusModules, dashboardModuleType) != -1 ? true : false;
        }
        /// <summary>
        /// This test checks the four-entry banking list, which is the only list containing Banking
        /// and GeneralJournalController.
        /// </summary>
        public static bool IsBankModule(DashboardModuleType dashboardModuleType)
        {
            return Array.IndexOf(bankingModules, dashboardModuleType) != -1 ? true : false;
        }
        #endregion
        #endregion
    }
}
