/*
 * Defines the My Dashboard security entries: a dashboard heading and an access entry, then one
 * heading per module group with entries taken from ModuleSecurityController. The module section is
 * built only when the dashboard access entry's level is not None.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Users.Forms.Helpers
{
    public class MyDashboardSecuritySettingBuilder : SecuritySettingBuilder
    {
        #region Initialiazation

        public MyDashboardSecuritySettingBuilder(Role role) : base(role)
        {
        }
        public MyDashboardSecuritySettingBuilder(Role role, AccessLevel accessLevel) : base(role, accessLevel)
        {
        }
        #endregion

        protected override void SetSecurityList()
        {
            // This passes true as a fourth argument, and the entry at 519 passes false. The
            // meaning of these flags is defined in the base class.
            AddSecuritySummary(advanced, MyDashboardTab, PermissionTypeGroup.Dashboards, true);
            AddSecurity(standard, MyDashboardTab, PermissionType.AccessMyDashboard, false);

            // This reads the last item in Settings, which is the entry just added by the
            // AddSecurity call above, and checks its AccessLevel. When it is None, the method
            // returns early and no module headings or entries are added. Any call inserted between
            // these lines would change which item is read.
            if (((SecuritySetting)Settings[Settings.Count - 1]).AccessLevel == AccessLevel.None)
                return;

            // Customers & Sales modules
            AddModuleSecuritySummary(advanced, "Customers & Sales modules", PermissionTypeGroup.CustomersAndSales, true);
            // One AddModuleSecurity call is made for each module that GetModules returns for the
            // group. An empty result leaves the heading with no entries.
            foreach (ModuleArgs module in ModuleSecurityController.GetModules(PermissionTypeGroup.CustomersAndSales))
                AddModuleSecurity(module);

            // Vendors & Purchases modules
            AddModuleSecuritySummary(advanced, "Vendors & Purchases modules", PermissionTypeGroup.VendorsAndPurchases, true);
            foreach (ModuleArgs module in ModuleSecurityController.GetModules(PermissionTypeGroup.VendorsAndPurchases))
                AddModuleSecurity(module);

            // Inventory & Services modules
            AddModuleSecuritySummary(readFull, "Inventory & Services modules", PermissionTypeGroup.Inventory, true);
            foreach (ModuleArgs module in ModuleSecurityController.GetModules(PermissionTypeGroup.Inventory))
                AddModuleSecurity(module);

            // Employees & Payroll modules
            AddModuleSecuritySummary(advanced, "Employees & Payroll modules", PermissionTypeGroup.EmployeesAndPayroll, true);
            foreach (ModuleArgs module in ModuleSecurityController.GetModules(PermissionTypeGroup.EmployeesAndPayroll))
                AddModuleSecurity(module);

            // Banking modules
            AddModuleSecuritySummary(advanced, "Banking modules", PermissionTypeGroup.Banking, true);
            foreach (ModuleArgs module in ModuleSecurityController.GetModules(PermissionTypeGroup.Banking))
                AddModuleSecurity(module);

            // Company modules
            AddModuleSecuritySummary(advanced, "Company modules", PermissionTypeGroup.CompanyModules, true);
            foreach (ModuleArgs module in ModuleSecurityController.GetModules(PermissionTypeGroup.CompanyModules))
                AddModuleSecurity(module);
        }
    }
}
