/*
 * Wraps exports of the native PchUp.dll that report the installed edition ("flavor"), product
 * identity, version numbers and feature switches, and adds managed helpers around them. Most
 * string getters check LicenseManager.UsageMode and, inside a design-time host, return fixed
 * literals instead of calling native code. Version helpers combine the native release numbers with
 * parsing of version strings and of a VerInfo ini file read through GetPrivateProfileString.
 * Product type codes are mapped to display strings through ResourceManager.Instance. Nested types
 * supply the feature-name keys passed to FeatureEnabled, the product type codes that cross the
 * native boundary, and the table used to recognise sample companies. All members are static, and
 * no mutable state is kept between calls except the public dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using System.Diagnostics;
using Sage.Zenvato.InterOp.Managed;
using System.Text.RegularExpressions;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// This class wraps the FlavorManager class from the common direcory.
    /// </summary>
    [SuppressUnmanagedCodeSecurity()]
    public class FlavorManager
    {

        /// <summary>
        /// A bare file name with no folder. GetVerInfoVersion expects a full path, so this name has
        /// to be joined to a directory before that method can use it.
        /// </summary>
        public const string VERSIONFILENAME = "VerInfo.ini";

        /// <summary>
        /// The build version of this release, the one the other parts name as a literal.
        /// </summary>
        public const string FlavorBuildVersion = "2026.2.00.0234";

        /// <summary>
        /// Maps a flavor short name, using the same codes as ProductShortNameString, to a
        /// serial-number string. The default comparer is ordinal and case-sensitive, so keys must
        /// match exactly, and an absent key makes the indexer throw, where TryGetValue does not.
        /// The initializer calls Add, so a duplicate key would throw when the type is first
        /// initialised. readonly protects only the reference; entries can still be changed at run
        /// time.
        /// </summary>
        public static readonly Dictionary<string, string> ConvertFromTrialSerialNumbers 
            = new Dictionary<string, string>()
            {
                { "PAW", "<SERIAL_NUMBER_PAW>" },
                { "PCW", "<SERIAL_NUMBER_PCW>" },
                { "PFA", "<SERIAL_NUMBER_PFA>" },
                { "PPA", "<SERIAL_NUMBER_PPA>" },
                { "PPAM", "<SERIAL_NUMBER_PPAM>" },
                { "PPAD", "<SERIAL_NUMBER_PPAD>" },
                { "PPAN", "<SERIAL_NUMBER_PPAN>" },
                { "PPAA", "<SERIAL_NUMBER_PPAA>" },
                { "PCWE", "00000-0000-0000-0000" },
                { "PPAAT", "<SERIAL_NUMBER_PPAAT>" }, 
                { "PPAC", "<SERIAL_NUMBER_PPAC>" },
                { "PTX", "<SERIAL_NUMBER_PTX>" },
                { "PTXA", "<SERIAL_NUMBER_PTXA>" },
                { "PTXT", "<SERIAL_NUMBER_PTXT>" }
            };

        /// <summary>
        /// Pairs one sample-company folder with one company name. Folders and names each repeat
        /// across entries, so IsSampleCompany matches on the pair, or on the folder alone when no
        /// name is given.
        /// </summary>
        public class SampleCompany
        {
            public SampleCompany(string companyFolder, string companyName)
            {
                CompanyFolder = companyFolder;
                CompanyName = companyName;
            }
            /// <summary>
            /// Both properties are settable, but GetSampleCompanies builds new instances on every
            /// call, so a change made to one entry does not carry over to the next lookup.
            /// </summary>
            public string CompanyFolder { get; set; }
            public string CompanyName { get; set; }
        }

        /// <summary>
        /// Holds the exact text keys passed to FeatureEnabled. The native side receives the ANSI
        /// text, so the spelling, spacing and case of each value matter, not the constant's name.
        /// HAS_BEST_FIXEDASSETS and PROMO_FAS carry the same text, so both query the same feature.
        /// </summary>
        public class FeatureNames
        {
            public const string STD_FEATURES = "Standard";
            public const string TIME_BILL = "Time Billing";
            public const string AUDIT_TRAIL = "Audit Trail";
            public const string PRICE_CHANGE = "Price Changes";
            public const string FULL_PASSWORDS = "Full Passwords";
            public const string HAS_SALES_ORDERS = "Sales Orders";
            public const string HAS_ACTION_ITEMS = "Action Items";
            public const string HAS_EXCEL_LINK = "Excel Link";
            public const string HAS_MANAGER = "Manager";
            public const string HAS_LIFO_FIFO = "LIFO FIFO Inventory Costing";
            public const string HAS_GL_DEFAULTS = "GL Defaults";
            public const string HAS_RPT_DESIGN = "Report Design";
            public const string FEATURE_BROADCAST_INVOICES = "Broadcast Invoices";
            public const string HAS_SDK = "SDK";
            public const string HAS_FINWIZARD = "Financial Wizard";
            public const string HAS_BEST_FIXEDASSETS = "Best FAS";
            public const string HAS_ENHANCED_BUDGETS = "Enhanced Budgets";
            public const string HAS_COMPANY_CONSOLIDATION = "Company Consolidation";
            public const string FEATURE_SMART_POSTING = "Smart Posting";
            public const string HAS_PURCHASE_ORDERS = "Purchase Orders";
            public const string HAS_EXTRA_INVENTORY_FIELDS = "Extra Inventory Fields";
            public const string HAS_EXTENDED_PRICE_LEVELS = "Extended Price Levels";
            public const string HAS_EXTENDED_FORMS = "Extended Forms";
            public const string HAS_EXTRA_FILES_TO_CONVERT = "Extra Files To Convert";
            public const string FEATURE_MULTIPLE_FLAVORS = "Multiple Flavors";
            public const string FEATURE_SITE_LICENSING = "Site Licensing";
            public const string FEATURE_FIND_TRANSACTIONS_MENU = "Find Transactions Menu";
            public const string FEATURE_IMPEXP_PASSWORDS = "Import Export Passwords";
            public const string FEATURE_PROFESSIONAL_TEMPLATES = "Professional Templates";
            public const string FEATURE_INVENTORY_REORDERS = "Inventory Reorders";
            public const string FEATURE_PROFESSIONAL_COLORS = "Professional Colors";
            public const string FEATURE_CREDIT_MEMOS = "Credit Memos";
            public const string FEATURE_QUICKBOOKS_CONVERSION = "QuickBooks Conversion";
            public const string FEATURE_RPTDATA_CONVERSION = "RPTDATA Conversion";
            public const string FEATURE_INVENTORY_QUANTITIES = "Inventory Quantities";
            public const string FEATURE_MASTER_INV_ITEMS = "Master Inventory Items";
            public const string FEATURE_PRICE_LEVEL_CALC_IMPEXP = "Price Level Calculations Import Export";
            public const string FEATURE_SEARCH_ID = "Search ID";
            public const string FEATURE_COSTING = "Costing";
            public const string FEATURE_TRUNCATE_DESCRIPTION_OPTION = "Truncate Transaction Descriptions";
            public const string FEATURE_MULTIPLE_SAMPLE_COMPANIES = "Multiple Sample Companies";
            public const string FEATURE_MULTIPLE_CONNECTIONS = "Multiple Connections";
            public const string FEATURE_COMPANY_OPTIONS = "Company Options";
            public const string FEATURE_CUSTOM_ACCOUNTING_PERIODS = "Custom Accounting Periods"; 
            public const string FEATURE_SALES_QUOTES = "Sales Quotes";
            public const string FEATURE_STOCK_AND_ASSEMBLIES = "Stock and Assemblies";
            public const string FEATURE_TASK_TEMPLATES = "Task Templates";
            public const string FEATURE_OUTLOOK_INTEGRATION = "Outlook Integration";
            public const string FEATURE_BUDGETS = "Budgets";
            public const string FEATURE_JOB_COSTING = "Job Costing";
            public const string FEATURE_JOBS = "Jobs";
            public const string FEATURE_CHANGE_ORDERS = "Change Orders";
            public const string FEATURE_POSTING_SELECTION = "Posting Selection";
            public const string FEATURE_ONE_WRITE_PLUS_CONVERSION = "One Write Plus Conversion";
            public const string FEATURE_PWA_SUPPORT = "PWA Support";
            public const string FEATURE_PAYROLL = "Payroll";
            public const string FEATURE_RAISE_HISTORY = "Raise History";
            public const string FEATURE_PCA_DOS_CONVERSION = "PCA DOS Conversion";
            public const string FEATURE_QUICKEN_CONVERSION = "Quicken Conversion";
            public const string FEATURE_EMAIL_FORMS = "E-mail Forms";
            public const string FEATURE_TAX_UPDATE = "Tax Update";
            public const string FEATURE_WORKTICKET = "Work Ticket";
            public const string FEATURE_COA_FOR_MFR_DIST = "Charts of Account for MFR and DIST";
            /// <summary>
            /// The value keeps its trailing space, and that exact text, space included, is what
            /// FeatureEnabled receives.
            /// </summary>
            public const string FEATURE_1099 = "1099 ";
            public const string FEATURE_QUANTITY_DISCOUNTS = "Quantity Discounts";
            public const string FEATURE_BOM_REVISIONS = "Bill of Materials Revisions";
            public const string FEATURE_PPS = "PPS";
            public const string FEATURE_UNITS_MEASURE = "Units Of Measure";
            public const string FEATURE_CREDIT_STATUS = "Credit Status";
            public const string FEATURE_EMAIL_REPORTS = "Email Reports";
            public const string FEATURE_CRYSTAL_VIEWER = "Crystal Viewer";
            public const string FEATURE_ACCOUNT_MASKING = "Account Masking";
            public const string FEATURE_LOCK_ACCOUNTING_PERIODS = "Lock Accounting Periods";
            public const string FEATURE_MAIL_MERGE = "Mail Merge";
            public const string FEATURE_PO_AUTO_CREATION = "PO Auto Creation";
            public const string FEATURE_SERIALIZED_INVENTORY = "Serialized Inventory";
            public const string FEATURE_ARCHIVE_COMPANY = "Archive Company";
            public const string FEATURE_PRODUCT_COMPARISON = "Product Comparison";
            public const string FEATURE_INDUSTRY_SPECIFIC_SOLUTIONS = "Industry Specific Solutions";
            public const string FEATURE_MIDSIZED_BUSINESSES = "Mid-sized Businesses";
            public const string FEATURE_HELP_MANUALS_CRYSTALGUIDE = "Getting Started With Crystal Guide";
            public const string FEATURE_HELP_MANUALS_DACEASYGUIDE = "DacEasy Conversion Guide";
            public const string FEATURE_REMOVE_ITEM = "Remove Item";
            public const string FEATURE_IMPROVE_VISIBILITY = "Improve Visibility";
            public const string FEATURE_CREDIT_CARDS = "Credit Cards";
            public const string FEATURE_CLICK2PAY = "Click2Pay";
            public const string FEATURE_TERMINAL_SERVICES = "Terminal Services";
            public const string FEATURE_VENDOR_PART_NUMBERS = "Vendor Part Numbers";
            public const string FEATURE_BILL_MATERIALS_REPORT = "Bill of Materials Report";
            public const string FEATURE_DACEASY_CONVERSION = "DacEasy Conversion";
            public const string FEATURE_SUBCONTRACTOR_INSURANCE = "Subcontractor Insurance";
            public const string FEATURE_ONLINE_BANKING = "Online Banking";
            public const string FEATURE_WEBSITE_CREATOR = "Website Creator";
            public const string FEATURE_WEBSITE_TRADER = "Website Trader";
            public const string FEATURE_DIRECT_DEPOSIT = "Direct Deposit";
            public const string FEATURE_PAYROLL_TAX_SERVICES = "Payroll Tax Services";
            public const string FEATURE_FAS_TAX_UPDATE_SERVICE = "FAS Tax Update Service";
            public const string PROMO_CUSTOMER_SUPPORT = "Customer Support";
            public const string PROMO_FAS = "Best FAS";
            public const string PROMO_MAS_90 = "MAS 90";
            public const string PROMO_ACT = "ACT";
            public const string PROMO_CRYSTAL = "Crystal Reports";
            public const string PROMO_TIMESLIPS = "Timeslips";
            public const string PROMO_CHECKS_AND_FORMS = "Checks and Forms";
            public const string FEATURE_ELECTRONIC_REMITTANCE = "Electronic Remittance";
            public const string FEATURE_RETAINAGE = "Retainage";
            public const string FEATURE_DATA_MONITOR = "Data Monitor";
            public const string FEATURE_P_B_JOBS = "Progress Billing Jobs";
            public const string FEATURE_P_B_PROPOSALS = "Proposals";
            public const string FEATURE_JOB_ADDRESS = "Job Address";
            public const string FEATURE_CONTRACT_DATE = "Contract Date";
            public const string FEATURE_LABOR_BURDEN = "Labor Burden";
            public const string FEATURE_PPAN_FINANCIAL_STATEMENTS = "PPAN Financial Statements";
            public const string FEATURE_PRODUCT_ENHANCEMENT_PROGRAM = "Product Enhancement Program";
            public const string FEATURE_NORMANDY_FLAVOR = "Normandy flavor";
            public const string FEATURE_HIDE_RECEIVABLE_RETAINAGE_UI = "Hide Receivable Retainage UI";
            public const string FEATURE_HIDE_PAYABLE_RETAINAGE_UI = "Hide Payable Retainage UI";
            public const string FEATURE_COSTING_IMPROVEMENT = "Improve Costing";
            public const string FEATURE_ROLES = "Roles";
            public const string FEATURE_OUTLOOK_SYNC = "Sync with Outlook";
            /// <summary>
            /// ProductNameFormat checks this feature to choose between the trial and non-trial name
            /// format for the Normandy product type.
            /// </summary>
            public const string FEATURE_TRIAL = "Trial Version";
            public const string FEATURE_PERPETUAL_CUSTOMER_SUPPORT = "Perpetual Customer Support";
            public const string FEATURE_ADD_ATTACHMENTS = "Add Attachments";
            public const string FEATURE_MY_DASHBOARD = "My Dashboard";
            public const string FEATURE_TASK_PROCESSFLOW = "Task Process Flow";
            public const string FEATURE_MULTI_COMPANY_MANAGEMENT = "Multiple Company Management";
            public const string FEATURE_LOG_OUT_USERS = "Log Out Users";
            public const string FEATURE_BEDROCK = "Bedrock";
            public const string FEATURE_CONTACTS_LISTVIEW_MENU = "Contacts List View Menu";
            public const string FEATURE_ITEM_SALES_HISTORY_BY_CUSTOMER = "Item Sales History by Customer List View Menu";
            public const string FEATURE_WORKFLOW_NOTIFICATIONS = "Workflow Notifications";
            public const string FEATURE_ONLINE_UPDATE = "Online Update";
            public const string FEATURE_BILLING_TICKETS = "Billing Tickets";
            public const string FEATURE_SAGE_EMARKETING = "Sage E-marketing";
            public const string FEATURE_BELVIVAN = "BelviVan Integration";
            public const string FEATURE_CLOUD_BACKUP = "Cloud Backup";
            public const string FEATURE_OFFICE_365_INTEGRATION = "Office 365 Integration";
            public const string FEATURE_SAGE_DRIVE = "Remote Data Access";
            public const string FEATURE_PAYMENT_CLOUD = "Payment Cloud Integration";
            public const string FEATURE_BANKING_CLOUD = "Banking Cloud Integration";
            public const string FEATURE_COMPANY_TIERING = "Company Access Tiering";
            public const string FEATURE_PRITEBEX = "PriteBex";
            public const string FEATURE_CLOUD_HOSTED = "Cloud Hosted";
            public const string FEATURE_SAGE_NETWORK = "Sage Network";
            public const string FEATURE_SAGE_ACCOUNT_LOGIN = "Sage Account Login";
            public const string FEATURE_AI_DOC_CAPTURE = "AI Document Capture";
        }
        /// <summary>
        /// Return Trial Status Code.
        /// </summary>
        public enum SerialNumberTrialType
        {
            /// <summary>
            /// These are explicit integers: trial is zero and non-trial is one, the reverse of what
            /// a boolean reading of "is trial" would give.
            /// </summary>
            enTrial = 0,
            enNotTrial = 1,
        };

        /// <summary>
        /// IsEducationFlavor(string) compares against Education and Student. IsQuantumFlavor
        /// compares against its own literal copies of the Quantum and QuantumTrial text, so editing
        /// a value here does not change that check.
        /// </summary>
        public struct ProductShortNameString
        {
            public const string Complete = "PCW";
            public const string Education = "PCWE";
            public const string Student = "PCWS";
            public const string Quantum = "PTX";
            public const string QuantumTrial = "PTXT";
        }

        /// <summary>
        /// Product Type codes for PAW editions
        /// </summary>
        public enum WelvivioProductTypeCode
        {
            /// <summary>
            /// -1 marks no product. None is an alias of it, and SwitchFlavorInterop() passes this
            /// value to the native switch.
            /// </summary>
            welvivioProductPAWDefault = -1,
            welvivioProductPAW = 0,
            welvivioProductPAWComplete = 1,
            welvivioProductPAWFirst = 2,
            welvivioProductPAWTurbo = 3,
            welvivioProductPAWManufacturing = 4,
            welvivioProductPAWDistribution = 5,
            welvivioProductPAWNonprofit = 6,
            welvivioProductPAWAccountant = 7,
            welvivioProductPAWCompleteEdu = 8,
            welvivioProductPAWAccountantTrial = 9,
            welvivioProductPAWConstruction = 10,
            welvivioProductPAWNormandy = 11,
            welvivioProductPAWAccountantQuantum = 12,
            welvivioProductPAWCompleteStudent = 13,
            welvivioProductPAWTotal = 14,
            /// <summary>
            /// From here on, the names are aliases that reuse the numeric values above, so a switch
            /// or comparison cannot tell an alias from the member it copies. For example, Premium
            /// and welvivioProductPAWTurbo are both 3, and Manex and welvivioProductPAWNormandy are
            /// both 11.
            /// </summary>
            None = welvivioProductPAWDefault,
            Pro = welvivioProductPAW,
            Complete = welvivioProductPAWComplete,
            First = welvivioProductPAWFirst,
            Premium = welvivioProductPAWTurbo,
            Manufacturing = welvivioProductPAWManufacturing,
            Distribution = welvivioProductPAWDistribution,
            ManufacturingGlobal = welvivioProductPAWNonprofit,
            Care = welvivioProductPAWAccountant,
            CompleteEducation = welvivioProductPAWCompleteEdu,
            CareTrial = welvivioProductPAWAccountantTrial,
            Construction = welvivioProductPAWConstruction,
            Manex = welvivioProductPAWNormandy,
            QuantumAccountant = welvivioProductPAWAccountantQuantum,
            /// <summary>
            /// Values past welvivioProductPAWTotal (14) keep counting upward: this one is 15 and
            /// VERSION_EMERALD is 16, and the members below run up to PeachForWindows at 25.
            /// </summary>
            VERSION_ADVANTAGE_PLUS = welvivioProductPAWTotal + 1,
            VERSION_EMERALD = welvivioProductPAWTotal + 2,
            // Members the callers in 078 (the conversion's flavour page and parameters) use; their values follow the highest above.
            WELVIVIO_ATTACHE_TIME_AND_QUOTE = welvivioProductPAWTotal + 3,
            WELVIVIO_ATTACHE_ONLY = welvivioProductPAWTotal + 4,
            WELVIVIO_ATTACHE_OFFICE = welvivioProductPAWTotal + 5,
            ProductTypeAccountingWebConnector = welvivioProductPAWTotal + 6,
            // Product types Users and Roles checks (no licence-counted users); their values follow the highest above.
            BUILD = welvivioProductPAWTotal + 7,
            INTEGRATED = welvivioProductPAWTotal + 8,
            // Product types 093's employee window lays its tabs out for; their values follow the highest above.
            Business = welvivioProductPAWTotal + 9,
            PeachForPayrollDirectDeposit = welvivioProductPAWTotal + 10,
            PeachForWindows = welvivioProductPAWTotal + 11
        };

        /// <summary>
        /// Each PchUp.dll import names its export by its C++ decorated name with ExactSpelling, so
        /// a changed native name or signature fails at the first call with
        /// EntryPointNotFoundException. Imports that return IntPtr hand back a pointer to an ANSI
        /// string, which the wrappers below copy with Marshal.PtrToStringAnsi and never free.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetFlavorShortName@@YGPBDXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetFlavorShortNameInterop();
        [DllImport("PchUp.dll", EntryPoint = "?GetFlavorMediumName@@YGPBDXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetFlavorMediumNameInterop();

        /// <summary>
        /// Wrapped by GetIniFileName, which skips this call in a designer.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetIniFileName@@YGQBDXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetIniFileNameInterop();

        [DllImport("PchUp.dll", EntryPoint = "?GetProductName@@YGPBDXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetProductNameInterop();
        /// <summary>
        /// CharSet.Ansi makes the serial number cross the boundary as a single-byte C string.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetProductNameFromSerialNumberForInterOp@@YGPBDPBD@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetProductNameFromSerialNumberInterop(string serialNumber);

        /// <summary>
        /// Returns a plain int. GetVersionID wraps it and returns a fixed value in a designer.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetVersionID@@YGHXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GetVersionIDInterop();
        [DllImport("PchUp.dll", EntryPoint = "?GetBuildNumberForInterOp@@YGPBDXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetBuildNumberInterop();
        [DllImport("PchUp.dll", EntryPoint = "?GetProductIDForInterOp@@YGPBDXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetProductIDInterop();
        /// <summary>
        /// The Win32 ANSI ini reader. It copies the value into the StringBuilder, limited to nSize
        /// characters including the terminator, and returns the number of characters copied without
        /// the terminator. It falls back to lpDefault when the section, key or file is missing.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA", CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);
        /// <summary>
        /// Wrapped by GetMarketingProductNumber, which returns a fixed 2008 in a designer.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetMarketingProductNumber@@YGHXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GetMarketingProductNumberInterop();

        /// <summary>
        /// Public and called directly, with no design-time guard. The enum crosses the boundary as
        /// its underlying int, so a native value with no named member still arrives as that bare
        /// number.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetProductType@@YG?AW4WelvivioProductTypeCode@@XZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern WelvivioProductTypeCode GetProductType();
        [DllImport("PchUp.dll", EntryPoint = "?GetProductTypeFromSerialNumberInterOp@@YG?AW4WelvivioProductTypeCode@@PBD@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern WelvivioProductTypeCode GetProductTypeFromSerialNumberInterOp(string serialNumber);
        [DllImport("PchUp.dll", EntryPoint = "?GetProductTypeFromCurrentSerialNumberInterOp@@YG?AW4WelvivioProductTypeCode@@XZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern WelvivioProductTypeCode GetProductTypeFromCurrentSerialNumberInterOp();
        /// <summary>
        /// Also public and unguarded. GetConnectedBridgeProductFlavor switches on this call, while
        /// ProductNameFormat and the Is...Flavor checks use GetProductType, which is a separate
        /// native export.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetFlavorType@@YG?AW4WelvivioProductTypeCode@@XZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern WelvivioProductTypeCode GetFlavorType();
        /// <summary>
        /// GetProductRegKey calls this twice. The first call only learns the size, and the second
        /// call fills a buffer sized from that answer.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?PCHUP_GetProductRegKey@@YGKPADPAK@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern uint GetProductRegKeyInterop(System.Text.StringBuilder buffer, ref uint length);
        /// <summary>
        /// The native function returns a one-byte C++ bool, so the return is marshalled as I1. The
        /// default four-byte BOOL marshalling would read past that byte.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?FeatureEnabled@@YG_NPBD@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool FeatureEnabled(string FeatureName);
        /// <summary>
        /// Uses the same one-byte bool marshalling as FeatureEnabled, and is exposed publicly with
        /// no wrapper.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?MultiFlavor_SupportsFlavor@@YG_NW4WelvivioProductTypeCode@@@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool MultiFlavorSupportsFlavorInterop(WelvivioProductTypeCode eFlavor);
        /// <summary>
        /// Private, so callers go through SwitchFlavorInterop, which wraps this void call in a bool
        /// result.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?SwitchFlavor@@YGXW4WelvivioProductTypeCode@@@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void SwitchFlavorNative(WelvivioProductTypeCode enNewCodeFlavor);
        /// <summary>
        /// Any exception from the native call propagates. A value of true therefore only means the
        /// call returned.
        /// </summary>
        public static bool SwitchFlavorInterop(WelvivioProductTypeCode enNewCodeFlavor)
        {
            // The native switch returns nothing, so completion is reported as success.
            SwitchFlavorNative(enNewCodeFlavor);
            return true;
        }
        /// <summary>
        /// The StringBuilder is marshalled as a writable ANSI buffer whose size is its Capacity, so
        /// the caller must size it before the call.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?OrdinalToProductTypeEx@@YG?AW4WelvivioProductTypeCode@@HPAD@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern WelvivioProductTypeCode OrdinalToProductTypeInterop(int nOrdinal, System.Text.StringBuilder sFlavor);
        [DllImport("PchUp.dll", EntryPoint = "_GetFlavor@4", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GetFlavorInterop(string encodedSerialNumber);
        [DllImport("PchUp.dll", EntryPoint = "?GetFlavorShortNameFromSerialNumberForInterOp@@YGPBDPBD@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetFlavorShortNameFromSerialNumberInterop(string serialNumber);
        [DllImport("PchUp.dll", EntryPoint = "?GetRealFlavorBasedOnSerialNumber@@YGPBDXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern IntPtr GetRealFlavorBasedOnSerialNumberInterop();
        /// <summary>
        /// Public and unguarded. GetFullVersion, GetMarketingFullVersion, GetProductVersionYear and
        /// MajorMinorVersion reach native code through this call even in a designer.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetServiceRelease@@YGHXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int GetServiceRelease();
        [DllImport("PchUp.dll", EntryPoint = "?GetMinorRelease@@YGHXZ", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int GetMinorRelease();

        /// <summary>
        /// Exposed publicly; GetAllowedUserCount forwards to it unchanged.
        /// </summary>
        [DllImport("PchUp.dll", EntryPoint = "?GetAllowedUserCountFromSerialNumber@@YGHPAD@Z", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int GetAllowedUserCountInterop(string serialNumber);

        /// <summary>
        /// Returns the active flavor's short name, or the literal PPAA in a designer.
        /// GetFlavorMediumName, GetProductName, the serial-number getters, GetProductRegKey and
        /// GetRealFlavorBasedOnSerialNumber follow the same pattern.
        /// </summary>
        public static string GetFlavorShortName()
        {
            string sResult = string.Empty;

            // LicenseManager.UsageMode is Designtime while a visual designer hosts the code. In
            // that case the PchUp.dll call is skipped entirely.
            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                sResult = "PPAA";
            }
            else
            {
                // PtrToStringAnsi copies the native characters into a new managed string. The
                // native pointer itself is left untouched.
                sResult = Marshal.PtrToStringAnsi(GetFlavorShortNameInterop());
            }

            return sResult;
        }

        /// <summary>
        /// In a designer this returns the same literal as GetFlavorShortName, so the short and
        /// medium names cannot be told apart there.
        /// </summary>
        public static string GetFlavorMediumName()
        {
            string sResult = string.Empty;

            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                sResult = "PPAA";
            }
            else
            {
                sResult = Marshal.PtrToStringAnsi(GetFlavorMediumNameInterop());
            }

            return sResult;

        }

        /// <summary>
        /// Returns true if the shortName indicates it is an education flavor.
        /// </summary>
        /// <param name="shortName"></param>
        /// <returns></returns>
        public static bool IsEducationFlavor(string shortName)
        {
            // String.Compare with no options is culture-sensitive and case-sensitive, so "pcwe"
            // does not count. A null shortName compares unequal to both codes and yields false.
            return 
                String.Compare(shortName, FlavorManager.ProductShortNameString.Education) == 0 ||
                String.Compare(shortName, FlavorManager.ProductShortNameString.Student) == 0;
        }

        /// <summary>
        /// Returns true if the current is an education flavor.
        /// </summary>
        /// <returns></returns>
        public static bool IsEducationFlavor()
        {
            // Decides from the native product type rather than from a name, and has no design-time
            // guard. Type 8 (CompleteEducation) and type 13 are the only matches.
            FlavorManager.WelvivioProductTypeCode productType = GetProductType();
            return productType == WelvivioProductTypeCode.welvivioProductPAWCompleteEdu 
                || productType == WelvivioProductTypeCode.welvivioProductPAWCompleteStudent;
        }
        
        /// <summary>
        /// Returns true if the current is an accountants flavor.
        /// </summary>
        /// <returns></returns>
        public static bool IsAccountantsFlavor()
        {
            // True for types 7, 9 and 12. Their aliases Care, CareTrial and QuantumAccountant
            // share those values, so they match as well.
            FlavorManager.WelvivioProductTypeCode productType = GetProductType();
            return (productType == WelvivioProductTypeCode.welvivioProductPAWAccountant
                || productType == WelvivioProductTypeCode.welvivioProductPAWAccountantQuantum
                || productType == WelvivioProductTypeCode.welvivioProductPAWAccountantTrial);
        }

        /// <summary>
        /// Returns the same text as ProductShortNameString.Complete, but from its own literal, so
        /// the two values must be kept in step by hand.
        /// </summary>
        public static string EducationFlavorBaseShortName
        {
            get { return "PCW"; }
        }

        /// <summary>
        /// Returns true if the shortName indicates it is a quantum flavor.
        /// </summary>
        /// <param name="shortName"></param>
        /// <returns></returns>
        public static bool IsQuantumFlavor(string shortName)
        {
            // Uses the same culture-sensitive, case-sensitive comparison as
            // IsEducationFlavor(string). Null or any other text returns false.
            return String.Compare(shortName, "PTX") == 0 || String.Compare(shortName, "PTXT") == 0;
        }

        /// <summary>
        /// This function get the user's Connected Bridge product flavor.
        /// </summary>
        /// <returns></returns>
        public static string GetConnectedBridgeProductFlavor()
        {
            // The Pro string is the fallback for any type not listed below, including
            // welvivioProductPAWDefault, welvivioProductPAWTotal and unknown native values.
            string productFlavor = ResourceManager.Instance.GetString("ConnectedBridgeProductFlavor.Pro");

            // default
            switch (GetFlavorType())
            {
                // Pro and First map to the same Pro resource used as the fallback, so this case
                // only restates the default.
                case WelvivioProductTypeCode.welvivioProductPAW:
                case WelvivioProductTypeCode.welvivioProductPAWFirst:
                    productFlavor = ResourceManager.Instance.GetString("ConnectedBridgeProductFlavor.Pro");
                    break;

                // Complete, Premium, the plain accountant type and both education types map to the
                // Premium resource.
                case WelvivioProductTypeCode.welvivioProductPAWComplete:
                case WelvivioProductTypeCode.welvivioProductPAWTurbo:
                case WelvivioProductTypeCode.welvivioProductPAWAccountant:
                case WelvivioProductTypeCode.welvivioProductPAWCompleteEdu:
                case WelvivioProductTypeCode.welvivioProductPAWCompleteStudent:
                    productFlavor = ResourceManager.Instance.GetString("ConnectedBridgeProductFlavor.Premium");
                    break;

                // Manufacturing, Distribution, Nonprofit, Construction and Normandy all map to the
                // Quantum resource.
                case WelvivioProductTypeCode.welvivioProductPAWManufacturing:
                case WelvivioProductTypeCode.welvivioProductPAWDistribution:
                case WelvivioProductTypeCode.welvivioProductPAWNonprofit:
                case WelvivioProductTypeCode.welvivioProductPAWConstruction:
                case WelvivioProductTypeCode.welvivioProductPAWNormandy:
                    productFlavor = ResourceManager.Instance.GetString("ConnectedBridgeProductFlavor.Quantum");
                    break;

                // Only the accountant trial and accountant Quantum types get the
                // AccountantsEdition string. The plain accountant type (7) stays in the Premium
                // group above.
                case WelvivioProductTypeCode.welvivioProductPAWAccountantTrial:
                case WelvivioProductTypeCode.welvivioProductPAWAccountantQuantum:
                    productFlavor = ResourceManager.Instance.GetString("ConnectedBridgeProductFlavor.AccountantsEdition");
                    break;
            }

            return productFlavor;
        }

        /// <summary>
        /// Contains the list of sample companies.  Key is the folder located with the company files.
        /// Value is the List of companyNames associated with it.
        /// </summary>
        /// <returns></returns>
        private static List<SampleCompany> GetSampleCompanies()
        {
            // Builds a new list on every call. A folder can hold several names and a name can sit
            // under several folders, so only the folder/name pair identifies an entry.
            return new List<SampleCompany>()
            {
                new SampleCompany("BCS", "Bellweather Cleaning Service"),
				new SampleCompany("BCS", "Bellwether Garden Supply"),
				new SampleCompany("BCS", "Bellwether Garden Supply - Pro"),
				new SampleCompany("BCS", "Bellwether Garden Supply - Complete"),
				new SampleCompany("BCS", "Bellwether Garden Supply - First"),
                new SampleCompany("BCS", "Bellwether Garden Supply - Premium"),
				new SampleCompany("BCSA", "Bellwether Garden Supply - Pro"),
				new SampleCompany("BCSC", "Bellwether Garden Supply"),
				new SampleCompany("BCSC", "Bellwether Garden Supply - Complete"),
				new SampleCompany("BCSF", "Bellwether Garden Supply - First"),
				new SampleCompany("BCSP", "Bellwether Garden Supply"),
				new SampleCompany("BCSP", "Bellwether Garden Supply - Premium"),

                new SampleCompany("!_PDG", "Pavilion Design Group"),
				new SampleCompany("!_PDG", "Stone Arbor Landscaping"),
				new SampleCompany("!_SBD", "SBD Manufacturing and Distribution"),
				new SampleCompany("!_SBD", "SBD Manufacturing & Distribution"),
				new SampleCompany("!_SBDD", "SBD Manufacturing & Distribution"),
				new SampleCompany("!_SBDM", "SBD Manufacturing & Distribution"),
				new SampleCompany("!_CRH", "Chase Ridge Holdings"),
				new SampleCompany("!_PLD", "Stone Arbor Landscaping"),
				new SampleCompany("!_MOW", "Mowers & Growers Association"),
				new SampleCompany("!_CON", "Stone Arbor Construction")
            };
        }
        
        /// <summary>
        /// Given a name of a file, checks if it's a sample company.
        /// </summary>
        /// <param name="companyPath"></param>
        /// <param name="companyName"></param>
        /// <returns></returns>
        public static bool IsSampleCompany(string companyPath, string companyName)
        {
            // Stays false unless some entry matches the folder and, when a name is given, the name
            // as well.
            bool bResult = false;
            
            // Splits on backslashes only. companyPath therefore needs at least one backslash, so
            // that a segment exists before the file name; a path that uses forward slashes comes
            // back as a single segment.
            var splittedPath = companyPath.Split('\\');
            // Example: C:\Data\!_CON\company.dat splits into four parts, and index 2 gives !_CON.
            // The file name itself is never compared.
            string sampleCompanyFolder = splittedPath[splittedPath.Length-2]; // the folder will be before the file name
            
            foreach (SampleCompany sample in GetSampleCompanies())
            {
                // A null or empty companyName matches every entry, so the folder alone decides.
                // For the path above with an empty name, the result is true. Otherwise names are
                // compared ignoring case.
                if (string.IsNullOrEmpty(companyName) == true || string.Compare(sample.CompanyName, companyName, true) == 0)
                {
                    // The folder comparison also ignores case, so !_con matches !_CON. The loop
                    // stops at the first pair that matches.
                    if (string.Compare(sample.CompanyFolder, sampleCompanyFolder, true) == 0)
                    {
                        bResult = true;
                        break;
                    }
                }
            }

            return bResult;
        }

        public static string GetIniFileName()
        {
            string sResult = string.Empty;

            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                sResult = "ZENVATO210.ini";
            }
            else
            {
                sResult = Marshal.PtrToStringAnsi(GetIniFileNameInterop());
            }

            return sResult;
        }

        /// <summary>
        /// The product name, or the literal PPAA in a designer.
        /// </summary>
        public static string GetProductName()
        {
            string sResult = string.Empty;
            
            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                sResult = "PPAA";
            }
            else
            {
                sResult = Marshal.PtrToStringAnsi(GetProductNameInterop());
            }

            return sResult;
        }

        /// <summary>
        /// Outside a designer, the serial number is passed to native code exactly as given. In a
        /// designer it is ignored.
        /// </summary>
        public static string GetProductNameFromSerialNumber(string serialNumber)
        {
            string productName = string.Empty;

            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                productName = "PPAA";
            }
            else
            {
                productName = Marshal.PtrToStringAnsi(GetProductNameFromSerialNumberInterop(serialNumber));
            }

            return productName;
        }

        /// <summary>
        /// This function gets the product name format based on the flavor.
        /// Each sku will have its own corresponding productNameFormat.
        /// This function assumes the flavor has already been set.
        /// </summary>
        public static string ProductNameFormat
        {
            // Has no design-time guard, so reading this property in a designer calls native code.
            get
            {
                string sResult = string.Empty;

                // Product types with no case here, such as -1 or any value above 14, leave the
                // result as an empty string rather than a resource string.
                switch (FlavorManager.GetProductType())
                {
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWFirst:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWFirst");
                        break;                  
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAW:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAW");
                        break;                   
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWComplete:
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWCompleteEdu:
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWCompleteStudent:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWComplete");
                        break;
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWTurbo:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWTurbo");
                        break;
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWManufacturing:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWManufacturing");
                        break;
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWDistribution:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWDistribution");
                        break;
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWNonprofit:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWNonprofit");
                        break;
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWConstruction:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWConstruction");
                        break;
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWAccountant:
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWAccountantTrial:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWAccountant");
                        break;
                    // The only product type whose name format depends on a feature: the trial
                    // format is used when FEATURE_TRIAL is enabled.
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWNormandy:
                        sResult = FlavorManager.FeatureEnabled(FlavorManager.FeatureNames.FEATURE_TRIAL) ? ResourceManager.Instance.GetString("ProductNameFormat.PAWNormandyTrial") : ResourceManager.Instance.GetString("ProductNameFormat.PAWNormandy");
                        break;
                    case FlavorManager.WelvivioProductTypeCode.welvivioProductPAWAccountantQuantum:
                        sResult = ResourceManager.Instance.GetString("ProductNameFormat.PAWAccountantQuantum");
                        break;
                }

                return sResult;
            }
        }

        public static int GetVersionID()
        {
            //there are some unit tests that actually call this function
            //Some of them set a license (a consumer side license).
            //Once they set a consumer side license, SDK becomes available to them
            //That engages the SDK logic and a pop-up gets displayed saying that
            //SDK prerequisites are not installed. Which, of course, is normal.
            int versionID = 20;
            // The default is assigned first, and the native value replaces it only outside a
            // designer. Everywhere else the native ID is returned unchanged.
            if (LicenseUsageMode.Designtime != LicenseManager.UsageMode)
            {
                versionID = GetVersionIDInterop();
            }
            return versionID;
        }

        /// <summary>
        /// Reads only a resource string. There is no native call here and no design-time check.
        /// </summary>
        public static string GetCommmonProductID()
        {
            return ResourceManager.Instance.GetString("FlavorManager.CommonProductID");
        }

        /// <summary>
        /// Same guard shape as GetVersionID: PPAA is kept in a designer, and outside one the native
        /// product ID string replaces it.
        /// </summary>
        public static string GetProductID()
        {
            string productID = "PPAA";
            if (LicenseUsageMode.Designtime != LicenseManager.UsageMode)
            {
                productID = Marshal.PtrToStringAnsi(GetProductIDInterop());
            }
            return productID;
        }

        /// <summary>
        /// Reads the Ver key from the [VerInfo] section of the ini file at the given path. A
        /// missing file, or a missing or empty value, leaves 0.0.0. The buffer holds 100 characters
        /// including the terminator, so longer values come back cut to 99.
        /// </summary>
        public static string GetVerInfoVersion(string iniFilePath)
        {
            string version = "0.0.0";

            // With no file present, the method returns the 0.0.0 default without calling the Win32
            // reader.
            if (File.Exists(iniFilePath))
            {
                StringBuilder versionBuilder = new StringBuilder(100);
                // The return value counts the characters copied, not counting the terminator, so
                // zero means no usable value was found.
                if (GetPrivateProfileString("VerInfo", "Ver", "", versionBuilder, 100, iniFilePath) > 0)
                {
                    version = versionBuilder.ToString();
                }
            }
            return version;
        }

        /// <summary>
        /// Pads each dot-separated part to at least two characters: 1.2.10 becomes 01.02.10, and
        /// the 0.0.0 fallback becomes 00.00.00. Parts already two or more characters long stay as
        /// they are, so 123.4 becomes 123.04.
        /// </summary>
        public static string FormatVerInfoVersion(string iniFilePath)
        {
            string version = GetVerInfoVersion(iniFilePath);

            try
            {
                string[] versionParts = version.Split('.');
                List<string> formattedParts = new List<string>();

                foreach (string part in versionParts)
                {
                    formattedParts.Add(part.PadLeft(2, '0'));
                }

                // version is reassigned only after every part has been padded. If anything throws
                // before then, the empty catch returns the unformatted text.
                version = string.Join(".", formattedParts.ToArray());
            }
            catch (Exception)
            {
            }

            return version;
        }

        /// <summary>
        /// Unlike the other string getters, this returns an empty string rather than a literal in a
        /// designer.
        /// </summary>
        public static string GetBuildNumber()
        {
            string sResult = string.Empty;

            // Because the result is empty in a designer, GetMajorVersion and MajorMinorVersion
            // report a major version of 0 there.
            if (LicenseUsageMode.Designtime != LicenseManager.UsageMode)
            {
                sResult = Marshal.PtrToStringAnsi(GetBuildNumberInterop());
            }

            return sResult;
        }

        /// <summary>
        /// The major version is the text before the first dot of the native build number.
        /// </summary>
        public static short GetMajorVersion()
        {
            return ParseMajorVersionFromVersionString(GetBuildNumber());
        }

        public static short ParseMajorVersionFromVersionString(string sVersion)
        {
            short sReturnValue = 0;
            if (sVersion.Length > 0)
            {
                int index = sVersion.IndexOf('.');
                // index is -1 when there is no dot and 0 when the string starts with one; both
                // cases skip parsing and return 0.
                if (index > 0)
                {
                    sReturnValue = Convert.ToInt16(sVersion.Substring(0, index));
                }
            }
            return sReturnValue; 
        }

        public static string GetFullVersion()
        {
            //Product number first characater with 0 as "major" version, Marketing product number as "minor" version
            //and minorRelease or servicerelease as the "maintenence" version.
            //EX: 2109 x xx
            return GetMajorVersion().ToString() + "." + GetMinorRelease().ToString() + "." + GetServiceRelease().ToString();
        }

        /// <summary>
        /// Gets the full marketing version string
        /// </summary>
        public static string GetMarketingFullVersion()
        {
            // Same shape as GetFullVersion, except that the first field comes from the marketing
            // product number instead of the build number.
            return string.Format("{0}.{1}.{2}", FlavorManager.GetMarketingProductNumber(), FlavorManager.GetMinorRelease(), FlavorManager.GetServiceRelease());
        }

        /// <summary>
        /// Takes the first three runs of digits anywhere in the string and ignores separators and
        /// letters, so "ab21-3 sr7" gives (21, 3, 7). A missing run gives 0, because a failed Match
        /// has an empty Value and TryParse sets its out value to 0 when it fails. A run above 32767
        /// also becomes 0.
        /// </summary>
        public static Tuple<short, short, short> ParseVersionInformationFromString(string sVersion)
        {
            short majorVersion = 0;
            short minorRelease = 0;
            short servicerelease = 0;

            if (sVersion.Length > 0)
            {
                Regex numbers = new Regex(@"\d+");
                Match match = numbers.Match(sVersion);
                short.TryParse(match.Value, out majorVersion);
                Match nextMatch = match.NextMatch();
                // NextMatch on a failed match returns another failed match, so chaining past the
                // last run of digits does not throw.
                short.TryParse(nextMatch.Value, out minorRelease);
                short.TryParse(nextMatch.NextMatch().Value, out servicerelease);
            }

            return new Tuple<short, short, short>(majorVersion, minorRelease, servicerelease);
        }

        public static int GetMarketingProductNumber()
        {
            //as above with the call to get VersionID, the same applies here
            //to invoking a call to get the marketing product number.
            int marketingPN = 2008;
            if (LicenseUsageMode.Designtime != LicenseManager.UsageMode)
            {
                marketingPN = GetMarketingProductNumberInterop();
            }

            return marketingPN;
        }
        /// <summary>
        /// A thin pass-through with no design-time guard, unlike GetProductNameFromSerialNumber.
        /// </summary>
        public static WelvivioProductTypeCode GetProductTypeFromSerialNumber(string serialNumber)
        {
            return GetProductTypeFromSerialNumberInterOp(serialNumber);
        }

        /// <summary>
        /// This overload asks native code for the type of the serial number it already holds,
        /// instead of one passed in.
        /// </summary>
        public static WelvivioProductTypeCode GetProductTypeFromSerialNumber()
        {
            return GetProductTypeFromCurrentSerialNumberInterOp();
        }

        /// <summary>
        /// Uses a two-call size query: the first native call learns the key length, and the second
        /// fills a buffer sized from that length.
        /// </summary>
        public static string GetProductRegKey()
        {
            string sResult = string.Empty;

            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                sResult = "PPAA";
            }
            else
            {
                uint length = 0;
                System.Text.StringBuilder buffer = new System.Text.StringBuilder();

                // Starts with an empty buffer and a length of 0. Only the return value of this
                // first call is used.
                uint result = GetProductRegKeyInterop(buffer, ref length);

                result++;//add one for Null terminator
                // Capacity sets the size of the buffer the marshaller hands to native code.
                // Example: a reported length of 20 becomes 21 after the increment, so the buffer
                // holds 21 characters.
                buffer.Capacity = unchecked((int)(result));
                // result is passed by ref as the buffer size, and after this call it holds the
                // length reported by native code.
                GetProductRegKeyInterop(buffer, ref result);

                // Takes exactly as many characters from the start as the second call reported.
                sResult = buffer.ToString(0, unchecked((int)(result)));
            }

            return sResult;
        }

        /// <summary>
        /// The parameterless overload. Its result comes straight from the bool overload.
        /// </summary>
        public static bool SwitchFlavorInterop()
        {
            // welvivioProductPAWDefault (-1) is passed to the native switch as the default flavor
            // choice.
            return SwitchFlavorInterop(WelvivioProductTypeCode.welvivioProductPAWDefault);
        }

        /// <summary>
        /// Returns the native int unchanged, with no design-time guard. The serial number crosses
        /// the boundary as an ANSI string.
        /// </summary>
        public static int GetFlavor(string encodedSerialNumber)
        {
            return GetFlavorInterop(encodedSerialNumber);
        }

        /// <summary>
        /// The short name for the given serial number. In a designer the argument is ignored.
        /// </summary>
        public static string GetFlavorShortNameFromSerialNumber(string serialNumber)
        {
            string sResult = string.Empty;

            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                sResult = "PPAA";
            }
            else
            {
                sResult = Marshal.PtrToStringAnsi(GetFlavorShortNameFromSerialNumberInterop(serialNumber));
            }

            return sResult;
        }

        /// <summary>
        /// Takes no argument, so native code derives the flavor from the serial number it already
        /// holds.
        /// </summary>
        public static string GetRealFlavorBasedOnSerialNumber()
        {
            string sResult = string.Empty;

            if (LicenseUsageMode.Designtime == LicenseManager.UsageMode)
            {
                sResult = "PPAA";
            }
            else
            {
                sResult = Marshal.PtrToStringAnsi(GetRealFlavorBasedOnSerialNumberInterop());
            }

            return sResult;
        }

        /// <summary>
        /// Get the amounted of allowed users based on a given serial number.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static int GetAllowedUserCount(string serialNumber)
        {
            // No design-time guard and no checks: the count comes straight from the native call.
            return GetAllowedUserCountInterop(serialNumber);
        }

        /// <summary>
        /// This function returns the marketing name with the version information for the product.
        /// </summary>
        /// <returns></returns>
        public static string GetProductVersionYear()
        {
            // Starts as the bare marketing number, for example 500.
            string productVersionYear = string.Format("{0}", FlavorManager.GetMarketingProductNumber());

            // Most customers won't have these but its there for completeness
            if (FlavorManager.GetServiceRelease() != 0 && FlavorManager.GetMinorRelease() != 0)
            {
                // Applied only when both parts are non-zero: minor 1 with service 2 gives 500.1
                // (SR-2), while minor 0 with service 2 leaves just 500. The minor and service
                // releases are each read from native code again here.
                productVersionYear = string.Format("{0}.{1} (SR-{2})", productVersionYear, FlavorManager.GetMinorRelease(), FlavorManager.GetServiceRelease());
            }

            return productVersionYear;
        }

        /// <summary>
        /// Gets the database schema version from the interop.
        /// </summary>
        public static string DatabaseSchemaVersion
        {
            get
            {
                // Joins the schema's major and minor numbers with a dot. There is no design-time
                // guard.
                return string.Format("{0}.{1}", GeneralInterop.GetDatabaseSchemaMajor(), GeneralInterop.GetDatabaseSchemaMinor());
            }
        }

        /// <summary>
        /// Gets the application version from the flavor manager.
        /// </summary>
        public static string MajorMinorVersion
        {
            get
            {
                // The major part comes from the build-number string and the minor part from the
                // native minor release. In a designer the major part is 0, because the build
                // number is empty there.
                return string.Format("{0}.{1}", FlavorManager.GetMajorVersion(), FlavorManager.GetMinorRelease());
            }
        }

        /// <summary>
        /// Every member is static, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private FlavorManager()
        {
        }

        /// <summary>
        /// Gives five price levels, or ten when the extended price levels feature is enabled. The
        /// feature is queried from native code on every read; nothing is cached.
        /// </summary>
        public static int PriceLevels
        {
            get
            {
                if (FlavorManager.FeatureEnabled(FlavorManager.FeatureNames.HAS_EXTENDED_PRICE_LEVELS) == false)
                {
                    return 5;
                }
                
                return 10;
            }
        }
    }
}
