/*
 * Lists the phase fields a query can name. PhaseID to LastUpdateCounter take 0 to 7 from their
 * order and the rest are numbered 8 to 17, so IsActive and IsInactive are separate values.
 */
namespace Sage.Zenvato.DataTypes.QueryEnums
{
    public enum PhaseQueryProperty
    {
        PhaseID,
        PhaseRecordNumber,
        PhaseDescription,
        CostType,
        HasCostCodes,
        PhaseIsInactive,
        GUID,
        LastUpdateCounter,
        // Members the callers in 050 use; their values follow the highest above.
        BudgetItemType = 8,
        CanPostBudget = 9,
        CanPostEarnedRevenue = 10,
        Description = 11,
        IsActive = 12,
        IsInactive = 13,
        Name = 14,
        RecordNumber = 15,
        SequencePhaseType = 16,
        Type = 17,
    }
}
