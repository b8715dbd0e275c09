/*
 * Chooses between accrual and cash-basis accounting methods.
 */
namespace Sage.Zenvato.Domain.DataTypes
{
    public enum AccountingMethodType
    {
        Accrual,
        CashBasis
    }
}
