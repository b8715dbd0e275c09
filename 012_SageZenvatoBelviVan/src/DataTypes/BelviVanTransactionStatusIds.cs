/*
 * Status id strings for void and draft transactions.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanTransactionStatusIds
    {
        public const string STATUS_ID_VOID = "VOID";
        public const string STATUS_ID_DRAFT = "DRAFT";
    }
}
