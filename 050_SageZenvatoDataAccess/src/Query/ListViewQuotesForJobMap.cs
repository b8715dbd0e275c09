/*
 * Builds the SQL for a per-job quotes list view that joins journal headers to their rows and then
 * collapses them back to one result per header. FromField assembles the FROM clause from fixed
 * join fragments chosen by HighestSqlComplexityLevel. BuildSchemaMap registers each output column
 * with the complexity level whose joins it needs, so a column tagged High reads aliases that exist
 * only once FROM_COMPLEX is added. Because the row join repeats header values once per row, nearly
 * every column is wrapped in MIN, MAX or SUM.
 */
using System.Text;

using Sage.Zenvato.Common;

using SimNet = Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
   public class ListViewQuotesForJobMap : ListViewQuotesMap
   {
      /// <summary>
      /// Joins each header to its rows on PostOrder. Every other fragment joins onto the HDR and
      /// ROWS aliases introduced here, so this fragment has to come first.
      /// </summary>
      private const string FROM_BASE = @"
                JrnlHdr HDR
                INNER JOIN JrnlRow ROWS
		                        ON ROWS.PostOrder = HDR.PostOrder
            ";

      private const string FROM_JOIN = @"
		        LEFT JOIN Customers CUST
                ON CUST.CustomerRecordNumber = HDR.CustVendId 
            ";

      private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";

      /// <summary>
      /// BILLTO joins the customer's address row whose AddressTypeNumber is 0. The EMP and BILLTO
      /// aliases exist only when this fragment is included.
      /// </summary>
      private const string FROM_COMPLEX = @"
                LEFT JOIN Employee EMP
                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber

                LEFT JOIN ADDRESS BILLTO
                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0
            ";

      /// <summary>
      /// Joins each tracking assignee to its type with a '|' and keeps the smallest such string per
      /// group; for example, assignee 'abc' with type 2 gives 'abc|2'.
      /// </summary>
      private string ASSIGNED_TO = string.Format("MIN((SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2))))");

      public ListViewQuotesForJobMap()
      {
         this.ViewName = "QuotesForJob";
      }

      public override string FromField
      {
         get
         {
            StringBuilder fromField = new StringBuilder();

            // The checks are cumulative, not exclusive. A Moderate level passes the first two
            // tests and yields FROM_BASE, FROM_JOIN and FROM_TRACKING in that order, while High
            // adds FROM_COMPLEX as well. A level below Low yields an empty string.
            if (this.HighestSqlComplexityLevel >= (int)MapComplexity.Low)
            {
               fromField.Append(FROM_BASE);
            }

            if (this.HighestSqlComplexityLevel >= (int)MapComplexity.Moderate)
            {
               fromField.Append(FROM_JOIN);
               fromField.Append(FROM_TRACKING);
            }

            if (this.HighestSqlComplexityLevel >= (int)MapComplexity.High)
            {
               fromField.Append(FROM_COMPLEX);
            }

            return fromField.ToString();
         }
      }

      protected override void BuildSchemaMap()
      {
         // Each entry pairs a SQL expression with an output column and the lowest complexity level
         // whose joins supply its table alias. CUST, SN and SC need Moderate, while BILLTO and EMP
         // need High.
         this.AddSchemaMap("MIN(CUST.CustomerID)", QuotesForJobListViewColumns.CustomerID, (int)MapComplexity.Moderate);
         this.AddSchemaMap("MIN(HDR.JrnlKey_Journal)", QuotesForJobListViewColumns.JrnlKey_Journal, (int)MapComplexity.Low); 			
         this.AddSchemaMap("MIN(HDR.JrnlKey_Partner)", QuotesForJobListViewColumns.JrnlKey_Partner, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.JrnlKey_Per)", QuotesForJobListViewColumns.JrnlKey_Per, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.JrnlKey_Shadow)", QuotesForJobListViewColumns.JrnlKey_Shadow, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.JrnlKey_TrxNumber)", QuotesForJobListViewColumns.JrnlKey_TrxNumber, (int)MapComplexity.Low);
         this.AddSchemaMap(PERIOD_EXPRESSION, QuotesForJobListViewColumns.Period, (int)MapComplexity.Low, true);
         this.AddSchemaMap("MIN(HDR.TransactionDate)", QuotesForJobListViewColumns.TransactionDate, (int)MapComplexity.None);
         this.AddSchemaMap("MIN(HDR.Reference)", QuotesForJobListViewColumns.Reference, (int)MapComplexity.Low);

         // Row amounts are negated before summing, so rows holding -40 and -60 give a job total of
         // 100.
         this.AddSchemaMap("SUM(0 - ROWS.Amount)", QuotesForJobListViewColumns.JobTotal, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.MainAmount)", QuotesForJobListViewColumns.MainAmount, (int)MapComplexity.Low);
         // Labels each row from its link fields, and MAX keeps the alphabetically greatest label
         // per group. An empty string loses to any label, so one linked row is enough to label the
         // result. When rows differ, 'Sales Order' wins over 'Sales Invoice' and 'Proposal'. The
         // column name is a literal here rather than a QuotesForJobListViewColumns entry.
         this.AddSchemaMap(@"MAX( CASE WHEN ROWS.LinkToAnotherTrx = 0 THEN ''
                                                            WHEN ROWS.LinkJournalRowEx >= 9 AND ROWS.LinkJournalRowEx <= 12 THEN 'Sales Invoice' 
                                                            WHEN ROWS.LinkJournalRowEx = 27 THEN 'Sales Order' 
                                                            WHEN ROWS.LinkJournalRowEx = 28 THEN 'Proposal'
                                                            ELSE '' 
                                                          END )", "ConvertedTo", (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(CUST.Customer_Bill_Name)", QuotesForJobListViewColumns.CustomerName, (int)MapComplexity.Moderate);
         this.AddSchemaMap("MIN(BILLTO.AddressLine1)", QuotesForJobListViewColumns.BillToAddr1, (int)MapComplexity.High);
         this.AddSchemaMap("MIN(BILLTO.AddressLine2)", QuotesForJobListViewColumns.BillToAddr2, (int)MapComplexity.High);
         this.AddSchemaMap("MIN(BILLTO.City)", QuotesForJobListViewColumns.BillToCity, (int)MapComplexity.High);
         this.AddSchemaMap("MIN(BILLTO.State)", QuotesForJobListViewColumns.BillToState, (int)MapComplexity.High);
         this.AddSchemaMap("MIN(BILLTO.Zip)", QuotesForJobListViewColumns.BillToZip, (int)MapComplexity.High);
         this.AddSchemaMap("MIN(BILLTO.Country)", QuotesForJobListViewColumns.BillToCountry, (int)MapComplexity.High);
         this.AddSchemaMap("MIN(HDR.ShipToAddress1)", QuotesForJobListViewColumns.ShipToAddr1, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.ShipToAddress2)", QuotesForJobListViewColumns.ShipToAddr2, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.ShipToCity)", QuotesForJobListViewColumns.ShipToCity, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.ShipToState)", QuotesForJobListViewColumns.ShipToState, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.ShipToZIP)", QuotesForJobListViewColumns.ShipToZip, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.ShipToCountry)", QuotesForJobListViewColumns.ShipToCountry, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.GoodThruDate)", QuotesForJobListViewColumns.GoodThruDate, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.IsDropShip)", QuotesForJobListViewColumns.IsDropShip, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.PurchOrder)", QuotesForJobListViewColumns.CustomerPO, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(HDR.ShipVia)", QuotesForJobListViewColumns.ShipVia, (int)MapComplexity.Low);
         this.AddSchemaMap("MIN(EMP.EmployeeID)", QuotesForJobListViewColumns.EmployeeID, (int)MapComplexity.High);
         this.AddSchemaMap("MIN(HDR.TrxIsPosted)", QuotesForJobListViewColumns.IsPosted, (int)MapComplexity.None);

         this.AddSchemaMap("MIN(HDR.PostOrder)", QuotesForJobListViewColumns.PostOrder, (int)MapComplexity.None);
         // Left unaggregated, unlike the entries around it, and registered with the extra true
         // argument, as the Period entry is.
         this.AddSchemaMap("HDR.JournalGUID", QuotesForJobListViewColumns.GUID, (int)MapComplexity.None, true);
         this.AddSchemaMap("MIN(SC.StatusName)", QuotesForJobListViewColumns.STATUS_COLUMN, (int)MapComplexity.Moderate);
         this.AddSchemaMap(ASSIGNED_TO, QuotesForJobListViewColumns.ASSIGNEE_CALC_COLUMN, (int)MapComplexity.Moderate);
         this.AddSchemaMap("MIN(SN.Assignee)", QuotesForJobListViewColumns.ASSIGNEE_COLUMN, (int)MapComplexity.Moderate);
         this.AddSchemaMap("MIN(SN.AssigneeType)", QuotesForJobListViewColumns.ASSIGNEETYPE_COLUMN, (int)MapComplexity.Moderate);
         this.AddSchemaMap("MIN(SN.Notes)", QuotesForJobListViewColumns.TrackingNote, (int)MapComplexity.Moderate);
      }
   }
}
