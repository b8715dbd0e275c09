/*
 * Defines the column names and SQL mapping for a job-scoped list of inventory adjustments, on top
 * of the inventory adjustment mapper it inherits from. Each header is joined to its line item
 * through CustVendId and to its first journal row only. Row-level columns and the job, phase and
 * cost code filter names therefore all refer to that one row. The chart of accounts join is
 * registered under level 1, the level given to the AccountID column.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public static class InventoryAdjustmentForJobListViewColumns
    {
        /// <summary>
        /// These three are qualified with the ROWF alias of FROM_DEFAULT and serve as filter field
        /// names rather than result aliases.
        /// </summary>
        public static readonly string JobRecordNumber = "ROWF.JobRecordNumber";
        public static readonly string PhaseRecordNumber = "ROWF.PhaseRecordNumber";
        public static readonly string CostCodeRecordNumber = "ROWF.CostRecordNumber";

        //These columns are to aid in validation for the unique constraint and do not show up in the view
        public static readonly string JrnlKey_Journal = "JrnlKey_Journal";
        public static readonly string JrnlKey_Partner = "JrnlKey_Partner";
        public static readonly string JrnlKey_Per = "JrnlKey_Per";
        public static readonly string JrnlKey_Shadow = "JrnlKey_Shadow";
        public static readonly string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";

        //These columns are used to display the form with the data
        public static readonly string PostOrder = "PostOrder";
        public static readonly string GUID = "GUID";
        public static readonly string IsPosted = "IsPosted";

        public static readonly string ItemID = "ItemID";
        public static readonly string Reference = "Reference";
        public static readonly string TransactionDate = "TransactionDate";
        public static readonly string AdjustQuantityBy = "AdjustQuantityBy";
        public static readonly string ReasonToAdjust = "ReasonToAdjust";
        public static readonly string AccountID = "AccountID";
        public static readonly string UnitCost = "UnitCost";
        public static readonly string QuantityOnHand = "QuantityOnHand";
        public static readonly string NewQuantity = "NewQuantity";
        public static readonly string Description = "Description";
        public static readonly string Period = "Period";
        
    }

    public class ListViewInventoryAdjustmentForJobMap : ListViewInventoryAdjustmentMap
    {
        /// <summary>
        /// Only the journal row with RowNumber 1 is joined; because it is a LEFT JOIN, a header
        /// without such a row still appears with NULL row values.
        /// </summary>
        const string FROM_DEFAULT = "JrnlHdr HDR LEFT JOIN LineItem ITEM   ON ITEM.ItemRecordNumber = HDR.CustVendId LEFT JOIN JrnlRow ROWF   ON ROWF.PostOrder = HDR.PostOrder AND ROWF.RowNumber = 1";
        const string FROM_ACCOUNT_LEVEL1 = " LEFT JOIN Chart ACCNT ON ROWF.GLAcntNumber = ACCNT.GLAcntNumber";
        public ListViewInventoryAdjustmentForJobMap()
        {
            ViewName = "InventoryAdjustmentsForJob";
            AddFromFieldMap(-1, FROM_DEFAULT);
            AddFromFieldMap(1, FROM_ACCOUNT_LEVEL1);
        }
        /// <summary>
        /// Returns CalculateFromClause() without calling base.FromField, so no FromField override
        /// in the parent mapper is used for this view.
        /// </summary>
        public override string FromField
        {
            get
            {
                return CalculateFromClause();
            }
        }
        /// <summary>
        /// Key, GUID and posted columns are tagged -1, the level of FROM_DEFAULT. AccountID is
        /// tagged 1 because ACCNT exists only in FROM_ACCOUNT_LEVEL1.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            AddSchemaMap("ITEM.ItemID", InventoryAdjustmentForJobListViewColumns.ItemID, -1);
            AddSchemaMap("HDR.JrnlKey_Journal", InventoryAdjustmentForJobListViewColumns.JrnlKey_Journal, -1);
            AddSchemaMap("HDR.JrnlKey_Partner", InventoryAdjustmentForJobListViewColumns.JrnlKey_Partner, -1);
            AddSchemaMap("HDR.JrnlKey_Per", InventoryAdjustmentForJobListViewColumns.JrnlKey_Per, -1);
            AddSchemaMap("HDR.JrnlKey_Shadow", InventoryAdjustmentForJobListViewColumns.JrnlKey_Shadow, -1);
            AddSchemaMap("HDR.JrnlKey_TrxNumber", InventoryAdjustmentForJobListViewColumns.JrnlKey_TrxNumber, -1);
            AddSchemaMap("HDR.PostOrder", InventoryAdjustmentForJobListViewColumns.PostOrder, -1);
            AddSchemaMap("HDR.JournalGUID", InventoryAdjustmentForJobListViewColumns.GUID, -1);
            AddSchemaMap("HDR.TrxIsPosted", InventoryAdjustmentForJobListViewColumns.IsPosted, -1);

            AddSchemaMap("HDR.Reference", InventoryAdjustmentForJobListViewColumns.Reference, 0);
            AddSchemaMap("HDR.TransactionDate", InventoryAdjustmentForJobListViewColumns.TransactionDate, 0);
            // StockingQuantity is NULL when the header has no row 1, and IFNULL shows 0 in that
            // case.
            AddSchemaMap("IFNULL(ROWF.StockingQuantity,0)", InventoryAdjustmentForJobListViewColumns.AdjustQuantityBy, 0);
            AddSchemaMap("ROWF.RowDescription", InventoryAdjustmentForJobListViewColumns.ReasonToAdjust, 0);
            AddSchemaMap("ACCNT.AccountID", InventoryAdjustmentForJobListViewColumns.AccountID, 1);
            AddSchemaMap("ROWF.StockingUnitCost", InventoryAdjustmentForJobListViewColumns.UnitCost, 0);
            AddSchemaMap(QtyOnHandExpression, InventoryAdjustmentForJobListViewColumns.QuantityOnHand, 2);
            AddSchemaMap(NewQtyExpression, InventoryAdjustmentForJobListViewColumns.NewQuantity, 2);
            AddSchemaMap("ITEM.ItemDescription", InventoryAdjustmentForJobListViewColumns.Description, 0);
            // Same period arithmetic as the credit memo map: below 15 unchanged, 15 to 28 minus
            // 14, 29 to 41 minus 28 plus NumMonthInYr, and 42 upward minus 42. For example, 45
            // gives 3.
            AddSchemaMap(
             @"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ",
            InventoryAdjustmentForJobListViewColumns.Period, 0);
        }
    }
}
