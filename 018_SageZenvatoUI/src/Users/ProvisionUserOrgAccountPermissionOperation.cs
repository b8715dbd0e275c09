/*
 * Sends batched org-service account permission changes for two lists of users, with revokes sent
 * before grants. Each non-empty list goes out in a single call. Any exception is written to the
 * trace log instead of propagating, so the returned task completes normally.
 */
namespace Sage.Zenvato.UI.Users;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.UI.Operations;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal class ProvisionUserOrgAccountPermissionOperation : IAsyncOperationForProgressDialog
{
    public List<User>? UsersToRevokePermissions { get; set; }
    public List<User>? UsersToGrantPermissions { get; set; }
    public string WindowTitle => ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption.SageDrive");
    public string StatusMessage => ResourceManager.Instance.GetString($"{nameof(ProvisionUserOrgAccountPermissionOperation)}.StatusMessage");
    public Task ExecuteAsync()
    {
        return this.UpdateOrgServiceAccountPermissions();
    }
    private async Task UpdateOrgServiceAccountPermissions()
    {
        try
        {
            // Both lists are dereferenced with the null-forgiving operator. A null list throws
            // inside the try and is logged, and no later call is made.
            if (this.UsersToGrantPermissions!.Any() || this.UsersToRevokePermissions!.Any())
            {
                // Call OrgService just once for Revokes
                if (this.UsersToRevokePermissions!.Any())
                {
                    // Revokes pass false for all three flags, while the grant call below passes
                    // true for each.
                    await UserManagement.UpdateAccountUserPermissions(this.UsersToRevokePermissions, false, false, false);
                }
                // Call OrgService just once for Grants
                if (this.UsersToGrantPermissions!.Any())
                {
                    await UserManagement.UpdateAccountUserPermissions(this.UsersToGrantPermissions, true, true, true);
                }
            }
        }
        catch (Exception ex)
        {
            ZenvatoLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.TraceBusinessLogic, "ProvisionUserOrgAccountPermissionOperation - UpdateOrgServiceAccountPermissions: Exception:\n{0}", ex.ToString());
        }
    }
}
