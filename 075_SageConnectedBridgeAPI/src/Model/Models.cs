// Models of the connected-bridge REST client (generated client code missing from the first commit;
// rebuilt from the members the hand-written ConnectedBridgeAPI reads and writes).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.ConnectedBridge.Model
{
    [DataContract]
    public partial class V4ProvisionAccountResponseModel
    {
        public V4ProvisionAccountResponseModel(Guid? UserId = default(Guid?), Guid? AccountId = default(Guid?), Guid? BusinessId = default(Guid?), Guid? ProductSubscriptionId = default(Guid?), V1ProvisionAccountResponseModelServiceFabric ServiceFabric = default(V1ProvisionAccountResponseModelServiceFabric), V1ProvisionAccountResponseModelDrive Drive = default(V1ProvisionAccountResponseModelDrive), List<V4ProvisionAccountResponseModelProductInstances> ProductInstances = default(List<V4ProvisionAccountResponseModelProductInstances>))
        {
            this.UserId = UserId;
            this.AccountId = AccountId;
            this.BusinessId = BusinessId;
            this.ProductSubscriptionId = ProductSubscriptionId;
            this.ServiceFabric = ServiceFabric;
            this.Drive = Drive;
            this.ProductInstances = ProductInstances;
        }

        public V4ProvisionAccountResponseModel() { }

        [DataMember(Name = "userId", EmitDefaultValue = false)]
        public Guid? UserId { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "productSubscriptionId", EmitDefaultValue = false)]
        public Guid? ProductSubscriptionId { get; set; }

        [DataMember(Name = "serviceFabric", EmitDefaultValue = false)]
        public V1ProvisionAccountResponseModelServiceFabric ServiceFabric { get; set; }

        [DataMember(Name = "drive", EmitDefaultValue = false)]
        public V1ProvisionAccountResponseModelDrive Drive { get; set; }

        [DataMember(Name = "productInstances", EmitDefaultValue = false)]
        public List<V4ProvisionAccountResponseModelProductInstances> ProductInstances { get; set; }

    }

    [DataContract]
    public partial class V3ProvisionAccountResponseModel
    {
        public V3ProvisionAccountResponseModel(Guid? UserId = default(Guid?), Guid? AccountId = default(Guid?), Guid? BusinessId = default(Guid?), Guid? ProductSubscriptionId = default(Guid?), Guid? TenantId = default(Guid?), Guid? ProductInstanceId = default(Guid?), V1ProvisionAccountResponseModelServiceFabric ServiceFabric = default(V1ProvisionAccountResponseModelServiceFabric), V1ProvisionAccountResponseModelDrive Drive = default(V1ProvisionAccountResponseModelDrive))
        {
            this.UserId = UserId;
            this.AccountId = AccountId;
            this.BusinessId = BusinessId;
            this.ProductSubscriptionId = ProductSubscriptionId;
            this.TenantId = TenantId;
            this.ProductInstanceId = ProductInstanceId;
            this.ServiceFabric = ServiceFabric;
            this.Drive = Drive;
        }

        public V3ProvisionAccountResponseModel() { }

        [DataMember(Name = "userId", EmitDefaultValue = false)]
        public Guid? UserId { get; set; }

        [DataMember(Name = "accountId", EmitDefaultValue = false)]
        public Guid? AccountId { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "productSubscriptionId", EmitDefaultValue = false)]
        public Guid? ProductSubscriptionId { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "productInstanceId", EmitDefaultValue = false)]
        public Guid? ProductInstanceId { get; set; }

        [DataMember(Name = "serviceFabric", EmitDefaultValue = false)]
        public V1ProvisionAccountResponseModelServiceFabric ServiceFabric { get; set; }

        [DataMember(Name = "drive", EmitDefaultValue = false)]
        public V1ProvisionAccountResponseModelDrive Drive { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountResponseModelServiceFabric
    {
        public V1ProvisionAccountResponseModelServiceFabric(V1ProvisionAccountResponseModelServiceFabricAuth Auth = default(V1ProvisionAccountResponseModelServiceFabricAuth))
        {
            this.Auth = Auth;
        }

        public V1ProvisionAccountResponseModelServiceFabric() { }

        [DataMember(Name = "auth", EmitDefaultValue = false)]
        public V1ProvisionAccountResponseModelServiceFabricAuth Auth { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountResponseModelServiceFabricAuth
    {
        public V1ProvisionAccountResponseModelServiceFabricAuth(Guid? CompanyId = default(Guid?), Guid? OrganisationId = default(Guid?), string SigningKey = default(string))
        {
            this.CompanyId = CompanyId;
            this.OrganisationId = OrganisationId;
            this.SigningKey = SigningKey;
        }

        public V1ProvisionAccountResponseModelServiceFabricAuth() { }

        [DataMember(Name = "companyId", EmitDefaultValue = false)]
        public Guid? CompanyId { get; set; }

        [DataMember(Name = "organisationId", EmitDefaultValue = false)]
        public Guid? OrganisationId { get; set; }

        [DataMember(Name = "signingKey", EmitDefaultValue = false)]
        public string SigningKey { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountResponseModelDrive
    {
        public V1ProvisionAccountResponseModelDrive(Guid? DatasetIdentifier = default(Guid?))
        {
            this.DatasetIdentifier = DatasetIdentifier;
        }

        public V1ProvisionAccountResponseModelDrive() { }

        [DataMember(Name = "datasetIdentifier", EmitDefaultValue = false)]
        public Guid? DatasetIdentifier { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountResponseModelProductInstances
    {
        public V4ProvisionAccountResponseModelProductInstances(Guid? Id = default(Guid?), Guid? TenantId = default(Guid?), string ProductCode = default(string), List<V4ProvisionAccountResponseModelProductLicences> ProductLicences = default(List<V4ProvisionAccountResponseModelProductLicences>))
        {
            this.Id = Id;
            this.TenantId = TenantId;
            this.ProductCode = ProductCode;
            this.ProductLicences = ProductLicences;
        }

        public V4ProvisionAccountResponseModelProductInstances() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "tenantId", EmitDefaultValue = false)]
        public Guid? TenantId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

        [DataMember(Name = "productLicences", EmitDefaultValue = false)]
        public List<V4ProvisionAccountResponseModelProductLicences> ProductLicences { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountResponseModelProductLicences
    {
        public V4ProvisionAccountResponseModelProductLicences(Guid? Id = default(Guid?), string ProductLicenseType = default(string), DateTime? Expires = default(DateTime?))
        {
            this.Id = Id;
            this.ProductLicenseType = ProductLicenseType;
            this.Expires = Expires;
        }

        public V4ProvisionAccountResponseModelProductLicences() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "productLicenseType", EmitDefaultValue = false)]
        public string ProductLicenseType { get; set; }

        [DataMember(Name = "expires", EmitDefaultValue = false)]
        public DateTime? Expires { get; set; }

    }

    [DataContract]
    public partial class ResponseModel1
    {
        public ResponseModel1(Guid? UserId = default(Guid?), Guid? DriveUserId = default(Guid?))
        {
            this.UserId = UserId;
            this.DriveUserId = DriveUserId;
        }

        public ResponseModel1() { }

        [DataMember(Name = "userId", EmitDefaultValue = false)]
        public Guid? UserId { get; set; }

        [DataMember(Name = "driveUserId", EmitDefaultValue = false)]
        public Guid? DriveUserId { get; set; }

    }

    [DataContract]
    public partial class InlineResponse2003
    {
        public InlineResponse2003(Guid? Id = default(Guid?), string FirstName = default(string), string LastName = default(string), string Email = default(string))
        {
            this.Id = Id;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Email = Email;
        }

        public InlineResponse2003() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

    }

    [DataContract]
    public partial class V1GetAccountOwnerResponseModel
    {
        public V1GetAccountOwnerResponseModel(string Email = default(string), string FirstName = default(string), string LastName = default(string))
        {
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
        }

        public V1GetAccountOwnerResponseModel() { }

        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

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
    public partial class V4ProvisionAccountRequestModel
    {
        public V4ProvisionAccountRequestModel(V4ProvisionAccountServiceFabric ServiceFabric = default(V4ProvisionAccountServiceFabric), V4ProvisionAccountLicence Licence = default(V4ProvisionAccountLicence), V4ProvisionAccountUser User = default(V4ProvisionAccountUser), V4ProvisionAccountAccount Account = default(V4ProvisionAccountAccount), V3ProvisionAccountProductSubscription ProductSubscription = default(V3ProvisionAccountProductSubscription), List<V4ProvisionAccountProductLicences> ProductLicences = default(List<V4ProvisionAccountProductLicences>), V4ProvisionAccountBusiness Business = default(V4ProvisionAccountBusiness), V4ProvisionAccountDrive Drive = default(V4ProvisionAccountDrive))
        {
            this.ServiceFabric = ServiceFabric;
            this.Licence = Licence;
            this.User = User;
            this.Account = Account;
            this.ProductSubscription = ProductSubscription;
            this.ProductLicences = ProductLicences;
            this.Business = Business;
            this.Drive = Drive;
        }

        public V4ProvisionAccountRequestModel() { }

        [DataMember(Name = "serviceFabric", EmitDefaultValue = false)]
        public V4ProvisionAccountServiceFabric ServiceFabric { get; set; }

        [DataMember(Name = "licence", EmitDefaultValue = false)]
        public V4ProvisionAccountLicence Licence { get; set; }

        [DataMember(Name = "user", EmitDefaultValue = false)]
        public V4ProvisionAccountUser User { get; set; }

        [DataMember(Name = "account", EmitDefaultValue = false)]
        public V4ProvisionAccountAccount Account { get; set; }

        [DataMember(Name = "productSubscription", EmitDefaultValue = false)]
        public V3ProvisionAccountProductSubscription ProductSubscription { get; set; }

        [DataMember(Name = "productLicences", EmitDefaultValue = false)]
        public List<V4ProvisionAccountProductLicences> ProductLicences { get; set; }

        [DataMember(Name = "business", EmitDefaultValue = false)]
        public V4ProvisionAccountBusiness Business { get; set; }

        [DataMember(Name = "drive", EmitDefaultValue = false)]
        public V4ProvisionAccountDrive Drive { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountServiceFabric
    {
        public V4ProvisionAccountServiceFabric(V1ProvisionAccountServiceFabricAuth Auth = default(V1ProvisionAccountServiceFabricAuth))
        {
            this.Auth = Auth;
        }

        public V4ProvisionAccountServiceFabric() { }

        [DataMember(Name = "auth", EmitDefaultValue = false)]
        public V1ProvisionAccountServiceFabricAuth Auth { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountServiceFabricAuth
    {
        public V1ProvisionAccountServiceFabricAuth(Guid? OrganisationId = default(Guid?), Guid? CompanyId = default(Guid?), string CountryCode = default(string))
        {
            this.OrganisationId = OrganisationId;
            this.CompanyId = CompanyId;
            this.CountryCode = CountryCode;
        }

        public V1ProvisionAccountServiceFabricAuth() { }

        [DataMember(Name = "organisationId", EmitDefaultValue = false)]
        public Guid? OrganisationId { get; set; }

        [DataMember(Name = "companyId", EmitDefaultValue = false)]
        public Guid? CompanyId { get; set; }

        [DataMember(Name = "countryCode", EmitDefaultValue = false)]
        public string CountryCode { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountLicence
    {
        public V4ProvisionAccountLicence(string Application = default(string), string Version = default(string), string Provider = default(string), string LicenseData = default(string))
        {
            this.Application = Application;
            this.Version = Version;
            this.Provider = Provider;
            this.LicenseData = LicenseData;
        }

        public V4ProvisionAccountLicence() { }

        [DataMember(Name = "application", EmitDefaultValue = false)]
        public string Application { get; set; }

        [DataMember(Name = "version", EmitDefaultValue = false)]
        public string Version { get; set; }

        [DataMember(Name = "provider", EmitDefaultValue = false)]
        public string Provider { get; set; }

        [DataMember(Name = "licenseData", EmitDefaultValue = false)]
        public string LicenseData { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountUser
    {
        public V4ProvisionAccountUser(string Email = default(string), string FirstName = default(string), string LastName = default(string), string Initials = default(string), string Locale = default(string), string ExternalId = default(string), string ExternalSource = default(string))
        {
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Initials = Initials;
            this.Locale = Locale;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
        }

        public V4ProvisionAccountUser() { }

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

    }

    [DataContract]
    public partial class V4ProvisionAccountAccount
    {
        public V4ProvisionAccountAccount(string ExternalId = default(string), string ExternalSource = default(string))
        {
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
        }

        public V4ProvisionAccountAccount() { }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

    }

    [DataContract]
    public partial class V3ProvisionAccountProductSubscription
    {
        public V3ProvisionAccountProductSubscription(string ManagingAccountId = default(string), string SubscriptionId = default(string), string Origin = default(string), string BackOfficeId = default(string), string BackOfficeSource = default(string))
        {
            this.ManagingAccountId = ManagingAccountId;
            this.SubscriptionId = SubscriptionId;
            this.Origin = Origin;
            this.BackOfficeId = BackOfficeId;
            this.BackOfficeSource = BackOfficeSource;
        }

        public V3ProvisionAccountProductSubscription() { }

        [DataMember(Name = "managingAccountId", EmitDefaultValue = false)]
        public string ManagingAccountId { get; set; }

        [DataMember(Name = "subscriptionId", EmitDefaultValue = false)]
        public string SubscriptionId { get; set; }

        [DataMember(Name = "origin", EmitDefaultValue = false)]
        public string Origin { get; set; }

        [DataMember(Name = "backOfficeId", EmitDefaultValue = false)]
        public string BackOfficeId { get; set; }

        [DataMember(Name = "backOfficeSource", EmitDefaultValue = false)]
        public string BackOfficeSource { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountProductLicences
    {
        public V4ProvisionAccountProductLicences(string Product = default(string), string ProductLicenseType = default(string), DateTime? Expires = default(DateTime?))
        {
            this.Product = Product;
            this.ProductLicenseType = ProductLicenseType;
            this.Expires = Expires;
        }

        public V4ProvisionAccountProductLicences() { }

        [DataMember(Name = "product", EmitDefaultValue = false)]
        public string Product { get; set; }

        [DataMember(Name = "productLicenseType", EmitDefaultValue = false)]
        public string ProductLicenseType { get; set; }

        [DataMember(Name = "expires", EmitDefaultValue = false)]
        public DateTime? Expires { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountBusiness
    {
        public V4ProvisionAccountBusiness(Guid? Id = default(Guid?), string Name = default(string), string ExternalId = default(string), string ExternalSource = default(string), string Telephone = default(string), string Mobile = default(string), string Website = default(string), string RegisteredLocation = default(string), string RegistrationNumber = default(string), string TaxNumber = default(string), string RegisteredCountry = default(string), V1ProvisionAccountBusinessBusinessAddress BusinessAddress = default(V1ProvisionAccountBusinessBusinessAddress))
        {
            this.Id = Id;
            this.Name = Name;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.Telephone = Telephone;
            this.Mobile = Mobile;
            this.Website = Website;
            this.RegisteredLocation = RegisteredLocation;
            this.RegistrationNumber = RegistrationNumber;
            this.TaxNumber = TaxNumber;
            this.RegisteredCountry = RegisteredCountry;
            this.BusinessAddress = BusinessAddress;
        }

        public V4ProvisionAccountBusiness() { }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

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

        [DataMember(Name = "businessAddress", EmitDefaultValue = false)]
        public V1ProvisionAccountBusinessBusinessAddress BusinessAddress { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountBusinessBusinessAddress
    {
        public V1ProvisionAccountBusinessBusinessAddress(string Type = default(string), string Line1 = default(string), string Line2 = default(string), string City = default(string), string CountyStateProvince = default(string), string PostalCode = default(string), string Country = default(string))
        {
            this.Type = Type;
            this.Line1 = Line1;
            this.Line2 = Line2;
            this.City = City;
            this.CountyStateProvince = CountyStateProvince;
            this.PostalCode = PostalCode;
            this.Country = Country;
        }

        public V1ProvisionAccountBusinessBusinessAddress() { }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "line1", EmitDefaultValue = false)]
        public string Line1 { get; set; }

        [DataMember(Name = "line2", EmitDefaultValue = false)]
        public string Line2 { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "countyStateProvince", EmitDefaultValue = false)]
        public string CountyStateProvince { get; set; }

        [DataMember(Name = "postalCode", EmitDefaultValue = false)]
        public string PostalCode { get; set; }

        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

    }

    [DataContract]
    public partial class V4ProvisionAccountDrive
    {
        public V4ProvisionAccountDrive(Guid? DatasetIdentifier = default(Guid?), List<string> Scopes = default(List<string>), string Properties = default(string), string Region = default(string), string AuthorizationToken = default(string), List<V1ProvisionAccountDriveChildren> Children = default(List<V1ProvisionAccountDriveChildren>))
        {
            this.DatasetIdentifier = DatasetIdentifier;
            this.Scopes = Scopes;
            this.Properties = Properties;
            this.Region = Region;
            this.AuthorizationToken = AuthorizationToken;
            this.Children = Children;
        }

        public V4ProvisionAccountDrive() { }

        [DataMember(Name = "datasetIdentifier", EmitDefaultValue = false)]
        public Guid? DatasetIdentifier { get; set; }

        [DataMember(Name = "scopes", EmitDefaultValue = false)]
        public List<string> Scopes { get; set; }

        [DataMember(Name = "properties", EmitDefaultValue = false)]
        public string Properties { get; set; }

        [DataMember(Name = "region", EmitDefaultValue = false)]
        public string Region { get; set; }

        [DataMember(Name = "authorizationToken", EmitDefaultValue = false)]
        public string AuthorizationToken { get; set; }

        [DataMember(Name = "children", EmitDefaultValue = false)]
        public List<V1ProvisionAccountDriveChildren> Children { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountDriveChildren
    {
        public V1ProvisionAccountDriveChildren(string Root = default(string), List<string> Scopes = default(List<string>))
        {
            this.Root = Root;
            this.Scopes = Scopes;
        }

        public V1ProvisionAccountDriveChildren() { }

        [DataMember(Name = "root", EmitDefaultValue = false)]
        public string Root { get; set; }

        [DataMember(Name = "scopes", EmitDefaultValue = false)]
        public List<string> Scopes { get; set; }

    }

    [DataContract]
    public partial class RequestModel4
    {
        public RequestModel4(string Email = default(string), string FirstName = default(string), string LastName = default(string), string Initials = default(string), string Locale = default(string), string ExternalId = default(string), string ExternalSource = default(string), List<string> Roles = default(List<string>), Guid? BusinessId = default(Guid?), ProvisionAccountRequestV3BusinessProductInstance ProductInstance = default(ProvisionAccountRequestV3BusinessProductInstance))
        {
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Initials = Initials;
            this.Locale = Locale;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.Roles = Roles;
            this.BusinessId = BusinessId;
            this.ProductInstance = ProductInstance;
        }

        public RequestModel4() { }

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

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public List<string> Roles { get; set; }

        [DataMember(Name = "businessId", EmitDefaultValue = false)]
        public Guid? BusinessId { get; set; }

        [DataMember(Name = "productInstance", EmitDefaultValue = false)]
        public ProvisionAccountRequestV3BusinessProductInstance ProductInstance { get; set; }

    }

    [DataContract]
    public partial class ProvisionAccountRequestV3BusinessProductInstance
    {
        public ProvisionAccountRequestV3BusinessProductInstance(string Name = default(string), string ProductCode = default(string), string PrimaryProductCode = default(string))
        {
            this.Name = Name;
            this.ProductCode = ProductCode;
            this.PrimaryProductCode = PrimaryProductCode;
        }

        public ProvisionAccountRequestV3BusinessProductInstance() { }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

        [DataMember(Name = "primaryProductCode", EmitDefaultValue = false)]
        public string PrimaryProductCode { get; set; }

    }

    [DataContract]
    public partial class RequestModel3
    {
        public RequestModel3(string Name = default(string), string Telephone = default(string), string Mobile = default(string), string Website = default(string), string RegisteredLocation = default(string), string RegistrationNumber = default(string), string TaxNumber = default(string), string RegisteredCountry = default(string), ProvisionAccountRequestV3BusinessBusinessAddress BusinessAddress = default(ProvisionAccountRequestV3BusinessBusinessAddress))
        {
            this.Name = Name;
            this.Telephone = Telephone;
            this.Mobile = Mobile;
            this.Website = Website;
            this.RegisteredLocation = RegisteredLocation;
            this.RegistrationNumber = RegistrationNumber;
            this.TaxNumber = TaxNumber;
            this.RegisteredCountry = RegisteredCountry;
            this.BusinessAddress = BusinessAddress;
        }

        public RequestModel3() { }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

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

        [DataMember(Name = "businessAddress", EmitDefaultValue = false)]
        public ProvisionAccountRequestV3BusinessBusinessAddress BusinessAddress { get; set; }

    }

    [DataContract]
    public partial class ProvisionAccountRequestV3BusinessBusinessAddress
    {
        public ProvisionAccountRequestV3BusinessBusinessAddress(string Type = default(string), string Line1 = default(string), string Line2 = default(string), string City = default(string), string CountyStateProvince = default(string), string PostalCode = default(string), string Country = default(string))
        {
            this.Type = Type;
            this.Line1 = Line1;
            this.Line2 = Line2;
            this.City = City;
            this.CountyStateProvince = CountyStateProvince;
            this.PostalCode = PostalCode;
            this.Country = Country;
        }

        public ProvisionAccountRequestV3BusinessBusinessAddress() { }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "line1", EmitDefaultValue = false)]
        public string Line1 { get; set; }

        [DataMember(Name = "line2", EmitDefaultValue = false)]
        public string Line2 { get; set; }

        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        [DataMember(Name = "countyStateProvince", EmitDefaultValue = false)]
        public string CountyStateProvince { get; set; }

        [DataMember(Name = "postalCode", EmitDefaultValue = false)]
        public string PostalCode { get; set; }

        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

    }

    [DataContract]
    public partial class RequestModel1
    {
        public RequestModel1(List<string> Roles = default(List<string>))
        {
            this.Roles = Roles;
        }

        public RequestModel1() { }

        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public List<string> Roles { get; set; }

    }

    [DataContract]
    public partial class RequestmodelV19Inner
    {
        public RequestmodelV19Inner(Guid? ProductSubscriptionId = default(Guid?), string ProductCode = default(string), string ProductLicenseType = default(string), DateTime? Expires = default(DateTime?))
        {
            this.ProductSubscriptionId = ProductSubscriptionId;
            this.ProductCode = ProductCode;
            this.ProductLicenseType = ProductLicenseType;
            this.Expires = Expires;
        }

        public RequestmodelV19Inner() { }

        [DataMember(Name = "productSubscriptionId", EmitDefaultValue = false)]
        public Guid? ProductSubscriptionId { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

        [DataMember(Name = "productLicenseType", EmitDefaultValue = false)]
        public string ProductLicenseType { get; set; }

        [DataMember(Name = "expires", EmitDefaultValue = false)]
        public DateTime? Expires { get; set; }

    }

    [DataContract]
    public partial class V3ProvisionAccountRequestModel
    {
        public V3ProvisionAccountRequestModel(V3ProvisionAccountServiceFabric ServiceFabric = default(V3ProvisionAccountServiceFabric), V3ProvisionAccountDrive Drive = default(V3ProvisionAccountDrive), V2ProvisionAccountUser User = default(V2ProvisionAccountUser), V2ProvisionAccountAccount Account = default(V2ProvisionAccountAccount), V3ProvisionAccountProductSubscription ProductSubscription = default(V3ProvisionAccountProductSubscription), List<V1ProvisionAccountProductLicences> ProductLicences = default(List<V1ProvisionAccountProductLicences>), V3ProvisionAccountBusiness Business = default(V3ProvisionAccountBusiness))
        {
            this.ServiceFabric = ServiceFabric;
            this.Drive = Drive;
            this.User = User;
            this.Account = Account;
            this.ProductSubscription = ProductSubscription;
            this.ProductLicences = ProductLicences;
            this.Business = Business;
        }

        public V3ProvisionAccountRequestModel() { }

        [DataMember(Name = "serviceFabric", EmitDefaultValue = false)]
        public V3ProvisionAccountServiceFabric ServiceFabric { get; set; }

        [DataMember(Name = "drive", EmitDefaultValue = false)]
        public V3ProvisionAccountDrive Drive { get; set; }

        [DataMember(Name = "user", EmitDefaultValue = false)]
        public V2ProvisionAccountUser User { get; set; }

        [DataMember(Name = "account", EmitDefaultValue = false)]
        public V2ProvisionAccountAccount Account { get; set; }

        [DataMember(Name = "productSubscription", EmitDefaultValue = false)]
        public V3ProvisionAccountProductSubscription ProductSubscription { get; set; }

        [DataMember(Name = "productLicences", EmitDefaultValue = false)]
        public List<V1ProvisionAccountProductLicences> ProductLicences { get; set; }

        [DataMember(Name = "business", EmitDefaultValue = false)]
        public V3ProvisionAccountBusiness Business { get; set; }

    }

    [DataContract]
    public partial class V3ProvisionAccountServiceFabric
    {
        public V3ProvisionAccountServiceFabric(V1ProvisionAccountServiceFabricLicence Licence = default(V1ProvisionAccountServiceFabricLicence), V1ProvisionAccountServiceFabricAuth Auth = default(V1ProvisionAccountServiceFabricAuth))
        {
            this.Licence = Licence;
            this.Auth = Auth;
        }

        public V3ProvisionAccountServiceFabric() { }

        [DataMember(Name = "licence", EmitDefaultValue = false)]
        public V1ProvisionAccountServiceFabricLicence Licence { get; set; }

        [DataMember(Name = "auth", EmitDefaultValue = false)]
        public V1ProvisionAccountServiceFabricAuth Auth { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountServiceFabricLicence
    {
        public V1ProvisionAccountServiceFabricLicence(string Application = default(string), string Version = default(string), string Provider = default(string), string LicenseData = default(string))
        {
            this.Application = Application;
            this.Version = Version;
            this.Provider = Provider;
            this.LicenseData = LicenseData;
        }

        public V1ProvisionAccountServiceFabricLicence() { }

        [DataMember(Name = "application", EmitDefaultValue = false)]
        public string Application { get; set; }

        [DataMember(Name = "version", EmitDefaultValue = false)]
        public string Version { get; set; }

        [DataMember(Name = "provider", EmitDefaultValue = false)]
        public string Provider { get; set; }

        [DataMember(Name = "licenseData", EmitDefaultValue = false)]
        public string LicenseData { get; set; }

    }

    [DataContract]
    public partial class V3ProvisionAccountDrive
    {
        public V3ProvisionAccountDrive(Guid? DatasetIdentifier = default(Guid?), List<string> Scopes = default(List<string>), string Properties = default(string), string Region = default(string), string AuthorizationToken = default(string), List<V1ProvisionAccountDriveChildren> Children = default(List<V1ProvisionAccountDriveChildren>))
        {
            this.DatasetIdentifier = DatasetIdentifier;
            this.Scopes = Scopes;
            this.Properties = Properties;
            this.Region = Region;
            this.AuthorizationToken = AuthorizationToken;
            this.Children = Children;
        }

        public V3ProvisionAccountDrive() { }

        [DataMember(Name = "datasetIdentifier", EmitDefaultValue = false)]
        public Guid? DatasetIdentifier { get; set; }

        [DataMember(Name = "scopes", EmitDefaultValue = false)]
        public List<string> Scopes { get; set; }

        [DataMember(Name = "properties", EmitDefaultValue = false)]
        public string Properties { get; set; }

        [DataMember(Name = "region", EmitDefaultValue = false)]
        public string Region { get; set; }

        [DataMember(Name = "authorizationToken", EmitDefaultValue = false)]
        public string AuthorizationToken { get; set; }

        [DataMember(Name = "children", EmitDefaultValue = false)]
        public List<V1ProvisionAccountDriveChildren> Children { get; set; }

    }

    [DataContract]
    public partial class V2ProvisionAccountUser
    {
        public V2ProvisionAccountUser(string Email = default(string), string FirstName = default(string), string LastName = default(string), string Initials = default(string), string Locale = default(string), string ExternalId = default(string), string ExternalSource = default(string))
        {
            this.Email = Email;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Initials = Initials;
            this.Locale = Locale;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
        }

        public V2ProvisionAccountUser() { }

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

    }

    [DataContract]
    public partial class V2ProvisionAccountAccount
    {
        public V2ProvisionAccountAccount(string ExternalId = default(string), string ExternalSource = default(string))
        {
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
        }

        public V2ProvisionAccountAccount() { }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

    }

    [DataContract]
    public partial class V1ProvisionAccountProductLicences
    {
        public V1ProvisionAccountProductLicences(string Product = default(string), string ProductLicenseType = default(string), DateTime? Expires = default(DateTime?))
        {
            this.Product = Product;
            this.ProductLicenseType = ProductLicenseType;
            this.Expires = Expires;
        }

        public V1ProvisionAccountProductLicences() { }

        [DataMember(Name = "product", EmitDefaultValue = false)]
        public string Product { get; set; }

        [DataMember(Name = "productLicenseType", EmitDefaultValue = false)]
        public string ProductLicenseType { get; set; }

        [DataMember(Name = "expires", EmitDefaultValue = false)]
        public DateTime? Expires { get; set; }

    }

    [DataContract]
    public partial class V3ProvisionAccountBusiness
    {
        public V3ProvisionAccountBusiness(string Name = default(string), string ExternalId = default(string), string ExternalSource = default(string), string Telephone = default(string), string Mobile = default(string), string Website = default(string), string RegisteredLocation = default(string), string RegistrationNumber = default(string), string TaxNumber = default(string), string RegisteredCountry = default(string), V1ProvisionAccountBusinessBusinessAddress BusinessAddress = default(V1ProvisionAccountBusinessBusinessAddress), V3ProvisionAccountBusinessProductInstance ProductInstance = default(V3ProvisionAccountBusinessProductInstance))
        {
            this.Name = Name;
            this.ExternalId = ExternalId;
            this.ExternalSource = ExternalSource;
            this.Telephone = Telephone;
            this.Mobile = Mobile;
            this.Website = Website;
            this.RegisteredLocation = RegisteredLocation;
            this.RegistrationNumber = RegistrationNumber;
            this.TaxNumber = TaxNumber;
            this.RegisteredCountry = RegisteredCountry;
            this.BusinessAddress = BusinessAddress;
            this.ProductInstance = ProductInstance;
        }

        public V3ProvisionAccountBusiness() { }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }

        [DataMember(Name = "externalSource", EmitDefaultValue = false)]
        public string ExternalSource { get; set; }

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

        [DataMember(Name = "businessAddress", EmitDefaultValue = false)]
        public V1ProvisionAccountBusinessBusinessAddress BusinessAddress { get; set; }

        [DataMember(Name = "productInstance", EmitDefaultValue = false)]
        public V3ProvisionAccountBusinessProductInstance ProductInstance { get; set; }

    }

    [DataContract]
    public partial class V3ProvisionAccountBusinessProductInstance
    {
        public V3ProvisionAccountBusinessProductInstance(string Name = default(string), string ProductCode = default(string), string PrimaryProductCode = default(string))
        {
            this.Name = Name;
            this.ProductCode = ProductCode;
            this.PrimaryProductCode = PrimaryProductCode;
        }

        public V3ProvisionAccountBusinessProductInstance() { }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "productCode", EmitDefaultValue = false)]
        public string ProductCode { get; set; }

        [DataMember(Name = "primaryProductCode", EmitDefaultValue = false)]
        public string PrimaryProductCode { get; set; }

    }

}
