// DTOs of the organisation-service API layer (missing from the first commit): each *Info mirrors the generated
// model it derives from (as the surviving CreateUserBusinessInvitationInfo does); each *Result adds the payload to Result.
using System;
using System.Collections.Generic;
using Sage.OrgService.Model;

namespace Sage.OrgService.API.Interfaces
{
    public class GetBusinessResultInfo : V1GetBusinessByIdResponseModel
    {
        public GetBusinessResultInfo(Guid? id = null, string name = null, string displayName = null, string telephone = null, string mobile = null, string website = null, string registeredLocation = null, string registrationNumber = null, string taxNumber = null, string registeredCountry = null, string externalId = null, string externalSource = null, Guid? templateId = null, string countryCode = null, string identifier = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, object businessSettings = null, Guid? accountId = null)
            : base(id, name, displayName, telephone, mobile, website, registeredLocation, registrationNumber, taxNumber, registeredCountry, externalId, externalSource, templateId, countryCode, identifier, createdAt, createdBy, updatedAt, updatedBy, businessSettings, accountId)
        {
        }
    }

    public class GetBusinessInformationResultInfo : V1GetBusinessInformationResponseModel
    {
        public GetBusinessInformationResultInfo(Guid? accountId = null, V1GetBusinessInformationResponseModelBusiness business = null, V1GetBusinessInformationResponseModelOwner owner = null, List<V1GetBusinessInformationResponseModelProductInstances> productInstances = null)
            : base(accountId, business, owner, productInstances)
        {
        }
    }

    public class GetBusinessInformationBusinessInfo : V1GetBusinessInformationResponseModelBusiness
    {
        public GetBusinessInformationBusinessInfo(Guid? id = null, string name = null, string displayName = null, string telephone = null, string mobile = null, string website = null, Guid? accountId = null, string externalSource = null, string externalId = null, string registrationNumber = null, string taxNumber = null, string registeredCountry = null, string registeredLocation = null, Guid? templateId = null, string businessTypeCode = null, string countryCode = null, string identifier = null, bool? isAccountant = null, List<V1GetBusinessInformationResponseModelBusinessRelatedAccountants> relatedAccountants = null, List<V1GetTenantInformationResponseModelBusinessAddresses> addresses = null, DateTime? createdAt = null)
            : base(id, name, displayName, telephone, mobile, website, accountId, externalSource, externalId, registrationNumber, taxNumber, registeredCountry, registeredLocation, templateId, businessTypeCode, countryCode, identifier, isAccountant, relatedAccountants, addresses, createdAt)
        {
        }
    }

    public class GetBusinessInformationBusinessRelatedAccountantsInfo : V1GetBusinessInformationResponseModelBusinessRelatedAccountants
    {
        public GetBusinessInformationBusinessRelatedAccountantsInfo(Guid? businessId = null, Guid? accountId = null, string type = null, string ownerUserEmail = null, Guid? ownerUserId = null)
            : base(businessId, accountId, type, ownerUserEmail, ownerUserId)
        {
        }
    }

    public class GetBusinessInformationBusinessAddressInfo : V1GetTenantInformationResponseModelBusinessAddresses
    {
        public GetBusinessInformationBusinessAddressInfo(Guid? id = null, string type = null, string line1 = null, string line2 = null, string city = null, string state = null, string county = null, string postcode = null, string country = null, DateTime? createdAt = null)
            : base(id, type, line1, line2, city, state, county, postcode, country, createdAt)
        {
        }
    }

    public class GetBusinessInformationOwnerInfo : V1GetBusinessInformationResponseModelOwner
    {
        public GetBusinessInformationOwnerInfo(Guid? id = null, string email = null, string firstName = null, string lastName = null, string locale = null, string externalSource = null, string externalId = null, string platform = null, DateTime? createdAt = null, List<V1GetBusinessInformationResponseModelOwnerUserAuths> userAuths = null)
            : base(id, email, firstName, lastName, locale, externalSource, externalId, platform, createdAt, userAuths)
        {
        }
    }

    public class GetBusinessInformationOwnerUserAuthsInfo : V1GetBusinessInformationResponseModelOwnerUserAuths
    {
        public GetBusinessInformationOwnerUserAuthsInfo(string providerId = null, string providerType = null, string principalId = null, DateTime? createdAt = null)
            : base(providerId, providerType, principalId, createdAt)
        {
        }
    }

    public class GetBusinessInformationProductInstanceInfo : V1GetBusinessInformationResponseModelProductInstances
    {
        public GetBusinessInformationProductInstanceInfo(Guid? id = null, Guid? accountId = null, Guid? tenantId = null, string productCode = null, string status = null, bool? isTrial = null, bool? isExpired = null, DateTime? expiresAt = null, DateTime? createdAt = null, List<V1GetTenantInformationResponseModelSubscriptions> subscriptions = null, string launchUrl = null)
            : base(id, accountId, tenantId, productCode, status, isTrial, isExpired, expiresAt, createdAt, subscriptions, launchUrl)
        {
        }
    }

    public class GetBusinessInformationProductInstanceSubscriptionsInfo : V1GetTenantInformationResponseModelSubscriptions
    {
        public GetBusinessInformationProductInstanceSubscriptionsInfo(Guid? id = null, Guid? managingAccountId = null, string subscriptionId = null, string status = null, string backOfficeId = null, string backOfficeSource = null, string backOfficeSalesPartner = null, bool? isTrial = null, bool? isExpired = null, DateTime? expiresAt = null, DateTime? createdAt = null, List<V1GetTenantInformationResponseModelLicenses> licenses = null)
            : base(id, managingAccountId, subscriptionId, status, backOfficeId, backOfficeSource, backOfficeSalesPartner, isTrial, isExpired, expiresAt, createdAt, licenses)
        {
        }
    }

    public class GetBusinessInformationProductInstanceLicensesInfo : V1GetTenantInformationResponseModelLicenses
    {
        public GetBusinessInformationProductInstanceLicensesInfo(Guid? id = null, string productCode = null, string productLicenseType = null, DateTime? expiresAt = null, bool? isTrial = null, bool? isExpired = null, DateTime? createdAt = null)
            : base(id, productCode, productLicenseType, expiresAt, isTrial, isExpired, createdAt)
        {
        }
    }

    public class UpdateBusinessInfo : V1UpdateBusinessRequestModel
    {
    }

    public class AddBusinessAddressInfo : V1AddBusinessAddressesRequestModel
    {
    }

    public class AddBusinessAddressResultInfo : V1AddBusinessAddressesResponseModel
    {
        public AddBusinessAddressResultInfo(Guid? id = null)
            : base(id)
        {
        }
    }

    public class PatchBusinessAddressInfo : V1UpdateBusinessAddressRequestModel
    {
    }

    public class GetBusinessAddressesesResultInfo : InlineResponse20025
    {
        public GetBusinessAddressesesResultInfo(Guid? id = null, Guid? businessId = null, string type = null, string line1 = null, string line2 = null, string city = null, string state = null, string county = null, string postcode = null, string country = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null)
            : base(id, businessId, type, line1, line2, city, state, county, postcode, country, createdAt, createdBy, updatedAt, updatedBy)
        {
        }
    }

    public class GetBusinessRelationshipsResultInfo : InlineResponse20020
    {
        public GetBusinessRelationshipsResultInfo(Guid? relatedBusinessId = null, List<string> relationships = null, string name = null, string displayName = null, Guid? accountId = null)
            : base(relatedBusinessId, relationships, name, displayName, accountId)
        {
        }
    }

    public class GetAccountUsersResultInfo : InlineResponse20030
    {
        public GetAccountUsersResultInfo(Guid? id = null, string email = null, string firstName = null, string lastName = null, string initials = null, string locale = null, string externalId = null, string externalSource = null, string platform = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null)
            : base(id, email, firstName, lastName, initials, locale, externalId, externalSource, platform, createdAt, createdBy, updatedAt, updatedBy)
        {
        }
    }

    public class GetUserByIdResultInfo : V2GetUserByIdResponseModel
    {
        public GetUserByIdResultInfo(Guid? id = null, string email = null, string firstName = null, string lastName = null, string initials = null, string locale = null, string externalId = null, string externalSource = null, string platform = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, string deletedBy = null, DateTime? deletedAt = null, object userSettings = null, object userAuths = null)
            : base(id, email, firstName, lastName, initials, locale, externalId, externalSource, platform, createdAt, createdBy, updatedAt, updatedBy, deletedBy, deletedAt, userSettings, userAuths)
        {
        }
    }

    public class CreateUserAccountInvitationInfo : V1CreateUserAccountInviteRequestModel
    {
    }

    public class CreateUserAccountInvitationResultInfo : V1CreateUserAccountInviteResponseModel
    {
        public CreateUserAccountInvitationResultInfo(object token = null)
            : base(token)
        {
        }
    }

    public class CreateGroupAccountInvitationInfo : V1CreateGroupAccountInviteRequestModel
    {
    }

    public class CreateGroupAccountInvitationResultInfo : V1CreateGroupAccountInviteResponseModel
    {
        public CreateGroupAccountInvitationResultInfo(object token = null)
            : base(token)
        {
        }
    }

    public class CreateEmployeeUserAccountInvitationInfo : V1CreateEmployeeUserAccountInviteRequestModel
    {
    }

    public class CreateEmployeeUserAccountInvitationResultInfo : V1CreateEmployeeUserAccountInviteResponseModel
    {
        public CreateEmployeeUserAccountInvitationResultInfo(object token = null)
            : base(token)
        {
        }
    }

    public class GetAllAccountInvitationsResultInfo : InlineResponse2001
    {
        public GetAllAccountInvitationsResultInfo(Guid? id = null, string inviteType = null, string email = null, string senderName = null, Guid? token = null, string locale = null, DateTime? expiresAt = null, DateTime? cancelledAt = null, DateTime? declinedAt = null, string declinedBy = null, DateTime? failedAt = null, DateTime? completedAt = null, string issuedBy = null, DateTime? acceptedAt = null, string acceptedBy = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, object accountPermissions = null, object roles = null, string transferType = null)
            : base(id, inviteType, email, senderName, token, locale, expiresAt, cancelledAt, declinedAt, declinedBy, failedAt, completedAt, issuedBy, acceptedAt, acceptedBy, createdAt, createdBy, updatedAt, updatedBy, accountPermissions, roles, transferType)
        {
        }
    }

    public class GetAccountInvitationByTokenResultInfo : V1GetAccountInvitationByTokenResponseModel
    {
        public GetAccountInvitationByTokenResultInfo(Guid? id = null, string inviteType = null, string businessIdentifier = null, Guid? targetBusinessId = null, Guid? sourceBusinessId = null, string email = null, string senderName = null, Guid? token = null, string locale = null, DateTime? expiresAt = null, DateTime? cancelledAt = null, DateTime? declinedAt = null, string declinedBy = null, DateTime? failedAt = null, DateTime? completedAt = null, string issuedBy = null, DateTime? acceptedAt = null, string acceptedBy = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, object accountPermissions = null, object roles = null, string transferType = null)
            : base(id, inviteType, businessIdentifier, targetBusinessId, sourceBusinessId, email, senderName, token, locale, expiresAt, cancelledAt, declinedAt, declinedBy, failedAt, completedAt, issuedBy, acceptedAt, acceptedBy, createdAt, createdBy, updatedAt, updatedBy, accountPermissions, roles, transferType)
        {
        }
    }

    public class GetAccountUserRolesResultInfo : InlineResponse20014
    {
        public GetAccountUserRolesResultInfo(Guid? userId = null, Guid? id = null, InlineResponse20014Role role = null, Guid? accountId = null, object productInstance = null, Guid? tenantId = null, InlineResponse20014Business business = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null)
            : base(userId, id, role, accountId, productInstance, tenantId, business, createdAt, createdBy, updatedAt, updatedBy)
        {
        }
    }

    public class UpdateAccountUserInfo : V1UpdateAccountUserRequestModel
    {
        public UpdateAccountUserInfo(V1accountsAccountIdusersUserIdAccountPermissions accountPermissions = null, List<V1accountsAccountIdusersUserIdRolesAdded> rolesAdded = null, List<V1accountsAccountIdusersUserIdRolesRemoved> rolesRemoved = null)
            : base(accountPermissions, rolesAdded, rolesRemoved)
        {
        }
    }

    public class AccountPermissionsInfo : V1accountsAccountIdusersUserIdAccountPermissions
    {
        public AccountPermissionsInfo(bool? allowUserManagement = null, bool? allowSubscriptionManagement = null, bool? allowCloudConnectionManagement = null)
            : base(allowUserManagement, allowSubscriptionManagement, allowCloudConnectionManagement)
        {
        }
    }

    public class UserRoleAddedInfo : V1accountsAccountIdusersUserIdRolesAdded
    {
        public UserRoleAddedInfo(Guid? productInstanceId = null, Guid? businessId = null, Guid? roleId = null, string roleName = null, Guid? tenantId = null, string productCode = null)
            : base(productInstanceId, businessId, roleId, roleName, tenantId, productCode)
        {
        }
    }

    public class UserRoleRemovedInfo : V1accountsAccountIdusersUserIdRolesRemoved
    {
        public UserRoleRemovedInfo(Guid? productInstanceId = null, Guid? businessId = null, Guid? roleId = null, string roleName = null, Guid? tenantId = null, string productCode = null)
            : base(productInstanceId, businessId, roleId, roleName, tenantId, productCode)
        {
        }
    }

    public class GetBusinessUsersResultInfo : InlineResponse20032
    {
        public GetBusinessUsersResultInfo(Guid? userId = null, string email = null, string firstName = null, string lastName = null, string initials = null, string locale = null, string externalId = null, string externalSource = null, string platform = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, Guid? businessId = null, DateTime? lastAccessed = null)
            : base(userId, email, firstName, lastName, initials, locale, externalId, externalSource, platform, createdAt, createdBy, updatedAt, updatedBy, businessId, lastAccessed)
        {
        }
    }

    public class GetUserProductInstancesResultInfo : InlineResponse2007
    {
        public GetUserProductInstancesResultInfo(Guid? id = null, Guid? accountId = null, Guid? businessId = null, Guid? tenantId = null, string productCode = null, string name = null, bool? trial = null, bool? conflict = null, List<string> productLicenseTypeCodes = null, string productType = null, string status = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, DateTime? deletedAt = null, string deletedBy = null)
            : base(id, accountId, businessId, tenantId, productCode, name, trial, conflict, productLicenseTypeCodes, productType, status, createdAt, createdBy, updatedAt, updatedBy, deletedAt, deletedBy)
        {
        }
    }

    public class GetAccountInvitationsSentFromBusinessResultInfo : InlineResponse20018
    {
        public GetAccountInvitationsSentFromBusinessResultInfo(Guid? id = null, Guid? targetBusinessId = null, string targetBusinessName = null, string businessIdentifier = null, string inviteType = null, string email = null, Guid? token = null, DateTime? expiresAt = null, DateTime? cancelledAt = null, DateTime? declinedAt = null, string declinedBy = null, DateTime? failedAt = null, DateTime? completedAt = null, string issuedBy = null, DateTime? acceptedAt = null, string acceptedBy = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, object roles = null, string transferType = null)
            : base(id, targetBusinessId, targetBusinessName, businessIdentifier, inviteType, email, token, expiresAt, cancelledAt, declinedAt, declinedBy, failedAt, completedAt, issuedBy, acceptedAt, acceptedBy, createdAt, createdBy, updatedAt, updatedBy, roles, transferType)
        {
        }
    }

    public class GetAccountInvitationsSentToBusinessResultInfo : InlineResponse20019
    {
        public GetAccountInvitationsSentToBusinessResultInfo(Guid? id = null, Guid? sourceBusinessId = null, string sourceBusinessName = null, string senderName = null, string inviteType = null, string email = null, Guid? token = null, DateTime? expiresAt = null, DateTime? cancelledAt = null, DateTime? declinedAt = null, string declinedBy = null, DateTime? failedAt = null, DateTime? completedAt = null, string issuedBy = null, DateTime? acceptedAt = null, string acceptedBy = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, object roles = null, string transferType = null)
            : base(id, sourceBusinessId, sourceBusinessName, senderName, inviteType, email, token, expiresAt, cancelledAt, declinedAt, declinedBy, failedAt, completedAt, issuedBy, acceptedAt, acceptedBy, createdAt, createdBy, updatedAt, updatedBy, roles, transferType)
        {
        }
    }

    public class GetProductSubscriptionsResultInfo : InlineResponse20012
    {
        public GetProductSubscriptionsResultInfo(Guid? id = null, Guid? accountId = null, Guid? managingAccountId = null, string subscriptionId = null, string origin = null, string backOfficeId = null, string backOfficeSource = null, string status = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, object settings = null)
            : base(id, accountId, managingAccountId, subscriptionId, origin, backOfficeId, backOfficeSource, status, createdAt, createdBy, updatedAt, updatedBy, settings)
        {
        }
    }

    public class GetProductSubscriptionByIdResultInfo : V1GetProductSubscriptionByIdResponseModel
    {
        public GetProductSubscriptionByIdResultInfo(Guid? id = null, Guid? accountId = null, Guid? managingAccountId = null, string subscriptionId = null, string origin = null, string backOfficeId = null, string backOfficeSource = null, string status = null, DateTime? createdAt = null, string createdBy = null, DateTime? updatedAt = null, string updatedBy = null, object settings = null)
            : base(id, accountId, managingAccountId, subscriptionId, origin, backOfficeId, backOfficeSource, status, createdAt, createdBy, updatedAt, updatedBy, settings)
        {
        }
    }

    public class GetProductInstanceLicensesResultInfo : InlineResponse2004
    {
        public GetProductInstanceLicensesResultInfo(Guid? productLicenseId = null, string productLicenseType = null, DateTime? expires = null)
            : base(productLicenseId, productLicenseType, expires)
        {
        }
    }

    public class GetBusinessResult : Result
    {
        public GetBusinessResultInfo Response { get; set; }
    }

    public class GetBusinessInformationResult : Result
    {
        public GetBusinessInformationResultInfo Response { get; set; }
    }

    public class AddBusinessAddressResult : Result
    {
        public AddBusinessAddressResultInfo Response { get; set; }
    }

    public class GetBusinessAddressesesResult : Result
    {
        public List<GetBusinessAddressesesResultInfo> Response { get; set; }
    }

    public class GetBusinessRelationshipsResult : Result
    {
        public List<GetBusinessRelationshipsResultInfo> Response { get; set; }
    }

    public class GetAccountUsersResult : Result
    {
        public List<GetAccountUsersResultInfo> Response { get; set; }
    }

    public class GetUserByIdResult : Result
    {
        public GetUserByIdResultInfo Response { get; set; }
    }

    public class CreateUserAccountInvitationResult : Result
    {
        public CreateUserAccountInvitationResultInfo Response { get; set; }
    }

    public class CreateGroupAccountInvitationResult : Result
    {
        public CreateGroupAccountInvitationResultInfo Response { get; set; }
    }

    public class CreateEmployeeUserAccountInvitationResult : Result
    {
        public CreateEmployeeUserAccountInvitationResultInfo Response { get; set; }
    }

    public class GetAllAccountInvitationsResult : Result
    {
        public List<GetAllAccountInvitationsResultInfo> Response { get; set; }
    }

    public class GetAccountInvitationByTokenResult : Result
    {
        public GetAccountInvitationByTokenResultInfo Response { get; set; }
    }

    public class GetAccountUserRolesResult : Result
    {
        public List<GetAccountUserRolesResultInfo> Response { get; set; }
    }

    public class GetBusinessUsersResult : Result
    {
        public List<GetBusinessUsersResultInfo> Response { get; set; }
    }

    public class GetUserProductInstancesResult : Result
    {
        public List<GetUserProductInstancesResultInfo> Response { get; set; }
    }

    public class GetAccountInvitationsSentFromBusinessResult : Result
    {
        public List<GetAccountInvitationsSentFromBusinessResultInfo> Response { get; set; }
    }

    public class GetAccountInvitationsSentToBusinessResult : Result
    {
        public List<GetAccountInvitationsSentToBusinessResultInfo> Response { get; set; }
    }

    public class GetProductSubscriptionsResult : Result
    {
        public List<GetProductSubscriptionsResultInfo> Response { get; set; }
    }

    public class GetProductSubscriptionByIdResult : Result
    {
        public GetProductSubscriptionByIdResultInfo Response { get; set; }
    }

    public class GetProductInstanceLicensesResult : Result
    {
        public List<GetProductInstanceLicensesResultInfo> Response { get; set; }
    }

    public class GetAccountByOwnerEmailResult : Result
    {
        public GetAccountByOwnerEmailResultInfo Response { get; set; }
    }

}
