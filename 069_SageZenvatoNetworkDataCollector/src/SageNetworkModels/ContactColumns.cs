/*
 * Column names for contact records. Each contact links to its company both by ERP key and by
 * network id.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class ContactColumns
    {
        public const string ErpKey = "erpKey";

        public const string CompanyErpKey = "companyErpKey";

        public const string IsActive = "isActive";

        public const string OnMatchAction = "onMatchAction";

        public const string NetworkId = "networkId";

        public const string CompanyNetworkId = "companyNetworkId";

        public const string ContactName = "contactName";

        public const string ContactCode = "contactCode";

        public const string Locale = "locale";

        public const string Title = "title";

        public const string RoleCode = "roleCode";

        public const string EmailAddress = "emailAddress";

        /// <summary>
        /// The string is "phone" rather than "phoneNumber", as in CompanyColumns; FaxNumber below
        /// is likewise "fax".
        /// </summary>
        public const string PhoneNumber = "phone";

        public const string FaxNumber = "fax";

        public const string Address1 = "address1";

        public const string Address2 = "address2";

        public const string City = "city";

        public const string StateRegion = "stateRegion";

        public const string PostalCode = "postalCode";

        /// <summary>
        /// The contact column is "countryCode", where company records use "country".
        /// </summary>
        public const string CountryCode = "countryCode";

        public const string WebpageUrl = "webpageUrl";

        public const string PictureUrl = "pictureUrl";

        public const string Created = "created";

        public const string Modified = "modified";
    }
}
