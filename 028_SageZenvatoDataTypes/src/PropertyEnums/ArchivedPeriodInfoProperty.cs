namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// DateRange_From and DateRange_To flatten one range; values run in order from 0.
    /// </summary>
    public enum ArchivedPeriodInfoProperty
    {
        ArchivedPeriod,
        DateRange_From,
        DateRange_To,
        HasPurgedTrx,
        // Members the callers in 050 use; their values follow the highest above.
        EndDate = 4,
        StartDate = 5,
    }
}
