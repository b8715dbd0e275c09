/*
 * Pushes user changes for the currently open business through the connected bridge service and the
 * collaboration utility, one user at a time. ExecuteAsync runs four passes in a fixed order:
 * provision, role update, unlink, then Sage Drive deletion. Each pass has its own list and is
 * skipped when that list is null. When a call fails for one user, an error box naming that user is
 * shown and the pass moves on to the next user. Only successful provisions are counted.
 */
namespace Sage.Zenvato.UI.Users;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.UI.Operations;
using Sage.DALRONO.RALNONO.Framework.Common;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

internal class ProvisionRDAUserOperation : IAsyncOperationForProgressDialog
{
    public List<User>? ProvisionUsers { get; set; }
    public List<User>? UnprovisionUsers { get; set; }
    public List<User>? SageDriveDeleteUsers { get; set; }
    public List<User>? UpdateBusinessUsers { get; set; }
    /// <summary>
    /// Counts successful bridge provisions. Nothing resets it, so running the same instance twice
    /// adds to the earlier total.
    /// </summary>
    public int TotalProvisioned { get; set; }

    public string WindowTitle => ResourceManager.Instance.GetString($"{nameof(ProvisionRDAUserOperation)}.WindowTitle");

    public string StatusMessage => ResourceManager.Instance.GetString($"{nameof(ProvisionRDAUserOperation)}.StatusMessage");

    public Task ExecuteAsync()
    {
        return this.ProvisionUserListHelper();
    }

    private async Task ProvisionUserListHelper()
    {
        if ( this.ProvisionUsers != null )
        {
            foreach ( var user in this.ProvisionUsers )
            {
                if ( !user.IsCloudOwner )
                {
                    // ConfigureAwait(true) resumes on the captured context, so the message box
                    // that follows is shown from the same context that started the operation, with
                    // the main window as its owner.
                    var res = await ConnectedBridgeService.Instance.ProvisionUser(user).ConfigureAwait(true);
                    if ( res.BridgeResult != Sage.ConnectedBridge.API.Interfaces.BridgeResult.Success )
                    {
                        ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, $"{user.Name} failed to register.", MessageBoxIcon.Error, MessageBoxExButtons.OK);
                    }
                    else
                    {
                        this.TotalProvisioned++;
                    }
                }
            }
        }

        if ( this.UpdateBusinessUsers != null )
        {
            // An owner-flagged user is skipped only when its email also equals the collaboration
            // owner. An owner flag paired with any other email is still sent for a role update.
            foreach ( var user in this.UpdateBusinessUsers )
            {
                // Skip updating the cloud app owner
                if ( user.IsCloudOwner && Sage.Collaboration.CollaborationUtil.Instance.GetOwner().Equals(user.Email) )
                {
                    continue;
                }

                var res = await ConnectedBridgeService.Instance.UpdateCurrentOpenBusinessUser(user).ConfigureAwait(true);
                if ( res.BridgeResult != Sage.ConnectedBridge.API.Interfaces.BridgeResult.Success )
                {
                    ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, $"{user.Name} failed to update role.", MessageBoxIcon.Error, MessageBoxExButtons.OK);
                }
            }
        }

        if ( this.UnprovisionUsers != null )
        {
            foreach ( var user in this.UnprovisionUsers )
            {
                if ( !user.IsCloudOwner )
                {
                    // Unlinking is keyed by the user's cloud id rather than by the user object
                    // passed to the other bridge calls.
                    var res = await ConnectedBridgeService.Instance.UnlinkCurrentOpenBusinessUser(user.CloudUserId).ConfigureAwait(true);
                    if ( res.BridgeResult != Sage.ConnectedBridge.API.Interfaces.BridgeResult.Success )
                    {
                        ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, $"{user.Name} failed to unregister.", MessageBoxIcon.Error, MessageBoxExButtons.OK);
                    }
                }
            }
        }

        if ( this.SageDriveDeleteUsers != null )
        {
            foreach (var user in this.SageDriveDeleteUsers)
            {
                if (user.IsCloudOwner)
                {
                    // Skip removing the cloud app owner
                    continue;
                }

                // Sage Drive removal is a synchronous call keyed by email. A false return is the
                // only failure signal handled here, and nothing is counted on success.
                var deleted = Sage.Collaboration.CollaborationUtil.Instance.DeleteUser(user.Email);
                if (!deleted)
                {
                    ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, $"{user.Name} failed to unregister.", MessageBoxIcon.Error, MessageBoxExButtons.OK);
                }
            }
        }
    }
}
