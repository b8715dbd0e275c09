/*
 * Field and entity names for products and services. It includes the nested price fields:
 * sales_prices with price and price_includes_tax for products, and sales_rates with rate and
 * rate_includes_tax for services.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanInventoryResourceTokens
    {
        #region Constants

        /// <summary>
        /// ID is item_code rather than id, so inventory items are keyed by a different field name
        /// than customers.
        /// </summary>
        public const string ID = "item_code";
        public const string DESCRIPTION = "description";
        public const string PRODUCT_ENTITY_NAME = "product";
        public const string SERVICE_ENTITY_NAME = "service";
        public const string PRODUCT_PRICE_TYPES_ENTITY_NAME = "product_sales_price_type";
        public const string SERVICE_RATE_TYPES_ENTITY_NAME = "service_rate_type";
        public const string SALES_PRICES = "sales_prices";
        public const string PRODUCT_SALES_PRICE_TYPE_ID = "product_sales_price_type_id";
        public const string PRICE = "price";
        public const string PRICE_INCLUDES_TAX = "price_includes_tax";
        public const string SALES_RATES = "sales_rates";
        public const string SERVICE_RATE_TYPE_ID = "service_rate_type_id";
        public const string RATE = "rate";
        public const string RATE_INCLUDES_TAX = "rate_includes_tax";

        /// <summary>
        /// The only numeric constant in the class; every other member is a string.
        /// </summary>
        public const int NUM_PRICE_TYPE_MAX = 10;
        #endregion
    }
}
