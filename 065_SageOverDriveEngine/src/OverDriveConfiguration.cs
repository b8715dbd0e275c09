/*
 * Loads, edits, migrates and saves per-company backup and data-sync settings held by the
 * underlying engine, and keeps machine-wide flags for them in the local-machine registry. The
 * constructor reads the settings through RunEngine and picks the data source whose identifier
 * matches the company, creating one when none exists. It also upgrades the stored settings when
 * the recorded configuration version is older than the entry assembly's. UI code then edits the
 * current source through the properties and calls SaveConfiguration, which by default asks for
 * Windows credentials, validates them, writes the settings and re-registers matching scheduled
 * tasks under that account. Every successful write also refreshes the data file that lists
 * scheduled identifiers, then reloads the settings from the engine and discards the in-memory
 * objects.
 */
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Data.Exchange.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Sage.OverDrive.Engine
{
	public class OverDriveConfiguration : OverDriveEngine
	{
		/// <summary>
		/// The company fields are assigned before RefreshConfiguration because parsing uses them to
		/// find or build the current source. When the stored version is older, the migration runs,
		/// and then the scheduled-work registry flag is recomputed: it is set by sources that use
		/// data sync, or that have backup enabled with at least one schedule. With an empty company
		/// GUID no current source is selected, so the per-company properties below cannot be used.
		/// </summary>
		public OverDriveConfiguration(string companyGuid = "", string companyName = "", string companyPath = "", string dbName = "", string serverName = "") : base(companyGuid, companyPath)
		{
			CompanyName = companyName;
			CompanyPath = companyPath;
			DbName = dbName;
			DbServer = serverName;
			RefreshConfiguration();

			if (CurrentConfigurationVersion < LatestConfigurationVersion)
			{
				UpdateConfigurationVersion();
				if (ConfigDataSources != null && ConfigDataSources.DataSources != null)
					ScheduledBackupsOrDataSyncExist = ConfigDataSources.DataSources.Count(x => x.UseDataSync || (x.UseBackup && x.ScheduledBackups.Count > 0)) > 0;
			}
		}

		protected override EngineType SelectedEngineType
		{
			get { return EngineType.ConfigurationUtil; }
		}

		/// <summary>
		/// With the credentials check (the default), the write happens inside
		/// SetAllScheduledTasksToCurrentUser after the Windows password is validated, and a
		/// cancelled prompt becomes an InvalidOperationException. With skipCredentialsCheck, the
		/// settings are written directly and tasks are left alone. Any exception, including that
		/// one, is replaced by a plain Exception after the in-memory configuration is discarded and
		/// reread, so unsaved edits are lost.
		/// </summary>
		public void SaveConfiguration(Form form = null, bool skipCredentialsCheck = false)
		{
			try
			{
				if (!skipCredentialsCheck)
				{
					if (form == null)
						form = Form.ActiveForm;
					if (!SetAllScheduledTasksToCurrentUser(form, this))
						throw new InvalidOperationException("Configuration could not be set without windows credentials.");
				}
				else
				{
					ChangeOrCreateConfig();
				}
			}
			catch (Exception w)
			{
				ClearConfiguration();
				throw new Exception();
			}
		}


		/// <summary>
		/// Drops both cached objects and rereads them from the engine, so a reference kept to the
		/// previous CurrentDataSource is no longer what the properties edit.
		/// </summary>
		public void ClearConfiguration()
		{
			CurrentDataSource = null;
			ConfigDataSources = null;
			RefreshConfiguration();
		}

		/// <summary>
		/// Replaces all schedules with one weekly entry per day name, each starting at the next
		/// occurrence of that day (today included) plus the time. For example, Monday and Thursday
		/// at 02:00 give two entries that repeat every 7 days. Day names must match
		/// DayOfWeek.ToString() text such as "Monday". Changes stay in memory until
		/// SaveConfiguration.
		/// </summary>
		public void SetBackupSchedule(TimeSpan scheduledime, List<string> scheduleDays)
		{
			CurrentDataSource.ScheduledBackups.Clear();
			foreach (string day in scheduleDays)
			{
				BackupSchedule s = new BackupSchedule()
				{
					Interval = TimeSpan.FromDays(7), 
					StartTime = GetDateTimeFromDayAndTime(day, scheduledime)
				};
				CurrentDataSource.ScheduledBackups.Add(s);
			}
		}

		/// <summary>
		/// Turns off backup and data sync on every source. With saveAfterDisable, it saves without
		/// the credentials prompt only when a flag actually changed, ignores save failures, and
		/// reloads in either case. With it false, the changes stay in memory unsaved. The O365
		/// registry flag is cleared on every path except when no sources are loaded.
		/// </summary>
		public void DisableAllSchedules(bool saveAfterDisable = true, Form form = null)
		{
			bool shouldSaveConfig = false;
			if (ConfigDataSources == null || ConfigDataSources.DataSources == null)
			{
				return;
			}

			foreach (OverDriveDataSource source in ConfigDataSources.DataSources)
			{
				if (source.UseBackup)
				{
					source.UseBackup = false;
					shouldSaveConfig = true;
				}
				if (source.UseDataSync)
				{
					source.UseDataSync = false;
					shouldSaveConfig = true;
				}
			}

			//If there was a change to the config and saveAfterDisable was not set to false
			if (saveAfterDisable)
			{
				if (shouldSaveConfig)
				{
					// then save out whatever has been canceled/disabled
					try
					{
						SaveConfiguration(form, true);
					}
					catch { }
				}
				ClearConfiguration();
			}

			SageDriveCompanyHasO365Enabled = false;
		}

		/// <summary>
		/// Checks the loaded sources, unlike ScheduledBackupsOrDataSyncExist, which reads the
		/// registry flag written at the last save. A backup counts only if it has at least one
		/// schedule; data sync counts on its own.
		/// </summary>
		public bool AnyScheduledTasks()
		{
			if (ConfigDataSources != null && ConfigDataSources.DataSources != null)
			{
				foreach (OverDriveDataSource source in ConfigDataSources.DataSources)
				{
					if ((source.UseBackup && source.ScheduledBackups != null && source.ScheduledBackups.Count > 0) || source.UseDataSync)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Flags every source for a hard reset in memory only; nothing is saved, and
		/// ConfigDataSources must already be loaded.
		/// </summary>
		public void SetWorkbookResetForAllDatasets()
		{
			foreach (OverDriveDataSource source in ConfigDataSources.DataSources)
			{
				source.RequiresHardReset = true;
			}
		}

		/// <summary>
		/// Counts the identifiers that the last successful save wrote to the data file, not the
		/// loaded settings, and returns 0 when the file is missing or holds no list.
		/// </summary>
		public static int GetNumberofDataSyncs()
		{
			OverDriveDataFile overDriveDataFile = new OverDriveDataFile();

			if (overDriveDataFile.FileContents.DataSyncScheduled != null)
			{
				return overDriveDataFile.FileContents.DataSyncScheduled.Count();
			}

			return 0;
		}

		/// <summary>
		/// False when no company source is selected.
		/// </summary>
		public bool RequiresHardReset()
		{
			if(CurrentDataSource == null)
			{
				return false;
			}
			return CurrentDataSource.RequiresHardReset;
		}

		/// <summary>
		/// This save goes through the credentials prompt, and a successful save reloads the
		/// configuration.
		/// </summary>
		public void ClearHardReset()
		{
			if (CurrentDataSource != null)
			{
				CurrentDataSource.RequiresHardReset = false;
				SaveConfiguration(null, false);
			}
		}

		/// <summary>
		/// Builds the list for the sync-interval choice. When the O365 flag or isSageDrveInUse is
		/// set, any interval of fewer hours than the data-sync count is dropped, matching
		/// SetAllScheduledTasksToCurrentUser starting each sync task an hour after the previous
		/// one; the last entry is kept. Otherwise every entry but the last is offered. Example:
		/// with 3 scheduled syncs and addOneToNumberofDataSyncs true, the count is 4, so "Hour" is
		/// dropped and "4 Hours", "12 Hours", "Day" and the last entry remain.
		/// </summary>
		public static List<KeyValuePair<string, int>> GetValidIntervalOptions(bool addOneToNumberofDataSyncs, bool isSageDrveInUse = false)
		{
			List<KeyValuePair<string, int>> intervalOptions = new List<KeyValuePair<string, int>>();

			int numberOfDataSyncs = GetNumberofDataSyncs();

			if (addOneToNumberofDataSyncs)
			{
				numberOfDataSyncs += 1;
			}

			foreach (var interval in SyncIntervalOptions)
			{
				if (SageDriveCompanyHasO365Enabled || isSageDrveInUse)
				{
					if (interval.Value < numberOfDataSyncs)
					{
						// The last entry is recognised by its key because its value 1 equals that
						// of "Hour".
						if (!interval.Key.Equals(SyncIntervalOptions[SyncIntervalOptions.Count - 1].Key))
						{
							//Continue populating interval otpions array - this interval would not be viable
							continue;
						}
					}
					//Valid Option, add it to the list of options to be shown in the combo box
					intervalOptions.Add(interval);
				}
				else
				{
					// Add to the list of options (no Sage Drive enabled, don't show "As Often As Possible"
					if (!interval.Key.Equals(SyncIntervalOptions[SyncIntervalOptions.Count - 1].Key))
					{
						intervalOptions.Add(interval);
					}
				}
			}
			return intervalOptions;
		}

		// OverDrive data
		public string Password
		{
			// These accessors go straight to CurrentDataSource and fail with
			// NullReferenceException when no company source was selected.
			get { return CurrentDataSource.Password; }
			set { CurrentDataSource.Password = value; }
		}

		public string UserName
		{
			get { return CurrentDataSource.UserName; }
			set { CurrentDataSource.UserName = value; }
		}

		/// <summary>
		/// Reports the weekday of each schedule's start time in list order, the same form
		/// SetBackupSchedule accepts back.
		/// </summary>
		public List<string> BackupScheduleDays
		{
			get
			{
				List<string> scheduleDays = new List<string>();
				foreach (BackupSchedule schedule in CurrentDataSource.ScheduledBackups)
				{
					scheduleDays.Add(schedule.StartTime.DayOfWeek.ToString());
				}
				return scheduleDays;
			}
		}

		public bool BackupEnabled
		{
			get { return CurrentDataSource.UseBackup; }
			set { CurrentDataSource.UseBackup = value; }
		}

		public bool LogoutUsersOnBackup
		{
			get { return CurrentDataSource.LogoutPriorToBackup; }
			set { CurrentDataSource.LogoutPriorToBackup = value; }
		}

		/// <summary>
		/// Only the first schedule's time is reported, since SetBackupSchedule gives every entry
		/// the same time of day. With no schedules, it defaults to 03:00 on 1 January of the
		/// current year.
		/// </summary>
		public DateTime BackupScheduledTime
		{
			get
			{
				if (CurrentDataSource.ScheduledBackups.Count > 0)
					return CurrentDataSource.ScheduledBackups[0].StartTime;
				else
					return new DateTime(DateTime.Today.Year, 1, 1, 3, 0, 0);
			}
		}

		/// <summary>
		/// The setter empties the existing list and copies into it rather than replacing it; null
		/// or empty input leaves it empty.
		/// </summary>
		public List<string> ToEmailNotificationParticipants
		{
			get
			{
				return CurrentDataSource.ToNotificationAddress;
			}
			set
			{
				CurrentDataSource.ToNotificationAddress.Clear();
				if (value != null && value.Count > 0)
				{
					CurrentDataSource.ToNotificationAddress.AddRange(value);
				}
			}

		}

		/// <summary>
		/// Machine-wide flag in the local-machine SageDrive preferences, false when unset. Only
		/// this class writes it, during migration and after each successful save.
		/// </summary>
		public static bool ScheduledBackupsOrDataSyncExist
		{
			get
			{
				bool scheduledTaskExists = false;
				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);
					scheduledTaskExists = settings.GetValue(Preference.OverDrive_Scheduled_Backups, false);
				}
				return scheduledTaskExists;

			}
			private set
			{
				bool scheduledTaskExists = value;
				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive,
					RegistryOpenMode.Write);
					settings.SetValue(Preference.OverDrive_Scheduled_Backups, scheduledTaskExists);
				}
			}
		}

		public bool DataSyncEnabled
		{
			get { return CurrentDataSource.UseDataSync; }
			set { CurrentDataSource.UseDataSync = value; }
		}

		public TimeSpan DataRefreshInterval
		{
			get { return CurrentDataSource.DataRefreshInterval; }
			set { CurrentDataSource.DataRefreshInterval = value; }
		}

		public List<Guid> RevenueAccounts
		{
			get { return CurrentDataSource.RevenueAccounts; }
			set { CurrentDataSource.RevenueAccounts = value; }
		}

		public List<Guid> RevenueBudgets
		{
			get { return CurrentDataSource.RevenueBudgets; }
			set { CurrentDataSource.RevenueBudgets = value; }
		}

		public List<Guid> ExpenseAccounts
		{
			get { return CurrentDataSource.ExpenseAccounts; }
			set { CurrentDataSource.ExpenseAccounts = value; }
		}

		public List<Guid> ExpenseBudgets
		{
			get { return CurrentDataSource.ExpenseBudgets; }
			set { CurrentDataSource.ExpenseBudgets = value; }
		}

		/// <summary>
		/// Machine-wide SageDrive O365 flag, false when unset. It decides whether migration prompts
		/// for credentials, whether DataSync tasks get new triggers and the highest run level, and
		/// which interval options are offered.
		/// </summary>
		public static bool SageDriveCompanyHasO365Enabled
		{
			get
			{
				bool scheduledTaskExists = false;
				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);
					scheduledTaskExists = settings.GetValue(Preference.OverDrive_SageDrive_Enabled, false);
				}
				return scheduledTaskExists;

			}
			set
			{
				bool scheduledTaskExists = value;
				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive,
					RegistryOpenMode.Write);
					settings.SetValue(Preference.OverDrive_SageDrive_Enabled, scheduledTaskExists);
				}
			}
		}

		/// <summary>
		/// Stored as an index into SyncIntervalOptions, not as hours; the default 0 selects "Hour".
		/// The task code indexes the list with it, so it must stay within the list's range.
		/// </summary>
		public static int SageDriveO365SharedSyncInterval
		{
			get
			{
				int _SageDriveO365SharedSyncInterval = 0;

				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);
					_SageDriveO365SharedSyncInterval = settings.GetValue(Preference.OverDrive_SageDrive_Sync_Interval, 0);
				}

				return _SageDriveO365SharedSyncInterval;
			}
			set
			{
				int _SageDriveO365SharedSyncInterval = value;

				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Write);
					settings.SetValue(Preference.OverDrive_SageDrive_Sync_Interval, _SageDriveO365SharedSyncInterval);
				}
			}
		}

		/// <summary>
		/// Identifiers with no '.' are rebuilt from the old identifier and the path through
		/// GetDataSourceIdentifier; those already containing a dot are left as they are.
		/// </summary>
		private void UpdateConfigurationIdentifiers(OverDriveDataSource mySource)
		{
			if (!mySource.Identifier.Contains('.'))
				mySource.Identifier = GetDataSourceIdentifier(mySource.Identifier, mySource.Path);
		}

		/// <summary>
		/// Steps forward one day at a time from today's midnight until the weekday name equals day,
		/// then adds the time. For example, on a Wednesday, "Friday" with 02:30 gives this week's
		/// Friday at 02:30; on a Friday it gives today at 02:30, even if that time has passed.
		/// </summary>
		private DateTime GetDateTimeFromDayAndTime(string day, TimeSpan time)
		{
			DateTime startTime = DateTime.Today;
			// Set the date to start from for the interval
			while (day != startTime.DayOfWeek.ToString())
			{
				startTime = startTime.Date.AddDays(1);
			}

			startTime = startTime.Add(time);
			return startTime;
		}

		/// <summary>
		/// Read from the registry as text, with 24.1.0 used when no value is stored. An install
		/// that never recorded a version is therefore treated as 24.1.0 and migrated when the entry
		/// assembly is newer.
		/// </summary>
		private static Version CurrentConfigurationVersion
		{
			get
			{
				string _Version = new Version(24, 1, 0).ToString();

				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Read);
					_Version = settings.GetValue(Preference.OverDrive_Configuration_Version, _Version);
				}
				return new Version(_Version);
			}
			set
			{
				using (MachineUserPreferences settings = new MachineUserPreferences())
				{
					settings.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.SageDrive, RegistryOpenMode.Write);
					settings.SetValue(Preference.OverDrive_Configuration_Version, value.ToString());
				}
			}
		}
		/// <summary>
		/// Exact equality, so a stored version newer than the entry assembly also reports false.
		/// </summary>
		public static bool IsLatestVersion
		{
			get
			{
				return CurrentConfigurationVersion == LatestConfigurationVersion;
			}
		}

		/// <summary>
		/// Migration run from the constructor. It removes duplicates, renews dotless identifiers,
		/// enables roles and fills in missing account and budget lists, then saves; the credentials
		/// prompt appears only when the O365 flag is set. The new version is recorded after a save
		/// that does not throw, or directly when no sources are loaded.
		/// </summary>
		private void UpdateConfigurationVersion()
		{
			if (ConfigDataSources != null && ConfigDataSources.DataSources != null)
			{
				RemoveDuplicateDataSources();
				foreach (OverDriveDataSource source in ConfigDataSources.DataSources)
				{
					UpdateConfigurationIdentifiers(source);
					source.IsRoleEnabled = true;

					//Create an empty configuration if upgraded
					if (source.RevenueAccounts == null) source.RevenueAccounts = new List<Guid>();
					if (source.RevenueBudgets == null) source.RevenueBudgets = new List<Guid>();
					if (source.ExpenseAccounts == null) source.ExpenseAccounts = new List<Guid>();
					if (source.ExpenseBudgets == null) source.ExpenseBudgets = new List<Guid>();
				}
				SaveConfiguration(null, !SageDriveCompanyHasO365Enabled);
			}
			CurrentConfigurationVersion = LatestConfigurationVersion;
		}

		/// <summary>
		/// Keeps the first source for each identifier, compared after upper-casing, so "A.B" and
		/// "a.b" collapse to whichever is listed first. A save without the prompt follows only when
		/// something was removed, and a successful save reloads ConfigDataSources, so the caller's
		/// loop then walks the reloaded list.
		/// </summary>
		private void RemoveDuplicateDataSources()
		{
			if (ConfigDataSources.DataSources.Count < 2)
			{
				//nothing to check
				return;
			}

			int dataSourceListOriginalSize = ConfigDataSources.DataSources.Count;

			ConfigDataSources.DataSources = ConfigDataSources.DataSources.GroupBy(x => x.Identifier.ToUpper()).Select(x => x.First()).ToList();

			if (dataSourceListOriginalSize != ConfigDataSources.DataSources.Count)
			{
				SaveConfiguration(null, true);
			}
		}

		/// <summary>
		/// Asks the engine to read the settings and parses the text it printed; parsing relies on
		/// CompanyGuid, CompanyPath and the other company fields already being set.
		/// </summary>
		private void RefreshConfiguration()
		{
			RunEngine(EngineOperation.ReadSettings, string.Empty);
			ParseConfiguration(LastStandardOutput);
		}

		/// <summary>
		/// Text "null" (any case) or empty means no stored settings, so an empty container is
		/// created. Without a company GUID, it stops once the container is loaded. Otherwise the
		/// matching source is looked up. If none is found and a local data path exists, a new
		/// source with defaults is added to the in-memory list only.
		/// </summary>
		private void ParseConfiguration(string json)
		{
			if (string.Compare("null", json, true) == 0 || string.IsNullOrEmpty(json))
			{
				if (string.IsNullOrEmpty(CompanyGuid))
					return;

				SetupInitialConfiguration();
			}
			else
			{
				ConfigDataSources = JsonConvert.DeserializeObject<OverDriveDataSources>(json);
				if (string.IsNullOrEmpty(CompanyGuid))
					return;
				CurrentDataSource = GetOverDriveDataSource();
			}

			if (CurrentDataSource == null && OverDriveAuthModel.HasLocalDataPath)
			{
				SetupNewCompanyConfiguration();
			}
		}
		/// <summary>
		/// Matches case-insensitively against the identifier built from the company GUID and path,
		/// and returns null when nothing matches.
		/// </summary>
		private OverDriveDataSource GetOverDriveDataSource()
		{
			if (ConfigDataSources != null)
			{
				return ConfigDataSources.DataSources.FirstOrDefault(x => string.Compare(x.Identifier, GetDataSourceIdentifier(CompanyGuid, CompanyPath), true) == 0);
			}
			return null;
		}

		/// <summary>
		/// Empty container used when the engine returns no settings, with background updates off.
		/// </summary>
		private void SetupInitialConfiguration()
		{
			ConfigDataSources = new OverDriveDataSources();
			ConfigDataSources.DataSources = new List<OverDriveDataSource>();
			ConfigDataSources.AllowBackgroundUpdates = false;
			ConfigDataSources.UpdateCheckTimes = new List<DateTime>();
		}

		/// <summary>
		/// Defaults for a new company: sync and backup off, and a 5-minute refresh starting 1
		/// January of this year. It has no schedules or recipients and empty account and budget
		/// lists. The source is added to the loaded list but not saved until SaveConfiguration.
		/// </summary>
		private void SetupNewCompanyConfiguration()
		{
			CurrentDataSource = new OverDriveDataSource();
			CurrentDataSource.Identifier = GetDataSourceIdentifier(CompanyGuid, CompanyPath);
			CurrentDataSource.Name = CompanyName;
			CurrentDataSource.Path = CompanyPath;
			CurrentDataSource.DbName = DbName;
			CurrentDataSource.DbServer = DbServer;
			CurrentDataSource.UseDataSync = false;
			CurrentDataSource.DataSyncConnectivityAdapter = DATASYNC_CONN_ADAPTER;
			CurrentDataSource.UseBackup = false;
			CurrentDataSource.BackupConnectivityAdapter = BACKUP_CONN_ADAPTER;
			CurrentDataSource.DataRefreshInterval = TimeSpan.FromMinutes(5);
			CurrentDataSource.DataRefreshStart = new DateTime(DateTime.Today.Year, 1, 1);
			CurrentDataSource.ScheduledBackups = new List<BackupSchedule>();
			CurrentDataSource.UseCompanyNameInBackup = true;
			CurrentDataSource.BackupArchiveCompanies = true;
			CurrentDataSource.BackupAttachments = true;
			CurrentDataSource.LogoutPriorToBackup = false;
			CurrentDataSource.ToNotificationAddress = new List<string>();
			CurrentDataSource.CcNotificationAddress = new List<string>();
			CurrentDataSource.IsRoleEnabled = true;

			CurrentDataSource.RevenueAccounts = new List<Guid>();
			CurrentDataSource.RevenueBudgets = new List<Guid>();
			CurrentDataSource.ExpenseAccounts = new List<Guid>();
			CurrentDataSource.ExpenseBudgets = new List<Guid>();


			ConfigDataSources.DataSources.Add(CurrentDataSource);
		}

		/// <summary>
		/// Prompts for the current user's Windows password, repeating until it validates or the
		/// user cancels. After validation, it saves config when one is given, then re-registers
		/// each root-folder task whose name contains the adapter name to run as that user. When the
		/// O365 flag is set, DataSync tasks also get a trigger starting at hour 0, 1, 2 and so on
		/// by their order, repeating at the chosen interval. Returns false only on cancel;
		/// exceptions other than Win32Exception propagate.
		/// </summary>
		public static bool SetAllScheduledTasksToCurrentUser(Form form = null, OverDriveConfiguration config = null)
		{
			// get the Domain\User
			string overdriveUser = WindowsIdentity.GetCurrent().Name;
			TaskService taskService = new TaskService();

			using (CredentialsUIWrapper credDlg = new CredentialsUIWrapper())
			{
				bool credCanceled = false;
				bool passwordIsValid = false;
				IntPtr securePasswordPtr = IntPtr.Zero;

				credDlg.TargetName = SystemInformation.ComputerName;
				credDlg.AlwaysShowUI = true;
				credDlg.DoNotPersist = true;
				credDlg.GenericCredentials = true;
				credDlg.ExcludeCertificates = true;
				credDlg.ExpectConfirmation = false;
				credDlg.Title = ResourceManager.Instance.GetString("OverDrive.Engine.WindowsCredentialsTitle");
				credDlg.Message = ResourceManager.Instance.GetString("OverDrive.Engine.WindowsCredentialsPrompt");
				credDlg.UserName = overdriveUser;

				if (form == null)
				{
					form = Form.ActiveForm;
				}

				if (form != null)
				{
					form.SendToBack();
				}


				do
				{
					// Cancelling shows a warning and returns false; nothing is saved.
					if (DialogResult.OK != credDlg.ShowDialog(form))
					{
						credCanceled = true;
						passwordIsValid = false;
						MessageBox.Show(ResourceManager.Instance.GetString("OverDrive.Engine.WindowsCredentialCancelWarning"), "Office 365 Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					try
					{
						//Validate credentials
						if (WindowsCredentialValidation.ValidateUserCredentials(credDlg.UserName, credDlg.Password))
						{
							// The config is written before any task is touched, so a later task
							// failure does not undo the save.
							passwordIsValid = true;

							//Save current configuration.
							if (config != null)
							{
								config.ChangeOrCreateConfig();
							}
						}
						else
						{
							passwordIsValid = false;
							MessageBox.Show(ResourceManager.Instance.GetString("OverDrive.Engine.WindowsCredentialsUnkownError"), "Office 365 Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
							// Invalid credentials reopen the dialog: continue jumps to the loop
							// condition, which is still true.
							continue;
						}

						// The password is copied to unmanaged memory so it can be passed as a
						// string when registering; the finally block zeroes and frees it on every
						// pass.
						securePasswordPtr = Marshal.SecureStringToCoTaskMemUnicode(credDlg.Password);

						var collection = taskService.RootFolder.GetTasks().Where(a => a.Name.Contains(PRIVOLIA_ADAPTER_TASK_NAME));
						// startTime counts every matched task, including those that are not
						// DataSync, so a task's start hour equals its position in the enumeration.
						int startTime = 0;
						bool moreThan24RunsAdded = false;

						foreach (var task in collection)
						{

							if (task != null)
							{
								bool modifyTaskTriggers = false;
								if (SageDriveCompanyHasO365Enabled && task.Name.Contains("DataSync"))
								{

									// The stored setting is used as an index: for example, index 2
									// gives "12 Hours", a 12-hour repetition.
									var interval = SyncIntervalOptions[SageDriveO365SharedSyncInterval];

									TimeSpan intervalToUse = new TimeSpan(interval.Value, 0, 0);

									// For the last option, the repetition in hours equals the
									// number of scheduled data syncs. For example, 3 syncs
									// starting at hours 0, 1 and 2 each repeat every 3 hours.
									if (SyncIntervalOptions.Count - 1 == SageDriveO365SharedSyncInterval)
									{
										//as often as possible, we need to set it to the number of data syncs
										intervalToUse = new TimeSpan(GetNumberofDataSyncs(), 0, 0);
									}

									var startTimeToUse = task.Definition.Triggers[0].StartBoundary;

									// Only the first trigger is compared and replaced, keeping its
									// Id; the task is rewritten when its start hour or repetition
									// differs.
									if (startTimeToUse.Hour != startTime || task.Definition.Triggers[0].Repetition.Interval != intervalToUse)
									{
										//Remove trigger and replace with new info
										string triggerId = task.Definition.Triggers[0].Id;

										task.Definition.Triggers.RemoveAt(0);

										TimeTrigger newTrigger = new TimeTrigger();
										newTrigger.StartBoundary = new DateTime(DateTime.Today.Year, 1, 1, startTime, 0, 0);
										newTrigger.EndBoundary = DateTime.MaxValue;

										newTrigger.Repetition.Interval = intervalToUse;
										newTrigger.Repetition.StopAtDurationEnd = false;
										newTrigger.ExecutionTimeLimit = TimeSpan.Zero;
										newTrigger.Id = triggerId;
										newTrigger.Enabled = true;

										task.Definition.Triggers.Add(newTrigger);

										modifyTaskTriggers = true;
									}

								}

								//verify principal matches OR a change to start time was needed and we haven't already changed the date/time
								if ((!task.Definition.Principal.UserId.Equals(overdriveUser) || modifyTaskTriggers) && !moreThan24RunsAdded)
								{
									//these are the only tasks we want to run as the logged in user
									if (SageDriveCompanyHasO365Enabled && task.Name.Contains("DataSync"))
									{
										// Only O365 DataSync tasks are raised to the highest run
										// level; other tasks keep theirs.
										task.Definition.Principal.RunLevel = TaskRunLevel.Highest;
									}						
									// Re-registration happens when the task's user differs from
									// the current account or its trigger changed, and stops once
									// more than 24 tasks have been counted.
									taskService.RootFolder.RegisterTaskDefinition(task.Name, task.Definition, TaskCreation.CreateOrUpdate, overdriveUser, Marshal.PtrToStringAuto(securePasswordPtr),
									TaskLogonType.Password, null);
								}
							}


							startTime++;

							// After the 25th matched task this flag is set, so later tasks are not
							// re-registered and a warning is shown.
							moreThan24RunsAdded = startTime > 24;
						}

						if (moreThan24RunsAdded)
						{
							//Should never get here... we block this on the front end, but if we do for some reason
							//show a message
							MessageBox.Show(ResourceManager.Instance.GetString("OverDrive.Engine.MoreThan24CompaniesWarning"), "Office 365 Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					catch (Win32Exception e)
					{
						// This code counts as accepted credentials: the config is saved if it was
						// not yet, and the loop ends. Tasks after the failing one are left as they
						// were.
						if (e.NativeErrorCode == 1327) //Account restriction - ERROR_ACCOUNT_RESTRICTION
						{
							// Validation may raise it before the configuration was saved above.
							if (!passwordIsValid && config != null)
							{
								config.ChangeOrCreateConfig();
							}
							passwordIsValid = true;
						}
						else
						{
							// Any other Win32 error shows its message and reopens the prompt.
							passwordIsValid = false;
							MessageBox.Show(String.Format(ResourceManager.Instance.GetString("OverDrive.Engine.WindowsCredentialsError"), e.Message), "Office 365 Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					finally
					{
						if (securePasswordPtr != IntPtr.Zero)
							Marshal.ZeroFreeCoTaskMemUnicode(securePasswordPtr);
						securePasswordPtr = IntPtr.Zero;
					}
				}
				while (!credCanceled && !passwordIsValid);
			}

			return true;
		}


		/// <summary>
		/// Writes the settings only when a local data path exists and the engine update succeeds;
		/// otherwise it does nothing and raises no error. On success, it rewrites the data file
		/// with the identifiers of sources using sync and backup. It then recomputes the registry
		/// flag (any sync, or a backup with a schedule) and reloads from the engine.
		/// </summary>
		private void ChangeOrCreateConfig()
		{
			if (OverDriveAuthModel.HasLocalDataPath && RunEngine(EngineOperation.UpdateSettings, JsonConvert.SerializeObject(ConfigDataSources)))
			{
				var dataSyncs = ConfigDataSources.DataSources.Where(x => x.UseDataSync);
				var backups = ConfigDataSources.DataSources.Where(x => x.UseBackup);

				OverDriveDataFile overDriveDataFile = new OverDriveDataFile();
				overDriveDataFile.FileContents.DataSyncScheduled = dataSyncs.Select(x => x.Identifier).ToArray();
				overDriveDataFile.FileContents.CloudBackupsScheduled = backups.Select(x => x.Identifier).ToArray();
				overDriveDataFile.SaveContents();

				ScheduledBackupsOrDataSyncExist = dataSyncs.ToList().Count > 0 || ConfigDataSources.DataSources.FirstOrDefault(x => x.UseBackup && x.ScheduledBackups.Count > 0) != null;

				ClearConfiguration();
			}
		}

		/// <summary>
		/// Taken from the entry assembly, so the migration target follows the running executable's
		/// version.
		/// </summary>
		private static readonly Version LatestConfigurationVersion = Assembly.GetEntryAssembly().GetName().Version;

		private OverDriveDataSource CurrentDataSource { get; set; }
		private OverDriveDataSources ConfigDataSources { get; set; }
		private string CompanyName { get; set; }

		private string DbName { get; set; }
		private string DbServer { get; set; }

		//When data sync is run as often as possible, add that selection to the list
		public static List<KeyValuePair<string, int>> SyncIntervalOptions = new List<KeyValuePair<string, int>>() {
			new KeyValuePair<string, int>("Hour", 1),
			new KeyValuePair<string, int>("4 Hours", 4),
			new KeyValuePair<string, int>("12 Hours", 12),
			new KeyValuePair<string, int>("Day", 24),
			new KeyValuePair<string, int>("As Often as Possible", 1)
		};

		/// <summary>
		/// Root-folder tasks whose names contain this text are the ones
		/// SetAllScheduledTasksToCurrentUser rewrites.
		/// </summary>
		private const string PRIVOLIA_ADAPTER_TASK_NAME = "Sage.Data.Exchange.SyveVik.AppAdapter";
	}
}
