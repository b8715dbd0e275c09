/*
 * Runs the wizard page that sorts users into two grids, those without a Sage account and those
 * with one, and lets the operator invite, re-invite, uninvite or change the email of each. The
 * constructor builds and styles both grids and their columns, and OnLoad asks
 * SetupSageAccountsController for fresh data and two BindingSources that it binds to the grids.
 * From then on grid events feed one set of helpers: email validation drives the warning icons and
 * the info strip, checkbox changes keep the header checkbox in step, and list changes refresh the
 * tab captions and which of Send invitations and Next looks primary. The shared
 * m_suspendCheckboxChangedEvents flag stops the header checkbox and the row checkboxes from
 * setting each other in a loop.
 */
namespace Sage.Zenvato.UI.CloudOnboarding
{

	using Sage.Zenvato.BusinessLogic;
	using static Sage.Zenvato.BusinessLogic.User;
	using Sage.Zenvato.Common;
	using Sage.Zenvato.UI.Controls;
	using Sage.Zenvato.UI.Controls.CloudOnboarding;
	using Sage.Zenvato.UI.Users.Forms;
	using Sage.Zenvato.UI.Users.PriteBex;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	public partial class SetupSageAccounts : SimpleCloudWizardPage
	{
		#region fields
		/// <summary>
		/// Height in pixels given to every data row of both grids through RowTemplate in
		/// InitializeGridView.
		/// </summary>
		private const Int32 GRID_ROW_HEIGHT = 30;
		/// <summary>
		/// Fixed column header height; InitializeGridView turns header resizing off so this value
		/// holds, and the header checkbox is centred inside it.
		/// </summary>
		private const Int32 GRID_COLUMN_HEADER_HEIGHT = 40;
		/// <summary>
		/// Each entry holds a fill weight at index 0 and a minimum width in pixels at index 1,
		/// except for the checkbox column, which reads index 0 as its Width. With Fill sizing,
		/// columns share the grid width by weight: checkbox 5, name 22, roles or access 22 and
		/// email 22 (the email column reads the access entry) add up to 71, so on a 656 pixel grid
		/// the name column gets about 656 × 22 / 71 ≈ 203 pixels.
		/// </summary>
		public static readonly Dictionary<String, int[]> WITHOUT_COLUMN_WEIGHT_WIDTHS = new Dictionary<String, int[]>() {
								{ SetupSageAccountsController.COLUMN_HEADER_CHECKBOX, new Int32[] { 5, 32 } },
								{ SetupSageAccountsController.COLUMN_HEADER_USER_NAME, new Int32[] { 22, 130 } },
								{ SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL, new Int32[] { 29, 240 } },
								{ SetupSageAccountsController.COLUMN_HEADER_USER_ROLES, new Int32[] { 22, 150 } },
								{ SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS, new Int32[] { 22, 150 } },
						};

		/// <summary>
		/// Same layout for the grid of users who already have an account. The email, status and
		/// action columns all read the USER_ACCESS entry (weight 19, minimum 50), so editing that
		/// entry changes all of them; the action column then has its weight overwritten to 5.
		/// </summary>
		public static readonly Dictionary<String, int[]> WITH_COLUMN_WEIGHT_WIDTHS = new Dictionary<String, int[]>() {
								{ SetupSageAccountsController.COLUMN_HEADER_USER_NAME, new Int32[] { 19, 50 } },
								{ SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL, new Int32[] { 29, 80 } },
								{ SetupSageAccountsController.COLUMN_HEADER_USER_ROLES, new Int32[] { 19, 50 } },
								{ SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS, new Int32[] { 19, 50 } },
								{ SetupSageAccountsController.COLUMN_HEADER_ACCOUNT_STATUS, new Int32[] { 9, GRID_COLUMN_HEADER_HEIGHT } },
								{ SetupSageAccountsController.COLUMN_HEADER_ACTION, new Int32[] { 60, 60 } }
						};

		/// <summary>
		/// Action menu now shown for the with-account grid; it is disposed before a new one is
		/// built, so at most one lives at a time.
		/// </summary>
		private ContextMenuStrip m_currentcontextMenu = null;
		/// <summary>
		/// Raised while the header checkbox is pushing its state to the rows or being updated from
		/// them, so that neither side reacts to the other's changes.
		/// </summary>
		private bool m_suspendCheckboxChangedEvents = false;

		#endregion fields

		#region ctor
		/// <summary>
		/// Passing true runs the page as a standalone configuration screen rather than a step of
		/// the wizard; UpdateDisplayForConfigurationMode and m_NextButton_Click read this.
		/// </summary>
		public SetupSageAccounts(bool setupSageAccountOnly = false)
		{
			// Set before anything else so that every later step can already read the mode.
			IsSetupSageAccountConfigScreen = setupSageAccountOnly;
			this.Controller = new SetupSageAccountsController();

			// Designer controls must exist before the localised text is put on them and before the
			// grids get columns.
			InitializeComponent();
			InitializeControlText();

			// Each grid gets its shared styling and event hooks first, then its own columns, since
			// column setup calls Columns.Clear and expects the grid to be ready.
			InitializeGridView(m_dataGridViewUsersWithoutSageIDAccount);
			InitializeUsersWithoutSageIDGridViewColumns();

			InitializeGridView(m_dataGridViewUsersWithSageIDAccount);
			InitializeUsersWithSageIDGridViewColumns();
		}
		#endregion ctor

		#region properties
		public bool IsSetupSageAccountConfigScreen { get; set; }

		private SetupSageAccountsController Controller { get; set; }

		private CheckBox HeaderCheckBox { get; set; }

		private bool HasHeaderCheckBoxBeenAdded { get; set; }
		#endregion properties

		#region control event handlers etc.
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
		protected override void OnLoad(EventArgs e)
		{
			// Data loading, binding and the header checkbox all happen here rather than in the
			// constructor, because RefreshData and the invite calls need the parent form.
			base.OnLoad(e);
			// Under Mono a page the wizard never shows gets its Load as soon as its tab strip makes its
			// handle (while it is built); its data is loaded only once it is in the wizard, as on Windows.
			if (ParentForm == null)
				return;
			// Data must be refreshed before the data sources are created from it.
			Controller.RefreshData(this.ParentForm);

			Controller.CreateDataSources(out BindingSource usersWithoutSageIDAccountSource, out BindingSource usersWithSageIDAccountSource);

			m_dataGridViewUsersWithoutSageIDAccount.DataSource = usersWithoutSageIDAccountSource;
			m_dataGridViewUsersWithSageIDAccount.DataSource = usersWithSageIDAccountSource;

			// An empty first tab shows the "all users have a Sage account" label in place of an
			// empty grid.
			m_labelAllUserHaveSageAccount.Visible = usersWithoutSageIDAccountSource.Count == 0;
			// Adding, deleting or resetting rows of the without-account list can empty it, change
			// both tab counts and change whether anyone can be invited, so all three displays are
			// refreshed together.
			usersWithoutSageIDAccountSource.ListChanged += (s, ev) =>
			{
				if (ev.ListChangedType == ListChangedType.ItemAdded ||
						ev.ListChangedType == ListChangedType.ItemDeleted ||
						ev.ListChangedType == ListChangedType.Reset)
				{
					BindingSource src = s as BindingSource;
					m_labelAllUserHaveSageAccount.Visible = src.Count == 0;
					UpdateTabHeaders();
					UpdateSendInvitationsButtonStyle();
				}
			};
			// Hooked only on the without-account grid, whose checkboxes and emails need
			// revalidation after every rebind.
			m_dataGridViewUsersWithoutSageIDAccount.DataBindingComplete += DataBindingComplete;

			UpdateTabHeaders();
			UpdateButtonVisibility();

			// Adds the header checkbox only if the without-account tab is selected; the designer
			// makes that tab selected at start.
			AddHeaderCheckbox();

			m_dataGridViewUsersWithoutSageIDAccount.ClearSelection();
			m_dataGridViewUsersWithSageIDAccount.ClearSelection();

			m_SendInvitationsButton.Focus();
			// Hooked only now, so the tab switch made by UpdateDisplayForConfigurationMode below
			// runs the handler with data, buttons and header checkbox already in place.
			this.m_metroTabControlManageAccess.SelectedIndexChanged += new System.EventHandler(this.m_metroTabControlSetUpSageAccounts_Selected);

			UpdateDisplayForConfigurationMode();
		}

		/// <summary>
		/// Tab captions come from resource templates with a {0} placeholder for the row count, so 3
		/// users without an account show as that template with 3 filled in. AllowUserToAddRows is
		/// off in the designer, so Rows.Count holds no extra new-row entry.
		/// </summary>
		private void UpdateTabHeaders()
		{
			int withoutAccountCount = m_dataGridViewUsersWithoutSageIDAccount.Rows.Count;
			int withAccountCount = m_dataGridViewUsersWithSageIDAccount.Rows.Count;
			String template0 = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.TabWithoutAccount");
			String template = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.TabWithAccount");
			m_tabPageUsersWithoutSageAccount.Text = String.Format(template0, withoutAccountCount);
			m_tabPageUsersWithSageAccount.Text = String.Format(template, withAccountCount);
		}

		/// <summary>
		/// Creates the select-all checkbox as a child of the grid itself so it draws over the
		/// checkbox column header, and records that it was added so the tab handler adds it only
		/// once.
		/// </summary>
		private void AddHeaderCheckbox()
		{
			if (m_metroTabControlManageAccess.SelectedTab == m_tabPageUsersWithoutSageAccount)
			{
				this.HeaderCheckBox = new CheckBox();
				HeaderCheckBox.Size = new System.Drawing.Size(16, 16);
				m_dataGridViewUsersWithoutSageIDAccount.Controls.Add(HeaderCheckBox);
				HeaderCheckBox.Click += HeaderCheckBox_Checked;
				// Column 0 with row index -1 names the header cell of the checkbox column.
				ResetLocationOfHeaderCheckBox(0, -1);
				HasHeaderCheckBoxBeenAdded = true;
				// A fresh checkbox starts unchecked, so it is set at once from the current rows.
				UpdateHeaderCheckBoxStateFromRows();
			}
		}

		/// <summary>
		/// Centres the header checkbox on a cell. For a 46 by 40 header cell and a 16 by 16
		/// checkbox, X = left + (46 − 16) / 2 + 1 = left + 16 and Y = top + (40 − 16) / 2 + 1 = top
		/// + 13. When the cell is scrolled out of view GetCellDisplayRectangle returns an empty
		/// rectangle, so the checkbox lands at about (−7, −7).
		/// </summary>
		private void ResetLocationOfHeaderCheckBox(int columnIndex, int rowIndex)
		{
			if (this.HeaderCheckBox == null)
			{
				return;
			}
			Rectangle rect = m_dataGridViewUsersWithoutSageIDAccount.GetCellDisplayRectangle(columnIndex, rowIndex, true);
			Point loc = new Point()
			{
				X = rect.Location.X + ((rect.Width - HeaderCheckBox.Width) / 2) + 1,
				Y = rect.Location.Y + ((rect.Height - HeaderCheckBox.Height) / 2) + 1
			};
			HeaderCheckBox.Location = loc;
			// The checkbox sits on the header, so it takes the header colour rather than its own
			// default background.
			HeaderCheckBox.BackColor = SetupSageAccountsController.USERS_GRID_HEADER_COLOR;
		}

		/// <summary>
		/// All visible text comes from ResourceManager, replacing the designer text; the tab
		/// captions are set later by UpdateTabHeaders because they need row counts.
		/// </summary>
		private void InitializeControlText()
		{
			this.Text = ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption");

			this.m_titleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.Title");
			this.m_labelSubTitle.Text = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.SubTitle");
			this.m_labelExplanation1.Text = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.Explanation1");
			this.m_labelExplanation2.Text = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.Explanation2");
			this.m_labelExplanation2Pre.Text = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.Explanation2Pre");

			this.m_labelAllUserHaveSageAccount.Text = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.LabelEmptyFirstTab");
			this.m_labelTab2Explanation.Text = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.ResendSageAccountExplanation");

		}

		/// <summary>
		/// Shared styling and event hooks for both grids; returns quietly on null.
		/// AutoGenerateColumns is off, so only the columns added by the column set-up methods
		/// appear, each bound through DataPropertyName.
		/// </summary>
		private void InitializeGridView(DataGridView datagrid)
		{
			if (datagrid == null)
			{
				return;
			}

			datagrid.DataError += Datagrid_DataError;
			datagrid.BorderStyle = BorderStyle.None;
			datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

			datagrid.RowTemplate.Height = GRID_ROW_HEIGHT;
			datagrid.AutoGenerateColumns = false;

			datagrid.DefaultCellStyle.Font = new Font("Segoe UI", 9, FontStyle.Regular);

			datagrid.RowHeadersVisible = false;
			datagrid.BackgroundColor = SetupSageAccountsController.COLOR_WHITE;

			datagrid.ColumnHeadersDefaultCellStyle.BackColor = SetupSageAccountsController.USERS_GRID_HEADER_COLOR;
			datagrid.ColumnHeadersDefaultCellStyle.ForeColor = SetupSageAccountsController.COLOR_WHITE;

			datagrid.RowHeadersDefaultCellStyle.BackColor = SetupSageAccountsController.USERS_GRID_HEADER_COLOR;

			datagrid.ColumnHeadersDefaultCellStyle.SelectionBackColor = SetupSageAccountsController.USERS_GRID_HEADER_COLOR;
			datagrid.ColumnHeadersDefaultCellStyle.SelectionForeColor = SetupSageAccountsController.COLOR_WHITE;
			datagrid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 9, FontStyle.Bold);

			datagrid.RowHeadersDefaultCellStyle.SelectionBackColor = Color.Empty;

			datagrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			datagrid.ColumnHeadersHeight = GRID_COLUMN_HEADER_HEIGHT;

			datagrid.AlternatingRowsDefaultCellStyle.BackColor = SetupSageAccountsController.ALTERNATING_ROW_COLOR;

			// Both grids get this handler, but it acts only for the email column of the
			// without-account grid.
			datagrid.CellContentClick += this.m_dataGridViewUsers_CellContentClicked;

			datagrid.EditingControlShowing += DataGridView_EditingControlShowing;

			// Both grids get the validating and value-changed handlers; each one checks which grid
			// raised it.
			datagrid.CellValidating += DataGridView_CellValidating;
			datagrid.CellValueChanged += DataGridView_CellValueChanged;
		}

		/// <summary>
		/// Swallows binding errors from either grid, so a bad value is dropped with no exception
		/// and no default error dialog.
		/// </summary>
		private void Datagrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
		}

		/// <summary>
		/// Adds exactly one column: a roles column when UserListView.FeatureRoles is on, otherwise
		/// an access column. Both dictionaries hold both keys, so the indexer lookups find their
		/// entry in either case.
		/// </summary>
		private void AddRolesColumnToGridView(DataGridView datagrid, Dictionary<String, int[]> weightsAndWidths)
		{
			if (datagrid == null)
			{
				return;
			}

			DataGridViewTextBoxColumn columnUserRoles;
			if (UserListView.FeatureRoles)
			{
				columnUserRoles = new DataGridViewTextBoxColumn();
				columnUserRoles.Name = SetupSageAccountsController.COLUMN_HEADER_USER_ROLES;
				columnUserRoles.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_USER_ROLES;
				columnUserRoles.HeaderText = SetupSageAccountsController.COLUMN_HEADER_USER_ROLES;
				columnUserRoles.ReadOnly = true;
				columnUserRoles.FillWeight = weightsAndWidths[SetupSageAccountsController.COLUMN_HEADER_USER_ROLES][0];
				columnUserRoles.MinimumWidth = weightsAndWidths[SetupSageAccountsController.COLUMN_HEADER_USER_ROLES][1];
				datagrid.Columns.Add(columnUserRoles);
				// Returning here keeps the access column out when roles are shown.
				return;
			}

			columnUserRoles = new DataGridViewTextBoxColumn();
			columnUserRoles.Name = SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS;
			columnUserRoles.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS;
			columnUserRoles.HeaderText = SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS;
			columnUserRoles.ReadOnly = true;
			columnUserRoles.FillWeight = weightsAndWidths[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][0];
			columnUserRoles.MinimumWidth = weightsAndWidths[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][1];
			datagrid.Columns.Add(columnUserRoles);
		}

		/// <summary>
		/// Builds checkbox, name, roles or access, then email columns, in that order; index 0 must
		/// stay the checkbox column because the header checkbox is always placed on column 0.
		/// </summary>
		private void InitializeUsersWithoutSageIDGridViewColumns()
		{
			m_dataGridViewUsersWithoutSageIDAccount.Columns.Clear();

			// EditOnEnter puts a cell into edit as soon as it becomes current, so the email box
			// opens when the user moves onto it.
			m_dataGridViewUsersWithoutSageIDAccount.EditMode = DataGridViewEditMode.EditOnEnter;

			DataGridViewCheckBoxColumn checkboxColumn = new DataGridViewCheckBoxColumn();
			checkboxColumn.Name = SetupSageAccountsController.COLUMN_HEADER_CHECKBOX;
			checkboxColumn.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_CHECKBOX;
			checkboxColumn.HeaderText = string.Empty;
			checkboxColumn.Width = WITHOUT_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_CHECKBOX][0];
			checkboxColumn.MinimumWidth = WITHOUT_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_CHECKBOX][1];
			checkboxColumn.ReadOnly = false;
			// Overrides nothing from the dictionary: the checkbox column takes weight 5 here,
			// which matches its dictionary value.
			checkboxColumn.FillWeight = 5;
			m_dataGridViewUsersWithoutSageIDAccount.Columns.Add(checkboxColumn);

			DataGridViewTextBoxColumn columnUserName = new DataGridViewTextBoxColumn();
			columnUserName.Name = SetupSageAccountsController.COLUMN_HEADER_USER_NAME;
			columnUserName.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_USER_NAME;
			columnUserName.HeaderText = SetupSageAccountsController.COLUMN_HEADER_USER_NAME;
			columnUserName.ReadOnly = true;
			columnUserName.FillWeight = WITHOUT_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_NAME][0];
			columnUserName.MinimumWidth = WITHOUT_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_NAME][1];
			m_dataGridViewUsersWithoutSageIDAccount.Columns.Add(columnUserName);

			this.AddRolesColumnToGridView(m_dataGridViewUsersWithoutSageIDAccount, WITHOUT_COLUMN_WEIGHT_WIDTHS);

			DataGridViewAlwaysVisibleTextBoxColumn columnUserEmail = new DataGridViewAlwaysVisibleTextBoxColumn();
			columnUserEmail.Name = SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL;
			columnUserEmail.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL;
			columnUserEmail.HeaderText = SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL;
			columnUserEmail.ReadOnly = false;
			columnUserEmail.FillWeight = WITHOUT_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][0];
			columnUserEmail.MinimumWidth = WITHOUT_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][1];
			// Runs on every keystroke in the email editor. Validation is done silently on the
			// typed text, and the result is passed on so that the grid-wide check uses the live
			// text for the editing cell instead of the value not yet committed.
			columnUserEmail.EditingControlTextChanged += (s, e) =>
			{
				if (s is TextBoxWithWarningIcon editBox)
				{
					editBox.ShowWarningIcon = !ValidateEmailWithError(editBox.EditingControlDataGridView.CurrentRow, editBox.Text, showError: false);
					this.ValidateUsersWithoutSageIDGrid(!editBox.ShowWarningIcon);
				}
			};
			m_dataGridViewUsersWithoutSageIDAccount.Columns.Add(columnUserEmail);

			// The header checkbox is not part of the grid layout, so it is re-centred whenever the
			// header cell can move or change size.
			m_dataGridViewUsersWithoutSageIDAccount.ColumnWidthChanged += (s, e) => ResetLocationOfHeaderCheckBox(0, -1);
			m_dataGridViewUsersWithoutSageIDAccount.Scroll += (s, e) => ResetLocationOfHeaderCheckBox(0, -1);
			m_dataGridViewUsersWithoutSageIDAccount.Resize += (s, e) => ResetLocationOfHeaderCheckBox(0, -1);
			m_dataGridViewUsersWithoutSageIDAccount.RowHeightChanged += (s, e) => ResetLocationOfHeaderCheckBox(0, -1);

			// Commits checkbox clicks at once so CellValueChanged fires on the click rather than
			// only when the user leaves the cell.
			m_dataGridViewUsersWithoutSageIDAccount.CurrentCellDirtyStateChanged += DataGridView_CurrentCellDirtyStateChanged;
		}

		/// <summary>
		/// Builds name, roles or access, email, status and action columns. EditProgrammatically
		/// means no cell opens for editing by clicking; only EmailEditInRow starts an email edit.
		/// </summary>
		private void InitializeUsersWithSageIDGridViewColumns()
		{
			m_dataGridViewUsersWithSageIDAccount.Columns.Clear();
			m_dataGridViewUsersWithSageIDAccount.EditMode = DataGridViewEditMode.EditProgrammatically;

			DataGridViewTextBoxColumn columnUserName = new DataGridViewTextBoxColumn();
			columnUserName.Name = SetupSageAccountsController.COLUMN_HEADER_USER_NAME;
			columnUserName.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_USER_NAME;
			columnUserName.HeaderText = SetupSageAccountsController.COLUMN_HEADER_USER_NAME;
			columnUserName.ReadOnly = true;
			columnUserName.FillWeight = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_NAME][0];
			columnUserName.MinimumWidth = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_NAME][1];
			m_dataGridViewUsersWithSageIDAccount.Columns.Add(columnUserName);

			this.AddRolesColumnToGridView(m_dataGridViewUsersWithSageIDAccount, WITH_COLUMN_WEIGHT_WIDTHS);

			DataGridViewTextBoxColumn columnUserEmail = new DataGridViewTextBoxColumn();
			columnUserEmail.Name = SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL;
			columnUserEmail.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL;
			columnUserEmail.HeaderText = SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL;
			columnUserEmail.ReadOnly = false;
			columnUserEmail.FillWeight = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][0];
			columnUserEmail.MinimumWidth = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][1];
			m_dataGridViewUsersWithSageIDAccount.Columns.Add(columnUserEmail);

			DataGridViewTextBoxColumn columnAccountStatus = new DataGridViewTextBoxColumn();
			columnAccountStatus.Name = SetupSageAccountsController.COLUMN_HEADER_ACCOUNT_STATUS;
			columnAccountStatus.DataPropertyName = SetupSageAccountsController.COLUMN_HEADER_ACCOUNT_STATUS;
			columnAccountStatus.HeaderText = SetupSageAccountsController.COLUMN_HEADER_ACCOUNT_STATUS;
			columnAccountStatus.ReadOnly = true;
			columnAccountStatus.FillWeight = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][0];
			columnAccountStatus.MinimumWidth = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][1];
			m_dataGridViewUsersWithSageIDAccount.Columns.Add(columnAccountStatus);

			// The action column is not bound to data; every button shows the same "…" text because
			// UseColumnTextForButtonValue is set.
			DataGridViewButtonColumn columnActions = new DataGridViewButtonColumn();
			columnActions.Name = SetupSageAccountsController.COLUMN_HEADER_ACTION;
			columnActions.HeaderText = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.ActionColumn");
			columnActions.Text = "…";
			columnActions.UseColumnTextForButtonValue = true;
			columnActions.FlatStyle = FlatStyle.Flat;
			columnActions.FillWeight = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][0];
			columnActions.MinimumWidth = WITH_COLUMN_WEIGHT_WIDTHS[SetupSageAccountsController.COLUMN_HEADER_USER_ACCESS][1];
			columnActions.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			// Empty colours make the column inherit from the grid, and DataGridView_CellFormatting
			// then sets the real colours per row.
			columnActions.DefaultCellStyle.BackColor = Color.Empty;
			columnActions.DefaultCellStyle.SelectionBackColor = Color.Empty;
			columnActions.DefaultCellStyle.SelectionForeColor = Color.Empty;
			columnActions.FillWeight = 5;

			m_dataGridViewUsersWithSageIDAccount.Columns.Add(columnActions);

			// This grid has two CellContentClick handlers: the shared one from InitializeGridView,
			// which ignores this grid, and this one for the action column.
			m_dataGridViewUsersWithSageIDAccount.CellContentClick += DataGridView_ActionMenuClick;
			m_dataGridViewUsersWithSageIDAccount.CellFormatting += DataGridView_CellFormatting;
		}

		/// <param name="editingCellValid">
		/// null = cell not in edit mode
		/// <para>true = cell in edit mode validate passed</para>
		/// <para>false = cell in edit mode validate failed</para>
		/// </param>
		private void ValidateUsersWithoutSageIDGrid(bool? editingCellValid = null)
		{
			// Checks every row of the without-account grid and turns the warning icon of each
			// email cell on or off. If any row fails, the warning image, the orange strip, its
			// white inner panel and the info label are all shown together, and hidden together
			// when all pass.
			Boolean someRowIsNotValid = false;

			foreach (DataGridViewRow row in m_dataGridViewUsersWithoutSageIDAccount.Rows)
			{
				if (row.Cells[SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL] is DataGridViewAlwaysVisibleTextBoxCell cellUserEmail)
				{
					// Only the cell in edit uses the state passed in, because its typed text is
					// not in the data row yet; with no argument the editing cell is checked like
					// the others from the row data.
					if (cellUserEmail.IsInEditMode && editingCellValid is bool b)
					{
						cellUserEmail.ShowWarningIcon = !b;
						if (!b)
						{
							//as long as at least one email box is not valid we want to show the info icon in the bottom left
							someRowIsNotValid = true;
						}
					}
					else
					{
						try
						{
							// ValidateRow reports a bad row by throwing
							// UserEmailValidationException, so reaching the next line means the
							// row passed.
							this.Controller.ValidateRow((row.DataBoundItem as DataRowView)?.Row);
							cellUserEmail.ShowWarningIcon = false;
						}
						catch (UserEmailValidationException)
						{
							cellUserEmail.ShowWarningIcon = true;
							someRowIsNotValid = true;
						}
					}
				}
			}

			m_PanelImage.Visible = someRowIsNotValid;
			m_PanelInfo.Visible = someRowIsNotValid;
			m_PanelDetail.Visible = someRowIsNotValid;
			m_InfoLabel.Visible = someRowIsNotValid;
		}

		/// <summary>
		/// A control can have only one parent, so the Next button is moved into whichever tab page
		/// is showing; Send invitations is shown only on the without-account tab.
		/// </summary>
		private void UpdateButtonVisibility()
		{
			if (m_metroTabControlManageAccess.SelectedTab == m_tabPageUsersWithSageAccount)
			{
				if (!this.m_tabPageUsersWithSageAccount.Controls.Contains(this.m_NextButton))
				{
					this.m_tabPageUsersWithSageAccount.Controls.Add(this.m_NextButton);
				}
				this.m_NextButton.Visible = true;
				this.m_SendInvitationsButton.Visible = false;
			}
			else
			{
				if (!this.m_tabPageUsersWithoutSageAccount.Controls.Contains(this.m_NextButton))
				{
					this.m_tabPageUsersWithoutSageAccount.Controls.Add(this.m_NextButton);
				}
				this.m_NextButton.Visible = true;
				this.m_SendInvitationsButton.Visible = true;
			}

			UpdateSendInvitationsButtonStyle();
		}

		/// <summary>
		/// Exactly one of the two buttons looks solid: Send invitations when at least one row can
		/// be invited, otherwise Next.
		/// </summary>
		private void UpdateSendInvitationsButtonStyle()
		{
			if (!Controller.AnyValidRowsToInvite(m_dataGridViewUsersWithoutSageIDAccount.DataSource as BindingSource))
			{
				m_SendInvitationsButton.ApplyBorderedStyle();
				m_NextButton.ApplySolidStyle();
			}
			else
			{
				m_SendInvitationsButton.ApplySolidStyle();
				m_NextButton.ApplyBorderedStyle();
			}
		}

		/// <summary>
		/// In configuration mode the page opens on the first tab only if it has rows, Next shows an
		/// OK caption and closes the wizard, and Add user is hidden. In the wizard it always opens
		/// on the first tab with a Continue caption.
		/// </summary>
		private void UpdateDisplayForConfigurationMode()
		{
			if (IsSetupSageAccountConfigScreen)
			{
				if (m_dataGridViewUsersWithoutSageIDAccount.Rows.Count > 0)
				{
					m_metroTabControlManageAccess.SelectedTab = m_tabPageUsersWithoutSageAccount;
				}
				else
				{
					m_metroTabControlManageAccess.SelectedTab = m_tabPageUsersWithSageAccount;
				}

				m_NextButton.Text = ResourceManager.Instance.GetString("Company.NavAid.BackupAndRestore.StatusIndicator.OK");
				m_AddUserButton.Visible = false;
			}
			else
			{
				m_metroTabControlManageAccess.SelectedTab = m_tabPageUsersWithoutSageAccount;
				m_NextButton.Text = ResourceManager.Instance.GetString("PriteBex.Settings.Continue");
				m_AddUserButton.Visible = true;
			}

		}

		/// <summary>
		/// The header checkbox is checked only when the grid has at least one row and every row is
		/// checked: 3 rows with 2 checked leave it unchecked, and an empty grid leaves it unchecked
		/// too.
		/// </summary>
		private void UpdateHeaderCheckBoxStateFromRows()
		{
			if (m_suspendCheckboxChangedEvents || this.HeaderCheckBox == null || m_dataGridViewUsersWithoutSageIDAccount == null)
			{
				return;
			}

			// Setting Checked from here must not be taken as a user choice to select or clear all
			// rows.
			m_suspendCheckboxChangedEvents = true;
			try
			{
				Boolean allRowsChecked = true;
				Boolean atLeastOneRow = m_dataGridViewUsersWithoutSageIDAccount.Rows.Count > 0;

				foreach (DataGridViewRow row in m_dataGridViewUsersWithoutSageIDAccount.Rows)
				{
					allRowsChecked &= (Boolean)row.Cells[SetupSageAccountsController.COLUMN_HEADER_CHECKBOX].Value;
				}

				this.HeaderCheckBox.Checked = (atLeastOneRow && allRowsChecked);
			}
			finally
			{
				m_suspendCheckboxChangedEvents = false;
			}
		}

		/// <summary>
		/// Builds the menu for one row of the with-account grid. Edit email is always offered;
		/// resend and cancel appear only while the account status is Inviting. Each handler keeps
		/// the row index it was built with.
		/// </summary>
		private ContextMenuStrip CreateActionContextMenu(DataGridView datagrid, int rowIndex, String userName, SageAccountStatusType accountStatus)
		{
			ContextMenuStrip actionContextMenu = new ContextMenuStrip();

			actionContextMenu.BackColor = Color.White;
			actionContextMenu.ForeColor = SetupSageAccountsController.STATUS_READY_COLOR;

			ToolStripMenuItem editEmail = new ToolStripMenuItem(ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.EditEmail"));
			editEmail.ForeColor = SetupSageAccountsController.STATUS_READY_COLOR;
			editEmail.Tag = new { rowIndex };
			editEmail.Click += (s, args) => this.ActionMenu_EditEmail(datagrid, rowIndex);
			actionContextMenu.Items.Add(editEmail);

			if (accountStatus == SageAccountStatusType.Inviting)
			{
				ToolStripMenuItem resendInvitation = new ToolStripMenuItem(ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.ResendInvitation"));
				resendInvitation.ForeColor = SetupSageAccountsController.STATUS_READY_COLOR;
				resendInvitation.Tag = new { rowIndex };
				resendInvitation.Click += (s, args) => this.ActionMenu_ResendInvitation(rowIndex);
				actionContextMenu.Items.Add(resendInvitation);

				ToolStripMenuItem cancelInvitation = new ToolStripMenuItem(ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.CancelInvitation"));
				cancelInvitation.ForeColor = SetupSageAccountsController.STATUS_READY_COLOR;
				cancelInvitation.Tag = new { rowIndex };
				cancelInvitation.Click += (s, args) => this.ActionMenu_CancelInvitation(rowIndex);
				actionContextMenu.Items.Add(cancelInvitation);
			}

			return actionContextMenu;
		}

		/// <summary>
		/// Colours cells only as they are drawn and never changes the data. Status cells are
		/// matched on their display text, case-insensitively, against the text of each status;
		/// values that match neither group keep the default style.
		/// </summary>
		private void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			DataGridView grid = sender as DataGridView;
			if (grid == null ||
					e.RowIndex < 0 ||
					e.ColumnIndex < 0 ||
					e.RowIndex >= grid.Rows.Count)
			{
				return;
			}

			String columnName = grid.Columns[e.ColumnIndex].Name;

			if (columnName == SetupSageAccountsController.COLUMN_HEADER_ACCOUNT_STATUS)
			{
				//ReadyToUse:
				String readyToUse = SetupSageAccountsController.GetSageAccountStatusText(SageAccountStatusType.ReadyToUse);
				//AccountCreated
				String acountCreated = SetupSageAccountsController.GetSageAccountStatusText(SageAccountStatusType.AccountCreated);
				//Inviting
				String inviting = SetupSageAccountsController.GetSageAccountStatusText(SageAccountStatusType.Inviting);

				String cellValue = e.Value?.ToString() ?? String.Empty;

				if (cellValue.Equals(readyToUse, StringComparison.OrdinalIgnoreCase) || cellValue.Equals(acountCreated, StringComparison.OrdinalIgnoreCase))
				{
					e.CellStyle.BackColor = SetupSageAccountsController.STATUS_READY_COLOR;
					e.CellStyle.ForeColor = Color.White;
					e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				}
				else if (cellValue.Equals(inviting, StringComparison.OrdinalIgnoreCase))
				{
					e.CellStyle.BackColor = SetupSageAccountsController.STATUS_INVITED_COLOR;
					e.CellStyle.ForeColor = Color.White;
					e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				}
			}
			else if (columnName == SetupSageAccountsController.COLUMN_HEADER_ACTION)
			{
				// Prevent the action buttons from copying the label color in the row
				// baseColor is white or alternating color for even rows
				Color baseColor = ((e.RowIndex % 2) == 1 && !grid.AlternatingRowsDefaultCellStyle.BackColor.IsEmpty)
						? grid.AlternatingRowsDefaultCellStyle.BackColor
						: grid.DefaultCellStyle.BackColor;

				// Falls back to white when the grid has no default background.
				if (baseColor.IsEmpty)
				{
					baseColor = SetupSageAccountsController.COLOR_WHITE;
				}

				// Unset selection colours and fore colour fall back to the system highlight
				// colours and black, so the button cell never ends up with an empty colour.
				Color selectionBackColor = grid.DefaultCellStyle.SelectionBackColor;
				if (selectionBackColor.IsEmpty)
				{
					selectionBackColor = SystemColors.Highlight;
				}

				Color selectionForeColor = grid.DefaultCellStyle.SelectionForeColor;
				if (selectionForeColor.IsEmpty)
				{
					selectionForeColor = SystemColors.HighlightText;
				}

				Color foreColor = grid.DefaultCellStyle.ForeColor;
				if (foreColor.IsEmpty)
				{
					foreColor = Color.Black;
				}

				e.CellStyle.BackColor = baseColor;
				e.CellStyle.ForeColor = foreColor;
				e.CellStyle.SelectionBackColor = selectionBackColor;
				e.CellStyle.SelectionForeColor = selectionForeColor;
			}
		}

		/// <summary>
		/// Runs for either grid whenever the email editor opens, limiting input to 64 characters
		/// and making the box look like a plain bordered text field.
		/// </summary>
		private void DataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			DataGridView datagrid = sender as DataGridView;
			if (datagrid != null && datagrid.CurrentCell.OwningColumn.Name == SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL)
			{
				if (e.Control is TextBox editBox)
				{
					editBox.MaxLength = 64;

					editBox.BorderStyle = BorderStyle.FixedSingle;

					editBox.BackColor = Color.White;
					editBox.ForeColor = Color.Black;
					editBox.Font = datagrid.DefaultCellStyle.Font;

					e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
					e.CellStyle.BackColor = Color.White;
				}
			}
		}

		private void m_dataGridViewUsers_CellContentClicked(object sender, DataGridViewCellEventArgs e)
		{
			// Opens the edit box if a cell containing textbox is clicked anywhere
			// (otherwise the user would have to click very specifically on the text itself)
			DataGridView datagrid = sender as DataGridView;
			if (ReferenceEquals(datagrid, m_dataGridViewUsersWithoutSageIDAccount) && datagrid.CurrentCell.OwningColumn.Name == SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL)
			{
				datagrid.BeginEdit(true);
			}
		}

		/// <summary>
		/// Hooked to Click, which the checkbox raises after toggling its Checked state, so Checked
		/// already holds the new value.
		/// </summary>
		private void HeaderCheckBox_Checked(object sender, EventArgs e)
		{
			if (m_suspendCheckboxChangedEvents)
			{
				return;
			}

			try
			{
				m_suspendCheckboxChangedEvents = true;
				// A pending edit is committed and ended first so that an open editor cannot write
				// its old value back over the rows after CheckAll changes them.
				if (m_dataGridViewUsersWithoutSageIDAccount.IsCurrentCellInEditMode)
				{
					m_dataGridViewUsersWithoutSageIDAccount.CommitEdit(DataGridViewDataErrorContexts.Commit);
					m_dataGridViewUsersWithoutSageIDAccount.EndEdit();
				}

				m_dataGridViewUsersWithoutSageIDAccount.CurrentCell = null;

				// While the flag is raised, any call back into UpdateHeaderCheckBoxStateFromRows
				// returns at once, so rows that are half updated cannot flip the header back.
				Controller.CheckAll(HeaderCheckBox.Checked);
			}
			finally
			{
				m_suspendCheckboxChangedEvents = false;
			}
		}

		/// <summary>
		/// The header checkbox belongs to the first tab, so it is hidden and disabled on the second
		/// and added on demand on the first if OnLoad did not add it.
		/// </summary>
		private void m_metroTabControlSetUpSageAccounts_Selected(object sender, EventArgs e)
		{
			if (m_metroTabControlManageAccess.SelectedTab == m_tabPageUsersWithSageAccount)
			{
				HeaderCheckBox.Visible = false;
				HeaderCheckBox.Enabled = false;
			}
			else
			{
				if (HasHeaderCheckBoxBeenAdded == false)
				{
					AddHeaderCheckbox();
				}
				this.HeaderCheckBox.Visible = true;
				this.HeaderCheckBox.Enabled = true;
			}

			// Moves the Next button to the tab now shown and restyles the buttons.
			UpdateButtonVisibility();
		}

		/// <summary>
		/// Only emails being edited in the with-account grid are checked here. A failed check shows
		/// the standard error dialog and cancels, so the editor keeps focus until the email is
		/// valid or the edit is undone.
		/// </summary>
		private void DataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			DataGridView datagrid = sender as DataGridView;
			if (datagrid != null &&
					e.RowIndex >= 0 &&
					e.RowIndex < datagrid.Rows.Count &&
					datagrid.Columns[e.ColumnIndex].Name == SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL &&
					ReferenceEquals(datagrid, m_dataGridViewUsersWithSageIDAccount))
			{
				if (datagrid.IsCurrentCellInEditMode)
				{
					String email = e.FormattedValue?.ToString() ?? String.Empty;
					if (!ValidateEmailWithError(datagrid.Rows[e.RowIndex], email, showError: true))
					{
						e.Cancel = true;
						datagrid.Rows[e.RowIndex].ErrorText = "Invalid email address";
					}
					else
					{
						datagrid.Rows[e.RowIndex].ErrorText = String.Empty;
					}
				}
			}
		}

		/// <summary>
		/// In the without-account grid a checkbox change updates the header, the button style and
		/// the warnings, and an email change revalidates all rows. In the with-account grid an
		/// email change is sent to the controller for that row straight away.
		/// </summary>
		private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView datagrid = sender as DataGridView;
			if (datagrid == null ||
					e.RowIndex < 0 ||
					e.ColumnIndex < 0 ||
					e.RowIndex >= datagrid.Rows.Count)
			{
				return;
			}

			String columnName = datagrid.Columns[e.ColumnIndex].Name;

			if (ReferenceEquals(datagrid, m_dataGridViewUsersWithoutSageIDAccount))
			{
				if (columnName == SetupSageAccountsController.COLUMN_HEADER_CHECKBOX)
				{
					// No need to guard against reentrancy here, because we're not calling into any code that takes action on checkbox changes
					UpdateHeaderCheckBoxStateFromRows();
					UpdateSendInvitationsButtonStyle();
					ValidateUsersWithoutSageIDGrid();
				}
				else if (columnName == SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL)
				{
					ValidateUsersWithoutSageIDGrid();
				}
			}
			else
			{
				if (columnName == SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL)
				{
					DataRowView dataRowView = datagrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
					Controller.UpdateInvitedUser(this.FindForm(), dataRowView.Row);
				}
			}
		}

		/// <summary>
		/// Opens the action menu below the clicked button, lined up with its left edge. cutOverflow
		/// false gives the full cell rectangle even if the cell is partly scrolled out of view.
		/// </summary>
		private void DataGridView_ActionMenuClick(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView datagrid = sender as DataGridView;
			if (datagrid != null &&
					e.RowIndex >= 0 &&
					e.ColumnIndex >= 0 &&
					e.RowIndex < datagrid.Rows.Count)
			{
				if (datagrid.Columns[e.ColumnIndex].Name == SetupSageAccountsController.COLUMN_HEADER_ACTION)
				{
					String userName = datagrid.Rows[e.RowIndex].Cells[SetupSageAccountsController.COLUMN_HEADER_USER_NAME].Value?.ToString() ?? String.Empty;

					DataRowView row = datagrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
					SageAccountStatusType status = Controller.GetRowSageAccountStatus(row?.Row);

					if (m_currentcontextMenu != null)
					{
						m_currentcontextMenu.Dispose();
						m_currentcontextMenu = null;
					}

					m_currentcontextMenu = CreateActionContextMenu(datagrid, e.RowIndex, userName, status);

					Rectangle ctrlRect = datagrid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, cutOverflow: false);

					Point clickLocation = datagrid.PointToScreen(new Point(ctrlRect.Left, ctrlRect.Bottom));

					m_currentcontextMenu.Show(clickLocation);
				}
			}
		}

		/// <summary>
		/// Three checks run in order and each stops the edit: the row must have data, a data owner
		/// row shows a message pointing to user maintenance, and a row whose email cannot be edited
		/// shows its own warning.
		/// </summary>
		private void ActionMenu_EditEmail(DataGridView datagrid, int rowIndex)
		{
			bool canEdit = true;
			if (datagrid == null || rowIndex < 0 || rowIndex >= datagrid.Rows.Count)
			{
				canEdit = false;
			}

			if (canEdit)
			{
				DataRowView dataRowView = datagrid.Rows[rowIndex].DataBoundItem as DataRowView;
				if (dataRowView == null)
				{
					canEdit = false;
				}
				else if (Controller.IsRowAsDataOwner(dataRowView.Row))
				{
					ZenvatoMessageBox.Show(this, DialogTitle.ProductFeatureName, ResourceManager.Instance.GetString("CloudOnboarding.CloudOwner.GoToMaintainUsersToChangeDataOwnerEmail"), MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
					canEdit = false;
				}
				else if (!Controller.CanEditUserEmail(dataRowView.Row))
				{
					CloudConnect.ShowCannotEditEmailWarning();
					canEdit = false;
				}
			}

			if (canEdit)
			{
				EmailEditInRow(datagrid, rowIndex);
			}
		}

		/// <summary>
		/// Needed because this grid edits only on request: making the email cell current and
		/// calling BeginEdit(true) opens it with its text selected.
		/// </summary>
		private void EmailEditInRow(DataGridView datagrid, int rowIndex)
		{
			if (datagrid == null || rowIndex < 0)
			{
				return;
			}

			int editColId = datagrid.Columns[SetupSageAccountsController.COLUMN_HEADER_USER_EMAIL].Index;
			datagrid.CurrentCell = datagrid.Rows[rowIndex].Cells[editColId];

			datagrid.BeginEdit(true);
		}

		/// <summary>
		/// Internally calls <see cref="SetupSageAccountsController.ValidateRow(DataRow, String)"/> on the row
		/// and returns true if there was no exception (email was valid for invite) or false otherwise.
		/// <para>Can show an error to the user using the standard error for the exception.</para>
		/// </summary>
		private Boolean ValidateEmailWithError(DataGridViewRow row, String newEmail, Boolean showError)
		{
			// Only UserEmailValidationException turns into false; any other exception from
			// ValidateRow goes up to the caller.
			try
			{
				DataRowView dataRowView = row.DataBoundItem as DataRowView;
				this.Controller.ValidateRow(dataRowView.Row, newEmail);
				return true;
			}
			catch (UserEmailValidationException ex)
			{
				if (showError)
				{
					UserRightsView.HandleUserEmailValidationException(ex, null, this);
				}

			}
			return false;
		}

		/// <summary>
		/// Uses the row index captured when the menu was built, so the row is looked up in the
		/// with-account grid again at click time.
		/// </summary>
		private void ActionMenu_ResendInvitation(Int32 rowIndex)
		{
			DataRowView dataRowView = m_dataGridViewUsersWithSageIDAccount.Rows[rowIndex].DataBoundItem as DataRowView;
			Controller.ReinviteUser(this.ParentForm, dataRowView.Row);
		}

		private void ActionMenu_CancelInvitation(Int32 rowIndex)
		{
			DataRowView dataRowView = m_dataGridViewUsersWithSageIDAccount.Rows[rowIndex].DataBoundItem as DataRowView;
			Controller.UninviteUser(this.ParentForm, dataRowView.Row);
		}

		/// <summary>
		/// In configuration mode Next closes the wizard rather than moving on to the following
		/// step.
		/// </summary>
		private void m_NextButton_Click(object sender, EventArgs e)
		{
			if (IsSetupSageAccountConfigScreen)
			{
				this.AbortWizard();
			}
			else
			{
				this.Next();
			}
		}

		/// <summary>
		/// Passes the whole binding source; the controller decides which rows are invited.
		/// </summary>
		private void m_SendInvitationsButton_Click(object sender, EventArgs e)
		{
			Controller.InviteUsers(this.ParentForm, m_dataGridViewUsersWithoutSageIDAccount.DataSource as BindingSource);
		}

		private void m_AddUserButton_Click(object sender, EventArgs e)
		{
			// The user dialog is modal and disposed once it closes, so the refresh below runs
			// after it is gone.
			using (var wizard = new UserListView(false, false))
			{
				wizard.ForceHideSALPanel = true;
				wizard.ForceHideRDAPanel = true;
				wizard.ShowDialog(this.ParentForm);
			}

			//in case user finalized the process and therefore has an account, we'll refresh screen to show its new status
			Controller.RefreshData(this.ParentForm);
			this.UpdateTabHeaders();
		}

		/// <summary>
		/// Commits only checkbox cells; text cells stay dirty until the user leaves them, so typing
		/// is not cut short.
		/// </summary>
		private void DataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (sender is DataGridView grid && grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell)
			{
				grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// Runs after each rebind of the without-account grid. Warnings are refreshed first, then
		/// the header checkbox, tab captions and button style, all from the new rows.
		/// </summary>
		private void DataBindingComplete(Object s, DataGridViewBindingCompleteEventArgs ev)
		{
			this.ValidateUsersWithoutSageIDGrid();
			UpdateHeaderCheckBoxStateFromRows();
			UpdateTabHeaders();
			UpdateSendInvitationsButtonStyle();
		}
		#endregion control event handlers etc.
	}
}
