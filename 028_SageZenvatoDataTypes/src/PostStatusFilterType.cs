namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Both is 2, by position.
    /// </summary>
    public enum PostStatusFilterType
    {
        Unposted,
        Posted,
        Both
    }
}
