/*
 * Wraps the organisation service API client for this company's cloud business and account:
 * sending, cancelling and resending invitations, changing a user's permissions and roles, listing
 * and unlinking business users, recording logins, and syncing the account owner. All calls go
 * through the lazily created singleton and a cached API client. The client is rebuilt whenever the
 * current access token or the configured base URL changes. Most methods default the business or
 * account id to `Company.Instance`. Failures come back as result objects; only a few paths log
 * them or save local state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sage.OrgService.API;
using Sage.OrgService.API.Interfaces;
using Sage.OrgService.Model;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.ConnectedBridge.OrgService
{
    public class OrgService
    {
        private static OrgService m_instance = null;

        protected OrgService()
        {
        }

        /// <summary>
        /// The instance is created on first access and reused afterwards; the protected constructor
        /// keeps other classes from creating their own.
        /// </summary>
        public static OrgService Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new OrgService();
                }
                return m_instance;
            }
        }
        /// <summary>
        /// These are the candidate base addresses, one per environment, and `OrgServiceBaseUrl`
        /// chooses between them.
        /// </summary>
        private static readonly string[] ORG_API_BASE_ADDRESS = new string[]
        {
            "https://api.orgapi.example/organisation",
            "https://api.sandbox.orgapi.example/organisation/"
        };

        private SageOrgServiceAPI m_OrgServiceApiInstance;

        public string OrgServiceBaseUrl
        {
            get
            {
                // The index comes from `AppConfigAccessor.GetEnvironment`, which is given the
                // number of entries and a configuration setting name.
                return ORG_API_BASE_ADDRESS[AppConfigAccessor.GetEnvironment(ORG_API_BASE_ADDRESS.Length, "PriteBexEnv")];
            }
        }
        /// <summary>
        /// Each read fetches the current access token without forcing a refresh and compares it
        /// with the cached client. A client built with an older token or a different base URL is
        /// discarded and replaced, so calls always carry the current credentials and environment.
        /// </summary>
        private SageOrgServiceAPI OrgServiceApi
        {
            get
            {
                string accessToken = CloudIdAuthClient.Instance.AuthModel.GetAccessToken(false);
                
                if (m_OrgServiceApiInstance != null && (m_OrgServiceApiInstance.AccessToken != accessToken || m_OrgServiceApiInstance.BasePath != OrgServiceBaseUrl))
                {
                    m_OrgServiceApiInstance = null;
                }
                
                if (m_OrgServiceApiInstance == null)
                {
                    m_OrgServiceApiInstance = new SageOrgServiceAPI(accessToken, OrgServiceBaseUrl);
                }
                return m_OrgServiceApiInstance;
            }
        }

        /// <summary>
        /// Builds the role payload and sends the invitation for the company's cloud business. Only
        /// on success does it store the returned token on `inviteInfo`, mark it as not accepted and
        /// save it. A failed result is returned without local changes or logging.
        /// </summary>
        public async Task<CreateUserBusinessInvitationResult> CreateUserBusinessInvitation(IUserBusinessInvitationInfo inviteInfo)
        {
            CreateUserBusinessInvitationInfo createInviteInfo = CreateUserBusinessInviteInfo(inviteInfo);

            var result = await OrgServiceApi.CreateUserBusinessInvitation(Company.Instance.CloudBusinessId, createInviteInfo);
            if (result.OrgResult == OrgServiceResult.Success)
            {
                // The token is turned into text and parsed as a Guid, so a response token that is
                // not in Guid format makes the constructor throw.
                inviteInfo.Token = new Guid(result.Response.Token.ToString());
                inviteInfo.Accepted = false;
                inviteInfo.Save();
            }

            return result;
        }

        public async Task<Sage.OrgService.API.Interfaces.Result> CancelAccountInvitation(IUserBusinessInvitationInfo inviteInfo)
        {
            return await OrgServiceApi.CancelAccountInvitation(inviteInfo.Token);
        }


        /// <summary>
        /// Targets the company's cloud account, not its business. Null permissions or role lists
        /// are sent as empty values built by `CreateUpdateAccountUserInfo`.
        /// </summary>
        public async Task<Sage.OrgService.API.Interfaces.Result> UpdateAccountUser(Guid cloudUserId, AccountPermissionsInfo permissions, List<UserRoleAddedInfo> rolesAdded, List<UserRoleRemovedInfo> rolesRemoved)
        {
            UpdateAccountUserInfo updateInfo = CreateUpdateAccountUserInfo(permissions, rolesAdded, rolesRemoved);

            return await OrgServiceApi.UpdateAccountUser(Company.Instance.CloudAccountId, cloudUserId, updateInfo);
        }

        public async Task<Sage.OrgService.API.Interfaces.Result> UpdateAccountUser(IUserBusinessInvitationInfo inviteInfo, 
            AccountPermissionsInfo permissions, List<UserRoleAddedInfo> rolesAdded, List<UserRoleRemovedInfo> rolesRemoved)
        {
            return await UpdateAccountUser(inviteInfo.CloudUserId, permissions, rolesAdded, rolesRemoved);        
        }

        /// <summary>
        /// These overloads differ only in where the user and account ids come from; the first two
        /// use the company's `CloudAccountId`.
        /// </summary>
        public async Task<GetAccountUserRolesResult> GetAccountUserRoles(IUserBusinessInvitationInfo inviteInfo)
        {

            return await OrgServiceApi.GetAccountUserRoles(Company.Instance.CloudAccountId, inviteInfo.CloudUserId);
        }

        public async Task<GetAccountUserRolesResult> GetAccountUserRoles(Guid cloudUserId)
        {

            return await OrgServiceApi.GetAccountUserRoles(Company.Instance.CloudAccountId, cloudUserId);
        }

        public async Task<GetAccountUserRolesResult> GetAccountUserRoles(Guid cloudAccountId, Guid cloudUserId)
        {

            return await OrgServiceApi.GetAccountUserRoles(cloudAccountId, cloudUserId);
        }

        public async Task<Sage.OrgService.API.Interfaces.Result> ResendAccountInvitation(Guid token)
        {
            return await OrgServiceApi.ResendAccountInvitation(token);
        }

        public async Task<GetAccountInvitationByTokenResult> GetAccountInvitationByToken(Guid token)
        {
            return await OrgServiceApi.GetAccountInvitationByToken(token);
        }

        /// <summary>
        /// A non-success result is logged but still returned to the caller, who must check
        /// `OrgResult`.
        /// </summary>
        public async Task<GetBusinessUsersResult> GetBusinessUsers(Guid businessId)
        {
            var result = await OrgServiceApi.GetBusinessUsers(businessId);
            if (result.OrgResult != OrgServiceResult.Success)
            {
                LogError("Get Business Users", result);
            }
            return result;
        }

        public async Task<Sage.OrgService.API.Interfaces.Result> UnlinkUserFromBusiness(IUserBusinessInvitationInfo inviteInfo)
        {
            return await UnlinkCloudUserFromBusiness(inviteInfo.CloudUserId);
        }

        /// <summary>
        /// Unlinking uses the company's `CloudBusinessId`; the result is returned without being
        /// logged.
        /// </summary>
        public async Task<Sage.OrgService.API.Interfaces.Result> UnlinkCloudUserFromBusiness(Guid cloudUserID)
        {
            var result = await OrgServiceApi.UnlinkUserFromBusiness(Company.Instance.CloudBusinessId, cloudUserID);

            return result;
        }

        public async Task<GetBusinessInformationResult> GetBusinessInfo(Guid businessId)
        {
            return await OrgServiceApi.GetBusinessInformation(businessId);
        }

        /// <summary>
        /// Records a login for the business under the product code read from the string resources.
        /// The user id from the response is the return value.
        /// </summary>
        public async Task<Guid?> LoginUserToBusinessAsync(Guid businessId)
        {
            V1RecordUserLoginByJWTResponseModel responseModel;

            RecordUserLoginResultInfo resultInfo = await OrgServiceApi.RecordUserLogin(businessId, ResourceManager.Instance.GetString("ConnectedBridgeProductCode"));
            if (resultInfo.OrgResult == OrgServiceResult.Success)
            {
                responseModel = resultInfo.Response;
            }
            else
            {
                responseModel = null;
            }

            // A null is returned when the call failed, when the response has no `User`, or when
            // the user has no `Id`. For example, a successful response whose `User` is null still
            // yields null.
            return (responseModel != null && responseModel.User?.Id != null) ? responseModel.User?.Id : (Guid?)null;
        }

        /// <summary>
        /// This is the blocking form of `LoginUserToBusinessAsync`: it runs on a thread-pool task
        /// and waits. `GetAwaiter().GetResult()` rethrows the task's own exception rather than an
        /// `AggregateException`.
        /// </summary>
        public Guid? LoginUserToBusiness(Guid businessId)
        {
        return Task.Run(async () => await LoginUserToBusinessAsync(businessId)).GetAwaiter().GetResult();
    }

        /// <summary>
        /// Builds one log line from the result status, error code, JSON-serialised error details
        /// and correlation id. The null checks let a null result still produce a line with empty
        /// parts.
        /// </summary>
        private void LogError(string operation, Sage.OrgService.API.Interfaces.Result result)
        {
            string eventLog = "Org Service: " + operation + " failed with result: " + ((result != null) ? result.OrgResult.ToString() : null) +
                    " - code: " + result?.ErrorCode + " - details: " + JsonConvert.SerializeObject(result?.ErrorDetails) + " - correlation id: " + result?.CorrelationId;
            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.OrgServiceAPI, eventLog);
        }

        /// <summary>
        /// Produces one role entry for each name in `inviteInfo.Roles.RoleName`, and every entry
        /// shares the same product instance, tenant and product code, with no role id. For example,
        /// two role names give two entries. The first argument is the current user's cloud id,
        /// looked up from their local Guid.
        /// </summary>
        private CreateUserBusinessInvitationInfo CreateUserBusinessInviteInfo(IUserBusinessInvitationInfo inviteInfo)
        {
            List<V1businessesBusinessIdinvitationsuserRoles> userBusinessInvitations = new List<V1businessesBusinessIdinvitationsuserRoles>();

            // If `RoleName` holds no names, the invitation is sent with an empty role list.
            foreach (var role in inviteInfo.Roles.RoleName)
            {
                userBusinessInvitations.Add(new V1businessesBusinessIdinvitationsuserRoles(ProductInstanceId: inviteInfo.Roles.ProductInstanceId,
                                                                                           RoleId: null,
                                                                                           RoleName: role, 
                                                                                           TenantId: inviteInfo.Roles.TenantId,
                                                                                           ProductCode: inviteInfo.Roles.ProductCode));
            }
            return new CreateUserBusinessInvitationInfo(CloudServiceModel.GetCloudUserId(CompanyContext.Instance.CurrentUser.Guid).ToString(), 
                                                        inviteInfo.Email, 
                                                        null, 
                                                        false, 
                                                        userBusinessInvitations);
        }

        private UpdateAccountUserInfo CreateUpdateAccountUserInfo(AccountPermissionsInfo permissions, List<UserRoleAddedInfo> rolesAdded, List<UserRoleRemovedInfo> rolesRemoved)
        {
            // The returned object always has non-null permissions and two non-null role lists.
            // Missing inputs become an all-null `AccountPermissionsInfo` and empty lists, and
            // supplied roles are copied in their original order.
            UpdateAccountUserInfo updateInfo = new UpdateAccountUserInfo(null, null, null);

            if (permissions != null)
            {
                updateInfo.AccountPermissions = permissions;
            }
            else
            {
                updateInfo.AccountPermissions = new AccountPermissionsInfo(null, null, null);
            }
            updateInfo.RolesAdded = new List<V1accountsAccountIdusersUserIdRolesAdded>();
            if (rolesAdded != null)
            {
                foreach(var role in rolesAdded)
                {
                    updateInfo.RolesAdded.Add(role);
                }
            }
            updateInfo.RolesRemoved = new List<V1accountsAccountIdusersUserIdRolesRemoved>();
            if (rolesRemoved != null)
            {
                foreach (var role in rolesRemoved)
                {
                    updateInfo.RolesRemoved.Add(role);
                }
            }
            return updateInfo;    
        }

        /// <summary>
        /// Reads the business information for the company's cloud business and copies the owner's
        /// cloud id and email into the cloud onboarding preferences. It returns true only when that
        /// save happens. A failed call is logged and returns false, while a successful response
        /// with no owner, or an owner without an id, returns false without logging.
        /// </summary>
        public async Task<bool> SyncAccountOwner()
        {
            bool isSyncSuccessful = false;

            GetBusinessInformationResult businessInfoResult = await OrgService.Instance.GetBusinessInfo(Company.Instance.CloudBusinessId);
            if (businessInfoResult.OrgResult != OrgServiceResult.Success)
            {
                LogError("Account Owner", businessInfoResult);
            }
            else if( businessInfoResult?.Response?.Owner != null)
            {
                // `Owner.Id` is nullable, so it is checked before `.Value` is read.
                if (businessInfoResult.Response.Owner.Id != null)
                {
                    // Save the owner info to the system preferences.
                    CloudOnboardingSystemPreferences onBoardingPrefs = new CloudOnboardingSystemPreferences();
                    onBoardingPrefs.AccountOwnerCloudID = businessInfoResult.Response.Owner.Id.Value.ToString();
                    onBoardingPrefs.AccountOwnerEmail = businessInfoResult.Response.Owner.Email;
                    onBoardingPrefs.Save();
                    isSyncSuccessful = true;
                }
            }

            return isSyncSuccessful;

        }
    }
}
