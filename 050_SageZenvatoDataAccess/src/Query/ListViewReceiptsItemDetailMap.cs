using System.Text;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Receipts List View Columns
    /// </summary>
    public static class ReceiptsItemDetailListViewColumns
    {
        // view specific fields
        /// <summary>
        /// Row Quantity
        /// </summary>
        public static readonly string RowQuantity = "RowQuantity";

        /// <summary>
        /// Row Unitprice
        /// </summary>
        public static readonly string RowUnitPrice = "RowUnitPrice";

        /// <summary>
        /// Row Amount
        /// </summary>
        public static readonly string RowAmount = "RowAmount";

        /// <summary>
        /// Main Items Rows Cost Code ID
        /// </summary>
        public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";
        // filter fields

        /// <summary>
        /// Item Row Item record number
        /// </summary>
        public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";

        /// <summary>
        /// Detail Created from conversion
        /// </summary>
        public static readonly string RowConvertedFilter = "LinkToAnotherTrx";
    }

    /// <summary>
    /// Receipts Item Detail ListView Map
    /// </summary>
    public class ListViewReceiptsItemDetailMap : ListViewReceiptsMap
    {
        /// <summary>
        /// SQL JOIN statement
        /// </summary>
        private string DETAIL_JOIN = ""
            + @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";

        private string JOB_JOIN = ""
                + @"
                Left JOIN Jobs JOBSROWS ON JOBSROWS.JobRecordNumber = ITEMROWS.JobRecordNumber
                LEFT JOIN Phase AS PH ON ITEMROWS.PhaseRecordNumber = PH.PhaseRecordNumber
                LEFT JOIN CostCode AS CC ON ITEMROWS.CostRecordNumber = CC.CostRecordNumber
                ";

        /// <summary>
        /// This builds "Job", "Job,Phase" or "Job,Phase,CostCode" depending on whether the phase
        /// and cost code record numbers are non-zero. For example, J1 with phase P2 and cost code 0
        /// gives "J1,P2".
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

        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewReceiptsItemDetailMap() : base()
        {
            // replace the view name
            ViewName = "ReceiptsItemDetail";
        }

        /// <summary>
        /// From Statement base on JOIN requirement
        /// </summary>
        public override string FromField
        {
            get
            {
                // The detail join is added at every level because the item-row columns and filters
                // below always refer to ITEMROWS. JOB_JOIN depends on ITEMROWS, so it must be
                // added after it.
                StringBuilder fromFields = new StringBuilder(base.FromField);
                fromFields.Append(DETAIL_JOIN);

                if (HighestSqlComplexityLevel >= 1)
                {
                    fromFields.Append(JOB_JOIN);
                }

                return fromFields.ToString();
            }
        }

        /// <summary>
        /// Build the schema map
        /// </summary>
        protected override void BuildSchemaMap()
        {
            base.BuildSchemaMap();

            AddSchemaMap("ITEMROWS.Quantity", ReceiptsItemDetailListViewColumns.RowQuantity, 0);
            AddSchemaMap("ITEMROWS.UnitCost", ReceiptsItemDetailListViewColumns.RowUnitPrice, 0);
            AddSchemaMap("-ITEMROWS.Amount", ReceiptsItemDetailListViewColumns.RowAmount, 0);
            AddSchemaMap(JobPhaseCostCodeColumn, ReceiptsItemDetailListViewColumns.JobPhaseCostCodeID, 1);
        }

        /// <summary>
        /// Use this for the base filtering in Receipts Special List View
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Even though the join is a left join, these filters drop headers that have no item
            // row, because a null ITEMROWS fails both conditions.
            base.AddStandardFilters(filter);
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));
        }
    }
}
