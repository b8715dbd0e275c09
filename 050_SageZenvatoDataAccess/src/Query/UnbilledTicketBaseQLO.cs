/*
 * Builds the SQL that lists ticket rows not yet used in sales, or journal rows not yet used for
 * reimbursable expenses, together with their customer, job, item, account, contact and address
 * data. Callers configure one shared instance through AsOfDate, the two ticket-type flags and the
 * two description sources. BuildBasicSelectSql records the query ID, and the table-name, join and
 * where overrides all branch on it: Billing and PrePayment read the Ticket table, and every other
 * ID reads journal rows. ColumnNameFromEnum supplies bare column names, FillAliasDictionary turns
 * them into qualified columns or CASE expressions, and FullColumnNameFromEnum resolves a property
 * first through the joins and then through that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
	/// <summary>
	/// All query state lives on this object: the query ID, the as-of date, the ticket-type flags,
	/// the description sources and the lazily built joins. When callers reach it through Instance,
	/// they all share it, so settings made for one query stay in place for the next until they are
	/// changed.
	/// </summary>
	public class UnbilledTicketBaseQLO : BaseQLO
	{
		#region Variables

		#region Property Local Variables

		/// <summary>
		/// Set from the QuerySpecification in BuildBasicSelectSql. TableName, RawResultTableName,
		/// AppendJoinClause and AppendWhereClause all read it, so it must hold the ID of the query
		/// being built before any of them produce SQL.
		/// </summary>
		private UnbilledTicketsQueryID m_queryID;
		/// <summary>
		/// Together with m_expenseDescriptionFrom, this decides whether
		/// UpdateDescriptionAliasDictionary emits a single description expression or a CASE on
		/// ticket type. The two are compared for equality there.
		/// </summary>
		private BillDescriptionSource m_timeDescriptionFrom;
		private BillDescriptionSource m_expenseDescriptionFrom;
		#endregion Property Local Variables

		#region Querying constants

        /// <summary>
        /// A left join with six slots: table, alias, one equality, and then a second equality ANDed
        /// into the ON condition. AppendJoinClauseTickets uses it three times, for Jobs, Employee
        /// and Vendors, so that each of those rows joins only when the ticket's selector column
        /// holds the matching type code.
        /// </summary>
        protected const string LEFT_JOIN_STATEMENT_AND = " LEFT JOIN {0} as {1} ON {2} = {3} AND {4} = {5} ";
        /// <summary>
        /// Hides the inherited constant of the same name and gives it the literal 1.
        /// </summary>
        protected new const string DEFAULT_SELECT_COL_VALUE = "1";

        /// <summary>
        /// These prefixes are handed to the QLOJoint instances. They tell apart the bill-to and
        /// ship-to uses of ContactsQLO and AddressQLO, and the employee join made for the sales
        /// rep.
        /// </summary>
        protected const string BILL_TO_TABLE_PREFIX = "BILLTO_";
        protected const string SHIP_TO_TABLE_PREFIX = "SHIPTO_";
        protected const string SALES_REP_TABLE_PREFIX = "SAL_REP_";

        // Table name constants
        protected const string CUSTOMER_TABLE = "Customers";
        protected const string JOB_TABLE = "Jobs";
        protected const string EMPLOYEE_TABLE = "Employee";
        protected const string VENDOR_TABLE = "Vendors";
        protected const string ITEM_TABLE = "LineItem";
        /// <summary>
        /// The chart is joined under several aliases. COA holds the journal row's own account in
        /// the reimbursable query. ITEM_ACCT, CUST_ACCT, GEN_AR_ACCT, INV_ACCT and COGS_ACCT are
        /// added in AppendJoinClauseAccounts. A reimbursable query therefore joins this table six
        /// times and a ticket query five times.
        /// </summary>
        protected const string CHART_OF_ACCOUNTS_TABLE = "Chart";
        protected const string JOURNAL_HEADER_TABLE = "JrnlHdr";
        protected const string JOURNAL_ROW_TABLE = "JrnlRow";
        protected const string TICKET_TABLE = "Ticket";
        protected const string UNIT_OF_MEASURE_TABLE = "UnitMeasure";
        /// <summary>
        /// Joined in AppendJoinClauseAccounts on its module column alone. It supplies the default
        /// sales account and the SalesTypeName1 to SalesTypeName27 columns.
        /// </summary>
        protected const string GENERAL_AR_TABLE = "General_AR";

        // Alias name constants
        protected const string CUSTOMER_ALIAS = "CUST";
        protected const string JOB_ALIAS = "JOB";
        protected const string EMPLOYEE_ALIAS = "EMPL";
        protected const string VENDOR_ALIAS = "VEND";
        protected const string ITEM_ALIAS = "ITEM";
        protected const string CHART_OF_ACCOUNTS_ALIAS = "COA";
        protected const string JOURNAL_HEADER_ALIAS = "HDR";
        /// <summary>
        /// The raw result alias for every query other than Billing and PrePayment. HDR is joined to
        /// it on PostOrder, and most journal-row properties in the alias dictionary are qualified
        /// with it.
        /// </summary>
        protected const string JOURNAL_ROW_ALIAS = "DTL";
        /// <summary>
        /// The raw result alias for the Billing and PrePayment queries. Ticket columns in the alias
        /// dictionary and in the ticket joins are qualified with it.
        /// </summary>
        protected const string TICKET_ALIAS = "TICKET";
        protected const string UNIT_OF_MEASURE_ALIAS = "UM";
        protected const string GENERAL_AR_ALIAS = "GEN_AR";

        // Table Alias constants of the accounts table.
        // There are a number of places this sql generator uses joins with 
        // the accounts table, but all of these are instance naming.
        // The actual table name is the same in reality.
        protected const string ITEM_ACCOUNT_ALIAS = "ITEM_ACCT";
        protected const string CUST_ACCOUNT_ALIAS = "CUST_ACCT";
        protected const string GEN_AR_ACCOUNT_ALIAS = "GEN_AR_ACCT";
        /// <summary>
        /// The INV_ACCT and COGS_ACCT joins match the chart's own GLAcntNumber against the item's
        /// InvAcctRecordNumber and COGSAcctRecordNumber.
        /// </summary>
        protected const string ITEM_INV_ACCOUNT_ALIAS = "INV_ACCT";
        protected const string ITEM_COGS_ACCOUNT_ALIAS = "COGS_ACCT";

        // Code constants
        protected const int INVALID_ACCOUNT_REC_NUM = 0;

        // The ID of the General AR module
        protected const int GENERAL_AR_MODULE_ID = 1;

        // The first sales offset # for the general ar module
        protected const int GENERAL_AR_FIRST_SALES_TYPE = 1;

        // The number of sales types for the module
        protected const int GENERAL_AR_SALES_TYPE_COUNT = 27;

        // Some items have no sales type associated with them, so set
        // it to sales type one.
        protected const int GENERAL_AR_DEFAULT_SALES_TYPE = 1;

        protected const int GENERAL_ITEM_SALES_TYPE_OFFSET_DIFF = 1;

        #endregion Querying constants

		#endregion Variables

        /// <summary>
        /// Created on the first read of Instance and then returned on every later read. All the
        /// query settings below are stored on this one object.
        /// </summary>
        private static UnbilledTicketBaseQLO s_instance = null;
       
        /// <summary>
        /// Protected, so outside code obtains the object through Instance; derived classes can
        /// still construct their own.
        /// </summary>
        protected UnbilledTicketBaseQLO()
        {
        }

        #region Instance

        /// <summary>
        /// Always yields an object of exactly this class, even when a derived class exists, because
        /// it calls this class's own constructor on first use.
        /// </summary>
        public static UnbilledTicketBaseQLO Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new UnbilledTicketBaseQLO();
                }

                return s_instance;
            }

        }

        #endregion Instance

		#region Properties

        /// <summary>
        /// Protected, so only this class and derived classes change it. External callers pick the
        /// query through QuerySpecification.QueryID, which BuildBasicSelectSql copies here.
        /// </summary>
        protected UnbilledTicketsQueryID QueryID
		{
			get { return m_queryID; }
			set { m_queryID = value; }
		}

		/// <summary>
		/// DateTime.MinValue means no date limit. Both filter builders add a date condition only
		/// when AsOfDate differs from it, so assigning MinValue again removes a limit set earlier.
		/// </summary>
		private DateTime m_includeAsOfDate = DateTime.MinValue;
		public DateTime AsOfDate
		{
			get { return m_includeAsOfDate; }
			set { m_includeAsOfDate = value; }
		}

        /// <summary>
        /// When IncludeTimeTickets and IncludeExpenseTickets are equal, whether both true or both
        /// false, no ticket-type filter is added and both types are returned. TicketFilterGroup
        /// restricts the type only when exactly one of them is set.
        /// </summary>
        private bool m_includeTimeTickets = false;
        public bool IncludeTimeTickets
        {
            get { return m_includeTimeTickets; }
            set { m_includeTimeTickets = value; }
        }

        /// <summary>
        /// Changing this or ExpenseDescriptionFrom has no effect on the generated SQL until
        /// UpdateDescriptionAliasDictionary is called.
        /// </summary>
        public BillDescriptionSource TimeDescriptionFrom
        {
            get { return m_timeDescriptionFrom; }
            set { m_timeDescriptionFrom = value; }
        }

        private bool m_includeExpenseTickets = false;
        public bool IncludeExpenseTickets
        {
            get { return m_includeExpenseTickets; }
            set { m_includeExpenseTickets = value; }
        }

        public BillDescriptionSource ExpenseDescriptionFrom
        {
            get { return m_expenseDescriptionFrom; }
            set { m_expenseDescriptionFrom = value; }
        }

		#region BaseQLO Overridden Properties

        /// <summary>
        /// Names the enum whose members this query exposes as columns. ColumnNameFromEnum and
        /// FullColumnNameFromEnum both cast incoming Enum values to this type.
        /// </summary>
        public override System.Type ListViewEnumType
		{
			get { return typeof(UnbilledTicketQueryProperty); }
		}

		#endregion BaseQLO Overridden Properties

		#region Other Properties
        /// <summary>
        /// Built on first use and cached for the life of the object. Each translation pairs a
        /// bill-to property of this query with the ContactsQLO property that supplies it. The
        /// BILLTO_ prefix keeps this contact join apart from the ship-to join, which is built from
        /// the same ContactsQLO.
        /// </summary>
        private QLOJoint m_billToContactJoin = null;
        internal QLOJoint BillToContactJoin
        {
            get
            {
                if (m_billToContactJoin == null)
                {
                    List<QLOJoint.PropertyTranslation> translations = new List<QLOJoint.PropertyTranslation>();
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToName, ContactsQueryProperty.Name));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToPhone1, ContactsQueryProperty.Phone1));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToPhone2, ContactsQueryProperty.Phone2));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToFax, ContactsQueryProperty.Fax));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToAltPhone, ContactsQueryProperty.AltPhone));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToEmailName, ContactsQueryProperty.EmailName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToURL, ContactsQueryProperty.URL));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToContactName, ContactsQueryProperty.ContactName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToContactPhone, ContactsQueryProperty.ContactPhone));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToContactFax, ContactsQueryProperty.ContactFax));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToContactAltPhone, ContactsQueryProperty.ContactAltPhone));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToContactEmailName, ContactsQueryProperty.ContactEmailName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToVendTaxNumber, ContactsQueryProperty.VendTaxNumber));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToCustPrintStatements, ContactsQueryProperty.CustPrintStatements));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToCustUse1099, ContactsQueryProperty.CustUse1099));
                    // Passes this query as master and the shared ContactsQLO.Instance as slave.
                    // The last constructor argument is null here, as it is for every join built in
                    // this class.
                    m_billToContactJoin = new QLOJoint(this, ContactsQLO.Instance, translations, BILL_TO_TABLE_PREFIX, null);
                }
                return m_billToContactJoin;
            }
        }

        /// <summary>
        /// Follows the same pattern for the bill-to address. AppendJoinClause chains it to
        /// BillToContactJoin, so the address found is the one that belongs to the selected bill-to
        /// contact row.
        /// </summary>
        private QLOJoint m_billToAddressJoin = null;
        internal QLOJoint BillToAddressJoin
        {
            get
            {
                if (m_billToAddressJoin == null)
                {
                    List<QLOJoint.PropertyTranslation> translations = new List<QLOJoint.PropertyTranslation>();
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToAddress1, AddressQueryProperty.Address1));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToAddress2, AddressQueryProperty.Address2));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToCity, AddressQueryProperty.City));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToState, AddressQueryProperty.State));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToZip, AddressQueryProperty.Zip));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToCountry, AddressQueryProperty.Country));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToCounty, AddressQueryProperty.County));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToCareOfName, AddressQueryProperty.CareOfName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToAttention, AddressQueryProperty.Attention));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToResidePostCard, AddressQueryProperty.ResidePostCard));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.BillToPostCardType, AddressQueryProperty.PostCardType));

                    m_billToAddressJoin = new QLOJoint(this, AddressQLO.Instance, translations, BILL_TO_TABLE_PREFIX, null);
                }
                return m_billToAddressJoin;
            }
        }

        /// <summary>
        /// Mirrors BillToContactJoin, using the SHIPTO_ prefix. It is left joined in
        /// AppendJoinClause, so tickets whose customer has no ship-to contact still appear, with
        /// null ship-to fields.
        /// </summary>
        private QLOJoint m_shipToContactJoin = null;
        internal QLOJoint ShipToContactJoin
        {
            get
            {
                if (m_shipToContactJoin == null)
                {
                    List<QLOJoint.PropertyTranslation> translations = new List<QLOJoint.PropertyTranslation>();
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToName, ContactsQueryProperty.Name));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToPhone1, ContactsQueryProperty.Phone1));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToPhone2, ContactsQueryProperty.Phone2));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToFax, ContactsQueryProperty.Fax));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToAltPhone, ContactsQueryProperty.AltPhone));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToEmailName, ContactsQueryProperty.EmailName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToURL, ContactsQueryProperty.URL));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToContactName, ContactsQueryProperty.ContactName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToContactPhone, ContactsQueryProperty.ContactPhone));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToContactFax, ContactsQueryProperty.ContactFax));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToContactAltPhone, ContactsQueryProperty.ContactAltPhone));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToContactEmailName, ContactsQueryProperty.ContactEmailName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToVendTaxNumber, ContactsQueryProperty.VendTaxNumber));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToCustPrintStatements, ContactsQueryProperty.CustPrintStatements));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToCustUse1099, ContactsQueryProperty.CustUse1099));

                    m_shipToContactJoin = new QLOJoint(this, ContactsQLO.Instance, translations, SHIP_TO_TABLE_PREFIX, null);
                }
                return m_shipToContactJoin;
            }
        }

        /// <summary>
        /// The ship-to address join, chained to ShipToContactJoin with the same SHIPTO_ prefix and
        /// also left joined.
        /// </summary>
        private QLOJoint m_shipToAddressJoin = null;
        internal QLOJoint ShipToAddressJoin
        {
            get
            {
                if (m_shipToAddressJoin == null)
                {
                    List<QLOJoint.PropertyTranslation> translations = new List<QLOJoint.PropertyTranslation>();
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToAddress1, AddressQueryProperty.Address1));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToAddress2, AddressQueryProperty.Address2));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToCity, AddressQueryProperty.City));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToState, AddressQueryProperty.State));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToZip, AddressQueryProperty.Zip));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToCountry, AddressQueryProperty.Country));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToCounty, AddressQueryProperty.County));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToCareOfName, AddressQueryProperty.CareOfName));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToAttention, AddressQueryProperty.Attention));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToResidePostCard, AddressQueryProperty.ResidePostCard));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.ShipToPostCardType, AddressQueryProperty.PostCardType));

                    m_shipToAddressJoin = new QLOJoint(this, AddressQLO.Instance, translations, SHIP_TO_TABLE_PREFIX, null);
                }
                return m_shipToAddressJoin;
            }
        }

        /// <summary>
        /// No prefix is given because only one PhaseQLO join is made. ColumnNameFromEnum maps
        /// PhaseID, PhaseDescription and PhaseIsInactive to SQL_NULL_FIELD. FullColumnNameFromEnum
        /// asks this join before the alias dictionary, however, so those properties are looked up
        /// through these translations first.
        /// </summary>
        private QLOJoint m_phaseJoin = null;
        internal QLOJoint PhaseJoin
        {
            get
            {
                if (m_phaseJoin == null)
                {
                    List<QLOJoint.PropertyTranslation> translations = new List<QLOJoint.PropertyTranslation>();
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.PhaseID, PhaseQueryProperty.PhaseID));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.PhaseDescription, PhaseQueryProperty.Description));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.PhaseIsInactive, PhaseQueryProperty.IsInactive));

                    m_phaseJoin = new QLOJoint(this, PhaseQLO.Instance, translations, null, null);
                }

                return m_phaseJoin;
            }
        }

        /// <summary>
        /// Works like PhaseJoin. The cost code ID, mapping class and description are looked up here
        /// before the SQL_NULL_FIELD entries that ColumnNameFromEnum gives them.
        /// </summary>
        private QLOJoint m_costCodeJoin = null;
        internal QLOJoint CostCodeJoin
        {
            get
            {
                if (m_costCodeJoin == null)
                {
                    List<QLOJoint.PropertyTranslation> translations = new List<QLOJoint.PropertyTranslation>();
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.CostCodeID, CostCodeQueryProperty.CostCodeID));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.CostCodeMappingClass, CostCodeQueryProperty.MappingClass));
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.CostCodeDescription, CostCodeQueryProperty.Description));

                    m_costCodeJoin = new QLOJoint(this, CostCodeQLO.Instance, translations, null, null);
                }

                return m_costCodeJoin;
            }
        }

        /// <summary>
        /// Only SalesRepEmployeeID is translated. AppendJoinClause links the customer's
        /// EmpRecordNumber to the employee record number as a left join, so customers without a
        /// sales rep keep their rows.
        /// </summary>
        private QLOJoint m_salesRepJoin = null;
        internal QLOJoint SalesRepJoin
        {
            get
            {
                if (m_salesRepJoin == null)
                {
                    List<QLOJoint.PropertyTranslation> translations = new List<QLOJoint.PropertyTranslation>();
                    translations.Add(new QLOJoint.PropertyTranslation(UnbilledTicketQueryProperty.SalesRepEmployeeID, EmployeeQueryProperty.EmployeeID));

                    m_salesRepJoin = new QLOJoint(this, EmployeeQLO.Instance, translations, SALES_REP_TABLE_PREFIX, null);
                }
                return m_salesRepJoin;
            }
        }

		#endregion Other Properties

		#endregion Properties
		
        #region Methods

        /// <summary>
        /// Maps each property to a bare column name with no table alias; FillAliasDictionary and
        /// the join builders add the alias. Several properties share a column: TicketType and
        /// TicketTypeString both give TicketType, for example. Properties the source tables lack
        /// give SQL_NULL_FIELD.
        /// </summary>
        internal override String ColumnNameFromEnum(Enum value)
        {
            String retStr = String.Empty;

            // The cast assumes value is an UnbilledTicketQueryProperty, the type that
            // ListViewEnumType reports.
            switch ((UnbilledTicketQueryProperty)value)
            {
                case UnbilledTicketQueryProperty.CustomerID:
                    retStr = "CustomerID";
                    break;

                case UnbilledTicketQueryProperty.CustomerGUID:
                    retStr = "GUID";
                    break;

                case UnbilledTicketQueryProperty.CustomerBillingName:
                    retStr = "Customer_Bill_Name";
                    break;

                case UnbilledTicketQueryProperty.CustomerIsInactive:
                    retStr = "CustomerIsInactive";
                    break;

                case UnbilledTicketQueryProperty.CustomerRecordNumber:
                    retStr = "CustomerRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.CustomerBalance:
                    retStr = "Balance";
                    break;

                case UnbilledTicketQueryProperty.CustomerCreditStatus:
                    retStr = "CreditStatus";
                    break;

                case UnbilledTicketQueryProperty.CustomerUseStdTerms:
                    retStr = "Use_Std_Terms";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsDueDays:
                    retStr = "Terms_DueDays";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsDiscDays:
                    retStr = "Terms_DiscDays";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsDiscountPcnt:
                    retStr = "Terms_DiscountPcnt";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsCreditLimit:
                    retStr = "Terms_CreditLimit";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsChargeInterest:
                    retStr = "Terms_ChgInterest";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsCOD:
                    retStr = "Terms_COD";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsPrepay:
                    retStr = "Terms_Prepay";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsDaysAreActual:
                    retStr = "TermsDaysAreActual";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsDueAtMonthEnd:
                    retStr = "TermsDueAtMonthEnd";
                    break;

                case UnbilledTicketQueryProperty.CustomerTermsUnused:
                    retStr = "Terms_Unused";
                    break;

                case UnbilledTicketQueryProperty.CustomerSalesRepId:
                    retStr = "EmpRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.CustomerOpenPO:
                    retStr = "OpenPO";
                    break;

                case UnbilledTicketQueryProperty.CustomerWhichShipVia:
                    retStr = "WhichShipVia";
                    break;

                case UnbilledTicketQueryProperty.TicketTicketDate:
                    retStr = "TicketDate";
                    break;

                // Both map to the raw column. FillAliasDictionary then wraps each in its own CASE:
                // one yields the numeric code, the other localized text.
                case UnbilledTicketQueryProperty.TicketType:
                case UnbilledTicketQueryProperty.TicketTypeString:
                    retStr = "TicketType";
                    break;

                // RowNumber reuses the ticket number column, so in the alias dictionary both
                // properties resolve to TicketNumber under the TICKET alias.
                case UnbilledTicketQueryProperty.TicketTicketId:
                case UnbilledTicketQueryProperty.RowNumber:
                    retStr = "TicketNumber";
                    break;

                // The ticket table has no column for these. FillAliasDictionary stores
                // SQL_NULL_FIELD for them with no table alias added.
                case UnbilledTicketQueryProperty.TicketServiceType:
                case UnbilledTicketQueryProperty.TicketPostDate:
                case UnbilledTicketQueryProperty.TicketSalesTaxAGID:
                case UnbilledTicketQueryProperty.TicketIsMarked:
                    retStr = SQL_NULL_FIELD;
                    break;

                case UnbilledTicketQueryProperty.TicketID:
                    retStr = "GUID";
                    break;

                case UnbilledTicketQueryProperty.TicketDescription:
                    retStr = "InternalMemo";
                    break;   

                case UnbilledTicketQueryProperty.TicketBillAmount:
                    retStr = "BillAmount";
                    break;

                case UnbilledTicketQueryProperty.TicketEmpVendSel:
                    retStr = "EmpVendSel";
                    break;
                
                case UnbilledTicketQueryProperty.TicketAlreadyUsedInSales:
                    retStr = "AlreadyUsedInSales";
                    break;  

                case UnbilledTicketQueryProperty.TicketCustJobAdmSel:
                    retStr = "CustJobAdmSel";
                    break;

                case UnbilledTicketQueryProperty.TicketProjectRecordNumber:
                    retStr = "ProjectRecordNumber";
                    break;
  
                case UnbilledTicketQueryProperty.TicketJobRecordNum:
                    retStr = "JobRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.TicketEmployeeRecordNumber:
                    retStr = "EmpRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.TicketVendorRecordNumber:
                    retStr = "VendorRecordNumber";
                    break;  
              
                case UnbilledTicketQueryProperty.ItemItemRecordNumber:
                    retStr = "ItemRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.ItemItemDescription:
                    retStr = "ItemDescription";
                    break;

                case UnbilledTicketQueryProperty.ItemItemIsInactive:
                    retStr = "ItemIsInactive";
                    break;
               

                //Job fields
                case UnbilledTicketQueryProperty.JobJobID:
                    retStr = "JobID";
                    break;

                case UnbilledTicketQueryProperty.JobJobDescription:
                    retStr = "JobDescription";
                    break;

                
                case UnbilledTicketQueryProperty.JobIsInactive:
                    retStr = "JobIsInactive";
                    break;
 

                //Phase fields
                case UnbilledTicketQueryProperty.TicketPhaseRecordNumber:
                // The ticket and journal-row phase numbers share a column name. The alias
                // dictionary qualifies TicketPhaseRecordNumber with TICKET and PhaseRecordNumber
                // with DTL.
                case UnbilledTicketQueryProperty.PhaseRecordNumber:
                    retStr = "PhaseRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.PhaseID:
                case UnbilledTicketQueryProperty.PhaseIsInactive:
                case UnbilledTicketQueryProperty.PhaseDescription:
                    retStr = SQL_NULL_FIELD;
                    break;


                //Cost code fields
                case UnbilledTicketQueryProperty.TicketCostCodeRecordNumber:
                case UnbilledTicketQueryProperty.CostCodeRecordNumber:
                    retStr = "CostRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.CostCodeID:
                case UnbilledTicketQueryProperty.CostCodeDescription:
                case UnbilledTicketQueryProperty.CostCodeMappingClass:
                    retStr = SQL_NULL_FIELD;
                    break;


                //Employee and vendor fields
                case UnbilledTicketQueryProperty.TicketEmployeeID:
                    retStr = "EmployeeID";
                    break;

                case UnbilledTicketQueryProperty.TicketVendorID:
                    retStr = "VendorID";
                    break;

                //Ticket fields
                case UnbilledTicketQueryProperty.TicketDurationUnitQty:
                    retStr = "DurationUnitQty";
                    break;

                case UnbilledTicketQueryProperty.TicketBillRateUnitPrice:
                    retStr = "BillRateUnitPrice";
                    break;

                case UnbilledTicketQueryProperty.TicketItemRecordNumber:
                    retStr = "ItemID";
                    break;

                // All three sales-account properties start from the item's sale account column.
                // FillAliasDictionary replaces each with a CASE that falls back to the customer
                // and General AR accounts, and reads this raw name only to test the item column
                // inside those CASEs.
                case UnbilledTicketQueryProperty.TicketSalesAcctRecordNumber:
                case UnbilledTicketQueryProperty.TicketSalesAcctID:
                case UnbilledTicketQueryProperty.TicketSalesAcctGUID:
                    retStr = "SaleAcctRecordNumber";
                    break;

                // The alias dictionary does not use these raw names for these properties; it
                // points them at the INV_ACCT chart row. AppendJoinClauseAccounts uses
                // InvAcctRecordNumber as the ITEM-side column of that join.
                case UnbilledTicketQueryProperty.TicketInventoryAcctRecordNumber:
                case UnbilledTicketQueryProperty.TicketInventoryAcctID:
                case UnbilledTicketQueryProperty.TicketInventoryAcctGUID:
                    retStr = "InvAcctRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.TicketCOGSAcctRecordNumber:
                case UnbilledTicketQueryProperty.TicketCOGSAcctID:
                case UnbilledTicketQueryProperty.TicketCOGSAcctGUID:
                    retStr = "COGSAcctRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.ItemTaxFlag:
                    retStr = "TaxFlag";
                    break;

                case UnbilledTicketQueryProperty.ItemSalesTypeName:
                    retStr = "SalesTypeName";
                    break;

                case UnbilledTicketQueryProperty.ItemCustTaxCodeAGSet:
                case UnbilledTicketQueryProperty.ItemCustTaxCodeAGID:
                case UnbilledTicketQueryProperty.ItemCustTaxCodeAGGUID:
                case UnbilledTicketQueryProperty.ItemVendTaxCodeAGID:
                case UnbilledTicketQueryProperty.ItemVendTaxCodeAGGUID:
                    // not columns on items table or on header table
                    retStr = SQL_NULL_FIELD;
                    break;

                // A literal 1 rather than a column name, so this property always selects the
                // constant 1.
                case UnbilledTicketQueryProperty.LineItemVendTaxCodeAGSet:
                    retStr = "1";
                    break;

                case UnbilledTicketQueryProperty.TicketCustomerRecNum:
                    retStr = "CustomerRecordNumber";
                    break;

                // Three properties share LastUpdateCounter. The alias dictionary binds
                // ItemPredefLineItem to TICKET, RowLastUpdateCounter to DTL and
                // HeaderLastUpdateCounter to HDR.
                case UnbilledTicketQueryProperty.ItemPredefLineItem:
                case UnbilledTicketQueryProperty.RowLastUpdateCounter:
                case UnbilledTicketQueryProperty.HeaderLastUpdateCounter:
                    retStr = "LastUpdateCounter";
                    break; 

                case UnbilledTicketQueryProperty.TicketEmpVendRecordNumber:
                    retStr = "EmpVendRecordNumber";
                    break;

                case UnbilledTicketQueryProperty.TicketActLineItemIdent:
                    retStr = "ActLineItemIdent";
                    break;

                case UnbilledTicketQueryProperty.TicketBillStatus:
                    retStr = "BillStatus";
                    break;

                //Ticket ID columns
                case UnbilledTicketQueryProperty.TicketStringType:
                    // Unlike the other cases, this one returns a name that is already qualified
                    // with TICKET. The ticket-type filter and UpdateDescriptionAliasDictionary can
                    // therefore use it without adding an alias.
                    retStr = BuildColumnName(TICKET_ALIAS, "TicketType");
                    break;

                case UnbilledTicketQueryProperty.TicketGLAcntNumber:
                    retStr = "GLAcntNumber";
                    break;

                case UnbilledTicketQueryProperty.TicketDefSalesAcctRecNum:
                    retStr = "DefSalesAcctRecNum";
                    break;

                // Account columns
                case UnbilledTicketQueryProperty.AcctRecordNumber:
                    // Reused with the ITEM_ACCT, CUST_ACCT, GEN_AR_ACCT, INV_ACCT and COGS_ACCT
                    // aliases to read the record number from each joined chart row.
                    retStr = "AccountID";
                    break;

                case UnbilledTicketQueryProperty.AcctGUID:
                    retStr = "GUID";
                    break;

                case UnbilledTicketQueryProperty.AcctModule:
                    retStr = "AcctgModule";
                    break;

                // General AR column
                case UnbilledTicketQueryProperty.GeneralArSalesDescription:
                    // Used only in GetDescriptionColumnName, where it is qualified with ITEM
                    // rather than with a General AR alias.
                    retStr = "SalesDescription";
                    break;

                case UnbilledTicketQueryProperty.GeneralArPurchaseDescription:
                    retStr = "PurchaseDescription";
                    break;

                // Journal Row Columns
                case UnbilledTicketQueryProperty.RowNewLineItem:
                    retStr = SQL_NULL_FIELD;
                    break;

                case UnbilledTicketQueryProperty.RowPostOrder:
                    retStr = "PostOrder";
                    break;

                case UnbilledTicketQueryProperty.RowRowNumber:
                    retStr = "RowNumber";
                    break;

                case UnbilledTicketQueryProperty.RowDistNumber:
                    retStr = "DistNumber";
                    break;

                case UnbilledTicketQueryProperty.RowGUID:
                    retStr = "rGUID";
                    break;

                // Journal Header Columns
                case UnbilledTicketQueryProperty.HeaderJournalGUID:
                    retStr = "JournalGUID";
                    break;

                case UnbilledTicketQueryProperty.HeaderTransactionDate:
                    retStr = "TransactionDate";
                    break;

                case UnbilledTicketQueryProperty.HeaderTransactionLocked:
                    // Returns the text 2, so the alias dictionary selects a constant for this
                    // property instead of reading a header column.
                    retStr = 2.ToString();
                    break;

                case UnbilledTicketQueryProperty.HeaderReimbursableTicketType:
                    // Not a column name. FillAliasDictionary uses this value as a resource key and
                    // stores the localized text as a quoted SQL literal.
                    retStr = "BillingTickets.ReimbursableTicketType";
                    break;
                    
                case UnbilledTicketQueryProperty.HeaderReference:
                    retStr = "Reference";
                    break;

                case UnbilledTicketQueryProperty.HeaderJrnlHdrDescription:
                    retStr = "RowDescription";
                    break;

                case UnbilledTicketQueryProperty.HeaderTotal:
                    retStr = "Amount";
                    break;

                case UnbilledTicketQueryProperty.HeaderVendorRecordNumber:
                    retStr = "VendorRecordNumber";
                    break;

                // Journal Detail Columns
                case UnbilledTicketQueryProperty.RowDtlQty:
                    retStr = "Quantity";
                    break;

                case UnbilledTicketQueryProperty.RowDtlPrice:
                    retStr = "UnitCost";
                    break;

                case UnbilledTicketQueryProperty.RowItemGLAcntNumber:
                    retStr = "GLAcntNumber";
                    break;

                case UnbilledTicketQueryProperty.RowUnitMeasureGUID:
                    retStr = "UMGUID";
                    break;

                case UnbilledTicketQueryProperty.RowUnitMeasureID:
                    retStr = "UMID";
                    break;

                case UnbilledTicketQueryProperty.RowItemNoStockingUnits:
                    retStr = "NoStockingUnits";
                    break;

                case UnbilledTicketQueryProperty.RowJournalEx:
                    retStr = "JournalEx";
                    break;

                case UnbilledTicketQueryProperty.RowTransactionIsPrepayment:
                    retStr = "TrxIsPrepay";
                    break;

                case UnbilledTicketQueryProperty.RowIsBeginningBalance:
                    retStr = "IsBegBal";
                    break;

                case UnbilledTicketQueryProperty.RowReimbursableExpIsUsed:
                    retStr = "UsedForReimbExp";
                    break;

                case UnbilledTicketQueryProperty.RowRowType:
                    retStr = "RowType";
                    break;

                case UnbilledTicketQueryProperty.RowAccountType:
                    retStr = "AccountType";
                    break;

                // Unlisted properties fall through with String.Empty. A new enum member therefore
                // needs its own case here before FillAliasDictionary or the joins can name its
                // column.
                default:
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// Resolves a property to the expression used in SQL. The seven joins are asked in a fixed
        /// order, bill-to contact first and sales rep last, and the first non-null answer wins. The
        /// alias dictionary is consulted only if no join knows the property. A property missing
        /// from both yields null, because the KeyNotFoundException from the dictionary indexer is
        /// caught and ignored.
        /// </summary>
        public override String FullColumnNameFromEnum(Enum value)
        {
            String retStr = null;

            retStr = BillToContactJoin.FullColumnNameFromEnum(value);
            if (retStr == null)
            {
                retStr = BillToAddressJoin.FullColumnNameFromEnum(value);
            }
            if (retStr == null)
            {
                retStr = ShipToContactJoin.FullColumnNameFromEnum(value);
            }
            if (retStr == null)
            {
                retStr = ShipToAddressJoin.FullColumnNameFromEnum(value);
            }
            if (retStr == null)
            {
                retStr = PhaseJoin.FullColumnNameFromEnum(value);
            }
            if (retStr == null)
            {
                retStr = CostCodeJoin.FullColumnNameFromEnum(value);
            }
            if (retStr == null)
            {
                retStr = SalesRepJoin.FullColumnNameFromEnum(value);
            }
            if (retStr == null)
            {
                UnbilledTicketQueryProperty joinedValue = (UnbilledTicketQueryProperty)value;
                try
                {
                    retStr = AliasDictionary[joinedValue];
                }
                catch (KeyNotFoundException)
                {
                    // do nothing, just return null
                }
            }


            return retStr;
        }


        /// <summary>
        /// Stores the query ID before the base builder runs, so every override that branches on
        /// QueryID sees this query's ID. The cast requires settings.QueryID to hold an
        /// UnbilledTicketsQueryID value.
        /// </summary>
        protected override string BuildBasicSelectSql(QuerySpecification settings, IDbCommand command)
        {
            this.QueryID = (UnbilledTicketsQueryID)settings.QueryID;
            return base.BuildBasicSelectSql(settings, command);
        }

        /// <summary>
        /// Gives each property a SQL expression. Plain entries are an alias plus the column from
        /// ColumnNameFromEnum; computed entries are CASE expressions or literals. Dictionary.Add
        /// throws on a duplicate key, so each property may be added only once here, which is why
        /// UpdateDescriptionAliasDictionary overwrites the TicketDescription entry instead of
        /// adding it again.
        /// </summary>
        protected override void FillAliasDictionary()
        {
            // Ticket columns are qualified with TICKET, the raw result alias only in Billing and
            // PrePayment queries. Journal-row properties further down use DTL, HDR, UM and COA
            // instead.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketTicketId, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketTicketId)));
            // SQL_NULL_FIELD entries are stored as ColumnNameFromEnum returns them, with no table
            // alias.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketServiceType, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketServiceType));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketPostDate, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketPostDate));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketSalesTaxAGID, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketSalesTaxAGID));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketID, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketIsMarked, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketIsMarked));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerID, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerGUID, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerGUID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerBillingName, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerBillingName)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerIsInactive, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerIsInactive)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerRecordNumber, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerBalance, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerBalance)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerCreditStatus, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerCreditStatus)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerUseStdTerms, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerUseStdTerms)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsDueDays, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsDueDays)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsDiscDays, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsDiscDays)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsDiscountPcnt, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsDiscountPcnt)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsCreditLimit, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsCreditLimit)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsChargeInterest, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsChargeInterest)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsCOD, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsCOD)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsPrepay, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsPrepay)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsDaysAreActual, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsDaysAreActual)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsDueAtMonthEnd, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsDueAtMonthEnd)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerTermsUnused, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerTermsUnused)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerSalesRepId, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerSalesRepId)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerOpenPO, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerOpenPO)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CustomerWhichShipVia, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerWhichShipVia)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketTicketDate, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketTicketDate)));
            // RowNumber shares the ticket number column, so this entry reads TicketNumber under
            // TICKET, the same as TicketTicketId above.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowNumber, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketBillAmount, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketBillAmount)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.JobJobID, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.JobJobID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.JobJobDescription, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.JobJobDescription)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.JobIsInactive, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.JobIsInactive)));
            // TicketJobRecordNum points at the joined JOB row rather than at a ticket column.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketJobRecordNum, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketJobRecordNum)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketPhaseRecordNumber, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketPhaseRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketCostCodeRecordNumber, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketCostCodeRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemPredefLineItem, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemPredefLineItem)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemCustTaxCodeAGSet, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemCustTaxCodeAGSet));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketDurationUnitQty, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketDurationUnitQty)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketBillRateUnitPrice, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketBillRateUnitPrice)));
            // TicketItemRecordNumber reads the item's ItemID. ItemItemRecordNumber reads
            // ItemRecordNumber, the key that the journal-row item join matches on.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketItemRecordNumber, BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketItemRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemItemRecordNumber, BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemItemDescription, BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemDescription)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemItemIsInactive, BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemIsInactive)));
            // The inventory and COGS entries read the chart rows joined as INV_ACCT and COGS_ACCT.
            // The RecordNumber property gives the chart's AccountID, the ID property gives its
            // GUID, and the GUID property gives its GLAcntNumber.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketInventoryAcctRecordNumber, BuildColumnName(ITEM_INV_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketInventoryAcctID, BuildColumnName(ITEM_INV_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctGUID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketInventoryAcctGUID, BuildColumnName(ITEM_INV_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketCOGSAcctRecordNumber, BuildColumnName(ITEM_COGS_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketCOGSAcctID, BuildColumnName(ITEM_COGS_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctGUID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketCOGSAcctGUID, BuildColumnName(ITEM_COGS_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemCustTaxCodeAGID, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemCustTaxCodeAGID));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemCustTaxCodeAGGUID, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemCustTaxCodeAGGUID));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemVendTaxCodeAGID, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemVendTaxCodeAGID));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemVendTaxCodeAGGUID, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemVendTaxCodeAGGUID));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.LineItemVendTaxCodeAGSet, ColumnNameFromEnum(UnbilledTicketQueryProperty.LineItemVendTaxCodeAGSet));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketAlreadyUsedInSales, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketAlreadyUsedInSales)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketCustJobAdmSel, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketCustJobAdmSel)));
            // TicketCustomerRecNum is read from the joined job's CustomerRecordNumber, not from
            // the ticket or the customer table.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketCustomerRecNum, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketCustomerRecNum)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketProjectRecordNumber, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketProjectRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketEmployeeRecordNumber, BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmployeeRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketVendorRecordNumber, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketVendorRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketEmpVendRecordNumber, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmpVendRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketActLineItemIdent, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketActLineItemIdent)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketBillStatus, BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketBillStatus)));
            // Added without BuildColumnName, because ColumnNameFromEnum already returns this name
            // qualified with TICKET.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketStringType, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketStringType));
            // TicketGLAcntNumber reads the customer's GLAcntNumber. The customer-account join uses
            // the same column, and the sales-account CASE tests it against 0.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketGLAcntNumber, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketDefSalesAcctRecNum, BuildColumnName(GEN_AR_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketDefSalesAcctRecNum)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowNewLineItem, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowNewLineItem));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowPostOrder, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowPostOrder)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowRowNumber, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowRowNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowDistNumber, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowDistNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowGUID, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowGUID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderJournalGUID, BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderJournalGUID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderTransactionDate, BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderTransactionDate)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderTransactionLocked, ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderTransactionLocked));
            // this field is a translated string (not an int) value
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderReimbursableTicketType, "'" + ResourceManager.Instance.GetString(ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderReimbursableTicketType)) + "'");
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderReference, BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderReference)));
            // HeaderTotal reads the journal row's Amount, which ReimbursableExpenseFilterGroup
            // requires to be non-zero.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderTotal, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderTotal)));
            // PhaseRecordNumber and CostCodeRecordNumber read journal-row columns, while the
            // Ticket variants added above read the ticket. PhaseJoin and CostCodeJoin are linked
            // through the Ticket variants.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.PhaseRecordNumber, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.PhaseRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.CostCodeRecordNumber, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CostCodeRecordNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowLastUpdateCounter, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowLastUpdateCounter)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderLastUpdateCounter, BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderLastUpdateCounter)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowDtlQty, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowDtlQty)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowDtlPrice, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowDtlPrice)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowItemGLAcntNumber, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowItemGLAcntNumber)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowUnitMeasureGUID, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowUnitMeasureGUID)));
            // The unit-of-measure ID and stocking units come from the UM row, which is left joined
            // on the journal row's UMGUID. With no matching unit both values are null.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowUnitMeasureID, BuildColumnName(UNIT_OF_MEASURE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowUnitMeasureID)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowItemNoStockingUnits, BuildColumnName(UNIT_OF_MEASURE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowItemNoStockingUnits)));
            // These three entries read HDR columns even though their property names start with
            // Row, so the filters that use them test the journal header.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowJournalEx, BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowJournalEx)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowTransactionIsPrepayment, BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowTransactionIsPrepayment)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowIsBeginningBalance, BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowIsBeginningBalance)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowReimbursableExpIsUsed, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowReimbursableExpIsUsed)));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowRowType, BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowRowType)));
            // AccountType comes from the COA row joined on the journal row's GLAcntNumber.
            // ReimbursableExpenseFilterGroup filters on this entry.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.RowAccountType, BuildColumnName(CHART_OF_ACCOUNTS_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowAccountType)));

			// The Ticket Type column
			String typeCol = BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketType));
            // Maps TicketType 0 to 0 and 1 to 1, testing typeCol, which is qualified with TICKET.
            // The localized TicketTypeString CASE that follows tests the same column.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketType, SQL_CASE_BEGIN
                                + String.Format(WHEN_CLAUSE, typeCol, 0, 0)
                                + String.Format(WHEN_CLAUSE, typeCol, 1, 1)
                                + SQL_CASE_END);

			// For Type String
			m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketTypeString, SQL_CASE_BEGIN
                                + String.Format(WHEN_CLAUSE, typeCol, 0, "'" + ResourceManager.Instance.GetString("TimeTicket") + "'")		// WHEN t.TicketType = 0 then 'Time'
                                + String.Format(WHEN_CLAUSE, typeCol, 1, "'" + ResourceManager.Instance.GetString("ExpenseTicket") + "'")		// WHEN t.TicketType = 1 then 'Expense'
                                + SQL_CASE_END);
			
            // Starts out as the empty-string constant. UpdateDescriptionAliasDictionary overwrites
            // it with the column or CASE chosen by the description sources.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketDescription, SQL_EMPTY_STRING);

            // The employee or vendor ID column, chosen by the ticket's employee/vendor selector
            String empVendSelCol = ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmpVendSel);
            // empVendSelCol is the bare EmpVendSel name with no alias, as in the employee and
            // vendor join conditions. A selector of 0 picks the employee's EmployeeID and 1 picks
            // the vendor's VendorID. The joins test the same codes, so for any one ticket only the
            // matching side is joined.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketEmpVendSel, SQL_CASE_BEGIN
                                + String.Format(WHEN_CLAUSE, empVendSelCol, 0, BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmployeeID)))
                                + String.Format(WHEN_CLAUSE, empVendSelCol, 1, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketVendorID)))
                                + SQL_CASE_END);

			// Description takes the item description when there is one,
			// otherwise the journal row description.
            String itemDescriptionCol = BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemDescription));
            // When the item is missing from the left join, ITEM.ItemDescription is NULL. Its
            // comparison with the empty string is then not true, so the ELSE branch supplies the
            // journal row's RowDescription.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderJrnlHdrDescription, SQL_CASE_BEGIN
                                + String.Format(WHEN_NOEQ_CLAUSE, itemDescriptionCol, SQL_EMPTY_STRING, itemDescriptionCol)
                                + WHEN_ELSE_CLAUSE + BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.HeaderJrnlHdrDescription))
                                + SQL_CASE_END);
            

			// VendorID is calculated based on the journal type of the reimbursable expense,
			// which determines which column should be used for the vendor id.
            String journalRowType = BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowJournalEx));
            // Journal types 5, 7 and 11 take the vendor ID, and types 13 and 22 take the employee
            // ID. Any other type falls to the explicit ELSE and gives an empty string; that
            // includes type 1, which ReimbursableExpenseFilterGroup admits.
            String vendorIdCol = BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketVendorID));
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.HeaderVendorRecordNumber, SQL_CASE_BEGIN
                                + String.Format(WHEN_CLAUSE, journalRowType, 5, vendorIdCol)
                                + String.Format(WHEN_CLAUSE, journalRowType, 11, vendorIdCol)
                                + String.Format(WHEN_CLAUSE, journalRowType, 7, vendorIdCol)
                                + String.Format(WHEN_CLAUSE, journalRowType, 13, BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmployeeID)))
                                + String.Format(WHEN_CLAUSE, journalRowType, 22, BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmployeeID)))
                                + " ELSE '' END");

			// Account And GUID.  Tickets should always match an item, but reimbursable
			// expenses in rare cases do not, so this is the workaround.

			string itemSalesAcctCol = BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketSalesAcctRecordNumber));
			// The three sales-account entries below share one fallback order. The item's account
			// is used when ITEM.SaleAcctRecordNumber is not 0, otherwise the customer's account
			// when CUST.GLAcntNumber is not 0, otherwise the General AR default. Example: item
			// account 0 and customer account 40 give CUST_ACCT values. A missing item has a NULL
			// account, which also fails the first test. The first two entries read AccountID and
			// GUID from the chosen chart join; the third returns the record-number columns
			// themselves.
			string custGLAcctCol = BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber));

			// Account Ref Num
			m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketSalesAcctRecordNumber, SQL_CASE_BEGIN
								+ String.Format(WHEN_NOEQ_CLAUSE, itemSalesAcctCol, 0, BuildColumnName(ITEM_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctRecordNumber)))
								+ String.Format(WHEN_NOEQ_CLAUSE, custGLAcctCol, 0, BuildColumnName(CUST_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctRecordNumber)))
								+ WHEN_ELSE_CLAUSE + BuildColumnName(GEN_AR_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctRecordNumber)) + SQL_CASE_END);

			// GUID
			m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketSalesAcctID, SQL_CASE_BEGIN
								+ String.Format(WHEN_NOEQ_CLAUSE, itemSalesAcctCol, 0, BuildColumnName(ITEM_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctGUID)))
								+ String.Format(WHEN_NOEQ_CLAUSE, custGLAcctCol, 0, BuildColumnName(CUST_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctGUID)))
								+ WHEN_ELSE_CLAUSE + BuildColumnName(GEN_AR_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctGUID)) + SQL_CASE_END);

			// Account record number
			m_aliasDictionary.Add(UnbilledTicketQueryProperty.TicketSalesAcctGUID, SQL_CASE_BEGIN
								+ String.Format(WHEN_NOEQ_CLAUSE, itemSalesAcctCol, 0, itemSalesAcctCol)
								+ String.Format(WHEN_NOEQ_CLAUSE, custGLAcctCol, 0, custGLAcctCol)
								+ WHEN_ELSE_CLAUSE + BuildColumnName(GENERAL_AR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketDefSalesAcctRecNum)) + SQL_CASE_END);

			// TaxFlag
			string taxFlagCol = BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemTaxFlag));
            // Keeps ITEM.TaxFlag when WHEN_BETWEEN_INC_CLAUSE places it within the bounds 0 and
            // 26, and selects 0 otherwise. Those bounds cover 27 values, one for each General AR
            // sales type. A row with no joined item has a null flag, which fails the range test
            // and becomes 0.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemTaxFlag, SQL_CASE_BEGIN
               + String.Format(WHEN_BETWEEN_INC_CLAUSE, taxFlagCol, 0, taxFlagCol, 26, taxFlagCol)
						+ WHEN_ELSE_CLAUSE + 0.ToString() + SQL_CASE_END);

			// SalesTypeName

            String[] customArSalesTypeNames = new String[GENERAL_AR_SALES_TYPE_COUNT];
            String salesTypeName;

            // Builds one WHEN per sales type. Offset n, from 1 to 27, tests the flag for n minus 1
            // and selects SalesTypeName n, and is stored at index n minus 1, so the 27-slot array
            // is filled exactly. Example: flag 0 selects SalesTypeName1, and flag 26 selects
            // SalesTypeName27.
            for (int salesOffset = GENERAL_AR_FIRST_SALES_TYPE; salesOffset <= GENERAL_AR_SALES_TYPE_COUNT; salesOffset++)
            {
                // The offset is appended to the column name before the GEN_AR alias is added,
                // which produces SalesTypeName1 through SalesTypeName27.
                salesTypeName = BuildColumnName(GENERAL_AR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemSalesTypeName) + salesOffset.ToString());
                // Tests the raw ITEM.TaxFlag column, not the range-checked ItemTaxFlag CASE built
                // above.
                customArSalesTypeNames.SetValue(String.Format(WHEN_CLAUSE, taxFlagCol, (salesOffset - 1).ToString(), salesTypeName), salesOffset - 1);
            }

            // Flags outside 0 to 26, and null flags, fall to the ELSE and use
            // GENERAL_AR_DEFAULT_SALES_TYPE, which selects SalesTypeName1.
            m_aliasDictionary.Add(UnbilledTicketQueryProperty.ItemSalesTypeName, SQL_CASE_BEGIN
                           + String.Join(String.Empty, customArSalesTypeNames)
                           + WHEN_ELSE_CLAUSE + BuildColumnName(GENERAL_AR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemSalesTypeName) + GENERAL_AR_DEFAULT_SALES_TYPE.ToString())
                           + SQL_CASE_END);
		}

		#region Selecting

        /// <summary>
        /// Billing and PrePayment read from the Ticket table. Every other query ID, including
        /// ReimbursableExpense, reads from JrnlRow. The name is passed through
        /// DbManager.FormatTableName, and the choice depends on the QueryID stored by
        /// BuildBasicSelectSql.
        /// </summary>
        public override String TableName
        {
            get
            {
                if (UnbilledTicketsQueryID.Billing == this.QueryID
                        || UnbilledTicketsQueryID.PrePayment == this.QueryID)
                {
                    return DbManager.Instance.FormatTableName(TICKET_TABLE);
                }
                else
                {
                    return DbManager.Instance.FormatTableName(JOURNAL_ROW_TABLE);
                }
            }
        }

        /// <summary>
        /// Must stay paired with TableName: TICKET goes with the Ticket table and DTL with JrnlRow.
        /// These are the aliases that the alias dictionary entries and the join builders qualify
        /// columns with.
        /// </summary>
        public override String RawResultTableName
        {
            get
            {
                if (UnbilledTicketsQueryID.Billing == this.QueryID
                        || UnbilledTicketsQueryID.PrePayment == this.QueryID)
                {
                    return TICKET_ALIAS;
                }
                else
                {
                    return JOURNAL_ROW_ALIAS;
                }
            }
        }


        /// <summary>
        /// Appends the joins in a fixed order. The query-specific joins come first, because they
        /// introduce the ITEM and CUST aliases. The account joins follow, since their ON conditions
        /// read ITEM and CUST columns. Last come the contact, address, phase, cost code and sales
        /// rep joins. Moving the account joins earlier would make them reference ITEM and CUST
        /// before those aliases are joined.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
		{
            if (UnbilledTicketsQueryID.Billing == this.QueryID
                    || UnbilledTicketsQueryID.PrePayment == this.QueryID)
            {
                AppendJoinClauseTickets(sql, settings);
            }
            else
            {
                AppendJoinClauseReimbursableExpense(sql, settings);
            }

			AppendJoinClauseAccounts(sql, settings);

            // The AppendJoinClause Method doesn't support the left join extras needed to get where clause right
            // So before we add them, we create the extra string
            
            String billToContactLeftJoinExtra = String.Format("{0}{1} = {2}", SQL_AND_OPERATOR,
                                                BuildColumnName(BillToContactJoin.SlaveResulTableName, BillToContactJoin.SlaveColumnNameFromEnum(ContactsQueryProperty.IsBillTo)),
                                                "'1'");

            // Bill-to contact and address are inner joined, so a row is dropped when its customer
            // has no contact matching the IsBillTo test, or when that contact has no address. The
            // master column, CUST.CustomerRecordNumber, comes from the alias dictionary, so
            // FillAliasDictionary must already have added it.
            BillToContactJoin.AppendStdJoinClause(sql, settings, UnbilledTicketQueryProperty.CustomerRecordNumber, 
                                                    ContactsQueryProperty.CustomerRecordNumber, INNER_JOIN_STATEMENT, AliasDictionary[UnbilledTicketQueryProperty.CustomerRecordNumber],
                                                    billToContactLeftJoinExtra);
            
            // Passing BillToContactJoin as the master links the address to the contact row
            // selected above, by the contact's RecordNumber, rather than to the main table.
            BillToAddressJoin.AppendStdJoinClause(sql, settings, ContactsQueryProperty.RecordNumber, AddressQueryProperty.ContactRecordNumber,
                                                    INNER_JOIN_STATEMENT, BillToContactJoin, null);

            //Ship to contact
            String shipToContactLeftJoinExtra = String.Format("{0}{1} = {2}", SQL_AND_OPERATOR,
                                                BuildColumnName(ShipToContactJoin.SlaveResulTableName, ShipToContactJoin.SlaveColumnNameFromEnum(ContactsQueryProperty.IsShipTo)),
                                                "'1'");

            // Has the same shape as the bill-to join, but tests IsShipTo and uses a left join, so
            // missing ship-to data leaves nulls instead of removing the row.
            ShipToContactJoin.AppendStdJoinClause(sql, settings, UnbilledTicketQueryProperty.CustomerRecordNumber,
                                                    ContactsQueryProperty.CustomerRecordNumber, LEFT_JOIN_STATEMENT, AliasDictionary[UnbilledTicketQueryProperty.CustomerRecordNumber],
                                                    shipToContactLeftJoinExtra);

            ShipToAddressJoin.AppendStdJoinClause(sql, settings, ContactsQueryProperty.RecordNumber, AddressQueryProperty.ContactRecordNumber,
                                                    LEFT_JOIN_STATEMENT, ShipToContactJoin, null);


            // Phase and cost code are left joined on the ticket's record numbers, so tickets
            // without a phase or cost code keep their rows.
            PhaseJoin.AppendStdJoinClause(sql, settings, UnbilledTicketQueryProperty.TicketPhaseRecordNumber, PhaseQueryProperty.RecordNumber,
                                                LEFT_JOIN_STATEMENT, null, null);

            CostCodeJoin.AppendStdJoinClause(sql, settings, UnbilledTicketQueryProperty.TicketCostCodeRecordNumber, CostCodeQueryProperty.RecordNumber,
                                                LEFT_JOIN_STATEMENT, null, null);

            // The master column, CUST.EmpRecordNumber, comes from the alias dictionary entry for
            // CustomerSalesRepId.
            SalesRepJoin.AppendStdJoinClause(sql, settings, UnbilledTicketQueryProperty.CustomerSalesRepId, EmployeeQueryProperty.RecordNumber, 
                                                LEFT_JOIN_STATEMENT, AliasDictionary[UnbilledTicketQueryProperty.CustomerSalesRepId], null);
		}

        /// <summary>
        /// Builds the joins around the journal row DTL. The header joins on PostOrder, the job on
        /// the row's job record number, the customer through the job, and the chart row on the
        /// row's GL account; these four are inner joins, so a row lacking any of them is left out.
        /// Item, vendor, employee and unit of measure follow as left joins.
        /// </summary>
        protected void AppendJoinClauseReimbursableExpense(StringBuilder sql, QuerySpecification settings)
        {
            // First get the journal row header instance
            String journalHeaderJoinStmt = String.Format(INNER_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(JOURNAL_HEADER_TABLE),
                        JOURNAL_HEADER_ALIAS,
                        BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowPostOrder)),
                        BuildColumnName(JOURNAL_HEADER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowPostOrder)));
            sql.Append(journalHeaderJoinStmt);

            // Then get the job instance
            String jobJoinStmt = String.Format(INNER_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(JOB_TABLE),
                        JOB_ALIAS,
                        BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketJobRecordNum)),
                        BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketJobRecordNum)));
            // An inner join, so journal rows whose job record number matches no job are excluded
            // and only job-linked expenses remain.
            sql.Append(jobJoinStmt);

            // Next get the appropriate customer that matches the job
            AppendJoinClauseJobCust(sql, settings);

            // Next get the row's account
            String chartOfAcctsJoinStmt = String.Format(INNER_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(CHART_OF_ACCOUNTS_TABLE),
                        CHART_OF_ACCOUNTS_ALIAS,
                        BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowItemGLAcntNumber)),
                        BuildColumnName(CHART_OF_ACCOUNTS_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowItemGLAcntNumber)));
            sql.Append(chartOfAcctsJoinStmt);

            // Next get the item associated with each ticket
            String itemsJoinStmt = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(ITEM_TABLE),
                        ITEM_ALIAS,
                        BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemRecordNumber)),
                        BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemRecordNumber)));
            // A left join on ItemRecordNumber. Rows without an item keep null ITEM columns, which
            // the description CASE and the sales-account fallback then pass over.
            sql.Append(itemsJoinStmt);

            // Next get the vendor or employee associated with each ticket
            String vendorJoinStmt = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(VENDOR_TABLE),
                        VENDOR_ALIAS,
                        BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketVendorRecordNumber)),
                        BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketVendorRecordNumber)));
            // Vendor and employee are both left joined from the row's own record-number columns
            // with no selector test, so a row can carry either, both or neither. The vendor ID
            // CASE in FillAliasDictionary chooses between them by journal type.
            sql.Append(vendorJoinStmt);

            String employeeAssocJoinStmt = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(EMPLOYEE_TABLE),
                        EMPLOYEE_ALIAS,
                        BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmployeeRecordNumber)),
                        BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmployeeRecordNumber)));
            sql.Append(employeeAssocJoinStmt);

            // Next get unit of measure associated with the ticket
            String unitMeasureJoin = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(UNIT_OF_MEASURE_TABLE),
                        UNIT_OF_MEASURE_ALIAS,
                        BuildColumnName(JOURNAL_ROW_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowUnitMeasureGUID)),
                        BuildColumnName(UNIT_OF_MEASURE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.RowUnitMeasureGUID)));
            sql.Append(unitMeasureJoin);
        }

		/// <summary>
		/// Builds the joins around the ticket row TICKET. The job joins by project number when the
		/// selector holds the job code, and the customer joins directly for Billing or through the
		/// job otherwise. The employee or vendor joins according to EmpVendSel, and the item joins
		/// on ActLineItemIdent. Only the customer join is inner.
		/// </summary>
		protected void AppendJoinClauseTickets(StringBuilder sql, QuerySpecification settings)
		{
			// Join to get the record numbers for the appropriate tables
			String projectJoinStmt = String.Format(LEFT_JOIN_STATEMENT_AND,
                        DbManager.Instance.FormatTableName(JOB_TABLE),
                        JOB_ALIAS,
                        BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketProjectRecordNumber)),
                        BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketJobRecordNum)),
                        BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketCustJobAdmSel)),
                        2);		// 2 is Job type
			sql.Append(projectJoinStmt);

            // Billing takes the customer straight from the ticket; any other ID reaching this
            // point takes it from the joined job. That customer join is inner while JOB is only
            // left joined, so a ticket here with no matching job drops out of the results.
            if (settings.QueryID.Equals(UnbilledTicketsQueryID.Billing))
            {
                AppendJoinClauseCustomerTicket(sql, settings);
            }
            else
            {
                AppendJoinClauseJobCust(sql, settings);
            }
			
            // The selector column is written bare, as EmpVendSel with no alias, unlike the other
            // columns in this condition. Employee joins only when the selector is 0 and vendor
            // only when it is 1, so at most one of EMPL and VEND is non-null for a ticket.
            String empJoinStmt = String.Format(LEFT_JOIN_STATEMENT_AND,
                        DbManager.Instance.FormatTableName(EMPLOYEE_TABLE),
                        EMPLOYEE_ALIAS,
                        BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmpVendRecordNumber)),
                        BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmployeeRecordNumber)),
                        ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmpVendSel),
                        0);		// 0 is an employee type
			sql.Append(empJoinStmt);

            String vendJoinStmt = String.Format(LEFT_JOIN_STATEMENT_AND,
                        DbManager.Instance.FormatTableName(VENDOR_TABLE),
                        VENDOR_ALIAS,
                        BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmpVendRecordNumber)),
                        BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketVendorRecordNumber)),
                        ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketEmpVendSel),
                        1);		// 1 is a vendor type
			sql.Append(vendJoinStmt);

			// The item is matched on the ticket's ActLineItemIdent, whereas the journal-row query
			// matches on the row's ItemRecordNumber.
			String itemJoinStmt = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(ITEM_TABLE),
                        ITEM_ALIAS,
                        BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketActLineItemIdent)),
                        BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemRecordNumber)));
			sql.Append(itemJoinStmt);
		}

        /// <summary>
        /// An inner join, so Billing tickets whose CustomerRecordNumber matches no customer are
        /// left out of the results.
        /// </summary>
        protected void AppendJoinClauseCustomerTicket(StringBuilder sql, QuerySpecification settings)
        {
            // Join to get the information for the Customer table
            String customerJoin = String.Format(INNER_JOIN_STATEMENT,
                DbManager.Instance.FormatTableName(CUSTOMER_TABLE),
                CUSTOMER_ALIAS,
                BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerRecordNumber)),
                BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerRecordNumber)));
            sql.Append(customerJoin);
        }

		/// <summary>
		/// Used for tickets that are not Billing and for every journal-row query. It needs the JOB
		/// alias already joined, and both callers join JOB immediately before calling it.
		/// </summary>
		protected void AppendJoinClauseJobCust(StringBuilder sql, QuerySpecification settings)
		{
			// Join to get the information for the Customer table
            String jobCustomerJoin = String.Format(INNER_JOIN_STATEMENT,
                DbManager.Instance.FormatTableName(CUSTOMER_TABLE),
                CUSTOMER_ALIAS,
                BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerRecordNumber)),
                BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.CustomerRecordNumber)));
			sql.Append(jobCustomerJoin);
		}

        /// <summary>
        /// Joins the General AR row and the chart under five aliases: the item's sales account, the
        /// customer's account, the General AR default sales account, and the item's inventory and
        /// COGS accounts. All five chart joins are left joins, so a missing account yields nulls,
        /// which the alias dictionary CASEs pass over.
        /// </summary>
        protected void AppendJoinClauseAccounts(StringBuilder sql, QuerySpecification settings)
        {
            // The ON condition compares GEN_AR.AcctgModule with the constant 1 and uses no column
            // of an earlier table. Every result row is therefore paired with every General_AR row
            // of that module: with none, all rows are removed; with two, each row appears twice.
            String generalArJoin = String.Format(INNER_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(GENERAL_AR_TABLE),
                        GENERAL_AR_ALIAS,
                        BuildColumnName(GENERAL_AR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.AcctModule)),
                        GENERAL_AR_MODULE_ID);
            sql.Append(generalArJoin);

            // Links the item's sale account record number to the chart's GLAcntNumber; the
            // ITEM_ACCT values feed the first branch of the sales-account CASE.
            String itemAccountJoin = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(CHART_OF_ACCOUNTS_TABLE),
                        ITEM_ACCOUNT_ALIAS,
                        BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketSalesAcctRecordNumber)),
                        BuildColumnName(ITEM_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)));
            sql.Append(itemAccountJoin);

            String customerAccountJoin = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(CHART_OF_ACCOUNTS_TABLE),
                        CUST_ACCOUNT_ALIAS,
                        BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)),
                        BuildColumnName(CUST_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)));
            sql.Append(customerAccountJoin);

            // Reads the default sales account from the General AR row, which is why the General AR
            // join has to come first in this method.
            String genArAccountJoin = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(CHART_OF_ACCOUNTS_TABLE),
                        GEN_AR_ACCOUNT_ALIAS,
                        BuildColumnName(GENERAL_AR_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketDefSalesAcctRecNum)),
                        BuildColumnName(GEN_AR_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)));
            sql.Append(genArAccountJoin);

            // Writes the chart side first and the item side second, the reverse of the other
            // joins; since the condition is an equality, the order does not change the result.
            String itemInvAccountJoin = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(CHART_OF_ACCOUNTS_TABLE),
                        ITEM_INV_ACCOUNT_ALIAS,
                        BuildColumnName(ITEM_INV_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)),
                        BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketInventoryAcctGUID)));
            sql.Append(itemInvAccountJoin);

            String itemCogsAccountJoin = String.Format(LEFT_JOIN_STATEMENT,
                        DbManager.Instance.FormatTableName(CHART_OF_ACCOUNTS_TABLE),
                        ITEM_COGS_ACCOUNT_ALIAS,
                        BuildColumnName(ITEM_COGS_ACCOUNT_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketGLAcntNumber)),
                        BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketCOGSAcctGUID)));
            sql.Append(itemCogsAccountJoin);
        }
		#endregion Selecting

       /// <summary>
       /// Lets the base class write its part, then adds the fixed filters for the current query:
       /// TicketFilterGroup for Billing and PrePayment, and ReimbursableExpenseFilterGroup for
       /// ReimbursableExpense. The group is turned into SQL through the alias dictionary, so filter
       /// properties resolve to the same expressions as the selected columns.
       /// </summary>
       protected override void AppendWhereClause(StringBuilder sql, QuerySpecification settings, IDbCommand command)
        {
            // Base Class Where Clause
            base.AppendWhereClause(sql, settings, command);

            // Build the where clause
            PropertyFilterGroup generalFilterGroup = null;
            // True when the caller's QuerySpecification has no filters. It is passed to the helper
            // and decides whether this method writes the WHERE keyword itself.
            Boolean hasNoFilter = (settings.Filters.Operands.Count == 0);

            switch (this.QueryID)
            {
                case UnbilledTicketsQueryID.Billing:
                case UnbilledTicketsQueryID.PrePayment:
                    generalFilterGroup = TicketFilterGroup();
                    break;
                case UnbilledTicketsQueryID.ReimbursableExpense:
                    generalFilterGroup = ReimbursableExpenseFilterGroup();
                    break;
                // Any other query ID gets no fixed filters, so only the base clause and the
                // caller's own filters apply.
                default:
                    break;
            }

            // Put together the where clause    
            if (generalFilterGroup != null)
            {
                String whereClause = PropertyFilterHelper.ComposePropertyFilterGroup(command, generalFilterGroup, AliasDictionary, hasNoFilter);
                // An empty composed clause adds nothing, so no bare WHERE keyword is written.
                if (!String.IsNullOrEmpty(whereClause))
                {
                    // WHERE is written here only when the caller gave no filters. Otherwise the
                    // composed text is appended directly after whatever the base call produced.
                    if (hasNoFilter)
                    {
                        sql.Append(SQL_WHERE_CLAUSE);
                    }
                    sql.Append(whereClause);
                }
            }
        }

        /// <summary>
        /// Builds the AND group that every Billing or PrePayment ticket must pass: not yet used in
        /// sales, selector equal to the code for the query, bill status 1 or 3, and optionally
        /// dated on or before AsOfDate and of one type only. Example: Billing with AsOfDate unset
        /// and both type flags true yields three conditions. PrePayment with a date and only
        /// IncludeTimeTickets set yields five.
        /// </summary>
        protected PropertyFilterGroup TicketFilterGroup()
        {
            PropertyFilterGroup returnFilterGroup = new PropertyFilterGroup();

            PropertyFilter notUsedInSalesFilter = new PropertyFilter();
            notUsedInSalesFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            notUsedInSalesFilter.SetComparisonData(UnbilledTicketQueryProperty.TicketAlreadyUsedInSales, false);

            // Combination is set to And only once the group already holds an operand. On this
            // first add the group is new and empty, so the branch is skipped; every later add sets
            // And.
            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(notUsedInSalesFilter);

            TicketToBeApplied ticketToBeApplied;

            // The TicketToBeApplied value, cast to int, is compared with CustJobAdmSel. Billing
            // uses Billed, and every other ID here uses PreBilled.
            if (this.QueryID.Equals(UnbilledTicketsQueryID.Billing))
            {
                ticketToBeApplied = TicketToBeApplied.Billed;
            }
            else
            {
                ticketToBeApplied = TicketToBeApplied.PreBilled;
            }

            PropertyFilter isBilledInDesiredSequenceFilter = new PropertyFilter();
            isBilledInDesiredSequenceFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            isBilledInDesiredSequenceFilter.SetComparisonData(UnbilledTicketQueryProperty.TicketCustJobAdmSel, (int)ticketToBeApplied);

            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(isBilledInDesiredSequenceFilter);

            PropertyFilter billStatusFilter = new PropertyFilter();
            billStatusFilter.Comparison = PropertyFilter.ComparisonOperator.In;

            // An IN list over BillStatus, so tickets with any status other than 1 or 3 are
            // excluded.
            List<int> billStatuses = new List<int>();
            billStatuses.Add(1);
            billStatuses.Add(3);
            billStatusFilter.SetComparisonData(UnbilledTicketQueryProperty.TicketBillStatus, billStatuses);

            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(billStatusFilter);
           

            // Show only tickets at or earlier than the given date
            if (AsOfDate != DateTime.MinValue)
            {
                // Less-than-or-equal on TICKET.TicketDate, so a ticket dated exactly AsOfDate is
                // kept.
                DateTimePropertyFilter asOfDateFilter = new DateTimePropertyFilter();
                asOfDateFilter.Comparison = PropertyFilter.ComparisonOperator.LessThanEqualTo;
                asOfDateFilter.SetComparisonData(UnbilledTicketQueryProperty.TicketTicketDate, AsOfDate);
                if (returnFilterGroup.Operands.Count > 0)
                {
                    returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
                }
                returnFilterGroup.Operands.Add(asOfDateFilter);
            }

            // If only one type has been selected, 
            // set the type so the filter to return that one
            // if IncludeTimeTickets == IncludeExpenseTickets, we will return tickets of both types and NOT specify one
            if (this.IncludeTimeTickets != this.IncludeExpenseTickets)
            {
                // Expense-only selects type 1 and time-only selects type 0. The filter uses
                // TicketStringType, whose alias entry is the raw TICKET.TicketType column rather
                // than the TicketType CASE.
                int ticketTypeToReturn = 0;
                if (this.IncludeExpenseTickets)
                {
                    ticketTypeToReturn = 1;
                }
                else
                {
                    ticketTypeToReturn = 0;
                }

                PropertyFilter ticketTypeFilter = new PropertyFilter();
                ticketTypeFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
                ticketTypeFilter.SetComparisonData(UnbilledTicketQueryProperty.TicketStringType, ticketTypeToReturn);

                if (returnFilterGroup.Operands.Count > 0)
                {
                    returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
                }
                returnFilterGroup.Operands.Add(ticketTypeFilter);
            }

            return returnFilterGroup;
        }

		/// <summary>
		/// Builds the AND group for journal rows: journal type among 1, 5, 7, 11, 13 and 22; not a
		/// prepayment; not a beginning balance; not yet used for a reimbursable expense; amount not
		/// 0; row type not 11; account type not 3 or 11; and optionally a transaction date on or
		/// before AsOfDate. The two ticket-type flags play no part here.
		/// </summary>
		protected PropertyFilterGroup ReimbursableExpenseFilterGroup()
        {
			PropertyFilterGroup returnFilterGroup = new PropertyFilterGroup();

			PropertyFilter journalTypeFilter = new PropertyFilter();
            journalTypeFilter.Comparison = PropertyFilter.ComparisonOperator.In;
            // Types 5, 7, 11, 13 and 22 have WHEN branches in the vendor ID CASE in
            // FillAliasDictionary. Type 1 passes this filter but has no branch there, so its
            // vendor ID is an empty string.
            List<int> journalTypes = new List<int>();
            journalTypes.Add(1);
            journalTypes.Add(5);
            journalTypes.Add(7);
            journalTypes.Add(11);
            journalTypes.Add(13);
            journalTypes.Add(22);
            journalTypeFilter.SetComparisonData(UnbilledTicketQueryProperty.RowJournalEx, journalTypes);

			if (returnFilterGroup.Operands.Count > 0)
			{
				returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
			}
			returnFilterGroup.Operands.Add(journalTypeFilter);

            // RowTransactionIsPrepayment and RowIsBeginningBalance read HDR columns, so these two
            // conditions test the journal header rather than the row.
            PropertyFilter isPrepaymentFilter = new PropertyFilter();
            isPrepaymentFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            isPrepaymentFilter.SetComparisonData(UnbilledTicketQueryProperty.RowTransactionIsPrepayment, false);
            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(isPrepaymentFilter);

            PropertyFilter isBeginningBalanceFilter = new PropertyFilter();
            isBeginningBalanceFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            isBeginningBalanceFilter.SetComparisonData(UnbilledTicketQueryProperty.RowIsBeginningBalance, false);
            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(isBeginningBalanceFilter);

            // Reads the journal row's UsedForReimbExp flag, so rows already taken into a
            // reimbursable expense are excluded.
            PropertyFilter isUsedForReimbExpenseLineItem = new PropertyFilter();
            isUsedForReimbExpenseLineItem.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            isUsedForReimbExpenseLineItem.SetComparisonData(UnbilledTicketQueryProperty.RowReimbursableExpIsUsed, false);
            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(isUsedForReimbExpenseLineItem);

            // Setting Not together with EqualTo gives amount not equal to 0, tested on the journal
            // row's Amount column.
            PropertyFilter amountPre = new PropertyFilter();
            amountPre.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            amountPre.Not = true;
            amountPre.SetComparisonData(UnbilledTicketQueryProperty.HeaderTotal, 0);
            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(amountPre);

            // Not together with EqualTo excludes rows whose journal-row RowType is 11.
            PropertyFilter rowTypeFilter = new PropertyFilter();
            rowTypeFilter.Comparison = PropertyFilter.ComparisonOperator.EqualTo;
            rowTypeFilter.Not = true;
            rowTypeFilter.SetComparisonData(UnbilledTicketQueryProperty.RowRowType, 11);
            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(rowTypeFilter);

            // Not together with In excludes rows whose COA AccountType is 3 or 11. COA is the
            // chart row inner joined on the journal row's GL account.
            PropertyFilter accountTypeFilter = new PropertyFilter();
            accountTypeFilter.Comparison = PropertyFilter.ComparisonOperator.In;
            accountTypeFilter.Not = true;

            List<int> accountTypes = new List<int>();
            accountTypes.Add(3);
            accountTypes.Add(11);
            accountTypeFilter.SetComparisonData(UnbilledTicketQueryProperty.RowAccountType, accountTypes);

            if (returnFilterGroup.Operands.Count > 0)
            {
                returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
            }
            returnFilterGroup.Operands.Add(accountTypeFilter);

            // Show only expenses at or earlier than the given date
            if (AsOfDate != DateTime.MinValue)
            {
                // Filters on the header's TransactionDate, since journal rows have no ticket date;
                // less-than-or-equal keeps rows dated on AsOfDate itself.
                DateTimePropertyFilter asOfDateFilter = new DateTimePropertyFilter();
                asOfDateFilter.Comparison = PropertyFilter.ComparisonOperator.LessThanEqualTo;
                asOfDateFilter.SetComparisonData(UnbilledTicketQueryProperty.HeaderTransactionDate, AsOfDate);
                if (returnFilterGroup.Operands.Count > 0)
                {
                    returnFilterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;
                }
                returnFilterGroup.Operands.Add(asOfDateFilter);
            }

			return returnFilterGroup;
		}

        /// <summary>
        /// Re-do the Description alias to match the description sources
        /// this object has cached. Should be called before executing a query
        /// that will return this column
        /// </summary>
        public void UpdateDescriptionAliasDictionary()
        {
            // When both sources are equal, one expression serves both ticket types. Otherwise a
            // CASE on the ticket type uses the time source for type 0 and the expense source for
            // type 1. Example: Item for time and anything else for expense gives the item CASE for
            // type 0 and TICKET.InternalMemo for type 1.
            string baseAlias;
            if (this.TimeDescriptionFrom == this.ExpenseDescriptionFrom)
            {
                baseAlias = GetDescriptionColumnName(this.TimeDescriptionFrom);
            }
            else
            {
                // ColumnNameFromEnum(TicketStringType) already carries the TICKET alias, so it is
                // used directly as the tested column.
                baseAlias = SQL_CASE_BEGIN
                                + String.Format(WHEN_CLAUSE, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketStringType), 0, GetDescriptionColumnName(this.TimeDescriptionFrom))		// WHEN t.TicketType = 0 then This.TimeDescriptionFrom
                                + String.Format(WHEN_CLAUSE, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketStringType), 1, GetDescriptionColumnName(this.ExpenseDescriptionFrom))		// WHEN t.TicketType = 1 then this.ExpenseDescriptionFrom
                                + SQL_CASE_END;
            }

            // key_existing starts true, meaning the entry still has to be added. It becomes false
            // once an existing entry has been overwritten, which skips the Add below.
            bool key_existing = true;

            try
            {
                // FillAliasDictionary seeds TicketDescription with the empty-string constant, so
                // once it has run, this branch replaces that value.
                if (AliasDictionary.ContainsKey(UnbilledTicketQueryProperty.TicketDescription))
                {
                    key_existing = false;
                    AliasDictionary[UnbilledTicketQueryProperty.TicketDescription] = baseAlias;
                }
            }
            catch (ArgumentNullException)
            {
                // Do nothing
            }

            // Still true only when the key was absent, so Add runs at most once for this key and
            // repeated calls overwrite instead of adding.
            if (key_existing)
            {
                AliasDictionary.Add(UnbilledTicketQueryProperty.TicketDescription, baseAlias);
            }
        }

        /// <summary>
        /// Generate the column name for a given BillDescriptionSource
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private String GetDescriptionColumnName(BillDescriptionSource source)
        {
            // Item as the source gives a CASE that prefers the item's non-empty SalesDescription
            // and falls back to its ItemDescription. Any other source gives the ticket's
            // InternalMemo column, qualified with TICKET.
            if (BillDescriptionSource.Item == source)
            {
                string itemSalesDescID = BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.GeneralArSalesDescription));
                return SQL_CASE_BEGIN
                                + String.Format(WHEN_NOEQ_CLAUSE, itemSalesDescID, SQL_EMPTY_STRING, itemSalesDescID)							// WHEN it.SalesDescription <> '' THEN it.SalesDescription
                                + WHEN_ELSE_CLAUSE + BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.ItemItemDescription))				        // ELSE it.ItemDescription
                                + SQL_CASE_END;
            }
            else
            {
                return BuildColumnName(TICKET_ALIAS, ColumnNameFromEnum(UnbilledTicketQueryProperty.TicketDescription));
            }
        }
	    #endregion Methods

	}
}
