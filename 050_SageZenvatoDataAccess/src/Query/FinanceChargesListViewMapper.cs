using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
   /// <summary>
   /// Contains column names for a subset of columns in the Finance Charges.  These columns are referenced in the UI.
   /// </summary>
   public static class FinanceChargesListViewColumns
   {
      //Public Members
      public static readonly string CustomerID = SalesInvoicesListViewColumns.CustomerID;
      public static readonly string CustomerName = SalesInvoicesListViewColumns.CustomerName;
      public static readonly string Status = SalesInvoicesListViewColumns.Status;
      public static readonly string Period = SalesInvoicesListViewColumns.Period;
      public static readonly string Date = SalesInvoicesListViewColumns.Date;
      public static readonly string CustomerIDFilter = SalesInvoicesListViewColumns.CustomerIDFilter;
   } //End of Class FinanceChargesListViewColumns

   /// <summary>
   /// Concrete class for 'FinanceCharges' view mappings.
   /// </summary>
   public class ListViewFinanceChargesMap : ListViewSalesInvoicesMap
   {
      public ListViewFinanceChargesMap()
      {
         
      } //End of Constructor
      /// <summary>
      /// Keeps every sales invoice filter and adds one more, so only invoices whose reference
      /// starts with "FC" are listed.
      /// </summary>
      public override void AddStandardFilters(ListViewQueryFilterContainer filter)
      {
         base.AddStandardFilters(filter);
         // The cast to CHAR(2) keeps just the first two characters of the reference, so "FC0012"
         // matches but "XFC1" does not.
         filter.Add(new ListViewQueryFilterSettings("CAST(HDR.Reference AS CHAR(2))", "='FC'"));
      }


      
   } //End of class ListViewFinanceChargesMap

} //End of namespace Sage.Zenvato.DataAccess.Query
