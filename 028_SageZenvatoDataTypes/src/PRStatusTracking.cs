namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Unassigned is 0, the default value.
    /// </summary>
    public enum PRStatusTracking
    {
        Unassigned,
        Assigned,
        AssignedButNotUsed
    }
}
