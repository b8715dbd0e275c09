#pragma warning disable 109

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    partial class GreaterThanLessThanFilterDecimal
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_txtbox_From = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_txtbox_To = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_label_To = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label_From = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
            this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_radio_LessThan = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_GreaterThan = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_EqualTo = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_All = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_Range = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_txtbox_EqualTo = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_txtbox_GreaterThan = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_txtbox_LessThan = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel_RadioButtons.SuspendLayout();
            this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 6;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_From, 2, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_To, 4, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_To, 3, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_From, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_EqualTo, 2, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_GreaterThan, 2, 7);
            this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_LessThan, 2, 9);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 11;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(546, 168);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // m_txtbox_From
            // 
            this.m_txtbox_From.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtbox_From.AutoDecimalPosition = ((uint)(0u));
            this.m_txtbox_From.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Runtime;
            this.m_txtbox_From.Location = new System.Drawing.Point(130, 40);
            this.m_txtbox_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_txtbox_From.MaxValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            131072});
            this.m_txtbox_From.MinValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            -2147352576});
            this.m_txtbox_From.Name = "m_txtbox_From";
            this.m_txtbox_From.NegativeColor = System.Drawing.Color.Empty;
            this.m_txtbox_From.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.Standard;
            this.m_txtbox_From.PositiveColor = System.Drawing.Color.Empty;
            this.m_txtbox_From.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_txtbox_From.Size = new System.Drawing.Size(140, 20);
            this.m_txtbox_From.TabIndex = 2;
            this.m_txtbox_From.TabStop = false;
            this.m_txtbox_From.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtbox_From.LastLossFocus += new System.EventHandler(this.m_txtbox_From_Leave);
            this.m_txtbox_From.Enter += new System.EventHandler(this.m_txtbox_Range_Enter);
            // 
            // m_txtbox_To
            // 
            this.m_txtbox_To.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtbox_To.AutoDecimalPosition = ((uint)(0u));
            this.m_txtbox_To.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Runtime;
            this.m_txtbox_To.Location = new System.Drawing.Point(305, 40);
            this.m_txtbox_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_txtbox_To.MaxValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            131072});
            this.m_txtbox_To.MinValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            -2147352576});
            this.m_txtbox_To.Name = "m_txtbox_To";
            this.m_txtbox_To.NegativeColor = System.Drawing.Color.Empty;
            this.m_txtbox_To.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.Standard;
            this.m_txtbox_To.PositiveColor = System.Drawing.Color.Empty;
            this.m_txtbox_To.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_txtbox_To.Size = new System.Drawing.Size(140, 20);
            this.m_txtbox_To.TabIndex = 4;
            this.m_txtbox_To.TabStop = false;
            this.m_txtbox_To.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtbox_To.LastLossFocus += new System.EventHandler(this.m_txtbox_To_Leave);
            this.m_txtbox_To.Enter += new System.EventHandler(this.m_txtbox_Range_Enter);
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
            this.m_label_To.Location = new System.Drawing.Point(270, 40);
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
            this.m_tableLayoutPanel.SetRowSpan(this.m_panel_RadioButtons, 9);
            this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 163);
            this.m_panel_RadioButtons.TabIndex = 0;
            // 
            // m_tableLayoutPanel_RadioButtons
            // 
            this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
            this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_LessThan, 0, 8);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_GreaterThan, 0, 6);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_EqualTo, 0, 4);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_All, 0, 0);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Range, 0, 2);
            this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
            this.m_tableLayoutPanel_RadioButtons.RowCount = 9;
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.m_tableLayoutPanel_RadioButtons.Size = new System.Drawing.Size(95, 163);
            this.m_tableLayoutPanel_RadioButtons.TabIndex = 0;
            // 
            // m_radio_LessThan
            // 
            this.m_radio_LessThan.AutoSize = true;
            this.m_radio_LessThan.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "Less than";
            this.m_radio_LessThan.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo3};
            this.m_radio_LessThan.Location = new System.Drawing.Point(0, 141);
            this.m_radio_LessThan.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_LessThan.Name = "m_radio_LessThan";
            this.m_radio_LessThan.Size = new System.Drawing.Size(95, 22);
            this.m_radio_LessThan.StatusString = null;
            this.m_radio_LessThan.TabIndex = 4;
            this.m_radio_LessThan.UseVisualStyleBackColor = true;
            this.m_radio_LessThan.CheckedChanged += new System.EventHandler(this.m_radio_LessThan_CheckedChanged);
            // 
            // m_radio_GreaterThan
            // 
            this.m_radio_GreaterThan.AutoSize = true;
            this.m_radio_GreaterThan.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo4.Value = "Greater than:";
            this.m_radio_GreaterThan.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo4};
            this.m_radio_GreaterThan.Location = new System.Drawing.Point(0, 106);
            this.m_radio_GreaterThan.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_GreaterThan.Name = "m_radio_GreaterThan";
            this.m_radio_GreaterThan.Size = new System.Drawing.Size(95, 22);
            this.m_radio_GreaterThan.StatusString = null;
            this.m_radio_GreaterThan.TabIndex = 3;
            this.m_radio_GreaterThan.UseVisualStyleBackColor = true;
            this.m_radio_GreaterThan.CheckedChanged += new System.EventHandler(this.m_radio_GreaterThan_CheckedChanged);
            // 
            // m_radio_EqualTo
            // 
            this.m_radio_EqualTo.AutoSize = true;
            this.m_radio_EqualTo.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "Equal to";
            this.m_radio_EqualTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo5};
            this.m_radio_EqualTo.Location = new System.Drawing.Point(0, 71);
            this.m_radio_EqualTo.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_EqualTo.Name = "m_radio_EqualTo";
            this.m_radio_EqualTo.Size = new System.Drawing.Size(95, 22);
            this.m_radio_EqualTo.StatusString = null;
            this.m_radio_EqualTo.TabIndex = 2;
            this.m_radio_EqualTo.UseVisualStyleBackColor = true;
            this.m_radio_EqualTo.CheckedChanged += new System.EventHandler(this.m_radio_EqualTo_CheckedChanged);
            // 
            // m_radio_All
            // 
            this.m_radio_All.AutoSize = true;
            this.m_radio_All.Checked = true;
            this.m_radio_All.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo6.Value = "All";
            this.m_radio_All.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo6};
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
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo7.Value = "Range";
            this.m_radio_Range.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
            hotSpotInfo7};
            this.m_radio_Range.Location = new System.Drawing.Point(0, 36);
            this.m_radio_Range.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_Range.Name = "m_radio_Range";
            this.m_radio_Range.Size = new System.Drawing.Size(95, 22);
            this.m_radio_Range.StatusString = null;
            this.m_radio_Range.TabIndex = 1;
            this.m_radio_Range.UseVisualStyleBackColor = true;
            this.m_radio_Range.CheckedChanged += new System.EventHandler(this.m_radio_Range_CheckedChanged);
            // 
            // m_txtbox_EqualTo
            // 
            this.m_txtbox_EqualTo.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtbox_EqualTo.AutoDecimalPosition = ((uint)(0u));
            this.m_txtbox_EqualTo.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Runtime;
            this.m_txtbox_EqualTo.Location = new System.Drawing.Point(130, 75);
            this.m_txtbox_EqualTo.Margin = new System.Windows.Forms.Padding(0);
            this.m_txtbox_EqualTo.MaxValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            131072});
            this.m_txtbox_EqualTo.MinValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            -2147352576});
            this.m_txtbox_EqualTo.Name = "m_txtbox_EqualTo";
            this.m_txtbox_EqualTo.NegativeColor = System.Drawing.Color.Empty;
            this.m_txtbox_EqualTo.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.Standard;
            this.m_txtbox_EqualTo.PositiveColor = System.Drawing.Color.Empty;
            this.m_txtbox_EqualTo.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_txtbox_EqualTo.Size = new System.Drawing.Size(140, 20);
            this.m_txtbox_EqualTo.TabIndex = 5;
            this.m_txtbox_EqualTo.TabStop = false;
            this.m_txtbox_EqualTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtbox_EqualTo.LastLossFocus += new System.EventHandler(this.m_txtbox_EqualTo_Leave);
            this.m_txtbox_EqualTo.Enter += new System.EventHandler(this.m_txtbox_EqualTo_Enter);
            // 
            // m_txtbox_GreaterThan
            // 
            this.m_txtbox_GreaterThan.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtbox_GreaterThan.AutoDecimalPosition = ((uint)(0u));
            this.m_txtbox_GreaterThan.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Runtime;
            this.m_txtbox_GreaterThan.Location = new System.Drawing.Point(130, 110);
            this.m_txtbox_GreaterThan.Margin = new System.Windows.Forms.Padding(0);
            this.m_txtbox_GreaterThan.MaxValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            131072});
            this.m_txtbox_GreaterThan.MinValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            -2147352576});
            this.m_txtbox_GreaterThan.Name = "m_txtbox_GreaterThan";
            this.m_txtbox_GreaterThan.NegativeColor = System.Drawing.Color.Empty;
            this.m_txtbox_GreaterThan.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.Standard;
            this.m_txtbox_GreaterThan.PositiveColor = System.Drawing.Color.Empty;
            this.m_txtbox_GreaterThan.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_txtbox_GreaterThan.Size = new System.Drawing.Size(140, 20);
            this.m_txtbox_GreaterThan.TabIndex = 7;
            this.m_txtbox_GreaterThan.TabStop = false;
            this.m_txtbox_GreaterThan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtbox_GreaterThan.LastLossFocus += new System.EventHandler(this.m_txtbox_GreaterThan_Leave);
            this.m_txtbox_GreaterThan.Enter += new System.EventHandler(this.m_txtbox_GreaterThan_Enter);
            // 
            // m_txtbox_LessThan
            // 
            this.m_txtbox_LessThan.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtbox_LessThan.AutoDecimalPosition = ((uint)(0u));
            this.m_txtbox_LessThan.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Runtime;
            this.m_txtbox_LessThan.Location = new System.Drawing.Point(130, 145);
            this.m_txtbox_LessThan.Margin = new System.Windows.Forms.Padding(0);
            this.m_txtbox_LessThan.MaxValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            131072});
            this.m_txtbox_LessThan.MinValue = new decimal(new int[] {
            1874919324,
            2328306,
            0,
            -2147352576});
            this.m_txtbox_LessThan.Name = "m_txtbox_LessThan";
            this.m_txtbox_LessThan.NegativeColor = System.Drawing.Color.Empty;
            this.m_txtbox_LessThan.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.Standard;
            this.m_txtbox_LessThan.PositiveColor = System.Drawing.Color.Empty;
            this.m_txtbox_LessThan.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_txtbox_LessThan.Size = new System.Drawing.Size(140, 20);
            this.m_txtbox_LessThan.TabIndex = 6;
            this.m_txtbox_LessThan.TabStop = false;
            this.m_txtbox_LessThan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtbox_LessThan.LastLossFocus += new System.EventHandler(this.m_txtbox_LessThan_Leave);
            this.m_txtbox_LessThan.Enter += new System.EventHandler(this.m_txtbox_LessThan_Enter);
            // 
            // GreaterThanLessThanFilterDecimal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(265, 168);
            this.Name = "GreaterThanLessThanFilterDecimal";
            this.Size = new System.Drawing.Size(546, 168);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_panel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private ZenvatoRadioButton m_radio_All;
        private ZenvatoRadioButton m_radio_Range;
        private ZenvatoLabel m_label_From;
        private ZenvatoLabel m_label_To;
        private ZenvatoDecimalEdit m_txtbox_From;
        private ZenvatoDecimalEdit m_txtbox_To;
        private System.Windows.Forms.Panel m_panel_RadioButtons;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;
        private ZenvatoRadioButton m_radio_GreaterThan;
        private ZenvatoRadioButton m_radio_EqualTo;
        private ZenvatoRadioButton m_radio_LessThan;
        private ZenvatoDecimalEdit m_txtbox_EqualTo;
        private ZenvatoDecimalEdit m_txtbox_GreaterThan;
        private ZenvatoDecimalEdit m_txtbox_LessThan;
    }
}
