/*
 * Extends the purchase orders list view map into an item-detail view. FromField appends an
 * ITEMROWS left join to the base FROM clause, and from Level1 it also adds job, phase and cost
 * code joins on that row. BuildSchemaMap adds per-row quantity, unit cost and amount columns and a
 * combined job, phase and cost code column after the base columns. AddStandardFilters adds
 * item-row conditions after the base ones.
 */
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public static class PurchaseOrdersItemDetailListViewColumns
    {
        public static readonly string RowQuantity = "RowQuantity";

        public static readonly string RowUnitPrice = "RowUnitPrice";

        public static readonly string RowAmount = "RowAmount";

        /// <summary>
        /// A qualified field name for filters, unlike the other members, which are column aliases.
        /// </summary>
        public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";

        public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";
    }
    public class ListViewPurchaseOrdersItemDetailMap : ListViewPurchaseOrdersMap
    {
        /// <summary>
        /// Joined at every level. It uses the HDR alias, which the base FROM clause has to define,
        /// and it matches only rows with a nonzero ItemRecordNumber.
        /// </summary>
        private string DETAIL_JOIN =
                @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";

        private string JOB_JOIN =
            @"
               LEFT JOIN Jobs AS JO ON ITEMROWS.JobRecordNumber = JO.JobRecordNumber
               LEFT JOIN Phase AS PH ON ITEMROWS.PhaseRecordNumber = PH.PhaseRecordNumber
               LEFT JOIN CostCode AS CC ON ITEMROWS.CostRecordNumber = CC.CostRecordNumber
               ";

        /// <summary>
        /// Produces 'JobID,PhaseID,CostCodeID' when both phase and cost code records are nonzero,
        /// 'JobID,PhaseID' when only the phase is, and JobID alone otherwise. For example, job J1,
        /// phase P2 and cost record 0 give 'J1,P2'.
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

        public ListViewPurchaseOrdersItemDetailMap()
        {
            this.ViewName = "PurchaseOrdersItemDetail";
        }

        public override string FromField
        {
            get
            {
                // Base text comes first so that ITEMROWS and the job joins can refer to the HDR
                // alias defined earlier.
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

            this.AddSchemaMap("ITEMROWS.Quantity", PurchaseOrdersItemDetailListViewColumns.RowQuantity, (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("ITEMROWS.UnitCost", PurchaseOrdersItemDetailListViewColumns.RowUnitPrice, (int)QueryBuilderLevel.Level0);
            this.AddSchemaMap("ITEMROWS.Amount", PurchaseOrdersItemDetailListViewColumns.RowAmount, (int)QueryBuilderLevel.Level0);
            // Gated at Level1 like JOB_JOIN, since it reads JO, PH and CC.
            this.AddSchemaMap(this.JobPhaseCostCodeColumn, PurchaseOrdersItemDetailListViewColumns.JobPhaseCostCodeID, (int)QueryBuilderLevel.Level1);
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            base.AddStandardFilters(filter);
            // Added after the base filters, these restrict ITEMROWS to RowType 0 and a nonzero
            // ItemRecordNumber.
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));
        }
    }
}
