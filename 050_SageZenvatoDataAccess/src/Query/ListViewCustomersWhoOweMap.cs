using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This class is used to map the query results to the columns of the list view 
    /// </summary>
    public class ListViewCustomersWhoOweMap : ListViewSalesInvoicesMap
    {
        public ListViewCustomersWhoOweMap()
        {
            
        }

        /// <summary>
        /// This method is called by the query executor to add in predefined filters to the query.  In this 
        /// case the query returns only invoices
        /// this query uses this mapper where need a customer object instead of a invoice object
        /// </summary>
        /// <param name="filter"></param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // These standard filters cover posted entries with journal types 8 or 10 that still
            // have an unpaid remainder. Partner and shadow rows are excluded. All are added ahead
            // of the user's filters and joined with AND.
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", " in (8, 10)"));
            filter.Add(new ListViewQueryFilterSettings("HDR.MainAmount-HDR.AmountPaid", "<>0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.TrxIsPosted", "=1"));
            //AR Partner Transactions
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            //Shadow Transactions
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
        }

        /// <summary>
        ///  This method is used to initialize the mapper and specify all aliases
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // The base sales invoice columns are registered first, and the three below are added
            // after them.
            base.BuildSchemaMap();
            
            //Override Part
            AddSchemaMap("HDR.DateDue", "DueDate", 0);
            AddSchemaMap("HDR.IsBegBal", "BegBal", 0);
            AddSchemaMap("CUST.Customer_Bill_Name", "CustomerBillName", 0);
        }
    }
}
