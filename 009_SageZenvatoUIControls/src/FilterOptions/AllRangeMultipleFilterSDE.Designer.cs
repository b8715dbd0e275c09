namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	partial class AllRangeMultipleFilterSDE
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllRangeMultipleFilterSDE));
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_label_To = new ZenvatoLabel();
			this.m_label_From = new ZenvatoLabel();
			this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
			this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_radio_Multiple = new ZenvatoRadioButton();
			this.m_radio_All = new ZenvatoRadioButton();
			this.m_radio_Range = new ZenvatoRadioButton();
			this.m_multiIDSelector = new MultipleIDSelector();
			this.m_tableLayoutPanel.SuspendLayout();
			this.m_panel_RadioButtons.SuspendLayout();
			this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tableLayoutPanel
			// 
			this.m_tableLayoutPanel.ColumnCount = 7;
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.m_tableLayoutPanel.Controls.Add(this.m_label_To, 3, 3);
			this.m_tableLayoutPanel.Controls.Add(this.m_label_From, 1, 3);
			this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
			this.m_tableLayoutPanel.Controls.Add(this.m_multiIDSelector, 1, 5);
			this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			this.m_tableLayoutPanel.RowCount = 7;
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel.Size = new System.Drawing.Size(490, 235);
			this.m_tableLayoutPanel.TabIndex = 0;
			// 
			// m_label_To
			// 
			this.m_label_To.AutoSize = true;
			this.m_label_To.BackColor = System.Drawing.Color.Transparent;
			this.m_label_To.Dock = System.Windows.Forms.DockStyle.Fill;
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo1.Value = "To:  ";
			this.m_label_To.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo1};
			this.m_label_To.Location = new System.Drawing.Point(242, 40);
			this.m_label_To.Margin = new System.Windows.Forms.Padding(0);
			this.m_label_To.Name = "m_label_To";
			this.m_label_To.Size = new System.Drawing.Size(35, 23);
			this.m_label_To.StatusString = null;
			this.m_label_To.TabIndex = 3;
			this.m_label_To.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_label_From
			// 
			this.m_label_From.AutoSize = true;
			this.m_label_From.BackColor = System.Drawing.Color.Transparent;
			this.m_label_From.Dock = System.Windows.Forms.DockStyle.Fill;
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo2.Value = "From:  ";
			this.m_label_From.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo2};
			this.m_label_From.Location = new System.Drawing.Point(95, 40);
			this.m_label_From.Margin = new System.Windows.Forms.Padding(0);
			this.m_label_From.Name = "m_label_From";
			this.m_label_From.Size = new System.Drawing.Size(35, 23);
			this.m_label_From.StatusString = null;
			this.m_label_From.TabIndex = 1;
			this.m_label_From.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_panel_RadioButtons
			// 
			this.m_panel_RadioButtons.Controls.Add(this.m_tableLayoutPanel_RadioButtons);
			this.m_panel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel_RadioButtons.Location = new System.Drawing.Point(0, 5);
			this.m_panel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
			this.m_panel_RadioButtons.Name = "m_panel_RadioButtons";
			this.m_tableLayoutPanel.SetRowSpan(this.m_panel_RadioButtons, 5);
			this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 93);
			this.m_panel_RadioButtons.TabIndex = 0;
			// 
			// m_tableLayoutPanel_RadioButtons
			// 
			this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
			this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Multiple, 0, 4);
			this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_All, 0, 0);
			this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Range, 0, 2);
			this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
			this.m_tableLayoutPanel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
			this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
			this.m_tableLayoutPanel_RadioButtons.RowCount = 5;
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.m_tableLayoutPanel_RadioButtons.Size = new System.Drawing.Size(95, 93);
			this.m_tableLayoutPanel_RadioButtons.TabIndex = 0;
			// 
			// m_radio_Multiple
			// 
			this.m_radio_Multiple.AutoSize = true;
			this.m_radio_Multiple.Dock = System.Windows.Forms.DockStyle.Fill;
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = null;
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo3.Value = "One or &more";
			this.m_radio_Multiple.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo3};
			this.m_radio_Multiple.Location = new System.Drawing.Point(0, 71);
			this.m_radio_Multiple.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.m_radio_Multiple.Name = "m_radio_Multiple";
			this.m_radio_Multiple.Size = new System.Drawing.Size(95, 22);
			this.m_radio_Multiple.StatusString = null;
			this.m_radio_Multiple.TabIndex = 2;
			this.m_radio_Multiple.UseVisualStyleBackColor = true;
			this.m_radio_Multiple.CheckedChanged += new System.EventHandler(this.m_radio_Multiple_CheckedChanged);
			// 
			// m_radio_All
			// 
			this.m_radio_All.AutoSize = true;
			this.m_radio_All.Checked = true;
			this.m_radio_All.Dock = System.Windows.Forms.DockStyle.Fill;
			hotSpotInfo4.Color = null;
			hotSpotInfo4.HelpId = null;
			hotSpotInfo4.HoverColor = null;
			hotSpotInfo4.ID = null;
			hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo4.Value = "A&ll";
			this.m_radio_All.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo4};
			this.m_radio_All.Location = new System.Drawing.Point(0, 1);
			this.m_radio_All.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.m_radio_All.Name = "m_radio_All";
			this.m_radio_All.Size = new System.Drawing.Size(95, 22);
			this.m_radio_All.StatusString = null;
			this.m_radio_All.TabIndex = 0;
			this.m_radio_All.TabStop = true;
			this.m_radio_All.UseVisualStyleBackColor = true;
			this.m_radio_All.CheckedChanged += new System.EventHandler(this.m_radio_All_CheckedChanged);
			// 
			// m_radio_Range
			// 
			this.m_radio_Range.AutoSize = true;
			this.m_radio_Range.Dock = System.Windows.Forms.DockStyle.Fill;
			hotSpotInfo5.Color = null;
			hotSpotInfo5.HelpId = null;
			hotSpotInfo5.HoverColor = null;
			hotSpotInfo5.ID = null;
			hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo5.Value = "&Range";
			this.m_radio_Range.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo5};
			this.m_radio_Range.Location = new System.Drawing.Point(0, 36);
			this.m_radio_Range.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.m_radio_Range.Name = "m_radio_Range";
			this.m_radio_Range.Size = new System.Drawing.Size(95, 22);
			this.m_radio_Range.StatusString = null;
			this.m_radio_Range.TabIndex = 1;
			this.m_radio_Range.UseVisualStyleBackColor = true;
			this.m_radio_Range.CheckedChanged += new System.EventHandler(this.m_radio_Range_CheckedChanged);
			// 
			// m_multiIDSelector
			// 
			this.m_tableLayoutPanel.SetColumnSpan(this.m_multiIDSelector, 5);
			this.m_multiIDSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_multiIDSelector.GridDriver = null;
			this.m_multiIDSelector.Location = new System.Drawing.Point(95, 77);
			this.m_multiIDSelector.Margin = new System.Windows.Forms.Padding(0, 2, 0, 1);
			this.m_multiIDSelector.Name = "m_multiIDSelector";
			this.m_tableLayoutPanel.SetRowSpan(this.m_multiIDSelector, 2);
			this.m_multiIDSelector.Size = new System.Drawing.Size(379, 152);
			this.m_multiIDSelector.TabIndex = 4;
			this.m_multiIDSelector.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_multiIDSelector.CheckChanged += new System.EventHandler(this.m_multiIDSelector_CheckChanged);
			// 
			// AllRangeMultipleFilterSDE
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(265, 200);
			this.Name = "AllRangeMultipleFilterSDE";
			this.Size = new System.Drawing.Size(490, 235);
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_tableLayoutPanel.PerformLayout();
			this.m_panel_RadioButtons.ResumeLayout(false);
			this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
			this.m_tableLayoutPanel_RadioButtons.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private ZenvatoRadioButton m_radio_All;
		private ZenvatoRadioButton m_radio_Range;
		private ZenvatoLabel m_label_From;
		private ZenvatoLabel m_label_To;
		private System.Windows.Forms.Panel m_panel_RadioButtons;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;
		private ZenvatoRadioButton m_radio_Multiple;
		private MultipleIDSelector m_multiIDSelector;
	}
}
