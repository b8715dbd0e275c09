/*
 * Typed reader for sales order lists; the constructor passes the owning query, the list and the
 * delta state straight to the generic base.
 */
using Sage.Zenvato.Domain.Entities;

namespace Sage.Data.Exchange.SyveVik.Queries
{
	public class SalesOrderReader : EntityListReader<SalesOrderList, SalesOrder>
    {
		public SalesOrderReader(DescribedQuery owner, SalesOrderList list, QueryDeltaState stateBefore)
            : base(owner, list, stateBefore)
		{
		}
	}
}
