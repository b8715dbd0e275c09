/*
 * Extends the payments list view to one row per item line of each payment. FromField appends a
 * join to the header's journal rows that have a nonzero item record number. BuildSchemaMap adds
 * each line's quantity, unit cost and amount after the parent's columns, and AddStandardFilters
 * keeps only RowType 0 rows with an item. The job, phase and cost code joins are appended only
 * from complexity level 1, the level of the JobPhaseCostCodeID column.
 */
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Payments journal information needed for columns in special mapping Item_Detail case
    /// </summary>
    public static class PaymentsItemDetailListViewColumns
    {
        public static readonly string RowQuantity = "RowQuantity";
        public static readonly string RowUnitPrice = "RowUnitPrice";
        public static readonly string RowAmount = "RowAmount";
        public static readonly string JobPhaseCostCodeID = "JobPhaseCostCodeID";
        
        /// <summary>
        /// Unlike the aliases above, these are filter field names: the first is qualified with the
        /// ITEMROWS alias, the second is an unqualified column.
        /// </summary>
        public static readonly string ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";
        public static readonly string RowConvertedFilter = "LinkToAnotherTrx";
    }

    /// <summary>
    /// Payments Item Detail List View Mapper class abstracts out the different parameters
    /// particular to the list view.
    /// </summary>
    public class ListViewPaymentsItemDetailMap : ListViewPaymentsMap
    {
        private string DETAIL_JOIN = @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";
        private string JOB_JOIN = @"
                Left JOIN Jobs JOBSROWS ON JOBSROWS.JobRecordNumber = ITEMROWS.JobRecordNumber
                LEFT JOIN Phase AS PH ON ITEMROWS.PhaseRecordNumber = PH.PhaseRecordNumber
                LEFT JOIN CostCode AS CC ON ITEMROWS.CostRecordNumber = CC.CostRecordNumber
                ";
        /// <summary>
        /// Builds a comma-separated label: job A, phase P and cost code C give 'A,P,C', no cost
        /// code gives 'A,P', and no phase gives 'A'. A phase or cost code missing from its LEFT
        /// JOIN makes the &lt;&gt; 0 test not true, so the shorter form is used.
        /// </summary>
        private string JobPhaseCostCodeColumn = 
            @"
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
        
        public ListViewPaymentsItemDetailMap()
        {
            ViewName = "PaymentsItemDetail";
        }

        public override string FromField
        {
            get
            {
                StringBuilder sb = new StringBuilder(base.FromField);
                sb.Append(DETAIL_JOIN);
				if (HighestSqlComplexityLevel >= 1)
				{
					sb.Append(JOB_JOIN);
				}
                return sb.ToString();
            }
        }

        protected override void BuildSchemaMap()
        {
            // Called first so the parent's payment columns are registered before the item row
            // columns.
            base.BuildSchemaMap();

            AddSchemaMap("ITEMROWS.Quantity", PaymentsItemDetailListViewColumns.RowQuantity, 0);
            AddSchemaMap("ITEMROWS.UnitCost", PaymentsItemDetailListViewColumns.RowUnitPrice, 0);
            AddSchemaMap("ITEMROWS.Amount", PaymentsItemDetailListViewColumns.RowAmount, 0);
            AddSchemaMap(JobPhaseCostCodeColumn, PaymentsItemDetailListViewColumns.JobPhaseCostCodeID, 1);
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            base.AddStandardFilters(filter);

            // The item join already requires a nonzero ItemRecordNumber; the RowType 0 condition
            // further narrows the rows to type 0 lines.
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber", "<>0"));
        }

    }
}
