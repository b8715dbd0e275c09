/*
 * Lets a user view and set a role's permissions by task area, with one panel for each security
 * builder type chosen in a menu navigation control. ShowPanel records the builder type.
 * LoadSecurity then rebuilds the grid columns, loads a settings list for every builder type from
 * the role, binds the current list to the grid and syncs the summary access combo. Edits flow two
 * ways: the summary combo sets every setting in the current list at once, while a grid combo
 * changes one setting and recomputes its parent's level and choices, after which the summary combo
 * is resynced. Tab captions show Full, No or Custom access for each type, and a read-only text box
 * below the grid shows help for whatever has focus.
 */
namespace Sage.Zenvato.UI.Users.UserControls
{
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.UI.Controls.RalnefenGrid;
    using Sage.Zenvato.UI.Users.Forms.Helpers;

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;

    [DesignTimeVisible(true)]
    public class SecurityControl : System.Windows.Forms.UserControl, Sage.Zenvato.UI.Controls.MenuNavControl.IMenuNavPanel
    {
        private System.Windows.Forms.ComboBox m_comboBoxAccess;
        private System.Windows.Forms.Label m_labelAccess;
        private System.Windows.Forms.Panel m_panelGridBorder;
        private System.Windows.Forms.Panel m_panelMsgBorder;
        private System.Windows.Forms.Panel m_panelAccess;
        private System.Windows.Forms.Panel m_panelWhiteSpace;
        private Sage.Zenvato.UI.Controls.RalnefenGrid.ZenvatoGrid m_grid;
        /// <summary>
        /// Selects which list in m_securitySettings is shown; it is set only in ShowPanel and is
        /// used as an int index into that array.
        /// </summary>
        private SecuritySettingBuilder.BuilderType m_currentBuilderType;
        /// <summary>
        /// Assigned from outside; its selected item supplies the access label text, and its menu
        /// items receive a Full, No or Custom caption for each builder type. LoadSettings skips the
        /// captions while it is null.
        /// </summary>
        public Sage.Zenvato.UI.Controls.MenuNavControl.MenuNavControl tabNavControl;

        // IMenuNavPanel.
        public void ShowPanel(int id)
        {
            // The id is cast straight to a builder type, so the navigation control's panel ids
            // must match the BuilderType values; any exception raised while loading is shown to
            // the user in a message box and does not propagate.
            try
            {
                // Set the current security builder type.
                m_currentBuilderType = (SecuritySettingBuilder.BuilderType) id;

                // Load the data into the controls.
                LoadSecurity();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void HidePanel(int id)
        {
        }

        public Control GetControl()
        {
            return this;
        }

        Role m_role = null;

        // One list of settings (SecuritySettings) per builder type, indexed by
        // SecuritySettingBuilder.BuilderType.
        ArrayList[] m_securitySettings = new ArrayList[Enum.GetValues(typeof(SecuritySettingBuilder.BuilderType)).Length];

        /// <summary>
        /// Combo captions begin with a space and are trimmed before use as tab text; the Custom
        /// entry is added and removed at run time and is matched by string value.
        /// </summary>
        private const string m_sFullAccess = " Full Access";
        private const string m_sNoAccess = " No Access";
        private const string m_sCustomAccess = " Custom Access";

        private const string m_sCustom = " Custom Access";
        private const string m_sFull = " Full Access";
        private const string m_sEdit = " Edit";
        private const string m_sAdd = " Add";
        private const string m_sRead = " View Only";
        private const string m_sNone = " No Access";

        private const string m_sAvailable = " Available";
        private const string m_sNonCurrentlyAvailable = " Non Currently Available";
        private const string m_sCustomMyDashboard = " Custom";

        /// <summary>
        /// Localized help texts are fetched once in the constructor; they stay empty if setup
        /// throws before the lookups, because the constructor ignores exceptions.
        /// </summary>
        private string m_comboBoxAccessHelpText = "";
        private string m_genericHelpText = "";

        public SecurityControl()
        {
            try
            {
                InitializeComponent();

                // Set the operation mode to normal.
                m_grid.OperationMode = Sage.Zenvato.UI.Controls.RalnefenGrid.OperationMode.Normal;
                m_grid.SpreadSheetCtrl.SelectionStyle = FarPoint.Win.Spread.SelectionStyles.None;

                // Add the items to the access combo box.
                m_comboBoxAccess.Items.AddRange(new object[] {m_sFullAccess, m_sNoAccess});

                // Set the default to full access.
                m_comboBoxAccess.SelectedIndex = (int) AccessComboItems.Full;

                // AutoSort is turned off after InitializeComponent has set it on, so grid rows
                // keep list order; every handler here uses a grid row number as an index into
                // CurrentSettings.
                m_grid.AutoSort = false;

                // Register for the entering cell event.
                m_grid.EnterCell += new Sage.Zenvato.UI.Controls.RalnefenGrid.EnterCellEventHandler(m_grid_EnterCell);

                // Cache localized strings to avoid redundant lookups.
                m_comboBoxAccessHelpText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("User.PermissionTypeSummary.ComboBoxAccess", false);
                m_genericHelpText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("User.PermissionTypeSummary.Generic", false);
            }
            catch
            {
                // Ignore.
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_comboBoxAccess = new System.Windows.Forms.ComboBox();
            this.m_labelAccess = new System.Windows.Forms.Label();
            this.m_panelGridBorder = new System.Windows.Forms.Panel();
            this.m_panelMsgBorder = new System.Windows.Forms.Panel();
            this.m_panelAccess = new System.Windows.Forms.Panel();
            this.m_panelWhiteSpace = new System.Windows.Forms.Panel();
            this.m_labelMsg = new System.Windows.Forms.TextBox();
            this.m_grid = new Sage.Zenvato.UI.Controls.RalnefenGrid.ZenvatoGrid();
            this.m_panelGridBorder.SuspendLayout();
            this.m_panelMsgBorder.SuspendLayout();
            this.m_panelAccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_comboBoxAccess
            // 
            this.m_comboBoxAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxAccess.Location = new System.Drawing.Point(280, 8);
            this.m_comboBoxAccess.Name = "m_comboBoxAccess";
            this.m_comboBoxAccess.Size = new System.Drawing.Size(160, 21);
            this.m_comboBoxAccess.TabIndex = 0;
            this.m_comboBoxAccess.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxAccess_SelectedIndexChanged);
            this.m_comboBoxAccess.Enter += new System.EventHandler(this.m_comboBoxAccess_Enter);
            // 
            // m_labelAccess
            // 
            this.m_labelAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelAccess.Location = new System.Drawing.Point(72, 11);
            this.m_labelAccess.Name = "m_labelAccess";
            this.m_labelAccess.Size = new System.Drawing.Size(200, 15);
            this.m_labelAccess.TabIndex = 1;
            this.m_labelAccess.Text = "Business Status Access:";
            this.m_labelAccess.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_panelGridBorder
            // 
            this.m_panelGridBorder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(123)), ((System.Byte)(122)), ((System.Byte)(122)));
            this.m_panelGridBorder.Controls.Add(this.m_grid);
            this.m_panelGridBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelGridBorder.Location = new System.Drawing.Point(8, 52);
            this.m_panelGridBorder.Name = "m_panelGridBorder";
            this.m_panelGridBorder.Padding = new System.Windows.Forms.Padding(1);
            this.m_panelGridBorder.Size = new System.Drawing.Size(464, 232);
            this.m_panelGridBorder.TabIndex = 1;
            // 
            // m_panelMsgBorder
            // 
            this.m_panelMsgBorder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(123)), ((System.Byte)(122)), ((System.Byte)(122)));
            this.m_panelMsgBorder.Controls.Add(this.m_labelMsg);
            this.m_panelMsgBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelMsgBorder.Location = new System.Drawing.Point(8, 298);
            this.m_panelMsgBorder.Name = "m_panelMsgBorder";
            this.m_panelMsgBorder.Padding = new System.Windows.Forms.Padding(1);
            this.m_panelMsgBorder.Size = new System.Drawing.Size(464, 112);
            this.m_panelMsgBorder.TabIndex = 0;
            // 
            // m_panelAccess
            // 
            this.m_panelAccess.BackColor = System.Drawing.Color.Transparent;
            this.m_panelAccess.Controls.Add(this.m_comboBoxAccess);
            this.m_panelAccess.Controls.Add(this.m_labelAccess);
            this.m_panelAccess.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelAccess.Location = new System.Drawing.Point(8, 8);
            this.m_panelAccess.Name = "m_panelAccess";
            this.m_panelAccess.Size = new System.Drawing.Size(464, 44);
            this.m_panelAccess.TabIndex = 0;
            // 
            // m_panelWhiteSpace
            // 
            this.m_panelWhiteSpace.BackColor = System.Drawing.Color.Transparent;
            this.m_panelWhiteSpace.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelWhiteSpace.Location = new System.Drawing.Point(8, 284);
            this.m_panelWhiteSpace.Name = "m_panelWhiteSpace";
            this.m_panelWhiteSpace.Size = new System.Drawing.Size(464, 14);
            this.m_panelWhiteSpace.TabIndex = 2;
            // 
            // m_labelMsg
            // 
            this.m_labelMsg.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(241)), ((System.Byte)(241)));
            this.m_labelMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_labelMsg.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelMsg.Location = new System.Drawing.Point(1, 1);
            this.m_labelMsg.Multiline = true;
            this.m_labelMsg.Name = "m_labelMsg";
            this.m_labelMsg.ReadOnly = true;
            this.m_labelMsg.Size = new System.Drawing.Size(462, 110);
            this.m_labelMsg.TabIndex = 0;
            this.m_labelMsg.TextChanged += new System.EventHandler(this.m_labelMsg_TextChanged);
            // 
            // m_grid
            // 
            this.m_grid.AutoAddUnBoundRows = true;
            this.m_grid.AutoSort = true;
            this.m_grid.DefaultSortAscending = true;
            this.m_grid.DefaultSortColumn = 0;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.HorizontalScrollEnabled = false;
            this.m_grid.HyperlinkColor = System.Drawing.Color.Blue;
            this.m_grid.HyperlinkHoverColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(154)), ((System.Byte)(33)));
            this.m_grid.Location = new System.Drawing.Point(1, 1);
            this.m_grid.MinColumnPercentageWidth = 500;
            this.m_grid.Name = "m_grid";
            this.m_grid.OperationMode = Sage.Zenvato.UI.Controls.RalnefenGrid.OperationMode.Normal;
            this.m_grid.ResetDefaultColumns = false;
            this.m_grid.RowCount = 500;
            this.m_grid.Size = new System.Drawing.Size(462, 230);
            this.m_grid.TabIndex = 0;
            this.m_grid.ColumnsResized += new Sage.Zenvato.UI.Controls.RalnefenGrid.ResizeColumnsHandler(this.m_grid_ColumnsResized);
            this.m_grid.Enter += new System.EventHandler(this.m_grid_Enter);
            this.m_grid.ComboSelectionChanged += new Sage.Zenvato.UI.Controls.RalnefenGrid.ComboSelectionChangeHandler(this.m_grid_ComboSelectionChanged);
            this.m_grid.AddingCombo += new Sage.Zenvato.UI.Controls.RalnefenGrid.AddingComboHandler(this.m_grid_AddingCombo);
            // 
            // SecurityControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_panelGridBorder);
            this.Controls.Add(this.m_panelWhiteSpace);
            this.Controls.Add(this.m_panelMsgBorder);
            this.Controls.Add(this.m_panelAccess);
            this.Name = "SecurityControl";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Size = new System.Drawing.Size(480, 418);
            this.m_panelGridBorder.ResumeLayout(false);
            this.m_panelMsgBorder.ResumeLayout(false);
            this.m_panelMsgBorder.PerformLayout();
            this.m_panelAccess.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Must be set before ShowPanel, because LoadSecurity does nothing while it is null; a new
        /// role takes effect only at the next LoadSecurity.
        /// </summary>
        public Sage.Zenvato.BusinessLogic.Role SecurityRole
        {
            get
            {
                return m_role;
            }
            set
            {
                m_role = value;
            }
        }

        /// <summary>
        /// Returns the list for the selected builder type; entries are null until LoadSettings has
        /// filled them.
        /// </summary>
        protected ArrayList CurrentSettings
        {
            get
            {
                return m_securitySettings[(int)m_currentBuilderType];
            }
        }

        private bool m_readOnly = false;
        /// <summary>
        /// Read only by LoadSecurity, which sets the combo's enabled state, and by SetupGridFormat,
        /// which decides whether the access column is an editable combo; a change shows after the
        /// next ShowPanel.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                if (m_readOnly != value)
                {
                    m_readOnly = value;
                }
            }
        }

        /// <summary>
        /// Selects the access level cell of the first setting that has the given permission and
        /// returns true; if nothing matches, it returns false and focus is left unchanged.
        /// </summary>
        public bool SetFocustoGridItem(DataTypes.PermissionType permissionType)
        {
            bool bFoundPermission = false;
            for (int rowNum = 0; rowNum < CurrentSettings.Count; rowNum++)
            {
                if (((SecuritySetting)CurrentSettings[rowNum]).Permission == permissionType)
                {
                    m_grid.Focus();
                    m_grid.SetSelectedEditableRow(rowNum, (int)GridColumn.AccessLevel - 1, true);
                    bFoundPermission = true;
                    break;
                }
            }
            return bFoundPermission;
        }

        /// <summary>
        /// SetupGrid must run before LoadAccessLevelCombo, because the combo reads
        /// CurrentSettings[0], which LoadSettings fills.
        /// </summary>
        protected void LoadSecurity()
        {
            if (m_role == null)
            {
                return;
            }

            // Check read only
            m_comboBoxAccess.Enabled = !ReadOnly;

            SetupGrid();
            LoadAccessLevelCombo();
            m_labelMsg.Text = m_genericHelpText;
        }

        protected void SetupGrid()
        {
            // Columns are rebuilt before data is bound, so RefreshGrid maps the settings onto the
            // new column set.
            SetupGridFormat();
            LoadSettings();
            RefreshGrid(true);
        }

        protected void SetupGridFormat()
        {
            m_grid.RemoveAllColumns();

            BaseGridColDefData taskAreaCol = new GenericColDefData((int)GridColumn.TaskArea, "Task Area", "Name", 6000, false, false, BaseColDefVisibility.Visible, true);
            taskAreaCol.HeaderAlignment = BaseColAlignmentType.Center;
            m_grid.AddColumn(taskAreaCol);
            BaseGridColDefData accessLevelCol = null;

            // The access column is an editable combo only when the feature is enabled or the panel
            // is Company, and the control is not read-only, and the panel is not MyDashboard; a
            // read-only Company panel, for example, gets the plain text column.
            if ((Sage.Zenvato.Common.FlavorManager.FeatureEnabled("Full Passwords")
                || m_currentBuilderType == SecuritySettingBuilder.BuilderType.Company)
                && !ReadOnly && m_currentBuilderType != SecuritySettingBuilder.BuilderType.MyDashboard)
            {
                // The combo column binds to AccessLevelString, while the text column below binds
                // to AccessLevelStringPFA.
                accessLevelCol = new ComboBoxColDefData((int)GridColumn.AccessLevel, "Access Level", "AccessLevelString", 4000, false, false, BaseColDefVisibility.Visible, false);
            }
            else
            {
                accessLevelCol = new GenericColDefData((int)GridColumn.AccessLevel, "Access Level", "AccessLevelStringPFA", 4000, false, false, BaseColDefVisibility.Visible, true);
            }

            // tabNavControl is read here without a null check; if it is null, the exception
            // reaches ShowPanel's catch and appears in a message box.
            m_labelAccess.Text = tabNavControl.SelectedItem.Text + " Access:";

            accessLevelCol.HeaderAlignment = BaseColAlignmentType.Center;
            m_grid.AddColumn(accessLevelCol);
            m_grid.TransferColumnsToGrid();

            // Grid column indexes start at 0 while GridColumn starts at 1, hence the minus one.
            if (accessLevelCol is ComboBoxColDefData)
            {
                m_grid.SpreadSheetCtrl.Columns[(int)SecurityControl.GridColumn.AccessLevel - 1].BackColor = System.Drawing.Color.White;
            }

            // If we had viewed this tab previously, it could have had the non-editable style, so force it to be default.
            else
            {
                m_grid.SpreadSheetCtrl.Columns[(int)SecurityControl.GridColumn.AccessLevel - 1].BackColor = System.Drawing.Color.Empty;
            }
        }

        protected void LoadSettings()
        {
            // Rebuilds the list for every builder type, not just the one shown, counting up from
            // Customers until a value is not defined in the enum; each value cast to int serves as
            // its array index.
            for (SecuritySettingBuilder.BuilderType type = SecuritySettingBuilder.BuilderType.Customers;
                 Enum.IsDefined(typeof(SecuritySettingBuilder.BuilderType), type);
                 type++)
            {
                m_securitySettings[(int)type] = SecuritySettingBuilder.CreateSettings(type, m_role);

                // Update the tab text as well.
                if (tabNavControl != null)
                {
                    // Caption rule: start from the first setting's level and switch to Custom at
                    // the first non-module setting that differs. Levels Full, Full, None give
                    // Custom; Full, Full gives Full; a uniform Read also ends as the Custom
                    // caption. Each list needs at least one entry for the [0] read.
                    DataTypes.AccessLevel accessLevel = ((SecuritySetting) m_securitySettings[(int)type][0]).AccessLevel;
                    foreach (SecuritySetting setting in m_securitySettings[(int)type])
                    {
                        // Skip "isForModule" settings.
                        if (setting.AccessLevel != accessLevel && !setting.IsForModule)
                        {
                            accessLevel = DataTypes.AccessLevel.Custom;
                            break;
                        }
                    }
				    if (accessLevel == DataTypes.AccessLevel.Full)
                    {
                        tabNavControl.UpdateMenuItemText2((int) type, m_sFullAccess.Trim());
                    }
                    else if (accessLevel == DataTypes.AccessLevel.None)
                    {
                        tabNavControl.UpdateMenuItemText2((int) type, m_sNoAccess.Trim());					
                    }
                    else
                    {
                        tabNavControl.UpdateMenuItemText2((int) type, m_sCustomAccess.Trim());
                    }

                }
            }
        }
				
        /// <summary>
        /// Binds the current list to the grid; bForceToTop selects the first row's task area cell
        /// without starting an edit. Exceptions thrown by the grid are swallowed.
        /// </summary>
        protected void RefreshGrid(bool bForceToTop)
        {
			try
			{
				m_grid.RefreshData(CurrentSettings);

				if (bForceToTop)
				{
					m_grid.SetSelectedEditableRow(0, (int)GridColumn.TaskArea - 1, false);
				}
			}
			catch(Exception)
			{
			}
        }

        /// <summary>
        /// Called before every step that may add Custom, so the entry never appears twice and the
        /// combo falls back to its two fixed items.
        /// </summary>
        protected void RemoveCustomAccessFromCombo()
        {
            if (m_comboBoxAccess.Items.Contains(m_sCustomAccess))
            {
                m_comboBoxAccess.Items.Remove(m_sCustomAccess);
            }
        }

        protected void LoadAccessLevelCombo()
        {
            // If any setting differs from the first one (a check skipped on MyDashboard), Custom
            // is appended at index 2 and selected. Otherwise the first setting's Full or None is
            // selected, and any other uniform level, such as all Read, also shows Custom. These
            // SelectedIndex changes raise SelectedIndexChanged, but that handler changes settings
            // only while the combo has focus.
            SecuritySetting mainSetting = (SecuritySetting) CurrentSettings[0];
            RemoveCustomAccessFromCombo();
            foreach (SecuritySetting setting in CurrentSettings)
            {
                if (mainSetting.AccessLevel != setting.AccessLevel && m_currentBuilderType != SecuritySettingBuilder.BuilderType.MyDashboard)
                {
                    m_comboBoxAccess.Items.Add(m_sCustomAccess);
                    m_comboBoxAccess.SelectedIndex = (int) AccessComboItems.Custom;
                    return;
                }
            }

            if (mainSetting.AccessLevel == DataTypes.AccessLevel.Full)
            {
                // Show as FULL.
                m_comboBoxAccess.SelectedIndex = (int) AccessComboItems.Full;
            }
            else if (mainSetting.AccessLevel == DataTypes.AccessLevel.None)
            {
                // Show as NONE.
                m_comboBoxAccess.SelectedIndex = (int) AccessComboItems.None;
            }
            else
            {
                // Show as Custom.
                m_comboBoxAccess.Items.Add(m_sCustomAccess);
                m_comboBoxAccess.SelectedIndex = (int) AccessComboItems.Custom;
            }
        }

        /// <summary>
        /// Builds a grid combo's display strings and the matching AccessLevel numbers as strings,
        /// kept in the same order so position i of one pairs with position i of the other;
        /// bItemData picks which array is returned. NoneFull with bAddCustom, for example, pairs No
        /// Access, Full Access and Custom Access with None, Full and Custom. Any other setting type
        /// returns null.
        /// </summary>
        protected string[] CreateGridComboData(SecuritySetting.SettingType settingType, bool bAddCustom, bool bItemData)
        {
            string[] comboItems = null;
            string[] comboItemData = null;

            // Advanced.
            if (settingType == SecuritySetting.SettingType.Advanced)
            {
                if (bAddCustom)
                {
                    comboItems = new string[] {m_sNone, m_sRead, m_sAdd, m_sEdit, m_sFull, m_sCustom};
                    comboItemData = new string[] {
                                                    ((int) DataTypes.AccessLevel.None).ToString(),
                                                    ((int) DataTypes.AccessLevel.Read).ToString(),
                                                    ((int) DataTypes.AccessLevel.Add).ToString(),
                                                    ((int) DataTypes.AccessLevel.Edit).ToString(),
                                                    ((int) DataTypes.AccessLevel.Full).ToString(),
                                                    ((int) DataTypes.AccessLevel.Custom).ToString()};
                }
                else
                {
                    comboItems = new string[] {m_sNone, m_sRead, m_sAdd, m_sEdit, m_sFull};
                    comboItemData = new string[] {
                                                    ((int) DataTypes.AccessLevel.None).ToString(),
                                                    ((int) DataTypes.AccessLevel.Read).ToString(),
                                                    ((int) DataTypes.AccessLevel.Add).ToString(),
                                                    ((int) DataTypes.AccessLevel.Edit).ToString(),
                                                    ((int) DataTypes.AccessLevel.Full).ToString()};
                }
            }
            // None/Full.
            else if (settingType == SecuritySetting.SettingType.NoneFull)
            {
                if (bAddCustom)
                {
                    comboItems = new string[] {m_sNone, m_sFull, m_sCustom};
                    comboItemData = new string[] {
                                                    ((int) DataTypes.AccessLevel.None).ToString(),
                                                    ((int) DataTypes.AccessLevel.Full).ToString(),
                                                    ((int) DataTypes.AccessLevel.Custom).ToString()};
                }
                else
                {
                    comboItems = new string[] {m_sNone, m_sFull};
                    comboItemData = new string[] {
                                                    ((int) DataTypes.AccessLevel.None).ToString(),
                                                    ((int) DataTypes.AccessLevel.Full).ToString()};
                }

            }
            // Read/Full.
            else if (settingType == SecuritySetting.SettingType.ReadFull)
            {
                if (bAddCustom)
                {
                    comboItems = new string[] {m_sRead, m_sFull, m_sCustom};
                    comboItemData = new string[] {
                                                    ((int) DataTypes.AccessLevel.Read).ToString(),
                                                    ((int) DataTypes.AccessLevel.Full).ToString(),
                                                    ((int) DataTypes.AccessLevel.Custom).ToString()};
                }
                else
                {
                    comboItems = new string[] {m_sRead, m_sFull};
                    comboItemData = new string[] {
                                                    ((int) DataTypes.AccessLevel.Read).ToString(),
                                                    ((int) DataTypes.AccessLevel.Full).ToString()};
                }
            }


            if (bItemData)
            {
                return comboItemData;
            }
            return comboItems;
        }


        /// <summary>
        /// Called when the user clicks on any of the item in the access level combo box.  This sets the access level
        /// on all items in the grid.
        /// </summary>
        private void m_comboBoxAccess_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Acting only while the combo has focus keeps programmatic SelectedIndex changes from
            // overwriting every setting; choosing Custom changes no setting.
            if (((ComboBox)sender).Focused)
            {
                if (CurrentSettings != null)
                {
                    if (m_comboBoxAccess.SelectedIndex == (int) AccessComboItems.Full)
                    {
                        if (m_currentBuilderType != SecuritySettingBuilder.BuilderType.MyDashboard)
                        {
                            // Set the access level.
                            SecuritySettingBuilder.InitializeAll(CurrentSettings, DataTypes.AccessLevel.Full);
                            RemoveCustomAccessFromCombo();
                        }
                        else
                        {
                            SecuritySettingBuilder.InitializeAllMyDashboard(CurrentSettings, DataTypes.AccessLevel.Full);
                            // The MyDashboard list is rebuilt from m_role before the refresh,
                            // replacing the list objects that were just updated.
                            m_securitySettings[(int)SecuritySettingBuilder.BuilderType.MyDashboard] = SecuritySettingBuilder.CreateSettings(SecuritySettingBuilder.BuilderType.MyDashboard, m_role);
                            RemoveCustomAccessFromCombo();
                        }
                    }
                    else if (m_comboBoxAccess.SelectedIndex == (int) AccessComboItems.None)
                    {
                        if (m_currentBuilderType != SecuritySettingBuilder.BuilderType.MyDashboard)
                        {
                            // Set the access level.
                            SecuritySettingBuilder.InitializeAll(CurrentSettings, DataTypes.AccessLevel.None);
                            RemoveCustomAccessFromCombo();
                        }
                        else
                        {
                            SecuritySettingBuilder.InitializeAllMyDashboard(CurrentSettings, DataTypes.AccessLevel.None);
                            m_securitySettings[(int)SecuritySettingBuilder.BuilderType.MyDashboard] = SecuritySettingBuilder.CreateSettings(SecuritySettingBuilder.BuilderType.MyDashboard, m_role);
                            RemoveCustomAccessFromCombo();
                        }
                    }

                    // Refresh the grid.
                    RefreshGrid(false);
                }
            }

            // Change the tab text.
            if (tabNavControl != null)
            {
                // Runs whether or not the combo had focus, so the selected tab's caption follows
                // the combo text without its leading space.
                tabNavControl.UpdateMenuItemText2(tabNavControl.SelectedItem.Id, m_comboBoxAccess.Text.Trim());
            }
        }


        /// <summary>
        /// Called whenever the user selects a different option from one of the combo boxes
        /// in the grid.
        /// </summary>
        private void m_grid_ComboSelectionChanged(object sender, ComboSelectionChangedArgs args)
        {
            // If the user selected custom, just return.
            if ((string)args.ItemData == ((int)DataTypes.AccessLevel.Custom).ToString())
            {
                return;
            }

            // Stays false when a top-level setting changes, so that row's combo is reset to the
            // choices without Custom.
            bool bAddCustom = false;
            SecuritySetting setting = (SecuritySetting) CurrentSettings[args.Row];
            // ItemData holds the AccessLevel number as a string, as built by CreateGridComboData.
            setting.AccessLevel = (DataTypes.AccessLevel)int.Parse((string)args.ItemData);
            // A top-level setting acts as its own parent, so the rest of the method updates the
            // row that owns the group.
            SecuritySetting parentSetting = setting.Parent != null ? setting.Parent : setting;
            int parentRow = CurrentSettings.IndexOf(parentSetting);

            if (setting.Parent != null)
            {
                // Determine if any children differ from the parent
                DataTypes.AccessLevel newAccess = setting.AccessLevel;
                // Take a parent whose children are at Edit and Read. Changing Read to Edit makes
                // them equal, so the parent becomes Edit. Changing it to Full leaves Edit
                // differing, so the parent becomes Custom and its combo gains the Custom choice.
                foreach (SecuritySetting childSetting in parentSetting.Children)
                {
                    if (childSetting.AccessLevel != newAccess)
                    {
                        bAddCustom = true;
                        break;
                    }
                }

                // Adjust the parent
                if (bAddCustom)
                {
                    parentSetting.AccessLevel = DataTypes.AccessLevel.Custom;
                }
                else
                {
                    parentSetting.AccessLevel = setting.AccessLevel;
                }
            }

            // Update the parent's choices 
            string[] comboChoices = CreateGridComboData(parentSetting.SecuritySettingType, bAddCustom, false);
            // The parent row's choices and their values are replaced together, so their positions
            // stay paired.
            m_grid.SetComboItems(parentRow, args.Column, comboChoices);

            // Update the parent's choice values 
            string[] choiceValues = CreateGridComboData(parentSetting.SecuritySettingType, bAddCustom, true);
            m_grid.SetComboItemData(parentRow, args.Column, choiceValues);

            // Repaint the cells of the following rows
            int row = args.Row + 1;
            // Invalidates one cell for each child of the parent, starting on the row just below
            // the changed one.
            foreach (SecuritySetting childSetting in parentSetting.Children)
            {
                m_grid.InvalidateCell(row++, args.Column);
            }

            // Load the access level combo.
            LoadAccessLevelCombo();
        }

        /// <summary>
        /// Supplies an access level cell's choices when the grid creates its combo; Custom is
        /// offered only if the setting is already Custom.
        /// </summary>
        private void m_grid_AddingCombo(object sender, AddingComboEventArgs args)
        {
            if (args.Column == (int)GridColumn.AccessLevel - 1)
            {
                SecuritySetting setting = (SecuritySetting) CurrentSettings[args.Row];
                bool bAddCustom = setting.AccessLevel == DataTypes.AccessLevel.Custom;
                args.Items = CreateGridComboData(setting.SecuritySettingType, bAddCustom, false);
                args.ItemData = CreateGridComboData(setting.SecuritySettingType, bAddCustom, true);
            }
        }

        private void m_grid_ColumnsResized(object sender, EventArgs args)
        {
            // Keeps the summary combo over the access column, with the label 5 pixels to its left.
            // With the grid at Left 1 and a first column 270 wide, the combo moves to 271 and a
            // 200-wide label to 66.
            m_comboBoxAccess.Left = m_grid.Left + m_grid.GetColumnWidth(0);
            m_labelAccess.Left = m_comboBoxAccess.Left - 5 - m_labelAccess.Width;
            m_comboBoxAccess.Width = m_grid.GetColumnWidth(1);
        }

        private void m_grid_EnterCell(object sender, CellEventArgs e)
        {
            SecuritySetting setting = null;
            if (e.Row >= 0)
            {
                // Rows past the end of the list, which occur because the grid holds 500 rows, show
                // the help of the last non-empty row instead; negative rows change nothing.
                if (e.Row < CurrentSettings.Count)
                {
                    setting = CurrentSettings[e.Row] as SecuritySetting;
                    m_labelMsg.Text = setting != null ? setting.HelpText : "";
                }
                else if (m_grid.NonEmptyRows > 0)
                {
                    setting = CurrentSettings[m_grid.NonEmptyRows - 1] as SecuritySetting;
                    m_labelMsg.Text = setting != null ? setting.HelpText : "";
                }
            }
        }

        private void m_comboBoxAccess_Enter(object sender, System.EventArgs e)
        {
            // Update the message to show the combo box info.
            m_labelMsg.Text = m_comboBoxAccessHelpText;
        }

        /// <summary>
        /// When the grid gains focus, replays EnterCell for the selected row so the help text
        /// matches it; column 0 is passed, but that handler uses only the row.
        /// </summary>
        private void m_grid_Enter(object sender, EventArgs e)
        {
            int row = m_grid.SelectedRow;
            if (row >= 0 && row < m_grid.NonEmptyRows)
            {
                CellEventArgs args = new CellEventArgs(row, 0);
                this.m_grid_EnterCell(null, args);
            }
        }

        /// <summary>
        /// When focus leaves the control, reset the message.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            // Show the generic help text.
            m_labelMsg.Text = m_genericHelpText;
            base.OnLeave (e);
        }

        private System.Windows.Forms.TextBox m_labelMsg;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The order matches the combo positions: the constructor adds Full at 0 and None at 1, and
        /// Custom is appended at 2.
        /// </summary>
        private enum AccessComboItems
        {
            Full,
            None,
            Custom
        };

        /// <summary>
        /// Values start at 1, so code that indexes grid columns subtracts one.
        /// </summary>
        private enum GridColumn
        {
            TaskArea = 1,
            AccessLevel = 2
        };

        // We allot a max of 8 lines of space for the description
        private const int m_maxLinesForDescription = 8;

        private void m_labelMsg_TextChanged(object sender, System.EventArgs e)
        {
            // Text with more than 8 lines, such as a 9-line help text, gets a vertical scroll bar;
            // 8 lines or fewer hide it.
            m_labelMsg.ScrollBars = m_labelMsg.Lines.Length > m_maxLinesForDescription ? ScrollBars.Vertical : ScrollBars.None;
        }
    }
}
