/*
 * Builds the SQL for an inventory item list view: a FROM clause and a map from SQL column
 * expressions to named result columns, each tagged with a complexity level. FromField appends
 * joins in level order. Level 0 is the bare LineItem table, level 1 adds a last-cost join, level 2
 * adds vendor and employee lookups, level 3 adds open-order, receipt and on-hand-date joins, and
 * level 4 adds sales and inventory-value joins. Each mapped expression uses only aliases joined at
 * its own level or below. Both parts read the date range, period number and costing mode from the
 * InventoryRuntimeDataContainer in RuntimeData. The dashboard subclass replaces both parts with a
 * fixed, smaller FROM clause and five columns.
 */
using System;
using System.Text;
using Sage.Zenvato;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    #region "InventoryItemListViewMap"
    /// <summary>
    /// Pairs the level numbers passed to AddSchemaMap in BuildSchemaMap with the join blocks
    /// FromField appends for the same level. A column moved to a lower level would reference an
    /// alias that FromField has not joined yet.
    /// </summary>
    public class InventoryItemListViewMap : ListViewBaseMapper
    {
        public InventoryItemListViewMap() : base()
        {
            ViewName = "InventoryItem";
        }

        /// <summary>
        /// Level 0 base table; every other fragment joins to its ITM alias.
        /// </summary>
        protected const string FROM_DEFAULT = @" LineItem ITM ";

        /// <summary>
        /// Level 1 join that gives each item InvCostLastCost. It keeps only RecordType 10 cost rows
        /// with nonzero quantity whose TransDate and PostOrderNumber equal the windowed maxima, and
        /// divides TransAmount by Quantity, giving NULL when quantity is zero. The join only
        /// matches items of class 1, 9 or 10, so other classes get NULL.
        /// </summary>
        protected const string FROM_FIELD1 = @"            
                LEFT JOIN
	            (
                    SELECT ICOST.ItemRecNumber, IF(ISNULL(ICOST.Quantity,0)=0, NULL, ICOST.TransAmount/ICOST.Quantity) AS InvCostLastCost
                    FROM 
                    (
	                    SELECT ItemRecNumber, TransDate, PostOrderNumber, Quantity, TransAmount         
                              ,MAX(TransDate) OVER (PARTITION BY ItemRecNumber ORDER BY TransDate DESC, PostOrderNumber DESC) AS MaxDate
                              ,MAX(PostOrderNumber) OVER (PARTITION BY ItemRecNumber ORDER BY TransDate DESC, PostOrderNumber DESC) AS MaxPO
	                    FROM InventoryCosts WHERE RecordType = 10 AND Quantity <> 0
                    ) ICOST
                    WHERE TransDate = MaxDate AND PostOrderNumber = MaxPO
	            ) LUCST
	            ON LUCST.ItemRecNumber = ITM.ItemRecordNumber AND
                    ITM.ItemClass IN ( 1, 9, 10)
                
            ";

        /// <summary>
        /// Level 2 outer joins, so items with no vendor or buyer still appear, with NULL VendorID
        /// and EmployeeID.
        /// </summary>
        protected const string FROM_FIELD2 = @"
				LEFT OUTER JOIN Vendors as V on ITM.VendorRecordNumber = V.VendorRecordNumber
				LEFT OUTER JOIN Employee AS E on ITM.EmpRecordNumber = E.EmpRecordNumber";

        /// <summary>
        /// Holds the open-order joins (QTYPSO and QTYPS) that open FROM_FIELD3, and uses only the
        /// {1} end-date placeholder.
        /// </summary>
        protected const string FROM_FIELD3A =
            @"
			    
			    LEFT JOIN (
			    	SELECT
			    		JROW.ItemRecordNumber,
			    		SUM(IF (JROW.Journal = 10, JROW.StockingQuantity - JROW.StockingQtyReceived, 0)) as QtyOnPOs,
			    		SUM(IF (JROW.Journal = 11, JROW.StockingQuantity - JROW.StockingQtyReceived, 0)) as QtyOnSOs    		
			    	FROM
			    		JrnlHdr HDR WITH(INDEX(ByJrnlDatePostOrder))
                        INNER JOIN JrnlRow JROW ON HDR.JrnlKey_Journal IN (10, 11)
                        and HDR.TransactionDate <= '{1}' AND HDR.PostOrder = JROW.PostOrder AND HDR.TrxIsPosted=1 
                        AND (HDR.JournalEx != 20 OR HDR.ProposalAccepted = 1) AND HDR.POSOIsClosed = 0 
                        AND JROW.Journal IN (10, 11) AND JROW.RowDate <= '{1}' 
			    	GROUP BY
			    		JROW.ItemRecordNumber
			    
			    ) QTYPSO
				ON ITM.ItemRecordNumber = QTYPSO.ItemRecordNumber
				
			    LEFT JOIN (
			    	SELECT
			    		JROW.ItemRecordNumber,
			    		SUM(IF (JROW.Journal = 4, JROW.StockingQuantity, 0)) as QtyOnPs,
			    		SUM(IF (JROW.Journal = 3, JROW.StockingQuantity, 0)) as QtyOnSs 
			    	FROM
                        JrnlHdr HDR WITH(INDEX(ByJrnlDatePostOrder))
                        INNER JOIN JrnlRow JROW ON HDR.JrnlKey_Journal IN (3, 4)							 
                        and HDR.TransactionDate > '{1}' AND HDR.PostOrder = JROW.PostOrder AND HDR.TrxIsPosted = 1
                        AND (HDR.JournalEx IN (8, 10, 11)) AND HDR.POSOIsClosed = 0 
                        AND JROW.Journal IN (3, 4) AND JROW.RowType = 0 AND JROW.LinkToAnotherTrx != 0 AND JROW.RowDate > '{1}'
 
                        INNER JOIN JrnlHdr ODRHDR ON JROW.LinkToAnotherTrx = ODRHDR.PostOrder AND ODRHDR.TrxIsPosted = 1 AND ODRHDR.TransactionDate <= '{1}'   
			    	GROUP BY
			    		JROW.ItemRecordNumber
			    
			    ) QTYPS
				ON ITM.ItemRecordNumber = QTYPS.ItemRecordNumber	
			";

        /// <summary>
        /// Holds the receipt-total join (CST) and the {2} slot for the on-hand-date join that close
        /// FROM_FIELD3. {0} is the start date and {1} the end date.
        /// </summary>
        protected const string FROM_FIELD3B = @"	
				LEFT JOIN (
					SELECT 
						ItemRecNumber,
						SUM(Quantity) as TotalReceived,
						SUM(TransAmount) as TotalCost
					FROM
						InventoryCosts
					WHERE JournalType in ( 2, 4) 
						  AND TransDate >= '{0}' AND TransDate <= '{1}'
					GROUP BY
						ItemRecNumber
				) CST
				ON CST.ItemRecNumber = ITM.ItemRecordNumber
			    
                {2}	
				
			";

        /// <summary>
        /// Level 3 joins, formatted with {0} as the start date, {1} as the end date and {2} as an
        /// already formatted QTYHD join. QTYPSO sums ordered minus received quantity on posted,
        /// unclosed journal 10 and 11 orders dated on or before the end date. QTYPS adds back
        /// journal 3 and 4 rows dated after the end date that link to an order posted on or before
        /// it. CST totals quantity and cost of journal type 2 and 4 rows inside the range.
        /// </summary>
        protected const string FROM_FIELD3 =
            @"
			    
			    LEFT JOIN (
			    	SELECT
			    		JROW.ItemRecordNumber,
			    		SUM(IF (JROW.Journal = 10, JROW.StockingQuantity - JROW.StockingQtyReceived, 0)) as QtyOnPOs,
			    		SUM(IF (JROW.Journal = 11, JROW.StockingQuantity - JROW.StockingQtyReceived, 0)) as QtyOnSOs    		
			    	FROM
			    		JrnlHdr HDR WITH(INDEX(ByJrnlDatePostOrder))
                        INNER JOIN JrnlRow JROW ON HDR.JrnlKey_Journal IN (10, 11)
                        and HDR.TransactionDate <= '{1}' AND HDR.PostOrder = JROW.PostOrder AND HDR.TrxIsPosted=1 
                        AND (HDR.JournalEx != 20 OR HDR.ProposalAccepted = 1) AND HDR.POSOIsClosed = 0 
                        AND JROW.Journal IN (10, 11) AND JROW.RowDate <= '{1}' 
			    	GROUP BY
			    		JROW.ItemRecordNumber
			    
			    ) QTYPSO
				ON ITM.ItemRecordNumber = QTYPSO.ItemRecordNumber
				
			    LEFT JOIN (
			    	SELECT
			    		JROW.ItemRecordNumber,
			    		SUM(IF (JROW.Journal = 4, JROW.StockingQuantity, 0)) as QtyOnPs,
			    		SUM(IF (JROW.Journal = 3, JROW.StockingQuantity, 0)) as QtyOnSs 
			    	FROM
                        JrnlHdr HDR WITH(INDEX(ByJrnlDatePostOrder))
                        INNER JOIN JrnlRow JROW ON HDR.JrnlKey_Journal IN (3, 4)							 
                        and HDR.TransactionDate > '{1}' AND HDR.PostOrder = JROW.PostOrder AND HDR.TrxIsPosted = 1
                        AND (HDR.JournalEx IN (8, 10, 11)) AND HDR.POSOIsClosed = 0 
                        AND JROW.Journal IN (3, 4) AND JROW.RowType = 0 AND JROW.LinkToAnotherTrx != 0 AND JROW.RowDate > '{1}'
 
                        INNER JOIN JrnlHdr ODRHDR ON JROW.LinkToAnotherTrx = ODRHDR.PostOrder AND ODRHDR.TrxIsPosted = 1 AND ODRHDR.TransactionDate <= '{1}'   
			    	GROUP BY
			    		JROW.ItemRecordNumber
			    
			    ) QTYPS
				ON ITM.ItemRecordNumber = QTYPS.ItemRecordNumber	
				
				LEFT JOIN (
					SELECT 
						ItemRecNumber,
						SUM(Quantity) as TotalReceived,
						SUM(TransAmount) as TotalCost
					FROM
						InventoryCosts
					WHERE JournalType in ( 2, 4) 
						  AND TransDate >= '{0}' AND TransDate <= '{1}'
					GROUP BY
						ItemRecNumber
				) CST
				ON CST.ItemRecNumber = ITM.ItemRecordNumber
			    
                {2}	
				
			";

        /// <summary>
        /// On-hand date join used when costing imp is off: the latest RecordType 50 date on or
        /// before {0}, which FromField fills with the end date.
        /// </summary>
        protected const string FROM_QTYHD_REGULAR = @"
                LEFT JOIN (
					SELECT ItemRecNumber, Max(TransDate) as QtyOnHandDate
					FROM InventoryCosts 
					WHERE RecordType = 50 AND TransDate <= '{0}'
					GROUP BY ItemRecNumber
				) QTYHD
				ON QTYHD.ItemRecNumber = ITM.ItemRecordNumber
            ";

        /// <summary>
        /// On-hand date join used when costing imp is on: the earliest MajorType 3 date on or after
        /// {0}, which FromField fills with the end date.
        /// </summary>
        protected const string FROM_QTYHD_COSTING_IMP = @"
                LEFT JOIN (
					SELECT ItemRecNumber, Min(TransDate) as QtyOnHandDate
					FROM InventoryCosts 
					WHERE MajorType = 3 AND TransDate >= '{0}'
					GROUP BY ItemRecNumber
				) QTYHD
				ON QTYHD.ItemRecNumber = ITM.ItemRecordNumber
            ";

        /// <summary>
        /// Level 4 joins over the same {0}..{1} range. INVSALES sums sales quantity and the negated
        /// cost of journal type 1 and 3 rows, where RecordType 30 rows first have OptAmount taken
        /// off. FIRST sums RecordType 50 amounts on the latest such date at or before the start
        /// date. LAST does the same at or before the end date and also sums the quantity.
        /// </summary>
        protected const string FROM_FIELD4 = @"
                LEFT JOIN (
		            SELECT
			            ItemRecNumber, Sum(Quantity) AS SalesQty,
			            -SUM(TransAmount - IF(Recordtype = 30, OptAmount, 0)) as COGSAmt
		            FROM InventoryCosts
		            WHERE
			            JournalType in (1,3) 
			            AND TransDate BETWEEN '{0}' AND '{1}'
		            GROUP BY
			            ItemRecNumber	
	            ) INVSALES
	            ON ITM.ItemRecordNumber = INVSALES.ItemRecNumber	

	            LEFT JOIN (
		            SELECT
			            FIRST2.ItemRecNumber, 
			            SUM(IF(FIRST2.RecordType =50, FIRST2.TransAmount,0)) as FirstAmount
		            FROM (
                	
			            SELECT ItemRecNumber, Max(TransDate) AS FirstDate
			            FROM InventoryCosts
			            WHERE RecordType = 50
				            AND TransDate <= '{0}'
			            GROUP BY ItemRecNumber
		            ) FIRST1
		            INNER JOIN InventoryCosts FIRST2
		            ON FIRST1.ItemRecNumber = FIRST2.ItemRecNumber
		            AND FIRST1.FirstDate = FIRST2.TransDate
		            GROUP BY
			            FIRST2.ItemRecNumber
	            ) FIRST
	            ON ITM.ItemRecordNumber = FIRST.ItemRecNumber
                
	            LEFT JOIN (
		            SELECT
			            LAST2.ItemRecNumber, 
			            SUM(IF(LAST2.RecordType =50, LAST2.TransAmount,0)) as LastAmount,
			            SUM(IF(LAST2.RecordType =50, LAST2.Quantity,0)) as LastQuantity
		            FROM (
                	
			            SELECT ItemRecNumber, Max(TransDate) AS LastDate
			            FROM InventoryCosts
			            WHERE RecordType = 50
				            AND TransDate <= '{1}'
			            GROUP BY ItemRecNumber
		            ) LAST1
		            INNER JOIN InventoryCosts LAST2
		            ON LAST1.ItemRecNumber = LAST2.ItemRecNumber
		            AND LAST1.LasTDate = LAST2.TransDate
		            GROUP BY
			            LAST2.ItemRecNumber
	            ) LAST
	            ON ITM.ItemRecordNumber = LAST.ItemRecNumber	
            ";

        /// <summary>
        /// Level 1 column. Classes 0, 4 and 5 (non-stock, service, labor) take LaborCost. Classes
        /// 1, 9 and 10 take the computed last cost, falling back to LaborCost. Every other class
        /// gives NULL.
        /// </summary>
        protected const string LASTUNITCOST_EXPRESSION = @"
                    CASE 
                        WHEN ITM.ItemClass IN (0,4,5) THEN ITM.LaborCost
                        WHEN ITM.ItemClass IN (1,9,10) THEN ISNULL(InvCostLastCost,ITM.LaborCost)
                        ELSE NULL
                    END
                ";

        /// <summary>
        /// An instance field rather than a const, because SQL.Round is a method call. It returns 0
        /// when opening plus closing value is zero; otherwise it returns COGS divided by their
        /// average, rounded to 2 places. With COGSAmt 500, FirstAmount 200 and LastAmount 300, it
        /// gives 500 * 2.0 / 500 = 2.00.
        /// </summary>
        protected string TURNOVER_EXPRESSION =
            @"IF ( IFNULL(FirstAmount,0) + IFNULL(LastAmount,0) = 0, 0," +
            SQL.Round("( IFNULL(COGSAmt,0) * 2.0/(IFNULL(FirstAmount,0) + IFNULL(LastAmount,0)))", 2) +
            ")";



        /// <summary>
        /// Appends each block whose level is at or below HighestSqlComplexityLevel, in ascending
        /// order, so later blocks can rely on aliases from earlier ones. The direct cast throws if
        /// RuntimeData is not an InventoryRuntimeDataContainer.
        /// </summary>
        public override string FromField
        {
            get
            {
                InventoryRuntimeDataContainer data = (InventoryRuntimeDataContainer)RuntimeData;

                string from_fromDate = string.Empty;
                string from_toDate = string.Empty;

                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                if (HighestSqlComplexityLevel >= 0)  // FROM_DEFAULT must always be used
                {
                    sb.Append(FROM_DEFAULT);
                }

                if (HighestSqlComplexityLevel >= 1)
                {
                    sb.Append(FROM_FIELD1);
                }                

                if (HighestSqlComplexityLevel >= 2)
                {
                    sb.Append(FROM_FIELD2);                    
                }

                if (HighestSqlComplexityLevel >= 3)
                {
                    // The SQL dates are only set here. The level 4 block reuses them, which works
                    // because any level of 4 or more also passes this check.
                    from_fromDate = Convert2SQLDate(data.FromDate);
                    from_toDate = Convert2SQLDate(data.ToDate);

                    string fromQty;
                    // The on-hand join is chosen by the same flag that GetDailyRecordType reads,
                    // so QtyOnHandExpression filters the rows on the date this join picked.
                    if (data.IsCostImpEnabled)
                        fromQty = FROM_QTYHD_COSTING_IMP;
                    else
                        fromQty = FROM_QTYHD_REGULAR;

                    // The QTYHD fragment is formatted first with the end date, then inserted whole
                    // as argument {2}.
                    sb.AppendFormat(FROM_FIELD3, from_fromDate, from_toDate, string.Format(fromQty, from_toDate));
                }

                if (HighestSqlComplexityLevel >= 4)
                {
                    // Depends on from_fromDate and from_toDate filled in by the level 3 block
                    // above.
                    sb.AppendFormat(FROM_FIELD4, from_fromDate, from_toDate);
                }

                return sb.ToString();                
            }

        }

        /// <summary>
        /// Adds the ItemIsInactive = 0 filter only when the ShowActiveRecordsOnly setting is true.
        /// The setting comes from RuntimeData when it implements IActiveRecordsSelection, and
        /// otherwise from the saved inventory preference, which defaults to false.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            bool doShowInActive = false;

            IActiveRecordsSelection activeRecordRuntime = RuntimeData as IActiveRecordsSelection;
            if (activeRecordRuntime != null)
            {
                doShowInActive = activeRecordRuntime.ShowActiveRecordsOnly;
            }
            else
            {
                PreferenceGroup group = PreferenceGroup.Inventory;
                Preference p = Preference.InventoryShowActiveRecordsOnly;
                doShowInActive = MachineUserPreferences.GetValue(group, p, false);
            }

            if (doShowInActive)
            {
                ListViewQueryFilterSettings filterSettings = new ListViewQueryFilterSettings();
                filterSettings.FieldName = "ItemIsInactive";
                filterSettings.Condition = " = 0";
                filter.Add(filterSettings);
            }
        }

        /// <summary>
        /// Returns the row filter that matches the QTYHD join chosen in FromField: MajorType 3 rows
        /// when costing imp is on, RecordType 50 rows otherwise. The two must change together.
        /// </summary>
        private string GetDailyRecordType(bool isCostImpEnabled)
        {
            string quantityRecord;
            if (isCostImpEnabled)
                quantityRecord = "MajorType = 3";
            else
                quantityRecord = "RecordType = 50";

            return quantityRecord;
        }

        /// <summary>
        /// Counts both ends of the range and truncates the fractional days. Ends 30 whole days
        /// apart give 31, and the same day gives 1.
        /// </summary>
        protected int GetDaysInRange(DateTime fromDate, DateTime toDate)
        {
            return ((int)toDate.Subtract(fromDate).TotalDays + 1);
        }

        /// <summary>
        /// Builds a correlated subquery that reads the Quantity of a matching cost row on the QTYHD
        /// date. It gives 0 when the item has no such row. It refers to the QTYHD alias, so it is
        /// only valid in a FROM clause that contains one of the QTYHD joins, which means level 3
        /// here or the dashboard clause.
        /// </summary>
        protected string QtyOnHandExpression(InventoryRuntimeDataContainer data)
        {

            string quantityRecord = GetDailyRecordType(data.IsCostImpEnabled);

            const string expression = @"
				IFNULL((
				SELECT TOP 1 Quantity FROM InventoryCosts ICST
				WHERE " + "{0}" + @"
				AND ICST.ItemRecNumber = QTYHD.ItemRecNumber 
				AND ICST.TransDate = QTYHD.QtyOnHandDate),0)";

            return string.Format(expression, quantityRecord);
        }

        /// <summary>
        /// Returns 0 when COGS is zero; otherwise it returns closing value divided by COGS times
        /// the day count, rounded to whole days. With LastAmount 1000, COGSAmt 3100 and a 31-day
        /// range, it gives 1000 / 3100 * 31 = 10.
        /// </summary>
        protected string DaysHeldExpression(InventoryRuntimeDataContainer data)
        {
            int numDays = GetDaysInRange(data.FromDate, data.ToDate);
            string exp = "IF(IFNULL(COGSAmt,0)=0, 0, " + SQL.Round("IFNULL(LastAmount,0) / IFNULL(COGSAmt,0) * {0}", 0) + ")";
            return string.Format(exp, numDays);
        }

        /// <summary>
        /// The period suffix is PeriodNo + 1, so PeriodNo 0 selects the SalesAmt1 and SalesQty1
        /// columns. The third AddSchemaMap argument is the level that FromField must reach before
        /// the expression's aliases exist.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            InventoryRuntimeDataContainer data = (InventoryRuntimeDataContainer)RuntimeData;
            string periods = (data.PeriodNo + 1).ToString();
            // Each half is wrapped in IFNULL because an item may match only one of QTYPS and
            // QTYPSO, or neither.
            string QtyOnSOPs = "IFNULL(QTYPS.QtyOnSs, 0) + IFNULL(QTYPSO.QtyOnSOs, 0)";
            string QtyOnPOs = "IFNULL(QTYPSO.QtyOnPOs, 0) + IFNULL(QTYPS.QtyOnPs,0)";
            string UnitsReceived = "IFNULL(TotalReceived, 0)";
            string Costs = "IFNULL(TotalCost, 0)";
            // IFNULL wraps the whole difference, so a missing TotalCost gives 0 rather than the
            // sales amount alone.
            string UnitRevenue = "IFNULL(SalesAmt" + periods + " - TotalCost, 0)";

            AddDefaultItemFieldsToSchemaMap(periods);

            AddSchemaMap(LASTUNITCOST_EXPRESSION, "LastUnitCost", 1);
            AddSchemaMap("V.VendorID", "PreferredVendorID", 2);
            AddSchemaMap("E.EmployeeID", "BuyerID", 2);
            AddSchemaMap(QtyOnHandExpression(data), "QtyOnHand", 3);
            AddSchemaMap(QtyOnSOPs, "QtyOnSOPs", 3);
            AddSchemaMap(QtyOnPOs, "QtyOnPOs", 3);
            AddSchemaMap(UnitsReceived, "UnitsReceived", 3);
            AddSchemaMap(Costs, "Costs", 3);
            AddSchemaMap(UnitRevenue, "UnitRevenue", 3);
            AddSchemaMap(DaysHeldExpression(data), "DaysHeld", 4);
            AddSchemaMap(TURNOVER_EXPRESSION, "Turnover", 4);
        }

        protected void AddDefaultItemFieldsToSchemaMap(string fieldSuffix)
        {
            // Item class numbers not listed here map to NULL.
            const string CLASSIFIED_COL = @"CASE ITM.ItemClass
                               WHEN 0 THEN 'Non-stock item'
                               WHEN 1 THEN 'Stock item'
                               WHEN 2 THEN 'Description only'
                               WHEN 3 THEN 'Assembly'
                               WHEN 4 THEN 'Service'
                               WHEN 5 THEN 'Labor'
                               WHEN 6 THEN 'Activity item'
                               WHEN 7 THEN 'Charge item'
                               WHEN 8 THEN 'Master Stock item'
                               WHEN 9 THEN 'Substock item'
                               WHEN 10 THEN 'Serialized Stock item'
                               WHEN 11 THEN 'Serialized Assembly'
                           END";

            // Cost method numbers not listed here map to NULL.
            const string COSTMETHOD_COL = @"CASE ITM.CostMethod
                               WHEN 0 THEN 'Average'
                               WHEN 1 THEN 'FIFO'
                               WHEN 2 THEN 'LIFO'
                               WHEN 3 THEN 'Specific Unit'
                           END
                          ";

            string unitsSold = "SalesQty" + fieldSuffix;
            string sales = "SalesAmt" + fieldSuffix;


            // GUID is mapped at level -1, below the level 0 base table.
            AddSchemaMap("ITM.GUID", "GUID", -1);
            AddSchemaMap("ITM.ItemID", "ItemID", 0);
            AddSchemaMap("ITM.ItemDescription", "ItemDescription", 0);
            AddSchemaMap(CLASSIFIED_COL, "ItemClass", 0);
            AddSchemaMap("cast(ITM.ItemIsInactive as bit)", "ItemIsInactive", 0);
            // Texts longer than 30 characters are cut and marked with '...', and shorter ones pass
            // through unchanged.
            AddSchemaMap("IF (LENGTH (ITM.SalesDescription) > 30, SUBSTRING (ITM.SalesDescription,0,30)  + '...', ITM.SalesDescription)",
                "SalesDescription", 0); 
            AddSchemaMap("IF (LENGTH (ITM.PurchaseDescription) > 30, SUBSTRING (ITM.PurchaseDescription,0,30)  + '...', ITM.PurchaseDescription)",
                "PurchaseDescription", 0);
            AddSchemaMap("IF (LENGTH (ITM.Note) > 30, SUBSTRING (ITM.Note,0,30)  + '...', ITM.Note)",
                "ItemNote", 0);                                    
            // The H columns carry the full, uncut text next to the shortened display columns.
            AddSchemaMap("ITM.SalesDescription", "SalesDescriptionH", 0);
            AddSchemaMap("ITM.PurchaseDescription", "PurchaseDescriptionH", 0);
            AddSchemaMap("ITM.Note", "ItemNoteH", 0);
            AddSchemaMap("ITM.PriceLevel1Amount", "PriceLevel1Amount", 0);
            AddSchemaMap("ITM.PriceLevel2Amount", "PriceLevel2Amount", 0);
            AddSchemaMap("ITM.PriceLevel3Amount", "PriceLevel3Amount", 0);
            AddSchemaMap("ITM.PriceLevel4Amount", "PriceLevel4Amount", 0);
            AddSchemaMap("ITM.PriceLevel5Amount", "PriceLevel5Amount", 0);
            AddSchemaMap("ITM.PriceLevel6Amount", "PriceLevel6Amount", 0);
            AddSchemaMap("ITM.PriceLevel7Amount", "PriceLevel7Amount", 0);
            AddSchemaMap("ITM.PriceLevel8Amount", "PriceLevel8Amount", 0);
            AddSchemaMap("ITM.PriceLevel9Amount", "PriceLevel9Amount", 0);
            AddSchemaMap("ITM.PriceLevel10Amount", "PriceLevel10Amount", 0);
            AddSchemaMap(COSTMETHOD_COL, "CostMethod", 0);
            AddSchemaMap("ITM.HasCommission", "SubjectToCommission", 0);
            AddSchemaMap("ITM.UPC_SKU", "UpcSku", 0);
            AddSchemaMap("ITM.PartNumber", "PartNumber", 0);
            AddSchemaMap("ITM.Category", "ItemType", 0);
            AddSchemaMap("ITM.CustomField1", "CustomField1", 0);
            AddSchemaMap("ITM.CustomField2", "CustomField2", 0);
            AddSchemaMap("ITM.CustomField3", "CustomField3", 0);
            AddSchemaMap("ITM.CustomField4", "CustomField4", 0);
            AddSchemaMap("ITM.CustomField5", "CustomField5", 0);
            AddSchemaMap("ITM.Location", "Location", 0);
            AddSchemaMap("ITM.StockingUM", "StockingUM", 0);
            AddSchemaMap("ITM.Weight", "Weight", 0);
            AddSchemaMap("ITM.ReorderPoint", "MinimumStock", 0);
            AddSchemaMap("ITM.OrderQty", "ReOrderQty", 0);
            // Sales columns are picked by the period suffix passed in, not by a join, so they stay
            // at level 0.
            AddSchemaMap(unitsSold, "UnitsSold", 0);
            AddSchemaMap(sales, "Sales", 0);
        }
    }
    #endregion
    #region DashBoardInventoryItemListViewMap
    /// <summary>
    /// Ignores the complexity levels. FromField always returns one fixed clause, and every column
    /// is mapped at level -1.
    /// </summary>
    public class DashBoardInventoryItemListViewMap : InventoryItemListViewMap
    {
        public DashBoardInventoryItemListViewMap() : base() { }

        public override string FromField
        {
            get
            {
                InventoryRuntimeDataContainer data;
                string from_fromDate = string.Empty;
                string from_toDate = string.Empty;
                data = (InventoryRuntimeDataContainer)RuntimeData;
                from_fromDate = Convert2SQLDate(data.FromDate);
                from_toDate = Convert2SQLDate(data.ToDate);
                string fromQty;
                if (data.IsCostImpEnabled)
                    fromQty = FROM_QTYHD_COSTING_IMP;
                else
                    fromQty = FROM_QTYHD_REGULAR;
                // Always joins the CST receipt totals and the QTYHD on-hand date, so
                // QtyOnHandExpression's reference to QTYHD resolves. The QTYHD join is filled with
                // the end date, as in the base class.
                string FROM_DASH_HEADER_COL_SQL = string.Format(@" LineItem ITM 	
				LEFT JOIN (
					SELECT 
						ItemRecNumber,
						SUM(Quantity) as TotalReceived,
						SUM(TransAmount) as TotalCost
					FROM
						InventoryCosts
					WHERE JournalType in ( 2, 4) 
						  AND TransDate >= '{0}' AND TransDate <= '{1}'
					GROUP BY
						ItemRecNumber
				) CST
				ON CST.ItemRecNumber = ITM.ItemRecordNumber
			    
                {2}	
				
			", from_fromDate, from_toDate, string.Format(fromQty, from_toDate));

                return FROM_DASH_HEADER_COL_SQL;
            }
        }

        /// <summary>
        /// Maps only the five columns the dashboard shows. It uses the same period suffix and
        /// on-hand expression as the base view.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            InventoryRuntimeDataContainer data = (InventoryRuntimeDataContainer)RuntimeData;
            string periods = (data.PeriodNo + 1).ToString();
            string unitsSold = "SalesQty" + periods;
            AddSchemaMap("ITM.ItemID", "ItemID", -1);
            AddSchemaMap("ITM.ItemDescription", "ItemDescription", -1);
            AddSchemaMap(QtyOnHandExpression(data), "QtyOnHand", -1);
            AddSchemaMap(unitsSold, "UnitsSold", -1);
            AddSchemaMap("ITM.GUID", "GUID", -1);
        }
    }
    #endregion
}
