/*
 * Maps transaction headers from JrnlHdr, joined to their customers, into list-view columns, and
 * builds the FROM clause in tiers. FromField starts with the base join. At level 1 it adds the
 * employee, partner-header and bill-to joins, and at level 2 the JrnlRow join. BuildSchemaMap tags
 * the columns that read the later joins with matching level numbers. It also needs RuntimeData to
 * hold a DateTime, because the status text compares due dates against it.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
   public class ListViewGeneralTrxMap : ListViewBaseMapper, IListViewRelatedTrxMap
   {
      #region Constants
      private const string FROM_BASE = @"
                JrnlHdr HDR
                LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId";
      /// <summary>
      /// PARTNER is a second JrnlHdr row with the same transaction number, period and shadow key
      /// but with JrnlKey_Partner 1 and JrnlKey_Journal 1. BILLTO is the customer's address row of
      /// type 0.
      /// </summary>
      private const string FROM_JOIN = @"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber

                LEFT JOIN JrnlHdr PARTNER
                ON PARTNER.JrnlKey_Partner = 1
                AND PARTNER.JrnlKey_TrxNumber = HDR.JrnlKey_TrxNumber
                AND PARTNER.JrnlKey_Per = HDR.JrnlKey_Per
                AND PARTNER.JrnlKey_Journal = 1
                AND PARTNER.JrnlKey_Shadow = HDR.JrnlKey_Shadow

                LEFT JOIN ADDRESS BILLTO
                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
                             
            ";
      private const string FROM_COMPLEX = @"
				LEFT JOIN JrnlRow ROWF
				ON ROWF.PostOrder = HDR.PostOrder AND ROWF.RowType = 6 	
            ";
      #endregion

      #region Construction
      public ListViewGeneralTrxMap()
      {
         ViewName = "SalesInvoices";
      } //End of Constructor
      #endregion
      #region Properties

      public override string FromField
      {
         get
         {
            System.Text.StringBuilder bld = new System.Text.StringBuilder();
            // Each block is appended only at or above its level. Level 1 gives FROM_BASE plus
            // FROM_JOIN, and a level below 0 gives an empty string.
            if (HighestSqlComplexityLevel >= 0)
            {
               bld.Append(FROM_BASE);
            }
            if (HighestSqlComplexityLevel >= 1)
            {
               bld.Append(FROM_JOIN);
            }
            if (HighestSqlComplexityLevel >= 2)
            {
               bld.Append(FROM_COMPLEX);
            }
            return bld.ToString();
         }
      }
      #endregion
      #region Public Methods

      public virtual void AddKeyFilters(ListViewQueryFilterSettings[] key)
      {
      }

      public override void AddStandardFilters(ListViewQueryFilterContainer filter)
      {
         filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " in (8,10)"));
         filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
         filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
         filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
      }

      #endregion

      #region Protected Methods
      protected override void BuildSchemaMap()
      {
         // The cast throws if RuntimeData does not hold a DateTime. The converted text is placed
         // inside quotes in the status CASE.
         string date = Convert2SQLDate((DateTime)RuntimeData);
         // The WHEN branches are tried in order. A voided header reads Void whatever its amounts,
         // and Past Due is reached only when less than the main amount has been paid. Example with
         // MainAmount 100: AmountPaid 40 and due before the date gives Past Due, and due on or
         // after it gives Partially Paid. AmountPaid 0, not yet due, gives Unpaid.
         string status = "CASE WHEN HDR.TrxVoidedBy > 0 THEN 'Void'\r\n                       WHEN ABS(HDR.MainAmount) <= ABS(HDR.AmountPaid) THEN 'Paid in full' \r\n                       WHEN HDR.DateDue < '" + date + "' THEN 'Past Due' \r\n                       WHEN HDR.AmountPaid = 0 THEN 'Unpaid' ELSE 'Partially Paid' END";

         AddSchemaMap("CUST.CustomerID", SalesInvoicesListViewColumns.CustomerID, -1);
         AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal");
         AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner");
         AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per");
         AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow");
         AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber");
         AddSchemaMap("HDR.Reference", "Reference");
         // Periods below 15 are kept as they are. 15 to 28 lose 14. 29 to 41 lose 28 and gain
         // NumMonthInYr from General_GL where AcctgModule is 4. 42 and above lose 42. So
         // JrnlKey_Per 16 gives 2, and 30 gives 14 when NumMonthInYr is 12.
         AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", SalesInvoicesListViewColumns.Period);
         AddSchemaMap("HDR.TransactionDate", "TransactionDate", -1);
         AddSchemaMap(status, "Status");

         AddSchemaMap("HDR.MainAmount", "MainAmount");
         AddSchemaMap("HDR.MainAmount - HDR.AmountPaid", "NetDue");
         AddSchemaMap("CUST.Customer_Bill_Name", SalesInvoicesListViewColumns.CustomerName);
         // Columns that read BILLTO or EMP carry 1, and those that read PARTNER or ROWF carry 2.
         // FromField adds the joins defining these aliases at those levels or below.
         AddSchemaMap("BILLTO.AddressLine1", "BillToAddr1", 1);
         AddSchemaMap("BILLTO.AddressLine2", "BillToAddr2", 1);
         AddSchemaMap("BILLTO.City", "BillToCity", 1);
         AddSchemaMap("BILLTO.State", "BillToState", 1);
         AddSchemaMap("BILLTO.Zip", "BillToZip", 1);
         AddSchemaMap("BILLTO.Country", "BillToCountry", 1);
         AddSchemaMap("HDR.ShipToAddress1", "ShipToAddr1");
         AddSchemaMap("HDR.ShipToAddress2", "ShipToAddr2");
         AddSchemaMap("HDR.ShipToCity", "ShipToCity");
         AddSchemaMap("HDR.ShipToState", "ShipToState");
         AddSchemaMap("HDR.ShipToZIP", "ShipToZip");
         AddSchemaMap("HDR.ShipToCountry", "ShipToCountry");
         AddSchemaMap("HDR.IsDropShip", "IsDropShip");
         AddSchemaMap("HDR.PurchOrder", "CustomerSONo");
         AddSchemaMap("HDR.ShipVia", "ShipVia");
         AddSchemaMap("HDR.ShipDate", "ShipDate");
         AddSchemaMap("EMP.\"EmployeeID\"", "EmployeeID", 1);
         // Sums the amounts of the same PostOrder's JrnlRow rows with RowType 5 and negates the
         // total; IFNULL turns no matching rows into 0.
         AddSchemaMap("IFNULL((SELECT -SUM(Amount) FROM JrnlRow WHERE PostOrder = HDR.PostOrder AND RowType=5), 0)", "SalesTax", 2);
         AddSchemaMap("IFNULL(-ROWF.Amount, 0)", "Freight", 2);
         // The partner header's amount is subtracted only when that header is posted. AmountPaid
         // 50 with a posted partner of 20 gives 30, while a missing or unposted partner leaves
         // AmountPaid unchanged.
         AddSchemaMap("HDR.AmountPaid - IF(PARTNER.TrxIsPosted=1, ISNULL(PARTNER.MainAmount, 0),0)", "OtherApplied", 2);
         AddSchemaMap("IFNULL(PARTNER.MainAmount, 0)", "AmtPaidAtSale", 2);
         AddSchemaMap(
            "CASE CUST.CreditStatus \r\n                    WHEN 0 THEN 'No Limit' \r\n                    WHEN 1 THEN 'Notify Over Limit' \r\n                    WHEN 2 THEN 'Notify' \r\n                    WHEN 3 THEN 'Hold over limit' \r\n                    WHEN 4 THEN 'Hold' END",
            "CreditStatus", 1);
         AddSchemaMap("CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)", "Recurring", 2);
         AddSchemaMap("CAST(CASE WHEN LENGTH(RTRIM(COALESCE(HDR.Comment,'')))>0 THEN 1 ELSE 0 END AS Bit)", "Note", 2);
         AddSchemaMap("HDR.TrxIsPosted", "TrxIsPosted",-1);
         AddSchemaMap("HDR.PostOrder", "PostOrder", -1);
         AddSchemaMap("HDR.JournalGUID", "GUID", -1);

      } //End of BuildSchemaMap
      #endregion
   } //End of class ListViewGeneralTrxMap

} //End of namespace Sage.Zenvato.DataAccess.Query
