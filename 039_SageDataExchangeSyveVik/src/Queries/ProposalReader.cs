/*
 * Reads a loaded proposal list, passing owner, list and prior delta state to EntityListReader.
 */
namespace Sage.Data.Exchange.SyveVik.Queries
{
    public class ProposalReader : EntityListReader<ProposalList, Zenvato.Domain.Entities.Proposal>
    {
        public ProposalReader(DescribedQuery owner, ProposalList list, QueryDeltaState stateBefore) : base(owner, list, stateBefore)
        { }
    }
}
