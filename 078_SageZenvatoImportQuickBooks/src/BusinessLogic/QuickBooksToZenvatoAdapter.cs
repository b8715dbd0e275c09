/*
 * Converts a cached source company into a new target company. Entities are cached one at a time,
 * each completed load starting the next and leaving its DataSet in m_argsDictionary.
 * MapAllEntities then starts a background thread that imports lists in m_listDependencies order
 * and, when transactions are selected, transactions in m_transactionDependencies order, each fed
 * by the target adapter's Dependencies list. Posting lines from TransactionAdapter.s_transDataSet
 * are then summed into static ZenvatoEntityAdapter dictionaries for one or more cut-off dates.
 * Differences from the target's balances are posted as beginning-balance transactions.
 * CreateZenvatoCompany builds the company name, data folder and the GL periods those cut-off dates
 * are read from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.SmartPosting;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Import;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public partial class QuickBooksToZenvatoAdapter
    {
        #region Loader class variables

        /// <summary>
        /// Latest caching event per entity, keyed by the adapter's FriendlyName and written under
        /// m_syncRoot. Its DataSet is the cached data that mapping, counting and balance code read.
        /// Lookups elsewhere use names such as "Company", "CustomerJob" and enum ToString() values,
        /// so they rely on FriendlyName producing those same strings. Reading an entity that was
        /// never cached makes the indexer throw KeyNotFoundException.
        /// </summary>
        private Dictionary<String, DataCachingProgressEventArgs> m_argsDictionary = new Dictionary<String, DataCachingProgressEventArgs>();

        /// <summary>
        /// Filled through ReadEntityData by the on-demand Map*Data methods only. The background
        /// mapping in ExecuteNextMapping reads m_argsDictionary and does not touch these fields.
        /// </summary>
        private DataSet m_payrollData;
        private DataSet m_payrollYtdData;

        private CompanyDataSet m_companyData;
        private CustomerJobDataSet m_customerJobData;
        private CustomerTypeDataSet m_customerTypeData;
        private JobTypeDataSet m_jobTypeData;
        private QBClassDataSet m_classData;
        private EmployeeDataSet m_employeeData;
        private VendorTypeDataSet m_vendorTypeData;
        private PaymentTermsDataSet m_paymentTermsData;
        private VendorDataSet m_vendorData;
        private SalesTaxDataSet m_salesTaxData;
        private ChartOfAccountDataSet m_chartOfAccountData;
        private InventoryItemDataSet m_inventoryItemData;
        private SettingsDataSet m_customFieldLabelsData;
        private ShipViaDataSet m_shipViaData;
        private CustomerMessageDataSet m_customerMessageData;
        private PurchaseOrderDataSet m_purchaseOrderData;
        private VendorCreditDataSet m_vendorCreditData;
        private ItemReceiptsDataSet m_itemReceiptsData;
        private InventoryReceiptsDataSet m_inventoryReceiptsData;
        private EstimateDataSet m_estimateData;
        private SalesOrderDataSet m_salesOrderData;
        private InvoicesDataSet m_invoicesData;
        private ReceiptsAgainstInvoicesDataSet m_receiptsAgainstInvoicesData;
        private ReceiptsAgainstRevenuesDataSet m_receiptsAgainstRevenuesData;
        private DepositsDataSet m_depositsData;
        private CreditMemosDataSet m_creditMemosData;
        private JournalDataSet m_journalData;
        private InventoryAdjustmentDataSet m_inventoryAdjustmentData;
        private InventoryAssemblyDataSet m_inventoryAssemblyData;
        private PaymentMethodsDataSet m_paymentMethodsData;
        private VendorPaymentsDataSet m_vendorPaymentsData;
        private OtherPaymentsDataSet m_otherPaymentsData;

        /// <summary>
        /// Holds whichever target entity adapter is being imported at the moment. Every mapping
        /// method overwrites it before use, so between calls it only reflects the last import.
        /// </summary>
        private ZenvatoEntityAdapter m_ptEntityAdapter;
        private QuickBooksEntityAdapter m_qbEntityAdapter;
        private QuickBooksAdapter m_qbAdapter;
        private ZenvatoAdapter m_ptAdapter;
        /// <summary>
        /// Created in CreateZenvatoCompany and used there to pass the company's long name through
        /// GetValidCompanyName.
        /// </summary>
        private CompanyAdapter m_compAdapter;

        /// <summary>
        /// We could be counting this up from many threads, so make sure that
        /// there's a compiler barrier between code that needs to obtain its
        /// value and the code that changes it.
        /// </summary>
        private volatile int m_entitiesLoadedCount = 0;
        /// <summary>
        /// The set of entities to map
        /// </summary>
        private QuickBooksEntities[] m_entitiesToMap = null;
        /// <summary>
        /// Reference to the entity being loaded
        /// </summary>
        private volatile QuickBooksEntities m_currentlyLoadingEntity;

        /// <summary>
        /// Background thread started by MapAllEntities. Each call replaces the reference with a new
        /// thread.
        /// </summary>
        private Thread thread;

        /// <summary>
        /// Lock object for the insert-or-replace on m_argsDictionary in the caching callback, which
        /// can run on adapter threads.
        /// </summary>
        private object m_syncRoot = new object();

        private SettingsDataSet m_settingData;

        #endregion
        #region ListMappingsAvailable enum

        /// <summary>
        /// List entities that ExecuteNextMapping can import. For all values except CustomerJobs,
        /// the name from Convert.ToString is tested against
        /// QuickBooksConversionParameters.Instance.SelectedLists. So values such as "Vendors" and
        /// "PayrollItems" have to match the strings placed in that list.
        /// </summary>
        private enum ListMappingsAvailable
        {
            PayrollItems,
            Company,
            ChartOfAccounts,
            CustomFieldLabels,
            Vendors,
            Employees,
            InventoryItems,
            CustomerJobs
        }
        #endregion
        #region ListMappingsAvailable variables

        /// <summary>
        /// List entity dependencies for mapping
        /// </summary>
        private readonly ListMappingsAvailable[] m_listDependencies = new ListMappingsAvailable[]
                                                                      {
                                                                            // In the revised list of dependencies order does matters
                                                                            ListMappingsAvailable.Company,
                                                                            ListMappingsAvailable.ChartOfAccounts,
                                                                            ListMappingsAvailable.CustomFieldLabels,
                                                                            ListMappingsAvailable.Vendors,
                                                                            ListMappingsAvailable.PayrollItems,
                                                                            ListMappingsAvailable.Employees,
                                                                            ListMappingsAvailable.InventoryItems,
                                                                            ListMappingsAvailable.CustomerJobs
                                                                      };
        #endregion
        #region TransactionMappingsAvailable enum

        /// <summary>
        /// Transaction entity names. GetTotalRecordCount tests cached entity names against these
        /// with Enum.IsDefined, which needs an exact, case-sensitive match. A cached transaction
        /// entity is therefore counted only when its name equals one of these values.
        /// </summary>
        private enum TransactionMappingsAvailable
        {
            PurchaseOrder,
            VendorCredit,
            ItemReceipts,
            InventoryReceipts,
            Estimates,
            SalesOrder,
            Invoices,
            ReceiptsAgainstRevenues,
            ReceiptsAgainstInvoices,
            Deposits,
            CreditMemos,
            Journal,
            InventoryAdjustment,
            InventoryAssembly,
            TransferFunds,
            VendorPayment,
            OtherPayments
        }

        /// <summary>
        /// Transaction entity dependencies for mapping
        /// </summary>
        private readonly TransactionMappingsAvailable[] m_transactionDependencies = new TransactionMappingsAvailable[]
                                                     {
                                                        TransactionMappingsAvailable.PurchaseOrder,
                                                        TransactionMappingsAvailable.ItemReceipts,
                                                        TransactionMappingsAvailable.InventoryReceipts,
                                                        TransactionMappingsAvailable.SalesOrder,
                                                        TransactionMappingsAvailable.Invoices,
                                                        TransactionMappingsAvailable.CreditMemos,
                                                        TransactionMappingsAvailable.VendorPayment,
                                                        TransactionMappingsAvailable.VendorCredit,
                                                        TransactionMappingsAvailable.OtherPayments,
                                                        TransactionMappingsAvailable.Estimates,
                                                        TransactionMappingsAvailable.ReceiptsAgainstRevenues,
                                                        TransactionMappingsAvailable.ReceiptsAgainstInvoices,
                                                        TransactionMappingsAvailable.Deposits,
                                                        TransactionMappingsAvailable.Journal,
                                                        TransactionMappingsAvailable.InventoryAdjustment,
                                                        TransactionMappingsAvailable.InventoryAssembly,
                                                        TransactionMappingsAvailable.TransferFunds
                                                     };
        #endregion

        /// <summary>
        /// Window handle that the date-only PostAndAdjustBalance overload passes on. It is static,
        /// so every instance shares it.
        /// </summary>
        public static IntPtr WizardHandle { get; set; }

        #region Constructors

        /// <summary>
        /// This is the prefered constructor for the type.
        /// </summary>
        /// <param name="qb">Access to the QuickBooks entities.</param>
        /// <param name="pt">Access to the Zenvato entities.</param>
        public QuickBooksToZenvatoAdapter(QuickBooksAdapter qb, ZenvatoAdapter pt)
        {
            m_qbAdapter = qb;
            m_ptAdapter = pt;
        }

        /// <summary>
        /// This is a less optimal constructor as it doesn't extablish connections
        /// to the QuickBooks and Zenvato databases or messaging mechanisms.  Primarily
        /// designed for unit testing use.
        /// </summary>
        /// <param name="dataPath">Path to the QuickBooks data file (*.QBW,*.PTB, etc).</param>
        public QuickBooksToZenvatoAdapter(string dataPath)
        {
            // Both adapters are built from the data path alone. No connection or caching is
            // started here.
            m_qbAdapter = new QuickBooksAdapter(dataPath);
            m_ptAdapter = new ZenvatoAdapter();
        }

        /// <summary>
        /// This constructor allows clients of the class to set the order of entity
        /// loading for caching of QuickBooks data.  If a null value is passed the
        /// default ordering shall be used, otherwise the entities specified will have
        /// the same order.
        /// </summary>
        /// <param name="adapter">QuickBooks Adapter instanance to use.  This should not
        /// be null.</param>
        /// <param name="entities">A collection of entities in the order sequence for
        /// caching QuickBooks Data.  This value can be null if the default ordering
        /// is desired.</param>
        public QuickBooksToZenvatoAdapter(QuickBooksAdapter adapter, QuickBooksEntities[] entities)
        {
            // This constructor leaves m_ptAdapter unset. Any method that calls
            // m_ptAdapter.GetEntityAdapter therefore fails with a NullReferenceException on an
            // instance built this way.
            m_qbAdapter = adapter;
            m_entitiesToMap = entities;
        }
        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Qbs the adapter.
        /// </summary>
        /// <value>The qb adapter.</value>
        public QuickBooksAdapter QBAdapter
        {
            get { return m_qbAdapter; }
        }

        /// <summary>
        /// Set by CreateZenvatoCompany from CreateDirectoryNameForNewCompany. The same string is
        /// the folder name appended to the data path for the conversion log.
        /// </summary>
        public string CompanyShortName
        {
            get
            {
                // Null is turned into an empty string so callers never get null, even before
                // CreateZenvatoCompany has run.
                if (m_companyShortName == null)
                { m_companyShortName = String.Empty; }

                return m_companyShortName;
            }
        }

        /// <summary>
        /// Holds the company's legal name, or its company name when the legal name is empty, after
        /// CompanyAdapter.GetValidCompanyName. It stays empty until CreateZenvatoCompany sets it.
        /// CreateDirectoryNameForNewCompany derives the short name from it.
        /// </summary>
        public string CompanyLongName
        {
            get
            {
                if (m_companyLongName == null)
                { m_companyLongName = String.Empty; }

                return m_companyLongName;
            }
        }

        /// <summary>
        /// Recreates the dictionary only if it has become null. It returns the live instance, so
        /// callers see and can change the same cache the mapping code reads.
        /// </summary>
        public Dictionary<String, DataCachingProgressEventArgs> ArgsDictionary
        {
            get
            {
                if (m_argsDictionary == null)
                { m_argsDictionary = new Dictionary<String, DataCachingProgressEventArgs>(); }
                return m_argsDictionary;
            }
        }

        /// <summary>
        /// Cap on detail rows per generated transaction. Job cash receipts, job cash disbursements
        /// and chart-of-accounts journal entries are saved, and a new one started, whenever their
        /// row counter reaches a multiple of this value.
        /// </summary>
        private readonly uint MaxDistributions = 560; //peach max distributions allowed

        #endregion
        #region Constants

        /// <summary>
        /// Key and fallback passed to GeneralInterop.GetPAWProfileString to find the data
        /// directory. Company folder names are checked there and log paths are built from it.
        /// </summary>
        private static readonly string INI_FILE_CONSTANT_DATAPATH = "DATAPATH";
        private static readonly string DEFAULT_ZENVATO_INSTALL_PATH = @"C:\WELVIVIO";

        /// <summary>
        /// Each of the following constant represents a period in Zenvato.
        /// Each of the following constants marks the Ordinal for the first period in the set
        /// of 14 periods for that year.  For example FIRST_PERIOD_OF_PREVIOUS_YEAR are the
        /// periods 1 thru 14.
        /// </summary>
        private static readonly int FIRST_PERIOD_OF_PREVIOUS_YEAR = 1;
        /// <summary>
        /// Ordinals 1, 15 and 29 begin the previous, current and next year, leaving fourteen slots
        /// per year. SetGLPeriods fills these slots, and the balance code compares dates against
        /// Periods[15].From.
        /// </summary>
        private static readonly int FIRST_PERIOD_OF_CURRENT_YEAR = 15;
        private static readonly int FIRST_PERIOD_OF_NEXT_YEAR = 29;

        private static readonly int NUMBER_OF_MONTHS_PER_YEAR = 12;

        /// <summary>
        /// Used to find period boundaries that fall on 28 or 29 February when fiscal-structure
        /// dates are moved back one year.
        /// </summary>
        private static readonly int ORDINAL_VALUE_OF_FEBRUARY = 2;
        private static readonly int NON_LEAP_YEAR_LAST_DAY_OF_FEBRUARY = 28;
        private static readonly int LEAP_YEAR_LAST_DAY_OF_FEBRUARY = 29;

        /// <summary>
        /// Configuration section and key read in CreateZenvatoCompany. The value goes through
        /// Boolean.TryParse, so a missing or non-boolean value leaves debug logging off.
        /// </summary>
        private static readonly string CONVERSION_DEBUG_FLAG_NODE = "QuickBooksConversionDebugFlag";
        private static readonly string CONVERSION_DEBUG_FLAG_ATTRIBUTE = "IsDebugOn";

        /// <summary>
        /// Inputs to CreateDirectoryNameForNewCompany: the fallback for a name with no letters or
        /// digits, the two cleanup patterns, and the eight-character length cap.
        /// </summary>
        private readonly string DEFAULT_COMPANY_NAME = "noname";
        private readonly string REMOVE_LEADING_WS_AND_NON_ALPHA_NUM = @"(^\s*)|[^0-9a-zA-Z ]";
        private readonly string REMOVE_END_FROM_WORDS_EXCEPT_LAST = @"\s|(?<!\b[0-9a-zA-Z]?[0-9a-zA-Z]?)[0-9a-zA-Z](?![0-9a-zA-Z]*$)";
        private readonly int COMPANY_SHORT_NAME_MAX_LENGTH = 8;

        /// <summary>
        /// Reference text on beginning-balance transactions. Sales and purchase invoices append a
        /// generated unique suffix after a hyphen; job cash receipts, job cash disbursements and
        /// inventory disbursements use it alone.
        /// </summary>
        private const string BEGINNING_BALANCE = "BegBal";
        private const string LOG_FLAG_FILE = "ConversionLogFlagLevel.iclf";
        #endregion

        #region ZenvatoDataLoader Events

        /// <summary>
        /// Raised by all threads to notify the main thread of progress.
        /// </summary>
        public event CachingStatusHandler CachingProgress;
        /// <summary>
        /// Raised by all threads to notify the main thread of progress of mapping.
        /// </summary>
        public event ImportProgressHandler MappingProgress;

        /// <summary>
        /// Raised by all threads to notify the main thread of progress.
        /// </summary>
        public event CachingProgressHandler LoadingProgress;
        /// <summary>
        /// Raised from the mapping thread once transactions are imported, and at the start and
        /// after each stage of PostAndAdjustBalance.
        /// </summary>
        public event PostJournalHandler PostJournals;

        #endregion
        #region ZenvatoDataLoader Public Methods

        /// <summary>
        /// Performs the import using the provided conversion parameters
        /// </summary>
        /// <param name="parameters"></param>
        public void PerformImport(QuickBooksConversionParameters parameters)
        {
        }

        /// <summary>
        /// Loads the QuickBooks data for the conversion process.
        /// </summary>
        public void LoadAllEntitiesAsync()
        {
            // Only the Company adapter is started here. Every later entity is started from
            // adapter_CachingProgressWrapper when the previous one reports Complete, so the loads
            // run one after another rather than in parallel.
            QuickBooksEntityAdapter qbea = m_qbAdapter.GetEntityAdapter(QuickBooksEntities.Company);
            // If the Company adapter is already caching, nothing is subscribed and this call does
            // not start the chain.
            if (qbea.IsCaching == false)
            {
                // The handler is attached before RetrieveRecordsAsync so the Started and Complete
                // events of this load reach the wrapper.
                qbea.CachingProgress += adapter_CachingProgressWrapper;
                qbea.RetrieveRecordsAsync(true);
            }
        }

        /// <summary>
        /// Closes the source connection. MapAllEntities also calls this itself before mapping
        /// starts.
        /// </summary>
        public void CloseQBCompany()
        {
            m_qbAdapter.CloseConnection();
        }

        /// <summary>
        /// Wrapper for the adapter event to queue initial data based
        /// upon its completion.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void adapter_CachingProgressWrapper(object sender,
                DataCachingProgressEventArgs e)
        {
            // The sender must be a QuickBooksEntityAdapter, or the cast throws
            // InvalidCastException.
            QuickBooksEntityAdapter qbea = (QuickBooksEntityAdapter)sender;

            // The latest event for each entity replaces the earlier one, so after Complete the
            // stored entry is the completion event, and later code reads its DataSet.
            lock (m_syncRoot)
            {
                if (m_argsDictionary.ContainsKey(qbea.FriendlyName) == false)
                {
                    m_argsDictionary.Add(qbea.FriendlyName, e);
                }
                else
                {
                    m_argsDictionary[qbea.FriendlyName] = e;
                }
            }

            // Started and Complete events are forwarded with PercentComplete reset to 0.
            // InProgress events are stored above but not forwarded.
            switch (e.Status)
            {
                case CachingStatus.Started:
                {
                    // Chnage flags to 0 percent complete
                    e.PercentComplete = 0;

                    // Send to listeners
                    OnLoadingProgress(this, e);

                } break;
                case CachingStatus.InProgress:
                {
                } break;
                case CachingStatus.Complete:
                {
                    // Chnage flags to 0 percent complete
                    e.PercentComplete = 0;
                    OnLoadingProgress(this, e);
                    // The count is raised before ExecuteNextLoad so that it sees this entity as
                    // finished when it compares the count with the number of entities.
                    ++m_entitiesLoadedCount;
                    ExecuteNextLoad();
                } break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Executes the load routine one at a time from the list contained in the
        /// Entities property.
        /// </summary>
        private void ExecuteNextLoad()
        {
            // Loading is finished when the completed count equals the number of names in
            // QuickBooksEntities. For example, with 30 names the 30th Complete raises one extra
            // Complete event at 100 percent with a resource status text. Any higher count starts
            // nothing.
            if (m_entitiesLoadedCount ==
                    Enum.GetNames(typeof(QuickBooksEntities)).Length)
            {
                DataCachingProgressEventArgs argsLastDataCachingProgress =
                        new DataCachingProgressEventArgs();
                argsLastDataCachingProgress.Status = CachingStatus.Complete;
                argsLastDataCachingProgress.StatusText = ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.NextLoadStatusText");
                argsLastDataCachingProgress.PercentComplete = 100;

                OnLoadingProgress(this, argsLastDataCachingProgress);
            }
            else if (m_entitiesLoadedCount <
                    Enum.GetNames(typeof(QuickBooksEntities)).Length)
            {
                // Start next Entity get all records
                m_currentlyLoadingEntity++;
                // m_currentlyLoadingEntity starts at the enum value 0 and the increment above
                // moves it by one per completed load. After LoadAllEntitiesAsync's Company load,
                // the remaining entities therefore load in the numeric order of
                // QuickBooksEntities.
                QuickBooksEntityAdapter qbea = m_qbAdapter.GetEntityAdapter(m_currentlyLoadingEntity);
                if (qbea.IsCaching == false)
                {
                    // As in LoadAllEntitiesAsync, the handler is attached before the asynchronous
                    // retrieval begins. An adapter that is already caching gets no handler and
                    // starts no retrieval.
                    qbea.CachingProgress +=
                            new CachingProgressHandler(adapter_CachingProgressWrapper);
                    qbea.RetrieveRecordsAsync(true);
                }
            }
        }

        /// <summary>
        /// Wrap the status event and resend it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WrapCachingEventAndThrow(object sender, CachingStatusEventArgs e)
        {
            // Relays database connection status to CachingProgress subscribers through
            // ConversionAsyncHelper.SendConversionEvent.
            ConversionAsyncHelper.SendConversionEvent(this.CachingProgress, sender, e);
        }

        private void QuickBookDatabaseCachingStatus(
                object sender, CachingStatusEventArgs e)
        {
            // Handler given to QuickBooksAdapter.ConnectToCompanyAsync; it only relays the status.
            WrapCachingEventAndThrow(sender, e);
        }

        /// <summary>
        /// Resets the static conversion state, then starts the asynchronous source connection. Its
        /// status arrives through QuickBookDatabaseCachingStatus.
        /// </summary>
        internal void ConnectToCompanyAsync()
        {
            // Even if this is a new company, it can't be assumed that the app has been closed,
            // and since everything is static, we have to clear the data.

            // clear the EntityListHash
            ZenvatoEntityAdapter.EntityListHash.Clear();
            // clear the EntityKeyMappings
            ZenvatoEntityAdapter.EntityKeyMappings.Clear();
            // clear the EntityKeyBalances
            ZenvatoEntityAdapter.EntityKeyBalances.Clear();
            // clear the PurchaseInvoiceRollUpDictionary
            ZenvatoEntityAdapter.PurchaseInvoiceRollUpDictionary.Clear();
            // clear the SalesInvoiceRollUpDictionary
            ZenvatoEntityAdapter.SalesInvoiceRollUpDictionary.Clear();

            // Reference generators, company state, the payroll key slots and the shared
            // transaction dataset are also reset. KeyFlds becomes a new array of 81 zeros, and
            // s_transDataSet is set to null.
            ReferenceFactory.Reset();
            CompanyAdapter.State = string.Empty;
            PayrollItemAdapter.KeyFlds = new int[81];
            TransactionAdapter.s_transDataSet = null;

            QuickBooksConversionModel.Version = string.Empty;
            // invoke adapters read
            m_qbAdapter.IsSilentModeOn = true;
            // The transaction flag and start date are copied from the wizard parameters before
            // connecting, so the caller must set those parameters before this method runs.
            m_qbAdapter.ShouldReadTransactions = QuickBooksConversionParameters.Instance.MapTransactions;
            m_qbAdapter.TransactionStartDate = QuickBooksConversionParameters.Instance.TransactionsFromDate;
            m_qbAdapter.ConnectToCompanyAsync(new CachingStatusHandler(this.QuickBookDatabaseCachingStatus));
            QuickBooksConversionParameters.Instance.DefaultSalesAccount = string.Empty;
            QuickBooksConversionParameters.Instance.DefaultExpenseAccount = string.Empty;
        }
        #endregion Methods : Composition
        #region Methods : Overrides
        /// <summary>
        /// Loading progress goes through ConversionAsyncHelper.SendConversionEvent. The caching
        /// callback and ExecuteNextLoad use this for every event they pass on.
        /// </summary>
        private void OnLoadingProgress(object sender, DataCachingProgressEventArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(this.LoadingProgress, sender, e);
        }
        #endregion Methods : Overrides

        #region Report Building

        /// <summary>
        /// For debug use only.
        /// </summary>
        /// <returns></returns>
        public SortedList GenerateChartIDs()
        {
            // Debug helper that builds target IDs for the cached chart of accounts. It throws
            // KeyNotFoundException if that entity has not been cached.
            return ((ChartofAccountsAdapter)m_ptAdapter.GetEntityAdapter(ZenvatoEntities.ChartOfAccount)).GenerateUniqueIDs(m_argsDictionary[ZenvatoEntities.ChartOfAccount.ToString()].DataSet.Tables[0]);
        }

        /// <summary>
        /// For debug use only.
        /// </summary>
        public SortedList GenerateListIDs(string key)
        {
            // "Customers" and "Jobs" both call the customer-job adapter and take element 0 or 1 of
            // its result. "Employees" also passes the cached SalesReps table. Any other key
            // returns null.
            switch (key)
            {
                case "Customers":
                    return ((CustomerJobAdapter)m_ptAdapter.GetEntityAdapter(ZenvatoEntities.CustomerJob)).GenerateUniqueIDs((m_argsDictionary[ZenvatoEntities.CustomerJob.ToString()].DataSet.Tables[0]))[0];
                case "Jobs":
                    return ((CustomerJobAdapter)m_ptAdapter.GetEntityAdapter(ZenvatoEntities.CustomerJob)).GenerateUniqueIDs((m_argsDictionary[ZenvatoEntities.CustomerJob.ToString()].DataSet.Tables[0]))[1];
                case "Vendors":
                    return ((VendorAdapter)m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Vendor)).GenerateUniqueIDs((m_argsDictionary[ZenvatoEntities.Vendor.ToString()].DataSet.Tables[0]));
                case "Employees":
                    SalesRepDataSet srds = (SalesRepDataSet)m_argsDictionary[QuickBooksEntities.SalesReps.ToString()].DataSet;
                    return ((EmployeeAdapter)m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Employee)).GenerateUniqueIDs((m_argsDictionary[ZenvatoEntities.Employee.ToString()].DataSet.Tables[0]), srds.Tables[0]);
                case "InventoryItems":
                    return ((InventoryItemAdapter)m_ptAdapter.GetEntityAdapter(ZenvatoEntities.InventoryItem)).GenerateUniqueIDs((m_argsDictionary[ZenvatoEntities.InventoryItem.ToString()].DataSet.Tables[0]));
            }
            return null;
        }

        #endregion
        #region Count methods used for total counting of records. NEW
        /// <summary>
        /// Returns the count for a given entity.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int GetEntityRecordCount(string entity)
        {
            // The entity must be a key in m_argsDictionary, or the indexer throws. A cached entry
            // with a null DataSet counts as 0.
            if (m_argsDictionary[entity].DataSet != null)
            {
                // When inventory items are not selected, only rows whose ItemType is TaxItem or
                // TaxGroup are counted. For example, 200 items including 5 tax items and 2 tax
                // groups give 7.
                if (entity == "InventoryItem" && !QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
                {
                    // InventoryItems are being closed even if they are not selected for mapping since
                    // they could be inside of Invoices being mapped. In this case we need to only add
                    // TaxItem's and TaxGroup's, these will be the ones being used for mapping...
                    DataRow[] rows = m_argsDictionary[entity].DataSet.Tables[0].Select("ItemType = 'TaxItem' or ItemType = 'TaxGroup'");
                    if (rows == null)
                    {
                        return 0;
                    }
                    return rows.Length;
                }
                else
                {
                    // m_argsDictionary could hold null values
                    return m_argsDictionary[entity].DataSet.Tables[0].Rows.Count;
                }

            }
            return 0;
        }
        /// <summary>
        /// Return the QB records count for the selected entities on the QB conversion parameters
        /// import wizard to be mapped into Zenvato
        /// </summary>
        /// <returns></returns>
        public int GetTotalRecordCount()
        {
            // Totals the records that ExecuteNextMapping's selections will import, entity by
            // entity over the cached keys.
            int count = 0;
            foreach (String key in m_argsDictionary.Keys)
            {
                // This is used to skip sending records count of non selected 
                // lists and transactions to be mapped. This is because only
                // the selected entities are actually mapped into Zenvato
                // and those need to be added by key!
                bool toAdd = false;
                // Default recordCount - do not multiply
                int recordCount = 1;
                // Keys are cached entity names. List entities count when selected; Company,
                // ChartOfAccount, Payroll and Settings always count. Any other key counts only
                // when transactions are mapped and it names a TransactionMappingsAvailable value.
                switch (key)
                {
                    case "CustomerJob":
                        {
                            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("Customers"))
                            {
                                // The Job and JobItem are mapped twithin mapping of CustomerJob
                                // count for 3 entities
                                if (QuickBooksConversionParameters.Instance.MapJobs)
                                {
                                    // With MapJobs on, each customer-job row counts three times.
                                    // For example, 40 rows add 120.
                                    recordCount = 3;
                                }
                                toAdd = true;
                            }
                        } break;
                    case "Employee":
                        {
                            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("Employees"))
                            {
                                toAdd = true;
                            }
                        } break;
                    case "Vendor":
                        {
                            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("Vendors"))
                            {
                                toAdd = true;
                            }
                        } break;
                    case "InventoryItem":
                        {
                            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
                            {
                                toAdd = true;
                            }
                        } break;
                    case "Company":
                        {
                            toAdd = true;
                        } break;
                    case "ChartOfAccount":
                        {
                            toAdd = true;
                        } break;
                    case "Payroll":
                        {
                            toAdd = true;
                        } break;
                    case "Settings":
                        {
                            // CustomFieldLabels 
                            toAdd = true;
                        } break;
                    default:
                        {
                            // Use default case to account for all QuickBooks transactions
                            if (QuickBooksConversionParameters.Instance.MapTransactions && Enum.IsDefined(typeof(TransactionMappingsAvailable), key))
                            {
                                toAdd = true;
                            }
                        } break;
                }
                // recordCount stays 1 for every key except CustomerJob when jobs are mapped.
                if (toAdd)
                {
                    // All the registered
                    count += GetEntityRecordCount(key) * recordCount;
                    // Inventory Items are added also when CustomerJob is being mapped since
                    // Invoices contain InventoryItems that need to be mapped in Zenvato
                    // add them as well but only if they are not already contained in count
                    if (key == "CustomerJob" && !QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
                    {
                        // Mirrors ExecuteNextMapping, which imports inventory items ahead of
                        // customers when InventoryItems is not selected. GetEntityRecordCount then
                        // returns only tax item and tax group rows. For example, 40 customers with
                        // jobs and 7 tax rows add 127.
                        count += GetEntityRecordCount("InventoryItem");
                    }
                }
            }
            return count;
        }
        #endregion



        #region ZenvatoDataLoader Methods - IMPORTAND MAPPENG !!

        /// <summary>
        /// Maps the imported entities from QuickBooks to Zenvato
        /// </summary>
        public void MapAllEntities()
        {
            // If not hold them in state they will be already
            // cached and can't be disposed of by PtEntityAdapter
            // when code tries to Close Connection.
            m_qbAdapter.CloseConnection();

            // Mapping runs on a new thread and this method returns at once. Progress, journal and
            // completion events are raised from that thread.
            thread = new Thread(ExecuteNextMapping);
            thread.Start();
        }

        private void ExecuteNextMapping()
        {
            // Lists import in m_listDependencies order: chart of accounts before vendors and
            // payroll items, payroll items before employees, inventory items before customer jobs.
            // The on-demand Map*Data methods check the same prerequisites. Company,
            // ChartOfAccounts and CustomFieldLabels always import; the others only when selected.
            foreach (ListMappingsAvailable toMap in m_listDependencies)
            {
                // Handle Mapping of CustomerJobs and InventoryItems one-way-or-another
                if (toMap == ListMappingsAvailable.CustomerJobs)
                {
                    // If CustomerJob is unchecked then a QB InventoryParts could 
                    // still be selected, this is important for transaction that have
                    // InventoryItems and no Customer?
                    if (!QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
                    {
                        m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.InventoryItem);

                        // An adapter's Dependencies list names the cached entities it needs. The
                        // first supplies the main DataSet, and each further one adds its first
                        // table to the extra-table array, in order. For example, three dependents
                        // give the first one's DataSet plus a two-element DataTable array.
                        List<QuickBooksEntities> dependents = this.m_ptEntityAdapter.Dependencies;
                        this.m_ptEntityAdapter.ImportProgress +=
                                        this.m_ptEntityAdapter_ImportProgress;

                        DataSet rds = this.m_argsDictionary[dependents[0].ToString()].DataSet;
                        Array extraTables = null;
                        if (dependents.Count > 1)
                        {
                            // One dependent isn't a problem.  At least one should
                            // always be present.  If there is more than one, we need
                            // to determine the type of object array to contain the
                            // additional dependents.
                            extraTables = Array.CreateInstance(
                                    typeof(DataTable), dependents.Count - 1);
                            for (int i = 0; i < dependents.Count - 1; i++)
                            {
                                extraTables.SetValue(
                                        this.m_argsDictionary[dependents[i + 1].ToString()]
                                        .DataSet.Tables[0], i);
                            }
                        }
                        // With a single dependent, extraTables stays null and the cast passes null
                        // to ImportRecords.
                        m_ptEntityAdapter.ImportRecords(rds, (DataTable[])extraTables);
                    }
                    // Now can map the customers and jobs
                    if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("Customers"))
                    {
                        // Customers and jobs import together through the customer-job adapter, and
                        // only when Customers is selected.
                        m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.CustomerJob);

                        List<QuickBooksEntities> dependents = this.m_ptEntityAdapter.Dependencies;
                        this.m_ptEntityAdapter.ImportProgress +=
                                        this.m_ptEntityAdapter_ImportProgress;

                        DataSet rds = this.m_argsDictionary[dependents[0].ToString()].DataSet;
                        Array extraTables = null;
                        if (dependents.Count > 1)
                        {
                            // One dependent isn't a problem.  At least one should
                            // always be present.  If there is more than one, we need
                            // to determine the type of object array to contain the
                            // additional dependents.
                            extraTables = Array.CreateInstance(
                                    typeof(DataTable), dependents.Count - 1);
                            for (int i = 0; i < dependents.Count - 1; i++)
                            {
                                extraTables.SetValue(
                                        this.m_argsDictionary[dependents[i + 1].ToString()]
                                        .DataSet.Tables[0], i);
                            }
                        }
                        m_ptEntityAdapter.ImportRecords(rds, (DataTable[])extraTables);
                    }
                }
                else
                {
                    // The rest are pretty straight forward.
                    if (QuickBooksConversionParameters.Instance.SelectedLists.Contains(Convert.ToString(toMap)) ||
                        toMap == ListMappingsAvailable.Company ||
                        toMap == ListMappingsAvailable.ChartOfAccounts ||
                        toMap == ListMappingsAvailable.CustomFieldLabels)
                    {
                        switch (toMap)
                        {
                            case ListMappingsAvailable.Company:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Company);
                                }
                                break;
                            case ListMappingsAvailable.ChartOfAccounts:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.ChartOfAccount);
                                }
                                break;
                            case ListMappingsAvailable.CustomFieldLabels:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Settings);
                                }
                                break;
                            case ListMappingsAvailable.Vendors:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Vendor);
                                }
                                break;
                            case ListMappingsAvailable.Employees:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Employee);
                                }
                                break;
                            case ListMappingsAvailable.InventoryItems:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.InventoryItem);
                                }
                                break;
                            case ListMappingsAvailable.CustomerJobs:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.CustomerJob);
                                }
                                break;
                            case ListMappingsAvailable.PayrollItems:
                                {
                                    m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.PayrollItem);
                                }
                                break;

                        }

                        List<QuickBooksEntities> dependents = this.m_ptEntityAdapter.Dependencies;
                        DataSet rds = this.m_argsDictionary[dependents[0].ToString()].DataSet;
                        Array extraTables = null;
                        if (dependents.Count > 1)
                        {
                            // One dependent isn't a problem.  At least one should
                            // always be present.  If there is more than one, we need
                            // to determine the type of object array to contain the
                            // additional dependents.
                            extraTables = Array.CreateInstance(
                                    typeof(DataTable), dependents.Count - 1);
                            for (int i = 0; i < dependents.Count - 1; i++)
                            {
                                // In this branch, a dependent with no cached DataSet leaves a null
                                // slot in the extra tables instead of throwing. The adapter
                                // receives null at that position.
                                if (this.m_argsDictionary[dependents[i
                                        + 1].ToString()].DataSet != null)
                                {
                                    extraTables.SetValue(
                                        this.m_argsDictionary[dependents[i + 1].ToString()]
                                        .DataSet.Tables[0], i);
                                }
                                else
                                {
                                    extraTables.SetValue(null, i);
                                }
                            }
                        }
                        // The handler is attached before ImportRecords, so progress raised during
                        // the import is relayed through m_ptEntityAdapter_ImportProgress.
                        m_ptEntityAdapter.ImportProgress +=
                                m_ptEntityAdapter_ImportProgress;
                        m_ptEntityAdapter.ImportRecords(rds,
                                (DataTable[])extraTables);
                    }
                }
            } // foreach (ListMappingsAvailable

            // Runs after every list has been imported and before any transaction import or balance
            // work.
            DefaultsAdapter.UpdateDefaults();

            if (QuickBooksConversionParameters.Instance.MapTransactions)
            {
                // Transactions are imported first. The cut-off steps below then compare target
                // figures against sums taken from the shared transaction dataset.
                MapTransaction();
                //new event to enable Post Journals button on conversion wizard from separate thread
                PostJournalsArgs statusPost = new PostJournalsArgs();
                statusPost.Status = MappingStatus.Complete;
                OnPostJournal(this, statusPost);

                // si dentro de el periodo anterior calcular y despues al actual
                DateTime fromDateTransactions = DateTime.MinValue;
                // Without a start date the value stays DateTime.MinValue. Neither date test below
                // then passes, and only the fixed year-end cut-offs are posted.
                if (!String.IsNullOrEmpty(QuickBooksConversionParameters.Instance.TransactionsFromDate))
                {
                    fromDateTransactions =
                       Convert.ToDateTime(QuickBooksConversionParameters.Instance.TransactionsFromDate);
                }

                // fechas de los periodos
                DateTime firstDayPreviuosYear = GLPeriods.Instance.GetFromDateForPeriod(1);
                // First cut-off is the day before period 1 starts, the end of the year before the
                // previous year. Balances are summed to that date, adjusted, then cleared so the
                // next cut-off starts from zero.
                DateTime lastDatePreviuosYear = firstDayPreviuosYear.AddDays(-1);
                CalculateBalances(lastDatePreviuosYear);
                PostAndAdjustBalance(lastDatePreviuosYear);
                ClearBalances();

                // de los periodos actuales
                DateTime currentDay = GLPeriods.Instance.GetFromDateForPeriod(15);
                // si entro dentro del primer periodo actual recalculo
                if ((fromDateTransactions > firstDayPreviuosYear) && (fromDateTransactions < currentDay))
                {
                    // When the transaction start date falls inside the previous year, an extra
                    // cut-off is posted for the day before it. For example, a previous year
                    // starting 1 January and a start date of 1 July in that year give an
                    // adjustment as of 30 June.
                    DateTime lastDayPreviuosYear = fromDateTransactions.AddDays(-1);
                    CalculateBalances(lastDayPreviuosYear);
                    PostAndAdjustBalance(lastDayPreviuosYear);
                    ClearBalances();
                }

                // The previous-year-end cut-off is the day before period 15 starts. Its sums are
                // cleared only if the later cut-off below is needed.
                DateTime lastDateCurrentPeriod = currentDay.AddDays(-1);
                CalculateBalances(lastDateCurrentPeriod);
                PostAndAdjustBalance(lastDateCurrentPeriod);

                // Start of the current period, as SetGLPeriods stored it.
                DateTime firstDayNextPeriod = GLPeriods.Instance.GetFromDateForPeriod(GLPeriods.Instance.CurrentPeriod);
                // si entro dentro del periodo actual recalculo

                if (fromDateTransactions > currentDay)
                {
                    ClearBalances();
                    // When the start date lies after the current year begins, a last cut-off is
                    // posted for the day before it. That date is capped at the day before the
                    // current period starts. For example, a current period starting 1 April and a
                    // start date of 15 June give 31 March.
                    DateTime lastDayCurrentYear = fromDateTransactions.AddDays(-1);
                    if (fromDateTransactions > firstDayNextPeriod)
                    {
                        lastDayCurrentYear = firstDayNextPeriod.AddDays(-1);
                    }
                    CalculateBalances(lastDayCurrentYear);
                    PostAndAdjustBalance(lastDayCurrentYear);
                }
            }
            else
            {
                // Without transactions there is one cut-off: the day before the current period
                // starts.
                DateTime firstDayNextPeriod = GLPeriods.Instance.GetFromDateForPeriod(GLPeriods.Instance.CurrentPeriod);
                DateTime lastDayCurrentYear = firstDayNextPeriod.AddDays(-1);
                CalculateBalances(lastDayCurrentYear);
                PostAndAdjustBalance(lastDayCurrentYear);
            }

            ImportProgressEventArgs e = new ImportProgressEventArgs();
            
            // Posting type and audit trail are set on the company only after all imports and
            // adjustments. With the Smart Posting feature, the status watcher is disabled around
            // the save and re-enabled afterwards.
            if (FlavorManager.FeatureEnabled("Smart Posting"))
            {
                Company.Instance.PostingType = (UInt16)Sage.Zenvato.DataTypes.PostingType.SmartPosting;
                SmartPostingStatusWatcher.Instance.Disabled = true; // Disables notifications that PEX is turned off when PEX is turned back on.
            }
            else
            {
                Company.Instance.PostingType = (UInt16)Sage.Zenvato.DataTypes.PostingType.RealTimePosting;
            }
            Company.Instance.UseAuditTrail = true;
            Company.Instance.Save();

            if (FlavorManager.FeatureEnabled("Smart Posting"))
            {
                SmartPostingStatusWatcher.Instance.Disabled = false;
            }

            // The final event carries ConversionComplete at 100 percent and is raised from the
            // mapping thread.
            e.Status = ImportStatus.ConversionComplete;
            e.PercentComplete = 100;
            OnImportProgress(this, e);
        }

        /// <summary>
        /// Adds posting lines dated on or before the cut-off to the static account, vendor,
        /// customer, job and inventory dictionaries. Sums accumulate on whatever the dictionaries
        /// already hold, so ClearBalances must run between two cut-offs or the second would include
        /// the first.
        /// </summary>
        private void CalculateBalances(DateTime startLastYear)
        {
            CalculateChartOfAccountBalances(startLastYear);
            CalculateVendorBalancesForList(startLastYear);
            CalculateCustomerAndJobBalancesForList(startLastYear);
            CalculateInventoryBalancesForList(startLastYear);
        }
        /// <summary>
        /// Zeroes every value but keeps the keys. The Calculate methods only add to keys that
        /// already exist, and several of them read through indexers that require the key.
        /// </summary>
        private void ClearBalances()
        {
            ClearChartOfAccountBalances();
            ClearVendorBalances();
            ClearCustomerAndJobBalances();
            ClearInventoryBalances();
        }

        private void ProcessClosingAccountTranLineForTransactions(TransactionDataSet.TranLinesRow row)
        {// si es la fecha de last year
            if (row.Date < GLPeriods.Instance.Periods[FIRST_PERIOD_OF_PREVIOUS_YEAR].From)
            {// lo agrego a retained earnings
                ZenvatoEntityAdapter.RetainedEarningsBalance += row.Amount;
            }
            else
            {// de lo contrario los pongo en el dictionary de balances del periodo actual
                decimal accountBalance = ZenvatoEntityAdapter.ClosingAccountsLastYearBalancesDictionary[(int)row.Account];
                accountBalance += row.Amount;

                ZenvatoEntityAdapter.ClosingAccountsLastYearBalancesDictionary[(int)row.Account] = accountBalance;
            }
        }
        private void ProcessNonClosingAccountTranLineForTransations(TransactionDataSet.TranLinesRow row)
        {   // de lo contrario los pongo en el dictionary de balances del periodo actual
            if (row.Date < GLPeriods.Instance.Periods[FIRST_PERIOD_OF_CURRENT_YEAR].From)
            {
                decimal accountBalance = ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[(int)row.Account];
                accountBalance += row.Amount;
                ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[(int)row.Account] = accountBalance;
            }
        }
        private void ProcessRetainedEarningsAccountTranLineForTransactions(TransactionDataSet.TranLinesRow row)
        {   // si es la fecha de last year
            if (row.Date < GLPeriods.Instance.Periods[FIRST_PERIOD_OF_CURRENT_YEAR].From)
            {   // lo agrego a retained earnings
                ZenvatoEntityAdapter.RetainedEarningsBalance += row.Amount;
            }
        }
        /// <summary>
        /// Adds one rollup line and returns the next row number. rowNum is stored and then
        /// incremented, so a call with 5 writes row 5 and returns 6.
        /// </summary>
        private uint CreateGJEntryDetail(GJEntry gjEntry, Account account, uint rowNum, decimal adjustmentAmount, DateTime dateForBalanceAdjustments)
        {
            GJEntryDetail gjEntryDetail = new GJEntryDetail();
            gjEntryDetail.SkipPropertyLevelValidation = true;
            gjEntryDetail.LoadDefaults();

            gjEntryDetail.GLAcntNumber = account.GLAccountNumber;
            gjEntryDetail.RowNumber = rowNum++;
            gjEntryDetail.Amount = adjustmentAmount;
            gjEntryDetail.RowDate = dateForBalanceAdjustments;
            gjEntryDetail.RowDescription = "Rollup Transaction";
            gjEntry.GJEntryDetails.Add(gjEntryDetail);
            return rowNum;
        }
        /// <summary>
        /// Sums Net over balance slots 0 through period inclusive. For period 16 that is 17 slots.
        /// </summary>
        private decimal GetZenvatoBalance(Account account, int period)
        {
            decimal balance = 0;
            for (int i = 0; i <= period; i++)
            {
                balance += account.Balances[i].Net;
            }
            return balance;
        }
        /// <summary>
        /// Sorts each posting line into a bucket. Closing-dictionary keys collect current-year
        /// activity, and anything dated before period 15 goes to RetainedEarningsBalance instead.
        /// The retained earnings account always goes to RetainedEarningsBalance. Every other
        /// account goes to the non-closing dictionary.
        /// </summary>
        private void CalculateChartOfAccountBalances(DateTime date)
        {
            //---------TranLines
            TransactionDataSet.TranLinesRow[] transactionRows = (TransactionDataSet.TranLinesRow[])TransactionAdapter.s_transDataSet.TranLines.Select(
                    string.Format("Date<='{0}' and NoPost<>'T' and AccountType<>''", date.ToString("M/d/yyyy")));

            // Only lines dated on or before the cut-off, not flagged NoPost 'T', and with a
            // non-empty AccountType are used. The date is written into the filter expression as
            // M/d/yyyy.
            foreach (TransactionDataSet.TranLinesRow row in transactionRows)
            {
                if (ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary.ContainsKey((int)row.Account))
                {
                    ProcessClosingAccountTranLine(row);
                }
                else if (row.Account == DefaultQBAccountNumbers.Instance.RetainedEarningsAccountNumber)
                {
                    ProcessRetainedEarningsAccountTranLine(row);
                }
                else
                {
                    // Non-closing accounts are summed over all dates up to the cut-off, with no
                    // year split. The account must already be a key in
                    // NonClosingAccountsBalancesDictionary, or the indexer throws.
                    ProcessNonClosingAccountTranLine(row);
                }
            }

            // Every AssetAndCOGS row is added on each call and split by closing-account key and
            // the period 15 start. There is no separate retained-earnings case in this loop.
            foreach (TransactionDataSet.AssetAndCOGSRow row in TransactionAdapter.s_transDataSet.AssetAndCOGS)
            {
                if (ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary.ContainsKey(row.Account))
                {
                    if (row.Date < GLPeriods.Instance.Periods[FIRST_PERIOD_OF_CURRENT_YEAR].From)
                    {
                        ZenvatoEntityAdapter.RetainedEarningsBalance += row.Amount;
                    }
                    else
                    {
                        decimal amount = ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary[row.Account];
                        amount += row.Amount;
                        ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary[row.Account] = amount;
                    }
                }
                else
                {
                    decimal accountBalance = ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[row.Account];
                    accountBalance += row.Amount;
                    ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[row.Account] = accountBalance;
                }
            }
        }
        /// <summary>
        /// Zeroes the closing and non-closing sums and the retained earnings total, so the next
        /// cut-off starts from nothing.
        /// </summary>
        private void ClearChartOfAccountBalances()
        {
            int[] keys = GetKeysForDictionary(ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary);
            foreach (int key in keys)
            {
                ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary[key] = decimal.Zero;
            }

            keys = GetKeysForDictionary(ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary);
            foreach (int accountKeys in keys)
            {
                ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[accountKeys] = decimal.Zero;
            }
            ZenvatoEntityAdapter.RetainedEarningsBalance = Decimal.Zero;
        }
        /// <summary>
        /// Copies the keys into an array so callers can assign values while looping. Assigning
        /// through the indexer during a foreach over Keys would invalidate the enumerator.
        /// </summary>
        private K[] GetKeysForDictionary<K, V>(IDictionary<K, V> dictionary)
        {
            K[] keys = new K[dictionary.Keys.Count];
            int index = 0;
            foreach (K desiredKey in dictionary.Keys)
            {
                keys[index++] = desiredKey;
            }
            return keys;
        }
        /// <summary>
        /// A line dated before the current year feeds RetainedEarningsBalance; a later one adds to
        /// its account's current-year sum. For example, an income line of 100 in the previous year
        /// raises retained earnings by 100.
        /// </summary>
        private void ProcessClosingAccountTranLine(TransactionDataSet.TranLinesRow row)
        {
            if (row.Date < GLPeriods.Instance.Periods[FIRST_PERIOD_OF_CURRENT_YEAR].From)
            {
                ZenvatoEntityAdapter.RetainedEarningsBalance += row.Amount;
            }
            else
            {
                decimal amount = ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary[(int)row.Account];
                amount += row.Amount;
                ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary[(int)row.Account] = amount;
            }
        }
        private void ProcessNonClosingAccountTranLine(TransactionDataSet.TranLinesRow row)
        {
            decimal accountBalance = ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[(int)row.Account];
            accountBalance += row.Amount;
            ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[(int)row.Account] = accountBalance;
        }
        private void ProcessRetainedEarningsAccountTranLine(TransactionDataSet.TranLinesRow row)
        {
            ZenvatoEntityAdapter.RetainedEarningsBalance += row.Amount;
        }

        /// <summary>
        /// Sums accounts-payable lines posted to vendor entities up to the cut-off, per vendor key.
        /// Lines for vendors with no key in VendorBalancesDictionary are ignored.
        /// </summary>
        private void CalculateVendorBalancesForList(DateTime date)
        {
            TransactionDataSet.TranLinesRow[] transactionRows = (TransactionDataSet.TranLinesRow[])TransactionAdapter.s_transDataSet.TranLines.Select(
               string.Format("Date<='{0}' and NoPost<>'T' and AccountType<>'' and EntityType='Vendor' and AccountType='AcctPay'", date.ToString("M/d/yyyy")));

            foreach (TransactionDataSet.TranLinesRow row in transactionRows)
            {
                if (ZenvatoEntityAdapter.VendorBalancesDictionary.ContainsKey((int)row.Entity))
                {
                    decimal amount = ZenvatoEntityAdapter.VendorBalancesDictionary[(int)row.Entity];
                    amount += row.Amount;
                    ZenvatoEntityAdapter.VendorBalancesDictionary[(int)row.Entity] = amount;
                }
            }
        }
        private void ClearVendorBalances()
        {
            int[] keys = GetKeysForDictionary(ZenvatoEntityAdapter.VendorBalancesDictionary);
            foreach (int bKeys in keys)
            {
                ZenvatoEntityAdapter.VendorBalancesDictionary[bKeys] = decimal.Zero;
            }
        }
        /// <summary>
        /// Sums accounts-receivable lines posted to customer-job entities. A line on a job key is
        /// added to that job. Parent links are then followed to the row whose Parent is 0, and the
        /// line is added to that top customer too. For example, 50 on job 12 with parent customer 7
        /// adds 50 to each.
        /// </summary>
        private void CalculateCustomerAndJobBalancesForList(DateTime date)
        {
            TransactionDataSet.TranLinesRow[] transactionRows = (TransactionDataSet.TranLinesRow[])TransactionAdapter.s_transDataSet.TranLines.Select(
               string.Format("Date<='{0}' and NoPost<>'T' and AccountType<>'' and EntityType='CustJob' and AccountType='AcctRec'", date.ToString("M/d/yyyy")));

            // The CustomerJob DataSet cached during loading supplies the parent links, so
            // ArgsDictionary must hold it.
            CustomerJobDataSet.CustomerJobDataTable jobList = ((CustomerJobDataSet)ArgsDictionary["CustomerJob"].DataSet).CustomerJob;
            foreach (TransactionDataSet.TranLinesRow row in transactionRows)
            {
                if (ZenvatoEntityAdapter.JobBalancesDictionary.ContainsKey((int)row.Entity))
                {
                    decimal amount = ZenvatoEntityAdapter.JobBalancesDictionary[(int)row.Entity];
                    amount += row.Amount;
                    ZenvatoEntityAdapter.JobBalancesDictionary[(int)row.Entity] = amount;

                    // Every job key and each of its ancestors must be a row in the cached
                    // CustomerJob table. An empty Select result makes the [0] index throw.
                    CustomerJobDataSet.CustomerJobRow qbJob = (CustomerJobDataSet.CustomerJobRow)jobList.Select("Key = " + row.Entity.ToString())[0];

                    while (qbJob.Parent != 0)
                    {
                        qbJob = (CustomerJobDataSet.CustomerJobRow)jobList.Select("Key = " + qbJob.Parent.ToString())[0];
                    }

                    if (row.Entity != qbJob.Key)
                    {
                        if (ZenvatoEntityAdapter.CustomerBalancesDictionary.ContainsKey(qbJob.Key))
                        {
                            amount = ZenvatoEntityAdapter.CustomerBalancesDictionary[qbJob.Key];
                            amount += row.Amount;
                            ZenvatoEntityAdapter.CustomerBalancesDictionary[qbJob.Key] = amount;
                        }
                    }
                }

                // A line posted directly to a customer key is added here, separately from the job
                // branch above.
                if (ZenvatoEntityAdapter.CustomerBalancesDictionary.ContainsKey((int)row.Entity))
                {
                    decimal amount = ZenvatoEntityAdapter.CustomerBalancesDictionary[(int)row.Entity];
                    amount += row.Amount;
                    ZenvatoEntityAdapter.CustomerBalancesDictionary[(int)row.Entity] = amount;
                }
            }
        }
        private void ClearCustomerAndJobBalances()
        {
            int[] keys = GetKeysForDictionary(ZenvatoEntityAdapter.CustomerBalancesDictionary);
            foreach (int custKeys in keys)
            {
                ZenvatoEntityAdapter.CustomerBalancesDictionary[custKeys] = decimal.Zero;
            } 
            keys = GetKeysForDictionary(ZenvatoEntityAdapter.JobBalancesDictionary);
            foreach (int jobKeys in keys)
            {
                ZenvatoEntityAdapter.JobBalancesDictionary[jobKeys] = decimal.Zero;
            }
        }

        /// <summary>
        /// Inventory value and quantity come from three separate line sets: purchase-side types,
        /// sales types and assemblies. Each set adds only to items that are already keys.
        /// </summary>
        private void CalculateInventoryBalancesForList(DateTime date)
        {
            CalculateInventoryPurchaseBalances(date);
            CalculateInventorySaleBalances(date);
            CalculateAssemblyBalances(date);
        }
        /// <summary>
        /// Purchase-side lines (bills, receipts, adjustments, vendor credits, checks and card
        /// charges or refunds) are used for inventory parts and assemblies with a nonzero Item.
        /// They are sorted by Item.
        /// </summary>
        private void CalculateInventoryPurchaseBalances(DateTime date)
        {
            TransactionDataSet.TranLinesRow[] transactionRows = (TransactionDataSet.TranLinesRow[])TransactionAdapter.s_transDataSet.TranLines.Select(
               string.Format("Date<='{0}' and NoPost<>'T' and AccountType<>'' and (ItemType='InvtPart' or ItemType='InvtAssy') and (TransactionType='VendBill' or TransactionType='ItemRcpt' or TransactionType='InvAdjst' or TransactionType='VendCred' or TransactionType='Check' or TransactionType='CardChrg' or TransactionType='CardRfnd') and Item<>0", date.ToString("M/d/yyyy")), "Item");

            foreach (TransactionDataSet.TranLinesRow row in transactionRows)
            {
                decimal amount = 0;
                decimal count = 0;
                // A line for which GetAmountAndCount returns false adds nothing. The value and
                // count dictionaries are checked for the item key separately.
                if (GetAmountAndCount(row, false, out amount, out count))
                {
                    if (ZenvatoEntityAdapter.InventoryBalancesDictionary.ContainsKey((int)row.Item))
                    {
                        decimal accountBalance = ZenvatoEntityAdapter.InventoryBalancesDictionary[(int)row.Item];
                        accountBalance += amount;
                        ZenvatoEntityAdapter.InventoryBalancesDictionary[(int)row.Item] = accountBalance;
                    }
                    if (ZenvatoEntityAdapter.InventoryCountDictionary.ContainsKey((int)row.Item))
                    {
                        decimal accountCount = ZenvatoEntityAdapter.InventoryCountDictionary[(int)row.Item];
                        accountCount += count;
                        ZenvatoEntityAdapter.InventoryCountDictionary[(int)row.Item] = accountCount;
                    }
                }
            }
        }
        /// <summary>
        /// Sales-side lines (invoices, cash sales, credits and charges) are used only when they
        /// carry both an asset and a COGS account. Value added is minus DebitCOGS, so a sale costed
        /// at 30 lowers the item's value by 30.
        /// </summary>
        private void CalculateInventorySaleBalances(DateTime date)
        {
            TransactionDataSet.TranLinesRow[] transactionRows = (TransactionDataSet.TranLinesRow[])TransactionAdapter.s_transDataSet.TranLines.Select(
               string.Format("Date<='{0}' and NoPost<>'T' and AccountType<>'' and (ItemType='InvtPart' or ItemType='InvtAssy') and (TransactionType='CustInvc' or TransactionType='CashSale' or TransactionType='CustCred' or TransactionType='CustChrg') and AccountAsset<>0 and AccountCOGS<>0", date.ToString("M/d/yyyy")), "Item");

            foreach (TransactionDataSet.TranLinesRow row in transactionRows)
            {
                decimal amount = 0;
                decimal count = 0;
                if (GetAmountAndCount(row, true, out amount, out count))
                {
                    if (ZenvatoEntityAdapter.InventoryBalancesDictionary.ContainsKey((int)row.Item))
                    {
                        decimal accountBalance = ZenvatoEntityAdapter.InventoryBalancesDictionary[(int)row.Item];
                        accountBalance += amount;
                        ZenvatoEntityAdapter.InventoryBalancesDictionary[(int)row.Item] = accountBalance;
                    }
                    if (ZenvatoEntityAdapter.InventoryCountDictionary.ContainsKey((int)row.Item))
                    {
                        decimal accountCount = ZenvatoEntityAdapter.InventoryCountDictionary[(int)row.Item];
                        accountCount += count;
                        ZenvatoEntityAdapter.InventoryCountDictionary[(int)row.Item] = accountCount;
                    }
                }
            }
        }
        /// <summary>
        /// Assembly lines use the purchase formula, Amount minus DebitCOGS, and are not sorted.
        /// </summary>
        private void CalculateAssemblyBalances(DateTime date)
        {
            TransactionDataSet.TranLinesRow[] transactionRows = (TransactionDataSet.TranLinesRow[])TransactionAdapter.s_transDataSet.TranLines.Select(
               string.Format("Date<='{0}' and NoPost<>'T' and AccountType<>'' and (ItemType='InvtPart' or ItemType='InvtAssy') and TransactionType='Assembly' and Item<>0", date.ToString("M/d/yyyy")));

            foreach (TransactionDataSet.TranLinesRow row in transactionRows)
            {
                decimal amount = 0;
                decimal count = 0;
                if (GetAmountAndCount(row, false, out amount, out count))
                {
                    if (ZenvatoEntityAdapter.InventoryBalancesDictionary.ContainsKey((int)row.Item))
                    {
                        decimal accountBalance = ZenvatoEntityAdapter.InventoryBalancesDictionary[(int)row.Item];
                        accountBalance += amount;
                        ZenvatoEntityAdapter.InventoryBalancesDictionary[(int)row.Item] = accountBalance;
                    }
                    if (ZenvatoEntityAdapter.InventoryCountDictionary.ContainsKey((int)row.Item))
                    {
                        decimal accountCount = ZenvatoEntityAdapter.InventoryCountDictionary[(int)row.Item];
                        accountCount += count;
                        ZenvatoEntityAdapter.InventoryCountDictionary[(int)row.Item] = accountCount;
                    }
                }
            }
        }
        /// <summary>
        /// Zeroes item values and counts while keeping the keys.
        /// </summary>
        private void ClearInventoryBalances()
        {
            int[] keys = GetKeysForDictionary(ZenvatoEntityAdapter.InventoryBalancesDictionary);
            foreach (int invKeys in keys)
            {
                ZenvatoEntityAdapter.InventoryBalancesDictionary[invKeys] = decimal.Zero;
            }
            keys = GetKeysForDictionary(ZenvatoEntityAdapter.InventoryCountDictionary);
            foreach (int invCountKeys in keys)
            {
                ZenvatoEntityAdapter.InventoryCountDictionary[invCountKeys] = decimal.Zero;
            }
        }
        /// <summary>
        /// Returns the value and quantity a line adds, or false when no quantity can be found. A
        /// unit price containing % gives 0 value and 1 unit. With ItemCount 0, quantity is Amount
        /// divided by the parsed unit price, so Amount 100 and UnitPrice "25" give 4. A price that
        /// does not parse under the current culture, or is 0, gives zeros and false.
        /// </summary>
        private bool GetAmountAndCount(TransactionDataSet.TranLinesRow row, bool isSale, out decimal amount, out decimal count)
        {
            if (row.UnitPrice.Contains("%"))
            {
                amount = 0;
                count = 1;
                return true;
            }
            else
            {
                if (isSale)
                {
                    amount = -row.DebitCOGS;
                }
                else
                {
                    // For purchases and assemblies, the value is Amount less DebitCOGS. For
                    // example, Amount 120 with DebitCOGS 20 adds 100.
                    amount = row.Amount - row.DebitCOGS;
                }
                count = row.ItemCount;

                if (count == decimal.Zero)
                {
                    decimal unitPrice = 0;
                    if (decimal.TryParse(row.UnitPrice, out unitPrice) && unitPrice != decimal.Zero)
                    {
                        // The derived quantity keeps the amount computed above.
                        count = row.Amount / unitPrice;
                        return true;
                    }
                    else
                    {
                        amount = 0;
                        count = 0;
                        return false;
                    }
                }
                return true;
            }
        }

        private void OnImportProgress(object sender, ImportProgressEventArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(this.MappingProgress, sender, e);
        }

        /// <summary>
        /// Maps all transactions from QBs to Zenvato
        /// </summary>
        private void MapTransaction()
        {
            // sets the references for invoices
            OrderInvoiceMapping mapping = new OrderInvoiceMapping(TransactionAdapter.s_transDataSet);
            // Order lines are matched in the shared transaction dataset before any transaction
            // import begins.
            mapping.MatchPurchaseOrderLines();
            mapping.MatchSalesOrderLines();

            // Transactions import in m_transactionDependencies order. Purchase orders come before
            // item and inventory receipts, sales orders before invoices, and invoices before
            // receipts against invoices, as the on-demand Map*Data methods also require. Only
            // MapTransactions gates this method, so every entry in the order is imported.
            foreach (TransactionMappingsAvailable toMap in m_transactionDependencies)
            {
                switch (toMap)
                {
                    case TransactionMappingsAvailable.CreditMemos:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.CreditMemos);
                        } break;
                    case TransactionMappingsAvailable.Deposits:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Deposits);
                        } break;
                    case TransactionMappingsAvailable.Estimates:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Estimates);
                        } break;
                    case TransactionMappingsAvailable.InventoryAdjustment:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.InventoryAdjustment);
                        } break;
                    case TransactionMappingsAvailable.InventoryAssembly:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.InventoryAssembly);
                        } break;
                    case TransactionMappingsAvailable.InventoryReceipts:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.InventoryReceipts);
                        } break;
                    case TransactionMappingsAvailable.Invoices:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Invoices);
                        } break;
                    case TransactionMappingsAvailable.ItemReceipts:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.ItemReceipts);
                        } break;
                    case TransactionMappingsAvailable.Journal:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Journal);
                        } break;
                    case TransactionMappingsAvailable.PurchaseOrder:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.PurchaseOrder);
                        } break;
                    case TransactionMappingsAvailable.ReceiptsAgainstInvoices:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.ReceiptsAgainstInvoices);
                        } break;
                    case TransactionMappingsAvailable.ReceiptsAgainstRevenues:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.ReceiptsAgainstRevenues);
                        } break;
                    case TransactionMappingsAvailable.SalesOrder:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.SalesOrder);
                        } break;
                    case TransactionMappingsAvailable.VendorCredit:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.VendorCredit);
                        } break;
                    case TransactionMappingsAvailable.TransferFunds:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.TransferFunds);
                        } break;
                    case TransactionMappingsAvailable.VendorPayment:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.VendorPayment);
                        } break;
                    case TransactionMappingsAvailable.OtherPayments:
                        {
                            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.OtherPayment);
                        } break;
                }
                // This code attend embedded transactions like Invoices, PurchaseOrders etc.
                List<QuickBooksEntities> dependents = this.m_ptEntityAdapter.Dependencies;
                // Every dependent's cached entry must have a non-null DataSet here, because its
                // first table is read directly.
                DataSet rds = this.m_argsDictionary[dependents[0].ToString()].DataSet;
                Array extraTables = null;
                if (dependents.Count > 1)
                {
                    extraTables = Array.CreateInstance(typeof(DataTable), dependents.Count - 1);
                    for (int i = 0; i < dependents.Count - 1; i++)
                    {
                        extraTables.SetValue(this.m_argsDictionary[dependents[i + 1].ToString()].DataSet.Tables[0], i);
                    }
                }

                m_ptEntityAdapter.ImportProgress +=
                            m_ptEntityAdapter_ImportProgress;
                m_ptEntityAdapter.ImportRecords(rds, (DataTable[])extraTables);
            }
        }

        private void m_ptEntityAdapter_ImportProgress(object sender, ImportProgressEventArgs e)
        {
            // Started, InProgress and Complete are relayed with the original sender; any other
            // status is dropped.
            switch (e.Status)
            {
                case ImportStatus.Started:
                    {
                        // Send to listeners
                        OnMappingProgress(sender, e);

                    } break;
                case ImportStatus.InProgress:
                    {
                        // Send to listeners
                        OnMappingProgress(sender, e);

                    } break;
                case ImportStatus.Complete:
                    {
                        // Send to listeners
                        OnMappingProgress(sender, e);
                    } break;
            }
        }

        private void OnMappingProgress(object sender, ImportProgressEventArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(this.MappingProgress, sender, e);
        }

        /// <summary>
        /// Posts beginning-balance adjustments for one cut-off. Customers, jobs, vendors and
        /// inventory go first, then the chart of accounts, which reloads each account after the
        /// list steps have saved. PostJournals is raised at the start and after each of the two
        /// stages.
        /// </summary>
        internal void PostAndAdjustBalance(IntPtr handle, DateTime dateForBalanceAdjustments)
        {
            //new event to enable Post Journals button on conversion wizard from separate thread
            PostJournalsArgs statusPost = new PostJournalsArgs();
            statusPost.Status = MappingStatus.Complete;
            OnPostJournal(this, statusPost);
            // We have to save the Customer balance before the Job balance
            // or the customers balance will always be 0.00
            // Jobs are one-to-one with CustomerList Entries in QB
            // and have to be balance by type of list
            AdjustAndSaveCustomerBalancesForListsOnly(dateForBalanceAdjustments);
            AdjustAndSaveJobBalancesForListsOnly(dateForBalanceAdjustments);
            AdjustAndSaveVendorBalancesForListsOnly(dateForBalanceAdjustments);
            AdjustAndSaveInventoryBalancesForListsOnly(dateForBalanceAdjustments);
            statusPost.Status = MappingStatus.Complete;
            OnPostJournal(this, statusPost);
            AdjustAndSaveChartOfAccountBalance(dateForBalanceAdjustments);
            statusPost.Status = MappingStatus.Complete;
            OnPostJournal(this, statusPost);
        }
        private void OnPostJournal(object sender, PostJournalsArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(this.PostJournals, sender, e);
        }
        /// <summary>
        /// For each mapped customer, compares the source receivable sum with the target's forward
        /// balance at the cut-off. Any difference is saved as a beginning-balance sales invoice.
        /// </summary>
        private void AdjustAndSaveCustomerBalancesForListsOnly(DateTime dateForBalanceAdjustments)
        {
            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("Customers"))
            {
                // Should be safe in this Read Only Dictionary, no synch needed
                Dictionary<int, Customer> customerList =
                        (Dictionary<int, Customer>)ZenvatoEntityAdapter.EntityKeyMappings["Customer"];

                // When Customers is selected, EntityKeyMappings must already hold a "Customer"
                // mapping, and every mapped customer key must be in CustomerBalancesDictionary.
                if (customerList.Count > 0)
                {
                    SalesInvoiceList list = new SalesInvoiceList();

                    foreach (KeyValuePair<int, Customer> keyValuePair in customerList)
                    {
                        // Get the Zenvato Balance
                        Customer qbCustomer = keyValuePair.Value;
                        // Adjustment = source balance - Zenvato balance. For example, 500
                        // against 420 posts 80.
                        decimal zenvatoBalance = qbCustomer.CalculateForwardBalanceAsOf(dateForBalanceAdjustments);
                        decimal adjustmentAmount = ZenvatoEntityAdapter.CustomerBalancesDictionary[keyValuePair.Key] - zenvatoBalance;
                        // If the balance needs adjustment
                        if (adjustmentAmount != 0.00M)
                        {
                            // Do the journal entry type of thing

                            SalesInvoice invoice = new SalesInvoice();
                            invoice.SkipPropertyLevelValidation = true;
                            invoice.LoadDefaults();

                            invoice.LedgerKey.RecordNumber = qbCustomer.RecordNumber;
                            invoice.LedgerKey.Date = dateForBalanceAdjustments;
                            invoice.Comment = String.Format("{0} id: {1}", "Roll Up Transaction for customer", qbCustomer.ID);
                            invoice.MainAmount = adjustmentAmount;
                            invoice.LastUsedDistNumber = 1; // add two rows
                            invoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(invoice.LedgerKey.Date);
                            invoice.IsBegBal = true;
                            // BegBal plus a generated unique suffix gives each adjustment invoice
                            // its own reference.
                            invoice.Reference = string.Format("{0}-{1}",
                                    BEGINNING_BALANCE,
                                    ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReference());

                            // Two detail rows go on the income account, +adjustment as row 0 and
                            // -adjustment as row 1, so the details net to zero. For example, an
                            // adjustment of 80 gives rows of 80 and -80 under a MainAmount of 80.
                            // With IncomeAccountNumber 0, neither row gets an account.
                            SalesInvoiceDetail sid = new SalesInvoiceDetail();
                            sid.SkipPropertyLevelValidation = true;
                            sid.LoadDefaults();

                            if (DefaultQBAccountNumbers.Instance.IncomeAccountNumber != 0)
                            {
                                // The mapped chart of accounts must contain the income account
                                // number, or the dictionary indexer throws.
                                Account sa = ((Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"])[DefaultQBAccountNumbers.Instance.IncomeAccountNumber];
                                if (sa != null)
                                {
                                    invoice.GLAcntNumber = sa.GLAccountNumber;
                                    sid.GLAcntNumber = sa.GLAccountNumber;
                                }
                            }
                            sid.RowDate = dateForBalanceAdjustments;
                            sid.RowNumber = 0;
                            sid.DistNumber = 0;
                            sid.Amount = adjustmentAmount;
                            sid.RowDescription = String.Format("{0} id: {1}", "Roll Up Transaction for customer", qbCustomer.ID);
                            invoice.SalesInvoiceDetails.Add(sid);

                            sid = new SalesInvoiceDetail();
                            sid.SkipPropertyLevelValidation = true;
                            sid.LoadDefaults();
                            if (DefaultQBAccountNumbers.Instance.IncomeAccountNumber != 0)
                            {
                                Account sa = ((Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"])[DefaultQBAccountNumbers.Instance.IncomeAccountNumber];
                                if (sa != null)
                                {
                                    sid.GLAcntNumber = sa.GLAccountNumber;
                                }
                            }
                            sid.RowDate = dateForBalanceAdjustments;
                            sid.RowNumber = 1;
                            sid.DistNumber = 1;
                            sid.Amount = -adjustmentAmount;
                            sid.RowDescription = String.Format("{0} id: {1}", "Roll Up Transaction for customer", qbCustomer.ID);
                            invoice.SalesInvoiceDetails.Add(sid);

                            // Logged as a warning with the customer ID and the second row's
                            // account and amount.
                            QuickBooksConversionLogFile.Instance.WarnFormat(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.CustomerRollupBalance.LogInfoText"), qbCustomer.ID, sid.GLAcntNumber, sid.Amount);

                            ZenvatoEntityAdapter.TruncateStringProperties(invoice);
                            // Invoices that fail validation are left out. The rest are saved
                            // together after every customer has been processed.
                            if (TransactionImportAdapter.ValidateTransaction(invoice))
                            {
                                list.Add(invoice);
                            }
                        }
                    }
                    list.Save();
                }
            }
        }

        /// <summary>
        /// Jobs with a positive difference go into one cash receipt, and jobs with a negative
        /// difference into one cash disbursement. Each uses row 0 as the retained-earnings counter
        /// line.
        /// </summary>
        private void AdjustAndSaveJobBalancesForListsOnly(DateTime dateForBalanceAdjustments)
        {
            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("Jobs"))
            {
                // Should be safe in this Read Only Dictionary, no synch needed
                Dictionary<int, Job> jobList = (Dictionary<int, Job>)ZenvatoEntityAdapter.EntityKeyMappings["Job"];
                if (jobList.Count > 0)
                {
                    // The retained earnings account number must be a key of the mapped accounts.
                    // If it maps to null, account 0 is used.
                    Account retainedEarnings = ((Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"])[DefaultQBAccountNumbers.Instance.RetainedEarningsAccountNumber];
                    int retainedEarningskey = 0;
                    if (retainedEarnings != null)
                    {
                        retainedEarningskey = retainedEarnings.GLAccountNumber;
                    }

                    uint receiptRowNum = 1; // start at 1 as there will alreay bee a row for retained earnings 0
                    CashReceipt cashReceipt = new CashReceipt();
                    cashReceipt.GLAcntNumber = retainedEarningskey;// may have to change this to the actual account
                    // Adds row 0 and resets receiptRowNum to 1.
                    SetNewCashReceiptForJobBalances(ref dateForBalanceAdjustments, cashReceipt, ref receiptRowNum);

                    uint disbursementRowNum = 1; // start at 1 as there will already be a row for retained earnings 0
                    CashDisbursement cashDisbursement = new CashDisbursement();
                    cashDisbursement.GLAcntNumber = retainedEarningskey; // may have to change this to the actual account
                    SetNewCashDisbursementForJobBalances(ref dateForBalanceAdjustments, cashDisbursement, ref disbursementRowNum);

                    foreach (KeyValuePair<int, Job> keyValuePair in jobList)
                    {
                        Job qbJob = keyValuePair.Value;
                        decimal zenvatoBalance = qbJob.GetBalanceAsOf(dateForBalanceAdjustments);
                        // Difference between the source job sum and the target's balance at the
                        // cut-off. Every mapped job key must be in JobBalancesDictionary.
                        decimal adjustmentAmount = ZenvatoEntityAdapter.JobBalancesDictionary[keyValuePair.Key] - zenvatoBalance;

                        if (adjustmentAmount != 0)
                        {
                            if (adjustmentAmount > 0)
                            {
                                CashReceiptDetail crd = new CashReceiptDetail();
                                crd.SkipPropertyLevelValidation = true;
                                crd.LoadDefaults();
                                crd.Amount = adjustmentAmount;

                                // Row 0 mirrors the running MainAmount. For example, jobs short by
                                // 30 and 20 give rows 1 and 2 of 30 and 20, a MainAmount of -50
                                // and a row 0 of -50.
                                cashReceipt.MainAmount -= adjustmentAmount;
                                cashReceipt.CashReceiptDetails[0].Amount = cashReceipt.MainAmount;
                                crd.RowDate = dateForBalanceAdjustments;
                                crd.RowNumber = receiptRowNum++;
                                crd.GLAcntNumber = retainedEarningskey;
                                crd.JobRecordNumber = qbJob.RecordNumber;
                                cashReceipt.CashReceiptDetails.Add(crd);

                                QuickBooksConversionLogFile.Instance.InfoFormat(
                                        LogFile.LogCategory.Conversion,
                                        ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.JobRollupBalance.LogInfoText"),
                                         qbJob.ID,
                                         crd.GLAcntNumber,
                                         crd.Amount);

                                // After the increment, a counter of 560 means row 0 plus 559 job
                                // rows are present. The receipt is saved and a fresh one begun,
                                // with the counter back at 1.
                                if (receiptRowNum % MaxDistributions == 0)
                                {
                                    ZenvatoEntityAdapter.TruncateStringProperties(cashReceipt);
                                    if (TransactionImportAdapter.ValidateTransaction(cashReceipt))
                                    {
                                        cashReceipt.Save();
                                    }

                                    cashReceipt = new CashReceipt();
                                    SetNewCashReceiptForJobBalances(ref dateForBalanceAdjustments, cashReceipt, ref receiptRowNum);
                                }
                            }
                            else
                            {
                                // A negative difference becomes a positive detail amount while
                                // MainAmount falls by the same figure. For example, -40 gives a
                                // row of 40 and lowers MainAmount by 40, and row 0 follows
                                // MainAmount.
                                CashDisbursementDetail cdd = new CashDisbursementDetail();
                                cdd.SkipPropertyLevelValidation = true;
                                cdd.LoadDefaults();
                                cdd.Amount = -adjustmentAmount;

                                cashDisbursement.MainAmount += adjustmentAmount;
                                cashDisbursement.CashDisbursementDetails[0].Amount = cashDisbursement.MainAmount;
                                cdd.RowDate = dateForBalanceAdjustments;
                                cdd.RowNumber = disbursementRowNum++;
                                cdd.GLAcntNumber = retainedEarningskey;
                                cdd.JobRecordNumber = qbJob.RecordNumber;
                                cashDisbursement.CashDisbursementDetails.Add(cdd);

                                QuickBooksConversionLogFile.Instance.InfoFormat(
                                        LogFile.LogCategory.Conversion,
                                        ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.JobRollupBalance.LogInfoText"),
                                         qbJob.ID,
                                         cdd.GLAcntNumber,
                                         cdd.Amount);

                                // Same split rule as receipts: at a counter of 560 the
                                // disbursement is saved and replaced.
                                if (disbursementRowNum % MaxDistributions == 0)
                                {
                                    ZenvatoEntityAdapter.TruncateStringProperties(cashDisbursement);
                                    if (TransactionImportAdapter.ValidateTransaction(cashDisbursement))
                                    {
                                        cashDisbursement.Save();
                                    }

                                    cashDisbursement = new CashDisbursement();
                                    SetNewCashDisbursementForJobBalances(ref dateForBalanceAdjustments, cashDisbursement, ref disbursementRowNum);
                                }
                            }
                        }
                    }
                    // A counter above 1 means job rows were added since the last save or reset, so
                    // the partly filled receipt is saved. A receipt holding only row 0 is not
                    // saved.
                    if (receiptRowNum > 1)
                    {
                        ZenvatoEntityAdapter.TruncateStringProperties(cashReceipt);
                        if (TransactionImportAdapter.ValidateTransaction(cashReceipt))
                        {
                            cashReceipt.Save();
                        }
                    }
                    if (disbursementRowNum > 1)
                    {
                        ZenvatoEntityAdapter.TruncateStringProperties(cashDisbursement);
                        if (TransactionImportAdapter.ValidateTransaction(cashDisbursement))
                        {
                            cashDisbursement.Save();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Resets the counter and gives the receipt its defaults, the cut-off date and period, the
        /// beginning-balance flag and BegBal reference. It then adds row 0 on the receipt's own
        /// account, with Amount equal to its current MainAmount.
        /// </summary>
        private static void SetNewCashReceiptForJobBalances(ref DateTime dateForBalanceAdjustments, CashReceipt cashReceipt, ref uint receiptRowNum)
        {
            receiptRowNum = 1;

            cashReceipt.SkipPropertyLevelValidation = true;
            cashReceipt.LoadDefaults();

            cashReceipt.LedgerKey.Date = dateForBalanceAdjustments;
            cashReceipt.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(cashReceipt.LedgerKey.Date);
            cashReceipt.IsBegBal = true;
            cashReceipt.Reference = BEGINNING_BALANCE;

            CashReceiptDetail crd = new CashReceiptDetail();
            crd.SkipPropertyLevelValidation = true;
            crd.LoadDefaults();
            crd.Amount = cashReceipt.MainAmount;
            crd.RowDate = dateForBalanceAdjustments;
            crd.RowNumber = 0; // First row of detail
            crd.GLAcntNumber = cashReceipt.GLAcntNumber;
            cashReceipt.CashReceiptDetails.Add(crd);
        }

        /// <summary>
        /// Same setup as the receipt version, for a cash disbursement and its row 0.
        /// </summary>
        private static void SetNewCashDisbursementForJobBalances(ref DateTime dateForBalanceAdjustments, CashDisbursement cashDisbursement, ref uint disbursementRowNum)
        {
            disbursementRowNum = 1;

            cashDisbursement.SkipPropertyLevelValidation = true;
            cashDisbursement.LoadDefaults();

            cashDisbursement.LedgerKey.Date = dateForBalanceAdjustments;
            cashDisbursement.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(cashDisbursement.LedgerKey.Date);
            cashDisbursement.IsBegBal = true;
            cashDisbursement.Reference = BEGINNING_BALANCE;

            CashDisbursementDetail cdd = new CashDisbursementDetail();
            cdd.SkipPropertyLevelValidation = true;
            cdd.LoadDefaults();
            cdd.Amount = cashDisbursement.MainAmount;
            cdd.RowDate = dateForBalanceAdjustments;
            cdd.RowNumber = 0; // First row of detail
            cdd.GLAcntNumber = cashDisbursement.GLAcntNumber;
            cashDisbursement.CashDisbursementDetails.Add(cdd);
        }

        /// <summary>
        /// Vendor counterpart of the customer step. It uses purchase invoices on the default
        /// expense account and does nothing when no "Vendor" mapping exists.
        /// </summary>
        private void AdjustAndSaveVendorBalancesForListsOnly(DateTime dateForBalanceAdjustments)
        {
            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("Vendors"))
            {
                if (ZenvatoEntityAdapter.EntityKeyMappings.ContainsKey("Vendor"))
                {
                    // Should be safe in this Read Only Dictionary, no synch needed
                    Dictionary<int, Vendor> vendorList = (Dictionary<int, Vendor>)ZenvatoEntityAdapter.EntityKeyMappings["Vendor"];
                    if (vendorList.Count > 0)
                    {
                        PurchaseInvoiceList list = new PurchaseInvoiceList();

                        foreach (KeyValuePair<int, Vendor> keyValuePair in vendorList)
                        {
                            // Get the Zenvato Balance
                            Vendor qbVendor = keyValuePair.Value;
                            // The Zenvato forward balance is negated to match the sign of the
                            // summed AcctPay lines in VendorBalancesDictionary.
                            decimal zenvatoBalance = qbVendor.CalculateForwardBalanceAsOf(dateForBalanceAdjustments) * -1;
                            // Example: an AcctPay sum of -300 and a forward balance of 250 give
                            // -300 - (-250) = -50.
                            decimal adjustmentAmount = ZenvatoEntityAdapter.VendorBalancesDictionary[keyValuePair.Key] - zenvatoBalance;

                            // If the balance needs adjustment
                            if (adjustmentAmount != 0.00M)
                            {
                                // Do the journal entry type of thing

                                PurchaseInvoice invoice = new PurchaseInvoice();
                                invoice.SkipPropertyLevelValidation = true;
                                invoice.LoadDefaults();

                                invoice.LedgerKey.RecordNumber = qbVendor.RecordNumber;
                                invoice.LedgerKey.Date = dateForBalanceAdjustments;
                                invoice.Comment = String.Format("{0} id: {1}", "Roll Up Transaction for vendor", qbVendor.ID);
                                invoice.MainAmount = adjustmentAmount;
                                invoice.LastUsedDistNumber = 1; // add two rows
                                invoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(invoice.LedgerKey.Date);
                                invoice.IsBegBal = true;
                                invoice.Reference = string.Format("{0}-{1}",
                                        BEGINNING_BALANCE,
                                        ReferenceFactory.PurchaseInvoiceGenerator.GenerateUniqueReference());


                                PurchaseInvoiceDetail pid = new PurchaseInvoiceDetail();
                                pid.SkipPropertyLevelValidation = true;
                                pid.LoadDefaults();

                                if (DefaultQBAccountNumbers.Instance.ExpenseAccountNumber != 0)
                                {
                                    Account ea = ((Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"])[DefaultQBAccountNumbers.Instance.ExpenseAccountNumber];
                                    if (ea != null)
                                    {
                                        invoice.GLAcntNumber = ea.GLAccountNumber;
                                        pid.GLAcntNumber = ea.GLAccountNumber;
                                    }
                                }
                                pid.RowDate = dateForBalanceAdjustments;
                                pid.RowNumber = 0;
                                pid.DistNumber = 0;
                                pid.Amount = adjustmentAmount;
                                pid.RowDescription = String.Format("{0} id: {1}", "Roll Up Transaction for vendor", qbVendor.ID);
                                invoice.PurchaseInvoiceDetails.Add(pid);

                                pid = new PurchaseInvoiceDetail();
                                pid.SkipPropertyLevelValidation = true;
                                pid.LoadDefaults();
                                if (DefaultQBAccountNumbers.Instance.ExpenseAccountNumber != 0)
                                {
                                    Account ea = ((Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"])[DefaultQBAccountNumbers.Instance.ExpenseAccountNumber];
                                    if (ea != null)
                                    {
                                        pid.GLAcntNumber = ea.GLAccountNumber;
                                    }
                                }
                                pid.RowDate = dateForBalanceAdjustments;
                                pid.RowNumber = 1;
                                pid.DistNumber = 1;
                                pid.Amount = -adjustmentAmount;
                                pid.RowDescription = String.Format("{0} id: {1}", "Roll Up Transaction for vendor", qbVendor.ID);
                                invoice.PurchaseInvoiceDetails.Add(pid);

                                // Logged as information with the vendor ID and the second row's
                                // account and amount.
                                QuickBooksConversionLogFile.Instance.InfoFormat(
                                        LogFile.LogCategory.Conversion,
                                        ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.VendorRollupBalance.LogInfoText"),
                                        qbVendor.ID,
                                        pid.GLAcntNumber,
                                        pid.Amount);

                                ZenvatoEntityAdapter.TruncateStringProperties(invoice);
                                if (TransactionImportAdapter.ValidateTransaction(invoice))
                                {
                                    list.Add(invoice);
                                }
                            }
                        }

                        // Valid invoices collected above are saved as one list.
                        list.Save();
                    }
                }
            }
        }
        /// <summary>
        /// For each mapped item whose source count differs from the target's on-hand quantity at
        /// the cut-off, saves a cash disbursement. It moves the value difference between the
        /// inventory asset and cost-of-goods-sold accounts and carries the quantity difference on
        /// the item row.
        /// </summary>
        private void AdjustAndSaveInventoryBalancesForListsOnly(DateTime dateForBalanceAdjustments)
        {
            if (QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
            {
                if (ZenvatoEntityAdapter.EntityKeyMappings.ContainsKey("InventoryItem"))
                {
                    // Should be safe in this Read Only Dictionary, no synch needed
                    Dictionary<int, Account> accountList = (Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"];
                    Dictionary<int, InventoryItem> inventoryList = (Dictionary<int, InventoryItem>)ZenvatoEntityAdapter.EntityKeyMappings["InventoryItem"];

                    if (inventoryList.Count > 0)
                    {
                        foreach (KeyValuePair<int, InventoryItem> keyValuePair in inventoryList)
                        {
                            // Get the Zenvato Count
                            InventoryItem qbInventoryItem = keyValuePair.Value;
                            decimal pqbInventoryItemCount = qbInventoryItem.LookupQuantityOnHand(dateForBalanceAdjustments);
                            decimal adjustmentAmountCount = ZenvatoEntityAdapter.InventoryCountDictionary[keyValuePair.Key] - pqbInventoryItemCount;
                            // If the balance needs adjustment
                            if (adjustmentAmountCount != 0.00M)
                            {
                                // Get the Zenvato Balance
                                decimal zenvatoBalance = qbInventoryItem.LookupBalanceAsOfDate(dateForBalanceAdjustments);
                                // The value difference is computed and posted only when counts
                                // differ. An item with matching counts is left alone even if its
                                // value differs.
                                decimal adjustmentAmountBalance = ZenvatoEntityAdapter.InventoryBalancesDictionary[keyValuePair.Key] - zenvatoBalance;

                                // Do the journal entry type of thing
                                CashDisbursement invoice = new CashDisbursement();
                                invoice.SkipPropertyLevelValidation = true;
                                invoice.LoadDefaults();

                                invoice.LedgerKey.Date = dateForBalanceAdjustments;
                                // Example: source 10 units worth 50 against target 6 units worth
                                // 30 give differences of 4 units and 20. MainAmount and row 0 are
                                // -20; row 1 has quantity 4, unit price 5 and amount 20.
                                invoice.MainAmount = -adjustmentAmountBalance;
                                // The inventory asset account number, and below it the COGS
                                // account number, must be keys of the mapped accounts, or the
                                // indexer throws.
                                Account ea = accountList[DefaultQBAccountNumbers.Instance.InventoryAssetAccountNumber];
                                if (ea != null)
                                {
                                    invoice.GLAcntNumber = ea.GLAccountNumber;
                                    ea = null;
                                }
                                invoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(invoice.LedgerKey.Date);
                                invoice.IsBegBal = true;
                                invoice.Reference = BEGINNING_BALANCE;


                                CashDisbursementDetail pic = new CashDisbursementDetail();
                                pic.SkipPropertyLevelValidation = true;
                                pic.LoadDefaults();
                                pic.RowDate = dateForBalanceAdjustments;
                                pic.RowNumber = 0;
                                pic.Amount = -adjustmentAmountBalance;
                                ea = accountList[DefaultQBAccountNumbers.Instance.InventoryAssetAccountNumber];
                                if (ea != null)
                                {
                                    pic.GLAcntNumber = ea.GLAccountNumber;
                                    ea = null;
                                }
                                pic.RowDescription = String.Format("{0} id: {1}", "Roll Up Transaction for inventory", qbInventoryItem.ID);
                                invoice.CashDisbursementDetails.Add(pic);

                                pic = new CashDisbursementDetail();
                                pic.SkipPropertyLevelValidation = true;
                                pic.LoadDefaults();
                                pic.ItemRecordNumber = qbInventoryItem.RecordNumber;
                                pic.RowDate = dateForBalanceAdjustments;
                                pic.RowNumber = 1;
                                pic.StockingQuantity = adjustmentAmountCount;
                                // Unit price is the absolute value difference over the count
                                // difference, so its sign follows the count. The check above keeps
                                // the divisor nonzero.
                                pic.StockingUnitPrice = (Math.Abs(adjustmentAmountBalance) / adjustmentAmountCount);
                                pic.Amount = adjustmentAmountBalance;
                                ea = accountList[DefaultQBAccountNumbers.Instance.CostOfGoodsSoldAccountNumber];
                                if (ea != null)
                                {
                                    pic.GLAcntNumber = ea.GLAccountNumber;
                                    ea = null;
                                }

                                pic.RowDescription = String.Format("{0} id: {1}", "Roll Up Transaction for inventory", qbInventoryItem.ID);
                                invoice.CashDisbursementDetails.Add(pic);

                                ZenvatoEntityAdapter.TruncateStringProperties(invoice);

                                if (TransactionImportAdapter.ValidateTransaction(invoice))
                                {
                                    // Each item's disbursement is saved on its own, unlike the
                                    // invoice lists.
                                    invoice.Save();
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reconciles each mapped account to the source sums for the cut-off with beginning-balance
        /// journal entries. Each account's difference becomes a row, and a retained-earnings row
        /// takes the negative of their total.
        /// </summary>
        private void AdjustAndSaveChartOfAccountBalance(DateTime dateForBalanceAdjustments)
        {
            if (ZenvatoEntityAdapter.EntityListHash.Contains("ChartOfAccount"))
            {
                // read only dictionary relying on load to happen first, otherwise needs synch
                Dictionary<int, Account> accountList = (Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"];

                if (accountList != null && accountList.Count > 0)
                {
                    GJEntry gjEntry = CreateNewGJEntry(dateForBalanceAdjustments);
                    decimal totalAmount = 0;
                    uint rowNum = 1;
                    // The retained earnings account number must be a key of the mapped accounts;
                    // its row balances each entry.
                    Account retainedEarnings = accountList[DefaultQBAccountNumbers.Instance.RetainedEarningsAccountNumber];
                    decimal retainedEarningAmount = 0;
                    decimal totalRetainedEarningAmount = 0;
                    foreach (KeyValuePair<int, Account> keyValue in accountList)
                    {
                        // Checked before the next row is added. When the counter reaches a
                        // multiple of 560, the retained-earnings row goes in as row 560 and the
                        // entry is saved. A new entry then starts at row 1. MainAmount equals the
                        // rows' total, which is zero because the balancing row offsets the others.
                        if (rowNum % MaxDistributions == 0)
                        {
                            //because we need to swich to a new GJE all rentained earnings rows gets added to as many as flaggs takes
                            rowNum = CreateGJEntryDetail(gjEntry, retainedEarnings, rowNum, retainedEarningAmount, dateForBalanceAdjustments);
                            totalAmount += retainedEarningAmount;
                            gjEntry.MainAmount = totalAmount;
                            ZenvatoEntityAdapter.TruncateStringProperties(gjEntry);
                            if (TransactionImportAdapter.ValidateTransaction(gjEntry))
                            {
                                gjEntry.Save();
                            }
                            gjEntry = CreateNewGJEntry(dateForBalanceAdjustments);
                            totalAmount = 0;
                            rowNum = 1;
                            totalRetainedEarningAmount += retainedEarningAmount;
                            retainedEarningAmount = 0;
                        }
                        Account currentAccount = new Account();
                        // A fresh Account is loaded by GL number, so its balances are read as
                        // saved at this point rather than from the mapped object.
                        currentAccount.Load(keyValue.Value.GLAccountNumber);
                        decimal zenvatoTotal = GetZenvatoBalance(currentAccount, (int)GLPeriods.Instance.GetPeriodForDate(dateForBalanceAdjustments));
                        decimal qbTotal = 0;

                        // Any account in neither dictionary is compared with
                        // RetainedEarningsBalance.
                        if (ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary.ContainsKey(keyValue.Key))
                        {
                            qbTotal = ZenvatoEntityAdapter.ClosingAccountsCurrentYearBalancesDictionary[keyValue.Key];
                        }
                        else if (ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary.ContainsKey(keyValue.Key))
                        {
                            qbTotal = ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[keyValue.Key];
                        }
                        else
                        {
                            qbTotal = ZenvatoEntityAdapter.RetainedEarningsBalance;
                        }

                        QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion, String.Format("Calculating balances: nKey: {0} AccountNumber: {1} QBBalance: {2} PTBalance: {3}"
                            , keyValue.Key, currentAccount.ID, qbTotal, zenvatoTotal));

                        // Example: a source sum of 1000 against a target total of 900 adds a row
                        // of 100 and lowers the retained-earnings amount by 100.
                        decimal adjustmentAmountBalance = qbTotal - zenvatoTotal;


                        if (adjustmentAmountBalance != 0)
                        {
                            rowNum = CreateGJEntryDetail(gjEntry, currentAccount, rowNum, adjustmentAmountBalance, dateForBalanceAdjustments);
                            totalAmount += adjustmentAmountBalance;
                            retainedEarningAmount -= adjustmentAmountBalance;
                        }
                    }

                    // A counter above 1 means some account differed since the last save, so the
                    // last retained-earnings row is added and the entry saved. For example,
                    // differences of 100 and -30 give a retained-earnings row of -70 and a
                    // MainAmount of 0.
                    if (rowNum > 1)
                    {
                        rowNum = CreateGJEntryDetail(gjEntry, retainedEarnings, rowNum, retainedEarningAmount, dateForBalanceAdjustments);
                        totalAmount += retainedEarningAmount;
                        gjEntry.MainAmount = totalAmount;
                        ZenvatoEntityAdapter.TruncateStringProperties(gjEntry);
                        if (TransactionImportAdapter.ValidateTransaction(gjEntry))
                        {
                            gjEntry.Save();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a journal header with the cut-off date, the period for that date, the
        /// beginning-balance flag and a generated unique reference.
        /// </summary>
        private GJEntry CreateNewGJEntry(DateTime dateForBalanceAdjustments)
        {
            GJEntry gjEntry = new GJEntry();
            gjEntry.SkipPropertyLevelValidation = true;
            gjEntry.LoadDefaults();

            gjEntry.LedgerKey.Date = dateForBalanceAdjustments;
            gjEntry.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(gjEntry.LedgerKey.Date);
            gjEntry.IsBegBal = true;
            gjEntry.Reference = ReferenceFactory.JournalGenerator.GenerateUniqueReference();
            return gjEntry;
        }
        #endregion

        #region Import list data methods

        /// <summary>
        /// Added to support Zenvato data import through Adapters
        /// directly.
        /// </summary>
        public void MapCustomFieldLabels()
        {
            // Settings are read through ReadEntityData, passing the current field, and imported
            // only when a DataSet comes back.
            m_settingData = (SettingsDataSet)
                   ReadEntityData(QuickBooksEntities.Settings, m_settingData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Settings);
            if (null != m_settingData)
            {
                m_ptEntityAdapter.ImportRecords(m_settingData, null);
            }
        }

        /// <summary>
        /// Company data imports with the payroll table as its extra table when payroll data was
        /// read. Without payroll data, the company imports alone.
        /// </summary>
        public void MapCompanyData()
        {
            m_companyData = (CompanyDataSet)
                    ReadEntityData(QuickBooksEntities.Company, m_companyData);

            m_payrollData = (PayrollItemDataSet)
                    ReadEntityData(QuickBooksEntities.Payroll, m_payrollData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Company);

            if (m_payrollData != null)
            {
                if (null != m_payrollData && null != m_companyData)
                {
                    m_ptEntityAdapter.ImportRecords(m_companyData,
                            new DataTable[] { m_payrollData.Tables[0] });
                }
            }
            else
            {
                m_ptEntityAdapter.ImportRecords(m_companyData, null);
            }
        }

        public void MapChartOfAccountsData()
        {
            m_chartOfAccountData = (ChartOfAccountDataSet)
                ReadEntityData(QuickBooksEntities.ChartOfAccount,
                m_chartOfAccountData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                   ZenvatoEntities.ChartOfAccount);

            m_ptEntityAdapter.ImportRecords(m_chartOfAccountData, null);
        }

        /// <summary>
        /// Vendors import with the vendor-type and payment-terms tables in that order, and only if
        /// all three datasets were read.
        /// </summary>
        public void MapVendorData()
        {
            m_vendorData = (VendorDataSet)
                   ReadEntityData(QuickBooksEntities.Vendor, m_vendorData);

            m_vendorTypeData = (VendorTypeDataSet) ReadEntityData(
                    QuickBooksEntities.VendorType, m_vendorTypeData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Vendor);
            if (null != m_vendorData && null != m_vendorTypeData
                    && null != m_paymentTermsData)
            {
                m_ptEntityAdapter.ImportRecords(m_vendorData,
                        new DataTable[] { m_vendorTypeData.Tables[0],
                                m_paymentTermsData.Tables[0] });
            }
        }

        public void MapPayrollData()
        {
            m_payrollData = (PayrollItemDataSet)
                    ReadEntityData(QuickBooksEntities.Payroll, m_payrollData);

            if (m_payrollData != null)
            {
                // A null EntityListHash entry is treated as "not yet mapped", so the chart of
                // accounts is mapped first. Its first table then becomes the payroll items' extra
                // table.
                if (ZenvatoEntityAdapter.EntityListHash["ChartOfAccount"] == null)
                {
                    MapChartOfAccountsData();
                }
                m_chartOfAccountData = (ChartOfAccountDataSet)
                        ReadEntityData(QuickBooksEntities.ChartOfAccount,
                        m_chartOfAccountData);

                m_payrollData = (PayrollItemDataSet)
                        ReadEntityData(QuickBooksEntities.Payroll, m_payrollData);

                m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                        ZenvatoEntities.PayrollItem);
                if (null != m_payrollData && null != m_chartOfAccountData)
                {
                    m_ptEntityAdapter.ImportRecords(m_payrollData,
                            new DataTable[] { m_chartOfAccountData.Tables[0] });
                }
            }
        }

        /// <summary>
        /// Employees import with payroll items, both payroll year-to-date tables, customer jobs and
        /// classes, in that fixed order. Payroll items are mapped first if missing. Without payroll
        /// data, a null keeps the first slot so the other positions do not shift.
        /// </summary>
        public void MapEmployeeData()
        {
            m_employeeData = (EmployeeDataSet)
                    ReadEntityData(QuickBooksEntities.Employee, m_employeeData);

            m_payrollYtdData = ReadEntityData(
                    QuickBooksEntities.EmployeePayroll, m_payrollYtdData);

            m_customerJobData = (CustomerJobDataSet)
                    ReadEntityData(QuickBooksEntities.CustomerJob, m_customerJobData);

            m_classData = (QBClassDataSet) ReadEntityData(
                    QuickBooksEntities.Class, m_classData);

            if (ZenvatoEntityAdapter.EntityListHash["Payroll"] == null)
            {
                MapPayrollData();
            }

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Employee);
            m_payrollData = (PayrollItemDataSet)
                    ReadEntityData(QuickBooksEntities.Payroll, m_payrollData);

            if (m_payrollData != null)
            {
                if (null != m_employeeData
                        && null != m_payrollData
                        && null != m_payrollYtdData
                        && null != m_customerJobData
                        && null != m_classData)
                {
                    m_ptEntityAdapter.ImportRecords(m_employeeData,
                            new DataTable[] { m_payrollData.Tables[0],
                                    m_payrollYtdData.Tables[0],
                                    m_payrollYtdData.Tables[1],
                                    m_customerJobData.Tables[0],
                                    m_classData.Tables[0] });
                }
            }
            else
            {
                if (null != m_employeeData && null != m_payrollYtdData
                        && null != m_customerJobData && null != m_classData)
                {
                    m_ptEntityAdapter.ImportRecords(m_employeeData,
                            new DataTable[] { null,
                                    m_payrollYtdData.Tables[0],
                                    m_payrollYtdData.Tables[1],
                                    m_customerJobData.Tables[0],
                                    m_classData.Tables[0] });
                }
            }
        }

        /// <summary>
        /// Inventory items need vendors and the chart of accounts, which are mapped first when
        /// missing. The items then import with the sales tax table.
        /// </summary>
        public void MapInventoryItemData()
        {
            m_inventoryItemData = (InventoryItemDataSet)
                    ReadEntityData(
                    QuickBooksEntities.InventoryItem, m_inventoryItemData);

            m_salesTaxData = (SalesTaxDataSet) ReadEntityData(
                    QuickBooksEntities.SalesTax, m_salesTaxData);

            if (ZenvatoEntityAdapter.EntityListHash["Vendor"] == null)
            {
                MapVendorData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["ChartOfAccount"] == null)
            {
                MapChartOfAccountsData();
            }

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.InventoryItem);

            if (null != m_inventoryItemData && null != m_salesTaxData)
            {
                m_ptEntityAdapter.ImportRecords(m_inventoryItemData,
                        new DataTable[] { m_salesTaxData.Tables[0] });
            }
        }

        /// <summary>
        /// Sets MapJobs on and maps missing prerequisites: accounts, inventory items and employees.
        /// Customer jobs then import with employee, customer type, job type, inventory item and
        /// payment terms tables, in that order.
        /// </summary>
        public void MapCustomerJobData()
        {
            QuickBooksConversionParameters.Instance.MapJobs = true;
            m_customerJobData = (CustomerJobDataSet)
                    ReadEntityData(QuickBooksEntities.CustomerJob, m_customerJobData);

            m_employeeData = (EmployeeDataSet)
                    ReadEntityData(QuickBooksEntities.Employee, m_employeeData);

            m_customerTypeData = (CustomerTypeDataSet)
                    ReadEntityData(QuickBooksEntities.CustomerType,
                    m_customerTypeData);

            m_jobTypeData = (JobTypeDataSet)
                    ReadEntityData(QuickBooksEntities.JobType, m_jobTypeData);

            m_inventoryItemData = (InventoryItemDataSet)
                    ReadEntityData(
                    QuickBooksEntities.InventoryItem, m_inventoryItemData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            if (ZenvatoEntityAdapter.EntityListHash["ChartOfAccount"] == null)
            {
                MapChartOfAccountsData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["InventoryItem"] == null)
            {
                MapInventoryItemData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["Employee"] == null)
            {
                MapEmployeeData();
            }

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.CustomerJob);
            if (null != m_customerJobData
                    && null != m_employeeData
                    && null != m_customerTypeData
                    && null != m_jobTypeData
                    && null != m_inventoryItemData
                    && null != m_paymentTermsData)
            {
                m_ptEntityAdapter.ImportRecords(m_customerJobData,
                        new DataTable[] { m_employeeData.Tables[0],
                                m_customerTypeData.Tables[0],
                                m_jobTypeData.Tables[0],
                                m_inventoryItemData.Tables[0],
                                m_paymentTermsData.Tables[0] });
            }
        }

        public void MapCustomFieldLabelsData()
        {
            m_customFieldLabelsData = (SettingsDataSet)
                    ReadEntityData(QuickBooksEntities.Settings, m_customFieldLabelsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Settings);
            m_ptEntityAdapter.ImportRecords(m_customFieldLabelsData, null);
        }

        /// <summary>
        /// Maps every list not yet in EntityListHash: company, accounts, vendors, inventory items,
        /// employees, customers. It first sets FiscalYearStartDate to the current time. Each
        /// transaction Map*Data method below calls this first.
        /// </summary>
        public void MapListData()
        {
            QuickBooksConversionParameters.Instance.FiscalYearStartDate = DateTime.Now;
            if (ZenvatoEntityAdapter.EntityListHash["Company"] == null)
            {
                MapCompanyData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["ChartOfAccount"] == null)
            {
                MapChartOfAccountsData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["Vendor"] == null)
            {
                MapVendorData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["InventoryItem"] == null)
            {
                MapInventoryItemData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["Employee"] == null)
            {
                MapEmployeeData();
            }
            if (ZenvatoEntityAdapter.EntityListHash["Customer"] == null)
            {
                MapCustomerJobData();
            }
        }
        #endregion Import list data methods

        #region Import transaction data methods
        /// <summary>
        /// Purchase orders import with ship-via, payment terms and customer message tables, only
        /// when all four datasets were read.
        /// </summary>
        public void MapPurchaseOrderData()
        {
            MapListData();
            m_purchaseOrderData = (PurchaseOrderDataSet)
                    ReadEntityData(QuickBooksEntities.PurchaseOrder,
                    m_purchaseOrderData);

            m_shipViaData = (ShipViaDataSet)
                    ReadEntityData(QuickBooksEntities.ShipVia, m_shipViaData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_customerMessageData = (CustomerMessageDataSet) ReadEntityData(
                    QuickBooksEntities.CustomerMessage, m_customerMessageData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.PurchaseOrder);
            if (null != m_purchaseOrderData && null != m_shipViaData
                    && null != m_paymentTermsData && null != m_customerMessageData)
            {
                m_ptEntityAdapter.ImportRecords(m_purchaseOrderData,
                        new DataTable[] { m_shipViaData.Tables[0],
                                m_paymentTermsData.Tables[0],
                                m_customerMessageData.Tables[0] });
            }
        }

        public void MapVendorCreditData()
        {
            MapListData();
            m_vendorCreditData = (VendorCreditDataSet)
                    ReadEntityData(QuickBooksEntities.VendorCredit,
                    m_vendorCreditData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.VendorCredit);
            if (null != m_vendorCreditData)
            {
                m_ptEntityAdapter.ImportRecords(m_vendorCreditData, null);
            }
        }

        /// <summary>
        /// Item receipts map purchase orders first when EntityListHash has no entry for them.
        /// </summary>
        public void MapItemReceiptsData()
        {
            MapListData();
            if (ZenvatoEntityAdapter.EntityListHash["PurchaseOrder"] == null)
            {
                MapPurchaseOrderData();
            }

            m_itemReceiptsData = (ItemReceiptsDataSet)
                    ReadEntityData(QuickBooksEntities.ItemReceipts,
                    m_itemReceiptsData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.ItemReceipts);
            if (null != m_itemReceiptsData && null != m_paymentTermsData)
            {
                m_ptEntityAdapter.ImportRecords(m_itemReceiptsData,
                        new DataTable[] { m_paymentTermsData.Tables[0] });
            }
        }

        /// <summary>
        /// Inventory receipts follow the same rule: purchase orders are mapped first when missing.
        /// </summary>
        public void MapInventoryReceiptsData()
        {
            MapListData();
            if (ZenvatoEntityAdapter.EntityListHash["PurchaseOrder"] == null)
            {
                MapPurchaseOrderData();
            }

            m_inventoryReceiptsData = (InventoryReceiptsDataSet)
                    ReadEntityData(QuickBooksEntities.InventoryReceipts,
                    m_inventoryReceiptsData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.InventoryReceipts);
            if (null != m_inventoryReceiptsData && null != m_paymentTermsData)
            {
                m_ptEntityAdapter.ImportRecords(m_inventoryReceiptsData,
                        new DataTable[] { m_paymentTermsData.Tables[0] });
            }
        }

        /// <summary>
        /// Estimates pass extra tables in the order payment terms, customer message, sales tax.
        /// </summary>
        public void MapEstimatesData()
        {
            MapListData();
            m_estimateData = (EstimateDataSet)
                    ReadEntityData(QuickBooksEntities.Estimate, m_estimateData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_customerMessageData = (CustomerMessageDataSet) ReadEntityData(
                    QuickBooksEntities.CustomerMessage, m_customerMessageData);

            m_salesTaxData = (SalesTaxDataSet) ReadEntityData(
                    QuickBooksEntities.SalesTax, m_salesOrderData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Estimates);
            if (null != m_estimateData && null != m_paymentTermsData)
            {
                m_ptEntityAdapter.ImportRecords(m_estimateData,
                        new DataTable[] { m_paymentTermsData.Tables[0],
                                m_customerMessageData.Tables[0],
                                m_salesTaxData.Tables[0] });
            }
        }

        /// <summary>
        /// Sales orders pass payment terms, customer message, ship-via and sales tax tables in that
        /// order. The invoice import below puts ship-via first.
        /// </summary>
        public void MapSalesOrderData()
        {
            MapListData();
            m_salesOrderData = (SalesOrderDataSet)
                    ReadEntityData(QuickBooksEntities.SalesOrder, m_salesOrderData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_customerMessageData = (CustomerMessageDataSet) ReadEntityData(
                    QuickBooksEntities.CustomerMessage, m_customerMessageData);

            m_shipViaData = (ShipViaDataSet) ReadEntityData(
                    QuickBooksEntities.ShipVia, m_shipViaData);

            m_salesTaxData = (SalesTaxDataSet) ReadEntityData(
                    QuickBooksEntities.SalesTax, m_salesTaxData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.SalesOrder);
            if (null != m_salesOrderData && null != m_shipViaData
                    && null != m_paymentTermsData
                    && null != m_customerMessageData
                    && null != m_salesTaxData)
            {
                m_ptEntityAdapter.ImportRecords(m_salesOrderData,
                        new DataTable[] { m_paymentTermsData.Tables[0],
                                m_customerMessageData.Tables[0],
                                m_shipViaData.Tables[0],
                                m_salesTaxData.Tables[0] });
            }
        }

        /// <summary>
        /// Invoices map sales orders first when missing. They then import with ship-via, payment
        /// terms, customer message and sales tax tables.
        /// </summary>
        public void MapInvoicesData()
        {
            MapListData();
            if (ZenvatoEntityAdapter.EntityListHash["SalesOrder"] == null)
            {
                MapSalesOrderData();
            }
            m_invoicesData = (InvoicesDataSet)
                    ReadEntityData(QuickBooksEntities.Invoices, m_invoicesData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_customerMessageData = (CustomerMessageDataSet) ReadEntityData(
                    QuickBooksEntities.CustomerMessage, m_customerMessageData);

            m_shipViaData = (ShipViaDataSet) ReadEntityData(
                    QuickBooksEntities.ShipVia, m_shipViaData);

            m_salesTaxData = (SalesTaxDataSet) ReadEntityData(
                    QuickBooksEntities.SalesTax, m_salesTaxData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Invoices);
            if (null != m_invoicesData && null != m_shipViaData
                    && null != m_paymentTermsData
                    && null != m_customerMessageData
                    && null != m_salesTaxData)
            {
                m_ptEntityAdapter.ImportRecords(m_invoicesData,
                        new DataTable[] { m_shipViaData.Tables[0],
                                m_paymentTermsData.Tables[0],
                                m_customerMessageData.Tables[0],
                                m_salesTaxData.Tables[0] });
            }
        }

        public void MapReceiptsAgainstRevenuesData()
        {
            MapListData();
            m_receiptsAgainstRevenuesData = (ReceiptsAgainstRevenuesDataSet)
                    ReadEntityData(QuickBooksEntities.ReceiptsAgainstRevenues,
                    m_receiptsAgainstRevenuesData);

            m_customerMessageData = (CustomerMessageDataSet) ReadEntityData(
                    QuickBooksEntities.CustomerMessage, m_customerMessageData);

            m_paymentMethodsData = (PaymentMethodsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentMethods,
                    m_paymentMethodsData);

            m_salesTaxData = (SalesTaxDataSet) ReadEntityData(
                    QuickBooksEntities.SalesTax, m_salesOrderData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.ReceiptsAgainstRevenues);
            if (null != m_receiptsAgainstRevenuesData
                    && null != m_paymentMethodsData
                    && null != m_customerMessageData
                    && null != m_salesTaxData)
            {
                m_ptEntityAdapter.ImportRecords(m_receiptsAgainstRevenuesData,
                        new DataTable[] { m_customerMessageData.Tables[0],
                                m_paymentMethodsData.Tables[0],
                                m_salesTaxData.Tables[0] });
            }
        }

        /// <summary>
        /// Receipts against invoices map invoices first when missing, then import with the payment
        /// methods table.
        /// </summary>
        public void MapReceiptsAgainstInvoicesData()
        {
            MapListData();
            if (ZenvatoEntityAdapter.EntityListHash["Invoices"] == null)
            {
                MapInvoicesData();
            }

            m_receiptsAgainstInvoicesData = (ReceiptsAgainstInvoicesDataSet) ReadEntityData(
                    QuickBooksEntities.ReceiptsAgainstInvoices,
                    m_receiptsAgainstInvoicesData);

            m_paymentMethodsData = (PaymentMethodsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentMethods,
                    m_paymentMethodsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.ReceiptsAgainstInvoices);
            if (null != m_receiptsAgainstInvoicesData && null != m_paymentMethodsData)
            {
                m_ptEntityAdapter.ImportRecords(m_receiptsAgainstInvoicesData,
                        new DataTable[] { m_paymentMethodsData.Tables[0] });
            }
        }

        /// <summary>
        /// Deposits import with the payment methods table when both datasets were read.
        /// </summary>
        public void MapDepositsData()
        {
            MapListData();
            m_paymentMethodsData = (PaymentMethodsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentMethods,
                    m_paymentMethodsData);

            m_depositsData = (DepositsDataSet)
                    ReadEntityData(QuickBooksEntities.Deposits, m_depositsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Deposits);
            if (null != m_depositsData && null != m_paymentMethodsData)
            {
                m_ptEntityAdapter.ImportRecords(m_depositsData,
                        new DataTable[] { m_paymentMethodsData.Tables[0] });
            }
        }

        public void MapVendorPaymentData()
        {
            MapListData();

            m_vendorPaymentsData = (VendorPaymentsDataSet)
                    ReadEntityData(QuickBooksEntities.VendorPayment,
                    m_vendorPaymentsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.VendorPayment);

            if (null != m_vendorPaymentsData)
            {
                m_ptEntityAdapter.ImportRecords(m_vendorPaymentsData, null);
            }
        }

        public void MapOtherPaymentData()
        {
            MapListData();

            m_otherPaymentsData = (OtherPaymentsDataSet)
                    ReadEntityData(QuickBooksEntities.OtherPayment,
                    m_otherPaymentsData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.OtherPayment);

            if (null != m_otherPaymentsData)
            {
                m_ptEntityAdapter.ImportRecords(m_otherPaymentsData, null);
            }
        }

        public void MapCreditMemosData()
        {
            MapListData();
            m_creditMemosData = (CreditMemosDataSet)
                    ReadEntityData(QuickBooksEntities.CreditMemos,
                    m_creditMemosData);

            m_paymentTermsData = (PaymentTermsDataSet)
                    ReadEntityData(QuickBooksEntities.PaymentTerms,
                    m_paymentTermsData);

            m_customerMessageData = (CustomerMessageDataSet) ReadEntityData(
                    QuickBooksEntities.CustomerMessage, m_customerMessageData);

            m_salesTaxData = (SalesTaxDataSet) ReadEntityData(
                    QuickBooksEntities.SalesTax, m_salesOrderData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.CreditMemos);
            if (null != m_creditMemosData && null != m_paymentTermsData
                    && null != m_customerMessageData && null != m_salesTaxData)
            {
                m_ptEntityAdapter.ImportRecords(m_creditMemosData,
                        new DataTable[] { m_paymentTermsData.Tables[0],
                                m_customerMessageData.Tables[0],
                                m_salesTaxData.Tables[0] });
            }
        }

        public void MapJournalData()
        {
            MapListData();
            m_journalData = (JournalDataSet)
                    ReadEntityData(QuickBooksEntities.Journal, m_journalData);
            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(ZenvatoEntities.Journal);

            if (null != m_journalData)
            {
                m_ptEntityAdapter.ImportRecords(m_journalData, null);
            }
        }

        public void MapInventoryAssemblyData()
        {
            MapListData();
            m_inventoryItemData = (InventoryItemDataSet)
                    ReadEntityData(QuickBooksEntities.InventoryItem,
                    m_inventoryItemData);

            m_inventoryAssemblyData = (InventoryAssemblyDataSet)
                    ReadEntityData(QuickBooksEntities.InventoryAssembly,
                    m_inventoryAssemblyData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.InventoryAssembly);

            if (null != m_inventoryAssemblyData && null != m_inventoryItemData)
            {
                m_ptEntityAdapter.ImportRecords(m_inventoryAssemblyData, null);
            }
        }

        public void MapInventoryAdjustmentData()
        {
            MapListData();
            m_inventoryItemData = (InventoryItemDataSet)
                    ReadEntityData(QuickBooksEntities.InventoryItem,
                    m_inventoryItemData);

            m_inventoryAdjustmentData = (InventoryAdjustmentDataSet)
                    ReadEntityData(QuickBooksEntities.InventoryAdjustment,
                    m_inventoryAdjustmentData);

            m_ptEntityAdapter = m_ptAdapter.GetEntityAdapter(
                    ZenvatoEntities.InventoryAdjustment);

            if (null != m_inventoryAdjustmentData && null != m_inventoryItemData)
            {
                m_ptEntityAdapter.ImportRecords(m_inventoryAdjustmentData, null);
            }
        }

        #endregion Import transaction data methods

        /// <summary>
        /// Overload used by ExecuteNextMapping; it supplies the static WizardHandle.
        /// </summary>
        internal void PostAndAdjustBalance(DateTime dateForBalanceAdjustments)
        {
            PostAndAdjustBalance(WizardHandle, dateForBalanceAdjustments);
        }

        private void m_ptAdapter_PostJournals(object sender, PostJournalsArgs e)
        {
            ConversionAsyncHelper.SendConversionEvent(this.PostJournals, sender, e);
        }

        /// <summary>
        /// begins the process of a new company
        /// </summary>
        internal void CreateZenvatoCompany(IntPtr handle, Guid theCompanyGuid)
        {
            // Needs the cached Company entity with at least one row. The legal name is preferred,
            // and the company name is used when it is empty.
            m_compAdapter = new CompanyAdapter();
            // need the FQBN 
            m_companyLongName = ((CompanyDataSet.CompanyRow)m_argsDictionary["Company"].DataSet.Tables[0].Rows[0]).LegalName;

            if (String.IsNullOrEmpty(m_companyLongName))
            {
                m_companyLongName = ((CompanyDataSet.CompanyRow)m_argsDictionary["Company"].DataSet.Tables[0].Rows[0]).CompanyName;
            }
            // The chosen name passes through CompanyAdapter.GetValidCompanyName before it is
            // stored and used for both names.
            m_companyLongName = m_compAdapter.GetValidCompanyName(m_companyLongName);

            // The short name is derived from CompanyLongName, so the long name must be set first.
            m_companyShortName = CreateDirectoryNameForNewCompany();

            m_ptAdapter.CreateZenvatoCompany(handle, theCompanyGuid, m_companyShortName, m_companyLongName);

            // set the log file path/name now that we have the company created
            string pwPath = GeneralInterop.GetPAWProfileString(PeachIniSections.WELVIVIO,
                INI_FILE_CONSTANT_DATAPATH, DEFAULT_ZENVATO_INSTALL_PATH);

            // The log path is the data-directory string with the short name appended directly.
            QuickBooksConversionLogFile.LogFilePath = pwPath + m_companyShortName;

            bool IsDebugOn = false;
            // The debug flag comes from a NameValueCollection configuration section. A missing
            // section or key leaves it false.
            NameValueCollection debugFlagInfo = (NameValueCollection)System.Configuration.ConfigurationManager.GetSection(CONVERSION_DEBUG_FLAG_NODE);
            if (debugFlagInfo != null)
            {
                if (debugFlagInfo[CONVERSION_DEBUG_FLAG_ATTRIBUTE] != null)
                {
                    Boolean.TryParse(debugFlagInfo[CONVERSION_DEBUG_FLAG_ATTRIBUTE].ToString(), out IsDebugOn);
                }
            }
            ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.PTFramework, pwPath + m_companyShortName, IsDebugOn);

            // GL periods are built and saved only after the target company has been created.
            SetGLPeriods();

        }

        private string CreateDirectoryNameForNewCompany()
        {
            // This block a set of regexp to do the following:
            // 1) lowercase names
            // 2) strip off leading whitespace, AND other leading non alpha numeric chars like tab, etc.
            // 3) strip excess whitespace
            // 4) remove non alpha numeric-where alpha num is upper or lower-case between 0-9
            // 5) divide it based on whitespace
            // 6) take the first-character of each word, which is nonnumeric (letter)
            //    if we can't find one take the first letter of the first word
            //
            // now that the work is done
            // 7) max length 8 chars
            // 8) make sure we didn't create a name with zero length

            string strTemp = Regex.Replace(CompanyLongName.ToLower(), REMOVE_LEADING_WS_AND_NON_ALPHA_NUM, String.Empty);
            // The first pattern removes leading whitespace and every character that is not a
            // letter, digit or space. "  Acme & Sons, Inc." lowercased becomes "acme  sons inc". A
            // name such as "& co" keeps the space after the removed symbol and is trimmed here to
            // "co".
            if (strTemp.Length > 0 && strTemp[0] == ' ')
            { strTemp = strTemp.Trim(); }

            // A name with no letters or digits falls back to "noname".
            if (strTemp.Length == 0)
            { strTemp = DEFAULT_COMPANY_NAME; }

            // The second pattern removes all whitespace and, in every word except the last, each
            // character after the third; the last word stays whole. So "acme  sons inc" becomes
            // "acmsoninc", which StringUtilities.Head then limits to
            // COMPANY_SHORT_NAME_MAX_LENGTH.
            strTemp = Regex.Replace(strTemp, REMOVE_END_FROM_WORDS_EXCEPT_LAST, String.Empty);

            StringBuilder shortName = new StringBuilder(COMPANY_SHORT_NAME_MAX_LENGTH);
            shortName.Append(StringUtilities.Head(strTemp.Trim(), COMPANY_SHORT_NAME_MAX_LENGTH).Trim());
            MakeCompanyShortNameUnique(shortName);
            return shortName.ToString();
        }

        /// <summary>
        /// Changes the name in place until it matches no file or directory name in the data
        /// directory, compared as exact strings. While shorter than eight characters it appends
        /// 'a'; at eight it raises the last character that is not 'z'. For example, taken "acme"
        /// leads to "acmea", then "acmeaa", up to "acmeaaaa", then "acmeaaab".
        /// </summary>
        private void MakeCompanyShortNameUnique(StringBuilder shortNameBuilder)
        {
            string[] existingFiles;
            int fileCount;
            int index;

            DirectoryInfo di = new DirectoryInfo(GeneralInterop.GetPAWProfileString(
                    PeachIniSections.WELVIVIO, INI_FILE_CONSTANT_DATAPATH, DEFAULT_ZENVATO_INSTALL_PATH));

            FileInfo[] onlyFiles = di.GetFiles();
            DirectoryInfo[] onlyDirs = di.GetDirectories();

            fileCount = onlyFiles.Length + onlyDirs.Length;

            existingFiles = new string[fileCount];

            // add the files
            for (int fileLoop = 0; fileLoop < onlyFiles.Length; fileLoop++)
            {
                existingFiles[fileLoop] = onlyFiles[fileLoop].Name;
            }

            // add the directories
            for (int dirLoop = onlyFiles.Length; dirLoop < existingFiles.Length; dirLoop++)
            {
                existingFiles[dirLoop] = onlyDirs[dirLoop - onlyFiles.Length].Name;
            }

            // index points at the last character and follows the length as 'a's are appended.
            index = shortNameBuilder.Length - 1;
            while (index > -1)
            {
                if (Array.IndexOf(existingFiles, shortNameBuilder.ToString()) == -1)
                {
                    break;
                }
                else
                {
                    if (shortNameBuilder.Length < COMPANY_SHORT_NAME_MAX_LENGTH)
                    {
                        shortNameBuilder.Append('a');
                        index++;
                    }
                    else
                    {
                        // Trailing 'z' characters are skipped and the character before them is
                        // raised by one; the 'z's themselves stay, so "abcdefgz" becomes
                        // "abcdefhz".
                        while (index > -1 && shortNameBuilder[index] == 'z')
                        {
                            index--;
                        }
                        shortNameBuilder[index] = (char)(shortNameBuilder[index] + 1);
                    }
                }
            }
        }

        private string m_companyShortName;
        private string m_companyLongName;

        /// <summary>
        /// Builds previous, current and next year periods from the wizard's fiscal settings, saves
        /// them, and sets ConversionDate. Monthly layouts (AccountingPeriodType 0) compute dates
        /// from the fiscal start month. Other layouts copy dates from FiscalYearStructureTable,
        /// reading start dates from column 1 and end dates from column 2.
        /// </summary>
        public void SetGLPeriods()
        {
            GLPeriods thePeriods = GLPeriods.Instance;

            UInt32 noOfPeriods = unchecked((uint)QuickBooksConversionParameters.Instance.NoOfAccountingPeriods);

            int fiscalYear = QuickBooksConversionParameters.Instance.StartFiscalYear;
            int enteredData = QuickBooksConversionParameters.Instance.FirstPayrollYear;
            int startDataMonth = QuickBooksConversionParameters.Instance.StartDataMonth;
            int yearsDifference = QuickBooksConversionParameters.Instance.StartDataYear - fiscalYear;
            int fiscalMonth = QuickBooksConversionParameters.Instance.StartFiscalMonth;
            int firstPayrollYearEnteredData = QuickBooksConversionParameters.Instance.FirstPayrollYearEnteredData;
            DateTime fiscalDate = QuickBooksConversionParameters.Instance.FiscalYearStartDate;
            int firstPeriodTypeInput = QuickBooksConversionParameters.Instance.FirstPeriodEnteredData - 1;

            // Ordinal of the current period in the 1/15/29 scheme. It also picks the period whose
            // start sets ConversionDate.
            int currentPeriodOrdinal = 0;

            FromToDateData nextMonth = new FromToDateData();

            if (QuickBooksConversionParameters.Instance.AccountingPeriodType == 0)
            {
                thePeriods.CalendarYear = (UInt32)enteredData;

                thePeriods.NumberOfPeriodsInYear = (UInt32)NUMBER_OF_MONTHS_PER_YEAR;

                // Months count from zero, since the first-month date below adds 1 to fiscalMonth.
                // In the same year, the current period is 15 plus the months from fiscal start to
                // data start, so fiscal month 0 and data month 3 give 18. A data month before the
                // fiscal month gives 15.
                if (yearsDifference == 0)
                {
                    int monthsDifference = startDataMonth - fiscalMonth;
                    if (fiscalMonth > startDataMonth)
                    {
                        currentPeriodOrdinal = FIRST_PERIOD_OF_CURRENT_YEAR;
                    }
                    else
                    {
                        currentPeriodOrdinal = FIRST_PERIOD_OF_CURRENT_YEAR + monthsDifference;
                    }
                }
                else if (yearsDifference == 1)
                {
                    // One year later, the months to year end and into the new year are added.
                    // Fiscal month 6 and data month 1 give 5 + 2 = 7, so period 22. Fiscal month 0
                    // and data month 0 give 11 + 1 = 12, which exceeds 11 and maps to 29 + 0 = 29.
                    int monthsDifference = System.Math.Abs(fiscalMonth - (NUMBER_OF_MONTHS_PER_YEAR - 1)) + (startDataMonth + 1);
                    if (monthsDifference > (NUMBER_OF_MONTHS_PER_YEAR - 1))
                    {
                        currentPeriodOrdinal = FIRST_PERIOD_OF_NEXT_YEAR + (monthsDifference - NUMBER_OF_MONTHS_PER_YEAR);
                    }
                    else
                    {
                        currentPeriodOrdinal = FIRST_PERIOD_OF_CURRENT_YEAR + monthsDifference;
                    }
                }
                else
                {
                    // Any other year difference adds twelve more months, so the total always
                    // exceeds 11. The result is 29 plus the months beyond twelve when the fiscal
                    // month is after the data month, and 29 otherwise.
                    int monthsDifference = System.Math.Abs(fiscalMonth - (NUMBER_OF_MONTHS_PER_YEAR - 1)) + (startDataMonth + 1) + NUMBER_OF_MONTHS_PER_YEAR;
                    if ((monthsDifference > (NUMBER_OF_MONTHS_PER_YEAR - 1)) && (fiscalMonth > startDataMonth))
                    {
                        currentPeriodOrdinal = FIRST_PERIOD_OF_NEXT_YEAR + (monthsDifference - NUMBER_OF_MONTHS_PER_YEAR);
                    }
                    else
                    {
                        currentPeriodOrdinal = FIRST_PERIOD_OF_NEXT_YEAR;
                    }
                }

                thePeriods.CurrentPeriod = (UInt32)currentPeriodOrdinal;

                // Periods begin in the fiscal month of the year before StartFiscalYear; fiscal
                // month 0 gives 1 January of that earlier year.
                DateTime firstMonth = new DateTime(fiscalYear - 1, 1 + fiscalMonth, 1);

                nextMonth.From = firstMonth;
                nextMonth.To = nextMonth.From;

                // -- First 12 entries
                for (int periodLoop = FIRST_PERIOD_OF_PREVIOUS_YEAR;
                        periodLoop <= NUMBER_OF_MONTHS_PER_YEAR; periodLoop++)
                {
                    // Each period runs from its From to the month end from GLPeriods.EndOfMonth,
                    // and the next starts the following day. Periods 1 to 12 are filled here.
                    nextMonth.To = GLPeriods.EndOfMonth(nextMonth.To);
                    thePeriods.Periods[periodLoop] = new FromToDateData(nextMonth.From, nextMonth.To);
                    nextMonth.From = nextMonth.To;
                    nextMonth.From = nextMonth.From.AddDays(1);
                    nextMonth.To = nextMonth.From;
                }

                // -- Second 12 entries
                for (int periodLoop = FIRST_PERIOD_OF_CURRENT_YEAR;
                        periodLoop <= FIRST_PERIOD_OF_CURRENT_YEAR
                        + NUMBER_OF_MONTHS_PER_YEAR; periodLoop++)
                {
                    // This loop runs from 15 to 27 inclusive, thirteen months. With a January
                    // start, period 15 is January and period 27 is the following January.
                    nextMonth.To = GLPeriods.EndOfMonth(nextMonth.To);
                    thePeriods.Periods[periodLoop] = new FromToDateData(nextMonth.From, nextMonth.To);

                    nextMonth.From = nextMonth.To;
                    nextMonth.From = nextMonth.From.AddDays(1);
                    nextMonth.To = nextMonth.From;
                }

                // Stepping back one month makes period 29 start in the same month as period 27.
                nextMonth.To = nextMonth.To.AddMonths(-1);
                nextMonth.From = nextMonth.From.AddMonths(-1);

                // -- Third 12 entries
                for (int periodLoop = FIRST_PERIOD_OF_NEXT_YEAR;
                        periodLoop <= FIRST_PERIOD_OF_NEXT_YEAR + NUMBER_OF_MONTHS_PER_YEAR; periodLoop++)
                {
                    // Periods 29 to 41 are filled month by month in the same way.
                    nextMonth.To = GLPeriods.EndOfMonth(nextMonth.To);
                    thePeriods.Periods[periodLoop] = new FromToDateData(nextMonth.From, nextMonth.To);

                    nextMonth.From = nextMonth.To;
                    nextMonth.From = nextMonth.From.AddDays(1);
                    nextMonth.To = nextMonth.From;
                }
            }
            else
            {
                // In the non-monthly layout, the table must hold at least twice
                // NoOfAccountingPeriods rows: the current year first, then the next.
                DataTable fsData = QuickBooksConversionParameters.Instance.FiscalYearStructureTable;

                thePeriods.CalendarYear = (UInt32)firstPayrollYearEnteredData;

                thePeriods.NumberOfPeriodsInYear = unchecked (noOfPeriods);

                unchecked
                {
                    // The entered first period counts from 1. Within the year, the current period
                    // is 15 plus its zero-based value; beyond it, the count continues into the
                    // next year. With 13 periods, entry 3 gives 17 and entry 15 gives 29 + (14 -
                    // 13) = 30.
                    if ((firstPeriodTypeInput) + 1 <= thePeriods.NumberOfPeriodsInYear)
                    {
                        currentPeriodOrdinal = FIRST_PERIOD_OF_CURRENT_YEAR + firstPeriodTypeInput;
                    }
                    else
                    {
                        currentPeriodOrdinal =
                            FIRST_PERIOD_OF_NEXT_YEAR +
                            (firstPeriodTypeInput - (int)thePeriods.NumberOfPeriodsInYear);
                    }
                }

                thePeriods.CurrentPeriod = (UInt32)currentPeriodOrdinal;

                // The previous year is the table's first year moved back one year, starting from
                // row 0's start date.
                fiscalDate = Convert.ToDateTime(fsData.Rows[0][1]);

                nextMonth.From = fiscalDate.AddYears(-1);

                int periodLoop;
                for (periodLoop = 0;
                        periodLoop < noOfPeriods;
                        periodLoop++)
                {
                    // A start on 28 or 29 February is moved to that month's end as
                    // GLPeriods.EndOfMonth reports it, so a shift across a leap year lands on the
                    // month's last day.
                    if (nextMonth.From.Month == 2 && ((nextMonth.From.Day == NON_LEAP_YEAR_LAST_DAY_OF_FEBRUARY) ||
                        (nextMonth.From.Day == LEAP_YEAR_LAST_DAY_OF_FEBRUARY)))
                    {
                        nextMonth.From = GLPeriods.EndOfMonth(nextMonth.From.Date);
                    }

                    // A start equal to the previous end is moved one day later, so adjacent
                    // periods do not share a day.
                    if (DateTime.Compare(nextMonth.To.Date, nextMonth.From.Date) == 0)
                    {
                        nextMonth.From = nextMonth.From.AddDays(1);
                    }

                    // Each previous-year end is its row's end moved back a year. A 29 February end
                    // becomes 28 February, then goes through the same month-end step.
                    nextMonth.To = Convert.ToDateTime(fsData.Rows[periodLoop][2]);
                    nextMonth.To = nextMonth.To.AddYears(-1);

                    if (nextMonth.To.Month == ORDINAL_VALUE_OF_FEBRUARY && ((nextMonth.To.Day == NON_LEAP_YEAR_LAST_DAY_OF_FEBRUARY) ||
                        (nextMonth.To.Day == LEAP_YEAR_LAST_DAY_OF_FEBRUARY)))
                    {
                        nextMonth.To = GLPeriods.EndOfMonth(nextMonth.To.Date);
                    }

                    // Previous-year periods are written from index 0 upwards, one per row of the
                    // first table year.
                    thePeriods.Periods[periodLoop].From = nextMonth.From;
                    thePeriods.Periods[periodLoop].To = nextMonth.To;
                    nextMonth.From = Convert.ToDateTime(fsData.Rows[periodLoop][2]);
                    nextMonth.From = nextMonth.From.AddYears(-1);
                }

                // If the day after the last previous-year end is not row 0's start, a closing
                // period fills the gap up to the day before that start. If the gap would be empty
                // or inverted, it shrinks to one day and the prior period's end moves back a day.
                nextMonth.To = nextMonth.To.Date;
                nextMonth.To = nextMonth.To.AddDays(1);

                fiscalDate = Convert.ToDateTime(fsData.Rows[0][1]);
                if (DateTime.Compare(nextMonth.To, fiscalDate) != 0)
                {
                    nextMonth.To = fiscalDate;
                    nextMonth.To = nextMonth.To.AddDays(-1);
                    thePeriods.Periods[periodLoop] = nextMonth;
                    if (nextMonth.To.Date <= nextMonth.From.Date)
                    {
                        nextMonth.From = nextMonth.To;
                        thePeriods.Periods[periodLoop].From = nextMonth.From;
                        thePeriods.Periods[periodLoop].To = nextMonth.To;
                        thePeriods.Periods[periodLoop - 1].To = nextMonth.From.AddDays(-1);
                    }
                }

                // Current-year periods from 15 onward copy rows 0 to N-1 unchanged, N being
                // NoOfAccountingPeriods.
                int fiscalIndex = 0;
                int currentPeriodIndex = FIRST_PERIOD_OF_CURRENT_YEAR;
                for (periodLoop = 0; periodLoop < noOfPeriods; periodLoop++)
                {
                    fiscalDate = Convert.ToDateTime(fsData.Rows[fiscalIndex][1]);

                    nextMonth.From = fiscalDate;
                    fiscalDate = Convert.ToDateTime(fsData.Rows[fiscalIndex][2]);
                    nextMonth.To = fiscalDate;
                    thePeriods.Periods[currentPeriodIndex].From = nextMonth.From;
                    thePeriods.Periods[currentPeriodIndex].To = nextMonth.To;

                    fiscalIndex++;
                    currentPeriodIndex++;
                }

                // Next-year periods from 29 onward copy rows N to 2N-1.
                fiscalIndex = (int)noOfPeriods;
                currentPeriodIndex = FIRST_PERIOD_OF_NEXT_YEAR;
                for (periodLoop = 0; periodLoop < noOfPeriods; periodLoop++)
                {
                    fiscalDate = Convert.ToDateTime(fsData.Rows[fiscalIndex][1]);
                    nextMonth.From = fiscalDate;
                    fiscalDate = Convert.ToDateTime(fsData.Rows[fiscalIndex][2]);
                    nextMonth.To = fiscalDate;
                    thePeriods.Periods[currentPeriodIndex].From = nextMonth.From;
                    thePeriods.Periods[currentPeriodIndex].To = nextMonth.To;

                    fiscalIndex++;
                    currentPeriodIndex++;
                }
            }

            // Saved before ConversionDate is set, using the periods and current period computed
            // above.
            thePeriods.Save();

            // ConversionDate is the first day of the current year when the current period is 15.
            // Otherwise it is the day before the current period starts: current period 18 starting
            // 1 April gives 31 March.
            if (thePeriods.CurrentPeriod == FIRST_PERIOD_OF_CURRENT_YEAR)
            {
                QuickBooksConversionParameters.Instance.ConversionDate = thePeriods.Periods[
                        FIRST_PERIOD_OF_CURRENT_YEAR].From;
            }
            else
            {
                QuickBooksConversionParameters.Instance.ConversionDate = thePeriods.Periods[currentPeriodOrdinal].From.AddDays(-1);
            }
        }
    }
}
