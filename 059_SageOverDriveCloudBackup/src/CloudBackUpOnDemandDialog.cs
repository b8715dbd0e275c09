/*
 * Shows the cloud backup on-demand dialog. On load it subscribes to the static
 * CloudBackupConfigController events and starts a BackgroundWorker to look up the signed-in
 * account, showing a spinner meanwhile. Sign-in and account lookup both block a worker thread on
 * the controller's task. Success comes back through the controller events, which are marshalled
 * onto the UI thread and end in UpdateDisplay; a failed worker calls UpdateDisplay from its
 * completion handler. UpdateDisplay uses SignedIn and the account name to choose between the
 * account, location and Back Up button and the subscription notice with the Sign In button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Common = Sage.DALRONO.RALNONO.Framework.Common;
namespace Sage.OverDrive.CloudBackup
{
    public class CloudBackUpOnDemandDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBoxWindowsIcon = null;
        private SageButton sageButtonSignIn = null;
        private SageLabel sageLabelSaveTo = null;
        private SageLabel sageLabelSignedInAs = null;
        private System.Windows.Forms.LinkLabel linkLabelSwitchAccount = null;
        private System.Windows.Forms.TextBox sageTextBoxSageBackupTo = null;
        private System.Windows.Forms.TextBox NotSignedInTextBox = null;
        private System.Windows.Forms.Button BackupButton = null;
        private System.Windows.Forms.Button BackupLocallyButton = null;
        private System.Windows.Forms.Button closeButton = null;
        private System.Windows.Forms.Button helpButton = null;
        /// <summary>
        /// Its Name is the one name DisableAllButProgressBar skips, so the spinner stays enabled
        /// while the other top-level controls are disabled.
        /// </summary>
        System.Windows.Forms.PictureBox ProgressSpinnerPictureBox = null;
        private System.Windows.Forms.Label SigningInLabel = null; 
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel sageLabelUserAccount = null;
        private Label ArchivesAttachmentsLabel;

        public CloudBackUpOnDemandDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The static controller events are subscribed here and unsubscribed in Dispose, so a
        /// disposed form is not kept referenced by them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //Set the Icon.
            this.Icon = Sage.Zenvato.Common.ResourceManager.Instance.GetIcon("PEACH.ICO");
            this.pictureBoxWindowsIcon.Image = Sage.Zenvato.Common.ResourceManager.Instance.GetImage("Logo-MS-WhiteBG");
            // The resource string replaces the designer text, and its {0} placeholder receives the
            // registration phone number.
            this.NotSignedInTextBox.Text = String.Format(Sage.Zenvato.Common.ResourceManager.Instance.GetString("CloudBackup.OnDemand.SubscriptionRequired"), CloudBackupConfigController.RegistrationPhoneNumber);

            // Wire up event to know when authentication completes.
            CloudBackupConfigController.AuthenticationFinished += new EventHandler(this.AuthenticationFinished);

            // Wire up event to set up display when a user account is returned.
            CloudBackupConfigController.GetSignInAccountFinished += new EventHandler(this.SetUpDisplayAfterGetSignInAccount);

            UpdateDisplayInBackground();

            base.OnLoad(e);
        }

        private void SignInInBackground()
        {
            // DoEvents lets pending messages run so the wait cursor is shown before the worker
            // starts.
            System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();

            // Passing true disables every top-level control but the spinner; the controls are
            // enabled again only when UpdateDisplay calls SignInHelper(false).
            SignInHelper(true);
            ShowLoadingProgressSpinner(true);

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoSignInWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        private void UpdateDisplayInBackground()
        {
            ShowLoadingProgressSpinner(true);

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoUpdateDisplayWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only a failed worker refreshes here, because a successful one relies on the
            // controller event instead; the IsDisposed check keeps a closed dialog's controls from
            // being touched.
            if (e.Error != null && !this.IsDisposed)
            {
                UpdateDisplay();
            }
        }
       
        private void ShowLoadingProgressSpinner(bool showProgressSpinner)
        {
            this.ProgressSpinnerPictureBox.Visible = showProgressSpinner;
            this.SigningInLabel.Visible = showProgressSpinner;
            // Hiding the spinner does not restore these three controls; UpdateDisplay sets their
            // visibility afterwards from the account state.
            if (showProgressSpinner)
            {
                this.sageLabelSignedInAs.Visible = !showProgressSpinner;
                this.linkLabelSwitchAccount.Visible = !showProgressSpinner;
                this.sageButtonSignIn.Visible = !showProgressSpinner;
            }
        }

        private void UpdateDisplay()
        {
            SignInHelper(false);

            sageLabelUserAccount.Text = CloudBackupConfigController.SignedInAccount;
            ShowLoadingProgressSpinner(false);
            sageTextBoxSageBackupTo.Text = CloudBackupConfigController.BackupLocation;

            // Both conditions must hold: for example, SignedIn true with an empty SignedInAccount
            // still counts as not loaded, so Back Up stays disabled and the subscription notice
            // and Sign In button are shown.
            var accountLoaded = CloudBackupConfigController.SignedIn && !String.IsNullOrEmpty(sageLabelUserAccount.Text);
            BackupButton.Enabled = accountLoaded;
            sageTextBoxSageBackupTo.Visible = accountLoaded;
            sageLabelUserAccount.Visible = accountLoaded;
            linkLabelSwitchAccount.Visible = accountLoaded;
            sageLabelSignedInAs.Visible = accountLoaded;
            sageLabelSaveTo.Visible = accountLoaded;
            NotSignedInTextBox.Visible = !accountLoaded;
            sageButtonSignIn.Visible = !accountLoaded;
        }

        /// <summary>
        /// Disable/Enable all but Progress Bar.  
        /// The user can not interact with the main page while signing in with a different account.
        /// The progress bar will spin while waiting for sign-in to complete.
        /// </summary>
        /// <param name="disable"></param>
        private void DisableAllButProgressBar(bool disable)
        {
            // Only the form's direct children are visited; controls nested inside them follow
            // their parent's Enabled state.
            foreach (System.Windows.Forms.Control c in this.Controls)
            {
                if (!c.Name.Equals(ProgressSpinnerPictureBox.Name))
                {
                    c.Enabled = disable;
                }
            }
        }

        /// <summary>
        /// Show hourglass cursor.  Enable/Disable controls appropriately.
        /// </summary>
        /// <param name="enableWaitCursor"></param>
        private void SignInHelper(bool enableWaitCursor)
        {
            if (enableWaitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            // The argument is inverted: a wait cursor (true) sets each control's Enabled to false,
            // and the default cursor sets it back to true.
            DisableAllButProgressBar(!enableWaitCursor);
        }

        /// <summary>
        /// This runs on a worker thread and blocks until sign-in completes. On success the dialog is
        /// refreshed by the AuthenticationFinished event; on failure by the worker's completion handler.
        /// </summary>
        private void bw_DoSignInWork(object sender, DoWorkEventArgs e)
        {
            // GetAwaiter().GetResult() rethrows an exception from the task, which the
            // BackgroundWorker then hands to the completion handler in
            // RunWorkerCompletedEventArgs.Error.
            CloudBackupConfigController.SignIn().GetAwaiter().GetResult();
        }

        /// <summary>
        /// This blocks the worker thread until the account lookup completes. On success the display
        /// is refreshed through GetSignInAccountFinished; on failure by the worker's completion handler.
        /// </summary>
        private void bw_DoUpdateDisplayWork(object sender, DoWorkEventArgs e)
        {
            CloudBackupConfigController.GetSignInAccount().GetAwaiter().GetResult();
        }

        private void BackupButton_Click(object sender, EventArgs e)
        {
            CloudBackupConfigController.RunOnDemandBackup(this);
        }

        private void BackupLocallyButton_Click(object sender, EventArgs e)
        {
            // The local-backup choice is recorded on the shared CloudBackupStartInfo instance
            // before the dialog closes.
            CloudBackupStartInfo.Instance.SetFlag(CloudBackupStartInfo.StartFlag.BackupLocally);
            this.Close();
        }

      
       private void helpButton_Click(object sender, EventArgs e)
       {
            Sage.OverDrive.Engine.OverDriveHelperMethods.ShowHelp(this, MessageHelp.HelpID.o365_backup_locally);
        }

        private void sageButtonSignIn_Click(object sender, EventArgs e)
        {
            SignInInBackground();
        }

        /// <summary>
        /// Clicking on link prompts to remove scheduled O365 tasks, and then sign in.
        /// </summary>
        private async void linkLabelSwitchAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowLoadingProgressSpinner(true);
            
            // If the prompt returns true, sign-in starts for another account; otherwise the
            // spinner is hidden and the current account is looked up again.
            if (await System.Threading.Tasks.Task.FromResult(CloudBackupConfigController.PromptAndRemoveScheduledTasks(this)))
            {
                SignInInBackground();
            }
            else
            {
                ShowLoadingProgressSpinner(false);
                UpdateDisplayInBackground();
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        public void AuthenticationFinished(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The controller may raise this event from a worker thread, so the handler
                // re-invokes itself on the UI thread and returns.
                this.Invoke(new Action<object, EventArgs>(AuthenticationFinished), new object[] { sender, e });
                return;
            }
            // After a new sign-in the stored configuration is cleared before the account display
            // is reloaded.
            CloudBackupStartInfo.Instance.ODConfig.ClearConfiguration();
            UpdateDisplayInBackground();

            // Sync Log-in always causes another window to open in the foreground, so OnDemand box is put into the background.
            // We need to bring it back to the foreground after authentication.
            this.TopMost = true;
            this.BringToFront();
        }

        private void SetUpDisplayAfterGetSignInAccount(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object, EventArgs>(SetUpDisplayAfterGetSignInAccount), new object[] { sender, e });
                return;
            }
            UpdateDisplay();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same instance and method compares equal, so -= removes
                // the handlers added in OnLoad and the static events stop referencing this form.
                CloudBackupConfigController.AuthenticationFinished -= new EventHandler(this.AuthenticationFinished);
                CloudBackupConfigController.GetSignInAccountFinished -= new EventHandler(this.SetUpDisplayAfterGetSignInAccount);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In this layout the Sign In button, Switch Account link and account label start hidden,
        /// and Back Up starts disabled until UpdateDisplay runs. OnLoad replaces the logo image and
        /// the notice text set here.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudBackUpOnDemandDialog));
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.pictureBoxWindowsIcon = new System.Windows.Forms.PictureBox();
            this.sageButtonSignIn = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageButton();
            this.sageLabelSaveTo = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.sageLabelSignedInAs = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.linkLabelSwitchAccount = new System.Windows.Forms.LinkLabel();
            this.sageTextBoxSageBackupTo = new System.Windows.Forms.TextBox();
            this.NotSignedInTextBox = new System.Windows.Forms.TextBox();
            this.BackupButton = new System.Windows.Forms.Button();
            this.BackupLocallyButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.ProgressSpinnerPictureBox = new System.Windows.Forms.PictureBox();
            this.SigningInLabel = new System.Windows.Forms.Label();
            this.sageLabelUserAccount = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.ArchivesAttachmentsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWindowsIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressSpinnerPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxWindowsIcon
            // 
            this.pictureBoxWindowsIcon.Image = global::Sage.OverDrive.CloudBackup.Properties.Resources.check_mark;
            this.pictureBoxWindowsIcon.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxWindowsIcon.Name = "pictureBoxWindowsIcon";
            this.pictureBoxWindowsIcon.Size = new System.Drawing.Size(85, 32);
            this.pictureBoxWindowsIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWindowsIcon.TabIndex = 8;
            this.pictureBoxWindowsIcon.TabStop = false;
            // 
            // sageButtonSignIn
            // 
            this.sageButtonSignIn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sageButtonSignIn.Location = new System.Drawing.Point(111, 15);
            this.sageButtonSignIn.Name = "sageButtonSignIn";
            this.sageButtonSignIn.OverridesAutomationID = null;
            this.sageButtonSignIn.OverridesAutomationName = null;
            this.sageButtonSignIn.Size = new System.Drawing.Size(104, 23);
            this.sageButtonSignIn.TabIndex = 9;
            this.sageButtonSignIn.Text = "Sign In";
            this.sageButtonSignIn.UseVisualStyleBackColor = true;
            this.sageButtonSignIn.Visible = false;
            this.sageButtonSignIn.Click += new System.EventHandler(this.sageButtonSignIn_Click);
            // 
            // sageLabelSaveTo
            // 
            this.sageLabelSaveTo.AutoSize = true;
            this.sageLabelSaveTo.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NONE;
            hotSpotInfo1.Value = "Backup Location: ";
            this.sageLabelSaveTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.sageLabelSaveTo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sageLabelSaveTo.Location = new System.Drawing.Point(16, 96);
            this.sageLabelSaveTo.Name = "sageLabelSaveTo";
            this.sageLabelSaveTo.Size = new System.Drawing.Size(93, 14);
            this.sageLabelSaveTo.StatusString = null;
            this.sageLabelSaveTo.TabIndex = 10;
            this.sageLabelSaveTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sageLabelSignedInAs
            // 
            this.sageLabelSignedInAs.AutoSize = true;
            this.sageLabelSignedInAs.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NONE;
            hotSpotInfo2.Value = "Signed in as:";
            this.sageLabelSignedInAs.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.sageLabelSignedInAs.Location = new System.Drawing.Point(16, 59);
            this.sageLabelSignedInAs.Name = "sageLabelSignedInAs";
            this.sageLabelSignedInAs.Size = new System.Drawing.Size(69, 14);
            this.sageLabelSignedInAs.StatusString = null;
            this.sageLabelSignedInAs.TabIndex = 15;
            // 
            // linkLabelSwitchAccount
            // 
            this.linkLabelSwitchAccount.AutoSize = true;
            this.linkLabelSwitchAccount.Location = new System.Drawing.Point(93, 79);
            this.linkLabelSwitchAccount.Name = "linkLabelSwitchAccount";
            this.linkLabelSwitchAccount.Size = new System.Drawing.Size(84, 14);
            this.linkLabelSwitchAccount.TabIndex = 14;
            this.linkLabelSwitchAccount.TabStop = true;
            this.linkLabelSwitchAccount.Text = "Switch Account";
            this.linkLabelSwitchAccount.Visible = false;
            this.linkLabelSwitchAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSwitchAccount_LinkClicked);
            // 
            // sageTextBoxSageBackupTo
            // 
            this.sageTextBoxSageBackupTo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.sageTextBoxSageBackupTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sageTextBoxSageBackupTo.Location = new System.Drawing.Point(111, 96);
            this.sageTextBoxSageBackupTo.Multiline = true;
            this.sageTextBoxSageBackupTo.Name = "sageTextBoxSageBackupTo";
            this.sageTextBoxSageBackupTo.ReadOnly = true;
            this.sageTextBoxSageBackupTo.Size = new System.Drawing.Size(232, 20);
            this.sageTextBoxSageBackupTo.TabIndex = 16;
            this.sageTextBoxSageBackupTo.TabStop = false;
            // 
            // NotSignedInTextBox
            // 
            this.NotSignedInTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.NotSignedInTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NotSignedInTextBox.Location = new System.Drawing.Point(12, 59);
            this.NotSignedInTextBox.Multiline = true;
            this.NotSignedInTextBox.Name = "NotSignedInTextBox";
            this.NotSignedInTextBox.ReadOnly = true;
            this.NotSignedInTextBox.Size = new System.Drawing.Size(374, 51);
            this.NotSignedInTextBox.TabIndex = 18;
            this.NotSignedInTextBox.TabStop = false;
            this.NotSignedInTextBox.Text = " Office 365 Business Premium is required for Cloud Backup. If your existing accou" +
    "nt is not working or to purchase the  Business Premium editions of Office 365, " +
    "please call {0}.";
            // 
            // BackupButton
            // 
            this.BackupButton.Enabled = false;
            this.BackupButton.Location = new System.Drawing.Point(33, 140);
            this.BackupButton.Name = "BackupButton";
            this.BackupButton.Size = new System.Drawing.Size(80, 23);
            this.BackupButton.TabIndex = 19;
            this.BackupButton.Text = "&Back Up";
            this.BackupButton.UseVisualStyleBackColor = true;
            this.BackupButton.Click += new System.EventHandler(this.BackupButton_Click);
            // 
            // BackupLocallyButton
            // 
            this.BackupLocallyButton.Location = new System.Drawing.Point(114, 140);
            this.BackupLocallyButton.Name = "BackupLocallyButton";
            this.BackupLocallyButton.Size = new System.Drawing.Size(106, 23);
            this.BackupLocallyButton.TabIndex = 20;
            this.BackupLocallyButton.Text = "Back Up &Locally";
            this.BackupLocallyButton.UseVisualStyleBackColor = true;
            this.BackupLocallyButton.Click += new System.EventHandler(this.BackupLocallyButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(221, 140);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(80, 23);
            this.closeButton.TabIndex = 21;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // helpButton
            // 
            this.helpButton.Location = new System.Drawing.Point(302, 140);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(80, 23);
            this.helpButton.TabIndex = 22;
            this.helpButton.Text = "&Help";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // ProgressSpinnerPictureBox
            // 
            this.ProgressSpinnerPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ProgressSpinnerPictureBox.Image")));
            this.ProgressSpinnerPictureBox.Location = new System.Drawing.Point(111, 23);
            this.ProgressSpinnerPictureBox.Name = "ProgressSpinnerPictureBox";
            this.ProgressSpinnerPictureBox.Size = new System.Drawing.Size(20, 19);
            this.ProgressSpinnerPictureBox.TabIndex = 23;
            this.ProgressSpinnerPictureBox.TabStop = false;
            // 
            // SigningInLabel
            // 
            this.SigningInLabel.AutoSize = true;
            this.SigningInLabel.Location = new System.Drawing.Point(137, 25);
            this.SigningInLabel.Name = "SigningInLabel";
            this.SigningInLabel.Size = new System.Drawing.Size(62, 14);
            this.SigningInLabel.TabIndex = 24;
            this.SigningInLabel.Text = "Signing In...";
            // 
            // sageLabelUserAccount
            // 
            this.sageLabelUserAccount.AutoSize = true;
            this.sageLabelUserAccount.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NONE;
            hotSpotInfo3.Value = "Account:";
            this.sageLabelUserAccount.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.sageLabelUserAccount.Location = new System.Drawing.Point(93, 59);
            this.sageLabelUserAccount.Name = "sageLabelUserAccount";
            this.sageLabelUserAccount.Size = new System.Drawing.Size(51, 14);
            this.sageLabelUserAccount.StatusString = null;
            this.sageLabelUserAccount.TabIndex = 25;
            this.sageLabelUserAccount.Visible = false;
            // 
            // ArchivesAttachmentsLabel
            // 
            this.ArchivesAttachmentsLabel.AutoSize = true;
            this.ArchivesAttachmentsLabel.Location = new System.Drawing.Point(9, 123);
            this.ArchivesAttachmentsLabel.Name = "ArchivesAttachmentsLabel";
            this.ArchivesAttachmentsLabel.Size = new System.Drawing.Size(310, 14);
            this.ArchivesAttachmentsLabel.TabIndex = 26;
            this.ArchivesAttachmentsLabel.Text = "Archives and attachments will be included in the cloud backup.";
            // 
            // CloudBackUpOnDemandDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 175);
            this.Controls.Add(this.ArchivesAttachmentsLabel);
            this.Controls.Add(this.sageLabelUserAccount);
            this.Controls.Add(this.SigningInLabel);
            this.Controls.Add(this.ProgressSpinnerPictureBox);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.BackupLocallyButton);
            this.Controls.Add(this.BackupButton);
            this.Controls.Add(this.NotSignedInTextBox);
            this.Controls.Add(this.sageTextBoxSageBackupTo);
            this.Controls.Add(this.sageLabelSignedInAs);
            this.Controls.Add(this.linkLabelSwitchAccount);
            this.Controls.Add(this.sageLabelSaveTo);
            this.Controls.Add(this.sageButtonSignIn);
            this.Controls.Add(this.pictureBoxWindowsIcon);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(427, 200);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(427, 200);
            this.Name = "CloudBackUpOnDemandDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cloud Backup";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWindowsIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressSpinnerPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
