namespace Sage.Zenvato.DataTypes
{
	/// \defgroup ZenvatoDataTypes
	/// @{ 
	public enum CashFlowTransactionType
	{
		/// <summary>
		/// Values are explicit from 1 to 23, so 0 is not a valid transaction type; keep each number
		/// fixed, because reordering members would otherwise leave the stored numbers unchanged and
		/// mismatched.
		/// </summary>
		Invoice = 1,
		Receipt = 2,
		CustomerCredit = 3,
		MoneyInJournal = 4,
		CustomerPrepayment = 5,
		VendorReceipt = 6,
		Quote = 7,
		Proposal = 8,
		SalesOrder = 9,
		OverdueInvoice30Days = 10,
		Purchase = 11,
		Payroll = 12,
		Payment = 13,
		VendorCredit = 14,
		MoneyOutJournal = 15,
		VendorPrepayment = 16,
		CustomerPayment = 17,
		PurchaseOrder = 18,
		OverduePurchase30Days = 19,
		CustomerUnappliedPrepayment = 20,
		VendorUnappliedPrepayment = 21,
		CustomerUnappliedPayment = 22,
		VendorUnappliedReceipt = 23,
		// Members the callers in 050 use; their values follow the highest above.
		BeginningCash = 24,
		CustomerDepositCreditMemo = 25,
		CustomerDepositPayment = 26,
		CustomerDepositPayrollPayable = 27,
		CustomerDepositReceipt = 28,
		MoneyIn = 29,
		MoneyOut = 30,
		Order = 31,
		PurchaseCreditMemo = 32,
		RemainingCash = 33,
		SaleCreditMemo = 34,
		VendorDepositPayment = 35,
		VendorDepositPayrollPayable = 36,
		VendorDepositReceipt = 37,
	}

	public enum CompanyType
	{
		Corporation,
		SCorporation,
		Partnership,
		SoleProprietor,
		Individual,
		Fiduciary,
		LimitedLiabilityCorporation,
		Exempt,
		/// <summary>
		/// Counter member equal to the count of company types (8); add new types above it or loops
		/// and arrays sized from it lose an entry.
		/// </summary>
		NumberOfCompanyTypes,
		// Members the callers in 078 use; their values follow the highest above.
		CCorporation = 9,
	}

	public enum ConvertedStatusFilterType
	{
		/// <summary>
		/// Criteria indicating All (N/A)
		/// </summary>
		All = 0,
		/// <summary>
		/// Criteria indicating Unconverted (Active SalesOrders/Quotes/Proposals)
		/// </summary>
		Unconverted,
		/// <summary>
		/// Criteria indicating Converted (Converted to Invoice/Order/Quote/Proposal)
		/// </summary>
		Converted,
		// Members the callers in 050 use; their values follow the highest above.
		ConvertedOnly = 3,
		Ignore = 4,
		NonConvertedOnly = 5,
		NotConvertedOnly = 6,
	};
    /// @}
}

namespace Sage.Zenvato.DataTypes
{
	public static class CopyrightAndVersionInfo
	{
		#region Assembly Attribute Accessors

		/// <summary>
		/// Const strings are copied into referencing assemblies at compile time, so changing them
		/// needs those assemblies rebuilt.
		/// </summary>
		public const string AssemblyConfiguration = "Release"; //Release or Debug
		public const string AssemblyProduct = "Example 50 Accounting";
		public const string AssemblyCompany = "Example Corp.";
		public const string AssemblyCopyright = "Copyright (c) 2026 Example Corp.  All rights reserved.";
		public const string AssemblyTrademark = "";
		/// <summary>
		/// AssemblyVersion and AssemblyFileVersion are kept identical; each of the four
		/// dot-separated parts must fit in 0 to 65535 for the version attributes.
		/// </summary>
		public const string AssemblyVersion = "2026.2.00.0234";
		public const string AssemblyFileVersion = "2026.2.00.0234";

		#endregion
	}

	public enum CreditCardAccessPoint
	{
		OtherOrUnknown,
		OldDashboardTaskButton,
		DashboardNavMenuImage,
		Receipt,
		TOSReceipt,
		WhatsNewSP,
		CreditCardSP,
		CustomerRMTaskButton,
		BankingRMTaskButton,
		EInvoicing,
		// Members the callers in 098 use; their values follow the highest above.
		CREDIT_CARD_ACCESS_NONE = 10,
	};

	/// <summary>
	/// Stored as ushort, so values must stay within 0 to 65535.
	/// </summary>
	public enum CreditCardAuthStatus : ushort
	{
		JAS_AuthStatusNA = 0,
		JAS_Incomplete = 1,
		JAS_NotAuthorized = 2,
		JAS_Authorized = 3,
		JAS_Void_Authorized = 4,
		JAS_Credit_Authorized = 5,
		JAS_Credit_Not_Authorized = 6,
		// Members the callers in 050, 107 use; their values follow the highest above.
		AuthorizeOffline = 7,
		AuthorizeOnline = 8,
		Authorized = 9,
		Completed = 10,
		DoNotCapture = 11,
		NotApplicable = 12,
		NotComplete = 13,
		NotRequested = 14,
		NotUsed = 15,
		Pending = 16,
		PendingAuthorization = 17,
		Transmitted = 18,
	};

	public static class CreditCardCommandIDs
	{
		//
		// Integrated Application Credit Card menu defines
		//
		public const int WEB_CREDIT_CARDS_COMMAND_ID = 30386;  //NOTE: IA requires this number to be  LESS THAN or EQUAL TO 30399 (WEB_APPS_MAX_COMMAND_ID)
	};

	/// <summary>
	/// BillTo is 0 and each ShipTo number equals its enum value, giving 21 addresses (0 to 20)
	/// within the ushort range.
	/// </summary>
	public enum CustomerAddressType : ushort
	{
		BillTo = 0,
		ShipTo1,
		ShipTo2,
		ShipTo3,
		ShipTo4,
		ShipTo5,
		ShipTo6,
		ShipTo7,
		ShipTo8,
		ShipTo9,
		ShipTo10,
		ShipTo11,
		ShipTo12,
		ShipTo13,
		ShipTo14,
		ShipTo15,
		ShipTo16,
		ShipTo17,
		ShipTo18,
		ShipTo19,
		ShipTo20,
		// Members the callers in 067, 078 use; their values follow the highest above.
		BUSINESS = 21,
		Business = BUSINESS,
		Customer = 22,
		CustomerAddress = 23,
		Main = 24,
		MainAddress = 25,
		OTHER = 26,
		ShipTo = 27,
		UNDEFINED = 28,
	};

	public enum CustomerCreditStatus
	{
		CreditStatusNoLimit,
		CreditStatusNotifyOverLimit,
		CreditStatusNotify,
		CreditStatusHoldoverLimit,
		CreditStatusHold,
		/// <summary>
		/// Counter member equal to 5, the number of credit status choices declared before it.
		/// </summary>
		ByNumberCustomerCreditStatus,
		// Members the callers in 036, 078, 107 use; their values follow the highest above.
		ApproveAlways = 6,
		ApproveOnlyWithinLimit = 7,
		Hold = 8,
		HoldAll = 9,
		HoldOverLimit = 10,
		NotifyAndApprove = 11,
		NotifyOnInvoice = 12,
		OK = 13,
		WarnOverLimit = 14,
	};

	public enum CustomMessageFaultType
	{
		GeneralFault,
		NonRetailFault,
		InvalidSalesChannelFault,
		UnsupportedFlavorFault,
		LicenseAuthorizationKeyFault,
		LicenseAuthorizationRequestFault,
		InvalidProductKeyFault,
		ActivationLimitFault,
		ReActivationLimitFault,
		ActivationLockedOutFault
	};

	/// <summary>
	/// Values are implicit and sequential from 0; new modules belong at the end so existing numbers
	/// do not move.
	/// </summary>
	public enum DashboardModuleType
	{
		CustomerListView,
		CustomersListView,
		SalesInvListView,
		ReceiptsListView,
		PaymentListView,
		SalesOrderListView,
		CreditMemoListView,
		QuoteListView,
		ProposalListView,
		FinanceCharges,
		JobsListView,
		ItemByCustomerListView,
		InventoryListView,
		PurchaseOrderListView,
		VendorListView,
		EmployeeListView,
		InventoryServiceTasks,
		EmployeesPayrollTasks,
		VendorsPurchasesTasks,
		CompanyTasks,
		CustomerSalesTasks,
		Totals,
		TimeTicketListView,
		ExpenseTicketListView,
		EmptyModule,
		EmptyMyDashboardModule,
		AgedPayablesModule,
		VendorsToPayModule,
		AgedReceivablesModule,
		BankingTasks,
		CustomersWhoOweMoney,
		TopCustomersModule,
		AccountBalancesModule,
		FindReportModule,
		RevenueYearModule,
		InboxPerUser,
		AgedReceivablesByCustomerModule,
		TopCustomers360Module,
		CustomerContactsListView,
		TransactionsByTrackingStatus,
		SalesInvoicesForJobListView,
		SalesOrdersForJobListView,
		ProposalsForJobListView,
		CustomerInformationForJobs,
		ReceiptsAppliedToRevenuesForJobListView,
		PurchasesInventoryReceivedForJobs,
		PurchaseOrdersForJobListView,
		QuotesForJobListView,
		TimeTicketForJobListView,
		SalesOrderItemDetailListView,
		SalesInvoiceItemDetailListView,
		QuotesItemDetailListView,
		JobInformation,
		VendorCreditMemoItemDetailListView,
		CreditMemoItemDetailListView,
		GeneralJournalForJobListView,
		ReceiptsItemDetailListView,
		ProposalItemDetailListView,
		JobToDateProfitabilityModule,
		PayrollEntriesForJobListView,
		PaymentsForJobListView,
		PurchaseItemDetailListView,
		PaymentsItemDetailListView,
		PurchaseOrdersItemDetailListView,
		InventoryTotals,
		InventoryAdjustmentForItemListView,
		TimeTicketsItemDetailListView,
		ExpenseTicketsItemDetailListView,
		ItemSerialNumbersListView,
		ChangeOrdersForJobListView,
		AssemblyComponentUseListView,
		BillOfMaterialsListView,
		SalesBackorderListView,
		ExpenseTicketForJobListView,
		CreditMemoForJobListView,
		AssemblyBuiltUnbuiltListView,
		WorkTicketListView,
		WriteChecksForJobListView,
		VendorCreditMemosForJobListView,
		InventoryAdjustmentForJobListView,
		ChangeOrdersListView,
		WriteChecksListView,
		PurchaseListView,
		VendorCreditMemoListView,
		GeneralJournalListView,
		PayrollEntriesListView,
		SingleVendorListView,
		AgedPayablesByVendorModule,
		VendorTotals,
		ItemPurchasesByVendorListView,
		TopVendorsModule,
		BackupAndRestoreModule,
		CompanyInformationModule,
		SystemHardwareCheck,
		DataIntegrityModule,
		DataMaintenanceModule,
		LicensingInformation,
		ConnectedServices,
		// Members the callers in 018 use; their values follow the highest above.
		AccountBalance = 98,
		AgedPayables = 99,
		AgedPayablesByVendor = 100,
		AgedReceivables = 101,
		AgedReceivablesByCustomer = 102,
		AssembliesBuiltUnbuilt = 103,
		AssemblyComponentUse = 104,
		BackupAndRestore = 105,
		Banking = 106,
		BillOfMaterialsItem = 107,
		ChangeOrdersController = 108,
		ChangeOrdersForJob = 109,
		CompanyInformation = 110,
		ContactInfo = 111,
		CreditMemo = 112,
		CreditMemosForJob = 113,
		CreditMemosList = 114,
		CustomerInformationForJob = 115,
		CustomerList = 116,
		CustomerTotals = 117,
		CustomersBusinessStatus = 118,
		CustomersWhoOwe = 119,
		DataIntegrity = 120,
		DataMaintenance = 121,
		Employee = 122,
		EmployeeList = 123,
		EmptyBusinessStatus = 124,
		EmptyMyDashboard = 125,
		ExpenseTicket = 126,
		ExpenseTicketList = 127,
		ExpenseTicketsForJob = 128,
		FindReport = 129,
		GeneralJournalController = 130,
		GeneralJournalForJob = 131,
		Information = 132,
		InventoryAdjustmentForJob = 133,
		InventoryAdjustmentsFlow = 134,
		InventoryItemsReorders = 135,
		InventoryListModule = 136,
		ItemPurchasesByVendor = 137,
		ItemSerialNumbers = 138,
		ItemsByCustomer = 139,
		JobInfo = 140,
		JobToDateProfitability = 141,
		JobsForCustomer = 142,
		License = LicensingInformation,
		Payments = 144,
		PaymentsForJob = 145,
		PaymentsList = 146,
		PayrollController = 147,
		PayrollEntriesForJob = 148,
		PhoneAndWeb = ConnectedServices,
		Proposal = 150,
		ProposalsForJob = 151,
		ProposalsList = 152,
		PurchaseBillsController = 153,
		PurchaseController = 154,
		PurchaseOrder = 155,
		PurchaseOrdersForJob = 156,
		PurchasesInventoryReceivedForJob = 157,
		PurchasesList = 158,
		Quote = 159,
		QuotesForJob = 160,
		QuotesList = 161,
		ReceiptsAppliedToRevenueForJob = 162,
		ReceiptsList = 163,
		ReceivedPayment = 164,
		Revenue = 165,
		SalesInvoicesForJob = 166,
		SalesInvoicesList = 167,
		SalesInvoicesNotRecordedList = 168,
		SalesOrderBackorder = 169,
		SalesOrdersForJob = 170,
		SalesOrdersList = 171,
		SalesOrdersNotInvoicedList = 172,
		SystemHardware = SystemHardwareCheck,
		TimeTicket = 174,
		TimeTicketList = 175,
		TimeTicketsForJob = 176,
		TopCustomersByRevenue = 177,
		TopCustomersByRevenue360 = 178,
		TopVendorsByExpenses = 179,
		TransactionStatus = 180,
		VendorCreditMemoList = 181,
		VendorCreditMemosController = 182,
		VendorCreditMemosForJob = 183,
		VendorInfo = 184,
		VendorList = 185,
		VendorsBusinessStatus = 186,
		VendorsToPay = 187,
		WorkTicket = 188,
		WriteChecks = 189,
		WriteChecksForJob = 190,
	};

	public enum DefaultGLAccountForItemType
	{
		DefGLSales,
		DefGLInv,
		DefGLCost,
		/// <summary>
		/// Counter member equal to 3, matching the three default GL account kinds.
		/// </summary>
		NumberOfDefaultGLAccountForItemTypes
	}

	public enum DepositDateOptions
	{
		InReceipts,
		AtTimeOfDeposit,
		/// <summary>
		/// Counter member equal to 2; add new options above it.
		/// </summary>
		NumberOfDepositDateOptions
	};

	/// <summary>
	/// Values are implicit and sequential from None = 0, so inserting a member anywhere shifts
	/// every later ID; add new dialogs only at the end. Unused_WasRemoteAccess is kept as a
	/// placeholder to hold that numbering.
	/// </summary>
	public enum DialogID : uint
	{
		None = 0,
		BudgetView,
		BudgetsView,
		BudgetsRenameView,
		BudgetsSaveAsView,
		CreateBudgetWizardForm,
		UserListView,
		ListViewBaseWindow,
		CustomerListView,
		ContactsListView,
		VendorListView,
		InvItemListView,
		EmployeeListView,
		JobListView,
		SalesInvListView,
		GLAccountListView,
		SalesOrdersListView,
		QuotesListView,
		ReceiptsListView,
		TimeTicketsListView,
		ExpTicketsListView,
		SalesInvoiceView,
		SalesOrderView,
		QuoteView,
		ReceiptView,
		PurchaseOrderView,
		PurchaseView,
		PaymentView,
		CustCreditMemoView,
		VendorCreditMemoView,
		PayrollEntryView,
		SelectForPayrollEntryView,
		TimeTicketView,
		ExpenseTicketView,
		WeeklyTimeTicketView,
		MaintainAccounts,
		MaintainCustomer,
		MaintainEmployees,
		MaintainInventoryItems,
		MaintainVendors,
		MaintainCostCodes,
		MaintainPhases,
		MaintainJobs,
		PurchaseListView,
		PurchOrderListView,
		PaymentListView,
		VendCrMemoListView,
		GenlJournalListView,
		AcctRegisterListView,
		SelectForDepositView,
		PayrollEntryListView,
		PyllTaxTableListView,
		PhaseListView,
		CostCodeListView,
		ProposalsListView,
		InvAdjListView,
		DepositsListView,
		SalesTxCodesListView,
		SalesTxAuthyListView,
		WriteChecksListView,
		WizSalesTax,
		WizSetupMainScreen,
		WizSetupChartOfAccounts,
		WizSetupCustomers,
		WizSetupEmployees,
		WizSetupInventory,
		WizSetupJobs,
		WizSetupTrialWelcome,
		WizSetupUserSecurity,
		WizSetupVendors,
		WizSetupWhatNext,
		FinanceChargesListView,
		JobForCustomerListView,
		AccountReconciliation,
		AccountRegister,
		BuildUnbuildAssembly,
		EmployeeView,
		GeneralJournal,
		InternalAccountingReview,
		InventoryAdjustments,
		InventoryView,
		ItemPrices,
		VendorView,
		/// <summary>
		/// Kept so that the dialogs after it keep their numeric IDs.
		/// </summary>
		Unused_WasRemoteAccess,
		AddAttachments,
		RenameAttachments,
		SendAttachments,
		ConvertTrialTo,
		IntuitConversionWizardView,
		ReportOptions,
		MaintainUserTaxTable,
		MaintainZenvatoTaxTable,
		WizPayrollSetup,
		CashFlowView,
		SmartPostingManagerView,
		SimpleFormulaEditorView,
		CrystalReportView,
		ViewListLoggedInUsers,
		ChangePassword,
		ItemByCustomer,
		InventoryListView,
		PurchaseOrderListView,
		TrxRelatedToInvoiceListView,
		ProcessFlowQuote,
		TrxRelatedToSalesOrderListView,
		TrxRelatedToProposalListView,
		TrxRelatedToCreditMemoListView,
		InboxPerUser,
		TrxRelatedToPurchaseOrderListView,
		TrxRelatedToPurchasesListView,
		TrxRelatedToVendCreditMemosListView,
		TrxRelatedToQuotesListView,
		ProcessFlowSalesProposal,
		UserAssistanceView,
		TransStatusSettings,
		MarketPlaceView,
		NotificationRules,
		ProcessFlowPurchases,
		ProcessFlowSalesInvoice,
		ProcessFlowSalesOrder,
		ProcessFlowPurchaseOrder,
		ChangeStatusAssigneeView,
		ProcessFlowVendorCreditMemo,
		ProcessFlowCreditMemos,
		ProcessFlowPayments,
		RegisterThanksDialog,
		ProcessFlowReceipts,
		IdleLockoutDialog,
		MyNotificationsListView,
		NotificationRulesListView,
		ProcessFlowWriteCheck,
		SalesInvoicesForJobListView,
		SalesOrdersForJobListView,
		ProposalsForJobListView,
		TimeTicketsForJobListView,
		JobDefault,
		ReceiptsAppliedToRevenuesForJobListView,
		PurchasesInventoryReceivedForJobListView,
		PurchaseOrdersForJobListView,
		QuotesForJobListView,
		APIThirdPartyAccessDialog,
		SalesOrderItemDetailListView,
		ActiveOnlineUpdateReminder,
		PassiveOnlineUpdateReminder,
		SalesInvoiceItemDetailListView,
		QuotesItemDetailListView,
		JobInformation,
		VendorCreditMemoItemDetailListView,
		CreditMemoItemDetailListView,
		GeneralJournalForJobListView,
		ReceiptsItemDetailListView,
		ProposalItemDetailListView,
		PassKeyDialog,
		JobToDateProfitabilityModule,
		PayrollEntriesForJobListView,
		PaymentsForJobListView,
		PurchaseItemDetailListView,
		PaymentsItemDetailListView,
		WizBillingEnhancements,
		ChangeOrderView,
		ChangeOrdersListView,
		ChangeOrdersForJobListView,
		PurchaseOrdersItemDetailListView,
		InventoryAdjustmentForItemListView,
		TimeTicketsItemDetailListView,
		ExpenseTicketsItemDetailListView,
		ItemSerialNumbersListView,
		SalesBackorderListView,
		AssemblyComponentUseListView,
		BillOfMaterialsListView,
		ExpenseTicketsForJobListView,
		CreditMemoForJobListView,
		AssemblyBuiltUnbuiltListView,
		WorkTicketListView,
		WriteChecksForJobListView,
		VendorCreditMemosForJobListView,
		InventoryAdjustmentForJobListView,
		WriteChecksView,
		ItemPurchasesByVendor,
		TrackingStatusNotesView,
		SetMultipleRecordsInactiveView,
		WhatIsBIDialog,
		UserHistoryView,
		ChangeCrystalExternalPassword,
		ServerInstallMessage,
		WebBrowserForm,
		CheckPrintingDefaults,
		ReportNonTaxSubscribedWarnMessage,
		NewCustomerRegistrationDialog,
		ManualActivationDialog,
		TrialActivationDialog,
		TrialActivationDialogPervasiveKeyExpiration,
		UpgradeActivationDialog,
		AddVersionDialog,
		LaborDistributionsDialog,
		ManageActivationLimitMessage,
		Sage50ActivationOptionsDialog,
		LicenseManagerDialog,
		ActivationLimitErrorMessage,
		WorkstationNoLongerAuthorizedMessage,
		SoftwareInstallationsRefreshFailureMessage,
		SageIdRequiredMessageDialog,
		WorkstationUpdateMessage,
		PriteBexSyncSummary,
		AIDocCaptureWindow,
		BulkVendorSyncProgressWindow,
		// Members the callers in 005, 010, 018, 045, 055, 078, 090, 093, 115, 117 use; their values follow the highest above.
		AIDOCCAPTUREWINDOW = AIDocCaptureWindow,
		AIDocCapture = AIDocCaptureWindow,
		AccessPoints = 207,
		AddOns = 208,
		AdviceHistory = 209,
		AssembliesBuiltUnbuiltDialog = 210,
		AssemblyComponentUseDialog = 211,
		BillOfMaterialsForItemDialog = 212,
		BulkVendorSyncProgress = 213,
		CREDIT_MEMO_DIALOG = 214,
		ChangeOrderListDialog = 215,
		ChangeOrdersForJobDialog = 216,
		CompanyCheckMaintenance = 217,
		ContactListDialog = 218,
		ConvertDemo = 219,
		CreditCardMerchantAccount = 220,
		CreditMemoDialog = CREDIT_MEMO_DIALOG,
		CreditMemoListDialog = 221,
		CreditMemosForJobDialog = 222,
		CustomerListDialog = 223,
		CustomerRelatedJobsDialog = 224,
		EmailSettings = 225,
		EmployeeListDialog = 226,
		ExpenseTicketListDialog = 227,
		ExpenseTicketsDialog = 228,
		ExpenseTicketsForJobDialog = 229,
		FinanceChargesDialog = 230,
		GeneralJournalDialog = 231,
		GeneralJournalForJobDialog = 232,
		InboxPerUserDialog = 233,
		InventoryAdjustmentsForItemDialog = 234,
		InventoryAdjustmentsForJobDialog = 235,
		InventoryItemListDialog = 236,
		ItemSerialNumbersDialog = 237,
		ItemsByCustomerDialog = 238,
		JobInfoDialog = 239,
		JobToDateProfitabilityDialog = 240,
		MANUALACTIVATIONWIZARD = 241,
		MarketPlace = 242,
		OPEN_COMPANY = 243,
		PAYMENTS_DIALOG = 244,
		PURCHASES_DIALOG = 245,
		PURCHASE_ORDER_DIALOG = 246,
		PaymentDialog = 247,
		PaymentListDialog = 248,
		PaymentsForJobDialog = 249,
		PayrollEntriesForJobDialog = 250,
		PayrollListDialog = 251,
		PayrollSetupWizard = 252,
		PayrollWizard = PayrollSetupWizard,
		PriteBexUpload = 254,
		ProposalDialog = 255,
		ProposalListDialog = 256,
		ProposalsForJobDialog = 257,
		PurchaseBillsDialog = 258,
		PurchaseListDialog = 259,
		PurchaseOrderDialog = PURCHASE_ORDER_DIALOG,
		PurchaseOrderListDialog = 260,
		PurchaseOrdersForJobDialog = 261,
		PurchasesInventoryReceivedForJobDialog = 262,
		QUICK_BOOKS_IMPORT_WIZARD = 263,
		QUOTE_DIALOG = 264,
		QuickBooksConversionWizard = QUICK_BOOKS_IMPORT_WIZARD,
		QuoteDialog = QUOTE_DIALOG,
		QuoteListDialog = 266,
		QuotesForJobDialog = 267,
		RECEIPTS_DIALOG = 268,
		ReceiptDialog = 269,
		ReceiptListDialog = 270,
		ReceiptsAppliedToRevenueForJobDialog = 271,
		RecommenderSelection = 272,
		SALES_INVOICE_DIALOG = 273,
		SALES_ORDER_DIALOG = 274,
		SALES_PROPOSAL_DIALOG = 275,
		SETUP_CHECK_DIALOG = 276,
		SalesInvoiceListDialog = 277,
		SalesInvoicesForJobDialog = 278,
		SalesInvoicesNotRecordedListDialog = 279,
		SalesOrderBackorderDialog = 280,
		SalesOrderListDialog = 281,
		SalesOrdersForJobDialog = 282,
		SalesOrdersNotInvoicedListDialog = 283,
		SystemPreferences = 284,
		TimeSheet = 285,
		TimeTicket = 286,
		TimeTicketListDialog = 287,
		TimeTicketsDialog = 288,
		TimeTicketsForJobDialog = 289,
		Topics = 290,
		TrialSplashScreen = 291,
		UsersAndRoles = 292,
		VendorCreditMemoListDialog = 293,
		VendorCreditMemosDialog = 294,
		VendorCreditMemosForJobDialog = 295,
		VendorItemPurchaseDetailDialog = 296,
		VendorListDialog = 297,
		WeeklyTimeTickets = 298,
		WorkTicketDialog = 299,
		WriteChecksDialog = 300,
		WriteChecksForJobDialog = 301,
		dlgCustomer = 302,
		dlgCustomerCreditMemoListview = 303,
		dlgQuoteListview = 304,
		dlgReceiptsListview = 305,
		dlgSalesInvoiceListview = 306,
		dlgSalesOrderListView = 307,
		dlgVendor = 308,
		generic = 309,
		lvChangeOrders = 310,
		lvDeposit = 311,
		lvExpenseTicket = 312,
		lvInventoryAdjustment = 313,
		lvItemSalesHistory = 314,
		lvMyNotifications = 315,
		lvNotificationRules = 316,
		lvSalesTaxAuthority = 317,
		lvSalesTaxCode = 318,
		lvTimeTicket = 319,
		maintAccount = 320,
		maintBeginningPayrollTaxes = 321,
		maintCashFlowView = 322,
		maintCostCode = 323,
		maintCustomer = 324,
		maintEmployee = 325,
		maintExpenseTicketEntry = 326,
		maintFormulaEditor = 327,
		maintJob = 328,
		maintPO = 329,
		maintPayrollTaxes = 330,
		maintPhaseCode = 331,
		maintSalesTaxWizard = 332,
		maintTimeTicketEntry = TimeTicket,
		maintVendor = 334,
		syncVendors = BulkVendorSyncProgress,
	};

	public enum EmployeeNameOrder
	{
		FirstNameFirst,
		LastNameFirst
	};

	public enum EmployeeTypeFilterTypes
	{
		/// <summary>
		/// Description attributes supply the display text read through System.ComponentModel; the
		/// member name and its text can be changed independently.
		/// </summary>
		[System.ComponentModel.Description("All")]
		All,
		[System.ComponentModel.Description("Range")]
		Range,
		[System.ComponentModel.Description("Mask")]
		Mask,
	};

	public enum EmployeeVendorSelectionType
	{
		Employee,
		Vendor
	};

	public enum EthnicOriginType
	{
		NotSpecified = 0,
		AmericanIndian_AlaskaNative,
		Asian,
		Black_AfricanAmerican,
		Hispanic_Latino,
		NativeHawaiian_PacificIslander,
		Other,
		White
	};

	public enum EventIDType
	{
		Customer = 1,
		Employee,
		Vendor,
		ToDo,
		/// <summary>
		/// Numbering starts at 1, so this counter equals 5 while there are only four event ID
		/// types; code sizing arrays from it must allow for the unused index 0.
		/// </summary>
		NumberOfEventIdTypes
	};

	public enum EventSystemType
	{
		QuoteSent = 1,
		QuoteExpiring,
		ShipByDate,
		InvoiceSent,
		InvoiceDue,
		CustomerCreditMemo,
		CollectionLetter,
		Receipt,
		POSent,
		POExpiring,
		BillDue,
		CheckToVendor,
		Paycheck,
		/// <summary>
		/// Numbering starts at 1, so this counter is 14 for 13 event kinds, with index 0 unused.
		/// </summary>
		NumberOfEventSystemTypes
	};

	public enum ExpectedDateType
	{
		/// <summary>
		/// Starts at 1, so a zero value is not a valid expected-date type.
		/// </summary>
		DueDate = 1,
		AverageDayToPay
	};

	public enum ExtendedCompanyType
	{
		Basic,
		Consolidated,
		/// <summary>
		/// Counter member equal to 2.
		/// </summary>
		NumberOfExtendedCompanyTypes
	}

	public enum FASRemindMeIn
	{
		NextTime,
		Tomorrow,
		In3Days,
		In7Days,
		In14Days,
		In30Days,
		// Members the callers in 067 use; their values follow the highest above.
		In1Month = 6,
		In1Week = 7,
		In2Weeks = 8,
		Today = 9,
	};

	public enum FilingStatus
	{
		Single,
		Married,
		HeadOfHousehold,
		/// <summary>
		/// Default is declared before Any but takes its value, so Default, Any and 3 are the same
		/// member value; Joint follows Any and is 4, so inserting members before Any shifts nothing
		/// after it only while Any keeps its explicit 3.
		/// </summary>
		Default = Any,
		Any = 3,
		Joint,
		Separate,
		Widow,
		Joint2Income,
		Special_A,
		Special_B,
		Special_C,
		Special_D,
		Special_E,
		Special_F,
		Special_G,
		Special_H,
		SingleMarried,
		// Members the callers in 093 use; their values follow the highest above.
		Exclude = 17,
		NotApplicable = 18,
		SignleAndHead = 19,
	};

	[System.Flags]
	public enum FormDelivery
	{
		/// <summary>
		/// Each member besides Default and FilterBoth occupies one distinct bit so they can be
		/// OR-ed together; 0x0002 is not assigned, so a new flag must take an unused bit rather
		/// than reuse one.
		/// </summary>
		enFormDeliveryEmail = 0x0001,
		enFormDeliveryCCSalesRep = 0x0004,
		enFormDeliveryCCPurchRep = 0x0008,
		enFormDeliveryFilterPaper = 0x0010,
		enFormDeliveryFilterEmail = 0x0020,
		/// <summary>
		/// Combined value is 0x0030; test it with (value &amp; enFormDeliveryFilterBoth) ==
		/// enFormDeliveryFilterBoth, because HasFlag on a value holding only Paper (0x0010) returns
		/// false for Both.
		/// </summary>
		enFormDeliveryFilterBoth = (enFormDeliveryFilterPaper | enFormDeliveryFilterEmail),
		enFormDeliveryTabPaperOriginal = 0x0040,
		enFormDeliveryTabPaperDuplicate = 0x0080,
		enFormDeliveryTabEmailOriginal = 0x0100,
		enFormDeliveryTabEmailDuplicate = 0x0200,
		enFormDeliveryTabShowEmail = 0x0400,
		enFormDeliveryTabAlternateNumbering = 0x0800,
		enFormDeliveryRemovePayNow = 0x1000,
		/// <summary>
		/// Zero means no flags set; HasFlag(enFormDeliveryDefault) is true for every value, so test
		/// for it by equality instead.
		/// </summary>
		enFormDeliveryDefault = 0x0000
	};

	public enum FormDeliveryMethodType : ushort
	{
		Paper = 0,
		Email
	};

	public interface FlavorProvider
	{
		/// <summary>
		/// Implementations return the flavor indexes they provide.
		/// </summary>
		FlavorIndexes[] FlavorList();
	};

	public enum FormulaClassification
	{
		Tax = 0,
		Deduction,
		Benefit,
		Reimbursement,
		Other,
		// Members the callers in 093 use; their values follow the highest above.
		Addition = 5,
		CompanyAdvancedFormula = 6,
		Employee = 7,
		Employer = 8,
		FixedValueAdjustedGross = 9,
		Formula = 10,
		Payroll = 11,
	};

	public enum FullPayrollServiceType
	{
		No_Service = 0,
		ThirdParty_Payroll_Service,
		Sage_Payroll_Service,
		Sage_Payroll_Service_Essentials_Plus,
		Sage_Payroll_Service_Essentials,
	};

	public enum GenderType
	{
		NotSpecified,
		Male,
		Female,
		// Members the callers in 107 use; their values follow the highest above.
		None = 3,
	};

	/// <summary>
	/// Values are explicit so the identifiers stay fixed regardless of member order.
	/// </summary>
	public enum GlobalDataIdentifier
	{
		CustomerID = 0,
		ItemRecordNumber = 1,
		UserID = 2,
		RoleID = 3,
		JobRecordNumber = 4,
		PhaseRecordNumber = 5,
		CostCodeRecordNumber = 6,
		JobID = 7,
		ItemID = 8,
		VendorID = 9,
	};

	public enum GovernmentType
	{
		/// <summary>
		/// Default refers to Federal before Federal is declared; both equal 0, so a switch cannot
		/// have separate cases for Default and Federal.
		/// </summary>
		Default = Federal,
		Federal = 0,
		State,
		Local,
		// Members the callers in 093 use; their values follow the highest above.
		CompanyTaxFormula = 3,
		Locality = 4,
		None = 5,
		NotApplicable = 6,
		Other = 7,
	};

	public enum HourlyPayTypes : short
	{
		/// <summary>
		/// Negative value relies on the short underlying type; it sits outside the 0-based run so a
		/// salaried flag never collides with a real hourly pay type.
		/// </summary>
		SalariedEmployeeHourlyPayType = -1, //To signify that Employee is Salaried.
		UndefinedHourlyPayType = 0,
		DefaultHour,
		TimeTicket,
		eTime,
		// Members the callers in 093 use; their values follow the highest above.
		Hourly = 4,
	};

	public enum I9VerificationStatusType
	{
		NotSpecified = 0,
		Yes,
		No,
		Pending
	};

	/// <summary>
	/// Control UI for filtering active records
	/// </summary>
	public interface IActiveRecordsSelection
	{
		/// <summary>
		/// property indicating checkbox setting for selecting active records
		/// </summary>
		bool ShowActiveRecordsOnly
		{
			get;
		}
	}


	public enum IDParameterType
	{
		Employee,
		Vendor,
		Guid,
		TicketNumber,
		Customer,
		Unknown,
		Blank,
		// The names 018's time tickets use for the members above (the host passes those numbers).
		EID = Employee,
		LID = Guid,
		TicketNo = TicketNumber,
		VID = Vendor,
	}
	/// <summary>
	/// Interface for Getting Global Data values
	/// </summary>
	public interface IGlobalDataProvider
	{
		/// <summary>
		/// Method for returning the report filter label value identified on an AvailableLabel.ShadowFilterIndex property
		/// </summary>
		/// <param name="enFilterIndex">Constant identifying the sub-filter type</param>
		/// <returns>BriefCustomerInfo for customer sub-filter, BriefItemInfo for item-sub-filter, BriefJobInfo for the job sub-filter.</returns>
		/// <example>
		/// Example of a Global Date Shadow Filter definition in the ReportDefinitionSpecification (UI.xsl)
		/// <code>  &lt;GlobalDataFilterShadow ShadowFilterIndex="0xe0f0200" GlobalDataIdentifiers="CustomerID" DisplayPropertyName="Name" /> </code>
		/// </example>
		object GetGlobalDataValue(GlobalDataIdentifier GlobalDataID);

		/// <summary>
		/// Does this object Contain this GlobalDataID
		/// </summary>
		/// <param name="GlobalDataID"></param>
		/// <returns>True if it does</returns>
		bool GlobalDataContains(GlobalDataIdentifier GlobalDataID);

		/// <summary>
		/// Return an array of the contained GlobalDataIDs
		/// </summary>
		/// <returns>Array of contained IDs</returns>
		GlobalDataIdentifier[] GlobalDataIDs { get; }

		/// <summary>
		///Formats a string for display with the pertinent Global Data, created from the values in GlobalDataIDs[]
		/// </summary>
		/// <returns>String for display</returns>
		string GlobalDataDisplayString { get; }

		/// <summary>
		/// Event: Fired whenever the Global Data has changed.
		/// </summary>
		event System.EventHandler GlobalDataChanged;
	}

	/// <summary>
	/// The new modifier hides the get-only property of the base interface with a read-write one; a
	/// class implementing both must keep the two consistent, since a caller through
	/// IActiveRecordsSelection reads the base member.
	/// </summary>
	public interface ISwitchedGlobalActiveRecordsSelection : IActiveRecordsSelection
	{
		/// <summary>
		/// Active Records Control Property
		///  Indicates whether to show only active records.
		/// </summary>
		new bool ShowActiveRecordsOnly {
			get;
			set;
		}
		/** This Method is used to call after the appropriate event.
		 * 
		 */
		void ResetActiveRecordsFilter();
	}

	public enum InventoryCostingType
	{
		/// <summary>
		/// NoCosting is -1 so that AverageCosting stays 0 and the following members count 1, 2, 3;
		/// NumberOfInventoryCostingTypes therefore equals 4, which counts only the real costing
		/// methods and excludes NoCosting.
		/// </summary>
		NoCosting = -1,
		AverageCosting = 0,
		FIFOCosting,
		LIFOCosting,
		SpecificUnitCosting,

		/// <summary>
		/// Counter member; it equals the number of members declared before it starting at 0, so new
		/// costing types go above it.
		/// </summary>
		NumberOfInventoryCostingTypes,
		// Members the callers in 078 use; their values follow the highest above.
		ChosenByUser = 5,
		ForceToAverageCost = 6,
	};

	public enum InventoryItemType : uint
	{
		/// <summary>
		/// Values after ItemOnly are implicit from 1; SerializedStockItem and SerializedAssembly
		/// come last as reporting aliases after the stored item kinds.
		/// </summary>
		ItemOnly = 0,
		StockItem,			// Inventory item that the user expects to purchase and sell
		DescOnly,
		Assembly,			// Inventory item that is composed of component stock items
		Service,			// Type of non-inventory item, typically used in time and billing
		Labor,				// Type of non-inventory item, used specifically when using Time and Billing
		ActivityItem,		// Type of non-inventory item, used to distinguish between I&F Labor items and Labor itmes TnB items
		ChargeItem,			// Type of non-inventory item, used to present other (non-inventory) charges
		MasterStockItem,	// Master Inventory Item holding aggregated data for serial numbered inventory
		SubStockItem,		// Sub-item holding serial number specific inventory data
		SerializedStockItem,// reporting alias for any serial numbered inventory item
		SerializedAssembly,	// reporting alias for any serial numbered assemblied item
		// Members the callers in 009, 012, 018, 078, 107 use; their values follow the highest above.
		Activity = 12,
		AssemblyAndBills = 13,
		AssemblyInventory = 14,
		AssemblyItem = 15,
		BuildAssembly = 16,
		Charge = 17,
		DescriptionOnlyItem = 18,
		Discount = 19,
		Expense = 20,
		FixedAsset = 21,
		IT_SERVICE_CHARGE = 22,
		Inventory = 23,
		KitAssemblyInventory = 24,
		LaborItem = 25,
		NonInventory = 26,
		NonStock = 27,
		NonStockItem = 28,
		NonStocking = 29,
		Serialized = 30,
		SerializedAssemblyItem = 31,
		ServiceItem = 32,
		Stockless = 33,
		StocklessAssemblyInventory = 34,
	};

	public static class InventoryRecordType
	{
		/// <summary>
		/// Record type codes step by 10, leaving gaps between them; INV_ALL is 0 and selects all
		/// types.
		/// </summary>
		public const int INV_ALL = 0;
		public const int INV_PURCHASE = 10;
		public const int INV_SALESRET = 20;
		public const int INV_PURCHASERET = 30;
		public const int INV_SALES = 40;
		public const int INV_DAILY_REC = 50;
	}

	public enum ItemIDReplacement
	{
		ItemID = 0,
		UpcSku,
		PartNumber,
		/// <summary>
		/// Counter member equal to 3.
		/// </summary>
		NumberOfItemIDReplacementTypes,
		// Members the callers in 078 use; their values follow the highest above.
		Disabled = 4,
		DoNotPrompt = 5,
	}

	public enum JournalExType
	{
		/// <summary>
		/// Zero marks an uninitialized journal, so a default-valued field reads as NoneEx rather
		/// than a real journal kind.
		/// </summary>
		NoneEx = 0,				// This is an uninitialized journal
		GeneralEx = 1,			// This is for General Journal
		ConsolidationEntryEx,	// This is for Consolidation Entry
		CashReceiptEx,			// This is for journal entry created by Cash receipt form
		ReceiptPurgeRollupEx,	// This is for journal entry created by Receipt purge with roll up
		CashDisbursementEx,		// This is for journal created by Cash Disbursement
		DisbursementPurgeRollupEx,// This is for journal entry created by cash disbursement purge with roll up
		WriteCheckEx,			// This is for journal entry created by WriteChecks form
		SalesInvoiceEx,			// This is for journal entry created by sales invoice form
		CustomerCreditMemoEx,	// This is for journal entry created by customer credit memo form
		ProgressBillingEx,		// This is for journal entry created by Progress Billing
		PurchaseEx,				// This is for journal entry created by purchase invoice form
		VendorCreditMemoEx,		// This is for journal entry created by Vendor Credit Memo form
		PayrollEx,				// This is for journal entry created by Payroll Entry  form
		InventoryAdjEx,			// This is for journal entry created in inventory adjustment
		AssemblyAdjEx,			// This is for journal entry created by assembly unbuild/rebuild
		WorkTicketAssemblyAdjEx,// This is for journal entry created by worke ticket assembly unbuild/rebuild
		TempBelowZeroInvAdjEx,	// This is for journal entry created by put us below zero called underwater entry
		PurchaseOrderEx,		// This is for journal entry created by purchase order
		SalesOrderEx,			// This is for journal entry created by sales order
		ProposalEx,				// This is for journal entry created by proposal
		JournalQuoteEx,			// This is for journal entry created by quote
		PayrollReissueEx,		// This is for journal entry created by reissuing payroll using PPS.
		// Members the callers in 050, 067, 069, 090, 104, 107 use; their values follow the highest above.
		AccountsPayable = 23,
		AssemblyAdjustmentJournalEntry = 24,
		AssemblyJournalEntry = 25,
		CashReceipts = 26,
		CreditMemo = 27,
		CustomerCreditMemo = 28,
		Deposit = 29,
		GJ = 30,
		GeneralJE = 31,
		Invalid = 32,
		InventoryAdjustment = 33,
		InventoryAdjustmentJournalEntry = 34,
		InventoryAssembly = 35,
		Invoice = 36,
		IsProposalInvoice = 37,
		IsSOInvoice = 38,
		NotApplicable = 39,
		PO = 40,
		Payroll = 41,
		PayrollJournalEntry = 42,
		Proposal = 43,
		ProposalDetail = 44,
		Purchase = 45,
		PurchaseCreditMemo = 46,
		PurchaseInvoice = 47,
		PurchasePayment = 48,
		Quote = 49,
		Receipt = 50,
		Sales = 51,
		SalesDebitOrCreditMemo = 52,
		SalesInvoice = 53,
		SalesInvoiceDetail = 54,
		SalesInvoiceOrder = 55,
		SalesInvoiceProForma = 56,
		SalesOrder = 57,
		SalesOrderDetail = 58,
		SalesPayment = 59,
		UnappliedCashFlag = 60,
		VendorCreditMemo = 61,
		VendorPaymentOrInvoice = 62,
		Withdrawal = 63,
		eVendorCreditMemo = 64,
		jourCYPO = 65,
	};

	public enum JournalRowExType
	{
		/// <summary>
		/// Zero marks an uninitialized row; GeneralRow is pinned at 1 and the members after it
		/// follow from there.
		/// </summary>
		NoneRow = 0,						// This is an uninitialized journal row
		GeneralRow = 1,						// This is for General Journal
		CashReceiptSalesRow,				// This is for row created by cash reciept overpayments (txns by Sales item)
		CashReceiptInvoiceRow,				// This is for row created by cash receipt payments (txns by Invoice item)
		AdvanceCashReceiptRow,				// This is for row created by cash receipt prepayments (txns by Prepayment item)
		CashDisbursementExpensesRow,		// This is for row created by cash disbursement overpayments (txns by Expenses item)
		CashDisbursementInvoiceRow,			// This is for row created by cash disbursement payments (txns by Invoice item)
		AdvanceCashDisbursementRow,			// This is for row created by cash disbursement prepayments (txns by Prepayment item)
		WriteCheckRow,						// This is for row created by write check (txns by Expenses item)
		SalesInvoiceSalesRow,				// This is for row created by sales invoice (txns by Sales item)
		SalesInvoiceSalesOrderRow,			// This is for row created by sales invoice prePayment to a saleOrder (txns by Sales Order item and Receipts item for external)
		SalesInvoiceProposalRow,			// This is for row created by sales invoice prePayment to a Proposal (txns by Proposal item and Receipts item for external)
		SalesInvoiceRetainageRow,			// This is for row created by sales invoice retainage (txns by Sales item)
		CustomerCreditMemoSalesRow,			// This is for row created by customer credit memo (txns by Sales item)
		CustomerCreditMemoInvoiceRow,		// This is for row created by customer credit memo paying a sales invoice (txns by Invoice item)
		CustomerCreditMemoRetainageRow,		// This is for row created by customer credit memo retainage (txns by Sales item)
		PurchaseInvoicePurchasesRow,		// This is for row created by purchase invoice (txns by Purchases item)
		PurchaseInvoicePurchaseOrderRow,	// This is for row created by purchase invoice prePayment to a purchase order (txns by PurchaseOrder item and Disbursements item for external)
		PurchaseInvoiceRetainageRow,		// This is for row created by purchase invoice retainage (txns by Purchases item)
		VendorCreditMemoPurchasesRow,		// This is for row created by vendor credit memo (txns by Purchases item)
		VendorCreditMemoInvoiceRow,			// This is for row created by vendor credit paying a purchase invoice (txns by Invoice item)
		VendorCreditMemoRetainageRow,		// This is for row created by vendor credit memo retainage (txns by Purchase item)
		PayrollRow,							// This is for row created by Payroll Entry  form (txns by Expenses item)
		InventoryAdjustmentRow,				// This is for journal entry created in inventory adjustment (txns by Inventory item)
		AssemblyAdjustmentRow,				// This is for journal entry created by assembly unbuild/rebuild (txns by Inventory item)
		WorkTicketAssemblyAdjustmentRow,	// This is for journal entry created by worke ticket assembly unbuild/rebuild (txns by Inventory item)
		PurchaseOrderRow,					// This is for row created by purchase order (txns by PurchaseOrder item)
		SalesOrderRow,						// This is for row created by sales order (txns by SalesOrder item)
		ProposalRow,						// This is for row created by proposal (txns by Proposal item)
		QuoteRow,							// This is for row created by quote (txns by Quote item)
		// Members the callers in 050, 107 use; their values follow the highest above.
		APInvoice = 30,
		APInvoicePO = 31,
		APPayment = 32,
		ARInvoice = 33,
		ARInvoiceSO = 34,
		Ap = 35,
		Blank = 36,
		CashDisbursementCashAdvanceDetail = 37,
		CashDisbursementExpenseItemDetail = 38,
		CashDisbursementInvoiceDetail = 39,
		CashReceiptInvoiceDetail = 40,
		CashReceiptsCashAdvanceDetail = 41,
		CashReceiptsInvoiceDetail = 42,
		CashReceiptsSalesDetail = 43,
		CreditMemoDetail = 44,
		CreditMemoSalesInvoiceDetail = 45,
		CustomerCreditMemoDetail = 46,
		CustomerCreditMemoInvoice = 47,
		CustomerCreditMemoRetainage = 48,
		CustomerCreditMemoSales = 49,
		EProposal = 50,
		EX_ROW_AP_ORDER = 51,
		EX_ROW_AP_PURCHASE = 52,
		InvoiceAccrual = 53,
		InvoiceLine = 54,
		None = 55,
		OrderFulfillmentAccrual = 56,
		POInvoiceDetailDue = 57,
		PaymentDetailDue = 58,
		PaymentInvoice = 59,
		ProjectedPaymentDetailInvoice = 60,
		ProposalDetail = 61,
		ProposalInvoice = 62,
		PurchaseInvoiceDetailDue = 63,
		PurchaseInvoiceOrderLine = 64,
		PurchaseInvoicePurchasesLine = 65,
		PurchaseInvoiceRetainageLine = 66,
		ResolutionPaymentDetailInvoice = 67,
		RetainageLine = 68,
		SaleDepositRefund = 69,
		Sales = 70,
		SalesInvoice = 71,
		SalesInvoiceDetail = 72,
		SalesInvoiceDetailInvoice = 73,
		SalesInvoiceDetailProposal = 74,
		SalesInvoiceDetailRetainage = 75,
		SalesInvoiceDetailSalesOrder = 76,
		SalesInvoiceNormal = 77,
		SalesInvoiceProposalLine = 78,
		SalesInvoiceRetainageLine = 79,
		SalesInvoiceSalesLine = 80,
		SalesInvoiceSalesOrderLine = 81,
		SalesLine = 82,
		SalesOrder = 83,
		SalesOrderInvoice = 84,
		Undefined = 85,
		UnusedRow = 86,
		VendorCreditDetailDue = 87,
		VendorCreditMemoInvoice = 88,
		VendorCreditMemoPurchases = 89,
		VendorCreditMemoSummaryDefaults = 90,
	};

	public enum JournalType
	{
		General = 0,
		CashReceipts,
		CashDisbursements,
		Sales,
		Purchase,
		Payroll,
		CostOfGoodsSold,
		InventoryAdjust,
		AssembliesAdj,
		TempBelowZeroInvAdj,
		PurchaseOrders,
		SalesOrders,
		JrnlQuotes,
		UnusedJT8,
		UnusedJT9,
		/// <summary>
		/// Counter member equal to 15 including UnusedJT8 and UnusedJT9; those placeholders keep
		/// the numbering of later members stable, so do not remove them.
		/// </summary>
		NumberOfJournalTypes,
		// Members the callers in 050, 104 use; their values follow the highest above.
		CD = 16,
		CashDisbursement = 17,
		CashRec = 18,
		CashReceipt = 19,
		CashReceiptsJournal = 20,
		CreditMemo = 21,
		GJ = 22,
		InventoryAdjustment = 23,
		InventoryAssembly = 24,
		OrderProposal = 25,
		PO = 26,
		PR = 27,
		PURCHASE_INVOICE = 28,
		Paycheck = 29,
		ProposalDetail = 30,
		PurchaseOrder = 31,
		PurchasesInvoices = 32,
		Quote = 33,
		Quotes = 34,
		SalesCreditMemo = 35,
		SalesInvoice = 36,
		SalesJournal = 37,
		VendorCreditMemo = 38,
		eVendorCreditMemo = 39,
	};

	public enum JournalTypesEx
	{
		XJTUnused,
		XJTWriteCheck,
		XJTCustomerCreditMemo,
		XJTVendorCreditMemo,
		XJTPurgeRollup,
		XJTConsolidationEntry,
		XJTWorkTicket,
		XJTProgressBilling,
		XJTProposal,
		/// <summary>
		/// NumJournalTypesEx counts XJTUnused through XJTProposal (9); XJTInvalidJTypeEx is placed
		/// after it so the invalid marker is never counted as a real type.
		/// </summary>
		NumJournalTypesEx,
		XJTInvalidJTypeEx,
		// Members the callers in 050, 107 use; their values follow the highest above.
		AccountingInvoice = 11,
		BlankEntry = 12,
		CustomerCreditMemo = 13,
		Proposal = 14,
		SalesCredit = 15,
		SalesCreditMemo = 16,
		SalesInvoice = 17,
		SalesReturn = 18,
		eVendorCreditMemo = 19,
	};

	public enum JrnlRowType
	{
		Normal = 0,
		COGS,
		InventoryCharge,
		JobOnly,
		Discount,
		SalesTax,
		Freight,
		BelowZero_COGS,
		BelowZero_InventoryCharge,
		SortJob_AssemblyUnbuild_COGS,
		SortJob_AssemblyUnbuild_InventoryCharge,
		Retainage,
		LaborBurden,
		AppliedLaborBurden,
		// Members the callers in 069, 078, 090, 107 use; their values follow the highest above.
		ACCT_RETAINAGE = 14,
		AmountDueCurrentAccounts = 15,
		AmountDueOntheOrder = 16,
		AmountDueWith_in30DaysAccounts = 17,
		AmountDueWith_in30DaysSale = 18,
		AmountDueWith_in60DaysAccounts = 19,
		Asset = 20,
		CashRcpt = 21,
		CashRcptDiscount = 22,
		Cogs = COGS,
		CostOfGoodsSold = 23,
		DataRow = 24,
		Debit = 25,
		DebitAmount = 26,
		Detail = 27,
		Entry = 28,
		FreightDue = 29,
		FreightDueDeptWithheld = 30,
		Header = 31,
		ImmediatePayment = 32,
		Income = 33,
		Inventory = 34,
		InventoryItem = 35,
		Item = 36,
		ItemCategory = 37,
		ItemOrServiceItem = 38,
		Jrnl = 39,
		LINE_ITEM = 40,
		None = 41,
		NormalRow = 42,
		NormalRows = 43,
		Register = 44,
		Regular = 45,
		SalesTaxAdjustment = 46,
		SalesTaxLine = 47,
		Standard = 48,
		Tax = 49,
		TaxLine = 50,
		Total = 51,
		WithheldReceivableRetained = 52,
		WithholdRetainage = 53,
		ZenvatoDefault = 54,
		ar_cash = 55,
		ar_invoice = 56,
		ar_noninvdist = 57,
		eJrnlNormalRow = 58,
		jrLineItem = 59,
		jrtRegular = 60,
		prjrtDebit = 61,
		RotationRetainage = 62,
	}

	public enum JrnlShadowType
	{
		NoShadow = 0,
		ShadowForPrePay,
		ShadowForCustVend,
		// Members the callers in 107 use; their values follow the highest above.
		BankDeposit = 3,
		CashReceipt = 4,
		ReversingEntrySI = 5,
		ShadowGJ = 6,
		ShadowType_Dis = 7,
	}

	public enum LicenseUseType
	{
		NamedUser,
		APIUser,
		// Members the callers in 107 use; their values follow the highest above.
		APIUse = 2,
		Company = 3,
	};

	public enum LicensingServiceFaultCode
	{
		/// <summary>
		/// NoFault is 0, so a default-valued code reports no fault.
		/// </summary>
		NoFault = 0,
		UnknownSourceIDFault,
		UnknownSourceVersionFault,
		VerificationMismatchFault,
		IndirectSerialNumberFault,
		InvalidParametersFault,
		ClientCertificateFault,
		CustomerAccountLockedFault,
		MissingCustomerFieldsFault,
		DataMismatchFault,
		SoftwareAlreadyRegisteredFault,
		UnknownSoftwareIDFault,
		MaintenanceFault,
		UnknownSessionIDFault,
		UnknownSoftwareInstallationFault,
		CustomerAlreadyExistsFault,
		CustomerNotVerifiedFault,
		ConstraintViolationFault,
		GeneralFault,
		UnknownFault,
		PervasiveKeyFault,
		ActivationLimitFault,
		ReActivationLimitFault,
		ActivationLockedOutFault,
		// Members the callers in 080 use; their values follow the highest above.
		EmailNotRegisteredFault = 24,
		EmailNotVerifiedFault = 25,
		InvalidVerificationcodeFault = 26,
		NonGovernmentEmailFault = 27,
		None = 28,
		SerialNumberAlreadyUsed = 29,
		ServiceTimedOut = 30,
	};

	/// Valid marital status value for an employee
	public enum MaritalStatusType
	{
		NotSpecified = 0,
		Married,
		Single,
		Divorced,
		Widowed,
		Other
	};

	public enum MarketPlaceTargets
	{
		/// <summary>
		/// Default is 0, so an uninitialized target opens the default view.
		/// </summary>
		Default = 0,
		ChecksAndForms,
		CreditCards,
		TimeAndBillingMgt,
		OnlineBillPayments,
		ThirdPartySolutions,
		TrainingOptions,
		PayrollInHouse,
		ZenvatoPayrollSolutions,
		ZenvatoDirectDepositService,
		GrowBusiness,
	}
}
