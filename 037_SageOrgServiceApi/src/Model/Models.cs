// Models of the organisation-service REST client (generated client code missing from the first commit;
// rebuilt from the members the hand-written API layer reads and writes).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.OrgService.Model
{
    [DataContract]
    public partial class V1GetBusinessByIdResponseModel
    {
        public V1GetBusinessByIdResponseModel(Guid? Id = default(Guid?), string Name = default(string), string DisplayName = default(string), string Telephone = default(string), string Mobile = default(string), string Website = default(string), string RegisteredLocation = default(string), string RegistrationNumber = default(string), string TaxNumber = default(string), string RegisteredCountry = default(string), string ExternalId = default(string), string ExternalSource = default(string), Guid? TemplateId = default(Guid?), string CountryCode = default(string), string Identifier = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object BusinessSettings = default(object), Guid? AccountId = default(Guid?))
        {
            this.Id = Id;
            this.Name = Name;
            this.DisplayName = DisplayName;
            this.Telephone = Telephone;
            this.Mobile = Mobile;
            this.Website = Website;
            this.RegisteredLocation = RegisteredLocation;
            this.RegistrationNumber = RegistrationNumber;
            this.TaxNumber = TaxNumber;
            this.RegisteredCountry = RegisteredCountry;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.TemplateId = TemplateId;
            this.CountryCode = CountryCode;
            this.Identifier = Identifier;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.BusinessSettings = BusinessSettings;
            this.AccountId = AccountId;
        }

        public V1GetBusinessByIdResponseModel() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        [DataMember(Name = "telephone", EmitDefaultValue = false)]
        public string Telephone { get; set; }

        [DataMember(Name = "mobile", EmitDefaultValue = false)]
        public string Mobile { get; set; }

        [DataMember(Name = "website", EmitDefaultValue = false)]
        public string Website { get; set; }

        [DataMember(Name = "registeredLocation", EmitDefaultValue = false)]
        public string RegisteredLocation { get; set; }

        [DataMember(Name = "registrationNumber", EmitDefaultValue = false)]
        public string RegistrationNumber { get; set; }

        [DataMember(Name = "taxNumber", EmitDefaultValue = false)]
        public string TaxNumber { get; set; }

        [DataMember(Name = "registeredCountry", EmitDefaultValue = false)]
        public string RegisteredCountry { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

        [DataMember(Name = "templateId", EmitDefaultValue = false)]
        public Guid? TemplateId { get; set; }

        [DataMember(Name = "countryCode", EmitDefaultValue = false)]
        public string CountryCode { get; set; }

        [DataMember(Name = "identifier", EmitDefaultValue = false)]
        public string Identifier { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "businessSettings", EmitDefaultValue = false)]
        public object BusinessSettings { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

    }

    [DataContract]
    public partial class V1GetBusinessByExternalIdAndSource
    {
        public V1GetBusinessByExternalIdAndSource(Guid? Id = default(Guid?), string Name = default(string), string DisplayName = default(string), string Telephone = default(string), string Mobile = default(string), string Website = default(string), string RegisteredLocation = default(string), string RegistrationNumber = default(string), string TaxNumber = default(string), string RegisteredCountry = default(string), string ExternalId = default(string), string ExternalSource = default(string), Guid? TemplateId = default(Guid?), string CountryCode = default(string), string Identifier = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object BusinessSettings = default(object), Guid? AccountId = default(Guid?))
        {
            this.Id = Id;
            this.Name = Name;
            this.DisplayName = DisplayName;
            this.Telephone = Telephone;
            this.Mobile = Mobile;
            this.Website = Website;
            this.RegisteredLocation = RegisteredLocation;
            this.RegistrationNumber = RegistrationNumber;
            this.TaxNumber = TaxNumber;
            this.RegisteredCountry = RegisteredCountry;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.TemplateId = TemplateId;
            this.CountryCode = CountryCode;
            this.Identifier = Identifier;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.BusinessSettings = BusinessSettings;
            this.AccountId = AccountId;
        }

        public V1GetBusinessByExternalIdAndSource() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        [DataMember(Name = "telephone", EmitDefaultValue = false)]
        public string Telephone { get; set; }

        [DataMember(Name = "mobile", EmitDefaultValue = false)]
        public string Mobile { get; set; }

        [DataMember(Name = "website", EmitDefaultValue = false)]
        public string Website { get; set; }

        [DataMember(Name = "registeredLocation", EmitDefaultValue = false)]
        public string RegisteredLocation { get; set; }

        [DataMember(Name = "registrationNumber", EmitDefaultValue = false)]
        public string RegistrationNumber { get; set; }

        [DataMember(Name = "taxNumber", EmitDefaultValue = false)]
        public string TaxNumber { get; set; }

        [DataMember(Name = "registeredCountry", EmitDefaultValue = false)]
        public string RegisteredCountry { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

        [DataMember(Name = "templateId", EmitDefaultValue = false)]
        public Guid? TemplateId { get; set; }

        [DataMember(Name = "countryCode", EmitDefaultValue = false)]
        public string CountryCode { get; set; }

        [DataMember(Name = "identifier", EmitDefaultValue = false)]
        public string Identifier { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "businessSettings", EmitDefaultValue = false)]
        public object BusinessSettings { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

    }

    [DataContract]
    public partial class V1GetBusinessInformationResponseModel
    {
        public V1GetBusinessInformationResponseModel(Guid? AccountId = default(Guid?), V1GetBusinessInformationResponseModelBusiness Business = default(V1GetBusinessInformationResponseModelBusiness), V1GetBusinessInformationResponseModelOwner Owner = default(V1GetBusinessInformationResponseModelOwner), List<V1GetBusinessInformationResponseModelProductInstances> ProductInstances = default(List<V1GetBusinessInformationResponseModelProductInstances>))
        {
            this.AccountId = AccountId;
            this.Business = Business;
            this.Owner = Owner;
            this.ProductInstances = ProductInstances;
        }

        public V1GetBusinessInformationResponseModel() { }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "business", EmitDefaultValue = false)]
        public V1GetBusinessInformationResponseModelBusiness Business { get; set; }

        [DataMember(Name = "owner", EmitDefaultValue = false)]
        public V1GetBusinessInformationResponseModelOwner Owner { get; set; }

        [DataMember(Name = "productInstances", EmitDefaultValue = false)]
        public List<V1GetBusinessInformationResponseModelProductInstances> ProductInstances { get; set; }

    }

    [DataContract]
    public partial class V1GetBusinessInformationResponseModelBusiness
    {
        public V1GetBusinessInformationResponseModelBusiness(Guid? Id = default(Guid?), string Name = default(string), string DisplayName = default(string), string Telephone = default(string), string Mobile = default(string), string Website = default(string), Guid? AccountId = default(Guid?), string ExternalSource = default(string), string ExternalId = default(string), string RegistrationNumber = default(string), string TaxNumber = default(string), string RegisteredCountry = default(string), string RegisteredLocation = default(string), Guid? TemplateId = default(Guid?), string BusinessTypeCode = default(string), string CountryCode = default(string), string Identifier = default(string), bool? IsAccountant = default(bool?), List<V1GetBusinessInformationResponseModelBusinessRelatedAccountants> RelatedAccountants = default(List<V1GetBusinessInformationResponseModelBusinessRelatedAccountants>), List<V1GetTenantInformationResponseModelBusinessAddresses> Addresses = default(List<V1GetTenantInformationResponseModelBusinessAddresses>), DateTime? CreatedAt = default(DateTime?))
        {
            this.Id = Id;
            this.Name = Name;
            this.DisplayName = DisplayName;
            this.Telephone = Telephone;
            this.Mobile = Mobile;
            this.Website = Website;
            this.AccountId = AccountId;
            this.ExternalSource = ExternalSource;
            this.ExternalId = ExternalId;
            this.RegistrationNumber = RegistrationNumber;
            this.TaxNumber = TaxNumber;
            this.RegisteredCountry = RegisteredCountry;
            this.RegisteredLocation = RegisteredLocation;
            this.TemplateId = TemplateId;
            this.BusinessTypeCode = BusinessTypeCode;
            this.CountryCode = CountryCode;
            this.Identifier = Identifier;
            this.IsAccountant = IsAccountant;
            this.RelatedAccountants = RelatedAccountants;
            this.Addresses = Addresses;
            this.CreatedAt = CreatedAt;
        }

        public V1GetBusinessInformationResponseModelBusiness() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        [DataMember(Name = "telephone", EmitDefaultValue = false)]
        public string Telephone { get; set; }

        [DataMember(Name = "mobile", EmitDefaultValue = false)]
        public string Mobile { get; set; }

        [DataMember(Name = "website", EmitDefaultValue = false)]
        public string Website { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "registrationNumber", EmitDefaultValue = false)]
        public string RegistrationNumber { get; set; }

        [DataMember(Name = "taxNumber", EmitDefaultValue = false)]
        public string TaxNumber { get; set; }

        [DataMember(Name = "registeredCountry", EmitDefaultValue = false)]
        public string RegisteredCountry { get; set; }

        [DataMember(Name = "registeredLocation", EmitDefaultValue = false)]
        public string RegisteredLocation { get; set; }

        [DataMember(Name = "templateId", EmitDefaultValue = false)]
        public Guid? TemplateId { get; set; }

        [DataMember(Name = "businessTypeCode", EmitDefaultValue = false)]
        public string BusinessTypeCode { get; set; }

        [DataMember(Name = "countryCode", EmitDefaultValue = false)]
        public string CountryCode { get; set; }

        [DataMember(Name = "identifier", EmitDefaultValue = false)]
        public string Identifier { get; set; }

        [DataMember(Name = "isAccountant", EmitDefaultValue = false)]
        public bool? IsAccountant { get; set; }

        [DataMember(Name = "relatedAccountants", EmitDefaultValue = false)]
        public List<V1GetBusinessInformationResponseModelBusinessRelatedAccountants> RelatedAccountants { get; set; }

        [DataMember(Name = "addresses", EmitDefaultValue = false)]
        public List<V1GetTenantInformationResponseModelBusinessAddresses> Addresses { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

    }

    [DataContract]
    public partial class V1GetBusinessInformationResponseModelBusinessRelatedAccountants
    {
        public V1GetBusinessInformationResponseModelBusinessRelatedAccountants(Guid? BusinessId = default(Guid?), Guid? AccountId = default(Guid?), string Type = default(string), string OwnerUserEmail = default(string), Guid? OwnerUserId = default(Guid?))
        {
            this.BusinessId = BusinessId;
            this.AccountId = AccountId;
            this.Type = Type;
            this.OwnerUserEmail = OwnerUserEmail;
            this.OwnerUserId = OwnerUserId;
        }

        public V1GetBusinessInformationResponseModelBusinessRelatedAccountants() { }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "ownerUserEmail", EmitDefaultValue = false)]
        public string OwnerUserEmail { get; set; }

        [DataMember(Name = "ownerUserId", EmitDefaultValue = false)]
        public Guid? OwnerUserId { get; set; }

    }

    [DataContract]
    public partial class V1GetTenantInformationResponseModelBusinessAddresses
    {
        public V1GetTenantInformationResponseModelBusinessAddresses(Guid? Id = default(Guid?), string Type = default(string), string Line1 = default(string), string Line2 = default(string), string City = default(string), string State = default(string), string County = default(string), string Postcode = default(string), string Country = default(string), DateTime? CreatedAt = default(DateTime?))
        {
            this.Id = Id;
            this.Type = Type;
            this.Line1 = Line1;
            this.Line2 = Line2;
            this.City = City;
            this.State = State;
            this.County = County;
            this.Postcode = Postcode;
            this.Country = Country;
            this.CreatedAt = CreatedAt;
        }

        public V1GetTenantInformationResponseModelBusinessAddresses() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "line1", EmitDefaultValue = false)]
        public string Line1 { get; set; }

        [DataMember(Name = "line2", EmitDefaultValue = false)]
        public string Line2 { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "state", EmitDefaultValue = false)]
        public string State { get; set; }

        [DataMember(Name = "county", EmitDefaultValue = false)]
        public string County { get; set; }

        [DataMember(Name = "postcode", EmitDefaultValue = false)]
        public string Postcode { get; set; }

        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

    }

    [DataContract]
    public partial class V1GetBusinessInformationResponseModelOwner
    {
        public V1GetBusinessInformationResponseModelOwner(Guid? Id = default(Guid?), string Email = default(string), string FirstName = default(string), string LastName = default(string), string Locale = default(string), string ExternalSource = default(string), string ExternalId = default(string), string Platform = default(string), DateTime? CreatedAt = default(DateTime?), List<V1GetBusinessInformationResponseModelOwnerUserAuths> UserAuths = default(List<V1GetBusinessInformationResponseModelOwnerUserAuths>))
        {
            this.Id = Id;
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Locale = Locale;
            this.ExternalSource = ExternalSource;
            this.ExternalId = ExternalId;
            this.Platform = Platform;
            this.CreatedAt = CreatedAt;
            this.UserAuths = UserAuths;
        }

        public V1GetBusinessInformationResponseModelOwner() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "platform", EmitDefaultValue = false)]
        public string Platform { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "userAuths", EmitDefaultValue = false)]
        public List<V1GetBusinessInformationResponseModelOwnerUserAuths> UserAuths { get; set; }

    }

    [DataContract]
    public partial class V1GetBusinessInformationResponseModelOwnerUserAuths
    {
        public V1GetBusinessInformationResponseModelOwnerUserAuths(string ProviderId = default(string), string ProviderType = default(string), string PrincipalId = default(string), DateTime? CreatedAt = default(DateTime?))
        {
            this.ProviderId = ProviderId;
            this.ProviderType = ProviderType;
            this.PrincipalId = PrincipalId;
            this.CreatedAt = CreatedAt;
        }

        public V1GetBusinessInformationResponseModelOwnerUserAuths() { }

        [DataMember(Name = "providerId", EmitDefaultValue = false)]
        public string ProviderId { get; set; }

        [DataMember(Name = "providerType", EmitDefaultValue = false)]
        public string ProviderType { get; set; }

        [DataMember(Name = "principalId", EmitDefaultValue = false)]
        public string PrincipalId { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

    }

    [DataContract]
    public partial class V1GetBusinessInformationResponseModelProductInstances
    {
        public V1GetBusinessInformationResponseModelProductInstances(Guid? Id = default(Guid?), Guid? AccountId = default(Guid?), Guid? TenantId = default(Guid?), string ProductCode = default(string), string Status = default(string), bool? IsTrial = default(bool?), bool? IsExpired = default(bool?), DateTime? ExpiresAt = default(DateTime?), DateTime? CreatedAt = default(DateTime?), List<V1GetTenantInformationResponseModelSubscriptions> Subscriptions = default(List<V1GetTenantInformationResponseModelSubscriptions>), string LaunchUrl = default(string))
        {
            this.Id = Id;
            this.AccountId = AccountId;
            this.TenantId = TenantId;
            this.ProductCode = ProductCode;
            this.Status = Status;
            this.IsTrial = IsTrial;
            this.IsExpired = IsExpired;
            this.ExpiresAt = ExpiresAt;
            this.CreatedAt = CreatedAt;
            this.Subscriptions = Subscriptions;
            this.LaunchUrl = LaunchUrl;
        }

        public V1GetBusinessInformationResponseModelProductInstances() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "isTrial", EmitDefaultValue = false)]
        public bool? IsTrial { get; set; }

        [DataMember(Name = "isExpired", EmitDefaultValue = false)]
        public bool? IsExpired { get; set; }

        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "subscriptions", EmitDefaultValue = false)]
        public List<V1GetTenantInformationResponseModelSubscriptions> Subscriptions { get; set; }

        [DataMember(Name = "launchUrl", EmitDefaultValue = false)]
        public string LaunchUrl { get; set; }

    }

    [DataContract]
    public partial class V1GetTenantInformationResponseModelSubscriptions
    {
        public V1GetTenantInformationResponseModelSubscriptions(Guid? Id = default(Guid?), Guid? ManagingAccountId = default(Guid?), string SubscriptionId = default(string), string Status = default(string), string BackOfficeId = default(string), string BackOfficeSource = default(string), string BackOfficeSalesPartner = default(string), bool? IsTrial = default(bool?), bool? IsExpired = default(bool?), DateTime? ExpiresAt = default(DateTime?), DateTime? CreatedAt = default(DateTime?), List<V1GetTenantInformationResponseModelLicenses> Licenses = default(List<V1GetTenantInformationResponseModelLicenses>))
        {
            this.Id = Id;
            this.ManagingAccountId = ManagingAccountId;
            this.SubscriptionId = SubscriptionId;
            this.Status = Status;
            this.BackOfficeId = BackOfficeId;
            this.BackOfficeSource = BackOfficeSource;
            this.BackOfficeSalesPartner = BackOfficeSalesPartner;
            this.IsTrial = IsTrial;
            this.IsExpired = IsExpired;
            this.ExpiresAt = ExpiresAt;
            this.CreatedAt = CreatedAt;
            this.Licenses = Licenses;
        }

        public V1GetTenantInformationResponseModelSubscriptions() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "managingAccountId", EmitDefaultValue = false)]
        public Guid? ManagingAccountId { get; set; }

        [DataMember(Name = "subscriptionId", EmitDefaultValue = false)]
        public string SubscriptionId { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "backOfficeId", EmitDefaultValue = false)]
        public string BackOfficeId { get; set; }

        [DataMember(Name = "backOfficeSource", EmitDefaultValue = false)]
        public string BackOfficeSource { get; set; }

        [DataMember(Name = "backOfficeSalesPartner", EmitDefaultValue = false)]
        public string BackOfficeSalesPartner { get; set; }

        [DataMember(Name = "isTrial", EmitDefaultValue = false)]
        public bool? IsTrial { get; set; }

        [DataMember(Name = "isExpired", EmitDefaultValue = false)]
        public bool? IsExpired { get; set; }

        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "licenses", EmitDefaultValue = false)]
        public List<V1GetTenantInformationResponseModelLicenses> Licenses { get; set; }

    }

    [DataContract]
    public partial class V1GetTenantInformationResponseModelLicenses
    {
        public V1GetTenantInformationResponseModelLicenses(Guid? Id = default(Guid?), string ProductCode = default(string), string ProductLicenseType = default(string), DateTime? ExpiresAt = default(DateTime?), bool? IsTrial = default(bool?), bool? IsExpired = default(bool?), DateTime? CreatedAt = default(DateTime?))
        {
            this.Id = Id;
            this.ProductCode = ProductCode;
            this.ProductLicenseType = ProductLicenseType;
            this.ExpiresAt = ExpiresAt;
            this.IsTrial = IsTrial;
            this.IsExpired = IsExpired;
            this.CreatedAt = CreatedAt;
        }

        public V1GetTenantInformationResponseModelLicenses() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

        [DataMember(Name = "productLicenseType", EmitDefaultValue = false)]
        public string ProductLicenseType { get; set; }

        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        [DataMember(Name = "isTrial", EmitDefaultValue = false)]
        public bool? IsTrial { get; set; }

        [DataMember(Name = "isExpired", EmitDefaultValue = false)]
        public bool? IsExpired { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

    }

    [DataContract]
    public partial class V1UpdateBusinessRequestModel
    {
    }

    [DataContract]
    public partial class V1AddBusinessAddressesRequestModel
    {
    }

    [DataContract]
    public partial class V1AddBusinessAddressesResponseModel
    {
        public V1AddBusinessAddressesResponseModel(Guid? Id = default(Guid?))
        {
            this.Id = Id;
        }

        public V1AddBusinessAddressesResponseModel() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

    }

    [DataContract]
    public partial class V1UpdateBusinessAddressRequestModel
    {
    }

    [DataContract]
    public partial class InlineResponse20025
    {
        public InlineResponse20025(Guid? Id = default(Guid?), Guid? BusinessId = default(Guid?), string Type = default(string), string Line1 = default(string), string Line2 = default(string), string City = default(string), string State = default(string), string County = default(string), string Postcode = default(string), string Country = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string))
        {
            this.Id = Id;
            this.BusinessId = BusinessId;
            this.Type = Type;
            this.Line1 = Line1;
            this.Line2 = Line2;
            this.City = City;
            this.State = State;
            this.County = County;
            this.Postcode = Postcode;
            this.Country = Country;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
        }

        public InlineResponse20025() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "line1", EmitDefaultValue = false)]
        public string Line1 { get; set; }

        [DataMember(Name = "line2", EmitDefaultValue = false)]
        public string Line2 { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "state", EmitDefaultValue = false)]
        public string State { get; set; }

        [DataMember(Name = "county", EmitDefaultValue = false)]
        public string County { get; set; }

        [DataMember(Name = "postcode", EmitDefaultValue = false)]
        public string Postcode { get; set; }

        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20020
    {
        public InlineResponse20020(Guid? RelatedBusinessId = default(Guid?), List<string> Relationships = default(List<string>), string Name = default(string), string DisplayName = default(string), Guid? AccountId = default(Guid?))
        {
            this.RelatedBusinessId = RelatedBusinessId;
            this.Relationships = Relationships;
            this.Name = Name;
            this.DisplayName = DisplayName;
            this.AccountId = AccountId;
        }

        public InlineResponse20020() { }

        [DataMember(Name = "relatedBusinessId", EmitDefaultValue = false)]
        public Guid? RelatedBusinessId { get; set; }

        [DataMember(Name = "relationships", EmitDefaultValue = false)]
        public List<string> Relationships { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20030
    {
        public InlineResponse20030(Guid? Id = default(Guid?), string Email = default(string), string FirstName = default(string), string LastName = default(string), string Initials = default(string), string Locale = default(string), string ExternalId = default(string), string ExternalSource = default(string), string Platform = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string))
        {
            this.Id = Id;
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Initials = Initials;
            this.Locale = Locale;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.Platform = Platform;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
        }

        public InlineResponse20030() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

        [DataMember(Name = "initials", EmitDefaultValue = false)]
        public string Initials { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

        [DataMember(Name = "platform", EmitDefaultValue = false)]
        public string Platform { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

    }

    [DataContract]
    public partial class V2GetUserByIdResponseModel
    {
        public V2GetUserByIdResponseModel(Guid? Id = default(Guid?), string Email = default(string), string FirstName = default(string), string LastName = default(string), string Initials = default(string), string Locale = default(string), string ExternalId = default(string), string ExternalSource = default(string), string Platform = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), string DeletedBy = default(string), DateTime? DeletedAt = default(DateTime?), object UserSettings = default(object), object UserAuths = default(object))
        {
            this.Id = Id;
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Initials = Initials;
            this.Locale = Locale;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.Platform = Platform;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.DeletedBy = DeletedBy;
            this.DeletedAt = DeletedAt;
            this.UserSettings = UserSettings;
            this.UserAuths = UserAuths;
        }

        public V2GetUserByIdResponseModel() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

        [DataMember(Name = "initials", EmitDefaultValue = false)]
        public string Initials { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

        [DataMember(Name = "platform", EmitDefaultValue = false)]
        public string Platform { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "deletedBy", EmitDefaultValue = false)]
        public string DeletedBy { get; set; }

        [DataMember(Name = "deletedAt", EmitDefaultValue = false)]
        public DateTime? DeletedAt { get; set; }

        [DataMember(Name = "userSettings", EmitDefaultValue = false)]
        public object UserSettings { get; set; }

        [DataMember(Name = "userAuths", EmitDefaultValue = false)]
        public object UserAuths { get; set; }

    }

    [DataContract]
    public partial class V1CreateUserAccountInviteRequestModel
    {
    }

    [DataContract]
    public partial class V1CreateUserAccountInviteResponseModel
    {
        public V1CreateUserAccountInviteResponseModel(object Token = default(object))
        {
            this.Token = Token;
        }

        public V1CreateUserAccountInviteResponseModel() { }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public object Token { get; set; }

    }

    [DataContract]
    public partial class V1CreateGroupAccountInviteRequestModel
    {
    }

    [DataContract]
    public partial class V1CreateGroupAccountInviteResponseModel
    {
        public V1CreateGroupAccountInviteResponseModel(object Token = default(object))
        {
            this.Token = Token;
        }

        public V1CreateGroupAccountInviteResponseModel() { }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public object Token { get; set; }

    }

    [DataContract]
    public partial class V1CreateEmployeeUserAccountInviteRequestModel
    {
    }

    [DataContract]
    public partial class V1CreateEmployeeUserAccountInviteResponseModel
    {
        public V1CreateEmployeeUserAccountInviteResponseModel(object Token = default(object))
        {
            this.Token = Token;
        }

        public V1CreateEmployeeUserAccountInviteResponseModel() { }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public object Token { get; set; }

    }

    [DataContract]
    public partial class InlineResponse2001
    {
        public InlineResponse2001(Guid? Id = default(Guid?), string InviteType = default(string), string Email = default(string), string SenderName = default(string), Guid? Token = default(Guid?), string Locale = default(string), DateTime? ExpiresAt = default(DateTime?), DateTime? CancelledAt = default(DateTime?), DateTime? DeclinedAt = default(DateTime?), string DeclinedBy = default(string), DateTime? FailedAt = default(DateTime?), DateTime? CompletedAt = default(DateTime?), string IssuedBy = default(string), DateTime? AcceptedAt = default(DateTime?), string AcceptedBy = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object AccountPermissions = default(object), object Roles = default(object), string TransferType = default(string))
        {
            this.Id = Id;
            this.InviteType = InviteType;
            this.Email = Email;
            this.SenderName = SenderName;
            this.Token = Token;
            this.Locale = Locale;
            this.ExpiresAt = ExpiresAt;
            this.CancelledAt = CancelledAt;
            this.DeclinedAt = DeclinedAt;
            this.DeclinedBy = DeclinedBy;
            this.FailedAt = FailedAt;
            this.CompletedAt = CompletedAt;
            this.IssuedBy = IssuedBy;
            this.AcceptedAt = AcceptedAt;
            this.AcceptedBy = AcceptedBy;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.AccountPermissions = AccountPermissions;
            this.Roles = Roles;
            this.TransferType = TransferType;
        }

        public InlineResponse2001() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "inviteType", EmitDefaultValue = false)]
        public string InviteType { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "senderName", EmitDefaultValue = false)]
        public string SenderName { get; set; }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public Guid? Token { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }

        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        [DataMember(Name = "cancelledAt", EmitDefaultValue = false)]
        public DateTime? CancelledAt { get; set; }

        [DataMember(Name = "declinedAt", EmitDefaultValue = false)]
        public DateTime? DeclinedAt { get; set; }

        [DataMember(Name = "declinedBy", EmitDefaultValue = false)]
        public string DeclinedBy { get; set; }

        [DataMember(Name = "failedAt", EmitDefaultValue = false)]
        public DateTime? FailedAt { get; set; }

        [DataMember(Name = "completedAt", EmitDefaultValue = false)]
        public DateTime? CompletedAt { get; set; }

        [DataMember(Name = "issuedBy", EmitDefaultValue = false)]
        public string IssuedBy { get; set; }

        [DataMember(Name = "acceptedAt", EmitDefaultValue = false)]
        public DateTime? AcceptedAt { get; set; }

        [DataMember(Name = "acceptedBy", EmitDefaultValue = false)]
        public string AcceptedBy { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "accountPermissions", EmitDefaultValue = false)]
        public object AccountPermissions { get; set; }

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public object Roles { get; set; }

        [DataMember(Name = "transferType", EmitDefaultValue = false)]
        public string TransferType { get; set; }

    }

    [DataContract]
    public partial class V1GetAccountInvitationByTokenResponseModel
    {
        public V1GetAccountInvitationByTokenResponseModel(Guid? Id = default(Guid?), string InviteType = default(string), string BusinessIdentifier = default(string), Guid? TargetBusinessId = default(Guid?), Guid? SourceBusinessId = default(Guid?), string Email = default(string), string SenderName = default(string), Guid? Token = default(Guid?), string Locale = default(string), DateTime? ExpiresAt = default(DateTime?), DateTime? CancelledAt = default(DateTime?), DateTime? DeclinedAt = default(DateTime?), string DeclinedBy = default(string), DateTime? FailedAt = default(DateTime?), DateTime? CompletedAt = default(DateTime?), string IssuedBy = default(string), DateTime? AcceptedAt = default(DateTime?), string AcceptedBy = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object AccountPermissions = default(object), object Roles = default(object), string TransferType = default(string))
        {
            this.Id = Id;
            this.InviteType = InviteType;
            this.BusinessIdentifier = BusinessIdentifier;
            this.TargetBusinessId = TargetBusinessId;
            this.SourceBusinessId = SourceBusinessId;
            this.Email = Email;
            this.SenderName = SenderName;
            this.Token = Token;
            this.Locale = Locale;
            this.ExpiresAt = ExpiresAt;
            this.CancelledAt = CancelledAt;
            this.DeclinedAt = DeclinedAt;
            this.DeclinedBy = DeclinedBy;
            this.FailedAt = FailedAt;
            this.CompletedAt = CompletedAt;
            this.IssuedBy = IssuedBy;
            this.AcceptedAt = AcceptedAt;
            this.AcceptedBy = AcceptedBy;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.AccountPermissions = AccountPermissions;
            this.Roles = Roles;
            this.TransferType = TransferType;
        }

        public V1GetAccountInvitationByTokenResponseModel() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "inviteType", EmitDefaultValue = false)]
        public string InviteType { get; set; }

        [DataMember(Name = "businessIdentifier", EmitDefaultValue = false)]
        public string BusinessIdentifier { get; set; }

        [DataMember(Name = "targetBusinessId", EmitDefaultValue = false)]
        public Guid? TargetBusinessId { get; set; }

        [DataMember(Name = "sourceBusinessId", EmitDefaultValue = false)]
        public Guid? SourceBusinessId { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "senderName", EmitDefaultValue = false)]
        public string SenderName { get; set; }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public Guid? Token { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }

        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        [DataMember(Name = "cancelledAt", EmitDefaultValue = false)]
        public DateTime? CancelledAt { get; set; }

        [DataMember(Name = "declinedAt", EmitDefaultValue = false)]
        public DateTime? DeclinedAt { get; set; }

        [DataMember(Name = "declinedBy", EmitDefaultValue = false)]
        public string DeclinedBy { get; set; }

        [DataMember(Name = "failedAt", EmitDefaultValue = false)]
        public DateTime? FailedAt { get; set; }

        [DataMember(Name = "completedAt", EmitDefaultValue = false)]
        public DateTime? CompletedAt { get; set; }

        [DataMember(Name = "issuedBy", EmitDefaultValue = false)]
        public string IssuedBy { get; set; }

        [DataMember(Name = "acceptedAt", EmitDefaultValue = false)]
        public DateTime? AcceptedAt { get; set; }

        [DataMember(Name = "acceptedBy", EmitDefaultValue = false)]
        public string AcceptedBy { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "accountPermissions", EmitDefaultValue = false)]
        public object AccountPermissions { get; set; }

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public object Roles { get; set; }

        [DataMember(Name = "transferType", EmitDefaultValue = false)]
        public string TransferType { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20014
    {
        public InlineResponse20014(Guid? UserId = default(Guid?), Guid? Id = default(Guid?), InlineResponse20014Role Role = default(InlineResponse20014Role), Guid? AccountId = default(Guid?), object ProductInstance = default(object), Guid? TenantId = default(Guid?), InlineResponse20014Business Business = default(InlineResponse20014Business), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string))
        {
            this.UserId = UserId;
            this.Id = Id;
            this.Role = Role;
            this.AccountId = AccountId;
            this.ProductInstance = ProductInstance;
            this.TenantId = TenantId;
            this.Business = Business;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
        }

        public InlineResponse20014() { }

        [DataMember(Name = "userId", EmitDefaultValue = false)]
        public Guid? UserId { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "role", EmitDefaultValue = false)]
        public InlineResponse20014Role Role { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "productInstance", EmitDefaultValue = false)]
        public object ProductInstance { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "business", EmitDefaultValue = false)]
        public InlineResponse20014Business Business { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20014Role
    {
        public InlineResponse20014Role(string Name = default(string))
        {
            this.Name = Name;
        }

        public InlineResponse20014Role() { }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20014Business
    {
        public InlineResponse20014Business(Guid? Id = default(Guid?))
        {
            this.Id = Id;
        }

        public InlineResponse20014Business() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

    }

    [DataContract]
    public partial class V1UpdateAccountUserRequestModel
    {
        public V1UpdateAccountUserRequestModel(V1accountsAccountIdusersUserIdAccountPermissions AccountPermissions = default(V1accountsAccountIdusersUserIdAccountPermissions), List<V1accountsAccountIdusersUserIdRolesAdded> RolesAdded = default(List<V1accountsAccountIdusersUserIdRolesAdded>), List<V1accountsAccountIdusersUserIdRolesRemoved> RolesRemoved = default(List<V1accountsAccountIdusersUserIdRolesRemoved>))
        {
            this.AccountPermissions = AccountPermissions;
            this.RolesAdded = RolesAdded;
            this.RolesRemoved = RolesRemoved;
        }

        public V1UpdateAccountUserRequestModel() { }

        [DataMember(Name = "accountPermissions", EmitDefaultValue = false)]
        public V1accountsAccountIdusersUserIdAccountPermissions AccountPermissions { get; set; }

        [DataMember(Name = "rolesAdded", EmitDefaultValue = false)]
        public List<V1accountsAccountIdusersUserIdRolesAdded> RolesAdded { get; set; }

        [DataMember(Name = "rolesRemoved", EmitDefaultValue = false)]
        public List<V1accountsAccountIdusersUserIdRolesRemoved> RolesRemoved { get; set; }

    }

    [DataContract]
    public partial class V1accountsAccountIdusersUserIdRolesAdded
    {
        public V1accountsAccountIdusersUserIdRolesAdded(Guid? ProductInstanceId = default(Guid?), Guid? BusinessId = default(Guid?), Guid? RoleId = default(Guid?), string RoleName = default(string), Guid? TenantId = default(Guid?), string ProductCode = default(string))
        {
            this.ProductInstanceId = ProductInstanceId;
            this.BusinessId = BusinessId;
            this.RoleId = RoleId;
            this.RoleName = RoleName;
            this.TenantId = TenantId;
            this.ProductCode = ProductCode;
        }

        public V1accountsAccountIdusersUserIdRolesAdded() { }

        [DataMember(Name = "productInstanceId", EmitDefaultValue = false)]
        public Guid? ProductInstanceId { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "roleId", EmitDefaultValue = false)]
        public Guid? RoleId { get; set; }

        [DataMember(Name = "roleName", EmitDefaultValue = false)]
        public string RoleName { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

    }

    [DataContract]
    public partial class V1accountsAccountIdusersUserIdRolesRemoved
    {
        public V1accountsAccountIdusersUserIdRolesRemoved(Guid? ProductInstanceId = default(Guid?), Guid? BusinessId = default(Guid?), Guid? RoleId = default(Guid?), string RoleName = default(string), Guid? TenantId = default(Guid?), string ProductCode = default(string))
        {
            this.ProductInstanceId = ProductInstanceId;
            this.BusinessId = BusinessId;
            this.RoleId = RoleId;
            this.RoleName = RoleName;
            this.TenantId = TenantId;
            this.ProductCode = ProductCode;
        }

        public V1accountsAccountIdusersUserIdRolesRemoved() { }

        [DataMember(Name = "productInstanceId", EmitDefaultValue = false)]
        public Guid? ProductInstanceId { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "roleId", EmitDefaultValue = false)]
        public Guid? RoleId { get; set; }

        [DataMember(Name = "roleName", EmitDefaultValue = false)]
        public string RoleName { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

    }

    [DataContract]
    public partial class V1accountsAccountIdusersUserIdAccountPermissions
    {
        public V1accountsAccountIdusersUserIdAccountPermissions(bool? AllowUserManagement = default(bool?), bool? AllowSubscriptionManagement = default(bool?), bool? AllowCloudConnectionManagement = default(bool?))
        {
            this.AllowUserManagement = AllowUserManagement;
            this.AllowSubscriptionManagement = AllowSubscriptionManagement;
            this.AllowCloudConnectionManagement = AllowCloudConnectionManagement;
        }

        public V1accountsAccountIdusersUserIdAccountPermissions() { }

        [DataMember(Name = "allowUserManagement", EmitDefaultValue = false)]
        public bool? AllowUserManagement { get; set; }

        [DataMember(Name = "allowSubscriptionManagement", EmitDefaultValue = false)]
        public bool? AllowSubscriptionManagement { get; set; }

        [DataMember(Name = "allowCloudConnectionManagement", EmitDefaultValue = false)]
        public bool? AllowCloudConnectionManagement { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20032
    {
        public InlineResponse20032(Guid? UserId = default(Guid?), string Email = default(string), string FirstName = default(string), string LastName = default(string), string Initials = default(string), string Locale = default(string), string ExternalId = default(string), string ExternalSource = default(string), string Platform = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), Guid? BusinessId = default(Guid?), DateTime? LastAccessed = default(DateTime?))
        {
            this.UserId = UserId;
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Initials = Initials;
            this.Locale = Locale;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.Platform = Platform;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.BusinessId = BusinessId;
            this.LastAccessed = LastAccessed;
        }

        public InlineResponse20032() { }

        [DataMember(Name = "userId", EmitDefaultValue = false)]
        public Guid? UserId { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

        [DataMember(Name = "initials", EmitDefaultValue = false)]
        public string Initials { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

        [DataMember(Name = "platform", EmitDefaultValue = false)]
        public string Platform { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "lastAccessed", EmitDefaultValue = false)]
        public DateTime? LastAccessed { get; set; }

    }

    [DataContract]
    public partial class InlineResponse2007
    {
        public InlineResponse2007(Guid? Id = default(Guid?), Guid? AccountId = default(Guid?), Guid? BusinessId = default(Guid?), Guid? TenantId = default(Guid?), string ProductCode = default(string), string Name = default(string), bool? Trial = default(bool?), bool? Conflict = default(bool?), List<string> ProductLicenseTypeCodes = default(List<string>), string ProductType = default(string), string Status = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), DateTime? DeletedAt = default(DateTime?), string DeletedBy = default(string))
        {
            this.Id = Id;
            this.AccountId = AccountId;
            this.BusinessId = BusinessId;
            this.TenantId = TenantId;
            this.ProductCode = ProductCode;
            this.Name = Name;
            this.Trial = Trial;
            this.Conflict = Conflict;
            this.ProductLicenseTypeCodes = ProductLicenseTypeCodes;
            this.ProductType = ProductType;
            this.Status = Status;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.DeletedAt = DeletedAt;
            this.DeletedBy = DeletedBy;
        }

        public InlineResponse2007() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "trial", EmitDefaultValue = false)]
        public bool? Trial { get; set; }

        [DataMember(Name = "conflict", EmitDefaultValue = false)]
        public bool? Conflict { get; set; }

        [DataMember(Name = "productLicenseTypeCodes", EmitDefaultValue = false)]
        public List<string> ProductLicenseTypeCodes { get; set; }

        [DataMember(Name = "productType", EmitDefaultValue = false)]
        public string ProductType { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "deletedAt", EmitDefaultValue = false)]
        public DateTime? DeletedAt { get; set; }

        [DataMember(Name = "deletedBy", EmitDefaultValue = false)]
        public string DeletedBy { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20018
    {
        public InlineResponse20018(Guid? Id = default(Guid?), Guid? TargetBusinessId = default(Guid?), string TargetBusinessName = default(string), string BusinessIdentifier = default(string), string InviteType = default(string), string Email = default(string), Guid? Token = default(Guid?), DateTime? ExpiresAt = default(DateTime?), DateTime? CancelledAt = default(DateTime?), DateTime? DeclinedAt = default(DateTime?), string DeclinedBy = default(string), DateTime? FailedAt = default(DateTime?), DateTime? CompletedAt = default(DateTime?), string IssuedBy = default(string), DateTime? AcceptedAt = default(DateTime?), string AcceptedBy = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object Roles = default(object), string TransferType = default(string))
        {
            this.Id = Id;
            this.TargetBusinessId = TargetBusinessId;
            this.TargetBusinessName = TargetBusinessName;
            this.BusinessIdentifier = BusinessIdentifier;
            this.InviteType = InviteType;
            this.Email = Email;
            this.Token = Token;
            this.ExpiresAt = ExpiresAt;
            this.CancelledAt = CancelledAt;
            this.DeclinedAt = DeclinedAt;
            this.DeclinedBy = DeclinedBy;
            this.FailedAt = FailedAt;
            this.CompletedAt = CompletedAt;
            this.IssuedBy = IssuedBy;
            this.AcceptedAt = AcceptedAt;
            this.AcceptedBy = AcceptedBy;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.Roles = Roles;
            this.TransferType = TransferType;
        }

        public InlineResponse20018() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "targetBusinessId", EmitDefaultValue = false)]
        public Guid? TargetBusinessId { get; set; }

        [DataMember(Name = "targetBusinessName", EmitDefaultValue = false)]
        public string TargetBusinessName { get; set; }

        [DataMember(Name = "businessIdentifier", EmitDefaultValue = false)]
        public string BusinessIdentifier { get; set; }

        [DataMember(Name = "inviteType", EmitDefaultValue = false)]
        public string InviteType { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public Guid? Token { get; set; }

        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        [DataMember(Name = "cancelledAt", EmitDefaultValue = false)]
        public DateTime? CancelledAt { get; set; }

        [DataMember(Name = "declinedAt", EmitDefaultValue = false)]
        public DateTime? DeclinedAt { get; set; }

        [DataMember(Name = "declinedBy", EmitDefaultValue = false)]
        public string DeclinedBy { get; set; }

        [DataMember(Name = "failedAt", EmitDefaultValue = false)]
        public DateTime? FailedAt { get; set; }

        [DataMember(Name = "completedAt", EmitDefaultValue = false)]
        public DateTime? CompletedAt { get; set; }

        [DataMember(Name = "issuedBy", EmitDefaultValue = false)]
        public string IssuedBy { get; set; }

        [DataMember(Name = "acceptedAt", EmitDefaultValue = false)]
        public DateTime? AcceptedAt { get; set; }

        [DataMember(Name = "acceptedBy", EmitDefaultValue = false)]
        public string AcceptedBy { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public object Roles { get; set; }

        [DataMember(Name = "transferType", EmitDefaultValue = false)]
        public string TransferType { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20019
    {
        public InlineResponse20019(Guid? Id = default(Guid?), Guid? SourceBusinessId = default(Guid?), string SourceBusinessName = default(string), string SenderName = default(string), string InviteType = default(string), string Email = default(string), Guid? Token = default(Guid?), DateTime? ExpiresAt = default(DateTime?), DateTime? CancelledAt = default(DateTime?), DateTime? DeclinedAt = default(DateTime?), string DeclinedBy = default(string), DateTime? FailedAt = default(DateTime?), DateTime? CompletedAt = default(DateTime?), string IssuedBy = default(string), DateTime? AcceptedAt = default(DateTime?), string AcceptedBy = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object Roles = default(object), string TransferType = default(string))
        {
            this.Id = Id;
            this.SourceBusinessId = SourceBusinessId;
            this.SourceBusinessName = SourceBusinessName;
            this.SenderName = SenderName;
            this.InviteType = InviteType;
            this.Email = Email;
            this.Token = Token;
            this.ExpiresAt = ExpiresAt;
            this.CancelledAt = CancelledAt;
            this.DeclinedAt = DeclinedAt;
            this.DeclinedBy = DeclinedBy;
            this.FailedAt = FailedAt;
            this.CompletedAt = CompletedAt;
            this.IssuedBy = IssuedBy;
            this.AcceptedAt = AcceptedAt;
            this.AcceptedBy = AcceptedBy;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.Roles = Roles;
            this.TransferType = TransferType;
        }

        public InlineResponse20019() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "sourceBusinessId", EmitDefaultValue = false)]
        public Guid? SourceBusinessId { get; set; }

        [DataMember(Name = "sourceBusinessName", EmitDefaultValue = false)]
        public string SourceBusinessName { get; set; }

        [DataMember(Name = "senderName", EmitDefaultValue = false)]
        public string SenderName { get; set; }

        [DataMember(Name = "inviteType", EmitDefaultValue = false)]
        public string InviteType { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public Guid? Token { get; set; }

        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        [DataMember(Name = "cancelledAt", EmitDefaultValue = false)]
        public DateTime? CancelledAt { get; set; }

        [DataMember(Name = "declinedAt", EmitDefaultValue = false)]
        public DateTime? DeclinedAt { get; set; }

        [DataMember(Name = "declinedBy", EmitDefaultValue = false)]
        public string DeclinedBy { get; set; }

        [DataMember(Name = "failedAt", EmitDefaultValue = false)]
        public DateTime? FailedAt { get; set; }

        [DataMember(Name = "completedAt", EmitDefaultValue = false)]
        public DateTime? CompletedAt { get; set; }

        [DataMember(Name = "issuedBy", EmitDefaultValue = false)]
        public string IssuedBy { get; set; }

        [DataMember(Name = "acceptedAt", EmitDefaultValue = false)]
        public DateTime? AcceptedAt { get; set; }

        [DataMember(Name = "acceptedBy", EmitDefaultValue = false)]
        public string AcceptedBy { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public object Roles { get; set; }

        [DataMember(Name = "transferType", EmitDefaultValue = false)]
        public string TransferType { get; set; }

    }

    [DataContract]
    public partial class InlineResponse20012
    {
        public InlineResponse20012(Guid? Id = default(Guid?), Guid? AccountId = default(Guid?), Guid? ManagingAccountId = default(Guid?), string SubscriptionId = default(string), string Origin = default(string), string BackOfficeId = default(string), string BackOfficeSource = default(string), string Status = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object Settings = default(object))
        {
            this.Id = Id;
            this.AccountId = AccountId;
            this.ManagingAccountId = ManagingAccountId;
            this.SubscriptionId = SubscriptionId;
            this.Origin = Origin;
            this.BackOfficeId = BackOfficeId;
            this.BackOfficeSource = BackOfficeSource;
            this.Status = Status;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.Settings = Settings;
        }

        public InlineResponse20012() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "managingAccountId", EmitDefaultValue = false)]
        public Guid? ManagingAccountId { get; set; }

        [DataMember(Name = "subscriptionId", EmitDefaultValue = false)]
        public string SubscriptionId { get; set; }

        [DataMember(Name = "origin", EmitDefaultValue = false)]
        public string Origin { get; set; }

        [DataMember(Name = "backOfficeId", EmitDefaultValue = false)]
        public string BackOfficeId { get; set; }

        [DataMember(Name = "backOfficeSource", EmitDefaultValue = false)]
        public string BackOfficeSource { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "settings", EmitDefaultValue = false)]
        public object Settings { get; set; }

    }

    [DataContract]
    public partial class V1GetProductSubscriptionByIdResponseModel
    {
        public V1GetProductSubscriptionByIdResponseModel(Guid? Id = default(Guid?), Guid? AccountId = default(Guid?), Guid? ManagingAccountId = default(Guid?), string SubscriptionId = default(string), string Origin = default(string), string BackOfficeId = default(string), string BackOfficeSource = default(string), string Status = default(string), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), DateTime? UpdatedAt = default(DateTime?), string UpdatedBy = default(string), object Settings = default(object))
        {
            this.Id = Id;
            this.AccountId = AccountId;
            this.ManagingAccountId = ManagingAccountId;
            this.SubscriptionId = SubscriptionId;
            this.Origin = Origin;
            this.BackOfficeId = BackOfficeId;
            this.BackOfficeSource = BackOfficeSource;
            this.Status = Status;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.Settings = Settings;
        }

        public V1GetProductSubscriptionByIdResponseModel() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "managingAccountId", EmitDefaultValue = false)]
        public Guid? ManagingAccountId { get; set; }

        [DataMember(Name = "subscriptionId", EmitDefaultValue = false)]
        public string SubscriptionId { get; set; }

        [DataMember(Name = "origin", EmitDefaultValue = false)]
        public string Origin { get; set; }

        [DataMember(Name = "backOfficeId", EmitDefaultValue = false)]
        public string BackOfficeId { get; set; }

        [DataMember(Name = "backOfficeSource", EmitDefaultValue = false)]
        public string BackOfficeSource { get; set; }

        [DataMember(Name = "status", EmitDefaultValue = false)]
        public string Status { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public DateTime? UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public string UpdatedBy { get; set; }

        [DataMember(Name = "settings", EmitDefaultValue = false)]
        public object Settings { get; set; }

    }

    [DataContract]
    public partial class InlineResponse2004
    {
        public InlineResponse2004(Guid? ProductLicenseId = default(Guid?), string ProductLicenseType = default(string), DateTime? Expires = default(DateTime?))
        {
            this.ProductLicenseId = ProductLicenseId;
            this.ProductLicenseType = ProductLicenseType;
            this.Expires = Expires;
        }

        public InlineResponse2004() { }

        [DataMember(Name = "productLicenseId", EmitDefaultValue = false)]
        public Guid? ProductLicenseId { get; set; }

        [DataMember(Name = "productLicenseType", EmitDefaultValue = false)]
        public string ProductLicenseType { get; set; }

        [DataMember(Name = "expires", EmitDefaultValue = false)]
        public DateTime? Expires { get; set; }

    }

    [DataContract]
    public partial class V1GetAccountByOwnerEmailResponseModel
    {
        public V1GetAccountByOwnerEmailResponseModel(Guid? Id = default(Guid?), Guid? UserId = default(Guid?), object ExternalId = default(object), object ExternalSource = default(object), DateTime? CreatedAt = default(DateTime?), string CreatedBy = default(string), object UpdatedAt = default(object), object UpdatedBy = default(object), object DeletedAt = default(object), object DeletedBy = default(object), List<V1GetAccountByOwnerEmailResponseModelAccountSettings> AccountSettings = default(List<V1GetAccountByOwnerEmailResponseModelAccountSettings>))
        {
            this.Id = Id;
            this.UserId = UserId;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.CreatedAt = CreatedAt;
            this.CreatedBy = CreatedBy;
            this.UpdatedAt = UpdatedAt;
            this.UpdatedBy = UpdatedBy;
            this.DeletedAt = DeletedAt;
            this.DeletedBy = DeletedBy;
            this.AccountSettings = AccountSettings;
        }

        public V1GetAccountByOwnerEmailResponseModel() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "userId", EmitDefaultValue = false)]
        public Guid? UserId { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public object ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public object ExternalSource { get; set; }

        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public string CreatedBy { get; set; }

        [DataMember(Name = "updatedAt", EmitDefaultValue = false)]
        public object UpdatedAt { get; set; }

        [DataMember(Name = "updatedBy", EmitDefaultValue = false)]
        public object UpdatedBy { get; set; }

        [DataMember(Name = "deletedAt", EmitDefaultValue = false)]
        public object DeletedAt { get; set; }

        [DataMember(Name = "deletedBy", EmitDefaultValue = false)]
        public object DeletedBy { get; set; }

        [DataMember(Name = "accountSettings", EmitDefaultValue = false)]
        public List<V1GetAccountByOwnerEmailResponseModelAccountSettings> AccountSettings { get; set; }

    }

    [DataContract]
    public partial class V1GetAccountByOwnerEmailResponseModelAccountSettings
    {
    }

    [DataContract]
    public partial class V1RecordUserLoginByJWTRequestModel
    {
        public V1RecordUserLoginByJWTRequestModel(Guid? BusinessId = default(Guid?), string ProductCode = default(string))
        {
            this.BusinessId = BusinessId;
            this.ProductCode = ProductCode;
        }

        public V1RecordUserLoginByJWTRequestModel() { }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

    }

    [DataContract]
    public partial class V1RecordUserLoginByJWTResponseModel
    {
        [DataMember(Name = "user", EmitDefaultValue = false)]
        public V1RecordUserLoginByJWTResponseModelUser User { get; set; }

    }

    [DataContract]
    public partial class V1RecordUserLoginByJWTResponseModelUser
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

    }

    [DataContract]
    public partial class V1CreateUserBusinessInviteRequestModel
    {
        public V1CreateUserBusinessInviteRequestModel(string IssuedBy = default(string), string Email = default(string), string Locale = default(string), bool? AutoAccept = default(bool?), List<V1businessesBusinessIdinvitationsuserRoles> Roles = default(List<V1businessesBusinessIdinvitationsuserRoles>))
        {
            this.IssuedBy = IssuedBy;
            this.Email = Email;
            this.Locale = Locale;
            this.AutoAccept = AutoAccept;
            this.Roles = Roles;
        }

        public V1CreateUserBusinessInviteRequestModel() { }

        [DataMember(Name = "issuedBy", EmitDefaultValue = false)]
        public string IssuedBy { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }

        [DataMember(Name = "autoAccept", EmitDefaultValue = false)]
        public bool? AutoAccept { get; set; }

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public List<V1businessesBusinessIdinvitationsuserRoles> Roles { get; set; }

    }

    [DataContract]
    public partial class V1businessesBusinessIdinvitationsuserRoles
    {
        public V1businessesBusinessIdinvitationsuserRoles(Guid? ProductInstanceId = default(Guid?), Guid? RoleId = default(Guid?), string RoleName = default(string), Guid? TenantId = default(Guid?), string ProductCode = default(string))
        {
            this.ProductInstanceId = ProductInstanceId;
            this.RoleId = RoleId;
            this.RoleName = RoleName;
            this.TenantId = TenantId;
            this.ProductCode = ProductCode;
        }

        public V1businessesBusinessIdinvitationsuserRoles() { }

        [DataMember(Name = "productInstanceId", EmitDefaultValue = false)]
        public Guid? ProductInstanceId { get; set; }

        [DataMember(Name = "roleId", EmitDefaultValue = false)]
        public Guid? RoleId { get; set; }

        [DataMember(Name = "roleName", EmitDefaultValue = false)]
        public string RoleName { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

    }

    [DataContract]
    public partial class V1CreateUserBusinessInviteResponseModel
    {
        public V1CreateUserBusinessInviteResponseModel(object Token = default(object))
        {
            this.Token = Token;
        }

        public V1CreateUserBusinessInviteResponseModel() { }

        [DataMember(Name = "token", EmitDefaultValue = false)]
        public object Token { get; set; }

    }

    [DataContract]
    public partial class ErrorResponse
    {
        public ErrorResponse(string Code = default(string), List<ErrorResponseDetails> Details = default(List<ErrorResponseDetails>))
        {
            this.Code = Code;
            this.Details = Details;
        }

        public ErrorResponse() { }

        [DataMember(Name = "code", EmitDefaultValue = false)]
        public string Code { get; set; }

        [DataMember(Name = "details", EmitDefaultValue = false)]
        public List<ErrorResponseDetails> Details { get; set; }

    }

    [DataContract]
    public partial class ErrorResponseDetails
    {
        public ErrorResponseDetails(string Code = default(string), string Field = default(string))
        {
            this.Code = Code;
            this.Field = Field;
        }

        public ErrorResponseDetails() { }

        [DataMember(Name = "code", EmitDefaultValue = false)]
        public string Code { get; set; }

        [DataMember(Name = "field", EmitDefaultValue = false)]
        public string Field { get; set; }

    }

    [DataContract]
    public partial class InlineResponse2002
    {
    }

    [DataContract]
    public partial class InlineResponse20027
    {
    }

    [DataContract]
    public partial class InlineResponse2003
    {
    }

    [DataContract]
    public partial class InlineResponse20034
    {
    }

    [DataContract]
    public partial class InlineResponse20035
    {
    }

    [DataContract]
    public partial class InlineResponse2005
    {
    }

    [DataContract]
    public partial class InlineResponse2008
    {
    }

    [DataContract]
    public partial class V1ApplyBusinessSettingRequestModel
    {
    }

    [DataContract]
    public partial class V1ApplyBusinessSettingResponseModel
    {
    }

    [DataContract]
    public partial class V1ApplyProductInstanceSettingRequestModel
    {
    }

    [DataContract]
    public partial class V1ApplyProductInstanceSettingResponseModel
    {
    }

    [DataContract]
    public partial class V1CreateEmployeeUserBusinessInviteRequestModel
    {
    }

    [DataContract]
    public partial class V1CreateEmployeeUserBusinessInviteResponseModel
    {
    }

    [DataContract]
    public partial class V1CreateProductInstanceRequestModel
    {
    }

    [DataContract]
    public partial class V1CreateProductInstanceResponseModel
    {
    }

    [DataContract]
    public partial class V1GetBusinessInvitationResponseModel
    {
    }

    [DataContract]
    public partial class V1GetBusinessSettingResponseModel
    {
    }

    [DataContract]
    public partial class V1GetProductInstanceForAccountResponseModel
    {
    }

    [DataContract]
    public partial class V1GetProductInstanceSettingResponseModel
    {
    }

    [DataContract]
    public partial class V1LinkProductInstanceToLicenseRequestModel
    {
    }

    [DataContract]
    public partial class V1LinkUserToProductInstanceResponseModel
    {
    }

    [DataContract]
    public partial class V1ToggleProductInstanceModuleResponseModel
    {
    }

    [DataContract]
    public partial class V1UpdateProductInstanceRequestModel
    {
    }

    [DataContract]
    public partial class V2GetProductInstanceForAccountResponseModel
    {
    }

}
