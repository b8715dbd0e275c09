namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Values follow declaration order with none pinned, so reordering changes any stored or
    /// compared value.
    /// </summary>
    public enum PhaseQueryProperty
    {
        PhaseID,
        PhaseRecordNumber,
        PhaseDescription,
        CostType,
        HasCostCodes,
        PhaseIsInactive,
        GUID,
        LastUpdateCounter
    }
}
