using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    public partial class CustomFieldFilterPanel : TextBasedFilterPanel
    {
        #region Member Variables

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Functions

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer Generated Code

        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFieldFilterPanel));
            this.m_tableLayoutPanel = new TableLayoutPanel();
            this.m_label_To = new ZenvatoLabel();
            this.m_label_From = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_panel_RadioButtons = new Panel();
            this.m_tableLayoutPanel_RadioButtons = new TableLayoutPanel();
            this.m_radio_Multiple = new ZenvatoRadioButton();
            this.m_radio_All = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_Range = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_multiIDSelector = new MultipleIDSelector();
            this.m_autofill_From = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
            this.m_autofill_To = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel_RadioButtons.SuspendLayout();
            this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 7;
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 95F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
            this.m_tableLayoutPanel.Controls.Add(this.m_label_To, 3, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_From, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_multiIDSelector, 1, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_autofill_From, 2, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_autofill_To, 4, 3);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 7;
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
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
            this.m_label_To.Margin = new Padding(0);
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
            this.m_label_From.Margin = new Padding(0);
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
            this.m_panel_RadioButtons.Margin = new Padding(0);
            this.m_panel_RadioButtons.Name = "m_panel_RadioButtons";
            this.m_tableLayoutPanel.SetRowSpan(this.m_panel_RadioButtons, 5);
            this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 93);
            this.m_panel_RadioButtons.TabIndex = 0;
            // 
            // m_tableLayoutPanel_RadioButtons
            // 
            this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
            this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Multiple, 0, 4);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_All, 0, 0);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Range, 0, 2);
            this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel_RadioButtons.Margin = new Padding(0);
            this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
            this.m_tableLayoutPanel_RadioButtons.RowCount = 5;
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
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
            hotSpotInfo3.Value = "One or more";
            this.m_radio_Multiple.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_radio_Multiple.Location = new System.Drawing.Point(0, 71);
            this.m_radio_Multiple.Margin = new Padding(0, 1, 0, 0);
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
            hotSpotInfo4.Value = "All";
            this.m_radio_All.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
            this.m_radio_All.Location = new System.Drawing.Point(0, 1);
            this.m_radio_All.Margin = new Padding(0, 1, 0, 0);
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
            hotSpotInfo5.Value = "Range";
            this.m_radio_Range.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.m_radio_Range.Location = new System.Drawing.Point(0, 36);
            this.m_radio_Range.Margin = new Padding(0, 1, 0, 0);
            this.m_radio_Range.Name = "m_radio_Range";
            this.m_radio_Range.Size = new System.Drawing.Size(95, 22);
            this.m_radio_Range.StatusString = null;
            this.m_radio_Range.TabIndex = 1;
            this.m_radio_Range.UseVisualStyleBackColor = true;
            this.m_radio_Range.CheckedChanged += new System.EventHandler(this.m_radio_Range_CheckedChanged);
            // 
            // m_multiIDSelector
            // 
            this.m_multiIDSelector.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_multiIDSelector.CheckedItems = ((System.Collections.Generic.List<object>)(resources.GetObject("m_multiIDSelector.CheckedItems")));
            this.m_tableLayoutPanel.SetColumnSpan(this.m_multiIDSelector, 5);
            this.m_multiIDSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_multiIDSelector.GridDriver = null;
            this.m_multiIDSelector.Location = new System.Drawing.Point(95, 77);
            this.m_multiIDSelector.Margin = new Padding(0, 2, 0, 1);
            this.m_multiIDSelector.Name = "m_multiIDSelector";
            this.m_tableLayoutPanel.SetRowSpan(this.m_multiIDSelector, 2);
            this.m_multiIDSelector.Size = new System.Drawing.Size(379, 157);
            this.m_multiIDSelector.TabIndex = 4;
            this.m_multiIDSelector.CheckChanged += new System.EventHandler(this.m_multiIDSelector_CheckChanged);
            // 
            // m_autofill_From
            // 
            this.m_autofill_From.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_autofill_From.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.Customer;
            this.m_autofill_From.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.ValidateOnHasChanges;
            this.m_autofill_From.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_autofill_From.DropBoxSize = new System.Drawing.Size(117, 172);
            this.m_autofill_From.EditEnabled = false;
            this.m_autofill_From.Location = new System.Drawing.Point(130, 40);
            this.m_autofill_From.Margin = new Padding(0);
            this.m_autofill_From.MaxLength = 40;
            this.m_autofill_From.Name = "m_autofill_From";
            this.m_autofill_From.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_tableLayoutPanel.SetRowSpan(this.m_autofill_From, 2);
            this.m_autofill_From.Size = new System.Drawing.Size(112, 20);
            this.m_autofill_From.SortEnabled = false;
            this.m_autofill_From.TabIndex = 5;
            this.m_autofill_From.ValidateOnKeyPress = true;
            this.m_autofill_From.Enter += new System.EventHandler(this.m_autofill_Range_Enter);
            this.m_autofill_From.Leave += new System.EventHandler(this.m_autofill_From_Leave);
            // 
            // m_autofill_To
            // 
            this.m_autofill_To.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_autofill_To.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.Customer;
            this.m_autofill_To.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.ValidateOnHasChanges;
            this.m_autofill_To.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_autofill_To.DropBoxSize = new System.Drawing.Size(117, 172);
            this.m_autofill_To.EditEnabled = false;
            this.m_autofill_To.Location = new System.Drawing.Point(277, 40);
            this.m_autofill_To.Margin = new Padding(0);
            this.m_autofill_To.MaxLength = 40;
            this.m_autofill_To.Name = "m_autofill_To";
            this.m_autofill_To.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_tableLayoutPanel.SetRowSpan(this.m_autofill_To, 2);
            this.m_autofill_To.Size = new System.Drawing.Size(112, 20);
            this.m_autofill_To.SortEnabled = false;
            this.m_autofill_To.TabIndex = 6;
            this.m_autofill_To.ValidateOnKeyPress = true;
            this.m_autofill_To.Enter += new System.EventHandler(this.m_autofill_Range_Enter);
            this.m_autofill_To.Leave += new System.EventHandler(this.m_autofill_To_Leave);
            // 
            // CustomFieldFilterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Margin = new Padding(0);
            this.MinimumSize = new System.Drawing.Size(265, 200);
            this.Name = "CustomFieldFilterPanel";
            this.Size = new System.Drawing.Size(490, 235);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_panel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Control Member Variables

        private TableLayoutPanel m_tableLayoutPanel;
        private ZenvatoRadioButton m_radio_All;
        private ZenvatoRadioButton m_radio_Range;
        private ZenvatoLabel m_label_From;
        private ZenvatoLabel m_label_To;
        private Panel m_panel_RadioButtons;
        private TableLayoutPanel m_tableLayoutPanel_RadioButtons;
        private ZenvatoRadioButton m_radio_Multiple;
        private MultipleIDSelector m_multiIDSelector;
        private ZenvatoAutoFillComboBox m_autofill_From;
        private ZenvatoAutoFillComboBox m_autofill_To;
        #endregion
    }
}
