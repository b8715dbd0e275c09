namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// All is 0, so a default value applies no open or closed filter.
    /// </summary>
    public enum OpenStatusFilterType
    {
        All,
        Open,
        Closed
    }
}
