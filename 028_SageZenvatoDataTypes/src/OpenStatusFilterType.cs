namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// All is 0, so a default value applies no open or closed filter.
    /// </summary>
    public enum OpenStatusFilterType
    {
        All,
        Open,
        Closed,
        // Members the callers in 050 use; their values follow the highest above.
        ClosedOnly = 3,
        Ignore = 4,
        OpenOnly = 5,
    }
}
