/*
 * Field names and fixed values for customer records. It holds top-level names such as id and name,
 * dotted paths such as main_contact_person.telephone that reach into nested objects, and the Name
 * values given to the main and delivery addresses.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanCustomerResourceTokens
    {
        #region Constants
        /// <summary>
        /// Singular contact, while the CUSTOMER resource name in BelviVanResourceNames is the
        /// plural contacts.
        /// </summary>
        public const string UPLOAD_ENTITY_NAME = "contact";
        public const string ID = "id";
        public const string NAME = "name";
        public const string MAIN_CONTACT_PERSON = "main_contact_person";
        /// <summary>
        /// TELEPHONE and MOBILE are full dotted paths whose last segments match the bare telephone
        /// and mobile names in BelviVanContactPersonResourceTokens.
        /// </summary>
        public const string TELEPHONE = "main_contact_person.telephone";
        public const string MOBILE = "main_contact_person.mobile";
        public const string MAIN_ADDRESS = "main_address";
        public const string MAIN_ADDRESS_ID = "main_address.id";
        public const string DELIVERY_ADDRESS = "delivery_address";
        public const string DELIVERY_ADDRESS_ID = "delivery_address.id";
        public const string MAIN_ADDRESS_UPDATED_AT = "main_address.updated_at";
        public const string DELIVERY_ADDRESS_UPDATED_AT = "delivery_address.updated_at";
        public const string MAIN_CONTACT_UPDATED_AT = "main_contact_person.updated_at";
        public const string MAIN_CONTACT_ID = "main_contact_person.id";
        public const string CONTACT_TYPE_IDS = "contact_type_ids";

        /// <summary>
        /// Contains the Name value tag for Delivery address
        /// </summary>
        public const string DELIVERY_ADDRESS_NAME_VALUE = "Delivery Address";

        /// <summary>
        /// Contains the Name value tag for Main address
        /// </summary>
        public const string MAIN_ADDRESS_NAME_VALUE = "Main Address";

        #endregion
    }
}
