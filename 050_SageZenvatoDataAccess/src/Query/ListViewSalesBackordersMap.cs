/*
 * Describes a backorder list view over journal headers joined to their rows. The FROM fragments
 * are registered with AddFromFieldMap at levels -1, 1 and 2, and the columns are registered with
 * matching levels. AddStandardFilters extends the base filters with journal, closed-state,
 * row-type and outstanding-quantity or outstanding-amount conditions. CreateAsOfDateFilter is a
 * static helper that builds a separate date filter. Unlike the purchases map, FromField is not
 * overridden here.
 */
using System;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Sales Backorder List View Columns
    /// </summary>
    public static class SalesBackorderListViewColumns
    {
        // filter fields
        /// <summary>
        /// Item Rows Item record number
        /// </summary>
        public static readonly string ItemRecordNumberFilter = "JROW.ItemRecordNumber";
    }

    /// <summary>
    /// Sales Backorder ListView Map
    /// </summary>
    public class ListViewSalesBackordersMap : ListViewBaseMapper
    {
        /// <summary>
        /// The Base FROM Clause
        /// </summary>
        private const string FROM_BASE = " JrnlHdr HDR INNER JOIN JrnlRow JROW ON HDR.PostOrder = JROW.PostOrder ";

        /// <summary>
        /// Registered at level 1, so only columns added at level 1 or higher (CUST.CustomerID,
        /// CUST.Customer_Bill_Name) depend on it.
        /// </summary>
        private const string JOIN_CUSTOMERS = " LEFT JOIN Customers CUST ON CUST.CustomerRecordNumber = HDR.CustVendId ";

        /// <summary>
        /// VEND is reached only through ITM, so the vendor columns at level 2 need both joins. They
        /// are kept together in one fragment.
        /// </summary>
        private const string JOIN_ITEMS_VENDORS = " LEFT JOIN LineItem ITM ON ITM.ItemRecordNumber = JROW.ItemRecordNumber " +
                                                    "\r\n                                                     LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = ITM.VendorRecordNumber";

        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewSalesBackordersMap() : base()
        {
            ViewName = "SalesBackorders";
            // Level -1 matches the key columns registered at -1, so the header-to-row join is
            // present whatever columns are chosen.
            AddFromFieldMap(-1, FROM_BASE);
            AddFromFieldMap(1, JOIN_CUSTOMERS);
            AddFromFieldMap(2, JOIN_ITEMS_VENDORS);
        }

        /// <summary>
        /// Use this for the base filtering in Sales Backorder Special List View
        /// </summary>
        /// <param name="filter"></param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // The base filters are added first, and the backorder conditions are appended after
            // them.
            base.AddStandardFilters(filter);

            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " IN (19, 20)"));
            filter.Add(new ListViewQueryFilterSettings("HDR.POSOIsClosed", "<>1"));
            filter.Add(new ListViewQueryFilterSettings("JROW.RowType", " NOT IN (5,6)"));
            // The condition is a second column rather than a literal, so a row qualifies only
            // while Quantity is greater than its own QtyReceived.
            filter.Add(new ListViewQueryFilterSettings("JROW.Quantity", "> JROW.QtyReceived"));
            // grpRows is flagged not to OR with the other filters, while its two inner groups are
            // flagged to. The non-zero quantity test and the amount-above-received test are kept
            // in separate inner groups.
            ListViewQueryFilterGroup grpRows = new ListViewQueryFilterGroup();
            grpRows.OrToOtherFilters = false;
            ListViewQueryFilterGroup grpQty = new ListViewQueryFilterGroup();
            ListViewQueryFilterGroup grpAmt = new ListViewQueryFilterGroup();

            grpQty.OrToOtherFilters = true;
            grpQty.Add(new ListViewQueryFilterSettings(" JROW.Quantity", "<>0 "));
            grpAmt.OrToOtherFilters = true;
            grpAmt.Add(new ListViewQueryFilterSettings("JROW.Amount", "> JROW.AmountReceived"));

            grpRows.Add(grpQty);
            grpRows.Add(grpAmt);

            filter.Add(grpRows);
        }

        /// <summary>
        /// Create the "As of date" filter items
        /// </summary>
        /// <returns>A new filter object</returns>
        public static ListViewQueryFilterSettings CreateAsOfDateFilter(DateTime asOfDate)
        {
            ListViewQueryFilterSettings result = new ListViewQueryFilterSettings();
            // IFNULL falls back to TransactionDate when ShipByDate is null, so every header has a
            // date to compare.
            result.FieldName = "IFNULL( HDR.ShipByDate, HDR.TransactionDate)";
            // The doubled braces in String.Format become literal braces, so the condition reads "
            // <= {d '...'}" with the converted date inside.
            result.Condition = String.Format(" <= {{d '{0}'}}", Convert2SQLDate(asOfDate));

            return result;
        }

        /// <summary>
        /// Build the schema map
        /// </summary>
        protected override void BuildSchemaMap()
        {
           // Keys and hidden values are registered at -1 and, unlike the purchases map, are not
           // aggregated, so each joined row stays its own result row.
           AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", -1);
           AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", -1);
           AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", -1);
           AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", -1);
           AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", -1);
           AddSchemaMap("HDR.TrxIsPosted", "IsPosted", -1);
           AddSchemaMap("HDR.PostOrder", "HdrPostOrder", -1);
           AddSchemaMap("HDR.JournalGUID", "GUID", -1);

           AddSchemaMap("CUST.CustomerID", "CustomerId", 1);
           AddSchemaMap("HDR.Reference", "Reference", 0);
           AddSchemaMap("HDR.TransactionDate", "TransactionDate", 0);
           AddSchemaMap("HDR.ShipByDate", "ShipByDate", 0);
           AddSchemaMap("JROW.Quantity", "OrderQty", 0);
           // An order quantity of 10 with 4 received gives 6. If the received quantity is equal or
           // greater, the result is 0.
           AddSchemaMap("IF( JROW.Quantity > JROW.QtyReceived, JROW.Quantity - JROW.QtyReceived, 0)", "QtyOutstanding", 0);
           // The standard filter limits JournalEx to 19 or 20, so the else branch covers 20.
           AddSchemaMap("IF(HDR.JournalEx=19, 'Sales Order', 'Proposal')", "TransactionType", 0);
           AddSchemaMap("IF(HDR.JournalEx=20, IF(HDR.ProposalAccepted=1, 'Yes', 'No'), '')", "IsProposalAccepted", 0);
           AddSchemaMap("CUST.Customer_Bill_Name", "CustomerName", 1);
           AddSchemaMap("VEND.VendorID", "VendorId", 2);
           AddSchemaMap("VEND.Name", "VendorName", 2);
           AddSchemaMap("VEND.PhoneNumber", "VendorPhone", 2);
           AddSchemaMap("HDR.IsDropShip", "IsDropShip", 0);
           AddSchemaMap("QtyReceived", "QtyShipped", 0);
           // The amounts are negated. Amount -500 with AmountReceived -200 gives OrderAmt 500,
           // AmtShipped 200 and AmtOutstanding 500 + (-200) = 300.
           AddSchemaMap("-JROW.Amount", "OrderAmt", 0);
           AddSchemaMap("-JROW.AmountReceived", "AmtShipped", 0);
           AddSchemaMap("-JROW.Amount + JROW.AmountReceived", "AmtOutstanding", 0);
        }
    }
}
