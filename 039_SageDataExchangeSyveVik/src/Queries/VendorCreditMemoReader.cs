/*
 * Typed reader for vendor credit memo lists; the constructor hands the owning query, the list and
 * the delta state straight to the generic base.
 */
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public class VendorCreditMemoReader : EntityListReader<VendorCreditMemoList, VendorCreditMemo>
    {
		public VendorCreditMemoReader(DescribedQuery owner, VendorCreditMemoList list, QueryDeltaState stateBefore)
            : base(owner, list, stateBefore)
		{
		}
	}
}
