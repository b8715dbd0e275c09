/*
 * Maps inventory adjustment list-view columns to SQL over the journal header (HDR) and the line
 * item (ITEM). The FROM clause grows with HighestSqlComplexityLevel, adding the first journal row
 * and its account and job. Two quantity columns are built from one format string. They read the
 * InventoryCosts table through one of two date rules, chosen by IsCostImp from RuntimeData.
 * Because BuildSchemaMap embeds those expressions, RuntimeData must hold an
 * InventoryAdjustmentRuntimeDataContainer whenever BuildSchemaMap runs.
 */
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Holds the column names as string constants. ItemRecordNumberFilter alone carries the ITEM
    /// table alias.
    /// </summary>
    public static class InventoryAdjustmentListViewColumns
    {
        public static readonly string ItemRecordNumberFilter = "ITEM.ItemRecordNumber";
        public static readonly string ItemID = "ItemID";
        public static readonly string Period = "Period";
        public static readonly string Date = "TransactionDate";
        public static readonly string Reference = "Reference";
        public static readonly string Description = "Description";        
        public static readonly string AdjustQuantityBy = "AdjustQuantityBy";
        public static readonly string ReasonToAdjust = "ReasonToAdjust";
    }

    public class ListViewInventoryAdjustmentMap : ListViewBaseMapper
    {
        public ListViewInventoryAdjustmentMap() 
        {
            ViewName = "InventoryAdjustments";            
        }

        #region Sql 

        /// <summary>
        /// The left join keeps headers that have no matching item; the item is matched on
        /// HDR.CustVendId.
        /// </summary>
        private const string FROM_DEFAULT = @"
                JrnlHdr HDR

                LEFT JOIN LineItem ITEM
                ON ITEM.ItemRecordNumber = HDR.CustVendId
            ";

        /// <summary>
        /// Joins only the first row of each entry (RowNumber = 1), then that row's account and job.
        /// It is appended after FROM_DEFAULT because it refers to HDR.
        /// </summary>
        private const string FROM_LEVEL1 = @"
				LEFT JOIN JrnlRow ROWF
				ON ROWF.PostOrder = HDR.PostOrder AND ROWF.RowNumber = 1

                LEFT JOIN Chart ACCNT ON ROWF.GLAcntNumber = ACCNT.GLAcntNumber

                LEFT JOIN Jobs JOB ON ROWF.JobRecordNumber = JOB.JobRecordNumber
            ";
        
        /// <summary>
        /// Concatenates the join blocks whose level the current query reaches. Only levels at or
        /// above Low add FROM_LEVEL1, which is the only place ROWF, ACCNT and JOB are defined.
        /// </summary>
        public override string FromField
        {
            get
            {
                System.Text.StringBuilder fromBuilder = new System.Text.StringBuilder();
                
                if (HighestSqlComplexityLevel >= SqlComplexityLevel.None)
                    fromBuilder.Append(FROM_DEFAULT);

                if (HighestSqlComplexityLevel >= SqlComplexityLevel.Low)
                    fromBuilder.Append(FROM_LEVEL1);

                return fromBuilder.ToString();
            }
        }


        /// <summary>
        /// Correlated to IC1 in the format below, this finds the latest record-type-50 date on or
        /// before the transaction date.
        /// </summary>
        private const string REGULAR_TYPE = "50";
        private const string QTYHD_DATE_REGULAR = @"
                SELECT Max(TransDate) as QtyOnHandDate
                FROM InventoryCosts IC2
                WHERE RecordType = 50
                    AND TransDate <= HDR.TransactionDate
                    AND IC2.ItemRecNumber = IC1.ItemRecNumber
            ";

        private const string COSTING_IMP_TYPE = "3";
        /// <summary>
        /// Uses the opposite direction: it finds the earliest record-type-3 date on or after the
        /// transaction date.
        /// </summary>
        private const string QTYHD_DATE_COSTING_IMP = @"
                SELECT Min(TransDate) as QtyOnHandDate
                FROM InventoryCosts IC2
                WHERE RecordType = 3 
                    AND TransDate >= HDR.TransactionDate
                    AND IC2.ItemRecNumber = IC1.ItemRecNumber
            ";        

        public bool IsCostImprovement
        {
            // If RuntimeData is null, reading IsCostImp throws NullReferenceException; if it holds
            // another type, the cast throws InvalidCastException.
            get { return ((InventoryAdjustmentRuntimeDataContainer)RuntimeData).IsCostImp; }
        }

        /// <summary>
        /// The placeholders are {0} the record type, {1} the date subquery, {2} "+" or "-" and {3}
        /// the posted flag. The result is the stored quantity on the chosen date (0 if none), with
        /// the first row's stocking quantity applied only when TrxIsPosted equals {3}. TOP 1 picks
        /// one record when several share that date.
        /// </summary>
        private const string NEWQTY_ONHAND_FORMAT = @"
                IFNULL((SELECT TOP 1 Quantity 
                        FROM InventoryCosts IC1
                        WHERE RecordType = {0} 
                            AND IC1.ItemRecNumber = ITEM.ItemRecordNumber
                            AND TransDate = ( {1} ) ),0)
                {2}
                IF(HDR.TrxIsPosted={3}, IFNULL(ROWF.StockingQuantity,0),0)
                ";

        /// <summary>
        /// Adds the adjustment for unposted entries. For example, with a stored 10 and an
        /// adjustment of 3, an unposted entry gives 13 and a posted one gives 10.
        /// </summary>
        protected string NewQtyExpression
        {
            get
            {
                string recordType;
                string qtyHdDate;
                if (this.IsCostImprovement)
                {
                    recordType = COSTING_IMP_TYPE;
                    qtyHdDate = QTYHD_DATE_COSTING_IMP;
                }
                else
                {
                    recordType = REGULAR_TYPE;
                    qtyHdDate = QTYHD_DATE_REGULAR;
                }

                return string.Format(NEWQTY_ONHAND_FORMAT,
                                recordType,
                                qtyHdDate,
                                "+", //isAdd
                                "0"); // IsPosted  
            }
        }

        /// <summary>
        /// Subtracts the adjustment for posted entries. For example, with a stored 13 and an
        /// adjustment of 3, a posted entry gives 10 and an unposted one gives 13.
        /// </summary>
        protected string QtyOnHandExpression
        {
            get
            {
                string recordType;
                string qtyHdDate;
                if( this.IsCostImprovement)
                {
                    recordType = COSTING_IMP_TYPE;
                    qtyHdDate = QTYHD_DATE_COSTING_IMP;
                }
                else
                {
                    recordType = REGULAR_TYPE;
                    qtyHdDate = QTYHD_DATE_REGULAR;
                }

                return string.Format(NEWQTY_ONHAND_FORMAT, 
                                recordType,
                                qtyHdDate,
                                "-",   //isSubtract 
                                "1" ); // IsPosted  
            }
        }
        #endregion

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
      // The condition becomes the string "=7" on JrnlKey_Journal.
      filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Journal", "=" + 7.ToString()));
    }

        /// <summary>
        /// Mappings without a level use the overload's default. Description comes from the item
        /// rather than from the journal rows.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            AddSchemaMap("ITEM.ItemID", "ItemID");

            AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal");
            AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner");
            AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per");
            AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow");
            AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber");

            AddSchemaMap("ITEM.ItemDescription", "Description", SqlComplexityLevel.None);
            AddSchemaMap("HDR.Reference", "Reference");
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", "Period", SqlComplexityLevel.None);
            AddSchemaMap("HDR.TransactionDate", "TransactionDate");

            AddSchemaMap("JOB.JobID", "JobID", SqlComplexityLevel.Low);
            AddSchemaMap("ACCNT.AccountID", "AccountID", SqlComplexityLevel.Low);
            AddSchemaMap("ROWF.StockingUnitCost", "UnitCost", SqlComplexityLevel.Low);

            // The expression text is fixed here from IsCostImprovement. A later change to
            // RuntimeData does not alter it unless BuildSchemaMap runs again.
            AddSchemaMap(this.QtyOnHandExpression, "QuantityOnHand", SqlComplexityLevel.Full);

            // When an entry has no first row, the left join yields null and the column shows 0.
            AddSchemaMap(@"IFNULL(ROWF.StockingQuantity,0)", "AdjustQuantityBy", SqlComplexityLevel.Low);

            AddSchemaMap(this.NewQtyExpression, "NewQuantity", SqlComplexityLevel.Full);

            AddSchemaMap("ROWF.RowDescription", "ReasonToAdjust", SqlComplexityLevel.Low);

            AddSchemaMap("HDR.PostOrder", "PostOrder");
            AddSchemaMap("HDR.JournalGUID", "GUID");
            AddSchemaMap("HDR.TrxIsPosted", "IsPosted");
        }
    }
}
