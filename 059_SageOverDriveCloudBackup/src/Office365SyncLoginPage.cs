/*
 * Shows an Office 365 sign-in page inside a wizard and switches its layout between signed-in and
 * signed-out states. On load it subscribes to two static controller events and starts a background
 * account lookup. When GetSignInAccountFinished fires, the handler moves onto the UI thread and
 * UpdateDisplay sets the labels, links and sign-in button from the controller's state. Sign-in and
 * switch-account clicks go through SignInHelper, which shows the wait cursor and spinner and
 * disables controls; AuthenticationFinished starts a new lookup that ends in the same display
 * refresh, where controls are re-enabled. Dispose removes both handlers from the static events.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sage.OverDrive.CloudBackup
{
    public class Office365SyncLoginPage : Office365SyncWizBasePage
    {
        Form ParentWizard;
        private System.ComponentModel.IContainer components;
        private LinkLabel linkLearnMore;
        private Label labelInfo;
        private GroupBox groupBoxAccount;
        private LinkLabel linkPurchaseNow;
        private LinkLabel linkGetHelp;
        private Label labelNeedAnAccount;
        private Label labelAccount;
        private Label labelSignIn;
        private Button buttonSignIn;
        private Label labelEmailMessage;
        private Label labelSignedInAs;
        private LinkLabel linkSwitchAccount;
        private PictureBox ProgressSpinner;
        private PictureBox pictureBoxInfo;
        private Label labelRecommendation;

        public Office365SyncLoginPage(Form wizard)
        {
            this.InitializeComponent();
            ParentWizard = wizard;
        }
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In design mode nothing below runs, so no handlers are attached and no account lookup
            // starts.
            if (!this.DesignMode)
            {
                this.pictureBoxInfo.Image = Sage.Zenvato.Common.ResourceManager.Instance.GetImage("Info_Icon");
                
                // These are static events, so they hold references to this page until Dispose
                // removes the handlers.
                CloudBackupConfigController.AuthenticationFinished += AuthenticationFinished;
                CloudBackupConfigController.GetSignInAccountFinished += SetUpDisplayAfterGetSignInAccount;

                // Controls start disabled with the spinner showing; only UpdateDisplay re-enables
                // them once the lookup reports back.
                SignInHelper(true);
                // The sign-in button stays hidden until UpdateDisplay decides from the account
                // state whether to show it.
                this.buttonSignIn.Visible = false;
                //get signed in status and account name, then update the display
                await Task.Run(() => 
                {
                    // GetSignedInUser is async void, so the Task.Run task completes at its first
                    // incomplete await; awaiting it does not wait for the lookup, whose result
                    // arrives through GetSignInAccountFinished.
                    GetSignedInUser();
                });
            }
        }

        private async void GetSignedInUser()
        {
            await CloudBackupConfigController.GetSignInAccount();
        }

        /// <summary>
        /// Picks between two layouts; isSignedIn needs both the SignedIn flag and a non-empty
        /// account name, so a set flag with an empty name still shows the signed-out layout.
        /// </summary>
        private void UpdateDisplay()
        {
            //if we are invoking from multiple threads, route the call through invoke
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run the update.
                this.Invoke(new MethodInvoker(this.UpdateDisplay));
                return;
            }

            bool isSignedIn = CloudBackupConfigController.SignedIn && !String.IsNullOrEmpty(CloudBackupConfigController.SignedInAccount);

            labelInfo.Text = isSignedIn ? "Simple setup will unlock the power of Sage 50 and Office 365 Integration to make your\r\nbusiness more productive and effective." : "Connect your Sage 50 business to Microsoft Office 365 to share information and automate\r\ntasks.\r\n";
            labelSignIn.Text = isSignedIn ? "Signed in as:" : "Sign in with your Office 365 account";
            labelAccount.Text = isSignedIn ? "Not the correct account?" : "Already have an Office 365 account?";
            labelNeedAnAccount.Visible = !isSignedIn;
            buttonSignIn.Visible = !isSignedIn;
            labelSignedInAs.Text = CloudBackupConfigController.SignedInAccount;
            labelSignedInAs.Visible = isSignedIn;
            linkGetHelp.Visible = !isSignedIn;
            linkPurchaseNow.Visible = !isSignedIn;

            // When signed out the link goes back to x=68, its designer position; when signed in it
            // moves to x=233.
            linkLearnMore.Location = isSignedIn ? new System.Drawing.Point(233, 35) : new System.Drawing.Point(68, 35);
            linkSwitchAccount.Visible = isSignedIn;
           
            // Clears the busy state set by OnLoad, the sign-in click or the switch-account link.
            SignInHelper(false);
        }

        /// <summary>
        /// When the user clicks the sign-in button start the sign-in process
        /// </summary>
        private async void signInButton_Click(object sender, EventArgs e)
        {
            SignInHelper(true);
            // Nothing here re-enables the controls; the busy state lasts until UpdateDisplay runs.
            await CloudBackupConfigController.SignIn();
        }

        private async void linkSwitchAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SignInHelper(true);
            // Task.FromResult wraps a value that has already been computed, so the prompt runs
            // synchronously on the UI thread before the await.
            bool result = await Task.FromResult(CloudBackupConfigController.PromptAndRemoveScheduledTasks(this.ParentForm));
            if (result)
            {
                await CloudBackupConfigController.SignIn();
            }
            else 
            {
                // No sign-in starts on this path, so no UpdateDisplay will follow, and the busy
                // state must be cleared here.
                SignInHelper(false);
            }
        }

        private void SignInHelper(bool enableWaitCursor)
        {
            if (enableWaitCursor)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }

            EnableControls(!enableWaitCursor);
        }

        /// <summary>
        /// Passing true enables the page's direct child controls and hides
        /// the spinner, and passing false disables them and shows it. groupBoxAccount is skipped,
        /// so the controls inside it, including the spinner, keep their Enabled state.
        /// </summary>
        private void EnableControls(bool enable)
        {
            foreach (Control control in this.Controls)
            {
                if (!control.Name.Equals(groupBoxAccount.Name))
                {
                    control.Enabled = enable;
                }
            }
            ProgressSpinner.Enabled = !enable;
            ProgressSpinner.Visible = !enable;
        }

        /// <summary>
        /// Called after authentication
        /// </summary>
        public void AuthenticationFinished(object sender, EventArgs e)
        {
            // If we accessed CloudBackupConfigController.SignedInAccount outside the main thread
            // we want to make sure it is on the main page before we do any visual updates
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object, EventArgs>(AuthenticationFinished), new object[] { sender, e });
                return; // Return here to avoid executing the code below on the background thread
            }

            // Starts a new account lookup; its completion event drives the display refresh and
            // re-enables controls.
            GetSignedInUser();
        }

        /// <summary>
        /// Called to setup the new display 
        /// </summary>
        private void SetUpDisplayAfterGetSignInAccount(object sender, EventArgs e)
        {
            // If we accessed CloudBackupConfigController.SignedInAccount outside the main thread
            // we want to make sure it is on the main page before we do any visual updates
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<object, EventArgs>(SetUpDisplayAfterGetSignInAccount), new object[] { sender, e });
                return; // Return here to avoid executing the code below on the background thread
            }

            UpdateDisplay();
        }

        private void linkLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Sage.Zenvato.Common.WebUtility.LaunchURL(Sage.Zenvato.Common.ResourceManager.Instance.GetString("Office365.LearnMore"));
        }

        private void linkPurchaseNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Sage.Zenvato.Common.WebUtility.LaunchURL(Sage.Zenvato.Common.ResourceManager.Instance.GetString("Office365.PurchaseNow"));
        }

        private void linkGetHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Sage.Zenvato.Common.WebUtility.LaunchURL(Sage.Zenvato.Common.ResourceManager.Instance.GetString("Office365.GetHelp"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Without unsubscribing, the static events would keep calling into this page after
                // it is disposed.
                CloudBackupConfigController.AuthenticationFinished -= AuthenticationFinished;
                CloudBackupConfigController.GetSignInAccountFinished -= SetUpDisplayAfterGetSignInAccount;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. The account controls, including the spinner, sit inside
        /// groupBoxAccount, while the intro text, links and recommendation are direct children
        /// whose Enabled state EnableControls toggles.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Office365SyncLoginPage));
            this.groupBoxAccount = new GroupBox();
            this.ProgressSpinner = new PictureBox();
            this.linkSwitchAccount = new LinkLabel();
            this.labelSignedInAs = new Label();
            this.linkPurchaseNow = new LinkLabel();
            this.linkGetHelp = new LinkLabel();
            this.labelNeedAnAccount = new Label();
            this.labelAccount = new Label();
            this.labelSignIn = new Label();
            this.buttonSignIn = new Button();
            this.labelInfo = new Label();
            this.linkLearnMore = new LinkLabel();
            this.labelEmailMessage = new Label();
            this.pictureBoxInfo = new PictureBox();
            this.labelRecommendation = new Label();
            this.groupBoxAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // groupBoxAccount
            // 
            this.groupBoxAccount.Controls.Add(this.ProgressSpinner);
            this.groupBoxAccount.Controls.Add(this.linkSwitchAccount);
            this.groupBoxAccount.Controls.Add(this.labelSignedInAs);
            this.groupBoxAccount.Controls.Add(this.linkPurchaseNow);
            this.groupBoxAccount.Controls.Add(this.linkGetHelp);
            this.groupBoxAccount.Controls.Add(this.labelNeedAnAccount);
            this.groupBoxAccount.Controls.Add(this.labelAccount);
            this.groupBoxAccount.Controls.Add(this.labelSignIn);
            this.groupBoxAccount.Controls.Add(this.buttonSignIn);
            this.groupBoxAccount.Location = new System.Drawing.Point(35, 98);
            this.groupBoxAccount.Name = "groupBoxAccount";
            this.groupBoxAccount.Size = new System.Drawing.Size(409, 185);
            this.groupBoxAccount.TabIndex = 26;
            this.groupBoxAccount.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.groupBoxAccount, null);
            // 
            // ProgressSpinner
            // 
            this.ProgressSpinner.BackgroundImageLayout = ImageLayout.None;
            this.ProgressSpinner.Image = ((System.Drawing.Image)(resources.GetObject("ProgressSpinner.Image")));
            this.ProgressSpinner.Location = new System.Drawing.Point(46, 142);
            this.ProgressSpinner.Name = "ProgressSpinner";
            this.ProgressSpinner.Size = new System.Drawing.Size(24, 24);
            this.ProgressSpinner.TabIndex = 33;
            this.ProgressSpinner.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.ProgressSpinner, null);
            // 
            // linkSwitchAccount
            // 
            this.linkSwitchAccount.AutoSize = true;
            this.linkSwitchAccount.Location = new System.Drawing.Point(175, 103);
            this.linkSwitchAccount.Name = "linkSwitchAccount";
            this.linkSwitchAccount.Size = new System.Drawing.Size(82, 13);
            this.linkSwitchAccount.TabIndex = 32;
            this.linkSwitchAccount.TabStop = true;
            this.linkSwitchAccount.Text = "Switch Account";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.linkSwitchAccount, null);
            this.linkSwitchAccount.Visible = false;
            this.linkSwitchAccount.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkSwitchAccount_LinkClicked);
            // 
            // labelSignedInAs
            // 
            this.labelSignedInAs.AutoSize = true;
            this.labelSignedInAs.Location = new System.Drawing.Point(23, 37);
            this.labelSignedInAs.Name = "labelSignedInAs";
            this.labelSignedInAs.Size = new System.Drawing.Size(0, 13);
            this.labelSignedInAs.TabIndex = 31;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelSignedInAs, null);
            this.labelSignedInAs.Visible = false;
            // 
            // linkPurchaseNow
            // 
            this.linkPurchaseNow.AutoSize = true;
            this.linkPurchaseNow.Location = new System.Drawing.Point(174, 116);
            this.linkPurchaseNow.Name = "linkPurchaseNow";
            this.linkPurchaseNow.Size = new System.Drawing.Size(77, 13);
            this.linkPurchaseNow.TabIndex = 30;
            this.linkPurchaseNow.TabStop = true;
            this.linkPurchaseNow.Text = "Purchase Now";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.linkPurchaseNow, null);
            this.linkPurchaseNow.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkPurchaseNow_LinkClicked);
            // 
            // linkGetHelp
            // 
            this.linkGetHelp.AutoSize = true;
            this.linkGetHelp.Location = new System.Drawing.Point(208, 103);
            this.linkGetHelp.Name = "linkGetHelp";
            this.linkGetHelp.Size = new System.Drawing.Size(49, 13);
            this.linkGetHelp.TabIndex = 29;
            this.linkGetHelp.TabStop = true;
            this.linkGetHelp.Text = "Get Help";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.linkGetHelp, null);
            this.linkGetHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkGetHelp_LinkClicked);
            // 
            // labelNeedAnAccount
            // 
            this.labelNeedAnAccount.AutoSize = true;
            this.labelNeedAnAccount.Location = new System.Drawing.Point(20, 116);
            this.labelNeedAnAccount.Name = "labelNeedAnAccount";
            this.labelNeedAnAccount.Size = new System.Drawing.Size(148, 13);
            this.labelNeedAnAccount.TabIndex = 3;
            this.labelNeedAnAccount.Text = "Need an Office 365 account?";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelNeedAnAccount, null);
            // 
            // labelAccount
            // 
            this.labelAccount.AutoSize = true;
            this.labelAccount.Location = new System.Drawing.Point(20, 103);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Size = new System.Drawing.Size(184, 13);
            this.labelAccount.TabIndex = 2;
            this.labelAccount.Text = "Already have an Office 365 account?";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelAccount, null);
            // 
            // labelSignIn
            // 
            this.labelSignIn.AutoSize = true;
            this.labelSignIn.Location = new System.Drawing.Point(20, 20);
            this.labelSignIn.Name = "labelSignIn";
            this.labelSignIn.Size = new System.Drawing.Size(178, 13);
            this.labelSignIn.TabIndex = 1;
            this.labelSignIn.Text = "Sign in with your Office 365 account";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelSignIn, null);
            // 
            // buttonSignIn
            // 
            this.buttonSignIn.Location = new System.Drawing.Point(19, 47);
            this.buttonSignIn.Name = "buttonSignIn";
            this.buttonSignIn.Size = new System.Drawing.Size(75, 23);
            this.buttonSignIn.TabIndex = 0;
            this.buttonSignIn.Text = "&Sign In";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.buttonSignIn, null);
            this.buttonSignIn.UseVisualStyleBackColor = true;
            this.buttonSignIn.Click += new EventHandler(this.signInButton_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(32, 23);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(430, 26);
            this.labelInfo.TabIndex = 27;
            this.labelInfo.Text = "Connect your Sage 50 business to Microsoft Office 365 to share information and automate\r\ntasks.\r\n";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelInfo, null);
            // 
            // linkLearnMore
            // 
            this.linkLearnMore.AutoSize = true;
            this.linkLearnMore.Location = new System.Drawing.Point(68, 35);
            this.linkLearnMore.Name = "linkLearnMore";
            this.linkLearnMore.Size = new System.Drawing.Size(61, 13);
            this.linkLearnMore.TabIndex = 28;
            this.linkLearnMore.TabStop = true;
            this.linkLearnMore.Text = "Learn More";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.linkLearnMore, null);
            this.linkLearnMore.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLearnMore_LinkClicked);
            // 
            // labelEmailMessage
            // 
            this.labelEmailMessage.AutoSize = true;
            this.labelEmailMessage.Location = new System.Drawing.Point(68, 60);
            this.labelEmailMessage.Name = "labelEmailMessage";
            this.labelEmailMessage.Size = new System.Drawing.Size(414, 26);
            this.labelEmailMessage.TabIndex = 29;
            this.labelEmailMessage.Text = "Before you sign in to your Office 365 account, open the email that you received for this\r\nfeature and click Get Started.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelEmailMessage, null);
            // 
            // pictureBoxInfo
            // 
            this.pictureBoxInfo.Location = new System.Drawing.Point(35, 60);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxInfo.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxInfo.TabIndex = 30;
            this.pictureBoxInfo.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pictureBoxInfo, null);
            // 
            // labelRecommendation
            // 
            this.labelRecommendation.AutoSize = true;
            this.labelRecommendation.Location = new System.Drawing.Point(35, 301);
            this.labelRecommendation.Name = "labelRecommendation";
            this.labelRecommendation.Size = new System.Drawing.Size(405, 39);
            this.labelRecommendation.TabIndex = 31;
            this.labelRecommendation.Text = "Important: We recommend you begin this process at the end of your workday. Make \r\nsure you leave your computer on so Sage 50 can finish syncing to Office 365.\r\n\r\n";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelRecommendation, null);
            // 
            // Office365SyncLoginPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.labelRecommendation);
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.labelEmailMessage);
            this.Controls.Add(this.linkLearnMore);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.groupBoxAccount);
            this.HasRequiredFields = false;
            this.Name = "Office365SyncLoginPage";
            this.Size = new System.Drawing.Size(625, 372);
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.groupBoxAccount, 0);
            this.Controls.SetChildIndex(this.labelInfo, 0);
            this.Controls.SetChildIndex(this.linkLearnMore, 0);
            this.Controls.SetChildIndex(this.labelEmailMessage, 0);
            this.Controls.SetChildIndex(this.pictureBoxInfo, 0);
            this.Controls.SetChildIndex(this.labelRecommendation, 0);
            this.groupBoxAccount.ResumeLayout(false);
            this.groupBoxAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
