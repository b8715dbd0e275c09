/*
 * Extends the proposal list view mapping to give one row per item line. It appends the item
 * journal rows to the base FROM text and adds row columns and item-row filters. FromField adds the
 * job, phase and cost code joins only when HighestSqlComplexityLevel is at least 1, the level at
 * which the combined job column is registered.
 */
using Sage.Zenvato.Common;
using System.Text;

namespace Sage.Zenvato.DataAccess.Query
{
	/// <summary>
	/// Class name to be specified in the view query in SchemaRepository file
	/// </summary>
	public static class ProposalItemDetailListViewColumns
	{
		public static readonly string RowQuantity = "RowQuantity";
		public static readonly string RowUnitPrice = "RowUnitPrice";
		public static readonly string RowAmount = "RowAmount";
		public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";
		public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";
		public static readonly string TransactionClosed = "POSOisClosed";
	}

	public class ListViewProposalItemDetailMap : ListViewProposalsMap
	{
		#region account detail
		/// <summary>
		/// Pairs each header with every journal row that shares its PostOrder and has a nonzero
		/// ItemRecordNumber.
		/// </summary>
		private string DETAIL_JOIN =
			@"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";
		#endregion account detail

		#region Job detail
		private string JOB_JOIN =
			@"
               LEFT JOIN Jobs AS JO
               ON ITEMROWS.JobRecordNumber = JO.JobRecordNumber
               LEFT JOIN Phase AS PH
               ON ITEMROWS.PhaseRecordNumber = PH.PhaseRecordNumber
               LEFT JOIN CostCode AS CC
               ON ITEMROWS.CostRecordNumber = CC.CostRecordNumber
               ";

		/// <summary>
		/// Job J1, phase P2 and cost code C3 give J1,P2,C3. With no cost code the result is J1,P2,
		/// and with no phase it is just J1.
		/// </summary>
		private string JobPhaseCostCodeColumn = @"
                CASE WHEN PH.PhaseRecordNumber <> 0 THEN
				    CASE WHEN CC.CostRecordNumber <> 0 THEN
					    CONCAT(CONCAT(CONCAT(CONCAT(JO.JobID,','),PH.PhaseID),','),CC.CostCodeID)
					ELSE
					    CONCAT(CONCAT(JO.JobID,','),PH.PhaseID)
					END						
				ELSE				
				    JO.JobID					
                END
                ";
		#endregion Job detail

		public ListViewProposalItemDetailMap() : base()
		{
			ViewName = "ProposalItemDetail";
		}

		public override string FromField
		{
			get
			{
				var sql = new StringBuilder(base.FromField);
				// Always appended, because the level-0 row columns read ITEMROWS.
				sql.Append(DETAIL_JOIN);		
               
				if (HighestSqlComplexityLevel >= 1)
				{
					sql.Append(JOB_JOIN);
				}

				return sql.ToString();
			}
		}

		protected override void BuildSchemaMap()
		{
			base.BuildSchemaMap();
			AddSchemaMap("ITEMROWS.Quantity", ProposalItemDetailListViewColumns.RowQuantity, 0);
			AddSchemaMap("ITEMROWS.UnitCost", ProposalItemDetailListViewColumns.RowUnitPrice, 0);
			// Amount is negated here, while quantity and unit cost are taken as stored.
			AddSchemaMap("-ITEMROWS.Amount",ProposalItemDetailListViewColumns.RowAmount, 0);
			AddSchemaMap(JobPhaseCostCodeColumn, ProposalItemDetailListViewColumns.JobPhaseCostCodeID, 1);
		}

		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
			base.AddStandardFilters(filter);
			// Keeps only RowType 0 rows with a nonzero ItemRecordNumber, in addition to the base
			// filters.
			filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
			filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));

		}
	}
}
