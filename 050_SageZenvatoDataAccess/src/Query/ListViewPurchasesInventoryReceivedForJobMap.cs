/*
 * Builds the SQL pieces for a purchases list view over journal headers and their rows. FromField
 * joins FROM fragments according to HighestSqlComplexityLevel, AddStandardFilters adds fixed WHERE
 * conditions, and BuildSchemaMap registers each output column as an SQL expression, a column name
 * and a complexity level. Each column's level matches the FromField threshold that brings in the
 * aliases it reads: 1 for AP_ACNT and REMITTO, 2 for SN and SC, 3 for PARTNER. The FROM text and
 * the column list must therefore be changed together. BuildSchemaMap reads the working date and
 * the cash-basis switch from RuntimeData.
 */
using System;
using System.Text;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Final ListView SQL Map for Purchases.
    /// </summary>
    public class ListViewPurchasesInventoryReceivedForJobMap : ListViewBaseMapper
    {
        /// <summary>
        /// The base SQL FROM clause
        /// </summary>
        private const string FROM_BASE = ""
                + @"
                JrnlHdr HDR
				INNER JOIN JrnlRow ROWS
				ON ROWS.PostOrder = HDR.PostOrder
                
                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId
                ";

        /// <summary>
        /// The Join portion of the SQL FROM clause
        /// </summary>
        private const string FROM_JOIN = ""
                + @"
                LEFT JOIN Chart AP_ACNT
                On HDR.GLAcntNumber = AP_ACNT.GLAcntNumber

                LEFT JOIN ADDRESS REMITTO
                On HDR.CustVendId = REMITTO.VendorRecordNumber AND REMITTO.AddressTypeNumber = 0
                ";

        /// <summary>
        /// The Join portion of the SQL FROM clause for sub select
        /// </summary>
        private const string FROM_COMPLEX = ""
                + @"
                LEFT JOIN JrnlHdr PARTNER
                ON PARTNER.JrnlKey_Partner = 1
                AND PARTNER.JrnlKey_TrxNumber = HDR.JrnlKey_TrxNumber
                AND PARTNER.JrnlKey_Per = HDR.JrnlKey_Per
                AND PARTNER.JrnlKey_Journal = 2
                AND PARTNER.JrnlKey_Shadow = HDR.JrnlKey_Shadow";

        /// <summary>
        /// Activity tracking sql join
        /// </summary>
        private const string FROM_TRACKING = ""
            + @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewPurchasesInventoryReceivedForJobMap()
        {
            // Only the view name is set here; the FROM fragments are picked later, in the
            // FromField getter, from the current complexity level.
            ViewName = "Purchases";
        }

        /// <summary>
        /// From Statement based on JOIN requirement
        /// </summary>
        public override string FromField
        {
            get
            {
                StringBuilder fromFields = new StringBuilder();

                // The checks add up rather than choose one fragment. A level of 2 yields
                // FROM_BASE, FROM_JOIN and FROM_TRACKING. A level of 3 adds FROM_COMPLEX after the
                // tracking joins. A level below 0 yields an empty string.
                if (HighestSqlComplexityLevel >= 0)
                {
                    fromFields.Append(FROM_BASE);
                }

                if (HighestSqlComplexityLevel >= 1)
                {
                    fromFields.Append(FROM_JOIN);
                }

                if (HighestSqlComplexityLevel >= 2)
                {
                    fromFields.Append(FROM_TRACKING);
                }
                if (HighestSqlComplexityLevel >= 3)
                {
                    fromFields.Append(FROM_COMPLEX);
                }

                return fromFields.ToString();
            }
        }

        /// <summary>
        /// Use this for the base filtering in Purchase Special List View
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Every condition is a fixed equality on a row or header code, so these filters apply
            // whatever columns or level the view uses.
            filter.Add(new ListViewQueryFilterSettings("ROWS.RowType", "=0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=11"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));

            //only get results where beginning balance is false
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
        }

        /// <summary>
        /// Build the schema map
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // The direct cast throws an InvalidCastException if RuntimeData holds another
            // container type. A null RuntimeData passes the cast but fails on the next line.
            PurchaseRuntimeDataContainer rdc = (PurchaseRuntimeDataContainer)RuntimeData;

            // The converted date is placed inside quotes in the status CASE below, where it is
            // compared with HDR.DateDue.
            string sqlWorkingDate = Convert2SQLDate(rdc.WorkingDate);

            // Define Calculated Columns
            string statusMatch = String.Format(""
                + @"CASE WHEN ABS(HDR.MainAmount) <= ABS(HDR.AmountPaid) THEN '{0}' 
                       WHEN HDR.DateDue < '{1}' THEN '{2}' 
                       WHEN HDR.AmountPaid = 0 THEN '{3}' 
                       ELSE '{4}' END",
                ResourceManager.Instance.GetString("ListView.PurchasesForJobs.Fields.Status.PaidInFull"),
                sqlWorkingDate,
                ResourceManager.Instance.GetString("ListView.PurchasesForJobs.Fields.Status.PastDue"),
                ResourceManager.Instance.GetString("ListView.PurchasesForJobs.Fields.Status.Unpaid"),
                ResourceManager.Instance.GetString("ListView.PurchasesForJobs.Fields.Status.PartiallyPaid"));

            String assigneeMatchColumn = string.Format("MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))");

            // Add Base FROM query definitions
            AddSchemaMap("MIN(HDR.JrnlKey_Journal)", PurchasesForJobListViewColumns.JrnlKeyJournal, -1);
            // Most columns are wrapped in MIN, because FROM_BASE joins each header to its many
            // rows. MIN folds the repeated header values into one, while JobTotal sums ROWS.Amount
            // across those rows.
            AddSchemaMap("MIN(HDR.JrnlKey_Partner)", PurchasesForJobListViewColumns.JrnlKeyPartner, -1);
            AddSchemaMap("MIN(HDR.JrnlKey_Per)", PurchasesForJobListViewColumns.JrnlKeyPer, -1);
            AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", PurchasesForJobListViewColumns.JrnlKeyShadow, -1);
            AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", PurchasesForJobListViewColumns.JrnlKeyTrxNumber, -1);            
            AddSchemaMap("MIN(VEND.VendorID)", PurchasesForJobListViewColumns.VendorID, -1);
            AddSchemaMap("MIN(HDR.Reference)", PurchasesForJobListViewColumns.InvoiceNumber, -1);

            // Period is worked out from JrnlKey_Per by ranges. For example, 10 gives 10 and 16
            // gives 2. A value of 30 gives 2 plus NumMonthInYr from General_GL. A value of 45
            // gives 3. The final true is passed here, as it is on each other entry whose
            // expression has no aggregate.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", PurchasesForJobListViewColumns.Period, 0, true);

            AddSchemaMap("MIN(HDR.TransactionDate)", PurchasesForJobListViewColumns.Date, -1);
            // The CASE branches are tried in order, so a fully paid header shows as paid in full
            // even when its due date has passed. For example, MainAmount 100 with AmountPaid 40 is
            // past due if DateDue is before the working date, and partially paid if not.
            // AmountPaid 0 that is not yet due is unpaid.
            AddSchemaMap(statusMatch, PurchasesForJobListViewColumns.Status, 0, true);
            // The totals negate the stored header amount. For example, a MainAmount of -250 gives
            // an InvoiceTotal of 250.
            AddSchemaMap("MIN(0-(HDR.MainAmount))", PurchasesForJobListViewColumns.InvoiceTotal, 0);            
            AddSchemaMap("SUM(ROWS.Amount)", PurchasesForJobListViewColumns.JobTotal, 0);
            // NetDue is the negated difference. MainAmount -250 with AmountPaid -100 gives
            // 0-(-150) = 150.
            AddSchemaMap("MIN(0-(HDR.MainAmount - HDR.AmountPaid))", PurchasesForJobListViewColumns.NetDue, 0);           
            AddSchemaMap("MIN(VEND.Name)", PurchasesForJobListViewColumns.VendorName, 0);
            AddSchemaMap("MIN(HDR.IsDropShip)", PurchasesForJobListViewColumns.DropShip, 0);
            AddSchemaMap("MIN(HDR.WaitingForBill)", PurchasesForJobListViewColumns.WaitingOnBill, 0);


            // Add FROM_JOIN query definitions
            AddSchemaMap("MIN(REMITTO.AddressLine1)", PurchasesForJobListViewColumns.RemitToAddr1, 1);
            // Remit-to columns use level 1 because the REMITTO alias exists only in FROM_JOIN.
            // That join takes the vendor's address rows with AddressTypeNumber 0.
            AddSchemaMap("MIN(REMITTO.AddressLine2)", PurchasesForJobListViewColumns.RemitToAddr2, 1);
            AddSchemaMap("MIN(REMITTO.City)", PurchasesForJobListViewColumns.RemitToCity, 1);
            AddSchemaMap("MIN(REMITTO.State)", PurchasesForJobListViewColumns.RemitToState, 1);
            AddSchemaMap("MIN(REMITTO.Zip)", PurchasesForJobListViewColumns.RemitToZip, 1);
            AddSchemaMap("MIN(REMITTO.Country)", PurchasesForJobListViewColumns.RemitToCountry, 1);
            // Ship-to fields come straight from HDR, so they stay at level 0 and need no extra
            // join.
            AddSchemaMap("MIN(HDR.ShipToAddress1)", PurchasesForJobListViewColumns.ShipToAddr1, 0);
            AddSchemaMap("MIN(HDR.ShipToAddress2)", PurchasesForJobListViewColumns.ShipToAddr2, 0);
            AddSchemaMap("MIN(HDR.ShipToCity)", PurchasesForJobListViewColumns.ShipToCity, 0);
            AddSchemaMap("MIN(HDR.ShipToState)", PurchasesForJobListViewColumns.ShipToState, 0);
            AddSchemaMap("MIN(HDR.ShipToZIP)", PurchasesForJobListViewColumns.ShipToZip, 0);
            AddSchemaMap("MIN(HDR.ShipToCountry)", PurchasesForJobListViewColumns.ShipToCountry, 0);
            AddSchemaMap("MIN(HDR.CustomerSONo)", PurchasesForJobListViewColumns.CustomerSoNo, 0);
            AddSchemaMap("MIN(HDR.CustomerInvoiceNo)", PurchasesForJobListViewColumns.CustomerInvoiceNo, 0);
            AddSchemaMap("MIN(HDR.DateDue)", PurchasesForJobListViewColumns.DueDate, -1);
            AddSchemaMap("MIN(HDR.DiscountAmount)", PurchasesForJobListViewColumns.DiscountAmount, 0);
            AddSchemaMap("MIN(HDR.DiscountDate)", PurchasesForJobListViewColumns.DiscountDate, 0);
            AddSchemaMap("MIN(HDR.TermsDescription)", PurchasesForJobListViewColumns.Terms, 0);
            AddSchemaMap("MIN(HDR.ShipVia)", PurchasesForJobListViewColumns.ShipVia, 0);
            // On cash basis the account column is built from a resource string at level 0, so
            // AP_ACNT is never referenced. Otherwise it reads AP_ACNT.AccountID at level 1, which
            // brings in FROM_JOIN.
            if (rdc.IsCashBasis == true)
            {
                AddSchemaMap("MIN(" + ResourceManager.Instance.GetString("ListView.Query.CashBasis") + ")", PurchasesForJobListViewColumns.APAcntID, 0);
            }
            else
            {
                AddSchemaMap("MIN(AP_ACNT.AccountID)", PurchasesForJobListViewColumns.APAcntID, 1);
            }

            // Sub select calculation
            String otherPaymentsAndCreditsCalc = @"-(HDR.AmountPaid - IF(PARTNER.TrxIsPosted=1, ISNULL(PARTNER.MainAmount, 0),0))";
            

            // Add FROM_COMPLEX query definitions
            AddSchemaMap(otherPaymentsAndCreditsCalc, PurchasesForJobListViewColumns.OtherPaymentsAndCredits, 3, true);
            // PARTNER is the header FROM_COMPLEX matches on transaction number, period and shadow
            // with fixed partner and journal keys. The calculation above subtracts its amount only
            // when it is posted, and ISNULL turns a missing amount into 0. For example, AmountPaid
            // 300 with a posted partner amount of 100 gives -200, and an unposted one gives -300.
            AddSchemaMap("MIN(0-(PARTNER.MainAmount))", PurchasesForJobListViewColumns.AmtPaidAtPurchase, 3);
            // RecurNumber 0 maps to bit 0 and any other value maps to 1.
            AddSchemaMap("CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)", PurchasesForJobListViewColumns.Recurring, 3, true);

            // Activity Tracking query mappings
            AddSchemaMap("MIN(SC.StatusName)", PurchasesForJobListViewColumns.STATUS_COLUMN, 2);
            // Assignee and its type are joined with '|' into one string, and MIN keeps the lowest
            // such string across a header's status notes.
            AddSchemaMap(assigneeMatchColumn, PurchasesForJobListViewColumns.ASSIGNEE_CALC_COLUMN, 2);
            AddSchemaMap("MIN(SN.Assignee)", PurchasesForJobListViewColumns.ASSIGNEE_COLUMN, 2);
            AddSchemaMap("MIN(SN.AssigneeType)", PurchasesForJobListViewColumns.ASSIGNEETYPE_COLUMN, 2);
            AddSchemaMap("MIN(SN.Notes) ", PurchasesForJobListViewColumns.TrackingNote, 2);
            AddSchemaMap("MIN(HDR.TrxIsPosted)", PurchasesForJobListViewColumns.TransactionIsPosted, -1);

            // Hidden columns
            AddSchemaMap("MIN(HDR.PostOrder)", PurchasesForJobListViewColumns.PostOrder, -1);
            // JournalGUID is selected without an aggregate and carries the true flag, like the
            // other expressions that have no aggregate.
            AddSchemaMap("HDR.JournalGUID", PurchasesForJobListViewColumns.GUID, -1, true);
        }

    }
}
