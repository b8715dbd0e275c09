using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Dashboard.Controllers
{
    // Which users may see a totals module: a company without users lets everyone in, else the
    // user's read right on the records the totals sum.
    public static class CustomerTotalsController
    {
        public static bool ModuleAvailableWithContext(IPermissions permissions)
        {
            return (!Company.HasUsers && permissions is User) || permissions.CanRead(PermissionType.Customers);
        }
    }

    public static class VendorTotalsController
    {
        public static bool ModuleAvailableWithContext(IPermissions permissions)
        {
            return (!Company.HasUsers && permissions is User) || permissions.CanRead(PermissionType.Vendors);
        }
    }

    public static class InventoryTotalsController
    {
        public static bool ModuleAvailableWithContext(IPermissions permissions)
        {
            return (!Company.HasUsers && permissions is User) || permissions.CanRead(PermissionType.Inventory);
        }
    }
}
