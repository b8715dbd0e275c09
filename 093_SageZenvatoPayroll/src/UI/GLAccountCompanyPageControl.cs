/*
 * Shows each benefit the company contributes to in a grid, with editable expense and liability GL
 * account columns, and writes the choices back to the wizard model. InitPage loads the model's
 * benefit list, binds the grid to a new list of CollectionItem copies and fills it. Edits stay in
 * those copies until PushDataFromControlsNotBound merges them back into the model, matching by
 * benefit name. Each cell edit checks that an existing account has a type allowed for its column;
 * when the edit ends by tabbing out, the message is held in m_lastError and shown by the post-tab
 * handler. ValidatePage rejects blank cells and then runs account fast setup for account numbers
 * the model reports as undefined.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.RalnefenGridView;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.Payroll.UI
{
    [
        System.ComponentModel.DesignTimeVisible(false),
    ]
    public class GLAccountCompanyPageControl : PayrollSetupWizardBasePageControl
    {
        /// <summary>
        /// Set by m_grdGLCompany_CellValueChanged to true when the edited cell failed the account
        /// type check in ValidateCell, and to false when it passed.
        /// </summary>
        private bool m_cancelNavigation = false;

        //SDE row validation error message.
        private string m_lastError = String.Empty;

        //Lost focus of the SDE row was triggered by the fact that the tab key was pressed.
        private bool m_bTriggeredByTabOff = false;

        private System.ComponentModel.IContainer components = null;
        private ZenvatoLabel m_lbTitle;
        private ZenvatoLabel m_lbLine1;
        private ZenvatoLabel m_lbLine2;
        private ZenvatoLabel m_lbLine3;
        private ZenvatoLabel m_lbLine4;
        private RalnefenGrid m_grdGLCompany;
        private PictureBox m_iconInfo;
        private PictureBox m_pictureBox1;
        private PictureBox m_pictureBox2;
        private LinkLabel m_lbHelpHyperlink;
        private DataGridViewTextBoxColumn m_grdBenefitCol;
        private RalnefenGridSDEColumn m_grdExpenseAcctNumCol;
        private RalnefenGridSDEColumn m_grdLiabilityAcctNumCol;

        /// <summary>
        /// Grid-side copy of one benefit. The designer columns bind to Name, ExpenseAccount and
        /// LiabilityAccount through DataPropertyName, so renaming these properties breaks the
        /// binding. BenefitType is not shown as a column; m_grdGLCompany_CellFormatting reads it to
        /// choose the display text.
        /// </summary>
        class CollectionItem
        {
            string m_benefitName = String.Empty;
            string m_liabilityAccount = String.Empty;
            string m_expenseAccount = String.Empty;
            PayrollBenefitType m_type;

            public string Name
            {
                get { return m_benefitName; }
                set { m_benefitName = value; }
            }

            public string ExpenseAccount
            {
                get { return m_expenseAccount; }
                set { m_expenseAccount = value; }
            }

            public string LiabilityAccount
            {
                get { return m_liabilityAccount; }
                set { m_liabilityAccount = value; }
            }

            public PayrollBenefitType BenefitType
            {
                get { return m_type; }
                set { m_type = value; }
            }

            public CollectionItem(string name, string liabilityAccount, string expenseAccount, PayrollBenefitType type)
            {
                m_benefitName = name;
                m_liabilityAccount = liabilityAccount;
                m_expenseAccount = expenseAccount;
                m_type = type;
            }
        }

        /// <summary>
        /// AutoGenerateColumns is turned off so the grid shows only the three designer columns and
        /// does not add one for each CollectionItem property, such as BenefitType. The tab events
        /// feed the deferred error handling in ValidateCell.
        /// </summary>
        public GLAccountCompanyPageControl()
        {
            InitializeComponent();
            HasRequiredFields = false;
            m_grdGLCompany.AutoGenerateColumns = false;
            m_grdGLCompany.ColumnHeaderMouseClick += m_grdGLCompany_ColumnHeaderMouseClick;
            m_grdGLCompany.CellValueChanged += m_grdGLCompany_CellValueChanged;
            m_grdGLCompany.CellFormatting += m_grdGLCompany_CellFormatting;
            m_grdGLCompany.PreTabEvent += m_grdGLCompany_PreTabHandler;
            m_grdGLCompany.PostTabEvent += m_grdGLCompany_PostTabHandler;
        }

        /// <summary>
        /// The order matters here. BindControls must install an empty BasicList before
        /// InitializeData, because FillGridDatasource casts DataSource to that type and appends to
        /// it. ClearSelection and the focus move leave no grid cell selected and keep focus off the
        /// grid, whose EditMode is EditOnEnter.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            m_iconInfo.Image = Sage.Zenvato.Common.ResourceManager.Instance.GetImage("Info_Icon");
            Controller.PayrollSetupWizardModel.LoadBenefitListContributedByCompany();
            BindControls();
            InitializeData();
            m_grdGLCompany.ClearSelection();
            m_lbLine1.Focus();
        }

        /// <summary>
        /// BindControls replaces the DataSource with an empty list, so the grid has no rows after
        /// this call until FillGridDatasource runs again.
        /// </summary>
        protected override void BindControlsInternal(IWizardController controller)
        {
            base.BindControlsInternal(controller);
            BindControls();
        }

        /// <summary>
        /// Copies the grid's edited account numbers into the model's benefit list; rows are matched
        /// by Name, not by position.
        /// </summary>
        public override void PushDataFromControlsNotBound()
        {
            MergeListData(m_grdGLCompany.DataSource as BasicList<CollectionItem>, Controller.PayrollSetupWizardModel.GLCompanyBenefitsList.List);
        }

        /// <summary>
        /// Both phases can raise dialogs. The first loop checks every row, makes each blank account
        /// cell current and warns once per blank cell, so a row with both cells blank gives two
        /// warnings. The second loop runs even when the first has failed. In that case a benefit
        /// with a non-empty undefined expense number still opens fast setup once, and the loop then
        /// stops.
        /// </summary>
        public override bool ValidatePage()
        {
            bool isValid = true;

            foreach (DataGridViewRow row in m_grdGLCompany.Rows)
            {
                DataGridViewCell cell = row.Cells["m_grdExpenseAcctNumCol"];
                if (string.IsNullOrEmpty(cell.Value as string))
                {
                    m_grdGLCompany.CurrentCell = cell;

                    ZenvatoMessageBox.Show(WizardView, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_BlankGLAccountCompany, MessageBoxIcon.Warning);
                    isValid = false;
                }
                cell = row.Cells["m_grdLiabilityAcctNumCol"];
                if (string.IsNullOrEmpty(cell.Value as string))
                {
                    m_grdGLCompany.CurrentCell = cell;
                    ZenvatoMessageBox.Show(WizardView, Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_BlankGLAccountCompany, MessageBoxIcon.Warning);
                    isValid = false;
                }
            }

            // For each benefit, a non-empty undefined account number opens fast setup; if setup
            // succeeds, that number becomes the benefit's account. The liability check runs only
            // while the page is still valid, and the loop stops at the first failure.
            foreach (ExpensePayrollBenefit expenseBenefit in Controller.PayrollSetupWizardModel.GLCompanyBenefitsList.List)
            {
                if (expenseBenefit.ExpenseAccountNumberUndefined != string.Empty)
                {
                    if (Sage.Zenvato.UI.Maintenance.FastSetupView.Execute(WizardView, new Sage.Zenvato.UI.Maintenance.Account.AccountFastSetupStrategy(), expenseBenefit.ExpenseAccountNumberUndefined))
                    {
                        expenseBenefit.ExpenseAccount = expenseBenefit.ExpenseAccountNumberUndefined;
                    }
                    else
                    {
                        isValid = false;
                    }
                }
                if (isValid && expenseBenefit.LiabilityAccountNumberUndefined != string.Empty)
                {
                    if (Sage.Zenvato.UI.Maintenance.FastSetupView.Execute(WizardView, new Sage.Zenvato.UI.Maintenance.Account.AccountFastSetupStrategy(), expenseBenefit.LiabilityAccountNumberUndefined))
                    {
                        expenseBenefit.LiabilityAccount = expenseBenefit.LiabilityAccountNumberUndefined;
                    }
                    else
                    {
                        isValid = false;
                    }
                }
                if (!isValid)
                    break;
            }

            return isValid;
        }

        /// <summary>
        /// When an account SDE editor has focus, focus moves to a wizard button first and the
        /// current cell is then checked with showError false, so a type mismatch blocks the close
        /// without any message.
        /// </summary>
        public override bool IsCloseValid()
        {
            if (ActiveControl is AccountSDEControl)
            {
                WizardView.Wizard.Button1.Focus();
                return ValidateCell(m_grdGLCompany.CurrentCell.RowIndex, m_grdGLCompany.CurrentCell.ColumnIndex, false);
            }
            return true;
        }

        /// <summary>
        /// For each grid item, only the first target entry with the same Name gets both account
        /// numbers. Grid items with no matching name are ignored, and target entries with no grid
        /// item keep their values.
        /// </summary>
        private void MergeListData<T>(BasicList<CollectionItem> source, System.ComponentModel.BindingList<T> target) where T : ExpensePayrollBenefit
        {
            foreach (CollectionItem ci in source)
            {
                //Get the correct item from the target list and copy from source to target.
                foreach (T item in target)
                {
                    ExpensePayrollBenefit expBenefit = (ExpensePayrollBenefit)(object)item;
                    if (expBenefit.Name == ci.Name)
                    {
                        expBenefit.LiabilityAccount = ci.LiabilityAccount;
                        expBenefit.ExpenseAccount = ci.ExpenseAccount;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Discards all grid rows. Callers refill them with FillGridDatasource.
        /// </summary>
        public void BindControls()
        {
            m_grdGLCompany.AutoGenerateColumns = false;
            m_grdGLCompany.DataSource = new BasicList<CollectionItem>();
        }

        protected void InitializeData()
        {
            Controller.PayrollSetupWizardModel.LoadBenefitListContributedByCompany();
            FillGridDatasource();
        }

        /// <summary>
        /// Appends one CollectionItem per model benefit, in the model list's order, without
        /// clearing, so the grid shows the model's current sort. It relies on BindControls having
        /// set a BasicList DataSource.
        /// </summary>
        void FillGridDatasource()
        {
            var list = m_grdGLCompany.DataSource as BasicList<CollectionItem>;
            foreach (var item in Controller.PayrollSetupWizardModel.GLCompanyBenefitsList.List)
                list.Add(new CollectionItem(item.Name, item.LiabilityAccount, item.ExpenseAccount, item.PayrollBenefitType));
            m_grdGLCompany.Refresh();
        }

        /// <summary>
        /// Only the benefit column is rewritten, and only the displayed value changes.
        /// CollectionItem.Name stays the same, so MergeListData can still match by name. Benefit
        /// types not listed below show the raw name.
        /// </summary>
        void m_grdGLCompany_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (m_grdGLCompany.Columns[e.ColumnIndex].Name != "m_grdBenefitCol")
                return;

            var obj = m_grdGLCompany.Rows[e.RowIndex].DataBoundItem;
            if (obj == null)
                return;
            CollectionItem item = obj as CollectionItem;
            if (item == null)
                return;

            switch (item.BenefitType)
            {
                case PayrollBenefitType.SectionCafA:
                case PayrollBenefitType.SectionCafB:
                case PayrollBenefitType.SectionCafA_Elective:
                case PayrollBenefitType.SectionCafB_Elective:
                case PayrollBenefitType.SectionCafC:
                    e.Value = BaseInsuranceTypePageControl.GetDisplayTextFromPlan(item.Name, item.BenefitType);
                    e.FormattingApplied = true;
                    break;

                case PayrollBenefitType.Health_FSA:
                case PayrollBenefitType.DepCare_FSA:
                case PayrollBenefitType.Transport_FSA:
                case PayrollBenefitType.HSA:
                    e.Value = BaseFSAPlanPageControl.GetDisplayTextFromPlanName(item.Name);
                    e.FormattingApplied = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Toggles the direction: Ascending becomes Descending, and None or Descending becomes
        /// Ascending. For example, the first click on an unsorted column sorts it ascending. The
        /// columns use Programmatic sort mode, so the grid does not sort by itself. This handler
        /// sorts the model list and then rebuilds the grid rows from the model.
        /// </summary>
        void m_grdGLCompany_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SortOrder sortGlyph;
            //if already ascending change to descending and vice versa
            if (m_grdGLCompany.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                sortGlyph = SortOrder.Descending;
            else
                sortGlyph = SortOrder.Ascending;

            Controller.PayrollSetupWizardModel.GLCompanyBenefitsList.List.Sort(new GLAccoutSortHelper(e.ColumnIndex, sortGlyph, PayrollWizardPageIDs.GLAcctCompany));
            m_grdGLCompany.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortGlyph == SortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            BindControls();
            FillGridDatasource();
        }

        /// <summary>
        /// Checks that an existing account entered in the expense or liability column has a type
        /// that is allowed for that column.
        /// </summary>
        /// <param name="rowIndex">Cell being validated row index.</param>
        /// <param name="columnIndex">Cell being validated column index.</param>
        /// <param name="showError">Whether to report a mismatch to the user.</param>
        /// <returns>false - mismatch, true - pass</returns>
        bool ValidateCell(int rowIndex, int columnIndex, bool showError)
        {
            // Columns are identified by reference to the designer fields. In each column, a blank
            // or nonexistent account number passes here, and blank ones are caught later by
            // ValidatePage.
            if (m_grdGLCompany.Columns[columnIndex] == m_grdExpenseAcctNumCol)
            {
                String acctNum = Convert.ToString(m_grdGLCompany[columnIndex, rowIndex].Value);
                if (!string.IsNullOrEmpty(acctNum) && Account.DoesAccountExist(acctNum))
                {
                    Account acct = new Account();
                    acct.Load(acctNum);
                    // The expense column accepts two account types: ExpenseAccount and
                    // Expense_Allowance. Any other type of existing account fails.
                    if (acct.Type != AccountType.ExpenseAccount && acct.Type != AccountType.Expense_Allowance)
                    {
                        if (showError)
                        {
                            var type = Account.AccountTypeToString(acct.Type);
                            var account = m_grdGLCompany.Columns[columnIndex].HeaderText.Trim();
                            var allowed = string.Format(Sage.Zenvato.Payroll.Properties.Resources.OneStringOrAnother, "Expense", Account.AccountTypeToString(AccountType.Expense_Allowance));
                            var errorMsg = String.Format(Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_WrongAccountMsg, type, account, allowed);
                            // During a tab-off the dialog is not shown here; the message is stored
                            // for m_grdGLCompany_PostTabHandler, and the flag is cleared so that
                            // only one message is deferred.
                            if (m_bTriggeredByTabOff)
                            {
                                m_lastError = errorMsg;
                                m_bTriggeredByTabOff = false;
                            }
                            else
                            {
                                ZenvatoMessageBox.Show(this, errorMsg, MessageBoxIcon.Question);
                                // After the dialog, focus goes to Button4 in the Setup context and
                                // to Button3 otherwise.
                                if (WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Setup)
                                    WizardView.Wizard.Button4.Focus();
                                else
                                    WizardView.Wizard.Button3.Focus();
                            }
                        }

                        return false;
                    }
                }
            }

            else if (m_grdGLCompany.Columns[columnIndex] == m_grdLiabilityAcctNumCol)
            {
                String acctNum = Convert.ToString(m_grdGLCompany[columnIndex, rowIndex].Value);
                if (!string.IsNullOrEmpty(acctNum) && Account.DoesAccountExist(acctNum))
                {
                    Account acct = new Account();
                    acct.Load(acctNum);
                    // The liability column accepts only the LiabilityAccount type.
                    if (acct.Type != AccountType.LiabilityAccount)
                    {
                        if (showError)
                        {
                            var type = Account.AccountTypeToString(acct.Type);
                            var account = m_grdGLCompany.Columns[columnIndex].HeaderText.Trim();
                            var allowed = Account.AccountTypeToString(AccountType.LiabilityAccount);
                            var errorMsg = String.Format(Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_WrongAccountMsg, type, account, allowed);
                            if (m_bTriggeredByTabOff)
                            {
                                m_lastError = errorMsg;
                                m_bTriggeredByTabOff = false;
                            }
                            else
                            { 
                                ZenvatoMessageBox.Show(this,  errorMsg, MessageBoxIcon.Question);
                                if (WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Setup)
                                    WizardView.Wizard.Button4.Focus();
                                else
                                    WizardView.Wizard.Button3.Focus();
                            }
                        }

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Marks the start of tab handling, so that a ValidateCell call with showError true stores
        /// its message instead of showing it.
        /// </summary>
        void m_grdGLCompany_PreTabHandler(object sender, EventArgs e)
        {
            m_bTriggeredByTabOff = true;
        }

        /// <summary>
        /// Clears the tab flag and shows any stored message once, then empties it so the same error
        /// is not reported again. Focus then moves to a wizard button in the same way as in
        /// ValidateCell.
        /// </summary>
        void m_grdGLCompany_PostTabHandler(object sender, EventArgs e)
        {
            m_bTriggeredByTabOff = false;
            if (m_lastError != String.Empty)
            {
                ZenvatoMessageBox.Show(this, m_lastError, MessageBoxIcon.Question);
                m_lastError = String.Empty;
                if (WizardView.WizardContext == PayrollSetupWizardView.PayrollSetupWizardContext.Setup)
                    WizardView.Wizard.Button4.Focus();
                else
                    WizardView.Wizard.Button3.Focus();
            }
        }
        /// <summary>
        /// Opens the same help topic as m_lbHelpHyperlink_LinkClicked.
        /// </summary>
        private void m_lbHelpHyperlink_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            Sage.Zenvato.InterOp.Managed.PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17691);
        }

        /// <summary>
        /// The check runs with showError true, so a mismatch is reported either at once or after
        /// the tab completes.
        /// </summary>
        private void m_grdGLCompany_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            m_cancelNavigation = !ValidateCell(e.RowIndex, e.ColumnIndex, true);
        }

        private void m_lbHelpHyperlink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Sage.Zenvato.InterOp.Managed.PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17691);
        }

        private void m_lbHelpHyperlink_MouseHover(object sender, EventArgs e)
        {
            // The hover color is reset to blue on mouse leave. VisitedLinkColor is also blue, so a
            // visited link looks the same as a new one.
            m_lbHelpHyperlink.LinkColor = System.Drawing.Color.FromArgb(255, 154, 33);
        }

        private void m_lbHelpHyperlink_MouseLeave(object sender, EventArgs e)
        {
            m_lbHelpHyperlink.LinkColor = System.Drawing.Color.Blue;
        }


        protected override bool ProcessDialogKey(Keys keyData)
        {
            //Special case when the wizard help hyperlink is active. In this case
            //the wizard needs to handle the keys not the page.
            if (m_lbHelpHyperlink.Focused)
            {
                return base.BaseWrapperProcessDialogKey(keyData);
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }

        }

        /// <summary>
        /// Unsubscribes the grid handlers that the constructor added for column header clicks, cell
        /// value changes and cell formatting.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                m_grdGLCompany.ColumnHeaderMouseClick -= m_grdGLCompany_ColumnHeaderMouseClick;
                m_grdGLCompany.CellValueChanged -= m_grdGLCompany_CellValueChanged;
                m_grdGLCompany.CellFormatting -= m_grdGLCompany_CellFormatting;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. ValidatePage and CellFormatting look up the grid columns by their Name
        /// strings, so those names must stay in step with the designer. Benefit names are
        /// read-only, and the two account columns use account SDE cells bound to CollectionItem
        /// properties.
        /// </summary>
        private void InitializeComponent()
        {
            EmbeddedHelpTextProvider helpTextProvider = new EmbeddedHelpTextProvider();
            HotSpotInfo hotSpotTitle = new HotSpotInfo();
            HotSpotInfo hotSpotLine1 = new HotSpotInfo();
            HotSpotInfo hotSpotExpensesCaption = new HotSpotInfo();
            HotSpotInfo hotSpotExpensesText = new HotSpotInfo();
            HotSpotInfo hotSpotExpensesNote = new HotSpotInfo();
            HotSpotInfo hotSpotLiabilitiesLead = new HotSpotInfo();
            HotSpotInfo hotSpotLiabilitiesCaption = new HotSpotInfo();
            HotSpotInfo hotSpotLiabilitiesText = new HotSpotInfo();
            HotSpotInfo hotSpotLine4 = new HotSpotInfo();
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            this.m_lbTitle = new ZenvatoLabel();
            this.m_lbLine1 = new ZenvatoLabel();
            this.m_lbLine2 = new ZenvatoLabel();
            this.m_lbLine3 = new ZenvatoLabel();
            this.m_lbLine4 = new ZenvatoLabel();
            this.m_grdGLCompany = new RalnefenGrid();
            this.m_grdBenefitCol = new DataGridViewTextBoxColumn();
            this.m_grdExpenseAcctNumCol = new RalnefenGridSDEColumn();
            this.m_grdLiabilityAcctNumCol = new RalnefenGridSDEColumn();
            this.m_iconInfo = new PictureBox();
            this.m_pictureBox1 = new PictureBox();
            this.m_pictureBox2 = new PictureBox();
            this.m_lbHelpHyperlink = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdGLCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_iconInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = helpTextProvider;
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_lbTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotTitle.Color = null;
            hotSpotTitle.HelpId = null;
            hotSpotTitle.HoverColor = null;
            hotSpotTitle.ID = null;
            hotSpotTitle.Type = default(Enum_HotSpotType);
            hotSpotTitle.Value = "GL Accounts - Company";
            this.m_lbTitle.HotSpots = new HotSpotInfo[] { hotSpotTitle };
            this.m_lbTitle.Location = new System.Drawing.Point(26, 17);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(240, 16);
            this.m_lbTitle.StatusString = null;
            this.m_lbTitle.TabIndex = 24;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbTitle, null);
            // 
            // m_lbLine1
            // 
            this.m_lbLine1.AutoSize = true;
            this.m_lbLine1.BackColor = System.Drawing.Color.Transparent;
            hotSpotLine1.Color = null;
            hotSpotLine1.HelpId = null;
            hotSpotLine1.HoverColor = null;
            hotSpotLine1.ID = null;
            hotSpotLine1.Type = default(Enum_HotSpotType);
            hotSpotLine1.Value = "For each benefit, select the GL accounts you want to use to track:";
            this.m_lbLine1.HotSpots = new HotSpotInfo[] { hotSpotLine1 };
            this.m_lbLine1.Location = new System.Drawing.Point(27, 53);
            this.m_lbLine1.Name = "m_lbLine1";
            this.m_lbLine1.Size = new System.Drawing.Size(320, 13);
            this.m_lbLine1.StatusString = null;
            this.m_lbLine1.TabIndex = 25;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbLine1, null);
            // 
            // m_lbLine2
            // 
            this.m_lbLine2.BackColor = System.Drawing.Color.Transparent;
            hotSpotExpensesCaption.Bold = true;
            hotSpotExpensesCaption.Color = null;
            hotSpotExpensesCaption.HelpId = null;
            hotSpotExpensesCaption.HoverColor = null;
            hotSpotExpensesCaption.ID = null;
            hotSpotExpensesCaption.Type = default(Enum_HotSpotType);
            hotSpotExpensesCaption.Value = "Expenses ";
            hotSpotExpensesText.Color = null;
            hotSpotExpensesText.HelpId = null;
            hotSpotExpensesText.HoverColor = null;
            hotSpotExpensesText.ID = null;
            hotSpotExpensesText.Type = default(Enum_HotSpotType);
            hotSpotExpensesText.Value = "- Money paid directly by the company and ";
            hotSpotExpensesNote.Color = null;
            hotSpotExpensesNote.HelpId = null;
            hotSpotExpensesNote.HoverColor = null;
            hotSpotExpensesNote.ID = null;
            hotSpotExpensesNote.Type = default(Enum_HotSpotType);
            hotSpotExpensesNote.Value = "not withheld from employees";
            this.m_lbLine2.HotSpots = new HotSpotInfo[] { hotSpotExpensesCaption, hotSpotExpensesText, hotSpotExpensesNote };
            this.m_lbLine2.Location = new System.Drawing.Point(45, 82);
            this.m_lbLine2.Name = "m_lbLine2";
            this.m_lbLine2.Size = new System.Drawing.Size(400, 13);
            this.m_lbLine2.StatusString = null;
            this.m_lbLine2.TabIndex = 26;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbLine2, null);
            // 
            // m_lbLine3
            // 
            this.m_lbLine3.BackColor = System.Drawing.Color.Transparent;
            hotSpotLiabilitiesLead.Bold = true;
            hotSpotLiabilitiesLead.Color = null;
            hotSpotLiabilitiesLead.HelpId = null;
            hotSpotLiabilitiesLead.HoverColor = null;
            hotSpotLiabilitiesLead.ID = null;
            hotSpotLiabilitiesLead.Type = default(Enum_HotSpotType);
            hotSpotLiabilitiesLead.Value = "";
            hotSpotLiabilitiesCaption.Bold = true;
            hotSpotLiabilitiesCaption.Color = null;
            hotSpotLiabilitiesCaption.HelpId = null;
            hotSpotLiabilitiesCaption.HoverColor = null;
            hotSpotLiabilitiesCaption.ID = null;
            hotSpotLiabilitiesCaption.Type = default(Enum_HotSpotType);
            hotSpotLiabilitiesCaption.Value = "Liabilities ";
            hotSpotLiabilitiesText.Color = null;
            hotSpotLiabilitiesText.HelpId = null;
            hotSpotLiabilitiesText.HoverColor = null;
            hotSpotLiabilitiesText.ID = null;
            hotSpotLiabilitiesText.Type = default(Enum_HotSpotType);
            hotSpotLiabilitiesText.Value = "- Money owed to the vendor or benefit provider";
            this.m_lbLine3.HotSpots = new HotSpotInfo[] { hotSpotLiabilitiesLead, hotSpotLiabilitiesCaption, hotSpotLiabilitiesText };
            this.m_lbLine3.Location = new System.Drawing.Point(45, 99);
            this.m_lbLine3.Name = "m_lbLine3";
            this.m_lbLine3.Size = new System.Drawing.Size(316, 19);
            this.m_lbLine3.StatusString = null;
            this.m_lbLine3.TabIndex = 27;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbLine3, null);
            // 
            // m_lbLine4
            // 
            this.m_lbLine4.AutoSize = true;
            this.m_lbLine4.BackColor = System.Drawing.Color.Transparent;
            hotSpotLine4.Color = null;
            hotSpotLine4.HelpId = null;
            hotSpotLine4.HoverColor = null;
            hotSpotLine4.ID = null;
            hotSpotLine4.Type = default(Enum_HotSpotType);
            hotSpotLine4.Value = "You can change this later for individual employees.";
            this.m_lbLine4.HotSpots = new HotSpotInfo[] { hotSpotLine4 };
            this.m_lbLine4.Location = new System.Drawing.Point(81, 124);
            this.m_lbLine4.Name = "m_lbLine4";
            this.m_lbLine4.Size = new System.Drawing.Size(246, 13);
            this.m_lbLine4.StatusString = null;
            this.m_lbLine4.TabIndex = 28;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbLine4, null);
            // 
            // m_grdGLCompany
            // 
            this.m_grdGLCompany.AllowUserToAddRows = false;
            this.m_grdGLCompany.AllowUserToDeleteRows = false;
            this.m_grdGLCompany.AllowUserToResizeColumns = false;
            this.m_grdGLCompany.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(236, 243, 251);
            this.m_grdGLCompany.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.m_grdGLCompany.AutofillColumns = false;
            this.m_grdGLCompany.ColumnHeadersHeight = 22;
            this.m_grdGLCompany.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_grdGLCompany.Columns.AddRange(new DataGridViewColumn[] {
                this.m_grdBenefitCol,
                this.m_grdExpenseAcctNumCol,
                this.m_grdLiabilityAcctNumCol});
            this.m_grdGLCompany.EditMode = DataGridViewEditMode.EditOnEnter;
            this.m_grdGLCompany.Location = new System.Drawing.Point(27, 189);
            this.m_grdGLCompany.Name = "m_grdGLCompany";
            this.m_grdGLCompany.PaintOurBackgroundGridLines = true;
            this.m_grdGLCompany.RowHeadersVisible = false;
            this.m_grdGLCompany.RowTemplate.Height = 18;
            this.m_grdGLCompany.ScrollBars = ScrollBars.Vertical;
            this.m_grdGLCompany.Selectable = true;
            this.m_grdGLCompany.Size = new System.Drawing.Size(456, 188);
            this.m_grdGLCompany.TabIndex = 1;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_grdGLCompany, null);
            // 
            // m_grdBenefitCol
            // 
            this.m_grdBenefitCol.DataPropertyName = "Name";
            this.m_grdBenefitCol.Frozen = true;
            this.m_grdBenefitCol.HeaderText = "Benefit";
            this.m_grdBenefitCol.MinimumWidth = 122;
            this.m_grdBenefitCol.Name = "m_grdBenefitCol";
            this.m_grdBenefitCol.ReadOnly = true;
            this.m_grdBenefitCol.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.m_grdBenefitCol.Width = 122;
            // 
            // m_grdExpenseAcctNumCol
            // 
            this.m_grdExpenseAcctNumCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdExpenseAcctNumCol.CellControlType = RalnefenGridSDECell.ControlType.Account;
            this.m_grdExpenseAcctNumCol.DataPropertyName = "ExpenseAccount";
            this.m_grdExpenseAcctNumCol.HeaderText = "Expense Account Number ";
            this.m_grdExpenseAcctNumCol.MaxInputLength = 100;
            this.m_grdExpenseAcctNumCol.MinimumWidth = 167;
            this.m_grdExpenseAcctNumCol.Name = "m_grdExpenseAcctNumCol";
            this.m_grdExpenseAcctNumCol.Resizable = DataGridViewTriState.False;
            this.m_grdExpenseAcctNumCol.ShowExtendedText = true;
            this.m_grdExpenseAcctNumCol.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // m_grdLiabilityAcctNumCol
            // 
            this.m_grdLiabilityAcctNumCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_grdLiabilityAcctNumCol.CellControlType = RalnefenGridSDECell.ControlType.Account;
            this.m_grdLiabilityAcctNumCol.DataPropertyName = "LiabilityAccount";
            this.m_grdLiabilityAcctNumCol.HeaderText = "Liability Account Number";
            this.m_grdLiabilityAcctNumCol.MaxInputLength = 100;
            this.m_grdLiabilityAcctNumCol.MinimumWidth = 167;
            this.m_grdLiabilityAcctNumCol.Name = "m_grdLiabilityAcctNumCol";
            this.m_grdLiabilityAcctNumCol.Resizable = DataGridViewTriState.False;
            this.m_grdLiabilityAcctNumCol.ShowExtendedText = true;
            this.m_grdLiabilityAcctNumCol.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // m_iconInfo
            // 
            this.m_iconInfo.Location = new System.Drawing.Point(61, 123);
            this.m_iconInfo.Name = "m_iconInfo";
            this.m_iconInfo.Size = new System.Drawing.Size(18, 22);
            this.m_iconInfo.TabIndex = 31;
            this.m_iconInfo.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_iconInfo, null);
            // 
            // m_pictureBox1
            // 
            this.m_pictureBox1.Image = Sage.Zenvato.Payroll.Properties.Resources.BulletImage;
            this.m_pictureBox1.Location = new System.Drawing.Point(39, 87);
            this.m_pictureBox1.Name = "m_pictureBox1";
            this.m_pictureBox1.Size = new System.Drawing.Size(3, 3);
            this.m_pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.m_pictureBox1.TabIndex = 32;
            this.m_pictureBox1.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_pictureBox1, null);
            // 
            // m_pictureBox2
            // 
            this.m_pictureBox2.Image = Sage.Zenvato.Payroll.Properties.Resources.BulletImage;
            this.m_pictureBox2.Location = new System.Drawing.Point(39, 103);
            this.m_pictureBox2.Name = "m_pictureBox2";
            this.m_pictureBox2.Size = new System.Drawing.Size(3, 3);
            this.m_pictureBox2.SizeMode = PictureBoxSizeMode.AutoSize;
            this.m_pictureBox2.TabIndex = 33;
            this.m_pictureBox2.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_pictureBox2, null);
            // 
            // m_lbHelpHyperlink
            // 
            this.m_lbHelpHyperlink.AutoSize = true;
            this.m_lbHelpHyperlink.BackColor = System.Drawing.Color.Transparent;
            this.m_lbHelpHyperlink.Location = new System.Drawing.Point(326, 167);
            this.m_lbHelpHyperlink.Name = "m_lbHelpHyperlink";
            this.m_lbHelpHyperlink.Size = new System.Drawing.Size(167, 13);
            this.m_lbHelpHyperlink.TabIndex = 0;
            this.m_lbHelpHyperlink.TabStop = true;
            this.m_lbHelpHyperlink.Text = "What are expenses and liabilities?";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lbHelpHyperlink, null);
            this.m_lbHelpHyperlink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_lbHelpHyperlink.MouseLeave += new EventHandler(this.m_lbHelpHyperlink_MouseLeave);
            this.m_lbHelpHyperlink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_lbHelpHyperlink_LinkClicked);
            this.m_lbHelpHyperlink.MouseHover += new EventHandler(this.m_lbHelpHyperlink_MouseHover);
            // 
            // GLAccountCompanyPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoValidate = AutoValidate.EnablePreventFocusChange;
            this.Controls.Add(this.m_lbHelpHyperlink);
            this.Controls.Add(this.m_pictureBox2);
            this.Controls.Add(this.m_pictureBox1);
            this.Controls.Add(this.m_iconInfo);
            this.Controls.Add(this.m_lbLine4);
            this.Controls.Add(this.m_grdGLCompany);
            this.Controls.Add(this.m_lbLine3);
            this.Controls.Add(this.m_lbLine2);
            this.Controls.Add(this.m_lbLine1);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "GLAccountCompanyPageControl";
            this.Size = new System.Drawing.Size(528, 421);
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.m_lbTitle, 0);
            this.Controls.SetChildIndex(this.m_lbLine1, 0);
            this.Controls.SetChildIndex(this.m_lbLine2, 0);
            this.Controls.SetChildIndex(this.m_lbLine3, 0);
            this.Controls.SetChildIndex(this.m_grdGLCompany, 0);
            this.Controls.SetChildIndex(this.m_lbLine4, 0);
            this.Controls.SetChildIndex(this.m_iconInfo, 0);
            this.Controls.SetChildIndex(this.m_pictureBox1, 0);
            this.Controls.SetChildIndex(this.m_pictureBox2, 0);
            this.Controls.SetChildIndex(this.m_lbHelpHyperlink, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdGLCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_iconInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
