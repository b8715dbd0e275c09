namespace Sage.Data.Exchange.SyveVik.Queries
{
    /// <summary>
    /// Uses the shared list reader unchanged for customer credit memos.
    /// </summary>
    public class CustomerCreditMemoReader : EntityListReader<Zenvato.API.CustomerCreditMemoList, Zenvato.API.CustomerCreditMemo>
    {
        public CustomerCreditMemoReader(DescribedQuery owner, Zenvato.API.CustomerCreditMemoList list, QueryDeltaState stateBefore) : base(owner, list, stateBefore)
        { }
    }
}
