/*
 * Holds the fixed values that the QuickBooks import shares. These are field-size and custom-field
 * limits, entity, account, item and pay-item type codes, payroll item names, and lookup keys. They
 * also include filter and text templates for string.Format and the period and hour counts used in
 * payroll arithmetic. Nothing here has behavior or state, and every member is a const except the
 * two fiscal-year bounds. A const value is copied into each caller when that caller is compiled.
 * So changing one means rebuilding any other assembly that reads it.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Contains constant values used through-out the system
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Number of characters allowed in a QB address line.
        /// </summary>
        public const int QB_SIZE_ADDRESS_LINE = 41;
        /// <summary>
        /// Number of characters allowed in a QB name.
        /// </summary>
        public const int QB_SIZE_NAME = 41;
        /// <summary>
        /// Number of items in a QB Group.
        /// </summary>
        public const int QB_NUM_TAX_ITEM_MAX = 5;
        /// <summary>
        /// This holds the same limit of five as the tax item count above, but as a separate
        /// constant, so nothing ties the two values together if one changes.
        /// </summary>
        public const int QB_TAX_AUTHORITIES_GROUP_MAX = 5;
        /// <summary>
        /// Max number of custom fields on a QB Transaction.
        /// </summary>
        public const int QB_NUM_CUSTOM_FLDS = 5;
        /// <summary>
        /// Max number of custom fields allowed on a QB inventory item.
        /// </summary>
        public const int QB_NUM_INVT_CUSTOM_FLDS = 5;
        /// <summary>
        /// Max number of custom fields allowed on a QB Customer.
        /// </summary>
        public const int QB_NUM_CUST_CUSTOM_FLDS = 15;
        /// <summary>
        /// Max number of custom fields allowed on a QB payroll Employee.
        /// </summary>
        public const int QB_NUM_EE_CUSTOM_FLDS = 15;
        /// <summary>
        /// Max number of custom fields allowed on a QB Vendor.
        /// </summary>
        public const int QB_NUM_VEND_CUSTOM_FLDS = 15;

        /// <summary>
        /// Entity type Employee
        /// </summary>
        public const int TYPE_EMP = 1;
        /// <summary>
        /// Entity type Customer
        /// </summary>
        public const int TYPE_CUST = 2;
        /// <summary>
        /// Entity type Vendor
        /// </summary>
        public const int TYPE_VEND = 3;
        /// <summary>
        /// Entity type Job
        /// </summary>
        public const int TYPE_JOB = 4;
        /// <summary>
        /// Entity type Items
        /// </summary>
        public const int TYPE_ITEM = 5;

        /// <summary>
        /// Valuation method FIFO
        /// </summary>
        public const int QB_FIFO = 0;
        /// <summary>
        /// Valuation method LIFO
        /// </summary>
        public const int QB_LIFO = 1;
        /// <summary>
        /// Valuation method Average Cost
        /// </summary>
        public const int QB_AVE_COST = 2;

        /// <summary>
        /// set silent
        /// </summary>
        public const string OFFICEQ_SILENT = "silent";
        /// <summary>
        /// parameter for incomplete transaction, open QB with no transactions.
        /// </summary>
        public const string OFFICEQ_NO_TRANSACTIONS = "notran";
        /// <summary>
        /// Date to load transactions after, in this format: YYYYMMDD
        /// datefirst=20000525 loads transactions from May 25, 2000
        /// </summary>
        public const string OFFICEQ_TRANSACTION_START_DATE = "datefirst={0}";

        /// <summary>
        /// Underscore char (_)
        /// </summary>
        public const char UNDERSCORE = '_';
        /// <summary>
        /// Percent Sign char (%)
        /// </summary>
        public const char PERCENT_SIGN = '%';
        /// <summary>
        /// Symbolic Yes charcater (Y)
        /// </summary>
        public const char SYMBOLIC_YES = 'Y';
        /// <summary>
        /// Empty string
        /// </summary>
        public const string EMPTY_STRING = "";
        /// <summary>
        /// Percent Sign string (%)
        /// </summary>
        public const string PERCENT_SIGN_STR = "%";
        /// <summary>
        /// Double Asterix string (**)
        /// </summary>
        public const string DOUBLE_ASTERIX_STR = "**";
        /// <summary>
        /// Dash string (-)
        /// </summary>
        public const string DASH_STR = "-";
        /// <summary>
        /// forward slash sting (/)
        /// </summary>
        public const string FORWARD_SLASH_STR = "/";
        /// <summary>
        /// carriage return string (\r)
        /// </summary>
        public const string CARRIAGE_RETURN_STR = "\r";
        /// <summary>
        /// semi-colon string (;)
        /// </summary>
        public const string SEMI_COLON_STR = ";";

        /// <summary>
        /// QuickBooks True value 'T'
        /// </summary>
        public const string QB_TRUE = "T";
        /// <summary>
        /// Default QB company name.
        /// </summary>
        public const string QB_DEFAULT_COMPANY_NAME = "No Name";
        /// <summary>
        /// name of conversion.
        /// </summary>
        public const string QB_DEFAULT_CONVERSION_NAME = "QBConverted";
        /// <summary>
        /// The ship-via default is the literal word None, not an absent value, so a test for a
        /// missing or blank value will not treat it as unset.
        /// </summary>
        public const string QB_DEFAULT_SHIP_VIA = "None";
        /// <summary>
        /// date format with zero padded month and day (MM/dd/yyyy)
        /// </summary>
        public const string ZERO_LEFT_PAD_SHORT_DATE_FORMAT_STRING = "MM/dd/yyyy";
        /// <summary>
        /// date format with no zero padded date (M/d/yyyy)
        /// </summary>
        public const string SHORT_DATE_FORMAT_STRING = "M/d/yyyy";
        /// <summary>
        /// This is the standard .NET N2 numeric format: two decimal places with group separators,
        /// following the current culture. For example, 1234.5 formats as 1,234.50 under en-US.
        /// </summary>
        public const string HUNDREDTHS_PRECISION_DECIMAL_FORMAT_STRING = "N2";

        /// <summary>
        /// Tax form codes are strings, including the no-form code "0", so they compare as text.
        /// 990-PF and 990-T keep their dash and 1120S has none, so matches depend on the exact
        /// spelling.
        /// </summary>
        public const string QB_TAX_FORM_NONE = "0";
        public const string QB_TAX_FORM_990 = "990";
        public const string QB_TAX_FORM_990PF = "990-PF";
        public const string QB_TAX_FORM_990T = "990-T";
        public const string QB_TAX_FORM_1120 = "1120";
        public const string QB_TAX_FORM_1120S = "1120S";
        public const string QB_TAX_FORM_1065 = "1065";
        public const string QB_TAX_FORM_1040 = "1040";

        /// <summary>
        /// Each double-asterisk payroll name is DOUBLE_ASTERIX_STR joined to a tax label. For
        /// example, "**" + "SUI ER" equals PT_PR_DOUBLE_ASTERIX_SUI_ER. SDI and SIT appear here
        /// only in their prefixed form.
        /// </summary>
        public const string PT_PR_DOUBLE_ASTERIX_SDI = "**SDI";
        public const string PT_PR_DOUBLE_ASTERIX_SIT = "**SIT";
        public const string PT_PR_DOUBLE_ASTERIX_SUI_ER = "**SUI ER";
        public const string PT_PR_FICA_EE = "FICA EE";
        public const string PT_PR_FICA_ER = "FICA ER";
        public const string PT_PR_FUTA_ER = "FUTA ER";
        public const string PT_PR_FIT = "FIT";
        public const string PT_PR_GROSS_DESCRIPTION = "Gross";
        public const string PT_PR_MEDICARE = "MEDICARE";
        public const string PT_PR_SUI_ER = "SUI ER";

        /// <summary>
        /// Account and entity type codes use short spellings such as OthCurrAsset and CustJob. The
        /// values Company and Vendor are identical to the HASH_ENTITY keys of the same name, so a
        /// plain string comparison cannot tell those groups apart.
        /// </summary>
        public const string PT_STOCKING_UNIT_MEASURE_EACH = "EACH";
        public const string QB_ACCT_TYPE_COGS = "COGS";
        public const string QB_ACCT_TYPE_INCOME = "Income";
        public const string QB_ACCT_TYPE_NON_POSTING = "NonPosting";
        public const string QB_ACCT_TYPE_OTHER_CURRENT_ASSET = "OthCurrAsset";
        public const string QB_ACCT_TYPE_SALES = "Sales";
        public const string QB_ENTITY_TYPE_CHECK = "Check";
        public const string QB_ENTITY_TYPE_COMPANY = "Company";
        public const string QB_ENTITY_TYPE_CUSTJOB = "CustJob";
        public const string QB_ENTITY_TYPE_INVOICE = "Invoice";
        public const string QB_ENTITY_TYPE_VENDOR = "Vendor";
        public const string QB_ENTITY_TYPE_OTHER_NAME = "OtherName";

        /// <summary>
        /// These are keys into ZenvatoEntityAdapter.EntityKeyMappings; DefaultsAdapter reads the
        /// ChartOfAccount entry and casts it to Dictionary&lt;int, Account&gt;. Singular and plural
        /// names, such as ChartOfAccount and ChartOfAccounts or Customer and Customers, are
        /// distinct keys. Using the wrong form therefore reaches a different entry.
        /// </summary>
        public const string HASH_ENTITY_CHART_OF_ACCT = "ChartOfAccount";
        public const string HASH_ENTITY_CHART_OF_ACCOUNTS = "ChartOfAccounts";
        public const string HASH_ENTITY_COMPANY = "Company";
        public const string HASH_ENTITY_CREDIT_MEMOS = "CreditMemos";
        public const string HASH_ENTITY_CUSTOMER = "Customer";
        public const string HASH_ENTITY_CUSTOMERS = "Customers";
        public const string HASH_ENTITY_CUSTOMER_JOB = "CustomerJob";
        public const string HASH_ENTITY_CUSTOMER_JOBS = "CustomerJobs";
        public const string HASH_ENTITY_CUSTOM_FIELD_LABELS = "CustomFieldLabels";
        public const string HASH_ENTITY_DEPOSITS = "Deposits";
        public const string HASH_ENTITY_EMPLOYEE = "Employee";
        public const string HASH_ENTITY_EMPLOYEES = "Employees";
        public const string HASH_ENTITY_ESTIMATES = "Estimates";
        public const string HASH_ENTITY_INVENTORY_ADJUSTMENT = "InventoryAdjustment";
        public const string HASH_ENTITY_INVENTORY_ASSEMBLY = "InventoryAssembly";
        public const string HASH_ENTITY_INVENTORY_ITEM = "InventoryItem";
        public const string HASH_ENTITY_INVENTORY_ITEMS = "InventoryItems";
        public const string HASH_ENTITY_INVENTORY_RECEIPTS = "InventoryReceipts";
        public const string HASH_ENTITY_INVOICES = "Invoices";
        public const string HASH_ENTITY_ITEM_RECEIPTS = "ItemReceipts";
        public const string HASH_ENTITY_JOB = "Job";
        public const string HASH_ENTITY_JOBS = "Jobs";
        public const string HASH_ENTITY_JOURNAL = "Journal";
        public const string HASH_ENTITY_OTHER_PAYMENTS = "OtherPayments";
        public const string HASH_ENTITY_PAYROLL = "Payroll";
        public const string HASH_ENTITY_PAYROLL_ITEMS = "PayrollItems";
        public const string HASH_ENTITY_PURCHASE_ORDER = "PurchaseOrder";
        public const string HASH_ENTITY_RECEIPTS_AGAINST_INVOICES = "ReceiptsAgainstInvoices";
        public const string HASH_ENTITY_RECEIPTS_AGAINST_REVENUES = "ReceiptsAgainstRevenues";
        public const string HASH_ENTITY_SALES_ORDER = "SalesOrder";
        public const string HASH_ENTITY_SALESTAX_AUTHORITY = "SalesTaxAuthority";
        public const string HASH_ENTITY_SALESTAX_CODE = "SalesTaxCode";
        public const string HASH_ENTITY_SETTINGS = "Settings";
        public const string HASH_ENTITY_TRANSFER_FUNDS = "TransferFunds";
        public const string HASH_ENTITY_VENDOR = "Vendor";
        public const string HASH_ENTITY_VENDORS = "Vendors";
        public const string HASH_ENTITY_VENDOR_PAYMENT = "VendorPayment";
        public const string HASH_ENTITY_VENDOR_CREDIT = "VendorCredit";

        /// <summary>
        /// Item type codes are the literal abbreviated values, such as PurchOrd, SalOrder and
        /// InvtAssy. Any comparison against them must use these exact spellings rather than the
        /// constant names.
        /// </summary>
        public const string QB_ITEM_TYPE_ACCOUNT = "Account";
        public const string QB_ITEM_TYPE_DEFAULT = "DefaultItem";
        public const string QB_ITEM_TYPE_DISCOUNT = "Discount";
        public const string QB_ITEM_TYPE_EARNITEM = "EarnItem";
        public const string QB_ITEM_TYPE_EARNRATE = "EarnRatem";
        public const string QB_ITEM_TYPE_ENTITY = "Entity";
        public const string QB_ITEM_TYPE_FIXED_ASSET = "FixedAsset";
        public const string QB_ITEM_TYPE_GROUP = "Group";
        public const string QB_ITEM_TYPE_INVTASSY = "InvtAssy";
        public const string QB_ITEM_TYPE_INVTPART = "InvtPart";
        public const string QB_ITEM_TYPE_ITEM = "Item";
        public const string QB_ITEM_TYPE_NONINVTPART = "NonInvtPart";
        public const string QB_ITEM_TYPE_OTHCHARGE = "OthCharge";
        public const string QB_ITEM_TYPE_PAYMENT = "Payment";
        public const string QB_ITEM_TYPE_PAYROLL = "PayrollItem";
        public const string QB_ITEM_TYPE_PURCHASE_ORDER = "PurchOrd";
        public const string QB_ITEM_TYPE_SALES_ORDER = "SalOrder";
        public const string QB_ITEM_TYPE_SERVICE = "Service";
        public const string QB_ITEM_TYPE_SUBTOTAL = "Subtotal";
        public const string QB_ITEM_TYPE_TAXITEM = "TaxItem";
        public const string QB_ITEM_TYPE_TAXGROUP = "TaxGroup";

        /// <summary>
        /// These templates for string.Format produce SQL-like row filters. Numeric placeholders
        /// stay bare and text placeholders are already wrapped in single quotes, so callers pass
        /// raw values. For example, SELECT_DOCFROM_AND_TRANTYPESTO with 7, CustInvc and CustCred
        /// gives DocumentFrom = 7 AND (TransactionTypeTo = 'CustInvc' OR TransactionTypeTo =
        /// 'CustCred'). The parentheses keep the OR inside the AND.
        /// </summary>
        public const string SELECT_DOCUMENTFROM_EQUALS = "DocumentFrom = ";
        public const string SELECT_DOCFROM_AND_TRANTYPESTO = "DocumentFrom = {0} AND (TransactionTypeTo = '{1}' OR TransactionTypeTo = '{2}')";
        public const string SELECT_TRANSACTIONTYPE_AND_DOCUMENTTO_EQUALS = "TransactionType = '{0}' AND DocumentTo = {1}";
        /// <summary>
        /// This template and SELECT_DOCUMENTFROM_EQUALS end in "= " and have no placeholder, so the
        /// value is appended by concatenation rather than formatted in.
        /// </summary>
        public const string SELECT_KEY_EQUALS = "Key = ";
        /// <summary>
        /// The main and non-main templates split the rows of one document on the DocumentMain flag.
        /// The flag's true value matches QB_TRUE.
        /// </summary>
        public const string SELECT_DOCUMENT_MAIN_DOCUMENT_EQUALS = "DocumentMain = 'T' AND Document = {0}";
        public const string SELECT_NON_DOCUMENT_MAIN_DOCUMENT_EQUALS = "DocumentMain <> 'T' AND Document = {0}";
        public const string SELECT_STATE_X = "State = '{0}'";
        public const string SELECT_W2_TRACKING_EQUALS = "W2Tracking = '{0}'";

        /// <summary>
        /// For example, SELECT_TRANSACTION_KEY_TYPE_LINE with 42, CustInvc and 3 gives
        /// TransactionKey = 42 AND TransactionType = 'CustInvc' AND InvoiceLine = 3. The
        /// InvoiceLine column name is the same text as CONVERSION_LINK_INVOICE_LINE.
        /// </summary>
        public const string SELECT_TRANSACTION_KEY_AND_TYPE = "TransactionKey = {0} AND TransactionType = '{1}'";
        public const string SELECT_TRANSACTION_KEY_TYPE_LINE = "TransactionKey = {0} AND TransactionType = '{1}' AND InvoiceLine = {2}";
        public const string SELECT_DOCUMENT = "Document = {0}";
        /// <summary>
        /// DocumentNumber is quoted, so the number is compared as text, unlike the bare Document
        /// value in SELECT_DOCUMENT.
        /// </summary>
        public const string DATAVIEW_ROWFILTER_DOCUMENT_NUMBER = "DocumentNumber = '{0}'";

        /// <summary>
        /// These are customer transaction type codes. As plain text without quotes, they drop
        /// straight into the quoted TransactionType placeholders above.
        /// </summary>
        public const string QB_TRAN_TYPE_CUSTINVC = "CustInvc";
        public const string QB_TRAN_TYPE_CUSTCHRG = "CustChrg";
        public const string QB_TRAN_TYPE_CUSTRFND = "CustRfnd";
        public const string QB_TRAN_TYPE_CUSTCRED = "CustCred";


        /// <summary>
        /// These are name templates. string.Format(QB_COMPANY_STATEX_INFO, 2) gives State2, and
        /// string.Format(QB_COMPANY_STATEX_TAXNUM, "State2") gives State2TaxNumber.
        /// </summary>
        public const string QB_COMPANY_STATEX_INFO = "State{0}";
        public const string QB_COMPANY_STATEX_TAXNUM = "{0}TaxNumber";
        /// <summary>
        /// Pay item types carry two spellings for company items (Company and CompContrib) and two
        /// for state withholding (StateWH and StateWithhold). A comparison against one spelling
        /// does not match the other.
        /// </summary>
        public const string QB_PAYITEMTYPE_ADDITION = "Addition";
        public const string QB_PAYITEMTYPE_COMMISSION = "Commission";
        public const string QB_PAYITEMTYPE_COMPANY = "Company";
        public const string QB_PAYITEMTYPE_COMPANY_1 = "CompContrib";
        public const string QB_PAYITEMTYPE_DEDUCTION = "Deduction";
        public const string QB_PAYITEMTYPE_DIRECTDEPOSIT = "DirectDeposit";
        public const string QB_PAYITEMTYPE_FEDERAL = "Federal";
        public const string QB_PAYITEMTYPE_LOCAL = "Local";
        public const string QB_PAYITEMTYPE_SALARY = "Salary";
        public const string QB_PAYITEMTYPE_STATEDISAB = "StateDisab";
        public const string QB_PAYITEMTYPE_STATEUNEMP = "StateUnemp";
        public const string QB_PAYITEMTYPE_STATEWH = "StateWH";
        public const string QB_PAYITEMTYPE_STATEWITHHOLD = "StateWithhold";
        public const string QB_PAYITEMTYPE_WAGE = "Wage";
        public const string QB_FIELD_ACCOUNT_TYPE = "AccountType";
        public const string QB_FIELD_CUSTOM = "CustomField";
        public const string QB_FIELD_NEXT_TRANSACTION = "NextTransaction";

        /// <summary>
        /// The sales tax code label ends in a colon and a space, so a value can be appended
        /// directly. The Ship Date label has no separator.
        /// </summary>
        public const string QB_FIELD_SALES_TAX_CODE = "Sales Tax Code: ";
        public const string QB_FIELD_SHIP_DATE = "Ship Date";
        public const string QB_CUSTOMER_LABEL_CUSTOM = "CustomerCustomLabel";
        public const string QB_EMPLOYEE_LABEL_CUSTOM = "EmployeeCustomLabel";
        public const string QB_ITEM_LABEL_CUSTOM = "ItemCustomLabel";
        public const string QB_VENDOR_LABEL_CUSTOM = "VendorCustomLabel";

        /// <summary>
        /// The label ends in a colon and a space, so the authority name follows directly when the
        /// two are concatenated.
        /// </summary>
        public const string PT_ENTITY_SAVE_DESCRIPTION_SALES_TAX_AUTHORITY = "Sales Tax Authority: ";

        /// <summary>
        /// Rollup descriptions are fixed texts. CONVERSION_ROLLUP_FOR_ID is a template, for example
        /// string.Format(CONVERSION_ROLLUP_FOR_ID, "Customer", 12) gives Customer id: 12.
        /// </summary>
        public const string CONVERSION_LINK_INVOICE_LINE = "InvoiceLine";
        public const string CONVERSION_ROLLUP_FOR_ID = "{0} id: {1}";
        public const string CONVERSION_ROLLUP_CUSTOMER_DESCRIPTION = "Roll Up Transaction for customer";
        public const string CONVERSION_ROLLUP_JOB_DESCRIPTION = "Roll Up Transaction for job";
        public const string CONVERSION_ROLLUP_VENDOR_DESCRIPTION = "Roll Up Transaction for vendor";
        public const string CONVERSION_ROLLUP_INVENTORY_DESCRIPTION = "Roll Up Transaction for inventory";
        public const string CONVERSION_ROLLUP_TRANSACTION = "Roll Up Transaction";
        public const string CONVERSION_PREPAYMENT_DESCRIPTION = "PrePayment";

        /// <summary>
        /// Filing status codes are exact text values; Married and Married2 are distinct strings.
        /// </summary>
        public const string QB_FILING_TYPE_SINGLE = "Single";
        public const string QB_FILING_TYPE_MARRIED = "Married";
        public const string QB_FILING_TYPE_MARRIED2 = "Married2";
        public const string QB_FILING_TYPE_HEADOFHOUSEHOLD = "HeadOfHousehold";
        public const string QB_FILING_TYPE_EXEMPT = "Exempt";
        /// <summary>
        /// Last version of Quickbooks that recongnized versions
        /// </summary>
        public const string QB_1996_VERSION = "1996";
        /// <summary>
        /// These are periods per year for scaling per-period figures. A per-biweek amount of 1,000
        /// becomes 26,000 a year, and a per-semimonth amount of 1,000 becomes 24,000. Leap years
        /// have their own day count of 366.
        /// </summary>
        public const int NUMBER_DAYS_PER_YEAR = 365;
        public const int NUMBER_DAYS_PER_LEAP_YEAR = 366;
        public const int NUMBER_WEEKS_PER_YEAR = 52;
        public const int NUMBER_BIWEEKS_PER_YEAR = 26;
        public const int NUMBER_SEMIMONTHS_PER_YEAR = 24;
        public const int NUMBER_MONTHS_PER_YEAR = 12;
        public const int NUMBER_QUARTERS_PER_YEAR = 4;
        public const int NUMBER_YEARS_PER_YEAR = 1;

        /// <summary>
        /// The biweek is two 40-hour weeks, the month is 176 hours and the semimonth is half of
        /// that, 88. The year equals 12 × 176 = 2112 rather than 52 × 40 = 2080. So yearly hours
        /// derived from the weekly figure differ from this constant.
        /// </summary>
        public const int NUMBER_WORK_HOURS_PER_WEEK = 40;
        public const int NUMBER_WORK_HOURS_PER_BIWEEK = 80;
        public const int NUMBER_WORK_HOURS_PER_SEMIMONTH = 88;
        public const int NUMBER_WORK_HOURS_PER_MONTH = 176;
        public const int NUMBER_WORK_HOURS_PER_YEAR = 2112;

        /// <summary>
        /// Payroll special-type codes are exact abbreviated spellings such as MedComp and SSecEmpl,
        /// so matches depend on that text.
        /// </summary>
        public const string QB_PAYSPEC_NONE = "";
        public const string QB_PAYSPEC_MCARECOMP = "MedComp";
        public const string QB_PAYSPEC_SSECCOMP = "SSecComp";
        public const string QB_PAYSPEC_MCAREEMP = "MedEmpl";
        public const string QB_PAYSPEC_SSECEMP = "SSecEmpl";
        public const string QB_PAYSPEC_FEDWH = "FedTax";
        public const string QB_PAYSPEC_FUTA = "FUTA";
        public const string QB_PAYSPEC_SALARY = "Salary";
        public const string QB_PAYSPEC_SICKSALARY = "SickSalary";
        public const string QB_PAYSPEC_VACSALARY = "VacSalary";
        public const string QB_PAYSPEC_SICKHOURLY = "SickHourly";
        public const string QB_PAYSPEC_VACHOURLY = "VacHourly";

        /// <summary>
        /// Versions are held as four-digit year strings. In Use, NORECOG and Unavailable share the
        /// same type but are not years, so code that parses a version as a number has to test for
        /// them first.
        /// </summary>
        public const string QB_VERSION_1999 = "1999";
        public const string QB_VERSION_2000 = "2000";
        public const string QB_VERSION_2001 = "2001";
        public const string QB_VERSION_2002 = "2002";
        public const string QB_VERSION_2003 = "2003";
        public const string QB_VERSION_2004 = "2004";
        public const string QB_VERSION_2005 = "2005";
        public const string QB_VERSION_2006 = "2006";
        public const string QB_VERSION_2007 = "2007";
        public const string QB_VERSION_2008 = "2008";
        public const string QB_VERSION_2009 = "2009";
        public const string QB_VERSION_2010 = "2010";
        public const string QB_VERSION_2011 = "2011";
        public const string QB_VERSION_2012 = "2012";
        public const string QB_VERSION_2013 = "2013";
        public const string QB_VERSION_IN_USE = "In Use";
        public const string QB_VERSION_NOT_RECOGNIZED = "NORECOG";
        public const string QB_VERSION_UNAVAILABLE = "Unavailable";
        //----------------------------------------------------------------------
        // Fiscal Year Constants
        //----------------------------------------------------------------------
        public static readonly int PT_FISCAL_YEAR_MINIMUM = 1990;
        /// <summary>
        /// Unlike every other member, the two fiscal-year bounds are static readonly rather than
        /// const. Callers read them at run time instead of copying them at compile time, and they
        /// cannot appear in case labels or attribute arguments.
        /// </summary>
        public static readonly int PT_FISCAL_YEAR_MAXIMUM = 2050;
        //----------------------------------------------------------------------
        // Log File Constants
        //----------------------------------------------------------------------
        public const string QB_LOGFILE_CASH_RECEIPT_TXT = "Cash Receipt";
        /// <summary>
        /// These are readable transaction-type names for log text; they are separate from the
        /// QuickBooks type codes above.
        /// </summary>
        public const string QB_LOGFILE_CASH_DISBURSEMENT_TXT = "Cash Disbursement";
        public const string QB_LOGFILE_CREDIT_MEMO_TXT = "Credit Memo";
        public const string QB_LOGFILE_PURCHASE_INVOICE_TXT = "Purchase Invoice";
        public const string QB_LOGFILE_SALES_INVOICE_TXT = "Sales Invoice";
        public const string QB_LOGFILE_GENERAL_JOURNAL_TXT = "General Journal";
    }
}
