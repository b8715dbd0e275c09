using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Dashboard.Forms;
using Sage.Zenvato.UI.Dashboard.UserControls;
using Sage.Zenvato.UI.Dashboard.UserControls.PaymentCenter;

namespace Sage.Zenvato.UI.Dashboard
{
    // The dashboard's pages: Business Status and the centres from DashboardModuleFactory's templates,
    // the company page from the company dashboard settings, the Services Center page (its services web page) and the Payment Center (the card processor's pages).
    public partial class NavMgr
    {
        private DashboardSettings m_companySettings;

        partial void CreatePanels()
        {
            AddModulePanel(PanelIds.BusinessStatus, "Business Status", DashboardModuleFactory.IsBussinessStatusModule, PermissionType.DashboardBusinessNavAid);
            AddModulePanel(PanelIds.CustomersAndSales, "Customers & Sales", DashboardModuleFactory.IsCustomerAndSalesModule, PermissionType.DashboardCustomersNavAid);
            AddModulePanel(PanelIds.VendorsAndPurchases, "Vendors & Purchases", DashboardModuleFactory.IsVendorAndPurchasesModule, PermissionType.DashboardVendorsNavAid);
            AddModulePanel(PanelIds.InventoryAndServices, "Inventory & Services", DashboardModuleFactory.IsInventoryAndServicesModule, PermissionType.DashboardInventoryNavAid);
            AddModulePanel(PanelIds.EmployeesAndPayroll, "Employees & Payroll", DashboardModuleFactory.IsEmployeesAndPayrollModule, PermissionType.DashboardEmployeesNavAid);
            AddModulePanel(PanelIds.Banking, "Banking", DashboardModuleFactory.IsBankModule, PermissionType.DashboardBankingNavAid);
            if (HasRight(PermissionType.DashboardCompanyNavAid))
                AddPanel(new CompanyDashboardPanel(this));
            AddIfAllowed(new ServicesCenterContentPanel(PanelIds.ServicesCenter, ZenvatoThreadPool.ThreadPoolGroupIds.ServicesCenterNavAid, "Services", Color.White, Color.Black));
            AddIfAllowed(new PaymentCenterTabbedContentPanel(PanelIds.PaymentCenter, "Payment Center", Color.White, Color.Black));
        }

        /// <summary>Adds the page where the user may see it (a page of its own rules: the Services and Payment Center pages).</summary>
        private void AddIfAllowed(NavContentPanel panel)
        {
            if (panel.HasAccess())
                AddPanel(panel);
            else
                panel.Dispose();
        }

        private void AddModulePanel(PanelIds id, string title, Func<DashboardModuleType, bool> inTemplate, PermissionType right)
        {
            if (!HasRight(right))
                return;
            var panel = new SimpleNavContentPanel(id, Guid.NewGuid(), ZenvatoThreadPool.ThreadPoolGroupIds.Dashboard, title, Color.White, Color.Black, true);
            foreach (DashboardModuleType type in Enum.GetValues(typeof(DashboardModuleType)).Cast<DashboardModuleType>().Distinct())
            {
                if (!inTemplate(type))
                    continue;
                LayoutModule module = DashboardModuleFactory.CreateModuleByType(type, DashboardModuleFactory.CreateModuleId(type.ToString(), panel.PanelGuid), false);
                if (module != null)
                    panel.AddAvailableModule((int)type, module);
            }
            AddPanel(panel);
        }

        /// <summary>
        /// The company page: the modules the company dashboard settings list (company information,
        /// backup, data integrity...), customized in CustomizeCompanyDashboard.
        /// </summary>
        private sealed class CompanyDashboardPanel : SimpleNavContentPanel
        {
            private readonly NavMgr m_owner;

            public CompanyDashboardPanel(NavMgr owner)
                : base(PanelIds.Company, Guid.NewGuid(), ZenvatoThreadPool.ThreadPoolGroupIds.CompanyNavAid, "Company", Color.White, Color.Black, true)
            {
                m_owner = owner;
                AddModules();
            }

            private void AddModules()
            {
                foreach (DashboardSettingsModuleInfo item in m_owner.CompanySettings.CurrentItems.OfType<DashboardSettingsModuleInfo>())
                {
                    DashboardModuleType type = (DashboardModuleType)item.ModuleType;
                    LayoutModule module = DashboardModuleFactory.CreateModuleByType(type, DashboardModuleFactory.CreateModuleId(type.ToString(), PanelGuid), false);
                    if (module != null)
                        AddAvailableModule(item.ModuleType, module);
                }
            }

            /// <summary>Opens the customize dialog; OK rebuilds the page from the chosen sections.</summary>
            public override void Customize()
            {
                DialogResult result;
                using (var dialog = new CustomizeCompanyDashboard(m_owner.CompanySettings))
                    result = dialog.ShowDialog(ApplicationSession.MainWindow);
                if (result != DialogResult.OK)
                    return;
                bool wasLoaded = Loaded;
                UnloadPanel();
                ClearAvailableModules();
                AddModules();
                if (wasLoaded)
                    LoadPanel();
            }
        }

        /// <summary>The company dashboard's sections: all it may show, and those it shows.</summary>
        internal DashboardSettings CompanySettings
        {
            get
            {
                if (m_companySettings == null)
                {
                    m_companySettings = new DashboardSettings();
                    foreach (DashboardModuleType type in new[] { DashboardModuleType.CompanyInformation, DashboardModuleType.BackupAndRestore,
                        DashboardModuleType.SystemHardwareCheck, DashboardModuleType.DataIntegrity, DashboardModuleType.DataMaintenance,
                        DashboardModuleType.LicensingInformation, DashboardModuleType.ConnectedServices })
                    {
                        DashboardSettingsModuleInfo item = type == DashboardModuleType.SystemHardwareCheck ? new SystemCheckDashboardSettingsModuleInfo()
                            : type == DashboardModuleType.DataIntegrity ? new DataIntegrityDashboardSettingsModuleInfo()
                            : type == DashboardModuleType.DataMaintenance ? new DataMaintenanceDashboardSettingsModuleInfo()
                            : new DashboardSettingsModuleInfo(type);
                        m_companySettings.AvailableItems.Add(item);
                        m_companySettings.CurrentItems.Add((ICustomizationItem)item.CloneAsNew());
                    }
                }
                return m_companySettings;
            }
        }

    }
}
