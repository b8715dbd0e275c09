/*
 * Shared tokens for list responses and paging: $items and $next, page and items_per_page with a
 * start page and page size, plus common record field names.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanResourceTokens
    {
        #region Constants

        public const string ITEMS = "$items";
        public const string UPDATED_AT = "updated_at";
        public const string ACCOUNT_ENTITY = "ledger_account";
        public const string ITEMS_PER_PAGE = "items_per_page";
        /// <summary>
        /// Held as the string "180", while PAGE_START is the int 1.
        /// </summary>
        public const string MAX_SIZE_PER_PAGE = "180";
        public const string SOURCE_GUID = "source_guid";
        public const string DELIVERYADDRESS_FREEFRM = "delivery_address_free_form";
        public const string PAGE = "page";
        public const string NEXT = "$next";
        public const int PAGE_START = 1;
        public const string KEYGUID = "id";
        public const string KEYNAME = "displayed_as";
        public const string OWNER = "resource_owner_id";
        /// <summary>
        /// STATUS is a dotted path into a nested status object, unlike the flat names above it.
        /// </summary>
        public const string STATUS = "status.id";
        #endregion
    }
}
