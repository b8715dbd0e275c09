namespace Sage.Zenvato.UI.Users;

using Sage.Zenvato.Common;

/// <summary>
/// Gives the users of the HR service (invitations, removals, role changes) the same provisioning
/// steps as Sage Account Login, under the HR service's own title.
/// </summary>
internal class ProvisionHRUserOperation : ProvisionUserOperation
{
    public override string StatusMessage => ResourceManager.Instance.GetString($"{nameof(ProvisionHRUserOperation)}.StatusMessage");

    public override string WindowTitle => ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption.PriteBex");
}
