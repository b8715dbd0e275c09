using System;
using System.Collections;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Summary description for QuickBooksConversionParmaters.
    /// </summary>
    public class QuickBooksConversionParameters
    {
        /// <summary>
        /// One process-wide instance, created when the type initialises, so every conversion step
        /// reads and writes the same settings; values left from an earlier conversion stay until
        /// overwritten, because nothing here resets them.
        /// </summary>
        private static volatile QuickBooksConversionParameters instance = new QuickBooksConversionParameters();

        /// <summary>
        /// Read once, when the single instance is built, so a product type change made later is not
        /// reflected here unless PAWCurrentFlavor is set again.
        /// </summary>
        private FlavorManager.WelvivioProductTypeCode m_PAWCurrentFlavor = FlavorManager.GetProductType();
        /// <summary>
        /// Defaults to the web connector product type; callers may replace it through
        /// PAWFlavorToCreate.
        /// </summary>
        private FlavorManager.WelvivioProductTypeCode m_PAWFlavorToCreate = FlavorManager.WelvivioProductTypeCode.ProductTypeAccountingWebConnector;

        private int m_costingMethod;
        private int m_accoutingMethod;
        private string m_defaultExpenseAccount;
        private DateTime[] m_accountingPeriods;
        private string m_defaultSalesAccount;
        /// <summary>
        /// DateTime fields default to DateTime.MinValue, so an unset date reads as the first day of
        /// year 1 rather than failing.
        /// </summary>
        private DateTime m_conversionDate;
        private int m_quoteDays;
        private int m_proposalDays;
        /// <summary>
        /// Like the other int settings, this reads 0 until it is set.
        /// </summary>
        private int m_noOfAccountingPeriods;
        private bool m_mapTransactions;
        private int m_accountingPeriodType;
        /// <summary>
        /// The transaction range is kept as text, not DateTime, so its format is whatever the
        /// caller stored, and nothing here checks that the from date falls before the to date.
        /// </summary>
        private string m_transactionsFromDate;
        private string m_transactionsToDate;
        /// <summary>
        /// Starts as an empty list rather than null, so reading SelectedLists before any set still
        /// allows Add and Count; the setter can replace it with null.
        /// </summary>
        private ArrayList m_selectedLists = new ArrayList();
        private bool m_mapJobs;
        private int m_startFiscalMonth;
        private int m_startFiscalYear;
        private int m_startDataMonth;
        private int m_startDataYear;
        private int m_firstPayrollYear;
        private DateTime m_fiscalYearStartDate;
        private int m_firstPayrollYearEnteredData;
        private int m_firstPeriodEnteredData;
        private string m_companyName;
        private string m_companyPath;
        private string m_dataPath;
        private string m_version;
        private string m_lastOpenedDate;
        private DateTime m_transactionCheckDate;
        private System.Data.DataTable m_fiscalYearStructureTable;


        public DateTime TransactionCheckDate
        {
            get { return m_transactionCheckDate; }
            set { m_transactionCheckDate = value; }
        }

        /// <summary>
        /// Encapsulates the decision to Map/bypass Jobs while doing the transactions mapping
        /// </summary>
        public bool MapJobs
        {
            get { return m_mapJobs; }
            set { m_mapJobs = value; }
        }

        public static QuickBooksConversionParameters Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets / sets the Path of the data from which the import is done
        /// </summary>
        public string DataPath
        {
            get { return m_dataPath; }
            set { m_dataPath = value; }
        }

        /// <summary>
        /// Gets / sets the Costing Method
        /// </summary>
        public int CostingMethod
        {
            get { return m_costingMethod; }
            set { m_costingMethod = value; }
        }

        public FlavorManager.WelvivioProductTypeCode PAWCurrentFlavor
        {
            get { return m_PAWCurrentFlavor; }
            set { m_PAWCurrentFlavor = value; }
        }

        public FlavorManager.WelvivioProductTypeCode PAWFlavorToCreate
        {
            get { return m_PAWFlavorToCreate; }
            set { m_PAWFlavorToCreate = value; }
        }

        /// <summary>
        /// Gets / sets the Accounting Method
        /// </summary>
        public int AccoutingMethod
        {
            get { return m_accoutingMethod; }
            set { m_accoutingMethod = value; }
        }

        /// <summary>
        /// Gets a flag which says if the Accounting basis
        /// for the book is cash or not
        /// </summary>
        public bool IsCashBasis
        {
            // True only when the stored method equals the CashBasis value; any other number,
            // including the default 0 when nothing has been set, reads as not cash basis unless
            // CashBasis itself is 0.
            get { return (m_accoutingMethod == (int)BookCreationConstants.AccountingMethods.CashBasis); }
        }

        /// <summary>
        /// Gets / sets the Default Expense Account (Purchases)
        /// </summary>
        public string DefaultExpenseAccount
        {
            get { return m_defaultExpenseAccount; }
            set { m_defaultExpenseAccount = value; }
        }

        /// <summary>
        /// Gets / sets the Accounting periods
        /// </summary>
        public DateTime[] AccountingPeriods
        {
            // Returns the stored array itself, so changing an element through this property
            // changes the shared settings; it stays null until set.
            get { return m_accountingPeriods; }
            set { m_accountingPeriods = value; }
        }

        /// <summary>
        /// Gets / sets the Default Sales Account (Sales)
        /// </summary>
        public string DefaultSalesAccount
        {
            get { return m_defaultSalesAccount; }
            set { m_defaultSalesAccount = value; }
        }

        /// <summary>
        /// Gets / sets the Fiscal year startdate
        /// </summary>
        public DateTime FiscalYearStartDate
        {
            get { return m_fiscalYearStartDate; }
            set { m_fiscalYearStartDate = value; }
        }

        /// <summary>
        /// Gets / sets the Conversion date
        /// </summary>
        public DateTime ConversionDate
        {
            get { return m_conversionDate; }
            set { m_conversionDate = value; }
        }

        /// <summary>
        /// Gets / sets the Converted version
        /// </summary>
        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        /// <summary>
        /// Gets / sets the start fiscal month
        /// </summary>
        public int StartFiscalMonth
        {
            get { return m_startFiscalMonth; }
            set { m_startFiscalMonth = value; }
        }

        /// <summary>
        /// Gets / sets the No. Of days for which the Accounting web Connector quote expires for
        /// </summary>
        public int QuoteDays
        {
            get { return m_quoteDays; }
            set { m_quoteDays = value; }
        }

        /// <summary>
        /// Gets / sets the No. Of days for which the Accounting web Connector proposal expires for
        /// </summary>
        public int ProposalDays
        {
            get { return m_proposalDays; }
            set { m_proposalDays = value; }
        }

        /// <summary>
        /// Gets / sets the No. of Accounting Periods
        /// </summary>
        public int NoOfAccountingPeriods
        {
            // Stored apart from AccountingPeriods; nothing here keeps this count equal to the
            // array's length.
            get { return m_noOfAccountingPeriods; }
            set { m_noOfAccountingPeriods = value; }
        }

        /// <summary>
        /// Gets / sets the Map transactions
        /// </summary>
        public bool MapTransactions
        {
            get { return m_mapTransactions; }
            set { m_mapTransactions = value; }
        }

        /// <summary>
        /// Gets / sets the Accounting Period type
        /// </summary>
        public int AccountingPeriodType
        {
            get { return m_accountingPeriodType; }
            set { m_accountingPeriodType = value; }
        }

        /// <summary>
        /// Gets / sets the Transactions from date to sets and synch
        /// </summary>
        public string TransactionsFromDate
        {
            get
            {
                // Never returns null: the first read stores an empty string, so callers can test
                // for an empty value without a null check. A later set to null brings back the
                // same behaviour on the next read.
                if (m_transactionsFromDate == null)
                {
                    m_transactionsFromDate = string.Empty;
                }
                return m_transactionsFromDate;
            }
            set { m_transactionsFromDate = value; }
        }

        /// <summary>
        /// Gets / sets the Transactions to date to sets and synch
        /// </summary>
        public string TransactionsToDate
        {
            // Unlike TransactionsFromDate, this getter hands back null when nothing has been set,
            // so callers must guard against null here as well as empty.
            get { return m_transactionsToDate; }
            set { m_transactionsToDate = value; }
        }

        /// <summary>
        /// Gets/ sets the Selected lists to Create, Map and Synch
        /// </summary>
        public System.Collections.ArrayList SelectedLists
        {
            // Returns the live list, not a copy: items a caller adds or removes change the shared
            // settings for every later reader.
            get { return m_selectedLists; }
            set { m_selectedLists = value; }
        }

        /// <summary>
        /// Gets / sets the Start Data Month
        /// </summary>
        public int StartDataMonth
        {
            get { return m_startDataMonth; }
            set { m_startDataMonth = value; }
        }

        /// <summary>
        /// Gets / sets the Start data year
        /// </summary>
        public int StartDataYear
        {
            get { return m_startDataYear; }
            set { m_startDataYear = value; }
        }

        /// <summary>
        /// Gets / sets the First payroll year
        /// </summary>
        public int FirstPayrollYear
        {
            get { return m_firstPayrollYear; }
            set { m_firstPayrollYear = value; }
        }

        /// <summary>
        /// Gets / sets the First payroll year for which data is entered
        /// </summary>
        public int FirstPayrollYearEnteredData
        {
            get { return m_firstPayrollYearEnteredData; }
            set { m_firstPayrollYearEnteredData = value; }
        }

        /// <summary>
        /// Gets / sets the First period for which data is entered
        /// </summary>
        public int FirstPeriodEnteredData
        {
            get { return m_firstPeriodEnteredData; }
            set { m_firstPeriodEnteredData = value; }
        }

        /// <summary>
        /// Gets / sets the Fiscal year structure table
        /// </summary>
        public System.Data.DataTable FiscalYearStructureTable
        {
            // Holds whatever table reference was last assigned, null until then; rows changed
            // through it are changed for every reader of the shared instance.
            get { return m_fiscalYearStructureTable; }
            set { m_fiscalYearStructureTable = value; }
        }

        /// <summary>
        /// Gets / sets the Start Fiscal year
        /// </summary>
        public int StartFiscalYear
        {
            get { return m_startFiscalYear; }
            set { m_startFiscalYear = value; }
        }


        /// <summary>
        /// Gets / sets the name of the company for which the sync/conversion is being done
        /// </summary>
        public string CompanyName
        {
            get { return m_companyName; }
            set { m_companyName = value; }
        }


        /// <summary>
        /// Gets / sets the Last opened date
        /// </summary>
        public string LastOpenedDate
        {
            get { return m_lastOpenedDate; }
            set { m_lastOpenedDate = value; }
        }

        /// <summary>
        /// Gets / sets the company path
        /// </summary>
        public string CompanyPath
        {
            get { return m_companyPath; }
            set { m_companyPath = value; }
        }
    }
}
