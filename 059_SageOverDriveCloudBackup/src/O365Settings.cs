/*
 * Shows a fixed dialog for the Office 365 integration: a General tab with the signed-in account,
 * the sync interval and the last sync time, and a Dashboard tab hosted by O365DashboardsPanel. On
 * load it disables the form, subscribes to CloudBackupConfigController's static events and looks
 * up the signed-in account on a worker task. The handlers for those events fill in the display and
 * re-enable the controls. Duplicate-account state arrives through
 * O365DashboardsPanel.DuplicatesEvent and blocks Save. Save writes the chosen interval and
 * dashboard selections into the shared ODConfig, saves it and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Sage.OverDrive.Engine;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.OverDrive.CloudBackup
{
	public partial class O365Settings : Form
	{
		/// <summary>
		/// Index of the Dashboard Settings tab, which HandleDuplicates selects so the conflicting
		/// accounts are in view.
		/// </summary>
		private int DashboardTabIndex = 1;
		/// <summary>
		/// Set only through DuplicatesEvent; while it is true, Save shows an error instead of
		/// saving.
		/// </summary>
		private bool DuplicateAccounts = false;
		

		/// <summary>
		/// Both bounds are fixed when the form is constructed, so the log query runs from midnight
		/// one month before today up to the moment of construction.
		/// </summary>
		readonly DateTime LOG_END_DATE = DateTime.Now;
		readonly DateTime LOG_START_DATE = DateTime.Today.AddMonths(-1);
		/// <summary>
		/// Upper limit on the number of entries requested from GetLogEntries.
		/// </summary>
		readonly int MAX_ENTRIES = 50000;

		public O365Settings()
		{
			InitializeComponent();
			this.Icon = ResourceManager.Instance.GetIcon("PEACH.ICO");

			Cursor.Current = Cursors.WaitCursor;

			// DuplicatesEvent is static, so Dispose removes this handler again; otherwise the
			// static event would keep the form reachable.
			O365DashboardsPanel.DuplicatesEvent += O365DashboardsPanel_DuplicatesEvent;

			ToolTipController = new SageToolTipController(m_DashboardTab);
			ToolTipController.ContentProvider = new EmbeddedHelpTextProvider();
			ToolTipController.SetToolTipKey(m_DashboardTab, null);

			// The items hold only the option keys; Save matches the selected key back to
			// SyncIntervalOptions to get its hour count.
			foreach (KeyValuePair<string, int> interval in OverDriveConfiguration.GetValidIntervalOptions(false, false))
			{
				comboBoxSyncInterval.Items.Add(interval.Key);
			}
		}

		private void O365DashboardsPanel_DuplicatesEvent(bool duplicates)
		{
			DuplicateAccounts = duplicates;
		}

		protected async override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (!DesignMode)
			{
				pictureBoxWinLogo.Image = ResourceManager.Instance.GetImage("Logo-MS-WhiteBG");
				// Subscribed before the lookup starts so the finished event is not raised before a
				// handler is attached.
				CloudBackupConfigController.GetSignInAccountFinished += SetUpDisplayAfterGetSignInAccount;
				CloudBackupConfigController.AuthenticationFinished += AuthenticationFinished;

				UseWaitCursor = true;

				DisableControls(true);
				// Controls stay disabled until SetUpDisplayAfterGetSignInAccount or
				// AuthenticationFinished re-enables them.
				await Task.Run(() => GetSignedInUser());
			}
		}

		private void SetUpDisplayAfterGetSignInAccount(object sender, EventArgs e)
		{
			// The event may be raised from the worker task, so the call is re-dispatched onto the
			// UI thread before any control is touched.
			if (InvokeRequired)
			{
				Invoke(new Action<object, EventArgs>(SetUpDisplayAfterGetSignInAccount), sender, e);
				return;
			}

			this.ShowSignedInUser();
			// Index 0 is the fallback when no option below matches.
			comboBoxSyncInterval.SelectedIndex = 0;

			if (OverDriveConfiguration.SageDriveCompanyHasO365Enabled)
			{
				int index = 0;
				foreach (object item in comboBoxSyncInterval.Items)
				{
					// When O365 is enabled for the company, the shared interval is stored as an
					// index into SyncIntervalOptions, and that option's key is looked up among the
					// combo items.
					if (item.Equals(OverDriveConfiguration.SyncIntervalOptions[OverDriveConfiguration.SageDriveO365SharedSyncInterval].Key))
					{
						comboBoxSyncInterval.SelectedIndex = index;
					}
					index++;
				}
			}
			else
			{
				TimeSpan refreshTime = CloudBackupStartInfo.Instance.ODConfig.DataRefreshInterval;
				int index = 0;
				foreach (KeyValuePair<string, int> interval in OverDriveConfiguration.GetValidIntervalOptions(false, false))
				{
					// Selects the option whose hour value equals the interval's hours, so a 4-hour
					// interval selects the option with value 4; when Days is 1, every pass matches
					// and the last option ends up selected.
					if ((refreshTime.Days == 0 && refreshTime.Hours == interval.Value) || refreshTime.Days == 1)
					{
						comboBoxSyncInterval.SelectedIndex = index;
					}
					index++;
				}
			}

			labelLastSynced.Text = "";
			Cursor.Current = Cursors.Arrow;
			GetLastSyncedTimeFromLog();

			DisableControls(false);
			UseWaitCursor = false;
		}

		public void AuthenticationFinished(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new Action<object, EventArgs>(AuthenticationFinished), sender, e);
				return;
			}

			DisableControls(false);
		}

		/// <summary>
		/// Runs on a pool thread through Task.Run; success is reported through
		/// GetSignInAccountFinished rather than through a return value.
		/// </summary>
		private async void GetSignedInUser()
		{
			try
			{
				await CloudBackupConfigController.GetSignInAccount();
			}
			catch (Exception)
			{
				// The lookup failed, so the display is set up from what is known and the form re-enabled.
				SetUpDisplayAfterGetSignInAccount(this, EventArgs.Empty);
			}
		}

		private void ShowSignedInUser()
		{
			labelUserId.Text = CloudBackupConfigController.SignedInAccount;
		}

		private void HandleDuplicates()
		{
			m_TabControl.SelectTab(DashboardTabIndex);
			ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("O365_Dashboards_Duplicate_Accounts"), ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (DuplicateAccounts)
			{
				HandleDuplicates();
				return;
			}

			// If no option key matches the selection, one hour is saved and the shared index is
			// left unchanged.
			int syncInterval = 1; // set a default
			int index = 0;
			foreach (var interval in OverDriveConfiguration.SyncIntervalOptions)
			{
				if (comboBoxSyncInterval.SelectedItem.Equals(interval.Key))
				{
					syncInterval = interval.Value;
					// The option's position is stored as well; the O365-enabled branch of the
					// display setup reads it back.
					OverDriveConfiguration.SageDriveO365SharedSyncInterval = index;
				}
				index += 1;
			}
			CloudBackupStartInfo.Instance.ODConfig.DataRefreshInterval = TimeSpan.FromHours(syncInterval);

			// save dashboards
			SetDashboardSettings();

			// Save config here
			CloudBackupStartInfo.Instance.ODConfig.SaveConfiguration(this, !OverDriveConfiguration.SageDriveCompanyHasO365Enabled);
			this.Close();
		}

		private void SetDashboardSettings()
		{
			CloudBackupStartInfo.Instance.ODConfig.ExpenseAccounts = o365DashboardsPanel1.SelectedExpenseGuids;
			CloudBackupStartInfo.Instance.ODConfig.RevenueAccounts = o365DashboardsPanel1.SelectedRevenueGuids;
			CloudBackupStartInfo.Instance.ODConfig.RevenueBudgets = o365DashboardsPanel1.SelectedBudgetGuids;
			CloudBackupStartInfo.Instance.ODConfig.ExpenseBudgets = o365DashboardsPanel1.SelectedBudgetGuids;
		}

		private async void linkLabelSwitchAccount_LinkClicked(object sender, EventArgs e)
		{
			UseWaitCursor = true;

			DisableControls(true);

			// Task.FromResult wraps a result that is already computed, so the prompt runs
			// synchronously on the UI thread. If the user declines, the form is re-enabled here;
			// after SignIn, AuthenticationFinished re-enables it.
			if (await Task<bool>.FromResult(CloudBackupConfigController.PromptAndRemoveScheduledTasks(this)))
			{
				await CloudBackupConfigController.SignIn();
			}
			else
			{
				DisableControls(false);
				UseWaitCursor = false;
			}
		}

		private void DisableControls(bool disable)
		{
			// Only the form's direct children are toggled; disabling the tab control also disables
			// everything inside its pages.
			foreach (Control item in this.Controls)
			{
				item.Enabled = !disable;
			}
		}

		private void buttonSageBusCenter_Click(object sender, EventArgs e)
		{
			Sage.Zenvato.Common.WebUtility.LaunchURL(ResourceManager.Instance.GetString("Office365.SageBusinessCenterLink"));
		}

		DateTime ConvertToLogTimeZone(DateTime current)
		{
			// Log queries are made in UTC, so local bounds are converted before the call and
			// timestamps are converted back for display.
			return TimeZoneInfo.ConvertTimeToUtc(current, TimeZoneInfo.Local);
		}

		DateTime ConvertToCustomerTimeZone(DateTime current)
		{
			return TimeZoneInfo.ConvertTimeFromUtc(current, TimeZoneInfo.Local);
		}

		private async void GetLastSyncedTimeFromLog()
		{
			string companyGuid = CloudBackupStartInfo.Instance.CompanyGuid;
			string companyPath = CloudBackupStartInfo.Instance.CompanyPath;

			// Keeps only entries whose engine type is datasync, whose severity is not Error and
			// whose dataset matches this company's data source identifier, all compared
			// case-insensitively.
			List<OverDriveLog> logList = new List<OverDriveLog>((await new OverDriveEventLog(companyGuid, companyPath).GetLogEntries(MAX_ENTRIES, ConvertToLogTimeZone(LOG_START_DATE), ConvertToLogTimeZone(LOG_END_DATE)))
				.Where(x => string.Compare(x.EngineType, "datasync", true) == 0
					&& string.Compare(x.Severity, "Error", true) != 0
					&& string.Compare(x.Dataset, OverDriveEngine.GetDataSourceIdentifier(companyGuid, companyPath), true) == 0));

			if (logList.Count > 0)
			{
				List<OverDriveLog> orderTransEntries = new List<OverDriveLog>(from ts in logList
																				orderby ts.Timestamp descending
																				select ts);

				// After the descending sort, the first entry is the newest; it is shown in local
				// time as the long date, then "at", then the long time.
				DateTime timestamp = ConvertToCustomerTimeZone(orderTransEntries[0].Timestamp);
				labelLastSynced.Text = timestamp.ToLongDateString() + " at " + timestamp.ToLongTimeString();
			}
			else
			{
				labelLastSynced.Text = "Last sync time not available.";
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The static events are detached first so their callbacks cannot reach a disposed
				// form.
				CloudBackupConfigController.GetSignInAccountFinished -= SetUpDisplayAfterGetSignInAccount;
				CloudBackupConfigController.AuthenticationFinished -= AuthenticationFinished;
				O365DashboardsPanel.DuplicatesEvent -= O365DashboardsPanel_DuplicatesEvent;
			}
			if (disposing && (components != null))
			{
				if (this.ToolTipController != null)
				{
					this.ToolTipController.Dispose();
					this.ToolTipController = null;
				}
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
