/*
 * Lets the user sign in to a cloud account, then edit an automatic backup schedule (days, time,
 * logout option) and a list of notification email addresses, writing them into
 * CloudBackupStartInfo.Instance.ODConfig and saving through CloudBackupConfigController. OnLoad
 * subscribes to two static controller events and starts a BackgroundWorker that looks up the
 * signed-in account. The controller's callbacks come back through AuthenticationFinished and
 * SetUpDisplayAfterGetSignInAccount, which marshal to the UI thread and call UpdateDisplay to fill
 * the controls. The ChangeDetected flag is set by control change events and cleared after loading
 * or a successful save. FormClosing reads ChangeDetected and CurrentlySaving to decide whether to
 * prompt, save, refuse or close, and every close that goes ahead passes through FinishClose, which
 * detaches the controller events.
 */
using Sage.OverDrive.Engine;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;

namespace Sage.OverDrive.CloudBackup
{
    /// <summary>
    /// Dialog used to configure OverDrive automatic cloud backup preferences.
    /// </summary>
    public class CloudBackupConfig : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Main toolbar reference
        /// </summary>
        protected BaseZenvatoToolstrip m_toolBar;
        /// <summary>
        /// Toolstrip button to close the window
        /// </summary>
        private ToolStripButton m_buttonClose;
        /// <summary>
        /// Toolstrip button to save changes
        /// </summary>
        private ToolStripButton m_buttonSave;
        /// <summary>
        /// Toolstrip button to run a backup
        /// </summary>
        private ToolStripButton m_buttonRunBackup;
        /// <summary>
        /// Toolstrip button to view the log
        /// </summary>
        private ToolStripButton m_buttonViewLog;

        // Configuration Dialog group boxes
        /// <summary>
        /// Office 365 account info groupbox reference.
        /// </summary>
        private GroupBox groupBoxOfficd365AcctInfo;
        /// <summary>
        /// File locations groupbox reference.
        /// </summary>
        private GroupBox groupBoxFileLocations;
        /// <summary>
        /// Backup settings groupbox reference.
        /// </summary>
        private GroupBox groupBoxBackupSettings;

        // Labels
        /// <summary>
        /// First user visible label of the signin groupbox.
        /// </summary>
        private SageLabel sageLabelSignIn;
        /// <summary>
        /// Label of the backup destination.
        /// </summary>
        private SageLabel sageLabelSaveTo;
        /// <summary>
        /// Label of the company directory.
        /// </summary>
        private SageLabel sageLabelCompanyDirectory;

        /// <summary>
        /// InitializeComponent creates these controls and hooks the day check boxes, the time
        /// picker, the logout box and the auto-backup box to m_ChangeEvent, so any edit to them,
        /// including one made from code, marks the form as changed.
        /// </summary>
        private SageButton sageButtonSignIn;
        private DateTimePicker dateTimePickerBackupTime;
        private SageCheckBox sageCheckBoxSunday;
        private SageCheckBox sageCheckBoxSaturday;
        private SageCheckBox sageCheckBoxFriday;
        private SageCheckBox sageCheckBoxThursday;
        private SageCheckBox sageCheckBoxWednesday;
        private SageCheckBox sageCheckBoxTuesday;
        private SageCheckBox sageCheckBoxMonday;
        private SageCheckBox sageCheckBoxAutoBackup;
        private SageLabel sageLabelSchedule;
        private SageCheckBox sageCheckBoxLogout;
        private ToolStripButton m_buttonHelp;
        private PictureBox pictureBoxWindowsIcon;
        private SageLabel sageLabelUserAccount;
        private SageTextBox sageTextBoxSageBackupTo;
        private SageTextBox sageTextBoxCompanyDirectory;
        private Button m_buttonHiddenClose;
        private LinkLabel linkLabelSwitchAccount;
        private SageLabel sageLabelSignedInAs;
        private GroupBox groupBox1;
        private Label label1;
        /// <summary>
        /// Holds the notification addresses as plain strings; SaveChangesHelper casts every item
        /// back to String when copying them into the configuration.
        /// </summary>
        private ListBox m_EmailNotificationListBox;
        private Button m_AddButton;
        private Button m_RemoveButton;
        private TextBox m_EmailNotificationTextBox;

        /// <summary>
        /// Backup progress label
        /// </summary>
        private Label LoadingProgressBarLabel;
        /// <summary>
        /// Loading progress icon
        /// </summary>
        private PictureBox ProgressSpinner;

        /// <summary>
        /// Sets whether the backup should run before or after options are set in dialog
        /// </summary>
        public bool RunBackup { get; set; }

        /// <summary>
        /// Detects whether or not there were changes to the dialog
        /// </summary>
        private bool ChangeDetected { get; set; }

        /// <summary>
        /// Indicator as to whether a save is currently in progress.
        /// </summary>
        private bool CurrentlySaving { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public CloudBackupConfig()
        {
            // Only builds the controls and wires their handlers; all runtime setup waits for
            // OnLoad.
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the window and starts retrieving the signed in account.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // In the designer the controller and resource singletons are not touched; base.OnLoad
            // is inside the same check, so it is also skipped there.
            if (!this.DesignMode)
            {
                base.OnLoad(e);

                // Set up window
                this.Icon = ResourceManager.Instance.GetIcon("PEACH.ICO");

                // The picker shows only a time, with a spin control instead of a drop-down
                // calendar.
                dateTimePickerBackupTime.Format = DateTimePickerFormat.Time;
                dateTimePickerBackupTime.ShowUpDown = true;
                // The date part is set to January 1 of the current year until UpdateDisplay loads
                // the stored time; SaveChangesHelper reads only TimeOfDay, so the date never
                // reaches the configuration.
                dateTimePickerBackupTime.Value = new DateTime(DateTime.Today.Year, 1, 1);

                // The company directory box is read-only, so this path is for display only.
                sageTextBoxCompanyDirectory.Text = CloudBackupStartInfo.Instance.CompanyPath;

                // Mirrors the hidden button's coordinates to negative values, which moves it off
                // the visible client area; it stays the form's CancelButton, so Escape still
                // closes the dialog.
                m_buttonHiddenClose.Location = new Point(-m_buttonHiddenClose.Location.X, -m_buttonHiddenClose.Location.Y);

                // These static event subscriptions are removed only in FinishClose; until then the
                // controller holds a reference to this form.
                CloudBackupConfigController.AuthenticationFinished += AuthenticationFinished;
                CloudBackupConfigController.GetSignInAccountFinished += SetUpDisplayAfterGetSignInAccount;

                // Starts false on each load, and nothing else in this form changes it.
                this.RunBackup = false;

                LoadImages();

                // Retrieve the signed in account
                this.UpdateDisplayInBackground();

                // Assigning the picker value above raises ValueChanged, which sets the flag
                // through m_ChangeEvent, so it is cleared here so that opening the dialog alone
                // does not trigger the save prompt.
                this.ChangeDetected = false;
                // FormClosing reads this to refuse a close while a save with unsaved changes is
                // running.
                CurrentlySaving = false;
            }
        }

        /// <summary>
        /// Virtual so a derived form can supply its own images.
        /// </summary>
        protected virtual void LoadImages()
        {
            // load toolbar images
            pictureBoxWindowsIcon.Image = SystemIcons.WinLogo.ToBitmap();
            m_buttonClose.Image = ResourceManager.Instance.GetImage("Toolbar.CloseButton");
            m_buttonSave.Image = ResourceManager.Instance.GetImage("Toolbar.SaveButton");
            m_buttonHelp.Image = ResourceManager.Instance.GetImage("Toolbar.HelpButton");
            m_buttonRunBackup.Image = ResourceManager.Instance.GetImage("Toolbar.Backup");
            m_buttonViewLog.Image = ResourceManager.Instance.GetImage("Toolbar.ViewLog");
            // This second assignment replaces the SystemIcons logo set at the start of the method,
            // so the resource image is the one shown.
            pictureBoxWindowsIcon.Image = ResourceManager.Instance.GetImage("Logo-MS-WhiteBG");
        }

        /// <summary>
        /// Clear the options of all configurations
        /// </summary>
        private void ClearConfigurations()
        {
            // Runs only when no account is signed in; the time picker and the two path boxes are
            // left as they are.
            m_EmailNotificationListBox.Items.Clear();
            sageCheckBoxSunday.Checked = false;
            sageCheckBoxMonday.Checked = false;
            sageCheckBoxTuesday.Checked = false;
            sageCheckBoxWednesday.Checked = false;
            sageCheckBoxThursday.Checked = false;
            sageCheckBoxFriday.Checked = false;
            sageCheckBoxSaturday.Checked = false;
            sageCheckBoxLogout.Checked = false;
            sageCheckBoxAutoBackup.Checked = false;
            // Unchecking the boxes above raises CheckedChanged and CheckStateChanged, which mark
            // the form changed, so the flag has to be cleared last.
            this.ChangeDetected = false;
        }

        /// <summary>
        /// Update display characteristics after signing in or getting signed in account
        /// </summary>
        private void UpdateDisplay()
        {
            // Stop waiting
            this.ProgressHelper(false);

            // Update displayed account
            sageLabelUserAccount.Text = CloudBackupConfigController.SignedInAccount;
            // Hides the spinner and its label; account controls are not restored by this call but
            // by UpdateControlStates just below.
            this.ShowLoadingProgressSpinner(false);
            this.sageTextBoxSageBackupTo.Text = CloudBackupConfigController.BackupLocation;

            // Both must hold: a true controller flag with a null or empty account name still shows
            // the signed-out layout.
            bool signedIn = CloudBackupConfigController.SignedIn
                            && !string.IsNullOrEmpty(sageLabelUserAccount.Text);

            // Sets the visibility of the sign-in and account controls and enables or disables
            // every editable setting in one place.
            this.UpdateControlStates(signedIn);

            if (signedIn)
            {
                // Initialize options
                sageCheckBoxAutoBackup.Checked = CloudBackupStartInfo.Instance.ODConfig.BackupEnabled;

                List<string> backupScheduleDays = CloudBackupStartInfo.Instance.ODConfig.BackupScheduleDays;
                // An empty stored list leaves the day boxes as they were instead of unchecking
                // them.
                if (backupScheduleDays.Count > 0)
                {
                    // Day names are matched with DayOfWeek.ToString and a case-sensitive Contains;
                    // e.g. a stored list ["Monday", "Friday"] checks exactly those two boxes and
                    // unchecks the other five.
                    sageCheckBoxSunday.Checked = backupScheduleDays.Contains(DayOfWeek.Sunday.ToString());
                    sageCheckBoxMonday.Checked = backupScheduleDays.Contains(DayOfWeek.Monday.ToString());
                    sageCheckBoxTuesday.Checked = backupScheduleDays.Contains(DayOfWeek.Tuesday.ToString());
                    sageCheckBoxWednesday.Checked = backupScheduleDays.Contains(DayOfWeek.Wednesday.ToString());
                    sageCheckBoxThursday.Checked = backupScheduleDays.Contains(DayOfWeek.Thursday.ToString());
                    sageCheckBoxFriday.Checked = backupScheduleDays.Contains(DayOfWeek.Friday.ToString());
                    sageCheckBoxSaturday.Checked = backupScheduleDays.Contains(DayOfWeek.Saturday.ToString());
                }

                sageCheckBoxLogout.Checked = CloudBackupStartInfo.Instance.ODConfig.LogoutUsersOnBackup;
                // This assignment raises ValueChanged too, which is why the flag is reset at the
                // end of this branch.
                dateTimePickerBackupTime.Value = CloudBackupStartInfo.Instance.ODConfig.BackupScheduledTime;

                // Cleared first so that repeated lookups do not append the same addresses twice.
                m_EmailNotificationListBox.Items.Clear();
                m_EmailNotificationListBox.Items.AddRange(CloudBackupStartInfo.Instance.ODConfig.ToEmailNotificationParticipants.ToArray());
                // Loading stored values fires the change handlers, so the flag is reset only after
                // every control is filled.
                this.ChangeDetected = false;
            }
            else
            {
                // Signed out: the options are reset so values from a previous account are not left
                // on screen.
                this.ClearConfigurations();
            }
        }

        /// <summary>
        /// Update the states of dialog controls based on the state of logging in.
        /// </summary>
        /// <param name="signedInToCloudBackup">The state of logging in to cloud backup.</param>
        private void UpdateControlStates(bool signedInToCloudBackup)
        {
            // The sign-in button and prompt show only when signed out; the account name, switch
            // link and "Signed in as" label show only when signed in.
            sageButtonSignIn.Visible = !signedInToCloudBackup;
            sageLabelSignIn.Visible = !signedInToCloudBackup;
            sageLabelUserAccount.Visible = signedInToCloudBackup;
            linkLabelSwitchAccount.Visible = signedInToCloudBackup;
            sageLabelSignedInAs.Visible = signedInToCloudBackup;

            // Run, log and save need an account and are disabled when signed out; Close and Help
            // are never disabled here.
            m_buttonRunBackup.Enabled = signedInToCloudBackup;
            m_buttonViewLog.Enabled = signedInToCloudBackup;
            m_buttonSave.Enabled = signedInToCloudBackup;

            // The path boxes are ReadOnly in the designer, so enabling them changes only their
            // appearance.
            sageLabelCompanyDirectory.Enabled = signedInToCloudBackup;
            sageLabelSaveTo.Enabled = signedInToCloudBackup;
            sageTextBoxCompanyDirectory.Enabled = signedInToCloudBackup;
            sageTextBoxSageBackupTo.Enabled = signedInToCloudBackup;

            sageLabelSchedule.Enabled = signedInToCloudBackup;
            sageCheckBoxAutoBackup.Enabled = signedInToCloudBackup;
            sageCheckBoxMonday.Enabled = signedInToCloudBackup;
            sageCheckBoxTuesday.Enabled = signedInToCloudBackup;
            sageCheckBoxWednesday.Enabled = signedInToCloudBackup;
            sageCheckBoxThursday.Enabled = signedInToCloudBackup;
            sageCheckBoxFriday.Enabled = signedInToCloudBackup;
            sageCheckBoxSaturday.Enabled = signedInToCloudBackup;
            sageCheckBoxSunday.Enabled = signedInToCloudBackup;
            dateTimePickerBackupTime.Enabled = signedInToCloudBackup;
            sageCheckBoxLogout.Enabled = signedInToCloudBackup;

            // The email controls are locked too, so the notification list cannot change while
            // signed out.
            m_AddButton.Enabled = signedInToCloudBackup;
            m_RemoveButton.Enabled = signedInToCloudBackup;
            m_EmailNotificationTextBox.Enabled = signedInToCloudBackup;
            m_EmailNotificationListBox.Enabled = signedInToCloudBackup;
        }

        /// <summary>
        /// Helper function to sign in.
        /// </summary>
        private void SignIn()
        {
            // Runs on the worker thread through bw_DoSignInWork.
            Application.DoEvents();
            // Blocks the worker thread, not the UI, until the controller's sign-in task completes;
            // the form's display is refreshed from the AuthenticationFinished handler.
            CloudBackupConfigController.SignIn().Wait();
        }

        /// <summary>
        /// Helper function to enable the wait cursor and disable controls.
        /// </summary>
        /// <param name="enableWaitCursor">True to enable the wait cursor and disable controls, false otherwise.</param>
        private void ProgressHelper(bool enableWaitCursor)
        {
            // Call on main thread if necessary
            if (this.InvokeRequired)
            {
                // Re-enters itself on the UI thread, because controller callbacks can reach it
                // from other threads; Invoke waits until the call has finished.
                this.Invoke(new Action(() => { this.ProgressHelper(enableWaitCursor); }));
                return;
            }

            if (enableWaitCursor)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }
            // DisableAllButProgressBar takes the Enabled value to set, so the argument is
            // inverted: waiting (true) disables the controls and finishing (false) enables them
            // again.
            this.DisableAllButProgressBar(!enableWaitCursor);
            // Forces an immediate repaint so the cursor and the disabled state show before the
            // blocking work starts.
            this.Refresh();
        }

        /// <summary>
        /// Helper function to show or hide the loading progress spinner and associated controls. When showing the spinner hides user account and user dialogs.
        /// </summary>
        /// <param name="showProgress">True to show the indicator, false otherwise.</param>
        private void ShowLoadingProgressSpinner(bool showProgress)
        {
            // The spinner and its label sit at the same place in the account group box as the
            // sign-in and account controls, so one set must be hidden when the other shows.
            this.ProgressSpinner.Visible = showProgress;
            this.LoadingProgressBarLabel.Visible = showProgress;
            // The text is set even when hiding, so the next time the label shows without
            // ShowSavingProgressSpinner it reads "Signing in...".
            this.LoadingProgressBarLabel.Text = "Signing in...";

            // Only the show case hides the account controls; when progress ends, callers go
            // through UpdateDisplay or UpdateControlStates to show the right set.
            if (showProgress)
            {
                // Hide user information controls while progress is shown
                this.sageLabelSignIn.Visible = !showProgress;
                this.sageButtonSignIn.Visible = !showProgress;
                this.linkLabelSwitchAccount.Visible = !showProgress;
                this.sageLabelUserAccount.Visible = !showProgress;
                this.sageLabelSignedInAs.Visible = !showProgress;
            }
        }

        /// <summary>
        /// Helper function to disable controls and show the spinner when saving
        /// </summary>
        private void ShowSavingProgressSpinner(bool showProgress)
        {
            // The wait cursor and the disabling of other controls come from ProgressHelper; the
            // spinner's group box stays enabled because DisableAllButProgressBar skips it.
            this.ProgressHelper(showProgress);

            this.ProgressSpinner.Visible = showProgress;
            this.LoadingProgressBarLabel.Visible = showProgress;
            this.LoadingProgressBarLabel.Text = "Saving...";

            // Always hide user account information on saving as user cannot sign out while window is open
            this.linkLabelSwitchAccount.Visible = !showProgress;
            // When saving ends, these account controls are made visible again without checking the
            // sign-in state.
            this.sageLabelUserAccount.Visible = !showProgress;
            this.sageLabelSignedInAs.Visible = !showProgress;
        }

        /// <summary>
        /// Helper function to sign in on the background thread and display the wait spinner.
        /// </summary>
        private void SignInInBackground()
        {
            // Drops TopMost so another window, such as a sign-in prompt, is not held beneath this
            // one; AuthenticationFinished restores it.
            this.WindowTopMostHelper(false);
            this.ShowLoadingProgressSpinner(true);
            this.ProgressHelper(true);

            // A new worker is created for each call and no completion handler is attached, so the
            // UI learns of the result only through the controller events.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(this.bw_DoSignInWork);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Helper function to update the display on the background thread and diplay the wait spinner.
        /// </summary>
        private void UpdateDisplayInBackground()
        {
            // Enable waiting display
            this.ProgressHelper(true);

            // Display progress indicator to user
            this.ShowLoadingProgressSpinner(true);

            // The worker only starts the account lookup; the result comes back through
            // GetSignInAccountFinished, and SetUpDisplayAfterGetSignInAccount ends the wait state.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(this.bw_DoUpdateDisplayWork);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Disable all controls except for the progress icon and associated data
        /// </summary>
        private void DisableAllButProgressBar(bool disable)
        {
            // Walks only the form's direct children (toolbar, group boxes, hidden button); a
            // disabled group box also disables every control inside it.
            foreach (Control c in this.Controls)
            {
                // The account group box is matched by Name and left untouched, so its spinner and
                // label stay enabled.
                if (!c.Name.Equals(this.groupBoxOfficd365AcctInfo.Name))
                {
                    c.Enabled = disable;
                }
            }
        }

        /// <summary>
        /// Work function to sign into CloudBackup on a background thread.
        /// </summary>
        private void bw_DoSignInWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so the blocking SignIn call does not freeze the
            // window.
            this.SignIn();
        }

        /// <summary>
        /// Work function to update the configuration dialog with the signed in user
        /// </summary>
        private async void bw_DoUpdateDisplayWork(object sender, DoWorkEventArgs e)
        {
            // The handler returns to the worker at this first await, so DoWork ends before the
            // lookup completes; ConfigureAwait(false) keeps the continuation off any captured
            // context.
            await CloudBackupConfigController.GetSignInAccount().ConfigureAwait(false);
        }

        /// <summary>
        /// Sign in and retrieve the account name when pressing the SignIn button (button only shows if user isn't already signed in)
        /// </summary>
        private void sageButtonSignIn_Click(object sender, EventArgs e)
        {
            // The button is visible only while signed out (see UpdateControlStates).
            this.SignInInBackground();
        }

        /// <summary>
        /// Close function called for CloudBackup.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_buttonClose_Click(object sender, EventArgs e)
        {
            // Close passes through CloudBackupConfig_FormClosing, which may prompt to save, start
            // a save, or cancel the close.
            this.Close();
        }

        /// <summary>
        /// Link to log out of current account and select another account
        /// </summary>
        private async void linkLabelSwitchAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Spinner and wait state come first, so the window is locked while the user answers
            // the prompt.
            this.ShowLoadingProgressSpinner(true);
            this.ProgressHelper(true);

            // Task.FromResult wraps a value that is already computed, so
            // PromptAndRemoveScheduledTasks runs synchronously on the UI thread and the await
            // completes at once.
            bool promptSucceeded = await Task.FromResult<bool>(CloudBackupConfigController.PromptAndRemoveScheduledTasks(this));
            if (promptSucceeded)
            {
                // On success a new sign-in starts in the background, and its
                // AuthenticationFinished callback rebuilds the display.
                this.SignInInBackground();
            }
            else
            {
                // Declined or failed: the spinner is hidden and the display rebuilt for the
                // current account, which also ends the wait state.
                this.ShowLoadingProgressSpinner(false);
                this.UpdateDisplay();
            }
        }

        /// <summary>
        /// Closes the window when the hidden cancel button is used.
        /// </summary>
        private void m_buttonHiddenClose_Click(object sender, EventArgs e)
        {
            // The form's CancelButton, so Escape triggers this handler as well.
            this.Close();
        }

        /// <summary>
        /// Used for setting top most and bring to front (to force the window back when we lose focus after authentication dialog)
        /// </summary>
        /// <param name="setTopMost">Whether we should bring the window to front and set topmost or not</param>
        private void WindowTopMostHelper(bool setTopMost)
        {
            // Raising sets TopMost, brings the window forward and focuses it; lowering only clears
            // TopMost and does not move the window.
            if (setTopMost)
            {
                this.TopMost = true;
                this.BringToFront();
                this.Focus();
            }
            else
            {
                this.TopMost = false;
            }
        }

        /// <summary>
        /// Called when any sign on process finishes, regardless of its outcome
        /// </summary>
        public void AuthenticationFinished(object sender, EventArgs e)
        {
            // Public handler that the controller may raise from a worker thread; it re-invokes
            // itself on the UI thread with the same sender and arguments.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object, EventArgs>(this.AuthenticationFinished),
                    new object[] { sender, e });
                return;
            }

            // Brings the dialog back above other windows once sign-in has ended.
            this.WindowTopMostHelper(true);

            // Clear the stored configuration and refresh the display for the signed in account
            CloudBackupStartInfo.Instance.ODConfig.ClearConfiguration();
            // The stored configuration was cleared just before, so a fresh account lookup fills
            // the controls; this runs after every sign-in attempt, whether it succeeded or not.
            this.UpdateDisplayInBackground();
        }

        /// <summary>
        /// Called when the get signed in account finishes its current task.
        /// The only way to get this task is in the background, so we must always call for this BW and invoke main thread.
        /// </summary>
        private void SetUpDisplayAfterGetSignInAccount(object sender, EventArgs e)
        {
            // The account lookup always finishes off the UI thread, so the handler marshals itself
            // back before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object, EventArgs>(this.SetUpDisplayAfterGetSignInAccount),
                    new object[] { sender, e });
                return;
            }

            // Stop waiting
            this.ProgressHelper(false);

            // Raises the window again, then fills the controls; UpdateDisplay also calls
            // ProgressHelper(false) itself.
            WindowTopMostHelper(true);
            this.UpdateDisplay();
        }

        /// <summary>
        /// Calls the help for the CloudBackup.
        /// </summary>
        private void m_toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            OverDriveHelperMethods.ShowHelp(this, Sage.Zenvato.Common.MessageHelp.HelpID.CloudBackup_ManageCloudBackupsFileMenu);
        }

        /// <summary>
        /// Runs a manual CloudBackup to the current location
        /// </summary>
        private void m_buttonRunBackup_Click(object sender, EventArgs e)
        {
            // Passes this form to the controller; the button is enabled only while signed in.
            CloudBackupConfigController.RunOnDemandBackup(this);
        }

        /// <summary>
        /// Gets a list of strings for all items selected in the backup view controls
        /// </summary>
        /// <returns></returns>
        private List<string> GetListOfDaysSelected()
        {
            // Builds the day names with DayOfWeek.ToString in Sunday-to-Saturday order, the same
            // strings UpdateDisplay looks for; e.g. Monday and Friday checked gives ["Monday",
            // "Friday"], and no box checked gives an empty list.
            List<string> daysSelected = new List<string>();
            if ( sageCheckBoxSunday.Checked )
            {
                daysSelected.Add(DayOfWeek.Sunday.ToString());
            }
            if (sageCheckBoxMonday.Checked)
            {
                daysSelected.Add(DayOfWeek.Monday.ToString());
            }
            if (sageCheckBoxTuesday.Checked)
            {
                daysSelected.Add(DayOfWeek.Tuesday.ToString());
            }
            if (sageCheckBoxWednesday.Checked)
            {
                daysSelected.Add(DayOfWeek.Wednesday.ToString());
            }
            if (sageCheckBoxThursday.Checked)
            {
                daysSelected.Add(DayOfWeek.Thursday.ToString());
            }
            if (sageCheckBoxFriday.Checked)
            {
                daysSelected.Add(DayOfWeek.Friday.ToString());
            }
            if (sageCheckBoxSaturday.Checked)
            {
                daysSelected.Add(DayOfWeek.Saturday.ToString());
            }

            return daysSelected;
        }

        /// <summary>
        /// Validates days are set properly when backup is enabled
        /// </summary>
        /// <returns></returns>
        private bool ValidateOptions()
        {
            // Passes when auto backup is off or when at least one day is checked; it fails only
            // for auto backup on with zero days. E.g. auto backup checked and all seven day boxes
            // clear leads to the message box and false.
            if (sageCheckBoxAutoBackup.Checked == false
                || sageCheckBoxSunday.Checked == true
                || sageCheckBoxMonday.Checked == true
                || sageCheckBoxTuesday.Checked == true
                || sageCheckBoxWednesday.Checked == true
                || sageCheckBoxThursday.Checked == true
                || sageCheckBoxFriday.Checked == true
                || sageCheckBoxSaturday.Checked == true)
            {
                return true;
            }

            // No days selected but schedule is set. Prompt the user and mark them as hand to ensure no actions are done.
            ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("CloudBackup.UserSelection.NoDaysSelected"), 
                ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            // The message is already shown when false is returned, so callers only stop.
            // SaveChanges checks before SaveChangesHelper, which checks again; with the same
            // control values both give the same result.
            return false;
        }

        /// <summary>
        /// Manages backup changes
        /// </summary>
        private void SaveChangesHelper()
        {
            // Need to set first as its used in the save OverDrive call
            CloudBackupConfig configInstance = this;
            // Written before validation and the credential prompt, so this value reaches the
            // shared configuration even when the save stops early.
            CloudBackupStartInfo.Instance.ODConfig.LogoutUsersOnBackup = configInstance.sageCheckBoxLogout.Checked;

            if (!this.ValidateOptions())
            {
                return;
            }

            // If the credential prompt returns false the method stops with ChangeDetected still
            // set, so a later close prompts again.
            if (!CloudBackupConfigController.PromptAndSetCredentials())
            {
                return;
            }

            // Save to instance
            CloudBackupStartInfo.Instance.ODConfig.BackupEnabled = sageCheckBoxAutoBackup.Checked;

            // Save scheduled days for auto backup
            List<string> scheduleDays = this.GetListOfDaysSelected();
            // Only the time of day from the picker is passed along with the day names.
            CloudBackupStartInfo.Instance.ODConfig.SetBackupSchedule(this.dateTimePickerBackupTime.Value.TimeOfDay, scheduleDays);

            // Copies the list box items into a new list, casting each item to String.
            List<string> toEmailNotificationParticipants = new List<string>();
            foreach (String email in m_EmailNotificationListBox.Items)
            {
                toEmailNotificationParticipants.Add(email);
            }

            CloudBackupStartInfo.Instance.ODConfig.ToEmailNotificationParticipants = toEmailNotificationParticipants;

            // SageDriveCompanyHasO365Enabled is set only when IsSageDriveInUse and at least one
            // day is scheduled; with zero days the flag keeps its current value here.
            if ((CloudBackupStartInfo.Instance.IsSageDriveInUse) && (scheduleDays.Count > 0))
            {
                OverDriveConfiguration.SageDriveCompanyHasO365Enabled = true;
            }

            // On failure the method returns after the message, leaving ChangeDetected true and
            // skipping the flag check below.
            if (!CloudBackupConfigController.SaveOverdriveConfiguration(this))
            {
                // Let people know the save didn't happen and ask them to try again later.
                ZenvatoMessageBox.Show(this, 0,
                    ResourceManager.Instance.GetString("CloudBackup.FailureRetry"),
                    ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Check to see if to turn off o365 backup on the currect sage drive folder, if the backup or dataSync schedule backups are empty
            if (!OverDriveConfiguration.ScheduledBackupsOrDataSyncExist)
            {
                // Runs only after a successful save, so the flag set above can be cleared again in
                // the same call when ScheduledBackupsOrDataSyncExist is false.
                OverDriveConfiguration.SageDriveCompanyHasO365Enabled = false;
            }

            // Reached only when every step succeeded; each early return above leaves the form
            // marked as changed.
            this.ChangeDetected = false;
        }

        /// <summary>
        /// Save changes of the configuration dialog
        /// </summary>
        private async Task SaveChanges(bool closeAfterSave = false)
        {
            // Set before anything else so FormClosing refuses to close while this save is running.
            this.CurrentlySaving = true;

            this.Focus();
            // Disables the form and shows "Saving..." until FinishSaveChanges hides them.
            this.ShowSavingProgressSpinner(true);

            // When validation fails the message has already been shown and the form stays open.
            if (ValidateOptions())
            {
                // The helper runs on the UI thread after yielding, so its message boxes and
                // control reads stay on the thread that owns this form.
                bool saveCompleted = false;
                try
                {
                    // Yielding lets the message loop repaint the saving state before the blocking
                    // save work runs.
                    await Task.Yield();
                    this.SaveChangesHelper();
                    // Set whenever SaveChangesHelper returns without throwing, including when it
                    // returned early.
                    saveCompleted = true;
                }
                catch (Exception)
                {
                    // Any exception gets the same retry message that a failed save shows, and the
                    // form stays open.
                    ZenvatoMessageBox.Show(this, 0,
                        ResourceManager.Instance.GetString("CloudBackup.FailureRetry"),
                        ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
                }
                // Closes only when the helper finished and the caller asked to close.
                this.FinishSaveChanges(saveCompleted && closeAfterSave);
            }
            else
            {
                this.FinishSaveChanges(false);
            }
        }

        /// <summary>
        /// Helper function to finish a save on the main thread
        /// </summary>
        private void FinishSaveChanges(bool closeAfterSave)
        {
            // Marshals to the UI thread, since this can run after an await.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { this.FinishSaveChanges(closeAfterSave); }));
                return;
            }

            this.ShowSavingProgressSpinner(false);
            this.CurrentlySaving = false;

            // Close goes through FormClosing again; with CurrentlySaving already false, it closes
            // without a prompt when the helper cleared ChangeDetected, and asks the user again
            // otherwise.
            if (closeAfterSave)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Toolstrip save button for window
        /// </summary>
        private async void m_buttonSave_Click(object sender, EventArgs e)
        {
            // Saves without closing the form.
            await SaveChanges();
        }

        /// <summary>
        /// Prompts the user on whether to save changes or not
        /// </summary>
        private DialogResult PromptUserForSave()
        {
            // Yes/No/Cancel prompt; FormClosing treats Yes as save-then-close, No as discard and
            // close, and Cancel as stay open.
            return ZenvatoMessageBox.Show(this, 29999, MessageBoxIcon.Question, MessageBoxExButtons.YesNoCancel);
        }
        
        /// <summary>
        /// e.Cancel is set before any await, because WinForms reads the cancel decision as soon as
        /// this handler first returns.
        /// </summary>
        private async void CloudBackupConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Focus();

            // Cancel close if already saving and detecting changes
            if (this.CurrentlySaving && this.ChangeDetected)
            {
                // Keeps the form open while a save with unsaved changes is still running.
                e.Cancel = true;
                return;
            }

            // Nothing to save: detach the events and let the close go ahead.
            if (this.ChangeDetected == false)
            {
                FinishClose();
                return;
            }

            DialogResult dialogResult = this.PromptUserForSave();
            switch (dialogResult)
            {
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;

                // Yes however doesn't have a known callback so we must handle execution in our dialog outselves
                case DialogResult.Yes:
                    // This close is cancelled first; SaveChanges(true) then closes the form itself
                    // if the save completes.
                    e.Cancel = true;
                    await this.SaveChanges(true);
                    break;

                case DialogResult.No:
                    // Edits are discarded and the close goes ahead.
                    FinishClose();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Close the window and clean up events
        /// </summary>
        private void FinishClose()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { this.FinishClose(); }));
            }

            // Detaches the static controller events attached in OnLoad.
            CloudBackupConfigController.AuthenticationFinished -= AuthenticationFinished;
            CloudBackupConfigController.GetSignInAccountFinished -= SetUpDisplayAfterGetSignInAccount;

            // Every close that is not cancelled passes through here, so a ShowDialog caller always
            // gets Cancel back.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Displays the log window
        /// </summary>
        private void m_buttonViewLog_Click(object sender, EventArgs e)
        {
            // Opens the log modally for the current company's GUID and path; the using block
            // disposes it once it closes.
            using (CloudBackupLog log = new CloudBackupLog(CloudBackupStartInfo.Instance.CompanyGuid, CloudBackupStartInfo.Instance.CompanyPath))
            {
                log.ShowDialog();
            }
        }

        /// <summary>
        /// Marks the form as changed when an option changes.
        /// </summary>
        private void m_ChangeEvent(object sender, EventArgs e)
        {
            // Shared handler for the day and auto-backup boxes, the logout box and the time
            // picker; it also fires on changes made from code, which is why the loaders reset
            // ChangeDetected afterwards.
            this.SetChangeDetected();
        }

        /// <summary>
        /// Code to denote a change to the form has been detected
        /// </summary>
        private void SetChangeDetected()
        {
            this.ChangeDetected = true;
        }

        /// <summary>
        /// Removes an email address from the list box
        /// </summary>
        private void m_RemoveButton_Click(object sender, EventArgs e)
        {
            // Dont remove items if the list box index is -1 (no selection)
            if (this.m_EmailNotificationListBox.SelectedIndex >= 0)
            {
                // Removes only the selected item, and marks the form changed only when something
                // was actually removed.
                this.m_EmailNotificationListBox.Items.RemoveAt(this.m_EmailNotificationListBox.SelectedIndex);
                this.SetChangeDetected();
            }
        }

        /// <summary>
        /// Checks if the email already exists in the list box. Does a case insensitive string comparison.
        /// </summary>
        /// <returns>Whether comparison was found or not</returns>
        private bool CheckListBoxForDuplicate(string emailAddress)
        {
            foreach (Object email in this.m_EmailNotificationListBox.Items)
            {
                if (String.Compare((String)email, emailAddress, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles adding an email to the list box
        /// </summary>
        private void AddButtonClickHelper()
        {
            // The text is taken exactly as typed, without trimming.
            string emailAddress = this.m_EmailNotificationTextBox.Text;

            // Validate the email address format
            if (!new EmailAddressAttribute().IsValid(emailAddress))
            {
                // The format check uses DataAnnotations' EmailAddressAttribute; on failure the
                // text box keeps its content so it can be corrected.
                ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("CloudBackup.EmailNotifications.EmailNotValid"),
                    ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Duplicates are rejected case-insensitively through CheckListBoxForDuplicate.
            if (this.CheckListBoxForDuplicate(emailAddress))
            {
                ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("CloudBackup.EmailNotifications.Duplicate"),
                    ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Adds the typed text, then clears the box for the next entry.
            this.m_EmailNotificationListBox.Items.Add(this.m_EmailNotificationTextBox.Text);
            this.m_EmailNotificationTextBox.Text = string.Empty;

            // Only a successful add marks the form changed.
            this.SetChangeDetected();
        }

        /// <summary>
        /// Adds an email to the list box
        /// </summary>
        private void m_AddButton_Click(object sender, EventArgs e)
        {
            AddButtonClickHelper();
        }

        /// <summary>
        /// Ability to add email address by hitting ENTER on email text box.
        /// </summary>
        private void m_EmailNotificationTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Return in the text box follows the same path as the Add button.
            if (e.KeyCode == Keys.Return)
            {
                AddButtonClickHelper();
            }
        }
        #region Windows Designed code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudBackupConfig));
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo10 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo11 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo12 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo13 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo14 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo15 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.groupBoxOfficd365AcctInfo = new System.Windows.Forms.GroupBox();
            this.ProgressSpinner = new System.Windows.Forms.PictureBox();
            this.LoadingProgressBarLabel = new System.Windows.Forms.Label();
            this.sageLabelSignedInAs = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.linkLabelSwitchAccount = new System.Windows.Forms.LinkLabel();
            this.sageLabelUserAccount = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.pictureBoxWindowsIcon = new System.Windows.Forms.PictureBox();
            this.sageLabelSignIn = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.sageButtonSignIn = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.groupBoxFileLocations = new System.Windows.Forms.GroupBox();
            this.sageTextBoxSageBackupTo = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBox();
            this.sageTextBoxCompanyDirectory = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBox();
            this.sageLabelSaveTo = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.sageLabelCompanyDirectory = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.groupBoxBackupSettings = new System.Windows.Forms.GroupBox();
            this.sageCheckBoxLogout = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.dateTimePickerBackupTime = new System.Windows.Forms.DateTimePicker();
            this.sageCheckBoxSunday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageCheckBoxSaturday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageCheckBoxFriday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageCheckBoxThursday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageCheckBoxWednesday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageCheckBoxTuesday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageCheckBoxMonday = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageCheckBoxAutoBackup = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageCheckBox();
            this.sageLabelSchedule = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_buttonHiddenClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_RemoveButton = new System.Windows.Forms.Button();
            this.m_EmailNotificationTextBox = new System.Windows.Forms.TextBox();
            this.m_EmailNotificationListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_toolBar = new Sage.Zenvato.UI.Controls.BaseZenvatoToolstrip();
            this.m_buttonClose = new System.Windows.Forms.ToolStripButton();
            this.m_buttonSave = new System.Windows.Forms.ToolStripButton();
            this.m_buttonRunBackup = new System.Windows.Forms.ToolStripButton();
            this.m_buttonViewLog = new System.Windows.Forms.ToolStripButton();
            this.m_buttonHelp = new System.Windows.Forms.ToolStripButton();
            this.groupBoxOfficd365AcctInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWindowsIcon)).BeginInit();
            this.groupBoxFileLocations.SuspendLayout();
            this.groupBoxBackupSettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.m_toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxOfficd365AcctInfo
            // 
            this.groupBoxOfficd365AcctInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.ProgressSpinner);
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.LoadingProgressBarLabel);
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.sageLabelSignedInAs);
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.linkLabelSwitchAccount);
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.sageLabelUserAccount);
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.pictureBoxWindowsIcon);
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.sageLabelSignIn);
            this.groupBoxOfficd365AcctInfo.Controls.Add(this.sageButtonSignIn);
            this.groupBoxOfficd365AcctInfo.Location = new System.Drawing.Point(12, 35);
            this.groupBoxOfficd365AcctInfo.Name = "groupBoxOfficd365AcctInfo";
            this.groupBoxOfficd365AcctInfo.Size = new System.Drawing.Size(602, 153);
            this.groupBoxOfficd365AcctInfo.TabIndex = 5;
            this.groupBoxOfficd365AcctInfo.TabStop = false;
            this.groupBoxOfficd365AcctInfo.Tag = "";
            this.groupBoxOfficd365AcctInfo.Text = "Office 365 Account Info";
            // 
            // ProgressSpinner
            // 
            this.ProgressSpinner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ProgressSpinner.Image = ((System.Drawing.Image)(resources.GetObject("ProgressSpinner.Image")));
            this.ProgressSpinner.Location = new System.Drawing.Point(121, 39);
            this.ProgressSpinner.Name = "ProgressSpinner";
            this.ProgressSpinner.Size = new System.Drawing.Size(24, 24);
            this.ProgressSpinner.TabIndex = 16;
            this.ProgressSpinner.TabStop = false;
            // 
            // LoadingProgressBarLabel
            // 
            this.LoadingProgressBarLabel.AutoSize = true;
            this.LoadingProgressBarLabel.Location = new System.Drawing.Point(119, 20);
            this.LoadingProgressBarLabel.Name = "LoadingProgressBarLabel";
            this.LoadingProgressBarLabel.Size = new System.Drawing.Size(64, 13);
            this.LoadingProgressBarLabel.TabIndex = 15;
            this.LoadingProgressBarLabel.Text = "Signing in...";
            this.LoadingProgressBarLabel.Visible = false;
            // 
            // sageLabelSignedInAs
            // 
            this.sageLabelSignedInAs.AutoSize = true;
            this.sageLabelSignedInAs.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo1.Value = "Signed in as:";
            this.sageLabelSignedInAs.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.sageLabelSignedInAs.Location = new System.Drawing.Point(121, 23);
            this.sageLabelSignedInAs.Name = "sageLabelSignedInAs";
            this.sageLabelSignedInAs.Size = new System.Drawing.Size(68, 13);
            this.sageLabelSignedInAs.StatusString = null;
            this.sageLabelSignedInAs.TabIndex = 13;
            // 
            // linkLabelSwitchAccount
            // 
            this.linkLabelSwitchAccount.AutoSize = true;
            this.linkLabelSwitchAccount.Location = new System.Drawing.Point(120, 81);
            this.linkLabelSwitchAccount.Name = "linkLabelSwitchAccount";
            this.linkLabelSwitchAccount.Size = new System.Drawing.Size(80, 13);
            this.linkLabelSwitchAccount.TabIndex = 14;
            this.linkLabelSwitchAccount.TabStop = true;
            this.linkLabelSwitchAccount.Text = "Switch Account";
            this.linkLabelSwitchAccount.Visible = false;
            this.linkLabelSwitchAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSwitchAccount_LinkClicked);
            // 
            // sageLabelUserAccount
            // 
            this.sageLabelUserAccount.AutoSize = true;
            this.sageLabelUserAccount.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo2.Value = "Account:";
            this.sageLabelUserAccount.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.sageLabelUserAccount.Location = new System.Drawing.Point(121, 52);
            this.sageLabelUserAccount.Name = "sageLabelUserAccount";
            this.sageLabelUserAccount.Size = new System.Drawing.Size(50, 13);
            this.sageLabelUserAccount.StatusString = null;
            this.sageLabelUserAccount.TabIndex = 8;
            this.sageLabelUserAccount.Visible = false;
            // 
            // pictureBoxWindowsIcon
            // 
            this.pictureBoxWindowsIcon.Image = global::Sage.OverDrive.CloudBackup.Properties.Resources.check_mark;
            this.pictureBoxWindowsIcon.Location = new System.Drawing.Point(14, 23);
            this.pictureBoxWindowsIcon.Name = "pictureBoxWindowsIcon";
            this.pictureBoxWindowsIcon.Size = new System.Drawing.Size(85, 32);
            this.pictureBoxWindowsIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWindowsIcon.TabIndex = 7;
            this.pictureBoxWindowsIcon.TabStop = false;
            // 
            // sageLabelSignIn
            // 
            this.sageLabelSignIn.AutoSize = true;
            this.sageLabelSignIn.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo3.Value = "Sign in to your Office 365 account to create a cloud backup.";
            this.sageLabelSignIn.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.sageLabelSignIn.Location = new System.Drawing.Point(121, 23);
            this.sageLabelSignIn.Name = "sageLabelSignIn";
            this.sageLabelSignIn.Size = new System.Drawing.Size(295, 13);
            this.sageLabelSignIn.StatusString = null;
            this.sageLabelSignIn.TabIndex = 1;
            this.sageLabelSignIn.Visible = false;
            // 
            // sageButtonSignIn
            // 
            this.sageButtonSignIn.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sageButtonSignIn.Location = new System.Drawing.Point(119, 52);
            this.sageButtonSignIn.Name = "sageButtonSignIn";
            this.sageButtonSignIn.OverridesAutomationID = null;
            this.sageButtonSignIn.OverridesAutomationName = null;
            this.sageButtonSignIn.Size = new System.Drawing.Size(118, 30);
            this.sageButtonSignIn.TabIndex = 0;
            this.sageButtonSignIn.Text = "Sign In";
            this.sageButtonSignIn.UseVisualStyleBackColor = true;
            this.sageButtonSignIn.Visible = false;
            this.sageButtonSignIn.Click += new System.EventHandler(this.sageButtonSignIn_Click);
            // 
            // groupBoxFileLocations
            // 
            this.groupBoxFileLocations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFileLocations.Controls.Add(this.sageTextBoxSageBackupTo);
            this.groupBoxFileLocations.Controls.Add(this.sageTextBoxCompanyDirectory);
            this.groupBoxFileLocations.Controls.Add(this.sageLabelSaveTo);
            this.groupBoxFileLocations.Controls.Add(this.sageLabelCompanyDirectory);
            this.groupBoxFileLocations.Location = new System.Drawing.Point(12, 194);
            this.groupBoxFileLocations.Name = "groupBoxFileLocations";
            this.groupBoxFileLocations.Size = new System.Drawing.Size(602, 86);
            this.groupBoxFileLocations.TabIndex = 6;
            this.groupBoxFileLocations.TabStop = false;
            this.groupBoxFileLocations.Tag = "";
            this.groupBoxFileLocations.Text = "File Locations";
            // 
            // sageTextBoxSageBackupTo
            // 
            this.sageTextBoxSageBackupTo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.sageTextBoxSageBackupTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sageTextBoxSageBackupTo.Enabled = false;
            this.sageTextBoxSageBackupTo.IsHostModal = false;
            this.sageTextBoxSageBackupTo.Location = new System.Drawing.Point(141, 58);
            this.sageTextBoxSageBackupTo.Name = "sageTextBoxSageBackupTo";
            this.sageTextBoxSageBackupTo.OverridesAutomationID = "sageTextBox1";
            this.sageTextBoxSageBackupTo.OverridesAutomationName = null;
            this.sageTextBoxSageBackupTo.PromptColor = System.Drawing.SystemColors.GrayText;
            this.sageTextBoxSageBackupTo.ReadOnly = true;
            this.sageTextBoxSageBackupTo.Size = new System.Drawing.Size(455, 14);
            this.sageTextBoxSageBackupTo.TabIndex = 11;
            this.sageTextBoxSageBackupTo.TabStop = false;
            this.sageTextBoxSageBackupTo.Text = "Painting Services Business OneDrive> Group xxxx";
            // 
            // sageTextBoxCompanyDirectory
            // 
            this.sageTextBoxCompanyDirectory.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.sageTextBoxCompanyDirectory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sageTextBoxCompanyDirectory.Enabled = false;
            this.sageTextBoxCompanyDirectory.IsHostModal = false;
            this.sageTextBoxCompanyDirectory.Location = new System.Drawing.Point(141, 27);
            this.sageTextBoxCompanyDirectory.Name = "sageTextBoxCompanyDirectory";
            this.sageTextBoxCompanyDirectory.OverridesAutomationID = "sageTextBox1";
            this.sageTextBoxCompanyDirectory.OverridesAutomationName = null;
            this.sageTextBoxCompanyDirectory.PromptColor = System.Drawing.SystemColors.GrayText;
            this.sageTextBoxCompanyDirectory.ReadOnly = true;
            this.sageTextBoxCompanyDirectory.Size = new System.Drawing.Size(455, 14);
            this.sageTextBoxCompanyDirectory.TabIndex = 10;
            this.sageTextBoxCompanyDirectory.TabStop = false;
            this.sageTextBoxCompanyDirectory.Text = "c:\\sage\\zenvato\\company\\belweather";
            // 
            // sageLabelSaveTo
            // 
            this.sageLabelSaveTo.AutoSize = true;
            this.sageLabelSaveTo.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo4.Value = "Save backup to:";
            this.sageLabelSaveTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
            this.sageLabelSaveTo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sageLabelSaveTo.Location = new System.Drawing.Point(42, 56);
            this.sageLabelSaveTo.Name = "sageLabelSaveTo";
            this.sageLabelSaveTo.Size = new System.Drawing.Size(85, 13);
            this.sageLabelSaveTo.StatusString = null;
            this.sageLabelSaveTo.TabIndex = 4;
            this.sageLabelSaveTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sageLabelCompanyDirectory
            // 
            this.sageLabelCompanyDirectory.AutoSize = true;
            this.sageLabelCompanyDirectory.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo5.Value = "Company directory:";
            this.sageLabelCompanyDirectory.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.sageLabelCompanyDirectory.Location = new System.Drawing.Point(25, 26);
            this.sageLabelCompanyDirectory.Name = "sageLabelCompanyDirectory";
            this.sageLabelCompanyDirectory.Size = new System.Drawing.Size(102, 13);
            this.sageLabelCompanyDirectory.StatusString = null;
            this.sageLabelCompanyDirectory.TabIndex = 3;
            this.sageLabelCompanyDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxBackupSettings
            // 
            this.groupBoxBackupSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxLogout);
            this.groupBoxBackupSettings.Controls.Add(this.dateTimePickerBackupTime);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxSunday);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxSaturday);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxFriday);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxThursday);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxWednesday);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxTuesday);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxMonday);
            this.groupBoxBackupSettings.Controls.Add(this.sageCheckBoxAutoBackup);
            this.groupBoxBackupSettings.Controls.Add(this.sageLabelSchedule);
            this.groupBoxBackupSettings.Location = new System.Drawing.Point(12, 286);
            this.groupBoxBackupSettings.Name = "groupBoxBackupSettings";
            this.groupBoxBackupSettings.Size = new System.Drawing.Size(602, 174);
            this.groupBoxBackupSettings.TabIndex = 7;
            this.groupBoxBackupSettings.TabStop = false;
            this.groupBoxBackupSettings.Tag = "";
            this.groupBoxBackupSettings.Text = "Cloud Backup Settings";
            // 
            // sageCheckBoxLogout
            // 
            this.sageCheckBoxLogout.AutoSize = true;
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo6.Value = "Log out users prior to running backup";
            this.sageCheckBoxLogout.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.sageCheckBoxLogout.Location = new System.Drawing.Point(22, 143);
            this.sageCheckBoxLogout.Name = "sageCheckBoxLogout";
            this.sageCheckBoxLogout.Size = new System.Drawing.Size(205, 17);
            this.sageCheckBoxLogout.StatusString = null;
            this.sageCheckBoxLogout.TabIndex = 10;
            this.sageCheckBoxLogout.UseVisualStyleBackColor = true;
            this.sageCheckBoxLogout.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // dateTimePickerBackupTime
            // 
            this.dateTimePickerBackupTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerBackupTime.Location = new System.Drawing.Point(163, 50);
            this.dateTimePickerBackupTime.Name = "dateTimePickerBackupTime";
            this.dateTimePickerBackupTime.Size = new System.Drawing.Size(115, 21);
            this.dateTimePickerBackupTime.TabIndex = 2;
            this.dateTimePickerBackupTime.ValueChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxSunday
            // 
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo7.Value = "Sunday";
            this.sageCheckBoxSunday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.sageCheckBoxSunday.Location = new System.Drawing.Point(201, 109);
            this.sageCheckBoxSunday.Name = "sageCheckBoxSunday";
            this.sageCheckBoxSunday.Size = new System.Drawing.Size(74, 17);
            this.sageCheckBoxSunday.StatusString = null;
            this.sageCheckBoxSunday.TabIndex = 9;
            this.sageCheckBoxSunday.UseVisualStyleBackColor = true;
            this.sageCheckBoxSunday.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxSaturday
            // 
            hotSpotInfo8.Color = null;
            hotSpotInfo8.HelpId = null;
            hotSpotInfo8.HoverColor = null;
            hotSpotInfo8.ID = null;
            hotSpotInfo8.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo8.Value = "Saturday";
            this.sageCheckBoxSaturday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8};
            this.sageCheckBoxSaturday.Location = new System.Drawing.Point(115, 109);
            this.sageCheckBoxSaturday.Name = "sageCheckBoxSaturday";
            this.sageCheckBoxSaturday.Size = new System.Drawing.Size(80, 17);
            this.sageCheckBoxSaturday.StatusString = null;
            this.sageCheckBoxSaturday.TabIndex = 8;
            this.sageCheckBoxSaturday.UseVisualStyleBackColor = true;
            this.sageCheckBoxSaturday.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxFriday
            // 
            hotSpotInfo9.Color = null;
            hotSpotInfo9.HelpId = null;
            hotSpotInfo9.HoverColor = null;
            hotSpotInfo9.ID = null;
            hotSpotInfo9.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo9.Value = "Friday";
            this.sageCheckBoxFriday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo9};
            this.sageCheckBoxFriday.Location = new System.Drawing.Point(488, 86);
            this.sageCheckBoxFriday.Name = "sageCheckBoxFriday";
            this.sageCheckBoxFriday.Size = new System.Drawing.Size(62, 17);
            this.sageCheckBoxFriday.StatusString = null;
            this.sageCheckBoxFriday.TabIndex = 7;
            this.sageCheckBoxFriday.UseVisualStyleBackColor = true;
            this.sageCheckBoxFriday.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxThursday
            // 
            hotSpotInfo10.Color = null;
            hotSpotInfo10.HelpId = null;
            hotSpotInfo10.HoverColor = null;
            hotSpotInfo10.ID = null;
            hotSpotInfo10.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo10.Value = "Thursday";
            this.sageCheckBoxThursday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo10};
            this.sageCheckBoxThursday.Location = new System.Drawing.Point(395, 86);
            this.sageCheckBoxThursday.Name = "sageCheckBoxThursday";
            this.sageCheckBoxThursday.Size = new System.Drawing.Size(78, 17);
            this.sageCheckBoxThursday.StatusString = null;
            this.sageCheckBoxThursday.TabIndex = 6;
            this.sageCheckBoxThursday.UseVisualStyleBackColor = true;
            this.sageCheckBoxThursday.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxWednesday
            // 
            hotSpotInfo11.Color = null;
            hotSpotInfo11.HelpId = null;
            hotSpotInfo11.HoverColor = null;
            hotSpotInfo11.ID = null;
            hotSpotInfo11.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo11.Value = "Wednesday";
            this.sageCheckBoxWednesday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo11};
            this.sageCheckBoxWednesday.Location = new System.Drawing.Point(290, 86);
            this.sageCheckBoxWednesday.Name = "sageCheckBoxWednesday";
            this.sageCheckBoxWednesday.Size = new System.Drawing.Size(88, 17);
            this.sageCheckBoxWednesday.StatusString = null;
            this.sageCheckBoxWednesday.TabIndex = 5;
            this.sageCheckBoxWednesday.UseVisualStyleBackColor = true;
            this.sageCheckBoxWednesday.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxTuesday
            // 
            hotSpotInfo12.Color = null;
            hotSpotInfo12.HelpId = null;
            hotSpotInfo12.HoverColor = null;
            hotSpotInfo12.ID = null;
            hotSpotInfo12.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo12.Value = "Tuesday";
            this.sageCheckBoxTuesday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo12};
            this.sageCheckBoxTuesday.Location = new System.Drawing.Point(201, 86);
            this.sageCheckBoxTuesday.Name = "sageCheckBoxTuesday";
            this.sageCheckBoxTuesday.Size = new System.Drawing.Size(74, 17);
            this.sageCheckBoxTuesday.StatusString = null;
            this.sageCheckBoxTuesday.TabIndex = 4;
            this.sageCheckBoxTuesday.UseVisualStyleBackColor = true;
            this.sageCheckBoxTuesday.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxMonday
            // 
            hotSpotInfo13.Color = null;
            hotSpotInfo13.HelpId = null;
            hotSpotInfo13.HoverColor = null;
            hotSpotInfo13.ID = null;
            hotSpotInfo13.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo13.Value = "Monday";
            this.sageCheckBoxMonday.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo13};
            this.sageCheckBoxMonday.Location = new System.Drawing.Point(115, 86);
            this.sageCheckBoxMonday.Name = "sageCheckBoxMonday";
            this.sageCheckBoxMonday.Size = new System.Drawing.Size(80, 17);
            this.sageCheckBoxMonday.StatusString = null;
            this.sageCheckBoxMonday.TabIndex = 3;
            this.sageCheckBoxMonday.UseVisualStyleBackColor = true;
            this.sageCheckBoxMonday.CheckedChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageCheckBoxAutoBackup
            // 
            this.sageCheckBoxAutoBackup.AutoSize = true;
            hotSpotInfo14.Color = null;
            hotSpotInfo14.HelpId = null;
            hotSpotInfo14.HoverColor = null;
            hotSpotInfo14.ID = null;
            hotSpotInfo14.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo14.Value = "Create a cloud backup:";
            this.sageCheckBoxAutoBackup.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo14};
            this.sageCheckBoxAutoBackup.Location = new System.Drawing.Point(22, 52);
            this.sageCheckBoxAutoBackup.Name = "sageCheckBoxAutoBackup";
            this.sageCheckBoxAutoBackup.Size = new System.Drawing.Size(137, 17);
            this.sageCheckBoxAutoBackup.StatusString = null;
            this.sageCheckBoxAutoBackup.TabIndex = 1;
            this.sageCheckBoxAutoBackup.UseVisualStyleBackColor = true;
            this.sageCheckBoxAutoBackup.CheckStateChanged += new System.EventHandler(this.m_ChangeEvent);
            // 
            // sageLabelSchedule
            // 
            this.sageLabelSchedule.AutoSize = true;
            this.sageLabelSchedule.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo15.Color = null;
            hotSpotInfo15.HelpId = null;
            hotSpotInfo15.HoverColor = null;
            hotSpotInfo15.ID = null;
            hotSpotInfo15.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
            hotSpotInfo15.Value = "Set up a schedule for auto cloud backup.  Auto cloud backup will create a new back" +
                "up on the selected day and time.";
            this.sageLabelSchedule.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo15};
            this.sageLabelSchedule.Location = new System.Drawing.Point(22, 25);
            this.sageLabelSchedule.Name = "sageLabelSchedule";
            this.sageLabelSchedule.Size = new System.Drawing.Size(563, 13);
            this.sageLabelSchedule.StatusString = null;
            this.sageLabelSchedule.TabIndex = 0;
            // 
            // m_buttonHiddenClose
            // 
            this.m_buttonHiddenClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHiddenClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonHiddenClose.Location = new System.Drawing.Point(543, 625);
            this.m_buttonHiddenClose.Name = "m_buttonHiddenClose";
            this.m_buttonHiddenClose.Size = new System.Drawing.Size(75, 23);
            this.m_buttonHiddenClose.TabIndex = 9;
            this.m_buttonHiddenClose.TabStop = false;
            this.m_buttonHiddenClose.Text = "Close";
            this.m_buttonHiddenClose.UseVisualStyleBackColor = true;
            this.m_buttonHiddenClose.Click += new System.EventHandler(this.m_buttonHiddenClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_AddButton);
            this.groupBox1.Controls.Add(this.m_RemoveButton);
            this.groupBox1.Controls.Add(this.m_EmailNotificationTextBox);
            this.groupBox1.Controls.Add(this.m_EmailNotificationListBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 466);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(602, 183);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "";
            this.groupBox1.Text = "Email Notifications";
            // 
            // m_AddButton
            // 
            this.m_AddButton.Location = new System.Drawing.Point(395, 64);
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.Size = new System.Drawing.Size(103, 23);
            this.m_AddButton.TabIndex = 12;
            this.m_AddButton.Text = "Add Email";
            this.m_AddButton.UseVisualStyleBackColor = true;
            this.m_AddButton.Click += new System.EventHandler(this.m_AddButton_Click);
            // 
            // m_RemoveButton
            // 
            this.m_RemoveButton.Location = new System.Drawing.Point(395, 93);
            this.m_RemoveButton.Name = "m_RemoveButton";
            this.m_RemoveButton.Size = new System.Drawing.Size(103, 23);
            this.m_RemoveButton.TabIndex = 14;
            this.m_RemoveButton.Text = "Remove Email";
            this.m_RemoveButton.UseVisualStyleBackColor = true;
            this.m_RemoveButton.Click += new System.EventHandler(this.m_RemoveButton_Click);
            // 
            // m_EmailNotificationTextBox
            // 
            this.m_EmailNotificationTextBox.Location = new System.Drawing.Point(25, 64);
            this.m_EmailNotificationTextBox.MaxLength = 200;
            this.m_EmailNotificationTextBox.Name = "m_EmailNotificationTextBox";
            this.m_EmailNotificationTextBox.Size = new System.Drawing.Size(333, 21);
            this.m_EmailNotificationTextBox.TabIndex = 11;
            this.m_EmailNotificationTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_EmailNotificationTextBox_KeyUp);
            // 
            // m_EmailNotificationListBox
            // 
            this.m_EmailNotificationListBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_EmailNotificationListBox.FormattingEnabled = true;
            this.m_EmailNotificationListBox.Location = new System.Drawing.Point(25, 91);
            this.m_EmailNotificationListBox.Name = "m_EmailNotificationListBox";
            this.m_EmailNotificationListBox.Size = new System.Drawing.Size(333, 69);
            this.m_EmailNotificationListBox.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(544, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Add the email address of anyone who should receive notifications of successful or" +
                " failed backups.";
            // 
            // m_toolBar
            // 
            this.m_toolBar.AllowActivation = true;
            this.m_toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_buttonClose,
            this.m_buttonSave,
            this.m_buttonRunBackup,
            this.m_buttonViewLog,
            this.m_buttonHelp});
            this.m_toolBar.Location = new System.Drawing.Point(0, 0);
            this.m_toolBar.Name = "m_toolBar";
            this.m_toolBar.Size = new System.Drawing.Size(630, 25);
            this.m_toolBar.TabIndex = 2;
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size(37, 22);
            this.m_buttonClose.Text = "&Close";
            this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
            // 
            // m_buttonSave
            // 
            this.m_buttonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonSave.Name = "m_buttonSave";
            this.m_buttonSave.Size = new System.Drawing.Size(35, 22);
            this.m_buttonSave.Text = "&Save";
            this.m_buttonSave.Click += new System.EventHandler(this.m_buttonSave_Click);
            // 
            // m_buttonRunBackup
            // 
            this.m_buttonRunBackup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonRunBackup.Name = "m_buttonRunBackup";
            this.m_buttonRunBackup.Size = new System.Drawing.Size(67, 22);
            this.m_buttonRunBackup.Text = "Run Backup";
            this.m_buttonRunBackup.Click += new System.EventHandler(this.m_buttonRunBackup_Click);
            // 
            // m_buttonViewLog
            // 
            this.m_buttonViewLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonViewLog.Name = "m_buttonViewLog";
            this.m_buttonViewLog.Size = new System.Drawing.Size(53, 22);
            this.m_buttonViewLog.Text = "View Log";
            this.m_buttonViewLog.ToolTipText = "View Log";
            this.m_buttonViewLog.Click += new System.EventHandler(this.m_buttonViewLog_Click);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.m_buttonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(23, 22);
            this.m_buttonHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_buttonHelp.ToolTipText = "Opens Help for this window";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_toolStripButtonHelp_Click);
            // 
            // CloudBackupConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonHiddenClose;
            this.ClientSize = new System.Drawing.Size(630, 652);
            this.Controls.Add(this.m_buttonHiddenClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxBackupSettings);
            this.Controls.Add(this.groupBoxFileLocations);
            this.Controls.Add(this.groupBoxOfficd365AcctInfo);
            this.Controls.Add(this.m_toolBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloudBackupConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Automatic Cloud Backup";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CloudBackupConfig_FormClosing);
            this.groupBoxOfficd365AcctInfo.ResumeLayout(false);
            this.groupBoxOfficd365AcctInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWindowsIcon)).EndInit();
            this.groupBoxFileLocations.ResumeLayout(false);
            this.groupBoxFileLocations.PerformLayout();
            this.groupBoxBackupSettings.ResumeLayout(false);
            this.groupBoxBackupSettings.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_toolBar.ResumeLayout(false);
            this.m_toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
