/*
 * Defines the SQL pieces for a list view of item lines on vendor journal entries: purchases,
 * vendor credits and payments, as the TransactionType mapping labels them. The constructor
 * registers four FROM fragments under indices 0 to 3. BuildSchemaMap maps each SQL expression to a
 * column alias and tags most columns with the hot bit of the fragment they read, which ties the
 * address, tracking and last-cost joins to the columns that use them. AddStandardFilters adds the
 * header conditions for every query. BuildSchemaMap also reads RuntimeData as the reference date
 * for the Past Due status.
 */
using System;

using Sage.Zenvato.Common;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Used to retrieve a list of list view items that represent information about item purchsases
    /// </summary>
    public class ListViewItemPurchasesByVendorMap : ListViewBaseMapper
    {
        #region Constants

        /// <summary>
        /// Additional tables used for main select clause
        /// </summary>
        private const string FROM_REMITTO_ADDR = @"                
                LEFT JOIN ADDRESS REMITTO
                On 
                    HDR.CustVendId = REMITTO.VendorRecordNumber 
                    AND REMITTO.AddressTypeNumber = 0         
                    AND HDR.JournalEx IN (11 /* Purchsae */, 12 /* Vendor Credit Memo */)  
            ";

        /// <summary>
        /// Both joins are LEFT joins, so an entry with no status note still appears with null
        /// tracking columns. An entry with several StatusNote rows yields one result row per note.
        /// </summary>
        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN 
            ON HDR.PostOrder = SN.PostOrder

            LEFT JOIN StatusCode SC 
            ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// Used for LastUnitCost column in the SQL query;
		/// Fetch LastUnitCost only for stock item, substock, serialized item
        /// </summary>
        /// <remarks>
        /// This join returns item ids and their last unit cost converted from InvenotryCost table
        /// </remarks>
        protected const string FROM_LASTUNITCOST = @"            
            LEFT JOIN
            (
                SELECT MTD.ItemRecNumber, 
                    IF(ISNULL(ICOST.Quantity,0)=0, NULL, ICOST.TransAmount/ICOST.Quantity) AS InvCostLastCost
                FROM (
                    SELECT ItemRecNumber, MAX(TransDate) AS TransDate
                    FROM InventoryCosts
                    WHERE RecordType = 10 AND Quantity <> 0
                    GROUP BY ItemRecNumber
                ) MTD INNER JOIN (
                    SELECT ItemRecNumber, TransDate, MAX(PostOrderNumber) AS PostOrderNumber
                    FROM InventoryCosts
                    WHERE RecordType = 10 AND Quantity <> 0
                    GROUP BY ItemRecNumber, TransDate
                ) MPO ON MTD.ItemRecNumber = MPO.ItemRecNumber AND MTD.TransDate = MPO.TransDate
                INNER JOIN InventoryCosts ICOST ON ICOST.RecordType = 10 AND ICOST.ItemRecNumber = MTD.ItemRecNumber AND ICOST.TransDate = MTD.TransDate AND ICOST.PostOrderNumber = MPO.PostOrderNumber
            ) LUCST
            ON LUCST.ItemRecNumber = ITM.ItemRecordNumber AND
                ITM.ItemClass IN ( 1, 9, 10)                
            ";

        /// <summary>
        /// Hot bit of the columns that need the last unit cost join
        /// </summary>
        private const int HOTBIT_LAST_UNIT_COST = 3;
        // Hot bits of the other fragments the constructor registers: 0 the base FROM, 1 the
        // remit-to address join, 2 the tracking joins.
        private const int HOTBIT_COLUMN_SHORT_DESCRIPTION = 0;
        private const int HOTBIT_ADDRESS_LINE = 1;
        private const int HOTBIT_TRACKING_STATUS = 2;

        /// <summary>
        /// The base FROM. JrnlRow rows are kept only when RowType is 0, RowNumber is nonzero and
        /// Quantity is nonzero. The INNER JOIN to LineItem then drops any header whose line has no
        /// matching item, because an unmatched JROW leaves ItemRecordNumber null. The WITH INDEX
        /// hint makes the header scan use ByJrnlDatePostOrder.
        /// </summary>
        private string FROM_DEFAULT = @"
                JrnlHdr HDR WITH (INDEX(ByJrnlDatePostOrder))
                LEFT JOIN JrnlRow JROW
                ON 
                    HDR.PostOrder = JROW.PostOrder
                    AND JROW.RowType = 0 
                    AND JROW.RowNumber <> 0
                    AND JROW.Quantity <> 0
                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId

                INNER JOIN LineItem ITM
                ON ITM.ItemRecordNumber = JROW.ItemRecordNumber                                        
            ";
        #endregion

        #region Constructors

        /// <summary>
        /// The indices passed to AddFromFieldMap match the HOTBIT constants, with 3 for
        /// FROM_LASTUNITCOST matching HOTBIT_LAST_UNIT_COST, so the two must change together.
        /// </summary>
        public ListViewItemPurchasesByVendorMap() : base()
        {
            ViewName = "ItemPurchasesByVendor";
            AddFromFieldMap(0, FROM_DEFAULT,false);
            AddFromFieldMap(1, FROM_REMITTO_ADDR, false);
            AddFromFieldMap(2, FROM_TRACKING, false);
			AddFromFieldMap(3, FROM_LASTUNITCOST, false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the conditions used on every query of this view. Journal types 11, 5 and 12 are the
        /// Purchase, Payment and Vendor Credit cases named in the TransactionType column.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
			// Filter for taking care of reversed payment and credits
			filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (11, 5, 12)"));

            // filter for PJD as customer
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));

            // filter for shadow transactions (run subscription records)
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));

            // Excludes headers whose IsBegBal flag is set.
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
        }

        /// <summary>
        /// Builds the column map. Expressions without a hot bit are used only for filtering or
        /// identification; AddStandardFilters filters on HDR.JrnlKey_Partner and
        /// HDR.JrnlKey_Shadow, which are mapped here.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // RuntimeData must hold a boxed DateTime before this runs. Unboxing any other type
            // throws InvalidCastException, and null throws NullReferenceException. The converted
            // text is spliced into the status CASE as a quoted literal.
            string lastDateReferenced = Convert2SQLDate((DateTime)this.RuntimeData);
            // The WHEN branches are tested in order, so the first match wins. A voided purchase
            // shows 'Void' even when paid. With MainAmount -100 and AmountPaid 100 the ABS values
            // are equal, giving 'Paid in full' before the due date is checked. Non-purchase rows
            // get an empty string.
            string statusSql = @"CASE 
                    WHEN HDR.JournalEx<>11 THEN ''      /* only show status for purchases */
                    WHEN HDR.TrxVoidedBy > 0 THEN 'Void'
                    WHEN ABS(HDR.MainAmount) <= ABS(HDR.AmountPaid) THEN 'Paid in full' 
                    WHEN HDR.DateDue < '" + lastDateReferenced + @"' THEN 'Past Due' 
                    WHEN HDR.AmountPaid = 0 THEN 'Unpaid' 
                    ELSE 'Partially Paid' 
                END";
            string wrappingSql = "IF (LENGTH({0}) > 30, SUBSTRING({0},0,30) + '...', {0})"; // lengthof, substring and concat are built-in Pervasive functions.
			// Wraps a header field so it shows only on purchases (JournalEx 11); payments and
			// vendor credits get an empty string.
			string PURCHASE_COLUMN_SQL_FORMAT = "IF(HDR.JournalEx=11, {0}, '')";

			//Non-column fields
            AddSchemaMap("HDR.JrnlKey_Journal", ItemPurchasesByVendorListViewColumns.JournalTypeAlias); 
            AddSchemaMap("HDR.JrnlKey_Partner", ItemPurchasesByVendorListViewColumns.JrnlKey_Partner); 
            AddSchemaMap("HDR.JrnlKey_Per", ItemPurchasesByVendorListViewColumns.JrnlKey_Per); 
			AddSchemaMap("HDR.JrnlKey_Shadow", ItemPurchasesByVendorListViewColumns.JrnlKey_Shadow); 
            AddSchemaMap("HDR.JrnlKey_TrxNumber", ItemPurchasesByVendorListViewColumns.JrnlKey_TrxNumber); 
			AddSchemaMap("HDR.JrnlTypeEx", ItemPurchasesByVendorListViewColumns.JournalTypeExAlias); 

            //Columns for the view
            AddSchemaMap("ITM.ItemID", ItemPurchasesByVendorListViewColumns.ItemID);
            // Hot bit 0 is the base FROM, so columns tagged with it need no extra join.
            AddSchemaMap("ITM.ItemDescription", ItemPurchasesByVendorListViewColumns.ItemDescription, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("VEND.VendorID", ItemPurchasesByVendorListViewColumns.VendorID);
            AddSchemaMap("VEND.Name", ItemPurchasesByVendorListViewColumns.VendorName, HOTBIT_COLUMN_SHORT_DESCRIPTION); 
            // Journal types outside 5, 11 and 12 produce NULL. AddStandardFilters limits rows to
            // those three types.
            AddSchemaMap(@"
                    CASE HDR.JournalEx
                        WHEN  5 THEN 'Payment'
                        WHEN 11 THEN 'Purchase'
                        WHEN 12 THEN 'Vendor Credit'
                        ELSE NULL
                    END
                 ", ItemPurchasesByVendorListViewColumns.TransactionType, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("HDR.TransactionDate",  ItemPurchasesByVendorListViewColumns.TransactionDate, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("JROW.Quantity",  ItemPurchasesByVendorListViewColumns.Quantity, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("JROW.UnitCost",  ItemPurchasesByVendorListViewColumns.UnitPrice, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			// Values of 30 characters or fewer pass through unchanged; longer ones are cut by
			// SUBSTRING and get '...' appended. The SalesDescriptionH, PurchaseDescriptionH and
			// ItemNoteH columns below map the same fields without wrapping.
			AddSchemaMap(string.Format(wrappingSql, "ITM.SalesDescription"), ItemPurchasesByVendorListViewColumns.SalesDescription, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap(string.Format(wrappingSql, "ITM.PurchaseDescription"), ItemPurchasesByVendorListViewColumns.PurchaseDescription, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap(string.Format(wrappingSql, "ITM.Note"),  ItemPurchasesByVendorListViewColumns.ItemNote, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.SalesDescription",  ItemPurchasesByVendorListViewColumns.SalesDescriptionH, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.PurchaseDescription", ItemPurchasesByVendorListViewColumns.PurchaseDescriptionH, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.Note", ItemPurchasesByVendorListViewColumns.ItemNoteH, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			// The CASE has no ELSE, so an ItemClass outside 0 to 11 shows as NULL.
			AddSchemaMap(@"CASE ITM.ItemClass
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
                           END", ItemPurchasesByVendorListViewColumns.ItemClass, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            // Only this column uses hot bit 3, the FROM_LASTUNITCOST subquery. That subquery
            // picks, per item, the latest TransDate among RecordType 10 rows with nonzero
            // quantity, then the highest PostOrderNumber on that date, and divides TransAmount by
            // Quantity; for example, 50 over 4 gives 12.5. It joins only for classes 1, 9 and 10,
            // which fall back to LaborCost when no cost row exists. Classes 0, 4 and 5 use
            // LaborCost directly, and every other class gets NULL.
            AddSchemaMap(@"
                    CASE 
                        WHEN ITM.ItemClass IN (0,4,5) THEN ITM.LaborCost
                        WHEN ITM.ItemClass IN (1,9,10) THEN ISNULL(InvCostLastCost,ITM.LaborCost)
                        ELSE NULL
                    END
                ", ItemPurchasesByVendorListViewColumns.LastUnitCost, HOTBIT_LAST_UNIT_COST);
			// The inactive flag is cast to BIT through SQL.Cast.
			AddSchemaMap(SQL.Cast("ITM.ItemIsInactive", "BIT"), ItemPurchasesByVendorListViewColumns.ItemIsInactive, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            // An unlisted CostMethod gives NULL, because this CASE also has no ELSE.
            AddSchemaMap(@"CASE ITM.CostMethod
                               WHEN 0 THEN 'Average'
                               WHEN 1 THEN 'FIFO'
                               WHEN 2 THEN 'LIFO'
                               WHEN 3 THEN 'Specific Unit'
                           END
                          ", ItemPurchasesByVendorListViewColumns.CostMethod, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("ITM.UPC_SKU", ItemPurchasesByVendorListViewColumns.UpcSku, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("ITM.PartNumber", ItemPurchasesByVendorListViewColumns.PartNumber, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("ITM.Category", ItemPurchasesByVendorListViewColumns.ItemType, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("ITM.Location", ItemPurchasesByVendorListViewColumns.Location, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            AddSchemaMap("ITM.StockingUM", ItemPurchasesByVendorListViewColumns.StockingUM, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.Weight", ItemPurchasesByVendorListViewColumns.Weight, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.CustomField1", ItemPurchasesByVendorListViewColumns.CustomField1, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.CustomField2", ItemPurchasesByVendorListViewColumns.CustomField2, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.CustomField3", ItemPurchasesByVendorListViewColumns.CustomField3, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.CustomField4", ItemPurchasesByVendorListViewColumns.CustomField4, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("ITM.CustomField5", ItemPurchasesByVendorListViewColumns.CustomField5, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("HDR.Reference", ItemPurchasesByVendorListViewColumns.Reference, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            // Uses the CASE built at the start of this method, which depends on the RuntimeData
            // date.
            AddSchemaMap(statusSql, ItemPurchasesByVendorListViewColumns.Status, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            // The remit-to columns read the REMITTO join. That join matches only for journal types
            // 11 and 12 and address type 0, so payment rows get NULL here.
            AddSchemaMap("REMITTO.AddressLine1", ItemPurchasesByVendorListViewColumns.RemitToAddr1, HOTBIT_ADDRESS_LINE);
            AddSchemaMap("REMITTO.AddressLine2", ItemPurchasesByVendorListViewColumns.RemitToAddr2, HOTBIT_ADDRESS_LINE);
            AddSchemaMap("REMITTO.City", ItemPurchasesByVendorListViewColumns.RemitToCity, HOTBIT_ADDRESS_LINE);
            AddSchemaMap("REMITTO.State", ItemPurchasesByVendorListViewColumns.RemitToState, HOTBIT_ADDRESS_LINE);
            AddSchemaMap("REMITTO.Zip", ItemPurchasesByVendorListViewColumns.RemitToZip, HOTBIT_ADDRESS_LINE);
            AddSchemaMap("REMITTO.Country", ItemPurchasesByVendorListViewColumns.RemitToCountry, HOTBIT_ADDRESS_LINE);
			// Ship-to fields are blanked for non-purchase rows by PURCHASE_COLUMN_SQL_FORMAT.
			AddSchemaMap(string.Format(PURCHASE_COLUMN_SQL_FORMAT, "HDR.ShipToAddress1"), ItemPurchasesByVendorListViewColumns.ShipToAddr1, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap(string.Format(PURCHASE_COLUMN_SQL_FORMAT, "HDR.ShipToAddress2"), ItemPurchasesByVendorListViewColumns.ShipToAddr2, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap(string.Format(PURCHASE_COLUMN_SQL_FORMAT, "HDR.ShipToCity"), ItemPurchasesByVendorListViewColumns.ShipToCity, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap(string.Format(PURCHASE_COLUMN_SQL_FORMAT, "HDR.ShipToState"), ItemPurchasesByVendorListViewColumns.ShipToState, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap(string.Format(PURCHASE_COLUMN_SQL_FORMAT, "HDR.ShipToZIP"), ItemPurchasesByVendorListViewColumns.ShipToZip, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap(string.Format(PURCHASE_COLUMN_SQL_FORMAT, "HDR.ShipToCountry"), ItemPurchasesByVendorListViewColumns.ShipToCountry, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("HDR.IsDropShip", ItemPurchasesByVendorListViewColumns.IsDropShip, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("HDR.CustomerSONo", ItemPurchasesByVendorListViewColumns.CustomerSONo, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("HDR.CustomerInvoiceNo", ItemPurchasesByVendorListViewColumns.CustomerInvoiceNo, HOTBIT_COLUMN_SHORT_DESCRIPTION);
			AddSchemaMap("HDR.ShipVia", ItemPurchasesByVendorListViewColumns.ShipVia, HOTBIT_COLUMN_SHORT_DESCRIPTION);
            // The tracking columns use hot bit 2, the StatusNote and StatusCode left joins.
            AddSchemaMap("SC.StatusName", ItemPurchasesByVendorListViewColumns.TrackingStatus, HOTBIT_TRACKING_STATUS);
            // Joins the assignee and its type with a pipe; for example, assignee 'ABC' with type 3
            // gives 'ABC|3'. The type is cast to varchar(2) before concatenation.
            AddSchemaMap("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))", ItemPurchasesByVendorListViewColumns.AssignedTo, HOTBIT_TRACKING_STATUS);
            AddSchemaMap("SN.Assignee", ItemPurchasesByVendorListViewColumns.Assignee, HOTBIT_TRACKING_STATUS);
            AddSchemaMap("SN.AssigneeType", ItemPurchasesByVendorListViewColumns.AssigneeType, HOTBIT_TRACKING_STATUS);
            AddSchemaMap("SN.Notes", ItemPurchasesByVendorListViewColumns.TrackingNote, HOTBIT_TRACKING_STATUS);
        }

        #endregion
    }
}
