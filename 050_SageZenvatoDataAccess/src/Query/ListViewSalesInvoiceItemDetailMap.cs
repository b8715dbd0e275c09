using System.Text;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Sales Invoice List View Columns
    /// </summary>
    public static class SalesInvoiceItemDetailListViewColumns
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
        /// Item Row Item record number
        /// </summary>
        public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";

        /// <summary>
        /// Paid in Full
        /// </summary>
        public static readonly string PaidInFull = "PaidinFull";


        /// <summary>
        /// Main Items Rows Cost Code ID
        /// </summary>
        public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";

    }

    /// <summary>
    /// Sales Invoice Item Detail ListView Map
    /// </summary>
    public class ListViewSalesInvoiceItemDetailMap : ListViewSalesInvoicesMap
    {
        // SQL Mapping
        /// <summary>
        /// SQL JOIN statement
        /// </summary>
        private string DETAIL_JOIN = ""
            + @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";

        /// <summary>
        /// SQL JOIN with the JOBS tables
        /// </summary>
        private string JOB_JOIN = ""
                + @"
               LEFT JOIN Jobs AS JO
               ON ITEMROWS.JobRecordNumber = JO.JobRecordNumber
               LEFT JOIN Phase AS PH
               ON ITEMROWS.PhaseRecordNumber = PH.PhaseRecordNumber
               LEFT JOIN CostCode AS CC
               ON ITEMROWS.CostRecordNumber = CC.CostRecordNumber
               ";

        /// <summary>
        /// This builds "Job", "Job,Phase" or "Job,Phase,CostCode" from the non-zero phase and cost
        /// code record numbers. For example, J1, P2 and C3 give "J1,P2,C3".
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

        // Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewSalesInvoiceItemDetailMap() : base()
        {
            // replace the view name
            ViewName = "SalesInvoiceItemDetail";
        }

        /// <summary>
        /// From Statement base on JOIN requirement
        /// </summary>
        public override string FromField
        {
            get
            {
                // ITEMROWS is always joined because the standard filters and level-0 columns refer
                // to it, and the job joins depend on it.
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

            AddSchemaMap("ITEMROWS.Quantity", SalesInvoiceItemDetailListViewColumns.RowQuantity, 0);
            AddSchemaMap("ITEMROWS.UnitCost", SalesInvoiceItemDetailListViewColumns.RowUnitPrice, 0);
            AddSchemaMap("-ITEMROWS.Amount", SalesInvoiceItemDetailListViewColumns.RowAmount, 0);
            AddSchemaMap(JobPhaseCostCodeColumn, SalesInvoiceItemDetailListViewColumns.JobPhaseCostCodeID, 1);
            // A voided invoice never shows as paid in full. ABS is used because the stored amount
            // and the paid amount can have opposite signs.
            AddSchemaMap("CAST(CASE WHEN HDR.TrxVoidedBy = 0 AND ABS(HDR.MainAmount) = ABS(HDR.AmountPaid) THEN 1 ELSE 0 END AS Bit)", SalesInvoiceItemDetailListViewColumns.PaidInFull, -1);
        }

        /// <summary>
        /// Use this for the base filtering in Sales Special List View
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // These filters turn the ITEMROWS left join into an inner join in effect, so an
            // invoice with no item rows drops out of this view.
            base.AddStandardFilters(filter);
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));
        }
    }
}
