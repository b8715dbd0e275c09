/*
 * Runs a four-step Office 365 sync setup dialog: login, connect, dashboard settings and finish.
 * Its Back, Next and Cancel buttons drive every page change through Navigate. GetPageControl
 * creates each page's control the first time that page is shown, binds it to one shared
 * Office365SyncController and reuses it afterwards. The dashboard step starts an asynchronous
 * sync, and the wizard waits for the static Office365SyncFinished event to re-enable the buttons
 * and decide whether the finish page follows. Cancelling clears and saves a disabled data-sync
 * configuration when one is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.NavigationPanel;
using System.Runtime.CompilerServices;

namespace Sage.OverDrive.CloudBackup
{
    /// <summary>
    /// A wizard that guides customers through the steps needed to set up
    /// Office 365 data sync, from signing in through connecting and configuring dashboards.
    /// </summary>
    /// <seealso cref="Sage.Zenvato.UI.BaseWizardView" />
    /// <seealso cref="T:Sage.Zenvato.UI.BaseWizardView" />
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "there are multiple pages within this wizard control.")]
    public class Office365SyncWizard : BaseWizardView
    {
        /// <summary>
        /// I indexes of pages
        /// </summary>
        public enum O365SyncPageIDs
        {
            /// <summary>
            /// The numeric values 0 to 3 are used directly as indexes into wizard1.Pages, so this
            /// order must match the Pages.AddRange order: login, connect, dashboard settings,
            /// finish.
            /// </summary>
            O365SyncLoginPageControl,
            O365SyncConnectPageControl,
            O365SyncDashboardPageControl,
            O365SyncFinishPageControl
        }

        /// <summary>
        /// Read-only step indicator; it is disabled in the constructor and only moved by
        /// SelectNextNode and SelectPreviousNode alongside button navigation.
        /// </summary>
        private NavigationListView m_navigationPanel;

        private O365SyncNavListDef m_fixedNavigationListDef;

        /// <summary>
        /// Created once in the constructor and handed to every page control through BindControls,
        /// so all pages share its state.
        /// </summary>
        private Office365SyncController m_Controller;
        private Office365SyncController Controller
        {
            get => m_Controller;
        }

        /// <summary>
        /// Set only when GetPageControl first builds these pages; HandleNextButtonEvent relies on
        /// them, which holds because a page's Next button can only be clicked after that page has
        /// been shown.
        /// </summary>
        private Office365SyncConnectPage m_connectPageInstance;
        private Office365SyncDashboardSettingsPage m_DashboardsPageInstance;

        private System.ComponentModel.IContainer components;
        private Sage.Zenvato.UI.Controls.WizardPage m_O365SyncLoginPageControl;
        private Sage.Zenvato.UI.Controls.WizardPage m_O365SyncConnectPageControl;
        private Sage.Zenvato.UI.Controls.WizardPage m_O365SyncFinishPageControl;
        private Sage.Zenvato.UI.Controls.WizardPage m_O365SyncDashboardSettingsPageControl;

        /// <summary>
        /// Constructor for wizard - starts on the login page
        /// </summary>
        public Office365SyncWizard()
        {
            InitializeComponent();

            // The navigation list is built in code rather than in InitializeComponent, and is then
            // hosted in the wizard's left panel.
            m_navigationPanel = new NavigationListView();
            m_navigationPanel.Dock = DockStyle.Fill;
            m_navigationPanel.Name = "m_navigationPanel";
            m_navigationPanel.AutoScroll = true;
            m_navigationPanel.CurrentNavigationMode = NavigationMode.ShortList;

            m_fixedNavigationListDef = new O365SyncNavListDef();

            // populate the navigation list
            m_navigationPanel.SetListFromDefinition(m_fixedNavigationListDef);
            this.wizard1.LeftNavPanel.Controls.Add(m_navigationPanel);

            // Kept out of the tab order because the panel is never used for input.
            m_navigationPanel.TabStop = false;
            this.wizard1.LeftNavPanel.TabStop = false;

            m_Controller = new Office365SyncController(this);
            this.wizard1.OnWizardButtonClick += new WizardButtonEventHandler(this.OnWizardButtonClick);
            // Button1 is Back under the PrevNextCancel layout; the first page has nothing to go
            // back to.
            this.wizard1.Button1.Enabled = false;
            this.wizard1.Button1.Visible = false;

            // Navigate and SelectNode are called as a pair here, as elsewhere in this class, so
            // the highlighted step matches the page shown.
            this.Navigate(O365SyncPageIDs.O365SyncLoginPageControl);
            m_navigationPanel.SelectNode((int)O365SyncNavListDef.O365SyncNavListDefIDs.Login);
            // Disabled so pages can only be changed through the button handlers, which keep the
            // controller and the list in step.
            m_navigationPanel.Enabled = false;
            // Static event, so the form stays subscribed until Dispose removes the handler.
            Office365SyncDashboardSettingsPage.Office365SyncFinished += Office365SyncFinished;
        }

        /// <summary>
        /// Takes it to the page specified
        /// </summary>
        /// <param name="pageID">enumeration of which page index it should go to</param>
        public void Navigate(O365SyncPageIDs pageID)
        {
            this.wizard1.Navigate((int)pageID);
            // Creates the page control on first visit, so InitPage runs on every visit, including
            // revisits through Back.
            Office365SyncWizBasePage cPage = this.GetPageControl(pageID);
            cPage.InitPage();
            switch (pageID)
            {
                case O365SyncPageIDs.O365SyncLoginPageControl:
                    // Next stays visible but is enabled only when a signed-in account is already
                    // known; otherwise SetUpButtonsAfterGetSignInAccount enables it once the
                    // account lookup finishes.
                    ButtonHelper(false, true, true, "Next");
                    if (CloudBackupConfigController.SignedIn && CloudBackupConfigController.SignedInAccount != null)
                    {
                        wizard1.Button2.Enabled = true;
                    }
                    else
                    {
                        wizard1.Button2.Enabled = false;
                    }

                    break;
                case O365SyncPageIDs.O365SyncConnectPageControl:
                    ButtonHelper(true, true, true, "Next");
                    break;
                case O365SyncPageIDs.O365SyncDashboardPageControl:
                    // Next becomes "Connect" because leaving this page starts the sync rather than
                    // moving on directly.
                    ButtonHelper(true, true, true, "Connect");
                    break;
                case O365SyncPageIDs.O365SyncFinishPageControl:
                    // Only Next, labelled Finish, remains; HandleNextButtonEvent closes the form
                    // from this page.
                    ButtonHelper(false, true, false, "Finish");
                    break;
            }
        }

        /// <summary>
        /// Handler for the static GetSignInAccountFinished event, subscribed when the login page is
        /// first created; it may fire off the UI thread, so it re-invokes itself on the form's
        /// thread before touching the button.
        /// </summary>
        private void SetUpButtonsAfterGetSignInAccount(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs>(SetUpButtonsAfterGetSignInAccount), sender, e);
                return;
            }

            if (CloudBackupConfigController.SignedIn && CloudBackupConfigController.SignedInAccount != null)
            {
                wizard1.Button2.Enabled = true;
            }
            else
            {
                wizard1.Button2.Enabled = false;
            }
        }

        private void OnWizardButtonClick(object sender, WizardButtonEventArgs e)
        {
            // Stops the wizard control from changing pages itself; every move happens through
            // Navigate in the handlers below.
            e.NavigateManually = true;

            Office365SyncWizBasePage currentControl = this.GetPageControl((O365SyncPageIDs)e.CurrentIndex);

            switch (e.Button)
            {
                case WizardButton.Cancel:
                        // An enabled sync configuration is cleared, marked disabled and saved
                        // before closing, so cancelling does not leave a partial setup in effect.
                        if (CloudBackupStartInfo.Instance.ODConfig.DataSyncEnabled)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            CloudBackupStartInfo.Instance.ODConfig.ClearConfiguration();
                            CloudBackupStartInfo.Instance.ODConfig.DataSyncEnabled = false;
                            CloudBackupStartInfo.Instance.ODConfig.SaveConfiguration(this, true);
                        }

                    Close();
                    break;
                case WizardButton.Next:
                    this.HandleNextButtonEvent(e.CurrentIndex, currentControl);
                    break;
                case WizardButton.Back:
                    this.HandleBackButtonEvent(e.CurrentIndex, currentControl);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the CloseWizard action flag on the shared start-info instance before closing, which
        /// the Cancel path does not do.
        /// </summary>
        private void ProgressPageControl_CloseWizardEvent()
        {
            CloudBackupStartInfo.Instance.SetFlag(CloudBackupStartInfo.ActionFlags.CloseWizard);
            Close();
        }

        private void HandleBackButtonEvent(int pageIndex, Office365SyncWizBasePage currentControl)
        {
            switch ((O365SyncPageIDs)pageIndex)
            {
                case O365SyncPageIDs.O365SyncConnectPageControl:
                    Navigate(O365SyncPageIDs.O365SyncLoginPageControl);
                    m_navigationPanel.SelectPreviousNode();
                    break;
                case O365SyncPageIDs.O365SyncDashboardPageControl:
                    Navigate(O365SyncPageIDs.O365SyncConnectPageControl);
                    m_navigationPanel.SelectPreviousNode();
                    break;
                // Back from the finish page returns to the connect page, not the dashboard
                // settings page.
                case O365SyncPageIDs.O365SyncFinishPageControl:
                    Navigate(O365SyncPageIDs.O365SyncConnectPageControl);
                    m_navigationPanel.SelectPreviousNode();
                    break;
            }
        }

        /// <summary>
        /// Called when the dashboard page's sync completes, possibly on a worker thread, hence the
        /// Invoke. On success the finish page is shown; on failure only Cancel is left visible.
        /// </summary>
        protected void Office365SyncFinished(bool success)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => Office365SyncFinished(success)));
                return;
            }
            // Undoes the EnableButtons(false) done before the sync started in
            // HandleNextButtonEvent.
            EnableButtons(true);

            if (success)
            {
                Navigate(O365SyncPageIDs.O365SyncFinishPageControl);
                m_navigationPanel.SelectNextNode();
            }
            else
            {
                ButtonHelper(false, false, true, string.Empty);
            }
        }

        /// <summary>
        /// Copies a page title into the form caption; null or empty titles leave the current
        /// caption unchanged.
        /// </summary>
        private void UpdateOnChange(WizardPage page)
        {
            if (page != null && !string.IsNullOrEmpty(page.Title))
            {
                this.Text = page.Title;
            }
        }

        /// <summary>
        /// Returns the page's control, building it only when the host WizardPage is still empty, so
        /// each page is created and bound once per wizard instance. The wait cursor covers that
        /// construction and is restored afterwards.
        /// </summary>
        private Office365SyncWizBasePage GetPageControl(O365SyncPageIDs pageID)
        {
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            WizardPage page = this.wizard1.Pages[(int)pageID];
            Office365SyncWizBasePage pageControl = null;
            if (page.Controls.Count == 0)
            {
                switch (pageID)
                {
                    case O365SyncPageIDs.O365SyncLoginPageControl:
                        pageControl = new Office365SyncLoginPage(this);
                        // Subscribed only here, so it happens once because the login page is built
                        // once.
                        CloudBackupConfigController.GetSignInAccountFinished += SetUpButtonsAfterGetSignInAccount;
                        break;
                    case O365SyncPageIDs.O365SyncConnectPageControl:
                        pageControl = new Office365SyncConnectPage();
                        m_connectPageInstance = pageControl as Office365SyncConnectPage;
                        break;
                    case O365SyncPageIDs.O365SyncDashboardPageControl:
                        pageControl = new Office365SyncDashboardSettingsPage();
                        m_DashboardsPageInstance = pageControl as Office365SyncDashboardSettingsPage;
                        break;
                    case O365SyncPageIDs.O365SyncFinishPageControl:
                        pageControl = new Office365SyncFinishPage();
                        break;
                    default:
                        break;
                }

                if (pageControl != null)
                {
                    pageControl.Name = pageID.ToString();
                    pageControl.Dock = DockStyle.Fill;
                    // Binding happens before the control is added, so the page already has the
                    // shared controller when it is first laid out.
                    pageControl.BindControls(Controller);
                    page.Controls.Add(pageControl);
                    page.Invalidate(true);
                }
            }

            this.Cursor = cursor;
            // On later calls the control built on the first call is returned.
            return page.Controls[0] as Office365SyncWizBasePage;
        }

        /// <summary>
        /// async void because it is called from an event handler. Completion of the dashboard sync
        /// is reported through Office365SyncFinished, not through this method.
        /// </summary>
        private async void HandleNextButtonEvent(int pageIndex, Office365SyncWizBasePage currentControl)
        {
            switch ((O365SyncPageIDs)pageIndex)
            {
                case O365SyncPageIDs.O365SyncLoginPageControl:
                    Navigate(O365SyncPageIDs.O365SyncConnectPageControl);
                    m_navigationPanel.SelectNextNode();
                    break;
                case O365SyncPageIDs.O365SyncConnectPageControl:
                    // Configuration is applied before moving on, so the dashboard page is
                    // initialised after the connect settings are set.
                    m_connectPageInstance.ConfigureOffice365Sync();
                    Navigate(O365SyncPageIDs.O365SyncDashboardPageControl);
                    m_navigationPanel.SelectNextNode();
                    break;
                case O365SyncPageIDs.O365SyncDashboardPageControl:
                    // Duplicate accounts block the sync, and the wizard stays on this page after
                    // the error message.
                    if (m_DashboardsPageInstance.DuplicateAccounts)
                    {
                        Sage.Zenvato.UI.ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("O365_Dashboards_Duplicate_Accounts"), ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // All three buttons are disabled while the sync runs, so Next, Back or
                        // Cancel cannot be pressed mid-sync; Office365SyncFinished turns them back
                        // on.
                        this.EnableButtons(false);
                        await m_DashboardsPageInstance.SyncOffice365Sync();
                    }
                    break;
                case O365SyncPageIDs.O365SyncFinishPageControl:
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Changes only Enabled, leaving visibility and the Next text as ButtonHelper last set
        /// them.
        /// </summary>
        private void EnableButtons(bool enableFlag)
        {
            this.wizard1.Button1.Enabled = enableFlag;
            this.wizard1.Button2.Enabled = enableFlag;
            this.wizard1.Button3.Enabled = enableFlag;
        }

        /// <summary>
        /// Controls whether the back, next, and cancel buttons are visible or enabled.
        /// </summary>
        /// <param name="backButtonFlag">Back button flag.</param>
        /// <param name="nextButtonFlag">Next button flag.</param>
        /// <param name="cancelButtonFlag">Cancel button flag.</param>
        /// <param name="nextButtonText">Text shown on the next button.</param>
        public void ButtonHelper(bool backButtonFlag, bool nextButtonFlag, bool cancelButtonFlag, string nextButtonText)
        {
            // Each button's Visible and Enabled values are tied to the same flag. For example, the
            // finish page passes false, true, false, so only Next shows, labelled "Finish".
            this.wizard1.Button1.Enabled = backButtonFlag;
            this.wizard1.Button1.Visible = backButtonFlag;

            this.wizard1.Button2.Enabled = nextButtonFlag;
            this.wizard1.Button2.Visible = nextButtonFlag;

            this.wizard1.Button3.Enabled = cancelButtonFlag;
            this.wizard1.Button3.Visible = cancelButtonFlag;

            // The text is applied even when Next is hidden, as in the failure case that passes an
            // empty string.
            this.wizard1.Button2.Text = nextButtonText;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Both static events would otherwise keep this form reachable and call into it after
            // it is closed. Removing a handler that was never added, such as when the login page
            // was never built, has no effect.
            Office365SyncDashboardSettingsPage.Office365SyncFinished -= Office365SyncFinished;
            CloudBackupConfigController.GetSignInAccountFinished -= SetUpButtonsAfterGetSignInAccount;
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes the form's design.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Office365SyncWizard));
            this.m_O365SyncLoginPageControl = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_O365SyncConnectPageControl = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_O365SyncFinishPageControl = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_O365SyncDashboardSettingsPageControl = new Sage.Zenvato.UI.Controls.WizardPage();
            this.stackedBorderPanel1.SuspendLayout();
            this.wizard1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // stackedBorderPanel1
            // 
            this.stackedBorderPanel1.Size = new System.Drawing.Size(848, 469);
            // 
            // wizard1
            // 
            this.wizard1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            // 009's Wizard has no RightToLeft layout (and no ButtonPanel/TabPanel to apply resources to): the
            // three buttons this wizard drives are Back, Next and Cancel, 009's PrevNextCancel.
            this.wizard1.ButtonLayout = Sage.Zenvato.UI.Controls.ButtonLayout.PrevNextCancel;
            this.wizard1.Controls.Add(this.m_O365SyncLoginPageControl);
            this.wizard1.Controls.Add(this.m_O365SyncConnectPageControl);
            this.wizard1.Controls.Add(this.m_O365SyncFinishPageControl);
            this.wizard1.Controls.Add(this.m_O365SyncDashboardSettingsPageControl);
            this.wizard1.Pages.AddRange(new Sage.Zenvato.UI.Controls.WizardPage[] {
            this.m_O365SyncLoginPageControl,
            this.m_O365SyncConnectPageControl,
            this.m_O365SyncDashboardSettingsPageControl,
            this.m_O365SyncFinishPageControl});
            // 
            // wizard1.ButtonPanel
            // 
            // 
            // wizard1.ButtonPanel.BottomBorder
            // 
            // 
            // wizard1.ButtonPanel.Panel1
            // 
            // 
            // wizard1.ButtonPanel.TopBorder
            // 
            this.wizard1.ShowButtonPanel = true;
            this.wizard1.ShowLeftNavPanel = true;
            this.wizard1.Size = new System.Drawing.Size(838, 412);
            // 
            // wizard1.TabPanel
            // 
            // 
            // wizard1.TabPanel.BottomBorder
            // 
            // 
            // wizard1.TabPanel.ClientPanel
            // 
            // 
            // wizard1.TabPanel.RightPanel
            // 
            // 
            // wizard1.TabPanel.TopBorder
            // 
            // 
            // m_Icon
            // 
            this.m_Icon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Icon.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_Icon.Image = ((System.Drawing.Image)(resources.GetObject("m_Icon.Image")));
            this.m_Icon.Location = new System.Drawing.Point(0, 0);
            this.m_Icon.Size = new System.Drawing.Size(838, 44);
            // (m_advisorNotificationIcon: 009's BaseWizardView, this wizard's base, has no advisor icon to place.)
            // 
            // m_O365SyncLoginPageControl
            // 
            resources.ApplyResources(this.m_O365SyncLoginPageControl, "m_O365SyncLoginPageControl");
            this.m_O365SyncLoginPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_O365SyncLoginPageControl.GradientBackgroundEnabled = false;
            this.m_O365SyncLoginPageControl.HelpID = 0;
            this.m_O365SyncLoginPageControl.Location = new System.Drawing.Point(206, 0);
            this.m_O365SyncLoginPageControl.Name = "m_O365SyncLoginPageControl";
            this.m_O365SyncLoginPageControl.PageIcon = null;
            this.m_O365SyncLoginPageControl.Size = new System.Drawing.Size(632, 364);
            this.m_O365SyncLoginPageControl.TabIndex = 1;
            this.m_O365SyncLoginPageControl.Title = null;
            // 
            // m_O365SyncConnectPageControl
            // 
            resources.ApplyResources(this.m_O365SyncConnectPageControl, "m_O365SyncConnectPageControl");
            this.m_O365SyncConnectPageControl.GradientBackgroundEnabled = false;
            this.m_O365SyncConnectPageControl.HelpID = 0;
            this.m_O365SyncConnectPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_O365SyncConnectPageControl.Name = "m_O365SyncConnectPageControl";
            this.m_O365SyncConnectPageControl.PageIcon = null;
            this.m_O365SyncConnectPageControl.Size = new System.Drawing.Size(308, 90);
            this.m_O365SyncConnectPageControl.TabIndex = 2;
            this.m_O365SyncConnectPageControl.Title = null;
            // 
            // m_O365SyncFinishPageControl
            // 
            resources.ApplyResources(this.m_O365SyncFinishPageControl, "m_O365SyncFinishPageControl");
            this.m_O365SyncFinishPageControl.GradientBackgroundEnabled = false;
            this.m_O365SyncFinishPageControl.HelpID = 0;
            this.m_O365SyncFinishPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_O365SyncFinishPageControl.Name = "m_O365SyncFinishPageControl";
            this.m_O365SyncFinishPageControl.PageIcon = null;
            this.m_O365SyncFinishPageControl.Size = new System.Drawing.Size(308, 90);
            this.m_O365SyncFinishPageControl.TabIndex = 4;
            this.m_O365SyncFinishPageControl.Title = null;
            // 
            // m_O365SyncDashboardSettingsPageControl
            // 
            resources.ApplyResources(this.m_O365SyncDashboardSettingsPageControl, "m_O365SyncDashboardSettingsPageControl");
            this.m_O365SyncDashboardSettingsPageControl.GradientBackgroundEnabled = false;
            this.m_O365SyncDashboardSettingsPageControl.HelpID = 0;
            this.m_O365SyncDashboardSettingsPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_O365SyncDashboardSettingsPageControl.Name = "m_O365SyncDashboardSettingsPageControl";
            this.m_O365SyncDashboardSettingsPageControl.PageIcon = null;
            this.m_O365SyncDashboardSettingsPageControl.Size = new System.Drawing.Size(308, 90);
            this.m_O365SyncDashboardSettingsPageControl.TabIndex = 3;
            this.m_O365SyncDashboardSettingsPageControl.Title = null;
            // 
            // Office365SyncWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.ClientSize = new System.Drawing.Size(848, 469);
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Office365SyncWizard";
            this.PageIcon = ((System.Drawing.Image)(resources.GetObject("$this.PageIcon")));
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sage 50";
            this.stackedBorderPanel1.ResumeLayout(false);
            this.wizard1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
