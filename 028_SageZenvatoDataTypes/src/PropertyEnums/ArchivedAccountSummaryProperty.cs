/*
 * Indexes ten fields, 0 to 9. Balance_ at 3 to 5 and PurgedBalance_ at 7 to 9 each run credit,
 * debit, net.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    public enum ArchivedAccountSummaryProperty
    {
        AccountGuid,
        ArchivedPeriod,
        IsBegBal,
        Balance_Credit,
        Balance_Debit,
        Balance_Net,
        HasPurgedTrx,
        PurgedBalance_Credit,
        PurgedBalance_Debit,
        PurgedBalance_Net,
    }
}
