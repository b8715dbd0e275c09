/*
 * Adds a tenant-id precondition to the org-service provisioning flow and supplies the entry point
 * that runs it from the users screen. The override first checks that the cloud tenant id parses as
 * a GUID. If it does not, the bridge service is asked once to refresh it, and all processing is
 * abandoned if that still fails. Every base step then runs, and when Sage Drive is in use the
 * provision list is also sent through the bridge-based operation. UpdateUsers requires full
 * user-management access, shows the progress dialog and reports the provision and restore totals.
 */
namespace Sage.Zenvato.UI.Users;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

internal class ProvisionSALUserOperation : ProvisionUserOperation
{
    public override string StatusMessage => ResourceManager.Instance.GetString($"{nameof(ProvisionSALUserOperation)}.StatusMessage");
    protected override async Task UserListHelper()
    {
        // Check for valid Tenant ID before provisioning users
        var cloudPrefs = new CloudOnboardingSystemPreferences();
        if (!Guid.TryParse(cloudPrefs.CloudTenantID, out Guid cloudTenantGUID))
        {
            // Prefers the currently active form as the owner of both notices and falls back to the
            // main window when no form is active.
            var owner = Form.ActiveForm ?? ApplicationSession.MainWindow;
            ZenvatoMessageBox.Show(owner, 
                0, 
                ResourceManager.Instance.GetString("CloudOnboarding.UseSageAccountLogin.TenantIDRefreshPending"), 
                ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), 
                MessageBoxExButtons.OK, 
                MessageBoxIcon.Information);
            var tenantIdRefreshed = await ConnectedBridgeService.Instance.RefreshCloudTenantIDAsync();
            if (tenantIdRefreshed)
            {
                // A fresh preferences object is built so the tenant id is read and parsed again
                // after a successful refresh.
                cloudPrefs = new CloudOnboardingSystemPreferences();
            }

            // Reached when the refresh reports failure or the new id still does not parse as a
            // GUID. Returning here skips every base step, so none of the lists is processed.
            if (!tenantIdRefreshed || !Guid.TryParse(cloudPrefs.CloudTenantID, out cloudTenantGUID))
            {
                ZenvatoMessageBox.Show(owner,
                    0,
                    ResourceManager.Instance.GetString("CloudOnboarding.UseSageAccountLogin.TenantIDRefreshFailed"),
                    ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
        }

        await base.UserListHelper().ConfigureAwait(true);

        // Call the ProvisionRDAUserOperation if Sage Drive is in use
        if ((ProvisionUsers?.Count > 0) && Company.Instance.IsSageDriveInUse)
        {
            // Only the provision list is passed on, and only SAL invitation entries with a
            // non-null user. Entries whose org-service invitation failed are still included. The
            // RDA operation keeps its own count, which is not added to TotalProvisioned.
            var callRDAUserOperation = new ProvisionRDAUserOperation
            {
                ProvisionUsers = ProvisionUsers.OfType<SALBusinessUserInvitationInfo>().Where(i => i.User is not null).Select(i => i.User!).ToList()
            };
            await callRDAUserOperation.ExecuteAsync().ConfigureAwait(true);
        }
    }

    internal static void UpdateUsers(Form parent, List<IUserBusinessInvitationInfo> usersToProvision, List<IUserBusinessInvitationInfo> usersToUnprovision, List<IUserBusinessInvitationInfo> usersToDelete, List<IUserBusinessInvitationInfo> usersToCheckInvite, List<IUserBusinessInvitationInfo> usersToUpdateRoles)
    {
        // Without full access to users and passwords, the method returns silently and nothing is
        // processed.
        if (User.GetFullCurrentUser().GetAccessLevel(DataTypes.PermissionType.UsersAndPasswords) is DataTypes.AccessLevel.FullAccess)
        {
            var totalProvisioned = 0;
            var totalRestored = 0;
            var operation = new ProvisionSALUserOperation
            {
                ProvisionUsers = usersToProvision,
                UnprovisionUsers = usersToUnprovision,
                DeleteUsers = usersToDelete,
                CheckInviteUsers = usersToCheckInvite,
                UpdateBusinessUsers = usersToUpdateRoles,
            };

            // When every list is null or empty, no dialog is shown and no message follows.
            if (operation.AnyToProcess)
            {
                using (var progressDialog = new Forms.ProvisionUsersProgressDialog(operation))
                {
                    progressDialog.ShowDialog(parent);
                    // Totals are read after the modal dialog closes and before the using block
                    // disposes it.
                    totalProvisioned = operation.TotalProvisioned;
                    totalRestored = operation.TotalRestored;
                }
                string? message = null;
                // Example: 3 provisioned and 2 restored gives the success text, a blank line, then
                // the plural restored text with 2 inserted. With exactly 1 restored, the singular
                // text is used instead. Zero of both leaves the message null, so nothing is shown.
                if (totalProvisioned > 0 && totalRestored > 0)
                {
                    var restoredText = totalRestored == 1 
                        ? ResourceManager.Instance.GetString($"{nameof(CloudOnboarding)}.ProvisionUsers.RestoredAdditional.Singular")
                        : string.Format(ResourceManager.Instance.GetString($"{nameof(CloudOnboarding)}.ProvisionUsers.RestoredAdditional.Plural"), totalRestored);
                    message = ResourceManager.Instance.GetString($"{nameof(CloudOnboarding)}.ProvisionUsers.Success") + "\n\n" + restoredText;
                }
                else if (totalProvisioned > 0)
                {
                    message = ResourceManager.Instance.GetString($"{nameof(CloudOnboarding)}.ProvisionUsers.Success");
                }
                else if (totalRestored > 0)
                {
                    message = ResourceManager.Instance.GetString($"{nameof(CloudOnboarding)}.ProvisionUsers.OnlyRestored");
                }
                if (message != null)
                {
                    ZenvatoMessageBox.Show(parent, 0, message, ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    }
}
