/*
 * Runs a six-step setup wizard whose page controls are built only when first needed. Navigate
 * moves wizard1 to an index, then GetPageControl creates that page's control on the first visit,
 * binds it to the shared controller and calls InitPage. The enum values also serve as indexes into
 * wizard1.Pages and into the left navigation list, so all three must keep the designer's order.
 * Next, Back and Cancel clicks are handled by hand in OnWizardButtonClick. The account and tax
 * mapping pages report through static events, which lock navigation while mapping runs and advance
 * the wizard on success. The last visited page is restored from the controller's saved preferences
 * when the form is shown and saved back when it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.NavigationPanel;
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BelviVan.UI
{
    /// <summary>
    /// Imports & Exports from and to BelviVan
    /// </summary>
    public partial class SetupBelviVanWizard : BaseWizardView
    {
        #region Class Events
        /// <summary>
        /// Belvivan wizard completed.
        /// </summary>
        public static event EventHandler WizardComplete;
        /// <summary>
        /// A value indicating which page should be navigated.
        /// </summary>
        /// <remarks>If you add a new one, insert it in order, before FinishPageControl, which should always remain last.</remarks>
        public enum BelviVanCompanySharePageIDs
        {
            /// <summary>
            /// Intro
            /// </summary>
            IntroductionPageControl = 0,
            /// <summary>
            /// Select company
            /// </summary>
            SelectCompanyPageControl,
            /// <summary>
            /// Setup accounts
            /// </summary>
            SetupAccountsPageControl,
            /// <summary>
            /// Setup taxes
            /// </summary>
            SetupTaxesPageControl,
            /// <summary>
            /// Upload customers
            /// </summary>
            UploadCustPageControl,
            /// <summary>
            /// Finish
            /// </summary>
            FinishPageControl,
        }

        #endregion

        #region Class Members
        /// <summary>
        /// Left-hand task list whose node indexes mirror the page enum, so each SelectNextNode or
        /// SelectPreviousNode call below is paired with a Navigate to the matching page.
        /// </summary>
        private NavigationListView m_navigationPanel;
        /// <summary>
        /// Fixed set of navigation nodes, one per wizard page, loaded into m_navigationPanel in the
        /// constructor.
        /// </summary>
        private BelviVanWizardNavigationListDefinition m_fixedNavigationListDef;
        /// <summary>
        /// Shared controller that every page receives through BindControls; it also holds the saved
        /// preferences read and written here: the company, the last page and the completion flag.
        /// </summary>
        private SetupBelviVanController m_Controller;

        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">Controller</param>
        public SetupBelviVanWizard(SetupBelviVanController controller)
        {
            // Initialize controls
            this.InitializeComponent();

            // Initialize the navigation panel
            //
            m_navigationPanel = new NavigationListView();
            // Clicking a node goes straight to that page through m_navigationPanel_NodeSelected,
            // bypassing the Next and Back handling in OnWizardButtonClick.
            m_navigationPanel.NodeSelected += new NodeClickedDelegate(this.m_navigationPanel_NodeSelected);
            m_navigationPanel.Dock = DockStyle.Fill;
            m_navigationPanel.Name = "m_navigationPanel";
            m_navigationPanel.AutoScroll = true;
            m_navigationPanel.CurrentNavigationMode = NavigationMode.Task;

            // Use a fixed navigation list to match the Wizard Pages
            //
            m_fixedNavigationListDef = new BelviVanWizardNavigationListDefinition();
            // The nodes must exist before SelectNode at the end of this constructor and before
            // EnableNode in RestoreWizard.
            m_navigationPanel.SetListFromDefinition(m_fixedNavigationListDef);

            // Add the navigation panel to the wizard's left navigation panel
            //
            this.wizard1.LeftNavPanel.Controls.Add(m_navigationPanel);
            m_navigationPanel.TabStop = false;  //Removed multiple tab stops.
            this.wizard1.LeftNavPanel.TabStop = false;  //Removed multiple tab stops.

            // Title and Icon
            Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Title");
            // BelviVan Wizard HelpLevel = 18801
            wizard1.HelpLink.Visible = true;
            HelpLevel = 18801;

            Page_Title_Label.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.PageTitle");

            // Must be assigned before the Navigate call below, because GetPageControl passes
            // Controller to BindControls when it builds the introduction page.
            m_Controller = controller;

            // Attach wizard events
            //
            wizard1.OnWizardButtonClick +=
                        new WizardButtonEventHandler(this.OnWizardButtonClick);

            wizard1.HelpLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_helpLink_LinkClicked);

            // Subscribe to the account mapping events
            SetupAccountsPageControl.AccountMappingStartedEvent += SetupAccountsPageControl_AccountMappingStartedEvent;
            // These events are static on the page types, so the handlers are removed again in
            // SetupBelviVanWizard_FormClosed; without that, a closed wizard would stay referenced
            // and keep receiving events.
            SetupAccountsPageControl.AccountMappingFinishedEvent += SetupAccountsPageControl_AccountMappingFinishedEvent;

            // Subscribe to the tax mapping events
            SetupTaxesPageControl.MapDataStarted += new EventHandler(SetupTaxesPageControl_Started);
            SetupTaxesPageControl.MapDataCompleted += new EventHandler<bool>(this.SetupTaxesPageControl_MapDataCompleted);


            // Prepare Intro page for first go-around
            IntroductionPageAdjustments();

            // Opens on the introduction page; OnShown later calls RestoreWizard, which may move to
            // the saved page.
            Navigate(BelviVanCompanySharePageIDs.IntroductionPageControl);
            this.m_navigationPanel.SelectNode(Convert.ToInt32(BelviVanWizardNavigationListDefinition.BelviVanWizardPageIDs.Introduction));
        }

        #endregion
        #region Methods

        /// <summary>
        /// Copies a page's title into the window caption; a null page or an empty title leaves the
        /// caption unchanged.
        /// </summary>
        private void UpdateOnChange(WizardPage page)
        {
            if ((page != null) && !string.IsNullOrEmpty(page.Title))
            {
                Text = page.Title;
            }
        }

        /// <summary>
        /// Returns the content control of the page at pageID, creating and binding it on the first
        /// request and reusing it afterwards. Returns null when creation fails or the page has no
        /// control. The wait cursor is shown while the page is built and is restored in finally,
        /// even on failure.
        /// </summary>
        private SetupBelviVanWizardBasePageControl GetPageControl(BelviVanCompanySharePageIDs pageID)
        {
            Cursor previousCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            // Page index and enum value must match: the designer adds the pages in the same order
            // as BelviVanCompanySharePageIDs, so reordering either one breaks this lookup.
            WizardPage page = wizard1.Pages[(int)pageID];

            try
            {
                SetupBelviVanWizardBasePageControl ctl = null;

                // Only need to make the page once, keep it and set the visibility.
                if (page.Controls.Count == 0)
                {
                    // Each case creates one page type. The upload and finish pages also get their
                    // events wired here, which happens once per wizard because a page is only
                    // created on its first visit.
                    switch (pageID)
                    {
                        case BelviVanCompanySharePageIDs.IntroductionPageControl:
                            ctl = new IntroductionPageControl();
                            break;

                        #region Account settings

                        case BelviVanCompanySharePageIDs.SelectCompanyPageControl:
                            ctl = new SelectCompanyPageControl();
                            break;

                        case BelviVanCompanySharePageIDs.SetupAccountsPageControl:
                            ctl = new SetupAccountsPageControl();
                            break;

                        case BelviVanCompanySharePageIDs.SetupTaxesPageControl:
                            ctl = new SetupTaxesPageControl();
                            break;

                        case BelviVanCompanySharePageIDs.UploadCustPageControl:
                            UploadPageControl syncCustomerPage = new UploadPageControl();
                            syncCustomerPage.OnUploadTransactions += this.syncCustomerPage_OnUploadTransactions;
                            ctl = syncCustomerPage;
                            break;

                        case BelviVanCompanySharePageIDs.FinishPageControl:
                            FinishPageControl finishPage = new FinishPageControl();
                            finishPage.OnDownloadTransactions += this.finishPage_OnDownloadTransactions;
                            ctl = finishPage;
                            break;

                        #endregion
                    }

                    // ctl stays null only for a pageID outside the enum; the page then stays empty
                    // and the method returns null.
                    if (ctl != null)
                    {
                        ctl.Name = pageID.ToString();
                        ctl.Dock = DockStyle.Fill;
                        // Every page is bound to the same controller instance.
                        ctl.BindControls(this.Controller);
                        page.Controls.Add(ctl);
                        // Control may have been created before the text changed.
                        page.Invalidate(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while creating or binding a page shows an error, logs the
                // exception and closes the wizard. The return below still checks the page's
                // children, so a page left empty yields null.
                ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("BelviVan.DownloadSummary.Status.WebExceptionError.Default"), MessageBoxIcon.Error);
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.ImportError,
                    "SetupBelviVanWizard unexpected \n{0}", ex.ToString());
                Close();
            }
            finally
            {
                this.Cursor = previousCursor;
            }

            // The first child is the control added above; the as cast yields null if the child is
            // some other type.
            return page.Controls.Count > 0 ? page.Controls[0] as SetupBelviVanWizardBasePageControl : null;
        }

        #endregion
        #region Event handlers

        /// <summary>
        /// Opens a modal DownloadSummaryPage constructed with true and disposes it once the dialog
        /// returns.
        /// </summary>
        private void syncCustomerPage_OnUploadTransactions(object sender, EventArgs e)
        {
            using (DownloadSummaryPage downloadSummaryPage = new DownloadSummaryPage(true))
            {
                // Assign the OAuth so the BelviVanHttp class can use it for authentication
                downloadSummaryPage.OAuth = this.Controller.OAuth;
                downloadSummaryPage.ShowDialog(this);
            }
        }

        /// <summary>
        /// Records the download choice for DownloadSelectedAndFinished, then closes with OK so that
        /// SetupBelviVanWizard_FormClosing does not ask for cancel confirmation.
        /// </summary>
        private void finishPage_OnDownloadTransactions(object sender, EventArgs e)
        {
            DownloadSelectedAndFinished = true;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Reopens the wizard at a saved page index. It first runs the company check against the
        /// first controller company, which may close the form. It then enables navigation nodes up
        /// to the allowed page and selects and navigates to restoreToPageID.
        /// </summary>
        private void RestoreWizard(int restoreToPageID)
        {
            if (this.IsDesignMode)
            {
                return;
            }

            List<BelviVanCompany> listCompanies = this.Controller.Companies;

            //check for company matching last sync company
            ValidateCompanyLastSyncGUID(listCompanies.First().GUID.ToString());  //first() equates to OperativeCompany( eg: companies[0])

            // The wizard is hidden while its nodes are enabled and is shown again before
            // navigating.
            this.wizard1.Visible = false;
            int maxRestorePage;

            // Example: if WizardCompleted is false and restoreToPageID is 3, nodes 0 to 3 are
            // enabled. Once the wizard is completed, nodes 0 to 5 are enabled and the wizard still
            // opens at page 3.
            if (Controller.BelviVanSysPrefs.WizardCompleted)
            {
                // Setup wizard is finished, allow navigation to all pages.
                maxRestorePage = (int)BelviVanCompanySharePageIDs.FinishPageControl;
            }
            else
            {
                // Only restore up to the last visited page
                //
                maxRestorePage = restoreToPageID;
            }

            // Make sure all appropriate nodes are enabled
            for (int index = 0;
                    (index <= (int)BelviVanCompanySharePageIDs.FinishPageControl) && (index <= maxRestorePage);
                        index++)
            {
                // The loop is also capped at FinishPageControl, so a saved index above 5 enables
                // no extra nodes.
                this.m_navigationPanel.EnableNode(index, true);
            }

            this.wizard1.Visible = true;
            this.m_navigationPanel.SelectNode(restoreToPageID);
            this.Navigate((BelviVanCompanySharePageIDs)restoreToPageID);
        }

        /// <summary>
        /// Navigates on enum.
        /// </summary>
        /// <param name="pageID">Page ID.</param>
        public void Navigate(BelviVanCompanySharePageIDs pageID)
        {
            // The wizard switches to the page index before its control exists. InitPage then runs
            // on every visit, not only on the first.
            this.wizard1.Navigate((int)pageID);
            SetupBelviVanWizardBasePageControl ctl = GetPageControl(pageID);
            if (ctl != null)
            {
                ctl.InitPage();
            }
        }

        /// <summary>
        /// Called by the SetupBelviVanWizard when it is complete.
        /// </summary>
        public void OnBelviVanWizardComplete()
        {
            // WizardComplete is static, so subscribers hear completion from any wizard instance;
            // the null check skips raising it when nobody has subscribed.
            if (WizardComplete != null)
            {
                WizardComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when Show is called.
        /// </summary>
        /// <param name="e">EventArgs.</param>
        protected override void OnShown(EventArgs e)
        {
            // Runs after the form is first displayed, so a company mismatch message raised in
            // RestoreWizard appears over the visible wizard. LastWizardPage is the index saved in
            // SetupBelviVanWizard_FormClosed.
            this.RestoreWizard(Controller.BelviVanSysPrefs.LastWizardPage);
        }

        private void OnWizardButtonClick(object sender, WizardButtonEventArgs e)
        {
            // NavigateManually leaves every page change to this handler, so each transition goes
            // through Navigate, which creates and initializes the page.
            e.NavigateManually = true;
            // The current page's control is fetched first so that the Next handling can read from
            // it, for example the selected company.
            SetupBelviVanWizardBasePageControl page = this.GetPageControl((BelviVanCompanySharePageIDs)e.CurrentIndex);

            // Cancel only closes the form; the confirmation prompt comes from
            // SetupBelviVanWizard_FormClosing, and only if DialogResult is Cancel at that point.
            if (e.Button == WizardButton.Cancel)
            {
                // Close the wizard
                Close();
            }
            else if (e.Button == WizardButton.Next)
            {
                // Let the specific wizard page class take care of transitioning to the actual next wizard page
                HandleNextButtonEvent(e.CurrentIndex, page);
            }
            else if (e.Button == WizardButton.Back)
            {
                // Transition to previous page
                if (e.CurrentIndex == (int)BelviVanCompanySharePageIDs.SelectCompanyPageControl)
                {
                    // Returning to the introduction also restores its own button layout, which
                    // hides Button1.
                    Navigate(BelviVanCompanySharePageIDs.IntroductionPageControl);
                    m_navigationPanel.SelectPreviousNode();
                    this.IntroductionPageAdjustments();
                }
                else
                {
                    // Leaving the finish page resets Button2, which FinishPageAdjustments had
                    // turned into Finish.
                    if (e.CurrentIndex == (int)BelviVanCompanySharePageIDs.FinishPageControl)
                    {
                        DefaultButtonLayout();
                    }
                    m_navigationPanel.SelectPreviousNode();
                    // Example: Back on page 4 (UploadCustPageControl) selects the previous node
                    // and navigates to page 3.
                    Navigate((BelviVanCompanySharePageIDs)(e.CurrentIndex - 1));
                }
            }
        }

        private void m_navigationPanel_NodeSelected(NodeClickedArguments args)
        {
            // Node values are cast straight to the page enum, so each node's Value must equal its
            // page index.
            BelviVanCompanySharePageIDs currentPage = (BelviVanCompanySharePageIDs)args.Node.Value;

            if (currentPage == BelviVanCompanySharePageIDs.IntroductionPageControl)
            {
                this.IntroductionPageAdjustments();
            }
            else if (currentPage == BelviVanCompanySharePageIDs.FinishPageControl)
            {
                FinishPageAdjustments();
            }
            else
            {
                DefaultButtonLayout();
            }

            this.Navigate(currentPage);
        }

        /// <summary>
        /// Mapping may report from another thread; when InvokeRequired is true, the method runs
        /// itself again on the UI thread before it touches any controls.
        /// </summary>
        private void SetupAccountsPageControl_AccountMappingStartedEvent(object sender, EventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetupAccountsPageControl_AccountMappingStartedEvent(sender, args)));
                return;
            }

            this.EnableNavigation(false);
        }

        private void SetupAccountsPageControl_AccountMappingFinishedEvent(object sender, bool success)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetupAccountsPageControl_AccountMappingFinishedEvent(sender, success)));
                return;
            }

            // On success navigation is unlocked and the wizard moves on to the taxes page. On
            // failure only Button3 is re-enabled, so the other buttons and the left panel stay
            // disabled.
            if (success)
            {
                this.EnableNavigation(true);
                m_navigationPanel.SelectNextNode();
                Navigate(BelviVanCompanySharePageIDs.SetupTaxesPageControl);
            }
            else
            {
                this.wizard1.Button3.Enabled = true;
            }
        }

        /// <summary>
        /// Process for the FormClosed event.
        /// </summary>
        /// <param name="sender">Method Sender</param>
        /// <param name="e">Method Arguments</param>
        private void SetupBelviVanWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the current index so that RestoreWizard can reopen there; this runs on every
            // close, including cancel and a company mismatch.
            Controller.BelviVanSysPrefs.LastWizardPage = this.wizard1.Index;

            Controller.BelviVanSysPrefs.Save();

            // Unwire the account mapping event handlers
            SetupAccountsPageControl.AccountMappingStartedEvent -= SetupAccountsPageControl_AccountMappingStartedEvent;
            SetupAccountsPageControl.AccountMappingFinishedEvent -= SetupAccountsPageControl_AccountMappingFinishedEvent;

            // Unwire the tax mapping event handlers
            SetupTaxesPageControl.MapDataStarted -= new EventHandler(SetupTaxesPageControl_Started);
            // Removing with a new delegate works because delegates compare equal when their target
            // and method match.
            SetupTaxesPageControl.MapDataCompleted -= new EventHandler<bool>(this.SetupTaxesPageControl_MapDataCompleted);
        }

        /// <summary>
        /// Unlike the account handler, this one re-enables all navigation even on failure; only
        /// success moves on to the upload page.
        /// </summary>
        private void SetupTaxesPageControl_MapDataCompleted(object sender, bool success)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetupTaxesPageControl_MapDataCompleted(sender, success)));
                return;
            }

            this.EnableNavigation(true);

            // Undoes the wait cursor set in SetupTaxesPageControl_Started.
            this.wizard1.Cursor = this.DefaultCursor;
            if (success)
            {
                m_navigationPanel.SelectNextNode();
                Navigate(BelviVanCompanySharePageIDs.UploadCustPageControl);
            }
        }

        private void SetupTaxesPageControl_Started(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetupTaxesPageControl_Started(sender, e)));
                return;
            }

            this.EnableNavigation(false);

            this.wizard1.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Process for the Form Closing event.
        /// </summary>
        /// <param name="sender">Method Sender</param>
        /// <param name="e">Method Arguments</param>
        private void SetupBelviVanWizard_FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // check if we're Cancelled
            if (DialogResult == DialogResult.Cancel)
            {
                // anything but Yes cancels the close
                if (DialogResult.Yes != MessageBox.Show(this, ResourceManager.Instance.GetString("BelviVan.SetupWizard.CancelWarning"), ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), MessageBoxButtons.YesNo))
                {
                    e.Cancel = true; // cancel the cancel, if you would
                }
            }
        }

        /// <summary>
        /// Show help.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void m_helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens help at HelpLevel, set in the constructor, for this window's handle.
            ShowOurHelp(this.Handle.ToInt32(), this.HelpLevel);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Performs logic associated with the user's action of clicking the next button.
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="currentControl"></param>

        private void HandleNextButtonEvent(int pageIndex, SetupBelviVanWizardBasePageControl currentControl)
        {
            // Cases are keyed on the page the user is leaving; an index outside the enum does
            // nothing.
            switch ((BelviVanCompanySharePageIDs)pageIndex)
            {
                default:
                    {
                        return;
                    }
                case BelviVanCompanySharePageIDs.IntroductionPageControl:
                    {
                        Navigate(BelviVanCompanySharePageIDs.SelectCompanyPageControl);
                        m_navigationPanel.SelectNextNode();
                        DefaultButtonLayout();
                        break;
                    }
                case BelviVanCompanySharePageIDs.SelectCompanyPageControl:
                    {
                        // The cast holds because GetPageControl creates a SelectCompanyPageControl
                        // for this index.
                        SelectCompanyPageControl companyPage = (SelectCompanyPageControl)currentControl;

                        ValidateCompanyLastSyncGUID(companyPage.CompSelection.GUID.ToString());
                        // ValidateCompanyLastSyncGUID reports a mismatch only by setting
                        // DialogResult to OK and closing, so this check keeps the rejected company
                        // from being saved.
                        if (DialogResult == DialogResult.OK)
                        {
                            // The wizard was closed after a company mismatch.
                            break;
                        }

                        // Saving the company here makes later checks in
                        // ValidateCompanyLastSyncGUID compare against this selection.
                        Controller.BelviVanSysPrefs.Company = companyPage.CompSelection.GUID.ToString();
                        Controller.BelviVanSysPrefs.Save();
                        m_navigationPanel.SelectNextNode();
                        Navigate(BelviVanCompanySharePageIDs.SetupAccountsPageControl);
                        break;
                    }
                case BelviVanCompanySharePageIDs.SetupAccountsPageControl:
                    {
                        this.m_navigationPanel.SelectNextNode();
                        Navigate(BelviVanCompanySharePageIDs.SetupTaxesPageControl);
                        break;
                    }
                case BelviVanCompanySharePageIDs.SetupTaxesPageControl:
                    {
                        m_navigationPanel.SelectNextNode();
                        Navigate(BelviVanCompanySharePageIDs.UploadCustPageControl);
                        break;
                    }
                case BelviVanCompanySharePageIDs.UploadCustPageControl:
                    {
                        m_navigationPanel.SelectNextNode();
                        Navigate(BelviVanCompanySharePageIDs.FinishPageControl);
                        // Buttons are adjusted after navigating, so Button2 shows Finish while the
                        // finish page is displayed.
                        FinishPageAdjustments();
                        break;
                    }
                case BelviVanCompanySharePageIDs.FinishPageControl:
                    {
                        // Raises the static completion event before closing. FinishPageAdjustments
                        // gave Button2 DialogResult OK, so this close does not trigger the cancel
                        // prompt.
                        OnBelviVanWizardComplete();
                        Close();
                        break;
                    }
            }
        }

        /// <summary>
        /// Fix-up the buttons on the Finish page.
        /// </summary>
        private void FinishPageAdjustments()
        {
            // Button2 becomes Finish and carries DialogResult OK; Button3 is hidden and disabled.
            wizard1.Button1.Enabled = true;
            wizard1.Button1.Visible = true;
            wizard1.Button2.Text = "&Finish";
            wizard1.Button2.DialogResult = DialogResult.OK;
            wizard1.Button2.Enabled = true;
            wizard1.Button2.Visible = true;
            wizard1.Button3.Enabled = false;
            wizard1.Button3.Visible = false;
        }

        private void IntroductionPageAdjustments()
        {
            // Same as DefaultButtonLayout, except that Button1 is hidden and disabled on the first
            // page.
            wizard1.Button1.Enabled = false;
            wizard1.Button1.Visible = false;
            wizard1.Button2.Text = "&Next >";
            wizard1.Button2.DialogResult = DialogResult.None;
            wizard1.Button2.Enabled = true;
            wizard1.Button2.Visible = true;
            wizard1.Button3.Enabled = true;
            wizard1.Button3.Visible = true;
        }

        private void DefaultButtonLayout()
        {
            wizard1.Button1.Enabled = true;
            wizard1.Button1.Visible = true;
            wizard1.Button2.Text = "&Next >";
            wizard1.Button2.DialogResult = DialogResult.None;
            wizard1.Button2.Enabled = true;
            wizard1.Button2.Visible = true;
            wizard1.Button3.Enabled = true;
            wizard1.Button3.Visible = true;
        }

        /// <summary>
        /// Locks or unlocks all three buttons and the left panel together while mapping runs.
        /// </summary>
        private void EnableNavigation(bool enable)
        {
            this.wizard1.Button1.Enabled = enable;
            this.wizard1.Button2.Enabled = enable;
            this.wizard1.Button3.Enabled = enable;
            this.wizard1.LeftNavPanel.Enabled = enable;
        }

        /// <summary>
        /// Closes the wizard when a saved company exists, is not Guid.Empty, and differs from
        /// strGUID. With no saved company, or with Guid.Empty saved, any strGUID passes.
        /// </summary>
        private void ValidateCompanyLastSyncGUID(string strGUID)
        {
            if (!string.IsNullOrEmpty(this.Controller.BelviVanSysPrefs.Company))
            {
                string lastSyncGUID = this.Controller.BelviVanSysPrefs.Company;
                // Example: if the saved company is A and strGUID is B, the error is shown and the
                // wizard closes with OK.
                if((lastSyncGUID.CompareTo(Guid.Empty.ToString()) != 0) && (this.Controller.BelviVanSysPrefs.Company.CompareTo(strGUID) != 0))
                {
                    ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("BelviVan.SetupWizard.CompanySelect.MatchError"), MessageBoxIcon.Error);
                    // DialogResult OK both skips the cancel prompt in
                    // SetupBelviVanWizard_FormClosing and tells HandleNextButtonEvent that the
                    // wizard has closed.
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
            }
        }

        #endregion

        private SetupBelviVanController Controller
        {
            get { return this.m_Controller; }
        }

        /// <summary>
        /// Set to true only by finishPage_OnDownloadTransactions.
        /// </summary>
        public bool DownloadSelectedAndFinished { get; set; }
    }
}
