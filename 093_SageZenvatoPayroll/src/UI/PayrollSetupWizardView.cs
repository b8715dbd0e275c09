/*
 * A payroll setup wizard form that shows page controls in a wizard next to a navigation tree, and
 * works in either a first-time Setup mode or an Edit mode. The constructor loads the controller's
 * saved model and uses its bookmarks to choose the mode. OnShown takes a chain of single-user
 * locks and then restores the saved position. Page controls are created lazily and cached by page
 * ID. They are bound to the controller and added to their wizard page when first shown. Button
 * clicks push bound data into the model and hand navigation to the navigation director. On close
 * the user may be asked to save progress and bookmarks, and OnClosed then releases every lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.UI.Controls.NavigationPanel;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Payroll.UI
{
	[Dialog(DialogID.PayrollSetupWizard)]
	public class PayrollSetupWizardView : BaseWizardView, IPepTracking
	{
		#region Controls
		private NavigationListView m_navigationPanel;
		private PayrollSetupWizardNavigationListDefinition m_fixedNavigationListDef;
		private Dictionary<PayrollWizardPageIDs, PayrollSetupWizardBasePageControl> m_pageDictionary;

		/// <summary>
		/// Picks one of two fixed category strings from the current WizardContext: the Edit string
		/// in Edit mode and the Setup string otherwise.
		/// </summary>
		public string CategoryName
		{
			get
			{
				string name = "Sage.Zenvato.Payroll.UI.PayrollSetupWizardView.Setup";
				if (this.WizardContext == PayrollSetupWizardContext.Edit)
					name = "Sage.Zenvato.Payroll.UI.PayrollSetupWizardView.Edit";
				return name;
			}
		}
		#endregion

		#region Events
        
        public event BenefitHandler BenefitExceptionHandler;

        /// <summary>
        /// Raises BenefitExceptionHandler with this view as sender. The null check means nothing
        /// happens when no handler is attached.
        /// </summary>
        public void OnBenefitException(BenefitArgs args)
        {
            if (BenefitExceptionHandler != null)
            {
                BenefitExceptionHandler(this, args);
            }
        }
        #region FinishedEvent
        public delegate void FinishedEventHandler(object sender, EventArgs e);

        public event FinishedEventHandler FinishedEvent;

        /// <summary>
        /// Raises FinishedEvent with null event arguments, so handlers must not read the args.
        /// Called from the Finish button handler before the save.
        /// </summary>
        private void FireFinished()
        {
            if (FinishedEvent != null)
            {
                FinishedEvent(this, null);
            }
        }
        #endregion

        #region SaveForLaterEvent
        public delegate void SaveForLaterEventHandler(object sender, EventArgs e);

        public event SaveForLaterEventHandler SaveForLaterEvent;

        private void FireSaveForLater()
        {

            if (SaveForLaterEvent != null)
            {
                SaveForLaterEvent(this, null);
            }
        }
        #endregion

		#endregion

		#region members
        private PayrollSetupWizardController m_controller;
        /// <summary>
        /// Set once in the constructor, and true only when both saved bookmarks are 0.
        /// </summary>
        private bool m_firstTime;

        private bool m_autoAddPage; //indicates that the next page added was auto-added
        /// <summary>
        /// When true, SaveForLater saves even if the current page fails ValidatePage.
        /// </summary>
        private bool m_cancelNextPage;

        public enum PayrollSetupWizardContext
        {
            Setup = 0,
            Edit = 1
        }
        /// <summary>
        /// Fixed in the constructor from the saved highest-page bookmark. Initialize, the page
        /// factory, button layout and close handling all branch on it.
        /// </summary>
        private PayrollSetupWizardContext m_context;
        private PayrollSetupWizardNavigationDirector m_navDirector;
        /// <summary>
        /// Defaults to the home page. Outside design mode the constructor overwrites it with the
        /// requested initial page, and OnShown passes it to RestoreWizard.
        /// </summary>
        private int m_restoreToPageID = (int)PayrollWizardPageIDs.Home;

        /// <summary>
        /// Category and key under which SaveForLater stores the current page's unique name in Setup
        /// mode, and where RestoreWizard reads it back.
        /// </summary>
        const string m_viewCategoryName = "PayrollSetupWizardView";
        const string m_viewSubcategoryName = "ResumePageName";
        /// <summary>
        /// Null until HasCurrentPayrollSubscription first computes it; the first result is then
        /// cached for the life of the view.
        /// </summary>
        private bool? m_hasCurrentPayrollSubscription;

        private System.ComponentModel.IContainer components;

		private WizardPage m_homePage;//PayrollWizardPageIDs.Home = 0
        private WizardPage m_nextStepsPage;
		private WizardPage m_glAcctEmployeePage;
		private WizardPage m_glAcctCompanyPage;
		private WizardPage m_glBenefitSummaryPage;
		private WizardPage m_setupBenefitsPage;
		private WizardPage m_vacationPage;
		private WizardPage m_retirementPage;
		private WizardPage m_retirementPagePg1;
		private WizardPage m_retirementPagePg2;
		private WizardPage m_sickPage;
		private WizardPage m_enterCompanyInformation;
        private WizardPage m_choosePayrollOptionsPage;
		private WizardPage m_chooseOtherPayrollOptionsPage;
        private WizardPage m_flexibleSpendingAccountPage1;
        private WizardPage m_flexibleSpendingAccountPage2;
        private WizardPage m_insuranceIntroPage;
        private WizardPage m_insuranceTypePage;
        private WizardPage m_insuranceDetailPage;
        private WizardPage m_setupTaxesPage;
        private WizardPage m_payTypesPage;
        private WizardPage m_setupTaxesPage2;
        private WizardPage m_setupTaxesEditMode;
        private WizardPage m_testPage;
        private WizardPage m_finished;
        private WizardPage m_assignTaxFieldMain;
        private WizardPage m_fieldOrder;
        #endregion

        #region Singleton Locking Area

        SingleUserAccess m_payrollSetupWizardArea = new SingleUserAccess(SingleUserAccess.Area.PrSetupWizard); // New paysetup wizard area

        //protecting anything we open in maintenance mode when Paysetup wizard is opened
        SingleUserAccess m_payrollGeneralArea = new SingleUserAccess(SingleUserAccess.Area.PayrollGeneral);
        /// <summary>
        /// Created here but only started in OnShown; OnClosed calls End on each whether or not its
        /// Start succeeded.
        /// </summary>
        SingleUserAccess m_employeeMaintenanceArea = new SingleUserAccess(SingleUserAccess.Area.PayrollEmployeeMaintenance);
        SingleUserAccess m_payrollEntryArea = new SingleUserAccess(SingleUserAccess.Area.PayrollEntry);
        SingleUserAccess m_priteBexArea = new SingleUserAccess(SingleUserAccess.Area.PriteBexSync);

        #endregion

		/// <summary>
		/// Default constructor starting at page ID 0.
		/// </summary>
		public PayrollSetupWizardView()
			: this(0)
		{
		}

		/// <summary>
		/// The order matters. The controller must Load before its model's bookmarks are read, and
		/// the context must be set before Initialize, which picks the title and the navigation
		/// definition by context.
		/// </summary>
		public PayrollSetupWizardView(int initialPageID)
			: base()
		{
			InitializeComponent();
            
			m_pageDictionary = new Dictionary<PayrollWizardPageIDs, PayrollSetupWizardBasePageControl>();

			m_navDirector = new PayrollSetupWizardNavigationDirector(this);

            m_controller = new PayrollSetupWizardController(this);
            m_controller.Load();
            // Binding is suspended straight after loading; pages bind themselves later through
            // BindControls in GetPageControl.
            m_controller.CurrentBindingAgent.SuspendBinding();
            
            if (!IsDesignMode)
            {
                // Assign m_firstTime based on the state of the saved model.
                this.FirstTime = (m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark == 0 && m_controller.PayrollSetupWizardModel.LastCurrentPageBookmark == 0);

                // A highest-page bookmark of exactly 27 opens the view in Edit mode. The Finish
                // handler writes 27 only after a Setup finish at wizard index 24. Any other value,
                // including 0 for a new company, opens Setup.
                if (m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark == 27)
                    m_context = PayrollSetupWizardContext.Edit;
                else
                    m_context = PayrollSetupWizardContext.Setup;

                m_restoreToPageID = initialPageID;
            }
            
			// Builds the navigation panel, so it must run before the home node is selected below.
			Initialize();

			// The home page control is created, bound and initialised up front. UpdateButtons in
			// OnShown reads the current page's first control and needs a control in place.
			if (!IsDesignMode)
			{
				// Now update and get the home page initialized
				m_navigationPanel.SelectNode(Convert.ToInt32(PayrollWizardPageIDs.Home));
				GetPageControl(PayrollWizardPageIDs.Home).InitPage();
			}

            //HACK IE Bug in 11 that only happens on Demo Data
            if (m_controller.NumberOfCompletedInsurancePlan != 0)
                m_navigationPanel.DeleteNode(10);

		}

		public override void Initialize()
		{
			base.Initialize();

            if (WizardContext == PayrollSetupWizardContext.Setup)
            {
                this.Text = Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_Title;
                PageTitle = Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_Title;
            }
            else
            {
                this.Text = Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_Title_EditMode;
                PageTitle = Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_Title_EditMode;
            }


			// Initialize the navigation panel and manually populate it.
			m_navigationPanel = new NavigationListView();
			m_navigationPanel.NodeSelected += new NodeClickedDelegate(m_navigationPanel_NodeSelected);
			
			m_navigationPanel.Dock = DockStyle.Fill;
			m_navigationPanel.Name = "m_navigationPanel";
			m_navigationPanel.AutoScroll = true;

            if (WizardContext == PayrollSetupWizardContext.Setup)
            {
                m_navigationPanel.CurrentNavigationMode = NavigationMode.Wizard;
                m_fixedNavigationListDef = new PayrollSetupWizardNavigationListDefinition();
            }
            else
            {
                m_navigationPanel.CurrentNavigationMode = NavigationMode.ToDo;
                m_fixedNavigationListDef = new PayrollSetupEditNavigationListDefinition();
            }

			// m_fixedNavigationListDef is kept because the insert and add wrappers below rebuild
			// nodes from this same definition.
			m_navigationPanel.SetListFromDefinition(m_fixedNavigationListDef);
			m_navigationPanel.TextClicked += new NodeClickedDelegate(m_navigationPanel_TextClicked);
			
			// Add the custom control to the wizard control.
			this.wizard1.LeftNavPanel.Controls.Add(m_navigationPanel);

			// Disable tabs.
			m_navigationPanel.TabStop = false;
			this.wizard1.LeftNavPanel.TabStop = false;
		}

		#region Wrapper Methods
		/// <summary>
		/// Appends a page and files its control under the wizard's returned index, cast to a page
		/// ID. Dictionary.Add throws if that ID is already cached.
		/// </summary>
		public int AddWizardPage(WizardPage wizPage, PayrollSetupWizardBasePageControl pageControl)
		{
			int id = this.wizard1.Pages.Add(wizPage);
			m_pageDictionary.Add((PayrollWizardPageIDs)id, pageControl);

			return id;
		}
			
		public void InsertNavigationNode(int afterPageId, NodeDefinition nodeDef, int level)
		{
			m_navigationPanel.InsertNodeFromDefinition(afterPageId, m_fixedNavigationListDef, nodeDef, level);
		}

		public void AddNavigationNode(int toPageId, NodeDefinition node, int level)
		{
			m_navigationPanel.AddNodeFromDefinition(toPageId, m_fixedNavigationListDef, node, level);
		}

		public void EnableNavigationNode(int pageID, bool enabled)
		{
			m_navigationPanel.EnableNode(pageID, enabled);
		}
        public void RenameNavigationNode(int pagedID, string newName)
        {
            m_navigationPanel.RenameNode(pagedID, newName);
        }

		public void DeleteNavigationNode(int pageID)
		{
			// Note: DeleteNavigationNode is a true delete.  We can no longer reinstate this node.
			//  If you're looking to simply hide the node, this is not your method.  This is permanent.
			m_navigationPanel.DeleteNode(pageID);
		}

        /// <summary>
        /// Hiding only hides the node. Showing in Edit mode also marks an existing node Available
        /// and enables it before making it visible.
        /// </summary>
        public void HideNavigationNode(int pageID, bool hideNode)
        {
            if (hideNode)
            {
                m_navigationPanel.HideNode(pageID);
            }
            else
            {
                NodeView nodeView = m_navigationPanel.FindNode(pageID);
                if (WizardContext == PayrollSetupWizardContext.Edit && nodeView != null)
                {
                    nodeView.Available = true;
                    m_navigationPanel.EnableNode(pageID);
                }

                m_navigationPanel.ShowNode(pageID);
            }
        }

        /// <summary>
        /// True only when the node exists and is Available; a missing node gives false.
        /// </summary>
        public bool FindVisibleNode(int pageID)
        {
            bool found = false;
            NodeView nodeView = m_navigationPanel.FindNode(pageID);
            if (nodeView != null && nodeView.Available)
            {
                found = true;
            }
            return found;
        }
		#endregion

        /// <summary>
        /// Locks are tried in a fixed order. The first one that fails shows its message and sets
        /// DialogResult to Abort, and later locks are not attempted. The employee maintenance,
        /// payroll entry and sync areas also fail when another holder already has a lock on that
        /// area.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (!m_payrollGeneralArea.Start())
            {
                ZenvatoMessageBox.Show(this, 0, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_PayrollLockingError, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                this.DialogResult = DialogResult.Abort;
            }
            else if (!m_payrollSetupWizardArea.Start())
            {
                ZenvatoMessageBox.Show(this, 0, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_PayrollWizardInUseError, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                this.DialogResult = DialogResult.Abort;
            }
            else if (!Sage.Zenvato.BusinessLogic.Company.Instance.TryLock())
            {
                ZenvatoMessageBox.Show(this, 0, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_MaintainCompanyInUseError, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                this.DialogResult = DialogResult.Abort;
            }
            else if (SingleUserAccess.ExistingLockForArea(SingleUserAccess.Area.PayrollEmployeeMaintenance) || !m_employeeMaintenanceArea.Start())
            {
                ZenvatoMessageBox.Show(this, 0, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_EmployeeMaintenanceInUseError, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                this.DialogResult = DialogResult.Abort;
            }
            else if (SingleUserAccess.ExistingLockForArea(SingleUserAccess.Area.PayrollEntry) || !m_payrollEntryArea.Start())
            {
                ZenvatoMessageBox.Show(this, 0, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_PayrollEntryInUseError, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                this.DialogResult = DialogResult.Abort;
            }
            else if (SingleUserAccess.ExistingLockForArea(SingleUserAccess.Area.PriteBexSync) || !m_priteBexArea.Start())
            {
                ZenvatoMessageBox.Show(this, 0, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_PriteBexSyncInUseError, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                this.DialogResult = DialogResult.Abort;
            }

            // On abort the form is closed. The general payroll lock is released below either way,
            // because it is only held during these checks.
            if(this.DialogResult == System.Windows.Forms.DialogResult.Abort)
            {
                this.Close();
            }

			// Either abort (above) or release the general payroll lock
			m_payrollGeneralArea.End();

            // Restoring must come before base.OnShown and UpdateButtons so the buttons reflect the
            // restored page.
            RestoreWizard(m_restoreToPageID);
            base.OnShown(e);
			UpdateButtons();
		}

		/// <summary>
		/// Returns the cached control for a page ID, or null when none has been created.
		/// </summary>
		public PayrollSetupWizardBasePageControl GetDynamicPageControl(int pageID)
		{
			PayrollSetupWizardBasePageControl control = null;

            if (m_pageDictionary.ContainsKey((PayrollWizardPageIDs)pageID))
				control = m_pageDictionary[(PayrollWizardPageIDs)pageID];

			return control;
		}

		/// <summary>
		/// Reads the control stored in the page's Tag rather than the cache. It gives null when the
		/// Tag holds something else or nothing.
		/// </summary>
		public PayrollSetupWizardBasePageControl GetDynamicPageControlViaTag(int pageID)
		{
			return this.wizard1.Pages[pageID].Tag as PayrollSetupWizardBasePageControl;
		}

		/// <summary>
		/// Disposes the wizard page and blanks the cached control's UniquePageName.
		/// </summary>
		public void RemoveDynamicPageControl(int pageID)
		{
			this.wizard1.Pages[pageID].Dispose();
			GetDynamicPageControl(pageID).UniquePageName = string.Empty;
		}

		/// <summary>
		/// Only a page with no child controls gets a new control. The cached or factory control
		/// comes first and the page's Tag is the fallback. Either way, the result is whatever is
		/// now the page's first control.
		/// </summary>
		public PayrollSetupWizardBasePageControl GetPageControl(PayrollWizardPageIDs pageID)
		{
            WizardPage wizardPage = wizard1.Pages[(int)pageID];
			PayrollSetupWizardBasePageControl pageControl = null;

            //if the wizardPage has no controls present use the tag
            if (wizardPage.Controls.Count == 0)
            {
                pageControl = GetPageControlInternal(pageID);

                //if there is no internal control, use the tag
                if (pageControl == null)
                    pageControl = (PayrollSetupWizardBasePageControl)wizardPage.Tag;
            }

			// Shows a wait cursor while the control binds to the controller and is docked into the
			// page, then puts back the previous cursor.
			if(pageControl != null )
			{
				Cursor currentCursor = this.Cursor;
				this.Cursor = Cursors.WaitCursor;
				
				pageControl.Name = pageID.ToString();
				pageControl.Dock = DockStyle.Fill;

				pageControl.BindControls(m_controller);
				wizardPage.Controls.Add(pageControl);
				wizardPage.Invalidate(true);

				this.Cursor = currentCursor;
			}

			return wizardPage.Controls[0] as PayrollSetupWizardBasePageControl;
		}

		/// <summary>
		/// A cache-first factory keyed by page ID. IDs not listed in the switch return null and are
		/// not cached.
		/// </summary>
		protected PayrollSetupWizardBasePageControl GetPageControlInternal(PayrollWizardPageIDs pageID)
		{
			if (m_pageDictionary.ContainsKey(pageID))
				return m_pageDictionary[pageID];

			PayrollSetupWizardBasePageControl pageControl = null;
			switch (pageID)
			{
                case PayrollWizardPageIDs.Home:
                    pageControl = new HomePageControl();
                    break;
                case PayrollWizardPageIDs.NextSteps:
                    pageControl = new NextStepsPageControl();
                    break;
                case PayrollWizardPageIDs.FieldOrder:
                    pageControl = new FieldOrderPageControl();
                    break;
                case PayrollWizardPageIDs.SetupBenefits:
                    pageControl = new SetupBenefitsPageControl();
                    break;
                case PayrollWizardPageIDs.Vacation:
                    pageControl = new VacationSickPageControl(VacationSickPageControl.PageType.Vacation);
                    break;
                case PayrollWizardPageIDs.Sick:
                    pageControl = new VacationSickPageControl(VacationSickPageControl.PageType.Sick);
                    break;
                case PayrollWizardPageIDs.RetirementPlans:
                    pageControl = new RetirementPageControl();
                    break;
                case PayrollWizardPageIDs.GLAcctEmployee:
                    pageControl = new GLAccountEmployeePageControl();
                    break;
                case PayrollWizardPageIDs.GLAcctCompany:
                    pageControl = new GLAccountCompanyPageControl();
                    break;
                case PayrollWizardPageIDs.GLAcctSummary:
                    pageControl = new BenefitsSummaryControl();
                    break;
                case PayrollWizardPageIDs.EnterCompanyInformation:
                    pageControl = new ChoosePayrollOptionsCompanyInformationPageControl();
                    break;
                // Both options IDs create the same control type, but each ID gets its own instance
                // in the cache.
                case PayrollWizardPageIDs.ChoosePayrollOptions:
                case PayrollWizardPageIDs.ChooseOtherPayrollOptions:
                    pageControl = new ChooseOtherPayrollOptionsPageControl();
                    break;
                case PayrollWizardPageIDs.FlexibleSpendingAccount1:
                    // The FSA intro and insurance pages use a different control in Edit mode. The
                    // choice is made once per view, because the result is cached.
                    switch (WizardContext)
                    {
                        case PayrollSetupWizardContext.Setup:
                            pageControl = new FlexibleSpendingAccountPage1Control();
                            break;
                        case PayrollSetupWizardContext.Edit:
                            pageControl = new EditFSAPlanIntroPageControl();
                            break;
                    }
                    break;
                case PayrollWizardPageIDs.FlexibleSpendingAccount2:
                    pageControl = new FlexibleSpendingAccountPage2Control();
                    break;
                case PayrollWizardPageIDs.InsurancePlansIntro:
                    if (this.WizardContext == PayrollSetupWizardContext.Setup)
                        pageControl = new InsuranceIntroPageControl();
                    else
                        pageControl = new EditInsuranceIntroPageControl();
                    break;
                case PayrollWizardPageIDs.InsurancePlansType:
                    if (this.WizardContext == PayrollSetupWizardContext.Setup)
                        pageControl = new InsuranceTypePageControl();
                    else
                        pageControl = new EditInsuranceTypePageControl();
                    break;
                case PayrollWizardPageIDs.SetupTaxesSetupModePg1:
                    pageControl = new SetupPayrollTaxesControl();
                    break;
                case PayrollWizardPageIDs.SetupTaxesSetupModePg2:
                    pageControl = new SetupPayrollTaxesControlPg2();
                    break;
                case PayrollWizardPageIDs.SetupTaxesEditMode:
                    pageControl = new SetupPayrollTaxesEditModeControl();
                    break;
                case PayrollWizardPageIDs.PayTypes:
                    pageControl = new PayTypesPageControl();
                    break;
                case PayrollWizardPageIDs.AssignTaxFieldMain:
                    pageControl = new AssignTaxFieldsMainPageConttrol(m_controller);
                    break;
			}

			// Each new control is cached and given the controller, this view and its page ID
			// before any caller sees it.
			if(pageControl != null)
			{
				m_pageDictionary.Add(pageID, pageControl);
				pageControl.SetController(m_controller);
				pageControl.WizardView = this;
				pageControl.PageID = (int)pageID;
			}
			
			return pageControl;
		}

		/// <summary>
		/// Returns false only when validation was requested and the current page failed it; the
		/// wizard then stays put. If the current page has no page control, it navigates without
		/// checks.
		/// </summary>
		public bool Navigate(PayrollWizardPageIDs pageID, bool doValidation)
		{
            PayrollSetupWizardBasePageControl currentPageControl = null;
            bool success = true;

            if (wizard1.CurrentPage.Controls.Count > 0)
            {
                currentPageControl = wizard1.CurrentPage.Controls[0] as PayrollSetupWizardBasePageControl;
            }
            
                
            if (currentPageControl != null)
			{
				// The target page's InitPage runs after every successful move, including moves
				// with doValidation false.
				if (!doValidation || doValidation && currentPageControl.ValidatePage())
				{
					// Navigate to the new page.
                    wizard1.Navigate((int)pageID);

					GetPageControl(pageID).InitPage();
				}
				else
					success = false;
			}

			else
			{
				//No checking can be performed when we are leaving the home page
				wizard1.Navigate((int)pageID);
				GetPageControl(pageID).InitPage();
			}

		   return success;
		}

		/// <summary>
		/// If the page's own UpdateButtons returns true, its layout stands. Otherwise Setup gets
		/// Back/Next/Finish with Button3 enabled, and Edit gets Next/Finish with Button2 enabled.
		/// </summary>
		private void UpdateButtons()
		{
			if ((wizard1.CurrentPage.Controls[0] as PayrollSetupWizardBasePageControl).UpdateButtons(this.wizard1))
				return;

            if (WizardContext == PayrollSetupWizardContext.Setup)
            {
                this.wizard1.Button3.Enabled = true;
                this.wizard1.ButtonLayout = ButtonLayout.BackNextFinish;
                this.wizard1.Button4.Focus();
            }
            else
            {
                this.wizard1.Button2.Enabled = true;
                this.wizard1.ButtonLayout = ButtonLayout.NextFinish;
                this.wizard1.Button4.Focus();
            }
		}

		/// <summary>
		/// NavigateManually stops the wizard from moving by itself, so the navigation director
		/// chooses every Next and Back target.
		/// </summary>
		private void wizard1_OnWizardButtonClick(object sender, WizardButtonEventArgs e)
		{
			e.NavigateManually = true;

			PayrollSetupWizardBasePageControl ctrl = (PayrollSetupWizardBasePageControl)e.CurrentPage.Controls[0];
			switch (e.Button)
			{
                case (WizardButton.Cancel):
                    this.Close(); // Close will fire SaveForLater if the user hasn't bypassed for a few odd reasons.
                    break;

                case (WizardButton.Next):
                    // Bound and unbound edits are pushed into the model before the director reads
                    // it to choose the next or previous page.
                    m_controller.CurrentBindingAgent.PushDataFromAllControls();
                    ctrl.PushDataFromControlsNotBound();

                    m_navDirector.NextPage(ctrl);
                    break;

                case (WizardButton.Back):
                    m_controller.CurrentBindingAgent.PushDataFromAllControls();
                    ctrl.PushDataFromControlsNotBound();

                    m_navDirector.PreviousPage(ctrl);
                    break;

                // In Setup, FinishedEvent fires only at wizard index 24, and only that case
                // records bookmark 27, which later reopens the view in Edit mode. In Edit, Finish
                // always fires. The form closes only when SaveForLater succeeds.
                case (WizardButton.Finish):// We're done
                    {
                        bool trackGA = false;
                        switch (WizardContext)
                        {
                            case PayrollSetupWizardContext.Setup:
                                if (this.wizard1.Index == 24)
                                {
                                    FireFinished();
                                    trackGA = true;
                                }
                                break;
                            case PayrollSetupWizardContext.Edit:
                                FireFinished();
                                break;
                        }


                        if (SaveForLater())
                        {
                            if(trackGA)
                                m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark = 27;
                            
                            UpdateBookmarks();
                            this.Close();
                        }
                    }
                    break;
			}
		}

		/// <summary>
		/// Creates and binds the target page's control before the wizard switches to it.
		/// </summary>
		private void wizard1_OnPageChanging(object sender, PageChangeEventArgs e)
		{
			GetPageControl((PayrollWizardPageIDs)e.ToPage);
		}

		private void wizard1_OnPageChanged(object sender, PageChangeEventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Drops the current duplicate benefit page. Its navigation node is permanently deleted and
		/// the control and page are removed. For insurance plans it then selects the child node
		/// under the insurance intro whose text equals PlanName. For other types, or when no name
		/// matches, nodeID stays 0 and nothing is selected.
		/// </summary>
		public void NavigateToExistingPlan(PayrollSetupWizardBasePageControl control, string PlanName)
		{
			PayrollWizardPageIDs controlType = m_controller.RemoveDuplicateBenefit(control.PageID);
			this.DeleteNavigationNode(control.PageID);
			this.wizard1.CurrentPage.Controls.Remove(control);
			this.wizard1.Controls.Remove(this.wizard1.CurrentPage);

			int nodeID = 0;

			switch (controlType)
			{
                case PayrollWizardPageIDs.InsurancePlansIntro:
                    NodeViewCollection nodeList = NavigationPanel.FindNode((int)PayrollWizardPageIDs.InsurancePlansIntro).Children;
                    foreach (NodeView node in nodeList)
                    {
                        if (node.ToString() == PlanName)
                        {
                            nodeID = node.Value;
                            break;
                        }
                    }
                    break;
                case PayrollWizardPageIDs.RetirementPlans:

                    break;
                case PayrollWizardPageIDs.FlexibleSpendingAccount1:

                    break;
                default:
                    break;


			}
			if (nodeID != 0)
			{
				NavigationPanel.SelectNode(nodeID);
			}
		}

		/// <summary>
		/// A text click resets the director's call/return state and clears AutoAddPage, so the next
		/// page is not treated as auto-added.
		/// </summary>
		void m_navigationPanel_TextClicked(NodeClickedArguments args)
		{
			NavigationDirector.ResetCallReturnState();
            AutoAddPage = false;
		}

		/// <summary>
		/// The page being left is notified first and may set args.Canceled. Only then does the view
		/// navigate, without validation. A successful move raises the highest-page bookmark when
		/// the target is below 27. For example, highest 5 and a click on 8 store 8, while a click
		/// on 3 leaves 5.
		/// </summary>
		private void m_navigationPanel_NodeSelected(NodeClickedArguments args)
		{
			PayrollWizardPageIDs toPageId = (PayrollWizardPageIDs)args.Node.Value;

			// Update the next path with the proper value
            if (LoadedPages.ContainsKey((PayrollWizardPageIDs)wizard1.CurrentPage.Index))
            {
                LoadedPages[(PayrollWizardPageIDs)wizard1.CurrentPage.Index].OnNavigationAwayFromPage((int)toPageId, args);
            }
				
			if (!args.Canceled)
				args.Canceled = !Navigate(toPageId, false);

            //Changing the next path can take you back to a page the user has already passed. In those cases we stell want to 
            //store that page in the HighestPageReached property.
            if (!args.Canceled && (int)toPageId < 27 && (int)toPageId > m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark)
                m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark = (int)toPageId;
		}

        /// <summary>
        /// Releases every single-user area and the company lock, then disposes the shared wizard
        /// state data.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            //bug in case when initial setup wizard never completed
            m_payrollSetupWizardArea.End();

			// If this lock is still held, the user closed using the titlebar close button
			//  and happily clicked through a cancellation of the wizard.  Be nice and release the lock 
			//  held by this page.
			m_payrollGeneralArea.End();
            m_employeeMaintenanceArea.End();
            m_payrollEntryArea.End();
            m_priteBexArea.End();

            Sage.Zenvato.BusinessLogic.Company.Instance.Unlock();

            PayrollSetupWizardStateData.Instance.Dispose();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

           
        }

        /// <summary>
        /// The current page can veto closing through IsCloseValid. Only a Cancel DialogResult leads
        /// to the save prompt. Setup skips the prompt on the home page, and both modes skip it
        /// while an auto logout is pending.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Cancel the close if the current page thinks it can't close
            PayrollSetupWizardBasePageControl currentPageCtrl = null;
            if (wizard1.CurrentPage.Controls.Count != 0)
                currentPageCtrl = wizard1.CurrentPage.Controls[0] as PayrollSetupWizardBasePageControl;
            
            if (currentPageCtrl != null && !currentPageCtrl.IsCloseValid())
                e.Cancel = true;
            else if (this.DialogResult == DialogResult.Cancel)
            {
                bool askToSave = this.DialogResult == DialogResult.Cancel;
                switch (WizardContext)
                {
                    case PayrollSetupWizardContext.Setup:
                        askToSave = askToSave && (wizard1.Index != Convert.ToInt32(PayrollWizardPageIDs.Home)) && (!IsAutoLogoutPending);
					    break;
                    case PayrollSetupWizardContext.Edit:
                        askToSave = askToSave && (!IsAutoLogoutPending);
                        break;
                }

                if (askToSave)
				{
					// Yes saves and updates the bookmarks, and a failed save keeps the form open.
					// Cancel keeps it open. No reverts the singletons.
					DialogResult wantToSave = AskToSaveChanges();
					if (wantToSave == DialogResult.Yes)
					{
						if (SaveForLater())
						{
                            UpdateBookmarks();
                            m_controller.RevertSingletons();
						}
						else
							e.Cancel = true;
					}
					else if (wantToSave == DialogResult.Cancel)
						e.Cancel = true;
					else
					{
                        m_controller.RevertSingletons();

						//Wizard cancelled due to errors - Do not try to save anything
                        if (m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark == 0 &&
                             m_controller.PayrollSetupWizardModel.LastCurrentPageBookmark == 0)
						{
							PayrollSetupWizardStateData.Instance.DeleteValue("CompanyPolicy", "DirectDepositActive");
							PayrollSetupWizardStateData.Instance.DeleteValue("CompanyPolicy", "TaxRegistered");
							PayrollSetupWizardStateData.Instance.DeleteValue("CompanyPolicy", "TaxRegisteredWithEFile");

							PayrollSetupWizardStateData.Instance.DeleteValue("PayrollOptions", "AlwaysShowPage2");
							PayrollSetupWizardStateData.Instance.DeleteValue("PayrollOptions", "AlwaysShowPage3");
						}
					}
				}
            }
        }

        /// <summary>
        /// In Setup the Yes/No/Cancel answer is returned as is. In Edit, Yes becomes No, meaning
        /// discard and close, and No becomes Cancel, meaning stay open.
        /// </summary>
        private DialogResult AskToSaveChanges()
		{
            DialogResult dlgRes = DialogResult.Cancel;

            switch (WizardContext)
            {
                case PayrollSetupWizardContext.Setup:
					dlgRes = ZenvatoMessageBox.Show(this,0,
                        Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_WizardCancelMessageText,
                        MessageBoxIcon.Question,
                        MessageBoxExButtons.YesNoCancel);
                    break;

                case PayrollSetupWizardContext.Edit:
                    if (ZenvatoMessageBox.Show( this, 0,
                        Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_WizardEditCancelMessageText,
                        MessageBoxIcon.Question,
                        MessageBoxExButtons.YesNo) == DialogResult.Yes) 
                        dlgRes = DialogResult.No; 
                    else
                        dlgRes = DialogResult.Cancel;

                    break;
            }

			return dlgRes;
		}

		/// <summary>
		/// Closes with an OK result, which skips the save prompt in OnClosing because it only
		/// prompts on Cancel.
		/// </summary>
		public void Finish()
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Setup records the restore index as the last page, while Edit always records 0. The
		/// highest bookmark only grows, and only with values below 27. The defaults are then saved.
		/// </summary>
		private void UpdateBookmarks()
		{
			if (WizardContext == PayrollSetupWizardContext.Setup)
				m_controller.PayrollSetupWizardModel.LastCurrentPageBookmark = GetRestorePageIndex();
			else
                m_controller.PayrollSetupWizardModel.LastCurrentPageBookmark = 0;

            if (GetRestorePageIndex() < 27 && GetRestorePageIndex() > m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark)
                m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark = GetRestorePageIndex();

			Sage.Zenvato.BusinessLogic.PRDefaults.Instance.Save();			
		}


		/// <summary>
		/// Pages 0 up to the smaller of 26 and the highest bookmark are enabled and restored, with
		/// the navigation panel hidden meanwhile. For example, a highest value of 5 restores pages
		/// 0 to 5. In Edit mode only the requested page has its nodes expanded.
		/// </summary>
		private void RestoreWizard(int restoreToPageID)
		{
			// When dealing with the designer @ design time RestoreWizard should have no effect
			if (IsDesignMode)
				return;

			int highestPageReached = m_controller.PayrollSetupWizardModel.HighestPageReachedBookmark;
			wizard1.Visible = false;

			for(int i = 0; i < 27 && i <= highestPageReached; i++)
			{
                //Restore the pages reached so far
                EnableNavigationNode(i, true);
                PayrollSetupWizardBasePageControl ctrl = GetPageControlInternal((PayrollWizardPageIDs)i);
                if (ctrl != null)
                {
                    ctrl.RestorePage();
                }

				// All parent nodes must be expanded
				if ((WizardContext == PayrollSetupWizardContext.Setup) || i == restoreToPageID)
				{
					NavigationPanel.ExpandNodesParents(i);
					NavigationPanel.ExpandNodesChildren(i);
				}
			}

            
            wizard1.Visible = true;

			// restore via settings if he's in setup
			string savedPageName = PayrollSetupWizardStateData.Instance.GetStringValue(m_viewCategoryName, m_viewSubcategoryName, string.Empty);

			// In Setup, a saved unique page name takes priority. Otherwise Setup uses the
			// last-page bookmark and Edit uses the requested page.
			if ((WizardContext == PayrollSetupWizardContext.Setup) && savedPageName != string.Empty)
				NavigationDirector.RestoreFromUniqueName(savedPageName);
			else
			{
                //If in setup, will restore to the latest bookmark
                if (WizardContext == PayrollSetupWizardContext.Setup)
                    highestPageReached = m_controller.PayrollSetupWizardModel.LastCurrentPageBookmark;
                //If in edit, will restore to the requested page
                else
                    highestPageReached = restoreToPageID;

                if (!NavigationDirector.RestoreFromPageID(highestPageReached))
                {
                    // If the director cannot restore that page, the view falls back to the home
                    // page, page 0.
                    highestPageReached = 0;
                    m_navigationPanel.SelectNode(highestPageReached); 
				    Navigate((PayrollWizardPageIDs)highestPageReached, false);
                }
			}
		}

		/// <summary>
		/// Returns false and resets DialogResult to None when the current page fails validation and
		/// CancelNextPage is not set. This keeps the form open after Finish or the close prompt.
		/// </summary>
		private bool SaveForLater()
		{
            m_controller.CurrentBindingAgent.PushDataFromAllControls();
			bool doClose = true;

			PayrollSetupWizardBasePageControl ctrl = this.wizard1.CurrentPage.Controls[0] as PayrollSetupWizardBasePageControl;
            ctrl.PushDataFromControlsNotBound();

			if (ctrl.ValidatePage() || CancelNextPage)
			{
				m_controller.SaveForLater();

				if (WizardContext == PayrollSetupWizardContext.Setup)
				{
					// Stores the page's unique name, which RestoreWizard uses first on the next
					// Setup start.
					PayrollSetupWizardStateData.Instance.SaveStringValue(m_viewCategoryName,
									m_viewSubcategoryName, ctrl.UniquePageName);
				}
			}
			else
			{
				DialogResult = DialogResult.None;
				doClose = false;
			}

			return doClose;
		}

        /// <summary>
        /// Pages above index 27 can name a different restore index through their Tag control. For
        /// example, index 30 with RestorePageIndex 12 returns 12. A value of -1, or a Tag that is
        /// not a page control, keeps 30.
        /// </summary>
        public int GetRestorePageIndex()
        {
            int index = wizard1.Index;
            
            if (index > 27)
            {
                PayrollSetupWizardBasePageControl ctrl = this.wizard1.Pages[index].Tag as PayrollSetupWizardBasePageControl;
                if (ctrl != null && ctrl.RestorePageIndex != -1)
                    index = ctrl.RestorePageIndex; 
            }

            return index;
        }

        /// <summary>
        /// Queries the subscription for the company's working date once per view and returns the
        /// cached answer afterwards.
        /// </summary>
        public bool HasCurrentPayrollSubscription()
        {
            if (!m_hasCurrentPayrollSubscription.HasValue)
                m_hasCurrentPayrollSubscription = Sage.Zenvato.BusinessLogic.PayrollService.HasCurrentPayrollSubscription(Sage.Zenvato.BusinessLogic.Company.WorkingDate.Date);

            return m_hasCurrentPayrollSubscription.Value;
        }

		#region Properties
        public NavigationListView NavigationPanel
		{
			get { return m_navigationPanel; }
		}

		public Wizard PayrollSetupWizard
		{
			get { return wizard1; }
		}

		public PayrollSetupWizardNavigationDirector NavigationDirector
		{
			get { return m_navDirector; }
		}

		public PayrollSetupWizardController Controller
		{
			get { return m_controller; }
		}

        public bool FirstTime
        {
            get { return m_firstTime; }
            private set
            {
                m_firstTime = value;
            }
        }
        public PayrollSetupWizardContext WizardContext
        {
            get { return m_context; }
        }

		/// <summary>
		/// Exposes the same dictionary used as the page-control cache, so changes through it affect
		/// lookups and disposal.
		/// </summary>
		public Dictionary<PayrollWizardPageIDs, PayrollSetupWizardBasePageControl> LoadedPages
		{
			get { return m_pageDictionary; }
		}

		/// <summary>
		/// Goes through GetPageControl, so reading it can create and bind the benefits page.
		/// </summary>
		public SetupBenefitsPageControl SetupBenefitsPageControl
		{
			get { return GetPageControl(PayrollWizardPageIDs.SetupBenefits) as SetupBenefitsPageControl; }
		}

		public Wizard Wizard
		{
			get { return this.wizard1; }
		}

		public bool AutoAddPage
		{
			get { return m_autoAddPage; }
			set 
			{ m_autoAddPage = value; }
		}

		/// <summary>
		/// Set by callers to let SaveForLater save without passing page validation.
		/// </summary>
		public bool CancelNextPage
		{
			get { return m_cancelNextPage; }
			set { m_cancelNextPage = value; }
		}
 		#endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Cached page controls are disposed too, including any that were never added to a
            // wizard page.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                foreach (KeyValuePair<PayrollWizardPageIDs, PayrollSetupWizardBasePageControl> loadedPage in m_pageDictionary)
                    loadedPage.Value.Dispose();
            }
            base.Dispose(disposing);
        }
		#endregion

        #region Generated Code
        /// <summary>
        /// The order passed to Pages.AddRange fixes each page's index, and the view casts those
        /// indices to PayrollWizardPageIDs (for example, the home page is index 0). Reordering this
        /// list changes which page each ID reaches.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_homePage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_nextStepsPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_glAcctEmployeePage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_glAcctCompanyPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_glBenefitSummaryPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_setupBenefitsPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_vacationPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_retirementPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_retirementPagePg1 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_retirementPagePg2 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_sickPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_enterCompanyInformation = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_choosePayrollOptionsPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_chooseOtherPayrollOptionsPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_flexibleSpendingAccountPage1 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_flexibleSpendingAccountPage2 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_insuranceIntroPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_insuranceTypePage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_insuranceDetailPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_setupTaxesPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_payTypesPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_setupTaxesPage2 = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_setupTaxesEditMode = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_testPage = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_finished = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_assignTaxFieldMain = new Sage.Zenvato.UI.Controls.WizardPage();
            this.m_fieldOrder = new Sage.Zenvato.UI.Controls.WizardPage();
            this.stackedBorderPanel1.SuspendLayout();
            this.wizard1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // stackedBorderPanel1
            // 
            this.stackedBorderPanel1.Size = new System.Drawing.Size(744, 518);
            // 
            // wizard1
            // 
            this.wizard1.ButtonLayout = Sage.Zenvato.UI.Controls.ButtonLayout.BackNext;
            this.wizard1.Controls.Add(this.m_homePage);
            this.wizard1.Controls.Add(this.m_payTypesPage);
            this.wizard1.Controls.Add(this.m_testPage);
            this.wizard1.Controls.Add(this.m_setupBenefitsPage);
            this.wizard1.Controls.Add(this.m_vacationPage);
            this.wizard1.Controls.Add(this.m_sickPage);
            this.wizard1.Controls.Add(this.m_insuranceIntroPage);
            this.wizard1.Controls.Add(this.m_insuranceTypePage);
            this.wizard1.Controls.Add(this.m_enterCompanyInformation);
            this.wizard1.Controls.Add(this.m_chooseOtherPayrollOptionsPage);
            this.wizard1.Controls.Add(this.m_choosePayrollOptionsPage);
            this.wizard1.Pages.AddRange(new Sage.Zenvato.UI.Controls.WizardPage[] {
            this.m_homePage,
            this.m_choosePayrollOptionsPage,
            this.m_chooseOtherPayrollOptionsPage,
            this.m_enterCompanyInformation,
            this.m_payTypesPage,
            this.m_testPage,
            this.m_setupBenefitsPage,
            this.m_vacationPage,
            this.m_sickPage,
            this.m_insuranceIntroPage,
            this.m_insuranceTypePage,
            this.m_insuranceDetailPage,
            this.m_retirementPage,
            this.m_retirementPagePg1,
            this.m_retirementPagePg2,
            this.m_flexibleSpendingAccountPage1,
            this.m_flexibleSpendingAccountPage2,
            this.m_glAcctEmployeePage,
            this.m_glAcctCompanyPage,
            this.m_glBenefitSummaryPage,
            this.m_setupTaxesPage,
            this.m_setupTaxesPage2,
            this.m_setupTaxesEditMode,
            this.m_fieldOrder,
            this.m_nextStepsPage,
            this.m_assignTaxFieldMain,
            this.m_finished});
            this.wizard1.ShowButtonPanel = true;
            this.wizard1.ShowLeftNavPanel = true;
            this.wizard1.Size = new System.Drawing.Size(734, 461);
            this.wizard1.OnWizardButtonClick += new Sage.Zenvato.UI.Controls.WizardButtonEventHandler(this.wizard1_OnWizardButtonClick);
            this.wizard1.OnPageChanged += new Sage.Zenvato.UI.Controls.PageChangeEventHandler(this.wizard1_OnPageChanged);
            this.wizard1.OnPageChanging += new Sage.Zenvato.UI.Controls.PageChangeEventHandler(this.wizard1_OnPageChanging);
            // 
            // m_Icon
            // 
            this.m_Icon.Image = global::Sage.Zenvato.Payroll.Properties.Resources.PayrollSetupIcon;
            // 
            // m_homePage
            // 
            this.m_homePage.BackColor = System.Drawing.Color.Transparent;
            this.m_homePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_homePage.GradientBackgroundEnabled = false;
            this.m_homePage.HelpID = 17230;
            this.m_homePage.Location = new System.Drawing.Point(206, 0);
            this.m_homePage.Name = "m_homePage";
            this.m_homePage.PageIcon = null;
            this.m_homePage.Size = new System.Drawing.Size(528, 413);
            this.m_homePage.TabIndex = 1;
            this.m_homePage.Title = null;
            // 
            // m_nextStepsPage
            // 
            this.m_nextStepsPage.BackColor = System.Drawing.Color.Transparent;
            this.m_nextStepsPage.GradientBackgroundEnabled = false;
            this.m_nextStepsPage.HelpID = 17698;
            this.m_nextStepsPage.Location = new System.Drawing.Point(0, 0);
            this.m_nextStepsPage.Name = "m_nextStepsPage";
            this.m_nextStepsPage.PageIcon = null;
            this.m_nextStepsPage.Size = new System.Drawing.Size(308, 90);
            this.m_nextStepsPage.TabIndex = 0;
            this.m_nextStepsPage.Title = null;
            // 
            // m_glAcctEmployeePage
            // 
            this.m_glAcctEmployeePage.BackColor = System.Drawing.Color.Transparent;
            this.m_glAcctEmployeePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_glAcctEmployeePage.GradientBackgroundEnabled = false;
            this.m_glAcctEmployeePage.HelpID = 17689;
            this.m_glAcctEmployeePage.Location = new System.Drawing.Point(0, 0);
            this.m_glAcctEmployeePage.Name = "m_glAcctEmployeePage";
            this.m_glAcctEmployeePage.PageIcon = null;
            this.m_glAcctEmployeePage.Size = new System.Drawing.Size(308, 90);
            this.m_glAcctEmployeePage.TabIndex = 0;
            this.m_glAcctEmployeePage.Title = null;
            // 
            // m_glAcctCompanyPage
            // 
            this.m_glAcctCompanyPage.BackColor = System.Drawing.Color.Transparent;
            this.m_glAcctCompanyPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_glAcctCompanyPage.GradientBackgroundEnabled = false;
            this.m_glAcctCompanyPage.HelpID = 17690;
            this.m_glAcctCompanyPage.Location = new System.Drawing.Point(0, 0);
            this.m_glAcctCompanyPage.Name = "m_glAcctCompanyPage";
            this.m_glAcctCompanyPage.PageIcon = null;
            this.m_glAcctCompanyPage.Size = new System.Drawing.Size(308, 90);
            this.m_glAcctCompanyPage.TabIndex = 0;
            this.m_glAcctCompanyPage.Title = null;
            // 
            // m_glBenefitSummaryPage
            // 
            this.m_glBenefitSummaryPage.BackColor = System.Drawing.Color.Transparent;
            this.m_glBenefitSummaryPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_glBenefitSummaryPage.GradientBackgroundEnabled = false;
            this.m_glBenefitSummaryPage.HelpID = 17692;
            this.m_glBenefitSummaryPage.Location = new System.Drawing.Point(0, 0);
            this.m_glBenefitSummaryPage.Name = "m_glBenefitSummaryPage";
            this.m_glBenefitSummaryPage.PageIcon = null;
            this.m_glBenefitSummaryPage.Size = new System.Drawing.Size(308, 90);
            this.m_glBenefitSummaryPage.TabIndex = 0;
            this.m_glBenefitSummaryPage.Title = null;
            // 
            // m_setupBenefitsPage
            // 
            this.m_setupBenefitsPage.BackColor = System.Drawing.Color.Transparent;
            this.m_setupBenefitsPage.GradientBackgroundEnabled = false;
            this.m_setupBenefitsPage.HelpID = 17675;
            this.m_setupBenefitsPage.Location = new System.Drawing.Point(0, 0);
            this.m_setupBenefitsPage.Name = "m_setupBenefitsPage";
            this.m_setupBenefitsPage.PageIcon = null;
            this.m_setupBenefitsPage.Size = new System.Drawing.Size(308, 90);
            this.m_setupBenefitsPage.TabIndex = 2;
            this.m_setupBenefitsPage.Title = null;
            // 
            // m_vacationPage
            // 
            this.m_vacationPage.BackColor = System.Drawing.Color.Transparent;
            this.m_vacationPage.GradientBackgroundEnabled = false;
            this.m_vacationPage.HelpID = 14024;
            this.m_vacationPage.Location = new System.Drawing.Point(0, 0);
            this.m_vacationPage.Name = "m_vacationPage";
            this.m_vacationPage.PageIcon = null;
            this.m_vacationPage.Size = new System.Drawing.Size(308, 90);
            this.m_vacationPage.TabIndex = 0;
            this.m_vacationPage.Title = null;
            // 
            // m_retirementPage
            // 
            this.m_retirementPage.BackColor = System.Drawing.Color.Transparent;
            this.m_retirementPage.GradientBackgroundEnabled = false;
            this.m_retirementPage.HelpID = 17681;
            this.m_retirementPage.Location = new System.Drawing.Point(0, 0);
            this.m_retirementPage.Name = "m_retirementPage";
            this.m_retirementPage.PageIcon = null;
            this.m_retirementPage.Size = new System.Drawing.Size(308, 90);
            this.m_retirementPage.TabIndex = 0;
            this.m_retirementPage.Title = null;
            // 
            // m_retirementPagePg1
            // 
            this.m_retirementPagePg1.BackColor = System.Drawing.Color.Transparent;
            this.m_retirementPagePg1.GradientBackgroundEnabled = false;
            this.m_retirementPagePg1.HelpID = 17681;
            this.m_retirementPagePg1.Location = new System.Drawing.Point(0, 0);
            this.m_retirementPagePg1.Name = "m_retirementPagePg1";
            this.m_retirementPagePg1.PageIcon = null;
            this.m_retirementPagePg1.Size = new System.Drawing.Size(308, 90);
            this.m_retirementPagePg1.TabIndex = 0;
            this.m_retirementPagePg1.Title = null;
            // 
            // m_retirementPagePg2
            // 
            this.m_retirementPagePg2.BackColor = System.Drawing.Color.Transparent;
            this.m_retirementPagePg2.GradientBackgroundEnabled = false;
            this.m_retirementPagePg2.HelpID = 17683;
            this.m_retirementPagePg2.Location = new System.Drawing.Point(0, 0);
            this.m_retirementPagePg2.Name = "m_retirementPagePg2";
            this.m_retirementPagePg2.PageIcon = null;
            this.m_retirementPagePg2.Size = new System.Drawing.Size(308, 90);
            this.m_retirementPagePg2.TabIndex = 0;
            this.m_retirementPagePg2.Title = null;
            // 
            // m_sickPage
            // 
            this.m_sickPage.BackColor = System.Drawing.Color.Transparent;
            this.m_sickPage.GradientBackgroundEnabled = false;
            this.m_sickPage.HelpID = 17676;
            this.m_sickPage.Location = new System.Drawing.Point(0, 0);
            this.m_sickPage.Name = "m_sickPage";
            this.m_sickPage.PageIcon = null;
            this.m_sickPage.Size = new System.Drawing.Size(308, 90);
            this.m_sickPage.TabIndex = 0;
            this.m_sickPage.Title = null;
            // 
            // m_enterCompanyInformation
            // 
            this.m_enterCompanyInformation.BackColor = System.Drawing.Color.Transparent;
            this.m_enterCompanyInformation.GradientBackgroundEnabled = false;
            this.m_enterCompanyInformation.HelpID = 14022;
            this.m_enterCompanyInformation.Location = new System.Drawing.Point(0, 0);
            this.m_enterCompanyInformation.Name = "m_enterCompanyInformation";
            this.m_enterCompanyInformation.PageIcon = null;
            this.m_enterCompanyInformation.Size = new System.Drawing.Size(308, 90);
            this.m_enterCompanyInformation.TabIndex = 0;
            this.m_enterCompanyInformation.Title = null;
            // 
            // m_choosePayrollOptionsPage
            // 
            this.m_choosePayrollOptionsPage.BackColor = System.Drawing.Color.Transparent;
            this.m_choosePayrollOptionsPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_choosePayrollOptionsPage.GradientBackgroundEnabled = false;
            this.m_choosePayrollOptionsPage.HelpID = 17668;
            this.m_choosePayrollOptionsPage.Location = new System.Drawing.Point(0, 0);
            this.m_choosePayrollOptionsPage.Name = "m_choosePayrollOptionsPage";
            this.m_choosePayrollOptionsPage.PageIcon = null;
            this.m_choosePayrollOptionsPage.Size = new System.Drawing.Size(308, 90);
            this.m_choosePayrollOptionsPage.TabIndex = 0;
            this.m_choosePayrollOptionsPage.Title = null;
            // 
            // m_chooseOtherPayrollOptionsPage
            // 
            this.m_chooseOtherPayrollOptionsPage.BackColor = System.Drawing.Color.Transparent;
            this.m_chooseOtherPayrollOptionsPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_chooseOtherPayrollOptionsPage.GradientBackgroundEnabled = false;
            this.m_chooseOtherPayrollOptionsPage.HelpID = 17670;
            this.m_chooseOtherPayrollOptionsPage.Location = new System.Drawing.Point(0, 0);
            this.m_chooseOtherPayrollOptionsPage.Name = "m_chooseOtherPayrollOptionsPage";
            this.m_chooseOtherPayrollOptionsPage.PageIcon = null;
            this.m_chooseOtherPayrollOptionsPage.Size = new System.Drawing.Size(308, 90);
            this.m_chooseOtherPayrollOptionsPage.TabIndex = 0;
            this.m_chooseOtherPayrollOptionsPage.Title = null;
            // 
            // m_flexibleSpendingAccountPage1
            // 
            this.m_flexibleSpendingAccountPage1.BackColor = System.Drawing.Color.Transparent;
            this.m_flexibleSpendingAccountPage1.GradientBackgroundEnabled = false;
            this.m_flexibleSpendingAccountPage1.HelpID = 17687;
            this.m_flexibleSpendingAccountPage1.Location = new System.Drawing.Point(0, 0);
            this.m_flexibleSpendingAccountPage1.Name = "m_flexibleSpendingAccountPage1";
            this.m_flexibleSpendingAccountPage1.PageIcon = null;
            this.m_flexibleSpendingAccountPage1.Size = new System.Drawing.Size(308, 90);
            this.m_flexibleSpendingAccountPage1.TabIndex = 0;
            this.m_flexibleSpendingAccountPage1.Title = null;
            // 
            // m_flexibleSpendingAccountPage2
            // 
            this.m_flexibleSpendingAccountPage2.BackColor = System.Drawing.Color.Transparent;
            this.m_flexibleSpendingAccountPage2.GradientBackgroundEnabled = false;
            this.m_flexibleSpendingAccountPage2.HelpID = 17687;
            this.m_flexibleSpendingAccountPage2.Location = new System.Drawing.Point(0, 0);
            this.m_flexibleSpendingAccountPage2.Name = "m_flexibleSpendingAccountPage2";
            this.m_flexibleSpendingAccountPage2.PageIcon = null;
            this.m_flexibleSpendingAccountPage2.Size = new System.Drawing.Size(308, 90);
            this.m_flexibleSpendingAccountPage2.TabIndex = 0;
            this.m_flexibleSpendingAccountPage2.Title = null;
            // 
            // m_insuranceIntroPage
            // 
            this.m_insuranceIntroPage.BackColor = System.Drawing.Color.Transparent;
            this.m_insuranceIntroPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_insuranceIntroPage.GradientBackgroundEnabled = false;
            this.m_insuranceIntroPage.HelpID = 17677;
            this.m_insuranceIntroPage.Location = new System.Drawing.Point(0, 0);
            this.m_insuranceIntroPage.Name = "m_insuranceIntroPage";
            this.m_insuranceIntroPage.PageIcon = null;
            this.m_insuranceIntroPage.Size = new System.Drawing.Size(308, 90);
            this.m_insuranceIntroPage.TabIndex = 0;
            this.m_insuranceIntroPage.Title = null;
            // 
            // m_insuranceTypePage
            // 
            this.m_insuranceTypePage.BackColor = System.Drawing.Color.Transparent;
            this.m_insuranceTypePage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_insuranceTypePage.GradientBackgroundEnabled = false;
            this.m_insuranceTypePage.HelpID = 17677;
            this.m_insuranceTypePage.Location = new System.Drawing.Point(0, 0);
            this.m_insuranceTypePage.Name = "m_insuranceTypePage";
            this.m_insuranceTypePage.PageIcon = null;
            this.m_insuranceTypePage.Size = new System.Drawing.Size(308, 90);
            this.m_insuranceTypePage.TabIndex = 0;
            this.m_insuranceTypePage.Title = null;
            // 
            // m_insuranceDetailPage
            // 
            this.m_insuranceDetailPage.BackColor = System.Drawing.Color.Transparent;
            this.m_insuranceDetailPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_insuranceDetailPage.GradientBackgroundEnabled = false;
            this.m_insuranceDetailPage.HelpID = 17678;
            this.m_insuranceDetailPage.Location = new System.Drawing.Point(0, 0);
            this.m_insuranceDetailPage.Name = "m_insuranceDetailPage";
            this.m_insuranceDetailPage.PageIcon = null;
            this.m_insuranceDetailPage.Size = new System.Drawing.Size(308, 90);
            this.m_insuranceDetailPage.TabIndex = 0;
            this.m_insuranceDetailPage.Title = null;
            // 
            // m_setupTaxesPage
            // 
            this.m_setupTaxesPage.BackColor = System.Drawing.Color.Transparent;
            this.m_setupTaxesPage.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_setupTaxesPage.GradientBackgroundEnabled = false;
            this.m_setupTaxesPage.HelpID = 17693;
            this.m_setupTaxesPage.Location = new System.Drawing.Point(0, 0);
            this.m_setupTaxesPage.Name = "m_setupTaxesPage";
            this.m_setupTaxesPage.PageIcon = null;
            this.m_setupTaxesPage.Size = new System.Drawing.Size(308, 90);
            this.m_setupTaxesPage.TabIndex = 0;
            this.m_setupTaxesPage.Title = null;
            // 
            // m_payTypesPage
            // 
            this.m_payTypesPage.BackColor = System.Drawing.Color.Transparent;
            this.m_payTypesPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_payTypesPage.GradientBackgroundEnabled = false;
            this.m_payTypesPage.HelpID = 17674;
            this.m_payTypesPage.Location = new System.Drawing.Point(0, 0);
            this.m_payTypesPage.Name = "m_payTypesPage";
            this.m_payTypesPage.PageIcon = null;
            this.m_payTypesPage.Size = new System.Drawing.Size(308, 90);
            this.m_payTypesPage.TabIndex = 0;
            this.m_payTypesPage.Title = null;
            // 
            // m_setupTaxesPage2
            // 
            this.m_setupTaxesPage2.BackColor = System.Drawing.Color.Transparent;
            this.m_setupTaxesPage2.GradientBackgroundEnabled = false;
            this.m_setupTaxesPage2.HelpID = 17696;
            this.m_setupTaxesPage2.Location = new System.Drawing.Point(0, 0);
            this.m_setupTaxesPage2.Name = "m_setupTaxesPage2";
            this.m_setupTaxesPage2.PageIcon = null;
            this.m_setupTaxesPage2.Size = new System.Drawing.Size(308, 90);
            this.m_setupTaxesPage2.TabIndex = 0;
            this.m_setupTaxesPage2.Title = null;
            // 
            // m_setupTaxesEditMode
            // 
            this.m_setupTaxesEditMode.BackColor = System.Drawing.Color.Transparent;
            this.m_setupTaxesEditMode.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_setupTaxesEditMode.GradientBackgroundEnabled = false;
            this.m_setupTaxesEditMode.HelpID = 17693;
            this.m_setupTaxesEditMode.Location = new System.Drawing.Point(0, 0);
            this.m_setupTaxesEditMode.Name = "m_setupTaxesEditMode";
            this.m_setupTaxesEditMode.PageIcon = null;
            this.m_setupTaxesEditMode.Size = new System.Drawing.Size(308, 90);
            this.m_setupTaxesEditMode.TabIndex = 0;
            this.m_setupTaxesEditMode.Title = null;
            // 
            // m_testPage
            // 
            this.m_testPage.BackColor = System.Drawing.Color.Transparent;
            this.m_testPage.GradientBackgroundEnabled = false;
            this.m_testPage.HelpID = 0;
            this.m_testPage.Location = new System.Drawing.Point(0, 0);
            this.m_testPage.Name = "m_testPage";
            this.m_testPage.PageIcon = null;
            this.m_testPage.Size = new System.Drawing.Size(308, 90);
            this.m_testPage.TabIndex = 0;
            this.m_testPage.Title = null;
            // 
            // m_finished
            // 
            this.m_finished.BackColor = System.Drawing.Color.Transparent;
            this.m_finished.GradientBackgroundEnabled = false;
            this.m_finished.HelpID = 0;
            this.m_finished.Location = new System.Drawing.Point(0, 0);
            this.m_finished.Name = "m_finished";
            this.m_finished.PageIcon = null;
            this.m_finished.Size = new System.Drawing.Size(308, 90);
            this.m_finished.TabIndex = 0;
            this.m_finished.Title = null;
            // 
            // m_assignTaxFieldMain
            // 
            this.m_assignTaxFieldMain.BackColor = System.Drawing.Color.Transparent;
            this.m_assignTaxFieldMain.GradientBackgroundEnabled = false;
            this.m_assignTaxFieldMain.HelpID = 17700;
            this.m_assignTaxFieldMain.Location = new System.Drawing.Point(0, 0);
            this.m_assignTaxFieldMain.Name = "m_assignTaxFieldMain";
            this.m_assignTaxFieldMain.PageIcon = null;
            this.m_assignTaxFieldMain.Size = new System.Drawing.Size(308, 90);
            this.m_assignTaxFieldMain.TabIndex = 0;
            this.m_assignTaxFieldMain.Title = null;
            // 
            // m_fieldOrder
            // 
            this.m_fieldOrder.BackColor = System.Drawing.Color.Transparent;
            this.m_fieldOrder.GradientBackgroundEnabled = false;
            this.m_fieldOrder.HelpID = 17701;
            this.m_fieldOrder.Location = new System.Drawing.Point(0, 0);
            this.m_fieldOrder.Name = "m_fieldOrder";
            this.m_fieldOrder.PageIcon = null;
            this.m_fieldOrder.Size = new System.Drawing.Size(308, 90);
            this.m_fieldOrder.TabIndex = 0;
            this.m_fieldOrder.Title = null;
            // 
            // PayrollSetupWizardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(744, 518);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(750, 550);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(750, 550);
            this.Name = "PayrollSetupWizardView";
            this.PageIcon = global::Sage.Zenvato.Payroll.Properties.Resources.PayrollSetupIcon;
            this.PageTitle = "Payroll Setup Wizard";
            this.ShowIcon = false;
            this.Text = "Payroll Setup Wizard";
            this.stackedBorderPanel1.ResumeLayout(false);
            this.wizard1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
