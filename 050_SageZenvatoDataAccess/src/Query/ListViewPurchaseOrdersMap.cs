/*
 * Builds the SQL pieces of the purchase-order list view: a fixed filter on JrnlKey_Journal 10, a
 * FROM clause widened by HighestSqlComplexityLevel, and column expressions tagged with the level
 * they need. FromField adds the AP account and attachment joins at SqlLevelTwo and the
 * status-tracking joins at SqlLevelThree. BuildSchemaMap tags the columns that read those aliases
 * with the same levels. It also casts RuntimeData to PurchaseOrderRuntimeDataContainer and uses
 * its cash-basis flag to choose the source of APAcntID.
 */
using System;
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// VendorIdFilter is alias-qualified and resolves only where Vendors is joined as VEND, as in
    /// FROM_DEFAULT. Every other name here matches an output column registered in BuildSchemaMap.
    /// </summary>
    public static class PurchaseOrderListViewColumns
    {
        public static readonly string VendorID = "VendorID";
        public static readonly string VendorIdFilter = "VEND.VendorID";
        public static readonly string VendorName = "VendorName";
        public static readonly string PONumber = "PONumber";
        public static readonly string Period = "Period";
        public static readonly string TransactionDate = "TransactionDate";
        public static readonly string POTotal = "POTotal";
        public static readonly string POIsOpen = "POIsOpen";
        public static readonly string STATUS_COLUMN = "TrackingStatus";
        public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
        public static readonly string ASSIGNEE_COLUMN = "Assignee";
        public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
        public static readonly string TrackingNote = "TrackingNote";
    }

    public class ListViewPurchaseOrdersMap : ListViewBaseMapper
    {
        #region FROM CLAUSE
        /// <summary>
        /// Base tier: purchase orders read JrnlHdr as HDR, and the LEFT JOIN keeps orders whose
        /// vendor row is missing, leaving the VEND columns null.
        /// </summary>
        private const string FROM_DEFAULT = @"
                JrnlHdr HDR

                LEFT JOIN Vendors VEND
                ON VEND.VendorRecordNumber = HDR.CustVendId
            ";

        /// <summary>
        /// Chart is joined on the header's GL account number; APAcntID reads AccountID from it when
        /// not on cash basis.
        /// </summary>
        private const string FROM_LEVEL1 = @"
                LEFT JOIN Chart AP_ACNT
                On HDR.GLAcntNumber = AP_ACNT.GLAcntNumber
            ";

        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

        private const string FROM_ATTACHMENTS = @"
                LEFT JOIN AttachmentBundle
                ON HDR.JournalGUID = AttachmentBundle.Guid
            ";

        #endregion

        /// <summary>
        /// Pipe-joined assignee expression, so assignee 'A' with type 1 gives 'A|1'.
        /// </summary>
        private string ASSIGNED_TO = string.Format(@"(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");
        public ListViewPurchaseOrdersMap()
            : base()
        {
            ViewName = "PurchaseOrder";
        }

        public override string FromField
        {
            get
            {
                StringBuilder from = new StringBuilder( );
                // Each check is independent and appends in this order; the base fragment comes
                // first because the Chart, attachment and tracking joins all refer to HDR.
                if (HighestSqlComplexityLevel >= (int)Complexity.None )
                {
                    from.Append(FROM_DEFAULT);
                }
                if (HighestSqlComplexityLevel >= (int)Complexity.SqlLevelTwo)
                {
                    from.Append(FROM_LEVEL1);
                    from.Append(FROM_ATTACHMENTS);
                }
                if (HighestSqlComplexityLevel >= (int)Complexity.SqlLevelThree)
                {
                    from.Append(FROM_TRACKING);
                }
                return from.ToString();
            }
        }


        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // The operator travels with the value; only headers with JrnlKey_Journal equal to 10
            // are listed.
            filter.Add( new ListViewQueryFilterSettings( "HDR.JrnlKey_Journal", "=10" ) );
        }

        
        protected override void BuildSchemaMap()
        {
            AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", (int)Complexity.Default);
            AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", (int)Complexity.Default);
            AddSchemaMap("VEND.VendorID", "VendorID", (int)Complexity.Default);
            // HDR.Reference is surfaced as PONumber.
            AddSchemaMap("HDR.Reference",            "PONumber", (int)Complexity.None );
            
            // Same range mapping as the other maps: 5 stays 5, 20 gives 6, 45 gives 3, and 30
            // gives 2 plus NumMonthInYr.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", "Period", (int)Complexity.None);
            
            AddSchemaMap("HDR.TransactionDate", "TransactionDate", (int)Complexity.Default);
            // POTotal negates MainAmount, so a stored -750 shows as 750.
            AddSchemaMap("-(HDR.MainAmount)", "POTotal", (int)Complexity.None);
            // A POSOisClosed value of 1 gives POIsOpen 0; any other value, including null, gives
            // 1.
            AddSchemaMap("(IF(HDR.POSOisClosed = 1, cast(0 as bit), cast(1 as bit)))", "POIsOpen", (int)Complexity.None);
            AddSchemaMap("VEND.Name", "VendorName", (int)Complexity.None);
            AddSchemaMap("HDR.GoodThruDate",                   "GoodThruDate", (int)Complexity.None);
            AddSchemaMap("HDR.IsDropShip",                     "IsDropShip", (int)Complexity.None);
            
            // Remit-to fields here come from the header's own Trx address columns, so they need no
            // ADDRESS join and sit at Complexity.None.
            AddSchemaMap("HDR.TrxAddress1",                    "RemitToAddr1", (int)Complexity.None);

            AddSchemaMap("HDR.TrxAddress2",                    "RemitToAddr2", (int)Complexity.None);

            AddSchemaMap("HDR.TrxCity",                        "RemitToCity", (int)Complexity.None);

            AddSchemaMap("HDR.TrxState",                       "RemitToState", (int)Complexity.None);

            AddSchemaMap("HDR.TrxZIP",                         "RemitToZip", (int)Complexity.None);

            AddSchemaMap("HDR.TrxCountry",                     "RemitToCountry", (int)Complexity.None);


            AddSchemaMap("HDR.ShipToAddress1",                 "ShipToAddr1", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToAddress2",                 "ShipToAddr2", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToCity",                     "ShipToCity", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToState",                    "ShipToState", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToZIP",                      "ShipToZip", (int)Complexity.None);

            AddSchemaMap("HDR.ShipToCountry",                  "ShipToCountry", (int)Complexity.None);
            AddSchemaMap("HDR.CustomerSONo",                   "CustomerSONo", (int)Complexity.None);
            AddSchemaMap("HDR.CustomerInvoiceNo",              "CustomerInvoiceNo", (int)Complexity.None);
            AddSchemaMap("HDR.DiscountAmount",                 "DiscountAmount", (int)Complexity.None);
            AddSchemaMap("HDR.TermsDescription",               "Terms", (int)Complexity.None);
            AddSchemaMap("HDR.ShipVia",                        "ShipVia", (int)Complexity.None);

            // A direct cast, so a RuntimeData of another type throws InvalidCastException, and a
            // null one fails when IsCashBasis is read.
            PurchaseOrderRuntimeDataContainer runtimeData = (PurchaseOrderRuntimeDataContainer)RuntimeData;

            // Both branches register APAcntID at SqlLevelTwo, the tier at which FromField joins
            // AP_ACNT; the cash-basis branch takes its expression from the
            // ListView.Query.CashBasis resource string.
            if (runtimeData.IsCashBasis)
            {
                this.AddSchemaMap(ResourceManager.Instance.GetString("ListView.Query.CashBasis"), "APAcntID", (int)Complexity.SqlLevelTwo);
            }
            else
            {
                AddSchemaMap("AP_ACNT.AccountID",           "APAcntID", (int)Complexity.SqlLevelTwo);
            }		
            
            AddSchemaMap("HDR.TrxIsPosted", "IsPosted", (int)Complexity.Default);
            AddSchemaMap("HDR.PostOrder", "PostOrder", (int)Complexity.Default);
            AddSchemaMap("HDR.JournalGUID", "GUID", (int)Complexity.Default);

            // The tracking columns use SqlLevelThree, the level at which FromField adds SN and SC.
            AddSchemaMap("SC.StatusName", PurchaseOrderListViewColumns.STATUS_COLUMN, (int)Complexity.SqlLevelThree);
            AddSchemaMap(ASSIGNED_TO, PurchaseOrderListViewColumns.ASSIGNEE_CALC_COLUMN, (int)Complexity.SqlLevelThree);
            AddSchemaMap("SN.Assignee", PurchaseOrderListViewColumns.ASSIGNEE_COLUMN, (int)Complexity.SqlLevelThree);
            AddSchemaMap("SN.AssigneeType", PurchaseOrderListViewColumns.ASSIGNEETYPE_COLUMN, (int)Complexity.SqlLevelThree);
            AddSchemaMap("SN.Notes ", PurchaseOrderListViewColumns.TrackingNote, (int)Complexity.SqlLevelThree);
            // With no matching AttachmentBundle row, the joined Guid is null, the comparison is
            // not true, and Attachments is 0.
            AddSchemaMap("CAST(CASE WHEN HDR.JournalGuid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS Bit)", "Attachments", (int)Complexity.SqlLevelTwo);
        }
    }
}
