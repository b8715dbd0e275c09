namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Unassigned is 0, the default value.
    /// </summary>
    public enum PRStatusTracking
    {
        Unassigned,
        Assigned,
        AssignedButNotUsed,
        // Members the callers in 093 use; their values follow the highest above.
        Active = 3,
        Both = 4,
        Defined = 5,
        Employee = 6,
        Employer = 7,
        External = 8,
        InProgress = 9,
        MarkedForCreate = 10,
        Modified = 11,
        NotUsed = 12,
        PRStatement = 13,
        Ready = 14,
        Saved = 15,
        Tracked = 16,
        Untracked = 17,
        Update = 18,
        Used = 19,
    }
}
