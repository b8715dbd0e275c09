/*
 * Adds the invitation response payload, null until assigned, to Result.
 */
namespace Sage.OrgService.API.Interfaces
{
    public class CreateUserBusinessInvitationResult : Result
    {
        public CreateUserBusinessInvitationResultInfo Response { get; set; }
    }
}
