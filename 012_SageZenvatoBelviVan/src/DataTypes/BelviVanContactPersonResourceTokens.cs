/*
 * String tokens for contact person fields: the type-ids field name with its ACCOUNTS value, plus
 * the telephone and mobile field names.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanContactPersonResourceTokens
    {
        #region Constants

        public const string CONTACT_PERSON_TYPE_IDS = "contact_person_type_ids";
        public const string CONTACT_PERSON_TYPE_IDS_VALUE = "ACCOUNTS";
        public const string TELEPHONE = "telephone";
        public const string MOBILE = "mobile";

        #endregion
    }
}
