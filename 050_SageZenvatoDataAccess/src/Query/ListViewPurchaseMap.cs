/*
 * Defines the purchases list view's column names and the mapper that builds its SQL.
 * ListViewPurchaseMap narrows JrnlHdr rows with four fixed filters and grows its FROM clause in
 * tiers keyed on HighestSqlComplexityLevel: attachments at SqlLevelTwo, the account, remit-to
 * address and partner header at SqlLevelThree, and status tracking at SqlLevelFour. It registers
 * column expressions tagged with matching levels. BuildSchemaMap needs RuntimeData to be a
 * PurchaseRuntimeDataContainer: its working date is written into the payment-status expression,
 * and its cash-basis flag chooses how the AP account column is produced.
 */
using System;
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// These are output names used in BuildSchemaMap, except VendorIdFilter, an alias-qualified
    /// field for filtering that resolves only where Vendors is joined as VEND. Reference maps to
    /// InvoiceNumber, so HDR.Reference appears under that name.
    /// </summary>
    public static class PurchaseListViewColumns
    {
        public static readonly string Status = "Status";
        public static readonly string WaitingOnBill = "WaitingOnBill";
        public static readonly string InvoiceTotal = "InvoiceTotal";
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string TrackingNote = "TrackingNote";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string NetDue = "NetDue";
        public static readonly string VendorID = "VendorID";
        public static readonly string VendorIdFilter = "VEND.VendorID";
        public static readonly string Period = "Period";
        public static readonly string TransactionDate = "TransactionDate";
        public static readonly string Reference = "InvoiceNumber";
    }

    public class ListViewPurchaseMap : ListViewBaseMapper
    {
        #region FROM CLAUSE
        /// <summary>
        /// Base tier. The WITH (INDEX(...)) table hint names the index to use when reading JrnlHdr,
        /// and the LEFT JOIN keeps bills whose vendor row is missing.
        /// </summary>
        private const string FROM_DEFAULT = @"
                JrnlHdr HDR WITH (INDEX(ByJournalExDtRefRcN))

                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId
            ";

        /// <summary>
        /// PARTNER is a second JrnlHdr row with the same TrxNumber, Per and Shadow as HDR, but with
        /// JrnlKey_Partner 1 and JrnlKey_Journal 2. AmtPaidAtPurchase and OtherPaymentsAndCredits
        /// read it, so they need this tier.
        /// </summary>
        private const string FROM_LEVEL1 = @"

                LEFT JOIN Chart AP_ACNT
                On HDR.GLAcntNumber = AP_ACNT.GLAcntNumber

                LEFT JOIN ADDRESS REMITTO
                On HDR.CustVendId = REMITTO.VendorRecordNumber AND REMITTO.AddressTypeNumber = 0

                LEFT JOIN JrnlHdr PARTNER
                ON PARTNER.JrnlKey_Partner = 1
                AND PARTNER.JrnlKey_TrxNumber = HDR.JrnlKey_TrxNumber
                AND PARTNER.JrnlKey_Per = HDR.JrnlKey_Per
                AND PARTNER.JrnlKey_Journal = 2
                AND PARTNER.JrnlKey_Shadow = HDR.JrnlKey_Shadow

            ";

        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        /// <summary>
        /// Joined on the header's JournalGUID; the Attachments column tests whether this join
        /// matched.
        /// </summary>
        private const string FROM_ATTACHMENTS = @"
            LEFT JOIN AttachmentBundle
            ON HDR.JournalGUID = AttachmentBundle.Guid
            ";


        #endregion
        public ListViewPurchaseMap()
            : base()
        {
            ViewName = "Purchases";
        }

        public override string FromField
        {
            get
            {
                StringBuilder from = new StringBuilder( );
                // Each check is independent and appends in this order. The base fragment goes
                // first because every later join refers to HDR, and each fragment's threshold
                // matches the levels of the columns that read its aliases.
                if (HighestSqlComplexityLevel >= (int)Complexity.None )
                {
                    from.Append(FROM_DEFAULT);
                }
                if (HighestSqlComplexityLevel >= (int)Complexity.SqlLevelTwo)
                {
                    from.Append(FROM_ATTACHMENTS);
                }
                if (HighestSqlComplexityLevel >= (int)Complexity.SqlLevelThree)
                {
                    from.Append(FROM_LEVEL1);
                }
                if (HighestSqlComplexityLevel >= (int)Complexity.SqlLevelFour)
                {
                    from.Append(FROM_TRACKING);
                }
                return from.ToString();
            }
        }

        
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Each value carries its own operator text. Together the filters keep headers with
            // JournalEx 11 whose JrnlKey_Partner, JrnlKey_Shadow and IsBegBal all equal 0.
            filter.Add( new ListViewQueryFilterSettings( "HDR.JournalEx", "=11" ) );
            filter.Add( new ListViewQueryFilterSettings( "HDR.JrnlKey_Partner", " =0" ) );
            filter.Add( new ListViewQueryFilterSettings( "HDR.JrnlKey_Shadow", " = 0") );
            filter.Add( new ListViewQueryFilterSettings( "HDR.IsBegBal", "=0") );
        }
        
		protected override void BuildSchemaMap()
        {
            // A direct cast, so any other RuntimeData type throws InvalidCastException, and a null
            // RuntimeData fails on the next line when WorkingDate is read.
            PurchaseRuntimeDataContainer runtimeContext = (PurchaseRuntimeDataContainer)RuntimeData;
            string workingDate = ListViewBaseMapper.Convert2SQLDate(runtimeContext.WorkingDate);
            // Branches are tested in order, so a fully paid bill reads 'Paid in full' even after
            // its due date. Example: MainAmount -500 with AmountPaid -200 and a due date before
            // the working date gives 'Past Due'; with a later due date it gives 'Partially Paid',
            // and with AmountPaid 0 it gives 'Unpaid'.
            string statusQuery = @"CASE WHEN ABS(HDR.MainAmount) <= ABS(HDR.AmountPaid) THEN 'Paid in full' 
                       WHEN HDR.DateDue < '" + workingDate + @"' THEN 'Past Due' 
                       WHEN HDR.AmountPaid = 0 THEN 'Unpaid' ELSE 'Partially Paid' END";

            // Same pipe-joined assignee expression as the other maps, so assignee 'A' with type 1
            // gives 'A|1'.
            string assigned_To = string.Format(@"(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");
            AddSchemaMap("VEND.VendorID", "VendorID", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", (int)Complexity.Default);
            
            AddSchemaMap("HDR.Reference",            PurchaseListViewColumns.Reference, (int)Complexity.Default );
            
            // Same range mapping of JrnlKey_Per as the proposals map: 20 gives 6, 45 gives 3, and
            // 30 gives 2 plus NumMonthInYr.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", PurchaseListViewColumns.Period, (int)Complexity.None);
            
            AddSchemaMap("HDR.TransactionDate", PurchaseListViewColumns.TransactionDate, (int)Complexity.Default);
            AddSchemaMap( statusQuery, PurchaseListViewColumns.Status, (int)Complexity.None);
            AddSchemaMap("HDR.MainAmount", "MainAmount", (int)Complexity.None);
            // NetDue negates the unpaid remainder: MainAmount -500 with AmountPaid -200 gives
            // -(-300) = 300.
            AddSchemaMap( "-(HDR.MainAmount - HDR.AmountPaid)", PurchaseListViewColumns.NetDue, (int)Complexity.None);
            AddSchemaMap("VEND.Name", "VendorName", (int)Complexity.None);
            
            AddSchemaMap("HDR.IsDropShip", "IsDropShip", (int)Complexity.None);
            AddSchemaMap("HDR.WaitingForBill", "WaitingOnBill", (int)Complexity.None);

            // Remit-to fields come from the ADDRESS join in FROM_LEVEL1, hence SqlLevelThree. The
            // ship-to fields below are header columns and need no join.
            AddSchemaMap("REMITTO.AddressLine1",    "RemitToAddr1", (int)Complexity.SqlLevelThree);

            AddSchemaMap("REMITTO.AddressLine2",    "RemitToAddr2", (int)Complexity.SqlLevelThree);

    		AddSchemaMap("REMITTO.City",            "RemitToCity", (int)Complexity.SqlLevelThree);

            AddSchemaMap("REMITTO.State",           "RemitToState", (int)Complexity.SqlLevelThree);

            AddSchemaMap("REMITTO.Zip",             "RemitToZip", (int)Complexity.SqlLevelThree);

            AddSchemaMap("REMITTO.Country",         "RemitToCountry", (int)Complexity.SqlLevelThree);

            AddSchemaMap("HDR.ShipToAddress1",      "ShipToAddr1", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToAddress2",      "ShipToAddr2", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToCity",          "ShipToCity", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToState",         "ShipToState", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToZIP",           "ShipToZip", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToCountry",       "ShipToCountry", (int)Complexity.None);

            AddSchemaMap("HDR.CustomerSONo",        "CustomerSONo", (int)Complexity.None);

            AddSchemaMap("HDR.CustomerInvoiceNo",   "CustomerInvoiceNo", (int)Complexity.None);

            AddSchemaMap("HDR.DateDue",             "DueDate", (int)Complexity.Default);

            AddSchemaMap("HDR.DiscountAmount",      "DiscountAmount", (int)Complexity.None);

            AddSchemaMap("HDR.DiscountDate",        "DiscountDate", (int)Complexity.None);

            AddSchemaMap("HDR.TermsDescription",    "Terms", (int)Complexity.None);
            AddSchemaMap("HDR.ShipVia",             "ShipVia", (int)Complexity.None);
            
            

            // On cash basis, the expression comes from the ListView.Query.CashBasis resource
            // string and is registered at Complexity.None. Otherwise the account ID comes from the
            // AP_ACNT join and needs SqlLevelThree. Either way the column is named APAcntID.
            if (runtimeContext.IsCashBasis)
            {
                this.AddSchemaMap(ResourceManager.Instance.GetString("ListView.Query.CashBasis"), "APAcntID", (int)Complexity.None);
            }
            else
            {
                AddSchemaMap("AP_ACNT.AccountID", "APAcntID", (int)Complexity.SqlLevelThree);
                
            }		

			// The amount to show in other payments, payment credit memos, and paid at purchase
			// First we need to ignore the payment credit memos.  Then when the payment occurred the user had
			// the option to pay early or the entire invoice.  In this case, the invoice was currently waiting for the bill
			// so we needed to account for this as well.  For both the other payments field and the paid at purchase field
			AddSchemaMap("-(HDR.AmountPaid - IF(PARTNER.TrxIsPosted=1, ISNULL(PARTNER.MainAmount, 0),0))", "OtherPaymentsAndCredits", (int)Complexity.SqlLevelThree);

			// With AmountPaid -300 and a posted partner whose MainAmount is -100,
			// OtherPaymentsAndCredits above is -(-300 + 100) = 200 and this column is 100. With no
			// partner row joined, the column above subtracts nothing, while this one has no ISNULL
			// and stays null.
			AddSchemaMap("-(PARTNER.MainAmount)", "AmtPaidAtPurchase", (int)Complexity.SqlLevelThree);

			// InvoiceTotal negates MainAmount, so -500 shows as 500, while the MainAmount column
			// keeps the stored sign.
			AddSchemaMap("-(HDR.MainAmount)", "InvoiceTotal", (int)Complexity.None);

            // Any non-zero RecurNumber marks the bill as Recurring.
            AddSchemaMap(@"CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)", "Recurring", (int)Complexity.None);
            // An unmatched LEFT JOIN leaves AttachmentBundle.Guid null, the equality is not true,
            // and the value is 0. This needs SqlLevelTwo for the attachments join.
            AddSchemaMap(@"CAST(CASE WHEN HDR.JournalGuid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS BIT)", "Attachments", (int)Complexity.SqlLevelTwo);

            

            AddSchemaMap("HDR.TrxIsPosted", "TrxIsPosted", (int)Complexity.Default);
            AddSchemaMap("HDR.PostOrder", "PostOrder", (int)Complexity.Default);
            AddSchemaMap("HDR.JournalGUID", "GUID", (int)Complexity.Default);


            // These tracking columns use SqlLevelFour, the only level at which FromField adds SN
            // and SC.
            AddSchemaMap("SC.StatusName", PurchaseListViewColumns.STATUS_COLUMN, (int)Complexity.SqlLevelFour);
            AddSchemaMap(assigned_To, PurchaseListViewColumns.ASSIGNEE_CALC_COLUMN, (int)Complexity.SqlLevelFour);
            AddSchemaMap("SN.Assignee", PurchaseListViewColumns.ASSIGNEE_COLUMN, (int)Complexity.SqlLevelFour);
            AddSchemaMap("SN.AssigneeType", PurchaseListViewColumns.ASSIGNEETYPE_COLUMN, (int)Complexity.SqlLevelFour);
            AddSchemaMap("SN.Notes ", PurchaseListViewColumns.TrackingNote, (int)Complexity.SqlLevelFour);
            
         }
    }
}
