/*
 * Provides the shared flow for pushing user changes to the org service: invitations, role updates,
 * removals, deletions and invitation-status checks, each fed by its own list. ExecuteAsync calls
 * the virtual UserListHelper, which awaits the five steps one after another in that order, so a
 * subclass can add checks before the sequence or work after it. Each step skips a null list, shows
 * an error box for each failed user and carries on. No step catches exceptions, so one thrown by a
 * service call ends all remaining steps. Provisioning keeps two counters, separating restored
 * connections from new invitations.
 */
namespace Sage.Zenvato.UI.Users;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge.OrgService;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Sage.Zenvato.ConnectedBridge.OrgService.OrgServiceUserManagement;
using System.Windows.Forms;

internal abstract class ProvisionUserOperation : IUserProvisionOperation
{
    public abstract string StatusMessage { get; }
    public List<IUserBusinessInvitationInfo>? ProvisionUsers { get; set; }
    public List<IUserBusinessInvitationInfo>? UnprovisionUsers { get; set; }
    public List<IUserBusinessInvitationInfo>? DeleteUsers { get; set; }
    public List<IUserBusinessInvitationInfo>? UpdateBusinessUsers { get; set; }
    public List<IUserBusinessInvitationInfo>? CheckInviteUsers { get; set; }
    public int TotalProvisioned { get; set; }
    /// <summary>
    /// Incremented when an existing connection is restored instead of a new invitation being
    /// created. Like TotalProvisioned, this class never resets it.
    /// </summary>
    public int TotalRestored { get; set; }

    public bool AnyToProcess
    {
        get
        {
            // A null list gives a null count, and the lifted comparison with 0 is then false, so
            // null and empty lists both count as nothing to do.
            return (this.ProvisionUsers?.Count > 0) ||
                (this.UnprovisionUsers?.Count > 0) ||
                (this.DeleteUsers?.Count > 0) ||
                (this.UpdateBusinessUsers?.Count > 0) ||
                (this.CheckInviteUsers?.Count > 0);
        }
    }

    public virtual string WindowTitle => ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption.SageDrive");

    /// <summary>
    /// This and the other failure texts are used as format strings with the user name as the first
    /// argument. An override needs a matching placeholder for the name to appear.
    /// </summary>
    public virtual string ProvisionFailedMessage => ResourceManager.Instance.GetString("CloudOnboarding.ProvisionUsers.ProvisionFailed");

    public virtual string UpdateFailedMessage => ResourceManager.Instance.GetString("CloudOnboarding.ProvisionUsers.UpdateFailed");

    public virtual string UnprovisionFailedMessage => ResourceManager.Instance.GetString("CloudOnboarding.ProvisionUsers.UnprovisionFailed");

    public virtual string CheckInviteFailedMessage => ResourceManager.Instance.GetString("CloudOnboarding.ProvisionUsers.CheckInviteFailed");
    public Task ExecuteAsync()
    {
        return this.UserListHelper();
    }

    /// <summary>
    /// An override that still wants the five steps must call this base method.
    /// ProvisionSALUserOperation does so only after its tenant-id check passes.
    /// </summary>
    protected virtual async Task UserListHelper()
    {
        await this.ProvisionUsersHelper().ConfigureAwait(true);
        await this.UpdateUsersHelper().ConfigureAwait(true);
        await this.UnprovisionUsersHelper().ConfigureAwait(true);
        await this.DeleteUsersHelper().ConfigureAwait(true);
        await this.CheckInviteUsersHelper().ConfigureAwait(true);
    }
    
    private async Task ProvisionUsersHelper()
    {
        if (this.ProvisionUsers is not null)
        {
            foreach (var inviteInfo in this.ProvisionUsers)
            {
                if (inviteInfo.IsCloudOwner)
                {
                    // The admin account is already provisioned, no action needed
                    continue;
                }
                // Attempt to restore any users with this UserId that have a revoked access token
                if (await OrgServiceUserManagement.Instance.RestoreBusinessConnection(inviteInfo))
                {
                    // A restored user counts only as restored, never as provisioned, and no
                    // invitation is created for it.
                    this.TotalRestored++;
                }
                else
                {
                    // Normal provision process
                    var res = await Sage.Zenvato.ConnectedBridge.OrgService.OrgService.Instance.CreateUserBusinessInvitation(inviteInfo).ConfigureAwait(true);
                    // Only a Success result counts as provisioned. Every other result shows the
                    // formatted failure text and leaves both counters unchanged.
                    if (res.OrgResult != Sage.OrgService.API.Interfaces.OrgServiceResult.Success)
                    {
                        ZenvatoMessageBox.Show(ApplicationSession.MainWindow,
                            0,
                            string.Format(this.ProvisionFailedMessage, inviteInfo.UserName),
                            MessageBoxIcon.Error,
                            MessageBoxExButtons.OK);
                    }
                    else
                    {
                        this.TotalProvisioned++;
                    }
                }
            }
        }
    }

    private async Task UpdateUsersHelper()
    {
        if (this.UpdateBusinessUsers is not null)
        {

            // Unlike the other steps, a cloud-owner entry is skipped only when its email matches
            // the collaboration owner. Otherwise it is updated like any other user.
            foreach (var inviteInfo in this.UpdateBusinessUsers)
            {
                // Skip updating the cloud app owner
                if (inviteInfo.IsCloudOwner && Sage.Collaboration.CollaborationUtil.Instance.GetOwner().Equals(inviteInfo.Email))
                {
                    continue;
                }

                var updateOrgResult = await OrgServiceUserManagement.Instance.UpdateAccountUser(inviteInfo);
                if (updateOrgResult != Sage.OrgService.API.Interfaces.OrgServiceResult.Success)
                {
                    ZenvatoMessageBox.Show(ApplicationSession.MainWindow,
                        0,
                        string.Format(this.UpdateFailedMessage, inviteInfo.UserName),
                        MessageBoxIcon.Error,
                        MessageBoxExButtons.OK);
                }
            }
        }
    }

    private async Task UnprovisionUsersHelper()
    {
        if (this.UnprovisionUsers is not null)
        {
            foreach (var inviteInfo in this.UnprovisionUsers)
            {
                if (inviteInfo.IsCloudOwner)
                {
                    // Skip removing the cloud app owner
                    continue;
                }

                var removeResult = await OrgServiceUserManagement.Instance.RemoveUser(inviteInfo);
                // Removal failure is judged by the OrgResult of the returned value. The deletion
                // step below instead gets a plain boolean.
                if (removeResult.OrgResult != Sage.OrgService.API.Interfaces.OrgServiceResult.Success)
                {
                    ZenvatoMessageBox.Show(ApplicationSession.MainWindow,
                        0,
                        string.Format(this.UnprovisionFailedMessage, inviteInfo.UserName),
                        MessageBoxIcon.Error,
                        MessageBoxExButtons.OK);
                }
            }
        }
    }

    private async Task DeleteUsersHelper()
    {
        if (this.DeleteUsers is not null)
        {
            // Token deletion after the loop runs for every SAL entry in the list, including
            // skipped owners and entries whose removal failed. Entries of other types give null
            // from the as cast and are passed over.
            foreach (var inviteInfo in this.DeleteUsers)
            {
                if (inviteInfo.IsCloudOwner)
                {
                    // Skip removing the cloud app owner
                    continue;
                }

                var removeResult = await OrgServiceUserManagement.Instance.RemoveDeletedUser(inviteInfo);
                // Deletion failures reuse the unprovision failure text.
                if (!removeResult)
                {
                    ZenvatoMessageBox.Show(ApplicationSession.MainWindow,
                        0,
                        string.Format(this.UnprovisionFailedMessage, inviteInfo.UserName),
                        MessageBoxIcon.Error,
                        MessageBoxExButtons.OK);
                }
            }

            // Delete SAL access tokens.  It's done at the end, to make sure the BSTS access token is already deleted.
            this.DeleteUsers.ForEach(i => (i as SALBusinessUserInvitationInfo)?.Delete());
        }
    }

    private async Task CheckInviteUsersHelper()
    {
        if (this.CheckInviteUsers is not null)
        {
            foreach (var inviteInfo in this.CheckInviteUsers)
            {
                if (inviteInfo.IsCloudOwner)
                {
                    // Skip updating the cloud app owner
                    continue;
                }

                var updateResult = await OrgServiceUserManagement.Instance.UpdateBusinessInvitationStatus(inviteInfo);
                // Only a Failed result is reported. Any other outcome of the status check passes
                // silently.
                if (updateResult == UpdateInvitationResult.Failed)
                {
                    ZenvatoMessageBox.Show(ApplicationSession.MainWindow,
                        0,
                        string.Format(this.CheckInviteFailedMessage, inviteInfo.UserName),
                        MessageBoxIcon.Error,
                        MessageBoxExButtons.OK);
                }
            }
        }
    }
}
