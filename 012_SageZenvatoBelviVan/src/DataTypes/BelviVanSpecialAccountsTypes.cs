/*
 * Fixed account numbers for the cash, checking, professional fees and other income accounts, and
 * the Cash and Check description strings.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanSpecialAccountNumbers
    {
        public const int CASH = 1020;
        public const int CHECKING = 1010;
        public const int PROFESSIONAL_FEES_ACCT_NUMBER = 4000;
        public const int OTHER_INCOME_ACCT_NUMBER = 4300;
    }

    public static class BelviVanSpecialAccountDescriptions
    {
        public const string CASH = "Cash";
        public const string CHECK = "Check";
    }
}
