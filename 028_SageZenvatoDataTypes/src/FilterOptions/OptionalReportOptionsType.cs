/*
 * Names the optional settings a report can carry, one member per setting, numbered from zero by
 * position. None takes 0, which is also the value of any unset field of this type.
 */
namespace Sage.Zenvato.DataTypes.FilterOptions
{
  public enum OptionalReportOptionsType
  {
    None,
    ShowExpiredInsurancePolicies,
    UseInsuranceTypes,
    InsuranceType,
    ShowOnePerPage,
    UsingAccuralBasisAccountingMethod,
    IncludeInventoryWithNoActivity,
    InventoryItemClassIdx,
    SetQtyType,
    SubtotalByGLAcnt,
    IncludeBalanceForward,
    IncludeRetainageAcnts,
    HidePeriodSubtotal,
    UseCustomDates,
    VarianceOption,
    IncludeAllCashAcnts,
    IncludeNumberTransactions,
    RecordedBy,
    ShowOnlyTotals,
    CalculationName,
    CheckFieldIdx,
    AdjustFieldIdx,
    PrepareEntries,
    StateTaxCode,
    SelectedAuthority,
    AccountId,
    UseBudgetGuid1,
    UseBudgetGuid2,
    UseDefaultLimits
  }
}
