/*
 * Reads a loaded customer credit memo list, handing owner query, list and prior delta state to
 * EntityListReader unchanged.
 */
namespace Sage.Data.Exchange.SyveVik.Queries
{
    public class CustomerCreditMemoReader : EntityListReader<CustomerCreditMemoList, Zenvato.Domain.Entities.CustomerCreditMemo>
    {
        public CustomerCreditMemoReader(DescribedQuery owner, CustomerCreditMemoList list, QueryDeltaState stateBefore) : base(owner, list, stateBefore)
        { }
    }
}
