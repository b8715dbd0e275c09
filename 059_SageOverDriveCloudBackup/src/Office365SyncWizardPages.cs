using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.OverDrive.Engine;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.UI.Controls.NavigationPanel;

// The Office 365 sync wizard's pages, navigation list and controller: the wizard and its sign-in page
// are in the repo, the rest was absent and is written from the wizard's uses (page order Login,
// Connect, Dashboards, Finish; the connect page turns the company's data sync on, the dashboards page
// saves the dashboard accounts and runs the first sync).
namespace Sage.OverDrive.CloudBackup
{
    /// <summary>The wizard's state that its pages share (the wizard they belong to).</summary>
    public class Office365SyncController
    {
        public Office365SyncController(Form wizard)
        {
            Wizard = wizard;
        }

        public Form Wizard { get; private set; }
    }

    /// <summary>
    /// Base of the wizard's pages: bound to the wizard's controller, told when it is shown; holds the
    /// embedded-help tool tips and the required-fields mark its designers set.
    /// </summary>
    public class Office365SyncWizBasePage : UserControl
    {
        protected SageToolTipController m_toolTipCtrlrEmbeddedHelp = new SageToolTipController();

        protected Office365SyncController Controller { get; private set; }

        /// <summary>Whether the page has fields the user must fill before going on.</summary>
        public bool HasRequiredFields { get; set; }

        public void BindControls(Office365SyncController controller)
        {
            Controller = controller;
        }

        /// <summary>Called each time the wizard navigates to the page.</summary>
        public virtual void InitPage()
        {
        }
    }

    /// <summary>The navigation list beside the wizard: one node per page.</summary>
    public class O365SyncNavListDef : NavigationListDefinition
    {
        public enum O365SyncNavListDefIDs
        {
            Login = 0,
            Connect = 1,
            Dashboards = 2,
            Finish = 3,
        }

        public override void InitializeNodes()
        {
            base.InitializeNodes();
            Nodes.Add(new NodeDefinition { Text = ResourceManager.Instance.GetString("Office365.SyncWizard.Login.Title"), Value = (int)O365SyncNavListDefIDs.Login });
            Nodes.Add(new NodeDefinition { Text = ResourceManager.Instance.GetString("Office365.SyncWizard.Connect.Title"), Value = (int)O365SyncNavListDefIDs.Connect });
            Nodes.Add(new NodeDefinition { Text = ResourceManager.Instance.GetString("Office365.SyncWizard.Dashboards.Title"), Value = (int)O365SyncNavListDefIDs.Dashboards });
            Nodes.Add(new NodeDefinition { Text = ResourceManager.Instance.GetString("Office365.SyncWizard.Finish.Title"), Value = (int)O365SyncNavListDefIDs.Finish });
        }
    }

    /// <summary>
    /// Connects the company: the user picks how often its data is synced; Next turns data sync on
    /// with that interval (the wizard's Cancel turns it off again).
    /// </summary>
    public class Office365SyncConnectPage : Office365SyncWizBasePage
    {
        private readonly Label m_DescriptionLabel;
        private readonly ComboBox m_SyncIntervalCombo;
        private readonly List<KeyValuePair<string, int>> m_Intervals;

        public Office365SyncConnectPage()
        {
            m_DescriptionLabel = new Label { AutoSize = false, Location = new Point(12, 12), Size = new Size(580, 48), Name = "m_DescriptionLabel" };
            m_SyncIntervalCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 70), Width = 200, Name = "m_SyncIntervalCombo" };
            Controls.Add(m_DescriptionLabel);
            Controls.Add(m_SyncIntervalCombo);

            m_Intervals = OverDriveConfiguration.GetValidIntervalOptions(true, CloudBackupStartInfo.Instance.IsSageDriveInUse);
            foreach (KeyValuePair<string, int> interval in m_Intervals)
            {
                m_SyncIntervalCombo.Items.Add(interval.Key);
            }
        }

        public override void InitPage()
        {
            m_DescriptionLabel.Text = string.Format(ResourceManager.Instance.GetString("Office365.SyncWizard.Connect.Description"), CloudBackupStartInfo.Instance.CompanyName);
            if (m_SyncIntervalCombo.SelectedIndex < 0 && m_SyncIntervalCombo.Items.Count > 0)
            {
                m_SyncIntervalCombo.SelectedIndex = 0;
            }
        }

        public void ConfigureOffice365Sync()
        {
            OverDriveConfiguration config = CloudBackupStartInfo.Instance.ODConfig;
            if (m_SyncIntervalCombo.SelectedIndex >= 0)
            {
                config.DataRefreshInterval = TimeSpan.FromHours(m_Intervals[m_SyncIntervalCombo.SelectedIndex].Value);
            }
            config.DataSyncEnabled = true;
        }
    }

    /// <summary>
    /// The accounts and budget shown on the cloud dashboards (O365DashboardsPanel); Connect saves them
    /// with the configuration and runs the first sync, then raises Office365SyncFinished.
    /// </summary>
    public class Office365SyncDashboardSettingsPage : Office365SyncWizBasePage
    {
        public delegate void Office365SyncFinishedHandler(bool success);

        public static event Office365SyncFinishedHandler Office365SyncFinished;

        private readonly O365DashboardsPanel m_DashboardsPanel;

        public Office365SyncDashboardSettingsPage()
        {
            m_DashboardsPanel = new O365DashboardsPanel { Dock = DockStyle.Fill, Name = "m_DashboardsPanel" };
            Controls.Add(m_DashboardsPanel);
            O365DashboardsPanel.DuplicatesEvent += OnDuplicates;
        }

        public bool DuplicateAccounts { get; private set; }

        private void OnDuplicates(bool duplicates)
        {
            DuplicateAccounts = duplicates;
        }

        public async Task SyncOffice365Sync()
        {
            OverDriveConfiguration config = CloudBackupStartInfo.Instance.ODConfig;
            config.ExpenseAccounts = m_DashboardsPanel.SelectedExpenseGuids;
            config.RevenueAccounts = m_DashboardsPanel.SelectedRevenueGuids;
            config.RevenueBudgets = m_DashboardsPanel.SelectedBudgetGuids;
            config.ExpenseBudgets = m_DashboardsPanel.SelectedBudgetGuids;

            bool success;
            try
            {
                config.SaveConfiguration(ParentForm, OverDriveConfiguration.SageDriveCompanyHasO365Enabled);
                await Task.Run(() => CloudBackupConfigController.RunOnDemandOffice365Sync(true, false));
                success = true;
            }
            catch (Exception ex)
            {
                OverDriveAuthModel.WriteLogError(ex.Message);
                success = false;
            }

            Office365SyncFinished?.Invoke(success);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                O365DashboardsPanel.DuplicatesEvent -= OnDuplicates;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The last page: the company is connected.</summary>
    public class Office365SyncFinishPage : Office365SyncWizBasePage
    {
        private readonly Label m_FinishLabel;

        public Office365SyncFinishPage()
        {
            m_FinishLabel = new Label { AutoSize = false, Location = new Point(12, 12), Size = new Size(580, 60), Name = "m_FinishLabel" };
            Controls.Add(m_FinishLabel);
        }

        public override void InitPage()
        {
            m_FinishLabel.Text = ResourceManager.Instance.GetString("Office365.SyncWizard.Finish.Description");
        }
    }
}
