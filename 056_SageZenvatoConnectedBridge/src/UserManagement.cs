/*
 * Sets account-level permission flags on the organisation service for a list of local users. Each
 * user's cloud id is the stored `CloudUserId`, or, if that is empty, an id looked up by email
 * through `ConnectedBridgeService`. Users with neither are skipped. The updates are sent one at a
 * time, and each changes only permissions, with no roles added or removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Sage.OrgService.API.Interfaces;
using Sage.OrgService.Model;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.ConnectedBridge
{
    public class UserManagement
    {
        /// <summary>
        /// Get the cloud users ids from the connected business by the local users email addresses.
        /// </summary>
        private static async Task<Dictionary<User, Guid>> GetCloudUserIds(List<User> s50Users)
        {
            Dictionary<User, Guid> cloudUserIds = new Dictionary<User, Guid>();

            foreach (User user in s50Users)
            {
                Guid cloudUserId = user.CloudUserId;

                // A lookup by email happens only when no cloud id is stored; the id it finds is
                // used here but not written back to the user.
                if (Guid.Empty.Equals(cloudUserId))
                {
                    var result = await ConnectedBridgeService.Instance.GetUserAsync(user.Email);
                    if (result.Id != null)
                    {
                        cloudUserId = result.Id.Value;
                    }
                }

                // Users still without a cloud id are left out of the map, so they receive no
                // update. If the same `User` object is listed twice, it gets a single entry.
                if (Guid.Empty.Equals(cloudUserId) == false)
                {
                    cloudUserIds[user] = cloudUserId;
                }
            }

            return cloudUserIds;
        }

        public static async Task UpdateAccountUserPermissions(List<User> s50Users, bool allowUserManagement, bool allowSubscriptionManagement, bool allowCloudConnectionManagement)
        {
             Dictionary<User, Guid> cloudUserIds = await GetCloudUserIds(s50Users);

            foreach (User user in cloudUserIds.Keys)
            {
                // Each request is awaited before the next one starts, so the updates run one after
                // another.
                await UpdateAccountUserPermissions(cloudUserIds[user], allowUserManagement, allowSubscriptionManagement, allowCloudConnectionManagement);
            }
        }

        private static async Task<Sage.OrgService.API.Interfaces.Result> UpdateAccountUserPermissions(Guid cloudUserId, bool allowUserManagement, bool allowSubscriptionManagement, bool allowCloudConnectionManagement)
        {
            // The same three flags are applied to every user, and the null role lists become empty
            // lists in `CreateUpdateAccountUserInfo`.
            AccountPermissionsInfo permissions = new AccountPermissionsInfo(allowUserManagement, allowSubscriptionManagement, allowCloudConnectionManagement);

            // Update the account permissions
            return await OrgService.OrgService.Instance.UpdateAccountUser(cloudUserId, permissions, null, null);
        }
    }
}
