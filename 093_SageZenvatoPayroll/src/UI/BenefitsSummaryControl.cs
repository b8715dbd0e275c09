/*
 * Shows a wizard page that lists the company's payroll benefits in a grid bound to the
 * controller's summary list. Each row has View/Edit and Delete link columns, and a button adds
 * more benefits. The constructor attaches the grid and help-label handlers, BindControlsInternal
 * fills the grid and subscribes to the benefits-selection page's nav bar event, and Dispose
 * detaches those handlers. Deleting a benefit asks for confirmation and then removes its plan
 * through the controller or the FSA page. It then deletes the business object and drops it from
 * the controller's list. Cell formatting turns contributor enum values and stored FSA or insurance
 * plan names into display text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.RalnefenGridView;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.Properties;

using PAWHelp = Sage.Zenvato.InterOp.Managed.PAWHelp;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// DesignTimeVisible(false) keeps the control out of the designer toolbox.
    /// </summary>
    [DesignTimeVisible(false)]
    public class BenefitsSummaryControl : PayrollSetupWizardBasePageControl
    {
        private System.ComponentModel.IContainer components;
        private ZenvatoLabel m_lbTitle;
        private ZenvatoLabel m_labelBenefitsHeading;
        private ZenvatoButton m_btnAddAnotherBenefits;
        private ZenvatoLabel m_lbTitleParagraph;
        /// <summary>
        /// CellClick and CellFormatting find columns by their Name strings, so renaming a column in
        /// InitializeComponent breaks those lookups.
        /// </summary>
        private RalnefenGrid m_grdBenefitSummary;
        private DataGridViewTextBoxColumn m_grdBenefitNameCol;
        private DataGridViewTextBoxColumn m_grdContributorCol;
        private DataGridViewLinkColumn m_grdEditCol;
        private DataGridViewLinkColumn m_grdDeleteCol;
        private ZenvatoLabel m_lblIDontSeeHelp;

        public BenefitsSummaryControl()
        {
            InitializeComponent();
            // Set after InitializeComponent has built the controls; this page has no required
            // input.
            base.HasRequiredFields = false;

            //Setup the original benefits view
            m_grdBenefitSummary.AutoGenerateColumns = false;
            // Autogeneration is off because the four columns come from InitializeComponent. The
            // handlers attached here are detached again in Dispose.
            m_grdBenefitSummary.CellClick += new DataGridViewCellEventHandler(m_grdBenefitSummary_CellClick);
            m_grdBenefitSummary.CellFormatting += new DataGridViewCellFormattingEventHandler(m_grdBenefitSummary_CellFormatting);
            this.m_lblIDontSeeHelp.HotSpotClicked += new HotSpotEventHandler(m_lblIDontSeeHelp_HotSpotClicked);
        }

        public override void InitPage()
        {
            // Every benefit list is reloaded through the controller each time the page is
            // initialised, and then any grid selection is cleared so no row shows as highlighted.
            base.InitPage();
            // Load the benefit lists
            base.Controller.LoadAllPayrollBenefitLists();
            m_grdBenefitSummary.ClearSelection();
        }

        protected override void BindControlsInternal(IWizardController controller)
        {
            base.BindControlsInternal(controller);
            // Runs after the base binding because BindControls reads base.Controller.
            this.BindControls();
            
            // Subscribe to navigate events
            if (WizardView.SetupBenefitsPageControl != null)
            {
                // Attached only when the benefits-selection page exists; Dispose makes the same
                // null check before detaching.
                WizardView.SetupBenefitsPageControl.BenefitsSelectedAlterNavBar += new SetupBenefitsPageControl.BenefitsSelectedAlterNavBarHandler(SetupBenefitsPageControl_BenefitsSelectedAlterNavBar);
            }
        }

        private void m_grdBenefitSummary_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the column header row, so header clicks are ignored.
            if (e.RowIndex == -1)
            {
                return;
            }
            // Compares against the column's current Index, looked up by Name, rather than a fixed
            // position.
            if (e.ColumnIndex == m_grdBenefitSummary.Columns["m_grdEditCol"].Index)
            {
                this.OpenBenefitPageForEdit(this.m_grdBenefitSummary.CurrentRow.DataBoundItem as PayrollBenefit);
            }
            else if (e.ColumnIndex == m_grdBenefitSummary.Columns["m_grdDeleteCol"].Index)
            {
                PayrollBenefit benefit = this.m_grdBenefitSummary.CurrentRow.DataBoundItem as PayrollBenefit;
                string displayText = string.Empty;

                // The four FSA-style types store a short plan name, so the confirmation text uses
                // its display form; other benefits show Name unchanged.
                if (benefit.PayrollBenefitType == PayrollBenefitType.DependentCareFSA || benefit.PayrollBenefitType ==
                    PayrollBenefitType.HealthSavingFSA || benefit.PayrollBenefitType == PayrollBenefitType.MedicalFSA ||
                    benefit.PayrollBenefitType == PayrollBenefitType.AdoptionAssistance)
                {
                    displayText = BaseFSAPlanPageControl.GetDisplayTextFromPlanName(benefit.Name);
                }
                else
                {
                    displayText = benefit.Name;
                }

                // Nothing is deleted unless the user answers Yes.
                if (MessageBox.Show(
                    string.Format("Are you sure you want to delete the {0} benefit?", displayText),
                    "Delete Benefit",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        // Insurance types are deleted by plan name and retirement types by benefit
                        // type. Any other type does nothing here and goes straight to the steps
                        // below.
                        switch (benefit.PayrollBenefitType)
                        {
                            //Insurance   
                            case PayrollBenefitType.MedicalInsurance:
                            case PayrollBenefitType.DentalInsurance:
                            case PayrollBenefitType.VisionInsurance:
                            case PayrollBenefitType.FlexibleBenefitsPlan:
                            case PayrollBenefitType.DisabilityInsurance:
                                this.Controller.DeleteInsurancePlan(benefit.Name);
                                break;

                            //Retirement
                            case PayrollBenefitType.Retirement401K:
                            case PayrollBenefitType.Retirement403B:
                            case PayrollBenefitType.Retirement457:
                            case PayrollBenefitType.Retirement408K:
                            case PayrollBenefitType.Retirement401KSRC:
                            case PayrollBenefitType.RetirementSRC:
                            case PayrollBenefitType.RetirementSIMPLE:
                            case PayrollBenefitType.RetirementSEP:
                            case PayrollBenefitType.RetirementPension:
                                this.Controller.DeleteRetirementPlan(benefit.PayrollBenefitType);
                                break;

                            default:
                                break;
                        }
                        // FSA plans are matched by stored Name, not by type, and removed through
                        // the FlexibleSpendingAccount1 page control.
                        switch (benefit.Name)
                        {
                            case "DepFSA":
                            case "HealthSav":
                            case "MedFSA":
                            case "Adopt":
                                BaseFSAPlanPageControl baseFSAPlanPageControl = WizardView.GetPageControl(PayrollWizardPageIDs.FlexibleSpendingAccount1) as BaseFSAPlanPageControl;
                                baseFSAPlanPageControl.DeleteFSAPlan(benefit.Name);
                                break;
                            default:
                                break;
                        }
                        // The business object is deleted before it leaves the controller's list.
                        // If an earlier step throws BenefitUsedOnTransactionException, neither
                        // line runs and the benefit stays listed.
                        this.DeleteBenefit(benefit);
                        this.Controller.RemoveBenefitFromList(benefit);
                    }
                    catch (BenefitUsedOnTransactionException)
                    {
                        // A benefit already used on a transaction cannot be deleted; the user is
                        // told and the grid is left as it was.
                        ZenvatoMessageBox.Show(this, 17698L, Resources.PayrollSetup_DeleteBenefit_AlreadyUsed,
                            MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                    }
                    // Restores the cursor after both the completed delete and the handled
                    // exception.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void m_btnAddAnotherBenefits_Click(object sender, System.EventArgs e)
        {
            AddBenefitView addNewBenefitView = new AddBenefitView(this.Controller);
            // Pages are added only when the dialog returns OK and at least one benefit flag is
            // selected; Cancel or an empty selection changes nothing.
            if(addNewBenefitView.ShowDialog() == DialogResult.OK && addNewBenefitView.BenefitSelection != SetupBenefitsPageControl.BenefitSelectedFlags.None)
            {
                // AutoAddPage is set before the selection is handed to the benefits-selection
                // page.
                WizardView.AutoAddPage = true;
                WizardView.SetupBenefitsPageControl.AddNewBenefitChoices(addNewBenefitView.BenefitSelection);
            }
            // Disposed explicitly because a form shown with ShowDialog is not disposed when it
            // closes.
            addNewBenefitView.Dispose();
        }

        private void SetupBenefitsPageControl_BenefitsSelectedAlterNavBar(SetupBenefitsPageControl.BenefitSelectedFlags benefitSelections)
        {
            // If we are showing this page, make sure the Benefits Summary is visible in the nav bar
            if ((benefitSelections & SetupBenefitsPageControl.BenefitSelectedFlags.BenefitSummary) == SetupBenefitsPageControl.BenefitSelectedFlags.BenefitSummary)
            {
                this.HideNavigationNode(19, false);
            }
        }

        private void m_lblIDontSeeHelp_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // The label has a single hot spot, so the handler does not check which one was
            // clicked.
            PAWHelp.ShowOurHelp(0, 17719);
        }

        private void OpenBenefitPageForEdit(PayrollBenefit benefitBO)
        {
            // The GLAcctEmployee page is preferred; GLAcctCompany is used only when that page is
            // not present. Either one goes to CallPage along with the benefit's Name.
            PayrollSetupWizardBasePageControl target = WizardView.GetPageControl(PayrollWizardPageIDs.GLAcctEmployee);
            if (target == null)
            {
                target = WizardView.GetPageControl(PayrollWizardPageIDs.GLAcctCompany);
            }

            WizardView.NavigationDirector.CallPage(benefitBO.Name, target);
        }

        private void DeleteBenefit(PayrollBenefit benefitBO)
        {
            benefitBO.Delete(true);
        }

        public void BindControls()
        {
            // Replaces the grid's DataSource with a fresh summary list from the controller, so the
            // grid shows the controller's current benefits.
            this.m_grdBenefitSummary.DataSource = base.Controller.GetBenefitsSummaryList();
        }

        private void m_grdBenefitSummary_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The contributor cell arrives as a PlanContributorType value and is replaced by its
            // display string.
            if (m_grdBenefitSummary.Columns[e.ColumnIndex].Name == "m_grdContributorCol")
            {
                // Get the display text
                e.Value = PayrollBenefit.PlanContributorTypeToString((PlanContributorType)e.Value);
            }

            // Name cells keep the raw Name unless the row's item is an ExpensePayrollBenefit that
            // is also an FSAPlan or an InsurancePlan. Unbound rows and other benefits return
            // early.
            if (m_grdBenefitSummary.Columns[e.ColumnIndex].Name == "m_grdBenefitNameCol")
            {
                object boundItem = this.m_grdBenefitSummary.Rows[e.RowIndex].DataBoundItem;
                if (boundItem == null)
                {
                    return;
                }

                ExpensePayrollBenefit expBenefit = boundItem as ExpensePayrollBenefit;
                if (expBenefit == null)
                {
                    return;
                }

                // Check for FSA or Insurance, for those the BO name is not the
                // display text
                FSAPlan fsaPlan = expBenefit as FSAPlan;
                if (fsaPlan != null)
                {
                    e.Value = BaseFSAPlanPageControl.GetDisplayTextFromPlanName(fsaPlan.Name);
                    // FormattingApplied tells the grid that e.Value is already the final display
                    // text.
                    e.FormattingApplied = true;
                    return;
                }

                InsurancePlan insurancePlan = expBenefit as InsurancePlan;
                if (insurancePlan != null)
                {
                    // Insurance display text depends on both the plan name and its benefit type.
                    e.Value = BaseInsuranceTypePageControl.GetDisplayTextFromPlan(insurancePlan.Name, insurancePlan.PayrollBenefitType);
                    e.FormattingApplied = true;
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                
                // Unsubscribe to events
                this.m_grdBenefitSummary.CellClick -= new DataGridViewCellEventHandler(m_grdBenefitSummary_CellClick);
                this.m_grdBenefitSummary.CellFormatting -= new DataGridViewCellFormattingEventHandler(m_grdBenefitSummary_CellFormatting);
                this.m_lblIDontSeeHelp.HotSpotClicked -= new HotSpotEventHandler(m_lblIDontSeeHelp_HotSpotClicked);
                // Like the subscription in BindControlsInternal, this checks
                // SetupBenefitsPageControl for null.
                if (WizardView.SetupBenefitsPageControl != null)
                {
                    WizardView.SetupBenefitsPageControl.BenefitsSelectedAlterNavBar -= new SetupBenefitsPageControl.BenefitsSelectedAlterNavBarHandler(SetupBenefitsPageControl_BenefitsSelectedAlterNavBar);
                }
            }

            // Base disposal runs last, after every handler has been removed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The four columns bind through DataPropertyName to Name,
        /// PlanContributorType, Edit and Delete. The link columns show fixed text through
        /// UseColumnTextForLinkValue, and the add button's Click handler is attached here rather
        /// than in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new EmbeddedHelpTextProvider();
            HotSpotInfo hotSpotInfo1 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo2 = new HotSpotInfo();
            HotSpotInfo hotSpotInfo3 = new HotSpotInfo();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            HotSpotInfo hotSpotInfo4 = new HotSpotInfo();
            this.m_lbTitle = new ZenvatoLabel();
            this.m_labelBenefitsHeading = new ZenvatoLabel();
            this.m_btnAddAnotherBenefits = new ZenvatoButton();
            this.m_lbTitleParagraph = new ZenvatoLabel();
            this.m_grdBenefitSummary = new RalnefenGrid();
            this.m_grdBenefitNameCol = new DataGridViewTextBoxColumn();
            this.m_grdContributorCol = new DataGridViewTextBoxColumn();
            this.m_grdEditCol = new DataGridViewLinkColumn();
            this.m_grdDeleteCol = new DataGridViewLinkColumn();
            this.m_lblIDontSeeHelp = new ZenvatoLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBenefitSummary)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.BackColor = Color.Transparent;
            this.m_lbTitle.Font = new Font("Tahoma", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "Summary of Benefits";
            this.m_lbTitle.HotSpots = new HotSpotInfo[] { hotSpotInfo1 };
            this.m_lbTitle.Location = new Point(27, 17);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new Size(157, 17);
            this.m_lbTitle.StatusString = null;
            this.m_lbTitle.TabIndex = 24;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbTitle, null);
            // 
            // m_labelBenefitsHeading
            // 
            this.m_labelBenefitsHeading.BackColor = Color.Transparent;
            this.m_labelBenefitsHeading.Font = new Font("Tahoma", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Benefits Your Company Offers";
            this.m_labelBenefitsHeading.HotSpots = new HotSpotInfo[] { hotSpotInfo2 };
            this.m_labelBenefitsHeading.Location = new Point(48, 101);
            this.m_labelBenefitsHeading.Name = "m_labelBenefitsHeading";
            this.m_labelBenefitsHeading.Size = new Size(188, 17);
            this.m_labelBenefitsHeading.StatusString = null;
            this.m_labelBenefitsHeading.TabIndex = 25;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelBenefitsHeading, null);
            // 
            // m_btnAddAnotherBenefits
            // 
            this.m_btnAddAnotherBenefits.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_btnAddAnotherBenefits.Location = new Point(48, 333);
            this.m_btnAddAnotherBenefits.Name = "m_btnAddAnotherBenefits";
            this.m_btnAddAnotherBenefits.Size = new Size(128, 23);
            this.m_btnAddAnotherBenefits.TabIndex = 1;
            this.m_btnAddAnotherBenefits.Text = "&Add Another Benefit";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_btnAddAnotherBenefits, null);
            this.m_btnAddAnotherBenefits.UseVisualStyleBackColor = true;
            this.m_btnAddAnotherBenefits.Click += new System.EventHandler(this.m_btnAddAnotherBenefits_Click);
            // 
            // m_lbTitleParagraph
            // 
            this.m_lbTitleParagraph.BackColor = Color.Transparent;
            this.m_lbTitleParagraph.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "Your benefits that are maintained by the Payroll Wizard are listed below.";
            this.m_lbTitleParagraph.HotSpots = new HotSpotInfo[] { hotSpotInfo3 };
            this.m_lbTitleParagraph.Location = new Point(27, 54);
            this.m_lbTitleParagraph.Name = "m_lbTitleParagraph";
            this.m_lbTitleParagraph.Size = new Size(409, 31);
            this.m_lbTitleParagraph.StatusString = null;
            this.m_lbTitleParagraph.TabIndex = 28;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbTitleParagraph, null);
            // 
            // m_grdBenefitSummary
            // 
            this.m_grdBenefitSummary.AllowUserToAddRows = false;
            this.m_grdBenefitSummary.AllowUserToDeleteRows = false;
            this.m_grdBenefitSummary.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.WindowText;
            this.m_grdBenefitSummary.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdBenefitSummary.AutofillColumns = true;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.m_grdBenefitSummary.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdBenefitSummary.ColumnHeadersHeight = 22;
            this.m_grdBenefitSummary.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_grdBenefitSummary.Columns.AddRange(new DataGridViewColumn[] {
                this.m_grdBenefitNameCol,
                this.m_grdContributorCol,
                this.m_grdEditCol,
                this.m_grdDeleteCol});
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.m_grdBenefitSummary.DefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdBenefitSummary.EditMode = DataGridViewEditMode.EditOnEnter;
            this.m_grdBenefitSummary.Location = new Point(48, 121);
            this.m_grdBenefitSummary.MultiSelect = false;
            this.m_grdBenefitSummary.Name = "m_grdBenefitSummary";
            this.m_grdBenefitSummary.PaintOurBackgroundGridLines = true;
            this.m_grdBenefitSummary.ReadOnlyCellsBackgroundAppearsDisabled = false;
            this.m_grdBenefitSummary.RowHeadersVisible = false;
            this.m_grdBenefitSummary.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.m_grdBenefitSummary.RowTemplate.Height = 18;
            this.m_grdBenefitSummary.ScrollBars = ScrollBars.Vertical;
            this.m_grdBenefitSummary.Selectable = true;
            this.m_grdBenefitSummary.Size = new Size(384, 202);
            this.m_grdBenefitSummary.TabIndex = 0;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_grdBenefitSummary, null);
            // 
            // m_grdBenefitNameCol
            // 
            this.m_grdBenefitNameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdBenefitNameCol.DataPropertyName = "Name";
            this.m_grdBenefitNameCol.FillWeight = 94.1455F;
            this.m_grdBenefitNameCol.HeaderText = "Benefit";
            this.m_grdBenefitNameCol.MinimumWidth = 122;
            this.m_grdBenefitNameCol.Name = "m_grdBenefitNameCol";
            this.m_grdBenefitNameCol.ReadOnly = true;
            this.m_grdBenefitNameCol.Resizable = DataGridViewTriState.False;
            this.m_grdBenefitNameCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // m_grdContributorCol
            // 
            this.m_grdContributorCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdContributorCol.DataPropertyName = "PlanContributorType";
            this.m_grdContributorCol.FillWeight = 154.8023F;
            this.m_grdContributorCol.HeaderText = "Contributor(s)";
            this.m_grdContributorCol.MinimumWidth = 123;
            this.m_grdContributorCol.Name = "m_grdContributorCol";
            this.m_grdContributorCol.ReadOnly = true;
            this.m_grdContributorCol.Resizable = DataGridViewTriState.False;
            this.m_grdContributorCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // m_grdEditCol
            // 
            this.m_grdEditCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdEditCol.DataPropertyName = "Edit";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.m_grdEditCol.DefaultCellStyle = dataGridViewCellStyle4;
            this.m_grdEditCol.ActiveLinkColor = Color.FromArgb(255, 255, 254, 33);
            this.m_grdEditCol.LinkColor = Color.FromArgb(255, 0, 0, 255);
            this.m_grdEditCol.VisitedLinkColor = Color.FromArgb(255, 0, 0, 255);
            this.m_grdEditCol.FillWeight = 69.53726F;
            this.m_grdEditCol.HeaderText = "View/Edit";
            this.m_grdEditCol.LinkBehavior = LinkBehavior.NeverUnderline;
            this.m_grdEditCol.MinimumWidth = 30;
            this.m_grdEditCol.Name = "m_grdEditCol";
            this.m_grdEditCol.Resizable = DataGridViewTriState.True;
            this.m_grdEditCol.Text = "View/Edit";
            this.m_grdEditCol.UseColumnTextForLinkValue = true;
            // 
            // m_grdDeleteCol
            // 
            this.m_grdDeleteCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdDeleteCol.DataPropertyName = "Delete";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.m_grdDeleteCol.DefaultCellStyle = dataGridViewCellStyle5;
            this.m_grdDeleteCol.ActiveLinkColor = Color.FromArgb(255, 255, 254, 33);
            this.m_grdDeleteCol.LinkColor = Color.FromArgb(255, 0, 0, 255);
            this.m_grdDeleteCol.VisitedLinkColor = Color.FromArgb(255, 0, 0, 255);
            this.m_grdDeleteCol.FillWeight = 70.25405F;
            this.m_grdDeleteCol.HeaderText = "Delete";
            this.m_grdDeleteCol.LinkBehavior = LinkBehavior.NeverUnderline;
            this.m_grdDeleteCol.Name = "m_grdDeleteCol";
            this.m_grdDeleteCol.Resizable = DataGridViewTriState.True;
            this.m_grdDeleteCol.Text = "Delete";
            this.m_grdDeleteCol.UseColumnTextForLinkValue = true;
            // 
            // m_lblIDontSeeHelp
            // 
            this.m_lblIDontSeeHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_lblIDontSeeHelp.BackColor = Color.Transparent;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = "DontSeeHelp";
            hotSpotInfo4.Type = Enum_HotSpotType.Link;
            hotSpotInfo4.Value = "What if I don't see all of my benefits?";
            this.m_lblIDontSeeHelp.HotSpots = new HotSpotInfo[] { hotSpotInfo4 };
            this.m_lblIDontSeeHelp.Location = new Point(293, 388);
            this.m_lblIDontSeeHelp.Name = "m_lblIDontSeeHelp";
            this.m_lblIDontSeeHelp.Size = new Size(221, 23);
            this.m_lblIDontSeeHelp.StatusString = null;
            this.m_lblIDontSeeHelp.TabIndex = 29;
            this.m_lblIDontSeeHelp.TextAlign = ContentAlignment.MiddleRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblIDontSeeHelp, null);
            // 
            // BenefitsSummaryControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.Controls.Add(this.m_lblIDontSeeHelp);
            this.Controls.Add(this.m_grdBenefitSummary);
            this.Controls.Add(this.m_lbTitleParagraph);
            this.Controls.Add(this.m_btnAddAnotherBenefits);
            this.Controls.Add(this.m_labelBenefitsHeading);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "BenefitsSummaryControl";
            this.Size = new Size(527, 421);
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.m_lbTitle, 0);
            this.Controls.SetChildIndex(this.m_labelBenefitsHeading, 0);
            this.Controls.SetChildIndex(this.m_btnAddAnotherBenefits, 0);
            this.Controls.SetChildIndex(this.m_lbTitleParagraph, 0);
            this.Controls.SetChildIndex(this.m_grdBenefitSummary, 0);
            this.Controls.SetChildIndex(this.m_lblIDontSeeHelp, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBenefitSummary)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
