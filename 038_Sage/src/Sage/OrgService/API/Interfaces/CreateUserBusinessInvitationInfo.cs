/*
 * Wraps the invite request model so callers can build one with named optional arguments, each
 * passed unchanged to the base constructor.
 */
using Sage.OrgService.Model;
using System.Collections.Generic;

namespace Sage.OrgService.API.Interfaces
{
    public class CreateUserBusinessInvitationInfo : V1CreateUserBusinessInviteRequestModel
    {
        public CreateUserBusinessInvitationInfo(string issuedBy = null, string email = null, string locale = null, bool? autoAccept = null, List<V1businessesBusinessIdinvitationsuserRoles> roles = null)
            : base(issuedBy, email, locale, autoAccept, roles)
        {
        }
    }
}
