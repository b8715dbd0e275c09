/*
 * Column names for company records as exact lower-camel strings, plus the allowed company type
 * values. Each parent or primary contact link appears twice: once as an ERP key and once as a
 * network id.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class CompanyColumns
    {
        public const string ErpKey = "erpKey";

        public const string CompanyName = "companyName";

        public const string CompanyType = "companyType";

        public const string IsActive = "isActive";

        public const string NetworkId = "networkId";

        public const string ParentCompanyErpKey = "parentCompanyErpKey";

        public const string ParentCompanyNetworkId = "parentCompanyNetworkId";

        public const string DefaultCurrencyCode = "defaultCurrencyCode";

        public const string CompanyLogoUrl = "companyLogoUrl";

        public const string PrimaryContactErpKey = "primaryContactErpKey";

        public const string PrimaryContactNetworkId = "primaryContactNetworkId";

        public const string Address1 = "address1";

        public const string Address2 = "address2";

        public const string City = "city";

        public const string StateRegion = "stateRegion";

        public const string PostalCode = "postalCode";

        public const string Country = "country";

        /// <summary>
        /// Here the strings are "phoneNumber" and "faxNumber", whereas ContactColumns uses "phone"
        /// and "fax".
        /// </summary>
        public const string PhoneNumber = "phoneNumber";

        public const string FaxNumber = "faxNumber";

        public const string Created = "created";

        public const string Modified = "modified";

        public const string TaxId = "taxId";

        public const string DunsNumber = "dunsNumber";

        public const string PreferredDeliveryMethod = "preferredDeliveryMethod";

        public const string EmailAddress = "emailAddress";

        public const string ExternalReference = "externalReference";

        public const string CompanyRegistrationNumber = "companyRegistrationNumber";

        public const string OnMatchAction = "onMatchAction";
    }

    /// <summary>
    /// Type values written into the companyType column.
    /// </summary>
    internal static class CompanyTypes
    {
        public const string Company = "Company";

        public const string Group = "Group";

        public const string Customer = "Customer";

        public const string Vendor = "Vendor";

        /// <summary>
        /// The value contains a space, unlike the underscore in the constant's name.
        /// </summary>
        public const string Third_Party = "Third Party";
    }
}
