/*
 * Second page of the retirement-plan wizard, also used to edit an existing plan. It binds radio
 * buttons, decimal edits and formula combo boxes to the current retirement plan through the wizard
 * controller. It shows the company panel, the employee panel or both, depending on the plan's
 * contributor type. The flow is: the constructor stores the plan name and main retirement page;
 * InitPage sets the title, bindings and visibility; BindControlsInternal wires the event handlers.
 * ValidatePage runs the main page's generic validation, then saves the plan and focuses any field
 * named in a validation error. Tag holds the previous page, which both ParentRetirementPg1 and
 * PreviousPage read.
 */
namespace Sage.Zenvato.Payroll.UI
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Sage.Zenvato.Payroll.BusinessLogic;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.InterOp.Managed;
    using System.Drawing;
    using Sage.DALRONO.RALNONO.Framework.UI;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.UI.Binding;
    
	/// <summary>
    /// Retirement Plan Page 2 wizard page for adding a plan,
    /// also serves as the edit view
	/// </summary>
    [DesignTimeVisible(false)]
    public class RetirementPageControlPg2Edit : PayrollSetupWizardBasePageControl, IRetirementPageControlPg2
	{
		 #region Private Data

		/// <summary>
		/// Plan name from the constructor. It becomes UniquePageName, is appended to the page
		/// title, and is passed on to the adjusted gross page that NextPage creates.
		/// </summary>
		protected String        m_planName;
        /// <summary>
        /// Page that ValidatePage and SaveThePlan call for generic validation and exception
        /// handling. It is dereferenced without a null check, so it must be set before validation
        /// runs. MyDispose clears it.
        /// </summary>
        protected RetirementPageControl m_mainRetirementPage;
        /// <summary>
        /// Next page, created lazily by NextPage and then reused. It stays null until NextPage runs
        /// in the Edit context with a contributor type other than
        /// PayrollProfilePlanIncludesAllQualified.
        /// </summary>
        private PayrollSetupWizardBasePageControl m_adjustedGrossPage1;
	    /// <summary>
	    /// Model property name taken from the last ValidationErrorException. A later successful
	    /// save does not clear it.
	    /// </summary>
	    private string m_LastFldNameInError;

        #region Resource Requirements

        /// <summary>
		/// Retirement page title prefix. The plan name is appended to it.
		/// </summary>
		private string    m_mainTitle = "Retirement Plans - ";
        /// <summary>
        /// Format string with one placeholder, filled by
        /// contribAdvancedUpToDecimalEdit_TextChanged. Example: "6" in the up-to edit gives "% of
        /// the employee contribution over 6% of gross wages.", and an empty edit gives "over 0%".
        /// </summary>
        private string lblcontribAdvancedText = "% of the employee contribution over {0}% of gross wages.";
		#endregion

		#endregion

		#region Constructors / Destructor / Initialization
		/// <summary>
		/// InitializeComponent must run before anything else touches the controls. The plan name
		/// and main page are stored only after it runs.
		/// </summary>
		public RetirementPageControlPg2Edit(string whichPlan, RetirementPageControl mainRetirementPage)
		{
			InitializeComponent();

            m_planName = whichPlan;
            m_mainRetirementPage = mainRetirementPage;
            // The plan name is reused as the page's unique name, so a null whichPlan leaves it
            // null.
            this.UniquePageName = m_planName;
        }

        /// <summary>
        /// Designer constructor
        /// </summary>
        public RetirementPageControlPg2Edit()
		{
			// Leaves m_planName and m_mainRetirementPage null. InitializePageTypeResources then
			// keeps the designer title, and MainRetirementPage must be assigned before
			// ValidatePage is called.
			InitializeComponent();
        }

		#region IDisposable implementation
        /// <summary>
        /// Only on disposing=true, drops the references this page holds to other wizard pages: Tag,
        /// which is the previous page, and the main retirement page.
        /// </summary>
        protected void MyDispose(bool disposing)
        {
            if (disposing)
            {
                this.Tag = null;
                this.MainRetirementPage = null;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs after the designer container is released and before the base class disposes
            // itself, so the cross-page references are gone before base cleanup.
            MyDispose(disposing);
            base.Dispose(disposing);
        }

        #region IRetirementPageControlPg2 Implementation
        /// <summary>
        /// Reads and writes the same field the constructor sets. ValidatePage and SaveThePlan call
        /// through it with no null check.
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
        /// Stored in Tag, the same slot PreviousPage reads as a base page control. Setting this
        /// property therefore also decides where Back leads. A Tag of any other type reads back as
        /// null here.
        /// </summary>
        public RetirementPageControlPg1 ParentRetirementPg1
        {
            get
            {
                return this.Tag as RetirementPageControlPg1;
            }
            set
            {
                this.Tag = value;
            }
        }        

		/// <summary>
		/// Get/Set safe methods for a plan of the same Name
		/// </summary>
        public String PlanName
        {
            get
            {
                return m_planName;
            }
            // Changes only the field. UniquePageName keeps the constructor value, and the title
            // shows the new name only the next time InitPage runs.
            set
            {
                m_planName = value;
            }
        }

        /// <summary>
        /// Property that is used so the wizard page knows which field is
        /// in error if the plan was not allowed to change to a
        /// included or ancillary plan, after all validation is handled.
        /// </summary>
        public string LastFldNameInError
        {
            get { return m_LastFldNameInError; }
            // Protected setter, so only this class or a derived page records a field in error;
            // SaveThePlan does so after a validation exception.
            protected set { m_LastFldNameInError = value; }
        }
        #endregion        
        #endregion

        #endregion

        #region PayrollSetupWizardPageControl Implementation

        /// <summary>
        /// The base initialization runs first. InitializePageTypeResources then sets the title,
        /// selects the retirement data source, creates the bindings once and adjusts visibility for
        /// the plan's contributor type.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            //Read headings from resource file.
            this.InitializePageTypeResources();
        }

        /// <summary>
        /// Sets HelpID on the wizard page before registering it with the base class, so the id is
        /// in place when the page is added.
        /// </summary>
        public override int AddWizardPage(Sage.Zenvato.UI.Controls.WizardPage wizPage)
        {
            wizPage.HelpID = 17683;
            return base.AddWizardPage(wizPage);
        }

        /// <summary>
        /// The base binding runs first. OneTimeInitialize then attaches the radio and text handlers
        /// and raises the decimal edits in the z-order. BindControls has no body.
        /// </summary>
        protected override void BindControlsInternal(Sage.Zenvato.UI.Controls.IWizardController controller)
        {
            base.BindControlsInternal(controller);
            this.OneTimeInitialize();
            this.BindControls();
        }

        public override bool ValidatePage()
        {
            // The initial value is overwritten by the out parameter of DoGenericValidation.
            bool isDialog = true;

            // When generic validation reports false through isDialog, the page stays put and
            // nothing is saved.
            this.MainRetirementPage.DoGenericValidation(out isDialog);
            if (!isDialog)
                return false;

            // A failed save asks ReturnFieldInError for the control matching the recorded field.
            // Fields that live on other pages map to null, so focus is set only when the field is
            // on this page; switching pages is left to PlanExceptionHandler.
            if (!SaveThePlan())
            {
                Control invalidField = ReturnFieldInError(this.LastFldNameInError);
                if (invalidField != null)
                    invalidField.Focus();
                return false;
            }

            return true;
        }

        public override PayrollSetupWizardBasePageControl NextPage()
        {
            // A new or updated next page is produced only in the Edit context and only when the
            // plan does not include all qualified wages. In any other case the cached page is
            // returned as is, which is null if it was never created.
            if (this.WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Edit && this.Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType != PlanContributorType.PayrollProfilePlanIncludesAllQualified)
            {
                if (m_adjustedGrossPage1 == null)
                {
                    // The adjusted gross page is built for the retirement benefit type with the
                    // plan's current contributor type and this page's plan name. The two strings
                    // are the identifiers handed to CreatePage.
                    m_adjustedGrossPage1 = this.CreatePage(new AdjustedGrossPageControl(PayrollBenefitType.RetirementPlan, this.Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType, this.m_planName), "m_adjustedGrossPage1", "Adjusted Gross Page1");
                }
                else
                {
                    ((AdjustedGrossPageControl)m_adjustedGrossPage1).ContributorType = this.Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.PlanContributorType;
                }
            }
            // Returns the cached page even when the Edit-context branch was skipped, so a page
            // created earlier stays reachable.
            return m_adjustedGrossPage1;
        }

        public override PayrollSetupWizardBasePageControl PreviousPage()
        {
            // Back goes to whatever Tag holds, or null if Tag is not a wizard page control.
            return this.Tag as PayrollSetupWizardBasePageControl;
        }
        #endregion

		#region Page initialization / helper functions

        /// <summary>
        /// Has no body; this page's bindings are created in InitializePageTypeResources.
        /// </summary>
        public void BindControls()
        {
        }

        private void OneTimeInitialize()
        {
            // This page declares no required fields to the base wizard page.
            this.HasRequiredFields = false;

            // Only the company radios and the employee my-formula radio get handlers.
            // radioEmpContribOfWages has none, because only the my-formula choice changes the
            // employee combo's state.
            this.radioUseContributionPercent.CheckedChanged += new EventHandler(this.radioButtonUseContributionPercent_CheckedChanged);
            this.radioUseContributionDollarAmt.CheckedChanged += new EventHandler(this.radioButtonUseContributionDollarAmt_CheckedChanged);
            this.radioUseContributionFormula.CheckedChanged += new EventHandler(this.radioButtonUseContributionFormula_CheckedChanged);
            this.radioUseContributionMyFormula.CheckedChanged += new EventHandler(this.radioButtonUseContributionMyFormula_CheckedChanged);
            this.radioEmpContribMyFormula.CheckedChanged += new EventHandler(this.radioButtonEmpContribMyFormula_CheckedChanged);

            // Keeps lbl_contribAdvancedText6 in step with the "up to" percentage while the user
            // types.
            this.m_contribAdvancedUpToDecimalEdit.TextChanged += new EventHandler(this.contribAdvancedUpToDecimalEdit_TextChanged);

            // keep the decimal edits on top of the other controls
            this.m_contribPercentOfEmpDecimalEdit.BringToFront();
            // lbl_contribPercentText2 spans x 282–328 and this edit starts at x 326, so the two
            // overlap by 2 pixels. Raising the edit keeps it drawn over the label.
            this.m_contribPercentMaxAmtDecimalEdit.BringToFront();
            this.m_contribFlatAmtEmpDecimalEdit.BringToFront();
            this.m_contribAdvancedContributesEmpDecimalEdit.BringToFront();
            this.m_contribAdvancedUpToDecimalEdit.BringToFront();
            this.m_contribAdvancedThenDecimalEdit.BringToFront();
            this.m_contribAdvancedMaxMatchDecimalEdit.BringToFront();
        }
        
        /// <summary>
        /// Event when the radiobutton for employee contributions based on percentage of wages
        /// is checked or unchecked.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void radioButtonUseContributionPercent_CheckedChanged(object sender, EventArgs e)
        {
            // These handlers are also called directly from InitializePageTypeResources with the
            // radio as sender and null event args. A sender that is not a RadioButton is ignored.
            RadioButton button = sender as RadioButton;

            if (button == null) return;

            // if the radio button is checked, enable the appropriate edit controls
            if (button.Checked)
            {
                m_contribPercentOfEmpDecimalEdit.Enabled = true;
                m_contribPercentMaxAmtDecimalEdit.Enabled = true;
            }
            else
            {
                // Disabling only blocks input; it does not change the edits' bindings.
                m_contribPercentOfEmpDecimalEdit.Enabled = false;
                m_contribPercentMaxAmtDecimalEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Event when the radiobutton for employee contributions based on the flat ammount
        /// is checked or unchecked.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void radioButtonUseContributionDollarAmt_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;

            if (button == null) return;

            // if the radio button is checked, enable the appropriate edit controls
            if (button.Checked)
            {
                m_contribFlatAmtEmpDecimalEdit.Enabled = true;
            }
            else
            {
                m_contribFlatAmtEmpDecimalEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Event when the radiobutton for employee contributions based on the advanced formula
        /// is checked or unchecked.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void radioButtonUseContributionFormula_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;

            if (button == null) return;

            // if the radio button is checked, enable the appropriate edit controls
            if (button.Checked)
            {
                // The advanced option shows or hides the whole group box instead of enabling
                // single edits, so its four edits are visible only while this radio is checked.
                this.advancedFormulaGroup.Visible = true;
            }
            else
            {
                this.advancedFormulaGroup.Visible = false;
            }
        }

        /// <summary>
        /// Event when the radiobutton for employee contributions using a formula
        /// is checked or unchecked
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void radioButtonUseContributionMyFormula_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;

            if (button == null)
                return;

            // if the radio button is checked, enable the appropriate edit controls
            if (button.Checked)
            {
                comboCompContribMyFormula.Enabled = true;

                // The binding is created before the list is filled, so the combo is bound to
                // CompanyFormulaName by the time the formula names are loaded.
                this.BindMyFormulaCtrl(true, comboCompContribMyFormula, "CompanyFormulaName");
                this.FillFormulaList(comboCompContribMyFormula);
            }
            else
            {
                comboCompContribMyFormula.Enabled = false;

                // Removing the binding stops the combo from writing CompanyFormulaName; this code
                // leaves the model's existing value unchanged.
                this.BindMyFormulaCtrl(false, comboCompContribMyFormula, "CompanyFormulaName");
            }
        }
        /// <summary>
        /// Adds a binding from the combo's Text to the given model property only if none exists, so
        /// toggling the radio repeatedly never stacks duplicate bindings. The converters show an
        /// empty model value as "None" and store "None" back as empty. With enableBinding false,
        /// any existing binding for that control, Text and property is removed.
        /// </summary>
        private void BindMyFormulaCtrl(bool enableBinding, ComboBox comboBoxCtrl, string modelPropertyName)
        {
            if (enableBinding)
            {
                if (!this.Controller.DoesBindingExist(comboBoxCtrl, "Text", modelPropertyName))
                {
                    ControlBinding binding = this.Controller.CreateNewBinding(comboBoxCtrl, "Text", modelPropertyName);

                    binding.ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertNameToNoneFormulaName);
                    binding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(this.ConvertNoneToNameFormulaName);

                    this.Controller.AssignBinding(binding);
                }
            }
            else
            {       // delete any existing bindings for the given control/property combination
                if (enableBinding == false)
                {
                    this.Controller.RemoveBinding(comboBoxCtrl, "Text", modelPropertyName);
                }
            }
        }

        /// <summary>
        /// Event when the radiobutton for employee contributions using a formula
        /// is checked or unchecked
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void radioButtonEmpContribMyFormula_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the company my-formula handler, but uses the employee combo and the
            // EmployeeFormulaName property.
            RadioButton button = sender as RadioButton;

            if (button == null)
                return;

            // if the radio button is checked, enable the appropriate edit controls
            if (button.Checked)
            {
                comboEmpContribMyFormula.Enabled = true;

                this.BindMyFormulaCtrl(true, comboEmpContribMyFormula, "EmployeeFormulaName");
                this.FillFormulaList(comboEmpContribMyFormula);
            }
            else
            {
                comboEmpContribMyFormula.Enabled = false;

                this.BindMyFormulaCtrl(false, comboEmpContribMyFormula, "EmployeeFormulaName");
            }
        }

        /// <summary>
        /// Initialize common resources such as getting page-based titles.
        /// </summary>
        private void InitializePageTypeResources()
        {
            // With a null plan name, the designer text "Retirement Plans" stays. A plan named
            // "Plan A" gives "Retirement Plans - Plan A".
            if (m_planName != null)
            {
                this.lbl_pageTitle.Text = this.m_mainTitle + m_planName;
            }

            // Selects the retirement data source on the controller before any binding is checked
            // or created.
            this.Controller.SetModelType(PayrollWizardDataSource.Retirements, null);

            // A binding from the percent radio to BaseForCompanyContributionType stands in for the
            // whole block. When it exists, every binding below is skipped, so the block runs once
            // per controller.
            if (!this.Controller.DoesBindingExist(this.radioUseContributionPercent, null, "BaseForCompanyContributionType"))
            {       // binding setup shared for company formula radio buttons
                ControlBinding ctrlBinding;

                // All four company radios bind Checked to the same model property.
                // ConvertForControl turns the stored type into true only for the matching radio;
                // for example, CompanyPerPaycheckDollarAmount checks just the dollar radio.
                // ConvertForBoundObject ignores its value and derives the type from whichever
                // radio is checked.
                ctrlBinding = this.Controller.CreateNewBinding(this.radioUseContributionPercent, "Checked", "BaseForCompanyContributionType");
                ctrlBinding.ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertCoContributionPercentChecked);
                ctrlBinding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(this.ConvertCheckToCoContributionType);

                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.radioUseContributionDollarAmt, "Checked", "BaseForCompanyContributionType");
                ctrlBinding.ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertCoContributionFlatAmtChecked);
                ctrlBinding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(this.ConvertCheckToCoContributionType);

                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.radioUseContributionFormula, "Checked", "BaseForCompanyContributionType");
                ctrlBinding.ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertCoContributionFormulaChecked);
                ctrlBinding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(this.ConvertCheckToCoContributionType);

                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.radioUseContributionMyFormula, "Checked", "BaseForCompanyContributionType");
                ctrlBinding.ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertCoContributionMyFormulaChecked);
                ctrlBinding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(this.ConvertCheckToCoContributionType);

                this.Controller.AssignBinding(ctrlBinding);

                // The two employee radios share BaseForEmployeeContributionType in the same way,
                // using the employee converters.
                ctrlBinding = this.Controller.CreateNewBinding(this.radioEmpContribOfWages, "Checked", "BaseForEmployeeContributionType");
                ctrlBinding.ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertEmpContributionFormulaChecked);
                ctrlBinding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(this.ConvertCheckToEmpContributionType);

                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.radioEmpContribMyFormula, "Checked", "BaseForEmployeeContributionType");
                ctrlBinding.ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertEmpContributionMyFormulaChecked);
                ctrlBinding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(this.ConvertCheckToEmpContributionType);

                this.Controller.AssignBinding(ctrlBinding);

                // The decimal edits bind NullableValue straight to their model properties with no
                // conversion delegates. The property names must match the cases in
                // ReturnFieldInError for error focus to work.
                ctrlBinding = this.Controller.CreateNewBinding(this.m_contribPercentOfEmpDecimalEdit, "NullableValue", "CompanyContPercentage");
                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.m_contribPercentMaxAmtDecimalEdit, "NullableValue", "CompanyContPercentageLimit");
                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.m_contribFlatAmtEmpDecimalEdit, "NullableValue", "FlatAmount");
                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.m_contribAdvancedContributesEmpDecimalEdit, "NullableValue", "CompanyContPercentageAdvanced");
                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.m_contribAdvancedUpToDecimalEdit, "NullableValue", "CompanyContPercentageLimitAdvanced");
                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.m_contribAdvancedThenDecimalEdit, "NullableValue", "CompanyThenContributesUpToPercentage");
                this.Controller.AssignBinding(ctrlBinding);

                ctrlBinding = this.Controller.CreateNewBinding(this.m_contribAdvancedMaxMatchDecimalEdit, "NullableValue", "CompanyMaximumContribution");
                this.Controller.AssignBinding(ctrlBinding);

                // Runs each handler once with its own radio as sender, so the enabled edits, the
                // advanced group and the formula combos match the radios' current Checked values
                // without waiting for a CheckedChanged event.
                this.radioButtonUseContributionPercent_CheckedChanged(this.radioUseContributionPercent, null);
                this.radioButtonUseContributionDollarAmt_CheckedChanged(this.radioUseContributionDollarAmt, null);
                this.radioButtonUseContributionFormula_CheckedChanged(this.radioUseContributionFormula, null);
                this.radioButtonUseContributionMyFormula_CheckedChanged(this.radioUseContributionMyFormula, null);
                this.radioButtonEmpContribMyFormula_CheckedChanged(this.radioEmpContribMyFormula, null);
            }
            
            // The contributor type decides the panels. Employer shows only panel1, Employee shows
            // only panel2, EmployeeAndEmployer shows both, and any other type shows neither.
            PlanContributorType planContributorType = this.Controller.GetRetirementCurrentPlanType();

            panel1.Visible = (planContributorType == PlanContributorType.PayrollProfilePlanEmployer ||
                                    planContributorType == PlanContributorType.PayrollProfilePlanEmployeeAndEmployer);

            panel2.Visible = (planContributorType == PlanContributorType.PayrollProfilePlanEmployee ||
                                    planContributorType == PlanContributorType.PayrollProfilePlanEmployeeAndEmployer);

            if (planContributorType == PlanContributorType.PayrollProfilePlanEmployer)
            {       // remove the options based on employee contributions
                // Layout is suspended so the visibility changes are laid out in one pass when
                // ResumeLayout runs.
                this.panel1.SuspendLayout();

                this.radioUseContributionPercent.Visible = false;
                this.lbl_leaveBlankText.Visible = false;
                this.m_contribPercentMaxAmtDecimalEdit.Visible = false;
                this.lbl_contribPercentText2.Visible = false;
                this.lbl_contribPercentText3.Visible = false;
                this.m_contribPercentOfEmpDecimalEdit.Visible = false;
                this.radioUseContributionFormula.Visible = false;

                // If a hidden percent or formula option was the current selection, the selection
                // moves to the dollar amount. Without this, the plan would keep a type the user can
                // no longer see or change.
                if (this.radioUseContributionPercent.Checked == true || this.radioUseContributionFormula.Checked == true)
                {
                    this.radioUseContributionDollarAmt.Checked = true;
                }

                this.panel1.ResumeLayout();
            }
            else
            {
                // Other types restore every option, because these controls may have been hidden by
                // an earlier employer-only setup of this same page.
                this.panel1.SuspendLayout();

                this.radioUseContributionPercent.Visible = true;
                this.lbl_leaveBlankText.Visible = true;
                this.m_contribPercentMaxAmtDecimalEdit.Visible = true;
                this.lbl_contribPercentText2.Visible = true;
                this.lbl_contribPercentText3.Visible = true;
                this.m_contribPercentOfEmpDecimalEdit.Visible = true;
                this.radioUseContributionFormula.Visible = true;

                this.panel1.ResumeLayout();
            }

            // The designer hides the current-formula and create-formula links; they are shown here
            // whatever the plan type.
            this.m_lblCurrentFormula.Visible = true;
            this.m_lblCreateFormula1.Visible = true;
            this.m_lblCreateFormula2.Visible = true;
        }

        #region UI Binding Conversion Handlers

        /// <summary>
        /// A model value of "" is shown as "None". A null value stays null, because it is not equal
        /// to string.Empty. A non-string value makes the cast throw.
        /// </summary>
        private object ConvertNameToNoneFormulaName(object value, Type desiredType)
        {
            string formulaName = (string)value;

            if (formulaName == string.Empty)
            {
                formulaName = "None";
            }

            return formulaName;
        }
        /// <summary>
        /// Reverses ConvertNameToNoneFormulaName. Any text equal to "None" is stored as empty, so
        /// the round trip is "" → "None" → "".
        /// </summary>
        private object ConvertNoneToNameFormulaName(object value, Type desiredType)
        {
            string formulaName = (string)value;

            if (formulaName == "None")
            {
                formulaName = string.Empty;
            }

            return formulaName;
        }

        /// <summary>
        /// Company contribution type based on which radio button is checked.
        /// </summary>
        /// <param name="value">Dummy parameter</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
		private object ConvertCheckToCoContributionType(object value, Type desiredType)
		{
            // The incoming value is ignored. Radios are tested in the order percent, dollar
            // amount, advanced formula, my formula, and the first checked one wins. With none
            // checked, the percent type is returned.
            BaseForCompanyContributionType theType = BaseForCompanyContributionType.CompanyPercentOfEmployeeBeforeTaxDeductions;

            if (this.radioUseContributionPercent.Checked == true)
            {
                theType = BaseForCompanyContributionType.CompanyPercentOfEmployeeBeforeTaxDeductions;
            }
            else if (this.radioUseContributionDollarAmt.Checked == true)
            {
                theType = BaseForCompanyContributionType.CompanyPerPaycheckDollarAmount;
            }
            else if (this.radioUseContributionFormula.Checked == true)
            {
                theType = BaseForCompanyContributionType.CompanyAdvancedFormula;
            }
            else if (this.radioUseContributionMyFormula.Checked)
            {
                theType = BaseForCompanyContributionType.CompanyUserDefinedFormula;
            }

            return theType;
        }

        /// <summary>
        /// Company contribution percent based formula.
        /// </summary>
        /// <param name="value">Company contribution type.</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
        private object ConvertCoContributionPercentChecked(object value, Type desiredType)
        {
            // The value must be a boxed BaseForCompanyContributionType. Unboxing any other type
            // throws, and null throws as well.
            return ((BaseForCompanyContributionType)value == BaseForCompanyContributionType.CompanyPercentOfEmployeeBeforeTaxDeductions);
        }

        /// <summary>
        /// Company contribution flat amount formula.
        /// </summary>
        /// <param name="value">Company contribution type.</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
        private object ConvertCoContributionFlatAmtChecked(object value, Type desiredType)
        {
            return ((BaseForCompanyContributionType)value == BaseForCompanyContributionType.CompanyPerPaycheckDollarAmount);
        }

        /// <summary>
        /// Company contribution advanced formula.
        /// </summary>
        /// <param name="value">Company contribution type.</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
        private object ConvertCoContributionFormulaChecked(object value, Type desiredType)
        {
            return ((BaseForCompanyContributionType)value == BaseForCompanyContributionType.CompanyAdvancedFormula);
        }

        /// <summary>
        /// Company contribution user defined formula.
        /// </summary>
        /// <param name="value">Company contribution type.</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
        private object ConvertCoContributionMyFormulaChecked(object value, Type desiredType)
        {
            return ((BaseForCompanyContributionType)value == BaseForCompanyContributionType.CompanyUserDefinedFormula);
        }

        /// <summary>
        /// Employee contribution type based on which radio button is checked.
        /// </summary>
        /// <param name="value">Dummy parameter</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
		private object ConvertCheckToEmpContributionType(object value, Type desiredType)
		{
            // The incoming value is ignored. With neither employee radio checked, the result falls
            // back to EmployeeAmountOfEmployerGrossWages.
            BaseForEmployeeContributionType theType = BaseForEmployeeContributionType.EmployeeAmountOfEmployerGrossWages;

            if (this.radioEmpContribOfWages.Checked == true)
            {
                theType = BaseForEmployeeContributionType.EmployeeAmountOfEmployerGrossWages;
            }
            else if (this.radioEmpContribMyFormula.Checked == true)
            {
                theType = BaseForEmployeeContributionType.EmployeeUserDefinedFormula;
            }

            return theType;
        }

        /// <summary>
        /// Employee contribution formula.
        /// </summary>
        /// <param name="value">Employee contribution type.</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
        private object ConvertEmpContributionFormulaChecked(object value, Type desiredType)
        {
            // True only for EmployeeAmountOfEmployerGrossWages, which checks
            // radioEmpContribOfWages.
            return ((BaseForEmployeeContributionType)value == BaseForEmployeeContributionType.EmployeeAmountOfEmployerGrossWages);
        }

        /// <summary>
        /// Employee contribution formula.
        /// </summary>
        /// <param name="value">Employee contribution type.</param>
        /// <param name="desiredType">Dummy parameter</param>
        /// <returns>Whether the control is checked (dummy)</returns>
        private object ConvertEmpContributionMyFormulaChecked(object value, Type desiredType)
        {
            // True only for EmployeeUserDefinedFormula, which checks radioEmpContribMyFormula.
            return ((BaseForEmployeeContributionType)value == BaseForEmployeeContributionType.EmployeeUserDefinedFormula);
        }
        #endregion

        /// <summary>
        /// This does actual field saving to the current retirement plan
        /// in the plan collection. Validation errors are passed on to the
        /// main retirement page, which switches to the page holding the field in error.
        /// </summary>
        /// <returns>True if the plan was saved, false otherwise.</returns>
        protected bool SaveThePlan()
        {
            // savedOK is returned only after a caught validation exception. A normal completion
            // returns the controller's own result.
            bool savedOK = false;

            // If the controller returns false without throwing, ValidatePage still looks up
            // LastFldNameInError, which keeps whatever an earlier exception stored.
            try
            {       // this will throw back any validation issues
                // as an exception instead of returning 'false'
                return this.Controller.MoveCurrentRetirementPlanToPayroll();
            }
            catch (RetirementPlan.ValidationErrorException vex)
            {
                // if validation error occurred, switch page if required and set focus
                // to the required control
                MainRetirementPage.PlanExceptionHandler(vex);

                // Recorded after the main page has handled the exception, so ValidatePage can
                // focus the field once this method returns false. Exceptions of other types
                // propagate out.
                this.LastFldNameInError = vex.fieldName;
            }

            return savedOK;
        }

        /// <summary>
        /// Helps the wizard page focus the user on the correct edit control
        /// that has an issue with validation.
        /// </summary>
        /// <param name="fldName">The field name returned in the validation exception.</param>
        /// <returns>The control that has the data that is in error, null if the
        /// field is not on this page.</returns>
        protected Control ReturnFieldInError(string fldName)
        {
            // Keys are the model property names used in the bindings. A null or unknown name,
            // including any field shown on another page, falls to default and returns null. When a
            // binding is added or renamed, its case here must follow.
            switch (fldName)
            {
                // advanced formula group
                case "CompanyContPercentageAdvanced":
                    return this.m_contribAdvancedContributesEmpDecimalEdit;
                case "CompanyContPercentageLimitAdvanced":
                    return this.m_contribAdvancedUpToDecimalEdit;
                case "CompanyThenContributesUpToPercentage":
                    return this.m_contribAdvancedThenDecimalEdit;
                case "CompanyMaximumContribution":
                    return this.m_contribAdvancedMaxMatchDecimalEdit;
                
                // company 
                case "CompanyContPercentage":           // percentage
                    return this.m_contribPercentOfEmpDecimalEdit;
                case "CompanyContPercentageLimit":      // plus upto
                    return this.m_contribPercentMaxAmtDecimalEdit;
                case "FlatAmount":
                    return this.m_contribFlatAmtEmpDecimalEdit;
                case "CompanyFormulaName":
                    return this.comboCompContribMyFormula;

                // employee
                case "EmployeeFormulaName":
                    return this.comboEmpContribMyFormula;

                default:
                    return null;
            }
        }

        private void FillFormulaList(ComboBox comboBoxCtrl)
        {
            // Clearing first keeps repeated calls, such as each check of a my-formula radio or
            // each return from the create dialog, from duplicating entries.
            comboBoxCtrl.Items.Clear();
            // The names come from the shared TaxFormulaList, copied to an array for AddRange.
            comboBoxCtrl.Items.AddRange(PayrollSetupWizardUtils.TaxFormulaList.ToArray());
        }

        /// <summary>
        /// Event when the decimal edits advanced contribution more than x% text has changed
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void contribAdvancedUpToDecimalEdit_TextChanged(object sender, EventArgs e)
        {
            // Uses the edit's raw text. "6.00" shows as "over 6.00%", and an empty edit shows
            // "over 0%" in place of a bare "%".
            string moreValue = this.m_contribAdvancedUpToDecimalEdit.Text;

            if (string.IsNullOrEmpty(moreValue))
            {
                moreValue = "0";
            }

            this.lbl_contribAdvancedText6.Text = string.Format(lblcontribAdvancedText, moreValue);
        }

        /// <summary>
        /// Event for what is this type of plan after clicking on the employer contribution percentage what is this link.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void m_whatisthisPercentLink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Opens a help topic for this control's window handle; each what-is-this link passes
            // its own topic id.
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17684);
        }

        /// <summary>
        /// Event for what is this type of plan after clicking on the employer contribution dollar amount what is this link.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void m_whatisthisDollarLink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17685);
        }

        /// <summary>
        /// Event for what is this type of plan after clicking on the employer contribution advanced what is this link.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void m_whatisthisAdvancedLink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17686);
        }

        #region Label Implementation        
        
        /// <summary>
        /// Event when the label link for create new formula is clicked.
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Standard EventArgs</param>
        private void m_lblCreateFormula_HotSpotClicked(object sender, EventArgs e)
        {
            // Both create-formula links share this handler. The formula dialog opens with the
            // company advanced formula classification preselected and is modal.
            UserTaxTableView view = new UserTaxTableView();
            view.SetOnShownDefaultFormulaType(FormulaClassification.CompanyAdvancedFormula);
            view.ShowDialog(this);

            // Both combos are refilled after the dialog closes, so a formula created there appears
            // in either list.
            this.FillFormulaList(this.comboCompContribMyFormula);
            this.FillFormulaList(this.comboEmpContribMyFormula);

            view.Dispose();
        }
        private void m_lblCurrentFormula_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            string companyFormula = string.Empty;
            string employeeFormula = string.Empty;

            // Each formula name stays empty when the current plan has no payroll field on that
            // side. The view then receives an empty string in place of a name.
            if (Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.CompanyPayrollField != null)
            {
                companyFormula = Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.CompanyPayrollField.FormulaName;
            }

            if (Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.EmployeePayrollField != null)
            {
                employeeFormula = Controller.PayrollSetupWizardModel.RetirementPlanList.CurrentPlan.EmployeePayrollField.FormulaName;
            }

            // Opens the current-formula view modally with both names and disposes it once it
            // closes.
            var view = new CurrentFormulaView(CurrentFormulaView.ViewType.Standard, false, companyFormula, employeeFormula);
            view.ShowDialog(this);
            view.Dispose();
        }
        #endregion

		#endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer component container, disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_pageTitle;
        private System.Windows.Forms.RadioButton radioUseContributionPercent;
        private System.Windows.Forms.RadioButton radioUseContributionDollarAmt;
        private System.Windows.Forms.RadioButton radioUseContributionFormula;
        /// <summary>
        /// Company contribution options, shown only for employer or employee-and-employer plans.
        /// Some of its controls are hidden for employer-only plans.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Visible only while radioUseContributionFormula is checked. Its edits bind to the four
        /// advanced company properties.
        /// </summary>
        private System.Windows.Forms.GroupBox advancedFormulaGroup;
        private System.Windows.Forms.Label lbl_contribPercentText2;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribPercentOfEmpDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribPercentMaxAmtDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribFlatAmtEmpDecimalEdit;
        private System.Windows.Forms.Label lbl_contribAdvancedText1;
        private System.Windows.Forms.Label lbl_contribAdvancedText2;
        private System.Windows.Forms.Label lbl_contribAdvancedText3;
        private System.Windows.Forms.Label lbl_contribAdvancedText5;
        /// <summary>
        /// Text is rebuilt from lblcontribAdvancedText whenever the "up to" edit changes.
        /// </summary>
        private System.Windows.Forms.Label lbl_contribAdvancedText6;
        private System.Windows.Forms.Label lbl_contribAdvancedText7;
        private System.Windows.Forms.Label lbl_contribAdvancedText8;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedContributesEmpDecimalEdit;
        /// <summary>
        /// Its TextChanged drives lbl_contribAdvancedText6. It binds to
        /// CompanyContPercentageLimitAdvanced.
        /// </summary>
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedUpToDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedThenDecimalEdit;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_contribAdvancedMaxMatchDecimalEdit;
        private System.Windows.Forms.Label lbl_leaveBlankText;
        private System.Windows.Forms.RadioButton radioUseContributionMyFormula;
        /// <summary>
        /// Employee contribution options, shown only for employee or employee-and-employer plans.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Stacks panel1 above panel2. A flow layout skips invisible controls, so hiding panel1
        /// moves panel2 to the top.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton radioEmpContribMyFormula;
        private System.Windows.Forms.RadioButton radioEmpContribOfWages;
        /// <summary>
        /// Filled and bound to CompanyFormulaName only while radioUseContributionMyFormula is
        /// checked; otherwise it is disabled and unbound.
        /// </summary>
        private System.Windows.Forms.ComboBox comboCompContribMyFormula;
        /// <summary>
        /// Filled and bound to EmployeeFormulaName only while radioEmpContribMyFormula is checked.
        /// </summary>
        private System.Windows.Forms.ComboBox comboEmpContribMyFormula;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblCreateFormula1;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblCreateFormula2;
        /// <summary>
        /// Hidden by the designer and shown by InitializePageTypeResources. Clicking it opens the
        /// current-formula view.
        /// </summary>
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblCurrentFormula;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel lbl_paragraph1;
        private System.Windows.Forms.Label lbl_contribPercentText3;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel labelEmployeePara1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.lbl_pageTitle = new System.Windows.Forms.Label();
            this.lbl_contribPercentText2 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText1 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText2 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText3 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText5 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText6 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText7 = new System.Windows.Forms.Label();
            this.lbl_contribAdvancedText8 = new System.Windows.Forms.Label();
            this.lbl_leaveBlankText = new System.Windows.Forms.Label();
            this.radioUseContributionPercent = new System.Windows.Forms.RadioButton();
            this.radioUseContributionDollarAmt = new System.Windows.Forms.RadioButton();
            this.radioUseContributionFormula = new System.Windows.Forms.RadioButton();
            this.m_contribPercentOfEmpDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribPercentMaxAmtDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribFlatAmtEmpDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedContributesEmpDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedUpToDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedThenDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_contribAdvancedMaxMatchDecimalEdit = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_contribPercentText3 = new System.Windows.Forms.Label();
            this.lbl_paragraph1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblCreateFormula1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.advancedFormulaGroup = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.comboCompContribMyFormula = new System.Windows.Forms.ComboBox();
            this.radioUseContributionMyFormula = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelEmployeePara1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblCreateFormula2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.comboEmpContribMyFormula = new System.Windows.Forms.ComboBox();
            this.radioEmpContribMyFormula = new System.Windows.Forms.RadioButton();
            this.radioEmpContribOfWages = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.m_lblCurrentFormula = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.panel1.SuspendLayout();
            this.advancedFormulaGroup.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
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
            this.lbl_pageTitle.TabIndex = 0;
            this.lbl_pageTitle.Text = "Retirement Plans";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_pageTitle, null);
            // 
            // lbl_contribPercentText2
            // 
            this.lbl_contribPercentText2.Location = new System.Drawing.Point(282, 27);
            this.lbl_contribPercentText2.Name = "lbl_contribPercentText2";
            this.lbl_contribPercentText2.Size = new System.Drawing.Size(46, 13);
            this.lbl_contribPercentText2.TabIndex = 3;
            this.lbl_contribPercentText2.Text = "% up to";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribPercentText2, null);
            // 
            // lbl_contribAdvancedText1
            // 
            this.lbl_contribAdvancedText1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText1.AutoSize = true;
            this.lbl_contribAdvancedText1.Location = new System.Drawing.Point(3, 3);
            this.lbl_contribAdvancedText1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribAdvancedText1.Name = "lbl_contribAdvancedText1";
            this.lbl_contribAdvancedText1.Size = new System.Drawing.Size(109, 21);
            this.lbl_contribAdvancedText1.TabIndex = 21;
            this.lbl_contribAdvancedText1.Text = "Company contributes";
            this.lbl_contribAdvancedText1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText1, null);
            // 
            // lbl_contribAdvancedText2
            // 
            this.lbl_contribAdvancedText2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText2.AutoSize = true;
            this.lbl_contribAdvancedText2.Location = new System.Drawing.Point(149, 3);
            this.lbl_contribAdvancedText2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.lbl_contribAdvancedText2.Name = "lbl_contribAdvancedText2";
            this.lbl_contribAdvancedText2.Size = new System.Drawing.Size(187, 21);
            this.lbl_contribAdvancedText2.TabIndex = 23;
            this.lbl_contribAdvancedText2.Text = "% of the employee contribution up to";
            this.lbl_contribAdvancedText2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText2, null);
            // 
            // lbl_contribAdvancedText3
            // 
            this.lbl_contribAdvancedText3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText3.AutoSize = true;
            this.lbl_contribAdvancedText3.Location = new System.Drawing.Point(373, 3);
            this.lbl_contribAdvancedText3.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lbl_contribAdvancedText3.Name = "lbl_contribAdvancedText3";
            this.lbl_contribAdvancedText3.Size = new System.Drawing.Size(98, 21);
            this.lbl_contribAdvancedText3.TabIndex = 25;
            this.lbl_contribAdvancedText3.Text = "% of gross wages,";
            this.lbl_contribAdvancedText3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText3, null);
            // 
            // lbl_contribAdvancedText5
            // 
            this.lbl_contribAdvancedText5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_contribAdvancedText5.AutoSize = true;
            this.lbl_contribAdvancedText5.Location = new System.Drawing.Point(83, 30);
            this.lbl_contribAdvancedText5.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribAdvancedText5.Name = "lbl_contribAdvancedText5";
            this.lbl_contribAdvancedText5.Size = new System.Drawing.Size(29, 22);
            this.lbl_contribAdvancedText5.TabIndex = 26;
            this.lbl_contribAdvancedText5.Text = "then";
            this.lbl_contribAdvancedText5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText5, null);
            // 
            // lbl_contribAdvancedText6
            // 
            this.lbl_contribAdvancedText6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText6.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_contribAdvancedText6, 3);
            this.lbl_contribAdvancedText6.Location = new System.Drawing.Point(149, 30);
            this.lbl_contribAdvancedText6.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lbl_contribAdvancedText6.Name = "lbl_contribAdvancedText6";
            this.lbl_contribAdvancedText6.Size = new System.Drawing.Size(296, 22);
            this.lbl_contribAdvancedText6.TabIndex = 28;
            this.lbl_contribAdvancedText6.Text = "% of the employee contribution over 100% of gross wages.";
            this.lbl_contribAdvancedText6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText6, null);
            // 
            // lbl_contribAdvancedText7
            // 
            this.lbl_contribAdvancedText7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText7.AutoSize = true;
            this.lbl_contribAdvancedText7.Location = new System.Drawing.Point(3, 3);
            this.lbl_contribAdvancedText7.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.lbl_contribAdvancedText7.Name = "lbl_contribAdvancedText7";
            this.lbl_contribAdvancedText7.Size = new System.Drawing.Size(160, 21);
            this.lbl_contribAdvancedText7.TabIndex = 29;
            this.lbl_contribAdvancedText7.Text = "The maximum company match is";
            this.lbl_contribAdvancedText7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText7, null);
            // 
            // lbl_contribAdvancedText8
            // 
            this.lbl_contribAdvancedText8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_contribAdvancedText8.AutoSize = true;
            this.lbl_contribAdvancedText8.Location = new System.Drawing.Point(200, 3);
            this.lbl_contribAdvancedText8.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lbl_contribAdvancedText8.Name = "lbl_contribAdvancedText8";
            this.lbl_contribAdvancedText8.Size = new System.Drawing.Size(173, 21);
            this.lbl_contribAdvancedText8.TabIndex = 31;
            this.lbl_contribAdvancedText8.Text = "% of the employee's gross wages.";
            this.lbl_contribAdvancedText8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribAdvancedText8, null);
            // 
            // lbl_leaveBlankText
            // 
            this.lbl_leaveBlankText.Font = new System.Drawing.Font("Tahoma", 7F);
            this.lbl_leaveBlankText.ForeColor = System.Drawing.Color.FromArgb(134, 133, 133);
            this.lbl_leaveBlankText.Location = new System.Drawing.Point(324, 48);
            this.lbl_leaveBlankText.Name = "lbl_leaveBlankText";
            this.lbl_leaveBlankText.Size = new System.Drawing.Size(152, 13);
            this.lbl_leaveBlankText.TabIndex = 7;
            this.lbl_leaveBlankText.Text = "(Leave blank if no maximum)";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_leaveBlankText, null);
            // 
            // radioUseContributionPercent
            // 
            this.radioUseContributionPercent.AutoSize = true;
            this.radioUseContributionPercent.Location = new System.Drawing.Point(15, 27);
            this.radioUseContributionPercent.Name = "radioUseContributionPercent";
            this.radioUseContributionPercent.Size = new System.Drawing.Size(224, 17);
            this.radioUseContributionPercent.TabIndex = 1;
            this.radioUseContributionPercent.TabStop = true;
            this.radioUseContributionPercent.Text = "A percentage of employee's contributions";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioUseContributionPercent, null);
            this.radioUseContributionPercent.UseVisualStyleBackColor = true;
            // 
            // radioUseContributionDollarAmt
            // 
            this.radioUseContributionDollarAmt.Location = new System.Drawing.Point(15, 52);
            this.radioUseContributionDollarAmt.Name = "radioUseContributionDollarAmt";
            this.radioUseContributionDollarAmt.Size = new System.Drawing.Size(185, 17);
            this.radioUseContributionDollarAmt.TabIndex = 5;
            this.radioUseContributionDollarAmt.TabStop = true;
            this.radioUseContributionDollarAmt.Text = "A dollar amount per paycheck  $";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioUseContributionDollarAmt, null);
            this.radioUseContributionDollarAmt.UseVisualStyleBackColor = true;
            // 
            // radioUseContributionFormula
            // 
            this.radioUseContributionFormula.AutoSize = true;
            this.radioUseContributionFormula.Location = new System.Drawing.Point(15, 102);
            this.radioUseContributionFormula.Name = "radioUseContributionFormula";
            this.radioUseContributionFormula.Size = new System.Drawing.Size(127, 17);
            this.radioUseContributionFormula.TabIndex = 11;
            this.radioUseContributionFormula.TabStop = true;
            this.radioUseContributionFormula.Text = "An advanced formula";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioUseContributionFormula, null);
            this.radioUseContributionFormula.UseVisualStyleBackColor = true;
            // 
            // m_contribPercentOfEmpDecimalEdit
            // 
            this.m_contribPercentOfEmpDecimalEdit.AutoDecimalPosition = 2u;
            this.m_contribPercentOfEmpDecimalEdit.Location = new System.Drawing.Point(246, 24);
            this.m_contribPercentOfEmpDecimalEdit.Name = "m_contribPercentOfEmpDecimalEdit";
            this.m_contribPercentOfEmpDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribPercentOfEmpDecimalEdit.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.None;
            this.m_contribPercentOfEmpDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribPercentOfEmpDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribPercentOfEmpDecimalEdit.Size = new System.Drawing.Size(36, 21);
            this.m_contribPercentOfEmpDecimalEdit.TabIndex = 2;
            this.m_contribPercentOfEmpDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribPercentOfEmpDecimalEdit, null);
            // 
            // m_contribPercentMaxAmtDecimalEdit
            // 
            this.m_contribPercentMaxAmtDecimalEdit.AutoDecimalPosition = 2u;
            this.m_contribPercentMaxAmtDecimalEdit.Location = new System.Drawing.Point(326, 24);
            this.m_contribPercentMaxAmtDecimalEdit.Name = "m_contribPercentMaxAmtDecimalEdit";
            this.m_contribPercentMaxAmtDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribPercentMaxAmtDecimalEdit.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.None;
            this.m_contribPercentMaxAmtDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribPercentMaxAmtDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribPercentMaxAmtDecimalEdit.Size = new System.Drawing.Size(36, 21);
            this.m_contribPercentMaxAmtDecimalEdit.TabIndex = 4;
            this.m_contribPercentMaxAmtDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribPercentMaxAmtDecimalEdit, null);
            // 
            // m_contribFlatAmtEmpDecimalEdit
            // 
            this.m_contribFlatAmtEmpDecimalEdit.AutoDecimalPosition = 2u;
            this.m_contribFlatAmtEmpDecimalEdit.Location = new System.Drawing.Point(197, 51);
            this.m_contribFlatAmtEmpDecimalEdit.MaxLength = 8;
            this.m_contribFlatAmtEmpDecimalEdit.Name = "m_contribFlatAmtEmpDecimalEdit";
            this.m_contribFlatAmtEmpDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribFlatAmtEmpDecimalEdit.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.None;
            this.m_contribFlatAmtEmpDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribFlatAmtEmpDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribFlatAmtEmpDecimalEdit.Size = new System.Drawing.Size(53, 21);
            this.m_contribFlatAmtEmpDecimalEdit.TabIndex = 6;
            this.m_contribFlatAmtEmpDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribFlatAmtEmpDecimalEdit, null);
            // 
            // m_contribAdvancedContributesEmpDecimalEdit
            // 
            this.m_contribAdvancedContributesEmpDecimalEdit.AutoDecimalPosition = 2u;
            this.m_contribAdvancedContributesEmpDecimalEdit.Location = new System.Drawing.Point(115, 3);
            this.m_contribAdvancedContributesEmpDecimalEdit.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.m_contribAdvancedContributesEmpDecimalEdit.Name = "m_contribAdvancedContributesEmpDecimalEdit";
            this.m_contribAdvancedContributesEmpDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedContributesEmpDecimalEdit.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.None;
            this.m_contribAdvancedContributesEmpDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedContributesEmpDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedContributesEmpDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedContributesEmpDecimalEdit.TabIndex = 22;
            this.m_contribAdvancedContributesEmpDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedContributesEmpDecimalEdit, null);
            // 
            // m_contribAdvancedUpToDecimalEdit
            // 
            this.m_contribAdvancedUpToDecimalEdit.AutoDecimalPosition = 2u;
            this.m_contribAdvancedUpToDecimalEdit.Location = new System.Drawing.Point(339, 3);
            this.m_contribAdvancedUpToDecimalEdit.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.m_contribAdvancedUpToDecimalEdit.Name = "m_contribAdvancedUpToDecimalEdit";
            this.m_contribAdvancedUpToDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedUpToDecimalEdit.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.None;
            this.m_contribAdvancedUpToDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedUpToDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedUpToDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedUpToDecimalEdit.TabIndex = 24;
            this.m_contribAdvancedUpToDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedUpToDecimalEdit, null);
            // 
            // m_contribAdvancedThenDecimalEdit
            // 
            this.m_contribAdvancedThenDecimalEdit.AutoDecimalPosition = 2u;
            this.m_contribAdvancedThenDecimalEdit.Location = new System.Drawing.Point(115, 30);
            this.m_contribAdvancedThenDecimalEdit.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.m_contribAdvancedThenDecimalEdit.Name = "m_contribAdvancedThenDecimalEdit";
            this.m_contribAdvancedThenDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedThenDecimalEdit.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.None;
            this.m_contribAdvancedThenDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedThenDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedThenDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedThenDecimalEdit.TabIndex = 27;
            this.m_contribAdvancedThenDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedThenDecimalEdit, null);
            // 
            // m_contribAdvancedMaxMatchDecimalEdit
            // 
            this.m_contribAdvancedMaxMatchDecimalEdit.AutoDecimalPosition = 2u;
            this.m_contribAdvancedMaxMatchDecimalEdit.Location = new System.Drawing.Point(163, 3);
            this.m_contribAdvancedMaxMatchDecimalEdit.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_contribAdvancedMaxMatchDecimalEdit.Name = "m_contribAdvancedMaxMatchDecimalEdit";
            this.m_contribAdvancedMaxMatchDecimalEdit.NegativeColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedMaxMatchDecimalEdit.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.None;
            this.m_contribAdvancedMaxMatchDecimalEdit.PositiveColor = System.Drawing.Color.Empty;
            this.m_contribAdvancedMaxMatchDecimalEdit.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_contribAdvancedMaxMatchDecimalEdit.Size = new System.Drawing.Size(34, 21);
            this.m_contribAdvancedMaxMatchDecimalEdit.TabIndex = 30;
            this.m_contribAdvancedMaxMatchDecimalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_contribAdvancedMaxMatchDecimalEdit, null);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lbl_contribPercentText3);
            this.panel1.Controls.Add(this.lbl_paragraph1);
            this.panel1.Controls.Add(this.m_lblCreateFormula1);
            this.panel1.Controls.Add(this.advancedFormulaGroup);
            this.panel1.Controls.Add(this.comboCompContribMyFormula);
            this.panel1.Controls.Add(this.radioUseContributionMyFormula);
            this.panel1.Controls.Add(this.m_contribFlatAmtEmpDecimalEdit);
            this.panel1.Controls.Add(this.lbl_contribPercentText2);
            this.panel1.Controls.Add(this.lbl_leaveBlankText);
            this.panel1.Controls.Add(this.radioUseContributionPercent);
            this.panel1.Controls.Add(this.radioUseContributionDollarAmt);
            this.panel1.Controls.Add(this.m_contribPercentMaxAmtDecimalEdit);
            this.panel1.Controls.Add(this.m_contribPercentOfEmpDecimalEdit);
            this.panel1.Controls.Add(this.radioUseContributionFormula);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(498, 244);
            this.panel1.TabIndex = 0;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.panel1, null);
            // 
            // lbl_contribPercentText3
            // 
            this.lbl_contribPercentText3.Location = new System.Drawing.Point(363, 27);
            this.lbl_contribPercentText3.Name = "lbl_contribPercentText3";
            this.lbl_contribPercentText3.Size = new System.Drawing.Size(17, 13);
            this.lbl_contribPercentText3.TabIndex = 43;
            this.lbl_contribPercentText3.Text = "%";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_contribPercentText3, null);
            // 
            // lbl_paragraph1
            // 
            this.lbl_paragraph1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Bold = true;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "Company ";
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "contributions are based on:";
            this.lbl_paragraph1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2};
            this.lbl_paragraph1.Location = new System.Drawing.Point(0, 0);
            this.lbl_paragraph1.Name = "lbl_paragraph1";
            this.lbl_paragraph1.Size = new System.Drawing.Size(238, 13);
            this.lbl_paragraph1.StatusString = null;
            this.lbl_paragraph1.TabIndex = 24;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lbl_paragraph1, null);
            // 
            // m_lblCreateFormula1
            // 
            this.m_lblCreateFormula1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo3.Value = "Create a new formula";
            this.m_lblCreateFormula1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_lblCreateFormula1.Location = new System.Drawing.Point(265, 79);
            this.m_lblCreateFormula1.Name = "m_lblCreateFormula1";
            this.m_lblCreateFormula1.Size = new System.Drawing.Size(121, 15);
            this.m_lblCreateFormula1.StatusString = null;
            this.m_lblCreateFormula1.TabIndex = 10;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblCreateFormula1, null);
            this.m_lblCreateFormula1.Visible = false;
            this.m_lblCreateFormula1.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblCreateFormula_HotSpotClicked);
            // 
            // advancedFormulaGroup
            // 
            this.advancedFormulaGroup.Controls.Add(this.tableLayoutPanel2);
            this.advancedFormulaGroup.Controls.Add(this.tableLayoutPanel1);
            this.advancedFormulaGroup.ForeColor = System.Drawing.Color.Black;
            this.advancedFormulaGroup.Location = new System.Drawing.Point(15, 131);
            this.advancedFormulaGroup.Name = "advancedFormulaGroup";
            this.advancedFormulaGroup.Size = new System.Drawing.Size(480, 110);
            this.advancedFormulaGroup.TabIndex = 20;
            this.advancedFormulaGroup.TabStop = false;
            this.advancedFormulaGroup.Text = "Contribution Formula";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.advancedFormulaGroup, null);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.lbl_contribAdvancedText7, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lbl_contribAdvancedText8, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_contribAdvancedMaxMatchDecimalEdit, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 75);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(474, 27);
            this.tableLayoutPanel2.TabIndex = 24;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel2, null);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lbl_contribAdvancedText3, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_contribAdvancedText6, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_contribAdvancedText1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_contribAdvancedText5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_contribAdvancedText2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_contribAdvancedThenDecimalEdit, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_contribAdvancedContributesEmpDecimalEdit, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_contribAdvancedUpToDecimalEdit, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 20);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(474, 55);
            this.tableLayoutPanel1.TabIndex = 24;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.tableLayoutPanel1, null);
            // 
            // comboCompContribMyFormula
            // 
            this.comboCompContribMyFormula.FormattingEnabled = true;
            this.comboCompContribMyFormula.Location = new System.Drawing.Point(125, 75);
            this.comboCompContribMyFormula.Name = "comboCompContribMyFormula";
            this.comboCompContribMyFormula.Size = new System.Drawing.Size(121, 21);
            this.comboCompContribMyFormula.TabIndex = 9;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.comboCompContribMyFormula, null);
            // 
            // radioUseContributionMyFormula
            // 
            this.radioUseContributionMyFormula.AutoSize = true;
            this.radioUseContributionMyFormula.Location = new System.Drawing.Point(15, 77);
            this.radioUseContributionMyFormula.Name = "radioUseContributionMyFormula";
            this.radioUseContributionMyFormula.Size = new System.Drawing.Size(105, 17);
            this.radioUseContributionMyFormula.TabIndex = 8;
            this.radioUseContributionMyFormula.TabStop = true;
            this.radioUseContributionMyFormula.Text = "My own formula:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioUseContributionMyFormula, null);
            this.radioUseContributionMyFormula.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labelEmployeePara1);
            this.panel2.Controls.Add(this.m_lblCreateFormula2);
            this.panel2.Controls.Add(this.comboEmpContribMyFormula);
            this.panel2.Controls.Add(this.radioEmpContribMyFormula);
            this.panel2.Controls.Add(this.radioEmpContribOfWages);
            this.panel2.Location = new System.Drawing.Point(3, 253);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(484, 97);
            this.panel2.TabIndex = 0;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.panel2, null);
            // 
            // labelEmployeePara1
            // 
            this.labelEmployeePara1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo4.Bold = true;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo4.Value = "Employee ";
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "contributions are based on:";
            this.labelEmployeePara1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4,
        hotSpotInfo5};
            this.labelEmployeePara1.Location = new System.Drawing.Point(1, 16);
            this.labelEmployeePara1.Name = "labelEmployeePara1";
            this.labelEmployeePara1.Size = new System.Drawing.Size(214, 16);
            this.labelEmployeePara1.StatusString = null;
            this.labelEmployeePara1.TabIndex = 40;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.labelEmployeePara1, null);
            // 
            // m_lblCreateFormula2
            // 
            this.m_lblCreateFormula2.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo6.Value = "Create a new formula";
            this.m_lblCreateFormula2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.m_lblCreateFormula2.Location = new System.Drawing.Point(265, 69);
            this.m_lblCreateFormula2.Name = "m_lblCreateFormula2";
            this.m_lblCreateFormula2.Size = new System.Drawing.Size(115, 15);
            this.m_lblCreateFormula2.StatusString = null;
            this.m_lblCreateFormula2.TabIndex = 44;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblCreateFormula2, null);
            this.m_lblCreateFormula2.Visible = false;
            this.m_lblCreateFormula2.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblCreateFormula_HotSpotClicked);
            // 
            // comboEmpContribMyFormula
            // 
            this.comboEmpContribMyFormula.FormattingEnabled = true;
            this.comboEmpContribMyFormula.Location = new System.Drawing.Point(125, 66);
            this.comboEmpContribMyFormula.Name = "comboEmpContribMyFormula";
            this.comboEmpContribMyFormula.Size = new System.Drawing.Size(121, 21);
            this.comboEmpContribMyFormula.TabIndex = 43;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.comboEmpContribMyFormula, null);
            // 
            // radioEmpContribMyFormula
            // 
            this.radioEmpContribMyFormula.AutoSize = true;
            this.radioEmpContribMyFormula.Location = new System.Drawing.Point(15, 67);
            this.radioEmpContribMyFormula.Name = "radioEmpContribMyFormula";
            this.radioEmpContribMyFormula.Size = new System.Drawing.Size(105, 17);
            this.radioEmpContribMyFormula.TabIndex = 42;
            this.radioEmpContribMyFormula.TabStop = true;
            this.radioEmpContribMyFormula.Text = "My own formula:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioEmpContribMyFormula, null);
            this.radioEmpContribMyFormula.UseVisualStyleBackColor = true;
            // 
            // radioEmpContribOfWages
            // 
            this.radioEmpContribOfWages.AutoSize = true;
            this.radioEmpContribOfWages.Location = new System.Drawing.Point(15, 44);
            this.radioEmpContribOfWages.Name = "radioEmpContribOfWages";
            this.radioEmpContribOfWages.Size = new System.Drawing.Size(137, 17);
            this.radioEmpContribOfWages.TabIndex = 41;
            this.radioEmpContribOfWages.TabStop = true;
            this.radioEmpContribOfWages.Text = "A percentage of wages";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.radioEmpContribOfWages, null);
            this.radioEmpContribOfWages.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(22, 49);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(535, 456);
            this.flowLayoutPanel1.TabIndex = 2;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.flowLayoutPanel1, null);
            // 
            // m_lblCurrentFormula
            // 
            this.m_lblCurrentFormula.AutoSize = true;
            this.m_lblCurrentFormula.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Link;
            hotSpotInfo7.Value = "Current formulas";
            this.m_lblCurrentFormula.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.m_lblCurrentFormula.Location = new System.Drawing.Point(422, 17);
            this.m_lblCurrentFormula.Name = "m_lblCurrentFormula";
            this.m_lblCurrentFormula.Size = new System.Drawing.Size(88, 13);
            this.m_lblCurrentFormula.StatusString = null;
            this.m_lblCurrentFormula.TabIndex = 1;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblCurrentFormula, null);
            this.m_lblCurrentFormula.Visible = false;
            this.m_lblCurrentFormula.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_lblCurrentFormula_HotSpotClicked);
            // 
            // RetirementPageControlPg2Edit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.m_lblCurrentFormula);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lbl_pageTitle);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "RetirementPageControlPg2Edit";
            this.Size = new System.Drawing.Size(560, 508);
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lbl_pageTitle, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.m_lblCurrentFormula, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.advancedFormulaGroup.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
	}
}
