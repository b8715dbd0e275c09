/*
 * Keeps each local user invitation record in step with the cloud organisation service, which is
 * reached through the OrgService singleton. UpdateBusinessInvitationStatus is the shared refresh
 * step: it reads the invitation by its token and rewrites the record's Token, Accepted and
 * CloudUserId fields, saving each change. UpdateAccountUser and RemoveUser call it first and then
 * branch on the refreshed fields. ProcessRoleChanges computes the role differences that
 * UpdateAccountUser and RestoreBusinessConnection send to the service. RemoveDeletedUser and
 * RestoreBusinessConnection query the service directly without that refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Sage.OrgService.Model;
using Sage.OrgService.API.Interfaces;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.ConnectedBridge.OrgService
{
    public class OrgServiceUserManagement
    {
        /// <summary>
        /// Outcome of refreshing an invitation. InvitationResent means an expired pending
        /// invitation was replaced by a new one, and Failed means a service call did not succeed.
        /// </summary>
        public enum UpdateInvitationResult
        {
            Success = 0,
            InvitationResent = 1,
            Failed = 2,
        }

        /// <summary>
        /// Single shared instance, created on the first read of Instance and kept from then on.
        /// </summary>
        private static OrgServiceUserManagement m_instance = null;

        /// <summary>
        /// Protected, so callers outside the class hierarchy go through Instance.
        /// </summary>
        protected OrgServiceUserManagement()
        {
        }

        public static OrgServiceUserManagement Instance
        {
            get
            {
                if (null == m_instance)
                    m_instance = new OrgServiceUserManagement();

                return m_instance;
            }
        }

        /// <summary>
        /// Updates a account user roles in the cloud
        /// </summary>
        /// <param name="inviteInfo"></param>
        /// <returns></returns>
        public async Task<OrgServiceResult> UpdateAccountUser(IUserBusinessInvitationInfo inviteInfo)
        {
            if (null == inviteInfo)
                throw new ArgumentNullException(nameof(inviteInfo));

            // Only a Failed refresh maps to Failed here; Success and InvitationResent both count
            // as success, and the steps below may overwrite this value.
            var orgServiceResult = OrgServiceResult.Failed;
            var result = await UpdateBusinessInvitationStatus(inviteInfo);
            switch (result)
            {
                case UpdateInvitationResult.Failed:
                    orgServiceResult = OrgServiceResult.Failed;
                    break;
                case UpdateInvitationResult.InvitationResent:
                    orgServiceResult = OrgServiceResult.Success;
                    break;
                default:
                    orgServiceResult = OrgServiceResult.Success;
                    break;
            }

            // User is not linked to the business yet: replace the pending invitation
            if (!inviteInfo.Accepted || Guid.Empty.Equals(inviteInfo.CloudUserId))
            {
                // The refresh above may already have set Accepted and CloudUserId, so this branch
                // sees the current cloud state. A freshly resent invitation is left in place;
                // otherwise the old invitation is cancelled and a new one is created.
                if (result == UpdateInvitationResult.InvitationResent)
                    return orgServiceResult;

                var cancelResult = await OrgService.Instance.CancelAccountInvitation(inviteInfo);
                if (cancelResult.OrgResult != OrgServiceResult.Success)
                    return orgServiceResult;

                // The token is cleared and saved before the new invitation is requested, so the
                // record no longer refers to the cancelled invitation even if creation fails.
                inviteInfo.Token = Guid.Empty;
                inviteInfo.Save();

                var invitationResult = await OrgService.Instance.CreateUserBusinessInvitation(inviteInfo);
                orgServiceResult = invitationResult.OrgResult;
                return orgServiceResult;
            }

            // From here the user is linked, so the roles are compared against what the service
            // currently holds for that cloud user, and a failed lookup fails the whole update.
            var currentRolesResult = await OrgService.Instance.GetAccountUserRoles(inviteInfo.CloudUserId);
            if (currentRolesResult.OrgResult != OrgServiceResult.Success)
                return OrgServiceResult.Failed;

            var (addedRoles, removedRoles) = ProcessRoleChanges(currentRolesResult, inviteInfo);

            // Apply role changes if there are any
            if ((null != addedRoles && addedRoles.Count > 0) || (null != removedRoles && removedRoles.Count > 0))
            {
                // Both lists go out in one call. When both are empty, no call is made and Success
                // is returned below.
                var updateUserResult = await OrgService.Instance.UpdateAccountUser(inviteInfo.CloudUserId, null, addedRoles, removedRoles);
                orgServiceResult = updateUserResult.OrgResult;
                return orgServiceResult;
            }
            
            return OrgServiceResult.Success;
        }

        /// <summary>
        /// Returns Success without any service call when the token is empty, or when the record is
        /// already accepted and has a cloud user id; otherwise it looks the invitation up by token
        /// and updates the record from it.
        /// </summary>
        public async Task<UpdateInvitationResult> UpdateBusinessInvitationStatus(IUserBusinessInvitationInfo inviteInfo)
        {
            if (null == inviteInfo)
                throw new ArgumentNullException(nameof(inviteInfo));

            UpdateInvitationResult result = UpdateInvitationResult.Success;

            // If invite token is empty, user has not been invited yet
            if (!Guid.Empty.Equals(inviteInfo.Token))
            {
                // If the user accepted invitation, check if they are accepted, else, check the current status of invitation from the server
                if (inviteInfo.Accepted)
                {
                    // we already have the user's cloud id
                    if (!Guid.Empty.Equals(inviteInfo.CloudUserId))
                        return result;
                }

                // Failure is assumed until the lookup succeeds. A pending invitation that is
                // neither answered nor expired then leaves the record untouched, with Success.
                result = UpdateInvitationResult.Failed;
                var accountInvitationResult = await OrgService.Instance.GetAccountInvitationByToken(inviteInfo.Token);


                if (accountInvitationResult.OrgResult == OrgServiceResult.Success)
                {
                    result = UpdateInvitationResult.Success;

                    // Check if invitation has expired, canceled or declined
                    DateTime.TryParse(accountInvitationResult.Response.ExpiresAt.ToString(), out DateTime expiresAt);
                    // If ExpiresAt cannot be parsed, expiresAt stays DateTime.MinValue, which
                    // counts as expired in the last branch. A cancelled or declined invitation
                    // clears the token, so the user then reads as not invited.
                    if (null != accountInvitationResult.Response.CancelledAt || null != accountInvitationResult.Response.DeclinedAt)
                    {
                        // Invitation declined or canceled
                        result = UpdateInvitationResult.Success;
                        inviteInfo.Token = Guid.Empty;
                        inviteInfo.Accepted = false;
                        inviteInfo.Save();
                    }
                    // User accepted invitation but still must link to current business
                    else if (null != accountInvitationResult.Response.AcceptedAt)
                    {
                        // The invitation is accepted in the cloud but not linked locally, so the
                        // cloud user is found by email among the business's users, ignoring letter
                        // case. A match links the record; no match clears the token and the
                        // acceptance. If the user list cannot be fetched, nothing is saved and the
                        // result stays Success.
                        if (Guid.Empty.Equals(inviteInfo.CloudUserId))
                        {
                            // Pull users through OrgService and check if the user exists (we won't have his Id yet)
                            var businessUsersResult = await OrgService.Instance.GetBusinessUsers(Company.Instance.CloudBusinessId);
                            if (businessUsersResult.OrgResult == OrgServiceResult.Success)
                            {
                                result = UpdateInvitationResult.Success;

                                var cloudUser = businessUsersResult.Response.Find(p => string.Equals(p.Email, inviteInfo.Email, StringComparison.OrdinalIgnoreCase));
                                if (null != cloudUser && cloudUser.UserId.HasValue)
                                {
                                    inviteInfo.Accepted = true;
                                    inviteInfo.Token = Guid.Empty;
                                    inviteInfo.CloudUserId = cloudUser.UserId.Value;
                                    inviteInfo.Save();
                                }
                                else
                                {
                                    inviteInfo.Token = Guid.Empty;
                                    inviteInfo.Accepted = false;
                                    inviteInfo.Save();
                                }
                            }
                        }
                        else
                        {
                            // The cloud user id is already known, so only the acceptance is
                            // recorded and the token cleared.
                            inviteInfo.Accepted = true;
                            inviteInfo.Token = Guid.Empty;
                            inviteInfo.Save();
                        }
                    }
                    // User has not accepted invitation, but invite has expired,
                    // must send an new invitation via OrgService
                    else if (null == accountInvitationResult.Response.AcceptedAt  && expiresAt < DateTime.UtcNow)
                    {
                        // The existing record is reused for the new invitation. InvitationResent
                        // tells UpdateAccountUser not to cancel and replace it again.
                        var invitationResult = await OrgService.Instance.CreateUserBusinessInvitation(inviteInfo);
                        result = (invitationResult.OrgResult == OrgServiceResult.Success) ? UpdateInvitationResult.InvitationResent : UpdateInvitationResult.Failed;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Cancels the user invitation , or unlink a user from this business
        /// </summary>
        /// <param name="inviteInfo"></param>
        /// <returns></returns>
        public async Task<Result> RemoveUser(IUserBusinessInvitationInfo inviteInfo)
        {
            if (null == inviteInfo)
                throw new ArgumentNullException(nameof(inviteInfo));

            // verify if the user hasn't already accepted the invitation before trying to cancel the invitation
            Result result = new Result() { OrgResult = OrgServiceResult.Failed };
            // Refreshing first means an invitation accepted in the cloud since the last check is
            // unlinked rather than cancelled. A record with no token that is not accepted falls
            // through both branches and returns the Failed result set above.
            await UpdateBusinessInvitationStatus(inviteInfo);

            // If invite token is not empty, user has been invited but has not accepted yet
            if (!Guid.Empty.Equals(inviteInfo.Token) && !inviteInfo.Accepted)
            {
                result = await OrgService.Instance.CancelAccountInvitation(inviteInfo);
                if (result.OrgResult == OrgServiceResult.Success)
                {
                    inviteInfo.Token = Guid.Empty;
                    inviteInfo.Save();
                }

            }
            else if (inviteInfo.Accepted)
            {
                result = await OrgService.Instance.UnlinkUserFromBusiness(inviteInfo);
                if (result.OrgResult == OrgServiceResult.Success)
                {
                    // After a successful unlink, all cloud link fields are reset and saved, so the
                    // record reads as never invited.
                    inviteInfo.Token = Guid.Empty;
                    inviteInfo.Accepted = false;
                    inviteInfo.CloudUserId = Guid.Empty;
                    inviteInfo.Save();
                }
            }

            return result;
        }

        /// <summary>
        /// Reports whether cloud access was removed for the record's user. Unlike RemoveUser, it
        /// neither refreshes nor saves the record.
        /// </summary>
        public async Task<bool> RemoveDeletedUser(IUserBusinessInvitationInfo inviteInfo)
        {
            bool accessRemoved = false;

            if (!Guid.Empty.Equals(inviteInfo.Token) && !inviteInfo.Accepted)
            {
                var accountInvitationResult = await OrgService.Instance.GetAccountInvitationByToken(inviteInfo.Token);
                if (accountInvitationResult.OrgResult == OrgServiceResult.Success)
                {
                    // Check if invitation has expired, canceled or declined
                    DateTime.TryParse(accountInvitationResult.Response.ExpiresAt.ToString(), out DateTime expiresAt);
                    // A cancelled or declined invitation already grants no access, so it counts as
                    // removed without any call.
                    if (null != accountInvitationResult.Response.CancelledAt || null != accountInvitationResult.Response.DeclinedAt)
                    {
                        // Invitation declined or canceled
                        accessRemoved = true;
                    }
                    else if (null != accountInvitationResult.Response.AcceptedAt)
                    {
                        // When the record lacks the cloud id, the id is looked up by email among
                        // the business's users, ignoring letter case, before the user is unlinked.
                        var cloudUserId = inviteInfo.CloudUserId;
                        if (Guid.Empty.Equals(cloudUserId))
                        {
                            var businessUsersResult = await OrgService.Instance.GetBusinessUsers(Company.Instance.CloudBusinessId);
                            if (businessUsersResult.OrgResult == OrgServiceResult.Success)
                            {
                                var cloudUser = businessUsersResult.Response.Find(p => string.Equals(p.Email, inviteInfo.Email, StringComparison.OrdinalIgnoreCase));
                                if (null != cloudUser && cloudUser.UserId.HasValue)
                                    cloudUserId = cloudUser.UserId.Value;
                            }
                        }
                        var unLinkResult = await OrgService.Instance.UnlinkCloudUserFromBusiness(cloudUserId);
                        accessRemoved = unLinkResult.OrgResult == OrgServiceResult.Success;
                    }
                    // User has not accepted invitation and it is still pending,
                    // cancel it via OrgService
                    else if (null == accountInvitationResult.Response.AcceptedAt && expiresAt > DateTime.UtcNow)
                    {
                        // Only an invitation still before its expiry is cancelled. An expired one,
                        // or one whose expiry could not be parsed, leaves accessRemoved false.
                        var rescindResult = await OrgService.Instance.CancelAccountInvitation(inviteInfo);
                        accessRemoved = rescindResult.OrgResult == OrgServiceResult.Success;
                    }
                }
            }
            else if (inviteInfo.Accepted)
            {
                // An accepted record is unlinked by its stored cloud user id.
                var unLinkResult = await OrgService.Instance.UnlinkCloudUserFromBusiness(inviteInfo.CloudUserId);
                accessRemoved = unLinkResult.OrgResult == OrgServiceResult.Success;
            }

            return accessRemoved;
        }

        /// <summary>
        /// Relinks the record to an existing cloud user of this business, matched by email ignoring
        /// case, and returns true only when the record was updated and saved. A failed lookup, no
        /// matching user or a user without an id leaves the record untouched and returns false.
        /// </summary>
        public async Task<bool> RestoreBusinessConnection(IUserBusinessInvitationInfo inviteInfo)
        {
            bool connectionRestored = false;
            var businessUsersResult = await OrgService.Instance.GetBusinessUsers(Company.Instance.CloudBusinessId);
            if (businessUsersResult.OrgResult == OrgServiceResult.Success)
            { 
                var businessUser = businessUsersResult.Response.Find(p => string.Equals(p.Email, inviteInfo.Email, StringComparison.OrdinalIgnoreCase));
                if (null != businessUser)
                {
                    if (businessUser.UserId.HasValue)
                    {
                        var userRoles = await OrgService.Instance.GetAccountUserRoles(businessUser.UserId.Value);

                        // Only restore if the user still holds one of the required roles in this business
                        bool applyRoles = false;
                        // The restore goes ahead only when the user holds at least one of the
                        // record's role names, ignoring case, in this business. For example,
                        // record roles A and B with a cloud role b in this business qualify, while
                        // b held in another business does not.
                        if (userRoles.OrgResult == OrgServiceResult.Success)
                            applyRoles = inviteInfo.Roles.RoleName.Any(requiredRole => userRoles.Response.Any(p => p.Role.Name.Equals(requiredRole, StringComparison.OrdinalIgnoreCase) && p.Business.Id.Equals(Company.Instance.CloudBusinessId)));

                        if (applyRoles)
                        {
                            // The roles are then brought in line with the record. With no
                            // differences, no update call is made and success stays true.
                            var (addedRoles, removedRoles) = ProcessRoleChanges(userRoles, inviteInfo);
                            
                            bool success = true;
                            if ((null != addedRoles && addedRoles.Count > 0) || (null != removedRoles && removedRoles.Count > 0))
                            {
                                var updateUserResult = await OrgService.Instance.UpdateAccountUser(businessUser.UserId.Value, null, addedRoles, removedRoles);
                                success = updateUserResult.OrgResult == OrgServiceResult.Success;
                            }

                            if (success)
                            {
                                // The record takes the cloud user's id and is marked accepted with
                                // no pending token.
                                inviteInfo.Accepted = true;
                                inviteInfo.Token = Guid.Empty;
                                inviteInfo.CloudUserId = businessUser.UserId.Value;
                                inviteInfo.Save();
                                connectionRestored = true;
                            }
                        }
                    }
                }
            }

            return connectionRestored;
        }

        /// <summary>
        /// Diffs the user's current cloud roles against the record's role names within the record's
        /// tenant only; roles in other tenants are neither added nor removed. Example: current
        /// roles Admin and Viewer in the tenant, against record names viewer and Payroll, gives
        /// Admin removed and Payroll added, since names compare ignoring case. Both lists are
        /// always non-null, and both are empty when the record has no roles or the role lookup
        /// failed.
        /// </summary>
        private Tuple<List<UserRoleAddedInfo>, List<UserRoleRemovedInfo>> ProcessRoleChanges(GetAccountUserRolesResult currentRolesResult, IUserBusinessInvitationInfo inviteInfo)
        {
            List<UserRoleAddedInfo> addedRoles = new List<UserRoleAddedInfo>();
            List<UserRoleRemovedInfo> removedRoles = new List<UserRoleRemovedInfo>();

            if (inviteInfo?.Roles != null && currentRolesResult.OrgResult == OrgServiceResult.Success)
            {
                // Remove existing roles that are no longer in our list
                foreach (var existingRole in currentRolesResult.Response)
                {
                    if (existingRole.TenantId.Equals(inviteInfo.Roles.TenantId) &&
                        !inviteInfo.Roles.RoleName.Contains(existingRole.Role.Name, StringComparer.OrdinalIgnoreCase))
                    {
                        // Each removal is tagged with the record's product instance, tenant and
                        // product code and this company's cloud business id.
                        removedRoles.Add(new UserRoleRemovedInfo(
                            inviteInfo.Roles.ProductInstanceId,
                            Company.Instance.CloudBusinessId,
                            null,
                            existingRole.Role.Name,
                            inviteInfo.Roles.TenantId,
                            inviteInfo.Roles.ProductCode));
                    }
                }

                // Add new roles from our list
                foreach (var roleName in inviteInfo.Roles.RoleName)
                {
                    // Check if this role already exists for the user
                    var alreadyExists = currentRolesResult.Response.Any(r => r.TenantId.Equals(inviteInfo.Roles.TenantId) && r.Role.Name.Equals(roleName, StringComparison.OrdinalIgnoreCase));

                    // A name already held in the tenant, in any letter case, is skipped, so
                    // repeated calls add nothing new.
                    if (!alreadyExists)
                    {
                        addedRoles.Add(new UserRoleAddedInfo(
                            inviteInfo.Roles.ProductInstanceId,
                            Company.Instance.CloudBusinessId,
                            null,
                            roleName,
                            inviteInfo.Roles.TenantId,
                            inviteInfo.Roles.ProductCode));
                    }
                }
            }

            return Tuple.Create(addedRoles, removedRoles);
        }
    }
}
