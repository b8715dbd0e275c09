using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One company user as the cloud business invitation sees it (HR and accounting-link products):
    /// the invitation's token, acceptance, the cloud user and the roles, kept by Save.
    /// </summary>
    public interface IUserBusinessInvitationInfo
    {
        string UserId { get; }
        bool IsCloudOwner { get; }
        OrgUserRoleInfo Roles { get; }
        bool Accepted { get; set; }
        Guid Token { get; set; }
        string Email { get; }
        Guid CloudUserId { get; set; }
        string UserName { get; }
        void Save();
    }
}
