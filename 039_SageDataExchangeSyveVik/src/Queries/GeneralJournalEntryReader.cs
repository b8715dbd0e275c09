namespace Sage.Data.Exchange.SyveVik.Queries
{
    /// <summary>
    /// Uses the shared list reader unchanged for journal entries.
    /// </summary>
    public class GeneralJournalEntryReader : EntityListReader<Zenvato.API.GeneralJournalEntryList, Zenvato.API.GeneralJournalEntry>
    {
        public GeneralJournalEntryReader(DescribedQuery owner, Zenvato.API.GeneralJournalEntryList list, QueryDeltaState stateBefore) : base(owner, list, stateBefore)
        { }
    }
}
