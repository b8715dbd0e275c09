/*
 * Windows Forms dialog that edits a backup configuration, saves it to a .ptc file, runs a backup
 * from that file and registers it with the Windows Task Scheduler. Most methods share two
 * BackupConfig objects. m_config holds the working values, which UnloadControls gathers from the
 * controls. m_oldConfig is a clone taken at load or save, and IsConfigModified compares against it
 * to decide whether ConfirmIfChanges must prompt. The Load handler reads the configuration from a
 * file or a partial string, resolves the company folder's database details through
 * BackupController, sets up the user details section and then fills the controls. Saving goes
 * through ValidateConfig and ValidateAndSave, which may check the typed credentials against the
 * company database first; EnableTasks then decides which run, schedule and log commands are
 * available.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using static Sage.Zenvato.Common.MessageHelp;
using Sage.Zenvato.Common.Scheduler;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace ZenvatoBackup
{
    /// <summary>
    /// Summary description for AutomaticBackupConfigForm.
    /// </summary>
    public class AutomaticBackupConfigForm : Form
    {
        #region Private Constants
        private const string SCHEDULE_TITLE_PREFIX = "Sage 50 Backup";
        private const string PROMPT_COMPANY_FOLDER = "Select the company folder to backup:";
        private const string PROMPT_BACKUP_FOLDER = "Select the folder to backup to:";
        private const string TEXT_INVALID_COMPANY_FOLDER = "The folder you have selected is not a valid Sage 50 company folder. Please select another folder.";
        private const string TEXT_COMPANY_LOCKED = "An error was encountered trying to access the the company folder. Another window that requires exclusive access to this company may be open. Ensure that all windows that require exclusive access are closed for all users and try again.\n\nTo learn which windows require exclusive access, press F1.";
        private const string TEXT_VALID_USER = "Valid user";
        private const string TEXT_INVALID_USER = "Invalid user";
        private const string TEXT_VALID_BACKUP_SECURITY = "Valid access to backup";
        private const string TEXT_INVALID_BACKUP_SECURITY = "Invalid access to backup";
        private const string TEXT_VALID_LOGOUT_SECURITY = "Valid access to log out users";
        private const string TEXT_INVALID_LOGOUT_SECURITY = "Invalid access to log out users";

        private const HelpID HELP_PRIMARY = HelpID.AutomaticBackup;
        private const HelpID HELP_SUA = HelpID.AutomaticBackup_SUA;
        private const HelpID HELP_LOGOUT_SETTINGS = HelpID.AutomaticBackup_Logout_Settings;
        private const HelpID HELP_USER_SECURITY = HelpID.AutomaticBackup_User_Security;
        private const HelpID HELP_BACKUP_RIGHTS = HelpID.AutomaticBackup_Backup_Security;
        private const HelpID HELP_LOGOUT_RIGHTS = HelpID.AutomaticBackup_Logout_Security;
        private const HelpID HELP_SCHEDULE = HelpID.AutomaticBackup_Schedule;

        #endregion
        /// <summary>
        /// Shared by both browse buttons. BrowseButtonHandler resets its description, new-folder
        /// button and start path before every use, so no setting carries over from the other
        /// button. It is disposed in the FormClosing handler.
        /// </summary>
        private FolderBrowserDialog m_folderDialog;

        /// <summary>
        /// Working configuration. LoadConfigFromFile and LoadConfigFromPartial replace it.
        /// ValidateCompanyDirectory, UpdateUIForCompanyPath and RunUserVerification write database
        /// details, credentials and the company name straight into it.
        /// </summary>
        private BackupConfig m_config;
        /// <summary>
        /// Baseline for change detection. It is cloned from m_config after a load or a successful
        /// save. SetUserDetailsVisualState and the open handler overwrite single fields of it with
        /// marker values so that it stops matching the working config.
        /// </summary>
        private BackupConfig m_oldConfig;
        /// <summary>
        /// Path of the .ptc file, or the literal text "New backup configuration" for a config that
        /// has never been saved. ValidateAndSave, RunUserVerification and LoadConfigFromFile test
        /// for that exact text.
        /// </summary>
        private string m_configFileName;
        /// <summary>
        /// Derived from the config path by changing the extension to .log. It is empty while no
        /// file is loaded, so File.Exists on it returns false and the view log commands stay
        /// disabled.
        /// </summary>
        private string m_logFileName;

        /// <summary>
        /// Configuration text handed to BackupConfig.LoadPartial during Load when
        /// m_startWithPartial is set.
        /// </summary>
        private string m_partialConfig = string.Empty;
        /// <summary>
        /// Task being matched or created. It is non-null only inside ScheduleTask. The finally
        /// block there disposes it and resets it to null, and the creation loop relies on that
        /// reset to start each call with null.
        /// </summary>
        private ScheduledTask m_scheduledTask;
        /// <summary>
        /// Help topic opened by F1 and the help commands. Handlers switch it to a specific topic
        /// only while a message box is open, then set it back to AutomaticBackup.
        /// </summary>
        private HelpID m_helpId;

        /// <summary>
        /// Set once from the product feature flag in UpdateUIForProductFlavor. It decides whether
        /// the log out settings group and the log out verification row can appear.
        /// </summary>
        private bool m_logOutFeatureEnabled;
        /// <summary>
        /// Copy of the log out check box state, updated in its CheckedChanged handler.
        /// UnloadControls and RunUserVerification read this field rather than the control.
        /// </summary>
        private bool m_logOutChecked;
        /// <summary>
        /// Chooses in Load between LoadConfigFromPartial and LoadConfigFromFile.
        /// </summary>
        private bool m_startWithPartial;

        public string ConfigFileName
        {
            get { return m_configFileName; }
            set
            {
                m_configFileName = value;
                // Only the name part goes into the title. For example, C:\Data\daily.ptc gives the
                // title suffix "daily.ptc", and the unsaved marker text shows as itself.
                string filename = new FileInfo(m_configFileName).Name;

                this.Text = string.Format("{0} - {1}", global::ZenvatoBackup.Resources.TITLE, filename);
            }
        }
        public string PartialConfig
        {
            get { return m_partialConfig; }
            set { m_partialConfig = value; }
        }

        private AutomaticBackupConfigForm() : this(string.Empty)
        {
        }

        /// <summary>
        /// The title set through ConfigFileName comes before InitializeComponent, and the designer
        /// code then assigns Text again. The designer's title therefore shows until
        /// LoadConfigFromFile sets ConfigFileName during Load.
        /// </summary>
        public AutomaticBackupConfigForm(string configFileName)
        {
            ConfigFileName = configFileName;
            InitializeComponent();
        }

        /// <summary>
        /// Starts from a configuration string instead of a file. The file name is the unsaved
        /// marker, so a later save asks for a path, and Load passes PartialConfig to
        /// LoadConfigFromPartial.
        /// </summary>
        public AutomaticBackupConfigForm(string partialConfig, bool startWithPartial)
        {
            ConfigFileName = "New backup configuration";
            PartialConfig = partialConfig;
            m_startWithPartial = startWithPartial;
            InitializeComponent();
        }

        #region Private Methods


        /// <summary>
        /// Produces the text shown in the Scheduler Options box, with the executable path in quotes
        /// followed by the parameters. For example, C:\App\b.exe with parameters /backup="X" gives
        /// "C:\App\b.exe" /backup="X". ScheduleTask compares existing tasks against this displayed
        /// text, so the text must be rebuilt whenever ConfigFileName changes.
        /// </summary>
        private string BuildSampleCommandLine()
        {
            string commandLine = string.Format("\"{0}\" {1}",
                Application.ExecutablePath,
                BuildCommandParameters()
                );

            return commandLine;
        }

        /// <summary>
        /// Produces the lower-cased Backup action name and the config path, converted by
        /// BackupConfig.MakeUNCPath, in quotes: /backup="&lt;converted path&gt;". The same string
        /// is used in the displayed command line and as the Parameters of a newly created scheduled
        /// task, which is how ScheduleTask later recognises that task.
        /// </summary>
        private string BuildCommandParameters()
        {
            string args = BackupConfig.MakeUNCPath(ConfigFileName);
            string parameters = string.Format("/{0}=\"{1}\"",
                                              BackupAction.Backup.ToString().ToLower(),
                                              args);
            return parameters;
        }

        private bool ConfirmIfChanges(string prompt)
        {
            return ConfirmIfChanges(prompt, true);
        }

        /// <summary>
        /// Returns true when the caller may go ahead. With no changes it returns true without
        /// asking. Yes returns the result of ValidateAndSave, so a failed validation or a cancelled
        /// save dialog stops the caller. No returns true only when allowCancel is set. With
        /// allowCancel false, as for running or scheduling a backup, only a successful save lets
        /// the caller continue, because those actions read the file on disk. Cancel or closing the
        /// box returns false.
        /// </summary>
        private bool ConfirmIfChanges(string prompt, bool allowCancel)
        {
            bool result = false;
            if (IsConfigModified())
            {
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                if (allowCancel)
                {
                    buttons = MessageBoxButtons.YesNoCancel;
                }
                prompt = string.Format(prompt);
                DialogResult savePromptResult = MessageBox.Show(prompt, global::ZenvatoBackup.Resources.TITLE, buttons, MessageBoxIcon.Exclamation);
                if (savePromptResult == DialogResult.Yes)
                {
                    result = ValidateAndSave();
                }
                else if (savePromptResult == DialogResult.No)
                {
                    if (allowCancel)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    // prompt answer = Cancel or [X]
                    result = false;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Has side effects. ValidateControlsData may contact the company database and refresh the
        /// verification icons. UnloadControls then overwrites m_config with the control values
        /// before it is compared with the baseline.
        /// </summary>
        private bool IsConfigModified()
        {
            ValidateControlsData();
            UnloadControls(ref m_config);
            return !m_config.Equals(m_oldConfig);
        }

        /// <summary>
        /// Copies a config into the controls and blanks the verification results. Changing the text
        /// boxes fires UserDetails_TextChanged. Changing the log out check box fires its handler,
        /// which updates m_logOutChecked and may run user verification. The confirm box receives
        /// the stored password so that an unchanged password passes the mismatch check.
        /// </summary>
        private void LoadControlsFromConfig(BackupConfig config)
        {
            m_txtCompanyPath.Text = config.CompanyPath;
            toolTip.SetToolTip(m_txtCompanyPath, config.CompanyPath);

            m_txtBackupPath.Text = config.BackupPath;
            toolTip.SetToolTip(m_txtBackupPath, config.BackupPath);

            m_ckbIncludeCompanyName.Checked = config.IncludeCompanyName;
            m_ckbIncludeArchives.Checked = config.IncludeArchives;
            m_ckbIncludeAttachments.Checked = config.IncludeAttachments;
            m_ckbLogOutUsers.Checked = config.LogoutBeforeBackup;

            // Each radio button is set from its own equality test, so the one matching
            // BackupExistMode ends up checked.
            m_rbRename.Checked = config.BackupExistMode == BackupExistModeEnum.Rename;
            m_rbOverwrite.Checked = config.BackupExistMode == BackupExistModeEnum.Overwrite;
            m_rbStop.Checked = config.BackupExistMode == BackupExistModeEnum.Stop;

            m_txtUserName.Text = config.UserId;
            m_txtPassword.Text = config.Password;
            m_txtConfirmPassword.Text = config.Password;

            m_lblZenvatoAccess.Text = string.Empty;
            m_lblBackupAccess.Text = string.Empty;
            m_lblLogOutAccess.Text = string.Empty;
            m_lblVerifications.Visible = false;
            m_pbBackupAccess.Visible = false;
            m_pbZenvatoAccess.Visible = false;
            m_pbLogOutAccess.Visible = false;
        }

        /// <summary>
        /// Resets the form to an empty, unsaved configuration by loading the marker name instead of
        /// a real path.
        /// </summary>
        private void LoadSettings()
        {
            LoadConfigFromFile("New backup configuration");
        }

        /// <summary>
        /// The baseline is cloned from an empty BackupConfig before LoadPartial runs, so every
        /// value from the partial string counts as an unsaved change and closing asks to save.
        /// ConfigFileName is left as the marker text, which lacks ".ptc", so EnableTasks keeps run
        /// and schedule disabled; m_logFileName is empty, so view log also stays disabled.
        /// </summary>
        private void LoadConfigFromPartial(string partial)
        {
            try
            {
                m_txtCommandLine.Text = string.Empty;
                DisableTasks();
                m_logFileName = string.Empty;
                m_config = new BackupConfig();
                m_oldConfig = m_config.Clone();
                m_config.LoadPartial(partial);
                EnableTasks();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, global::ZenvatoBackup.Resources.TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // After a failure the baseline is an empty config, while m_config keeps whatever
                // LoadPartial set before throwing, so that state compares as changed.
                m_oldConfig = new BackupConfig();
            }
        }

        /// <summary>
        /// A null or empty path means a new unsaved config. A named path that does not exist leaves
        /// m_config empty but keeps ConfigFileName set to that path, with tasks disabled. An
        /// existing file is loaded, its log path derived, tasks enabled and the command line shown.
        /// The baseline is cloned last, so a freshly loaded file counts as unmodified.
        /// </summary>
        private void LoadConfigFromFile(string filePath)
        {
            try
            {
                // Clearing the command line hides that box through its TextChanged handler until a
                // file has loaded successfully.
                m_txtCommandLine.Text = string.Empty;
                DisableTasks();
                m_logFileName = string.Empty;

                if (string.IsNullOrEmpty(filePath))
                {
                    filePath = "New backup configuration";
                    m_saveFileDialog.FileName = "New backup configuration";
                }
                ConfigFileName = filePath;
                m_config = new BackupConfig();
                if (filePath != "New backup configuration")
                {
                    if (File.Exists(filePath))
                    {
                        m_config.LoadFile(filePath);
                        FileInfo fileInfo = new FileInfo(m_configFileName);
                        m_saveFileDialog.FileName = fileInfo.Name;
                        // For example, C:\Data\daily.ptc gives C:\Data\daily.log in the same
                        // folder.
                        m_logFileName = Path.Combine(fileInfo.DirectoryName, Path.ChangeExtension(fileInfo.Name, ".log"));
                        EnableTasks();
                        // Built after ConfigFileName is set so that the command line names this
                        // file.
                        m_txtCommandLine.Text = BuildSampleCommandLine();
                    }
                }
                m_oldConfig = m_config.Clone();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, global::ZenvatoBackup.Resources.TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The baseline becomes an empty config, so whatever m_config holds after the
                // partial load compares as modified.
                m_oldConfig = new BackupConfig();
            }
        }

        /// <summary>
        /// Run needs an existing company folder and a ConfigFileName ending in ".ptc". The test is
        /// case-sensitive, so "DAILY.PTC" keeps both disabled. Schedule also needs
        /// IsSchedulerAvailable, which reads runBackupNowtoolStripButton.Enabled, so the run button
        /// must be assigned first, as it is here. Each toolbar button and its menu item share one
        /// chained assignment so they always agree.
        /// </summary>
        private void EnableTasks()
        {
            // An empty or null CompanyPath makes Directory.Exists return false, which disables run
            // and schedule.
            bool validUserInfo = Directory.Exists(m_config.CompanyPath);

            viewLogtoolStripButton.Enabled = viewLogToolStripMenuItem.Enabled = File.Exists(m_logFileName);
            runBackupNowtoolStripButton.Enabled = runBackupToolStripMenuItem.Enabled = 
                validUserInfo && ConfigFileName.EndsWith(".ptc");
            scheduleToolStripMenuItem.Enabled = scheduleBackupToolsStripButton.Enabled = 
                validUserInfo && ConfigFileName.EndsWith(".ptc") && IsSchedulerAvailable();

        }

        /// <summary>
        /// Called at the start of each load so the commands stay off if the load throws part way
        /// through.
        /// </summary>
        private void DisableTasks()
        {
            viewLogtoolStripButton.Enabled = viewLogToolStripMenuItem.Enabled = false;
            runBackupNowtoolStripButton.Enabled = runBackupToolStripMenuItem.Enabled = false;
            scheduleToolStripMenuItem.Enabled = scheduleBackupToolsStripButton.Enabled = false;
        }

        /// <summary>
        /// Fills three flags through ref. Without a DBN or DBN server it returns early and leaves
        /// the flags as the caller passed them; callers start them at true. In that case it shows
        /// the invalid folder message only for a saved config when not silent. Otherwise it tests
        /// the connection with the typed user name and password, keeps any company name returned,
        /// and checks full FileBackup access. It checks LogOutUsers access only when the log out
        /// box is ticked, and an unticked box counts as valid.
        /// </summary>
        private void RunUserVerification(ref bool ValidUser, ref bool ValidBackupRights, ref bool ValidLogOutRights, bool bSilent)
        {
            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (string.IsNullOrEmpty(m_config.DBN) || string.IsNullOrEmpty(m_config.DBNServer))
                {
                    if (m_configFileName != "New backup configuration" && !bSilent)
                    {
                        MessageBox.Show(TEXT_INVALID_COMPANY_FOLDER, global::ZenvatoBackup.Resources.TITLE,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                    return;

                }
                String sCompanyName = String.Empty;
                ValidUser = BackupController.TestConnection(m_config.DBN, m_config.DBNServer, m_txtUserName.Text, m_txtPassword.Text, m_config.CompanyPath, ref sCompanyName);
                if (!string.IsNullOrEmpty(sCompanyName))
                {
                    m_config.CompanyName = sCompanyName;
                }
                ValidBackupRights = BackupController.HasRequestedAccess(m_config.DBN, m_config.DBNServer,
                                                                        m_txtUserName.Text, m_txtPassword.Text,
                                                                        m_config.CompanyPath,
                                                                        PermissionType.FileBackup,
                                                                        AccessLevel.Full);
                // The || short-circuits, so the second database query runs only when log out
                // before backup is ticked.
                ValidLogOutRights = !m_logOutChecked || BackupController.HasRequestedAccess(m_config.DBN, m_config.DBNServer,
                                                                        m_txtUserName.Text, m_txtPassword.Text,
                                                                        m_config.CompanyPath,
                                                                        PermissionType.LogOutUsers,
                                                                        AccessLevel.Full);
            }
            finally
            {
                // Restored in finally, so the wait cursor does not remain if a BackupController
                // call throws.
                Cursor.Current = currCursor;
            }
        }

        /// <summary>
        /// With security enabled, each result shows as a check or cross image beside its label. The
        /// log out row shows only when the feature is enabled and the box is ticked. A check image
        /// sits 2 px above its label's top and a cross 1 px below. The combined warning appears
        /// only when bSilent is false and any flag is false. With security disabled, everything is
        /// hidden and the verify button is disabled.
        /// </summary>
        private void SetVerificationVisibleState(bool securityEnabled, bool validUser, bool validBackupRights, bool validLogOutRights, bool bSilent)
        {
            if (securityEnabled)
            {
                m_btnVerifyUserDetails.Enabled = true;
                m_lblVerifications.Visible = true;
                m_pbZenvatoAccess.Visible = true;
                m_lblZenvatoAccess.Visible = true;
                m_pbBackupAccess.Visible = true;
                m_lblBackupAccess.Visible = true;
                m_pbLogOutAccess.Visible = m_logOutFeatureEnabled && m_logOutChecked;
                m_lblLogOutAccess.Visible = m_logOutFeatureEnabled && m_logOutChecked;

                if (validUser)
                {
                    m_pbZenvatoAccess.Image = global::ZenvatoBackup.Properties.Resources.checkmark;
                    m_pbZenvatoAccess.Top = m_lblZenvatoAccess.Top - 2;
                    m_lblZenvatoAccess.Text = TEXT_VALID_USER;
                }
                else
                {
                    m_pbZenvatoAccess.Image = global::ZenvatoBackup.Properties.Resources.xmark;
                    m_pbZenvatoAccess.Top = m_lblZenvatoAccess.Top + 1;
                    m_lblZenvatoAccess.Text = TEXT_INVALID_USER;
                }
                if (validBackupRights)
                {
                    m_pbBackupAccess.Image = global::ZenvatoBackup.Properties.Resources.checkmark;
                    m_pbBackupAccess.Top = m_lblBackupAccess.Top - 2;
                    m_lblBackupAccess.Text = TEXT_VALID_BACKUP_SECURITY;
                }
                else
                {
                    m_pbBackupAccess.Image = global::ZenvatoBackup.Properties.Resources.xmark;
                    m_pbBackupAccess.Top = m_lblBackupAccess.Top + 1;
                    m_lblBackupAccess.Text = TEXT_INVALID_BACKUP_SECURITY;
                }

                if (validLogOutRights)
                {
                    m_pbLogOutAccess.Image = global::ZenvatoBackup.Properties.Resources.checkmark;
                    m_pbLogOutAccess.Top = m_lblLogOutAccess.Top - 2;
                    m_lblLogOutAccess.Text = TEXT_VALID_LOGOUT_SECURITY;
                }
                else
                {
                    m_pbLogOutAccess.Image = global::ZenvatoBackup.Properties.Resources.xmark;
                    m_pbLogOutAccess.Top = m_lblLogOutAccess.Top + 1;
                    m_lblLogOutAccess.Text = TEXT_INVALID_LOGOUT_SECURITY;
                }

                if (!bSilent)
                {
                    if (!validUser || !validBackupRights || !validLogOutRights)
                    {
                        MessageBox.Show(EnumDescriptions.GetDescription(BackupValidationError.InvalidZenvatoRightsOrAccess),
                                        global::ZenvatoBackup.Resources.TITLE, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                m_btnVerifyUserDetails.Enabled = false;
                m_lblVerifications.Visible = false;
                m_lblZenvatoAccess.Visible = false;
                m_lblBackupAccess.Visible = false;
                m_lblLogOutAccess.Visible = false;
                m_pbBackupAccess.Visible = false;
                m_pbZenvatoAccess.Visible = false;
                m_pbLogOutAccess.Visible = false;
            }
        }

        /// <summary>
        /// The order matters: controls go into m_config, the file is written, and the baseline is
        /// cloned only after Save returns. A throwing save therefore leaves the config marked
        /// modified, and the exception reaches ValidateAndSave.
        /// </summary>
        private void SaveSettings()
        {
            UnloadControls(ref m_config);
            m_config.Save(ConfigFileName);
            m_oldConfig = m_config.Clone();
        }

        private void ShowMessageBox(string message)
        {
            MessageBox.Show(message, global::ZenvatoBackup.Resources.TITLE,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The log out flag comes from m_logOutChecked, not from the check box. Credentials are
        /// copied only while the user name box is enabled. Otherwise the config keeps the values it
        /// has, which UpdateUIForCompanyPath clears when security is off.
        /// </summary>
        private void UnloadControls(ref BackupConfig config)
        {
            config.CompanyPath = m_txtCompanyPath.Text;
            config.BackupPath = m_txtBackupPath.Text;
            config.IncludeArchives = m_ckbIncludeArchives.Checked;
            config.IncludeAttachments = m_ckbIncludeAttachments.Checked;
            config.IncludeCompanyName = m_ckbIncludeCompanyName.Checked;
            config.LogoutBeforeBackup = m_logOutChecked;

            if (m_rbRename.Checked)
                config.BackupExistMode = BackupExistModeEnum.Rename;
            if (m_rbOverwrite.Checked)
                config.BackupExistMode = BackupExistModeEnum.Overwrite;
            if (m_rbStop.Checked)
                config.BackupExistMode = BackupExistModeEnum.Stop;

            if (m_txtUserName.Enabled)
            {
                config.UserId = m_txtUserName.Text;
                config.Password = m_txtPassword.Text;
                config.PasswordConfirm = m_txtConfirmPassword.Text;
            }
        }
        /// <summary>
        /// Runs ValidateControlsData, then reports the first error with a message and moves focus
        /// to the field to fix. An empty user name, an empty password and a failed connection all
        /// show the same combined rights-or-access text. For the two rights errors, m_helpId points
        /// at the specific topic only while the box is open, so F1 inside the box opens that topic.
        /// The error is returned unchanged so callers can compare it with None.
        /// </summary>
        private BackupValidationError ValidateConfig()
        {
            BackupValidationError result = BackupValidationError.None;

            result = ValidateControlsData();
            switch (result)
            {
                case BackupValidationError.EmptyCompanyPath:
                    ShowMessageBox(EnumDescriptions.GetDescription(result));
                    m_btnBrowseCompanyDirectory.Focus();
                    break;
                case BackupValidationError.EmptyBackupPath:
                    ShowMessageBox(EnumDescriptions.GetDescription(result));
                    m_btnBrowseBackupStored.Focus();
                    break;
                case BackupValidationError.EmptyUserName:
                    ShowMessageBox(EnumDescriptions.GetDescription(BackupValidationError.InvalidZenvatoRightsOrAccess));
                    m_txtUserName.Focus();
                    break;
                case BackupValidationError.PasswordEmpty:
                    ShowMessageBox(EnumDescriptions.GetDescription(BackupValidationError.InvalidZenvatoRightsOrAccess));
                    m_txtPassword.Focus();
                    break;
                case BackupValidationError.PasswordMisMatch:
                    ShowMessageBox(EnumDescriptions.GetDescription(result));
                    m_txtPassword.Focus();
                    break;
                case BackupValidationError.InvalidZenvatoAccess:
                    ShowMessageBox(EnumDescriptions.GetDescription(BackupValidationError.InvalidZenvatoRightsOrAccess));
                    m_txtUserName.Focus();
                    break;
                case BackupValidationError.InvalidBackupRights:
                    m_helpId = HelpID.AutomaticBackup_Backup_Security;
                    MessageBox.Show(EnumDescriptions.GetDescription(BackupValidationError.InvalidBackupRights), 
                        global::ZenvatoBackup.Resources.TITLE,                        
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    m_helpId = HelpID.AutomaticBackup;
                    m_txtUserName.Focus();
                    break;
                case BackupValidationError.InvalidLogoutRights:
                    m_helpId = HelpID.AutomaticBackup_Logout_Security;
                    MessageBox.Show(EnumDescriptions.GetDescription(BackupValidationError.InvalidLogoutRights),
                                    global::ZenvatoBackup.Resources.TITLE,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    m_helpId = HelpID.AutomaticBackup;
                    m_txtUserName.Focus();
                    break;
                default:
                    // No error...  do nothing
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns true only after a successful write. An unsaved config asks for a path first, and
        /// cancelling returns false without saving. Once a path is accepted, ConfigFileName changes
        /// even if the write then fails. Security and unauthorized access exceptions show the
        /// permission message; any other exception shows the general one.
        /// </summary>
        private bool ValidateAndSave()
        {
            bool isSaveCompleted = false;


            if ( ValidateConfig() == BackupValidationError.None )
            {

                if (ConfigFileName == "New backup configuration")
                {
                    if (m_saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        ConfigFileName = m_saveFileDialog.FileName;
                        isSaveCompleted = true;
                    }
                    else
                    {
                        isSaveCompleted = false;
                    }
                }
                else
                {
                    isSaveCompleted = true;
                }

                if (isSaveCompleted)
                {
                    try
                    {
                        SaveSettings();
                    }
                    catch (System.Security.SecurityException)
                    {
                        ShowMessageBox(EnumDescriptions.GetDescription(BackupStatus.STATUS_ERR_SAVE_CONFIG_PERMISSION));
                        isSaveCompleted = false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        ShowMessageBox(EnumDescriptions.GetDescription(BackupStatus.STATUS_ERR_SAVE_CONFIG_PERMISSION));
                        isSaveCompleted = false;
                    }
                    catch
                    {
                        ShowMessageBox(EnumDescriptions.GetDescription(BackupStatus.STATUS_ERR_SAVE_CONFIG_GENERAL));
                        isSaveCompleted = false;
                    }
                    // Runs after a failed write as well, so the command line, log path and task
                    // buttons always follow the current ConfigFileName.
                    m_txtCommandLine.Text = BuildSampleCommandLine();
                    FileInfo fileInfo = new FileInfo(ConfigFileName);

                    m_logFileName = Path.Combine(fileInfo.DirectoryName, Path.ChangeExtension(fileInfo.Name, ".log"));
                    EnableTasks();
                }
            }
            return isSaveCompleted;
        }

        /// <summary>
        /// Writes DBNServer, DBN and CompanyPath into config before the outcome is known, so even a
        /// false result leaves the new path and lookups in config. Returns false when the directory
        /// is missing or either value comes back empty. Exceptions from BackupController are not
        /// caught here; finally only restores the cursor, so they reach the caller.
        /// </summary>
        private bool ValidateCompanyDirectory(string companyPath, ref BackupConfig config)
        {
            bool dbnInfoIsValid = false;
            System.Windows.Forms.Cursor currCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (Directory.Exists(companyPath))
            {
                try
                {
                    config.DBNServer = BackupController.GetDBNServer(companyPath);
                    config.DBN = BackupController.GetDBNFromPath(config.DBNServer, companyPath);
                    config.CompanyPath = companyPath;
                    // Test whether we were able to acquire a connection.
                    // Not doing this would allow the user to specify a
                    // Zenvato folder that is open for exclusive access,
                    // such as the SUA and save successfully.
                    dbnInfoIsValid = !(string.IsNullOrEmpty(config.DBN) || string.IsNullOrEmpty(config.DBNServer));
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = currCursor;
                }
            }
            return dbnInfoIsValid;
        }

        /// <summary>
        /// Asks BackupController whether security is on for the company, picking up the company
        /// name on the way. When security is off, the stored credentials are cleared so they are
        /// not saved. Exceptions from IsSecurityEnabled propagate, and the callers treat them as
        /// the company being locked. Invalid database details simply disable the user details
        /// section.
        /// </summary>
        private void UpdateUIForCompanyPath(bool validDBNInfo, BackupConfig config)
        {
            if (validDBNInfo)
            {
                string companyName = string.Empty;

                bool securityEnabled = BackupController.IsSecurityEnabled(config.DBN, config.DBNServer, config.CompanyPath, ref companyName);

                if (!string.IsNullOrEmpty(companyName))
                {
                    config.CompanyName = companyName;
                }
                if (!securityEnabled)
                {
                    config.UserId = string.Empty;
                    config.Password = string.Empty;
                    config.PasswordConfirm = string.Empty;
                }
                SetUserDetailsVisualState(securityEnabled);
            }
            else
            {
                SetUserDetailsVisualState(false);
            }
        }

        /// <summary>
        /// The log out group sits at y 345 and is 45 high. When it is hidden, the command line
        /// group moves from y 396 to 346 and the form shrinks from 600 to 550 high, both by 50, to
        /// close the gap.
        /// </summary>
        private void UpdateUIForProductFlavor()
        {
            m_logOutFeatureEnabled = FlavorManager.FeatureEnabled(Sage.Zenvato.Common.FlavorManager.FeatureNames.FEATURE_LOG_OUT_USERS);
            m_gbLogOutSettings.Visible = m_logOutFeatureEnabled;
            m_lblLogOutAccess.Visible = false;
            m_pbLogOutAccess.Visible = false;
            if (m_logOutFeatureEnabled)
            {
                m_gbCommandLine.Location = new Point(9, 396);
                Size = new Size(575, 600);
            }
            else
            {
                m_gbCommandLine.Location = new Point(9, 346);
                Size = new Size(575, 550);
            }
        }

        /// <summary>
        /// Enables or disables the credential inputs as a group. Disabling also clears the three
        /// boxes, which fires UserDetails_TextChanged, and hides every verification label and icon.
        /// </summary>
        private void SetUserDetailsVisualState(bool securityEnabled)
        {
            if (securityEnabled)
            {
                m_txtUserName.Enabled = true;
                m_txtPassword.Enabled = true;
                m_txtConfirmPassword.Enabled = true;
                m_btnVerifyUserDetails.Enabled = true;
                // Replaces an empty baseline user id with a marker value, so the baseline no
                // longer matches a config whose user id is still empty.
                if (m_oldConfig.UserId == string.Empty)
                {
                    m_oldConfig.UserId = "INVALID_USER";
                }
            }
            else
            {
                m_txtUserName.Enabled = false;
                m_txtUserName.Text = string.Empty;
                m_txtPassword.Enabled = false;
                m_txtPassword.Text = string.Empty;
                m_txtConfirmPassword.Enabled = false;
                m_txtConfirmPassword.Text = string.Empty;
                m_btnVerifyUserDetails.Enabled = false;
                // Hide the labels and icons
                m_pbZenvatoAccess.Visible = false;
                m_pbBackupAccess.Visible = false;
                m_pbLogOutAccess.Visible = false;
                m_lblZenvatoAccess.Visible = false;
                m_lblBackupAccess.Visible = false;
                m_lblLogOutAccess.Visible = false;
            }
        }

        /// <summary>
        /// Wired to each credential box's TextChanged, so earlier results disappear as soon as the
        /// user edits. Unlike SetUserDetailsVisualState, it leaves the inputs enabled.
        /// </summary>
        private void HideVerifyResults()
        {
            m_lblVerifications.Visible = false;
            m_lblBackupAccess.Visible = false;
            m_lblZenvatoAccess.Visible = false;
            m_lblLogOutAccess.Visible = false;
            m_pbBackupAccess.Visible = false;
            m_pbZenvatoAccess.Visible = false;
            m_pbLogOutAccess.Visible = false;
        }

        /// <summary>
        /// Checks in a fixed order and returns the first failure: company path, backup path, then
        /// user name, password and matching confirmation, but only for boxes that are enabled. When
        /// the password box is enabled, it then queries the database and refreshes the icons
        /// silently. The results are checked in the order user, backup rights, log out rights. With
        /// security off, the flags stay true and the result is None.
        /// </summary>
        private BackupValidationError ValidateControlsData()
        {
            if (string.IsNullOrEmpty(m_txtCompanyPath.Text))
            {
                return BackupValidationError.EmptyCompanyPath;
            }
            if (string.IsNullOrEmpty(m_txtBackupPath.Text))            
            {
                return BackupValidationError.EmptyBackupPath;
            }
            if (m_txtUserName.Enabled && string.IsNullOrEmpty(m_txtUserName.Text))
            {
                return BackupValidationError.EmptyUserName;
            }
            if (m_txtPassword.Enabled && string.IsNullOrEmpty(m_txtPassword.Text))
            {
                return BackupValidationError.PasswordEmpty;
            }
            if (m_txtPassword.Enabled && (m_txtPassword.Text != m_txtConfirmPassword.Text))
            {
                return BackupValidationError.PasswordMisMatch;
            }
            bool bUser = true, bBR = true, bLO = true;
            if (m_txtPassword.Enabled)
            {
                RunUserVerification(ref bUser, ref bBR, ref bLO, false);
                // Passes bSilent as true so no warning box appears here; ValidateConfig shows its
                // own message for the returned error.
                SetVerificationVisibleState(true, bUser, bBR, bLO, true);
            }
            if (!bUser)
            {
                return BackupValidationError.InvalidZenvatoAccess;
            }
            if (!bBR)
            {
                return BackupValidationError.InvalidBackupRights;
            }
            if (!bLO)
            {
                return BackupValidationError.InvalidLogoutRights;
            }
            return BackupValidationError.None;
        }

        /// <summary>
        /// Disables the toolbar and the controls found by GetControlList, then runs the backup
        /// through BackupController. The backup reads the saved file named by ConfigFileName, so
        /// callers must save first. Success and general failure show a Yes/No box that offers to
        /// open the log. The company-open case shows OK only. The finally block restores controls,
        /// cursor and focus even if RunBackup throws.
        /// </summary>
        private void CallRunBackup()
        {
            Cursor currCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            
            try
            {
                SetDisableState();

                BackupController controller = new BackupController();
                BackupStatus status = controller.RunBackup(ConfigFileName);
                String msg = string.Empty;
                MessageBoxIcon icon = MessageBoxIcon.Information;
                MessageBoxButtons button = MessageBoxButtons.YesNo;
                if (status == BackupStatus.STATUS_OK)
                {
                    msg = global::ZenvatoBackup.Resources.BACKUP_SUCCESSFUL;
                    icon = MessageBoxIcon.Asterisk;
                }
                else if (status == BackupStatus.STATUS_ERR_COMPANY_OPEN_THIS_COMPUTER)
                {
                    msg = EnumDescriptions.GetDescription(status);
                    icon = MessageBoxIcon.Warning;
                    button = MessageBoxButtons.OK;
                }
                else
                {
                    msg = global::ZenvatoBackup.Resources.BACKUP_NOT_SUCCESSFUL;
                    icon = MessageBoxIcon.Asterisk;
                }
                // An OK-only box can never return Yes, so the log is offered only in the Yes/No
                // cases; Yes opens the file with its associated program when it exists.
                if (MessageBox.Show(msg, global::ZenvatoBackup.Resources.TITLE, button, icon) == DialogResult.Yes)
                {
                    if (File.Exists(m_logFileName))
                    {
                        Process.Start(m_logFileName);
                    }
                }
            }
            finally
            {
                RestoreState();
                Cursor.Current = currCursor;
                m_btnBrowseCompanyDirectory.Focus();
            }
        }
        /// <summary>
        /// For each ToolStripButton, saves its image and enabled state in Tag as a PriorState, then
        /// disables it and swaps in a greyed copy of the image from ControlPaint.DrawImageDisabled.
        /// The as cast skips separators. Text boxes, buttons, check boxes and radio buttons keep
        /// only their enabled state. Any earlier Tag value is overwritten, and RestoreState reads
        /// these Tags back.
        /// </summary>
        private void SetDisableState()
        {
            for (int Iter = 0; Iter < m_toolStrip.Items.Count; ++Iter)
            {
                var btn = m_toolStrip.Items[Iter] as ToolStripButton;
                if (btn != null)
                {
                    var priorState = new PriorState(btn.Image, btn.Enabled);
                    btn.Tag = priorState;

                    btn.Enabled = false;
                    Image disabledImage = btn.Image.Clone() as Image;
                    ControlPaint.DrawImageDisabled(Graphics.FromImage(disabledImage), disabledImage, 0, 0, Color.Red);
                    btn.Image = disabledImage;
                }
            }
            foreach (var ctrl in GetControlList())
            {
                if (ctrl is TextBox || ctrl is Button || ctrl is CheckBox || ctrl is RadioButton)
                {
                    var priorState = new PriorState(null, ctrl.Enabled);
                    ctrl.Tag = priorState;
                    ctrl.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Returns the form's direct controls plus the direct children of any GroupBox or Panel
        /// among them. It goes only one level down, so a control inside a group box that itself
        /// sits in a panel is not returned.
        /// </summary>
        private List<Control> GetControlList()
        {
            var controls = new List<Control>();
            foreach (Control ctrl in Controls)
            {
                controls.Add(ctrl);
                if (ctrl is GroupBox || ctrl is Panel)
                {
                    foreach (Control subCtrl in ctrl.Controls)
                    {
                        controls.Add(subCtrl);
                    }
                }
            }
            return controls;
        }
        /// <summary>
        /// Holds one control's state in its Tag between SetDisableState and RestoreState. Image is
        /// null for controls other than toolbar buttons.
        /// </summary>
        class PriorState
        {
            public Image Image;
            public bool Enabled;
            public PriorState(Image image, bool enabled)
            {
                Image = image;
                Enabled = enabled;
            }
        }
        /// <summary>
        /// Restores only items whose Tag holds a PriorState, putting back the original image and
        /// enabled state. The Tags are left in place afterwards.
        /// </summary>
        private void RestoreState()
        {
            
            for (int Iter = 0; Iter < m_toolStrip.Items.Count; ++Iter)
            {
                var btn = m_toolStrip.Items[Iter] as ToolStripButton;
                if (btn != null && btn.Tag != null)
                {
                    var priorState = btn.Tag as PriorState;
                    if (priorState != null)
                    {
                        btn.Image = priorState.Image;
                        btn.Enabled = priorState.Enabled;
                    }
                }
            }
            foreach (var ctrl in GetControlList())
            {
                if (ctrl is TextBox || ctrl is Button || ctrl is CheckBox || ctrl is RadioButton)
                {
                    var priorState = ctrl.Tag as PriorState;
                    if (priorState != null)
                    {
                        ctrl.Enabled = priorState.Enabled;
                    }
                }
            }
        }
        /// <summary>
        /// See if the Windows Task Scheduler is available
        /// </summary>
        private bool IsSchedulerAvailable()
        {
            // Returns true only when the run button is already enabled, the scheduler list object
            // can be created and the scheduler service check passes. Any exception, COM or
            // otherwise, leaves the result false.
            bool result = false;
            try
            {
                // Create an instance of the wrapped COM object
                ScheduledTaskList taskList = new ScheduledTaskList();

                // Test if the instance was created and the service exists
                result = runBackupNowtoolStripButton.Enabled && taskList != null && taskList.CheckForTaskSchedulerService();
            }
            catch (COMException)
            {
                // Do nothing.  Result is already false
            }
            catch
            {
                // Do nothing.  Result is already false
            }
            return result;
        }

        /// <summary>
        /// Schedule the task and save it
        /// </summary>
        /// <returns>true if successful; false otherwise</returns>
        private bool ScheduleTask()
        {
            // Looks for an existing task whose program and parameters match the displayed command
            // line, or creates a numbered new one. It then shows the trigger property sheet and
            // sets the run account before saving. Returns true only when the task was saved. If
            // the scheduler object cannot be created, it returns false without any message.
            bool taskCompleted = false;

            // create new schedulerd object
            ScheduledTaskList taskList = null;

            try
            {
                taskList = new ScheduledTaskList();
            }
            catch (COMException)
            {
                // Scheduler object error, do nothing.  taskList remains null
            }

            // Check to make sure we have an instance and a service
            if (taskList != null)
            {
                // Kept for the duplicate-name check in the creation loop below.
                string[] taskNames = taskList.GetTaskNames();
                try
                {
                    foreach (string taskName in taskNames)
                    {
                        ScheduledTask candidateTask = null;
                        try
                        {
                            candidateTask = taskList.OpenTask(taskName);
                        }
                        catch
                        {
                            // Some cheesy installation processes can leave orphaned job
                            // files.  Ignore these as we are only trying to get a list
                            // of valid jobs that match our criteria: 1) started with
                            // Sage 50 Backup and 2) the parameter set is identical to
                            // this config file.
                            continue;
                        }

                        // Adds quotes to a program path that has none, so that it matches the
                        // quoted path from BuildSampleCommandLine. For example, C:\App\b.exe plus
                        // /backup="X" becomes "C:\App\b.exe" /backup="X", which is compared with
                        // the text box while ignoring case.
                        string appName = candidateTask.ApplicationName;
                        if (!appName.EndsWith("\"") && !appName.StartsWith("\"")) {
                            appName = "\"" + appName + "\"";
                        }
                        if (string.Compare(
                            appName + " " + candidateTask.Parameters,
                            m_txtCommandLine.Text,
                            true) == 0)
                        {
                            m_scheduledTask = candidateTask;
                            if ( FlavorManager.FeatureEnabled(Sage.Zenvato.Common.FlavorManager.FeatureNames.FEATURE_CLOUD_HOSTED) ) {
                                // Work around what appears to be a bug in the
                                // API calls for time change.  Forcing a refresh
                                // will call different code which seems to fix
                                // the issue.
                                m_scheduledTask.TriggerList.Refresh();
                                // The sheet then shows local times; before saving, the
                                // cloud-hosted branch converts them back to UTC.
                                m_scheduledTask.TriggerList.ConvertTriggerTimeToLocal();
                            }
                            break;
                        }
                    }

                    // Create a new entry if we don't have one.
                    int seed = 1;
                    // m_scheduledTask is null on entry unless a match was found, because the
                    // finally block of the previous call reset it. Names are tried as the prefix
                    // followed by " 1", then " 2" and so on until creation succeeds.
                    while (m_scheduledTask == null)
                    {
                        try
                        {
                            m_scheduledTask = taskList.CreateTask(SCHEDULE_TITLE_PREFIX + " " + seed.ToString());
                            ZenvatoBackupTaskHelper.SetDefaults(m_scheduledTask);
                            // Using the same parameters as the displayed command line lets a later
                            // call find this task through the matching loop above.
                            m_scheduledTask.Parameters = BuildCommandParameters();
                        }
                        catch (ArgumentException) // Duplicate file name if Cloud Hosted
                        {
                            seed++;
                            continue;
                        }
                        catch (UnauthorizedAccessException) // Duplicate file name if not Cloud Hosted
                        {
                            // Without an existing task of that name the cause is missing rights,
                            // and no other name would succeed.
                            string name = SCHEDULE_TITLE_PREFIX + " " + seed.ToString();
                            // The listed names may carry a file extension, so each is compared
                            // without it and ignoring case. If the list contains the prefix plus "
                            // 2" with an extension, the loop moves on to 3.
                            if (!Array.Exists(taskNames, t => string.Compare(Path.GetFileNameWithoutExtension(t), name, true) == 0))
                            {
                                // Returning from inside the try still runs the finally block, so
                                // the new task and the list are disposed.
                                return false;
                            }
                            seed++;
                            continue;
                        }
                    }

                    // Clears the focus from the tooltip control
                    m_toolStrip.Enabled = false;
                    m_toolStrip.Enabled = true;

                    // Opens the trigger page owned by the active form. A false result, such as a
                    // cancelled sheet, skips saving and leaves taskCompleted false.
                    bool result = m_scheduledTask.DisplayPropertySheet(
                        ActiveForm.Handle,
                        ScheduledTask.PropPages.PPM_TRIGGER,
                        "Schedule Backup");

                    if ( result )
                    {
                        if (FlavorManager.FeatureEnabled(Sage.Zenvato.Common.FlavorManager.FeatureNames.FEATURE_CLOUD_HOSTED))
                        {
                            // Turn off the server flag to avoid a mass of insecurity warnings
                            m_scheduledTask.Flags &= ~TaskFlags.TASK_FLAG_RUN_ONLY_IF_LOGGED_ON;
                            // Cloud-hosted tasks are saved with an empty account and a null
                            // password, with the logged-on-only flag cleared.
                            m_scheduledTask.SetAccountInformation(string.Empty, null);
                            m_scheduledTask.TriggerList.Refresh();
                            m_scheduledTask.TriggerList.ConvertTriggerTimeToUTC();
                            taskCompleted = SaveScheduledTask();
                        }
                        else
                        {
                            using (CredentialsUIWrapper credentialsUiWrapper = new CredentialsUIWrapper())
                            {

                                string accountName = string.Empty;
                                try
                                {
                                    // Reading AccountName can throw for a task with no account
                                    // set; the empty value then falls back to the current Windows
                                    // user.
                                    accountName = m_scheduledTask.AccountName;
                                }
                                catch
                                {
                                    // do nothing, use the current login
                                }
                                if (string.IsNullOrEmpty(accountName))
                                {
                                    accountName = WindowsIdentity.GetCurrent().Name;
                                }

                                // Prefills the dialog with the task's account or the current user.
                                // A cancelled prompt leaves the task unsaved.
                                if ( GetValidWindowsCredentialsHelper(
                                    this, credentialsUiWrapper, accountName) == false)
                                {
                                    taskCompleted = false;                                   
                                }
                                else
                                {
                                    // Set the user name
                                    if (credentialsUiWrapper.Password.Length == 0)
                                    {
                                        // null means use a null password, ie, empty.  The windows
                                        // scheduler will throw an error for this...  it wants a non-
                                        // empty string.
                                        m_scheduledTask.SetAccountInformation(credentialsUiWrapper.UserName, null);
                                        m_scheduledTask.Flags |= TaskFlags.TASK_FLAG_RUN_ONLY_IF_LOGGED_ON;
                                        MessageBox.Show(global::ZenvatoBackup.Properties.Resources.ScheduledTaskBlankPassword, global::ZenvatoBackup.Resources.TITLE,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else
                                    {
                                        // Turn off the server flag to avoid a mass of insecurity warnings
                                        m_scheduledTask.Flags &= ~TaskFlags.TASK_FLAG_RUN_ONLY_IF_LOGGED_ON;
                                        // Passes the entered password through NetworkCredential to
                                        // get a plain string for SetAccountInformation.
                                        m_scheduledTask.SetAccountInformation(credentialsUiWrapper.UserName, new System.Net.NetworkCredential(string.Empty, credentialsUiWrapper.Password).Password);
                                    }
                                    // try to save the file
                                    taskCompleted = SaveScheduledTask();
                                }

                            } // using CredentialsUIWrapper
                        }
                    }
                }
                finally
                {
                    // Runs on every exit, including the early return, so the next call always
                    // starts with m_scheduledTask null.
                    if (m_scheduledTask != null)
                    {
                        m_scheduledTask.Dispose();
                        m_scheduledTask = null;
                    }

                    taskList.Dispose();
                    taskList = null;
                }
            }
            return taskCompleted;
            
        }

        /// <summary>
        /// Returns true only if SaveEx did not throw. COM and access errors show the exception
        /// message in the save error text; any other exception shows the generic unexpected-error
        /// text.
        /// </summary>
        private bool SaveScheduledTask()
        {
            bool isSaved = false;
            try
            {
                // save the task
                m_scheduledTask.SaveEx();
                isSaved = true;
            }
            catch (COMException ex)
            {
                MessageBox.Show(string.Format(global::ZenvatoBackup.Properties.Resources.ScheduledTaskSaveError, ex.Message),
                                global::ZenvatoBackup.Resources.TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(string.Format(global::ZenvatoBackup.Properties.Resources.ScheduledTaskSaveError, ex.Message),
                                global::ZenvatoBackup.Resources.TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
                MessageBox.Show(global::ZenvatoBackup.Properties.Resources.ScheduledTaskSaveUnexpected, global::ZenvatoBackup.Resources.TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return isSaved;
        }

        // Ensure we have valid credentials:
        //  credentials is what to use for the prompt for user name
        private static bool GetValidWindowsCredentialsHelper(Form parent, CredentialsUIWrapper prompt, string userName)
        {
            bool cancel = false, sucess = false;

            prompt.TargetName = SystemInformation.ComputerName; // machine that ask it 
            prompt.AlwaysShowUI = true; // Show even if already in the credentials cache 
            prompt.DoNotPersist = true; // String not remember the given credentials 
            prompt.GenericCredentials = true; // Return only user and password.
            prompt.ExcludeCertificates = true; // won't return cert as authentication method 
            prompt.ExpectConfirmation = false; // not send a confirmation of using credential back to credUI dialog 

            prompt.Title = global::ZenvatoBackup.Properties.Resources.WindowsCredentialsTitle;
            prompt.Message = global::ZenvatoBackup.Properties.Resources.WindowsCredentialsPrompt;
            prompt.UserName = userName; // Pre-populate the credential UI dialog with Windows user name 

            // Each failed validation shows an error and reopens the dialog with the same settings,
            // so the loop ends only on success or cancel.
            while (!cancel && !sucess)
            {
                if (prompt.ShowDialog(parent) != DialogResult.OK)
                {
                    cancel = true;
                    sucess = false;
                    continue;
                }

                try
                {
                    // UserName and Password are read back from the wrapper after the dialog, so
                    // the caller gets the values that passed validation.
                    if (Sage.Zenvato.Common.WindowsCredentialValidation.ValidateUserCredentials(prompt.UserName, prompt.Password) == true)
                    {
                        sucess = true;
                    }
                    else // anything but account not exist to be thrown here
                    {
                        sucess = false;
                        MessageBox.Show(global::ZenvatoBackup.Properties.Resources.WindowsCredentialsUnkownError, global::ZenvatoBackup.Resources.TITLE,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Win32Exception ex)
                {
                    // Native error code 1327 from the validation is accepted as success; any other
                    // Win32 error shows its message and the dialog reopens.
                    if (ex.NativeErrorCode == 1327)
                    {
                        sucess = true;
                    }
                    else 
                    {
                        sucess = false;
                        MessageBox.Show(string.Format(global::ZenvatoBackup.Properties.Resources.WindowsCredentialsError, ex.Message), global::ZenvatoBackup.Resources.TITLE,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            return sucess;
        }
        /// <summary>
        /// Validates if a given path exists in system.
        /// </summary>
        /// <param name="dir">Directory path to be validated</param>
        /// <returns>returns the directory if it exists, or
        /// the directory's parent if directory's parent is a directory exists, or
        /// the data directory if above are not true</returns>
        private string GetUsableDirectory(string dir)
        {
            // Only one level up is tried. If C:\A\B is missing but C:\A exists, the result is
            // C:\A; if both are missing, it is ZenvatoPaths.DataPath.
            DirectoryInfo currentDir = new DirectoryInfo(dir);
            string sPath = dir;
            if (!currentDir.Exists)
            {
                // A root such as C:\ has no parent, so a missing root falls back to DataPath.
                if (currentDir.Parent != null && Directory.Exists(currentDir.Parent.FullName))
                {
                    sPath = currentDir.Parent.FullName;
                }
                else
                {
                    sPath = ZenvatoPaths.DataPath;
                }
            }
            return sPath;
        }

        #endregion
        #region Event handling routines

        /// <summary>
        /// Sets up the shared folder dialog for whichever browse button raised the event, then
        /// shows it repeatedly until a folder is accepted or the user cancels. Company folders must
        /// pass ValidateCompanyDirectory and UpdateUIForCompanyPath; a rejected folder shows a
        /// message and reopens the dialog. Backup folders are accepted without checks.
        /// </summary>
        private void BrowseButtonHandler(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (sender as Button == m_btnBrowseCompanyDirectory)
                {
                    // Picking a company folder must not create one, so the new-folder button is
                    // hidden here and shown for the backup target.
                    m_folderDialog.ShowNewFolderButton = false;
                    m_folderDialog.Description = PROMPT_COMPANY_FOLDER;
                    if (string.IsNullOrEmpty(m_txtCompanyPath.Text))
                    {
                        m_folderDialog.SelectedPath = ZenvatoPaths.DataPath;
                    }
                    else
                    {
                        m_folderDialog.SelectedPath = GetUsableDirectory(m_txtCompanyPath.Text);
                    }
                }
                if (sender as Button == m_btnBrowseBackupStored)
                {
                    m_folderDialog.ShowNewFolderButton = true;
                    m_folderDialog.Description = PROMPT_BACKUP_FOLDER;

                    // Start path for the backup dialog: the current backup folder or its nearest
                    // existing parent. Without one it uses DataPath when there is no company path,
                    // the cloud-hosted backup path built from the company path when that feature
                    // is on, or else the company folder.
                    if (string.IsNullOrEmpty(m_txtBackupPath.Text))
                    {
                        if (string.IsNullOrEmpty(m_txtCompanyPath.Text))
                        {
                            m_folderDialog.SelectedPath = ZenvatoPaths.DataPath;
                        }
                        else if (FlavorManager.FeatureEnabled(Sage.Zenvato.Common.FlavorManager.FeatureNames.FEATURE_CLOUD_HOSTED)) 
                        {
                            m_folderDialog.SelectedPath = ZenvatoPaths.ConstructCloudHostedBackupPathForCompany(m_txtCompanyPath.Text);
                        }
                        else
                        {
                            m_folderDialog.SelectedPath = GetUsableDirectory(m_txtCompanyPath.Text);
                        }
                    }
                    else
                    {
                        m_folderDialog.SelectedPath = GetUsableDirectory(m_txtBackupPath.Text);
                    }
                }

                string folderPath = string.Empty;
                bool folderChosen = false;
                while (!folderChosen && m_folderDialog.ShowDialog() == DialogResult.OK)
                {
                    folderPath = m_folderDialog.SelectedPath;
                    // m_folderDialog will strip the trailing separator if the directory is the root
                    // The code can't take this case, so always add the correct separator if necessary
                    if (!folderPath.EndsWith(@"\"))
                    {
                        // Ensures a trailing separator: D:\Backups becomes D:\Backups\, while C:\
                        // stays unchanged.
                        folderPath += @"\";
                    }
                    if (sender as Button == m_btnBrowseCompanyDirectory)
                    {
                        // Writes into m_config even when the folder is rejected, so the database
                        // details reflect the last folder tried.
                        folderChosen = ValidateCompanyDirectory(folderPath, ref m_config);
                        if (folderChosen)
                        {
                            try
                            {
                                UpdateUIForCompanyPath(folderChosen, m_config);
                            }
                            catch
                            {
                                // There was an error acquiring a lock on the DBN                            
                                m_helpId = HelpID.AutomaticBackup_SUA;
                                MessageBox.Show(TEXT_COMPANY_LOCKED, global::ZenvatoBackup.Resources.TITLE,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                m_helpId = HelpID.AutomaticBackup;
                                // Reopens the dialog after a lock error instead of accepting the
                                // folder.
                                folderChosen = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(TEXT_INVALID_COMPANY_FOLDER, global::ZenvatoBackup.Resources.TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            // The field is cleared at once, so it stays empty even if the user
                            // then cancels the dialog; the tooltip keeps the rejected path.
                            m_txtCompanyPath.Text = string.Empty;
                            toolTip.SetToolTip(m_txtCompanyPath, folderPath);
                        }

                    }
                    if (sender as Button == m_btnBrowseBackupStored)
                    {
                        m_txtBackupPath.Text = folderPath;
                        toolTip.SetToolTip(m_txtBackupPath, folderPath);
                        folderChosen = true;
                    }
                }
                m_helpId = HelpID.AutomaticBackup;
                // The company text box is filled only after the loop and only for an accepted
                // folder, so cancelling keeps the earlier text unless a rejection cleared it.
                if (sender as Button == m_btnBrowseCompanyDirectory & folderChosen)
                {
                    m_txtCompanyPath.Text = folderPath;
                    toolTip.SetToolTip(m_txtCompanyPath, folderPath);
                }
            }
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Proceeds only after any unsaved changes are saved or discarded. The new config has
            // no company, so the credential inputs are disabled.
            if (ConfirmIfChanges(EnumDescriptions.GetDescription(BackupStatus.STATUS_INFO_UNSAVED_CHANGES_STANDARD)))
            {
                LoadSettings();
                LoadControlsFromConfig(m_config);
                SetUserDetailsVisualState(false);
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // After the file loads, the controls are filled before the company folder is resolved.
            // If the folder cannot be opened, the form falls back to a new empty config. If the
            // folder is invalid, the path is blanked and the baseline altered so that closing asks
            // to save.
            if (ConfirmIfChanges(EnumDescriptions.GetDescription(BackupStatus.STATUS_INFO_UNSAVED_CHANGES_STANDARD)))
            {
                if (m_fileDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadConfigFromFile(m_fileDialog.FileName);
                    LoadControlsFromConfig(m_config);
                    bool validCompanyFolder = ValidateCompanyDirectory(m_config.CompanyPath, ref m_config);
                    bool companyPathAlreadyValidated = false;
                    try
                    {
                        UpdateUIForCompanyPath(validCompanyFolder, m_config);
                    }
                    catch
                    {
                        // There was an error acquiring a lock on the DBN
                        m_helpId = HelpID.AutomaticBackup_SUA;
                        // The lock error resets the form to a new config instead of keeping the
                        // opened file.
                        LoadSettings();
                        LoadControlsFromConfig(m_config);
                        SetUserDetailsVisualState(false);
                        MessageBox.Show(TEXT_COMPANY_LOCKED, global::ZenvatoBackup.Resources.TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        m_helpId = HelpID.AutomaticBackup;
                        companyPathAlreadyValidated = true;
                    }
                    if (!validCompanyFolder && !companyPathAlreadyValidated)
                    {
                        MessageBox.Show(TEXT_INVALID_COMPANY_FOLDER, global::ZenvatoBackup.Resources.TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        m_txtCompanyPath.Text = string.Empty;
                        toolTip.SetToolTip(m_txtCompanyPath, string.Empty);
                        m_oldConfig.CompanyPath = "INVALID COMPANY PATH"; // Make them think the file is dirty so they will want to save the blank
                        m_btnBrowseCompanyDirectory.Focus();
                    }
                }

            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ValidateAndSave();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Validation runs here before the dialog and again inside ValidateAndSave, so the
            // database check can run twice. ConfigFileName is set before ValidateAndSave, which
            // therefore skips its own file dialog.
            if (ValidateConfig() == BackupValidationError.None)
            {
                if (m_saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    ConfigFileName = m_saveFileDialog.FileName;
                    ValidateAndSave();
                }
            }
        }

        private void m_btnVerifyUserDetails_Click(object sender, EventArgs e)
        {
            bool bUser = true, bBR = true, bLO = true;
            // Only a password mismatch stops the explicit check. Other validation errors are
            // ignored here, and ValidateControlsData may already have queried the database when
            // all fields are filled.
            BackupValidationError validationStatus = ValidateControlsData();
            if (validationStatus == BackupValidationError.PasswordMisMatch)
            {
                ShowMessageBox(EnumDescriptions.GetDescription(validationStatus));
                m_txtPassword.Focus();
               
                return;
            }
            // Not silent, so a config saved with an invalid company folder shows that message.
            RunUserVerification(ref bUser, ref bBR, ref bLO, false);
            SetVerificationVisibleState(true, bUser, bBR, bLO, true);
         
        }

        private void m_closeToolStripButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_btnRunBackupNow_Click(object sender, EventArgs e)
        {
            // Only a saved, unchanged config may run, since the backup reads the file; answering
            // No aborts. EnableTasks afterwards refreshes the log command now that a log may
            // exist.
            if (!string.IsNullOrEmpty(m_txtCompanyPath.Text)) 
            {
                if (ConfirmIfChanges(EnumDescriptions.GetDescription(BackupStatus.STATUS_INFO_UNSAVED_CHANGES_RUN_BACKUP), false))
                {
                    CallRunBackup();
                }
                EnableTasks();
            }
        }

        private void AutomaticBackupConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled when the user picks Cancel or the save fails.
            e.Cancel = !ConfirmIfChanges(EnumDescriptions.GetDescription(BackupStatus.STATUS_INFO_UNSAVED_CHANGES_STANDARD));
            m_fileDialog.Dispose();
            m_folderDialog.Dispose();
            m_saveFileDialog.Dispose();
        }

        private void scheduleToolStripButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_txtCompanyPath.Text))
            {
                // Same save-first rule as running a backup. While the scheduler dialogs are open,
                // F1 shows the schedule topic.
                if (ConfirmIfChanges(EnumDescriptions.GetDescription(BackupStatus.STATUS_INFO_UNSAVED_CHANGES_SCHEDULE_BACKUP), false))
                {
                    m_helpId = HelpID.AutomaticBackup_Schedule;
                    if (!ScheduleTask())
                    {
                        MessageBox.Show(global::ZenvatoBackup.Properties.Resources.ScheduleNotCreated, global::ZenvatoBackup.Resources.TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    m_helpId = HelpID.AutomaticBackup;
                }
                EnableTasks();
            }
        }

        private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (File.Exists(m_logFileName))
            {
                Process.Start(m_logFileName);
            }
            else
            {
                // Disables only the toolbar button when the log has vanished; the menu item is
                // refreshed by the next EnableTasks call.
                viewLogtoolStripButton.Enabled = false;
            }
        }

        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            // Opens whichever topic m_helpId holds at that moment.
            BackupController.ShowHelp(m_helpId);
        }

        private void AutomaticBackupConfigForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The F1 event
            BackupController.ShowHelp(m_helpId);
        }

        private void aboutZenvatoBackupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupController.DisplayAbout();
        }

        #endregion

        #region Event handlers for form and controls
        /// <summary>
        /// This method controls the command line and command line description
        /// visibility.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_txtCommandLine_TextChanged(object sender, EventArgs e)
        {

            // Whitespace-only text counts as empty. The command line box and its two labels show
            // together, with the alternate label shown in their place otherwise.
            m_txtCommandLine.Visible = !string.IsNullOrEmpty(m_txtCommandLine.Text.Trim());
            m_lblCommandLineDescAlt.Visible = string.IsNullOrEmpty(m_txtCommandLine.Text.Trim());
            m_lblCommandLineDesc1.Visible = !string.IsNullOrEmpty(m_txtCommandLine.Text.Trim());
            m_lblCommandLineDesc2.Visible = !string.IsNullOrEmpty(m_txtCommandLine.Text.Trim());
        }

        /// <summary>
        /// Lays out the form for the product flavour and loads the config from the partial string
        /// or the file. It then resolves the company folder, sets up the user details section and
        /// fills the controls. Filling comes last so the controls show values resolved on the way,
        /// such as the company name.
        /// </summary>
        private void AutomaticBackupConfigForm_Load(object sender, EventArgs e)
        {
            UpdateUIForProductFlavor(); // Log Out Users extension

            m_saveFileDialog.InitialDirectory = ZenvatoPaths.DataPath;

            m_helpId = HelpID.AutomaticBackup;
            if (m_startWithPartial)
            {
                LoadConfigFromPartial(PartialConfig);
            }
            else
            {
                LoadConfigFromFile(m_configFileName);
            }
            bool validCompanyFolder = ValidateCompanyDirectory(m_config.CompanyPath, ref m_config);
            // A file-based start with an invalid folder goes silently to UpdateUIForCompanyPath
            // with false. Only a partial start with an invalid folder shows the invalid-folder
            // message and blanks the path.
            if (validCompanyFolder || (m_startWithPartial == false))
            {
                try
                {
                    UpdateUIForCompanyPath(validCompanyFolder, m_config);
                }
                catch
                {
                    // There was an error acquiring a lock on the DBN
                    m_helpId = HelpID.AutomaticBackup_SUA;
                    MessageBox.Show(TEXT_COMPANY_LOCKED, global::ZenvatoBackup.Resources.TITLE,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    m_helpId = HelpID.AutomaticBackup;
                    validCompanyFolder = false;
                }
            }
            else
            {
                MessageBox.Show(TEXT_INVALID_COMPANY_FOLDER, global::ZenvatoBackup.Resources.TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                m_txtCompanyPath.Text = string.Empty;
                toolTip.SetToolTip(m_txtCompanyPath, m_config.CompanyPath);
            }
            // Runs again outside the try, with validCompanyFolder set to false after a lock error,
            // which disables the credential inputs.
            UpdateUIForCompanyPath(validCompanyFolder, m_config);
            LoadControlsFromConfig(m_config);
            m_btnBrowseCompanyDirectory.Focus();

            // IsSchedulerAvailable reads the run button state that EnableTasks set during the
            // load.
            scheduleBackupToolsStripButton.Enabled = IsSchedulerAvailable();
        }

        private void UserDetails_TextChanged(object sender, EventArgs e)
        {
            HideVerifyResults();
        }

        private void UserDetails_Enter(object sender, EventArgs e)
        {
            // Selects the whole content on entry so typing replaces it, which suits the password
            // and confirm boxes.
            TextBox txtBox = sender as TextBox;
            if (txtBox != null)
            {
                txtBox.SelectAll();
            }
        }

        private void WhatsThis_LinkClicked(object sender, EventArgs e)
        {
            BackupController.ShowHelp(HelpID.AutomaticBackup_Logout_Settings);
        }

        private void WhatSecurity_LinkClicked(object sender, EventArgs e)
        {
            BackupController.ShowHelp(HelpID.AutomaticBackup_User_Security);
        }

        private void LinkLabelMouseEnterHandler(object sender, EventArgs e)
        {
            Label linkLabel = sender as Label;
            if (linkLabel != null)
            {
                // Hover colour for the label links; the leave handler sets it back to blue, the
                // colour the designer gives them.
                linkLabel.ForeColor = Color.FromArgb(255, 255, 154, 33);
            }
        }

        private void LinkLabelMouseLeaveHandler(object sender, EventArgs e)
        {
            Label linkLabel = sender as Label;
            if (linkLabel != null)
            {
                linkLabel.ForeColor = Color.Blue;
            }
        }

        private void m_ckbLogOutUsers_CheckedChanged(object sender, EventArgs e)
        {
            // The field is updated first because RunUserVerification reads it to decide whether to
            // check log out rights. Verification runs only when credentials are enabled.
            m_logOutChecked = m_ckbLogOutUsers.Checked;

            bool bUser = true, bBR = true, bLO = true;
            if (m_txtPassword.Enabled)
            {
                RunUserVerification(ref bUser, ref bBR, ref bLO, false);
                SetVerificationVisibleState(true, bUser, bBR, bLO, true);
            }

        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns toolTip and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private GroupBox m_gbFileLocation;
        private Button m_btnBrowseBackupStored;
        private Button m_btnBrowseCompanyDirectory;
        private TextBox m_txtBackupPath;
        private TextBox m_txtCompanyPath;
        private Label m_lblBackUpPath;
        private Label m_lblCompPath;
        private GroupBox m_gbBackUpSettings;
        private CheckBox m_ckbIncludeArchives;
        private CheckBox m_ckbIncludeAttachments;
        private CheckBox m_ckbIncludeCompanyName;
        private GroupBox m_gbUserDetails;
        private Label m_lblPassword;
        private Label m_lblUserName;
        private Label lblConfirmPassword;
        private TextBox m_txtConfirmPassword;
        private TextBox m_txtPassword;
        private TextBox m_txtUserName;
        private OpenFileDialog m_fileDialog;
        private MenuStrip menuStrip;
        private SaveFileDialog m_saveFileDialog;
        private Button m_btnVerifyUserDetails;
        private Label m_lblZenvatoAccess;
        private ToolStrip m_toolStrip;
        private ToolStripButton m_newToolStripButton;
        private ToolStripButton m_openToolStripButton;
        private ToolStripButton m_saveToolStripButton;
        private ToolStripButton m_saveAsToolStripButton;
        private ToolStripButton m_helpToolStripButton;
        private Label m_lblVerifications;
        private Label m_lblBackupAccess;
        private PictureBox m_pbZenvatoAccess;
        private PictureBox m_pbBackupAccess;
        private Label label6;
        private Label label5;
        private Label verticalSeparator;
        private RadioButton m_rbStop;
        private RadioButton m_rbOverwrite;
        private RadioButton m_rbRename;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutZenvatoBackupToolStripMenuItem;
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveAsToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton runBackupNowtoolStripButton;
        private ToolStripButton helpToolStripButton;
        private ToolStripMenuItem zenvatoHelpToolStripMenuItem;
        private ToolStripButton closeToolStripButton;
        private GroupBox m_gbCommandLine;
        private Label m_lblCommandLineDesc1;
        private TextBox m_txtCommandLine;
        private Label m_lblCommandLineDesc2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton scheduleBackupToolsStripButton;
        private ToolStripButton viewLogtoolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tasksToolStripMenuItem;
        private ToolStripMenuItem runBackupToolStripMenuItem;
        private ToolStripMenuItem scheduleToolStripMenuItem;
        private ToolStripMenuItem viewLogToolStripMenuItem;
        private ToolStripButton saveToolStripButton;
        private Label m_lblCommandLineDescAlt;
        /// <summary>
        /// Per-path tooltips are set in code on the two read-only path boxes so a full path can be
        /// read when it does not fit.
        /// </summary>
        public ToolTip toolTip;
        private GroupBox m_gbLogOutSettings;
        private CheckBox m_ckbLogOutUsers;
        private PictureBox m_pbLogOutAccess;
        private Label m_lblLogOutAccess;
        private Panel backupConfigPanel;
        private Label m_lblWhatSecurity;
        private Label m_lblWhatsThis;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Rename is the default existing-file mode. The credential boxes start
        /// disabled and accept at most 16 characters. The path boxes are read-only, so only the
        /// browse dialogs change them. The command line box starts hidden until its text is set.
        /// The form's Text assigned here replaces the title that the constructor set through
        /// ConfigFileName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutomaticBackupConfigForm));
            this.m_gbFileLocation = new GroupBox();
            this.m_lblBackUpPath = new Label();
            this.m_lblCompPath = new Label();
            this.m_btnBrowseBackupStored = new Button();
            this.m_btnBrowseCompanyDirectory = new Button();
            this.m_txtBackupPath = new TextBox();
            this.m_txtCompanyPath = new TextBox();
            this.m_gbBackUpSettings = new GroupBox();
            this.m_rbStop = new RadioButton();
            this.m_rbOverwrite = new RadioButton();
            this.m_rbRename = new RadioButton();
            this.verticalSeparator = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.m_ckbIncludeArchives = new CheckBox();
            this.m_ckbIncludeAttachments = new CheckBox();
            this.m_ckbIncludeCompanyName = new CheckBox();
            this.m_gbUserDetails = new GroupBox();
            this.m_lblWhatSecurity = new Label();
            this.m_pbLogOutAccess = new PictureBox();
            this.m_lblLogOutAccess = new Label();
            this.m_pbZenvatoAccess = new PictureBox();
            this.m_pbBackupAccess = new PictureBox();
            this.m_lblVerifications = new Label();
            this.m_lblBackupAccess = new Label();
            this.m_lblZenvatoAccess = new Label();
            this.m_btnVerifyUserDetails = new Button();
            this.m_txtConfirmPassword = new TextBox();
            this.m_txtPassword = new TextBox();
            this.m_txtUserName = new TextBox();
            this.lblConfirmPassword = new Label();
            this.m_lblPassword = new Label();
            this.m_lblUserName = new Label();
            this.m_fileDialog = new OpenFileDialog();
            this.m_folderDialog = new FolderBrowserDialog();
            this.menuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.newToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.tasksToolStripMenuItem = new ToolStripMenuItem();
            this.runBackupToolStripMenuItem = new ToolStripMenuItem();
            this.scheduleToolStripMenuItem = new ToolStripMenuItem();
            this.viewLogToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.zenvatoHelpToolStripMenuItem = new ToolStripMenuItem();
            this.aboutZenvatoBackupToolStripMenuItem = new ToolStripMenuItem();
            this.m_saveFileDialog = new SaveFileDialog();
            this.m_toolStrip = new ToolStrip();
            this.closeToolStripButton = new ToolStripButton();
            this.newToolStripButton = new ToolStripButton();
            this.openToolStripButton = new ToolStripButton();
            this.saveToolStripButton = new ToolStripButton();
            this.saveAsToolStripButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.runBackupNowtoolStripButton = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.scheduleBackupToolsStripButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.viewLogtoolStripButton = new ToolStripButton();
            this.helpToolStripButton = new ToolStripButton();
            this.m_gbCommandLine = new GroupBox();
            this.m_lblCommandLineDescAlt = new Label();
            this.m_lblCommandLineDesc2 = new Label();
            this.m_lblCommandLineDesc1 = new Label();
            this.m_txtCommandLine = new TextBox();
            this.m_newToolStripButton = new ToolStripButton();
            this.m_openToolStripButton = new ToolStripButton();
            this.m_saveToolStripButton = new ToolStripButton();
            this.m_saveAsToolStripButton = new ToolStripButton();
            this.m_helpToolStripButton = new ToolStripButton();
            this.toolTip = new ToolTip(this.components);
            this.m_gbLogOutSettings = new GroupBox();
            this.m_ckbLogOutUsers = new CheckBox();
            this.backupConfigPanel = new Panel();
            this.m_lblWhatsThis = new Label();
            this.m_gbFileLocation.SuspendLayout();
            this.m_gbBackUpSettings.SuspendLayout();
            this.m_gbUserDetails.SuspendLayout();
            ((ISupportInitialize)(this.m_pbLogOutAccess)).BeginInit();
            ((ISupportInitialize)(this.m_pbZenvatoAccess)).BeginInit();
            ((ISupportInitialize)(this.m_pbBackupAccess)).BeginInit();
            this.menuStrip.SuspendLayout();
            this.m_toolStrip.SuspendLayout();
            this.m_gbCommandLine.SuspendLayout();
            this.m_gbLogOutSettings.SuspendLayout();
            this.backupConfigPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_gbFileLocation
            // 
            this.m_gbFileLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_gbFileLocation.Controls.Add(this.m_lblBackUpPath);
            this.m_gbFileLocation.Controls.Add(this.m_lblCompPath);
            this.m_gbFileLocation.Controls.Add(this.m_btnBrowseBackupStored);
            this.m_gbFileLocation.Controls.Add(this.m_btnBrowseCompanyDirectory);
            this.m_gbFileLocation.Controls.Add(this.m_txtBackupPath);
            this.m_gbFileLocation.Controls.Add(this.m_txtCompanyPath);
            this.m_gbFileLocation.Location = new Point(9, 8);
            this.m_gbFileLocation.Name = "m_gbFileLocation";
            this.m_gbFileLocation.Size = new Size(550, 77);
            this.m_gbFileLocation.TabIndex = 0;
            this.m_gbFileLocation.TabStop = false;
            this.m_gbFileLocation.Text = "File Locations";
            // 
            // m_lblBackUpPath
            // 
            this.m_lblBackUpPath.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblBackUpPath.Location = new Point(6, 48);
            this.m_lblBackUpPath.Name = "m_lblBackUpPath";
            this.m_lblBackUpPath.Size = new Size(126, 13);
            this.m_lblBackUpPath.TabIndex = 3;
            this.m_lblBackUpPath.Text = "Save backup to:";
            this.m_lblBackUpPath.TextAlign = ContentAlignment.TopRight;
            // 
            // m_lblCompPath
            // 
            this.m_lblCompPath.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCompPath.Location = new Point(6, 22);
            this.m_lblCompPath.Name = "m_lblCompPath";
            this.m_lblCompPath.Size = new Size(126, 13);
            this.m_lblCompPath.TabIndex = 0;
            this.m_lblCompPath.Text = "Company directory:";
            this.m_lblCompPath.TextAlign = ContentAlignment.TopRight;
            // 
            // m_btnBrowseBackupStored
            // 
            this.m_btnBrowseBackupStored.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_btnBrowseBackupStored.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_btnBrowseBackupStored.Location = new Point(467, 43);
            this.m_btnBrowseBackupStored.Name = "m_btnBrowseBackupStored";
            this.m_btnBrowseBackupStored.Size = new Size(75, 23);
            this.m_btnBrowseBackupStored.TabIndex = 5;
            this.m_btnBrowseBackupStored.Text = "Browse";
            this.m_btnBrowseBackupStored.UseVisualStyleBackColor = true;
            this.m_btnBrowseBackupStored.Click += new EventHandler(this.BrowseButtonHandler);
            // 
            // m_btnBrowseCompanyDirectory
            // 
            this.m_btnBrowseCompanyDirectory.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_btnBrowseCompanyDirectory.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_btnBrowseCompanyDirectory.Location = new Point(467, 17);
            this.m_btnBrowseCompanyDirectory.Name = "m_btnBrowseCompanyDirectory";
            this.m_btnBrowseCompanyDirectory.Size = new Size(75, 23);
            this.m_btnBrowseCompanyDirectory.TabIndex = 2;
            this.m_btnBrowseCompanyDirectory.Text = "Browse";
            this.m_btnBrowseCompanyDirectory.UseVisualStyleBackColor = true;
            this.m_btnBrowseCompanyDirectory.Click += new EventHandler(this.BrowseButtonHandler);
            // 
            // m_txtBackupPath
            // 
            this.m_txtBackupPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtBackupPath.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_txtBackupPath.Location = new Point(141, 45);
            this.m_txtBackupPath.Name = "m_txtBackupPath";
            this.m_txtBackupPath.ReadOnly = true;
            this.m_txtBackupPath.Size = new Size(318, 21);
            this.m_txtBackupPath.TabIndex = 4;
            this.m_txtBackupPath.TabStop = false;
            // 
            // m_txtCompanyPath
            // 
            this.m_txtCompanyPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtCompanyPath.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_txtCompanyPath.Location = new Point(141, 19);
            this.m_txtCompanyPath.Name = "m_txtCompanyPath";
            this.m_txtCompanyPath.ReadOnly = true;
            this.m_txtCompanyPath.Size = new Size(318, 21);
            this.m_txtCompanyPath.TabIndex = 1;
            this.m_txtCompanyPath.TabStop = false;
            // 
            // m_gbBackUpSettings
            // 
            this.m_gbBackUpSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_gbBackUpSettings.Controls.Add(this.m_rbStop);
            this.m_gbBackUpSettings.Controls.Add(this.m_rbOverwrite);
            this.m_gbBackUpSettings.Controls.Add(this.m_rbRename);
            this.m_gbBackUpSettings.Controls.Add(this.verticalSeparator);
            this.m_gbBackUpSettings.Controls.Add(this.label6);
            this.m_gbBackUpSettings.Controls.Add(this.label5);
            this.m_gbBackUpSettings.Controls.Add(this.m_ckbIncludeArchives);
            this.m_gbBackUpSettings.Controls.Add(this.m_ckbIncludeAttachments);
            this.m_gbBackUpSettings.Controls.Add(this.m_ckbIncludeCompanyName);
            this.m_gbBackUpSettings.Location = new Point(9, 225);
            this.m_gbBackUpSettings.Name = "m_gbBackUpSettings";
            this.m_gbBackUpSettings.Size = new Size(550, 114);
            this.m_gbBackUpSettings.TabIndex = 2;
            this.m_gbBackUpSettings.TabStop = false;
            this.m_gbBackUpSettings.Text = "Backup Settings";
            // 
            // m_rbStop
            // 
            this.m_rbStop.AutoSize = true;
            this.m_rbStop.Location = new Point(295, 82);
            this.m_rbStop.Name = "m_rbStop";
            this.m_rbStop.Size = new Size(144, 17);
            this.m_rbStop.TabIndex = 8;
            this.m_rbStop.Text = "Stop the backup process";
            this.m_rbStop.UseVisualStyleBackColor = true;
            // 
            // m_rbOverwrite
            // 
            this.m_rbOverwrite.AutoSize = true;
            this.m_rbOverwrite.Location = new Point(295, 60);
            this.m_rbOverwrite.Name = "m_rbOverwrite";
            this.m_rbOverwrite.Size = new Size(181, 17);
            this.m_rbOverwrite.TabIndex = 7;
            this.m_rbOverwrite.Text = "Overwrite the existing backup file";
            this.m_rbOverwrite.UseVisualStyleBackColor = true;
            // 
            // m_rbRename
            // 
            this.m_rbRename.AutoSize = true;
            this.m_rbRename.Checked = true;
            this.m_rbRename.Location = new Point(295, 38);
            this.m_rbRename.Name = "m_rbRename";
            this.m_rbRename.Size = new Size(207, 17);
            this.m_rbRename.TabIndex = 6;
            this.m_rbRename.TabStop = true;
            this.m_rbRename.Text = "Automatically create a new backup file";
            this.m_rbRename.UseVisualStyleBackColor = true;
            // 
            // verticalSeparator
            // 
            this.verticalSeparator.BackColor = Color.DarkGray;
            this.verticalSeparator.Location = new Point(265, 19);
            this.verticalSeparator.Name = "verticalSeparator";
            this.verticalSeparator.Size = new Size(1, 81);
            this.verticalSeparator.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(280, 19);
            this.label6.Margin = new Padding(3);
            this.label6.Name = "label6";
            this.label6.Size = new Size(152, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "If a backup file already exists:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(19, 19);
            this.label5.Margin = new Padding(3);
            this.label5.Name = "label5";
            this.label5.Size = new Size(104, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Include, if available:";
            // 
            // m_ckbIncludeArchives
            // 
            this.m_ckbIncludeArchives.AutoSize = true;
            this.m_ckbIncludeArchives.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_ckbIncludeArchives.Location = new Point(31, 60);
            this.m_ckbIncludeArchives.Name = "m_ckbIncludeArchives";
            this.m_ckbIncludeArchives.Size = new Size(121, 17);
            this.m_ckbIncludeArchives.TabIndex = 2;
            this.m_ckbIncludeArchives.Text = "Archived companies";
            this.m_ckbIncludeArchives.UseVisualStyleBackColor = true;
            // 
            // m_ckbIncludeAttachments
            // 
            this.m_ckbIncludeAttachments.AutoSize = true;
            this.m_ckbIncludeAttachments.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_ckbIncludeAttachments.Location = new Point(31, 82);
            this.m_ckbIncludeAttachments.Name = "m_ckbIncludeAttachments";
            this.m_ckbIncludeAttachments.Size = new Size(87, 17);
            this.m_ckbIncludeAttachments.TabIndex = 3;
            this.m_ckbIncludeAttachments.Text = "Attachments";
            this.m_ckbIncludeAttachments.UseVisualStyleBackColor = true;
            // 
            // m_ckbIncludeCompanyName
            // 
            this.m_ckbIncludeCompanyName.AutoSize = true;
            this.m_ckbIncludeCompanyName.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_ckbIncludeCompanyName.Location = new Point(31, 38);
            this.m_ckbIncludeCompanyName.Name = "m_ckbIncludeCompanyName";
            this.m_ckbIncludeCompanyName.Size = new Size(213, 17);
            this.m_ckbIncludeCompanyName.TabIndex = 1;
            this.m_ckbIncludeCompanyName.Text = "Company name in the backup file name";
            this.m_ckbIncludeCompanyName.UseVisualStyleBackColor = true;
            // 
            // m_gbUserDetails
            // 
            this.m_gbUserDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_gbUserDetails.Controls.Add(this.m_lblWhatSecurity);
            this.m_gbUserDetails.Controls.Add(this.m_pbLogOutAccess);
            this.m_gbUserDetails.Controls.Add(this.m_lblLogOutAccess);
            this.m_gbUserDetails.Controls.Add(this.m_pbZenvatoAccess);
            this.m_gbUserDetails.Controls.Add(this.m_pbBackupAccess);
            this.m_gbUserDetails.Controls.Add(this.m_lblVerifications);
            this.m_gbUserDetails.Controls.Add(this.m_lblBackupAccess);
            this.m_gbUserDetails.Controls.Add(this.m_lblZenvatoAccess);
            this.m_gbUserDetails.Controls.Add(this.m_btnVerifyUserDetails);
            this.m_gbUserDetails.Controls.Add(this.m_txtConfirmPassword);
            this.m_gbUserDetails.Controls.Add(this.m_txtPassword);
            this.m_gbUserDetails.Controls.Add(this.m_txtUserName);
            this.m_gbUserDetails.Controls.Add(this.lblConfirmPassword);
            this.m_gbUserDetails.Controls.Add(this.m_lblPassword);
            this.m_gbUserDetails.Controls.Add(this.m_lblUserName);
            this.m_gbUserDetails.Location = new Point(9, 91);
            this.m_gbUserDetails.Name = "m_gbUserDetails";
            this.m_gbUserDetails.Size = new Size(550, 128);
            this.m_gbUserDetails.TabIndex = 1;
            this.m_gbUserDetails.TabStop = false;
            this.m_gbUserDetails.Text = "User Details";
            // 
            // m_lblWhatSecurity
            // 
            this.m_lblWhatSecurity.AutoSize = true;
            this.m_lblWhatSecurity.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWhatSecurity.ForeColor = Color.Blue;
            this.m_lblWhatSecurity.Location = new Point(135, 101);
            this.m_lblWhatSecurity.Name = "m_lblWhatSecurity";
            this.m_lblWhatSecurity.Size = new Size(223, 13);
            this.m_lblWhatSecurity.TabIndex = 20;
            this.m_lblWhatSecurity.Text = "What security access is required for this user?";
            this.m_lblWhatSecurity.MouseLeave += new EventHandler(this.LinkLabelMouseLeaveHandler);
            this.m_lblWhatSecurity.Click += new EventHandler(this.WhatSecurity_LinkClicked);
            this.m_lblWhatSecurity.MouseEnter += new EventHandler(this.LinkLabelMouseEnterHandler);
            // 
            // m_pbLogOutAccess
            // 
            this.m_pbLogOutAccess.Image = global::ZenvatoBackup.Properties.Resources.checkmark;
            this.m_pbLogOutAccess.Location = new Point(377, 99);
            this.m_pbLogOutAccess.Margin = new Padding(0);
            this.m_pbLogOutAccess.Name = "m_pbLogOutAccess";
            this.m_pbLogOutAccess.Size = new Size(11, 17);
            this.m_pbLogOutAccess.TabIndex = 19;
            this.m_pbLogOutAccess.TabStop = false;
            this.m_pbLogOutAccess.Visible = false;
            // 
            // m_lblLogOutAccess
            // 
            this.m_lblLogOutAccess.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblLogOutAccess.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_lblLogOutAccess.Location = new Point(391, 101);
            this.m_lblLogOutAccess.Name = "m_lblLogOutAccess";
            this.m_lblLogOutAccess.Size = new Size(156, 13);
            this.m_lblLogOutAccess.TabIndex = 18;
            this.m_lblLogOutAccess.Text = "Valid access to log out users";
            this.m_lblLogOutAccess.Visible = false;
            // 
            // m_pbZenvatoAccess
            // 
            this.m_pbZenvatoAccess.Image = global::ZenvatoBackup.Properties.Resources.checkmark;
            this.m_pbZenvatoAccess.Location = new Point(377, 59);
            this.m_pbZenvatoAccess.Margin = new Padding(0);
            this.m_pbZenvatoAccess.Name = "m_pbZenvatoAccess";
            this.m_pbZenvatoAccess.Size = new Size(11, 17);
            this.m_pbZenvatoAccess.TabIndex = 17;
            this.m_pbZenvatoAccess.TabStop = false;
            this.m_pbZenvatoAccess.Visible = false;
            // 
            // m_pbBackupAccess
            // 
            this.m_pbBackupAccess.Image = global::ZenvatoBackup.Properties.Resources.checkmark;
            this.m_pbBackupAccess.Location = new Point(377, 79);
            this.m_pbBackupAccess.Margin = new Padding(0);
            this.m_pbBackupAccess.Name = "m_pbBackupAccess";
            this.m_pbBackupAccess.Size = new Size(11, 17);
            this.m_pbBackupAccess.TabIndex = 16;
            this.m_pbBackupAccess.TabStop = false;
            this.m_pbBackupAccess.Visible = false;
            // 
            // m_lblVerifications
            // 
            this.m_lblVerifications.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblVerifications.Location = new Point(376, 43);
            this.m_lblVerifications.Name = "m_lblVerifications";
            this.m_lblVerifications.Size = new Size(107, 13);
            this.m_lblVerifications.TabIndex = 7;
            this.m_lblVerifications.Text = "Verifications:";
            this.m_lblVerifications.Visible = false;
            // 
            // m_lblBackupAccess
            // 
            this.m_lblBackupAccess.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblBackupAccess.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_lblBackupAccess.Location = new Point(391, 81);
            this.m_lblBackupAccess.Name = "m_lblBackupAccess";
            this.m_lblBackupAccess.Size = new Size(132, 13);
            this.m_lblBackupAccess.TabIndex = 9;
            this.m_lblBackupAccess.Text = "Valid access to backup";
            this.m_lblBackupAccess.Visible = false;
            // 
            // m_lblZenvatoAccess
            // 
            this.m_lblZenvatoAccess.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblZenvatoAccess.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_lblZenvatoAccess.Location = new Point(391, 61);
            this.m_lblZenvatoAccess.Name = "m_lblZenvatoAccess";
            this.m_lblZenvatoAccess.Size = new Size(132, 13);
            this.m_lblZenvatoAccess.TabIndex = 8;
            this.m_lblZenvatoAccess.Text = "PT Access";
            this.m_lblZenvatoAccess.Visible = false;
            // 
            // m_btnVerifyUserDetails
            // 
            this.m_btnVerifyUserDetails.Enabled = false;
            this.m_btnVerifyUserDetails.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_btnVerifyUserDetails.Location = new Point(376, 15);
            this.m_btnVerifyUserDetails.Name = "m_btnVerifyUserDetails";
            this.m_btnVerifyUserDetails.Size = new Size(107, 23);
            this.m_btnVerifyUserDetails.TabIndex = 6;
            this.m_btnVerifyUserDetails.Text = "Verify User Details";
            this.m_btnVerifyUserDetails.UseVisualStyleBackColor = true;
            this.m_btnVerifyUserDetails.Click += new EventHandler(this.m_btnVerifyUserDetails_Click);
            // 
            // m_txtConfirmPassword
            // 
            this.m_txtConfirmPassword.Enabled = false;
            this.m_txtConfirmPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_txtConfirmPassword.Location = new Point(138, 69);
            this.m_txtConfirmPassword.MaxLength = 16;
            this.m_txtConfirmPassword.Name = "m_txtConfirmPassword";
            this.m_txtConfirmPassword.PasswordChar = '*';
            this.m_txtConfirmPassword.Size = new Size(223, 21);
            this.m_txtConfirmPassword.TabIndex = 5;
            this.m_txtConfirmPassword.TextChanged += new EventHandler(this.UserDetails_TextChanged);
            this.m_txtConfirmPassword.Enter += new EventHandler(this.UserDetails_Enter);
            // 
            // m_txtPassword
            // 
            this.m_txtPassword.Enabled = false;
            this.m_txtPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_txtPassword.Location = new Point(138, 43);
            this.m_txtPassword.MaxLength = 16;
            this.m_txtPassword.Name = "m_txtPassword";
            this.m_txtPassword.PasswordChar = '*';
            this.m_txtPassword.Size = new Size(223, 21);
            this.m_txtPassword.TabIndex = 3;
            this.m_txtPassword.TextChanged += new EventHandler(this.UserDetails_TextChanged);
            this.m_txtPassword.Enter += new EventHandler(this.UserDetails_Enter);
            // 
            // m_txtUserName
            // 
            this.m_txtUserName.Enabled = false;
            this.m_txtUserName.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_txtUserName.Location = new Point(138, 17);
            this.m_txtUserName.MaxLength = 16;
            this.m_txtUserName.Name = "m_txtUserName";
            this.m_txtUserName.Size = new Size(223, 21);
            this.m_txtUserName.TabIndex = 1;
            this.m_txtUserName.TextChanged += new EventHandler(this.UserDetails_TextChanged);
            this.m_txtUserName.Enter += new EventHandler(this.UserDetails_Enter);
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblConfirmPassword.Location = new Point(6, 72);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new Size(123, 13);
            this.lblConfirmPassword.TabIndex = 4;
            this.lblConfirmPassword.Text = "Confirm password:";
            this.lblConfirmPassword.TextAlign = ContentAlignment.TopRight;
            // 
            // m_lblPassword
            // 
            this.m_lblPassword.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblPassword.Location = new Point(6, 46);
            this.m_lblPassword.Name = "m_lblPassword";
            this.m_lblPassword.Size = new Size(123, 13);
            this.m_lblPassword.TabIndex = 2;
            this.m_lblPassword.Text = "Password:";
            this.m_lblPassword.TextAlign = ContentAlignment.TopRight;
            // 
            // m_lblUserName
            // 
            this.m_lblUserName.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblUserName.Location = new Point(6, 20);
            this.m_lblUserName.Name = "m_lblUserName";
            this.m_lblUserName.Size = new Size(123, 13);
            this.m_lblUserName.TabIndex = 0;
            this.m_lblUserName.Text = "Sage 50 user name:";
            this.m_lblUserName.TextAlign = ContentAlignment.TopRight;
            // 
            // m_fileDialog
            // 
            this.m_fileDialog.DefaultExt = "ptc";
            this.m_fileDialog.Filter = "Sage 50 backup configuration files (*.ptc)|*.ptc|All files (*.*)|*.*";
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.tasksToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(569, 24);
            this.menuStrip.TabIndex = 9;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.new_16;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new Size(124, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.open_16;
            this.openToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(124, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.save_16;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(124, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.save_as_16;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new Size(124, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new Size(121, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.close_16;
            this.exitToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(124, 22);
            this.exitToolStripMenuItem.Text = "&Close";
            this.exitToolStripMenuItem.Click += new EventHandler(this.m_closeToolStripButton_Click);
            // 
            // tasksToolStripMenuItem
            // 
            this.tasksToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.runBackupToolStripMenuItem,
            this.scheduleToolStripMenuItem,
            this.viewLogToolStripMenuItem});
            this.tasksToolStripMenuItem.Name = "tasksToolStripMenuItem";
            this.tasksToolStripMenuItem.Size = new Size(46, 20);
            this.tasksToolStripMenuItem.Text = "&Tasks";
            // 
            // runBackupToolStripMenuItem
            // 
            this.runBackupToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.backup_database_16;
            this.runBackupToolStripMenuItem.Name = "runBackupToolStripMenuItem";
            this.runBackupToolStripMenuItem.Size = new Size(141, 22);
            this.runBackupToolStripMenuItem.Text = "&Run Backup";
            this.runBackupToolStripMenuItem.Click += new EventHandler(this.m_btnRunBackupNow_Click);
            // 
            // scheduleToolStripMenuItem
            // 
            this.scheduleToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.PeachBackup;
            this.scheduleToolStripMenuItem.Name = "scheduleToolStripMenuItem";
            this.scheduleToolStripMenuItem.Size = new Size(141, 22);
            this.scheduleToolStripMenuItem.Text = "&Schedule";
            this.scheduleToolStripMenuItem.Click += new EventHandler(this.scheduleToolStripButton_Click);
            // 
            // viewLogToolStripMenuItem
            // 
            this.viewLogToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.ViewLog;
            this.viewLogToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
            this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            this.viewLogToolStripMenuItem.Size = new Size(141, 22);
            this.viewLogToolStripMenuItem.Text = "&View Log";
            this.viewLogToolStripMenuItem.Click += new EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.zenvatoHelpToolStripMenuItem,
            this.aboutZenvatoBackupToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // zenvatoHelpToolStripMenuItem
            // 
            this.zenvatoHelpToolStripMenuItem.Image = global::ZenvatoBackup.Properties.Resources.help_16;
            this.zenvatoHelpToolStripMenuItem.Name = "zenvatoHelpToolStripMenuItem";
            this.zenvatoHelpToolStripMenuItem.Size = new Size(254, 22);
            this.zenvatoHelpToolStripMenuItem.Text = "Sage 50 Help";
            this.zenvatoHelpToolStripMenuItem.Click += new EventHandler(this.helpToolStripButton_Click);
            // 
            // aboutZenvatoBackupToolStripMenuItem
            // 
            this.aboutZenvatoBackupToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.aboutZenvatoBackupToolStripMenuItem.Name = "aboutZenvatoBackupToolStripMenuItem";
            this.aboutZenvatoBackupToolStripMenuItem.Size = new Size(254, 22);
            this.aboutZenvatoBackupToolStripMenuItem.Text = "&About Sage 50 Automatic Backup";
            this.aboutZenvatoBackupToolStripMenuItem.Click += new EventHandler(this.aboutZenvatoBackupToolStripMenuItem_Click);
            // 
            // m_saveFileDialog
            // 
            this.m_saveFileDialog.DefaultExt = "ptc";
            this.m_saveFileDialog.Filter = "Sage 50 backup configuration files (*.ptc)|*.ptc|All files (*.*)|*.*";
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new ToolStripItem[] {
            this.closeToolStripButton,
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.saveAsToolStripButton,
            this.toolStripSeparator1,
            this.runBackupNowtoolStripButton,
            this.toolStripSeparator2,
            this.scheduleBackupToolsStripButton,
            this.toolStripSeparator3,
            this.viewLogtoolStripButton,
            this.helpToolStripButton});
            this.m_toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.m_toolStrip.Location = new Point(0, 24);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Size = new Size(569, 25);
            this.m_toolStrip.TabIndex = 13;
            this.m_toolStrip.TabStop = true;
            this.m_toolStrip.Text = "toolStrip";
            // 
            // closeToolStripButton
            // 
            this.closeToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.close_16;
            this.closeToolStripButton.ImageTransparentColor = Color.Magenta;
            this.closeToolStripButton.Name = "closeToolStripButton";
            this.closeToolStripButton.Size = new Size(53, 22);
            this.closeToolStripButton.Text = "Close";
            this.closeToolStripButton.ToolTipText = "Closes Sage 50 Automatic Backup.";
            this.closeToolStripButton.Click += new EventHandler(this.m_closeToolStripButton_Click);
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.new_16;
            this.newToolStripButton.ImageTransparentColor = Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new Size(48, 22);
            this.newToolStripButton.Text = "New";
            this.newToolStripButton.ToolTipText = "Clears window for a new backup settings file.";
            this.newToolStripButton.Click += new EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.open_16;
            this.openToolStripButton.ImageTransparentColor = Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new Size(53, 22);
            this.openToolStripButton.Text = "Open";
            this.openToolStripButton.ToolTipText = "Opens an existing backup settings file.";
            this.openToolStripButton.Click += new EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.save_16;
            this.saveToolStripButton.ImageTransparentColor = Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new Size(51, 22);
            this.saveToolStripButton.Text = "Save";
            this.saveToolStripButton.ToolTipText = "Saves this backup settings file.";
            this.saveToolStripButton.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripButton
            // 
            this.saveAsToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.save_as_16;
            this.saveAsToolStripButton.ImageTransparentColor = Color.Magenta;
            this.saveAsToolStripButton.Name = "saveAsToolStripButton";
            this.saveAsToolStripButton.Size = new Size(66, 22);
            this.saveAsToolStripButton.Text = "Save As";
            this.saveAsToolStripButton.ToolTipText = "Saves this backup settings file with a new file name.";
            this.saveAsToolStripButton.Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // runBackupNowtoolStripButton
            // 
            this.runBackupNowtoolStripButton.Image = global::ZenvatoBackup.Properties.Resources.backup_database_16;
            this.runBackupNowtoolStripButton.ImageTransparentColor = Color.Magenta;
            this.runBackupNowtoolStripButton.Name = "runBackupNowtoolStripButton";
            this.runBackupNowtoolStripButton.Size = new Size(83, 22);
            this.runBackupNowtoolStripButton.Text = "Run Backup";
            this.runBackupNowtoolStripButton.ToolTipText = "Creates a backup using this backup settings file.";
            this.runBackupNowtoolStripButton.Click += new EventHandler(this.m_btnRunBackupNow_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // scheduleBackupToolsStripButton
            // 
            this.scheduleBackupToolsStripButton.Image = global::ZenvatoBackup.Properties.Resources.PeachBackup;
            this.scheduleBackupToolsStripButton.ImageTransparentColor = Color.Magenta;
            this.scheduleBackupToolsStripButton.Name = "scheduleBackupToolsStripButton";
            this.scheduleBackupToolsStripButton.Size = new Size(70, 22);
            this.scheduleBackupToolsStripButton.Text = "Schedule";
            this.scheduleBackupToolsStripButton.ToolTipText = "Schedule this backup using Microsoft Task Scheduler.";
            this.scheduleBackupToolsStripButton.Click += new EventHandler(this.scheduleToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // viewLogtoolStripButton
            // 
            this.viewLogtoolStripButton.Image = global::ZenvatoBackup.Properties.Resources.ViewLog;
            this.viewLogtoolStripButton.ImageTransparentColor = Color.Magenta;
            this.viewLogtoolStripButton.Name = "viewLogtoolStripButton";
            this.viewLogtoolStripButton.Size = new Size(69, 22);
            this.viewLogtoolStripButton.Text = "View Log";
            this.viewLogtoolStripButton.ToolTipText = "Opens the backup log file for this backup settings file.";
            this.viewLogtoolStripButton.Click += new EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.helpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.help_16;
            this.helpToolStripButton.ImageTransparentColor = Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new Size(23, 22);
            this.helpToolStripButton.Click += new EventHandler(this.helpToolStripButton_Click);
            // 
            // m_gbCommandLine
            // 
            this.m_gbCommandLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_gbCommandLine.Controls.Add(this.m_lblCommandLineDescAlt);
            this.m_gbCommandLine.Controls.Add(this.m_lblCommandLineDesc2);
            this.m_gbCommandLine.Controls.Add(this.m_lblCommandLineDesc1);
            this.m_gbCommandLine.Controls.Add(this.m_txtCommandLine);
            this.m_gbCommandLine.Location = new Point(9, 396);
            this.m_gbCommandLine.Name = "m_gbCommandLine";
            this.m_gbCommandLine.Size = new Size(550, 114);
            this.m_gbCommandLine.TabIndex = 10;
            this.m_gbCommandLine.TabStop = false;
            this.m_gbCommandLine.Text = "Scheduler Options";
            // 
            // m_lblCommandLineDescAlt
            // 
            this.m_lblCommandLineDescAlt.AutoSize = true;
            this.m_lblCommandLineDescAlt.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCommandLineDescAlt.Location = new Point(16, 16);
            this.m_lblCommandLineDescAlt.Name = "m_lblCommandLineDescAlt";
            this.m_lblCommandLineDescAlt.Size = new Size(372, 13);
            this.m_lblCommandLineDescAlt.TabIndex = 8;
            this.m_lblCommandLineDescAlt.Text = "Scheduler options will appear when the backup settings file has been saved.";
            // 
            // m_lblCommandLineDesc2
            // 
            this.m_lblCommandLineDesc2.AutoSize = true;
            this.m_lblCommandLineDesc2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCommandLineDesc2.Location = new Point(16, 34);
            this.m_lblCommandLineDesc2.Name = "m_lblCommandLineDesc2";
            this.m_lblCommandLineDesc2.Size = new Size(431, 13);
            this.m_lblCommandLineDesc2.TabIndex = 7;
            this.m_lblCommandLineDesc2.Text = "To backup using another scheduler, copy and paste this command line in your scheduler:";
            this.m_lblCommandLineDesc2.Visible = false;
            // 
            // m_lblCommandLineDesc1
            // 
            this.m_lblCommandLineDesc1.AutoSize = true;
            this.m_lblCommandLineDesc1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCommandLineDesc1.Location = new Point(16, 16);
            this.m_lblCommandLineDesc1.Name = "m_lblCommandLineDesc1";
            this.m_lblCommandLineDesc1.Size = new Size(310, 13);
            this.m_lblCommandLineDesc1.TabIndex = 5;
            this.m_lblCommandLineDesc1.Text = "To use the Microsoft Task Scheduler, click the Schedule button.";
            this.m_lblCommandLineDesc1.Visible = false;
            // 
            // m_txtCommandLine
            // 
            this.m_txtCommandLine.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtCommandLine.BackColor = SystemColors.Control;
            this.m_txtCommandLine.Font = new Font("Lucida Console", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_txtCommandLine.ForeColor = SystemColors.WindowText;
            this.m_txtCommandLine.Location = new Point(19, 52);
            this.m_txtCommandLine.Multiline = true;
            this.m_txtCommandLine.Name = "m_txtCommandLine";
            this.m_txtCommandLine.ReadOnly = true;
            this.m_txtCommandLine.ScrollBars = ScrollBars.Vertical;
            this.m_txtCommandLine.Size = new Size(516, 53);
            this.m_txtCommandLine.TabIndex = 6;
            this.m_txtCommandLine.TabStop = false;
            this.m_txtCommandLine.Visible = false;
            this.m_txtCommandLine.TextChanged += new EventHandler(this.m_txtCommandLine_TextChanged);
            // 
            // m_newToolStripButton
            // 
            this.m_newToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.new_16;
            this.m_newToolStripButton.ImageTransparentColor = Color.Magenta;
            this.m_newToolStripButton.Name = "m_newToolStripButton";
            this.m_newToolStripButton.Size = new Size(48, 22);
            this.m_newToolStripButton.Text = "New";
            this.m_newToolStripButton.Click += new EventHandler(this.newToolStripMenuItem_Click);
            // 
            // m_openToolStripButton
            // 
            this.m_openToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.open_16;
            this.m_openToolStripButton.ImageTransparentColor = Color.Magenta;
            this.m_openToolStripButton.Name = "m_openToolStripButton";
            this.m_openToolStripButton.Size = new Size(53, 22);
            this.m_openToolStripButton.Text = "Open";
            this.m_openToolStripButton.Click += new EventHandler(this.openToolStripMenuItem_Click);
            // 
            // m_saveToolStripButton
            // 
            this.m_saveToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.save_16;
            this.m_saveToolStripButton.ImageTransparentColor = Color.Magenta;
            this.m_saveToolStripButton.Name = "m_saveToolStripButton";
            this.m_saveToolStripButton.Size = new Size(51, 22);
            this.m_saveToolStripButton.Text = "Save";
            this.m_saveToolStripButton.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // m_saveAsToolStripButton
            // 
            this.m_saveAsToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.save_as_16;
            this.m_saveAsToolStripButton.ImageTransparentColor = Color.Magenta;
            this.m_saveAsToolStripButton.Name = "m_saveAsToolStripButton";
            this.m_saveAsToolStripButton.Size = new Size(66, 22);
            this.m_saveAsToolStripButton.Text = "Save As";
            this.m_saveAsToolStripButton.Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // m_helpToolStripButton
            // 
            this.m_helpToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.m_helpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.m_helpToolStripButton.Image = global::ZenvatoBackup.Properties.Resources.help_16;
            this.m_helpToolStripButton.ImageTransparentColor = Color.Magenta;
            this.m_helpToolStripButton.Name = "m_helpToolStripButton";
            this.m_helpToolStripButton.Size = new Size(23, 22);
            this.m_helpToolStripButton.Text = "Help";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 200;
            this.toolTip.ReshowDelay = 100;
            // 
            // m_gbLogOutSettings
            // 
            this.m_gbLogOutSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_gbLogOutSettings.Controls.Add(this.m_lblWhatsThis);
            this.m_gbLogOutSettings.Controls.Add(this.m_ckbLogOutUsers);
            this.m_gbLogOutSettings.Location = new Point(9, 345);
            this.m_gbLogOutSettings.Name = "m_gbLogOutSettings";
            this.m_gbLogOutSettings.Size = new Size(550, 45);
            this.m_gbLogOutSettings.TabIndex = 11;
            this.m_gbLogOutSettings.TabStop = false;
            this.m_gbLogOutSettings.Text = "Log Out Settings";
            // 
            // m_ckbLogOutUsers
            // 
            this.m_ckbLogOutUsers.AutoSize = true;
            this.m_ckbLogOutUsers.Location = new Point(31, 19);
            this.m_ckbLogOutUsers.Name = "m_ckbLogOutUsers";
            this.m_ckbLogOutUsers.Size = new Size(202, 17);
            this.m_ckbLogOutUsers.TabIndex = 0;
            this.m_ckbLogOutUsers.Text = "Log out users prior to running backup";
            this.m_ckbLogOutUsers.UseVisualStyleBackColor = true;
            this.m_ckbLogOutUsers.CheckedChanged += new EventHandler(this.m_ckbLogOutUsers_CheckedChanged);
            // 
            // backupConfigPanel
            // 
            this.backupConfigPanel.Controls.Add(this.m_gbFileLocation);
            this.backupConfigPanel.Controls.Add(this.m_gbCommandLine);
            this.backupConfigPanel.Controls.Add(this.m_gbUserDetails);
            this.backupConfigPanel.Controls.Add(this.m_gbLogOutSettings);
            this.backupConfigPanel.Controls.Add(this.m_gbBackUpSettings);
            this.backupConfigPanel.Dock = DockStyle.Fill;
            this.backupConfigPanel.Location = new Point(0, 49);
            this.backupConfigPanel.Name = "backupConfigPanel";
            this.backupConfigPanel.Padding = new Padding(6, 5, 6, 5);
            this.backupConfigPanel.Size = new Size(569, 519);
            this.backupConfigPanel.TabIndex = 12;
            // 
            // m_lblWhatsThis
            // 
            this.m_lblWhatsThis.AutoSize = true;
            this.m_lblWhatsThis.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWhatsThis.ForeColor = Color.Blue;
            this.m_lblWhatsThis.Location = new Point(280, 20);
            this.m_lblWhatsThis.Name = "m_lblWhatsThis";
            this.m_lblWhatsThis.Size = new Size(69, 13);
            this.m_lblWhatsThis.TabIndex = 21;
            this.m_lblWhatsThis.Text = "What's This?";
            this.m_lblWhatsThis.MouseLeave += new EventHandler(this.LinkLabelMouseLeaveHandler);
            this.m_lblWhatsThis.Click += new EventHandler(this.WhatsThis_LinkClicked);
            this.m_lblWhatsThis.MouseEnter += new EventHandler(this.LinkLabelMouseEnterHandler);
            // 
            // AutomaticBackupConfigForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(569, 568);
            this.Controls.Add(this.backupConfigPanel);
            this.Controls.Add(this.m_toolStrip);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "AutomaticBackupConfigForm";
            this.Text = "Sage 50 Automatic Backup";
            this.Load += new EventHandler(this.AutomaticBackupConfigForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.AutomaticBackupConfig_FormClosing);
            this.HelpRequested += new HelpEventHandler(this.AutomaticBackupConfigForm_HelpRequested);
            this.m_gbFileLocation.ResumeLayout(false);
            this.m_gbFileLocation.PerformLayout();
            this.m_gbBackUpSettings.ResumeLayout(false);
            this.m_gbBackUpSettings.PerformLayout();
            this.m_gbUserDetails.ResumeLayout(false);
            this.m_gbUserDetails.PerformLayout();
            ((ISupportInitialize)(this.m_pbLogOutAccess)).EndInit();
            ((ISupportInitialize)(this.m_pbZenvatoAccess)).EndInit();
            ((ISupportInitialize)(this.m_pbBackupAccess)).EndInit();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            this.m_gbCommandLine.ResumeLayout(false);
            this.m_gbCommandLine.PerformLayout();
            this.m_gbLogOutSettings.ResumeLayout(false);
            this.m_gbLogOutSettings.PerformLayout();
            this.backupConfigPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
