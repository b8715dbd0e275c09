using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Contains a class which represents the columns shared by detail ListViews
    /// for any Vendor Credit Memos ListView.
    /// </summary>
    public static class VendorCreditMemoItemDetailListViewColumns
    {
        /// <summary>
        /// Column displayed in the items tab: Quantity 
        /// </summary>
        public static readonly string RowQuantity = "RowQuantity";
        /// <summary>
        /// Column displayed in the items tab: Cost 
        /// </summary>
        public static readonly string RowUnitPrice = "RowUnitPrice";
        /// <summary>
        /// Column displayed in the items tab: Amount 
        /// </summary>
        public static readonly string RowAmount = "RowAmount";

        /// <summary>
        /// Filter: filter by item record number 
        /// </summary>
        public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";

        /// <summary>
        /// Column displayed in the items tab: JobPhaseCost
        /// </summary>
        public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";
    }

    /// <summary>
    /// Sql mapping between the Vendor Credit Memo item lines and the detail ListView Columns.
    /// </summary>
    public class ListViewVendorCreditMemoItemDetailMap : ListViewVendorCreditMemoMap
    {
        #region Sql Clause

        /// <summary>
        /// Not const, because it is read through the instance, but it is treated as fixed text. The
        /// ItemRecordNumber test keeps non-item rows from joining.
        /// </summary>
        private string DETAIL_JOIN =
            @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";

        /// <summary>
        /// Joined only at Level3. The JobPhaseCostCode column reads JO, PH and CC, so it must stay
        /// at Level3 or above.
        /// </summary>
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
        /// Builds "Job", "Job,Phase" or "Job,Phase,Cost" from nested two-argument CONCAT. A cost
        /// code is shown only when a phase is present. Example: job J1, phase P2, cost C3 gives
        /// "J1,P2,C3".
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

        #endregion Sql Clause

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewVendorCreditMemoItemDetailMap()
        {
            this.ViewName = "Vendor Credit Memo Item Details ";
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Adds the item lines to the base tables and, when job columns are
        /// requested, the job, phase and cost code tables.
        /// </summary>
        public override string FromField
        {
            get
            {
                // Starts from the base credit memo FROM and always appends the item rows. The base
                // text may still hold the {0} placeholder that the base FromField fills.
                System.Text.StringBuilder sbFrom = new System.Text.StringBuilder(base.FromField);
                sbFrom.Append(DETAIL_JOIN);
                if (this.HighestSqlComplexityLevel >= SqlComplexityLevel.Level3)
                {
                    sbFrom.Append(JOB_JOIN);
                }
                return sbFrom.ToString();
            }
        }

        /// <summary>
        /// Restricts the rows to item lines.
        /// </summary>
        /// <param name="filter"></param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            base.AddStandardFilters(filter);
            // Item lines only: row type 0 with a nonzero item, matching the join condition.
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));
        }

        /// <summary>
        /// Creates the sql column <-> field map
        /// </summary>
        protected override void BuildSchemaMap()
        {
            base.BuildSchemaMap();

            // Quantity and amount are negated for display, so a stored -5 shows as 5. The unit
            // cost is not negated.
            this.AddSchemaMap(
                "-ITEMROWS.Quantity",
                VendorCreditMemoItemDetailListViewColumns.RowQuantity,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "ITEMROWS.UnitCost",
                VendorCreditMemoItemDetailListViewColumns.RowUnitPrice,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                "-ITEMROWS.Amount",
                VendorCreditMemoItemDetailListViewColumns.RowAmount,
                SqlComplexityLevel.Default);

            this.AddSchemaMap(
                JobPhaseCostCodeColumn,
                VendorCreditMemoItemDetailListViewColumns.JobPhaseCostCodeID,
                SqlComplexityLevel.Level3);
        }

        #endregion Overrides
    }
}
