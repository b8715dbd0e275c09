/*
 * String names for four account types, each equal to its own identifier: SALES, OTHER_INCOME,
 * DIRECT_EXPENSES and BANK.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanAccountTypes
    {
        public const string SALES = "SALES";
        public const string OTHER_INCOME = "OTHER_INCOME";
        public const string DIRECT_EXPENSES = "DIRECT_EXPENSES";
        public const string BANK = "BANK";
    }
}
