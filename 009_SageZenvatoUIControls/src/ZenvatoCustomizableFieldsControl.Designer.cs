using System;

namespace Sage.Zenvato.UI.Controls
{
    partial class ZenvatoCustomizableFieldsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        #endregion
       
        #region Private Member Variables

        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBox1;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBox4;
        private System.Windows.Forms.TableLayoutPanel m_layoutPanel;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_label1;
        private ZenvatoTextBox m_textBox2;
        private ZenvatoLabel m_label3;
        private ZenvatoLabel m_label4;
        private ZenvatoLabel m_label5;
        private ZenvatoTextBox m_textBox3;
        private ZenvatoTextBox m_textBox5;
        private System.Windows.Forms.GroupBox m_groupBox;
        private ZenvatoLabel m_label2;
        private ZenvatoLabel m_linkLabelCustomize;
        private System.Windows.Forms.Label m_lblNumber5;
        private System.Windows.Forms.Label m_lblNumber4;
        private System.Windows.Forms.Label m_lblNumber1;
        private System.Windows.Forms.Label m_lblNumber2;
        private System.Windows.Forms.Label m_lblNumber3;

        #endregion

        #region InitializeComponent
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_label1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label5 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label4 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_textBox1 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox2 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox3 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox4 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox5 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_lblNumber5 = new System.Windows.Forms.Label();
            this.m_lblNumber4 = new System.Windows.Forms.Label();
            this.m_lblNumber1 = new System.Windows.Forms.Label();
            this.m_lblNumber2 = new System.Windows.Forms.Label();
            this.m_lblNumber3 = new System.Windows.Forms.Label();
            this.m_linkLabelCustomize = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_groupBox = new System.Windows.Forms.GroupBox();
            this.m_layoutPanel.SuspendLayout();
            this.m_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_layoutPanel
            // 
            this.m_layoutPanel.ColumnCount = 7;
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.m_layoutPanel.Controls.Add(this.m_label1, 2, 0);
            this.m_layoutPanel.Controls.Add(this.m_label5, 5, 2);
            this.m_layoutPanel.Controls.Add(this.m_label2, 2, 2);
            this.m_layoutPanel.Controls.Add(this.m_label3, 2, 4);
            this.m_layoutPanel.Controls.Add(this.m_label4, 5, 0);
            this.m_layoutPanel.Controls.Add(this.m_textBox1, 1, 1);
            this.m_layoutPanel.Controls.Add(this.m_textBox2, 1, 3);
            this.m_layoutPanel.Controls.Add(this.m_textBox3, 1, 5);
            this.m_layoutPanel.Controls.Add(this.m_textBox4, 4, 1);
            this.m_layoutPanel.Controls.Add(this.m_textBox5, 4, 3);
            this.m_layoutPanel.Controls.Add(this.m_lblNumber5, 4, 2);
            this.m_layoutPanel.Controls.Add(this.m_lblNumber4, 4, 0);
            this.m_layoutPanel.Controls.Add(this.m_lblNumber1, 1, 0);
            this.m_layoutPanel.Controls.Add(this.m_lblNumber2, 1, 2);
            this.m_layoutPanel.Controls.Add(this.m_lblNumber3, 1, 4);
            this.m_layoutPanel.Controls.Add(this.m_linkLabelCustomize, 4, 5);
            this.m_layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutPanel.Location = new System.Drawing.Point(3, 16);
            this.m_layoutPanel.Name = "m_layoutPanel";
            this.m_layoutPanel.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.m_layoutPanel.RowCount = 6;
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.m_layoutPanel.Size = new System.Drawing.Size(768, 152);
            this.m_layoutPanel.TabIndex = 0;
            this.m_layoutPanel.TabStop = true;
            // 
            // m_label1
            // 
            this.m_label1.AutoSize = true;
            this.m_label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_label1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() {Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = @"label1"}};
            this.m_label1.Location = new System.Drawing.Point(136, 3);
            this.m_label1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(183, 13);
            this.m_label1.StatusString = null;
            this.m_label1.TabIndex = 0;
            this.m_label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label1.UseMnemonic = false;
            // 
            // m_label5
            // 
            this.m_label5.AutoSize = true;
            this.m_label5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_label5.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() {Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = @"label5"}};
            this.m_label5.Location = new System.Drawing.Point(458, 40);
            this.m_label5.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(183, 13);
            this.m_label5.StatusString = null;
            this.m_label5.TabIndex = 8;
            this.m_label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label5.UseMnemonic = false;
            // 
            // m_label2
            // 
            this.m_label2.AutoSize = true;
            this.m_label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_label2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() {Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = @"label2"}};
            this.m_label2.Location = new System.Drawing.Point(136, 40);
            this.m_label2.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(183, 13);
            this.m_label2.StatusString = null;
            this.m_label2.TabIndex = 2;
            this.m_label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label2.UseMnemonic = false;
            // 
            // m_label3
            // 
            this.m_label3.AutoSize = true;
            this.m_label3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_label3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() {Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = @"label3"}};
            this.m_label3.Location = new System.Drawing.Point(136, 77);
            this.m_label3.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(183, 13);
            this.m_label3.StatusString = null;
            this.m_label3.TabIndex = 4;
            this.m_label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label3.UseMnemonic = false;
            // 
            // m_label4
            // 
            this.m_label4.AutoSize = true;
            this.m_label4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_label4.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() {Color = null, HelpId = null, HoverColor = null, ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = @"label4"}};
            this.m_label4.Location = new System.Drawing.Point(458, 3);
            this.m_label4.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(183, 13);
            this.m_label4.StatusString = null;
            this.m_label4.TabIndex = 6;
            this.m_label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label4.UseMnemonic = false;
            // 
            // m_textBox1
            // 
            this.m_textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_layoutPanel.SetColumnSpan(this.m_textBox1, 2);
            this.m_textBox1.Location = new System.Drawing.Point(120, 16);
            this.m_textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox1.Name = "m_textBox1";
            this.m_textBox1.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox1.Size = new System.Drawing.Size(202, 20);
            this.m_textBox1.TabIndex = 0;
            // 
            // m_textBox2
            // 
            this.m_textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_layoutPanel.SetColumnSpan(this.m_textBox2, 2);
            this.m_textBox2.Location = new System.Drawing.Point(120, 53);
            this.m_textBox2.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox2.Name = "m_textBox2";
            this.m_textBox2.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox2.Size = new System.Drawing.Size(202, 20);
            this.m_textBox2.TabIndex = 1;
            // 
            // m_textBox3
            // 
            this.m_textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_layoutPanel.SetColumnSpan(this.m_textBox3, 2);
            this.m_textBox3.Location = new System.Drawing.Point(120, 90);
            this.m_textBox3.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox3.Name = "m_textBox3";
            this.m_textBox3.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox3.Size = new System.Drawing.Size(202, 20);
            this.m_textBox3.TabIndex = 2;
            // 
            // m_textBox4
            // 
            this.m_textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_layoutPanel.SetColumnSpan(this.m_textBox4, 2);
            this.m_textBox4.Location = new System.Drawing.Point(442, 16);
            this.m_textBox4.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox4.Name = "m_textBox4";
            this.m_textBox4.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox4.Size = new System.Drawing.Size(202, 20);
            this.m_textBox4.TabIndex = 3;
            // 
            // m_textBox5
            // 
            this.m_textBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_layoutPanel.SetColumnSpan(this.m_textBox5, 2);
            this.m_textBox5.Location = new System.Drawing.Point(442, 53);
            this.m_textBox5.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox5.Name = "m_textBox5";
            this.m_textBox5.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox5.Size = new System.Drawing.Size(202, 20);
            this.m_textBox5.TabIndex = 4;
            // 
            // m_lblNumber5
            // 
            this.m_lblNumber5.AutoSize = true;
            this.m_lblNumber5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblNumber5.Location = new System.Drawing.Point(442, 40);
            this.m_lblNumber5.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblNumber5.Name = "m_lblNumber5";
            this.m_lblNumber5.Size = new System.Drawing.Size(16, 13);
            this.m_lblNumber5.TabIndex = 101;
            this.m_lblNumber5.Text = "5.";
            this.m_lblNumber5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblNumber4
            // 
            this.m_lblNumber4.AutoSize = true;
            this.m_lblNumber4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblNumber4.Location = new System.Drawing.Point(442, 3);
            this.m_lblNumber4.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblNumber4.Name = "m_lblNumber4";
            this.m_lblNumber4.Size = new System.Drawing.Size(16, 13);
            this.m_lblNumber4.TabIndex = 102;
            this.m_lblNumber4.Text = "4.";
            this.m_lblNumber4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblNumber1
            // 
            this.m_lblNumber1.AutoSize = true;
            this.m_lblNumber1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblNumber1.Location = new System.Drawing.Point(120, 3);
            this.m_lblNumber1.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblNumber1.Name = "m_lblNumber1";
            this.m_lblNumber1.Size = new System.Drawing.Size(16, 13);
            this.m_lblNumber1.TabIndex = 103;
            this.m_lblNumber1.Text = "1.";
            this.m_lblNumber1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblNumber2
            // 
            this.m_lblNumber2.AutoSize = true;
            this.m_lblNumber2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblNumber2.Location = new System.Drawing.Point(120, 40);
            this.m_lblNumber2.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblNumber2.Name = "m_lblNumber2";
            this.m_lblNumber2.Size = new System.Drawing.Size(16, 13);
            this.m_lblNumber2.TabIndex = 104;
            this.m_lblNumber2.Text = "2.";
            this.m_lblNumber2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblNumber3
            // 
            this.m_lblNumber3.AutoSize = true;
            this.m_lblNumber3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblNumber3.Location = new System.Drawing.Point(120, 77);
            this.m_lblNumber3.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblNumber3.Name = "m_lblNumber3";
            this.m_lblNumber3.Size = new System.Drawing.Size(16, 13);
            this.m_lblNumber3.TabIndex = 105;
            this.m_lblNumber3.Text = "3.";
            this.m_lblNumber3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_linkLabelCustomize
            // 
            this.m_linkLabelCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_layoutPanel.SetColumnSpan(this.m_linkLabelCustomize, 3);
            this.m_linkLabelCustomize.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() {Color = @"", HelpId = null, HoverColor = @"", ID = null, Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline, Value = @"Customize these fields for your business"}};
            this.m_linkLabelCustomize.Location = new System.Drawing.Point(442, 90);
            this.m_linkLabelCustomize.Margin = new System.Windows.Forms.Padding(0);
            this.m_linkLabelCustomize.Name = "m_linkLabelCustomize";
            this.m_linkLabelCustomize.Size = new System.Drawing.Size(322, 20);
            this.m_linkLabelCustomize.StatusString = null;
            this.m_linkLabelCustomize.TabIndex = 100;
            this.m_linkLabelCustomize.TabStop = true;
            this.m_linkLabelCustomize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_linkLabelCustomize.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.OnLinkClicked);
            // 
            // m_groupBox
            // 
            this.m_groupBox.Controls.Add(this.m_layoutPanel);
            this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBox.ForeColor = System.Drawing.Color.Black;
            this.m_groupBox.Location = new System.Drawing.Point(0, 0);
            this.m_groupBox.Name = "m_groupBox";
            this.m_groupBox.Size = new System.Drawing.Size(774, 171);
            this.m_groupBox.TabIndex = 3;
            this.m_groupBox.TabStop = false;
            this.m_groupBox.Text = "Customizable Fields";
            // 
            // ZenvatoCustomizableFieldsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBox);
            this.Name = "ZenvatoCustomizableFieldsControl";
            this.Size = new System.Drawing.Size(774, 171);
            this.m_layoutPanel.ResumeLayout(false);
            this.m_layoutPanel.PerformLayout();
            this.m_groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
