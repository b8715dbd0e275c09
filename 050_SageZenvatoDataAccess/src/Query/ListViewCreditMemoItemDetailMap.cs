/*
 * Extends the credit memo list view mapping to give one row per item line, adding the item journal
 * rows and, for the job column, the job, phase and cost code tables. The constructor registers
 * both joins through AddFromFieldMap. BuildSchemaMap adds row columns on top of the base columns,
 * and AddStandardFilters narrows the base filters to item rows.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Class name to be specified in the view query in SchemaRepository file
    /// </summary>
    public static class CreditMemoItemDetailListViewColumns
    {
        public static readonly string RowQuantity = "RowQuantity";
        public static readonly string RowUnitPrice = "RowUnitPrice";
        public static readonly string RowAmount = "RowAmount";
        public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";
        public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";
    }

    public class ListViewCreditMemoItemDetailMap : ListViewCreditMemosMap
    {
        /// <summary>
        /// Pairs each header with every journal row that shares its PostOrder and has a nonzero
        /// ItemRecordNumber.
        /// </summary>
        private string DETAIL_JOIN =
            @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";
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
        /// and with no phase it is just J1. A missing phase row leaves PH.PhaseRecordNumber NULL,
        /// which fails the &lt;&gt; 0 test and also yields JO.JobID.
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

        public ListViewCreditMemoItemDetailMap()
        {
            this.ViewName = "ListViewCreditMemoItemDetail";
            this.AddFromFieldMap(-1, DETAIL_JOIN);
            // Registered under 4, the same value as the JobPhaseCostCodeColumn mapping that reads
            // the JO, PH and CC aliases.
            this.AddFromFieldMap(4, JOB_JOIN);
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            base.AddStandardFilters(filter);
            // Keeps only RowType 0 rows with a nonzero ItemRecordNumber, in addition to the base
            // filters.
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));

        }

        protected override void BuildSchemaMap()
        {
            base.BuildSchemaMap();
            // Quantity is negated, while unit cost and amount are taken as stored.
            AddSchemaMap("-ITEMROWS.Quantity", CreditMemoItemDetailListViewColumns.RowQuantity, -1);
            AddSchemaMap("ITEMROWS.UnitCost", CreditMemoItemDetailListViewColumns.RowUnitPrice, -1);
            AddSchemaMap("ITEMROWS.Amount", CreditMemoItemDetailListViewColumns.RowAmount, -1);
            AddSchemaMap(JobPhaseCostCodeColumn, CreditMemoItemDetailListViewColumns.JobPhaseCostCodeID, 4);
        }
    }

}
