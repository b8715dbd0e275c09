/*
 * Subclasses the invite response model, passing its optional token, null by default, to the base
 * constructor.
 */
using Sage.OrgService.Model;

namespace Sage.OrgService.API.Interfaces
{
    public class CreateUserBusinessInvitationResultInfo : V1CreateUserBusinessInviteResponseModel
    {
        public CreateUserBusinessInvitationResultInfo(object token = null) : base(token)
        {
        }
    }
}
