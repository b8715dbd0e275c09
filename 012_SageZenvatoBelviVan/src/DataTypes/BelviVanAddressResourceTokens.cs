namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>
    /// Field names and the only values used for address resources.
    /// </summary>
    public static class BelviVanAddressResourceTokens
    {
        public const string NAME = "name";
        public const string IS_MAIN_ADDRESS = "is_main_address";
        public const string ADDRESS_TYPE_ID = "address_type_id";

        /// <summary>
        /// Values for Address type that we support
        /// </summary>
        public const string ADDRESS_TYPE_ID_DELIVERY = "DELIVERY";

        /// <summary>
        /// Only US country groups are sent or expected.
        /// </summary>
        public const string ADDRESS_COUNTRY_GROUP_ID = "country_group_id";

        /// <summary>
        /// Values for Country Group that we support
        /// </summary>
        public const string ADDRESS_COUNTRY_GROUP_ID_VALUE = "US";
    }
}
