/*
 * Lets the user pick one budget, three expense accounts and three income accounts for dashboards,
 * each from a drop-down of description ids taken from CloudBackupStartInfo.Instance.DashboardInfo.
 * On load the combos are filled and preselected from the GUIDs saved in ODConfig, falling back to
 * the top three accounts or the first budget. Each selection change refreshes the description
 * label drawn over the chart preview. Once loading has finished, it also rebuilds the public
 * Selected*Guids lists that callers read. Expense and income changes also recheck for repeated
 * picks, show a red warning and raise the static DuplicatesEvent with the combined result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.SageOverDrive;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.OverDrive.CloudBackup
{
  /// <summary>
  /// Reads shared state from CloudBackupStartInfo.Instance; its DashboardInfo and ODConfig are
  /// dereferenced without checks, so both must be set before the control loads.
  /// </summary>
  public class O365DashboardsPanel : ZenvatoUserControl
    {
        /// <summary>
        /// Description ids shown in each combo group, built once in LoadComboBoxes and null until
        /// then. All three combos of a group are filled from the same array, so equal picks are the
        /// same string instance.
        /// </summary>
        private string[] ExpenseIds;
        private string[] RevenueIds;
        private string[] BudgetIds;

        /// <summary>
        /// Replaced with new lists by UpdateSelectedGuids on each change after load, so callers
        /// should reread the field rather than keep an old list.
        /// </summary>
        public List<Guid> SelectedExpenseGuids;
        public List<Guid> SelectedRevenueGuids;
        public List<Guid> SelectedBudgetGuids;

        /// <summary>
        /// False while LoadComboBoxes sets the initial selections, so the change handlers those
        /// settings trigger skip rebuilding the GUID lists; one rebuild follows at the end of
        /// loading.
        /// </summary>
        private bool LoadCompleted;

        private IContainer components;
        private MetroComboBox m_IncomeCombo3;
        private MetroComboBox m_IncomeCombo2;
        private MetroComboBox m_IncomeCombo1;
        private MetroComboBox m_ExpenseCombo3;
        private MetroComboBox m_ExpenseCombo2;
        private MetroComboBox m_ExpenseCombo1;
        private MetroComboBox m_BudgetCombo;
        private ZenvatoLabel m_IncomeAccountLabel;
        private ZenvatoLabel m_ExpenseAccountLabel;
        private ZenvatoLabel m_BudgetLabel;
        private ZenvatoLabel m_PageDescription_Label;
        private PictureBox m_ExpensesPictureBox;
        private PictureBox m_RevenuePictureBox;
        private Label m_ExpenseCatLabel1;
        private Label m_ExpenseCatLabel2;
        private Label m_ExpenseCatLabel3;
        private Label m_RevenueCatLabel3;
        private Label m_RevenueCatLabel2;
        private Label m_RevenueCatLabel1;
        private Label m_BudgetExpenseLabel;
        private Label m_BudgetRevenueLabel;
        private Panel panel1;
        private Panel panel2;
        private Label m_ExpenseDuplicateLabel;
        private Label m_IncomeDuplicateLabel;
        private ZenvatoLabel zenvatoLabel1;

        public delegate void DuplicatesEventHandler(bool duplicates);
        /// <summary>
        /// Static, so subscribers hear from every instance of the panel; the argument is true when
        /// either group has a repeated pick.
        /// </summary>
        public static event DuplicatesEventHandler DuplicatesEvent;

        /// <summary>
        /// Start as true, so a group whose combos never change still reports duplicates in each
        /// event raised.
        /// </summary>
        private bool ExpenseDuplicates = true;
        private bool IncomeDuplicates = true;

        public O365DashboardsPanel()
        {
            InitializeComponent();
        }

        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad(e);
            // Skipped in the designer so the shared start info is only read at run time.
            if (!DesignMode)
            {
                LoadComboBoxes();
            }
        }

        private void LoadComboBoxes()
        {
            // These id strings are what the combos show, and selections are mapped back to
            // accounts by comparing GetDescriptionId results against them.
            ExpenseIds = CloudBackupStartInfo.Instance.DashboardInfo.Expenses.Select(x => x.GetDescriptionId()).ToArray();
            RevenueIds = CloudBackupStartInfo.Instance.DashboardInfo.Incomes.Select(x => x.GetDescriptionId()).ToArray();
            BudgetIds = CloudBackupStartInfo.Instance.DashboardInfo.Budgets.Select(x => x.GetDescriptionId()).ToArray();

            m_ExpenseCombo1.Items.AddRange(ExpenseIds);
            m_ExpenseCombo2.Items.AddRange(ExpenseIds);
            m_ExpenseCombo3.Items.AddRange(ExpenseIds);

            m_IncomeCombo1.Items.AddRange(RevenueIds);
            m_IncomeCombo2.Items.AddRange(RevenueIds);
            m_IncomeCombo3.Items.AddRange(RevenueIds);

            m_BudgetCombo.Items.AddRange(BudgetIds);

            var selectedExpenses = new List<AccountInformation>();

            // Saved GUIDs win over the defaults. A GUID no longer in Expenses yields null but
            // keeps its slot, so saved [A, missing, C] puts A in combo 1, leaves combo 2 alone and
            // puts C in combo 3.
            if(CloudBackupStartInfo.Instance.ODConfig.ExpenseAccounts != null && CloudBackupStartInfo.Instance.ODConfig.ExpenseAccounts.Count > 0)
            {
                // If accounts were selected before, add them, otherwise add top 3.
                foreach (var myExpenseGuid in CloudBackupStartInfo.Instance.ODConfig.ExpenseAccounts)
                {
                    selectedExpenses.Add(CloudBackupStartInfo.Instance.DashboardInfo.Expenses.FirstOrDefault(x => x.Guid == myExpenseGuid));
                }
            }
            else
            {
                selectedExpenses.AddRange(CloudBackupStartInfo.Instance.DashboardInfo.Top3Expenses);
            }
            if (selectedExpenses.Count > 0 && selectedExpenses[0] != null)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which updates the category
                // label and duplicate state right away. An id not found gives -1, leaving the
                // combo without a selection.
                m_ExpenseCombo1.SelectedIndex = m_ExpenseCombo1.Items.IndexOf(selectedExpenses[0].GetDescriptionId());
            }
            if (selectedExpenses.Count > 1 && selectedExpenses[1] != null)
            {
                // The index is looked up in combo 1's list, which matches because all three
                // expense combos were filled from the same array in the same order.
                m_ExpenseCombo2.SelectedIndex = m_ExpenseCombo1.Items.IndexOf(selectedExpenses[1].GetDescriptionId());
            }
            if (selectedExpenses.Count > 2 && selectedExpenses[2] != null)
            {
                m_ExpenseCombo3.SelectedIndex = m_ExpenseCombo1.Items.IndexOf(selectedExpenses[2].GetDescriptionId());
            }

            var selectedRevenues = new List<AccountInformation>();

            // If accounts were selected before, add them, otherwise add top 3.
            if(CloudBackupStartInfo.Instance.ODConfig.RevenueAccounts != null && CloudBackupStartInfo.Instance.ODConfig.RevenueAccounts.Count > 0)
            {
                foreach (var myRevenueGuid in CloudBackupStartInfo.Instance.ODConfig.RevenueAccounts)
                {
                    selectedRevenues.Add(CloudBackupStartInfo.Instance.DashboardInfo.Incomes.FirstOrDefault(x => x.Guid == myRevenueGuid));
                }
            }
            else
            {
                selectedRevenues.AddRange(CloudBackupStartInfo.Instance.DashboardInfo.Top3Incomes);
            }

            // Same slot rules as the expense combos, with indexes taken from income combo 1's
            // identical list.
            if (selectedRevenues.Count > 0 && selectedRevenues[0] != null)
            {
                m_IncomeCombo1.SelectedIndex = m_IncomeCombo1.Items.IndexOf(selectedRevenues[0].GetDescriptionId());
            }
            if (selectedRevenues.Count > 1 && selectedRevenues[1] != null)
            {
                m_IncomeCombo2.SelectedIndex = m_IncomeCombo1.Items.IndexOf(selectedRevenues[1].GetDescriptionId());
            }
            if (selectedRevenues.Count > 2 && selectedRevenues[2] != null)
            {
                m_IncomeCombo3.SelectedIndex = m_IncomeCombo1.Items.IndexOf(selectedRevenues[2].GetDescriptionId());
            }

            // If a budget was selected before, select it, otherwise select the first budget.
            if(CloudBackupStartInfo.Instance.ODConfig.RevenueBudgets != null && CloudBackupStartInfo.Instance.ODConfig.RevenueBudgets.Count > 0)
            {
                // Only the first saved budget GUID is used; if it no longer matches a budget, the
                // combo is left unselected.
                var budget = CloudBackupStartInfo.Instance.DashboardInfo.Budgets.FirstOrDefault(x => x.Guid ==  CloudBackupStartInfo.Instance.ODConfig.RevenueBudgets[0]);
                if (m_BudgetCombo != null && budget != null)
                {
                    m_BudgetCombo.SelectedIndex = m_BudgetCombo.Items.IndexOf(budget.GetDescriptionId());
                }
            }
            else if(CloudBackupStartInfo.Instance.DashboardInfo.Budgets.Count > 0)
            {
                m_BudgetCombo.SelectedIndex = m_BudgetCombo.Items.IndexOf(CloudBackupStartInfo.Instance.DashboardInfo.Budgets[0].GetDescriptionId());
            }

            // Set before the final rebuild so that later user changes keep the GUID lists current.
            LoadCompleted = true;
            UpdateSelectedGuids();
            // Raises DuplicatesEvent once more after all preselections, using the flags the change
            // handlers have set.
            HandleDuplcates();
        }

        /// <summary>
        /// Rebuilds the three GUID lists from the current combo texts, in combo order. Expense and
        /// income lists hold one entry per combo with a selection, up to three; the budget list
        /// holds one or none. A repeated pick appears twice in its list.
        /// </summary>
        private void UpdateSelectedGuids()
        {

            SelectedExpenseGuids = new List<Guid>();
            // An empty id array means the combos have no items, so the list stays empty.
            if (ExpenseIds.Length != 0)
            {
                AddGuidIfFound(SelectedExpenseGuids, CloudBackupStartInfo.Instance.DashboardInfo.Expenses.FirstOrDefault(x=>x.GetDescriptionId () == ((string) m_ExpenseCombo1.SelectedItem)));
                AddGuidIfFound(SelectedExpenseGuids, CloudBackupStartInfo.Instance.DashboardInfo.Expenses.FirstOrDefault(x=>x.GetDescriptionId () == ((string) m_ExpenseCombo2.SelectedItem)));
                AddGuidIfFound(SelectedExpenseGuids, CloudBackupStartInfo.Instance.DashboardInfo.Expenses.FirstOrDefault(x=>x.GetDescriptionId () == ((string) m_ExpenseCombo3.SelectedItem)));
            }
          
            SelectedRevenueGuids = new List<Guid>();
            if (RevenueIds.Length != 0)
            {
                AddGuidIfFound(SelectedRevenueGuids, CloudBackupStartInfo.Instance.DashboardInfo.Incomes.FirstOrDefault(x => x.GetDescriptionId() == ((string)m_IncomeCombo1.SelectedItem)));
                AddGuidIfFound(SelectedRevenueGuids, CloudBackupStartInfo.Instance.DashboardInfo.Incomes.FirstOrDefault(x => x.GetDescriptionId() == ((string)m_IncomeCombo2.SelectedItem)));
                AddGuidIfFound(SelectedRevenueGuids, CloudBackupStartInfo.Instance.DashboardInfo.Incomes.FirstOrDefault(x => x.GetDescriptionId() == ((string)m_IncomeCombo3.SelectedItem)));
            }

            SelectedBudgetGuids = new List<Guid>();
            if (BudgetIds.Length != 0)
            {
                AddGuidIfFound(SelectedBudgetGuids, CloudBackupStartInfo.Instance.DashboardInfo.Budgets.FirstOrDefault(x=>x.GetDescriptionId () == ((string) m_BudgetCombo.SelectedItem)));
            }
        }

        /// <summary>
        /// Adds nothing when the lookup found no account, as when a combo has no selection and so
        /// normally matches no description id.
        /// </summary>
        private static void AddGuidIfFound(List<Guid> guids, AccountInformation account)
        {
            if (account != null)
            {
                guids.Add(account.Guid);
            }
        }

        /// <summary>
        /// Updates the label on any change, but publishes the GUID lists only after loading, so
        /// partial preselections are not exposed.
        /// </summary>
        private void UpdateComboHelper (object sender, Label myLabel, List<AccountInformation> items)
        {
            UpdateLabelDescriptions(sender, myLabel, items);
            if (LoadCompleted)
            {
                UpdateSelectedGuids();
            }
        }

        private void UpdateLabelDescriptions (object sender, Label myLabel, List<AccountInformation> items )
        {
            // Finds the account whose description id equals the combo's selected text and shows
            // that account's Description.
            var selectedItem = (string)((ComboBox)sender).SelectedItem;
            myLabel.Text = items.FirstOrDefault(x => x.GetDescriptionId() == selectedItem).Description;
        }

        private void CheckForExpenseDuplicates()
        {
            // The object-typed items are compared by reference. Picks from the shared id array
            // match when they are the same account, and two combos with no selection (both null)
            // also count as a repeat.
            ExpenseDuplicates = m_ExpenseCombo1.SelectedItem == m_ExpenseCombo2.SelectedItem ||
                            m_ExpenseCombo1.SelectedItem == m_ExpenseCombo3.SelectedItem ||
                            m_ExpenseCombo2.SelectedItem == m_ExpenseCombo3.SelectedItem;
            m_ExpenseDuplicateLabel.Visible = ExpenseDuplicates;
            HandleDuplcates();
        }

        private void CheckForIncomeDuplicates()
        {
            IncomeDuplicates = m_IncomeCombo1.SelectedItem == m_IncomeCombo2.SelectedItem ||
                               m_IncomeCombo1.SelectedItem == m_IncomeCombo3.SelectedItem ||
                               m_IncomeCombo2.SelectedItem == m_IncomeCombo3.SelectedItem;
            m_IncomeDuplicateLabel.Visible = IncomeDuplicates;
            HandleDuplcates();
        }

        private void HandleDuplcates()
        {
            DuplicatesEvent(IncomeDuplicates || ExpenseDuplicates);
        }

        /// <summary>
        /// The same budget description is written to both the expense chart label and the income
        /// chart label.
        /// </summary>
        private void m_BudgetCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLabelDescriptions(sender, m_BudgetExpenseLabel, CloudBackupStartInfo.Instance.DashboardInfo.Budgets);
            UpdateLabelDescriptions(sender, m_BudgetRevenueLabel, CloudBackupStartInfo.Instance.DashboardInfo.Budgets);
            if (LoadCompleted)
            {
                UpdateSelectedGuids();
            }
        }

        /// <summary>
        /// Label first, then the duplicate check. That check raises DuplicatesEvent on each change,
        /// including those made during load.
        /// </summary>
        private void m_ExpenseCombo1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComboHelper(sender, m_ExpenseCatLabel1, CloudBackupStartInfo.Instance.DashboardInfo.Expenses);
            CheckForExpenseDuplicates();
        }

        private void m_ExpenseCombo2_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComboHelper(sender, m_ExpenseCatLabel2, CloudBackupStartInfo.Instance.DashboardInfo.Expenses);
            CheckForExpenseDuplicates();
        }

        private void m_ExpenseCombo3_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComboHelper(sender, m_ExpenseCatLabel3, CloudBackupStartInfo.Instance.DashboardInfo.Expenses);
            CheckForExpenseDuplicates();
        }

        private void m_IncomeCombo1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComboHelper(sender, m_RevenueCatLabel1, CloudBackupStartInfo.Instance.DashboardInfo.Incomes);
            CheckForIncomeDuplicates();
        }

        private void m_IncomeCombo2_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComboHelper(sender, m_RevenueCatLabel2, CloudBackupStartInfo.Instance.DashboardInfo.Incomes);
            CheckForIncomeDuplicates();
        }

        private void m_IncomeCombo3_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateComboHelper(sender, m_RevenueCatLabel3, CloudBackupStartInfo.Instance.DashboardInfo.Incomes);
            CheckForIncomeDuplicates();
        }

        /// <summary>
        /// Releases the designer container; the child controls themselves are released by
        /// base.Dispose through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout places the combos on the left and the chart images at x 270. Small
        /// description labels sit over the images at x 499, with window-colored panels at x 572 to
        /// their right. The red duplicate labels start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            HotSpotInfo incomeHotSpot = new HotSpotInfo();
            HotSpotInfo expensesHotSpot = new HotSpotInfo();
            HotSpotInfo budgetHotSpot = new HotSpotInfo();
            HotSpotInfo descriptionTextHotSpot = new HotSpotInfo();
            HotSpotInfo descriptionLinkHotSpot = new HotSpotInfo();
            HotSpotInfo descriptionEndHotSpot = new HotSpotInfo();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(O365DashboardsPanel));
            HotSpotInfo selectHotSpot = new HotSpotInfo();
            m_IncomeCombo3 = new MetroComboBox();
            m_IncomeCombo2 = new MetroComboBox();
            m_IncomeCombo1 = new MetroComboBox();
            m_ExpenseCombo3 = new MetroComboBox();
            m_ExpenseCombo2 = new MetroComboBox();
            m_ExpenseCombo1 = new MetroComboBox();
            m_BudgetCombo = new MetroComboBox();
            m_IncomeAccountLabel = new ZenvatoLabel();
            m_ExpenseAccountLabel = new ZenvatoLabel();
            m_BudgetLabel = new ZenvatoLabel();
            m_PageDescription_Label = new ZenvatoLabel();
            m_ExpensesPictureBox = new PictureBox();
            m_RevenuePictureBox = new PictureBox();
            m_ExpenseCatLabel1 = new Label();
            m_ExpenseCatLabel2 = new Label();
            m_ExpenseCatLabel3 = new Label();
            m_RevenueCatLabel3 = new Label();
            m_RevenueCatLabel2 = new Label();
            m_RevenueCatLabel1 = new Label();
            m_BudgetExpenseLabel = new Label();
            m_BudgetRevenueLabel = new Label();
            panel1 = new Panel();
            panel2 = new Panel();
            m_ExpenseDuplicateLabel = new Label();
            m_IncomeDuplicateLabel = new Label();
            zenvatoLabel1 = new ZenvatoLabel();
            ((ISupportInitialize)m_ExpensesPictureBox).BeginInit();
            ((ISupportInitialize)m_RevenuePictureBox).BeginInit();
            SuspendLayout();
            // 
            // m_IncomeCombo3
            // 
            m_IncomeCombo3.DropDownStyle = ComboBoxStyle.DropDownList;
            m_IncomeCombo3.Location = new Point(16, 291);
            m_IncomeCombo3.Name = "m_IncomeCombo3";
            m_IncomeCombo3.Prompt = null;
            m_IncomeCombo3.ScrollToSelectionOnDropDown = true;
            m_IncomeCombo3.Size = new Size(237, 21);
            m_IncomeCombo3.TabIndex = 45;
            m_IncomeCombo3.SelectedIndexChanged += new EventHandler(m_IncomeCombo3_SelectedIndexChanged);
            // 
            // m_IncomeCombo2
            // 
            m_IncomeCombo2.DropDownStyle = ComboBoxStyle.DropDownList;
            m_IncomeCombo2.Location = new Point(16, 264);
            m_IncomeCombo2.Name = "m_IncomeCombo2";
            m_IncomeCombo2.Prompt = null;
            m_IncomeCombo2.ScrollToSelectionOnDropDown = true;
            m_IncomeCombo2.Size = new Size(237, 21);
            m_IncomeCombo2.TabIndex = 44;
            m_IncomeCombo2.SelectedIndexChanged += new EventHandler(m_IncomeCombo2_SelectedIndexChanged);
            // 
            // m_IncomeCombo1
            // 
            m_IncomeCombo1.DropDownStyle = ComboBoxStyle.DropDownList;
            m_IncomeCombo1.Location = new Point(16, 237);
            m_IncomeCombo1.Name = "m_IncomeCombo1";
            m_IncomeCombo1.Prompt = null;
            m_IncomeCombo1.ScrollToSelectionOnDropDown = true;
            m_IncomeCombo1.Size = new Size(237, 21);
            m_IncomeCombo1.TabIndex = 43;
            m_IncomeCombo1.SelectedIndexChanged += new EventHandler(m_IncomeCombo1_SelectedIndexChanged);
            // 
            // m_ExpenseCombo3
            // 
            m_ExpenseCombo3.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ExpenseCombo3.Location = new Point(16, 176);
            m_ExpenseCombo3.Name = "m_ExpenseCombo3";
            m_ExpenseCombo3.Prompt = null;
            m_ExpenseCombo3.ScrollToSelectionOnDropDown = true;
            m_ExpenseCombo3.Size = new Size(237, 21);
            m_ExpenseCombo3.TabIndex = 42;
            m_ExpenseCombo3.SelectedIndexChanged += new EventHandler(m_ExpenseCombo3_SelectedIndexChanged);
            // 
            // m_ExpenseCombo2
            // 
            m_ExpenseCombo2.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ExpenseCombo2.Location = new Point(16, 149);
            m_ExpenseCombo2.Name = "m_ExpenseCombo2";
            m_ExpenseCombo2.Prompt = null;
            m_ExpenseCombo2.ScrollToSelectionOnDropDown = true;
            m_ExpenseCombo2.Size = new Size(237, 21);
            m_ExpenseCombo2.TabIndex = 41;
            m_ExpenseCombo2.SelectedIndexChanged += new EventHandler(m_ExpenseCombo2_SelectedIndexChanged);
            // 
            // m_ExpenseCombo1
            // 
            m_ExpenseCombo1.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ExpenseCombo1.Location = new Point(16, 122);
            m_ExpenseCombo1.Name = "m_ExpenseCombo1";
            m_ExpenseCombo1.Prompt = null;
            m_ExpenseCombo1.ScrollToSelectionOnDropDown = true;
            m_ExpenseCombo1.Size = new Size(237, 21);
            m_ExpenseCombo1.TabIndex = 40;
            m_ExpenseCombo1.SelectedIndexChanged += new EventHandler(m_ExpenseCombo1_SelectedIndexChanged);
            // 
            // m_BudgetCombo
            // 
            m_BudgetCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_BudgetCombo.Location = new Point(16, 62);
            m_BudgetCombo.Name = "m_BudgetCombo";
            m_BudgetCombo.Prompt = null;
            m_BudgetCombo.ScrollToSelectionOnDropDown = true;
            m_BudgetCombo.Size = new Size(237, 21);
            m_BudgetCombo.TabIndex = 39;
            m_BudgetCombo.SelectedIndexChanged += new EventHandler(m_BudgetCombo_SelectedIndexChanged);
            // 
            // m_IncomeAccountLabel
            // 
            m_IncomeAccountLabel.AutoSize = true;
            m_IncomeAccountLabel.BackColor = Color.Transparent;
            incomeHotSpot.Color = null;
            incomeHotSpot.HelpId = "O365_Dashboards_Income";
            incomeHotSpot.HoverColor = null;
            incomeHotSpot.ID = null;
            incomeHotSpot.Type = Enum_HotSpotType.Help;
            incomeHotSpot.Value = "Income:";
            m_IncomeAccountLabel.HotSpots = new HotSpotInfo[] { incomeHotSpot };
            m_IncomeAccountLabel.Location = new Point(13, 221);
            m_IncomeAccountLabel.Name = "m_IncomeAccountLabel";
            m_IncomeAccountLabel.Size = new Size(45, 13);
            m_IncomeAccountLabel.StatusString = null;
            m_IncomeAccountLabel.TabIndex = 38;
            // 
            // m_ExpenseAccountLabel
            // 
            m_ExpenseAccountLabel.BackColor = Color.Transparent;
            expensesHotSpot.Color = null;
            expensesHotSpot.HelpId = "O365_Dashboards_Expenses";
            expensesHotSpot.HoverColor = null;
            expensesHotSpot.ID = null;
            expensesHotSpot.Type = Enum_HotSpotType.Help;
            expensesHotSpot.Value = "Expenses:";
            m_ExpenseAccountLabel.HotSpots = new HotSpotInfo[] { expensesHotSpot };
            m_ExpenseAccountLabel.Location = new Point(13, 106);
            m_ExpenseAccountLabel.Name = "m_ExpenseAccountLabel";
            m_ExpenseAccountLabel.Size = new Size(56, 13);
            m_ExpenseAccountLabel.StatusString = null;
            m_ExpenseAccountLabel.TabIndex = 37;
            // 
            // m_BudgetLabel
            // 
            m_BudgetLabel.AutoSize = true;
            m_BudgetLabel.BackColor = Color.Transparent;
            budgetHotSpot.Color = null;
            budgetHotSpot.HelpId = "O365_Dashboards_Budget";
            budgetHotSpot.HoverColor = null;
            budgetHotSpot.ID = null;
            budgetHotSpot.Type = Enum_HotSpotType.Help;
            budgetHotSpot.Value = "Budget:";
            m_BudgetLabel.HotSpots = new HotSpotInfo[] { budgetHotSpot };
            m_BudgetLabel.Location = new Point(13, 46);
            m_BudgetLabel.Name = "m_BudgetLabel";
            m_BudgetLabel.Size = new Size(44, 13);
            m_BudgetLabel.StatusString = null;
            m_BudgetLabel.TabIndex = 36;
            // 
            // m_PageDescription_Label
            // 
            m_PageDescription_Label.BackColor = Color.Transparent;
            m_PageDescription_Label.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            descriptionTextHotSpot.Color = null;
            descriptionTextHotSpot.HelpId = null;
            descriptionTextHotSpot.HoverColor = null;
            descriptionTextHotSpot.ID = null;
            descriptionTextHotSpot.Type = Enum_HotSpotType.Text;
            descriptionTextHotSpot.Value = "You can track a Budget as well as expenses and income in Office 365 ";
            descriptionLinkHotSpot.Color = "Blue";
            descriptionLinkHotSpot.HelpId = "O365_Dashboards_Dashboard";
            descriptionLinkHotSpot.HoverColor = "";
            descriptionLinkHotSpot.ID = "";
            descriptionLinkHotSpot.Type = Enum_HotSpotType.Help;
            descriptionLinkHotSpot.Value = "Dashboards";
            descriptionEndHotSpot.Color = null;
            descriptionEndHotSpot.HelpId = null;
            descriptionEndHotSpot.HoverColor = null;
            descriptionEndHotSpot.ID = null;
            descriptionEndHotSpot.Type = Enum_HotSpotType.Text;
            descriptionEndHotSpot.Value = ".";
            m_PageDescription_Label.HotSpots = new HotSpotInfo[] { descriptionTextHotSpot, descriptionLinkHotSpot, descriptionEndHotSpot };
            m_PageDescription_Label.Location = new Point(13, 9);
            m_PageDescription_Label.Name = "m_PageDescription_Label";
            m_PageDescription_Label.Size = new Size(455, 15);
            m_PageDescription_Label.StatusString = null;
            m_PageDescription_Label.TabIndex = 35;
            // 
            // m_ExpensesPictureBox
            // 
            m_ExpensesPictureBox.BackgroundImageLayout = ImageLayout.None;
            m_ExpensesPictureBox.Image = ((Image)(resources.GetObject("m_ExpensesPictureBox.Image")));
            m_ExpensesPictureBox.Location = new Point(270, 46);
            m_ExpensesPictureBox.Name = "m_ExpensesPictureBox";
            m_ExpensesPictureBox.Size = new Size(305, 151);
            m_ExpensesPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            m_ExpensesPictureBox.TabIndex = 46;
            m_ExpensesPictureBox.TabStop = false;
            // 
            // m_RevenuePictureBox
            // 
            m_RevenuePictureBox.Image = ((Image)(resources.GetObject("m_RevenuePictureBox.Image")));
            m_RevenuePictureBox.Location = new Point(270, 203);
            m_RevenuePictureBox.Name = "m_RevenuePictureBox";
            m_RevenuePictureBox.Size = new Size(305, 151);
            m_RevenuePictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            m_RevenuePictureBox.TabIndex = 47;
            m_RevenuePictureBox.TabStop = false;
            // 
            // m_ExpenseCatLabel1
            // 
            m_ExpenseCatLabel1.AutoSize = true;
            m_ExpenseCatLabel1.BackColor = SystemColors.Window;
            m_ExpenseCatLabel1.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_ExpenseCatLabel1.Location = new Point(499, 93);
            m_ExpenseCatLabel1.Name = "m_ExpenseCatLabel1";
            m_ExpenseCatLabel1.Size = new Size(40, 9);
            m_ExpenseCatLabel1.TabIndex = 48;
            m_ExpenseCatLabel1.Text = "Category1";
            // 
            // m_ExpenseCatLabel2
            // 
            m_ExpenseCatLabel2.AutoSize = true;
            m_ExpenseCatLabel2.BackColor = SystemColors.Window;
            m_ExpenseCatLabel2.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_ExpenseCatLabel2.Location = new Point(499, 110);
            m_ExpenseCatLabel2.Name = "m_ExpenseCatLabel2";
            m_ExpenseCatLabel2.Size = new Size(40, 9);
            m_ExpenseCatLabel2.TabIndex = 49;
            m_ExpenseCatLabel2.Text = "Category2";
            // 
            // m_ExpenseCatLabel3
            // 
            m_ExpenseCatLabel3.AutoSize = true;
            m_ExpenseCatLabel3.BackColor = SystemColors.Window;
            m_ExpenseCatLabel3.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_ExpenseCatLabel3.Location = new Point(499, 129);
            m_ExpenseCatLabel3.Name = "m_ExpenseCatLabel3";
            m_ExpenseCatLabel3.Size = new Size(40, 9);
            m_ExpenseCatLabel3.TabIndex = 50;
            m_ExpenseCatLabel3.Text = "Category3";
            // 
            // m_RevenueCatLabel3
            // 
            m_RevenueCatLabel3.AutoSize = true;
            m_RevenueCatLabel3.BackColor = SystemColors.Window;
            m_RevenueCatLabel3.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_RevenueCatLabel3.Location = new Point(499, 285);
            m_RevenueCatLabel3.Name = "m_RevenueCatLabel3";
            m_RevenueCatLabel3.Size = new Size(40, 9);
            m_RevenueCatLabel3.TabIndex = 53;
            m_RevenueCatLabel3.Text = "Category3";
            // 
            // m_RevenueCatLabel2
            // 
            m_RevenueCatLabel2.AutoSize = true;
            m_RevenueCatLabel2.BackColor = SystemColors.Window;
            m_RevenueCatLabel2.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_RevenueCatLabel2.Location = new Point(499, 266);
            m_RevenueCatLabel2.Name = "m_RevenueCatLabel2";
            m_RevenueCatLabel2.Size = new Size(40, 9);
            m_RevenueCatLabel2.TabIndex = 52;
            m_RevenueCatLabel2.Text = "Category2";
            // 
            // m_RevenueCatLabel1
            // 
            m_RevenueCatLabel1.AutoSize = true;
            m_RevenueCatLabel1.BackColor = SystemColors.Window;
            m_RevenueCatLabel1.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_RevenueCatLabel1.Location = new Point(499, 249);
            m_RevenueCatLabel1.Name = "m_RevenueCatLabel1";
            m_RevenueCatLabel1.Size = new Size(40, 9);
            m_RevenueCatLabel1.TabIndex = 51;
            m_RevenueCatLabel1.Text = "Category1";
            // 
            // m_BudgetExpenseLabel
            // 
            m_BudgetExpenseLabel.AutoSize = true;
            m_BudgetExpenseLabel.BackColor = SystemColors.Window;
            m_BudgetExpenseLabel.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_BudgetExpenseLabel.Location = new Point(499, 184);
            m_BudgetExpenseLabel.Name = "m_BudgetExpenseLabel";
            m_BudgetExpenseLabel.Size = new Size(28, 9);
            m_BudgetExpenseLabel.TabIndex = 54;
            m_BudgetExpenseLabel.Text = "Budget";
            // 
            // m_BudgetRevenueLabel
            // 
            m_BudgetRevenueLabel.AutoSize = true;
            m_BudgetRevenueLabel.BackColor = SystemColors.Window;
            m_BudgetRevenueLabel.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_BudgetRevenueLabel.Location = new Point(499, 340);
            m_BudgetRevenueLabel.Name = "m_BudgetRevenueLabel";
            m_BudgetRevenueLabel.Size = new Size(28, 9);
            m_BudgetRevenueLabel.TabIndex = 55;
            m_BudgetRevenueLabel.Text = "Budget";
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.Window;
            panel1.Location = new Point(572, 46);
            panel1.Name = "panel1";
            panel1.Size = new Size(72, 151);
            panel1.TabIndex = 56;
            // 
            // panel2
            // 
            panel2.BackColor = SystemColors.Window;
            panel2.Location = new Point(572, 203);
            panel2.Name = "panel2";
            panel2.Size = new Size(72, 151);
            panel2.TabIndex = 57;
            // 
            // m_ExpenseDuplicateLabel
            // 
            m_ExpenseDuplicateLabel.AutoSize = true;
            m_ExpenseDuplicateLabel.ForeColor = Color.Red;
            m_ExpenseDuplicateLabel.Location = new Point(64, 200);
            m_ExpenseDuplicateLabel.Name = "m_ExpenseDuplicateLabel";
            m_ExpenseDuplicateLabel.Size = new Size(127, 13);
            m_ExpenseDuplicateLabel.TabIndex = 58;
            m_ExpenseDuplicateLabel.Text = "Account already selected";
            m_ExpenseDuplicateLabel.Visible = false;
            // 
            // m_IncomeDuplicateLabel
            // 
            m_IncomeDuplicateLabel.AutoSize = true;
            m_IncomeDuplicateLabel.ForeColor = Color.Red;
            m_IncomeDuplicateLabel.Location = new Point(64, 315);
            m_IncomeDuplicateLabel.Name = "m_IncomeDuplicateLabel";
            m_IncomeDuplicateLabel.Size = new Size(127, 13);
            m_IncomeDuplicateLabel.TabIndex = 59;
            m_IncomeDuplicateLabel.Text = "Account already selected";
            m_IncomeDuplicateLabel.Visible = false;
            // 
            // zenvatoLabel1
            // 
            zenvatoLabel1.BackColor = Color.Transparent;
            zenvatoLabel1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            selectHotSpot.Color = null;
            selectHotSpot.HelpId = null;
            selectHotSpot.HoverColor = null;
            selectHotSpot.ID = null;
            selectHotSpot.Type = Enum_HotSpotType.Text;
            selectHotSpot.Value = "Select a Budget and corresponding accounts for Expenses and Income.";
            zenvatoLabel1.HotSpots = new HotSpotInfo[] { selectHotSpot };
            zenvatoLabel1.Location = new Point(13, 24);
            zenvatoLabel1.Name = "zenvatoLabel1";
            zenvatoLabel1.Size = new Size(455, 15);
            zenvatoLabel1.StatusString = null;
            zenvatoLabel1.TabIndex = 60;
            // 
            // O365DashboardsPanel
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(zenvatoLabel1);
            Controls.Add(m_IncomeDuplicateLabel);
            Controls.Add(m_ExpenseDuplicateLabel);
            Controls.Add(m_BudgetRevenueLabel);
            Controls.Add(m_BudgetExpenseLabel);
            Controls.Add(m_RevenueCatLabel3);
            Controls.Add(m_RevenueCatLabel2);
            Controls.Add(m_RevenueCatLabel1);
            Controls.Add(m_ExpenseCatLabel3);
            Controls.Add(m_ExpenseCatLabel2);
            Controls.Add(m_ExpenseCatLabel1);
            Controls.Add(m_RevenuePictureBox);
            Controls.Add(m_ExpensesPictureBox);
            Controls.Add(m_IncomeCombo3);
            Controls.Add(m_IncomeCombo2);
            Controls.Add(m_IncomeCombo1);
            Controls.Add(m_ExpenseCombo3);
            Controls.Add(m_ExpenseCombo2);
            Controls.Add(m_ExpenseCombo1);
            Controls.Add(m_BudgetCombo);
            Controls.Add(m_IncomeAccountLabel);
            Controls.Add(m_ExpenseAccountLabel);
            Controls.Add(m_BudgetLabel);
            Controls.Add(m_PageDescription_Label);
            Controls.Add(panel1);
            Controls.Add(panel2);
            Name = "O365DashboardsPanel";
            Size = new Size(644, 374);
            ((ISupportInitialize)m_ExpensesPictureBox).EndInit();
            ((ISupportInitialize)m_RevenuePictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
