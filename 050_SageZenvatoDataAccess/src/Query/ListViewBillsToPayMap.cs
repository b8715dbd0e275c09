/*
 * Narrows the purchase list view to posted bills that are still open. It adds fixed header filters
 * and extends the purchase schema with an always-selected beginning-balance flag.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewBillsToPayMap : ListViewPurchaseMap
    {
        public ListViewBillsToPayMap()
            : base()
        {
        }
		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
			filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=11"));
			// Keeps only headers whose main amount minus amount paid is nonzero.
			filter.Add(new ListViewQueryFilterSettings("HDR.MainAmount-HDR.AmountPaid", "<>0"));
			filter.Add(new ListViewQueryFilterSettings("HDR.TrxIsPosted", "=1"));
			filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
			filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
		} 
		protected override void BuildSchemaMap()
        {
			base.BuildSchemaMap();
            this.AddSchemaMap("HDR.IsBegBal", "BegBal", -1);
        }
    }
}
