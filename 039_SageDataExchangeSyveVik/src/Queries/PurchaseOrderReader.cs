/*
 * Typed reader for purchase order lists; the generic base receives the owning query, the list and
 * the prior delta state and does all the work.
 */
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public class PurchaseOrderReader : EntityListReader<PurchaseOrderList, PurchaseOrder>
    {
		public PurchaseOrderReader(DescribedQuery owner, PurchaseOrderList list, QueryDeltaState stateBefore)
            : base(owner, list, stateBefore)
		{
		}
	}
}
