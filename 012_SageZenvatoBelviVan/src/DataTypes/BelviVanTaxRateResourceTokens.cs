/*
 * Names of the No Tax and Tax Exempt rates, and the singular tax_rate entity name.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanTaxRateResourceTokens
    {
        public const string TAX_RATE_NATE_NO_TAX = "No Tax";
        public const string TAX_RATE_NATE_TAX_EXEMPT = "Tax Exempt";
        public const string UPLOAD_ENTITY_NAME = "tax_rate";
    }
}
