using System;

namespace Sage.Zenvato.DataTypes
{
    public enum PermissionType
    {
        /// <summary>
        /// Define permission bit # values
        /// </summary>
        // AR security permission bit #s - convert these to strings used in ILumen
        // from 1.x:        Update C++
        Customers = SalesTaxAuth,
        /// <summary>
        /// Customers is defined as an alias of SalesTaxAuth, so both are bit 0 and compare equal.
        /// </summary>
        SalesTaxAuth = 0,
        CustomerBegBals = 1,
        Quotes = 2,
        SalesOrders = 3,
        SalesInvoicing = 4,
        ReportReceivables = 5,
        CashAnalysis = 6,
        CollectionAnalysis = 7,
        PaymentAnalysis = 8,
        FileBackup = 9,
        FileImportExport = 10,
        FileIntegrity = 11,
        FileNewCompany = 12,
        FileRestore = 13,
        CompanyInformation = 14,
        Jobs = 15,
        Users = 16,
        ActionEvents = 17,
        ChangeSystemDate = 18,
        OutlookSync = 19,
        ActionItems = 20,
        ChangeAccountingPeriod = 21,
        CloseFiscalYear = 22,
        CloseYear = 23,
        Post = 24,
        Unpost = 25,
        Purge = 26,
        TimeExpense = 27, // Jobs
        ElectronicBillPay = 28,
        SDK = 29,

        // permission bit #s - AR report - not used
        ReportAudit = 30,
        ReportJobs = 31, // Jobs
        ReportTimeExpense = 32, // Jobs

        // permission bit #s - AR report - not used
        ReportGroups = 33,
        // AP security permission bit #s
        Vendors = 34,
        VendorBegBals = 35,
        ElectronicPay = 36,
        Payments = 37,
        PurchaseOrders = 38,
        Purchases = 39,
        Void = 40,
        ReportPayables = 41,

        // GL security permission bit #s
        ChartOfAccounts = 42,
        ChartOfAccountsBegBals = 43,
        AccountReconciliation = 44,
        GeneralJournal = 45,
        ReportGeneralLedger = 46,
        ReportAccountRecon = 47,
        ReportFinancialStatements = 48,

        // PR security permission bit #s
        Employees = 49,
        EmployeeBegBals = 50,
        EmployeesPayroll = 51,
        Payroll = 52,
        ReportPayroll = 53,

        // IV security permission bit #s
        Inventory = 54,
        InventoryBegBals = 55,
        InventoryAdjustments = 56,
        ReportInventory = 57,

        // Others
        Receipts = 58,
        ReportElectronicBillPay = 59,

        // report permissions that are still in use
        ReportARTransactions = 60,
        ReportAROther = 61,
        ReportAPTransactions = 62,
        ReportAPOther = 63,
        ReportGLTransactions = 64,

        ItemPrices = 65,

        // report permissions that are still in use
        ReportARForms = 66,
        ReportAPForms = 67,
        ReportPRTransactions = 68,
        ReportPROther = 69,
        ReportPRForms = 70,
        ReportIVTransactions = 71,
        ReportIVTOther = 72,

        FinancialManagerAnalysyis = 73,
        PRVoid = 74,

        FindTransactions = 75,
        /// <summary>
        /// Unused and Unused_DoNotReuse entries keep their bit numbers taken, so a stored bit is
        /// never read as a different permission.
        /// </summary>
        Unused01 = 76,
        CreditCardAccess = 77,
        CustPaymentDefaults = 78,
        CustomerCreditMemo = 79,
        Unused_DoNotReuse004 = 80,
        VendorCreditMemo = 81,
        Reconsolidation = 82,

        Budgets = 83, // CA Budgets
        WorkTickets = 84, // TimeExpense - BegBalances
        UnitMeasure = 85,
        BillOfMaterialsRevisions = 86,

        // report permissions that are still in use
        ReportIVForms = 87,

        LockedPeriods = 88,

        FileArchive = 89, // New proprietary archive is in File Menu
        ReportARMailMerge = 90,
        ReportAPMailMerge = 91,
        ReportPRMailMerge = 92,
        ReportMailMerge = 93,
        /// <summary>
        /// The trailing comments record which permissions these retired bit numbers once held.
        /// </summary>
        Unused_DoNotReuse002 = 94, //ReportViewMailMerge
        Unused_DoNotReuse003 = 95, //CustomReportMailMerge

        ReportFindTransactions = 96,
        DataMonitor = 97,
        DashboardBusinessNavAid = 98,
        DashboardCustomersNavAid = 99,
        DashboardVendorsNavAid = 100,
        DashboardInventoryNavAid = 101,
        DashboardEmployeesNavAid = 102,
        DashboardBankingNavAid = 103,
        DashboardCompanyNavAid = 104,
        DashboardBusinessFindReport = 105,
        DashboardBusinessTopCustomers = 106,
        DashboardBusinessAgedPayables = 107,
        DashboardBusinessAgedReceivables = 108,
        DashboardBusinessVendorsToPay = 109,
        DashboardBusinessCustomersWhoOwn = 110,
        DashboardBusinessRevenue = 111,
        DashboardBusinessAccountBalances = 112,
        DashboardCustomersTasks = 113,
        DashboardCustomersList = 114,
        DashboardCustomersReports = 115,
        DashboardCustomersAgedReceivables = 116,
        DashboardCustomersPTSolutions = 117,
        DashboardVendorsTasks = 118,
        DashboardVendorsVendors = 119,
        DashboardVendorsReports = 120,
        DashboardVendorsAgedPayables = 121,
        DashboardVendorsPTSolutions = 122,
        DashboardInventoryTasks = 123,
        DashboardInventoryVendors = 124,
        DashboardInventoryReports = 125,
        DashboardInventoryCostOfSales = 126,
        DashboardInventoryPTSolutions = 127,
        DashboardEmployeesTasks = 128,
        DashboardEmployeesList = 129,
        DashboardEmployees1099Vendors = 130,
        DashboardEmployeesReports = 131,
        DashboardEmployeesPTSolutions = 132,
        DashboardBankingTasks = 133,
        DashboardBankingBillsToPay = 134,
        DashboardBankingAccountBalances = 135,
        DashboardBankingReports = 136,
        DashboardBankingOnlineBanking = 137,
        DashboardBankingPTSolutions = 138,
        DashboardCompanyTasks = 139,
        DashboardCompanyFinancialStmnts = 140,
        DashboardCompanyReports = 141,
        DashboardCompanyRevenue = 142,
        DashboardCompanyPTSolutions = 143,
        ViewLoggedInUsers = 144,
        LogOutUsers = 145,
        TrackingStatusSettings = 146,
        /// <summary>
        /// Retired bits are left in place between live ones; new permissions must take the next
        /// free number, never one of these.
        /// </summary>
        Unused_DoNotReuse001 = 147,
        WorkflowNotifications = 148,
        Unused_DoNotReuse005 = 149,
        Unused_DoNotReuse006 = 150,
        Unused_DoNotReuse007 = 151,
        Unused_DoNotReuse008 = 152,
        Unused_DoNotReuse009 = 153,
        Unused_DoNotReuse010 = 154,
        Unused_DoNotReuse011 = 155,

        /// <summary>
        /// PriteBex Menu IDs.
        /// </summary>
        PriteBexManageEmpAccess = 156,
        PriteBexUploadPayslips = 157,

        AIDocCaptureGenVendorTrans = 158,

        /// <summary>
        /// Bits 159 to 179 are placeholders; new permissions go after 179, or replace one of these
        /// only by renaming the entry in place.
        /// </summary>
        Unused016 = 159, //No longer used, not re-used to ensure proper inventory of unused items.
        // Placeholders renamed in place for the payroll dashboards the HR invitation reads (036); a
        // number past 179 has no slot in the 180 access levels a role or user keeps.
        EditPayrollDashboard = 160,
        EditManualPayrollDashboard = 161,
        Unused019 = 162,
        Unused020 = 163,
        Unused021 = 164,
        Unused022 = 165,
        Unused023 = 166,
        Unused024 = 167,
        Unused025 = 168,
        Unused026 = 169, //No longer used, not re-used to ensure proper inventory of unused items.
        Unused027 = 170,
        Unused028 = 171,
        Unused029 = 172,
        Unused030 = 173,
        Unused031 = 174,
        Unused032 = 175,
        Unused033 = 176,
        Unused034 = 177, //No longer used, not re-used to ensure proper inventory of unused items.
        Unused035 = 178,
        Unused036 = 179,
        // The system administrator flag 050 keeps on the user row is the Users permission bit.
        BasicsAdmin = Users,
        // Names the callers in 036 use: the administrator flag (the same bit), and the first of the
        // ledger permissions (the receivables group starts the list).
        IsAdmin = BasicsAdmin,
        LedgerReceivables = SalesTaxAuth,
        // Names 012's online-accounting set-up checks: the receivables, payables and general
        // ledger maintenance bits, and (for the link itself) company information.
        AccountReceivable = Customers,
        AccountPayable = Vendors,
        GlAccount = ChartOfAccounts,
        GlSetUp = ChartOfAccountsBegBals,
        AccountingConnect = CompanyInformation,
        // Names the BI add-on (005) checks. Its report folders: each report area's transaction and
        // other-report bits (view and build; the custom reports), the general ledger's for the
        // financials, cash analysis for the cash forecast, the ledger and financial statement reports
        // for the simple trial balance and profit and loss.
        ReportSalesViewAndBuild = ReportARTransactions,
        ReportSalesViewAndBuildCustom = ReportAROther,
        ReportPurchasesViewAndBuild = ReportAPTransactions,
        ReportPurchasesViewAndBuildCustom = ReportAPOther,
        ReportPayrollViewAndBuild = ReportPRTransactions,
        ReportPayrollViewAndBuildCustom = ReportPROther,
        ReportInventoryViewAndBuildCustom = ReportIVTOther,
        ReportFinancialsViewAndBuild = ReportGLTransactions,
        ReportFinancialsViewAndBuildCustom = ReportFinancialStatements,
        ReportJobsViewAndBuild = ReportJobs,
        ReportJobsViewAndBuildCustom = ReportTimeExpense,
        ReportCashForecastAccess = CashAnalysis,
        SimpleTrialBalanceReportAccess = ReportGeneralLedger,
        SimpleProfitLossReportAccess = FinancialManagerAnalysyis,
        // Its tools: import/export is the file import/export bit; the scheduler, import and report
        // builder rights have no bit of their own and take free placeholder slots.
        IS_IMPORTEXPORT_ENABLED = FileImportExport,
        IS_SCHEDULER_ENABLED = 162,
        IS_IMPORT_ENABLED = 163,
        IS_REPORT_BUILDER_ENABLED = 164,

        // The names the Users and Roles screens (018 security builders) give these permissions.
        AICapture = AIDocCaptureGenVendorTrans,
        DocumentCapture = AIDocCaptureGenVendorTrans,
        AccessMyDashboard = DashboardBusinessNavAid,
        BizStatusCenterTab = DashboardBusinessNavAid,
        AccountingPeriodYearEnd = CloseFiscalYear,
        ActionItem = ActionEvents,
        Review = ActionItems,
        Backup = FileBackup,
        Restore = FileRestore,
        ImportExport = FileImportExport,
        DataVerifyUpdate = FileIntegrity,
        CompanyArchiving = FileArchive,
        BatchEntryUtility = FindTransactions,
        CompanyReportFindTransactions = ReportFindTransactions,
        CashflowManager = CashAnalysis,
        CollectionsManager = CollectionAnalysis,
        PaymentsManager = PaymentAnalysis,
        FinancialManager = FinancialManagerAnalysyis,
        CompanyReportsInternalAccountingReview = DataMonitor,
        CompanyReportsJobs = ReportJobs,
        CompanyReportsLetters = ReportMailMerge,
        CompanyReportsLogging = ReportAudit,
        CompanyReportsTimeAndExpense = ReportTimeExpense,
        CorrectAdjust = LockedPeriods,
        CreditMemos = CustomerCreditMemo,
        CustomerBeginningBalances = CustomerBegBals,
        CustomerForms = ReportARForms,
        CustomerMasterList = ReportReceivables,
        CustomerOtherReports = ReportAROther,
        CustomerTransactionList = ReportARTransactions,
        CustomerWriteLetters = ReportARMailMerge,
        SavedCCInfoCSTR = CustPaymentDefaults,
        PaymentTab = CreditCardAccess,
        SalesQuotes = Quotes,
        SalesInvoice = SalesInvoicing,
        ReceiveMoney = Receipts,
        EmployeeWriteLetters = ReportPRMailMerge,
        GLAccountReconciliation = AccountReconciliation,
        GLBudgets = Budgets,
        GLChartOfAccounts = ChartOfAccounts,
        GLChartOfAccountsBeginningBalances = ChartOfAccountsBegBals,
        GLGeneralJournalEntry = GeneralJournal,
        GLReportsAccountReconciliation = ReportAccountRecon,
        GLReportsFinancialStatements = ReportFinancialStatements,
        GLReportsMasterLists = ReportGeneralLedger,
        GLReportsTransactions = ReportGLTransactions,
        InventoryItems = Inventory,
        InventoryBeginningBalances = InventoryBegBals,
        InventoryForms = ReportIVForms,
        InventoryMasterList = ReportInventory,
        InventoryOtherReports = ReportIVTOther,
        InventoryPriceLevels = ItemPrices,
        InventoryRevisions = BillOfMaterialsRevisions,
        InventoryTransactionList = ReportIVTransactions,
        UnitsOfMeasure = UnitMeasure,
        JobMaintenance = Jobs,
        TimeAndExpenseTickets = TimeExpense,
        LoginManager = ViewLoggedInUsers,
        UsersAndPasswords = Users,
        ManagePendingInvitations = Users,
        ManageSharedCompanies = Users,
        PriteBexManage = PriteBexManageEmpAccess,
        ManageHrUsers = PriteBexManageEmpAccess,
        PayrollEmployees = Employees,
        PayrollBeginningBalances = EmployeeBegBals,
        PayrollEntry = Payroll,
        PayrollFormulas = EmployeesPayroll,
        PayrollForms = ReportPRForms,
        PayrollMasterList = ReportPayroll,
        PayrollOtherReports = ReportPROther,
        PayrollTransactionList = ReportPRTransactions,
        VoidPayrollChecks = PRVoid,
        PostTransactions = Post,
        UnPost = Unpost,
        Reconsolidate = Reconsolidation,
        Receiving = Purchases,
        SDKDataAccess = SDK,
        SyncOutlook = OutlookSync,
        VendorBeginningBalances = VendorBegBals,
        VendorCreditMemos = VendorCreditMemo,
        VendorForms = ReportAPForms,
        VendorOtherReports = ReportAPOther,
        VendorsMasterList = ReportPayables,
        VendorsTransactionList = ReportAPTransactions,
        VendorsWriteLetters = ReportAPMailMerge,
        VoidAPChecks = Void,
        WorkflowNotificationRules = WorkflowNotifications,
        // Markers of the security rows, below every stored permission: a summary row has none,
        // a dashboard-module row stands for the modules it lists.
        NoPermission = -1,
        AvailableForModules = -2,
        // Names 018's Vendors to Pay module checks (full rights to one of them shows the bills to
        // pay): the payments, the purchases (bills) and the purchase orders (requisitions).
        TaxesRight = Payments,
        PurchasesRight = Purchases,
        RequisitionRight = PurchaseOrders,
        // Names 093's reclassify utility checks before it opens the payroll settings wizard: the payroll
        // register (the payroll transaction report) and the paychecks (payroll entry).
        PayrollRegister = ReportPRTransactions,
        Paychecks = Payroll,
        // Names the bridge image's (010) permission checks use: the maintenance and entry windows it
        // opens (employees, payroll set-up, vendors, jobs and cost codes, customers, time and expense
        // tickets, general journal), the cash-flow window's banking rights, the payroll wizard, the
        // backup, the weekly time tickets and the report topics.
        atEmpProfileAccess = Employees,
        atPayrollSetupAccess = EmployeesPayroll,
        atVendorsEntry = Vendors,
        atCostCodesEdit = Jobs,
        atCustomersEntry = Customers,
        atServiceJobTicketEntry = TimeExpense,
        atGeneralJournalEntry = GeneralJournal,
        atBatchRecurringCashFlowTransaction = CashAnalysis,
        atBankAccountTransferMoneyAndDataEntryDefault = GeneralJournal,
        atBankAccountTransfer = GeneralJournal,
        atBankAccountMakeGeneralJournalEntry = GeneralJournal,
        atBankAccountVoidCheck = Void,
        atBankAccountEnterCreditCardCharge = CreditCardAccess,
        atBankAccountEnterCreditCardRefund = CreditCardAccess,
        atBankAccountEnterInterest = CashAnalysis,
        atBankAccountEnterOtherCashFlowTransactions = CashAnalysis,
        atBankAccountCashManagerAccess = CashAnalysis,
        atBankAccountEnterDeposit = Receipts,
        atBankAccountEnterMiscellaneousCash = Receipts,
        atBankAccountMakeUndepositedFundsDeposit = Receipts,
        View2010Payroll = Payroll,
        View2010PayrollTaxes = EmployeesPayroll,
        AccessBackup = FileBackup,
        AccessReportsWindow = TimeExpense,
        AccessTopicList = DashboardBusinessFindReport,
        // Names 093's employee window checks: payroll letters, and the defaults and company information.
        PRLetters = ReportPRMailMerge,
        DefaultSetupAndCompanyInfo = CompanyInformation,
    }
}
