/*
 * Indexes eight fields by position, from CashflowAccountGuid at 0 to Include at 7.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    public enum CashFlowAccountProperty
    {
        CashflowAccountGuid,
        CashflowGuid,
        AccountNumber,
        AccountID,
        AccountDescription,
        BeginBalance,
        OriginalBalance,
        Include,
    }
}
