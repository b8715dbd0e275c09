/*
 * Builds the business status center security list: one summary with a single child row for
 * BizStatusCenterTab. If that permission isn't valid for the flavor, the child is skipped and the
 * empty summary is removed, leaving no rows.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public class DashboardSecuritySettingBuilder : SecuritySettingBuilder
    {
        public DashboardSecuritySettingBuilder(Role role)
            : base(role)
        {
        }
        public DashboardSecuritySettingBuilder(Role role, AccessLevel accessLevel)
            : base(role, accessLevel)
        { }

        #region SecuritySettingBuilder overrides
        protected override void SetSecurityList()
        {
            AddSecuritySummary(this.standard, "Business Status Center", PermissionTypeGroup.DashBoard);
            AddSecurity(this.standard, "Business Status Center", PermissionType.BizStatusCenterTab);
        }
        #endregion

    }
}
