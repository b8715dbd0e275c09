/*
 * Defines the "Checks" list view over journal headers and their rows: it registers SQL join
 * fragments under numbered levels, adds fixed header filters, and maps each list column to an SQL
 * expression plus the level whose joins that expression reads. The joins multiply each header by
 * its journal rows, so every column except the GUID is wrapped in an aggregate. MIN returns the
 * header's single value, and SUM adds up the row amounts. The constructor registers the joins,
 * while AddStandardFilters and BuildSchemaMap supply the filters and columns that
 * ListViewBaseMapper combines with those joins.
 */
using System;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewWriteChecksForJobMap : ListViewBaseMapper
    {
        /// <summary>
        /// Base joins: the inner join to JrnlRow produces one row per journal row of each header,
        /// and the vendor is left-joined so that headers with no matching vendor still appear.
        /// </summary>
        private const string FROM_DEFAULT = @"
                JrnlHdr HDR 
                INNER JOIN JrnlRow ROWS ON ROWS.PostOrder = HDR.PostOrder 
                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendId
            ";

        private const string FROM_LEVEL1 = @"
                LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
                LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        private const string FROM_LEVEL2 = @"
                LEFT JOIN Chart CRT ON CRT.GLAcntNumber = HDR.GLAcntNumber
            ";

        /// <summary>
        /// JR counts each PostOrder's rows with RowNumber above zero, using only rows whose Journal
        /// is 2. EXPACCT is matched only on the row numbered 1, so it gives at most one account per
        /// header.
        /// </summary>
        private const string FROM_LEVEL3 = @"
                LEFT JOIN (	SELECT SUM(CASE WHEN JROWS.RowNumber > 0 THEN 1 ELSE 0 END) AS Total, JROWS.PostOrder 
                            FROM JrnlRow JROWS WHERE JROWS.Journal = 2 GROUP BY JROWS.PostOrder) JR 
                            ON JR.PostOrder = HDR.PostOrder
                LEFT JOIN Chart EXPACCT ON EXPACCT.GLAcntNumber = ROWS.GLAcntNumber AND ROWS.RowNumber = 1               
            ";
        private const string FROM_LEVEL4 = @"
                LEFT JOIN PaymentMethod PM ON PM.RecordNumber = HDR.PayMethodRecNum           
            ";

        public ListViewWriteChecksForJobMap()
        {
            ViewName = "Checks";
            // Each fragment is keyed by a Level value, and the schema map entries below carry the
            // same keys, which links each column to the joins it needs.
            AddFromFieldMap((int)Level.Default, FROM_DEFAULT);
            AddFromFieldMap((int)Level.One, FROM_LEVEL1);
            AddFromFieldMap((int)Level.Two, FROM_LEVEL2);
            AddFromFieldMap((int)Level.Three, FROM_LEVEL3);
            AddFromFieldMap((int)Level.Four, FROM_LEVEL4);

        }

        public override void AddStandardFilters(Sage.Zenvato.Common.ListViewQueryFilterContainer filter)
        {
            // Each filter pairs a column with condition text that is appended to it verbatim, so
            // the spacing inside these strings varies with no effect on the result.
            filter.Add(new Sage.Zenvato.Common.ListViewQueryFilterSettings("HDR.JournalEx", " = 7"));
            filter.Add(new Sage.Zenvato.Common.ListViewQueryFilterSettings("HDR.Module", " IN ('P','R', ' ')"));
            filter.Add(new Sage.Zenvato.Common.ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            filter.Add(new Sage.Zenvato.Common.ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            filter.Add(new Sage.Zenvato.Common.ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
        }

        protected override void BuildSchemaMap()
        {
            // string.Format with no arguments returns the text unchanged. It joins the assignee
            // and its type with a pipe, so assignee X with type 1 gives 'X|1'.
            string tmpExpAS = string.Format("MIN(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");
            AddSchemaMap("MIN(HDR.JrnlKey_Journal)", WriteChecksForJobListViewColumns.JrnlKey_Journal, (int)Level.Default);
            AddSchemaMap("MIN(HDR.JrnlKey_Partner)", WriteChecksForJobListViewColumns.JrnlKey_Partner, (int)Level.Default);
            AddSchemaMap("MIN(HDR.JrnlKey_Per)", WriteChecksForJobListViewColumns.JrnlKey_Per, (int)Level.Default);
            AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", WriteChecksForJobListViewColumns.JrnlKey_Shadow, (int)Level.Default);
            AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", WriteChecksForJobListViewColumns.JrnlKey_TrxNumber, (int)Level.Default);
            AddSchemaMap("MIN(VEND.VendorID)", WriteChecksForJobListViewColumns.VendorID, (int)Level.Default);
            AddSchemaMap("MIN(HDR.Reference)", WriteChecksForJobListViewColumns.CheckNumber, (int)Level.None);
            AddSchemaMap("MIN(HDR.TransactionDate)", WriteChecksForJobListViewColumns.TransactionDate, (int)Level.Default);
            // The only SUM: it totals the amounts of all joined rows for the header, while the MIN
            // entries around it just pick the header value that repeats on each row.
            AddSchemaMap("SUM(ROWS.Amount)", WriteChecksForJobListViewColumns.NetJobTotal, (int)Level.Default);
            // Subtracting from zero flips the sign, so a MainAmount of -150 is shown as a check
            // amount of 150.
            AddSchemaMap("MIN(0-HDR.MainAmount)", WriteChecksForJobListViewColumns.CheckAmount, (int)Level.None);
            AddSchemaMap("MIN(CRT.AccountId)", WriteChecksForJobListViewColumns.CashAccount, (int)Level.Two);
            // When no vendor row matched, VendorID is null and the header Description is shown
            // instead of TrxName.
            AddSchemaMap(@"MIN(IF( VEND.VendorID IS NULL , HDR.Description, HDR.TrxName))", WriteChecksForJobListViewColumns.CustVendName, (int)Level.None);
            AddSchemaMap("MIN(HDR.TrxAddress1)", WriteChecksForJobListViewColumns.Address1, (int)Level.None);
            AddSchemaMap("MIN(HDR.TrxAddress2)", WriteChecksForJobListViewColumns.Address2, (int)Level.None);
            AddSchemaMap("MIN(HDR.TrxCity)", WriteChecksForJobListViewColumns.City, (int)Level.None);
            AddSchemaMap("MIN(HDR.TrxState)", WriteChecksForJobListViewColumns.State, (int)Level.None);
            AddSchemaMap("MIN(HDR.TrxZip)", WriteChecksForJobListViewColumns.Zip, (int)Level.None);
            AddSchemaMap("MIN(HDR.TrxCountry)", WriteChecksForJobListViewColumns.Country, (int)Level.None);
            AddSchemaMap("MIN(HDR.Memo)", WriteChecksForJobListViewColumns.Memo, (int)Level.None);
            // Uses the Level.Three joins. A row count of 0 gives an empty string, a count of 1
            // gives the account of row 1, and 3 rows give 'SPLIT'.
            AddSchemaMap(@"MIN(CASE
		                    WHEN JR.Total = 0 THEN '' 
		                    WHEN JR.Total = 1 THEN EXPACCT.AccountId 
		                    ELSE 'SPLIT' 
	                    END)", WriteChecksForJobListViewColumns.ExpenseAccount, (int)Level.Three);

            AddSchemaMap("MIN(HDR.Description)", WriteChecksForJobListViewColumns.Description, (int)Level.None);
            // Recurring is 1 only when RecurNumber and Recurr2 are both nonzero. A check with
            // RecurNumber 4 and Recurr2 0 yields 0.
            AddSchemaMap("MIN(CAST((CASE WHEN RecurNumber <> 0 AND Recurr2 <> 0 THEN 1 ELSE 0 END) AS BIT))", WriteChecksForJobListViewColumns.Recurring, (int)Level.None);
            AddSchemaMap("MIN(PM.PaymentMethodDesc)", WriteChecksForJobListViewColumns.PaymentMethod, (int)Level.Four);
            AddSchemaMap("MIN(SC.StatusName)", WriteChecksForJobListViewColumns.TrackingStatus, (int)Level.One);

            AddSchemaMap(tmpExpAS, WriteChecksForJobListViewColumns.AssignedTo, (int)Level.One);


            AddSchemaMap("MIN(SN.Assignee)", WriteChecksForJobListViewColumns.Assignee, (int)Level.One);
            AddSchemaMap("MIN(SN.AssigneeType)", WriteChecksForJobListViewColumns.AssigneeType, (int)Level.One);
            AddSchemaMap("MIN(SN.Notes)", WriteChecksForJobListViewColumns.TrackingNote, (int)Level.One);
            AddSchemaMap("MIN(HDR.TrxIsPosted)", WriteChecksForJobListViewColumns.TrxIsPosted, (int)Level.Default);
            AddSchemaMap("MIN(HDR.PostOrder)", WriteChecksForJobListViewColumns.PostOrder, (int)Level.Default);
            // The only expression with no aggregate, and the only entry that passes the extra true
            // argument.
            AddSchemaMap("HDR.JournalGUID", WriteChecksForJobListViewColumns.Guid, (int)Level.Default, true);
        }
    }
}
