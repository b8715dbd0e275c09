// The dashboard's own modules that DashboardModuleFactory creates besides the list views: each is a
// DashboardModule with the title of its kind, and says which editions and users may see it (a company
// without users lets everyone in, else the user's read right on the dashboard area).
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.ListView;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>A module's rows read through a 050 list map (the module's grid shows them).</summary>
    internal sealed class ListRows : ListViewControllerBase
    {
        private readonly DataGridView m_grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            BackgroundColor = Color.White, BorderStyle = BorderStyle.None, Name = "m_grid",
        };
        private readonly DashboardModule m_module;
        private readonly Func<object> m_runtimeData;

        public ListRows(DashboardModule module, ListViewBaseMapper map, Func<object> runtimeData)
            : base(DialogID.None, map)
        {
            m_module = module;
            m_runtimeData = runtimeData;
            module.Controls.Find("panelTop", true)[0].Controls.Add(m_grid);
            DataLoaded += (s, e) =>
            {
                Action show = () => { m_grid.DataSource = Data; m_module.DataTimeStamp = DateTime.Now; };
                if (m_module.IsDisposed)
                    return;
                if (m_module.IsHandleCreated)
                    m_module.BeginInvoke(show);
                else
                    show();
            };
        }

        protected override object RuntimeData
        {
            get { return m_runtimeData(); }
        }

        public DataGridView Grid
        {
            get { return m_grid; }
        }

        public void Load()
        {
            LoadData();
        }
    }

    /// <summary>The Business Status page's place-holder when the user may see none of its modules.</summary>
    public class EmptyBusinessStatusModule : DashboardModule
    {
        public EmptyBusinessStatusModule()
        {
            ModuleTitle = "Empty Business Status";
        }
    }

    /// <summary>My Dashboard's place-holder before the user adds a module.</summary>
    public class EmptyMyDashboardModule : DashboardModule
    {
        public EmptyMyDashboardModule()
        {
            ModuleTitle = "Empty My Dashboard";
        }
    }

    /// <summary>The inventory and services process flow (the tasks from items to reorders).</summary>
    public class InventoryFlowModule : DashboardModule
    {
        public InventoryFlowModule()
        {
            ModuleTitle = "Inventory Flow";
        }
    }

    /// <summary>The employees and payroll process flow.</summary>
    public class EmployeeFlowModule : DashboardModule
    {
        public EmployeeFlowModule()
        {
            ModuleTitle = "Employee Flow";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardEmployeesTasks);
        }
    }

    /// <summary>The customers and sales process flow.</summary>
    public class CustomerFlowModule : DashboardModule
    {
        public CustomerFlowModule()
        {
            ModuleTitle = "Customer Flow";
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardCustomersTasks);
        }
    }

    /// <summary>The vendors and purchases process flow.</summary>
    public class VendorFlowModule : DashboardModule
    {
        public VendorFlowModule()
        {
            ModuleTitle = "Vendor Flow";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardVendorsTasks);
        }
    }

    /// <summary>The banking process flow.</summary>
    public class BankingFlowModule : DashboardModule
    {
        public BankingFlowModule()
        {
            ModuleTitle = "Banking Flow";
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBankingTasks);
        }
    }

    /// <summary>What the company owes its vendors, by age.</summary>
    public class AgedPayablesModule : DashboardModule
    {
        public AgedPayablesModule()
        {
            ModuleTitle = "Aged Payables";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBusinessAgedPayables);
        }
    }

    /// <summary>What the company owes one vendor, by age.</summary>
    public class AgedPayablesByVendorModule : AgedPayablesModule
    {
        public AgedPayablesByVendorModule()
        {
            ModuleTitle = "Aged Payables By Vendor";
        }
    }

    /// <summary>What the customers owe the company, by age.</summary>
    public class AgedReceivablesModule : DashboardModule
    {
        public AgedReceivablesModule()
        {
            ModuleTitle = "Aged Receivables";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBusinessAgedReceivables);
        }
    }

    /// <summary>What one customer owes the company, by age.</summary>
    public class AgedReceivablesByCustomerModule : AgedReceivablesModule
    {
        public AgedReceivablesByCustomerModule()
        {
            ModuleTitle = "Aged Receivables By Customer";
        }
    }

    /// <summary>The company set-up and year-end tasks.</summary>
    public class CompanyTasksModule : DashboardModule
    {
        public CompanyTasksModule()
        {
            ModuleTitle = "Company Tasks";
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardCompanyTasks);
        }
    }

    /// <summary>The customers with the most revenue.</summary>
    public class TopCustomersModule : DashboardModule
    {
        public TopCustomersModule()
        {
            ModuleTitle = "Top Customers";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBusinessTopCustomers);
        }
    }

    /// <summary>The customers with the most revenue, over the last 360 days.</summary>
    public class TopCustomers360Module : TopCustomersModule
    {
        public TopCustomers360Module()
        {
            ModuleTitle = "Top Customers360";
        }
    }

    /// <summary>The vendors with the most expenses.</summary>
    public class TopVendorsModule : DashboardModule
    {
        public TopVendorsModule(bool isMyDashboardSource)
        {
            ModuleTitle = "Top Vendors";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardVendorsVendors);
        }
    }

    /// <summary>The balances of the company's chosen accounts.</summary>
    public class AccountBalanceModule : DashboardModule
    {
        private readonly ListRows m_rows;

        public AccountBalanceModule()
        {
            ModuleTitle = "Account Balance";
            IsDataModule = true;
            m_rows = new ListRows(this, new AccountListViewMap(), () => GLPeriods.Instance.CurrentPeriod);
        }

        public override void LoadModuleInternal()
        {
            base.LoadModuleInternal();
            m_rows.Load();
        }

        protected override void RefreshModuleInternal()
        {
            base.RefreshModuleInternal();
            m_rows.Load();
        }

        /// <summary>Moves the module's links (the Customize link among them) by x, y.</summary>
        public void MovelinkCustomize(int x, int y)
        {
            foreach (Control link in panelBottom.Controls)
                if (link is LinkLabel)
                    link.Location = new Point(link.Left + x, link.Top + y);
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBusinessAccountBalances);
        }
    }

    /// <summary>The customers with an open balance.</summary>
    public class CustomersWhoOweModule : DashboardModule
    {
        private readonly ListRows m_rows;

        public CustomersWhoOweModule()
        {
            ModuleTitle = "Customers Who Owe";
            IsDataModule = true;
            m_rows = new ListRows(this, new ListViewCustomersWhoOweMap(), () => Company.WorkingDate);
        }

        public override void LoadModuleInternal()
        {
            base.LoadModuleInternal();
            m_rows.Load();
        }

        protected override void RefreshModuleInternal()
        {
            base.RefreshModuleInternal();
            m_rows.Load();
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBusinessCustomersWhoOwn);
        }
    }

    /// <summary>Find a report by area and name.</summary>
    public class FindReportModule : DashboardModule
    {
        public FindReportModule()
        {
            ModuleTitle = "Find Report";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBusinessFindReport);
        }
    }

    /// <summary>The revenue of the year against the last.</summary>
    public class RevenueModule : DashboardModule
    {
        public RevenueModule()
        {
            ModuleTitle = "Revenue";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.DashboardBusinessRevenue);
        }
    }

    /// <summary>The transactions by tracking status.</summary>
    public class TransactionStatusModule : DashboardModule
    {
        public TransactionStatusModule()
        {
            ModuleTitle = "Transaction Status";
        }

        public static bool AvalableInCurrentFlavor()
        {
            return FlavorManager.FeatureEnabled("Task Process Flow");
        }

        public static bool HasAccess(IPermissions permissionContext)
        {
            return CanRead(permissionContext, PermissionType.TrackingStatusSettings);
        }
    }

    /// <summary>The company's last backup and the backup and restore tasks.</summary>
    public class BackupAndRestoreModule : DashboardModule
    {
        public BackupAndRestoreModule()
        {
            ModuleTitle = "Backup And Restore";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }
    }

    /// <summary>Data verification and internal accounting review.</summary>
    public class DataIntegrityModule : DashboardModule
    {
        public DataIntegrityModule()
        {
            ModuleTitle = "Data Integrity";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }
    }

    /// <summary>Memory, disk space and product updates of this computer.</summary>
    public class SystemHardwareCheckModule : DashboardModule
    {
        public SystemHardwareCheckModule()
        {
            ModuleTitle = "System Hardware Check";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }
    }

    /// <summary>Purge, archive and company data maintenance.</summary>
    public class DataMaintenanceModule : DashboardModule
    {
        public DataMaintenanceModule()
        {
            ModuleTitle = "Data Maintenance";
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }
    }

    /// <summary>The product's licence and users.</summary>
    public class LicensingInformationModule : DashboardModule
    {
        /// <summary>The module's "change company status" link (079's company tiering takes it up).</summary>
        public static event EventHandler ChangeCompanyStatusLinkClicked;

        public LicensingInformationModule()
        {
            ModuleTitle = "Licensing Information";
            var link = new LinkLabel { Text = "Change company status", Dock = DockStyle.Top, Name = "m_changeStatusLink" };
            link.LinkClicked += (sender, e) => ChangeCompanyStatusLinkClicked?.Invoke(this, EventArgs.Empty);
            panelTop.Controls.Add(link);
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }
    }

    /// <summary>The totals (count and balance) of the customers, vendors or items.</summary>
    public class TotalsModule : DashboardModule
    {
        public TotalsModule(string moduleId, DashboardModuleType totalsType)
        {
            ModuleID = moduleId;
            m_moduleType = (int)totalsType;
            ModuleTitle = totalsType == DashboardModuleType.CustomerTotals ? "Customer Totals"
                        : totalsType == DashboardModuleType.VendorTotals ? "Vendor Totals" : "Inventory Totals";
        }
    }

    /// <summary>The open company's name, address, identifiers and data location.</summary>
    public class CompanyInformationModule : DashboardModule
    {
        private readonly Label m_lines = new Label { Dock = DockStyle.Fill, Padding = new Padding(10), Name = "m_lines" };

        public CompanyInformationModule()
        {
            ModuleTitle = "Company Information";
            IsDataModule = true;
            panelTop.Controls.Add(m_lines);
        }

        public static bool AvailableInCurrentFlavor()
        {
            return true;
        }

        public override void LoadModuleInternal()
        {
            base.LoadModuleInternal();
            ShowCompany();
        }

        protected override void RefreshModuleInternal()
        {
            base.RefreshModuleInternal();
            ShowCompany();
        }

        private void ShowCompany()
        {
            Company company = Company.Instance;
            m_lines.Text = string.Join(Environment.NewLine, new[]
            {
                "Company Name: " + company.CompanyName,
                "Federal Employer ID: " + company.FederalEIN,
                "Accounting Method: " + (company.IsCashBasis ? "Cash" : "Accrual"),
                "Database: " + company.DBN + " on " + company.DBNServer,
            });
            DataTimeStamp = DateTime.Now;
        }
    }
}
