/*
 * Resource names, mostly plural collection names. The constant names do not always match their
 * strings: CUSTOMER is contacts, RECEIPT is contact_payments, ACCOUNT is ledger_accounts, and
 * COMPANY is the singular business.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanResourceNames
    {
        public const string COMPANY = "business";
        public const string CUSTOMER = "contacts";
        public const string ACCOUNT = "ledger_accounts";
        public const string PRODUCT = "products";
        public const string SERVICE = "services";
        public const string INVOICE = "sales_invoices";
        public const string CONTACT_PERSONS = "contact_persons";
        public const string ADDRESSES = "addresses";
        public const string TAX_RATES = "tax_rates";
        public const string RECEIPT = "contact_payments";
        public const string BANK_ACCOUNT = "bank_accounts";
        public const string PRODUCT_PRICE_TYPES = "product_sales_price_types";
        public const string SERVICE_RATE_TYPES = "service_rate_types";
    }
}
