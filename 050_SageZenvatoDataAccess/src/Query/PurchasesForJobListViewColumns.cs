/*
 * Holds the fixed column names for a per-job purchases list view as static read-only strings. Most
 * are output column aliases. The record-number entries and the FilterFieldName entries instead
 * hold alias-qualified table columns for use in filters.
 */
namespace Sage.Zenvato.DataAccess.Query
{
   /// <summary>
   /// Static class containing the column names to be used by the ListViewPurchasesMap
   /// </summary>
   public static class PurchasesForJobListViewColumns
   {
	   /// <summary>
	   /// Property names drop the underscore that the column names keep; for example,
	   /// JrnlKeyJournal maps to 'JrnlKey_Journal'.
	   /// </summary>
	   public static readonly string JrnlKeyJournal = "JrnlKey_Journal";
      public static readonly string JrnlKeyPartner = "JrnlKey_Partner";
      public static readonly string JrnlKeyPer = "JrnlKey_Per";
      public static readonly string JrnlKeyShadow = "JrnlKey_Shadow";
      public static readonly string JrnlKeyTrxNumber = "JrnlKey_TrxNumber";
      
      public static readonly string VendorID		      ="VendorID";
      public static readonly string VendorName		   = "VendorName";
      /// <summary>
      /// InvoiceNumber reads the 'Reference' column rather than a column of its own name.
      /// </summary>
      public static readonly string InvoiceNumber	   = "Reference";
      public static readonly string Status		      = "Status";
      /// <summary>
      /// Date and TransactionDate both hold 'TransactionDate', so either name selects the same
      /// column.
      /// </summary>
      public static readonly string Date		         = "TransactionDate";
      public static readonly string InvoiceTotal	   = "InvoiceTotal";
      public static readonly string JobTotal    	      = "JobTotal";
      public static readonly string NetDue 		      = "NetDue";
      public static readonly string TransactionDate	= "TransactionDate";
      /// <summary>
      /// A bare column name; TransactionIsPostedFilterFieldName below holds the same column
      /// qualified with HDR.
      /// </summary>
      public static readonly string TransactionIsPosted = "TrxIsPosted";

      /// <summary>
      /// The property name differs from its column here: DropShip reads 'IsDropShip'.
      /// </summary>
      public static readonly string DropShip		      ="IsDropShip";
      public static readonly string RemitToAddr1	      ="RemitToAddr1";
      public static readonly string RemitToAddr2	      ="RemitToAddr2";
      public static readonly string RemitToCity	      ="RemitToCity";
      public static readonly string RemitToState	   ="RemitToState";
      public static readonly string RemitToZip	      ="RemitToZip";
      public static readonly string RemitToCountry      ="RemitToCountry";
      public static readonly string ShipToAddr1	      ="ShipToAddr1";
      public static readonly string ShipToAddr2	      ="ShipToAddr2";
      public static readonly string ShipToCity	      ="ShipToCity";
      public static readonly string ShipToState	      ="ShipToState";
      public static readonly string ShipToZip	         ="ShipToZip";
      public static readonly string ShipToCountry       ="ShipToCountry";
      public static readonly string CustomerSoNo	      ="CustomerSoNo";
      public static readonly string CustomerInvoiceNo   ="CustomerInvoiceNo";
      public static readonly string DueDate		      ="DueDate";
      public static readonly string DiscountAmount      ="DiscountAmount";
      public static readonly string DiscountDate	      ="DiscountDate";
      public static readonly string Terms		         ="Terms";
      public static readonly string ShipVia		      ="ShipVia";
      public static readonly string APAcntID	         ="APAcntID";
      public static readonly string OtherPaymentsAndCredits ="OtherPaymentsAndCredits";
      public static readonly string AmtPaidAtPurchase   = "AmtPaidAtPurchase";
      public static readonly string Recurring 	      ="Recurring";
      public static readonly string Period 		      = "Period";
      public static readonly string WaitingOnBill 	      ="WaitingOnBill";

      public static readonly string PostOrder            = "PostOrder";
      public static readonly string GUID                 = "GUID";

      ///////////////////
      /// Tracking Columns
      ///////////////////
      public static readonly string STATUS_COLUMN        = "TrackingStatus";
      /// <summary>
      /// These tracking names hold the same strings as the matching entries in
      /// ReceiptsATRForJobListViewColumns.
      /// </summary>
      public static readonly string ASSIGNEE_CALC_COLUMN = "AssignedTo";
      public static readonly string TrackingNote         = "TrackingNote";
      public static readonly string ASSIGNEE_COLUMN      = "Assignee";
      public static readonly string ASSIGNEETYPE_COLUMN  = "AssigneeType";

      /// <summary>
      /// Qualified with the ROWS alias, so these resolve only in FROM text that joins JrnlRow as
      /// ROWS.
      /// </summary>
      public static readonly string JobRecordNumber      = "ROWS.JobRecordNumber";
      public static readonly string PhaseRecordNumber    = "ROWS.PhaseRecordNumber";
      public static readonly string CostCodeRecordNumber = "ROWS.CostRecordNumber";

      /// <summary>
      /// Qualified with HDR, unlike the bare TransactionDate output name above, so they resolve
      /// only where the header table is aliased HDR.
      /// </summary>
      public static readonly string TransactionDateFilterFieldName   = "HDR.TransactionDate";
      public static readonly string TransactionIsPostedFilterFieldName   = "HDR.TrxIsPosted";
   }
}
