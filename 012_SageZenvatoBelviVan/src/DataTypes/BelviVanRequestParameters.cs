/*
 * Request parameter names and values: nested_attributes and attributes with the value all, a
 * contact_type_id filter with the value CUSTOMER, and an updated_or_created_since filter.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanRequestParameters
    {
        #region Constants

        public const string GETNESTED = "nested_attributes";
        public const string VALUE_ALL = "all";
        public const string CONTACTTYPE = "contact_type_id";
        public const string CONTACTTYPE_CUSTOMERS = "CUSTOMER";
        public const string UPDATED_OR_CREATED_SINCE = "updated_or_created_since";
        public const string ATTRIBUTES = "attributes";

        #endregion
    }
}
