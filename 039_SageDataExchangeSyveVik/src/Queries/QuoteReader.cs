/*
 * Typed reader for quote lists; the owning query, the list and the delta state all go straight to
 * the generic base.
 */
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public class QuoteReader : EntityListReader<QuoteList, Quote>
    {
		public QuoteReader(DescribedQuery owner, QuoteList list, QueryDeltaState stateBefore)
            : base(owner, list, stateBefore)
		{
		}
	}
}
