using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.RalnefenGridView;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;


namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class SelectCompanyPageControl
    {
        private System.Windows.Forms.Label lblCompanyFileNameValue;
        private Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid m_gridCompany;
        private System.Windows.Forms.Label lblVersionValue;
        private System.Windows.Forms.Label lblLastDateOpenedValue;
        private System.Windows.Forms.Label lblCompanyFolderValue;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCompanyPageControl));
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            this.lblCompanyFileNameValue = new System.Windows.Forms.Label();
            this.m_gridCompany = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
            this.colCompanyFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompanyFolderName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastDateOpened = new Sage.Zenvato.UI.Controls.RalnefenGridView.ZenvatoDateTimePickerGridColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblVersionValue = new System.Windows.Forms.Label();
            this.lblLastDateOpenedValue = new System.Windows.Forms.Label();
            this.lblCompanyFolderValue = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblLastDateOpened = new System.Windows.Forms.Label();
            this.lblCompanyFolder = new System.Windows.Forms.Label();
            this.lblCompanyFileName = new System.Windows.Forms.Label();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.m_searchIcon = new System.Windows.Forms.PictureBox();
            this.lblSearchMessage = new System.Windows.Forms.Label();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.btnBrowse = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_searchIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // lblCompanyFileNameValue
            // 
            this.lblCompanyFileNameValue.AutoSize = true;
            this.lblCompanyFileNameValue.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyFileNameValue.Location = new System.Drawing.Point(157, 278);
            this.lblCompanyFileNameValue.Name = "lblCompanyFileNameValue";
            this.lblCompanyFileNameValue.Size = new System.Drawing.Size(0, 13);
            this.lblCompanyFileNameValue.TabIndex = 86;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblCompanyFileNameValue, null);
            // 
            // m_gridCompany
            // 
            this.m_gridCompany.AllowUserToAddRows = false;
            this.m_gridCompany.AllowUserToDeleteRows = false;
            this.m_gridCompany.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_gridCompany.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.m_gridCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_gridCompany.AutofillColumns = true;
            this.m_gridCompany.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_gridCompany.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_gridCompany.ColumnHeadersHeight = 21;
            this.m_gridCompany.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_gridCompany.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCompanyFileName,
            this.colCompanyFolderName,
            this.colLastDateOpened,
            this.colVersion});
            this.m_gridCompany.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_gridCompany.Location = new System.Drawing.Point(27, 54);
            this.m_gridCompany.MultiSelect = false;
            this.m_gridCompany.Name = "m_gridCompany";
            this.m_gridCompany.PaintOurBackgroundGridLines = true;
            this.m_gridCompany.ReadOnly = true;
            this.m_gridCompany.ReadOnlyCellsGetFocus = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_gridCompany.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_gridCompany.RowHeadersVisible = false;
            this.m_gridCompany.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.m_gridCompany.RowTemplate.Height = 21;
            this.m_gridCompany.Selectable = true;
            this.m_gridCompany.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridCompany.Size = new System.Drawing.Size(573, 142);
            this.m_gridCompany.TabIndex = 2;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_gridCompany, null);
            this.m_gridCompany.UseGridNameForAutomationID = false;
            this.m_gridCompany.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.m_gridCompany_RowsAdded);
            this.m_gridCompany.SelectionChanged += new System.EventHandler(this.m_gridCompany_SelectionChanged);
            // 
            // colCompanyFileName
            // 
            this.colCompanyFileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.NullValue = null;
            this.colCompanyFileName.DefaultCellStyle = dataGridViewCellStyle4;
            this.colCompanyFileName.FillWeight = 98F;
            this.colCompanyFileName.HeaderText = "Company File Name";
            this.colCompanyFileName.Name = "colCompanyFileName";
            this.colCompanyFileName.ReadOnly = true;
            this.colCompanyFileName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colCompanyFolderName
            // 
            this.colCompanyFolderName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colCompanyFolderName.FillWeight = 160F;
            this.colCompanyFolderName.HeaderText = "Folder";
            this.colCompanyFolderName.Name = "colCompanyFolderName";
            this.colCompanyFolderName.ReadOnly = true;
            // 
            // colLastDateOpened
            // 
            this.colLastDateOpened.AnnuallyBoldedDates = new System.DateTime[0];
            this.colLastDateOpened.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colLastDateOpened.BoldedDates = new System.DateTime[0];
            this.colLastDateOpened.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colLastDateOpened.ControlValidationMode = ValidationMode.ValidateNextControlExit;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "G";
            dataGridViewCellStyle8.NullValue = null;
            this.colLastDateOpened.DefaultCellStyle = dataGridViewCellStyle8;
            this.colLastDateOpened.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.colLastDateOpened.EditDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.colLastDateOpened.FillWeight = 88F;
            this.colLastDateOpened.HeaderText = "Last Date Opened";
            this.colLastDateOpened.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.colLastDateOpened.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.colLastDateOpened.MonthlyBoldedDates = new System.DateTime[0];
            this.colLastDateOpened.Name = "colLastDateOpened";
            this.colLastDateOpened.PromptColor = System.Drawing.SystemColors.GrayText;
            this.colLastDateOpened.ReadOnly = true;
            this.colLastDateOpened.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colVersion
            // 
            this.colVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colVersion.FillWeight = 60F;
            this.colVersion.HeaderText = "Version";
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            // 
            // lblVersionValue
            // 
            this.lblVersionValue.AutoSize = true;
            this.lblVersionValue.BackColor = System.Drawing.Color.Transparent;
            this.lblVersionValue.Location = new System.Drawing.Point(157, 353);
            this.lblVersionValue.Name = "lblVersionValue";
            this.lblVersionValue.Size = new System.Drawing.Size(0, 13);
            this.lblVersionValue.TabIndex = 81;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblVersionValue, null);
            // 
            // lblLastDateOpenedValue
            // 
            this.lblLastDateOpenedValue.AutoSize = true;
            this.lblLastDateOpenedValue.BackColor = System.Drawing.Color.Transparent;
            this.lblLastDateOpenedValue.Location = new System.Drawing.Point(157, 328);
            this.lblLastDateOpenedValue.Name = "lblLastDateOpenedValue";
            this.lblLastDateOpenedValue.Size = new System.Drawing.Size(0, 13);
            this.lblLastDateOpenedValue.TabIndex = 80;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblLastDateOpenedValue, null);
            // 
            // lblCompanyFolderValue
            // 
            this.lblCompanyFolderValue.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyFolderValue.Location = new System.Drawing.Point(157, 303);
            this.lblCompanyFolderValue.Name = "lblCompanyFolderValue";
            this.lblCompanyFolderValue.Size = new System.Drawing.Size(443, 37);
            this.lblCompanyFolderValue.TabIndex = 79;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblCompanyFolderValue, null);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(113, 353);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(46, 13);
            this.lblVersion.TabIndex = 77;
            this.lblVersion.Text = "Version:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblVersion, null);
            // 
            // lblLastDateOpened
            // 
            this.lblLastDateOpened.AutoSize = true;
            this.lblLastDateOpened.BackColor = System.Drawing.Color.Transparent;
            this.lblLastDateOpened.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastDateOpened.Location = new System.Drawing.Point(61, 328);
            this.lblLastDateOpened.Name = "lblLastDateOpened";
            this.lblLastDateOpened.Size = new System.Drawing.Size(98, 13);
            this.lblLastDateOpened.TabIndex = 76;
            this.lblLastDateOpened.Text = "Last Date Opened:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblLastDateOpened, null);
            // 
            // lblCompanyFolder
            // 
            this.lblCompanyFolder.AutoSize = true;
            this.lblCompanyFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyFolder.Location = new System.Drawing.Point(70, 303);
            this.lblCompanyFolder.Name = "lblCompanyFolder";
            this.lblCompanyFolder.Size = new System.Drawing.Size(89, 13);
            this.lblCompanyFolder.TabIndex = 75;
            this.lblCompanyFolder.Text = "Company Folder:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblCompanyFolder, null);
            // 
            // lblCompanyFileName
            // 
            this.lblCompanyFileName.AutoSize = true;
            this.lblCompanyFileName.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyFileName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyFileName.Location = new System.Drawing.Point(54, 278);
            this.lblCompanyFileName.Name = "lblCompanyFileName";
            this.lblCompanyFileName.Size = new System.Drawing.Size(105, 13);
            this.lblCompanyFileName.TabIndex = 74;
            this.lblCompanyFileName.Text = "Company File Name:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblCompanyFileName, null);
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.AutoSize = true;
            this.lblSubTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSubTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubTitle.Location = new System.Drawing.Point(25, 253);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(134, 13);
            this.lblSubTitle.TabIndex = 73;
            this.lblSubTitle.Text = "Convert this company:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblSubTitle, null);
            // 
            // m_searchIcon
            // 
            this.m_searchIcon.BackColor = System.Drawing.Color.Transparent;
            this.m_searchIcon.Image = ((System.Drawing.Image)(resources.GetObject("m_searchIcon.Image")));
            this.m_searchIcon.Location = new System.Drawing.Point(26, 216);
            this.m_searchIcon.Name = "m_searchIcon";
            this.m_searchIcon.Size = new System.Drawing.Size(22, 22);
            this.m_searchIcon.TabIndex = 87;
            this.m_searchIcon.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_searchIcon, null);
            // 
            // lblSearchMessage
            // 
            this.lblSearchMessage.AutoSize = true;
            this.lblSearchMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblSearchMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearchMessage.Location = new System.Drawing.Point(54, 219);
            this.lblSearchMessage.Name = "lblSearchMessage";
            this.lblSearchMessage.Size = new System.Drawing.Size(193, 13);
            this.lblSearchMessage.TabIndex = 88;
            this.lblSearchMessage.Text = "Searching for QuickBooks companies...";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblSearchMessage, null);
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "The following QuickBooks companies that are supported by this conversion were found" +
                " on your local hard drive. Select the company you want to convert to Sage 50. If" +
                " your company is not listed, click ";
            hotSpotInfo2.Bold = true;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Browse";
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = ".";
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2,
        hotSpotInfo3};
            this.zenvatoLabel1.Location = new System.Drawing.Point(17, 17);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(590, 31);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 91;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(522, 218);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(77, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.btnBrowse, null);
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox1.ImageKey = "pause.gif";
            this.checkBox1.Location = new System.Drawing.Point(431, 218);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(85, 23);
            this.checkBox1.TabIndex = 92;
            this.checkBox1.Text = "Pause Search";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.checkBox1, null);
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // SelectCompanyPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.lblSearchMessage);
            this.Controls.Add(this.lblCompanyFileNameValue);
            this.Controls.Add(this.m_gridCompany);
            this.Controls.Add(this.lblVersionValue);
            this.Controls.Add(this.lblLastDateOpenedValue);
            this.Controls.Add(this.lblCompanyFolderValue);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblLastDateOpened);
            this.Controls.Add(this.lblCompanyFolder);
            this.Controls.Add(this.lblCompanyFileName);
            this.Controls.Add(this.lblSubTitle);
            this.Controls.Add(this.m_searchIcon);
            this.Name = "SelectCompanyPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.m_searchIcon, 0);
            this.Controls.SetChildIndex(this.lblSubTitle, 0);
            this.Controls.SetChildIndex(this.lblCompanyFileName, 0);
            this.Controls.SetChildIndex(this.lblCompanyFolder, 0);
            this.Controls.SetChildIndex(this.lblLastDateOpened, 0);
            this.Controls.SetChildIndex(this.lblVersion, 0);
            this.Controls.SetChildIndex(this.lblCompanyFolderValue, 0);
            this.Controls.SetChildIndex(this.lblLastDateOpenedValue, 0);
            this.Controls.SetChildIndex(this.lblVersionValue, 0);
            this.Controls.SetChildIndex(this.m_gridCompany, 0);
            this.Controls.SetChildIndex(this.lblCompanyFileNameValue, 0);
            this.Controls.SetChildIndex(this.lblSearchMessage, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.btnBrowse, 0);
            this.Controls.SetChildIndex(this.checkBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_searchIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblLastDateOpened;
        private System.Windows.Forms.Label lblCompanyFolder;
        private System.Windows.Forms.Label lblCompanyFileName;
        private System.Windows.Forms.Label lblSubTitle;
        private System.Windows.Forms.PictureBox m_searchIcon;
        private System.Windows.Forms.Label lblSearchMessage;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
        private Sage.Zenvato.UI.Controls.ZenvatoButton btnBrowse;
        private System.Windows.Forms.CheckBox checkBox1;
		private DataGridViewTextBoxColumn colCompanyFileName;
		private DataGridViewTextBoxColumn colCompanyFolderName;
		private ZenvatoDateTimePickerGridColumn colLastDateOpened;
		private DataGridViewTextBoxColumn colVersion;

    }
}
