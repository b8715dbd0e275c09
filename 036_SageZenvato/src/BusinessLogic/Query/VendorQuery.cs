/*
 * Pairs query settings with an executor or query object that runs them and returns a DataSet. Most
 * managers here derive from StandardQueryManager or AsyncQueryManager and override only the
 * Executor property, which builds a new executor on every read; the async ones also pass a thread
 * pool group id through to the base and to their executor. Vendor search takes a separate path:
 * VendorSearchFactory chooses the select columns and builds begins-with filters from the search
 * type and text, then hands them to VendorSearchQueryManager. That manager picks the vendor query
 * object for the same search type. Customer search likewise maps its search type to one of several
 * customer query objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.Common.Query;

namespace Sage.Zenvato.BusinessLogic.Query
{
    #region SALBusinessUserInvitationInfoQueryManager
    /// <summary>
    /// Derives straight from the framework QueryManager rather than StandardQueryManager, so it
    /// supplies its own Execute override as well as the executor.
    /// </summary>
    public class SALBusinessUserInvitationInfoQueryManager
        : Sage.DALRONO.RALNONO.Framework.BusinessLogic.QueryManager
    {
        #region Constructors

        public SALBusinessUserInvitationInfoQueryManager(Sage.DALRONO.RALNONO.Framework.DataTypes.QuerySettings settings) : base(settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            // A new executor is created on every read of this property; no instance is cached or
            // shared between executions.
            get { return new SALBusinessUserInvitationInfoExecutor(); }
        }

        public override DataSet Execute()
        {
            // Passes the stored settings and null as the second argument. When built by
            // GetUserIdsWithBusinessInvitationStatus, the settings are null too.
            return this.Executor.Execute(this.Settings, null);
        }

        /// <summary>
        /// Runs the query once and collects the first column of the first result table as strings,
        /// in row order. The list comes back empty, not null, when there is no DataSet or no table.
        /// Duplicate values are kept.
        /// </summary>
        public static List<string> GetUserIdsWithBusinessInvitationStatus()
        {
            // Settings are null here, so the executor gets no query settings from this manager.
            SALBusinessUserInvitationInfoQueryManager qm = new SALBusinessUserInvitationInfoQueryManager(null);
            List<string> userIdsWithBusinessInvitationStatus = new List<string>();

            // The using block disposes the DataSet once the values have been copied out as
            // strings, so nothing in the returned list refers to it.
            using (var dataSet = qm.Execute())
            {
                // Guards against a null result or a DataSet without tables; either case skips the
                // loop and yields an empty list.
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
                    {
                        // Null database values are skipped, so the list can be shorter than the
                        // row count. For example, rows "a", DBNull and "b" give the two-item list
                        // ["a", "b"].
                        if (row[0] != System.DBNull.Value)
                        {
                            userIdsWithBusinessInvitationStatus.Add(row[0].ToString());
                        }
                    }
                }
            }

            return userIdsWithBusinessInvitationStatus;
        }

        #endregion

    }
    #endregion

    #region MostRecentQueryManager

    /// <summary>
    /// Query Manager class.  Provides an abstraction layer for the query engine.
    /// </summary>
    public class MostRecentQueryManager : StandardQueryManager
    {
        /// <summary>
        /// The executor choice in MostRecentQueryManager is driven by this value. Customer is fixed
        /// at 0, so InventoryItem takes 1 implicitly.
        /// </summary>
        public enum QueryTypes
        {
            Customer = 0,
            InventoryItem
        }

        #region ctor

        public MostRecentQueryManager
            (MostRecentQuerySettings settings, QueryTypes queryType)
            : base(settings)
        {
            // Stored for the Executor getter. The private setter means the type can't change after
            // construction.
            QueryType = queryType;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            get
            {
                Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor executor = null;

                // Customer maps to the invoiced-customers executor and InventoryItem to the
                // sold-items executor. Any other numeric value cast to QueryTypes matches neither
                // case, so executor stays null.
                switch (this.QueryType)
                {
                    case QueryTypes.Customer:
                        executor = new MostRecentInvoicedCustomersExecutor();
                        break;
                    case QueryTypes.InventoryItem:
                        executor = new MostRecentSoldItemsExecutor();
                        break;
                }

                return executor;
            }
        }
        #endregion

        #region getter/setter
        /// <summary>
        /// Set only in the constructor, so one manager always builds the same kind of executor.
        /// </summary>
        public QueryTypes QueryType { get; private set; }
        #endregion

    }
    #endregion

    #region TransactionSummaryQueryManager

    /// <summary>
    /// Provides an abstraction layer for the Transaction Summary query engine.
    /// </summary>
    public class TransactionSummaryQueryManager : StandardQueryManager
    {
        #region ctor

        /// <summary>
        /// Adds no state of its own; the typed settings parameter only narrows what the base
        /// constructor receives.
        /// </summary>
        public TransactionSummaryQueryManager(TransactionSummaryQuerySettings settings)
            : base(settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            // Returns a fresh TransactionSummaryExecutor each time the base asks for one.
            get { return new TransactionSummaryExecutor(); }
        }
        #endregion

    }
    #endregion

    #region SageDriveActiveManager

    /// <summary>
    /// Provides an abstraction layer for the Sage Drive active query engine.
    /// </summary>
    public class SageDriveActiveManager : StandardQueryManager
    {
        #region ctor

        /// <summary>
        /// Accepts only SageDriveActiveQuerySettings and passes them unchanged to the base.
        /// </summary>
        public SageDriveActiveManager(SageDriveActiveQuerySettings settings)
            : base(settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            get { return new SageDriveActiveExecutor(); }
        }
        #endregion
    }
    #endregion

    #region SageDriveDataSetIDManager

    /// <summary>
    /// Provides an abstraction layer for the Sage Drive data set ID query engine.
    /// </summary>
    public class SageDriveDataSetIDManager : StandardQueryManager
    {
        #region ctor

        /// <summary>
        /// Accepts only SageDriveDataSetIDQuerySettings and passes them unchanged to the base.
        /// </summary>
        public SageDriveDataSetIDManager(SageDriveDataSetIDQuerySettings settings)
            : base(settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            get { return new SageDriveDataSetIDExecutor(); }
        }
        #endregion
    }
    #endregion

    #region SetMultipleRecordsInactiveQueryManager

    public class SetMultipleRecordsInactiveQueryManager : StandardQueryManager
    {
        #region ctor

        /// <summary>
        /// Accepts only SetMultipleRecordsInactiveQuerySettings, so callers can't pair this
        /// executor with another settings type.
        /// </summary>
        public SetMultipleRecordsInactiveQueryManager
            (SetMultipleRecordsInactiveQuerySettings settings)
            : base(settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            get { return new SetMultipleRecordsInactiveQueryExecutor(); }
        }
        #endregion
    }
    #endregion

    #region TopVendorsQueryManager

    /// <summary>
    /// Provides an abstraction layer for the Top Vendors query engine.
    /// </summary>
    public class TopVendorsQueryManager : AsyncQueryManager
    {
        #region ctor

        /// <summary>
        /// Starts with a new, default TopVendorsQuerySettings for callers that don't supply their
        /// own.
        /// </summary>
        public TopVendorsQueryManager
            (ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new TopVendorsQuerySettings())
        {
        }

        public TopVendorsQueryManager
            (ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, TopVendorsQuerySettings settings)
            : base(TargetPoolId, settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            // Hands the executor the base class's m_TargetPool.
            get { return new TopVendorsExecutor(m_TargetPool); }
        }
        #endregion

        #region Settings

        /// <summary>
        /// Hides the base Settings with a typed view. The getter casts, so it throws
        /// InvalidCastException if the base settings were replaced through the base property with
        /// an object of another type.
        /// </summary>
        public TopVendorsQuerySettings Settings
        {
            get { return (TopVendorsQuerySettings)base.Settings; }
            set { base.Settings = value; }
        }
        #endregion
    }
    #endregion

    #region VendorSearchFactory

    /// <summary>
    /// Class to provide the VendorSearchQueryManager based on the search type.
    /// </summary>
    public class VendorSearchFactory
    {
        /// <summary>
        /// Builds a case-insensitive Like filter in begins-with mode (wildcard on the right) on one property.
        /// </summary>
        static private StringPropertyFilter CreateLikeFilter(Enum propId, string searchText)
        {
            // Sets up a case-insensitive Like comparison in begins-with mode on the given property
            // with the search text as its comparison value. Phone searches use it once per phone
            // property; every other search uses it once.
            StringPropertyFilter newFilter = new StringPropertyFilter();
            newFilter.Comparison = PropertyFilter.ComparisonOperator.Like;
            newFilter.Mode = StringPropertyFilter.LikeComparisonMode.BeginsWith;
            newFilter.SetComparisonData(propId, searchText);
            newFilter.CaseSensitive = false;
            return newFilter;
        }

        /// <summary>
        /// Builds the select columns from the search type, then applies the hide-inactive
        /// preference and a filter group on the searched property. The search type goes to the
        /// manager as well, so it can pick the matching vendor query object.
        /// </summary>
        static public VendorSearchQueryManager CreateQueryManager(VendorSearchType searchType, string searchText)
        {
            QuerySpecification settings = CreateSettings(searchType, searchText);
            // Reads the machine-level display preference, with false passed as the default
            // argument.
            settings.HideInactive = MachineUserPreferences.GetValue(PreferenceGroup.Display, Preference.HideInactiveVendor, false);
            PropertyFilterGroup filterGroup = new PropertyFilterGroup();

            // Phone searches build their own multi-property filter in the switch and clear this
            // flag, so the single-property filter below isn't added as well.
            bool addStandardFilter = true;
            // Default target. Search types not listed below search by vendor
            // name.
            VendorQueryProperty searchPropId = VendorQueryProperty.VendorName;
            // Only sets the target property, except for Phone. An unlisted search type keeps the
            // VendorName default.
            switch (searchType)
            {
                case VendorSearchType.AlphaKey:
                    searchPropId = VendorQueryProperty.AlphaKey;
                    break;
                case VendorSearchType.VendorName:
                    searchPropId = VendorQueryProperty.VendorName;
                    break;
                case VendorSearchType.ContactName:
                    searchPropId = VendorQueryProperty.ContactName;
                    break;
                case VendorSearchType.CustomField0:
                    searchPropId = VendorQueryProperty.CustomField0;
                    break;
                case VendorSearchType.CustomField1:
                    searchPropId = VendorQueryProperty.CustomField1;
                    break;
                case VendorSearchType.CustomField2:
                    searchPropId = VendorQueryProperty.CustomField2;
                    break;
                case VendorSearchType.CustomField3:
                    searchPropId = VendorQueryProperty.CustomField3;
                    break;
                case VendorSearchType.CustomField4:
                    searchPropId = VendorQueryProperty.CustomField4;
                    break;
                case VendorSearchType.Phone:
                    // Matches a vendor if phone, second phone or fax begins with the text. For
                    // example, "555" finds a vendor whose fax is "555-0100" even when both phone
                    // numbers differ.
                    addStandardFilter = false;
                    filterGroup.Operands.Add(CreateLikeFilter(VendorQueryProperty.Phone, searchText));
                    filterGroup.Operands.Add(CreateLikeFilter(VendorQueryProperty.Phone2, searchText));
                    filterGroup.Operands.Add(CreateLikeFilter(VendorQueryProperty.Fax, searchText));
                    filterGroup.Combination = PropertyFilterGroup.CombinationOperator.Or;
                    settings.Filters = filterGroup;
                    break;
                case VendorSearchType.City:
                    searchPropId = VendorQueryProperty.City;
                    break;
                case VendorSearchType.State:
                    searchPropId = VendorQueryProperty.State;
                    break;
                case VendorSearchType.Zip:
                    searchPropId = VendorQueryProperty.ZipCode;
                    break;
                case VendorSearchType.VendorType:
                    searchPropId = VendorQueryProperty.VendorType;
                    break;
                case VendorSearchType.PurchaseRepID:
                    searchPropId = VendorQueryProperty.DefPurchaseRepID;
                    break;
            }

            // Adds one begins-with filter on the chosen property. The group then holds a single
            // operand, so its combination operator is left at whatever the group sets by default.
            if (addStandardFilter)
            {
                filterGroup.Operands.Add(CreateLikeFilter(searchPropId, searchText));
                settings.Filters = filterGroup;
            }

            // The search type travels with the settings so Execute can choose the query object
            // that matches the columns selected here.
            return new VendorSearchQueryManager(settings, searchType);
        }

        /// <summary>
        ///   This adds the select columns to display and query on
        /// </summary>
        /// <param name="searchType">VendorSearchType</param>
        /// <returns>List<Enum> to call the executor with</returns>
        static protected List<Enum> AddSelectColumns(VendorSearchType searchType)
        {
            // AlphaKey and VendorName always lead the column list. For example, City gives
            // AlphaKey, VendorName, ContactName, City, State, ZipCode and VendorType, seven
            // columns. AlphaKey matches no case and keeps just the first two.
            List<Enum> selectCols = new List<Enum>();
            // Add generic columns that are needed for all vendor searches!
            selectCols.Add(VendorQueryProperty.AlphaKey);
            selectCols.Add(VendorQueryProperty.VendorName);

            switch (searchType)
            {
                // These search types share the address-style column set, and Execute sends them to
                // the address vendor query object.
                case VendorSearchType.VendorType:
                case VendorSearchType.VendorName:
                case VendorSearchType.ContactName:
                case VendorSearchType.City:
                case VendorSearchType.State:
                case VendorSearchType.Zip:
                    selectCols.Add(VendorQueryProperty.ContactName);
                    selectCols.Add(VendorQueryProperty.City);
                    selectCols.Add(VendorQueryProperty.State);
                    selectCols.Add(VendorQueryProperty.ZipCode);
                    selectCols.Add(VendorQueryProperty.VendorType);
                    break;
                // Any custom-field search selects all five custom fields, not only the one being
                // searched.
                case VendorSearchType.CustomField0:
                case VendorSearchType.CustomField1:
                case VendorSearchType.CustomField2:
                case VendorSearchType.CustomField3:
                case VendorSearchType.CustomField4:
                    selectCols.Add(VendorQueryProperty.CustomField0);
                    selectCols.Add(VendorQueryProperty.CustomField1);
                    selectCols.Add(VendorQueryProperty.CustomField2);
                    selectCols.Add(VendorQueryProperty.CustomField3);
                    selectCols.Add(VendorQueryProperty.CustomField4);
                    break;
                case VendorSearchType.Phone:
                    selectCols.Add(VendorQueryProperty.ContactName);
                    selectCols.Add(VendorQueryProperty.Phone);
                    selectCols.Add(VendorQueryProperty.Phone2);
                    selectCols.Add(VendorQueryProperty.Fax);
                    break;
                // Same as the address columns, except DefPurchaseRepID replaces VendorType. This
                // pairs with the purchase-rep query object chosen in Execute.
                case VendorSearchType.PurchaseRepID:
                    selectCols.Add(VendorQueryProperty.ContactName);
                    selectCols.Add(VendorQueryProperty.City);
                    selectCols.Add(VendorQueryProperty.State);
                    selectCols.Add(VendorQueryProperty.ZipCode);
                    selectCols.Add(VendorQueryProperty.DefPurchaseRepID);
                    break;
            }

            return selectCols;
        }

        /// <summary>
        /// This sets common properties on QuerySettings and selects the columns.
        /// </summary>
        static protected QuerySpecification CreateSettings(VendorSearchType searchType, string searchText)
        {
            // Select columns depend only on the search type.
            List<Enum> selectCols = AddSelectColumns(searchType);

            // The new specification holds only the select columns; CreateQueryManager adds the
            // filters and the hide-inactive setting afterwards.
            return new QuerySpecification(selectCols);
        }
    }
    #endregion

    #region VendorSearchQueryManager

    /// <summary>
    /// Query Manager class.  Provides an abstraction layer for the query engine.
    /// </summary>
    public class VendorSearchQueryManager
    {
        #region Constructors

        /// <summary>
        /// Keeps the settings and search type as given; nothing is checked or copied.
        /// </summary>
        public VendorSearchQueryManager(QuerySpecification newSettings, VendorSearchType newSearchType)
        {
            Settings = newSettings;
            SearchType = newSearchType;
        }
        #endregion

        #region Management methods

        /// <summary>
        /// Execute the query
        /// </summary>
        public DataSet Execute()
        {
            VendorQLO query = null;
            // PurchaseRepID uses the purchase-rep query object. The name, type, contact and
            // address searches use the address query object. AlphaKey, Phone, the custom fields
            // and any unlisted value fall to the default vendor query object.
            switch (SearchType)
            {
                case VendorSearchType.PurchaseRepID:
                    query = VendorPurchaseRepQLO.Instance;
                    break;
                case VendorSearchType.VendorName:
                case VendorSearchType.VendorType:
                case VendorSearchType.ContactName:
                case VendorSearchType.City:
                case VendorSearchType.State:
                case VendorSearchType.Zip:
                    query = VendorAddressQLO.Instance;
                    break;
                case VendorSearchType.AlphaKey:
                case VendorSearchType.Phone:
                case VendorSearchType.CustomField0:
                case VendorSearchType.CustomField1:
                case VendorSearchType.CustomField2:
                case VendorSearchType.CustomField3:
                case VendorSearchType.CustomField4:
                default:
                    query = VendorDefaultQLO.Instance;
                    break;
            }

            // Runs the chosen query object with the whole specification: select columns, filters
            // and hide-inactive flag.
            return query.Execute(Settings);
        }
        #endregion

        /// <summary>
        /// The protected setter lets subclasses swap settings; other code can only read them.
        /// </summary>
        public QuerySpecification Settings { get; protected set; }

        public VendorSearchType SearchType { get; protected set; }
    }
    #endregion

    #region JobToDateProfitQueryManager

    /// <summary>
    /// Provides an abstraction layer for the Job To Date Profit query engine.
    /// </summary>
    public class JobToDateProfitQueryManager : AsyncQueryManager
    {
        #region Constructors

        public JobToDateProfitQueryManager
            (ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId)
            : base(TargetPoolId, new JobToDateProfitQuerySettings())
        {
        }

        public JobToDateProfitQueryManager
            (ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, JobToDateProfitQuerySettings settings)
            : base(TargetPoolId, settings)
        {
        }
        #endregion

        #region Management methods
        /// <summary>
        /// Execute the query
        /// </summary>
        public DataSet Execute()
        {
            // Same as passing a null operation context to the overload below.
            return base.Execute(null);
        }


        /// <summary>
        /// Execute the query
        /// </summary>
        public DataSet Execute(Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation)
        {
            // Passes the caller's operation context through to the base execution unchanged.
            return base.Execute(dbOperation);
        }


        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            // Like TopVendorsQueryManager, hands its executor the base class's m_TargetPool.
            get { return new JobToDateProfitExecutor(m_TargetPool); }
        }
        #endregion
    }

    #endregion

    #region AccountRecordNbrForDescriptionQueryManager

    /// <summary>
    /// Query Manager class.  Provides an abstraction layer for the query engine.
    /// </summary>
    public class AccountRecordNbrForDescriptionQueryManager : StandardQueryManager
    {
        #region ctor

        public AccountRecordNbrForDescriptionQueryManager(AccountRecordNbrForDescriptionSettings settings)
            : base(settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            // Returns a fresh executor for account record number lookups on each read.
            get { return new AccountRecordNbrForDescriptionQueryExecutor(); }
        }
        #endregion

    }
    #endregion

    internal class CashFlowQueryManager
    {
        public CashFlowQueryManager()
        {
        }
    }

    #region ColumnsQueryManager

    /// <summary>
    /// Query Manager class.  Provides an abstraction layer for the query engine.
    /// </summary>
    public class ColumnsQueryManager : StandardQueryManager
    {
        #region ctor

        public ColumnsQueryManager(ColumnsQuerySettings settings)
            : base(settings)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Main query execution engine
        /// </summary>
        protected override Sage.DALRONO.RALNONO.Framework.DataAccess.QueryExecutor Executor
        {
            // Returns a fresh ColumnsQueryExecutor on each read.
            get { return new ColumnsQueryExecutor(); }
        }
        #endregion

    }
    #endregion

    #region CustomerSearchQueryManager

    /// <summary>
    /// Query Manager class.  Provides an abstraction layer for the query engine.
    /// </summary>
    public class CustomerSearchQueryManager
    {
        #region Member variables
        /// <summary>
        /// Kept as given by the constructor and exposed read-only through Settings.
        /// </summary>
        private QuerySpecification m_settings;
        /// <summary>
        /// Drives which customer query object Execute uses.
        /// </summary>
        private CustomerSearchType m_searchType;
        #endregion

        #region Constructors

        public CustomerSearchQueryManager(QuerySpecification settings, CustomerSearchType searchType)
        {
            m_settings = settings;
            m_searchType = searchType;
        }
        #endregion

        #region Management methods

        /// <summary>
        /// Execute the query
        /// </summary>
        public DataSet Execute()
        {
            // City, State and Zip share the address query object, and all five custom fields share
            // the custom-field query object. Any type not listed, including a name search, goes to
            // the bill-to query object.
            switch (SearchType)
            {
                case CustomerSearchType.City:
                case CustomerSearchType.State:
                case CustomerSearchType.Zip:
                    return CustomerAddressQLO.Instance.Execute
                        (Settings);
                case CustomerSearchType.ContactName:
                    return CustomerContactQLO.Instance.Execute
                        (Settings);
                case CustomerSearchType.Phone:
                    return CustomerPhoneQLO.Instance.Execute
                        (Settings);
                case CustomerSearchType.SalesRepID:
                    return CustomerSalesRepQLO.Instance.Execute
                        (Settings);
                case CustomerSearchType.CustomField0:
                case CustomerSearchType.CustomField1:
                case CustomerSearchType.CustomField2:
                case CustomerSearchType.CustomField3:
                case CustomerSearchType.CustomField4:
                    return CustomerCustomFieldQLO.Instance.Execute
                        (Settings);
                default:
                    return CustomerBillToQLO.Instance.Execute
                        (Settings);
            }
        }
        #endregion

        #region getter/setter

        /// <summary>
        /// Read-only: unlike SearchType, it has no setter, even for subclasses.
        /// </summary>
        public QuerySpecification Settings
        {
            get { return m_settings; }
        }

        public CustomerSearchType SearchType
        {
            // DebuggerStepThrough makes the debugger step over these accessors instead of into
            // them.
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_searchType; }
            [System.Diagnostics.DebuggerStepThrough]
            protected set { m_searchType = value; }
        }

        #endregion

    }
    #endregion

}
