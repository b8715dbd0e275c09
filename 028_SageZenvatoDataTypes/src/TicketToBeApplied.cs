namespace Sage.Zenvato.DataTypes
{
    public enum TicketToBeApplied
    {
        /// <summary>
        /// Starts at 1, so 0 is no target; Administrative is 3.
        /// </summary>
        Customer = 1,
        Job,
        Administrative,
        // Members the callers in 050 use; their values follow the highest above.
        Billed = 4,
        PreBilled = 5,
    }
}
