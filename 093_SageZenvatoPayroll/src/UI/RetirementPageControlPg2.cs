/*
 * Second retirement-plan wizard page, where the user picks how the company contribution is
 * computed (a percentage of the employee's contribution, a dollar amount per paycheck, or an
 * advanced two-tier formula) and enters its figures. InitPage wires the three radio buttons and
 * seven decimal edits to the current plan through the wizard Controller, and the radio handler
 * shows only the group box that matches the checked option. Leaving the page through ValidatePage,
 * or through the "save and set up another" link, first runs the main retirement page's generic
 * validation and then moves the current plan to payroll. A validation exception records the
 * failing field name, which is mapped back to an edit control that gets focus. ValidationNeeded is
 * re-armed on Enter and cleared after the link saves, so leaving afterwards does not save again.
 * NextPage builds the adjusted-gross page lazily, and PreviousPage returns whatever page is held
 * in Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Resx = Sage.Zenvato.Payroll.Properties.Resources;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using System.Linq;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// This is the 2nd Page which lets the user see amounts that the Company will contribute.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RetirementPageControlPg2 : PayrollSetupWizardBasePageControl, IRetirementPageControlPg2
    {
        /// <summary>
        /// Limit on completed plans for the add-another link: with 8 completed plans the link and
        /// its icon are shown, and with 9 they are hidden (see InitializePageTypeResources).
        /// </summary>
        private const int m_numOfRetirementPlan = 9;
        /// <summary>
        /// Plan name supplied by the constructor; it becomes UniquePageName, is appended to the
        /// page title and is passed to the adjusted-gross page.
        /// </summary>
        protected string m_planName;
        /// <summary>
        /// Owning retirement page, which supplies generic validation, error reporting, node lookup
        /// and creation of new plan pages; it is cleared in MyDispose.
        /// </summary>
        protected RetirementPageControl m_mainRetirementPage;
        /// <summary>
        /// Cached next page, created once in NextPage and reused on later visits with only its
        /// contributor type refreshed.
        /// </summary>
        private PayrollSetupWizardBasePageControl m_adjustedGrossPage1;
        /// <summary>
        /// Title prefix; InitializePageTypeResources appends the plan name when one is set.
        /// </summary>
        private string m_mainTitle = "Retirement Plan - ";
        /// <summary>
        /// Format for lbl_contribAdvancedText6, where {0} is the typed "up to" percentage; typing 6
        /// yields "% of the employee contribution over 6% of gross wages."
        /// </summary>
        private string lblcontribAdvancedText = "% of the employee contribution over {0}% of gross wages.";
        /// <summary>
        /// Starts true; while false, ValidatePage returns true without validating or saving.
        /// </summary>
        private bool m_validationNeeded = true;

        /// <summary>
        /// Constructor used when the main retirement page builds this page for a named plan.
        /// </summary>
        public RetirementPageControlPg2(string whichPlan, RetirementPageControl mainRetirementPage)
        {
            InitializeComponent();
            m_planName = whichPlan;
            m_mainRetirementPage = mainRetirementPage;
            UniquePageName = m_planName;
        }

        /// <summary>
        /// Parameterless constructor leaves the plan name and main page null, so MainRetirementPage
        /// must be set before ValidatePage, RestorePageIndex or the add-new link handlers run,
        /// because they dereference it.
        /// </summary>
        public RetirementPageControlPg2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MyDispose method is designed to create a clean API for derived class to perform the task of Dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected void MyDispose(bool disposing)
        {
            // Only managed disposal releases the references: Tag (the previous page) and the
            // owning retirement page.
            if (disposing)
            {
                this.Tag = null;
                MainRetirementPage = null;
            }
        }

        /// <summary>
        /// Reference to "RetirementPage"
        /// </summary>
        public RetirementPageControl MainRetirementPage
        {
            get { return m_mainRetirementPage; }
            set { m_mainRetirementPage = value; }
        }

        /// <summary>
        /// Reference to "RetirementPageControlPg1"
        /// </summary>
        public RetirementPageControlPg1 ParentRetirementPg1
        {
            // Tag doubles as storage for the previous page; the 'as' cast yields null when Tag
            // holds anything else.
            get { return this.Tag as RetirementPageControlPg1; }
            set { this.Tag = value; }
        }

        /// <summary>
        /// Name of the Retirement plan.
        /// </summary>
        public string PlanName
        {
            get { return m_planName; }
            set { m_planName = value; }
        }

        /// <summary>
        /// This property is used to show whether the page needs validation
        /// </summary>
        public bool ValidationNeeded
        {
            get { return m_validationNeeded; }
            protected set { m_validationNeeded = value; }
        }

        /// <summary>
        /// Set by SaveThePlan from the validation exception's field name and read by
        /// ReturnFieldInError; it is not cleared when a later save succeeds.
        /// </summary>
        public string LastFldNameInError { get; protected set; }

        public override int AddWizardPage(WizardPage wizPage)
        {
            // Assigns a fixed help topic ID to the wizard page before the base class registers it.
            wizPage.HelpID = 17683;
            return base.AddWizardPage(wizPage);
        }

        public override int RestorePageIndex
        {
            // Restoring jumps to the main retirement page's ID, not to this page's.
            get { return MainRetirementPage.PageID; }
        }

        public override void InitPage()
        {
            // Base initialisation runs first, then the title, bindings, link visibility and option
            // enabling that rely on Controller.
            base.InitPage();
            InitializePageTypeResources();
        }

        protected override void BindControlsInternal(IWizardController controller)
        {
            base.BindControlsInternal(controller);

            // Attaches the radio and text-change handlers and prepares the images and positions
            // before the binding call.
            OneTimeInitialize();

            BindControls();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Re-entering the page re-arms validation that the add-new link may have switched off.
            this.ValidationNeeded = true;
        }

        /// <summary>
        /// Validates the Page
        /// </summary>
        /// <returns>Returns True if all the fields are Valid</returns>
        public override bool ValidatePage()
        {
            // Skipped after the add-new link has already validated and saved this plan.
            if (!ValidationNeeded)
            {
                return true;
            }

            bool valid = true;
            //All mandatory fields
            MainRetirementPage.DoGenericValidation(out valid);
            // Generic validation reports its outcome only through the out parameter; a failure
            // stops before any save is attempted.
            if (!valid)
            {
                return false;    // the mouse click or Next Button could set this to false.
            }

            // Saving runs only after the generic checks pass; it returns false either when the
            // controller refuses or when a validation exception was handled.
            if (!SaveThePlan())
            {
                //if needed set the first control of the page to focus after a save attempt
                Control firstControlInError = ReturnFieldInError( LastFldNameInError );
                // The control is null when the recorded field name is null or unknown, since a
                // null string falls to the switch default; in that case focus is left alone.
                if ( null != firstControlInError)
                {
                    firstControlInError.Focus();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function creates the next page of the wizard if necessary.
        /// </summary>
        /// <returns>The next class inheriting from base wizard page control.  Null if the default Wizard view is to be used.</returns>
        public override PayrollSetupWizardBasePageControl NextPage()
        {
            // Only the edit context can create the adjusted-gross page; in setup context the
            // cached field is returned, which is null unless it was created earlier.
            if (WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Edit)
            {
                // With contributor type None nothing is created or updated, and any previously
                // cached page is still returned.
                if (Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType !=
                    PlanContributorType.None)
                {
                    if (m_adjustedGrossPage1 == null)
                    {
                        // First visit: the page is built with the plan's current contributor type
                        // and name and registered under the given identifiers.
                        m_adjustedGrossPage1 =
                            CreatePage(
                                new AdjustedGrossPageControl(PayrollBenefitType.PErSupT, Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType, 
                                    m_planName), "m_adjustedGrossPage1", "Adjusted Gross Page1");
                    }
                    else
                    {
                        ((AdjustedGrossPageControl) m_adjustedGrossPage1).ContributorType =
                            Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType;
                    }
                }
            }
            return m_adjustedGrossPage1;
        }

        /// <summary>
        /// This method is to be overriden by derived classes to create a page to return on PreviousPage().
        /// </summary>
        /// <returns>A PayrollSetupWizardBasePageControl object or null as valid returns.</returns>
        public override PayrollSetupWizardBasePageControl PreviousPage()
        {
            // Back navigation returns the page stored in Tag, or null when Tag is not a wizard
            // page control.
            return this.Tag as PayrollSetupWizardBasePageControl;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // While any of the four link labels has focus, dialog keys go to
            // BaseWrapperProcessDialogKey; otherwise they take the normal base path.
            if (this.m_addnewLink.Focused || this.m_whatisthisAdvancedLink.Focused || this.m_whatisthisDollarLink.Focused || this.m_whatisthisPercentLink.Focused)
                return base.BaseWrapperProcessDialogKey(keyData);
            else
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Bind controls on page to data model objects.
        /// </summary>
        public void BindControls()
        {
        }

        private void OneTimeInitialize()
        {
            // This page declares that it has no required fields.
            this.HasRequiredFields = false;

            this.pictureBox1.Image = Resx.Info_Icon;
            // Magenta pixels of the info icon are made transparent.
            RetirementPageControl.ApplyTransparencyToImage(this.pictureBox1.Image, Color.Magenta);

            // All three radios share one handler, which acts only for the radio that became
            // checked.
            this.radioUseContributionPercent.CheckedChanged += radioButton_CheckedChanged;
            this.radioUseContributionDollarAmt.CheckedChanged += radioButton_CheckedChanged;
            this.radioUseContributionFormula.CheckedChanged += radioButton_CheckedChanged;
            // Keeps the second advanced-formula sentence in step with the "up to" percentage while
            // the user types.
            this.m_contribAdvancedUpToDecimalEdit.TextChanged += contribAdvancedUpToDecimalEdit_TextChanged;

			// explicit bring to front is required to respect Z-order
            this.m_contribPercentOfEmpDecimalEdit.BringToFront();
            this.m_contribPercentMaxAmtDecimalEdit.BringToFront();
            this.m_contribFlatAmtEmpDecimalEdit.BringToFront();
            this.m_contribAdvancedContributesEmpDecimalEdit.BringToFront();
            this.m_contribAdvancedUpToDecimalEdit.BringToFront();
            this.m_contribAdvancedThenDecimalEdit.BringToFront();
            this.m_contribAdvancedMaxMatchDecimalEdit.BringToFront();

            // Fixed positions replace the designer locations of the add icon and the link.
            m_addIconPictureBox.Location = new Point(315, 365);
            m_addnewLink.Location = new Point(333, 368);
            // Initial visibility depends only on the setup context; InitializePageTypeResources
            // later also applies the plan-count limit.
            m_addnewLink.Visible = WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Setup;
            m_addIconPictureBox.Visible = WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Setup;
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            var currRadioButton = sender as RadioButton;
            // Senders other than radio buttons are ignored.
            if (currRadioButton == null) return;

            // Switching options raises CheckedChanged on both the old and the new radio; returning
            // for the unchecked one means the groups are toggled exactly once.
            if (!currRadioButton.Checked) return;
            Control autoFocusCtrl = null;
            // Matching is done on the control Name strings, so a radio renamed in the designer
            // matches no case and leaves the group visibility unchanged.
            switch (currRadioButton.Name)
            {
                case "radioUseContributionPercent":
                    this.percentFormulaGroup.Show();
                    this.dollarFormulaGroup.Hide();
                    this.advancedFormulaGroup.Hide();
                    autoFocusCtrl = this.percentFormulaGroup;
                    break;
                case "radioUseContributionDollarAmt":
                    this.dollarFormulaGroup.Show();
                    this.percentFormulaGroup.Hide();
                    this.advancedFormulaGroup.Hide();
                    autoFocusCtrl = this.dollarFormulaGroup;
                    break;
                case "radioUseContributionFormula":
                    this.advancedFormulaGroup.Show();
                    this.percentFormulaGroup.Hide();
                    this.dollarFormulaGroup.Hide();
                    autoFocusCtrl = this.advancedFormulaGroup;
                    break;
            }
        }

        private void InitializePageTypeResources()
        {
            // Each initialisation re-arms validation.
            ValidationNeeded = true;

            if (m_planName != null)
            {
                lbl_pageTitle.Text = this.m_mainTitle + m_planName;
            }
            // Selects the retirements data source before any binding below is looked up or
            // created.
            Controller.SetModelType(PayrollWizardDataSource.Retirements, null);

            // Only the first radio's binding is checked; when it exists all ten bindings are
            // assumed present, so repeated InitPage calls do not add duplicates.
            if (!Controller.DoesBindingExist(radioUseContributionPercent, null, "BaseForCompanyContributionType"))
            {
                // All three radios bind to the same enum property. Each control converter turns
                // the enum into true only for its own radio, and the shared object converter
                // rebuilds the enum from whichever radio is checked.
                ControlBinding bind = Controller.CreateNewBinding(radioUseContributionPercent, "Checked", "BaseForCompanyContributionType");
                bind.ConvertForControlDelegate = this.ConvertCoContributionPercentChecked;
                bind.ConvertForBoundObjectDelegate = this.ConvertCheckToCoContributionType;
                Controller.AssignBinding(bind);

                bind = Controller.CreateNewBinding(radioUseContributionDollarAmt, "Checked", "BaseForCompanyContributionType");
                bind.ConvertForControlDelegate = this.ConvertCoContributionFlatAmtChecked;
                bind.ConvertForBoundObjectDelegate = this.ConvertCheckToCoContributionType;
                Controller.AssignBinding(bind);

                bind = Controller.CreateNewBinding(radioUseContributionFormula, "Checked", "BaseForCompanyContributionType");
                bind.ConvertForControlDelegate = this.ConvertCoContributionFormulaChecked;
                bind.ConvertForBoundObjectDelegate = this.ConvertCheckToCoContributionType;
                Controller.AssignBinding(bind);

                // The decimal edits bind through NullableValue, so an empty box maps to no value,
                // as the "leave blank if no maximum" note relies on.
                bind = Controller.CreateNewBinding(m_contribPercentOfEmpDecimalEdit, "NullableValue", "CompanyContPercentage");
                Controller.AssignBinding(bind);

                bind = Controller.CreateNewBinding(m_contribPercentMaxAmtDecimalEdit, "NullableValue", "CompanyContPercentageLimit");
                Controller.AssignBinding(bind);

                bind = Controller.CreateNewBinding(m_contribFlatAmtEmpDecimalEdit, "NullableValue", "FlatAmount");
                Controller.AssignBinding(bind);
                bind = Controller.CreateNewBinding(m_contribAdvancedContributesEmpDecimalEdit, "NullableValue", "CompanyContPercentageAdvanced");
                Controller.AssignBinding(bind);
                bind = Controller.CreateNewBinding(m_contribAdvancedUpToDecimalEdit, "NullableValue", "CompanyContPercentageLimitAdvanced");
                Controller.AssignBinding(bind);
                bind = Controller.CreateNewBinding(m_contribAdvancedThenDecimalEdit, "NullableValue", "CompanyThenContributesUpToPercentage");
                Controller.AssignBinding(bind);
                bind = Controller.CreateNewBinding(m_contribAdvancedMaxMatchDecimalEdit, "NullableValue", "CompanyMaximumContribution");
                Controller.AssignBinding(bind);
            }

            // Example: setup context with 3 completed plans shows the link, 9 completed plans hide
            // it, and edit context always hides it.
            var showNewLink = WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Setup
                           && Controller.PayrollSetupWizardModel.RetirementPlanList.CountOfCompletedPlans < m_numOfRetirementPlan;
            m_addnewLink.Visible = showNewLink;
            m_addIconPictureBox.Visible = showNewLink;

            // Employer-only plans keep only the dollar-amount option; the percentage and formula
            // options depend on an employee contribution.
            if (Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType == PlanContributorType.EmployerOnly)
            {
                // Layout is suspended while several controls change enabled state, then resumed
                // once.
                this.panel1.SuspendLayout();

                this.radioUseContributionPercent.Enabled = false;
                this.m_whatisthisPercentLink.Enabled = false;

                this.radioUseContributionFormula.Enabled = false;
                this.m_whatisthisAdvancedLink.Enabled = false;

                //select one of the three options by hand if 
                //thisPlan.CompanyContributionType == BaseForCompanyContributionType.PercentOfEmployee or FormulaBased
                if (this.radioUseContributionPercent.Checked || this.radioUseContributionFormula.Checked)
                {
                    // Moves the selection off a now-disabled option; this raises CheckedChanged,
                    // which shows the dollar group, and a later push writes ShowInDollars back to
                    // the plan.
                    this.radioUseContributionDollarAmt.Checked = true;
                }

                this.panel1.ResumeLayout();
            }
            else
            {
                // Other contributor types re-enable the options, since an earlier visit under
                // employer-only may have disabled them on this reused page.
                this.panel1.SuspendLayout();

                this.radioUseContributionPercent.Enabled = true;
                this.m_whatisthisPercentLink.Enabled = true;

                this.radioUseContributionFormula.Enabled = true;
                this.m_whatisthisAdvancedLink.Enabled = true;

                this.panel1.ResumeLayout();
            }
        }

        /// <summary>
        /// The incoming value is ignored and the enum is taken from the radio states; with no radio
        /// checked it falls back to PercentOfEmployee.
        /// </summary>
        private object ConvertCheckToCoContributionType( object value, Type desiredType )
        {
            BaseForCompanyContributionType boundObject = BaseForCompanyContributionType.PercentOfEmployee;
            if ( radioUseContributionPercent.Checked ) boundObject = BaseForCompanyContributionType.PercentOfEmployee;
            else if ( radioUseContributionDollarAmt.Checked ) boundObject = BaseForCompanyContributionType.ShowInDollars;
            else if ( radioUseContributionFormula.Checked ) boundObject = BaseForCompanyContributionType.FormulaBased;
            return boundObject;
        }

        private object ConvertCoContributionPercentChecked(object value, Type desiredType)
        {
            // The value is unboxed as the enum, and the result is true only when it matches the
            // percentage option.
            return (BaseForCompanyContributionType)value == BaseForCompanyContributionType.PercentOfEmployee;
        }

        private object ConvertCoContributionFlatAmtChecked(object value, Type desiredType)
        {
            return (BaseForCompanyContributionType)value == BaseForCompanyContributionType.ShowInDollars;
        }

        private object ConvertCoContributionFormulaChecked(object value, Type desiredType)
        {
            return (BaseForCompanyContributionType)value == BaseForCompanyContributionType.FormulaBased;
        }

        /// <summary>
        /// Saves the current retirement plan.
        /// </summary>
        /// <returns></returns>
        protected bool SaveThePlan()
        {
            // Stays false when a validation exception is caught.
            var result = false;

            try
            {
                // The controller's result is stored and returned directly when no exception
                // occurs.
                return result = Controller.MoveCurrentRetirementPlanToPayroll();
            }
            catch ( RetirementPlan.ValidationErrorException ex )
            {
                // The main page reports the error, and the field name is kept so the caller can
                // focus the matching control.
                MainRetirementPage.PlanExceptionHandler( ex );
                LastFldNameInError = ex.fieldName;
            }

            return result;
        }

        /// <summary>
        /// Returns the control associated with the field name in error.
        /// </summary>
        /// <param name="fldName"></param>
        /// <returns></returns>
        protected Control ReturnFieldInError( string fldName )
        {
            // The cases must stay in step with the model property names used in the bindings in
            // InitializePageTypeResources, because each exception field name is matched against
            // them.
            switch ( fldName )
            {
                case "CompanyContPercentageAdvanced":
                    return m_contribAdvancedContributesEmpDecimalEdit;
                case "CompanyContPercentageLimitAdvanced":
                    return m_contribAdvancedUpToDecimalEdit;
                case "CompanyThenContributesUpToPercentage":
                    return m_contribAdvancedThenDecimalEdit;
                case "CompanyMaximumContribution":
                    return m_contribAdvancedMaxMatchDecimalEdit;
                case "CompanyContPercentage":
                    return m_contribPercentOfEmpDecimalEdit;
                case "CompanyContPercentageLimit":
                    return m_contribPercentMaxAmtDecimalEdit;
                case "FlatAmount":
                    return m_contribFlatAmtEmpDecimalEdit;
                default:
                    break;
            }

            // Unknown names, null included, produce no control to focus.
            return null;
        }

        private void contribAdvancedUpToDecimalEdit_TextChanged(object sender, EventArgs e)
        {
            // Raw text is used as typed, without parsing it as a number.
            var contribAdvancedUpToLimitValue = this.m_contribAdvancedUpToDecimalEdit.Text;
            if (string.IsNullOrEmpty(contribAdvancedUpToLimitValue))
            {
                // An empty box shows as 0, giving "over 0% of gross wages."
                contribAdvancedUpToLimitValue = "0";
            }
            this.lbl_contribAdvancedText6.Text = string.Format(this.lblcontribAdvancedText, contribAdvancedUpToLimitValue);
        }

        #region What Is This? & New Plan Link logic
        /// <summary>
        /// This is the always first method to fires on Add new plan link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_addnewLink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Pushes every control's current value into the model first, so validation and the
            // save see what is on screen.
            Controller.CurrentBindingAgent.PushDataFromAllControls();
            var valid = true;
            MainRetirementPage.DoGenericValidation(out valid);

            // Any generic validation failure stops the link action with the user still on this
            // page.
            if (!valid) return; //not go further

            // Same save-and-focus sequence as ValidatePage.
            if (!SaveThePlan())
            {
                //if needed set the first control of the page to focus after a save attempt
                Control firstControlInError = ReturnFieldInError(LastFldNameInError);
                if (null != firstControlInError)
                {
                    firstControlInError.Focus();
                }
                return;
            }

            // The plan is now saved, so the ValidatePage call made when navigating away returns
            // true without saving it a second time.
            ValidationNeeded = false;

            // Looks up an existing "add new plan" node by its resource title; -1 means none exists
            // yet.
            var addPageID = MainRetirementPage.GetNodesPageID(Resx.PayrollSetup_RetirementPlan_AddNewPlan);
            if (addPageID == -1)
            { // add new page 
                // No node exists yet, so a new first page is created for the next plan and its ID
                // used, if creation succeeded.
                PayrollSetupWizardBasePageControl page = MainRetirementPage.CreateNewRetirementPage1(Resx.PayrollSetup_RetirementPlan_AddNewPlan, true);
                if (page != null) addPageID = page.PageID;
            }
            // Navigation happens only when a node was found or created.
            if (addPageID != -1) // go to page
                WizardView.NavigationPanel.SelectNode(addPageID);
        }

        /// <summary>
        /// Show Info on Percent link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_whatisthisPercentLink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Each "What is this?" link opens its own fixed help topic, using this control's
            // window handle.
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17684);
        }

        /// <summary>
        /// Show info on Amount Link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_whatisthisDollarLink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17685);
        }

        /// <summary>
        /// Show info on Advance Link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_whatisthisAdvancedLink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17686);
        }

        /// <summary>
        /// Show info on Percent Link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_whatisthisPercentLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17684);
        }

        private void m_whatisthisPercentLink_MouseHover(object sender, EventArgs e)
        {
            // Hovering tints the link orange, and MouseLeave restores blue.
            m_whatisthisPercentLink.LinkColor = Color.FromArgb(255, 154, 33);
        }

        private void m_whatisthisPercentLink_MouseLeave(object sender, EventArgs e)
        {
            m_whatisthisPercentLink.LinkColor = Color.Blue;
        }

        /// <summary>
        /// Show info on Amount Link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_whatisthisDollarLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17685);
        }

        private void m_whatisthisDollarLink_MouseHover(object sender, EventArgs e)
        {
            m_whatisthisDollarLink.LinkColor = Color.FromArgb(255, 154, 33);
        }

        private void m_whatisthisDollarLink_MouseLeave(object sender, EventArgs e)
        {
            m_whatisthisDollarLink.LinkColor = Color.Blue;
        }

        private void m_whatisthisAdvancedLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17686);
        }

        private void m_whatisthisAdvancedLink_MouseHover(object sender, EventArgs e)
        {
            m_whatisthisAdvancedLink.LinkColor = Color.FromArgb(255, 154, 33);
        }

        private void m_whatisthisAdvancedLink_MouseLeave(object sender, EventArgs e)
        {
            m_whatisthisAdvancedLink.LinkColor = Color.Blue;
        }

        /// <summary>
        /// This is the handler the designer attaches to the add-new link's LinkClicked event; its
        /// steps match m_addnewLink_HotSpotClicked.
        /// </summary>
        private void m_addnewLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The model is refreshed from the controls before the checks run.
            Controller.CurrentBindingAgent.PushDataFromAllControls();
            var valid = true;
            MainRetirementPage.DoGenericValidation(out valid);

            if (!valid) return; //not go further

            if (!SaveThePlan())
            {
                //if needed set the first control of the page to focus after a save attempt
                Control firstControlInError = ReturnFieldInError(LastFldNameInError);
                if (null != firstControlInError)
                {
                    firstControlInError.Focus();
                }
                return;
            }

            // Prevents a second save when the wizard validates this page on navigation.
            ValidationNeeded = false;

            int addPageID = MainRetirementPage.GetNodesPageID(Resx.PayrollSetup_RetirementPlan_AddNewPlan);
            if (addPageID == -1)
            { // add new page 
                var page = MainRetirementPage.CreateNewRetirementPage1(Resx.PayrollSetup_RetirementPlan_AddNewPlan, true);
                if (page != null) addPageID = page.PageID;
            }
            // With no node found or created, the user stays on this page.
            if (addPageID != -1) // go to page
                WizardView.NavigationPanel.SelectNode(addPageID);
        }

        private void m_addnewLink_MouseHover(object sender, EventArgs e)
        {
            m_addnewLink.LinkColor = Color.FromArgb(255, 154, 33);
        }

        private void m_addnewLink_MouseLeave(object sender, EventArgs e)
        {
            m_addnewLink.LinkColor = Color.Blue;
        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer container, disposed only when non-null during managed disposal.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbl_pageTitle;
        private System.Windows.Forms.Label lbl_paragraph1;
        private System.Windows.Forms.RadioButton radioUseContributionPercent;
        private System.Windows.Forms.RadioButton radioUseContributionDollarAmt;
        private System.Windows.Forms.RadioButton radioUseContributionFormula;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbl_forPictureBox1;
        private System.Windows.Forms.FlowLayoutPanel panel1;
        private System.Windows.Forms.GroupBox percentFormulaGroup;
        private System.Windows.Forms.GroupBox dollarFormulaGroup;
        private System.Windows.Forms.GroupBox advancedFormulaGroup;
        private System.Windows.Forms.Label lbl_contribPercentText1;
        private System.Windows.Forms.Label lbl_contribPercentText2;
        private System.Windows.Forms.Label lbl_contribPercentText3;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribPercentOfEmpDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribPercentMaxAmtDecimalEdit;
        private System.Windows.Forms.Label lbl_contribFlatAmtText1;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribFlatAmtEmpDecimalEdit;
        private System.Windows.Forms.Label lbl_contribAdvancedText1;
        private System.Windows.Forms.Label lbl_contribAdvancedText2;
        private System.Windows.Forms.Label lbl_contribAdvancedText3;
        private System.Windows.Forms.Label lbl_contribAdvancedText5;
        private System.Windows.Forms.Label lbl_contribAdvancedText6;
        private System.Windows.Forms.Label lbl_contribAdvancedText7;
        private System.Windows.Forms.Label lbl_contribAdvancedText8;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedContributesEmpDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedUpToDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedThenDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedMaxMatchDecimalEdit;
        private System.Windows.Forms.PictureBox m_addIconPictureBox;
        private System.Windows.Forms.Label lbl_leaveBlankText;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.LinkLabel m_whatisthisPercentLink;
        private System.Windows.Forms.LinkLabel m_whatisthisDollarLink;
        private System.Windows.Forms.LinkLabel m_whatisthisAdvancedLink;
        private System.Windows.Forms.LinkLabel m_addnewLink;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released first, then this page's references in MyDispose,
            // then base disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            MyDispose(disposing);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the radios and their help links sit in tableLayoutPanel1, and the
        /// dollar, percentage and advanced groups plus the info row are stacked top-down in
        /// flowLayoutPanel1. The designer hides no group; radioButton_CheckedChanged hides the two
        /// that are not chosen. The "100%" text in lbl_contribAdvancedText6 is replaced once the
        /// "up to" box's text changes.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.lbl_pageTitle = new System.Windows.Forms.Label();
            this.lbl_paragraph1 = new System.Windows.Forms.Label();
            this.lbl_contribPercentText1 = new System.Windows.Forms.Label();
            this.lbl_contribPercentText2 = new System.Windows.Forms.Label();
            this.lbl_contribPercentText3 = new System.Windows.Forms.Label();
            this.lbl_contribFlatAmtText1 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText1 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText2 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText3 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText5 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText6 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText7 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText8 = new System.Windows.Forms.Label();
            this.lbl_leaveBlankText = new System.Windows.Forms.Label();
            this.lbl_forPictureBox1 = new System.Windows.Forms.Label();
            this.radioUseContributionPercent = new System.Windows.Forms.RadioButton();
            this.radioUseContributionDollarAmt = new System.Windows.Forms.RadioButton();
            this.radioUseContributionFormula = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_contribPercentOfEmpDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribPercentMaxAmtDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribFlatAmtEmpDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedContributesEmpDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedUpToDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedThenDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedMaxMatchDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.panel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_whatisthisPercentLink = new System.Windows.Forms.LinkLabel();
            this.m_whatisthisDollarLink = new System.Windows.Forms.LinkLabel();
            this.m_whatisthisAdvancedLink = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.dollarFormulaGroup = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.percentFormulaGroup = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.advancedFormulaGroup = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_addIconPictureBox = new System.Windows.Forms.PictureBox();
            this.m_addnewLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.dollarFormulaGroup.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.percentFormulaGroup.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.advancedFormulaGroup.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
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
            this.lbl_paragraph1.Location = new System.Drawing.Point(21, 58);
            this.lbl_paragraph1.Name = "lbl_paragraph1";
            this.lbl_paragraph1.Size = new System.Drawing.Size(250, 26);
            this.lbl_paragraph1.TabIndex = 25;
            this.lbl_paragraph1.Text = "Company contributions are based on:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_paragraph1, null);
            // 
            // lbl_contribPercentText1
            // 
            this.lbl_contribPercentText1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribPercentText1.AutoSize = true;
            this.lbl_contribPercentText1.Location = new System.Drawing.Point(3, 3);
            this.lbl_contribPercentText1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribPercentText1.Name = "lbl_contribPercentText1";
            this.lbl_contribPercentText1.Size = new System.Drawing.Size(122, 21);
            this.lbl_contribPercentText1.TabIndex = 25;
            this.lbl_contribPercentText1.Text = "Company contribution is";
            this.lbl_contribPercentText1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribPercentText1, null);
            // 
            // lbl_contribPercentText2
            // 
            this.lbl_contribPercentText2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribPercentText2.AutoSize = true;
            this.lbl_contribPercentText2.Location = new System.Drawing.Point(167, 3);
            this.lbl_contribPercentText2.Margin = new System.Windows.Forms.Padding(3);
            this.lbl_contribPercentText2.Name = "lbl_contribPercentText2";
            this.lbl_contribPercentText2.Size = new System.Drawing.Size(175, 21);
            this.lbl_contribPercentText2.TabIndex = 25;
            this.lbl_contribPercentText2.Text = "% of employee's contribution up to";
            this.lbl_contribPercentText2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribPercentText2, null);
            // 
            // lbl_contribPercentText3
            // 
            this.lbl_contribPercentText3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribPercentText3.AutoSize = true;
            this.lbl_contribPercentText3.Location = new System.Drawing.Point(387, 3);
            this.lbl_contribPercentText3.Margin = new System.Windows.Forms.Padding(3);
            this.lbl_contribPercentText3.Name = "lbl_contribPercentText3";
            this.lbl_contribPercentText3.Size = new System.Drawing.Size(18, 21);
            this.lbl_contribPercentText3.TabIndex = 25;
            this.lbl_contribPercentText3.Text = "%";
            this.lbl_contribPercentText3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribPercentText3, null);
            // 
            // lbl_contribFlatAmtText1
            // 
            this.lbl_contribFlatAmtText1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribFlatAmtText1.AutoSize = true;
            this.lbl_contribFlatAmtText1.Location = new System.Drawing.Point(3, 3);
            this.lbl_contribFlatAmtText1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribFlatAmtText1.Name = "lbl_contribFlatAmtText1";
            this.lbl_contribFlatAmtText1.Size = new System.Drawing.Size(131, 21);
            this.lbl_contribFlatAmtText1.TabIndex = 25;
            this.lbl_contribFlatAmtText1.Text = "Company contribution is $";
            this.lbl_contribFlatAmtText1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribFlatAmtText1, null);
            // 
            // lbl_contribAdvancedText1
            // 
            this.lbl_contribAdvancedText1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText1.AutoSize = true;
            this.lbl_contribAdvancedText1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lbl_contribAdvancedText1.Location = new System.Drawing.Point(3, 3);
            this.lbl_contribAdvancedText1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribAdvancedText1.Name = "lbl_contribAdvancedText1";
            this.lbl_contribAdvancedText1.Size = new System.Drawing.Size(109, 21);
            this.lbl_contribAdvancedText1.TabIndex = 25;
            this.lbl_contribAdvancedText1.Text = "Company contributes";
            this.lbl_contribAdvancedText1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText1, null);
            // 
            // lbl_contribAdvancedText2
            // 
            this.lbl_contribAdvancedText2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText2.AutoSize = true;
            this.lbl_contribAdvancedText2.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lbl_contribAdvancedText2.Location = new System.Drawing.Point(152, 3);
            this.lbl_contribAdvancedText2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lbl_contribAdvancedText2.Name = "lbl_contribAdvancedText2";
            this.lbl_contribAdvancedText2.Size = new System.Drawing.Size(187, 21);
            this.lbl_contribAdvancedText2.TabIndex = 25;
            this.lbl_contribAdvancedText2.Text = "% of the employee contribution up to";
            this.lbl_contribAdvancedText2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText2, null);
            // 
            // lbl_contribAdvancedText3
            // 
            this.lbl_contribAdvancedText3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText3.AutoSize = true;
            this.lbl_contribAdvancedText3.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lbl_contribAdvancedText3.Location = new System.Drawing.Point(379, 3);
            this.lbl_contribAdvancedText3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lbl_contribAdvancedText3.Name = "lbl_contribAdvancedText3";
            this.lbl_contribAdvancedText3.Size = new System.Drawing.Size(98, 21);
            this.lbl_contribAdvancedText3.TabIndex = 25;
            this.lbl_contribAdvancedText3.Text = "% of gross wages,";
            this.lbl_contribAdvancedText3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText3, null);
            // 
            // lbl_contribAdvancedText5
            // 
            this.lbl_contribAdvancedText5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_contribAdvancedText5.AutoSize = true;
            this.lbl_contribAdvancedText5.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lbl_contribAdvancedText5.Location = new System.Drawing.Point(83, 30);
            this.lbl_contribAdvancedText5.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribAdvancedText5.Name = "lbl_contribAdvancedText5";
            this.lbl_contribAdvancedText5.Size = new System.Drawing.Size(29, 21);
            this.lbl_contribAdvancedText5.TabIndex = 25;
            this.lbl_contribAdvancedText5.Text = "then";
            this.lbl_contribAdvancedText5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText5, null);
            // 
            // lbl_contribAdvancedText6
            // 
            this.lbl_contribAdvancedText6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText6.AutoSize = true;
            this.tableLayoutPanel4.SetColumnSpan(this.lbl_contribAdvancedText6, 3);
            this.lbl_contribAdvancedText6.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lbl_contribAdvancedText6.Location = new System.Drawing.Point(152, 30);
            this.lbl_contribAdvancedText6.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lbl_contribAdvancedText6.Name = "lbl_contribAdvancedText6";
            this.lbl_contribAdvancedText6.Size = new System.Drawing.Size(296, 21);
            this.lbl_contribAdvancedText6.TabIndex = 25;
            this.lbl_contribAdvancedText6.Text = "% of the employee contribution over 100% of gross wages.";
            this.lbl_contribAdvancedText6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText6, null);
            // 
            // lbl_contribAdvancedText7
            // 
            this.lbl_contribAdvancedText7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText7.AutoSize = true;
            this.lbl_contribAdvancedText7.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lbl_contribAdvancedText7.Location = new System.Drawing.Point(3, 3);
            this.lbl_contribAdvancedText7.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribAdvancedText7.Name = "lbl_contribAdvancedText7";
            this.lbl_contribAdvancedText7.Size = new System.Drawing.Size(160, 21);
            this.lbl_contribAdvancedText7.TabIndex = 25;
            this.lbl_contribAdvancedText7.Text = "The maximum company match is";
            this.lbl_contribAdvancedText7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText7, null);
            // 
            // lbl_contribAdvancedText8
            // 
            this.lbl_contribAdvancedText8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText8.AutoSize = true;
            this.lbl_contribAdvancedText8.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lbl_contribAdvancedText8.Location = new System.Drawing.Point(203, 3);
            this.lbl_contribAdvancedText8.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lbl_contribAdvancedText8.Name = "lbl_contribAdvancedText8";
            this.lbl_contribAdvancedText8.Size = new System.Drawing.Size(173, 21);
            this.lbl_contribAdvancedText8.TabIndex = 25;
            this.lbl_contribAdvancedText8.Text = "% of the employee's gross wages.";
            this.lbl_contribAdvancedText8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText8, null);
            // 
            // lbl_leaveBlankText
            // 
            this.lbl_leaveBlankText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_leaveBlankText.AutoSize = true;
            this.tableLayoutPanel6.SetColumnSpan(this.lbl_leaveBlankText, 3);
            this.lbl_leaveBlankText.Font = new System.Drawing.Font("Tahoma", 7F);
            this.lbl_leaveBlankText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(133)))), ((int)(((byte)(133)))));
            this.lbl_leaveBlankText.Location = new System.Drawing.Point(331, 27);
            this.lbl_leaveBlankText.Margin = new System.Windows.Forms.Padding(6, 0, 9, 0);
            this.lbl_leaveBlankText.Name = "lbl_leaveBlankText";
            this.lbl_leaveBlankText.Size = new System.Drawing.Size(135, 12);
            this.lbl_leaveBlankText.TabIndex = 25;
            this.lbl_leaveBlankText.Text = "(Leave blank if no maximum)";
            this.lbl_leaveBlankText.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_leaveBlankText, null);
            // 
            // lbl_forPictureBox1
            // 
            this.lbl_forPictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_forPictureBox1.AutoSize = true;
            this.lbl_forPictureBox1.Location = new System.Drawing.Point(39, 0);
            this.lbl_forPictureBox1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lbl_forPictureBox1.Name = "lbl_forPictureBox1";
            this.lbl_forPictureBox1.Size = new System.Drawing.Size(438, 25);
            this.lbl_forPictureBox1.TabIndex = 25;
            this.lbl_forPictureBox1.Text = "This amount can be changed later for individual employees.";
            this.lbl_forPictureBox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_forPictureBox1, null);
            // 
            // radioUseContributionPercent
            // 
            this.radioUseContributionPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioUseContributionPercent.AutoSize = true;
            this.radioUseContributionPercent.Location = new System.Drawing.Point(21, 3);
            this.radioUseContributionPercent.MinimumSize = new System.Drawing.Size(0, 20);
            this.radioUseContributionPercent.Name = "radioUseContributionPercent";
            this.radioUseContributionPercent.Size = new System.Drawing.Size(261, 20);
            this.radioUseContributionPercent.TabIndex = 1;
            this.radioUseContributionPercent.TabStop = true;
            this.radioUseContributionPercent.Text = "Percentage of employee's contributions";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioUseContributionPercent, null);
            this.radioUseContributionPercent.UseVisualStyleBackColor = true;
            // 
            // radioUseContributionDollarAmt
            // 
            this.radioUseContributionDollarAmt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioUseContributionDollarAmt.AutoSize = true;
            this.radioUseContributionDollarAmt.Location = new System.Drawing.Point(21, 29);
            this.radioUseContributionDollarAmt.MinimumSize = new System.Drawing.Size(0, 20);
            this.radioUseContributionDollarAmt.Name = "radioUseContributionDollarAmt";
            this.radioUseContributionDollarAmt.Size = new System.Drawing.Size(261, 20);
            this.radioUseContributionDollarAmt.TabIndex = 1;
            this.radioUseContributionDollarAmt.TabStop = true;
            this.radioUseContributionDollarAmt.Text = "A dollar amount per paycheck";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioUseContributionDollarAmt, null);
            this.radioUseContributionDollarAmt.UseVisualStyleBackColor = true;
            // 
            // radioUseContributionFormula
            // 
            this.radioUseContributionFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radioUseContributionFormula.AutoSize = true;
            this.radioUseContributionFormula.Location = new System.Drawing.Point(21, 55);
            this.radioUseContributionFormula.MinimumSize = new System.Drawing.Size(0, 20);
            this.radioUseContributionFormula.Name = "radioUseContributionFormula";
            this.radioUseContributionFormula.Size = new System.Drawing.Size(261, 20);
            this.radioUseContributionFormula.TabIndex = 1;
            this.radioUseContributionFormula.TabStop = true;
            this.radioUseContributionFormula.Text = "An advanced formula";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioUseContributionFormula, null);
            this.radioUseContributionFormula.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(16, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 19);
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pictureBox1, null);
            // 
            // m_contribPercentOfEmpDecimalEdit
            // 
            this.m_contribPercentOfEmpDecimalEdit.AutoDecimalPosition = 2U;
            this.m_contribPercentOfEmpDecimalEdit.Location = new System.Drawing.Point(128, 3);
            this.m_contribPercentOfEmpDecimalEdit.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.m_contribPercentOfEmpDecimalEdit.Name = "m_contribPercentOfEmpDecimalEdit";
            this.m_contribPercentOfEmpDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribPercentOfEmpDecimalEdit.ZenvatoNumericFieldType = default(Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType);
            this.m_contribPercentOfEmpDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribPercentOfEmpDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribPercentOfEmpDecimalEdit.Size = new System.Drawing.Size(36, 21);
            this.m_contribPercentOfEmpDecimalEdit.TabIndex = 21;
            this.m_contribPercentOfEmpDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribPercentOfEmpDecimalEdit, null);
            // 
            // m_contribPercentMaxAmtDecimalEdit
            // 
            this.m_contribPercentMaxAmtDecimalEdit.AutoDecimalPosition = 2U;
            this.m_contribPercentMaxAmtDecimalEdit.Location = new System.Drawing.Point(348, 3);
            this.m_contribPercentMaxAmtDecimalEdit.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.m_contribPercentMaxAmtDecimalEdit.Name = "m_contribPercentMaxAmtDecimalEdit";
            this.m_contribPercentMaxAmtDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribPercentMaxAmtDecimalEdit.ZenvatoNumericFieldType = default(Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType);
            this.m_contribPercentMaxAmtDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribPercentMaxAmtDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribPercentMaxAmtDecimalEdit.Size = new System.Drawing.Size(36, 21);
            this.m_contribPercentMaxAmtDecimalEdit.TabIndex = 22;
            this.m_contribPercentMaxAmtDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribPercentMaxAmtDecimalEdit, null);
            // 
            // m_contribFlatAmtEmpDecimalEdit
            // 
            this.m_contribFlatAmtEmpDecimalEdit.AutoDecimalPosition = 2U;
            this.m_contribFlatAmtEmpDecimalEdit.Location = new System.Drawing.Point(137, 3);
            this.m_contribFlatAmtEmpDecimalEdit.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.m_contribFlatAmtEmpDecimalEdit.MaxLength = 8;
            this.m_contribFlatAmtEmpDecimalEdit.Name = "m_contribFlatAmtEmpDecimalEdit";
            this.m_contribFlatAmtEmpDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribFlatAmtEmpDecimalEdit.ZenvatoNumericFieldType = default(Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType);
            this.m_contribFlatAmtEmpDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribFlatAmtEmpDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribFlatAmtEmpDecimalEdit.Size = new System.Drawing.Size(53, 21);
            this.m_contribFlatAmtEmpDecimalEdit.TabIndex = 11;
            this.m_contribFlatAmtEmpDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribFlatAmtEmpDecimalEdit, null);
            // 
            // m_contribAdvancedContributesEmpDecimalEdit
            // 
            this.m_contribAdvancedContributesEmpDecimalEdit.AutoDecimalPosition = 2U;
            this.m_contribAdvancedContributesEmpDecimalEdit.Location = new System.Drawing.Point(115, 3);
            this.m_contribAdvancedContributesEmpDecimalEdit.Name = "m_contribAdvancedContributesEmpDecimalEdit";
            this.m_contribAdvancedContributesEmpDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedContributesEmpDecimalEdit.ZenvatoNumericFieldType = default(Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType);
            this.m_contribAdvancedContributesEmpDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedContributesEmpDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedContributesEmpDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedContributesEmpDecimalEdit.TabIndex = 31;
            this.m_contribAdvancedContributesEmpDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedContributesEmpDecimalEdit, null);
            // 
            // m_contribAdvancedUpToDecimalEdit
            // 
            this.m_contribAdvancedUpToDecimalEdit.AutoDecimalPosition = 2U;
            this.m_contribAdvancedUpToDecimalEdit.Location = new System.Drawing.Point(342, 3);
            this.m_contribAdvancedUpToDecimalEdit.Name = "m_contribAdvancedUpToDecimalEdit";
            this.m_contribAdvancedUpToDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedUpToDecimalEdit.ZenvatoNumericFieldType = default(Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType);
            this.m_contribAdvancedUpToDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedUpToDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedUpToDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedUpToDecimalEdit.TabIndex = 32;
            this.m_contribAdvancedUpToDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedUpToDecimalEdit, null);
            // 
            // m_contribAdvancedThenDecimalEdit
            // 
            this.m_contribAdvancedThenDecimalEdit.AutoDecimalPosition = 2U;
            this.m_contribAdvancedThenDecimalEdit.Location = new System.Drawing.Point(115, 30);
            this.m_contribAdvancedThenDecimalEdit.Name = "m_contribAdvancedThenDecimalEdit";
            this.m_contribAdvancedThenDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedThenDecimalEdit.ZenvatoNumericFieldType = default(Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType);
            this.m_contribAdvancedThenDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedThenDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedThenDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedThenDecimalEdit.TabIndex = 33;
            this.m_contribAdvancedThenDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedThenDecimalEdit, null);
            // 
            // m_contribAdvancedMaxMatchDecimalEdit
            // 
            this.m_contribAdvancedMaxMatchDecimalEdit.AutoDecimalPosition = 2U;
            this.m_contribAdvancedMaxMatchDecimalEdit.Location = new System.Drawing.Point(166, 3);
            this.m_contribAdvancedMaxMatchDecimalEdit.Name = "m_contribAdvancedMaxMatchDecimalEdit";
            this.m_contribAdvancedMaxMatchDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedMaxMatchDecimalEdit.ZenvatoNumericFieldType = default(Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType);
            this.m_contribAdvancedMaxMatchDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedMaxMatchDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedMaxMatchDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedMaxMatchDecimalEdit.TabIndex = 36;
            this.m_contribAdvancedMaxMatchDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedMaxMatchDecimalEdit, null);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel1.Location = new System.Drawing.Point(22, 82);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(496, 394);
            this.panel1.TabIndex = 42;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.panel1, null);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.31579F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 93.68421F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this.tableLayoutPanel1.Controls.Add(this.radioUseContributionPercent, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioUseContributionDollarAmt, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.radioUseContributionFormula, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_whatisthisPercentLink, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_whatisthisDollarLink, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_whatisthisAdvancedLink, 2, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(490, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(490, 78);
            this.tableLayoutPanel1.TabIndex = 43;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel1, null);
            // 
            // m_whatisthisPercentLink
            // 
            this.m_whatisthisPercentLink.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_whatisthisPercentLink.AutoSize = true;
            this.m_whatisthisPercentLink.BackColor = System.Drawing.Color.Transparent;
            this.m_whatisthisPercentLink.Location = new System.Drawing.Point(288, 0);
            this.m_whatisthisPercentLink.Name = "m_whatisthisPercentLink";
            this.m_whatisthisPercentLink.Size = new System.Drawing.Size(199, 26);
            this.m_whatisthisPercentLink.TabIndex = 2;
            this.m_whatisthisPercentLink.TabStop = true;
            this.m_whatisthisPercentLink.Text = "What is this?";
            this.m_whatisthisPercentLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_whatisthisPercentLink, null);
            this.m_whatisthisPercentLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_whatisthisPercentLink.MouseLeave += new System.EventHandler(this.m_whatisthisPercentLink_MouseLeave);
            this.m_whatisthisPercentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_whatisthisPercentLink_LinkClicked);
            this.m_whatisthisPercentLink.MouseHover += new System.EventHandler(this.m_whatisthisPercentLink_MouseHover);
            // 
            // m_whatisthisDollarLink
            // 
            this.m_whatisthisDollarLink.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_whatisthisDollarLink.AutoSize = true;
            this.m_whatisthisDollarLink.BackColor = System.Drawing.Color.Transparent;
            this.m_whatisthisDollarLink.Location = new System.Drawing.Point(288, 26);
            this.m_whatisthisDollarLink.Name = "m_whatisthisDollarLink";
            this.m_whatisthisDollarLink.Size = new System.Drawing.Size(199, 26);
            this.m_whatisthisDollarLink.TabIndex = 3;
            this.m_whatisthisDollarLink.TabStop = true;
            this.m_whatisthisDollarLink.Text = "What is this?";
            this.m_whatisthisDollarLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_whatisthisDollarLink, null);
            this.m_whatisthisDollarLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_whatisthisDollarLink.MouseLeave += new System.EventHandler(this.m_whatisthisDollarLink_MouseLeave);
            this.m_whatisthisDollarLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_whatisthisDollarLink_LinkClicked);
            this.m_whatisthisDollarLink.MouseHover += new System.EventHandler(this.m_whatisthisDollarLink_MouseHover);
            // 
            // m_whatisthisAdvancedLink
            // 
            this.m_whatisthisAdvancedLink.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_whatisthisAdvancedLink.AutoSize = true;
            this.m_whatisthisAdvancedLink.BackColor = System.Drawing.Color.Transparent;
            this.m_whatisthisAdvancedLink.Location = new System.Drawing.Point(288, 52);
            this.m_whatisthisAdvancedLink.Name = "m_whatisthisAdvancedLink";
            this.m_whatisthisAdvancedLink.Size = new System.Drawing.Size(199, 26);
            this.m_whatisthisAdvancedLink.TabIndex = 4;
            this.m_whatisthisAdvancedLink.TabStop = true;
            this.m_whatisthisAdvancedLink.Text = "What is this?";
            this.m_whatisthisAdvancedLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_whatisthisAdvancedLink, null);
            this.m_whatisthisAdvancedLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_whatisthisAdvancedLink.MouseLeave += new System.EventHandler(this.m_whatisthisAdvancedLink_MouseLeave);
            this.m_whatisthisAdvancedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_whatisthisAdvancedLink_LinkClicked);
            this.m_whatisthisAdvancedLink.MouseHover += new System.EventHandler(this.m_whatisthisAdvancedLink_MouseHover);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.dollarFormulaGroup);
            this.flowLayoutPanel1.Controls.Add(this.percentFormulaGroup);
            this.flowLayoutPanel1.Controls.Add(this.advancedFormulaGroup);
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel2);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 87);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(486, 304);
            this.flowLayoutPanel1.TabIndex = 43;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.flowLayoutPanel1, null);
            // 
            // dollarFormulaGroup
            // 
            this.dollarFormulaGroup.Controls.Add(this.tableLayoutPanel5);
            this.dollarFormulaGroup.ForeColor = System.Drawing.Color.Black;
            this.dollarFormulaGroup.Location = new System.Drawing.Point(3, 3);
            this.dollarFormulaGroup.Name = "dollarFormulaGroup";
            this.dollarFormulaGroup.Size = new System.Drawing.Size(480, 65);
            this.dollarFormulaGroup.TabIndex = 42;
            this.dollarFormulaGroup.TabStop = false;
            this.dollarFormulaGroup.Text = "Contribution Formula";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.dollarFormulaGroup, null);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.m_contribFlatAmtEmpDecimalEdit, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.lbl_contribFlatAmtText1, 0, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(5, 22);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(475, 27);
            this.tableLayoutPanel5.TabIndex = 10;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel5, null);
            // 
            // percentFormulaGroup
            // 
            this.percentFormulaGroup.Controls.Add(this.tableLayoutPanel6);
            this.percentFormulaGroup.ForeColor = System.Drawing.Color.Black;
            this.percentFormulaGroup.Location = new System.Drawing.Point(3, 74);
            this.percentFormulaGroup.Name = "percentFormulaGroup";
            this.percentFormulaGroup.Size = new System.Drawing.Size(480, 80);
            this.percentFormulaGroup.TabIndex = 42;
            this.percentFormulaGroup.TabStop = false;
            this.percentFormulaGroup.Text = "Contribution Formula";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.percentFormulaGroup, null);
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.ColumnCount = 5;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.lbl_contribPercentText1, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.m_contribPercentMaxAmtDecimalEdit, 3, 0);
            this.tableLayoutPanel6.Controls.Add(this.m_contribPercentOfEmpDecimalEdit, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.lbl_contribPercentText2, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.lbl_contribPercentText3, 4, 0);
            this.tableLayoutPanel6.Controls.Add(this.lbl_leaveBlankText, 2, 1);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(5, 22);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(475, 54);
            this.tableLayoutPanel6.TabIndex = 20;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel6, null);
            // 
            // advancedFormulaGroup
            // 
            this.advancedFormulaGroup.Controls.Add(this.tableLayoutPanel4);
            this.advancedFormulaGroup.Controls.Add(this.tableLayoutPanel3);
            this.advancedFormulaGroup.ForeColor = System.Drawing.Color.Black;
            this.advancedFormulaGroup.Location = new System.Drawing.Point(3, 160);
            this.advancedFormulaGroup.Name = "advancedFormulaGroup";
            this.advancedFormulaGroup.Size = new System.Drawing.Size(480, 110);
            this.advancedFormulaGroup.TabIndex = 42;
            this.advancedFormulaGroup.TabStop = false;
            this.advancedFormulaGroup.Text = "Contribution Formula";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.advancedFormulaGroup, null);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 5;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.lbl_contribAdvancedText1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_contribAdvancedThenDecimalEdit, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.m_contribAdvancedContributesEmpDecimalEdit, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbl_contribAdvancedText5, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.m_contribAdvancedUpToDecimalEdit, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbl_contribAdvancedText2, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbl_contribAdvancedText3, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbl_contribAdvancedText6, 2, 1);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(5, 17);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(477, 54);
            this.tableLayoutPanel4.TabIndex = 30;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel4, null);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.lbl_contribAdvancedText8, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_contribAdvancedMaxMatchDecimalEdit, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.lbl_contribAdvancedText7, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(5, 76);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(475, 27);
            this.tableLayoutPanel3.TabIndex = 35;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel3, null);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.125F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 91.875F));
            this.tableLayoutPanel2.Controls.Add(this.lbl_forPictureBox1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 276);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(480, 25);
            this.tableLayoutPanel2.TabIndex = 43;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel2, null);
            // 
            // m_addIconPictureBox
            // 
            this.m_addIconPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_addIconPictureBox.Image = Resx.Add_Icon;
            this.m_addIconPictureBox.Location = new System.Drawing.Point(363, 508);
            this.m_addIconPictureBox.Name = "m_addIconPictureBox";
            this.m_addIconPictureBox.Size = new System.Drawing.Size(20, 20);
            this.m_addIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_addIconPictureBox.TabIndex = 34;
            this.m_addIconPictureBox.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_addIconPictureBox, null);
            // 
            // m_addnewLink
            // 
            this.m_addnewLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_addnewLink.AutoSize = true;
            this.m_addnewLink.BackColor = System.Drawing.Color.Transparent;
            this.m_addnewLink.Location = new System.Drawing.Point(386, 510);
            this.m_addnewLink.Name = "m_addnewLink";
            this.m_addnewLink.Size = new System.Drawing.Size(169, 13);
            this.m_addnewLink.TabIndex = 900;
            this.m_addnewLink.TabStop = true;
            this.m_addnewLink.Text = "Save this plan and set up another";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_addnewLink, null);
            this.m_addnewLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_addnewLink.MouseLeave += new System.EventHandler(this.m_addnewLink_MouseLeave);
            this.m_addnewLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_addnewLink_LinkClicked);
            this.m_addnewLink.MouseHover += new System.EventHandler(this.m_addnewLink_MouseHover);
            // 
            // RetirementPageControlPg2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.m_addnewLink);
            this.Controls.Add(this.m_addIconPictureBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbl_pageTitle);
            this.Controls.Add(this.lbl_paragraph1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "RetirementPageControlPg2";
            this.Size = new System.Drawing.Size(627, 546);
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lbl_paragraph1, 0);
            this.Controls.SetChildIndex(this.lbl_pageTitle, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.m_addIconPictureBox, 0);
            this.Controls.SetChildIndex(this.m_addnewLink, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.dollarFormulaGroup.ResumeLayout(false);
            this.dollarFormulaGroup.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.percentFormulaGroup.ResumeLayout(false);
            this.percentFormulaGroup.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.advancedFormulaGroup.ResumeLayout(false);
            this.advancedFormulaGroup.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_addIconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
