/*
 * Numeric menu command IDs. Each member has its own explicit int value instead of taking its place
 * in the list. Members can therefore be moved or inserted anywhere without changing any other
 * member's number, and only editing a number changes what a stored or passed ID means. No two
 * members share a value, so each number converts back to exactly one name.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum MenuID
    {
        /// <summary>
        /// None is 0, the value an unset MenuID field holds.
        /// </summary>
        None = 0,
        MaintainAccounts = 30150,
        MaintainCustomers = 30151,
        MaintainVendors = 30158,
        MaintainJobs = 30161,
        MaintainPhases = 30600,
        MaintainCostCodes = 30601,
        MaintainChangeOrders = 30602,
        ListViewCustomer = 31330,
        ListViewVendor = 31331,
        ListViewEmployee = 31332,
        ListAccounts = 31333,
        ListViewInventoryItem = 31334,
        /// <summary>
        /// OutlookSync is 31502 even though it sits among the 3133x list views, so source order
        /// does not follow value order.
        /// </summary>
        OutlookSync = 31502,
        ListViewJob = 31335,
        ListViewPhase = 31336,
        ListViewCostCode = 31337,
        ListViewChangeOrder = 31526,
        ListViewTaxAuthorities = 31338,
        ListViewTaxCodes = 31339,
        ListViewContacts = 31342,
        ListViewTimeTickets = 31419,
        ListViewExpenseTickets = 31420,
        ListViewInvoicesRelated = 31424,
        ListViewSalesOrdersRelated = 31425,
        ListViewProposalsRelated = 31426,
        ListViewCreditMemosRelated = 31427,
        ListViewPurchaseOrdersRelated = 31428,
        ListViewPurchasesRelated = 31429,
        ListViewVendCreditMemosRelated = 31430,
        ListViewQuotesRelated = 31431,
        /// <summary>
        /// CashFlow (30300) and the members after it fall below the list-view values, and some,
        /// such as MaintainUserTaxTable at 197, are far below 30000.
        /// </summary>
        CashFlow = 30300,
        TrialConversion = 30392,
        MaintainUserTaxTable = 197,
        MaintainUserTaxTableModal = 396,
        MaintainZenvatoTaxTable = 235,
        TaskTimeTicket = 30750,
        TaskWeeklyTimeTicket = 30752,
        /// <summary>
        /// TaskExpenseTicket is 30751, which puts it between the two time-ticket tasks above it.
        /// </summary>
        TaskExpenseTicket = 30751,
        CrystalReports = 3536,
        ViewListLoggedInUsers = 30160,
        ChangePassword = 31530,
        ListViewItemSalesHistory = 31432,
        MarketPlace = 31219,
        JobDefaults = 5807,
        SelectForInvoicing = 31525,
        WorkTickets = 30810,
        BIReports = 31531,
        MakeRecordsInactive = 30551,
        CheckPrintingDefaults = 5810,
        CheckPrintingDefaultsPayrollTab = 5811,
        SelectForPayroll = 433,

        CloudInvoicing = 31217,
        CCServicesAccountInfoTab = 31222,
        HumanResourceForms = 30591,

        PriteBexSetup = 30480,
        PriteBexUploadPayslips = 30481,
        PriteBexManageEmployeeAccess = 30482,
        PriteBexManageDelivery = 30483,
        PriteBexLaunchWebsite = 30484,
        PriteBexDisconnect = 30485,

        SageConnectSetup = 30490,
        SageConnectSyncNow = 30491,
        GoToSageConnect = 30492,
        SageConnectDisconnect = 30493,
        SageConnectSyncSettings = 30494,

        // AI Doc Capture menu IDs
        AIDocCaptureConnect = 30900,
        AIDocCaptureOpen = 30901,
        AIDocCaptureDisconnect = 30902,
        AIDocCaptureSyncVendors = 30903,
        // Members the callers in 018 use; their values follow the highest above.
        TimeTicketSpecialized = 31532,
        ViewTimeTickets = 31533,
    }
}
