/*
 * Extends the sales order list view down to item detail, one result row per item line. FromField
 * takes the parent mapper's FROM text and appends an item-row join, plus job, phase and cost code
 * joins at tier 1 and above. BuildSchemaMap adds the item quantity, price, amount and a combined
 * job/phase/cost code label after the parent's columns. AddStandardFilters narrows the result to
 * item rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// These are the columns for the Sales Order Item Detail List View.
    /// These are placed before the mapper so that the mapper can use the variables in this class.
    /// </summary>
    public static class SalesOrderItemDetailListViewColumns
    {
        public static readonly String RowQuantity        = "RowQuantity";
        public static readonly String RowUnitPrice       = "RowUnitPrice";
        public static readonly String RowAmount          = "RowAmount";

        #region Extra Columns
        public static readonly String JobPhaseCostCodeID = "JobPhaseCostCodeID";
        #endregion Extra Columns

        /// <summary>
        /// A table-qualified field for filtering on the item, not a result column name.
        /// </summary>
        public static readonly String ItemRecordNumberFilter = "ITEMROWS.ItemRecordNumber";
    }

    /// <summary>
    /// The mapper for the Sales Order Item Detail List View
    /// </summary>
    public class ListViewSalesOrderItemDetailMap : ListViewSalesOrdersMap
    {
        #region query segments

        /// <summary>
        /// The ItemRecordNumber &lt;&gt; 0 test in the ON clause restricts the join to rows that
        /// carry an item.
        /// </summary>
        private string DETAIL_JOIN = @"
               Left JOIN JrnlRow ITEMROWS
				ON ITEMROWS.PostOrder = HDR.PostOrder AND ITEMROWS.ItemRecordNumber <> 0
               ";

        private string JOB_JOIN = @"
               LEFT JOIN Jobs AS JO
               ON ITEMROWS.JobRecordNumber = JO.JobRecordNumber
               LEFT JOIN Phase AS PH
               ON ITEMROWS.PhaseRecordNumber = PH.PhaseRecordNumber
               LEFT JOIN CostCode AS CC
               ON ITEMROWS.CostRecordNumber = CC.CostRecordNumber
               ";

        #endregion query segments

        #region concatenation columns
        /// <summary>
        /// Must stay declared above JobPhaseCostCodeColumn. Static initializers run in text order,
        /// and a null string concatenates as empty, so the cost code part would drop out without
        /// any error.
        /// </summary>
        private static readonly string CostCodeColumn = "IF(CC.CostRecordNumber <>0, ',' + CC.CostCodeID, '')";
        /// <summary>
        /// Builds "JobID,PhaseID,CostCodeID". Job J1, phase P2 and cost code C3 give "J1,P2,C3".
        /// Cost code 0 gives "J1,P2". Phase 0 gives "J1" even when a cost code is set, because the
        /// cost code sits inside the phase branch.
        /// </summary>
        private static readonly string JobPhaseCostCodeColumn = @"
                JO.JobID + 
                IF(PH.PhaseRecordNumber<>0, 
                    ',' + PH.PhaseID + " + CostCodeColumn + @", 
                    ''
                )";
        #endregion concatenation columns

        #region constructors
        /// <summary>
        /// Default contsructor. Sets the view name to SalesOrderItemDetail
        /// </summary>
        public ListViewSalesOrderItemDetailMap()
        {
            this.ViewName = "SalesOrderItemDetail";
        }
        #endregion constructors

        public override string FromField
        {
            get
            {
                // The parent FROM text comes first so that ITEMROWS can join to its HDR alias.
                StringBuilder fromField = new StringBuilder(base.FromField);
                #region Always Join
                fromField.Append(DETAIL_JOIN);
                #endregion Always Join

                #region Conditional Joins
                // The job label column is registered at tier 1, matching this join.
                if (this.HighestSqlComplexityLevel >= 1)
                    fromField.Append(JOB_JOIN);
                #endregion Conditional Joins

                return fromField.ToString();
            }
        }

        protected override void BuildSchemaMap()
        {
            base.BuildSchemaMap();

            AddSchemaMap(@"ITEMROWS.Quantity",      SalesOrderItemDetailListViewColumns.RowQuantity,    0);
            AddSchemaMap(@"ITEMROWS.UnitCost",      SalesOrderItemDetailListViewColumns.RowUnitPrice,   0);
            // Item amounts are negated, so a row stored as -25 shows as 25.
            AddSchemaMap(@"-ITEMROWS.Amount",       SalesOrderItemDetailListViewColumns.RowAmount,      0);

            AddSchemaMap(JobPhaseCostCodeColumn, SalesInvoiceItemDetailListViewColumns.JobPhaseCostCodeID,   1);
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            base.AddStandardFilters(filter);
            // These WHERE conditions drop headers that have no item row, even though ITEMROWS is
            // LEFT joined.
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.RowType","=0"));
            filter.Add(new ListViewQueryFilterSettings("ITEMROWS.ItemRecordNumber","<>0"));
        }
    }
}
