/*
 * Describes the receipts list view. RecieptsListViewColumns holds the aliases the columns are
 * published under. ListViewReceiptsMap registers plain expressions over HDR, CUST, VEND, EMP and
 * the status tables, each tagged with a complexity level. It picks one of three fixed FROM strings
 * from HighestSqlComplexityLevel and filters to JournalEx 3 or 4 with zero partner, shadow and
 * IsBegBal keys. Unlike the quotes map, no column here is wrapped in an aggregate.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	#region ListView Constants
	/// <summary>
	/// Aliases passed as the second argument of AddSchemaMap below, so callers can name a column
	/// without repeating the literal; CustomerIDFilter differs by holding a table-qualified column
	/// rather than an alias.
	/// </summary>
	public static class RecieptsListViewColumns
	{
		public static readonly string CustVendId = "CustVendId"; 
		public static readonly string CustVendName = "CustVendName"; 
		public static readonly string ReceiptNumber = "ReceiptNum"; 
		public static readonly string Period = "Period"; 
		public static readonly string Date = "TransactionDate";
		public static readonly string ReferenceNumber = "Reference"; 
		public static readonly string ReceiptAmount = "MainAmount";		
		public static readonly string STATUS_COLUMN = "TrackingStatus";
		public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
		public static readonly string ASSIGNEE_COLUMN = "Assignee";
		public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
		public static readonly string TrackingNote = "TrackingNote";
		/// <summary>
		/// The value is the alias that BuildSchemaMap gives to HDR.DepositTicketID.
		/// </summary>
		public static readonly string DepositTicketAmount = "DepositTicketID";
        public static readonly string CustomerIDFilter = "CUST.CustomerID";
	}
	#endregion

	public class ListViewReceiptsMap : ListViewBaseMapper
	{
				/// <summary>
				/// Not aggregated, so each joined status note gives its own value; assignee X of
				/// type 1 yields 'X|1'.
				/// </summary>
				string ASSIGNED_TO = string.Format("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");

		public ListViewReceiptsMap() : base()
		{
			ViewName = "Receipts";
		}

		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
				// The two inner groups share the JournalEx, partner and shadow tests and differ
				// only in the Module test: one allows 'P' or 'R', the other the empty value. The
				// second group has OrToOtherFilters set, and IsBegBal = 0 is added outside the
				// outer group.
				ListViewQueryFilterGroup outerGroup = new ListViewQueryFilterGroup();
				ListViewQueryFilterGroup group = new ListViewQueryFilterGroup();
				group.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (3,4)"));
				group.Add(new ListViewQueryFilterSettings("HDR.Module", " IN ('P','R')"));
				group.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
				group.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
				outerGroup.Add(group);
				// A new instance is needed because the first group is already held by outerGroup;
				// adding to it again would put the second Module test into the first group.
				group = new ListViewQueryFilterGroup();
				group.OrToOtherFilters = true;
				group.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (3,4)"));
				group.Add(new ListViewQueryFilterSettings("HDR.Module", " = ''"));
				group.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
				group.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
				outerGroup.Add(group);
				filter.Add(outerGroup);
				filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
		}

		#region inherited from ListViewBaseMapper
		/// <summary>
		/// HDR alone suffices for levels whose columns read only HDR or use a correlated subquery,
		/// as SalesTax does.
		/// </summary>
		const string FROM_FIELD_0 =
                "JrnlHdr HDR";
		
		/// <summary>
		/// Customers join on HDR.CustVendId and vendors on HDR.CustVendRecNumber, both as left
		/// joins so receipts matching neither still appear. FROM_TRACKING is declared further down,
		/// which C# allows for a constant used in another constant's initializer.
		/// </summary>
		const string FROM_FIELD_2 =
            "JrnlHdr HDR" + @"
                LEFT JOIN Customers CUST ON CUST.CustomerRecordNumber = HDR.CustVendId

                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendRecNumber
                " +							
			FROM_TRACKING;

		/// <summary>
		/// Same text as FROM_FIELD_2 followed by the Employee join that the OpSpecific SalesRep
		/// column reads.
		/// </summary>
		const string FROM_FIELD_3 =
            "JrnlHdr HDR" + @"
                LEFT JOIN Customers CUST ON CUST.CustomerRecordNumber = HDR.CustVendId

                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendRecNumber
                " + FROM_TRACKING + @"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber";

		private const string FROM_TRACKING =
		@"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";


	    public override string FromField
		{
			get 
			{
				string fromField = string.Empty;
				// Chooses one complete FROM string instead of accumulating blocks.
				// AvailableDetails and SalesJournalNote get HDR only, and AllDetails adds
				// customers, vendors and tracking. OpSpecific, Base and any other value fall to
				// the default, which has every join.
				switch (HighestSqlComplexityLevel)
				{
					case ListViewSqlComplexityLevels.AvailableDetails:			
                    case ListViewSqlComplexityLevels.SalesJournalNote:
                        fromField = FROM_FIELD_0;
						break;
					case ListViewSqlComplexityLevels.AllDetails:
						fromField = FROM_FIELD_2;
						break;						
					case ListViewSqlComplexityLevels.OpSpecific:
					default:
						fromField = FROM_FIELD_3;
						break;
				}
				return fromField;
			}
		}


		protected override void BuildSchemaMap()
		{
			//Populating AllColumns
			AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.TrxIsPosted", "IsPosted", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.PostOrder", "PostOrder", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.JournalGUID", "GUID", ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.Reference", RecieptsListViewColumns.ReferenceNumber, ListViewSqlComplexityLevels.Base);
			AddSchemaMap("HDR.ReceiptNum", RecieptsListViewColumns.ReceiptNumber, ListViewSqlComplexityLevels.AvailableDetails);
			// Same period mapping as in the quotes and sales invoices maps: 20 gives 6 and 45
			// gives 3.
			AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", RecieptsListViewColumns.Period, ListViewSqlComplexityLevels.AvailableDetails);			
			AddSchemaMap("HDR.TransactionDate", RecieptsListViewColumns.Date, ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.MainAmount", RecieptsListViewColumns.ReceiptAmount, ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.DepositTicketID", RecieptsListViewColumns.DepositTicketAmount, ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TrxAddress1", "Address1", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TrxAddress2", "Address2", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TrxCity", "City", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TrxState", "State", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TrxZip", "Zip", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TrxCountry", "Country", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.PaymentMethod", "PaymentMethod", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("HDR.TrxIsPrepay", "IsPrepay", ListViewSqlComplexityLevels.AvailableDetails);
            AddSchemaMap("HDR.SalesTaxCode", "SalesTaxCode", ListViewSqlComplexityLevels.AvailableDetails);
			AddSchemaMap("IFNULL((SELECT -SUM(Amount) FROM JrnlRow WHERE PostOrder = HDR.PostOrder AND RowType=5), 0)", "SalesTax", ListViewSqlComplexityLevels.SalesJournalNote);									
			// EMP exists only in FROM_FIELD_3, which the switch returns for OpSpecific, the level
			// this column is tagged with.
			AddSchemaMap("EMP.\"EmployeeID\"", "SalesRep", ListViewSqlComplexityLevels.OpSpecific);
				// When neither a vendor nor a customer matched, the header's Description is shown;
				// otherwise HDR.TrxName.
				AddSchemaMap(@"IF( VEND.VendorID IS NULL AND CUST.CustomerID IS NULL, HDR.Description, HDR.TrxName)", RecieptsListViewColumns.CustVendName, ListViewSqlComplexityLevels.AllDetails);
			// PayCustOrRecVend = 1 selects the vendor ID and any other value the customer ID.
			AddSchemaMap(@"IF( HDR.PayCustOrRecVend=1, VEND.VendorID, CUST.CustomerID)", RecieptsListViewColumns.CustVendId, ListViewSqlComplexityLevels.AllDetails);			
			AddSchemaMap("CUST.CardHolder_Name", "CardHolderName", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CardHolder_Address1", "CardHolderAddr1", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CardHolder_Address2", "CardHolderAddr2", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CardHolder_City", "CardHolderCity", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CardHolder_State", "CardHolderState", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CardHolder_Zip", "CardHolderZip", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CardHolder_Country", "CardHolderCountry", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CCNumber", "CCNumber", ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("CUST.CCExpireDate", "CCExpireDate", ListViewSqlComplexityLevels.AllDetails);
			// The SN and SC aliases come from FROM_TRACKING, which FROM_FIELD_2 and FROM_FIELD_3
			// both contain.
			AddSchemaMap("SC.StatusName", RecieptsListViewColumns.STATUS_COLUMN, ListViewSqlComplexityLevels.AllDetails); 
			AddSchemaMap(ASSIGNED_TO, RecieptsListViewColumns.ASSIGNEE_CALC_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("SN.Assignee", RecieptsListViewColumns.ASSIGNEE_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("SN.AssigneeType", RecieptsListViewColumns.ASSIGNEETYPE_COLUMN, ListViewSqlComplexityLevels.AllDetails);
			AddSchemaMap("SN.Notes ", RecieptsListViewColumns.TrackingNote, ListViewSqlComplexityLevels.AllDetails);
		}
		#endregion	
	}
}
