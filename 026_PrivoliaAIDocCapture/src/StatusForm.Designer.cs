namespace Privolia.AIDocCapture
{
    partial class StatusForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_closeButton = new Privolia.UI.Controls.General.GreenButton();
            this.m_errorTextLabel = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_statusSummaryIconPanel = new System.Windows.Forms.PictureBox();
            this.m_statusSummaryLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_summaryListHeading = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_summaryListHeadingPanel = new System.Windows.Forms.Panel();
            this.m_separatorLine = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.m_summaryListPanel = new System.Windows.Forms.DataGridView();
            this.icon = new System.Windows.Forms.DataGridViewImageColumn();
            this.summary = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusSummaryIconPanel)).BeginInit();
            this.m_summaryListHeadingPanel.SuspendLayout();
            this.m_statusSummaryLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_summaryListPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // m_closeButton
            // 
            this.m_closeButton.AutoEllipsis = true;
            this.m_closeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(235)))), ((int)(((byte)(237)))));
            this.m_closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_closeButton.Font = new System.Drawing.Font("Segoe UI Semibold", 9.25F);
            this.m_closeButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(93)))));
            this.m_closeButton.Location = new System.Drawing.Point(500, 56);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(63, 32);
            this.m_closeButton.TabIndex = 10;
            this.m_closeButton.Text = "Close";
            this.m_closeButton.UseVisualStyleBackColor = false;
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
            // 
            // m_errorTextLabel
            // 
            this.m_errorTextLabel.AutoSize = true;
            this.m_errorTextLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_errorTextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
            hotSpotInfo1.Value = "{0} files cannot be selected";
            this.m_errorTextLabel.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_errorTextLabel.Location = new System.Drawing.Point(42, 0);
            this.m_errorTextLabel.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.m_errorTextLabel.Name = "m_errorTextLabel";
            this.m_errorTextLabel.Size = new System.Drawing.Size(153, 30);
            this.m_errorTextLabel.StatusString = null;
            this.m_errorTextLabel.TabIndex = 3;
            this.m_errorTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_statusSummaryIconPanel
            // 
            this.m_statusSummaryIconPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_statusSummaryIconPanel.Location = new System.Drawing.Point(3, 3);
            this.m_statusSummaryIconPanel.Name = "m_statusSummaryIconPanel";
            this.m_statusSummaryIconPanel.Size = new System.Drawing.Size(24, 24);
            this.m_statusSummaryIconPanel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_statusSummaryIconPanel.TabIndex = 4;
            this.m_statusSummaryIconPanel.TabStop = false;
            // 
            // m_statusSummaryLayoutPanel
            // 
            this.m_statusSummaryLayoutPanel.Controls.Add(this.m_statusSummaryIconPanel);
            this.m_statusSummaryLayoutPanel.Controls.Add(this.m_errorTextLabel);
            this.m_statusSummaryLayoutPanel.Location = new System.Drawing.Point(16, 16);
            this.m_statusSummaryLayoutPanel.Name = "m_statusSummaryLayoutPanel";
            this.m_statusSummaryLayoutPanel.Size = new System.Drawing.Size(547, 38);
            this.m_statusSummaryLayoutPanel.TabIndex = 11;
            // 
            // m_summaryListHeading
            // 
            this.m_summaryListHeading.AutoEllipsis = true;
            this.m_summaryListHeading.BackColor = System.Drawing.Color.Silver;
            this.m_summaryListHeading.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
            hotSpotInfo2.Value = "Upload summary";
            this.m_summaryListHeading.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_summaryListHeading.Location = new System.Drawing.Point(13, 2);
            this.m_summaryListHeading.Name = "m_summaryListHeading";
            this.m_summaryListHeading.Size = new System.Drawing.Size(515, 22);
            this.m_summaryListHeading.StatusString = null;
            this.m_summaryListHeading.TabIndex = 7;
            this.m_summaryListHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_summaryListHeadingPanel
            // 
            this.m_summaryListHeadingPanel.BackColor = System.Drawing.Color.Silver;
            this.m_summaryListHeadingPanel.Controls.Add(this.m_summaryListHeading);
            this.m_summaryListHeadingPanel.Location = new System.Drawing.Point(16, 123);
            this.m_summaryListHeadingPanel.Name = "m_summaryListHeadingPanel";
            this.m_summaryListHeadingPanel.Size = new System.Drawing.Size(547, 24);
            this.m_summaryListHeadingPanel.TabIndex = 8;
            // 
            // m_separatorLine
            // 
            this.m_separatorLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = default(Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType);
            hotSpotInfo3.Value = "";
            this.m_separatorLine.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_separatorLine.Location = new System.Drawing.Point(0, 104);
            this.m_separatorLine.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_separatorLine.Name = "m_separatorLine";
            this.m_separatorLine.Size = new System.Drawing.Size(580, 3);
            this.m_separatorLine.StatusString = null;
            this.m_separatorLine.TabIndex = 9;
            // 
            // m_summaryListPanel
            // 
            this.m_summaryListPanel.AllowUserToAddRows = false;
            this.m_summaryListPanel.AllowUserToDeleteRows = false;
            this.m_summaryListPanel.AllowUserToResizeColumns = false;
            this.m_summaryListPanel.AllowUserToResizeRows = false;
            this.m_summaryListPanel.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.m_summaryListPanel.BackgroundColor = System.Drawing.Color.White;
            this.m_summaryListPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_summaryListPanel.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.m_summaryListPanel.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_summaryListPanel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_summaryListPanel.ColumnHeadersVisible = false;
            this.m_summaryListPanel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.icon,
            this.summary});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 3);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_summaryListPanel.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_summaryListPanel.EnableHeadersVisualStyles = false;
            this.m_summaryListPanel.Location = new System.Drawing.Point(16, 150);
            this.m_summaryListPanel.MaximumSize = new System.Drawing.Size(547, 345);
            this.m_summaryListPanel.MinimumSize = new System.Drawing.Size(547, 1);
            this.m_summaryListPanel.MultiSelect = false;
            this.m_summaryListPanel.Name = "m_summaryListPanel";
            this.m_summaryListPanel.ReadOnly = true;
            this.m_summaryListPanel.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_summaryListPanel.RowHeadersVisible = false;
            this.m_summaryListPanel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.m_summaryListPanel.Size = new System.Drawing.Size(547, 1);
            this.m_summaryListPanel.TabIndex = 15;
            this.m_summaryListPanel.TabStop = false;
            this.m_summaryListPanel.VirtualMode = true;
            this.m_summaryListPanel.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.m_summaryListPanel_CellPainting);
            this.m_summaryListPanel.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.m_summaryListPanel_CellStateChanged);
            this.m_summaryListPanel.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.m_summaryListPanel_CellValueNeeded);
            this.m_summaryListPanel.SelectionChanged += new System.EventHandler(this.m_summaryListPanel_SelectionChanged);
            // 
            // icon
            // 
            this.icon.HeaderText = "Icon";
            this.icon.MinimumWidth = 2;
            this.icon.Name = "icon";
            this.icon.ReadOnly = true;
            this.icon.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.icon.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.icon.Width = 13;
            // 
            // summary
            // 
            this.summary.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.summary.DefaultCellStyle = dataGridViewCellStyle2;
            this.summary.HeaderText = "Summary";
            this.summary.Name = "summary";
            this.summary.ReadOnly = true;
            this.summary.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // StatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 165);
            this.Controls.Add(this.m_summaryListPanel);
            this.Controls.Add(this.m_statusSummaryLayoutPanel);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_separatorLine);
            this.Controls.Add(this.m_summaryListHeadingPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "StatusForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UploadStatusForm";
            this.Shown += new System.EventHandler(this.StatusForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.m_statusSummaryIconPanel)).EndInit();
            this.m_summaryListHeadingPanel.ResumeLayout(false);
            this.m_statusSummaryLayoutPanel.ResumeLayout(false);
            this.m_statusSummaryLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_summaryListPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        protected Privolia.UI.Controls.General.GreenButton m_closeButton;
        protected System.Windows.Forms.FlowLayoutPanel m_actionButtonsLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
        protected Privolia.UI.Controls.General.GreenButton m_btnToggleDetails = new Privolia.UI.Controls.General.GreenButton();

        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_errorTextLabel;
        private System.Windows.Forms.PictureBox m_statusSummaryIconPanel;
        private System.Windows.Forms.FlowLayoutPanel m_statusSummaryLayoutPanel;
        private System.Windows.Forms.DataGridView m_summaryListPanel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_summaryListHeading;
        private System.Windows.Forms.Panel m_summaryListHeadingPanel;
        private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel m_separatorLine;
        private System.Windows.Forms.DataGridViewImageColumn icon;
        private System.Windows.Forms.DataGridViewTextBoxColumn summary;
    }
}
