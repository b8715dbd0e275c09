/*
 * Lets the user choose a folder, lists the company entries found in it in a grid, and opens the
 * one they pick. The path text box holds the folder: loading the form, browsing and leaving the
 * box all read it and refill the grid through UpdateCompanyList. Opening goes through two handlers
 * that ask the base dialog to set Selected and close with OK only when it is non-null.
 * UseLocalLogin records which open choice was used. Enter and double-click in the grid go to
 * whichever open button is enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.Open;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.Open;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.RalnefenGridView;

namespace Sage.Zenvato.UI.Open
{
    public class OpenCompanyDirectoryDialog : BaseCompanyDialog
    {

        #region Constructor
        public OpenCompanyDirectoryDialog()
        {
            InitializeComponent();
            // With auto-generation off, the grid shows only the four designer columns, each bound
            // by its DataPropertyName.
            gridCompanies.AutoGenerateColumns = false;
            // Passes this grid to the base dialog through its CompanyGrid property.
            this.CompanyGrid = this.gridCompanies;
            // Replaces the text NullValue that the designer puts on the icon column, the first
            // column.
            gridCompanies.Columns[0].DefaultCellStyle.NullValue = null;
            HelpLevel = HELP_ID;
            // Wired here rather than in the designer; Enter opens the selection and other keys go
            // to GridKeyDown.
            gridCompanies.KeyDown += new KeyEventHandler(gridCompanies_KeyDown);
        }
        #endregion
        #region Properties

        /// <summary>
        /// Current folder container
        /// </summary>
        public string Path
        {
            get
            {
                return this.boxPath.Text;
            }
            set
            {
                // The DirectoryInfo is built only so that a malformed path throws before the box
                // changes. On failure the message is logged and the box keeps its old text.
                try
                {
                    System.IO.DirectoryInfo temp = new System.IO.DirectoryInfo(value);
                    // GetFullPath makes a relative value absolute against the current directory.
                    // Setting Path does not refresh the grid, so callers follow it with
                    // UpdateCompanyList.
                    boxPath.Text = System.IO.Path.GetFullPath(value);
                }
                catch(Exception exc)
                {
                    ZenvatoErrorLog.Write(0, exc.Message);
                }
            }
        }

        public CompanyInclude Includes { get; set; }

        /// <summary>
        /// Set by the open handlers: true only after the drop-down menu item is used.
        /// </summary>
        public bool UseLocalLogin { get; private set; }

        /// <summary>
        /// Exactly one of the two open buttons is shown and enabled at a time. Reading this returns
        /// whether the split button is visible.
        /// </summary>
        public bool LocalLoginOptionEnabled
        {
            get
            {
                return btnOpenSplitButton.Visible;
            }
            set
            {
                btnOpenSplitButton.Visible = value;
                btnOpenSplitButton.Enabled = value;
                btnOpenButton.Visible = !value;
                btnOpenButton.Enabled = !value;
            }
        }
        #endregion

        #region Protected and private Methods
        /// <summary>
        /// A folder that does not exist, including an empty box, produces a warning and leaves the
        /// grid as it was.
        /// </summary>
        private void UpdateCompanyList()
        {
            UIHelper.CallWithWaitCursor(() =>
            {
                string path = this.boxPath.Text;

                if (System.IO.Directory.Exists(path))
                {
                    //Fill in the list
                    DirectoryCompanyPathList directory = new DirectoryCompanyPathList(path, this.Includes);
                    SetCompanyList(directory.GetCompanyPaths());
                }
                else
                {
                    MessageBox.Show(ResourceManager.Instance.GetString("OpenCompany.InvalidPath"),
                        ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
            });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A Path set by the caller before showing is kept; an empty path falls back to the
            // data folder. Either is listed at once.
            if (string.IsNullOrWhiteSpace(this.Path))
            {
                this.Path = ZenvatoPaths.DataPath;
            }
            UpdateCompanyList();

            // Applied after the list is filled so alternate rows get the grey back colour.
            gridCompanies.AlternatingRowsDefaultCellStyle.BackColor = MetroResources.ALTGREY_BACK_COLOR;
            gridCompanies.Focus();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Centring waits until the form is shown, after the base handler runs.
            CenterToScreen();
        }
        #endregion

        #region Events
        private void btnSelect_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = ResourceManager.Instance.GetString("Sage.Zenvato.UI.OpenBrowse");
            // The browser opens at the current path; if it is cancelled, neither the path nor the
            // list changes.
            fd.SelectedPath = this.boxPath.Text;
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Path = fd.SelectedPath;
                UpdateCompanyList();
            }

        }

        private void btnOpenSplitButton_ButtonClick(object sender, EventArgs e)
        {
            // The flag is set before SetSelected, so it records the button used even when nothing
            // is selected.
            this.UseLocalLogin = false;
            SetSelected();
            if (Selected == null)
            {
                ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("OpenCompany.SelectCompany"));
                // A result of None keeps the modal dialog open so the user can pick a row.
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        private void menuItemOpenLocal_Click(object sender, EventArgs e)
        {
            this.UseLocalLogin = true;
            SetSelected();
            if (Selected == null)
            {
                ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("OpenCompany.SelectCompany"));
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Event Handler: Grid Key Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridCompanies_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter clicks whichever open button is enabled, so it follows
            // LocalLoginOptionEnabled.
            if (e.KeyCode == Keys.Return)
            {
                if (btnOpenSplitButton.Enabled)
                    btnOpenSplitButton.PerformButtonClick();
                else if (btnOpenButton.Enabled)
                    btnOpenButton.PerformClick();
            }
            else
                GridKeyDown(e);
        }

        /// <summary>Event Handler: Help clicked</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // Shows help for the HelpLevel set in the constructor, then moves this dialog behind
            // other windows.
            ShowOurHelp(this.Handle.ToInt32(), HelpLevel);
            this.SendToBack();
        }

        /// <summary>
        /// Invokes the network share dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNetwork_Click(object sender, System.EventArgs e)
        {
            ShareCollection.ShowNetworkShareDialog(this.Handle);
        }

        private void gridCompanies_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header, so double-clicking a header opens nothing.
            if (e.RowIndex == -1) return;
            if (btnOpenSplitButton.Enabled)
                btnOpenSplitButton.PerformButtonClick();
            else if (btnOpenButton.Enabled)
                btnOpenButton.PerformClick();
        }

        private void boxPath_Leave(object sender, EventArgs e)
        {
            // A typed path takes effect only when focus leaves the box.
            this.UpdateCompanyList();
        }

        private void boxPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter is turned into Tab, which moves focus away so Leave fires and the list
                // refreshes.
                System.Windows.Forms.SendKeys.Send("\t");
            }
        }
        #endregion

        #region Implementation
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both open buttons use the same Click handler, so they behave alike. The plain button
        /// starts hidden and disabled, so the split button is used until LocalLoginOptionEnabled is
        /// set false.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gridCompanies = new BaseRalnefenGrid();
            this.SageDrive = new System.Windows.Forms.DataGridViewImageColumn();
            this.colCompanyName = new RalnefenGridTextboxColumn();
            this.colLastModified = new RalnefenGridTextboxColumn();
            this.colDirectory = new RalnefenGridTextboxColumn();
            this.btnNetwork = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.toolStripOpen = new System.Windows.Forms.ToolStrip();
            this.btnOpenSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.btnOpenButton = new System.Windows.Forms.ToolStripButton();
            this.menuItemOpenLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.boxPath = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolStripOpen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCompanies)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(559, 31);
            this.m_advisorNotificationIcon.OnModalWindow = true;
            // 
            // gridCompanies
            // 
            this.gridCompanies.AllowUserToAddRows = false;
            this.gridCompanies.AllowUserToDeleteRows = false;
            this.gridCompanies.AllowUserToResizeRows = false;
            this.gridCompanies.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gridCompanies.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridCompanies.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridCompanies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridCompanies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SageDrive,
            this.colCompanyName,
            this.colLastModified,
            this.colDirectory});
            this.gridCompanies.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridCompanies.Location = new System.Drawing.Point(12, 42);
            this.gridCompanies.MultiSelect = false;
            this.gridCompanies.Name = "gridCompanies";
            this.gridCompanies.ReadOnly = true;
            this.gridCompanies.RowHeadersVisible = false;
            this.gridCompanies.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridCompanies.Selectable = true;
            this.gridCompanies.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridCompanies.ShowEditingIcon = false;
            this.gridCompanies.Size = new System.Drawing.Size(676, 284);
            this.gridCompanies.TabIndex = 0;
            this.gridCompanies.UseGridNameForAutomationID = false;
            this.gridCompanies.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridCompanies_CellDoubleClick);
            // 
            // SageDrive
            // 
            this.SageDrive.DataPropertyName = "SageDriveIcon";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "System.Drawing.Bitmap";
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            this.SageDrive.DefaultCellStyle = dataGridViewCellStyle1;
            this.SageDrive.HeaderText = "";
            this.SageDrive.MinimumWidth = 25;
            this.SageDrive.Name = "SageDrive";
            this.SageDrive.ReadOnly = true;
            this.SageDrive.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SageDrive.Width = 25;
            // 
            // colCompanyName
            // 
            this.colCompanyName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCompanyName.DataPropertyName = "Name";
            this.colCompanyName.EditControlSize = new System.Drawing.Size(180, 20);
            this.colCompanyName.HeaderText = "Company Name";
            this.colCompanyName.MinimumWidth = 70;
            this.colCompanyName.Name = "colCompanyName";
            this.colCompanyName.PromptColor = System.Drawing.SystemColors.GrayText;
            this.colCompanyName.ReadOnly = true;
            this.colCompanyName.Width = 215;
            // 
            // colLastModified
            // 
            this.colLastModified.DataPropertyName = "LastModified";
            this.colLastModified.EditControlSize = new System.Drawing.Size(100, 20);
            this.colLastModified.HeaderText = "Last Modified";
            this.colLastModified.MinimumWidth = 70;
            this.colLastModified.Name = "colLastModified";
            this.colLastModified.PromptColor = System.Drawing.SystemColors.GrayText;
            this.colLastModified.ReadOnly = true;
            this.colLastModified.Width = 115;
            // 
            // colDirectory
            // 
            this.colDirectory.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDirectory.DataPropertyName = "Path";
            this.colDirectory.EditControlSize = new System.Drawing.Size(100, 20);
            this.colDirectory.HeaderText = "Directory";
            this.colDirectory.MinimumWidth = 140;
            this.colDirectory.Name = "colDirectory";
            this.colDirectory.PromptColor = System.Drawing.SystemColors.GrayText;
            this.colDirectory.ReadOnly = true;
            // 
            // btnNetwork
            // 
            this.btnNetwork.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnNetwork.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnNetwork.Location = new System.Drawing.Point(696, 304);
            this.btnNetwork.Name = "btnNetwork";
            this.btnNetwork.Size = new System.Drawing.Size(75, 23);
            this.btnNetwork.TabIndex = 4;
            this.btnNetwork.Text = "Network...";
            this.btnNetwork.UseVisualStyleBackColor = true;
            this.btnNetwork.Click += new System.EventHandler(this.btnNetwork_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnClose.Location = new System.Drawing.Point(696, 115);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // toolStripOpen
            // 
            this.toolStripOpen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.toolStripOpen.AutoSize = false;
            this.toolStripOpen.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripOpen.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripOpen.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.toolStripOpen.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripOpen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpenSplitButton,
            this.btnOpenButton});
            this.toolStripOpen.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripOpen.Location = new System.Drawing.Point(696, 62);
            this.toolStripOpen.Name = "toolStripOpen";
            this.toolStripOpen.Renderer = new RoundedButtonToolStripRenderer();
            this.toolStripOpen.Size = new System.Drawing.Size(77, 25);
            this.toolStripOpen.TabIndex = 1;
            this.toolStripOpen.Text = "toolStripOpen";

            this.toolStripOpen.ShowItemToolTips = false;
            // 
            // btnOpenButton
            // 
            this.btnOpenButton.AutoSize = false;
            this.btnOpenButton.ToolTipText = "";
            this.btnOpenButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnOpenButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnOpenButton.Name = "btnOpenButton";
            this.btnOpenButton.Size = new System.Drawing.Size(75, 23);
            this.btnOpenButton.Text = "Open";
            this.btnOpenButton.Visible = false;
            this.btnOpenButton.Enabled = false;
            this.btnOpenButton.Click += new System.EventHandler(this.btnOpenSplitButton_ButtonClick);
            // 
            // btnOpenSplitButton
            // 
            this.btnOpenSplitButton.AutoSize = false;
            this.btnOpenSplitButton.ToolTipText = "";
            this.btnOpenSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnOpenSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOpenLocal});
            this.btnOpenSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenSplitButton.Name = "btnOpenSplitButton";
            this.btnOpenSplitButton.Size = new System.Drawing.Size(75, 23);
            this.btnOpenSplitButton.Text = "Open";
            this.btnOpenSplitButton.ButtonClick += new System.EventHandler(this.btnOpenSplitButton_ButtonClick);
            // 
            // menuItemOpenLocal
            // 
            this.menuItemOpenLocal.Name = "menuItemOpenLocal";
            this.menuItemOpenLocal.Size = new System.Drawing.Size(220, 22);
            this.menuItemOpenLocal.Text = "Open using local credentials";
            this.menuItemOpenLocal.Click += new System.EventHandler(this.menuItemOpenLocal_Click);
            // 
            // boxPath
            // 
            this.boxPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
            | System.Windows.Forms.AnchorStyles.Right;
            this.boxPath.Location = new System.Drawing.Point(12, 14);
            this.boxPath.Name = "boxPath";
            this.boxPath.Size = new System.Drawing.Size(595, 22);
            this.boxPath.TabIndex = 5;
            this.boxPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.boxPath_KeyDown);
            this.boxPath.Leave += new System.EventHandler(this.boxPath_Leave);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSelect.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnSelect.Location = new System.Drawing.Point(613, 14);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 6;
            this.btnSelect.Text = "Browse...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnHelp.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnHelp.Location = new System.Drawing.Point(696, 165);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // OpenCompanyDirectoryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(783, 341);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.boxPath);
            this.Controls.Add(this.btnNetwork);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.toolStripOpen);
            this.Controls.Add(this.gridCompanies);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(799, 380);
            this.Name = "OpenCompanyDirectoryDialog";
            this.Text = "Open Company";
            this.Controls.SetChildIndex(this.gridCompanies, 0);
            this.Controls.SetChildIndex(this.toolStripOpen, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.btnNetwork, 0);
            this.Controls.SetChildIndex(this.boxPath, 0);
            this.Controls.SetChildIndex(this.btnSelect, 0);
            this.Controls.SetChildIndex(this.btnHelp, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.toolStripOpen.ResumeLayout(false);
            this.toolStripOpen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCompanies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Constants
        /// <summary>
        /// Assigned to HelpLevel in the constructor and passed on when Help is clicked.
        /// </summary>
        private const int HELP_ID = 155;
        #endregion

        #region Private Fields
        private System.ComponentModel.IContainer components;
        private BaseRalnefenGrid gridCompanies;
        private System.Windows.Forms.DataGridViewImageColumn SageDrive;
        private RalnefenGridTextboxColumn colCompanyName;
        private RalnefenGridTextboxColumn colLastModified;
        private RalnefenGridTextboxColumn colDirectory;
        private System.Windows.Forms.Button btnNetwork;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ToolStrip toolStripOpen;
        private System.Windows.Forms.ToolStripSplitButton btnOpenSplitButton;
        private System.Windows.Forms.ToolStripButton btnOpenButton;
        private ToolStripMenuItem menuItemOpenLocal;
        private TextBox boxPath;
        private Button btnSelect;
        private Button btnHelp;
        #endregion
    }
}
