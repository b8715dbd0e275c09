/*
 * Extends the purchase list view map into an item-detail view. FromField appends an ITEMROWS left
 * join to the base FROM clause, and from Level1 it also adds job, phase and cost code joins on
 * that row. BuildSchemaMap adds per-row quantity, unit cost and amount columns and a combined
 * job/phase/cost code column after the base columns. AddStandardFilters adds item-row conditions
 * after the base filters.
 */
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public static class PurchaseItemDetailListViewColumns
    {
        public static readonly string RowQuantity = "RowQuantity";

        public static readonly string RowUnitPrice = "RowUnitPrice";

        public static readonly string RowAmount = "RowAmount";

        /// <summary>
        /// Unlike the other members, which are column aliases, this is a qualified field name for
        /// filtering.
        /// </summary>
        public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";
        
        public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";
    }

    public class ListViewPurchaseItemDetailMap : ListViewPurchaseMap
    {
        /// <summary>
        /// Appended at every level. It refers to HDR, so the base FROM clause must define that
        /// alias, and only rows with a nonzero ItemRecordNumber join.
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
        /// With JobID J1, PhaseID P2 and CostCodeID C3 this gives 'J1,P2,C3', and with cost code
        /// record 0 it gives 'J1,P2'. When the phase record is 0, or no phase matched so the test
        /// is not true, it gives only 'J1'.
        /// </summary>
        private string JobPhaseCostCodeColumn =
            @"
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
        
        public ListViewPurchaseItemDetailMap()
        {
            this.ViewName = "PurchaseItemDetail";
        }

        public override string FromField
        {
            get
            {                            
                // The base text comes first so that the detail joins, which use HDR, follow it.
                StringBuilder from = new StringBuilder(base.FromField);
                
                from.Append(this.DETAIL_JOIN);

                if (this.HighestSqlComplexityLevel >= (int)QueryBuilderLevel.Level1)
                {
                    from.Append(this.JOB_JOIN);
                }

                return from.ToString();
            }
        }

        protected override void BuildSchemaMap()
        {
            base.BuildSchemaMap();

            this.AddSchemaMap("ITEMROWS.Quantity", PurchaseItemDetailListViewColumns.RowQuantity, (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("ITEMROWS.UnitCost", PurchaseItemDetailListViewColumns.RowUnitPrice, (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("ITEMROWS.Amount", PurchaseItemDetailListViewColumns.RowAmount, (int)QueryBuilderLevel.Level0);
            // Registered at Level1 because FromField adds JO, PH and CC only from that level.
            this.AddSchemaMap(this.JobPhaseCostCodeColumn, PurchaseItemDetailListViewColumns.JobPhaseCostCodeID, (int)QueryBuilderLevel.Level1);
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            base.AddStandardFilters(filter);
            // Base filters come first. These limit ITEMROWS to RowType 0 and repeat the join's
            // nonzero ItemRecordNumber test.
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));
        }
    }
}
