using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.ListView
{
    // The notification rules list view: who may open it (the Track It panel asks before launching it).
    public class ListViewNotificationRuleController
    {
        public static bool CurrentUserHasAccess()
        {
            IPermissions user = CompanyContext.Instance.CurrentUser;
            return (!Company.HasUsers && user is User) || user.CanRead(PermissionType.WorkflowNotifications);
        }
    }
}
