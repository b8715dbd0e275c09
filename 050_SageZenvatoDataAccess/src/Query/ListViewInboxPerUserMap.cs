/*
 * Defines the per-user inbox list view, built from transaction headers and the status notes
 * attached to them. FromField returns one fixed chain of LEFT JOINs from JrnlHdr to StatusNote,
 * StatusCode and two pairs of Customers and Vendors rows. From those aliases BuildSchemaMap builds
 * journal-type labels, combined status and assignee strings, and a counterparty name.
 * ZenvatoInboxListViewColumns names the output columns so that other code can refer to them by
 * constant.
 */
using System.Text;
using Sage.Zenvato.Common;               
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
   public static class ZenvatoInboxListViewColumns
   {
      public static readonly string JOURNALKEY_COLUMN = "JrnlKey_Journal";
      public static readonly string JOURNALKEYEX_COLUMN = "JrnlTypeEx";
      public static readonly string SELECT_COLUMN = "SelectColumn";
      public static readonly string DETAIL_COLUMN = "DetailsColumn";
      public static readonly string STATUS_COLUMN = "Status";
      public static readonly string STATUS_NAME_COLUMN = "StatusName";
      public static readonly string STATUS_RECORD_COLUMN = "RecordNumber";
      public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
      public static readonly string ASSIGNEE_COLUMN = "Assignee";
      public static readonly string ASSIGNEETYPE_COLUMN = "AssigneeType";
      public static readonly string JOURNALGUID_COLUMN = "JournalGUID";
      public static readonly string STATUS_UPDATECOUNTER_COLUMN = "LastUpdateCounter";
   }


   public class ListViewInboxPerUserMap : ListViewBaseMapper
   {
      /// <summary>
      /// All joins are LEFT, so a header with no status note still appears, with NULL status and
      /// assignee columns. Customers and Vendors are each joined twice, once on CustVendId and once
      /// on CustVendRecNumber, to feed the name choice in BuildSchemaMap.
      /// </summary>
      private const string FROM_BASE = @"            
            JrnlHdr HDR
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            LEFT JOIN Customers CUST ON CUST.CustomerRecordNumber = HDR.CustVendId
            LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendId
            LEFT JOIN Customers CUST2 ON CUST2.CustomerRecordNumber = HDR.CustVendRecNumber
            LEFT JOIN Vendors VEND2 ON VEND2.VendorRecordNumber = HDR.CustVendRecNumber";

      public ListViewInboxPerUserMap()
      {
         ViewName = "InboxPerUser";
      }

      public override string FromField
      {
         get
         {
            StringBuilder bld = new StringBuilder();
            // A level below 0 gives an empty FROM text.
            if (HighestSqlComplexityLevel >= 0) { bld.Append(FROM_BASE); }
            return bld.ToString();
         }
      }

      protected override void BuildSchemaMap()
      {
         string sqlCreationDate = @"
                    CreationDate";
         string sqlReferenceColumn = @"
                    HDR.Reference";
         // string.Format with no placeholders and an empty argument array returns the text
         // unchanged. Each expression joins a name and a number with '|', so status name Open with
         // record number 5 gives 'Open|5'.
         string sqlAssigneeStringColumn = string.Format(@"(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))", new object[] { });
         string sqlStatusStringColumn = string.Format(@"(SC.StatusName + '|' + CAST(SC.RecordNumber as varchar(4)))", new object[] { });
         // Journals 1, 3, 11 and 12 take the customer on CustVendId, except journal 1 with
         // PayCustOrRecVend 1, which takes the vendor on CustVendRecNumber. All other journals
         // take the vendor on CustVendId, except journal 2 with PayCustOrRecVend 1, which takes
         // the customer on CustVendRecNumber. For example, journal 4 yields VEND.Name.
         string sqlNameColumn = @"
                    IF (HDR.JrnlKey_Journal IN (1, 3, 11, 12),
                        IF ((HDR.JrnlKey_Journal = 1 AND HDR.PayCustOrRecVend = 1), VEND2.Name, CUST.Customer_Bill_Name),
                        IF ((HDR.JrnlKey_Journal = 2 AND HDR.PayCustOrRecVend = 1), CUST2.Customer_Bill_Name, VEND.Name))";

         AddSchemaMap("HDR.JrnlKey_Journal", ZenvatoInboxListViewColumns.JOURNALKEY_COLUMN);
         AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner");
         AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per");
         AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow");
         AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber");
         AddSchemaMap("HDR.JrnlTypeEx", ZenvatoInboxListViewColumns.JOURNALKEYEX_COLUMN);
         // Gives a constant BIT 0 on every row; no table column backs it.
         AddSchemaMap("Cast(0 as BIT)", ZenvatoInboxListViewColumns.SELECT_COLUMN);
         AddSchemaMap("'Detail'", ZenvatoInboxListViewColumns.DETAIL_COLUMN);
         // Branches are tried in order. Journal 2 with JrnlTypeEx 1 gives Write Check, and any
         // pair not listed, such as journal 3 with JrnlTypeEx 1, gives NULL.
         AddSchemaMap(@"
                    CASE
                        WHEN   (HDR.JrnlKey_Journal=1   AND HDR.JrnlTypeEx IN (0,4)) THEN 'Cash Receipt'
                        WHEN   (HDR.JrnlKey_Journal=2   AND HDR.JrnlTypeEx IN (0,4)) THEN 'Payment'
                        WHEN   (HDR.JrnlKey_Journal=2   AND HDR.JrnlTypeEx=1) THEN 'Write Check'
                        WHEN   (HDR.JrnlKey_Journal=3   AND HDR.JrnlTypeEx in (0,7)) THEN 'Sales/Invoicing'
                        WHEN   (HDR.JrnlKey_Journal=3   AND HDR.JrnlTypeEx=2) THEN 'Customer Credit Memo'
                        WHEN   (HDR.JrnlKey_Journal=4   AND HDR.JrnlTypeEx=0) THEN 'Purchase/Receive Inventory'
                        WHEN   (HDR.JrnlKey_Journal=4   AND HDR.JrnlTypeEx=3) THEN 'Vendor Credit Memo'
                        WHEN   (HDR.JrnlKey_Journal=7)  THEN 'Inventory Adjust'
                        WHEN   (HDR.JrnlKey_Journal=10) THEN 'Purchase Order'
                        WHEN   (HDR.JrnlKey_Journal=11  AND HDR.JrnlTypeEx=0) THEN 'Sales Order'
                        WHEN   (HDR.JrnlKey_Journal=11  AND HDR.JrnlTypeEx=8) THEN 'Proposal'
                        WHEN   (HDR.JrnlKey_Journal=12) THEN 'Quote'
                        ELSE   NULL
                    END
                 ", "Journal");
         AddSchemaMap(sqlReferenceColumn, "IdTransaction", -1);
         AddSchemaMap("HDR.PostOrder", "PostOrder");
         AddSchemaMap("SC.RecordNumber", ZenvatoInboxListViewColumns.STATUS_RECORD_COLUMN);
         AddSchemaMap("SC.StatusName", ZenvatoInboxListViewColumns.STATUS_NAME_COLUMN);
         AddSchemaMap(sqlStatusStringColumn, ZenvatoInboxListViewColumns.STATUS_COLUMN);
         AddSchemaMap(sqlAssigneeStringColumn, ZenvatoInboxListViewColumns.ASSIGNEE_CALC_COLUMN);
         AddSchemaMap("SN.Assignee", ZenvatoInboxListViewColumns.ASSIGNEE_COLUMN);
         AddSchemaMap("SN.AssigneeType", ZenvatoInboxListViewColumns.ASSIGNEETYPE_COLUMN);
         AddSchemaMap(sqlCreationDate, "AssignedDate", -1);
         AddSchemaMap("SN.Notes ", "Notes");
         AddSchemaMap(sqlNameColumn, "Name");
         AddSchemaMap("SN.LastUpdateCounter", ZenvatoInboxListViewColumns.STATUS_UPDATECOUNTER_COLUMN, -1);
         AddSchemaMap("HDR.JournalGUID", ZenvatoInboxListViewColumns.JOURNALGUID_COLUMN, -1);
      }
   }
}
