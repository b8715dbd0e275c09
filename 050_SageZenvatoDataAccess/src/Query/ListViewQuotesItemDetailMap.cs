/*
 * Defines output column names and a list-view mapper that turns quotes into one result line per
 * item row rather than one per quote. It replaces the inherited rows join with a left join limited
 * to item rows, and appends job, phase and cost-code joins to the inherited FROM text at Moderate
 * complexity and above. Its column expressions are registered without aggregation, so each item
 * row keeps its own quantity, price and amount. AddStandardFilters adds item-row conditions on top
 * of the base filters.
 */
using System;
using System.Text;

using Sage.Zenvato.Common;

using SimNet = Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
   public static class QuotesItemDetailListViewColumns
   {
      public static readonly string RowQuantity     	        = "RowQuantity";
      public static readonly string RowUnitPrice     	           = "RowUnitPrice";
      public static readonly string RowAmount     	              = "RowAmount";
      public static readonly string JobPhaseCostCodeID     	     = "JobPhaseCostCodeID";
      /// <summary>
      /// Unlike the output names above, these two hold raw table column names. The first is
      /// qualified with the ITEMROWS alias introduced by DETAIL_JOIN.
      /// </summary>
      public static readonly string ItemRecordNumberFilter           = "ITEMROWS.ItemRecordNumber";
      public static readonly string RowConvertedFilter               = "LinkToAnotherTrx";
   }

   /// <summary>
	/// A List View Mapper for the Quotes Item Detail
	/// </summary>
	public class ListViewQuotesItemDetailMap : ListViewQuotesMap
	{
		#region Private Data Members
		/// <summary>
		/// Keeps only rows from the same journal entry that have a nonzero ItemRecordNumber.
		/// Because this is a left join, a header with no such row still appears, with its ITEMROWS
		/// columns null.
		/// </summary>
		private string DETAIL_JOIN = @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";

		/// <summary>
		/// Every ON clause here reads ITEMROWS, so this text must follow the join that introduces
		/// that alias.
		/// </summary>
		private string JOB_JOIN = @"
                Left JOIN Jobs JOBSROWS ON JOBSROWS.JobRecordNumber = ITEMROWS.JobRecordNumber
                LEFT JOIN Phase AS PH ON ITEMROWS.PhaseRecordNumber = PH.PhaseRecordNumber
                LEFT JOIN CostCode AS CC ON ITEMROWS.CostRecordNumber = CC.CostRecordNumber
                ";

		/// <summary>
		/// Builds a comma-joined job reference that stops at the deepest level present. Job 'J1',
		/// phase 'P2' and cost code 'C3' give 'J1,P2,C3'; a zero cost record gives 'J1,P2'; and a
		/// zero phase gives 'J1'. When the left join finds no phase, the comparison with 0 is not
		/// true, so the ELSE branch returns the job ID alone.
		/// </summary>
		private string JobPhaseCostCodeColumn = @"
                CASE WHEN PH.PhaseRecordNumber <> 0 THEN
				    CASE WHEN CC.CostRecordNumber <> 0 THEN
					    CONCAT(CONCAT(CONCAT(CONCAT(JOBSROWS.JobID,','),PH.PhaseID),','),CC.CostCodeID)
					ELSE
					    CONCAT(CONCAT(JOBSROWS.JobID,','),PH.PhaseID)
					END										
				ELSE				
				    JOBSROWS.JobID					
                END
                ";
		#endregion
		#region Constructors

		/// <summary>
		/// initializes a new instance of the <see cref="ListViewQuotesItemDetailMap"/> class.
		/// </summary>
		public ListViewQuotesItemDetailMap()
		{
			ViewName = "QuotesItemDetail";
		}

		#endregion

		#region Public Property

		/// <summary>
		/// Gets the from field.
		/// </summary>
		public override string FromField
		{
			get
			{
				// Starts from the inherited FROM text and only appends JOB_JOIN, so the base class
				// decides which other joins appear at each level.
				StringBuilder fromField = new StringBuilder(base.FromField);

				if (HighestSqlComplexityLevel >= (int)MapComplexity.Moderate)
				{
                    fromField.Append(JOB_JOIN);
				}

				return fromField.ToString();
			}
		}
		#endregion

		/// <summary>
		/// Gets the rows join.
		/// </summary>
		/// <returns></returns>
		public override String GetRowsJoin()
		{
			// Overrides the inherited rows join so that quote rows come through the ITEMROWS alias
			// used by the columns and filters in this class.
			return DETAIL_JOIN;
		}

      /// <summary>
      /// Builds the schema map.
      /// </summary>
      protected override void BuildSchemaMap()
      {
         // Builds the same assignee-and-type string as the aggregated list views, but without MIN,
         // because each result line is a single item row.
         string assignedTo = string.Format("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");

         // Expressions here carry no MIN or SUM, since each item row is its own result line.
         // Several levels are given as a literal 0 instead of a MapComplexity value.
         AddSchemaMap("CUST.CustomerID", QuoteListViewColumns.CustomerID, (int)MapComplexity.None);
         AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", 0);
         AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", 0);
         AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", 0);
         AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", 0);
         AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", 0);
         AddSchemaMap(PERIOD_EXPRESSION, "Period", 0);
         AddSchemaMap("HDR.TransactionDate", "TransactionDate", (int)MapComplexity.None);
         AddSchemaMap("HDR.Reference", "Reference", 0);
         AddSchemaMap("HDR.MainAmount", QuoteListViewColumns.MainAmount, 0);
         AddSchemaMap("CUST.Customer_Bill_Name", QuoteListViewColumns.CustomerName, 0);
         // Labels the individual item row from its link fields, using the same ranges and labels
         // as the per-job quotes map but without MAX.
         AddSchemaMap(@"CASE WHEN ITEMROWS.LinkToAnotherTrx = 0 THEN ''
                                                            WHEN ITEMROWS.LinkJournalRowEx >= 9 AND ITEMROWS.LinkJournalRowEx <= 12 THEN 'Sales Invoice' 
                                                            WHEN ITEMROWS.LinkJournalRowEx = 27 THEN 'Sales Order' 
                                                            WHEN ITEMROWS.LinkJournalRowEx = 28 THEN 'Proposal'
                                                            ELSE '' 
                                                      END", "ConvertedTo", 0);
         AddSchemaMap("BILLTO.AddressLine1", "BillToAddr1", (int)MapComplexity.Moderate);
         AddSchemaMap("BILLTO.AddressLine2", "BillToAddr2", (int)MapComplexity.Moderate);
         AddSchemaMap("BILLTO.City", "BillToCity", (int)MapComplexity.Moderate);
         AddSchemaMap("BILLTO.State", "BillToState", (int)MapComplexity.Moderate);
         AddSchemaMap("BILLTO.Zip", "BillToZip", (int)MapComplexity.Moderate);
         AddSchemaMap("BILLTO.Country", "BillToCountry", (int)MapComplexity.Moderate);
         AddSchemaMap("HDR.ShipToAddress1", "ShipToAddr1", 0);
         AddSchemaMap("HDR.ShipToAddress2", "ShipToAddr2", 0);
         AddSchemaMap("HDR.ShipToCity", "ShipToCity", 0);
         AddSchemaMap("HDR.ShipToState", "ShipToState", 0);
         AddSchemaMap("HDR.ShipToZIP", "ShipToZip", 0);
         AddSchemaMap("HDR.ShipToCountry", "ShipToCountry", 0);
         AddSchemaMap("HDR.GoodThruDate", "GoodThruDate", 0);
         AddSchemaMap("HDR.IsDropShip", "IsDropShip", 0);
         AddSchemaMap("HDR.PurchOrder", "CustomerPO", 0);
         AddSchemaMap("HDR.ShipVia", "ShipVia", 0);
         AddSchemaMap("EMP.EmployeeID", "EmployeeID", (int)MapComplexity.Moderate);
         AddSchemaMap(SALESTAX_EXPRESSION, "SalesTax", (int)MapComplexity.High);
         AddSchemaMap("IFNULL(-ROWF.Amount, 0)", "Freight", (int)MapComplexity.High);
         AddSchemaMap("TrxIsPosted", "IsPosted", (int)MapComplexity.None);

         AddSchemaMap("HDR.PostOrder", "PostOrder", (int)MapComplexity.None);
         AddSchemaMap("HDR.JournalGUID", "GUID", (int)MapComplexity.None);
         AddSchemaMap("SC.StatusName", QuoteListViewColumns.STATUS_COLUMN, (int)MapComplexity.Moderate);
         AddSchemaMap(assignedTo, QuoteListViewColumns.ASSIGNEE_CALC_COLUMN, (int)MapComplexity.Moderate);
         AddSchemaMap("SN.Assignee", QuoteListViewColumns.ASSIGNEE_COLUMN, (int)MapComplexity.Moderate);
         AddSchemaMap("SN.AssigneeType", QuoteListViewColumns.ASSIGNEETYPE_COLUMN, (int)MapComplexity.Moderate);
         AddSchemaMap("SN.Notes", QuoteListViewColumns.TrackingNote, (int)MapComplexity.Moderate);

         AddSchemaMap("ITEMROWS.Quantity", QuotesItemDetailListViewColumns.RowQuantity, (int)MapComplexity.Low);
         AddSchemaMap("ITEMROWS.UnitCost", QuotesItemDetailListViewColumns.RowUnitPrice, (int)MapComplexity.Low);
         // Negated so that a stored row amount of -25 is shown as 25.
         AddSchemaMap("-ITEMROWS.Amount", QuotesItemDetailListViewColumns.RowAmount, (int)MapComplexity.Low);
         AddSchemaMap(JobPhaseCostCodeColumn, QuotesItemDetailListViewColumns.JobPhaseCostCodeID, (int)MapComplexity.Moderate);
      }

      /// <summary>
		/// Adds the standard filters.
		/// </summary>
		/// <param name="filter">The filter.</param>
		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
      {
         // Keeps the base map's filters, then narrows to rows of type 0 with a nonzero item
         // record, which is the same item condition DETAIL_JOIN applies in its ON clause.
         base.AddStandardFilters(filter);

         filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
         filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));
      }
	}
}
