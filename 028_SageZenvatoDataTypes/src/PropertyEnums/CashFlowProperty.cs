/*
 * Indexes cash flow fields at 0 to 10, then appends names that are either new values or aliases of
 * earlier ones.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    public enum CashFlowProperty
    {
        CashflowGuid,
        LastUpdateCounter,
        CashflowID,
        CashflowDescription,
        TransactionTypes,
        UseDueDate,
        UseInactiveAccount,
        AverageDayToPayForAll,
        AdjustedTotalBeginBalance,
        Notes,
        TimeFrame,
        // Members the callers in 050 use; their values follow the highest above.
        AdjTotalBeginBalance = 11,
        /// <summary>
        /// AvgDayToPayForAll is 12, which is distinct from AverageDayToPayForAll at 7.
        /// </summary>
        AvgDayToPayForAll = 12,
        /// <summary>
        /// These three names differ from earlier members only in letter case and share their
        /// values, 3, 0 and 2.
        /// </summary>
        CashFlowDescription = CashflowDescription,
        CashFlowGuid = CashflowGuid,
        CashFlowID = CashflowID,
        InactiveAccount = 13,
    }
}
