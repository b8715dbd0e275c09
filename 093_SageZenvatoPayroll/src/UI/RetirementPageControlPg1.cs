using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using Sage.Zenvato.PriteBex.UI;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.Payroll.UI;
using Sage.Zenvato.Payroll.Properties;

namespace Sage.Zenvato.Payroll.UI
{
	/// <summary>
	/// Base radio button page of the retirement plan.
	/// This page encompases defining a new Retirement Plan.
	/// </summary>
	[DesignTimeVisible(false)]
	public class RetirementPageControlPg1 : PayrollSetupWizardBasePageControl
	{
		#region class RadioButtonEntry(for each radio button.)

		/// <summary>
		/// Each radio button has one of these attached which contains the
		/// Plans name. A delegate allows the Radio Button to signal one
		/// of these that it has become checked.
		/// </summary>
		protected class RadioButtonEntry
		{
			/// <summary>
			/// Signature of the handler that is told when the owning radio
			/// button has become checked.
			/// </summary>
			public delegate void MyRadioButtonCheckedHandler( RadioButtonEntry buttonEntry);
			public MyRadioButtonCheckedHandler	MyRadioButtonChecked;

			/// <summary>
			/// This construct is used so that the RadioButton can use the
			/// same code to process for a "Changed" event as other buttons
			/// get checked.
			/// </summary>
			/// <param name="planName">the name of the Retirement plan.</param>
			/// <param name="radioButton">the 'owning' radio button.</param>
			public RadioButtonEntry( string planName, RadioButton radioButton)
			{
				m_planName = planName;

				// The handler is detached in Dispose. Without that, the radio button would keep
				// this entry alive and keep calling into it.
				radioButton.CheckedChanged += new EventHandler( Radio_CheckChgd);
				m_radioButton = radioButton;
			}

			/// <summary>
			/// remove the event handler(s)
			/// </summary>
			/// <param name="disposing"></param>
			private void Dispose( bool disposing)
			{
				if ( disposing)
				{
					TheRadioButton.CheckedChanged -= new EventHandler( Radio_CheckChgd);
				}
			}

			/// <summary>
			/// dispose
			/// </summary>
			public virtual void Dispose()
			{
				Dispose( true);
				GC.SuppressFinalize( this);
			}

			/// <summary>
			/// Retirement plan Name that is associated with the radio button.
			/// </summary>
			public string PlanName
			{
				get	{ return m_planName;}
			}

			/// <summary>
			/// The 'owning' radio button.
			/// </summary>
			public RadioButton TheRadioButton
			{
				get	{ return m_radioButton;}
			}

			/// <summary>
			/// EventHandler that catches the radio button's CheckedChanged.
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			private void Radio_CheckChgd( object sender, EventArgs e)
			{
				OnMyRadioButtonChecked();
			}

			/// <summary>
			/// Inform the focus page that we have become checked.
			/// </summary>
			private void OnMyRadioButtonChecked()
			{
				// CheckedChanged fires for both the button being cleared and the one being set.
				// Only the newly checked button notifies the page.
				if ( TheRadioButton.Checked)
				{
					MyRadioButtonCheckedHandler	checkedChecked;
					// The delegate is copied to a local first, so a handler detached between the
					// null test and the call cannot cause a null call.
					checkedChecked = MyRadioButtonChecked;
					if ( checkedChecked != null)
					{
						checkedChecked( this);
					}
				}
			}

			private string		m_planName;
			private RadioButton	m_radioButton;
		}
		#endregion class RadioButtonEntry(for each radio button.)


		#region Public Interface
		/// <summary>
		/// Default constructor
		/// </summary>
		public RetirementPageControlPg1()
		{
			InitializeComponent();
			m_list_RadioButton = new System.Collections.Generic.List<RadioButtonEntry>();
		}

		/// <summary>
		/// Construct a page with a specific plan name.
		/// </summary>
		/// <param name="planName">Plan Name</param>
		public RetirementPageControlPg1( string planName) : this()
		{
			CurrentPlanName = planName;
			UniquePageName = planName;
		}

		/// <summary>
		/// Controlled construct test method shared with other pages. Main
		/// reason is to wrap construct test around ButtonDispose() call, which
		/// usually shouldn't be called if main dispose is also called.
		/// But we need two main dispose methods.
		/// </summary>
		/// <param name="disposing">construct test</param>
		protected void MyDispose( bool disposing)
		{
			if ( disposing)
			{
				//Dispose of the radio button entries if they existed
				//independently of controls.
				ButtonDispose();

				//Take us out of makeshift page coupling.
				Tag = null;
				// Clearing these references stops the main page and page 2 from being kept alive
				// by a disposed page.
				MainRetirementPage = null;

				m_retirementPage2 = null;
			}
		}

		/// <summary>
		/// This nulls all the button attachments and also sets
		/// the Tag to null to get rid of the coupling in the page
		/// that holds all of us.
		/// </summary>
		protected void ButtonDispose()
		{
			foreach ( RadioButtonEntry entry in m_list_RadioButton)
			{
				// Each entry detaches its CheckedChanged handler from its radio button.
				entry.Dispose();
			}
		}
		#endregion Private Interface

		/// <summary>
		/// the 'generica' for all of the retirement pages
		/// </summary>
		public RetirementPageControl MainRetirementPage
		{
			get
			{
				return m_mainRetirementPage;
			}
			set
			{
				m_mainRetirementPage = value;
			}
		}

		/// <summary>
		/// adding for internal storage of ClickNext button.
		/// </summary>
		public bool ValidationNeeded
		{
			get
			{
				return m_validationNeeded;
			}
			protected set
			{
				m_validationNeeded = value;
			}
		}


		public bool SaveAborted
		{
			get
			{
				return m_saveAborted;
			}
			protected set
			{
				m_saveAborted = value;
			}
		}

		/// <summary>
		/// hope this fixes the barfing problem by trying to call a callback more than once.
		/// </summary>
		public bool AttachedCallback
		{
			get
			{
				return m_attachedCallback;
			}
			set
			{
				m_attachedCallback = value;
			}
		}

		/// <summary>
		/// Is this Plans information filled out or not
		/// </summary>
		public bool PlanCompleted
		{
			get
			{
				return m_planCompleted;
			}
			set
			{
				m_planCompleted = value;
			}
		}

		/// <summary>
		/// Name of the plan that this page is setting up.
		/// </summary>
		public string CurrentPlanName
		{
			get
			{
				return planNameLabel.Text;
			}
			set
			{
				// This assigns only when the text differs, so TextChanged, and the radio re-check
				// it drives, fires only on a real change. Without the check, RadioButtonWasChecked
				// and planNameLabel_TextChanged would keep calling each other.
				if ( String.Compare( planNameLabel.Text, value) != 0)
				{
					planNameLabel.Text = value;
				}
			}
		}

		/// <summary>
		/// the benefit type of this plan (for dynamically created pages)
		/// </summary>
		public PayrollBenefitType PlansBenefitType
		{
			get
			{
				return m_benefitType;
			}
			set
			{
				m_benefitType = value;
			}
		}

		/// <summary>
		/// Gets/Sets the retirement page 2. Used for caching purposes.
		/// </summary>
		public IRetirementPageControlPg2 RetirementPlanPg2
		{
			get
			{
				return m_retirementPage2;
			}
			set
			{
				m_retirementPage2 = value;
			}
		}

		/// <summary>
		/// False: Setup Mode - navbar node = "Add New..."
		/// True: Edit Mode - navbar node != "Add New..."
		/// </summary>
		public bool ShowEditingControls
		{
			get
			{
				return panel2.Visible;
			}
			set
			{
				panel1.Visible = !value;
				panel2.Visible = value;
			}
		}

		/// <summary>
		/// true when this page has been marked as source of a retirement plan merge.
		/// </summary>
		public bool PageIsSourceOfMerge
		{
			get
			{
				return m_pageIsSourceOfMerge;
			}
			protected set
			{
				m_pageIsSourceOfMerge = value;
			}
		}

		/// <summary>
		/// override this so we can set the help ID.
		/// </summary>
		/// <param name="wizPage">The page being added</param>
		public override int AddWizardPage( WizardPage wizPage)
		{
			// exc hlp this page (and all others for rtrm plan).  Page 2 does
			// the showing.
			wizPage.HelpID = 17681;

			// Every page added from here shares this plan's help topic.
			return base.AddWizardPage( wizPage);
		}

		/// <summary>
		/// Used to determine which page to restore to if the wizards history
		/// is cleared.
		/// </summary>
		public override int RestorePageIndex
		{
			// After the history is cleared, the wizard returns to the main retirement page, not to
			// this plan page.
			get { return MainRetirementPage.PageID; }
		}

		/// <summary>
		/// Initializes the page
		/// </summary>
		public override void InitPage()
		{
			base.InitPage();
			InitializePageTypeResources();
		}


		/// <summary>
		/// This method binds the controls to the respective properties in the business logic.
		/// </summary>
		/// <param name="controller">the PayrollWizardController</param>
		protected override void BindControlsInternal( IWizardController controller)
		{
			base.BindControlsInternal( controller);
			OneTimeInitialize();
			BindControls();
		}

		/// <summary>
		/// Called when the page is entered.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnEnter( EventArgs e)
		{
			base.OnEnter( e);

			//Code entered here is performed everytime that this page is entered
			//for any reason.

			ValidationNeeded = true;
		}

		/// <summary>
		/// Provides the next page in the Payroll Setup Wizard.
		/// </summary>
		/// <returns>The next page in the wizard.</returns>
		public override PayrollSetupWizardBasePageControl NextPage()
		{
			// An employee-only plan in setup mode skips page 2 once the wizard model is complete
			// and goes to the adjusted gross page instead.
			if ( !ShowEditingControls
				&& PayrollSetupWizardModel.IsCompleted
				&& Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType == PlanContributorType.Employee)
			{

				// all required epmloyer info is filled.
				// create or cast a page to the adjusted gross earned page for emploee only plans
				
				if ( m_employeeAdjGrossPage == null)
				{
					// The page is created once and then cached. Later visits only refresh its
					// contributor type; the benefit type and name keep the values from when it was
					// created.
					m_employeeAdjGrossPage = CreatePage( new AdjustedGrossPageControl(
						Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PayrollBenefitType,
						Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType,
						Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.Name),
						"m_employeeAdjGrossPage", "Employee Adjusted Gross");
				}
				else
				{
					(m_employeeAdjGrossPage as AdjustedGrossPageControl).ContributorType = Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType;
				}

				//the next page is the employee gross adjusted page.
				return m_employeeAdjGrossPage;
			}
			// This is required, otherwise clicking 'next' in setup mode when the Edit
			// node is selected causes problems for the retirement wizard.
			if ( !ShowEditingControls && list_planContributor.SelectedIndex == (int)PlanContributorType.Employee)
			{
				return null;
			}

			// save abort - retirementPlan delete, move, or simple change, but a mode setup refres is needed.
			if ( SaveAborted)
			{
				return null;
			}

			//find page 2 of this retirement plan.
			return SetRetirementPage2( CurrentPlanName) as PayrollSetupWizardBasePageControl;
		}

		/// <summary>
		/// validates that the user has properly filled in required information
		/// on this page.
		/// </summary>
		/// <returns>
		/// true => user filled in all required elements.
		/// false => user failed to complete this page.
		/// </returns>
		public override bool ValidatePage()
		{
			// true only if we're doing back or clear all
			if ( !ValidationNeeded)
			{
				return true;
			}

			// first lets do all the front wall grade validation...
			bool finished = true;
			// This is false when generic validation fails or a duplicate is not resolved.
			DoValidation( out finished);

			// we only exit here if its just the duplicate merge shit when we clicked
			// 'NO'.
			if ( !finished)
			{
				return false;
			}

			// We can get here if the focus page tried to delete a plan.
			if ( SaveAborted)
			{
				return true;
			}

			// see if the current RetirementPlan needs to Deleted
			// or if a merge is to be done. Otherwise, create a new node and move on.
			bool	saved = SaveThePlan();

			// Validation of this pages visual controls needs to occur before
			// the navigation be updated.
			if ( !ShowEditingControls)
			{
				UpdateNavigationBar( CurrentPlanName);
			}

			if ( !saved)
			{
				// oitherwise we fail validation.
				return false;
			}

			//update the pages unique name
			UniquePageName		= CurrentPlanName;
			m_originalPlanName = CurrentPlanName;

			return true;
		}

		/// <summary>
		/// Get previous page in wizard.
		/// </summary>
		/// <returns>Same page</returns>
		public override PayrollSetupWizardBasePageControl PreviousPage()
		{
			// don't want the 'ClickNext' button to validate if we 'Back' up
			// to the last state.  Bug: re this being false when the back button
			// is pressed on the second page, but making this call here and just before
			// the entry to the 'back' button's processing in WizardBaseControl.
			if ( !PlanCompleted)
			{
				// A completed plan keeps validation on during Back. An incomplete one is left
				// without running the save.
				ValidationNeeded = false;
			}
			return null;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// While either link has focus, dialog keys go to the base wrapper so Enter acts on the
			// link instead of the wizard.
			if (m_learnMoreLink.Focused || m_addnewLink.Focused)
				return base.BaseWrapperProcessDialogKey(keyData);

			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Binds all controls on this page to the business logic.
		/// </summary>
		public void BindControls()
		{
		}

		#region Private Implementation (to be moved to private class?)
		/// <summary>
		/// This is a one-time function that is performed immediately prior to
		/// the binding of any controls to underlying data
		/// </summary>
		private void OneTimeInitialize()
		{
			// Each page provides a value that is used to determine if the page
			// has unfilled required controls.  We want to set this to false to
			// disable this functionality at the page level.  This functionality
			// will be provided by a final page.
			HasRequiredFields = false;

			//Set our event handlers for the buttons just once
			RadioButtonEntry button;
			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_Simple, radioSimple);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_401k, radio401k);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_R401k, radioR401k);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_IRA, radioIRA);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_RIRA, radioRIRA);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_403b, radio403b);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_R403b, radioR403b);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_457b, radio457b);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

			button = new RadioButtonEntry( Resources.PayrollSetup_RetirementPlan_PlanName_408kSEP, radio408kSEP);
			button.MyRadioButtonChecked = new RadioButtonEntry.MyRadioButtonCheckedHandler( RadioButtonWasChecked);
			m_list_RadioButton.Add( button);

            // Company contribution entry stays off on this page.
            contributorSelection.EnableCompanyContribution = false;

			// Edit mode needs both an edit node in the navigation bar and the Edit wizard context.
			// Anything else gets the setup layout.
			if (IsEditNodeInNavbar && WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Edit)
				OneTimeInitializeForEditMode();
			else
				OneTimeInitializeForSetupMode();

			InitializePlanInfo();

        }

		private void OneTimeInitializeForEditMode()
		{
			ShowEditingControls = true;
		}

		/// <summary>
		/// this allows us to atatch to the one pre-existing check lists.
		/// </summary>
		protected void OneTimeInitializeForSetupMode()
		{
            ShowEditingControls = false;

			pictureBox1.Image = Resources.Info_Icon;
			RetirementPageControl.ApplyTransparencyToImage( pictureBox1.Image, Color.Magenta);
			// Setup mode alone hooks the label and combo events. In edit mode the radio buttons
			// are not synced to the plan name.
			planNameLabel.TextChanged += new EventHandler( planNameLabel_TextChanged);

			// Items are added once here. Running this again would duplicate the list and break the
			// index-to-enum mapping.
			list_planContributor.Items.AddRange( PayrollSetupWizardController.GetPlanContributorList());
			list_planContributor.SelectedIndexChanged += new EventHandler( list_planContributor_SelectedIndexChanged);
		}
		
		/// <summary>
		/// This method finds out the benefit type of this plan based on the name given
		/// to it. It then checks to see if PlanCompleted is in agreement.
		/// </summary>
		protected void InitializePlanInfo()
		{
			string currentPlanName            = CurrentPlanName;
			PayrollBenefitType currentPlanType = PayrollBenefitType.None;

            // An Add New page has no plan yet, so it starts on SIMPLE and is never treated as
            // completed.
            if (String.Compare(currentPlanName, Resources.PayrollSetup_RetirementPlan_AddNewPlan) == 0)
			{
                currentPlanName = Resources.PayrollSetup_RetirementPlan_PlanName_Simple;
				currentPlanType = PayrollSetupWizardController.GetRetirementBenefitTypeForPlanName( currentPlanName);
				PlanCompleted = false;
			}
			else
			{
				currentPlanType = PayrollSetupWizardController.GetRetirementBenefitTypeForPlanName( currentPlanName);
				PlanCompleted = Controller.IsRetirementPlanCompleted( currentPlanType);
			}

			// it seems we need to bind here instead of the call to controllers
			if (!ShowEditingControls)
				BindToCurrentPlan(currentPlanType);
			else
				BindToCurrentPlanEditMode(currentPlanType);

			// This is called directly because the label may already hold this name, in which case
			// the setter raises no TextChanged and the radio button would stay unchecked.
			planNameLabel_TextChanged( planNameLabel, null);
		}

		/// <summary>
		/// Given a plan name, this function locates the corresponding button entry.
		/// </summary>
		/// <returns>The corresponding button entry, or null if none matches</returns>
		protected RadioButtonEntry FindButton( string planName)
		{
			// The match is case-sensitive and ordinal. Null is returned when no entry carries the
			// name.
			foreach ( RadioButtonEntry entry in m_list_RadioButton)
			{
				if ( String.Compare( entry.PlanName, planName) == 0)
				{
					return entry;
				}
			}
			return null;
		}

		/// <summary>
		/// This gets called for each instance of this object. Calls have been made 
		/// to this method at the start of this function and whenver this object is
		/// directed to its Back(..) function from the Click(..) method on the
		/// umbrella page.
		/// </summary>
		private void InitializePageTypeResources()
		{
			//take us back to even validation path. (this variable originates from
			//the wizard page and is used to determine whether to run the validate
			//code at the click of 'Next' key. This action determines if this is
			//the first page or some page after the first after a reset wizard
			//action (as in the case of 'Clear All' button.)
			ValidationNeeded = true;
			SaveAborted = false;

			if ( !ShowEditingControls)
			{
				lbl_SimpleComplete.Visible  =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.SimplePlan);
				lbl_401kComplete.Visible    =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.Plan401K);
				lbl_R401kComplete.Visible   =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.PlanR401K);
				lbl_IRAComplete.Visible     =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.PlanIRA);
				lbl_RIRAComplete.Visible    =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.PlanRIRA);
				lbl_403bComplete.Visible    =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.Plan403B);
				lbl_R403bComplete.Visible   =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.PlanR403B);
				lbl_457bComplete.Visible    =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.Plan457B);
				lbl_408kSEPComplete.Visible =
					Controller.IsRetirementPlanCompleted( PayrollBenefitType.PlanSARSEP);
			}
             
			//bind to logic for this plan.
			PayrollBenefitType currentPlanType = PayrollSetupWizardController.GetRetirementBenefitTypeForPlanName( CurrentPlanName);
			// This points the controller at the plan named by the label before the link visibility
			// is worked out.
			Controller.AccessThisRetirementPlan( currentPlanType, PlanCompleted);

			// The combo's SelectedIndex is cast straight to PlanContributorType, so the list order
			// from GetPlanContributorList must match the enum values. When the list is empty the
			// index is -1.
			ShowAddnewLink((PlanContributorType)list_planContributor.SelectedIndex);
		}

		/// <summary>
		/// Finds or create's a PayrollSetupWizardBasePageControl which is the
		/// 'Next' page.
		/// </summary>
		/// <returns>The page found or created.</returns>
		protected IRetirementPageControlPg2 SetRetirementPage2( string planName)
		{
			// either we create the page or pass it thru.
			if ( RetirementPlanPg2 == null)
			{
				// The edit or setup variant is chosen only when the page is first created.
				// Switching modes later reuses the cached page.
				if (ShowEditingControls)
					RetirementPlanPg2 = CreatePage(new RetirementPageControlPg2Edit(planName, MainRetirementPage),
						planName + "Pg2", "") as IRetirementPageControlPg2;
				else
					RetirementPlanPg2 = CreatePage(new RetirementPageControlPg2(planName, MainRetirementPage),
						planName + "Pg2", "") as IRetirementPageControlPg2;

				// connect the peers.
				RetirementPlanPg2.ParentRetirementPg1 = this;
			}

			// if un update update its planName
			if (!RetirementPlanPg2.PlanName.Equals(planName))
				RetirementPlanPg2.PlanName = planName;

			//has another plan been added, deleted, or modified ?
			return RetirementPlanPg2;
		}

		/// <summary>
		/// When moving off this page, the navigation bar needs to have its nodes
		/// have a new name.
		/// </summary>
		/// <param name="newPlanName">the new plan name.</param>
		private void UpdateNavigationBar( string newPlanName)
		{
			//look for the possibility that the new name exists already. If its found only exit.
			if ( MainRetirementPage.IsNodeExist( newPlanName, false))
			{
				return;
			}

			//otherwise replace the name of the node with that name,
			WizardView.NavigationPanel.FindNode( PageID).Node.Text = newPlanName;
		}

		/// <summary>
		/// When moving off this page, the navigation bar needs to be checked.
		/// </summary>
		private string GetPlanFromNavigationBar()
		{
			//move back the node name
			return WizardView.NavigationPanel.FindNode( PageID).Node.Text;
		}

		/// <summary>
		/// check the nav bar and do we have a 'Edit' Ret. Plan Wkspc
		/// </summary>
		private bool IsEditNodeInNavbar
		{
			get
			{
                // The comparison ignores case. Any node text other than the Add New label counts
                // as edit mode.
                return (String.Compare(WizardView.NavigationPanel.FindNode(PageID).Node.Text, Resources.PayrollSetup_RetirementPlan_AddNewPlan, true) != 0);
			}
		}

		/// <summary>
		/// See if the current RetirementPlan needs to Deleted or Merged. Because
		/// our model allows the central plan work area 'envelope' to change when the
		/// suer would obviously 'select plan' to set this behavior in another page,
		/// we don't clearly know if what they want asn't something totally different.
		/// This message is about commiting to some final state.
		/// </summary>
		/// <returns>true-if this plan is 'ugratable'so go ahead and proceed. false-the
		/// current plan could not complete(mor values retrievd) from the central
		/// work area.</returns>
		protected bool SaveThePlan()
		{
			// if we were looking at the Add page, which we might have been looking at because we
			// destroyed the last page of a complete retirement plan, then we don't know what plan we
			// are starting with, since the control state can retain the last page edited. The point
			// is: we should be prepared to make one, if it didn't happen earlier/onflow. We want to
			// move to the Add page as quickly as possible because otherwise there is too much c hangin'
			// going on to find out where we are.

			bool	upd = false;

			try
			{
				upd = Controller.MoveCurrentRetirementPlanToPayroll();
				// This is read after the move, so the result reflects the type the controller
				// ended on.
				PlansBenefitType = Controller.GetRetirementCurrentBenefitType();
			}
			catch (Sage.Zenvato.Payroll.BusinessLogic.RetirementPlan.ValidationErrorException e)
			{
				// A negative dollar amount is let through and counted as saved. Every other
				// validation error goes to the main page's handler and leaves the plan unsaved.
				if (e.rc == Sage.Zenvato.Payroll.BusinessLogic.RetirementPlan.ValidationError.DollarAmtIsNegative)
				{
					upd = true;
				}
				else
				{
					MainRetirementPage.PlanExceptionHandler(e);
				}
			}
		
			// Completion is re-read only after a successful move, because the move may change
			// which benefit type is current.
			if ( upd)
			{
				//We wouldn't want to know about merge complete
				PlanCompleted = Controller.IsRetirementPlanCompleted( PlansBenefitType);
			}

			return upd;
		}

		/// <summary>
		/// This function determines wheter plan information on this page or any later
		/// page is valid information.
		/// Order of conditional test matters. Usually duplicates are at some
		/// pt rejected fromt test.
		///  1-Generic
		///  2-Resolve Duplicate in this function.
		/// </summary>
		/// <param name="Continue">true-field checking was successful</param>
		private void DoValidation( out bool Continue)
		{
			Continue = true;
			MainRetirementPage.DoGenericValidation( out Continue);
			if ( !Continue)
			{
				return;
			}

			//make sure plan name is not already in use or
			//that no other SIMPLE, 401k, SARSEP plans, etc have been defined for Employer
			if ( Controller.IsCurrentADuplicateRetirementPlan())
			{
				if ( !HandleDuplicatePlans())
				{
					Continue = false;
					return;
				}
			}
		}

		/// <summary>
		/// Handler to the context popup presentation
		/// </summary>
		/// <returns>true:==> [Yes|No]</returns>
		protected bool HandleDuplicatePlans()
		{
			DialogResult result = MainRetirementPage.ShowDuplicatePlansMsg( CurrentPlanName, (PlanContributorType)list_planContributor.SelectedIndex);
			// Yes continues validation only if the merge succeeds. Any other result, or a failed
			// merge, returns false and blocks navigation.
			if ( result == DialogResult.Yes)
			{
				//if successful merge resume validation, but add verify the plan delete has not failed.
				if ( Controller.MergeToCurrentRetirementPlan())
				{
					return true;
				}
			}
			else if ( result == DialogResult.No)
			{
				//point to another page that exists, and is not verified.
				SaveAborted = true;
				ValidationNeeded = false;
				// dont let them from coming back to a no mans page. Don't let the
				// denied nav take place.
				WizardView.CancelNextPage = true;
                
				//RemoveAddNewPage will destroy all node, this page included, so
				//restore properly named node right now. Sets Current Plan Named
				RemoveAddNewPage();
				// See if found 
				RadioButtonEntry buttonEntry = FindButton( m_originalPlanName);
				// If no plan name has been accepted yet, or the name matches none of the nine
				// buttons, nothing is restored.
				if ( buttonEntry != null)
				{
					// The name is set before the button is checked, so RadioButtonWasChecked sees
					// a matching name and does not refuse the change. Pushing the control data
					// afterwards copies the restored selection back into the model.
					CurrentPlanName = m_originalPlanName;
					//this triggers a change event - but it will result in some bad stuff since we're in the middle of
					//a save so we avoid that behavior.
					buttonEntry.TheRadioButton.Checked = true;
					Controller.CurrentBindingAgent.PushDataFromAllControls();
				}

				// This is only read if we came from autoadd retir. plan
				if ( WizardView.AutoAddPage)
				{
					// On the auto-add path the wizard jumps straight to the GL account summary and
					// clears the flag so this happens once. Returning false makes the current
					// validation fail.
					WizardView.NavigationPanel.SelectNode( 19);
					WizardView.Navigate( PayrollWizardPageIDs.GLAcctSummary, false);
					WizardView.AutoAddPage = false;

					// still mismatch in panel /type of plans to process. i.booted to summary.
					return false;
				}
				else
				{
					return true;
				}
			}
			// we should never get here, but just in case.
			return false;
		}

		/// <summary>
		/// This method is called when this page is initialized and binds the controls on this
		/// page to those in the business logic.
		/// 
		/// This is the right place to initialize this page for any reason other than what is
		/// handled in the binding of controls.
		/// </summary>
		protected void BindToCurrentPlan( PayrollBenefitType benefitType)
		{
			Controller.AccessThisRetirementPlan( benefitType, PlanCompleted);
			Controller.SetModelType( PayrollWizardDataSource.Retirements, null);

			// The existence check keeps a page that is bound again from adding the same bindings
			// twice.
			if ( Controller.DoesBindingExist( list_planContributor, null, "PlanContributorType") == false)
			{
				ControlBinding binding;

				binding = Controller.CreateNewBinding( planNameLabel, "Text", "Name");
				Controller.AssignBinding( binding);

				//Guess this business entity is significant beyond my many assumptions.
				binding = Controller.CreateNewBinding( list_planContributor, "SelectedIndex", "PlanContributorType");
				// These converters map the combo index to the enum and back, so the same order
				// rule as the combo cast applies here.
				binding.ConvertForControlDelegate = new ConvertForControlHandler( ConvertPlanContributorTypeToInt32 );
				binding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler( ConvertInt32ToPlanContributorType);
				Controller.AssignBinding( binding);

				// Deletion and merge listeners are registered once per page, even if bindings are
				// later rebuilt.
				if ( !AttachedCallback)
				{
					Controller.ListenForCurrentRetirementPlanDeletion( new RetirementPlan.PlanDeletedHandler( MainRetirementPage.CatchPlanDeleted));

					//plan merger notification callback
					Controller.ListenForCurrentRetirementPlanMergeSource( new RetirementPlan.PlanMergedEndSourceHandler( CatchPlanMergedSourceEnd));
					AttachedCallback = true;
				}
			}
		}

		/// <summary>
		/// This method is called when this page is initialized and binds the controls on this
		/// page to those in the business logic.
		/// 
		/// This is the right place to initialize this page for any reason other than what is
		/// handled in the binding of controls.
		/// </summary>
		protected void BindToCurrentPlanEditMode( PayrollBenefitType benefitType)
		{
			Controller.AccessThisRetirementPlan( benefitType, PlanCompleted);
			Controller.SetModelType( PayrollWizardDataSource.Retirements, null);

			// In edit mode the selector control binds ContributorType directly, so no conversion
			// is needed.
			if ( Controller.DoesBindingExist( contributorSelection, null, "PlanContributorType") == false)
			{
				ControlBinding		binding;

				//Guess this business entity is significant beyond my many assumptions.
				binding = Controller.CreateNewBinding( contributorSelection, "ContributorType", "PlanContributorType");
				Controller.AssignBinding( binding);
			}
        }

		/// <summary>
		/// do here what we don't want to do in the dispose method because ... it does restucture the entire page above us,
		/// and when we aren't in that situation, the stuff isn't done prior to the dispose method getting called. The BLO duplicate
		/// controller being cut -off is the only thing that pops into memory as to why we want to skip this overoarching stuff
		/// in the dispose method of this control. And the odd thring of it being a fix for a bug found.
		/// </summary>
		public virtual void CleanupForDelete()
		{
		}
		
		/// <summary>
		/// This method determines wheter to even show the Add New option.
		/// </summary>
		protected void ShowAddnewLink( PlanContributorType contributor)
		{
			int			allowed;

			// The add-another link is hidden once 8 or more plans are completed. For example, with
			// 7 completed it can show; with 8 it cannot.
			if ( Controller.PayrollSetupWizardModel.RetirementPlanList.CountOfCompletedPlans < 8)
			{
				allowed = 0;
			}
			else
			{
				allowed = 1;
			}

			bool	tooManyPlans = allowed != 0;

			// Besides the limit, the link appears only for employee-contributed plans and only in
			// the Setup wizard context.
			if ( contributor == PlanContributorType.Employee &&
				WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Setup &&
				!tooManyPlans)
			{
				//can show new Plan option
				m_addnewLink.Visible = true;
				m_addIconPictureBox.Visible = true;
			}
			else
			{
				m_addnewLink.Visible = false;
				m_addIconPictureBox.Visible = false;
			}
		}

		/// <summary>
		/// Converts the PlanContributorType to Int32 type.
		/// </summary>
		/// <param name="value">PlanContributorType</param>
		/// <returns>Int32 value</returns>
		private object ConvertPlanContributorTypeToInt32( object value, Type desiredType)
		{
			return Convert.ChangeType( value, desiredType);
		}

        private object ConvertInt32ToPlanContributorType(object value, Type desiredType)
		{
			return ((PlanContributorType)value);
		}

		/// <summary>
		/// Removing this Add new plan page from the navigator.
		/// </summary>
		private void RemoveAddNewPage()
		{
			int pageID = MainRetirementPage.GetNodesPageID( Resources.PayrollSetup_RetirementPlan_AddNewPlan);
			// -1 means there is no Add New node, so there is nothing to remove.
			if ( pageID == -1)
			{
				return;
			}

			Control control = WizardView.GetDynamicPageControlViaTag( pageID);
			RetirementPageControlPg1 pg1 = control as RetirementPageControlPg1;
			// The Tag link is cleared before the node is deleted. This detaches the page from the
			// holder that tracks it through Tag.
			control.Tag = null;
			pg1.Tag = null;

			WizardView.DeleteNavigationNode( pageID);
		}

		/// <summary>
		/// catch the castings for origin and target merges as they come in as notification from BLO
		/// </summary>
		/// <param name="planDeletionInfo"></param>
		public void CatchPlanMergedSourceEnd( RetirementPlan.MergePlanInfo planDeletionInfo)
		{
			// Only the flag is recorded. The merge details passed in are not used.
			PageIsSourceOfMerge = true;
		}

		/// <summary>
		/// This stops the repeated radio button selection problem, AND
		/// sets the CurrentPlanName.
		/// </summary>
		/// <param name="buttonEntry">the radio button that caused the change</param>
		protected void RadioButtonWasChecked( RadioButtonEntry buttonEntry)
		{
			// If this plan hasn't changed we want to let them change it, but set a flag to
			// indicate that the can't ! Because we have repopulate with new data.
			if ( WizardView.Controller.PayrollSetupWizardModel.RetirementPlanIsComplete( PlansBenefitType) &&
				CurrentPlanName != buttonEntry.PlanName)
			{
				// This is refused only when the plan of the current benefit type is already
				// complete and a different plan name was picked. Picking the same name again, or
				// any name while the plan is incomplete, goes through.
				ZenvatoMessageBox.Show(
							this,
							0,
							Resources.PayrollSetup_Cannot_Change_Plan_type,
							MessageBoxIcon.Exclamation);
				// A completed plan's type is locked, so this puts the check back on the previously
				// accepted button. Re-checking it raises CheckedChanged again, but this time with
				// the current plan name, so the else branch runs and nothing is shown a second
				// time.
				m_radioButtonChecked.TheRadioButton.Checked = true;
			}
			else
			{
				// This remembers the accepted entry so a later refused change has a button to
				// restore.
				m_radioButtonChecked = buttonEntry;
				// Setting the name changes planNameLabel, which fires planNameLabel_TextChanged
				// and checks this same button again. The setter skips equal text, and that is what
				// stops this from looping.
				CurrentPlanName = m_radioButtonChecked.PlanName;
			}
		}

		/// <summary>
		/// Whenever 'Back' navigation occurs, (without the next following event, this event
		/// grabs the planName out of the hidden label we've placed on this control, and utilitizes
		/// it to reset the proper radio button.  This way all 'set Checked' events get through
		/// because the radio button was not 'checked' prior to this call.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void planNameLabel_TextChanged( object sender, EventArgs e)
		{
			RadioButtonEntry buttonEntry = FindButton( CurrentPlanName);
			// The radio buttons are synced only in setup mode. A name matching no plan type checks
			// nothing.
			if ( buttonEntry != null && !ShowEditingControls)
			{
				buttonEntry.TheRadioButton.Checked = true;
			}
		}

		#endregion Private Implementation - (to be moved to private class?)

		/// <summary>
		/// the 'Add new plan' option.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_addnewLink_HotSpotClicked( object sender, HotSpotMouseEventArgs e)
		{
            // Control values are pushed into the model first, so validation and the save see the
            // current selections.
            Controller.CurrentBindingAgent.PushDataFromAllControls();

			bool	BROKE = true;
			DoValidation( out BROKE);
			if ( !BROKE)
			{
				return;
			}

			// see if the current RetirementPlan needs to Deleted or if a merge is to be done. Otherwise, create a new node and move on.
			bool	saved = SaveThePlan();
			// This page isn't affected continuity wise, so 'save' what we already have in our node.
			UpdateNavigationBar( CurrentPlanName);
			//update the pages unique name
			UniquePageName		= CurrentPlanName;
			if ( !saved)
			{
				// oitherwise we fail validation.
				return;
			}
            
			// The wizard leaves this page by selecting a node rather than through Next, so
			// revalidating here would save a second time.
			ValidationNeeded = false;
            
			int pageID = MainRetirementPage.GetNodesPageID( Resources.PayrollSetup_RetirementPlan_AddNewPlan);
			if ( pageID == -1)
			{
                PayrollSetupWizardBasePageControl addNewPage = MainRetirementPage.CreateNewRetirementPage1(Resources.PayrollSetup_RetirementPlan_AddNewPlan, true);
				if ( addNewPage != null)
				{
					pageID = addNewPage.PageID;
				}
			}

			if ( pageID != -1)
			{
				WizardView.NavigationPanel.SelectNode( pageID);
			}
		}

		/// <summary>
		/// Help for geneal setup of the entire suite of Retirement Plans.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_learnMoreLink_HotSpotClicked( object sender, HotSpotMouseEventArgs e)
		{
			PAWHelp.ShowOurHelp( Handle.ToInt32(), 17682);
		}

		private void list_planContributor_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowAddnewLink((PlanContributorType)list_planContributor.SelectedIndex);
		}
		private void m_learnMoreLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			PAWHelp.ShowOurHelp(Handle.ToInt32(), 17682);
		}

		private void m_learnMoreLink_MouseHover(object sender, EventArgs e)
		{
			m_learnMoreLink.LinkColor = Color.FromArgb(255, 154, 33); ;
		}

		private void m_learnMoreLink_MouseLeave(object sender, EventArgs e)
		{
			m_learnMoreLink.LinkColor = Color.Blue;
		}
		private void m_addnewLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Control values are pushed into the model first, so validation and the save see what
			// is on screen.
			Controller.CurrentBindingAgent.PushDataFromAllControls();

			bool BROKE = true;
			DoValidation(out BROKE);
			if (!BROKE)
				return;

			// see if the current RetirementPlan needs to Deleted or if a merge is to be done. Otherwise, create a new node and move on.
			bool saved = SaveThePlan();
			// This page isn't affected continuity wise, so 'save' what we already have in our node.
			UpdateNavigationBar(CurrentPlanName);
			//update the pages unique name
			UniquePageName = CurrentPlanName;
			// Unlike the hot-spot handler, this also records the saved name for a later
			// duplicate-No restore.
			m_originalPlanName = CurrentPlanName;
			if (!saved)
				// oitherwise we fail validation.
				return;

			// The wizard leaves this page through node selection, not Next, so validation is
			// switched off for that move.
			ValidationNeeded = false;
            
			int pageID = MainRetirementPage.GetNodesPageID(Resources.PayrollSetup_RetirementPlan_AddNewPlan);
			// An existing Add New node is reused. One is created only when none exists, and
			// selection happens only if a page ID was found.
			if (pageID == -1)
			{
                PayrollSetupWizardBasePageControl addNewPage = MainRetirementPage.CreateNewRetirementPage1(Resources.PayrollSetup_RetirementPlan_AddNewPlan, true);
				if (addNewPage != null)
				{
					pageID = addNewPage.PageID;
				}
			}

			if (pageID != -1)
				WizardView.NavigationPanel.SelectNode(pageID);
		}

		private void m_addnewLink_MouseHover(object sender, EventArgs e)
		{
			m_addnewLink.LinkColor = Color.FromArgb(255, 154, 33); ;
		}

		private void m_addnewLink_MouseLeave(object sender, EventArgs e)
		{
			m_addnewLink.LinkColor = Color.Blue;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Page-level links are released after the designer components are disposed and before
			// base disposal.
			MyDispose(disposing);
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
			this.lbl_pageTitle = new System.Windows.Forms.Label();
			this.lbl_paragraph1 = new System.Windows.Forms.Label();
			this.lbl_planContributor = new System.Windows.Forms.Label();
			this.lbl_forPictureBox1 = new System.Windows.Forms.Label();
			this.radioSimple = new System.Windows.Forms.RadioButton();
			this.radio401k = new System.Windows.Forms.RadioButton();
			this.radioR401k = new System.Windows.Forms.RadioButton();
			this.radioIRA = new System.Windows.Forms.RadioButton();
			this.radioRIRA = new System.Windows.Forms.RadioButton();
			this.radio403b = new System.Windows.Forms.RadioButton();
			this.radioR403b = new System.Windows.Forms.RadioButton();
			this.radio457b = new System.Windows.Forms.RadioButton();
			this.radio408kSEP = new System.Windows.Forms.RadioButton();
			this.lbl_SimpleComplete = new System.Windows.Forms.Label();
			this.lbl_401kComplete = new System.Windows.Forms.Label();
			this.lbl_R401kComplete = new System.Windows.Forms.Label();
			this.lbl_IRAComplete = new System.Windows.Forms.Label();
			this.lbl_RIRAComplete = new System.Windows.Forms.Label();
			this.lbl_403bComplete = new System.Windows.Forms.Label();
			this.lbl_R403bComplete = new System.Windows.Forms.Label();
			this.lbl_457bComplete = new System.Windows.Forms.Label();
			this.planNameLabel = new System.Windows.Forms.Label();
			this.lbl_408kSEPComplete = new System.Windows.Forms.Label();
			this.list_planContributor = new System.Windows.Forms.ComboBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_learnMoreLink = new System.Windows.Forms.LinkLabel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.contributorSelection = new Sage.Zenvato.Payroll.UI.ContributorSelection();
			this.m_addIconPictureBox = new System.Windows.Forms.PictureBox();
			this.m_addnewLink = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_addIconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_toolTipCtrlrEmbeddedHelp
			// 
			this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
			// 
			// lbl_pageTitle
			// 
			this.lbl_pageTitle.AutoSize = true;
			this.lbl_pageTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_pageTitle.Location = new System.Drawing.Point(22, 17);
			this.lbl_pageTitle.Name = "lbl_pageTitle";
			this.lbl_pageTitle.Size = new System.Drawing.Size(105, 13);
			this.lbl_pageTitle.TabIndex = 24;
			this.lbl_pageTitle.Text = "Retirement Plans";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_pageTitle, null);
			// 
			// lbl_paragraph1
			// 
			this.lbl_paragraph1.Location = new System.Drawing.Point(0, 0);
			this.lbl_paragraph1.Name = "lbl_paragraph1";
			this.lbl_paragraph1.Size = new System.Drawing.Size(300, 13);
			this.lbl_paragraph1.TabIndex = 25;
			this.lbl_paragraph1.Text = "What type of retirement plan do you want to set up?";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_paragraph1, null);
			// 
			// lbl_planContributor
			// 
			this.lbl_planContributor.Location = new System.Drawing.Point(0, 245);
			this.lbl_planContributor.Name = "lbl_planContributor";
			this.lbl_planContributor.Size = new System.Drawing.Size(189, 13);
			this.lbl_planContributor.TabIndex = 25;
			this.lbl_planContributor.Text = "Who contributes money to this plan?";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_planContributor, null);
			// 
			// lbl_forPictureBox1
			// 
			this.lbl_forPictureBox1.AutoSize = true;
			this.lbl_forPictureBox1.Location = new System.Drawing.Point(44, 172);
			this.lbl_forPictureBox1.Name = "lbl_forPictureBox1";
			this.lbl_forPictureBox1.Size = new System.Drawing.Size(293, 13);
			this.lbl_forPictureBox1.TabIndex = 25;
			this.lbl_forPictureBox1.Text = "You can set up additional retirement plans later in this wizard.";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_forPictureBox1, null);
			// 
			// radioSimple
			// 
			this.radioSimple.AutoSize = true;
			this.radioSimple.Location = new System.Drawing.Point(24, 29);
			this.radioSimple.Name = "radioSimple";
			this.radioSimple.Size = new System.Drawing.Size(64, 17);
			this.radioSimple.TabIndex = 1;
			this.radioSimple.TabStop = true;
			this.radioSimple.Text = "SIMPLE";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioSimple, null);
			this.radioSimple.UseVisualStyleBackColor = true;
			// 
			// radio401k
			// 
			this.radio401k.AutoSize = true;
			this.radio401k.Location = new System.Drawing.Point(24, 54);
			this.radio401k.Name = "radio401k";
			this.radio401k.Size = new System.Drawing.Size(55, 17);
			this.radio401k.TabIndex = 1;
			this.radio401k.TabStop = true;
			this.radio401k.Text = "401(k)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radio401k, null);
			this.radio401k.UseVisualStyleBackColor = true;
			// 
			// radioR401k
			// 
			this.radioR401k.AutoSize = true;
			this.radioR401k.Location = new System.Drawing.Point(24, 79);
			this.radioR401k.Name = "radioR401k";
			this.radioR401k.Size = new System.Drawing.Size(81, 17);
			this.radioR401k.TabIndex = 1;
			this.radioR401k.TabStop = true;
			this.radioR401k.Text = "Roth 401(k)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioR401k, null);
			this.radioR401k.UseVisualStyleBackColor = true;
			// 
			// radioIRA
			// 
			this.radioIRA.AutoSize = true;
			this.radioIRA.Location = new System.Drawing.Point(24, 104);
			this.radioIRA.Name = "radioIRA";
			this.radioIRA.Size = new System.Drawing.Size(43, 17);
			this.radioIRA.TabIndex = 1;
			this.radioIRA.TabStop = true;
			this.radioIRA.Text = "IRA";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioIRA, null);
			this.radioIRA.UseVisualStyleBackColor = true;
			// 
			// radioRIRA
			// 
			this.radioRIRA.AutoSize = true;
			this.radioRIRA.Location = new System.Drawing.Point(24, 129);
			this.radioRIRA.Name = "radioRIRA";
			this.radioRIRA.Size = new System.Drawing.Size(69, 17);
			this.radioRIRA.TabIndex = 1;
			this.radioRIRA.TabStop = true;
			this.radioRIRA.Text = "Roth IRA";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioRIRA, null);
			this.radioRIRA.UseVisualStyleBackColor = true;
			// 
			// radio403b
			// 
			this.radio403b.AutoSize = true;
			this.radio403b.Location = new System.Drawing.Point(182, 29);
			this.radio403b.Name = "radio403b";
			this.radio403b.Size = new System.Drawing.Size(55, 17);
			this.radio403b.TabIndex = 1;
			this.radio403b.TabStop = true;
			this.radio403b.Text = "403(b)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radio403b, null);
			this.radio403b.UseVisualStyleBackColor = true;
			// 
			// radioR403b
			// 
			this.radioR403b.AutoSize = true;
			this.radioR403b.Location = new System.Drawing.Point(182, 54);
			this.radioR403b.Name = "radioR403b";
			this.radioR403b.Size = new System.Drawing.Size(81, 17);
			this.radioR403b.TabIndex = 1;
			this.radioR403b.TabStop = true;
			this.radioR403b.Text = "Roth 403(b)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioR403b, null);
			this.radioR403b.UseVisualStyleBackColor = true;
			// 
			// radio457b
			// 
			this.radio457b.AutoSize = true;
			this.radio457b.Location = new System.Drawing.Point(182, 79);
			this.radio457b.Name = "radio457b";
			this.radio457b.Size = new System.Drawing.Size(55, 17);
			this.radio457b.TabIndex = 1;
			this.radio457b.TabStop = true;
			this.radio457b.Text = "457(b)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radio457b, null);
			this.radio457b.UseVisualStyleBackColor = true;
			// 
			// radio408kSEP
			// 
			this.radio408kSEP.AutoSize = true;
			this.radio408kSEP.Location = new System.Drawing.Point(182, 104);
			this.radio408kSEP.Name = "radio408kSEP";
			this.radio408kSEP.Size = new System.Drawing.Size(79, 17);
			this.radio408kSEP.TabIndex = 1;
			this.radio408kSEP.TabStop = true;
			this.radio408kSEP.Text = "408(k) SEP";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radio408kSEP, null);
			this.radio408kSEP.UseVisualStyleBackColor = true;
			// 
			// lbl_SimpleComplete
			// 
			this.lbl_SimpleComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_SimpleComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_SimpleComplete.Location = new System.Drawing.Point(81, 30);
			this.lbl_SimpleComplete.Name = "lbl_SimpleComplete";
			this.lbl_SimpleComplete.Size = new System.Drawing.Size(67, 13);
			this.lbl_SimpleComplete.TabIndex = 24;
			this.lbl_SimpleComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_SimpleComplete, null);
			this.lbl_SimpleComplete.Visible = false;
			// 
			// lbl_401kComplete
			// 
			this.lbl_401kComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_401kComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_401kComplete.Location = new System.Drawing.Point(76, 55);
			this.lbl_401kComplete.Name = "lbl_401kComplete";
			this.lbl_401kComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_401kComplete.TabIndex = 999;
			this.lbl_401kComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_401kComplete, null);
			this.lbl_401kComplete.Visible = false;
			// 
			// lbl_R401kComplete
			// 
			this.lbl_R401kComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_R401kComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_R401kComplete.Location = new System.Drawing.Point(103, 80);
			this.lbl_R401kComplete.Name = "lbl_R401kComplete";
			this.lbl_R401kComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_R401kComplete.TabIndex = 999;
			this.lbl_R401kComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_R401kComplete, null);
			this.lbl_R401kComplete.Visible = false;
			// 
			// lbl_IRAComplete
			// 
			this.lbl_IRAComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_IRAComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_IRAComplete.Location = new System.Drawing.Point(63, 105);
			this.lbl_IRAComplete.Name = "lbl_IRAComplete";
			this.lbl_IRAComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_IRAComplete.TabIndex = 999;
			this.lbl_IRAComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_IRAComplete, null);
			this.lbl_IRAComplete.Visible = false;
			// 
			// lbl_RIRAComplete
			// 
			this.lbl_RIRAComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_RIRAComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_RIRAComplete.Location = new System.Drawing.Point(88, 130);
			this.lbl_RIRAComplete.Name = "lbl_RIRAComplete";
			this.lbl_RIRAComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_RIRAComplete.TabIndex = 999;
			this.lbl_RIRAComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_RIRAComplete, null);
			this.lbl_RIRAComplete.Visible = false;
			// 
			// lbl_403bComplete
			// 
			this.lbl_403bComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_403bComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_403bComplete.Location = new System.Drawing.Point(235, 30);
			this.lbl_403bComplete.Name = "lbl_403bComplete";
			this.lbl_403bComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_403bComplete.TabIndex = 999;
			this.lbl_403bComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_403bComplete, null);
			this.lbl_403bComplete.Visible = false;
			// 
			// lbl_R403bComplete
			// 
			this.lbl_R403bComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_R403bComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_R403bComplete.Location = new System.Drawing.Point(262, 55);
			this.lbl_R403bComplete.Name = "lbl_R403bComplete";
			this.lbl_R403bComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_R403bComplete.TabIndex = 999;
			this.lbl_R403bComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_R403bComplete, null);
			this.lbl_R403bComplete.Visible = false;
			// 
			// lbl_457bComplete
			// 
			this.lbl_457bComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_457bComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_457bComplete.Location = new System.Drawing.Point(235, 80);
			this.lbl_457bComplete.Name = "lbl_457bComplete";
			this.lbl_457bComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_457bComplete.TabIndex = 999;
			this.lbl_457bComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_457bComplete, null);
			this.lbl_457bComplete.Visible = false;
			// 
			// planNameLabel
			// 
			this.planNameLabel.Location = new System.Drawing.Point(0, 0);
			this.planNameLabel.Name = "planNameLabel";
			this.planNameLabel.Size = new System.Drawing.Size(2, 2);
			this.planNameLabel.TabIndex = 1999;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.planNameLabel, null);
			this.planNameLabel.Visible = false;
			// 
			// lbl_408kSEPComplete
			// 
			this.lbl_408kSEPComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_408kSEPComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(124)))), ((int)(((byte)(7)))));
			this.lbl_408kSEPComplete.Location = new System.Drawing.Point(257, 105);
			this.lbl_408kSEPComplete.Name = "lbl_408kSEPComplete";
			this.lbl_408kSEPComplete.Size = new System.Drawing.Size(71, 13);
			this.lbl_408kSEPComplete.TabIndex = 999;
			this.lbl_408kSEPComplete.Text = "(completed)";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_408kSEPComplete, null);
			this.lbl_408kSEPComplete.Visible = false;
			// 
			// list_planContributor
			// 
			this.list_planContributor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.list_planContributor.FormattingEnabled = true;
			this.list_planContributor.Location = new System.Drawing.Point(189, 240);
			this.list_planContributor.MaxDropDownItems = 3;
			this.list_planContributor.Name = "list_planContributor";
			this.list_planContributor.Size = new System.Drawing.Size(177, 21);
			this.list_planContributor.TabIndex = 28;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.list_planContributor, null);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(24, 170);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(20, 22);
			this.pictureBox1.TabIndex = 30;
			this.pictureBox1.TabStop = false;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pictureBox1, null);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_learnMoreLink);
			this.panel1.Controls.Add(this.lbl_paragraph1);
			this.panel1.Controls.Add(this.radioSimple);
			this.panel1.Controls.Add(this.radio401k);
			this.panel1.Controls.Add(this.radioR401k);
			this.panel1.Controls.Add(this.radioIRA);
			this.panel1.Controls.Add(this.radioRIRA);
			this.panel1.Controls.Add(this.radio403b);
			this.panel1.Controls.Add(this.radioR403b);
			this.panel1.Controls.Add(this.radio457b);
			this.panel1.Controls.Add(this.radio408kSEP);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.lbl_SimpleComplete);
			this.panel1.Controls.Add(this.lbl_401kComplete);
			this.panel1.Controls.Add(this.lbl_R401kComplete);
			this.panel1.Controls.Add(this.lbl_IRAComplete);
			this.panel1.Controls.Add(this.lbl_RIRAComplete);
			this.panel1.Controls.Add(this.lbl_403bComplete);
			this.panel1.Controls.Add(this.lbl_R403bComplete);
			this.panel1.Controls.Add(this.lbl_457bComplete);
			this.panel1.Controls.Add(this.lbl_408kSEPComplete);
			this.panel1.Controls.Add(this.lbl_planContributor);
			this.panel1.Controls.Add(this.list_planContributor);
			this.panel1.Controls.Add(this.lbl_forPictureBox1);
			this.panel1.Location = new System.Drawing.Point(22, 59);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(490, 278);
			this.panel1.TabIndex = 42;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.panel1, null);
			// 
			// m_learnMoreLink
			// 
			this.m_learnMoreLink.AutoSize = true;
			this.m_learnMoreLink.Location = new System.Drawing.Point(333, 29);
			this.m_learnMoreLink.Name = "m_learnMoreLink";
			this.m_learnMoreLink.Size = new System.Drawing.Size(147, 13);
			this.m_learnMoreLink.TabIndex = 6;
			this.m_learnMoreLink.TabStop = true;
			this.m_learnMoreLink.Text = "Learn more about these plans";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_learnMoreLink, null);
			this.m_learnMoreLink.VisitedLinkColor = System.Drawing.Color.Blue;
			this.m_learnMoreLink.MouseLeave += new System.EventHandler(this.m_learnMoreLink_MouseLeave);
			this.m_learnMoreLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_learnMoreLink_LinkClicked);
			this.m_learnMoreLink.MouseHover += new System.EventHandler(this.m_learnMoreLink_MouseHover);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.contributorSelection);
			this.panel2.Location = new System.Drawing.Point(22, 59);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(484, 234);
			this.panel2.TabIndex = 42;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.panel2, null);
			// 
			// contributorSelection
			// 
			this.contributorSelection.AutoSize = true;
			this.contributorSelection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.contributorSelection.CompanyContributionAmount = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.contributorSelection.ContributorType = ((Sage.Zenvato.DataTypes.PlanContributorType)(-1));
			this.contributorSelection.EnableCompanyContribution = true;
			this.contributorSelection.Location = new System.Drawing.Point(0, 0);
			this.contributorSelection.Name = "contributorSelection";
			this.contributorSelection.Size = new System.Drawing.Size(482, 243);
			this.contributorSelection.TabIndex = 0;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.contributorSelection, null);
			// 
			// m_addIconPictureBox
			// 
			this.m_addIconPictureBox.Image = global::Sage.Zenvato.Payroll.Properties.Resources.Add_Icon;
			this.m_addIconPictureBox.Location = new System.Drawing.Point(315, 365);
			this.m_addIconPictureBox.Name = "m_addIconPictureBox";
			this.m_addIconPictureBox.Size = new System.Drawing.Size(20, 20);
			this.m_addIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.m_addIconPictureBox.TabIndex = 34;
			this.m_addIconPictureBox.TabStop = false;
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_addIconPictureBox, null);
			// 
			// m_addnewLink
			// 
			this.m_addnewLink.AutoSize = true;
			this.m_addnewLink.Location = new System.Drawing.Point(333, 368);
			this.m_addnewLink.Name = "m_addnewLink";
			this.m_addnewLink.Size = new System.Drawing.Size(166, 13);
			this.m_addnewLink.TabIndex = 2000;
			this.m_addnewLink.TabStop = true;
			this.m_addnewLink.Text = "Save this plan and set up another";
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_addnewLink, null);
			this.m_addnewLink.MouseLeave += new System.EventHandler(this.m_addnewLink_MouseLeave);
			this.m_addnewLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_addnewLink_LinkClicked);
			this.m_addnewLink.MouseHover += new System.EventHandler(this.m_addnewLink_MouseHover);
			// 
			// RetirementPageControlPg1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.m_addnewLink);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.m_addIconPictureBox);
			this.Controls.Add(this.planNameLabel);
			this.Controls.Add(this.lbl_pageTitle);
			this.Controls.Add(this.panel1);
			this.Name = "RetirementPageControlPg1";
			this.Size = new System.Drawing.Size(627, 402);
			this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.lbl_pageTitle, 0);
			this.Controls.SetChildIndex(this.planNameLabel, 0);
			this.Controls.SetChildIndex(this.m_addIconPictureBox, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.Controls.SetChildIndex(this.m_addnewLink, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_addIconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Private Fields
		/// <summary>
		/// A member radiobutton/planName to distinguish between a repeated selection of the same radio button.
		/// </summary>
		protected System.Collections.Generic.List<RadioButtonEntry> m_list_RadioButton;
		/// <summary>
		/// There are nine plan types, matching the nine radio buttons registered in
		/// OneTimeInitialize.
		/// </summary>
		private const int								 m_numOfRetirementPlan = 9;
		protected bool									 m_planCompleted = false;
		protected RetirementPageControl					 m_mainRetirementPage;
		private PayrollSetupWizardBasePageControl		 m_employeeAdjGrossPage;
		private IRetirementPageControlPg2				 m_retirementPage2;
		private RadioButtonEntry						 m_radioButtonChecked;
		private bool									 m_saveAborted = false;
		private bool									 m_attachedCallback = false;
		private PayrollBenefitType						 m_benefitType = PayrollBenefitType.None;
		private bool									 m_pageIsSourceOfMerge = false;
		private bool									 m_validationNeeded = true;
		private string									 m_originalPlanName;
		private System.ComponentModel.IContainer components;
        private Label lbl_pageTitle;
        private Label lbl_paragraph1;
        private RadioButton radioSimple;
        private RadioButton radio401k;
        private RadioButton radioR401k;
        private RadioButton radioIRA;
        private RadioButton radioRIRA;
        private RadioButton radio403b;
        private RadioButton radioR403b;
        private RadioButton radio457b;
        private RadioButton radio408kSEP;
        private Label lbl_SimpleComplete;
        private Label lbl_401kComplete;
        private Label lbl_R401kComplete;
        private Label lbl_IRAComplete;
        private Label lbl_RIRAComplete;
        private Label lbl_403bComplete;
        private Label lbl_R403bComplete;
        private Label lbl_457bComplete;
        private Label lbl_408kSEPComplete;
        private PictureBox pictureBox1;
        private Label lbl_planContributor;
        private ComboBox list_planContributor;
        private Label lbl_forPictureBox1;
        private Panel panel1;
        private Panel panel2;
        private PictureBox m_addIconPictureBox;
		private ContributorSelection contributorSelection;
        private Label planNameLabel;
        private LinkLabel m_learnMoreLink;
        private LinkLabel m_addnewLink;
		#endregion Private Fields


	}
}
