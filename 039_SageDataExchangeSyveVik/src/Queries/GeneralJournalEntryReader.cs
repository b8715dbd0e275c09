/*
 * Reads a loaded general journal entry list, handing owner query, list and prior delta state to
 * EntityListReader unchanged.
 */
namespace Sage.Data.Exchange.SyveVik.Queries
{
    public class GeneralJournalEntryReader : EntityListReader<GeneralJournalEntryList, Zenvato.Domain.Entities.GeneralJournalEntry>
    {
        public GeneralJournalEntryReader(DescribedQuery owner, GeneralJournalEntryList list, QueryDeltaState stateBefore) : base(owner, list, stateBefore)
        { }
    }
}
