using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Summary description for ZenvatoEntityAdapter.
    /// </summary>
    public abstract class ZenvatoEntityAdapter
    {
        #region Data Members

        /// <summary>
        /// The import progress.
        /// </summary>
        private int m_progressCount;

        /// <summary>
        /// The import progress
        /// </summary>
        private int m_progressTotalCount;

        /// <summary>
        /// A table to hold sales tax authority descriptions to be displayed when 
        /// selecting sales tax authorities.
        /// </summary>
        private static Dictionary<string, SalesTaxAuthority> s_salesTaxAuthorityDescriptionDictionary;

        /// <summary>
        /// A dictionary to hold entity maps.
        /// </summary>
        /// <remarks>
        /// The structure is a dictionary of dictionaries. The outer dictionary has the entity name as the 
        /// key, which accesses the inner dictionary for the entity. The inner dictionary has the QuickBooks 
        /// key as the key and the ZenvaTo key as the value.
        /// </remarks>
        private static IDictionary<string, IDictionary> s_entityKeyMapDictionary;

        /// <summary>
        /// A dictionary to hold balances per entity.
        /// </summary>
        /// <remarks>
        /// The structure is a dictionary of dictionaries. The outer dictionary has the entity name as the 
        /// key, which accesses the inner dictionary for the entity. The inner dictionary has the QuickBooks 
        /// key as the key and the balance as the value.
        /// </remarks>
        private static IDictionary<string, IDictionary> s_entityKeyBalanceDictionary;

        /// <summary>
        /// Dictionary to hold number of list of Zenvato Entities.
        /// </summary>
        private static Hashtable s_entityListHash;

        /// <summary>
        /// A dictionary which contains the invoice number as the key and the account number to roll the 
        /// balance for the invoice to as the value.
        /// </summary>
        private static IDictionary<int, IDictionary<int, decimal>> s_salesInvoiceRollUpDictionary;

        /// <summary>
        /// A dictionary which contains the invoice number as the key and the account number as the 
        /// value to put the balance for the invoice in as the value.
        /// </summary>
        private static IDictionary<int, IDictionary<int, decimal>> s_purchaseInvoiceRollUpDictionary;

        /// <summary>
        /// A dictionary for which the accounts are the key and which holds the balances from the prior 
        /// year (year in which the books are closed).
        /// </summary>
        private static IDictionary<int, decimal> s_closingAccountsLastYearBalancesDictionary;

        /// <summary>
        /// A dictionary for which the accounts are the key and the dates used to determine which balances from 
        /// prior years and yesterday will be used as the opening balance.
        /// </summary>
        private static IDictionary<int, decimal> s_closingAccountsPriorYearsBalancesDictionary;

        /// <summary>
        /// A dictionary for which the accounts are the key and the dates used to determine which balances from 
        /// this year and yesterday will be used as the current balance.
        /// </summary>
        private static IDictionary<int, decimal> s_closingAccountsCurrentYearBalancesDictionary;

        /// <summary>
        /// A dictionary for which the accounts are the key and which holds the balances from the prior 
        /// year (year in which the books are closed).
        /// </summary>
        private static IDictionary<int, decimal> s_nonclosingAccountsBalancesDictionary;

        /// <summary>
        /// A dictionary for vendor balances
        /// </summary>
        private static IDictionary<int, decimal> s_vendorBalancesDictionary;

        /// <summary>
        /// A dictionary for customer balances
        /// </summary>
        private static IDictionary<int, decimal> s_customerBalancesDictionary;

        /// <summary>
        /// A dictionary for job balances
        /// </summary>
        private static IDictionary<int, decimal> s_jobBalancesDictionary;

        /// <summary>
        /// A dictionary for inventory accounts
        /// </summary>
        private static IDictionary<int, decimal> s_inventoryBalancesDictionary;

        /// <summary>
        /// A dictionary for items and the amount they can be sold for.
        /// </summary>
        private static IDictionary<int, decimal> s_inventoryCountDictionary;

        /// <summary>
        /// The retained earnings total.
        /// </summary>
        private static decimal s_retainedEarningsBalance;

        /// <summary>
        /// The total closing balance in prior years.
        /// </summary>
        private static decimal s_totalClosingBalanceInPriorYears;

        /// <summary>
        /// A dictionary of maximum string lengths for properties on types.
        /// </summary>
        private static IDictionary<Type, List<KeyValuePair<string, int>>> s_stringPropertyMaxLengthDictionary;

        /// <summary>
        /// A dictionary of maximum string lengths for string array properties on types.
        /// </summary>
        private static IDictionary<Type, List<KeyValuePair<string, int>>> s_stringArrayPropertyMaxLengthDictionary;

        /// <summary>
        /// A dictionary properties of type NameAndAddress on types.
        /// </summary>
        private static IDictionary<Type, List<string>> s_nameAndAddressPropertiesDictionary;

        /// <summary>
        /// A dictionary properties of type EntityList on types.
        /// </summary>
        private static IDictionary<Type, List<string>> s_entityListPropertiesDictionary;

        /// <summary>
        /// A dictionary for SalesInvoice credit memos and payments.
        /// </summary>
        private static IDictionary<SalesInvoice, decimal> s_invoiceCreditAndPaymentsDictionary;

        /// <summary>
        /// This base class never reads this field. Subclasses expose their list through
        /// Dependencies.
        /// </summary>
        protected List<QuickBooksEntities> m_dependencies;

        #endregion

        #region Events

        /// <summary>
        /// Import progress event.
        /// </summary>
        public event ImportProgressHandler ImportProgress;

        /// <summary>
        /// Called on import progress changed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The progress event data.</param>
        protected virtual void OnImportProgress(object sender, ImportProgressEventArgs e)
        {
            // The event is raised through ConversionAsyncHelper instead of being invoked directly.
            // Both sender and args go in one object array.
            ConversionAsyncHelper.SendConversionEvent(this.ImportProgress, new object[] { sender, e });
        }

        #endregion

        #region Structural.

        #region Properties

        /// <summary>
        /// Gets a progress name.
        /// </summary>
        /// <value>The progress name.</value>
        public abstract string ProgressName
        {
            get;
        }

        /// <summary>
        /// Gets the entities this conversion depends on.
        /// </summary>
        /// <value>The dependencies.</value>
        public abstract List<QuickBooksEntities> Dependencies
        {
            get;
        }

        /// <summary>
        /// Imports the records.
        /// </summary>
        /// <param name="dataSet">The data set holding the records.</param>
        /// <param name="associatedData">The associated data tables.</param>
        public abstract void ImportRecords(DataSet dataSet, params DataTable[] associatedData);

        /// <summary>
        /// Gets or sets the total closing balance in prior years.
        /// </summary>
        public static decimal TotalClosingBalanceInPriorYears
        {
            get { return ZenvatoEntityAdapter.s_totalClosingBalanceInPriorYears; }
            set { ZenvatoEntityAdapter.s_totalClosingBalanceInPriorYears = value; }
        }

        /// <summary>
        /// Gets or sets the retained earnings total.
        /// </summary>
        public static decimal RetainedEarningsBalance
        {
            get { return ZenvatoEntityAdapter.s_retainedEarningsBalance; }
            set { ZenvatoEntityAdapter.s_retainedEarningsBalance = value; }
        }

        /// <summary>
        /// Gets a dictionary of account no with balances.
        /// </summary>
        /// <value>The non Closing accounts balance dictionary.</value>
        public static IDictionary<int, decimal> NonClosingAccountsBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_nonclosingAccountsBalancesDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of account no with balances last previous year.
        /// </summary>
        /// <value>The closing accounts last year balance dictionary.</value>
        public static IDictionary<int, decimal> ClosingAccountsLastYearBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_closingAccountsLastYearBalancesDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of account no with balances for older prior years.
        /// </summary>
        /// <value>The closing accounts prior years balances dictionary.</value>
        public static IDictionary<int, decimal> ClosingAccountsPriorYearsBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_closingAccountsPriorYearsBalancesDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of account no with balances for trasactions from the first day of 
        /// current year to today and yesterday.
        /// </summary>
        /// <value>The closing accounts current year balances dictionary.</value>
        public static IDictionary<int, decimal> ClosingAccountsCurrentYearBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_closingAccountsCurrentYearBalancesDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of vendor no with balances.
        /// </summary>
        /// <value>The vendor balance dictionary.</value>
        public static IDictionary<int, decimal> VendorBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_vendorBalancesDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of customer no with balances.
        /// </summary>
        /// <value>The customer balance dictionary.</value>
        public static IDictionary<int, decimal> CustomerBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_customerBalancesDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of job no with balances.
        /// </summary>
        /// <value>The job balance dictionary.</value>
        public static IDictionary<int, decimal> JobBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_jobBalancesDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of inventory accounts no with balances.
        /// </summary>
        /// <value>The inventory balance dictionary.</value>
        public static IDictionary<int, decimal> InventoryBalancesDictionary
        {
            get { return ZenvatoEntityAdapter.s_inventoryBalancesDictionary; }
        }

        /// <summary>
        /// A dictionary for items and the amount they can be sold for.
        /// </summary>
        public static IDictionary<int, decimal> InventoryCountDictionary
        {
            get { return ZenvatoEntityAdapter.s_inventoryCountDictionary; }
        }

        /// <summary>
        /// Gets a dictionary of Quick using list name as key and no of zenvato entities
        /// </summary>
        /// <value>The entity list hash.</value>
        public static Hashtable EntityListHash
        {
            get { return ZenvatoEntityAdapter.s_entityListHash; }
        }

        /// <summary>
        /// A dictionary of dictionaries. The outer dictionary contains the entity being 
        /// mapped for as the key. The inner dictionary contains the QuickBooks key for the 
        /// entity as the key and the ZenvaTo key for the item as the value.
        /// </summary>
        public static IDictionary<string, IDictionary> EntityKeyMappings
        {
            get { return ZenvatoEntityAdapter.s_entityKeyMapDictionary; }
        }

        /// <summary>
        /// A dictionary which contains the invoice number as the key and the account number to roll the 
        /// balance for the invoice to as the value.
        /// </summary>
        public static IDictionary<int, IDictionary<int, decimal>> SalesInvoiceRollUpDictionary
        {
            get { return ZenvatoEntityAdapter.s_salesInvoiceRollUpDictionary; }
        }

        /// <summary>
        /// A dictionary which contains the invoice number as the key and the account number to put the balance for 
        /// the invoice in as the value.
        /// </summary>
        public static IDictionary<int, IDictionary<int, decimal>> PurchaseInvoiceRollUpDictionary
        {
            get { return ZenvatoEntityAdapter.s_purchaseInvoiceRollUpDictionary; }
        }
        
        /// <summary>
        /// A dictionary of dictionaries. The outer dictionary contains the entity being 
        /// mapped for as the key. The inner dictionary contains the QuickBooks key for the 
        /// entity as the key and the balance as the value.
        /// </summary>
        public static IDictionary<string, IDictionary> EntityKeyBalances
        {
            get { return ZenvatoEntityAdapter.s_entityKeyBalanceDictionary; }
        }

        /// <summary>
        /// Gets a table of SalesTaxAuthority descriptions and SalesTaxAuthority objects.
        /// </summary>
        /// <value>The sales tax authority description dictionary.</value>
        public static Dictionary<String, SalesTaxAuthority> SalesTaxAuthorityDescriptionDictionary
        {
            get { return ZenvatoEntityAdapter.s_salesTaxAuthorityDescriptionDictionary; }
        }

        /// <summary>
        /// A dictionary for SalesInvoice credit memos and payments.
        /// </summary>
        public static IDictionary<SalesInvoice, decimal> InvoiceCreditAndPaymentsDictionary
        {
            get { return ZenvatoEntityAdapter.s_invoiceCreditAndPaymentsDictionary; }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The static constructor runs InitializeStaticObjects once per AppDomain. Callers can also
        /// run it again to start from empty maps and zero balances before a new conversion.
        /// </summary>
        static ZenvatoEntityAdapter()
        {
            ZenvatoEntityAdapter.InitializeStaticObjects();
        }

        /// <summary>
        /// Initializes the static objects.
        /// </summary>
        /// <remarks>
        /// Ran into a problem when converting the customer list in a company file and then 
        /// running a conversion of the chart of accounts without this conversion would 
        /// fail due to the account list item having data load for new which inturn would 
        /// call Zenvato.CompanyAccounts.Instance.IncludeAccount which would call 
        /// Zenvato.Account.GetAccountByRecordNumber and for an unknown reason the account 
        /// would be loaded from the datacache. If the main company was a client, the account 
        /// would still have the client name and be the incorrrect connection which would cause 
        /// the account to not be found and expcetions to be thrown.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "System.Data.DataRow.Item(System.String)",
            Justification = "This method is used as a constructor for static variables.")]
        public static void InitializeStaticObjects()
        {
            ZenvatoEntityAdapter.s_salesTaxAuthorityDescriptionDictionary = 
                new Dictionary<string, SalesTaxAuthority>();

            // Every static map is replaced with a new empty instance, not cleared. Anyone holding
            // a reference from the old properties keeps the old contents.
            ZenvatoEntityAdapter.s_entityKeyMapDictionary = new Dictionary<string, IDictionary>();
            ZenvatoEntityAdapter.s_entityKeyBalanceDictionary = new Dictionary<string, IDictionary>();
            ZenvatoEntityAdapter.s_entityListHash = new Hashtable();
            ZenvatoEntityAdapter.s_salesInvoiceRollUpDictionary =
                new Dictionary<int, IDictionary<int, decimal>>();
            ZenvatoEntityAdapter.s_purchaseInvoiceRollUpDictionary = 
                new Dictionary<int, IDictionary<int, decimal>>();

            // ReferenceFactory is reset together with the key maps, so references built during an
            // earlier conversion are not reused against the newly emptied maps.
            ReferenceFactory.Reset();

            ZenvatoEntityAdapter.s_closingAccountsLastYearBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_closingAccountsPriorYearsBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_closingAccountsCurrentYearBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_nonclosingAccountsBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_vendorBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_customerBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_jobBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_inventoryBalancesDictionary =
                new Dictionary<int, decimal>();

            ZenvatoEntityAdapter.s_inventoryCountDictionary =
                new Dictionary<int, decimal>();

            // The two running totals go back to zero together with the balance dictionaries,
            // because IncrementAccountBalance adds to both.
            ZenvatoEntityAdapter.s_retainedEarningsBalance = 0.0M;
            ZenvatoEntityAdapter.s_totalClosingBalanceInPriorYears = 0.0M;
            // Clearing the reflection caches also means types are scanned again on first use after
            // a reset.
            ZenvatoEntityAdapter.s_stringPropertyMaxLengthDictionary =
                new Dictionary<Type, List<KeyValuePair<string, int>>>();
            
            ZenvatoEntityAdapter.s_stringArrayPropertyMaxLengthDictionary =
                new Dictionary<Type, List<KeyValuePair<string, int>>>();

            ZenvatoEntityAdapter.s_nameAndAddressPropertiesDictionary =
                new Dictionary<Type, List<string>>();

            ZenvatoEntityAdapter.s_entityListPropertiesDictionary =
                new Dictionary<Type, List<string>>();

            ZenvatoEntityAdapter.s_invoiceCreditAndPaymentsDictionary =
                new Dictionary<SalesInvoice, decimal>();
        }

        protected ZenvatoEntityAdapter()
        {
        }
        #endregion
        #endregion

        #region Operational.

        #region Methods

        /// <summary>
        /// Called when [import progress].
        /// </summary>
        /// <param name="totalCount">The import total count.</param>
        public virtual void StartProgress(int totalCount)
        {
            // StartProgress resets the counter, so one adapter instance can report several passes
            // in a row.
            m_progressCount = 0;
            m_progressTotalCount = totalCount;

            ImportProgressEventArgs e = new ImportProgressEventArgs();

            // Set status progress range.
            e.Status = ImportStatus.Started;
            e.StatusText = String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ZenvatoEntity.StartProgressText"), ProgressName);
            // PercentComplete carries the total count at start, the running count during progress
            // and the total again at completion. Listeners get raw counts, not percentages.
            e.PercentComplete = totalCount;

            // Signal the event.
            this.OnImportProgress(this, e);
        }

        /// <summary>
        /// Called when [import progress].
        /// </summary>
        public virtual void InProgress()
        {
            ImportProgressEventArgs e = new ImportProgressEventArgs();

            // Set status progress range.
            e.Status = ImportStatus.InProgress;
            e.StatusText = String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ZenvatoEntity.InProgressText"), ProgressName);
            // The post-increment reports the count before this call. The first InProgress after
            // StartProgress reports 0, and the nth reports n-1.
            e.PercentComplete = m_progressCount++;

            // Signal the event.
            this.OnImportProgress(this, e);
        }

        /// <summary>
        /// Called when [import progress].
        /// </summary>
        public virtual void CompleteProgress()
        {
            ImportProgressEventArgs e = new ImportProgressEventArgs();

            // Set status progress range.
            e.Status = ImportStatus.Complete;
            e.StatusText = String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ZenvatoEntity.ProgressCompleteText"), ProgressName);
            e.PercentComplete = m_progressTotalCount;

            // Signal the event.
            this.OnImportProgress(this, e);
        }

        /// <summary>
        /// Increments the account balance depending which dictionary contains the keys, 
        /// used for determinging the amount put in as the opening balances and as the 
        /// current balance during the AccountSetup conversion.
        /// </summary>
        /// <param name="key">The account number</param>
        /// <param name="amount">The amount to increment/decrement the account balance</param>
        /// <param name="transactionDate">The transaction date which determines which bucket to put the balance in</param>
        /// <remarks>
        /// Closing accounts are incremented in the ClosingAccountsPriorYearsBalancesDictionary or the 
        /// ClosingAccountsLastYearBalancesDictionary, non closing accounts in the 
        /// NonClosingAccountsBalancesDictionary, and all other accounts add to the retained earnings 
        /// balance. Transactions in the current fiscal year are not counted.
        /// </remarks>
        protected static void IncrementAccountBalance(int key, decimal amount, DateTime transactionDate)
        {
            // The prior-years dictionary is checked first. An account listed in both closing and
            // non-closing maps is therefore treated only as closing.
            if (ZenvatoEntityAdapter.ClosingAccountsPriorYearsBalancesDictionary.ContainsKey(key))
            {
                // Closing accounts are split by date. Transactions before the first day of the
                // first prior year go to the prior-years bucket and the running total.
                // Transactions from that day up to the start of the current fiscal year go to the
                // last-year bucket. Current-year transactions are dropped.
                if (transactionDate < GLPeriods.Instance.Periods[(int)GLPeriodKeys.PreviousYear1].From)
                {
                    ZenvatoEntityAdapter.ClosingAccountsPriorYearsBalancesDictionary[key] += amount;
                    // TotalClosingBalanceInPriorYears is kept equal to the sum of all prior-years
                    // increments. Example: amounts 100 and -30 on two closing accounts before
                    // PreviousYear1 leave the total at 70.
                    ZenvatoEntityAdapter.TotalClosingBalanceInPriorYears += amount;
                }
                else if ((transactionDate >= GLPeriods.Instance.Periods[(int)GLPeriodKeys.PreviousYear1].From) &&
                         (transactionDate < GLPeriods.Instance.Periods[(int)GLPeriodKeys.CurrentFiscalYear].From))
                {
                    // The += on a dictionary entry needs the key to already exist, and the
                    // ContainsKey check above guarantees it. Only the keys seeded elsewhere are
                    // ever updated, and they are never added here.
                    ZenvatoEntityAdapter.ClosingAccountsLastYearBalancesDictionary[key] += amount;
                }
            }
            else if (ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary.ContainsKey(key))
            {
                if (transactionDate < GLPeriods.Instance.Periods[(int)GLPeriodKeys.CurrentFiscalYear].From)
                {
                    ZenvatoEntityAdapter.NonClosingAccountsBalancesDictionary[key] += amount;
                }
            }
            else
            {
                // Any account that is in neither dictionary falls through to retained earnings. So
                // an account that is missing from both maps changes RetainedEarningsBalance
                // instead of being lost, as long as the transaction date is before the current
                // fiscal year.
                if (transactionDate < GLPeriods.Instance.Periods[(int)GLPeriodKeys.CurrentFiscalYear].From)
                {
                    ZenvatoEntityAdapter.RetainedEarningsBalance += amount;
                }
            }
        }

        /// <summary>
        /// Checks the addresses for the Customer created from a Sales Receipt. It's possible that this address was
        /// copied from the first bill to address in a Job. If this is the case, it will attempt to identify a street
        /// address line in the address parameters, and place that line in the Address1.
        /// </summary>
        /// <param name="entityNameAndAddress">NameAndAddress being set.</param>
        /// <param name="address1">QuickBooks Address1.</param>
        /// <param name="address2">QuickBooks Address2.</param>
        /// <param name="city">QuickBooks City.</param>
        /// <param name="state">QuickBooks State.</param>
        /// <param name="zip">QuickBooks Zip</param>
        protected virtual void SetAddresses(NameAndAddress entityNameAndAddress, string address1, string address2,
            string city, string state, string zip)
        {
            // Lines 3 to 5 are passed as empty, so the street search only looks at the first two
            // lines.
            SetAddresses(entityNameAndAddress, address1, address2, String.Empty, String.Empty, String.Empty, city, state, zip);
        }

        /// <summary>
        /// Checks the addresses for the Customer created from a Sales Receipt. It's possible that this address was
        /// copied from the first bill to address in a Job. If this is the case, it will attempt to identify a street
        /// address line in the address parameters, and place that line in the Address1.
        /// </summary>
        /// <param name="entityNameAndAddress">NameAndAddress being set.</param>
        /// <param name="address1">QuickBooks Address1.</param>
        /// <param name="address2">QuickBooks Address2.</param>
        /// <param name="city">QuickBooks City.</param>
        /// <param name="state">QuickBooks State.</param>
        /// <param name="zip">QuickBooks Zip</param>
        protected virtual void SetAddresses(CompanyNameAndAddress entityNameAndAddress, string address1, string address2,
            string city, string state, string zip)
        {
            // Same as the overload above, for company addresses with their shorter line limit.
            SetAddresses(entityNameAndAddress, address1, address2, String.Empty, String.Empty, String.Empty, city, state, zip);
        }

        /// <summary>
        /// Checks the addresses for the Customer created from a Sales Receipt. It's possible that this address was
        /// copied from the first bill to address in a Job. If this is the case, it will attempt to identify a street
        /// address line in the address parameters, and place that line in the Address1.
        /// </summary>
        /// <param name="entityNameAndAddress">NameAndAddress being set.</param>
        /// <param name="address1">QuickBooks Address1.</param>
        /// <param name="address2">QuickBooks Address2.</param>
        /// <param name="address3">QuickBooks Address3.</param>
        /// <param name="address4">QuickBooks Address4.</param>
        /// <param name="address5">QuickBooks Address5.</param>
        /// <param name="city">QuickBooks City.</param>
        /// <param name="state">QuickBooks State.</param>
        /// <param name="zip">QuickBooks Zip</param>
        protected virtual void SetAddresses(NameAndAddress entityNameAndAddress, string address1, string address2,
            string address3, string address4, string address5, string city, string state, string zip)
        {
            // Every address argument must be non-null, because Trim is called on each one. The
            // three-line overloads pass String.Empty for lines 3 to 5.
            string[] addresses = new string[] {
                address1.Trim(),
                address2.Trim(),
                address3.Trim(),
                address4.Trim(),
                address5.Trim()
            };

            int index = FindStreetAddress(addresses);
            int pos = index > 0 ? index - 1 : 0;

            // NameAndAddress lines are cut to 50 characters, city to 20, state to 2 and zip to 12.
            entityNameAndAddress.Address1 = StringUtilities.Head(addresses[pos].Trim(), 50).Trim();
            entityNameAndAddress.Address2 = StringUtilities.Head(addresses[index].Trim(), 50).Trim();
            // If Address1 contains Address2, Address1 is blanked so the same text is not written
            // twice. An empty Address2 is contained in any string, so an empty line at the matched
            // index (or at index 1 on the fallback) also clears Address1.
            entityNameAndAddress.Address1 = entityNameAndAddress.Address1.Contains(entityNameAndAddress.Address2) ?
                "" : entityNameAndAddress.Address1;
            entityNameAndAddress.City = StringUtilities.Head(city.Trim(), 20).Trim();            
            entityNameAndAddress.State = StringUtilities.Head(state.Trim(), 2).Trim();
            entityNameAndAddress.Zip = StringUtilities.Head(zip.Trim(), 12).Trim();
        }

        /// <summary>
        /// Checks the addresses for the Customer created from a Sales Receipt. It's possible that this address was
        /// copied from the first bill to address in a Job. If this is the case, it will attempt to identify a street
        /// address line in the address parameters, and place that line in the Address1.
        /// </summary>
        /// <param name="entityNameAndAddress">NameAndAddress being set.</param>
        /// <param name="address1">QuickBooks Address1.</param>
        /// <param name="address2">QuickBooks Address2.</param>
        /// <param name="address3">QuickBooks Address3.</param>
        /// <param name="address4">QuickBooks Address4.</param>
        /// <param name="address5">QuickBooks Address5.</param>
        /// <param name="city">QuickBooks City.</param>
        /// <param name="state">QuickBooks State.</param>
        /// <param name="zip">QuickBooks Zip</param>
        protected virtual void SetAddresses(CompanyNameAndAddress entityNameAndAddress, string address1, string address2,
            string address3, string address4, string address5, string city, string state, string zip)
        {
            string[] addresses = new string[] {
                address1.Trim(),
                address2.Trim(),
                address3.Trim(),
                address4.Trim(),
                address5.Trim()
            };

            int index = FindStreetAddress(addresses);
            // Same pairing as the NameAndAddress overload. The line before the street line goes to
            // Address1 and the street line goes to Address2, and a match at index 0 makes both the
            // same line.
            int pos = index > 0 ? index - 1 : 0;

            // CompanyNameAndAddress address lines are cut to 30 characters here, against 50 in the
            // NameAndAddress overload. City, state and zip keep the same limits of 20, 2 and 12.
            entityNameAndAddress.Address1 = StringUtilities.Head(addresses[pos].Trim(), 30).Trim();
            entityNameAndAddress.Address2 = StringUtilities.Head(addresses[index].Trim(), 30).Trim();
            // The same duplicate check as the other overload, done after truncation so the two
            // trimmed values are compared. An empty Address2 here also clears Address1.
            entityNameAndAddress.Address1 = entityNameAndAddress.Address1.Contains(entityNameAndAddress.Address2) ? 
                "" : entityNameAndAddress.Address1;
            entityNameAndAddress.City = StringUtilities.Head(city.Trim(), 20).Trim();
            entityNameAndAddress.State = StringUtilities.Head(state.Trim(), 2).Trim();
            entityNameAndAddress.Zip = StringUtilities.Head(zip.Trim(), 12).Trim();
        }

        /// <summary>
        /// Returns the index of the first street address line, or 1 if none is found.
        /// </summary>
        /// <param name="addresses">The address lines.</param>
        /// <returns>The index of the street address line.</returns>
        private int FindStreetAddress(string[] addresses)
        {
            int index = 0;

            // The first matching line wins, scanning address1 through address5 in order.
            foreach (string address in addresses)
            {
                if (IsStreetAddress(address))
                {
                    return index;
                }
                index++;
            }

            // 1 is returned instead of -1 so the callers' array indexing stays within bounds.
            return 1;
        }

        private bool IsStreetAddress(string address)
        {
            // A street line starts with digits, whitespace and a word, for example "12 Main". That
            // match is case-sensitive, but the two PO box forms below ignore case and need a
            // number after BOX or B.
            const string streetPattern = @"^\s*\d+\s+\w+";
            const string poBoxPattern = @"^\s*P\.?\s*?O\.?\s*BOX\.?\s+(\d+)";
            const string poBPattern = @"^\s*P\.?\s*?O\.?\s*B\.?\s+(\d+)";

            // The line counts as a street address when any of the three patterns matches at its
            // start.
            if (!Regex.Match(address, streetPattern).Success &&
                !Regex.Match(address, poBoxPattern, RegexOptions.IgnoreCase).Success &&
                !Regex.Match(address, poBPattern, RegexOptions.IgnoreCase).Success)
            {
                return false;
            }

            return true;
        }

        public static string RemoveInvalidCharacter(string name)
        {
            // Asterisk, question mark, plus sign and comma are removed everywhere in the name.
            // Other characters are left as they are.
            const string pattern = @"[*?+,]";
            return Regex.Replace(name, pattern, String.Empty);
        }

        public virtual Account GetAccountForKey(int key)
        {
            // Throws KeyNotFoundException if no "ChartOfAccount" map was registered, and an
            // invalid cast if that map holds another value type. Only the inner lookup is guarded.
            Dictionary<int, Account> dictionary = (Dictionary<int, Account>)ZenvatoEntityAdapter.EntityKeyMappings["ChartOfAccount"];

            // A missing key is caught and turned into null. Callers check for null instead of
            // handling an exception.
            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual CustomerCreditMemo GetCreditMemoForKey(int key)
        {
            Dictionary<int, CustomerCreditMemo> dictionary = (Dictionary<int, CustomerCreditMemo>)ZenvatoEntityAdapter.EntityKeyMappings["CreditMemos"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual Customer GetCustomerForKey(int key)
        {
            // When customers were not among the selected lists, this returns null without reading
            // the map, even if a "Customer" map exists.
            if (!QuickBooksConversionParameters.Instance.SelectedLists.Contains("Customers"))
            {
                return null;
            }

            Dictionary<int, Customer> dictionary = (Dictionary<int, Customer>)ZenvatoEntityAdapter.EntityKeyMappings["Customer"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual Customer GetCustomerForKey(int key, bool loadCustomerFromJob)
        {
            // Key 0 never resolves. It is treated as having no link.
            if (key != 0)
            {
                Customer customer = this.GetCustomerForKey(key);

                if (customer != null)
                {
                    return customer;
                }

                // A key that names a job can stand for its customer. In that case a fresh Customer
                // is loaded from the job's customer record number and is not taken from the map.
                if (loadCustomerFromJob)
                {
                    Job job = this.GetJobForKey(key);

                    if (job != null)
                    {
                        customer = new Customer();

                        customer.Load(job.CustomerRecordNumber);

                        return customer;
                    }
                }
            }

            return null;
        }

        public virtual Employee GetEmployeeForKey(int key)
        {
            // Employee lookups are gated by the "Employees" list selection, the same way as
            // customers.
            if (!QuickBooksConversionParameters.Instance.SelectedLists.Contains("Employees"))
            {
                return null;
            }

            Dictionary<int, Employee> dictionary = (Dictionary<int, Employee>)ZenvatoEntityAdapter.EntityKeyMappings["Employee"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual InventoryItem GetInventoryItemForKey(int key)
        {
            // InventoryItem lookups return null unless "InventoryItems" was selected.
            if (!QuickBooksConversionParameters.Instance.SelectedLists.Contains("InventoryItems"))
            {
                return null;
            }

            Dictionary<int, InventoryItem> dictionary = (Dictionary<int, InventoryItem>)ZenvatoEntityAdapter.EntityKeyMappings["InventoryItem"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual Job GetJobForKey(int key)
        {
            // Job lookups return null unless "Jobs" was selected. Because customer resolution
            // through jobs depends on this, it is affected too.
            if (!QuickBooksConversionParameters.Instance.SelectedLists.Contains("Jobs"))
            {
                return null;
            }

            Dictionary<int, Job> dictionary = (Dictionary<int, Job>)ZenvatoEntityAdapter.EntityKeyMappings["Job"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual List<PurchaseInvoice> GetPurchaseInvoicesForKey(int key)
        {
            // Receipts map one key to a list of purchase invoices, kept under the
            // "InventoryReceipts" entry.
            Dictionary<int, List<PurchaseInvoice>> dictionary = (Dictionary<int, List<PurchaseInvoice>>)ZenvatoEntityAdapter.EntityKeyMappings["InventoryReceipts"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual PurchaseOrder GetPurchaseOrderForKey(int key)
        {
            Dictionary<int, PurchaseOrder> dictionary = (Dictionary<int, PurchaseOrder>)ZenvatoEntityAdapter.EntityKeyMappings["PurchaseOrder"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual List<SalesInvoice> GetSalesInvoicesForKey(int key)
        {
            // One key maps to a list of sales invoices under the "Invoices" entry.
            Dictionary<int, List<SalesInvoice>> dictionary = (Dictionary<int, List<SalesInvoice>>)ZenvatoEntityAdapter.EntityKeyMappings["Invoices"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual SalesOrder GetSalesOrderForKey(int key)
        {
            Dictionary<int, SalesOrder> dictionary = (Dictionary<int, SalesOrder>)ZenvatoEntityAdapter.EntityKeyMappings["SalesOrder"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual SalesTaxAuthority GetSalesTaxAuthorityForKey(int key)
        {
            Dictionary<int, SalesTaxAuthority> dictionary = (Dictionary<int, SalesTaxAuthority>)ZenvatoEntityAdapter.EntityKeyMappings["SalesTaxAuthority"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual SalesTaxCode GetSalesTaxCodeForKey(int key)
        {
            Dictionary<int, SalesTaxCode> dictionary = (Dictionary<int, SalesTaxCode>)ZenvatoEntityAdapter.EntityKeyMappings["SalesTaxCode"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public virtual Vendor GetVendorForKey(int key)
        {
            // Vendor lookups return null unless "Vendors" was selected.
            if (!QuickBooksConversionParameters.Instance.SelectedLists.Contains("Vendors"))
            {
                return null;
            }

            Dictionary<int, Vendor> dictionary = (Dictionary<int, Vendor>)ZenvatoEntityAdapter.EntityKeyMappings["Vendor"];

            try
            {
                return dictionary[key];
            }
            catch (KeyNotFoundException)
            {
            }

            return null;
        }

        public int GetAccountRecordNumberForKey(int key, int defaultKey)
        {
            if (key != 0)
            {
                Account account = this.GetAccountForKey(key);

                if (account != null)
                {
                    return account.GLAccountNumber;
                }
            }

            // The fallback key is tried only when the main key is 0 or does not resolve. If both
            // fail, the result is 0.
            if (defaultKey != 0)
            {
                Account account = this.GetAccountForKey(defaultKey);

                if (account != null)
                {
                    return account.GLAccountNumber;
                }
            }

            return 0;
        }

        public int GetCustomerRecordNumberForKey(int key)
        {
            if (key != 0)
            {
                Customer customer = this.GetCustomerForKey(key);

                if (customer != null)
                {
                    return customer.RecordNumber;
                }

                // A key that is not a customer may be a job, and then the job's customer record
                // number is returned. A customer hit always wins over a job with the same key.
                Job job = this.GetJobForKey(key);

                if (job != null)
                {
                    return job.CustomerRecordNumber;
                }
            }

            return 0;
        }

        public int GetJobRecordNumberForKey(int key)
        {
            if (key != 0)
            {
                Job job = this.GetJobForKey(key);

                if (job != null)
                {
                    return job.RecordNumber;
                }
            }

            return 0;
        }

        protected virtual string FormatErrorMessage(string message, string id, string errorMessage)
        {
            // The message is a format string in which {0} is the id and {1} is the error text.
            return String.Format(message, id, errorMessage); 
        }

        private static void PopulatePropertyDictionaries(Type targetType)
        {
            // Skip only when all four caches already hold the type. If just some of them do, the
            // Add calls below throw on the duplicate key, so the four must always be filled
            // together.
            if (ZenvatoEntityAdapter.s_stringPropertyMaxLengthDictionary.ContainsKey(targetType) && 
                ZenvatoEntityAdapter.s_stringArrayPropertyMaxLengthDictionary.ContainsKey(targetType) &&
                ZenvatoEntityAdapter.s_nameAndAddressPropertiesDictionary.ContainsKey(targetType) &&
                ZenvatoEntityAdapter.s_entityListPropertiesDictionary.ContainsKey(targetType))
            {
                return;
            }

            // All four caches get entries before the scan. A later type is therefore seen as done
            // even if it has no matching properties.
            ZenvatoEntityAdapter.s_stringPropertyMaxLengthDictionary.Add(
                targetType,
                new List<KeyValuePair<string, int>>());

            ZenvatoEntityAdapter.s_stringArrayPropertyMaxLengthDictionary.Add(
                targetType,
                new List<KeyValuePair<string, int>>());

            ZenvatoEntityAdapter.s_nameAndAddressPropertiesDictionary.Add(
                targetType,
                new List<string>());

            ZenvatoEntityAdapter.s_entityListPropertiesDictionary.Add(
                targetType,
                new List<string>());

            foreach (PropertyInfo info in targetType.GetProperties(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // The getter is taken as non-public too, so hidden address and list properties are
                // also found.
                MethodInfo getMethod = info.GetGetMethod(true);

                if (null == getMethod)
                {
                    continue;
                }

                // Exact type or subclass both count, so derived address types are walked as well.
                if (getMethod.ReturnType == typeof(NameAndAddress) ||
                    getMethod.ReturnType.IsSubclassOf(typeof(NameAndAddress)))
                {
                    ZenvatoEntityAdapter.s_nameAndAddressPropertiesDictionary[targetType].Add(info.Name);
                }

                if (getMethod.ReturnType == typeof(EntityList) ||
                    getMethod.ReturnType.IsSubclassOf(typeof(EntityList)))
                {
                    ZenvatoEntityAdapter.s_entityListPropertiesDictionary[targetType].Add(info.Name);
                }

                // GetSetMethod() with no argument returns only a public setter. Properties with a
                // non-public or no setter are still checked for address and list types above, but
                // get no length rule.
                MethodInfo setMethod = info.GetSetMethod();

                if (null == setMethod)
                {
                    continue;
                }

                // Inherited ValidateStringLengthAttribute instances count. If several are on one
                // property, each adds its own entry, and truncation runs once per entry.
                foreach (ValidateStringLengthAttribute attribute in
                    info.GetCustomAttributes(typeof(ValidateStringLengthAttribute), true))
                {
                    // PrimitiveOwnedArray<string> properties are kept apart from plain string
                    // properties because their elements are truncated one by one instead of the
                    // property value as a whole.
                    if (getMethod.ReturnType == typeof(PrimitiveOwnedArray<string>) ||
                        getMethod.ReturnType.IsSubclassOf(typeof(PrimitiveOwnedArray<string>)))
                    {
                        ZenvatoEntityAdapter.s_stringArrayPropertyMaxLengthDictionary[targetType].Add(
                            new KeyValuePair<string, int>(info.Name, attribute.MaxLength));
                    }
                    else
                    {
                        ZenvatoEntityAdapter.s_stringPropertyMaxLengthDictionary[targetType].Add(
                            new KeyValuePair<string, int>(info.Name, attribute.MaxLength));
                    }
                }
            }
        }

        /// <summary>
        /// Truncates all defined string fields to the maximum length defined in the field attribute.
        /// </summary>
        /// <param name="entity">The ValidatingComponent to process.</param>
        /// <remarks>
        /// While this can be done through business rules, the length per property is not exposed
        /// or easily iterated through by rules. By having this code here, we are avoiding much
        /// additional maintenance for the rules and having more application files for this specific
        /// functionality.
        /// </remarks>
        public static void TruncateStringProperties(ValidatingComponent entity)
        {
            // The runtime type is used, not the declared type, so subclasses get their own cached
            // property lists.
            Type entityType = entity.GetType();

            ZenvatoEntityAdapter.PopulatePropertyDictionaries(entityType);

            // Plain string properties are trimmed only when longer than the limit. Example: a
            // limit of 5 and the value "  abcdefg" gives Head("abcdefg", 5) = "abcde". A value
            // that is within the limit keeps its surrounding spaces.
            foreach (KeyValuePair<string, int> pair in ZenvatoEntityAdapter.s_stringPropertyMaxLengthDictionary[entityType])
            {
                PropertyInfo info = entityType.GetProperty(pair.Key);

                string value = info.GetGetMethod(true).Invoke(entity, null) as string;

                // Null or empty values are left unchanged. A value that is within the limit is not
                // trimmed.
                if (!String.IsNullOrEmpty(value) && value.Length > pair.Value)
                {
                    value = StringUtilities.Head(value.Trim(), pair.Value).Trim();
                    info.GetSetMethod().Invoke(entity, new string[] { value });
                }
            }

            foreach (KeyValuePair<string, int> pair in ZenvatoEntityAdapter.s_stringArrayPropertyMaxLengthDictionary[entityType])
            {
                PropertyInfo info = entityType.GetProperty(pair.Key);

                PrimitiveOwnedArray<string> array = info.GetGetMethod(true).Invoke(entity, null) as PrimitiveOwnedArray<string>;

                // This walks elements while truncated ones are written back during the loop, which
                // the array's enumerator allows.
                foreach (string sValue in array)
                {
                    if (!String.IsNullOrEmpty(sValue) && sValue.Length > pair.Value)
                    {
                        string value = StringUtilities.Head(sValue.Trim(), pair.Value).Trim();
                        // The truncated element is written back into its slot: the first element
                        // still equal to the long value is this one.
                        array[Array.IndexOf(array.Data, sValue)] = value;
                    }
                }
            }

            foreach (string propertyName in ZenvatoEntityAdapter.s_nameAndAddressPropertiesDictionary[entityType])
            {
                // The name-and-address value is processed recursively with the same caches, keyed
                // by its runtime type. A null value from the getter reaches the recursive call,
                // whose first step calls GetType on it.
                NameAndAddress value = entityType.GetProperty(propertyName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetGetMethod(true).Invoke(entity, null) as NameAndAddress;

                ZenvatoEntityAdapter.TruncateStringProperties(value);
            }

            foreach (string propertyName in ZenvatoEntityAdapter.s_entityListPropertiesDictionary[entityType])
            {
                DataList list = entityType.GetProperty(propertyName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetGetMethod(true).Invoke(entity, null) as EntityList;

                // Every entity in an EntityList property is truncated recursively. Nested lists
                // and addresses are therefore handled at any depth, one type's property scan at a
                // time.
                foreach (Entity item in list)
                {
                    TruncateStringProperties(item);
                }
            }
        }

        #endregion
        
        #endregion
    }
}
