namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Both is 2, by position.
    /// </summary>
    public enum PostStatusFilterType
    {
        Unposted,
        Posted,
        Both,
        // Members the callers in 050 use; their values follow the highest above.
        All = 3,
        Ignore = 4,
        PostAndUnPost = 5,
        PostOnly = 6,
        PostedOnly = 7,
        UnPostOnly = 8,
        UnpostedOnly = 9,
    }
}
