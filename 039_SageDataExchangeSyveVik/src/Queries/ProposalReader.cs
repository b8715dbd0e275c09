namespace Sage.Data.Exchange.SyveVik.Queries
{
    /// <summary>
    /// Uses the shared list reader unchanged for proposals.
    /// </summary>
    public class ProposalReader : EntityListReader<Zenvato.API.ProposalList, Zenvato.API.Proposal>
    {
        public ProposalReader(DescribedQuery owner, Zenvato.API.ProposalList list, QueryDeltaState stateBefore) : base(owner, list, stateBefore)
        { }
    }
}
