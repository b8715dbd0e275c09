/*
 * Walks the user through converting a QuickBooks company file into a new company. Every Next,
 * Back, Cancel or Finish click lands in wizard1_OnWizardButtonClick, which checks the page being
 * left, copies its choices into the controller's conversion parameters through
 * SetParamsOnNextButton, picks the next PageIds value (sometimes skipping pages) and moves there
 * with Navigate. GetPageControl builds page controls on first use and keeps them inside their
 * wizard pages. The QuickBooksConversionController raises caching, loading, mapping and journal
 * events; these are marshalled onto the UI thread with Invoke to update progress and advance
 * pages. m_isFormCloseAllowed and m_closeFormSilently steer ConversionWizard_FormClosing, and
 * DoCleanUp detaches the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Import.QuickBooks.BusinessLogic;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.RalnefenGridView;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// ConversionWizard hosts wizard pages, which show input controls to gather parameter values
    /// required for the conversion. The conversion library is responsible for the actual conversion process.
    /// </summary>
    [DialogAttribute(DialogID.QUICK_BOOKS_IMPORT_WIZARD)]
    public class ConversionWizard : BaseWizardView
    {
        #region Private Members
        // accounting methods
        private const int ACCRUAL = 0;
        /// <summary>
        /// ACCRUAL (0) and CASH (1) are the values SetParamsOnNextButton writes to
        /// Parameters.AccoutingMethod from the AccountingMethod page. SetConvertData reads the same
        /// field back and shows "Accrual" only for 0, so any other stored value appears as "Cash"
        /// on the ReadyToConvert summary.
        /// </summary>
        private const int CASH = 1;

        // costing methods
        private const int AVERAGE_COSTING = 0;
        /// <summary>
        /// Costing codes stored in Parameters.CostingMethod. Both fiscal-year pages write
        /// AVERAGE_COSTING when the user leaves them, so FIFO or LIFO is kept only if the
        /// CostingMethod page is left after them. SetConvertData shows 1 and 2 as the FIFO and LIFO
        /// labels and any other value as "AVERAGE".
        /// </summary>
        private const int FIFO = 1;
        private const int LIFO = 2;

        // accoutingPeriodTypes
        private const int MONTHLY_ACCOUNTING_PERIODS = 0;
        /// <summary>
        /// Values for Parameters.AccountingPeriodType, chosen by the monthly radio button on
        /// AccountingPeriodStructure. SetConvertData shows FirstPeriodEnteredData as the first
        /// period only for NON_MONTHLY (1). For MONTHLY (0) it works the period number out from the
        /// start month and year instead.
        /// </summary>
        private const int NON_MONTHLY_ACCOUNTING_PERIODS = 1;

        /// <summary>
        /// Button captions changed on the last pages. ConversionComplete's Next handler sets
        /// Button3 to FINISH and Button4 to PRINT, so Next on the checklist page prints. Going Back
        /// from ConversionComplete restores Button4 to NEXT.
        /// </summary>
        private const string FINISH = "Finish";
        private const string NEXT = "Next";
        private const string PRINT = "Print";
        private const string SPACE_STR = " ";
        // Wizard index
        public enum PageIds
        {
            /// <summary>
            /// The numeric values must follow the order of wizard1.Pages built in
            /// InitializeComponent. Navigate and GetPageControl cast a PageIds to an int page
            /// index, and the button handler moves with enum arithmetic such as currentPage + 1 or
            /// CurrentPage.Index + 5. Inserting a member here shifts every later index and every
            /// skip distance used below.
            /// </summary>
            Welcome = 0,
            SelectCompany,
            SpecifyQBCompanyData,
            SpecifyPAWFlavor,
            OpenCompanyInQB,
            LoadCompany,
            MissingAccountNos,
            /// <summary>
            /// Going forward, Quote (7) is followed directly by AccountingMethod (9). Proposal (8)
            /// is reached only for flavors in the FIRST_NO_QUOTE_FLAVOR_CODE range. So a conversion
            /// that maps transactions shows exactly one of these two pages, and a lists-only
            /// conversion shows neither.
            /// </summary>
            Quote,
            Proposal,
            AccountingMethod,
            AccountingPeriodStructure,
            FirstPeriodOfFiscalYear,
            StructureOfFiscalYear,
            CostingMethod,
            SalesAndExpenseDefaults,
            /// <summary>
            /// From ReadyToConvert (15), Next goes to ReviewLists (16). When the start-conversion
            /// option is checked it goes straight to ConversionStatus (17) and starts mapping.
            /// </summary>
            ReadyToConvert,
            ReviewLists,
            /// <summary>
            /// Mapping runs while ConversionStatus is shown. HandleConversionComplete moves from it
            /// by +1 to the payroll pages (18 to 21), or by +5 directly to ConversionComplete (22)
            /// when the company has no employees.
            /// </summary>
            ConversionStatus,
            EmployessAndPayroll,
            SetupEmployeesAndPayroll,
            EmployeeSalaryHistory,
            EnterEmployeeSalaryHistory,
            ConversionComplete,
            AfterConversionCheckList
        }

        // ReadyToConvert Confirmation Type
        public enum QBDataSelection
        {
            /// <summary>
            /// Values returned by the data page's DataSelected property. SetParamsOnNextButton
            /// turns All and ListsAndTransactions into MapTransactions = true with all five lists
            /// selected, and ListsOnly into MapTransactions = false with only the checked lists.
            /// Any other value throws inside its try block and is reported there.
            /// </summary>
            All = 0,
            ListsOnly,
            ListsAndTransactions
        }

        // Constants.
        private const int ALL_LISTS_ALL_TRANSACTIONS = 0;
        private const int ALL_LISTS_SOME_TRANSACTIONS = 1;
        private const int LISTS_ONLY = 2;
        /// <summary>
        /// SetParamsOnNextButton copies the transactions-from date into the parameters only when
        /// the date's ToShortDateString text differs from this string.
        /// </summary>
        private const string DEFAULT_DATE = "1/1/0001 12:00:00 AM";
        private const string CUSTOMERS = "Customers";
        private const string VENDORS = "Vendors";
        private const string EMPLOYEES = "Employees";
        private const string SALESREPS = "SalesReps";
        private const string INVENTORY = "Inventory";
        private const string JOBS = "Jobs";
        /// <summary>
        /// Lower bound of the overall progress bar. Its upper bound is the controller's total
        /// record count, set just before MapAllEntities starts on either start path.
        /// </summary>
        private const int MINIMUM_VALUE = 0;

        // Product type codes of the flavors that skip the quote page
        private const int FIRST_NO_QUOTE_FLAVOR_CODE = 3;
        /// <summary>
        /// Inclusive range of product type codes, compared against GetPAWFlavorToCreate. A code c
        /// with 3 &lt;= c &lt;= 13 goes from MissingAccountNos to Proposal instead of Quote. Back
        /// from AccountingMethod applies the same test, returning to Proposal for those codes and
        /// to Quote for all others.
        /// </summary>
        private const int LAST_NO_QUOTE_FLAVOR_CODE = 13;

        // Strings for error handler.
        private const string ERROR_ID_BLANK = "ID cannot be blank";
        /// <summary>
        /// The edit handlers write these texts into grid cells' ErrorText.
        /// missingAccountsNoValidate and reviewListIDValidate then compare them for exact equality
        /// to choose which warning to show. Both sides must therefore keep using these constants,
        /// not copies of the text.
        /// </summary>
        private const string ERROR_ID_DUPLICATE = "The ID cannot have duplicate value";
        private const string ERROR_ID_INVALIDCHARACTERS = "ID cannot contain */?/+ ";

        // Exceptions strings
        private const string QB_VERSION_NOT_SUPPORTED_ERROR = "QBVersionNotSupportedException";
        /// <summary>
        /// ReportError compares the exception's short type Name, not its namespace-qualified name,
        /// against these two strings to choose the wording of its message.
        /// </summary>
        private const string QB_SEVERE_ERROR = "QBSevereError";

        //Used for review lists drop down items
        private const string CUSTOMERS_REVIEW_LIST = "Customers";
        /// <summary>
        /// Internal list keys. They fill Parameters.SelectedLists and key m_allListIDsHash. The
        /// review combo shows InventoryItems as "Inventory Items" and Employees as "Employees/Sales
        /// Rep", so the combo handlers and m_gridReviewLists_CellEndEdit translate those two
        /// display texts back to these keys. The other three lists display their key unchanged.
        /// </summary>
        private const string JOBS_REVIEW_LIST = "Jobs";
        private const string INVENTORY_ITEMS_REVIEW_LIST = "InventoryItems";
        private const string EMPLOYEES_REVIEW_LIST = "Employees";
        private const string VENDORS_REVIEW_LIST = "Vendors";

        //Short Strings in QB
        private const string SHORT_JANUARY_STR = "Jan";
        /// <summary>
        /// getMonthIndex compares the company's FiscalMonth text against these abbreviations with
        /// an exact, case-sensitive string switch and returns a 0-based month. Text that matches
        /// none of them, including an empty string, gives 0.
        /// </summary>
        private const string SHORT_FEBRUARY_STR = "Feb";
        private const string SHORT_MARCH_STR = "Mar";
        private const string SHORT_APRIL_STR = "Apr";
        private const string SHORT_MAY_STR = "May";
        private const string SHORT_JUNE_STR = "Jun";
        private const string SHORT_JULY_STR = "Jul";
        private const string SHORT_AUGUST_STR = "Aug";
        private const string SHORT_SEPTEMBER_STR = "Sep";
        private const string SHORT_OCTOBER_STR = "Oct";
        private const string SHORT_NOVEMBER_STR = "Nov";
        private const string SHORT_DECEMBER_STR = "Dec";

        //Unexpected error message
        private const string UNEXPECTED_ERROR = "An unexpected error occurred while either loading or converting your company data. Try converting this company again or contact Sage Customer Support for assistance at {0}";

        //Sales and Expense Default combo boxes
        private static readonly string NUMBER_SDE_COLUMN_NAME = "Number";
        /// <summary>
        /// Each pair (Number/AccountNumber, Name/Description, Type/AccountType) is passed to
        /// AddColumn for both account drop-downs in BindSalesExpenseDropDowns. The second value of
        /// each pair is the name of the QBAccountInfo property filled there for every account.
        /// </summary>
        private static readonly string DESCRIPTION_SDE_COLUMN_NAME = "Name";
        private static readonly string TYPE_SDE_COLUMN_NAME = "Type";
        private static readonly string NUMBER_SDE_COLUMN_HEADER_NAME = "AccountNumber";
        private static readonly string DESCRIPTION_SDE_COLUMN_HEADER_NAME = "Description";
        private static readonly string TYPE_SDE_COLUMN_HEADER_NAME = "AccountType";
        /// <summary>
        /// Matches an asterisk, question mark or plus sign anywhere in an ID.
        /// ptgvMissingAcctNos_CellEndEdit uses this field; ValidateAReviewListCell builds the same
        /// pattern inline for the review grid.
        /// </summary>
        private static readonly string INVALID_ID_CHARACTER_REGEX = "[\\*\\?\\+]";

        /// <summary>
        /// Static, so every wizard instance in the process shares it. Set to true when
        /// FirstPeriodOfFiscalYear goes straight to SalesAndExpenseDefaults and to false when
        /// StructureOfFiscalYear does. Back from SalesAndExpenseDefaults reads it to return to
        /// whichever fiscal-year page led there.
        /// </summary>
        private static bool s_Check = false;

        private WelcomePageControl m_welcomePageControl;
        /// <summary>
        /// Owns the conversion model and the parameters that every page writes into. Its four
        /// events are subscribed in the constructor and removed in DoCleanUp.
        /// </summary>
        private QuickBooksConversionController m_conversionController;
        private DataTable m_fileInfoTable = new DataTable();
        private AutoResetEvent waitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Kept in a field so the parameterless MethodInvoker callbacks run through Invoke can read
        /// the status text and percentage on the UI thread. Each handler stores its argument before
        /// it invokes.
        /// </summary>
        private DataCachingProgressEventArgs m_dataCachingArgs;
        /// <summary>
        /// Last CachingProgress argument. ReportError reads its Exception to build the error text
        /// and choose the message buttons.
        /// </summary>
        private CachingStatusEventArgs cachArgs;
        /// <summary>
        /// Key of the missing-account ID cell as it was when editing began, captured only if that
        /// cell had no error. CellEndEdit uses it to find the row to move, and resets it to empty
        /// after an edit that changed the value.
        /// </summary>
        private string m_previousListIDKey = string.Empty;
        /// <summary>
        /// Last MappingProgress argument for Started and InProgress reports, read by
        /// SetCurrentProgressBarSize for the phase size and status text.
        /// </summary>
        private ImportProgressEventArgs importArgs;
        /// <summary>
        /// When false, ConversionWizard_FormClosing cancels every close attempt. It is cleared when
        /// the wizard starts connecting to QuickBooks and when it starts mapping, and set back to
        /// true by the loading completion, the error paths and the pages that follow.
        /// </summary>
        private bool m_isFormCloseAllowed = true;

        /// <summary>
        /// Map from account ID to chart-of-accounts row, replaced by BindMissingAccountNumbers. The
        /// missing-account grid edit handlers move a row from its old key to its new one, so
        /// ContainsKey can detect duplicate IDs across the whole chart.
        /// </summary>
        private SortedList m_missingAccountHash = new SortedList();
        /// <summary>
        /// Map from list key (Customers, Jobs, InventoryItems, Employees, Vendors) to a SortedList
        /// of ID to row, rebuilt by AllReviewListHash. m_gridReviewLists_CellEndEdit renames keys
        /// inside these inner lists when an ID is edited.
        /// </summary>
        private SortedList m_allListIDsHash = new SortedList();
        /// <summary>
        /// The row taken out of m_missingAccountHash under its old key while an edit is pending. It
        /// is added back under the new key once the new ID passes the duplicate and character
        /// checks.
        /// </summary>
        private DataRow m_previousListIDValue;
        /// <summary>
        /// Index of the list last shown on the review page, -1 until the first list is shown. The
        /// combo handler checks that list's grid for ID errors before it lets the selection change.
        /// </summary>
        private int m_prevReviewComboIdx = -1;
        /// <summary>
        /// When true, FormClosing skips every confirmation and only runs DoCleanUp. The error paths
        /// set it together with m_isFormCloseAllowed before calling Close.
        /// </summary>
        private bool m_closeFormSilently = false;
        /// <summary>
        /// The page the closing logic treats as current. It is set at the end of every button click
        /// and by HandleConversionComplete and FormClosing. FormClosing, OnClosed and the account
        /// drop-down handlers read it.
        /// </summary>
        private PageIds m_currentIndex;
        /// <summary>
        /// WM_CLOSE is passed as the item identifier, and MF_GRAYED or MF_ENABLED as the flag, to
        /// EnableMenuItem in EnableCloseBox.
        /// </summary>
        private const int WM_CLOSE = 0xF060;
        private const int MF_GRAYED = 0x00000001;
        private const int MF_ENABLED = 0x00000000;
        /// <summary>
        /// Set to true when the user leaves SelectCompany. While it is false, SpecifyPAWFlavor's
        /// Next handler skips the OpenCompanyInQB page and starts the connection at once.
        /// </summary>
        private bool m_showQBOpenScreen = false;

        /// <summary>
        /// Full path of the chosen company file, built when leaving SelectCompany. For example,
        /// folder C:\Data and file Company.QBW give C:\Data\Company.QBW on Windows.
        /// OpenCompanyPageControl monitors this path until the file is opened.
        /// </summary>
        private string m_currentDatabase;
        /// <summary>
        /// Generated once per wizard. It is passed to CreateZenvatoCompany when mapping starts and
        /// written as upper-case text to the config file when the conversion completes, so both
        /// calls refer to the same company.
        /// </summary>
        private Guid m_CompanyGuid;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One field per wizard page. InitializeComponent adds them to wizard1.Pages in PageIds
        /// order; the page at index 20 (EmployeeSalaryHistory) is held only in a local variable
        /// there.
        /// </summary>
        private Sage.Zenvato.UI.Controls.WizardPage m_welcomePage;
        private Sage.Zenvato.UI.Controls.WizardPage m_selectCompany;
        private Sage.Zenvato.UI.Controls.WizardPage m_specifyQBCompanyData;
        private Sage.Zenvato.UI.Controls.WizardPage m_openCompany;
        private Sage.Zenvato.UI.Controls.WizardPage m_specifyPAWFlavor;
        private Sage.Zenvato.UI.Controls.WizardPage m_loadQBCompany;
        private Sage.Zenvato.UI.Controls.WizardPage m_missingAccountNumbers;
        private Sage.Zenvato.UI.Controls.WizardPage m_specifyQuoteGood;
        private Sage.Zenvato.UI.Controls.WizardPage m_specifyProposalComplete;
        private Sage.Zenvato.UI.Controls.WizardPage m_accountingMethod;
        private Sage.Zenvato.UI.Controls.WizardPage m_accountingPeriodStructure;
        private Sage.Zenvato.UI.Controls.WizardPage m_firstPeiodOfFiscalYear;
        private Sage.Zenvato.UI.Controls.WizardPage m_structureOfFiscalYear;
        private Sage.Zenvato.UI.Controls.WizardPage m_costingMethod;
        private Sage.Zenvato.UI.Controls.WizardPage m_salesAndExpenseDefaults;
        private Sage.Zenvato.UI.Controls.WizardPage m_readyToConvert;
        private Sage.Zenvato.UI.Controls.WizardPage m_reviewLists;
        private Sage.Zenvato.UI.Controls.WizardPage m_conversionInProgress;
        /// <summary>
        /// By position in wizard1.Pages, m_setUpEmployeesAndPayroll1 is page 18
        /// (EmployessAndPayroll), m_setUpEmployeesAndPayroll2 is page 19
        /// (SetupEmployeesAndPayroll), and m_employeeSalaryHistory2 is page 21
        /// (EnterEmployeeSalaryHistory).
        /// </summary>
        private Sage.Zenvato.UI.Controls.WizardPage m_setUpEmployeesAndPayroll1;
        private Sage.Zenvato.UI.Controls.WizardPage m_setUpEmployeesAndPayroll2;
        private Sage.Zenvato.UI.Controls.WizardPage m_employeeSalaryHistory2;
        private Sage.Zenvato.UI.Controls.WizardPage m_conversionComplete;
        private Sage.Zenvato.UI.Controls.WizardPage m_afterConversionCheckList;

        /// <summary>
        /// Win32 call that EnableCloseBox uses to grey out or re-enable the Close item of the
        /// window's system menu.
        /// </summary>
        [DllImport("user32.dll")]
        protected static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        /// <summary>
        /// With bRevert false, this returns the handle of the window's own system menu, which
        /// EnableMenuItem then changes.
        /// </summary>
        [DllImport("user32.dll")]
        protected static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        #endregion Private Members

        #region Construction
        /// <summary>
        /// Constructor - Initializes wizard pages.
        /// </summary>
        public ConversionWizard()
        {
            // Must run first. GetPageControl indexes wizard1.Pages, which exists only after the
            // designer code has created and added the pages.
            InitializeComponent();

            // GetPageControl creates the welcome control on first access and adds it to the
            // welcome page. The support number shown there ends with a full stop.
            m_welcomePageControl = GetPageControl(PageIds.Welcome) as WelcomePageControl;
            m_welcomePageControl.CustomerSupportNumber = GeneralInterop.GetContactInfoString(ContactInfoKey.CustomerSupportPhone) + ".";
            // Button3 starts disabled. It is later captioned FINISH on the conversion-complete
            // page.
            wizard1.Button3.Enabled = false;

            // The controller is created before its events are hooked. Each handler checks
            // InvokeRequired or calls Invoke, so work for an event raised on another thread runs
            // on the UI thread.
            m_conversionController = new QuickBooksConversionController();

            m_conversionController.CachingProgress += new CachingStatusHandler(m_conversionController_CachingProgress);
            m_conversionController.MappingProgress += new ImportProgressHandler(m_conversionController_MappingProgress);
            m_conversionController.PostJournals += new PostJournalHandler(m_conversionController_PostJournals);
            m_conversionController.LoadingProgress += new CachingProgressHandler(m_conversionController_LoadingProgress);

            // Both counters on the shared UnnamedEntityFactory instance are reset, so each wizard
            // run starts numbering from the factory's initial values.
            UnnamedEntityFactory.Instance.ResetUnnamedCounter();
            UnnamedEntityFactory.Instance.ResetQBConvCounter();

            //Initializing variable m_CompanyGuid
            m_CompanyGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Overloaded Contructor - Shows the wizard with the specified QB Company File Name
        /// </summary>
        public ConversionWizard(string qbCompanyFileName)
            : this()
        {
            (GetPageControl(PageIds.SelectCompany) as SelectCompanyPageControl).QBCompanyFileName = qbCompanyFileName;           
            // Opens directly on SelectCompany with the file preset. The simulated Next click from
            // page index 0 then runs the Welcome case of the button handler, which navigates to
            // SelectCompany, skips StartSearch because QBCompanyFileName is not empty, and enables
            // Next if the company folder is known.
            this.wizard1.CurrentPage = m_selectCompany; //Setting the current page
            this.Navigate(PageIds.SelectCompany);
            WizardButtonEventArgs e = new WizardButtonEventArgs(WizardButton.Next, 0, this.m_welcomePage);
            this.wizard1_OnWizardButtonClick(this, e);
        }
        #endregion Construction

        #region Public Members
        /// <summary>
        /// Used by receiver to get the short name of the QuickBooks
        /// Company file.
        /// </summary>
        public string CompanyShortName
        {
            get
            {
                return m_conversionController.CompanyShortName;
            }
        }
        /// <summary>
        /// Used by receiver to get the long name of the QuickBooks
        /// Company file.
        /// </summary>
        public string CompanyLongName
        {
            get
            {
                return m_conversionController.CompanyLongName;
            }
        }
        /// <summary>
        /// Used by receiver to to indicate whether a customer wants to convert lists only
        /// </summary>
        public bool ShowConversionOfListsDataOnly
        {
            get
            {
                // True when the select-company control is absent or its Version is one of "1999"
                // to "2005"; every other version string gives false. GetPageControl and
                // SetParamsOnNextButton use it to decide whether the data page is a
                // SpecifyQBListDataPageControl (true) or a SpecifyQBCompanyDataPageControl
                // (false), so both must see the same version.
                bool versionSupportsListOnlyConversion = true;
                SelectCompanyPageControl selectCompanyPageControl = GetPageControl(PageIds.SelectCompany) as SelectCompanyPageControl;
                if (selectCompanyPageControl != null)
                {
                    switch (selectCompanyPageControl.Version)
                    {
                        case "1999":
                        case "2000":
                        case "2001":
                        case "2002":
                        case "2003":
                        case "2004":
                        case "2005":
                            versionSupportsListOnlyConversion = true;
                            break;
                        default:
                            versionSupportsListOnlyConversion = false;
                            break;
                    }
                }

                return versionSupportsListOnlyConversion;
            }
        }
        #endregion Public Members
        #region Event handling
        /// <summary>
        /// Notification of quickbooks caching progress
        /// </summary>
        private void m_conversionController_CachingProgress(object sender, CachingStatusEventArgs e)
        {
            // Stored so ReportError, which Invoke calls with no arguments, can read the exception.
            cachArgs = e;
            // CompleteLoadData starts the entity load through CacheAllEntities. Error and Aborted
            // go to ReportError. Every other status is ignored here.
            switch (e.Status)
            {
                case CachingStatus.CompleteLoadData:
                    // Invoke blocks the raising thread until the UI-thread method returns, so the
                    // controller does not continue until the page has been updated.
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(CacheAllEntities));
                    }
                    else
                    {
                        this.CacheAllEntities();
                    }
                    break;
                case CachingStatus.Error:
                case CachingStatus.Aborted:
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(ReportError));
                    }
                    else
                    {
                        ReportError();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Notification of quickbooks file loading progress.
        /// </summary>
        private void m_conversionController_LoadingProgress(object sender, DataCachingProgressEventArgs e)
        {
            // Stored before marshalling so the parameterless update methods can read the status
            // text and percentage.
            m_dataCachingArgs = e;
            switch (e.Status)
            {
                // StartLoadData only refreshes the status label. CompleteLoadData may also move
                // the wizard on to the missing-account page.
                case CachingStatus.StartLoadData:
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(UpdateStartedProgressStatusText));
                    }
                    else
                    {
                        this.UpdateStartedProgressStatusText();
                    }
                    break;
                case CachingStatus.CompleteLoadData:
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(UpdateCompletedProgressStatusText));
                    }
                    else
                    {
                        this.UpdateCompletedProgressStatusText();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Update the data loading status text
        /// </summary>
        private void UpdateStartedProgressStatusText()
        {
            try
            {
                LoadQBCompanyPageControl loadQBCompanyPageControl = GetPageControl(PageIds.LoadCompany) as LoadQBCompanyPageControl;
                if (loadQBCompanyPageControl != null)
                {
                    // Shows the controller's text for the load that has just started on the
                    // LoadCompany page.
                    loadQBCompanyPageControl.DBLoadStatusLabel.Text = m_dataCachingArgs.StatusText;
                }
            }
            catch (Exception)
            {
                //this is called with a delegate, trying to update form controls,
                //which may have been closed by user as we "tear down" intrnal processes
                //when user has cancelled 
            }
        }

        /// <summary>
        /// Update the data loading status text.
        /// Get the first account with no Number.
        /// </summary>
        private void UpdateCompletedProgressStatusText()
        {
            try
            {
                // Only a completion report at 100 percent switches pages. A completion report with
                // any other percentage leaves the wizard on the loading page.
                if (m_dataCachingArgs.PercentComplete == 100)
                {
                    LoadQBCompanyPageControl loadQBCompanyPageControl = GetPageControl(PageIds.LoadCompany) as LoadQBCompanyPageControl;
                    if (loadQBCompanyPageControl != null)
                    {
                        loadQBCompanyPageControl.DBLoadStatusLabel.Text = m_dataCachingArgs.StatusText;
                    }
                    // Closing is allowed again because loading is over. It was blocked when the
                    // OpenCompanyInQB case started the connection.
                    m_isFormCloseAllowed = true;
                    MissingAccountNumbersPageControl missingAccountNumbersPageControl = GetPageControl(PageIds.MissingAccountNos) as MissingAccountNumbersPageControl;
                    if (missingAccountNumbersPageControl != null)
                    {
                        // Navigates first, then fills the grid from the newly loaded chart of
                        // accounts, then enables the three buttons so the user can edit IDs and
                        // continue.
                        Navigate(PageIds.MissingAccountNos);

                        //MissingAccountNumbersPageControl.
                        BindMissingAccountNumbers(PageIds.MissingAccountNos);

                        // this is for enabling edit mode on account id columns
                        EnableButtons(new Button[] { wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                        // The two grid handlers are added here and removed when going Back from
                        // MissingAccountNos, so each visit keeps one subscription of each.
                        RalnefenGrid missingAccountNumbersGrid = missingAccountNumbersPageControl.MissingAccountNumbersGrid;
                        if (missingAccountNumbersGrid != null)
                        {
                            missingAccountNumbersGrid.CellBeginEdit += new DataGridViewCellCancelEventHandler(ptgvMissingAcctNos_CellBeginEdit);
                            missingAccountNumbersGrid.CellEndEdit += new DataGridViewCellEventHandler(ptgvMissingAcctNos_CellEndEdit);
                            // Column 3 holds the editable account ID key;
                            // BindMissingAccountNumbers makes columns 0 to 2 read-only and sorts
                            // by account number. Selecting the first row's ID cell and calling
                            // BeginEdit puts the cursor in that cell.
                            missingAccountNumbersGrid.Rows[0].Cells[3].Selected = true;
                            missingAccountNumbersGrid.BeginEdit(true);
                        }
                    }
                }
            }
            catch (MissingRequiredAccountTypeException ex)
            {
                long errorID;
                // Maps a required account type that the company lacks to a message id for Expense,
                // Income or Bank. Any other type returns without a message and leaves the wizard
                // open. After the message the wizard closes silently.
                switch (ex.AccountType)
                {
                    case AccountType.Expense:
                        errorID = 17108;
                        break;
                    case AccountType.Income:
                        errorID = 17109;
                        break;
                    case AccountType.Bank:
                        errorID = 1854;
                        break;
                    default:
                        return;
                }

                ZenvatoMessageBox.Show(this, errorID, MessageBoxIcon.Warning, MessageBoxExButtons.OK | MessageBoxExButtons.Help);
                m_isFormCloseAllowed = true;
                // Silent close: FormClosing skips the cancel confirmation and goes straight to
                // DoCleanUp, which closes the QuickBooks company and detaches handlers.
                m_closeFormSilently = true;
                this.Close();

            }
            catch (NullReferenceException)
            {
                //this is called with a delegate, trying to update form controls,
                //which may have been closed by user as we "tear down" intrnal processes
                //when user has cancelled 
            }                
        }


        /// <summary>
        /// Mapping progress. Started resets the phase bar, each InProgress report advances both
        /// bars by one, and ConversionComplete moves past the status page. The first two use Invoke
        /// without checking InvokeRequired; the completion path checks it.
        /// </summary>
        private void m_conversionController_MappingProgress(object sender, ImportProgressEventArgs e)
        {
            switch (e.Status)
            {
                case ImportStatus.Started:
                    // Stored before invoking so SetCurrentProgressBarSize can read PercentComplete
                    // and StatusText.
                    importArgs = e;
                    this.Invoke(new MethodInvoker(SetCurrentProgressBarSize));
                    break;
                case ImportStatus.InProgress:
                    importArgs = e;
                    this.Invoke(new MethodInvoker(UpdateBothProgressStatus));
                    break;
                case ImportStatus.ConversionComplete:
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(HandleConversionComplete));
                    }
                    else
                    {
                        HandleConversionComplete();
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves to the page that follows the conversion and records the converted company.
        /// </summary>
        private void HandleConversionComplete()
        {
            PageIds nextPage;
            // Index arithmetic from the page shown during mapping. From ConversionStatus (17), +5
            // gives ConversionComplete (22) and skips the four payroll pages. When the company has
            // employees, +1 gives EmployessAndPayroll (18).
            if (!CompanyHasEmployees())
            {
                // without employees the payroll pages are skipped
                nextPage = (PageIds)(wizard1.CurrentPage.Index + 5);
                // m_currentIndex is set here because this move does not go through the button
                // handler, which normally records it. FormClosing and OnClosed rely on it.
                m_currentIndex = nextPage;
                GetPageControl(nextPage);
                Navigate(nextPage);
                m_isFormCloseAllowed = true;
                // Without employees, the Close item is greyed on ConversionComplete. Whether a
                // close proceeds is still decided by FormClosing, which on that page shows the
                // payroll reminder and cleans up.
                EnableCloseBox(this, false);
                DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3 });
                EnableButtons(new Button[] { wizard1.Button4 });
            }
            else
            {
                // With employees, Back and Next are enabled so the user can start the payroll
                // pages, and Button3 stays disabled.
                nextPage = (PageIds)(wizard1.CurrentPage.Index + 1);
                m_currentIndex = nextPage;
                GetPageControl(nextPage);
                Navigate(nextPage);
                m_isFormCloseAllowed = true;
                DisableButtons(new Button[] { wizard1.Button3 });
                EnableButtons(new Button[] { wizard1.Button2, wizard1.Button4 });
            }

            // Records the new company's GUID as upper-case text together with the QuickBooks
            // version from the SelectCompany page. This runs on both branches, after the page
            // move.
            ConfigFile configFile = new ConfigFile();
            SelectCompanyPageControl selectCompanyPageControl = (SelectCompanyPageControl)GetPageControl(PageIds.SelectCompany);
            configFile.SetPEPConvertedFromQuickbooks(m_CompanyGuid.ToString().ToUpper(), selectCompanyPageControl.Version);
        }

        /// <summary>
        /// Resets the phase progress bar for a new conversion phase.
        /// </summary>
        private void SetCurrentProgressBarSize()
        {
            // Starts a new mapping phase. The bar's Maximum is set to PercentComplete from the
            // Started report and each later InProgress report adds 1, so the value works as a step
            // count for the phase. For example, a Started report of 40 is filled after 40
            // InProgress reports.
            ConversionStatusPageControl conversionStatusPageControl = GetPageControl(PageIds.ConversionStatus) as ConversionStatusPageControl;
            if (conversionStatusPageControl != null)
            {
                conversionStatusPageControl.StatusProgressBar.Minimum = 0;
                conversionStatusPageControl.StatusProgressBar.Value = 0;
                conversionStatusPageControl.StatusProgressBar.Maximum = importArgs.PercentComplete;
                conversionStatusPageControl.PhaseStatusLabel.Text = importArgs.StatusText;
            }
        }

        /// <summary>
        /// Advances the phase and overall progress bars.
        /// </summary>
        private void UpdateBothProgressStatus()
        {
            try
            {
                ConversionStatusPageControl conversionStatusPageControl = GetPageControl(PageIds.ConversionStatus) as ConversionStatusPageControl;
                if (conversionStatusPageControl != null)
                {
                    // ProgressBar.Value throws ArgumentOutOfRangeException when raised past
                    // Maximum. The catch below logs that error, so it does not propagate back
                    // through Invoke to the thread that raised the event.
                    conversionStatusPageControl.StatusProgressBar.Value += 1;
                    conversionStatusPageControl.OverallStatusProgressBar.Value += 1;
                }
            }
            catch (Exception ex)
            {
                QuickBooksConversionLogFile.Instance.ExceptionFormat(LogFile.LogCategory.Conversion, "Error in UpdateBothProgressStatus(): " + ex);
            }
        }

        /// <summary>
        /// Sets the range of the overall progress bar.
        /// </summary>
        private void SetOverallProgressBarSize(int minimum, int maximum)
        {
            // Called with 0 and the controller's total record count before each MapAllEntities
            // call. The overall bar then fills as InProgress reports add 1 each, up to that total.
            ConversionStatusPageControl conversionStatusPageControl = GetPageControl(PageIds.ConversionStatus) as ConversionStatusPageControl;
            if (conversionStatusPageControl != null)
            {
                conversionStatusPageControl.OverallStatusProgressBar.Minimum = minimum;
                conversionStatusPageControl.OverallStatusProgressBar.Maximum = maximum;
            }
        }

        /// <summary>
        /// Shows a loading error and either retries the connection or closes the wizard.
        /// </summary>
        private void ReportError()
        {
            // Builds the text from the exception held in cachArgs, then picks the message id and
            // buttons. The default is id 23 with Retry and Cancel; a QBDatabaseConnectionException
            // or QBSecurityException adds Help and switches to its own id.
            string errorMessage = string.Empty;
            int errorID = 23;
            string supportPhone = GeneralInterop.GetContactInfoString(ContactInfoKey.TollFreeSupportPhone);
            MessageBoxExButtons buttons = MessageBoxExButtons.RetryCancel;

            // The exception's type Name decides the wording. Unsupported-version and severe errors
            // include the toll-free support phone; every other exception just adds the cancel hint
            // to its own message.
            switch (cachArgs.Exception.GetType().Name)
            {
                case QB_VERSION_NOT_SUPPORTED_ERROR:
                    errorMessage = string.Format("{0} For assistance in converting this company, call {1}. Selecting Cancel will close the wizard.", cachArgs.Exception.Message, supportPhone);
                    break;
                case QB_SEVERE_ERROR:
                    errorMessage = string.Format("{0} Toll free number: {1}. Selecting Cancel will close the wizard.", cachArgs.Exception.Message, supportPhone);
                    break;
                default:
                    errorMessage = string.Format("{0} Selecting Cancel will close the wizard.", cachArgs.Exception.Message);
                    break;
            }

            if (cachArgs != null)
            {
                if (cachArgs.Exception is QBDatabaseConnectionException)
                {
                    buttons |= MessageBoxExButtons.Help;
                    errorID = 16277;
                }
                else if (cachArgs.Exception is QBSecurityException)
                {
                    buttons |= MessageBoxExButtons.Help;
                    errorID = 25720;
                }
            }

            // Retry starts a new asynchronous connection and leaves the wizard open. Its result
            // arrives again through m_conversionController_CachingProgress, so a retry that fails
            // shows this dialog again.
            if (ZenvatoMessageBox.Show(this, errorID, errorMessage, MessageBoxIcon.Information, buttons, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
            {
                m_conversionController.ConnectToCompanyAsync();
                return;
            }

            // Any answer other than Retry closes the wizard silently, and FormClosing then runs
            // only DoCleanUp.
            m_isFormCloseAllowed = true;
            m_closeFormSilently = true;
            this.Close();
        }

        /// <summary>
        /// Loop through all the mapped joubnal entries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_conversionController_PostJournals(object sender, PostJournalsArgs e)
        {
            // Only MappingStatus.Complete triggers posting. PostJournals is marshalled to the UI
            // thread like the other handlers and passes the form's Handle to
            // GeneralInterop.PostAllJournals.
            switch (e.Status)
            {
                case MappingStatus.Complete:
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(PostJournals));
                    }
                    else
                    {
                        PostJournals();
                    }
                    break;
            }
        }
        /// <summary>
        /// On review lists combobox's Selected index changed event, it shows the content of the right list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ConversionWizard_SelectedIndexChangedFromReviewList(object sender, EventArgs args)
        {
            //first do the validation
            BasePageControl page = GetPageControl(PageIds.ReviewLists);

            // Finds the grid on the review page by control name. It is used only to clear the cell
            // selection after a successful switch.
            RalnefenGrid grid = null;
            if (page != null)
            {
                grid = page.Controls["m_gridReviewLists"] as RalnefenGrid;
            }

            // reviewListIDValidate returns true when the list shown before the change
            // (m_prevReviewComboIdx) still has an ID error. It has already shown a message naming
            // that list, and the selection is put back below.
            if (reviewListIDValidate(PageIds.ReviewLists, m_prevReviewComboIdx))
            {
                ZenvatoComboBoxEx comboBox = (ZenvatoComboBoxEx)sender;
                // The handler is detached while the old index is restored. Otherwise setting
                // SelectedIndex would raise this event again and repeat the validation and the
                // revert.
                comboBox.SelectedIndexChanged -= this.ConversionWizard_SelectedIndexChangedFromReviewList;
                comboBox.SelectedIndex = m_prevReviewComboIdx;
                comboBox.SelectedIndexChanged += this.ConversionWizard_SelectedIndexChangedFromReviewList;
            }
            else
            {
                // No errors: the new list is loaded, which selects its first ID cell and starts
                // editing, and then that cell's selection is cleared.
                ConversionWizard_SelectedIndexChanged(sender, args);
                if (grid != null && grid.CurrentCell != null)
                {
                    grid.CurrentCell.Selected = false;
                }
            }
        }
        /// <summary>
        /// On review lists combobox's Selected index changed event, it shows the content of the right list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ConversionWizard_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Fills the review grid for the combo's selected list. When ReviewLists opens it is
            // called directly with the combo as sender; afterwards it runs through
            // ConversionWizard_SelectedIndexChangedFromReviewList.
            ZenvatoComboBoxEx combo = sender as ZenvatoComboBoxEx;

            if (combo != null)
            {
                SortedList hashList = null;
                //show the selected list in the grid
                switch (combo.SelectedItem.ToString())
                {
                    // The two display texts that differ from their keys are translated. The grid
                    // rows come from the controller's GenerateListIDs for that key, so hashList
                    // holds ID to row for the chosen list.
                    case "Inventory Items":
                        hashList = (SortedList)m_allListIDsHash["InventoryItems"];
                        hashList = m_conversionController.GenerateListIDs("InventoryItems");
                        break;
                    case "Employees/Sales Rep":
                        hashList = (SortedList)m_allListIDsHash["Employees"];
                        hashList = m_conversionController.GenerateListIDs("Employees");
                        break;
                    default:
                        hashList = (SortedList)m_allListIDsHash[combo.Text];
                        hashList = m_conversionController.GenerateListIDs(combo.SelectedItem.ToString());
                        break;
                }

                //record index
                m_prevReviewComboIdx = combo.SelectedIndex;

                //customer page grid view
                ReviewListsPageControl reviewListPageControl = GetPageControl(PageIds.ReviewLists) as ReviewListsPageControl;
                if (reviewListPageControl != null)
                {
                    // Rows are cleared and the first header reset because one grid is reused for
                    // every list. Column 1's header, and for inventory column 0's as well, is set
                    // per list below.
                    reviewListPageControl.ReviewListGrid.Rows.Clear();

                    //Sets the header according to the selected combo list
                    (reviewListPageControl.ReviewListGrid).Columns[0].HeaderText = "Name";
    
                    // Each row is [display name, editable ID, original ID]. Column 2 keeps the key
                    // the row is stored under, which m_gridReviewLists_CellEndEdit uses to find
                    // and rename the entry after column 1 is edited.
                    foreach (string key in hashList.Keys)
                    {
                        // Rows whose value is not of the row type for the selected list are
                        // skipped, because the as-casts give null.
                        switch (combo.SelectedItem.ToString())
                        {
                            case "Customers":
                                CustomerJobDataSet.CustomerJobRow customerJobRow = hashList[key] as CustomerJobDataSet.CustomerJobRow;

                                if (customerJobRow != null)
                                {
                                    reviewListPageControl.ReviewListGrid.Rows.Add(
                                                     new object[]
                                                       {
                                                            customerJobRow.Name,
                                                            key,
                                                            key
                                                       });

                                    //Sets the header according to the selected combo list
                                    (reviewListPageControl.ReviewListGrid).Columns[1].HeaderText = "Customer ID";
                                }
                                break;
                            case "Jobs":
                                CustomerJobDataSet.CustomerJobRow jobCustomerJobRow = hashList[key] as CustomerJobDataSet.CustomerJobRow;

                                if (jobCustomerJobRow != null)
                                {
                                    reviewListPageControl.ReviewListGrid.Rows.Add(
                                                     new object[]
                                                       {
                                                            jobCustomerJobRow.Name,
                                                            key,
                                                            key
                                                       });

                                    //Sets the header according to the selected combo list
                                    (reviewListPageControl.ReviewListGrid).Columns[1].HeaderText = "Job ID";
                                }
                                break;
                            case "Inventory Items":
                                InventoryItemDataSet.InventoryItemRow inventoryItemRow = hashList[key] as InventoryItemDataSet.InventoryItemRow;

                                if (inventoryItemRow != null)
                                {
                                    reviewListPageControl.ReviewListGrid.Rows.Add(
                                                     new object[]
                                                       {
                                                            inventoryItemRow.Name,
                                                            key,
                                                            key
                                                       });

                                    //Sets the header according to the selected combo list
                                    (reviewListPageControl.ReviewListGrid).Columns[0].HeaderText = "Item Name/Number";
                                    (reviewListPageControl.ReviewListGrid).Columns[1].HeaderText = "Inventory Item ID";
                                }
                                break;
                            case "Employees/Sales Rep":
                                EmployeeDataSet.EmployeeRow employeeRow = hashList[key] as EmployeeDataSet.EmployeeRow;
                
                                if (employeeRow != null)
                                {
                                    // The middle name is included only when it is not empty,
                                    // giving "First Middle Last" or "First Last" without a double
                                    // space.
                                    if (employeeRow.MiddleName != string.Empty)
                                    {
                                        reviewListPageControl.ReviewListGrid.Rows.Add(
                                                        new object[]
                                                            {
                                                                employeeRow.FirstName + " " + employeeRow.MiddleName + " " + employeeRow.LastName,
                                                                key,
                                                                key
                                                            });
                                    }
                                    else
                                    {
                                        reviewListPageControl.ReviewListGrid.Rows.Add(
                                                        new object[]
                                                            {
                                                                employeeRow.FirstName + " " + employeeRow.LastName,
                                                                key,
                                                                key
                                                            });
                                    }

                                    //Sets the header according to the selected combo list
                                    (reviewListPageControl.ReviewListGrid).Columns[1].HeaderText = "Employee/Sales Rep ID";
                                }
                                break;
                            case "Vendors":
                                VendorDataSet.VendorRow vendorRow = hashList[key] as VendorDataSet.VendorRow;

                                if (vendorRow != null)
                                {
                                    reviewListPageControl.ReviewListGrid.Rows.Add(
                                                     new object[]
                                                       {
                                                            vendorRow.Name,
                                                            key,
                                                            key
                                                       });

                                    //Sets the header according to the selected combo list
                                    (reviewListPageControl.ReviewListGrid).Columns[1].HeaderText = "Vendor ID";
                                }
                                break;
                            
                            default:
                                break;
                        }
                    }

                    // Sort by name
                    reviewListPageControl.ReviewListGrid.Sort(reviewListPageControl.ReviewListGrid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                    
                    // disable editing on name
                    reviewListPageControl.ReviewListGrid.Columns[0].ReadOnly = true;
                    // Only the ID column is editable; display names stay read-only.
                    reviewListPageControl.ReviewListGrid.Columns[1].ReadOnly = false;

                    //To Begin edit by defauly on first row and id column
                    if (reviewListPageControl.ReviewListGrid.Rows.Count > 0)
                    {
                        // With at least one row, the first row's ID cell is selected and put into
                        // edit mode. Sorting by name has already made that row the alphabetically
                        // first entry.
                        reviewListPageControl.ReviewListGrid.Rows[0].Cells[1].Selected = true;
                        reviewListPageControl.ReviewListGrid.BeginEdit(true);
                    }
                }
            }
        }

        /// <summary>
        /// Wizard actions such as page forward, back, finish.
        /// </summary>
        private void wizard1_OnWizardButtonClick(object sender, WizardButtonEventArgs e)
        {
            // Central navigation handler. Each button case decides the target page, checks and
            // copies input before leaving, calls Navigate itself, and sets which of the four
            // wizard buttons are enabled on the new page. After the switch, nextPage is stored in
            // m_currentIndex whether or not a move happened.
            string errorMessage;
            SelectCompanyPageControl selectCompanyPageControl = (SelectCompanyPageControl)GetPageControl(PageIds.SelectCompany);
            // Marks the click as handled by manual navigation. Every case below moves explicitly
            // through Navigate.
            e.NavigateManually = true;
            try
            {
                PageIds currentPage = (PageIds)e.CurrentIndex;
                PageIds nextPage = currentPage;
                BasePageControl currentPageControl = GetPageControl(currentPage);
                BasePageControl nextPageControl;
                // Both kinds of event-dispatcher notification are switched off on every click.
                // Within this class only DoCleanUp switches them back on.
                EventDispatcher.Instance.LegacyNotificationsEnabled = false;
                EventDispatcher.Instance.ManagedNotificationsEnabled = false;
                switch (e.Button)
                {
                    #region Finish
                    // The Ok button closes the form with DialogResult.OK only on the last page. On
                    // any other page it does nothing.
                    case WizardButton.Ok:
                        // In the after conversion check list page the finish button closes the wizard.
                        if (currentPage == PageIds.AfterConversionCheckList)
                        {
                            // Close raises FormClosing, which for AfterConversionCheckList sets OK
                            // again and runs DoCleanUp without asking.
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        break;
                    #endregion Finish
                    #region Next
                    case WizardButton.Next:
                        // clicking the next button advances the wizard to the next page.
                        // Each case in this switch statement is a wizard step where the we collect and validate user input.
                        int accountingPeriodLastDay = 0;
                        int monthIndex = 0;

                        // On the last page (23), nextPage stays at 23 because there is no page 24.
                        // Elsewhere it defaults to the following page, and cases add more to skip
                        // pages.
                        if (currentPage != PageIds.AfterConversionCheckList)
                        {
                            nextPage = currentPage + 1;
                        }

                        switch (currentPage)
                        {
                            #region Welcome
                            // Welcome page
                            case PageIds.Welcome:
                                // Getting an instance of the page that you will soon be Navigating to
                                GetPageControl(nextPage);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                //At this point QuickBooks is closed, and we need to activate
                                //the Select Company Page Observer                            
                                this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3 });
                                // Searches for company files only when none was preset, for
                                // example by the constructor that takes a file name.
                                if (selectCompanyPageControl.QBCompanyFileName == String.Empty)
                                {
                                    selectCompanyPageControl.StartSearch();
                                }
                                // Next is enabled only when the selected company's folder is
                                // already known; otherwise the CompanySelected event enables it
                                // once a file is chosen.
                                if (!selectCompanyPageControl.CompanyFolder.Equals(String.Empty))
                                {
                                    EnableButtons(new Button[] { wizard1.Button4 });
                                }
                                else
                                {
                                    DisableButtons(new Button[] { wizard1.Button4 });
                                }
                                break;
                            #endregion Welcome
                            #region SelectCompany
                            // SelectCompany page
                            case PageIds.SelectCompany:
                                // Leaving SelectCompany: the file search stops,
                                // Prompt_IsQBCoAvailable waits until the file is no longer
                                // reported as in use, and then the version string decides whether
                                // the conversion may continue.
                                m_isFormCloseAllowed = true;
                                // Getting an instance of the page that you will soon be Navigating to
                                nextPageControl = GetPageControl(nextPage);
                                
                                //Stopping the QB Company File Observer once the wizard moves 
                                //away from the SelectCompanyPage
                                selectCompanyPageControl.StopSearch();

                                #region Validate the QB Company File

                                /* The following validation is done so that the wizard can check on two things: 
                                 * 1. The file that is selected exists
                                 * 2. QB Company file is not in use.
                                 */

                                bool isPageChangeAllowed = false;
                                // From now on, SpecifyPAWFlavor's Next handler shows the
                                // OpenCompanyInQB page instead of skipping it.
                                m_showQBOpenScreen = true;
                                isPageChangeAllowed = Prompt_IsQBCoAvailable(selectCompanyPageControl);

                                if (isPageChangeAllowed)
                                {
                                    /* Show a specific warning for each QuickBooks version that is not
                                     * fully supported by the conversion. Versions that are too old are rejected.
                                     */
                                    switch (selectCompanyPageControl.Version)
                                    {
                                        // Version rules. 2006 to 2010 need the user to accept the
                                        // not-fully-supported warning. "Unavailable" is refused.
                                        // 2011 to 2013 and "NORECOG" pass without a prompt. Every
                                        // other string, including "1999" to "2005", is refused as
                                        // too old.
                                        case "2006":
                                        case "2007":
                                        case "2008":
                                        case "2009":
                                        case "2010":
                                            isPageChangeAllowed = ShowVersionNotFullySupportedWarning();
                                            break;
                                        case "Unavailable":
                                            ZenvatoMessageBox.Show(this, 16272, "The company you selected is not a recognized version of QuickBooks. Please either select another company or correct this in QuickBooks and try again.", MessageBoxIcon.Information, MessageBoxExButtons.OK | MessageBoxExButtons.Help);
                                            isPageChangeAllowed = false;
                                            break;
                                        case "2011":
                                        case "2012":
                                        case "2013":
                                        case "NORECOG":
                                            break;
                                        default: // This is the case in where the version of QuickBooks is not supported
                                            ZenvatoMessageBox.Show(this,
                                                                     16268,
                                                                     string.Format("This company cannot be converted because the version of Quickbooks it uses is too old.\n\nFor assistance in converting this company, call {0}.", GeneralInterop.GetContactInfoString(ContactInfoKey.SupportPhone)),
                                                                     MessageBoxIcon.Error,
                                                                     MessageBoxExButtons.OK | MessageBoxExButtons.Help);
                                            isPageChangeAllowed = false;
                                            break;
                                    }

                                    if (isPageChangeAllowed)
                                    {
                                        string versionMismatchMessage = string.Empty;
                                        // The controller also checks its communication library
                                        // version. A mismatch shows the returned text and keeps
                                        // the wizard on SelectCompany.
                                        if (!m_conversionController.ValidateCommunicationLibraryVersion(out versionMismatchMessage))
                                        {
                                            isPageChangeAllowed = false;
                                            ZenvatoMessageBox.Show(this, 0, versionMismatchMessage, MessageBoxIcon.Error, MessageBoxExButtons.OK);
                                        }
                                    }
                                }
                                #endregion Validate the QB Company File

                                if (isPageChangeAllowed)
                                {
                                    // Copies the company path, name, version and last-opened date
                                    // into the parameters before leaving. getCompanyData restores
                                    // them if the user comes back to this page.
                                    SetParamsOnNextButton(currentPage, currentPageControl);
                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);

                                    //Welcome page, File not available warning, and back button
                                    this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                    // Joins folder and file name with the platform's directory
                                    // separator, for example C:\Data plus Company.QBW gives
                                    // C:\Data\Company.QBW.
                                    m_currentDatabase = selectCompanyPageControl.CompanyFolder + System.IO.Path.DirectorySeparatorChar +
                                                                      selectCompanyPageControl.CompanyFileName;
                                    // Applies the transactions-date rule to the data page just
                                    // shown, so Next starts in the right state. For the lists-only
                                    // page the as-cast in the handler gives null and the buttons
                                    // stay as enabled above.
                                    specifyQBCompanyDataPageControl_TransactionFromDateChanged(GetPageControl(nextPage), null);
                                }
                                break;
                            #endregion SelectCompany
                            #region StartLoadData
                            case PageIds.SpecifyQBCompanyData:
                                // Without the "Multiple Flavors" feature the flavor page (3) is
                                // skipped. nextPage becomes OpenCompanyInQB (4), and control jumps
                                // into the SpecifyPAWFlavor case with currentPage still
                                // SpecifyQBCompanyData, so that case's SetParamsOnNextButton
                                // stores this page's data selection.
                                m_isFormCloseAllowed = true;
                                // without multiple flavors the flavor selection page is skipped
                                bool specifyPAWFlavorVisible = FlavorManager.FeatureEnabled("Multiple Flavors");

                                if (!specifyPAWFlavorVisible)
                                {
                                    nextPage = (nextPage + 1);
                                }
                                if (!specifyPAWFlavorVisible)
                                {
                                    goto case PageIds.SpecifyPAWFlavor;
                                }
                                else
                                {
                                    m_isFormCloseAllowed = true;
                                    // With flavors enabled, the data selection is stored here and
                                    // the flavor page (3) is shown with all buttons enabled.
                                    SetParamsOnNextButton(currentPage, currentPageControl);

                                    currentPageControl = GetPageControl(nextPage);
                                    
                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);
                                    this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                }
                                break;
                            #endregion StartLoadData
                            #region SpecifyPAWFlavor
                            // this page asks the customer which product flavor to convert to
                            case PageIds.SpecifyPAWFlavor:
                                // If the open-company screen is not wanted, nextPage advances one
                                // more and the OpenCompanyInQB case connects straight away. Coming
                                // from SpecifyPAWFlavor, the target then becomes LoadCompany (5).
                                if (!m_showQBOpenScreen)
                                {
                                    nextPage = (nextPage + 1);
                                    goto case PageIds.OpenCompanyInQB;
                                }

                                // the next page tells the customer to open the company in QuickBooks

                                #region StartLoadData
                                // Getting an instance of the page that you will soon be Navigating to
                                nextPageControl = GetPageControl(nextPage);
                                // Start watching the company file until it is opened in QuickBooks
                                OpenCompanyPageControl openCompanyPageControl = (OpenCompanyPageControl)nextPageControl;
                                // Watches the company file until it is opened in QuickBooks.
                                // QBCompanyOpen is the callback, and it enables Next.
                                openCompanyPageControl.StartMonitorDatabaseStateAsync(m_currentDatabase, new BlockUntilOpenHandler(QBCompanyOpen));                               

                                // Cleared before each new connection attempt, and again in the
                                // OpenCompanyInQB case before loading starts.
                                m_conversionController.ResetStaticObject();

                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                // All buttons are enabled, then Next is disabled again until
                                // QBCompanyOpen reports that the file is open.
                                this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                this.DisableButtons(new Button[] { wizard1.Button4 });
                                #endregion StartLoadData

                                // Stores the parameters of the page actually left. That is the
                                // flavor choice when arriving from SpecifyPAWFlavor, or the data
                                // selection when arriving by goto from SpecifyQBCompanyData.
                                SetParamsOnNextButton(currentPage, currentPageControl);
                                break;
                            #endregion StartLoadData
                            #region OpenCompanyInQB 
                                // this page is the wait called modal message box, where the wizard tells the customer to
                                // open the company in QuickBooks
                            case PageIds.OpenCompanyInQB:
                                // Closing is blocked while connecting and loading.
                                // UpdateCompletedProgressStatusText or ReportError allow it again.
                                m_isFormCloseAllowed = false;
                                // Getting an instance of the page that you will soon be Navigating to
                                nextPageControl = GetPageControl(nextPage);

                                SetParamsOnNextButton(currentPage, currentPageControl);
                                // The connection runs in the background. Completion or failure
                                // comes back through CachingProgress, and the loading completion
                                // in UpdateCompletedProgressStatusText moves the wizard on to
                                // MissingAccountNos.
                                m_conversionController.ConnectToCompanyAsync();

                                // if the next page and the current page arent the same,
                                // we need to navigate to the next page
                                if (nextPage != currentPage)
                                {
                                    // The next page is expected to be LoadCompany. The as-cast
                                    // skips the move if the page holds another control type.
                                    LoadQBCompanyPageControl loadQBCompanyPageControl = nextPageControl as LoadQBCompanyPageControl;

                                    if (loadQBCompanyPageControl != null)
                                    {
                                        m_conversionController.ResetStaticObject();

                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        Navigate(nextPage);

                                        // make sure the data loading status is clear
                                        loadQBCompanyPageControl.DBLoadStatusLabel.Text = string.Empty;

                                        // lock all buttons until the conversion system says that we can
                                        // enable them.
                                        DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                    }
                                }
                                break;
                            #endregion Quote
                            #region ReadyToConvert
                            // QB to PAW First Page:
                            // 
                            // Are you sure you want to convert and do you want 
                            // to review lists first page
                            case PageIds.ReadyToConvert:

                                // ReadyToConvert either starts mapping at once or opens
                                // ReviewLists so IDs can be edited first.
                                ReadyToConvertPageControl readyToConvertPageControl = currentPageControl as ReadyToConvertPageControl;

                                if (readyToConvertPageControl != null)
                                {
                                    // Stamps today's date as the conversion date before either
                                    // path.
                                    SetParamsOnNextButton(currentPage, readyToConvertPageControl);
                                    // if conversion started confirmation, select the second page, which shows conversion
                                    // status.
                                    if (readyToConvertPageControl.StartConversionRadioButton.Checked == true)
                                    {
                                        // Start path: closing is blocked, and nextPage moves from
                                        // ReviewLists (16) to ConversionStatus (17).
                                        m_isFormCloseAllowed = false;
                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        nextPage = (nextPage + 1);

                                        // Getting an instance of the page that you will soon be Navigating to
                                        currentPageControl = GetPageControl(nextPage);
                                        this.Navigate(nextPage);

                                        // All four buttons stay disabled until
                                        // HandleConversionComplete enables some of them again.
                                        DisableButtons(new[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });

                                        //Create the Zenvato Company.
                                        m_conversionController.CreateZenvatoCompany(Handle, m_CompanyGuid);

                                        /*
                                         * 1. Initialize the overall status Progress Bar size
                                         * 2. Start the Conversion.
                                         */
                                        SetOverallProgressBarSize(MINIMUM_VALUE, m_conversionController.GetTotalRecordCount());
                                        // The company must exist and the overall bar must be sized
                                        // before mapping starts, because the progress events
                                        // update both bars from then on.
                                        m_conversionController.MapAllEntities();
                                    }
                                    else
                                    {
                                        // If the confirmation page shows option to review list first, open the review list page.
                                        PopulateListCombo(nextPage);
                                        // Review path. The combo is filled from SelectedLists, its
                                        // first item is selected while no change handler is
                                        // attached, the ID maps are cached, and the first list is
                                        // shown by a direct call before the handlers are
                                        // registered.
                                        currentPageControl = GetPageControl(PageIds.ReviewLists);
                                        ReviewListsPageControl reviewListsPageControl = currentPageControl as ReviewListsPageControl;


                                        if (reviewListsPageControl != null)
                                        {
                                            this.m_isFormCloseAllowed = true;
                                            //set first item to selected
                                            if (reviewListsPageControl.ReviewListCombo.Items.Count > 0)
                                            {
                                                reviewListsPageControl.ReviewListCombo.SelectedIndex = 0;
                                            }
                                            #region HashList
                                            Navigate(nextPage);
                                            // Caches each list's ID map in m_allListIDsHash after
                                            // navigation. Grid edits rename keys in these maps.
                                            AllReviewListHash();
                                            #endregion HashList

                                            #region ShowFirstList
                                                // show first list by default
                                            ConversionWizard_SelectedIndexChanged(
                                                reviewListsPageControl.ReviewListCombo, EventArgs.Empty);
                                            #endregion ShowFirstList

                                            #region RegisterEventHandler
                                                // Register the event handler after the first call to show first list in order to 
                                                // initialize its control value

                                            // registering list combo change only after the initial load
                                            reviewListsPageControl.ReviewListCombo.SelectedIndexChanged += ConversionWizard_SelectedIndexChangedFromReviewList;

                                                //ID cell validator
                                                reviewListsPageControl.ReviewListGrid.CellEndEdit += new DataGridViewCellEventHandler(m_gridReviewLists_CellEndEdit);

                                            // The combo and grid handlers registered just above
                                            // are removed again by Back from ReviewLists, so each
                                            // visit registers them once. The combo is enabled only
                                            // after that.
                                            reviewListsPageControl.ReviewListCombo.Enabled = true;
                                            #endregion RegisterEventHandler
                                        }
                                    }
                                }
                                break;
                            #endregion ReadyToConvert
                            #region ReviewLists
                            // QB to PAW ReviewList page:
                            case PageIds.ReviewLists:

                                // Next from ReviewLists starts mapping only if the list currently
                                // shown has no ID errors. Otherwise reviewListIDValidate has
                                // already shown a message and the page stays.
                                ZenvatoComboBoxEx cmbReviewListTypes = (ZenvatoComboBoxEx)currentPageControl.Controls["m_comboReviewList"];
                                
                                if (!reviewListIDValidate(currentPage, cmbReviewListTypes.SelectedIndex))
                                {
                                    m_isFormCloseAllowed = false;

                                    // Getting an instance of the page that you will soon be Navigating to
                                    nextPageControl = GetPageControl(nextPage);
                                    
                                    SetParamsOnNextButton(currentPage, currentPageControl);

                                    this.Navigate(nextPage);
                                    this.DisableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });

                                    //Create the Zenvato Company.
                                    m_conversionController.CreateZenvatoCompany(Handle, m_CompanyGuid);

                                    /*
                                     * 1. Initialize the overall status Progress Bar size
                                     * 2. Start the Conversion.
                                     */
                                    SetOverallProgressBarSize(MINIMUM_VALUE, m_conversionController.GetTotalRecordCount());
                                    // Same start sequence as the ReadyToConvert path; the target
                                    // is again ConversionStatus (17).
                                    m_conversionController.MapAllEntities();
                                }
                                break;
                            #endregion ReviewLists
                            #region MissingAccountsNo
                            // QB to PAW MissingAccountsNo page:
                            case PageIds.MissingAccountNos:

                                this.m_isFormCloseAllowed = true;

                                // missingAccountsNoValidate returns true, after showing its
                                // message, when an ID cell still has an error; the page then
                                // stays.
                                if (!missingAccountsNoValidate())
                                {
                                    // With transactions mapped, either Quote or Proposal comes
                                    // next.
                                    if (QuickBooksConversionParameters.Instance.MapTransactions)
                                    {
                                        int flavorCode = (int)GetPAWFlavorToCreate();

                                        // Flavor codes 3 to 13 skip Quote: nextPage goes from 7 to
                                        // Proposal (8). Other codes go to Quote, whose days box is
                                        // reset to 30 on every pass through here.
                                        if (flavorCode >= FIRST_NO_QUOTE_FLAVOR_CODE && flavorCode <= LAST_NO_QUOTE_FLAVOR_CODE)
                                        {
                                            nextPage = (nextPage + 1);
                                        }
                                        else
                                        {
                                            ZenvatoTextBox quoteDaysTextBox = ((ZenvatoTextBox)GetPageControl(nextPage).Controls["m_textQuoteDays"]);
                                            quoteDaysTextBox.Text = "30";
                                        }

                                        currentPageControl = GetPageControl(nextPage);
                                        // Focuses the days box of whichever page nextPage now
                                        // names.
                                        SetFocusOnDays(nextPage);
                                    }
                                    else
                                    {
                                        // Skip the Quote, Request for Proposal and Accounting Method pages

                                        nextPage = (nextPage + 2);
                                        // Lists only: 7 + 2 lands on AccountingMethod (9), past
                                        // both Quote and Proposal.
                                        currentPageControl = GetPageControl(nextPage);

                                    }
                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);
                                    this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                }

                                break;
                            #endregion MissingAccountsNo
                            #region Quote

                            // since we use account 112 to quote days, which is not present in the import file,
                            // we need to prompt the user to enter number of days to specify "good through" in estimates
                            case PageIds.Quote:
                                // Quote stores QuoteDays and then skips Proposal: nextPage moves
                                // from 8 to AccountingMethod (9).
                                m_isFormCloseAllowed = true;

                                //Here we are supposed to set the parameters QuoteDays and ProposalDays on clicking the next button
                                SetParamsOnNextButton(currentPage, currentPageControl);

                                // Getting an instance of the page that you will soon be Navigating to
                                nextPage = (nextPage + 1);
                                currentPageControl = GetPageControl(nextPage);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });

                                break;

                            #endregion Quote
                            #region Proposal

                            // The proposal page asks for the number of days after which proposals expire
                            case PageIds.Proposal:
                                // Proposal stores ProposalDays and continues to AccountingMethod
                                // (9).
                                m_isFormCloseAllowed = true;

                                //Here we are supposed to set the parameters QuoteDays and ProposalDays on clicking the next button
                                SetParamsOnNextButton(currentPage, currentPageControl);

                                // Getting an instance of the page that you will soon be Navigating to
                                currentPageControl = GetPageControl(nextPage);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                break;
                            #endregion Proposal
                            #region AccountingMethod

                            // Accrual or cash acounting method type. This page accepts user input.
                            case PageIds.AccountingMethod:
                                // With transactions mapped, AccountingPeriodStructure is skipped:
                                // nextPage goes from 10 to FirstPeriodOfFiscalYear (11), whose
                                // fiscal start is fixed from the QuickBooks company. A lists-only
                                // conversion goes to AccountingPeriodStructure (10).
                                m_isFormCloseAllowed = true;

                                SetParamsOnNextButton(currentPage, currentPageControl);

                                // currentIndex is the wizard page that we are currently on.
                                // nextIndex is the wizard page that we are about to navigate to
                                if (QuickBooksConversionParameters.Instance.MapTransactions)
                                {
                                    // Returns the 0-based fiscal start month and writes the fiscal
                                    // year into accountingPeriodLastDay.
                                    monthIndex = getFirstFiscalMonth(out accountingPeriodLastDay);
                                    nextPage = (nextPage + 1);

                                    currentPageControl = GetPageControl(nextPage);
                                    FirstPeriodOfFiscalYearPageControl firstPeriodOfFiscalYearPageControl = currentPageControl as FirstPeriodOfFiscalYearPageControl;

                                    if (firstPeriodOfFiscalYearPageControl != null)
                                    {
                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);

                                        // In this path the fiscal month and year are locked to the
                                        // values taken from the QuickBooks company.
                                        firstPeriodOfFiscalYearPageControl.MonthCombo.Enabled = false;
                                        firstPeriodOfFiscalYearPageControl.YearCombo.Enabled = false;

                                        // Start of 1st FY
                                        firstPeriodOfFiscalYearPageControl.MonthCombo.SelectedIndex = monthIndex;
                                        // The year combo index is the year minus 1990, for example
                                        // 2012 selects index 22.
                                        firstPeriodOfFiscalYearPageControl.YearCombo.SelectedIndex = accountingPeriodLastDay - 1990;

                                        // The payroll year and start-data year take their first
                                        // entries, and the start-data month defaults to the
                                        // current month (January is 0).
                                        firstPeriodOfFiscalYearPageControl.FirstPayrollYearCombo.SelectedIndex = 0;
                                        firstPeriodOfFiscalYearPageControl.StartDateYearCombo.SelectedIndex = 0;
                                        firstPeriodOfFiscalYearPageControl.StartDateMonthCombo.SelectedIndex = DateTime.Now.Month - 1;
                                    }
                                }
                                else
                                {
                                    currentPageControl = GetPageControl(nextPage);

                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);
                                }

                                this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                break;
                            #endregion AccountingMethod
                            #region AccountingPeriodStructure

                            // choose accounting period stucture, "I track income and expenses in my
                            // Sage 50 accounts by accounting period (monthly, quarterly, annually).  I don't make any entries
                            // before the accounting period (month/year) I've entered in the boxes on the next screen. 
                            // I only enter balance forward amounts for accounts.
                            // OR
                            // "I track income and expenses in my Sage 50 accounts by transaction for a fiscal year. 
                            // I enter all transactions from as far back as the fiscal year start date. I also must enter 
                            // transactions as far back as the first day of the current payroll year as part of the fiscal year start date."
                            case PageIds.AccountingPeriodStructure:
                                // Monthly keeps nextPage at FirstPeriodOfFiscalYear (11); any
                                // other structure adds one to reach StructureOfFiscalYear (12).
                                // Both target pages are then prefilled from the company's fiscal
                                // start.
                                AccountingPeriodStructurePageControl accountingPeriodStructurePageControl = currentPageControl as AccountingPeriodStructurePageControl;

                                if (accountingPeriodStructurePageControl != null)
                                {
                                    this.m_isFormCloseAllowed = true;
                                    // Getting an instance of the page that you will soon be Navigating to
                                    if (accountingPeriodStructurePageControl.MonthlyAccountingPeriodRadioButton.Checked == false)
                                    {
                                        nextPage = (nextPage + 1);
                                    }

                                    SetParamsOnNextButton(currentPage, currentPageControl);

                                    GetPageControl(nextPage);
                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);
                                    this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });

                                    monthIndex = getFirstFiscalMonth(out accountingPeriodLastDay);

                                    if (accountingPeriodStructurePageControl.MonthlyAccountingPeriodRadioButton.Checked == false)
                                    {
                                        StructureOfFiscalYearPageControl structureOfFiscalYearPageControl = GetPageControl(PageIds.StructureOfFiscalYear) as StructureOfFiscalYearPageControl;
                                        if (structureOfFiscalYearPageControl != null)
                                        {
                                            structureOfFiscalYearPageControl.StructureOfFiscalYearPageControl_SetFocus();

                                            // The fiscal year start is the first day of the fiscal
                                            // month, for example month index 3 and year 2012 give
                                            // 1 April 2012.
                                            structureOfFiscalYearPageControl.DateStartDatePicker.Value = new DateTime(accountingPeriodLastDay, monthIndex + 1, 1);
                                            // Preselects the second entry of the periods combo and
                                            // the first payroll year.
                                            structureOfFiscalYearPageControl.NumberOfPeriodsComboBox.SelectedIndex = 1;
                                            structureOfFiscalYearPageControl.FirstPayrollYearComboBox.SelectedIndex = 0;
                                        }
                                    }
                                    else
                                    {
                                        // if user selects monthly accounting period next page is the "FirstPeriodOfFiscalyear"
                                        FirstPeriodOfFiscalYearPageControl firstPeriodOfFiscalYearPageControl = GetPageControl(PageIds.FirstPeriodOfFiscalYear) as FirstPeriodOfFiscalYearPageControl;
                                        if (firstPeriodOfFiscalYearPageControl != null)
                                        {
                                            // Unlike the transactions path, month and year stay
                                            // editable here and their labels are drawn in black.
                                            firstPeriodOfFiscalYearPageControl.MonthCombo.Enabled = true;
                                            firstPeriodOfFiscalYearPageControl.YearCombo.Enabled = true;
                                            firstPeriodOfFiscalYearPageControl.FiscalYearStartDateLabel.ForeColor = System.Drawing.Color.Black;
                                            firstPeriodOfFiscalYearPageControl.FiscalYearStartSuggestionLabel.ForeColor = System.Drawing.Color.Black;
                                            firstPeriodOfFiscalYearPageControl.MonthCombo.SelectedIndex = monthIndex;
                                            firstPeriodOfFiscalYearPageControl.YearCombo.SelectedIndex = accountingPeriodLastDay - 1990;
                                            firstPeriodOfFiscalYearPageControl.FirstPayrollYearCombo.SelectedIndex = 0;
                                            firstPeriodOfFiscalYearPageControl.StartDateYearCombo.SelectedIndex = 0;
                                            // The start-data month defaults to the fiscal start
                                            // month, not the current month.
                                            firstPeriodOfFiscalYearPageControl.StartDateMonthCombo.SelectedIndex = monthIndex;
                                        }
                                    }
                                }
                                break;
                            #endregion AccountingPeriodStructure
                            #region FirstPeriodOfFiscalYear

                            // The specify the start fiscal year page lets the user specify the beginning
                            // date of the fiscal year.
                            case PageIds.FirstPeriodOfFiscalYear:

                                FirstPeriodOfFiscalYearPageControl firstPeriodOfFiscalYearPageControl1 = GetPageControl(PageIds.FirstPeriodOfFiscalYear) as FirstPeriodOfFiscalYearPageControl;

                                if (firstPeriodOfFiscalYearPageControl1 != null)
                                {
                                    #region Check For LoadIntoFromQB
                                    // True when both year combos show the same text and the
                                    // start-data month comes before the fiscal start month, for
                                    // example a fiscal year starting April 2012 with data starting
                                    // February 2012. An error is then shown and the page stays.
                                    bool isFirstYearAndSecondYearBothIn2008 = (firstPeriodOfFiscalYearPageControl1.YearCombo.Text == firstPeriodOfFiscalYearPageControl1.StartDateYearCombo.Text && firstPeriodOfFiscalYearPageControl1.StartDateMonthCombo.SelectedIndex < firstPeriodOfFiscalYearPageControl1.MonthCombo.SelectedIndex);
                                    if (isFirstYearAndSecondYearBothIn2008)
                                    {
                                        if (ZenvatoMessageBox.Show(this, 16279, "The date that you selected to start entering data in Sage 50 falls outside of the two open fiscal years. Sage 50 only allows you to enter data within the two open fiscal years. To correct this, select a date for entering data that falls within the open fiscal years.", MessageBoxIcon.Error, MessageBoxExButtons.OK | MessageBoxExButtons.Help, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                                        {
                                            firstPeriodOfFiscalYearPageControl1.StartDateMonthCombo.Focus();
                                        }
                                    }
                                    #endregion Check For LoadIntoFromQB
                                    else
                                    {
                                        #region Check For Transactions from and Second Fiscal Year Start Date
                                        // Only when a transactions-from date was given: if it is
                                        // later than the first day of the chosen start-data month,
                                        // the user can accept moving it to that day or cancel and
                                        // stay on this page.
                                        if (QuickBooksConversionParameters.Instance.TransactionsFromDate != String.Empty)
                                        {
                                            DateTime convertTransactionsFromDataActual = Convert.ToDateTime(m_conversionController.ConversionModel.Parameters.TransactionsFromDate);
                                            // First day of the chosen start month; the month index
                                            // is 0-based, so 1 is added, and March 2012 gives 1
                                            // March 2012.
                                            DateTime convertTransactionsFromDataEnteredByUser = new DateTime(Convert.ToInt32(firstPeriodOfFiscalYearPageControl1.StartDateYearCombo.SelectedItem), (firstPeriodOfFiscalYearPageControl1.StartDateMonthCombo.SelectedIndex) + 1, 1);
                                            // If the transactions from date is after the
                                            // period to start entering data
                                            if (convertTransactionsFromDataActual > convertTransactionsFromDataEnteredByUser)
                                            {
                                                // Example: a from-date of 15 March 2012 with data
                                                // starting March 2012 (1 March) shows this warning.
                                                // OK rewrites the from-date as the short date text
                                                // of 1 March 2012.
                                                DialogResult messageBoxResult = ZenvatoMessageBox.Show(this, 33048, "The date you selected to convert transactions falls after the period selected to begin entering data. Selecting these dates excludes some transactions from the conversion and as a result causes balances to be incorrect.\n\nTo correct this, Sage 50 will update the date selected to convert transactions to the first day of the period you selected to begin entering data.", MessageBoxIcon.Warning, MessageBoxExButtons.OKCancel | MessageBoxExButtons.Help, MessageBoxDefaultButton.Button1);
                                                // update the transaction date time as accepted
                                                if (messageBoxResult == DialogResult.OK)
                                                {
                                                    m_conversionController.ConversionModel.Parameters.TransactionsFromDate = convertTransactionsFromDataEnteredByUser.ToShortDateString();
                                                }
                                                else if (messageBoxResult == DialogResult.Cancel)
                                                {
                                                    firstPeriodOfFiscalYearPageControl1.StartDateMonthCombo.Focus();
                                                    // Cancel leaves the switch without navigating, so
                                                    // the page stays.
                                                    break;
                                                }
                                            }
                                        }
                                        #endregion Check For Transactions from and Second Fiscal Year Start Date

                                        this.m_isFormCloseAllowed = true;

                                        SetParamsOnNextButton(currentPage, currentPageControl);

                                        // Costing is offered only for lists-only conversions that
                                        // include InventoryItems. In that case nextPage jumps
                                        // directly to CostingMethod (13), past
                                        // StructureOfFiscalYear.
                                        if (IsCostingMethodAvailable() == true)
                                        {
                                            nextPage = PageIds.CostingMethod;

                                            // Getting an instance of the page that you will soon be Navigating to
                                            currentPageControl = GetPageControl(nextPage);

                                            EnableButtons(new Button[] { wizard1.Button4 });
                                        }
                                        else
                                        {
                                            // Records that SalesAndExpenseDefaults was reached
                                            // from FirstPeriodOfFiscalYear, for the Back button on
                                            // that page.
                                            s_Check = true;
                                            nextPage = PageIds.SalesAndExpenseDefaults;
                                            currentPageControl = GetPageControl(nextPage);
                                            // The drop-downs are bound and defaults chosen before
                                            // navigation. Setting the texts can raise TextChanged
                                            // handlers added on an earlier visit; those handlers
                                            // accept this page because m_currentIndex is updated
                                            // only after the click.
                                            BindSalesExpenseDropDowns(nextPage);
                                            SetDefaultAccount();

                                            SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPage = currentPageControl as SalesAndExpenseDefaultsPageControl;

                                            if (salesAndExpenseDefaultsPage != null)
                                            {
                                                // Next is enabled only when both default account
                                                // texts are non-empty.
                                                if (salesAndExpenseDefaultsPage.SalesAccountSDE.Text == string.Empty || salesAndExpenseDefaultsPage.ExpenseAccountSDE.Text == string.Empty)
                                                {
                                                    // disable Next button until the Sales and Expense default is properly selected
                                                    DisableButtons(new Button[] { wizard1.Button4 });
                                                }
                                                else
                                                {
                                                    EnableButtons(new Button[] { wizard1.Button4 });
                                                }

                                                // From now on, each text change re-checks both
                                                // accounts and enables or disables Next.
                                                salesAndExpenseDefaultsPage.SalesAccountSDE.TextChanged += new EventHandler(m_sdeSalesAccount_Leave);
                                                salesAndExpenseDefaultsPage.ExpenseAccountSDE.TextChanged += new EventHandler(m_sdeExpenseAccount_Leave);
                                            }
                                        }      
                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);
                                        // Next keeps the state decided above; only the other three
                                        // buttons are enabled.
                                        this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3 });
                                    }
                                }
                                break;
                            #endregion FirstPeriodOfFiscalYear
                            #region StructureOfFiscalYear

                            // The specity the structure of fiscal year page lets you specifiy the number of periods,
                            // the fiscal year start date, the first year for payroll data, the first payroll period
                            // and the first period of your entered data.
                            case PageIds.StructureOfFiscalYear:
                                // Next from StructureOfFiscalYear goes to CostingMethod (13) when
                                // costing is offered. Otherwise it goes one page further, to
                                // SalesAndExpenseDefaults (14), with the same binding and default
                                // steps as the FirstPeriodOfFiscalYear case.
                                m_isFormCloseAllowed = true;

                                SetParamsOnNextButton(currentPage, currentPageControl);

                                if (IsCostingMethodAvailable() == true)
                                {
                                    currentPageControl = GetPageControl(nextPage);

                                    EnableButtons(new Button[] { wizard1.Button4 });                                    
                                }
                                else
                                {
                                    // Records that SalesAndExpenseDefaults was reached from
                                    // StructureOfFiscalYear.
                                    s_Check = false;
                                    nextPage = (nextPage + 1);

                                    currentPageControl = GetPageControl(nextPage);
                                    BindSalesExpenseDropDowns(nextPage);
                                    SetDefaultAccount();

                                    // disable Next button until the Sales and Expense default is properly selected
                                    SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPage = currentPageControl as SalesAndExpenseDefaultsPageControl;

                                    if (salesAndExpenseDefaultsPage != null)
                                    {
                                        if (salesAndExpenseDefaultsPage.SalesAccountSDE.Text == string.Empty || salesAndExpenseDefaultsPage.ExpenseAccountSDE.Text == string.Empty)
                                        {
                                            DisableButtons(new Button[] { wizard1.Button4 });
                                        }
                                        else
                                        {
                                            EnableButtons(new Button[] { wizard1.Button4 });
                                        }

                                        salesAndExpenseDefaultsPage.SalesAccountSDE.TextChanged += new EventHandler(m_sdeSalesAccount_Leave);
                                        salesAndExpenseDefaultsPage.ExpenseAccountSDE.TextChanged += new EventHandler(m_sdeExpenseAccount_Leave);
                                    }
                                }

                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3 });

                                break;
                            #endregion StructureOfFiscalYear
                            #region CostingMethod

                            // choose costing method (average, FIFO,LIFO)
                            case PageIds.CostingMethod:
                                    // Stores the costing choice and prepares
                                    // SalesAndExpenseDefaults (14) in the same way as the
                                    // fiscal-year pages.
                                    m_isFormCloseAllowed = true;

                                    SetParamsOnNextButton(currentPage, currentPageControl);

                                    // Getting an instance of the page that you will soon be Navigating to
                                    currentPageControl = GetPageControl(nextPage);
                                    BindSalesExpenseDropDowns(nextPage);
                                    SetDefaultAccount();

                                    SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPage1 = currentPageControl as SalesAndExpenseDefaultsPageControl;
                                   
                                    if (salesAndExpenseDefaultsPage1 != null)
                                    {
                                        if (salesAndExpenseDefaultsPage1.SalesAccountSDE.Text == string.Empty || salesAndExpenseDefaultsPage1.ExpenseAccountSDE.Text == string.Empty)
                                        {
                                            DisableButtons(new Button[] { wizard1.Button4 });
                                        }
                                        else
                                        {
                                            EnableButtons(new Button[] { wizard1.Button4 });
                                        }

                                        salesAndExpenseDefaultsPage1.SalesAccountSDE.TextChanged += new EventHandler(m_sdeSalesAccount_Leave);
                                        salesAndExpenseDefaultsPage1.ExpenseAccountSDE.TextChanged += new EventHandler(m_sdeExpenseAccount_Leave);
                                    }

                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);
                                    this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3 });
                                break;
                            #endregion CostingMethod
                            #region SalesAndExpenseDefaults

                            // choose sales account and expense account
                            case PageIds.SalesAndExpenseDefaults:

                                // Stores the default accounts, fills the ReadyToConvert summary
                                // and goes to ReadyToConvert (15).
                                m_isFormCloseAllowed = true;

                                SetParamsOnNextButton(currentPage, currentPageControl);

                                currentPageControl = GetPageControl(nextPage);

                                // Fills every summary label from the parameters just stored, so it
                                // must run after SetParamsOnNextButton.
                                SetConvertData();

                                ReadyToConvertPageControl readyToConvertPage = currentPageControl as ReadyToConvertPageControl;
                                if (readyToConvertPage != null)
                                {
                                    // With no lists selected there is nothing to review, so only
                                    // the start option remains and it is checked.
                                    if (QuickBooksConversionParameters.Instance.SelectedLists.Count == 0)
                                    {
                                        readyToConvertPage.ReviewListRadioButton.Enabled = false;
                                        readyToConvertPage.StartConversionRadioButton.Checked = true;
                                    }
                                    else
                                    {
                                        readyToConvertPage.ReviewListRadioButton.Enabled = true;
                                    }
                                }
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                this.EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });


                                break;
                            #endregion SalesAndExpenseDefaults
                            #region ConversionStatus
                            // The conversion status page lets the user see the conversion status histogram.
                            case PageIds.ConversionStatus:
                                // Leaving ConversionStatus goes to EmployessAndPayroll (18), with
                                // Back and Button3 disabled.
                                m_isFormCloseAllowed = true;

                                SetParamsOnNextButton(currentPage, currentPageControl);

                                // Getting an instance of the page that you will soon be Navigating to
                                currentPageControl = GetPageControl(nextPage);

                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);

                                this.DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3 });
                                break;
                            #endregion ConversionStatus
                            #region EmployessAndPayroll
                            // The Employees and Payroll workflow starts here
                            //Ask the user about importing payroll information from Quickbooks
                            case PageIds.EmployessAndPayroll:
                                EmployeesAndPayrollPageControl employeesAndPayrollPageControl = currentPageControl as EmployeesAndPayrollPageControl;
                       
                                if (employeesAndPayrollPageControl != null)
                                {
                                    // Skip payroll: nextPage 19 + 3 reaches ConversionComplete
                                    // (22), and the Close item is greyed.
                                    if (employeesAndPayrollPageControl.SkipPayrollRadioButton.Checked)
                                    {
                                        this.m_isFormCloseAllowed = true;

                                        // Getting an instance of the page that you will soon be Navigating to
                                        nextPage = nextPage + 3;
                                        currentPageControl = GetPageControl(nextPage);

                                        //Disabling the closing of the parent form beyond this point.
                                        EnableCloseBox(this, false);

                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);

                                        DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3 });
                                    }
                                    else
                                    {
                                        //if chose to import from QB, we need to take the payroll item list from file and let 
                                        //the user map to the sage payroll setup
                                        this.m_isFormCloseAllowed = true;
                                        // The import path goes to SetupEmployeesAndPayroll (19).
                                        SetParamsOnNextButton(currentPage, currentPageControl);

                                        currentPageControl = GetPageControl(nextPage);
                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);

                                        EnableButtons(new Button[] { wizard1.Button3 });
                                    }
                                }                                    
                                break;
                            #endregion
                            #region EmployeeSalaryHistory
                            //Ask the user about employee salary history detail
                            case PageIds.EmployeeSalaryHistory:
                                // Option 1 goes to EnterEmployeeSalaryHistory (21). Options 2 and
                                // 3 go to ConversionComplete (21 + 1 = 22) with the Close item
                                // greyed.
                                EmployeeSalaryHistoryPageControl employeeSalaryHistoryPageControl = currentPageControl as EmployeeSalaryHistoryPageControl;
           
                                if (employeeSalaryHistoryPageControl != null)
                                {
                                    //selected option of not importing the salary history
                                    if (employeeSalaryHistoryPageControl.EmployeeSalaryHistory1.Checked)
                                    {
                                        this.m_isFormCloseAllowed = true;

                                        currentPageControl = GetPageControl(nextPage);

                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);
                                    }

                                    //select options of using QB data to import.
                                    if (employeeSalaryHistoryPageControl.EmployeeSalaryHistory2.Checked ||
                                        employeeSalaryHistoryPageControl.EmployeeSalaryHistory3.Checked)
                                    {
                                        this.m_isFormCloseAllowed = true;
                                        EnableCloseBox(this, false);

                                        nextPage = nextPage + 1;
                                        currentPageControl = GetPageControl(nextPage);

                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);

                                        DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3 });
                                    }
                                }
                                break;
                            #endregion
                            #region SetupEmployeesAndPayroll
                            
                            //The following are the cases for the Set up Employees and Payroll Screens.
                            case PageIds.SetupEmployeesAndPayroll:
                                // If the payroll setup was launched, the wizard goes to
                                // EmployeeSalaryHistory (20); otherwise 20 + 2 reaches
                                // ConversionComplete (22).
                                SetupEmployeesAndPayrollPageControl setupEmployeesAndPayrollPageControl = GetPageControl(PageIds.SetupEmployeesAndPayroll) as SetupEmployeesAndPayrollPageControl;
                                
                                if (setupEmployeesAndPayrollPageControl != null)
                                {
                                    /* If the user launched the Employee and Payroll Setup wizard,
                                     * the wizard goes on to the salary history page; otherwise it
                                     * skips to the conversion complete page and disables the closing.
                                     */
                                    if (setupEmployeesAndPayrollPageControl.PayrollSetupWizardLaunched() == true)
                                    {
                                        this.m_isFormCloseAllowed = true;
                                        currentPageControl = GetPageControl(nextPage);

                                        this.EnableButtons(new Button[] { wizard1.Button3 });

                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);
                                    }
                                    else
                                    {
                                        this.m_isFormCloseAllowed = true;
                                        EnableCloseBox(this, false);

                                        nextPage = nextPage + 2;
                                        currentPageControl = GetPageControl(nextPage);

                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);

                                        DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3 });                                        
                                    }
                                }
                                break;
                            #endregion
                            #region EnterEmployeeSalaryHistory
                            //The Employee Salary History Page-2
                            case PageIds.EnterEmployeeSalaryHistory:
                                // Leaving the salary entry page goes to ConversionComplete (22)
                                // with the Close item greyed.
                                this.m_isFormCloseAllowed = true;
                                EnableCloseBox(this, false);
        
                                SetParamsOnNextButton(currentPage, currentPageControl);

                                //next page is the conversion complete page.
                                currentPageControl = GetPageControl(nextPage);

                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);

                                DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3 });

                                break;
                            #endregion
                            #region ConversionComplete
                            // The conversion complete page displays wether or not the conversion was successful. If completed with errors
                            // it also lists which entities were converted and without errors.
                            case PageIds.ConversionComplete:
                                // The last transition relabels the buttons: Button2 is hidden,
                                // Button3 becomes Finish and Button4 becomes Print, so Next on the
                                // checklist page prints.
                                this.m_isFormCloseAllowed = true;
                                this.m_closeFormSilently = false;
                                this.EnableButtons(new Button[] { wizard1.Button3 });
                                this.DisableButtons(new Button[] { wizard1.Button2 });
                                wizard1.Button2.Hide();
                                wizard1.Button3.Text = FINISH;
                                wizard1.Button4.Text = PRINT;

                                currentPageControl = GetPageControl(nextPage);
                                AfterConversionCheckListPageControl afterConversionCheckListPageControlForConversionCompletePage = currentPageControl as AfterConversionCheckListPageControl;
                                if (afterConversionCheckListPageControlForConversionCompletePage != null)
                                {
                                    // The checklist page shows its payroll messages only when the
                                    // company has employees.
                                    afterConversionCheckListPageControlForConversionCompletePage.ShowPayrollInformationMessages(CompanyHasEmployees());
                                }

                                // The Close item is enabled again. From the checklist page,
                                // FormClosing closes without a confirmation.
                                EnableCloseBox(this, true);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);

                                // The form caption changes to match the checklist page.
                                this.Text = "After Conversion Checklist";
                                break;
                            #endregion ConversionComplete
                            #region AfterConversionCheckList
                            // Print the instructions on the page regarding what the user should do after
                            // the conversion is complete.
                            case PageIds.AfterConversionCheckList:

                                // Next, captioned Print here, prints the checklist with the
                                // company's long name and the image of the form's icon.
                                AfterConversionCheckListPageControl afterConversionCheckListPageControl = currentPageControl as AfterConversionCheckListPageControl;
                                if (afterConversionCheckListPageControl != null)
                                {
                                    afterConversionCheckListPageControl.DoPrintAfterConversionCheckList(m_conversionController.CompanyLongName, m_Icon.Image);
                                }
                                break;
                                #endregion
                        }
                        break;
                    #endregion Next
                    #region Back
                    // if the back button is clicked, the previous page is shown.
                    case WizardButton.Back:
                        // Back defaults to the previous page. Several cases move further to mirror
                        // the skips made going forward.
                        nextPage = currentPage - 1;
                        switch (currentPage)
                        {
                            #region SpecifyModeQuickbooks Company data to be imported.
                            // Back button at the SpecifyModeQuickbooks page restores the selected company data.
                            
                            case PageIds.SpecifyQBCompanyData:
                            
                                // Restores the select-company fields from the parameters saved on
                                // the way forward.
                                currentPageControl = GetPageControl(nextPage);
                                getCompanyData(nextPage);
                                EnableButtons(new Button[] { wizard1.Button4 });
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);

                                break;
                            #endregion
                            // Back Button on the SelectCompany page
                            #region GoBack
                            case PageIds.SelectCompany:

                                // Getting an instance of the page that you will soon be Navigating to
                                currentPageControl = GetPageControl(nextPage);

                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);

                                // Back to Welcome: Button3 is disabled, Next is enabled and the
                                // file search stops.
                                DisableButtons(new Button[] { wizard1.Button3 });
                                EnableButtons(new Button[] { wizard1.Button4 });

                                //Stopping the QB Company File Observer once the wizard moves 
                                //away from the SelectCompanyPage
                                selectCompanyPageControl.StopSearch();

                                m_isFormCloseAllowed = true;
                                break;
                            #endregion GoBack
                            #region BackToQBCompanyData
                            // Back Button on the flavor selection page.
                            case PageIds.SpecifyPAWFlavor:
                                // Back from the flavor page moves only when multiple flavors are
                                // enabled; otherwise nothing happens.
                                currentPageControl = GetPageControl(nextPage);
                                if (FlavorManager.FeatureEnabled("Multiple Flavors"))
                                {
                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);
                                }

                                break;
                            #endregion BackToQBCompanyData
                            #region Back to SpecifyPAWFlavor

                            // Back Button on the box that asks the user to open the company in QuickBooks.
                            case PageIds.OpenCompanyInQB:
                                // Without multiple flavors, Back skips the flavor page: 4 - 1 - 1
                                // gives SpecifyQBCompanyData (2). MapJobs is reset and monitoring
                                // of the company file stops.
                                if (!FlavorManager.FeatureEnabled("Multiple Flavors"))
                                {
                                    nextPage = nextPage - 1;
                                }
                                currentPageControl = GetPageControl(nextPage);
                                m_conversionController.ConversionModel.Parameters.MapJobs = false;
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);

                                currentPageControl = GetPageControl(currentPage);
                                OpenCompanyPageControl openCompanyPageControl = (OpenCompanyPageControl)currentPageControl;
                                openCompanyPageControl.EndMonitorDatabaseState(false);
                                this.EnableButtons(new Button[] { wizard1.Button4 });
                                break;
                            #endregion Back to SpecifyPAWFlavor
                            #region GoBackToLoadCompany

                            // Back from SetupEmployeesAndPayroll to EmployessAndPayroll (18) with
                            // Button3 disabled.
                            case PageIds.SetupEmployeesAndPayroll:
                                currentPageControl = GetPageControl(nextPage);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                //Disabling the Next button.
                                DisableButtons(new Button[] { wizard1.Button3 });
                                break;
                            #endregion GoBackToLoadCompany
                            #region GoBackToConversionstatus
                            // Back from ConversionComplete to EnterEmployeeSalaryHistory (21)
                            // restores the Next caption and the Close item.
                            case PageIds.ConversionComplete:
                                currentPageControl = GetPageControl(nextPage);
                                wizard1.Button4.Text = NEXT;
                                EnableCloseBox(this, true);

                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                break;
                            #endregion GoBackToConversionstatus
                            #region GoBackToMissingAccountsNo
                            // Back to SalesAndExpenseDefaults (14) with Next enabled.
                            case PageIds.ReadyToConvert:
                                currentPageControl = GetPageControl(nextPage);

                                m_isFormCloseAllowed = true;
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);

                                EnableButtons(new Button[] { wizard1.Button4 });
                                break;
                            #endregion GoBackToMissingAccountsNo
                            #region GoBackToQuote

                            // Back to ReadyToConvert (15). Both review handlers are removed so the
                            // next visit registers them once.
                            case PageIds.ReviewLists:

                                currentPageControl = GetPageControl(nextPage);

                                // unregistering the events
                                ReviewListsPageControl reviewListsPageControl = GetPageControl(PageIds.ReviewLists) as ReviewListsPageControl;

                                if (reviewListsPageControl != null)
                                {
                                    reviewListsPageControl.ReviewListGrid.CellEndEdit -= new DataGridViewCellEventHandler(m_gridReviewLists_CellEndEdit);
                                    reviewListsPageControl.ReviewListCombo.SelectedIndexChanged -= ConversionWizard_SelectedIndexChangedFromReviewList;

                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);

                                    EnableButtons(new Button[] { wizard1.Button1, wizard1.Button2, wizard1.Button3, wizard1.Button4 });
                                }
                                break;
                            #endregion GoBackToQuote
                            #region GoBackToRequestForProposal
                                
                            // A monthly structure returns to FirstPeriodOfFiscalYear (13 - 1 - 1 =
                            // 11); otherwise Back returns to StructureOfFiscalYear (12). This
                            // matches the forward skip.
                            case PageIds.CostingMethod:
                                currentPageControl = GetPageControl(nextPage);

                                AccountingPeriodStructurePageControl accountingPeriodStructurePageControl = GetPageControl(PageIds.AccountingPeriodStructure) as AccountingPeriodStructurePageControl;

                                if (accountingPeriodStructurePageControl != null)
                                {
                                    if (accountingPeriodStructurePageControl.MonthlyAccountingPeriodRadioButton.Checked)
                                    {
                                        nextPage = (nextPage - 1);
                                    }

                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);

                                    if (accountingPeriodStructurePageControl.MonthlyAccountingPeriodRadioButton.Checked)
                                    {
                                        StructureOfFiscalYearPageControl structureOfFiscalYearPageControl = GetPageControl(PageIds.StructureOfFiscalYear) as StructureOfFiscalYearPageControl;
                                        if (structureOfFiscalYearPageControl != null)
                                        {
                                            structureOfFiscalYearPageControl.StructureOfFiscalYearPageControl_SetFocus();
                                        }
                                    }
                                }                                    
                                break;
                            #endregion GoBackToRequestForProposal
                            #region GoBackToAccountingPeriodStructure
                            // Non-monthly returns to AccountingPeriodStructure (12 - 1 - 1 = 10);
                            // monthly returns to FirstPeriodOfFiscalYear (11).
                            case PageIds.StructureOfFiscalYear:

                                currentPageControl = GetPageControl(nextPage);

                                accountingPeriodStructurePageControl = GetPageControl(PageIds.AccountingPeriodStructure) as AccountingPeriodStructurePageControl;

                                if (accountingPeriodStructurePageControl != null)
                                {
                                    if (accountingPeriodStructurePageControl.MonthlyAccountingPeriodRadioButton.Checked == false)
                                    {
                                        nextPage = (nextPage - 1);
                                    }

                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    this.Navigate(nextPage);
                                }                                    
                                break;
                            #endregion GoBackToAccountingPeriodStructure
                            #region Back to Missing Account Numbers
                            // Back from Quote to MissingAccountNos (6) and restarts ID editing in
                            // its grid.
                            case PageIds.Quote:
                                currentPageControl = GetPageControl(nextPage);

                                MissingAccountNumbersPageControl missingAccountNumbersPageControl = GetPageControl(PageIds.MissingAccountNos) as MissingAccountNumbersPageControl;

                                if (missingAccountNumbersPageControl != null)
                                {
                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    Navigate(nextPage);
                                    missingAccountNumbersPageControl.MissingAccountNumbersGrid.BeginEdit(true);
                                }
                                break;
                            #endregion Back to Missing Account Numbers
                            #region Back to Quote
                            // From MissingAccountNos, nextPage is LoadCompany (5), but navigation
                            // goes past the load and open pages: to SpecifyPAWFlavor (3) with
                            // multiple flavors, otherwise to SpecifyQBCompanyData (2).
                            // m_currentIndex still records 5.
                            case PageIds.MissingAccountNos:
                                currentPageControl = GetPageControl(nextPage);
                                missingAccountNumbersPageControl = GetPageControl(PageIds.MissingAccountNos) as MissingAccountNumbersPageControl;

                                if (missingAccountNumbersPageControl != null)
                                {
                                    // Reset the parameter for Map Jobs
                                    this.m_isFormCloseAllowed = true;
                                    m_conversionController.ConversionModel.Parameters.MapJobs = false;
                                    // we need to unregister the events because we are going back
                                    // we will register the same event in the missing accounts number page on next button
                                    missingAccountNumbersPageControl.MissingAccountNumbersGrid.CellBeginEdit -= new DataGridViewCellCancelEventHandler(ptgvMissingAcctNos_CellBeginEdit);
                                    missingAccountNumbersPageControl.MissingAccountNumbersGrid.CellEndEdit -= new DataGridViewCellEventHandler(ptgvMissingAcctNos_CellEndEdit);

                                    if (FlavorManager.FeatureEnabled("Multiple Flavors"))
                                    {
                                        Navigate((nextPage - 2));
                                    }
                                    else
                                    {
                                        Navigate((nextPage - 3));
                                    }
                                }                                    
                                break;
                            #endregion Back to Missing Account Numbers
                            #region Back to Accounting Method
                                
                            // Mirrors the forward path. With transactions, flavors 3 to 13 return
                            // to Proposal (8) and others to Quote (7). Lists-only conversions
                            // return to MissingAccountNos (9 - 1 - 2 = 6) with ID editing resumed.
                            case PageIds.AccountingMethod:
                        
                                currentPageControl = GetPageControl(nextPage);
                                if (QuickBooksConversionParameters.Instance.MapTransactions)
                                {
                                    int flavorCode = (int)GetPAWFlavorToCreate();

                                    if (flavorCode >= FIRST_NO_QUOTE_FLAVOR_CODE && flavorCode <= LAST_NO_QUOTE_FLAVOR_CODE)
                                    {
                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        SetFocusOnDays(nextPage);
                                        Navigate(nextPage);
                                    }
                                    else
                                    {
                                        nextPage = nextPage - 1;
                                        SetFocusOnDays(nextPage);
                                        // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                        this.Navigate(nextPage);
                                    }
                                }
                                else
                                {
                                    nextPage = nextPage - 2;

                                    // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                    Navigate(nextPage);

                                    MissingAccountNumbersPageControl missingAccountNumbersPageControl11 = GetPageControl(PageIds.MissingAccountNos) as MissingAccountNumbersPageControl;
                                    if (missingAccountNumbersPageControl11 != null)
                                    {
                                        missingAccountNumbersPageControl11.MissingAccountNumbersGrid.BeginEdit(true);
                                    }
                                }
                                break;
                            #endregion GoBackToaccountingmethod
                            #region Back to Ready to Convert
                            // Back from Proposal skips Quote: 8 - 1 - 1 gives MissingAccountNos
                            // (6).
                            case PageIds.Proposal:

                                currentPageControl = GetPageControl(nextPage);
                                nextPage = nextPage - 1;

                                Navigate(nextPage);

                                MissingAccountNumbersPageControl missingAccountNumbersPageControl1 = GetPageControl(PageIds.MissingAccountNos) as MissingAccountNumbersPageControl;
                                if (missingAccountNumbersPageControl1 != null)
                                {
                                    missingAccountNumbersPageControl1.MissingAccountNumbersGrid.BeginEdit(true);
                                }
                                break;
                            #endregion Back to Ready to Convert
                            #region Back to sales and expense default

                            // With transactions mapped, AccountingPeriodStructure was skipped
                            // going forward, so Back goes to AccountingMethod (11 - 1 - 1 = 9).
                            // Otherwise it goes to AccountingPeriodStructure (10).
                            case PageIds.FirstPeriodOfFiscalYear:
                                currentPageControl = GetPageControl(nextPage);
                                if (QuickBooksConversionParameters.Instance.MapTransactions == true)
                                {
                                    nextPage = nextPage - 1;
                                }
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                break;
                            #endregion Back to sales and expense default
                            #region Back to Accounting Method from Accounting Period Structure

                            case PageIds.AccountingPeriodStructure:
                                currentPageControl = GetPageControl(nextPage);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                break;
                            #endregion Back to Accounting Method from Accounting Period Structure
                            #region GoBackToStructureOfFiscalYear

                            // Chooses the page that led here: CostingMethod (13) when costing is
                            // offered, otherwise StructureOfFiscalYear or FirstPeriodOfFiscalYear
                            // as recorded in s_Check.
                            case PageIds.SalesAndExpenseDefaults:
                                if (IsCostingMethodAvailable() == true)
                                {
                                    nextPage = PageIds.CostingMethod;
                                }
                                else if (s_Check == false)
                                {
                                    nextPage = PageIds.StructureOfFiscalYear;
                                }
                                else
                                {
                                    nextPage = PageIds.FirstPeriodOfFiscalYear;
                                }
                                currentPageControl = GetPageControl(nextPage);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                this.EnableButtons(new Button[] { wizard1.Button4 });
                                break;
                            #endregion GoBackToSalseAndExpenseDefault
                            #region SalaryHistory
                            //In the salary history page ,back goes to different page as Next
                            case PageIds.EmployeeSalaryHistory:
                                 currentPageControl = GetPageControl(nextPage);
                                 // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                 this.Navigate(nextPage);
                                break;
                            #endregion
                            #region EnterSalaryHistory
                            //In the enter salary history page ,back goes to different page as Next
                            case PageIds.EnterEmployeeSalaryHistory:
                                currentPageControl = GetPageControl(nextPage);
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                break;
                            #endregion
                            #region GoBackToLoadCompany
                            // Back Button on the page that loads the Quickbooks Company.
                            case PageIds.LoadCompany:
                                // Back from LoadCompany skips OpenCompanyInQB: 5 - 1 - 1 gives
                                // SpecifyPAWFlavor (3).
                                currentPageControl = GetPageControl(nextPage);
                                this.m_isFormCloseAllowed = true;
                                nextPage = nextPage - 1;
                                // Always call the QuickBooksConversionWizard.Navigate() method to change pages
                                this.Navigate(nextPage);
                                break;
                            #endregion GoBacktoLoadCompany
                            #region After Conversion Check List
                            // Back on the checklist page closes the wizard.
                            case PageIds.AfterConversionCheckList:
                                {
                                    currentPageControl = GetPageControl(nextPage);
                                    Close();
                                    break;
                                }
                            #endregion
                        }
                        break;
                    #endregion Back
                    #region Cancel
                    // Cancel leaves the decision to FormClosing: a confirmation on most pages and
                    // the payroll prompt on the payroll pages.
                    case WizardButton.Cancel:
                        m_isFormCloseAllowed = true;
                        m_closeFormSilently = false;
                        Close();
                        break;
                    #endregion Cancel

                    #region Help
                    case WizardButton.Help:
                        break;
                    #endregion
                    #region Instruction
                    case WizardButton.Instruction:
                        break;
                    #endregion
                }

                // Recorded even when a case did not navigate, for example after a failed
                // validation.
                m_currentIndex = nextPage;
            }
            catch (Exception)
            {
               // Any exception in a case shows the generic error with the support number and
               // closes without a confirmation.
               errorMessage = GetFormattedUnExpectedErrorMessage();
               ZenvatoMessageBox.Show(this, 0, errorMessage, MessageBoxIcon.Error, MessageBoxExButtons.OK);

               m_isFormCloseAllowed = true;
               m_closeFormSilently = true;

               this.Close();
            }

        }
        #endregion Event handling

        #region Helper Methods
        /// <summary>
        /// Uses the installed product type. When multiple flavors are enabled, it uses the flavor
        /// chosen on the SpecifyPAWFlavor page instead.
        /// </summary>
        private FlavorManager.WelvivioProductTypeCode GetPAWFlavorToCreate()
        {
            FlavorManager.WelvivioProductTypeCode flavorSelected = FlavorManager.GetProductType();

            if (FlavorManager.FeatureEnabled("Multiple Flavors"))
            {
                flavorSelected = m_conversionController.ConversionModel.Parameters.PAWFlavorToCreate;
            }

            return flavorSelected;
        }
        #region Conversion Request WorkFlow Methods

        private void PostJournals()
        {
            // Posts all journals for the new company, passing the form's window handle.
            GeneralInterop.PostAllJournals(Handle, true);
        }

        /// <summary>
        /// Runs after an ID edit on the review grid. It maps the combo text to its list key and
        /// checks the edited cell against that list's map. If the cell passes, it re-checks the
        /// other rows still in error, since the edit may have freed an ID one of them wanted.
        /// </summary>
        private void m_gridReviewLists_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            RalnefenGrid grid = (RalnefenGrid)sender;
            // The combo is found inside the page control that GetPageControl added as the current
            // page's first control.
            ZenvatoComboBoxEx comboBox = (ZenvatoComboBoxEx)wizard1.CurrentPage.Controls[0].Controls["m_comboReviewList"];

            string reviewComboboxValue = string.Empty;

            if (comboBox.Text == "Employees/Sales Rep")
            {
                reviewComboboxValue = "Employees";
            }
            else if (comboBox.Text == "Inventory Items")
            {
                reviewComboboxValue = "InventoryItems";
            }
            else
            {
                reviewComboboxValue = comboBox.Text;
            }

            SortedList hashList = (SortedList)m_allListIDsHash[reviewComboboxValue];

            // Example: row A holds C01 and row B is edited to C01, so B is flagged as a duplicate.
            // Editing A to C03 succeeds and frees C01; the re-check then clears B's error and
            // stores B under C01.
            if (UpdateHashListFromAReviewListCell(grid, e.ColumnIndex, e.RowIndex, hashList))
            {
                UpdateHashListFromReviewListRowsInError(grid, e.ColumnIndex, hashList);
            }
        }

        protected void UpdateHashListFromReviewListRowsInError(RalnefenGrid grid, int currentCol, SortedList hashList)
        {
            foreach (DataGridViewRow currentRow in grid.Rows)
            {
                // Only rows with error text in the same column are checked again.
                if (currentRow.Cells[currentCol].ErrorText != String.Empty)
                {
                    UpdateHashListFromAReviewListCell(grid, currentCol, currentRow.Index, hashList);
                }
            }
        }

        /// <summary>
        /// Checks one cell. When it is valid, the row moves in hashList from the old key in column
        /// 2 to the trimmed new value, and that value is written into column 2. Returns the check
        /// result even if no row was stored under the old key.
        /// </summary>
        protected bool UpdateHashListFromAReviewListCell(RalnefenGrid grid, int currentCol, int currentRow, SortedList hashList)
        {
            string newKey;
            bool editOK = ValidateAReviewListCell(grid, currentCol, currentRow, hashList, out newKey);
            if (editOK)
            {
                DataGridViewCell IDCell = grid.Rows[currentRow].Cells[2];

                String key = IDCell.Value.ToString();
                // The old key comes from column 2, which holds the key the row is currently stored
                // under.
                DataRow dataRow = (DataRow)hashList[key];
                if (dataRow != null)
                {
                    //update hash
                    hashList.Remove(key);
                    hashList.Add(newKey, dataRow);
                    if (IDCell != null)
                    {
                        IDCell.Value = newKey;
                    }
                }
            }
            return editOK;
        }

        /// <summary>
        /// Sets ErrorText on the edited cell and returns true when it is empty. The value is
        /// trimmed; if it still equals column 2's key, any earlier error text is left unchanged.
        /// Otherwise the checks run in order: blank, duplicate key in hashList, then *, ? or +.
        /// </summary>
        protected bool ValidateAReviewListCell(RalnefenGrid grid, int currentCol, int currentRow, SortedList hashList, out string cellValue)
        {
            DataGridViewCell currentCell = grid.Rows[currentRow].Cells[currentCol];
            // A null cell value counts as empty, so clearing a cell gives the blank error.
            cellValue = currentCell.Value != null ? currentCell.Value.ToString().Trim() : String.Empty;
            DataGridViewCell IDCell = grid.Rows[currentRow].Cells[2];
            if (IDCell != null && cellValue != IDCell.Value.ToString())
            {
                Regex invalidIdCharacterRegex = new Regex("[\\*\\?\\+]");

                if (cellValue == String.Empty)
                {
                    currentCell.ErrorText = ERROR_ID_BLANK;
                }
                else if (hashList.ContainsKey(cellValue))
                {
                    currentCell.ErrorText = ERROR_ID_DUPLICATE;
                }
                else if (invalidIdCharacterRegex.IsMatch(cellValue))
                {
                    currentCell.ErrorText = ERROR_ID_INVALIDCHARACTERS;
                }
                else
                {
                    currentCell.ErrorText = String.Empty;
                }
            }
            return (currentCell.ErrorText == String.Empty);
        }

        #endregion Conversion Request WorkFlow Methods

        #region On Conversion Complete, DoCleanUp
        /// <summary>
        /// Decides what a close attempt does. It is blocked when closing is not allowed, runs a
        /// silent cleanup when m_closeFormSilently is set, and otherwise depends on m_currentIndex.
        /// </summary>
        private void ConversionWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_isFormCloseAllowed)
            {
                e.Cancel = true;
            }
            else
            {
                if (!m_closeFormSilently)
                {

                    // On the payroll pages the prompt does not close the form. No keeps the page;
                    // Yes also cancels the close but moves to ConversionComplete with the Close
                    // item greyed.
                    if (m_currentIndex == PageIds.EmployessAndPayroll ||
                        m_currentIndex == PageIds.EmployeeSalaryHistory ||
                        m_currentIndex == PageIds.SetupEmployeesAndPayroll ||
                        m_currentIndex == PageIds.EnterEmployeeSalaryHistory)
                    {
                        DialogResult messageBoxResult = ZenvatoMessageBox.Show(this, 0, "Since your company has been converted, selecting Cancel only stops the Employee and Payroll Setup process. Are you sure you want to cancel the Employee and Payroll Setup process?", MessageBoxIcon.Question, MessageBoxExButtons.YesNo, MessageBoxDefaultButton.Button2);
                        if (messageBoxResult == DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            e.Cancel = true;
                            switch (m_currentIndex)
                            {
                                case PageIds.EmployessAndPayroll:
                                case PageIds.EmployeeSalaryHistory:
                                case PageIds.SetupEmployeesAndPayroll:
                                case PageIds.EnterEmployeeSalaryHistory:
                                    PageIds nextPage = PageIds.ConversionComplete;
                                    m_currentIndex = nextPage;
                                    GetPageControl(nextPage);
                                    Navigate(nextPage);
                                    break;
                            }
                            m_isFormCloseAllowed = true;
                            this.DisableButtons(new Button[] { wizard1.Button2, wizard1.Button3 });
                            this.EnableButtons(new Button[] { wizard1.Button4 });
                            EnableCloseBox(this, false);
                        }
                    }
                    else if (m_currentIndex == PageIds.ConversionComplete)
                    {
                        // Closing from ConversionComplete shows the payroll reminder when there
                        // are employees, returns OK and cleans up.
                        ShowPayrollMessage();

                        this.DialogResult = DialogResult.OK;
                        m_isFormCloseAllowed = true;
                        m_closeFormSilently = true;
                        DoCleanUp();
                    }
                    else if (m_currentIndex == PageIds.AfterConversionCheckList)
                    {
                        this.DialogResult = DialogResult.OK;
                        m_isFormCloseAllowed = true;
                        m_closeFormSilently = true;
                        DoCleanUp();
                    }
                    else
                    {
                        // On any other page the user confirms first; Yes lets the close continue
                        // after DoCleanUp.
                        DialogResult messageBoxResult = ZenvatoMessageBox.Show(this, 0, "Are you sure you want to cancel the QuickBooks®-to-Sage 50 Conversion wizard?", MessageBoxIcon.Question, MessageBoxExButtons.YesNo, MessageBoxDefaultButton.Button2);
                        if (messageBoxResult == DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }

                        DoCleanUp();
                    }
                }
                else
                {
                    DoCleanUp();
                }
            }
        }

        /// <summary>
        /// After the form has closed, the new company is closed if the last recorded page was
        /// EnterEmployeeSalaryHistory or ConversionComplete.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            switch (m_currentIndex)
            {
                case PageIds.EnterEmployeeSalaryHistory:
                case PageIds.ConversionComplete:
                    GeneralInterop.CompanyClose(Handle, false);
                    break;
            }
        }

        /// <summary>
        /// Clean up object model objects, remove event handlers
        /// </summary>
        private void DoCleanUp()
        {
            // dont sit around forever waiting for quickbooks to start!
            SelectCompanyPageControl selectCompanyPageControl = (SelectCompanyPageControl)GetPageControl(PageIds.SelectCompany);
            // Stops the file search, closes the QuickBooks company, detaches the four controller
            // handlers and switches dispatcher notifications back on.
            if (selectCompanyPageControl != null)
            {
                selectCompanyPageControl.StopSearch();
            }
            m_conversionController.CloseCompany();

            // Removing with a new delegate instance works because delegates compare equal when
            // their target and method match.
            m_conversionController.CachingProgress -= new CachingStatusHandler(m_conversionController_CachingProgress);
            m_conversionController.LoadingProgress -= new CachingProgressHandler(m_conversionController_LoadingProgress);
            m_conversionController.MappingProgress -= new ImportProgressHandler(m_conversionController_MappingProgress);
            m_conversionController.PostJournals -= new PostJournalHandler(m_conversionController_PostJournals);

                EventDispatcher.Instance.LegacyNotificationsEnabled = true;
                EventDispatcher.Instance.ManagedNotificationsEnabled = true;
        }

        #endregion On Conversion Complete, DoCleanUp

        #region Control Initialization, Navigation, Validation

        /// <summary>
        /// Focuses the days box of whichever page type nextPageIndex names, testing for the
        /// proposal page first and then the quote page.
        /// </summary>
        private void SetFocusOnDays(PageIds nextPageIndex)
        {
            // Show the Send Estimate page.
            BasePageControl currentPageControl = GetPageControl(nextPageIndex);
            SpecifyProposalCompletePageControl specifyProposalCompletePageControl = currentPageControl as SpecifyProposalCompletePageControl;
            if (specifyProposalCompletePageControl != null)
            {
                specifyProposalCompletePageControl.ProposalDaysTextBox.Focus();
            }
            else
            {
                // Show the specify quote days page.
                SpecifyQuoteGoodPageControl specifyQuoteGoodPageControl = currentPageControl as SpecifyQuoteGoodPageControl;
                if (specifyQuoteGoodPageControl != null)
                {
                    specifyQuoteGoodPageControl.QuoteDaysTextBox.Focus();
                }
            }
        }
        /// <summary>
        /// Binds both account drop-downs to one QBAccountInfo list built from GenerateChartIDs,
        /// with one entry per account number in key order.
        /// </summary>
        private void BindSalesExpenseDropDowns(PageIds nextPageIndex)
        {
            // Getting an instance of the page that you will soon be Navigating to
            BasePageControl currentPageControl = GetPageControl(PageIds.SalesAndExpenseDefaults);
            SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPageControl = currentPageControl as SalesAndExpenseDefaultsPageControl;

            if (salesAndExpenseDefaultsPageControl != null)
            {
                // This sort list contains list of accounts retained in the wizard 
                // after user clicks next on missing accounts page
                SortedList chartAccountIDList = m_conversionController.GenerateChartIDs();
                BasicList<QBAccountInfo> chartAccountIDListClone = new BasicList<QBAccountInfo>();
                // Columns are cleared before they are added, so revisiting the page does not
                // duplicate them.
                salesAndExpenseDefaultsPageControl.SalesAccountSDE.Columns.Clear();
                salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Columns.Clear();
                foreach (string accountNumber in chartAccountIDList.Keys)
                {
                    QBAccountInfo acctInfoBasicList = new QBAccountInfo();
                    ChartOfAccountDataSet.ChartOfAccountRow chartOfAccountRow = (ChartOfAccountDataSet.ChartOfAccountRow)chartAccountIDList[accountNumber];
                    acctInfoBasicList.AccountNumber = accountNumber;
                    acctInfoBasicList.Description = chartOfAccountRow.Name;
                    acctInfoBasicList.AccountType = chartOfAccountRow.AccountType;
                    chartAccountIDListClone.Add(acctInfoBasicList);
                }

                salesAndExpenseDefaultsPageControl.SalesAccountSDE.AddColumn(NUMBER_SDE_COLUMN_NAME, NUMBER_SDE_COLUMN_HEADER_NAME, true, 100);
                salesAndExpenseDefaultsPageControl.SalesAccountSDE.AddColumn(DESCRIPTION_SDE_COLUMN_NAME, DESCRIPTION_SDE_COLUMN_HEADER_NAME, false, 100);
                salesAndExpenseDefaultsPageControl.SalesAccountSDE.AddColumn(TYPE_SDE_COLUMN_NAME, TYPE_SDE_COLUMN_HEADER_NAME, false, 100);
                salesAndExpenseDefaultsPageControl.SalesAccountSDE.DataSource = chartAccountIDListClone;

                salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.AddColumn(NUMBER_SDE_COLUMN_NAME, NUMBER_SDE_COLUMN_HEADER_NAME, true, 100);
                salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.AddColumn(DESCRIPTION_SDE_COLUMN_NAME, DESCRIPTION_SDE_COLUMN_HEADER_NAME, false, 100);
                salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.AddColumn(TYPE_SDE_COLUMN_NAME, TYPE_SDE_COLUMN_HEADER_NAME, false, 100);
                salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.DataSource = chartAccountIDListClone;
            }
        }

        private void CacheAllEntities()
        {
            try
            {
                LoadQBCompanyPageControl loadQBCompanyPageControl2 = GetPageControl(PageIds.LoadCompany) as LoadQBCompanyPageControl;

                if (loadQBCompanyPageControl2 != null)
                {
                    loadQBCompanyPageControl2.DBLoadStatusLabel.Text = "QuickBooks Company file loaded";
                    loadQBCompanyPageControl2.DBLoadStatusLabel.Text = "Loading all Entities";
                    // Starts loading every entity in the background. Loading reports reach
                    // m_conversionController_LoadingProgress, which updates this page.
                    this.m_conversionController.LoadAllEntitiesAsync();
                }
            }
            catch (Exception)
            {
                // If loading cannot start, the wizard shows the generic error and closes.
                string errorMessage = GetFormattedUnExpectedErrorMessage();
                ZenvatoMessageBox.Show(this, 0, errorMessage, MessageBoxIcon.Error, MessageBoxExButtons.OK);

                m_isFormCloseAllowed = true;
                m_closeFormSilently = true;

                this.Close();
            }

        }

        private string GetFormattedUnExpectedErrorMessage()
        {
            // Formats UNEXPECTED_ERROR with the support phone in its {0} placeholder.
            var customerSupportNumber = GeneralInterop.GetContactInfoString(ContactInfoKey.ToolTemplateSupportPhone);
            return string.Format(UNEXPECTED_ERROR, customerSupportNumber);
        }

        /// <summary>
        /// Replaces m_missingAccountHash with a new chart-of-accounts map and fills the grid with
        /// name, type, account number and key. Only column 3 (the key) stays editable, and rows are
        /// sorted by account number.
        /// </summary>
        private void BindMissingAccountNumbers(PageIds nextPageIndex)
        {
            MissingAccountNumbersPageControl missingAccountNumbersPageControl = GetPageControl(PageIds.MissingAccountNos) as MissingAccountNumbersPageControl;

            if (missingAccountNumbersPageControl != null)
            {
                m_missingAccountHash = m_conversionController.GenerateChartIDs();

                missingAccountNumbersPageControl.MissingAccountNumbersGrid.Rows.Clear();
                foreach (string key in m_missingAccountHash.Keys)
                {
                    ChartOfAccountDataSet.ChartOfAccountRow chartOfAccountRow = (ChartOfAccountDataSet.ChartOfAccountRow)m_missingAccountHash[key];
                    missingAccountNumbersPageControl.MissingAccountNumbersGrid.Rows.Add(
                        new object[]
                                 {
                                     chartOfAccountRow.Name,
                                     chartOfAccountRow.AccountType,
                                     chartOfAccountRow.AccountNumber,
                                     key
                                 });
                }
                missingAccountNumbersPageControl.MissingAccountNumbersGrid.Columns[0].ReadOnly = true;
                missingAccountNumbersPageControl.MissingAccountNumbersGrid.Columns[1].ReadOnly = true;
                missingAccountNumbersPageControl.MissingAccountNumbersGrid.Columns[2].ReadOnly = true;

                missingAccountNumbersPageControl.MissingAccountNumbersGrid.Sort(missingAccountNumbersPageControl.MissingAccountNumbersGrid.Columns[2], System.ComponentModel.ListSortDirection.Ascending);
            }
        }       

        /// <summary>
        /// Callers pass explicit arrays, and each button in them is enabled in turn.
        /// </summary>
        private void EnableButtons(params Button[] wizardButtons)
        {
            foreach (Button button in wizardButtons)
            {
                button.Enabled = true;
            }
        }

        private void DisableButtons(params Button[] wizardButtons)
        {
            foreach (Button button in wizardButtons)
            {
                button.Enabled = false;
            }
        }
        /// <summary>
        /// Set conversion parameters based on action on current page, when the users
        /// presses the next button.
        /// </summary>
        /// <param name="currentIndex"></param>
        /// <param name="currentPage"></param>
        private void SetParamsOnNextButton(PageIds currentIndex, BasePageControl currentPage)
        {
            // Copies the page's input into the controller's parameters. Any exception, such as a
            // day count that is not a number, shows message 816 and returns normally, so the
            // caller still navigates.
            try
            {
                switch (currentIndex)
                {
                    // Select Company
                    case PageIds.SelectCompany:
                        // getCompanyData reads these parameters back if the user returns to this
                        // page.
                        m_conversionController.ConversionModel.Parameters.DataPath =
                            ((SelectCompanyPageControl)currentPage).QBCompanyFileName;
                        m_conversionController.ConversionModel.Parameters.CompanyName =
                            ((SelectCompanyPageControl)currentPage).CompanyFileName;
                        m_conversionController.ConversionModel.Parameters.Version =
                            ((SelectCompanyPageControl)currentPage).Version;
                        m_conversionController.ConversionModel.Parameters.LastOpenedDate =
                            ((SelectCompanyPageControl)currentPage).CompanyLastDateOpened;
                        m_conversionController.ConversionModel.Parameters.CompanyPath =
                            ((SelectCompanyPageControl)currentPage).CompanyFolder;
                        break;

                    // Specify QuickBooks Data
                    case PageIds.SpecifyQBCompanyData:
                        // The same version test as GetPageControl decides which page type to
                        // expect, so the cast matches the control actually shown.
                        ISpecifyQBData qBDataPageControl;
                        if (ShowConversionOfListsDataOnly)
                        {
                            qBDataPageControl = currentPage as SpecifyQBListDataPageControl;
                        }
                        else
                        {
                            qBDataPageControl = currentPage as SpecifyQBCompanyDataPageControl;
                        }
                        QBDataSelection dataSelected = qBDataPageControl.DataSelected;
                        switch (dataSelected)
                        {
                            // All: transactions and jobs are mapped without a date range, and all
                            // five lists are selected.
                            case QBDataSelection.All:
                                m_conversionController.ConversionModel.Parameters.MapTransactions = true;
                                m_conversionController.ConversionModel.Parameters.MapJobs = true;
                                m_conversionController.ConversionModel.Parameters.TransactionsFromDate = String.Empty;
                                m_conversionController.ConversionModel.Parameters.TransactionsToDate = String.Empty;
                                //All lists
                                AddAllLists();
                                break;
                            case QBDataSelection.ListsAndTransactions:
                                m_conversionController.ConversionModel.Parameters.MapTransactions = true;
                                m_conversionController.ConversionModel.Parameters.MapJobs = true;
                                // Only the full data page has a from date; the list page leaves
                                // TransactionsFromDate unchanged.
                                if (!ShowConversionOfListsDataOnly)
                                {
                                    SpecifyQBCompanyDataPageControl specifyQBCompanyDataPageControl = qBDataPageControl as SpecifyQBCompanyDataPageControl;
                                    string transactionDate =
                                      specifyQBCompanyDataPageControl.TransactionsFrom.Value.ToShortDateString();

                                    if (transactionDate != DEFAULT_DATE)
                                    {
                                        m_conversionController.ConversionModel.Parameters.TransactionsFromDate =
                                            transactionDate;
                                    }
                                }
                                AddAllLists();
                                break;
                            // ListsOnly: no transactions, and SelectedLists becomes exactly the
                            // checked lists, which may be none.
                            case QBDataSelection.ListsOnly:
                                m_conversionController.ConversionModel.Parameters.MapTransactions = false;
                                ArrayList list = GetSelectedLists(qBDataPageControl);
                                if (list != null)
                                {
                                    m_conversionController.ConversionModel.Parameters.SelectedLists = list;
                                }
                                break;
                            default:
                                // Any other selection throws here and ends in the catch below.
                                throw new Exception("unknown");
                        }
                        break;

                    // Specify QB to PAW flavor - if flavor option enabled, we need to check the selected flavor from the combo
                    case PageIds.SpecifyPAWFlavor:                       
                        // A null selection leaves PAWFlavorToCreate unchanged.
                        SpecifyPAWFlavorPageControl specifyPAWFlavorPageControl = currentPage as SpecifyPAWFlavorPageControl;

                        if (specifyPAWFlavorPageControl != null)
                        {
                            PAWFlavor flavorSelected = specifyPAWFlavorPageControl.PAWFlavorComboBox.SelectedItem as PAWFlavor;

                            if (flavorSelected != null)
                            {
                                m_conversionController.ConversionModel.Parameters.PAWFlavorToCreate =
                                flavorSelected.FlavorID;
                            }
                        }
                        break;
                    // Quote
                    case PageIds.Quote:
                        SpecifyQuoteGoodPageControl specifyQuoteGoodPageControl = currentPage as SpecifyQuoteGoodPageControl;

                        if (specifyQuoteGoodPageControl != null)
                        {
                            // Empty text stores 0. Text that is not a whole number throws
                            // FormatException, which the catch reports, and QuoteDays keeps its
                            // old value.
                            string quoteDaysEntered = specifyQuoteGoodPageControl.QuoteDaysTextBox.Text.Trim();
                            m_conversionController.ConversionModel.Parameters.QuoteDays =
                                (quoteDaysEntered == String.Empty ? 0 : Convert.ToInt32(quoteDaysEntered));
                        }
                        break;
                    // Expires after (days):
                    case PageIds.Proposal:
                        SpecifyProposalCompletePageControl specifyProposalCompletePageControl = currentPage as SpecifyProposalCompletePageControl;

                        if (specifyProposalCompletePageControl != null)
                        {
                            // Follows the same rule as the quote days.
                            string proposalDaysEntered = specifyProposalCompletePageControl.ProposalDaysTextBox.Text.Trim();

                            m_conversionController.ConversionModel.Parameters.ProposalDays =
                                (proposalDaysEntered == String.Empty ? 0 : Convert.ToInt32(proposalDaysEntered));
                        }
                        break;
                    case PageIds.AccountingMethod:
                        AccountingMethodPageControl accountingMethodPageControl = currentPage as AccountingMethodPageControl;
                        if (accountingMethodPageControl != null)
                        {
                            m_conversionController.ConversionModel.Parameters.AccoutingMethod = (accountingMethodPageControl.AccrualRadioButton.Checked == true) ? ACCRUAL : CASH;
                        }
                        break;
                    case PageIds.AccountingPeriodStructure:
                        AccountingPeriodStructurePageControl accountingPeriodStructurePageControl = currentPage as AccountingPeriodStructurePageControl;
                        if (accountingPeriodStructurePageControl != null)
                        {
                            // The period count is reset to 12 each time; StructureOfFiscalYear may
                            // set another value later.
                            m_conversionController.ConversionModel.Parameters.AccountingPeriodType =
                                (accountingPeriodStructurePageControl.MonthlyAccountingPeriodRadioButton.Checked == true)
                                    ? MONTHLY_ACCOUNTING_PERIODS
                                    : NON_MONTHLY_ACCOUNTING_PERIODS;
                            m_conversionController.ConversionModel.Parameters.NoOfAccountingPeriods = 12;
                        }
                        break; // switch (indexPage)

                    case PageIds.FirstPeriodOfFiscalYear:
                        FirstPeriodOfFiscalYearPageControl firstPeriodOfFiscalYearPageControl = currentPage as FirstPeriodOfFiscalYearPageControl;
                        if (firstPeriodOfFiscalYearPageControl != null)
                        {
                            // Months are stored 0-based from SelectedIndex and years from the
                            // selected item text. For example, April 2012 stores month 3 and year
                            // 2012, which gives TransactionCheckDate 1 April 2012.
                            m_conversionController.ConversionModel.Parameters.StartFiscalMonth = firstPeriodOfFiscalYearPageControl.MonthCombo.SelectedIndex;
                            m_conversionController.ConversionModel.Parameters.StartFiscalYear = Convert.ToInt32(firstPeriodOfFiscalYearPageControl.YearCombo.SelectedItem);
                            m_conversionController.ConversionModel.Parameters.StartDataMonth = firstPeriodOfFiscalYearPageControl.StartDateMonthCombo.SelectedIndex;
                            m_conversionController.ConversionModel.Parameters.StartDataYear = Convert.ToInt32(firstPeriodOfFiscalYearPageControl.StartDateYearCombo.SelectedItem);

                            m_conversionController.ConversionModel.Parameters.FirstPayrollYear = Convert.ToInt32(firstPeriodOfFiscalYearPageControl.FirstPayrollYearCombo.SelectedItem);

                            // The transaction check date is the 1st of the start fiscal month.
                            m_conversionController.ConversionModel.Parameters.TransactionCheckDate = new DateTime(m_conversionController.ConversionModel.Parameters.StartFiscalYear, m_conversionController.ConversionModel.Parameters.StartFiscalMonth + 1, 1);
                            m_conversionController.ConversionModel.Parameters.CostingMethod = AVERAGE_COSTING;
                        }
                        break;

                    case PageIds.StructureOfFiscalYear:
                        StructureOfFiscalYearPageControl structureOfFiscalYearPageControl = currentPage as StructureOfFiscalYearPageControl;
                        if (structureOfFiscalYearPageControl != null)
                        {
                            // No selection gives 12 periods; otherwise the item text is converted
                            // to a number.
                            m_conversionController.ConversionModel.Parameters.NoOfAccountingPeriods = (structureOfFiscalYearPageControl.NumberOfPeriodsComboBox.SelectedIndex == -1) ? 12 : Convert.ToInt32(structureOfFiscalYearPageControl.NumberOfPeriodsComboBox.SelectedItem);
                            m_conversionController.ConversionModel.Parameters.FiscalYearStartDate = structureOfFiscalYearPageControl.DateStartDatePicker.Value;

                            m_conversionController.ConversionModel.Parameters.FirstPayrollYearEnteredData = Convert.ToInt32(structureOfFiscalYearPageControl.FirstPayrollYearComboBox.SelectedItem);
                            m_conversionController.ConversionModel.Parameters.FirstPeriodEnteredData = Convert.ToInt32(structureOfFiscalYearPageControl.FirstPeriodOfDataComboBox.SelectedItem);

                            // Here the check date is the fiscal year start date itself.
                            m_conversionController.ConversionModel.Parameters.TransactionCheckDate = m_conversionController.ConversionModel.Parameters.FiscalYearStartDate;
                            m_conversionController.ConversionModel.Parameters.CostingMethod = AVERAGE_COSTING;
                        }
                        break;
                    case PageIds.CostingMethod:
                        CostingMethodPageControl costingMethodPageControl = currentPage as CostingMethodPageControl;
                        if (costingMethodPageControl != null)
                        {
                            // FIFO takes priority, then LIFO, and average costing is used
                            // otherwise.
                            if (costingMethodPageControl.FIFORadioButton.Checked)
                            {
                                m_conversionController.ConversionModel.Parameters.CostingMethod = FIFO;
                            }
                            else if (costingMethodPageControl.LIFORadioButton.Checked)
                            {

                                m_conversionController.ConversionModel.Parameters.CostingMethod = LIFO;

                            }
                            else
                            {
                                m_conversionController.ConversionModel.Parameters.CostingMethod = AVERAGE_COSTING;
                            }
                        }
                        break;

                    //Review List
                    case PageIds.ReadyToConvert:
                        //Update the Conversion Date on the Model
                        m_conversionController.ConversionModel.Parameters.ConversionDate = DateTime.Today;

                        break;
                    case PageIds.SalesAndExpenseDefaults:
                        SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPageControl = currentPage as SalesAndExpenseDefaultsPageControl;

                        if (salesAndExpenseDefaultsPageControl != null)
                        {
                            // This sort list contains list of accounts retained in the wizard 
                            // after user clicks next on missing accounts page
                            SortedList chartAccountIDList = m_conversionController.GenerateChartIDs();
                            // Walks the chart to find the row whose account number equals each
                            // drop-down text, and stores that row's Key as the default income or
                            // expense account. A text that matches no account leaves the previous
                            // value.
                            foreach (string key in chartAccountIDList.Keys)
                            {
                                ChartOfAccountDataSet.ChartOfAccountRow chartOfAccountRow = (ChartOfAccountDataSet.ChartOfAccountRow)chartAccountIDList[key];
                                if (salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text == key)
                                {
                                    DefaultQBAccountNumbers.Instance.IncomeAccountNumber = chartOfAccountRow.Key;
                                }


                                if (salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Text == key)
                                {
                                    DefaultQBAccountNumbers.Instance.ExpenseAccountNumber = chartOfAccountRow.Key;
                                }
                            }
                            // The texts themselves are also stored as the default account numbers
                            // that SetConvertData shows.
                            m_conversionController.ConversionModel.Parameters.DefaultSalesAccount = salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text;
                            m_conversionController.ConversionModel.Parameters.DefaultExpenseAccount = salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Text;
                        }
                        break;
                }
            }
            catch (Exception)
            {
                ZenvatoMessageBox.Show(this, 816, "Sage 50 Conversion", MessageBoxIcon.Error, MessageBoxExButtons.OK | MessageBoxExButtons.Help);
            }
        }
        /// <summary>
        /// Fixed order: Customers, Jobs, Employees, InventoryItems, Vendors. This order becomes the
        /// order of the review combo.
        /// </summary>
        private void AddAllLists()
        {
            m_conversionController.ConversionModel.Parameters.SelectedLists.Clear();
            m_conversionController.ConversionModel.Parameters.SelectedLists.Add(CUSTOMERS_REVIEW_LIST);
            m_conversionController.ConversionModel.Parameters.SelectedLists.Add(JOBS_REVIEW_LIST);
            m_conversionController.ConversionModel.Parameters.SelectedLists.Add(EMPLOYEES_REVIEW_LIST);
            m_conversionController.ConversionModel.Parameters.SelectedLists.Add(INVENTORY_ITEMS_REVIEW_LIST);
            m_conversionController.ConversionModel.Parameters.SelectedLists.Add(VENDORS_REVIEW_LIST);
        }

        /// <summary>
        /// Order follows the checkboxes: customers, vendors, employees, inventory items, jobs.
        /// Choosing Jobs also turns MapJobs on.
        /// </summary>
        private ArrayList GetSelectedLists(ISpecifyQBData currentPage)
        {
            ArrayList selectedList = new ArrayList();
            selectedList.Clear();
            if (currentPage.CustomersCheckBox.Checked)
            {
                selectedList.Add(CUSTOMERS_REVIEW_LIST);
            }
            if (currentPage.VendorsCheckBox.Checked)
            {
                selectedList.Add(VENDORS_REVIEW_LIST);
            }
            if (currentPage.EmployeesCheckBox.Checked)
            {
                selectedList.Add(EMPLOYEES_REVIEW_LIST);
            }
            if (currentPage.InventoryItemsCheckBox.Checked)
            {
                selectedList.Add(INVENTORY_ITEMS_REVIEW_LIST);
            }
            if (currentPage.JobsCheckBox.Checked)
            {
                selectedList.Add(JOBS_REVIEW_LIST);
                m_conversionController.ConversionModel.Parameters.MapJobs = true;
            }

            return selectedList;
        }

        // Overload of Navigate function to allow navigation with an enum
        public void Navigate(PageIds pageId)
        {
            try
            {
                // The enum value is passed as the page index.
                wizard1.Navigate((int)pageId);
            }
            catch (Exception)
            {
                // If navigation fails, the wizard shows the generic error and closes.
                string errorMessage = GetFormattedUnExpectedErrorMessage();
                ZenvatoMessageBox.Show(this, 0, errorMessage, MessageBoxIcon.Error, MessageBoxExButtons.OK);
                m_closeFormSilently = true;
                m_isFormCloseAllowed = true;
                this.Close();
            }
        }

        /// <summary>
        /// Returns the page's control and creates it on first use. Each page holds at most one
        /// control, at Controls[0], named after its PageIds value and docked to fill.
        /// </summary>
        protected BasePageControl GetPageControl(PageIds pageId)
        {
            WizardPage page = null;
            BasePageControl pageControl = null;

            page = wizard1.Pages[(int)pageId];

            //Need to get rid of control we may have added before,
            //so it can be re-added with potentially new handlers
            //right now only SpecifyQBCompanyData could involve
            //a switch between SpecifyQBListDataPageControl and SpecifyQBCompanyDataPageControl
            if (pageId == PageIds.SpecifyQBCompanyData && page.Controls.Count > 0)
            {
                // SpecifyQBCompanyData is the only page whose control type depends on the version.
                // An existing control of the wrong type is removed and recreated below, and the
                // full data page's date handler is detached first.
                if (ShowConversionOfListsDataOnly)
                {
                    SpecifyQBCompanyDataPageControl specifyQBCompanyDataPageControlOld = page.Controls[0] as SpecifyQBCompanyDataPageControl;
                    if (specifyQBCompanyDataPageControlOld != null)
                    {
                        specifyQBCompanyDataPageControlOld.TransactionFromDateChanged -=
                                specifyQBCompanyDataPageControl_TransactionFromDateChanged;

                        page.Controls.RemoveAt(0);
                    }
                }
                else
                {
                    SpecifyQBListDataPageControl specifyQBListDataPageControlOld = page.Controls[0] as SpecifyQBListDataPageControl;

                    if (specifyQBListDataPageControlOld != null)
                    {
                        page.Controls.RemoveAt(0);
                    }
                }
            }

            // Pages that already hold a control keep it, so page state survives moving Back and
            // Next.
            if (page.Controls.Count == 0)
            {
                switch (pageId)
                {
                    case PageIds.Welcome:
                        pageControl = new WelcomePageControl();
                        break;
                    case PageIds.SelectCompany:
                        SelectCompanyPageControl selectCompanyPageControl = new SelectCompanyPageControl();
                        // CompanySelected enables or disables Next depending on whether a file is
                        // selected.
                        selectCompanyPageControl.CompanySelected +=
                                new CompanySelectedHandler(SelectCompanyPageControl_CompanySelected);
                        pageControl = selectCompanyPageControl;
                        break;
                    case PageIds.SpecifyQBCompanyData:
                        if (ShowConversionOfListsDataOnly)
                        {
                            pageControl = new SpecifyQBListDataPageControl();
                        }
                        else
                        {
                            SpecifyQBCompanyDataPageControl specifyQBCompanyDataPageControl = 
                                                 new SpecifyQBCompanyDataPageControl();
                           specifyQBCompanyDataPageControl.TransactionFromDateChanged +=
                                   specifyQBCompanyDataPageControl_TransactionFromDateChanged;
                           pageControl = specifyQBCompanyDataPageControl;
                        }
                        break;
                    case PageIds.SpecifyPAWFlavor:
                        pageControl = new SpecifyPAWFlavorPageControl();
                        break;
                    case PageIds.OpenCompanyInQB:
                        pageControl = new OpenCompanyPageControl();
                        break;
                    case PageIds.LoadCompany:
                        pageControl = new LoadQBCompanyPageControl();
                        break;
                    case PageIds.MissingAccountNos:
                        pageControl = new MissingAccountNumbersPageControl();
                        break;
                    case PageIds.Quote:
                        pageControl = new SpecifyQuoteGoodPageControl();
                        break;
                    case PageIds.Proposal:
                        pageControl = new SpecifyProposalCompletePageControl();
                        break;
                    case PageIds.AccountingMethod:
                        pageControl = new AccountingMethodPageControl();
                        break;
                    case PageIds.AccountingPeriodStructure:
                        pageControl = new AccountingPeriodStructurePageControl();
                        break;
                    case PageIds.FirstPeriodOfFiscalYear:
                        pageControl = new FirstPeriodOfFiscalYearPageControl();
                        break;
                    case PageIds.StructureOfFiscalYear:
                        pageControl = new StructureOfFiscalYearPageControl();
                        break;
                    case PageIds.CostingMethod:
                        pageControl = new CostingMethodPageControl();
                        break;
                    case PageIds.SalesAndExpenseDefaults:
                        pageControl = new SalesAndExpenseDefaultsPageControl();
                        break;
                    case PageIds.ReadyToConvert:
                        pageControl = new ReadyToConvertPageControl();
                        break;
                    case PageIds.ReviewLists:
                        pageControl = new ReviewListsPageControl();
                        break;
                    case PageIds.ConversionStatus:
                        pageControl = new ConversionStatusPageControl();
                        break;
                    case PageIds.EmployessAndPayroll:
                        pageControl = new EmployeesAndPayrollPageControl();
                        break;
                    case PageIds.SetupEmployeesAndPayroll:
                        pageControl = new SetupEmployeesAndPayrollPageControl();
                        break;
                    case PageIds.EmployeeSalaryHistory:
                        pageControl = new EmployeeSalaryHistoryPageControl();
                        break;
                    case PageIds.EnterEmployeeSalaryHistory:
                        pageControl = new EnterEmployeeSalaryHistoryPageControl();
                        break;
                    case PageIds.ConversionComplete:
                        pageControl = new ConversionCompletePageControl();
                        break;
                    case PageIds.AfterConversionCheckList:
                        pageControl = new AfterConversionCheckListPageControl();
                        break;
                    default:
                        break;
                }

                if (pageControl != null)
                {
                    pageControl.Name = pageId.ToString();
                    pageControl.Dock = DockStyle.Fill;
                    page.Controls.Add(pageControl);
                }
            }

            // Null when the page's first control is not a BasePageControl.
            return page.Controls[0] as BasePageControl;
        }
        /// <summary>
        /// Next needs a from date only when lists and transactions are selected; any other
        /// selection enables it.
        /// </summary>
        private void specifyQBCompanyDataPageControl_TransactionFromDateChanged(object sender, EventArgs e)
        {
            SpecifyQBCompanyDataPageControl specifyQBCompanyDataPageControl = sender as SpecifyQBCompanyDataPageControl;

            if (specifyQBCompanyDataPageControl != null)
            {
                if (specifyQBCompanyDataPageControl.DataSelected == QBDataSelection.ListsAndTransactions)
                {
                    if (specifyQBCompanyDataPageControl.TransactionsFrom.NullableValue.HasValue)
                    {
                        EnableButtons(new Button[] { wizard1.Button4 });
                    }
                    else
                    {
                        DisableButtons(new Button[] { wizard1.Button4 });
                    }
                }
                else
                {
                    EnableButtons(new Button[] { wizard1.Button4 });
                }
            }
        }        

        /* Column 3 of the grid holds the account ID entered by the user;
         * its error text tells whether the entered ID is blank, a duplicate or invalid.
         */
        private bool missingAccountsNoValidate()
        {
            // Returns true and shows a message for the first row whose ID cell (column 3) has
            // error text. The message depends on which error constant the cell holds, and that
            // cell is put into edit mode.
            bool hasErrors = false;
            MissingAccountNumbersPageControl missingAccountNumbersPageControl11 = GetPageControl(PageIds.MissingAccountNos) as MissingAccountNumbersPageControl;
            if (missingAccountNumbersPageControl11 != null)
            {
                int rowIndexWithError = -1;
                // first see if theres any errors... cant assume that other scenarios are invalid!
                foreach (DataGridViewRow currRow in missingAccountNumbersPageControl11.MissingAccountNumbersGrid.Rows)
                {

                    if (currRow.Cells[3].ErrorText != "")
                    {
                        hasErrors = true;
                        rowIndexWithError = currRow.Index;
                        break;
                    }
                }

                if (hasErrors == true)
                {
                    if (missingAccountNumbersPageControl11.MissingAccountNumbersGrid[3, rowIndexWithError].ErrorText == ERROR_ID_BLANK)
                    {
                        ZenvatoMessageBox.Show(
                               this,
                               123,
                               "One or more of your accounts do not have an ID. All accounts in Sage 50 must have an ID. Please review the list of accounts and enter the missing IDs.", MessageBoxIcon.Warning,
                               MessageBoxExButtons.OK);

                        missingAccountNumbersPageControl11.MissingAccountNumbersGrid[3, rowIndexWithError].Selected = true;
                        missingAccountNumbersPageControl11.MissingAccountNumbersGrid.BeginEdit(true);
                    }
                    else if (missingAccountNumbersPageControl11.MissingAccountNumbersGrid[3, rowIndexWithError].ErrorText == ERROR_ID_DUPLICATE)
                    {
                        ZenvatoMessageBox.Show(
                               this,
                               123,
                               "Two or more of the accounts listed have the same account ID. Each account in Sage 50 must have a unique ID. Review the list and make sure that there are no duplicate IDs.",
                               MessageBoxIcon.Warning,
                               MessageBoxExButtons.OK);
                        missingAccountNumbersPageControl11.MissingAccountNumbersGrid[3, rowIndexWithError].Selected = true;
                        missingAccountNumbersPageControl11.MissingAccountNumbersGrid.BeginEdit(true);
                    }
                    else if (missingAccountNumbersPageControl11.MissingAccountNumbersGrid[3, rowIndexWithError].ErrorText == ERROR_ID_INVALIDCHARACTERS)
                    {
                        ZenvatoMessageBox.Show(
                               this,
                               123,
                               "One or more of your account IDs contain an illegal character (no *'s, ?'s, or '+'s allowed). Please review the list of account IDs and remove any illegal characters.",
                               MessageBoxIcon.Warning,
                               MessageBoxExButtons.OK);
                        missingAccountNumbersPageControl11.MissingAccountNumbersGrid[3, rowIndexWithError].Selected = true;
                        missingAccountNumbersPageControl11.MissingAccountNumbersGrid.BeginEdit(true);
                    }
                }
            }

            return hasErrors;
        }

        /// <summary>
        /// Same check for the review grid's ID column (1). The list named in the message is the
        /// combo item at comboIdx, which may be the list shown before the current selection.
        /// </summary>
        private bool reviewListIDValidate(PageIds currPageIndex, int comboIdx)
        {
            bool hasErrors = false;
            string listName = string.Empty;

            BasePageControl page = GetPageControl(currPageIndex);
            RalnefenGrid grid = (RalnefenGrid)page.Controls["m_gridReviewLists"];
            // The combo is found through the current page's first control, as in
            // m_gridReviewLists_CellEndEdit.
            ZenvatoComboBoxEx combo = (ZenvatoComboBoxEx)wizard1.CurrentPage.Controls[0].Controls["m_comboReviewList"];

            int rowIndexWithError = -1;

            // first see if theres any errors... cant assume that other scenarios are invalid!
            foreach (DataGridViewRow currRow in grid.Rows)
            {
                if (currRow.Cells[1].ErrorText != "")
                {
                    hasErrors = true;
                    rowIndexWithError = currRow.Index;
                    break;
                }
            }

            // The display text picks the singular name used in the duplicate message, for example
            // "Inventory Items" gives "Inventory Item".
            String selListStr = (String)combo.Items[comboIdx];
            switch (selListStr)
            {
                case CUSTOMERS_REVIEW_LIST:
                    listName = "Customer";
                    break;
                case JOBS_REVIEW_LIST:
                    listName = "Job";
                    break;
                case "Inventory Items":
                    listName = "Inventory Item";
                    break;
                case "Employees/Sales Rep":
                    listName = "Employee/Sales Rep";
                    break;
                case VENDORS_REVIEW_LIST:
                    listName = "Vendor";
                    break;
            }

            if (hasErrors == true)
            {
                if (grid[1, rowIndexWithError].ErrorText == ERROR_ID_BLANK)
                {
                    // The plural display text is repeated in the message, for example "One or more
                    // of your Vendors do not have an ID."
                    ZenvatoMessageBox.Show(
                           this,
                           123,
                           "One or more of your " + selListStr + " do not have an ID. All " + selListStr + " in Sage 50 must have an ID. Please review the list of " + selListStr + " and enter the missing IDs.", MessageBoxIcon.Warning,
                           MessageBoxExButtons.OK);

                    grid[1, rowIndexWithError].Selected = true;
                    grid.BeginEdit(true);
                }
                else if (grid[1, rowIndexWithError].ErrorText == ERROR_ID_DUPLICATE)
                {
                    ZenvatoMessageBox.Show(
                           this,
                           123,
                           "Two or more of the " + selListStr + " listed have the same " + listName + " ID. Each " + listName + " in Sage 50 must have a unique ID. Review the list and make sure that there are no duplicate IDs.",
                           MessageBoxIcon.Warning,
                           MessageBoxExButtons.OK);
                    grid[1, rowIndexWithError].Selected = true;
                    grid.BeginEdit(true);
                }
                else if (grid[1, rowIndexWithError].ErrorText == ERROR_ID_INVALIDCHARACTERS)
                {
                    ZenvatoMessageBox.Show(
                           this,
                           123,
                           "One or more of your " + selListStr + " contain an illegal character (no *'s, ?'s, or '+'s allowed). Please review the list of " + selListStr + " and remove any illegal characters.",
                           MessageBoxIcon.Warning,
                           MessageBoxExButtons.OK);
                    grid[1, rowIndexWithError].Selected = true;
                    grid.BeginEdit(true);
                }

            }

            return hasErrors;
        }

        /// <summary>
        /// Writes the company name, version, last-opened date and folder saved in the parameters
        /// back into the SelectCompany control.
        /// </summary>
        private void getCompanyData(PageIds previousPageIndex)
        {
            // Getting an instance of the page that you will soon be Navigating to
            BasePageControl currentPageControl = GetPageControl(previousPageIndex);
            ((SelectCompanyPageControl)currentPageControl).CompanyFileName = m_conversionController.ConversionModel.Parameters.CompanyName;
            ((SelectCompanyPageControl)currentPageControl).Version = m_conversionController.ConversionModel.Parameters.Version;
            ((SelectCompanyPageControl)currentPageControl).CompanyLastDateOpened = m_conversionController.ConversionModel.Parameters.LastOpenedDate;
            ((SelectCompanyPageControl)currentPageControl).CompanyFolder = m_conversionController.ConversionModel.Parameters.CompanyPath;        
        }

        /// <summary>
        /// Fills the ReadyToConvert summary from the parameters and the cached QuickBooks data:
        /// method labels, period values, default accounts, and record counts for each selected list
        /// stacked below the accounts line.
        /// </summary>
        private void SetConvertData()
        {
            string dftSalesAccount;
            string dftExpenseAccount;

            ReadyToConvertPageControl readyToConvertPageControl = GetPageControl(PageIds.ReadyToConvert) as ReadyToConvertPageControl;
            readyToConvertPageControl.FileLabel.Text = QuickBooksConversionParameters.Instance.CompanyName;

            //FifthIndex Screen
            if (QuickBooksConversionParameters.Instance.AccoutingMethod == ACCRUAL)
            {
                readyToConvertPageControl.AccountingMethodLabel.Text = "Accrual";
            }
            else
            {
                readyToConvertPageControl.AccountingMethodLabel.Text = "Cash";
            }

            //SixthIndex Screen
            if (QuickBooksConversionParameters.Instance.CostingMethod == FIFO)
            {
                readyToConvertPageControl.InventoryCostingMethodLabel.Text = "FIFO (First In,First Out)";
            }
            else if (QuickBooksConversionParameters.Instance.CostingMethod == LIFO)
            {
                readyToConvertPageControl.InventoryCostingMethodLabel.Text = "LIFO (Last In,First Out)";
            }
            else
            {
                readyToConvertPageControl.InventoryCostingMethodLabel.Text = "AVERAGE";
            }

            if (QuickBooksConversionParameters.Instance.MapTransactions == false)
            {
                //SeventhIndex Screen
                readyToConvertPageControl.AccountingPeriodsLabel.Text = QuickBooksConversionParameters.Instance.NoOfAccountingPeriods.ToString();
            }
            else
            {
                // With transactions mapped, the label shows 12 regardless of the stored count.
                readyToConvertPageControl.AccountingPeriodsLabel.Text = "12";
            }

            if (QuickBooksConversionParameters.Instance.AccountingPeriodType == NON_MONTHLY_ACCOUNTING_PERIODS)
            {
                //LastIndex Screen
                readyToConvertPageControl.FirstPeriodLabel.Text = QuickBooksConversionParameters.Instance.FirstPeriodEnteredData.ToString();
            }
            else
            {
                // Monthly: the first period is the start month number, plus 12 when the start year
                // is not the current year. For example, start month index 2 (March) gives 3 in the
                // current year and 15 in any other year.
                int firstPeriod = QuickBooksConversionParameters.Instance.StartDataMonth + 1;
                int firstYear = QuickBooksConversionParameters.Instance.StartDataYear;
                DateTime startDate = DateTime.Now;

                if (firstYear != startDate.Year)
                {
                    firstPeriod += 12;
                }
                readyToConvertPageControl.FirstPeriodLabel.Text = firstPeriod.ToString();
            }

            dftSalesAccount = QuickBooksConversionParameters.Instance.DefaultSalesAccount.ToString();
            dftExpenseAccount = QuickBooksConversionParameters.Instance.DefaultExpenseAccount.ToString();

            //get chart of accounts for report, 
            IDictionary chartIDList = m_conversionController.GenerateChartIDs();
            // Labels read "number (name)", for example "4000 (Sales)".
            foreach (string key in chartIDList.Keys)
            {
                ChartOfAccountDataSet.ChartOfAccountRow chartOfAccountRow = (ChartOfAccountDataSet.ChartOfAccountRow)chartIDList[key];
                if (dftSalesAccount == key)
                {
                    readyToConvertPageControl.DefaultSalesAccountLabel.Text = dftSalesAccount + " (" + chartOfAccountRow.Name + ")";
                }
                if (dftExpenseAccount == key)
                {
                    readyToConvertPageControl.DefaultExpenseAccountLabel.Text = dftExpenseAccount + " (" + chartOfAccountRow.Name + ")";
                }
            }

            // Additonal filter required to remove non-transactable chart of account from the chart of account count that needs to be posted
            // Reading data from Conversion Model Data set to avoid any Performance overhead since All the data is cached in Conversion library
            int nonTransactableAccounts = 0;
            // NonPosting accounts are subtracted from the chart count, for example 120 accounts
            // with 5 NonPosting shows 115.
            foreach (ChartOfAccountDataSet.ChartOfAccountRow chartOfAccountRow in m_conversionController.ConversionModel.QBToPAWAdapter.ArgsDictionary["ChartOfAccount"].DataSet.Tables[0].Rows)
            {
                if (chartOfAccountRow.AccountType == "NonPosting")
                {
                    nonTransactableAccounts++;
                }
            }

            int totalAccountingCount = m_conversionController.GetEntityRecordCount("ChartOfAccount");
            readyToConvertPageControl.NumberOfAccountsLabel.Text = Convert.ToString(totalAccountingCount - nonTransactableAccounts);

            // Each list line shown goes 16 pixels below the previous one, at the accounts line's X
            // positions, so hidden lists leave no gap. With customers and inventory selected, they
            // sit at Y + 16 and Y + 32.
            int yCoordinate = readyToConvertPageControl.AccountsLabel.Location.Y;
            int xCoordinateforLabel = readyToConvertPageControl.AccountsLabel.Location.X;
            int xCoordinateforValue = readyToConvertPageControl.NumberOfAccountsLabel.Location.X;
            //LastIndex Screen
            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains(CUSTOMERS_REVIEW_LIST))
            {
                readyToConvertPageControl.NumberOfCustomersJobsLabel.Text = m_conversionController.GetEntityRecordCount("CustomerJob").ToString();
                yCoordinate = yCoordinate + 16;
                readyToConvertPageControl.CustomersJobsLabel.Visible = true;
                readyToConvertPageControl.NumberOfCustomersJobsLabel.Visible = true;
                readyToConvertPageControl.CustomersJobsLabel.Location = new Point(xCoordinateforLabel, yCoordinate);
                readyToConvertPageControl.NumberOfCustomersJobsLabel.Location = new Point(xCoordinateforValue, yCoordinate);
            }
            else
            {
                readyToConvertPageControl.CustomersJobsLabel.Visible = false;
                readyToConvertPageControl.NumberOfCustomersJobsLabel.Visible = false;
            }

            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains(VENDORS_REVIEW_LIST))
            {
                readyToConvertPageControl.NumberOfVendorsLabel.Text = m_conversionController.GetEntityRecordCount("Vendor").ToString();
                yCoordinate = yCoordinate + 16;
                readyToConvertPageControl.VendorsLabel.Visible = true;
                readyToConvertPageControl.NumberOfVendorsLabel.Visible = true;
                readyToConvertPageControl.VendorsLabel.Location = new Point(xCoordinateforLabel, yCoordinate);
                readyToConvertPageControl.NumberOfVendorsLabel.Location = new Point(xCoordinateforValue, yCoordinate);
            }
            else
            {
                readyToConvertPageControl.VendorsLabel.Visible = false;
                readyToConvertPageControl.NumberOfVendorsLabel.Visible = false;
            }

            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains(EMPLOYEES_REVIEW_LIST))
            {
                readyToConvertPageControl.NumberOfEmployeesSalesRepsLabel.Text = m_conversionController.GetEntityRecordCount("Employee").ToString();
                yCoordinate = yCoordinate + 16;
                readyToConvertPageControl.EmployeesSalesRepsLabel.Visible = true;
                readyToConvertPageControl.NumberOfEmployeesSalesRepsLabel.Visible = true;
                readyToConvertPageControl.EmployeesSalesRepsLabel.Location = new Point(xCoordinateforLabel, yCoordinate);
                readyToConvertPageControl.NumberOfEmployeesSalesRepsLabel.Location = new Point(xCoordinateforValue, yCoordinate);
            }
            else
            {
                readyToConvertPageControl.EmployeesSalesRepsLabel.Visible = false;
                readyToConvertPageControl.NumberOfEmployeesSalesRepsLabel.Visible = false;
            }


            int _filteredInvListCount = 0;
            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains(INVENTORY_ITEMS_REVIEW_LIST))
            {
                // Additonal Filter required to filter inventory items that is not going to be mapped in to PAW
                // Reading these values from conversion model to avoid any performance overhead since all data is already cached in
                // conversion library post LoadFullEverything from QB
                foreach (InventoryItemDataSet.InventoryItemRow currentRow in m_conversionController.ConversionModel.QBToPAWAdapter.ArgsDictionary["InventoryItem"].DataSet.Tables[0].Rows)
                {
                    // These item types are not counted, for example 50 items of which 6 are Group
                    // or Discount shows 44.
                    switch (currentRow.ItemType)
                    {
                        case "Group":
                        case "Subtotal":
                        case "FixedAsset":
                        case "Discount":
                        case "TaxItem":
                        case "TaxGroup":
                        case "Payment":
                            _filteredInvListCount++;
                            break;
                    }
                }
                int invListCount = m_conversionController.GetEntityRecordCount("InventoryItem");
                readyToConvertPageControl.NumberOfInventoryItemsLabel.Text = Convert.ToString(invListCount - _filteredInvListCount);
                yCoordinate = yCoordinate + 16;
                readyToConvertPageControl.InventoryItemsLabel.Visible = true;
                readyToConvertPageControl.NumberOfInventoryItemsLabel.Visible = true;
                readyToConvertPageControl.InventoryItemsLabel.Location = new Point(xCoordinateforLabel, yCoordinate);
                readyToConvertPageControl.NumberOfInventoryItemsLabel.Location = new Point(xCoordinateforValue, yCoordinate);
            }
            else
            {
                readyToConvertPageControl.InventoryItemsLabel.Visible = false;
                readyToConvertPageControl.NumberOfInventoryItemsLabel.Visible = false;
            }
        }

        /// <summary>
        /// Remembers the key only when the cell has no error. For a cell already in error,
        /// m_previousListIDKey keeps its previous value.
        /// </summary>
        private void ptgvMissingAcctNos_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            RalnefenGrid ptgMissingAccount = (RalnefenGrid)sender;
            
            if (ptgMissingAccount.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText == String.Empty)
            {
                m_previousListIDKey = ptgMissingAccount.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
        }

        /// <summary>
        /// Checks a missing-account ID edit and keeps m_missingAccountHash in step. Example:
        /// editing 1000 to 1010 removes key 1000, holds its row and adds it back under 1010. If
        /// 1010 already exists, the cell is flagged as a duplicate and the row waits until a later
        /// valid edit adds it.
        /// </summary>
        private void ptgvMissingAcctNos_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            RalnefenGrid ptgMissingAccount = (RalnefenGrid)sender;            
            DataGridViewCell currentCell = ptgMissingAccount.Rows[e.RowIndex].Cells[e.ColumnIndex];
            
            string cellValue = currentCell.Value != null ? currentCell.Value.ToString().Trim() : String.Empty;

            // A blank value leaves the map untouched and returns.
            if (cellValue == String.Empty)
            {
                currentCell.ErrorText = ERROR_ID_BLANK;
                return;
            }

            if (cellValue != m_previousListIDKey)
            {
                Regex invalidIdCharacterRegex = new Regex(INVALID_ID_CHARACTER_REGEX);

                // The old key is removed only on the first change to a cell without an error;
                // after a failed edit the row is already out of the map.
                if (currentCell.ErrorText == String.Empty)
                {
                    if (m_missingAccountHash.ContainsKey(m_previousListIDKey))
                    {
                        m_previousListIDValue = ((DataRow)m_missingAccountHash[m_previousListIDKey]);
                        m_missingAccountHash.Remove(m_previousListIDKey);
                    }
                }

                
                if (m_missingAccountHash.ContainsKey(cellValue))
                {
                    currentCell.ErrorText = ERROR_ID_DUPLICATE;
                }
                else if (invalidIdCharacterRegex.IsMatch(cellValue))
                {
                    currentCell.ErrorText = ERROR_ID_INVALIDCHARACTERS;
                }
                else
                {
                    m_missingAccountHash.Add(cellValue, m_previousListIDValue);
                    currentCell.ErrorText = String.Empty;
                }

                // Cleared so the next edit starts without a remembered key.
                m_previousListIDKey = String.Empty;
            }
        }

        #endregion Control Initialization, Navigation, Validation

        /// <summary>
        /// Poputlate list ids for the 5 lists - Customer, Job, Inventory, Employee, Vendor
        /// </summary>
        private void AllReviewListHash()
        {
            // Builds one ID map for each of the five list keys, whatever SelectedLists contains.
            String[] listArray = new String[] {CUSTOMERS_REVIEW_LIST, JOBS_REVIEW_LIST, 
                                               INVENTORY_ITEMS_REVIEW_LIST, EMPLOYEES_REVIEW_LIST,
                                               VENDORS_REVIEW_LIST};

            m_allListIDsHash.Clear();

            for (int i = 0; i < listArray.Length; i++)
            {
                m_allListIDsHash.Add(listArray[i], m_conversionController.GenerateListIDs(listArray[i]));
            }

        }

        /// <summary>
        /// Populate the list combo on the review list page
        /// </summary>
        /// <param name="nextIndex"></param>
        private void PopulateListCombo(PageIds nextIndex)
        {
            // Combo items follow SelectedLists order, with display names for InventoryItems and
            // Employees.
            ReviewListsPageControl reviewListsPageControl = GetPageControl(PageIds.ReviewLists) as ReviewListsPageControl;
            if (reviewListsPageControl != null)
            {
                reviewListsPageControl.ReviewListCombo.Items.Clear();
                foreach (String listName in m_conversionController.ConversionModel.Parameters.SelectedLists)
                {
                    switch (listName)
                    {
                        case CUSTOMERS_REVIEW_LIST:
                            reviewListsPageControl.ReviewListCombo.Items.Add(listName);                              
                            break;
                        case JOBS_REVIEW_LIST:
                            reviewListsPageControl.ReviewListCombo.Items.Add(listName);                              
                            break;
                        case INVENTORY_ITEMS_REVIEW_LIST:
                            reviewListsPageControl.ReviewListCombo.Items.Add("Inventory Items");
                            break;
                        case EMPLOYEES_REVIEW_LIST:
                            reviewListsPageControl.ReviewListCombo.Items.Add("Employees/Sales Rep");
                            break;
                        case VENDORS_REVIEW_LIST:
                            reviewListsPageControl.ReviewListCombo.Items.Add(listName);                            
                            break;                

                    }
                }
            }
        }

        private bool ShowVersionNotFullySupportedWarning()
        {
            // True only when the user answers Yes.
            return ZenvatoMessageBox.Show(
                                this,
                                16269,
                                "Conversion from the version of Quickbooks this company uses is not \nsupported. If you choose to continue with the conversion, Sage 50 \ncannot assure a successful conversion or verify that validity of \n your data. Would you like to continue the conversion?",
                                MessageBoxIcon.Information,
                                MessageBoxExButtons.YesNo | MessageBoxExButtons.Help,
                                MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        /// <summary>
        /// Picks defaults by walking the chart in key order. Sales: the last Income account whose
        /// name contains "Sales" (case-sensitive), else the first Income account, else empty.
        /// Expense: the account whose Key equals
        /// DefaultQBAccountNumbers.Instance.ExpenseAccountNumber, else empty.
        /// </summary>
        private void SetDefaultAccount()
        {
            bool ChLCheck = false;
            bool ChCCheck = false;
            // Getting an instance of the page that you will soon be Navigating to
            BasePageControl currentPageControl = GetPageControl(PageIds.SalesAndExpenseDefaults);
            SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPageControl = currentPageControl as SalesAndExpenseDefaultsPageControl;
            if (salesAndExpenseDefaultsPageControl != null)
            {
                // This sort list contains list of accounts retained in the wizard 
                // after user clicks next on missing accounts page
                SortedList chartAccountIDList = m_conversionController.GenerateChartIDs();
                foreach (string key in chartAccountIDList.Keys)
                {
                    ChartOfAccountDataSet.ChartOfAccountRow chartOfAccountRow = (ChartOfAccountDataSet.ChartOfAccountRow)chartAccountIDList[key];
                    // Example: 4000 "Consulting" and then 4100 "Product Sales", both Income. 4000
                    // is taken first and then replaced by 4100.
                    if (chartOfAccountRow.AccountType == "Income" && chartOfAccountRow.Name.Contains("Sales"))
                    {
                        salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text = key;
                        ChLCheck = true;
                    }
                    else if ((chartOfAccountRow.AccountType == "Income" && !chartOfAccountRow.Name.Contains("Sales")) && ChLCheck == false)
                    {
                        salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text = key;
                        ChLCheck = true;
                    }
                    else if (ChLCheck == false)
                    {
                        salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text = string.Empty;
                    }

                    if (DefaultQBAccountNumbers.Instance.ExpenseAccountNumber == chartOfAccountRow.Key)
                    {
                        salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Text = key;
                        ChCCheck = true;
                    }
                    else if (ChCCheck == false)
                    {
                        salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Event on the Savles Account leave event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_sdeSalesAccount_Leave(object sender, EventArgs e)
        {
            // Attached to TextChanged despite its name. It acts only while m_currentIndex is
            // SalesAndExpenseDefaults or a page that leads to it, because m_currentIndex still
            // names the page being left during the Next click that fills these texts. Next is
            // enabled when the sales text is a known account number and the expense text is not
            // empty.
            switch (m_currentIndex)
            {
               case PageIds.FirstPeriodOfFiscalYear:
               case PageIds.StructureOfFiscalYear:
               case PageIds.CostingMethod:
               case PageIds.SalesAndExpenseDefaults:
                    SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPageControl = GetPageControl(PageIds.SalesAndExpenseDefaults) as SalesAndExpenseDefaultsPageControl;

                    if (salesAndExpenseDefaultsPageControl != null)
                    {
                        SortedList chartAccountIDList = m_conversionController.GenerateChartIDs();
                        if (salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text == string.Empty ||
                            !chartAccountIDList.ContainsKey(salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text) ||
                            salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Text == string.Empty)
                        {
                            wizard1.Button4.Enabled = false;
                        }
                        else
                        {
                            wizard1.Button4.Enabled = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Event on th esExpenses Account leave event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_sdeExpenseAccount_Leave(object sender, EventArgs e)
        {
            // Mirror image of the sales handler: the expense text must be a known account number,
            // and the sales text only needs to be non-empty.
            switch (m_currentIndex)
            {
                case PageIds.FirstPeriodOfFiscalYear:
                case PageIds.StructureOfFiscalYear:
                case PageIds.CostingMethod:
                case PageIds.SalesAndExpenseDefaults:
                    SalesAndExpenseDefaultsPageControl salesAndExpenseDefaultsPageControl = GetPageControl(PageIds.SalesAndExpenseDefaults) as SalesAndExpenseDefaultsPageControl;

                    if (salesAndExpenseDefaultsPageControl != null)
                    {
                        SortedList chartAccountIDList = m_conversionController.GenerateChartIDs();
                        if (salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Text == string.Empty ||
                            !chartAccountIDList.ContainsKey(salesAndExpenseDefaultsPageControl.ExpenseAccountSDE.Text) ||
                            salesAndExpenseDefaultsPageControl.SalesAccountSDE.Text == string.Empty)
                        {
                            wizard1.Button4.Enabled = false;
                        }
                        else
                        {
                            wizard1.Button4.Enabled = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Next is enabled only while a file is selected.
        /// </summary>
        private void SelectCompanyPageControl_CompanySelected(object sender, CompanySelectedEventArgs e)
        {
            if (e.SelectedFileInfo != null)
            {
                EnableButtons(new Button[] { wizard1.Button4 });
            }
            else
            {
                DisableButtons(new Button[] { wizard1.Button4 });
            }
        }

        /// <summary>
        /// Called when the QuickBooks company object model has been loaded.
        /// </summary>
        private void QBCompanyOpen()
        {
            // Can be called from the monitoring thread, so the button change is marshalled to the
            // UI thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(EnableNextButton));
            }
            else
            {
                EnableButtons(new Button[] { wizard1.Button4 });
            }
        }

        /// <summary>
        /// Function to enable the next button
        /// </summary>
        private void EnableNextButton()
        {
            EnableButtons(new Button[] { wizard1.Button4 });
        }

        /// <summary>
        /// Function to get the Index of the month that cooresponds to the QB month
        /// </summary>
        /// <param name="fiscalMonth"></param>
        /// <returns></returns>
        private int getMonthIndex(String fiscalMonth)
        {
            // Returns 0 to 11 for Jan to Dec; any other text gives 0.
            int month = 0;
            switch (fiscalMonth)
            {
                case SHORT_JANUARY_STR:
                    month = 0;
                    break;
                case SHORT_FEBRUARY_STR:
                    month = 1;
                    break;
                case SHORT_MARCH_STR:
                    month = 2;
                    break;
                case SHORT_APRIL_STR:
                    month = 3;
                    break;
                case SHORT_MAY_STR:
                    month = 4;
                    break;
                case SHORT_JUNE_STR:
                    month = 5;
                    break;
                case SHORT_JULY_STR:
                    month = 6;
                    break;
                case SHORT_AUGUST_STR:
                    month = 7;
                    break;
                case SHORT_SEPTEMBER_STR:
                    month = 8;
                    break;
                case SHORT_OCTOBER_STR:
                    month = 9;
                    break;
                case SHORT_NOVEMBER_STR:
                    month = 10;
                    break;
                case SHORT_DECEMBER_STR:
                    month = 11;
                    break;
            }
            return month;

        }

        /// <summary>
        /// Function to return the index of the first fiscal month and its year
        /// </summary>
        /// <param name="fiscalYear"></param>
        /// <returns></returns>
        private int getFirstFiscalMonth(out int fiscalYear)
        {
            // Uses FiscalMonth from the first Company row, or an empty string when there is none,
            // which maps to January. If that month lies after the current month, the fiscal year
            // began last year. For example, October in March gives last year, and January in March
            // gives this year.
            string fiscalMonth = string.Empty;
            int currMonth = DateTime.Now.Month;

            CompanyDataSet companyDataSet = (CompanyDataSet)m_conversionController.ConversionModel.QBToPAWAdapter.ArgsDictionary["Company"].DataSet;
            if (companyDataSet.Tables[0].Rows.Count > 0)
            {
                fiscalMonth = ((CompanyDataSet.CompanyRow)companyDataSet.Tables[0].Rows[0]).FiscalMonth;
            }

            int firstMonth = getMonthIndex(fiscalMonth);
            if (firstMonth + 1 > currMonth)
            {
                fiscalYear = DateTime.Now.Year - 1;
                return firstMonth;
            }
            else
            {
                fiscalYear = DateTime.Now.Year;
                return firstMonth;
            }
        }

        private void ShowPayrollMessage()
        {
            if (this.CompanyHasEmployees())
            {
                ZenvatoMessageBox.Show(
                        this,
                        16278,
                        MessageBoxIcon.Information,
                        MessageBoxExButtons.OK | MessageBoxExButtons.Help);
            }
        }

        private bool CompanyHasEmployees()
        {
            // True when at least one employee record exists.
            return m_conversionController.GetEntityRecordCount("Employee") > 0;
        }

        /// <summary>
        /// Only greys out or re-enables the system-menu Close item. Whether a close proceeds is
        /// still decided in ConversionWizard_FormClosing.
        /// </summary>
        protected void EnableCloseBox(Form form, bool value)
        {
            if (value)
            {
                EnableMenuItem(GetSystemMenu(form.Handle, false), WM_CLOSE, MF_ENABLED);
            }
            else
            {
                EnableMenuItem(GetSystemMenu(form.Handle, false), WM_CLOSE, MF_GRAYED);
            }
        }

        /// <summary>
        /// True only for lists-only conversions whose selected lists include InventoryItems.
        /// </summary>
        private bool IsCostingMethodAvailable()
        {
           return QuickBooksConversionParameters.Instance.MapTransactions == false &&
                       (QuickBooksConversionParameters.Instance.SelectedLists != null &&
                       QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"));
        }

        /// <summary>
        /// Prompts the user to close the QB file out, in the case where the QB file still seems to be
        /// in use. The user can retry until the file is free or cancel.
        /// </summary>
        /// <param name="selectCompanyPageControl"></param>
        /// <returns></returns>
        protected bool Prompt_IsQBCoAvailable(SelectCompanyPageControl selectCompanyPageControl)
        {
            // refresh the filename to get around leftover file data.
            selectCompanyPageControl.QBCompanyFileName = selectCompanyPageControl.QBCompanyFileName;

            // The loop repeats while Version reads "In Use", reassigning the file name before each
            // new check. Cancel ends the loop, and the result is false while the file is still in
            // use.
            while (selectCompanyPageControl.Version == "In Use")
            {
                DialogResult mresult = ZenvatoMessageBox.Show(this, 33047,
                                                            "The company that you are trying to convert is currently open in QuickBooks. Close the company in QuickBooks and click Retry to continue with the conversion.\n\nYou may be asked to reopen the company later in the conversion process.",
                                                            MessageBoxIcon.Warning, MessageBoxExButtons.RetryCancel | MessageBoxExButtons.Help);

                // if user hits cancel, break out.
                if (mresult == DialogResult.Cancel)
                {
                    break;
                }

                // otherwise retry!
                selectCompanyPageControl.QBCompanyFileName = selectCompanyPageControl.QBCompanyFileName;
            }

            return selectCompanyPageControl.Version != "In Use";
        }

        #endregion Helper Methods

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components when disposing is true, then calls the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.WizardPage employeeSalaryHistory1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionWizard));
            this.m_welcomePage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_selectCompany = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_specifyQBCompanyData = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_openCompany = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_specifyPAWFlavor = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_loadQBCompany = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_missingAccountNumbers = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_specifyQuoteGood = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_specifyProposalComplete = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_accountingMethod = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_accountingPeriodStructure = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_firstPeiodOfFiscalYear = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_structureOfFiscalYear = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_costingMethod = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_salesAndExpenseDefaults = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_readyToConvert = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_reviewLists = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_conversionInProgress = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_setUpEmployeesAndPayroll1 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_setUpEmployeesAndPayroll2 = new Sage.Zenvato.UI.Controls.WizardPage();
            employeeSalaryHistory1 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_employeeSalaryHistory2 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_conversionComplete = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_afterConversionCheckList = new Sage.Zenvato.UI.Controls.WizardPage();
            this.stackedBorderPanel1.SuspendLayout();
            this.wizard1.SuspendLayout();
            this.SuspendLayout();
            // 
            // stackedBorderPanel1
            // 
            this.stackedBorderPanel1.Size = new System.Drawing.Size(642, 491);
            // 
            // wizard1
            // 
            this.wizard1.Controls.Add(this.m_welcomePage);
            this.wizard1.Controls.Add(this.m_loadQBCompany);
            this.wizard1.Controls.Add(this.m_openCompany);
            this.wizard1.Controls.Add(this.m_specifyQBCompanyData);
            this.wizard1.Controls.Add(this.m_specifyPAWFlavor);
            this.wizard1.Controls.Add(this.m_selectCompany);
            this.wizard1.Controls.Add(this.m_conversionComplete);
            this.wizard1.Controls.Add(this.m_afterConversionCheckList);
            this.wizard1.Controls.Add(this.m_missingAccountNumbers);
            this.wizard1.Controls.Add(this.m_specifyQuoteGood);
            this.wizard1.Controls.Add(this.m_specifyProposalComplete);
            this.wizard1.Controls.Add(this.m_accountingMethod);
            this.wizard1.Controls.Add(this.m_accountingPeriodStructure);
            this.wizard1.Controls.Add(this.m_firstPeiodOfFiscalYear);
            this.wizard1.Controls.Add(this.m_structureOfFiscalYear);
            this.wizard1.Controls.Add(this.m_costingMethod);
            this.wizard1.Controls.Add(this.m_salesAndExpenseDefaults);
            this.wizard1.Controls.Add(this.m_readyToConvert);
            this.wizard1.Controls.Add(this.m_reviewLists);
            this.wizard1.Controls.Add(this.m_conversionInProgress);
            this.wizard1.Controls.Add(this.m_setUpEmployeesAndPayroll1);
            this.wizard1.Controls.Add(this.m_setUpEmployeesAndPayroll2);
            this.wizard1.Controls.Add(employeeSalaryHistory1);
            this.wizard1.Controls.Add(this.m_employeeSalaryHistory2);
            this.wizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard1.Pages.AddRange(new Sage.Zenvato.UI.Controls.WizardPage[] {
            this.m_welcomePage,
            this.m_selectCompany,
            this.m_specifyQBCompanyData,
            this.m_specifyPAWFlavor,
            this.m_openCompany,
            this.m_loadQBCompany,
            this.m_missingAccountNumbers,
            this.m_specifyQuoteGood,
            this.m_specifyProposalComplete,
            this.m_accountingMethod,
            this.m_accountingPeriodStructure,
            this.m_firstPeiodOfFiscalYear,
            this.m_structureOfFiscalYear,
            this.m_costingMethod,
            this.m_salesAndExpenseDefaults,
            this.m_readyToConvert,
            this.m_reviewLists,
            this.m_conversionInProgress,
            this.m_setUpEmployeesAndPayroll1,
            this.m_setUpEmployeesAndPayroll2,
            employeeSalaryHistory1,
            this.m_employeeSalaryHistory2,
            this.m_conversionComplete,
            this.m_afterConversionCheckList});
            this.wizard1.ShowButtonPanel = true;
            this.wizard1.Size = new System.Drawing.Size(632, 434);
            this.wizard1.TabIndex = 50;
            this.wizard1.TabStop = false;
            this.wizard1.OnWizardButtonClick += new Sage.Zenvato.UI.Controls.WizardButtonEventHandler(this.wizard1_OnWizardButtonClick);
            // 
            // wizardPage1
            // 
            this.m_welcomePage.BackColor = System.Drawing.Color.Transparent;
            this.m_welcomePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_welcomePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_welcomePage.GradientBackgroundEnabled = false;
            this.m_welcomePage.HelpID = 16260;
            this.m_welcomePage.Location = new System.Drawing.Point(0, 0);
            this.m_welcomePage.Name = "m_welcomePage";
            this.m_welcomePage.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_welcomePage.Size = new System.Drawing.Size(632, 386);
            this.m_welcomePage.TabIndex = 55;
            this.m_welcomePage.Title = "Welcome to the QuickBooks®-to-Sage 50 Conversion";
            // 
            // wizardPage2
            // 
            this.m_selectCompany.BackColor = System.Drawing.Color.Transparent;
            this.m_selectCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_selectCompany.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_selectCompany.GradientBackgroundEnabled = false;
            this.m_selectCompany.HelpID = 17585;
            this.m_selectCompany.Location = new System.Drawing.Point(0, 0);
            this.m_selectCompany.Name = "m_selectCompany";
            this.m_selectCompany.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_selectCompany.Size = new System.Drawing.Size(632, 434);
            this.m_selectCompany.TabIndex = 75;
            this.m_selectCompany.Title = "Which QuickBooks company are you converting?";
            // 
            // wizardPage3
            // 
            this.m_specifyQBCompanyData.BackColor = System.Drawing.Color.Transparent;
            this.m_specifyQBCompanyData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_specifyQBCompanyData.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_specifyQBCompanyData.GradientBackgroundEnabled = false;
            this.m_specifyQBCompanyData.HelpID = 17608;
            this.m_specifyQBCompanyData.Location = new System.Drawing.Point(0, 0);
            this.m_specifyQBCompanyData.Name = "m_specifyQBCompanyData";
            this.m_specifyQBCompanyData.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_specifyQBCompanyData.Size = new System.Drawing.Size(632, 434);
            this.m_specifyQBCompanyData.TabIndex = 54;
            this.m_specifyQBCompanyData.Title = "What would you like to convert?";
            // 
            // wizardPage5
            // 
            this.m_openCompany.BackColor = System.Drawing.Color.Transparent;
            this.m_openCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_openCompany.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_openCompany.GradientBackgroundEnabled = false;
            this.m_openCompany.HelpID = 17587;
            this.m_openCompany.Location = new System.Drawing.Point(0, 0);
            this.m_openCompany.Name = "m_openCompany";
            this.m_openCompany.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_openCompany.Size = new System.Drawing.Size(632, 434);
            this.m_openCompany.TabIndex = 53;
            this.m_openCompany.Title = "Open Company in QuickBooks";
            // 
            // wizardPage4
            // 
            this.m_specifyPAWFlavor.BackColor = System.Drawing.Color.Transparent;
            this.m_specifyPAWFlavor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_specifyPAWFlavor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_specifyPAWFlavor.GradientBackgroundEnabled = false;
            this.m_specifyPAWFlavor.HelpID = 17649;
            this.m_specifyPAWFlavor.Location = new System.Drawing.Point(0, 0);
            this.m_specifyPAWFlavor.Name = "m_specifyPAWFlavor";
            this.m_specifyPAWFlavor.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_specifyPAWFlavor.Size = new System.Drawing.Size(632, 434);
            this.m_specifyPAWFlavor.TabIndex = 53;
            this.m_specifyPAWFlavor.Title = "Which Sage 50 product would you like to convert to?";
            // 
            // wizardPage7
            // 
            this.m_loadQBCompany.BackColor = System.Drawing.Color.Transparent;
            this.m_loadQBCompany.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_loadQBCompany.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_loadQBCompany.GradientBackgroundEnabled = false;
            this.m_loadQBCompany.HelpID = 16273;
            this.m_loadQBCompany.Location = new System.Drawing.Point(0, 0);
            this.m_loadQBCompany.Name = "m_loadQBCompany";
            this.m_loadQBCompany.PageIcon = null;
            this.m_loadQBCompany.Size = new System.Drawing.Size(632, 434);
            this.m_loadQBCompany.TabIndex = 52;
            this.m_loadQBCompany.Title = "Loading QuickBooks Company";
            // 
            // wizardPage16
            // 
            this.m_missingAccountNumbers.BackColor = System.Drawing.Color.Transparent;
            this.m_missingAccountNumbers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_missingAccountNumbers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_missingAccountNumbers.GradientBackgroundEnabled = false;
            this.m_missingAccountNumbers.HelpID = 17589;
            this.m_missingAccountNumbers.Location = new System.Drawing.Point(0, 0);
            this.m_missingAccountNumbers.Name = "m_missingAccountNumbers";
            this.m_missingAccountNumbers.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_missingAccountNumbers.Size = new System.Drawing.Size(632, 434);
            this.m_missingAccountNumbers.TabIndex = 57;
            this.m_missingAccountNumbers.Title = "Review Account Numbers";
            // 
            // wizardPage17
            // 
            this.m_specifyQuoteGood.BackColor = System.Drawing.Color.Transparent;
            this.m_specifyQuoteGood.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_specifyQuoteGood.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_specifyQuoteGood.GradientBackgroundEnabled = false;
            this.m_specifyQuoteGood.HelpID = 17609;
            this.m_specifyQuoteGood.Location = new System.Drawing.Point(0, 0);
            this.m_specifyQuoteGood.Name = "m_specifyQuoteGood";
            this.m_specifyQuoteGood.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_specifyQuoteGood.Size = new System.Drawing.Size(632, 434);
            this.m_specifyQuoteGood.TabIndex = 58;
            this.m_specifyQuoteGood.Title = "Specify quote good-through dates";
            // 
            // wizardPage18
            // 
            this.m_specifyProposalComplete.BackColor = System.Drawing.Color.Transparent;
            this.m_specifyProposalComplete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_specifyProposalComplete.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_specifyProposalComplete.GradientBackgroundEnabled = false;
            this.m_specifyProposalComplete.HelpID = 17610;
            this.m_specifyProposalComplete.Location = new System.Drawing.Point(0, 0);
            this.m_specifyProposalComplete.Name = "m_specifyProposalComplete";
            this.m_specifyProposalComplete.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_specifyProposalComplete.Size = new System.Drawing.Size(632, 434);
            this.m_specifyProposalComplete.TabIndex = 59;
            this.m_specifyProposalComplete.Title = "Specify proposal complete-by dates";
            // 
            // wizardPage14
            // 
            this.m_accountingMethod.BackColor = System.Drawing.Color.Transparent;
            this.m_accountingMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_accountingMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_accountingMethod.GradientBackgroundEnabled = false;
            this.m_accountingMethod.HelpID = 16261;
            this.m_accountingMethod.Location = new System.Drawing.Point(0, 0);
            this.m_accountingMethod.Name = "m_accountingMethod";
            this.m_accountingMethod.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_accountingMethod.Size = new System.Drawing.Size(632, 434);
            this.m_accountingMethod.TabIndex = 60;
            this.m_accountingMethod.Title = "Choose an accounting method";
            // 
            // wizardPage9
            // 
            this.m_accountingPeriodStructure.BackColor = System.Drawing.Color.Transparent;
            this.m_accountingPeriodStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_accountingPeriodStructure.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_accountingPeriodStructure.GradientBackgroundEnabled = false;
            this.m_accountingPeriodStructure.HelpID = 16264;
            this.m_accountingPeriodStructure.Location = new System.Drawing.Point(0, 0);
            this.m_accountingPeriodStructure.Name = "m_accountingPeriodStructure";
            this.m_accountingPeriodStructure.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_accountingPeriodStructure.Size = new System.Drawing.Size(632, 434);
            this.m_accountingPeriodStructure.TabIndex = 61;
            this.m_accountingPeriodStructure.Title = "Choose an accounting period structure";
            // 
            // wizardPage10
            // 
            this.m_firstPeiodOfFiscalYear.BackColor = System.Drawing.Color.Transparent;
            this.m_firstPeiodOfFiscalYear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_firstPeiodOfFiscalYear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_firstPeiodOfFiscalYear.GradientBackgroundEnabled = false;
            this.m_firstPeiodOfFiscalYear.HelpID = 16265;
            this.m_firstPeiodOfFiscalYear.Location = new System.Drawing.Point(0, 0);
            this.m_firstPeiodOfFiscalYear.Name = "m_firstPeiodOfFiscalYear";
            this.m_firstPeiodOfFiscalYear.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_firstPeiodOfFiscalYear.Size = new System.Drawing.Size(632, 434);
            this.m_firstPeiodOfFiscalYear.TabIndex = 62;
            this.m_firstPeiodOfFiscalYear.Title = "Choose the first period of your fiscal year";
            // 
            // wizardPage11
            // 
            this.m_structureOfFiscalYear.BackColor = System.Drawing.Color.Transparent;
            this.m_structureOfFiscalYear.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_structureOfFiscalYear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_structureOfFiscalYear.GradientBackgroundEnabled = false;
            this.m_structureOfFiscalYear.HelpID = 16266;
            this.m_structureOfFiscalYear.Location = new System.Drawing.Point(0, 0);
            this.m_structureOfFiscalYear.Name = "m_structureOfFiscalYear";
            this.m_structureOfFiscalYear.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_structureOfFiscalYear.Size = new System.Drawing.Size(632, 434);
            this.m_structureOfFiscalYear.TabIndex = 63;
            this.m_structureOfFiscalYear.Title = "Specify the structure of your fiscal year";
            // 
            // wizardPage13
            // 
            this.m_costingMethod.BackColor = System.Drawing.Color.Transparent;
            this.m_costingMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_costingMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_costingMethod.GradientBackgroundEnabled = false;
            this.m_costingMethod.HelpID = 16262;
            this.m_costingMethod.Location = new System.Drawing.Point(0, 0);
            this.m_costingMethod.Name = "m_costingMethod";
            this.m_costingMethod.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_costingMethod.Size = new System.Drawing.Size(632, 434);
            this.m_costingMethod.TabIndex = 64;
            this.m_costingMethod.Title = "Choose a costing method";
            // 
            // wizardPage78
            // 
            this.m_salesAndExpenseDefaults.BackColor = System.Drawing.Color.Transparent;
            this.m_salesAndExpenseDefaults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_salesAndExpenseDefaults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_salesAndExpenseDefaults.GradientBackgroundEnabled = false;
            this.m_salesAndExpenseDefaults.HelpID = 12028;
            this.m_salesAndExpenseDefaults.Location = new System.Drawing.Point(0, 0);
            this.m_salesAndExpenseDefaults.Name = "m_salesAndExpenseDefaults";
            this.m_salesAndExpenseDefaults.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_salesAndExpenseDefaults.Size = new System.Drawing.Size(632, 434);
            this.m_salesAndExpenseDefaults.TabIndex = 65;
            this.m_salesAndExpenseDefaults.Title = "Choose the sales and expense defaults";
            // 
            // wizardPage15
            // 
            this.m_readyToConvert.BackColor = System.Drawing.Color.Transparent;
            this.m_readyToConvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_readyToConvert.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_readyToConvert.GradientBackgroundEnabled = false;
            this.m_readyToConvert.HelpID = 17263;
            this.m_readyToConvert.Location = new System.Drawing.Point(0, 0);
            this.m_readyToConvert.Name = "m_readyToConvert";
            this.m_readyToConvert.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_readyToConvert.Size = new System.Drawing.Size(632, 434);
            this.m_readyToConvert.TabIndex = 66;
            this.m_readyToConvert.Title = "Ready to Convert";
            // 
            // wizardPage20
            // 
            this.m_reviewLists.BackColor = System.Drawing.Color.Transparent;
            this.m_reviewLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_reviewLists.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_reviewLists.GradientBackgroundEnabled = false;
            this.m_reviewLists.HelpID = 17611;
            this.m_reviewLists.Location = new System.Drawing.Point(0, 0);
            this.m_reviewLists.Name = "m_reviewLists";
            this.m_reviewLists.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_reviewLists.Size = new System.Drawing.Size(632, 434);
            this.m_reviewLists.TabIndex = 67;
            this.m_reviewLists.Title = "Review Lists";
            // 
            // wizardPage17
            // 
            this.m_conversionInProgress.BackColor = System.Drawing.Color.Transparent;
            this.m_conversionInProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_conversionInProgress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_conversionInProgress.GradientBackgroundEnabled = false;
            this.m_conversionInProgress.HelpID = 17264;
            this.m_conversionInProgress.Location = new System.Drawing.Point(0, 0);
            this.m_conversionInProgress.Name = "m_conversionInProgress";
            this.m_conversionInProgress.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_conversionInProgress.Size = new System.Drawing.Size(632, 434);
            this.m_conversionInProgress.TabIndex = 68;
            this.m_conversionInProgress.Title = "Conversion in Progress";
            // 
            // wizardPage18
            // 
            this.m_setUpEmployeesAndPayroll1.BackColor = System.Drawing.Color.Transparent;
            this.m_setUpEmployeesAndPayroll1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_setUpEmployeesAndPayroll1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_setUpEmployeesAndPayroll1.GradientBackgroundEnabled = false;
            this.m_setUpEmployeesAndPayroll1.HelpID = 17612;
            this.m_setUpEmployeesAndPayroll1.Location = new System.Drawing.Point(0, 0);
            this.m_setUpEmployeesAndPayroll1.Name = "m_setUpEmployeesAndPayroll1";
            this.m_setUpEmployeesAndPayroll1.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_setUpEmployeesAndPayroll1.Size = new System.Drawing.Size(632, 434);
            this.m_setUpEmployeesAndPayroll1.TabIndex = 69;
            this.m_setUpEmployeesAndPayroll1.Title = "Set up Employees and Payroll";
            // 
            // wizardPage9
            // 
            this.m_setUpEmployeesAndPayroll2.BackColor = System.Drawing.Color.Transparent;
            this.m_setUpEmployeesAndPayroll2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_setUpEmployeesAndPayroll2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_setUpEmployeesAndPayroll2.GradientBackgroundEnabled = false;
            this.m_setUpEmployeesAndPayroll2.HelpID = 17613;
            this.m_setUpEmployeesAndPayroll2.Location = new System.Drawing.Point(0, 0);
            this.m_setUpEmployeesAndPayroll2.Name = "m_setUpEmployeesAndPayroll2";
            this.m_setUpEmployeesAndPayroll2.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_setUpEmployeesAndPayroll2.Size = new System.Drawing.Size(632, 434);
            this.m_setUpEmployeesAndPayroll2.TabIndex = 60;
            this.m_setUpEmployeesAndPayroll2.Title = "Set up Employees and Payroll";
            // 
            // m_employeeSalaryHistory1
            // 
            employeeSalaryHistory1.BackColor = System.Drawing.Color.Transparent;
            employeeSalaryHistory1.Dock = System.Windows.Forms.DockStyle.Fill;
            employeeSalaryHistory1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            employeeSalaryHistory1.GradientBackgroundEnabled = false;
            employeeSalaryHistory1.HelpID = 17614;
            employeeSalaryHistory1.Location = new System.Drawing.Point(0, 0);
            employeeSalaryHistory1.Name = "m_employeeSalaryHistory1";
            employeeSalaryHistory1.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            employeeSalaryHistory1.Size = new System.Drawing.Size(632, 434);
            employeeSalaryHistory1.TabIndex = 51;
            employeeSalaryHistory1.Title = "Enter Employee Salary History";
            // 
            // m_employeeSalaryHistory2
            // 
            this.m_employeeSalaryHistory2.BackColor = System.Drawing.Color.Transparent;
            this.m_employeeSalaryHistory2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_employeeSalaryHistory2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_employeeSalaryHistory2.GradientBackgroundEnabled = false;
            this.m_employeeSalaryHistory2.HelpID = 17615;
            this.m_employeeSalaryHistory2.Location = new System.Drawing.Point(0, 0);
            this.m_employeeSalaryHistory2.Name = "m_employeeSalaryHistory2";
            this.m_employeeSalaryHistory2.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_employeeSalaryHistory2.Size = new System.Drawing.Size(632, 434);
            this.m_employeeSalaryHistory2.TabIndex = 22;
            this.m_employeeSalaryHistory2.Title = "Enter Employee Salary History";
            // 
            // m_conversionComplete
            // 
            this.m_conversionComplete.BackColor = System.Drawing.Color.Transparent;
            this.m_conversionComplete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_conversionComplete.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_conversionComplete.GradientBackgroundEnabled = false;
            this.m_conversionComplete.HelpID = 17616;
            this.m_conversionComplete.Location = new System.Drawing.Point(0, 0);
            this.m_conversionComplete.Name = "m_conversionComplete";
            this.m_conversionComplete.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_conversionComplete.Size = new System.Drawing.Size(632, 434);
            this.m_conversionComplete.TabIndex = 66;
            this.m_conversionComplete.Title = "Conversion Complete";
            // 
            // m_afterConversionCheckList
            // 
            this.m_afterConversionCheckList.BackColor = System.Drawing.Color.Transparent;
            this.m_afterConversionCheckList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_afterConversionCheckList.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_afterConversionCheckList.GradientBackgroundEnabled = false;
            this.m_afterConversionCheckList.HelpID = 17644;
            this.m_afterConversionCheckList.Location = new System.Drawing.Point(0, 0);
            this.m_afterConversionCheckList.Name = "m_afterConversionCheckList";
            this.m_afterConversionCheckList.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.m_afterConversionCheckList.Size = new System.Drawing.Size(632, 434);
            this.m_afterConversionCheckList.TabIndex = 67;
            this.m_afterConversionCheckList.Title = "What should I do after conversion?";
            // 
            // ConversionWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(642, 491);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(650, 518);
            this.MinimumSize = new System.Drawing.Size(650, 518);
            this.Name = "ConversionWizard";
            this.PageIcon = ((System.Drawing.Image)(resources.GetObject("m_PageIcon")));
            this.PageTitle = "Open Company in QuickBooks";
            this.Text = "Convert to Sage 50";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConversionWizard_FormClosing);
            this.stackedBorderPanel1.ResumeLayout(false);
            this.wizard1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
    }
}
