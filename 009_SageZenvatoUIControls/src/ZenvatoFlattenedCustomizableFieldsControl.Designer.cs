namespace Sage.Zenvato.UI.Controls
{
	partial class ZenvatoFlattenedCustomizableFieldsControl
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
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			this.m_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_textBox3 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_textBox2 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_textBox1 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_textBox4 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_textBox5 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
			this.m_linkLabelCustomize = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_label1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.m_lblNumber1 = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_label2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.m_lblNumber2 = new System.Windows.Forms.Label();
			this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_label3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.m_lblNumber3 = new System.Windows.Forms.Label();
			this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_label4 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.m_lblNumber4 = new System.Windows.Forms.Label();
			this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_label5 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.m_lblNumber5 = new System.Windows.Forms.Label();
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_layoutPanel.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.flowLayoutPanel4.SuspendLayout();
			this.flowLayoutPanel5.SuspendLayout();
			this.m_groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_layoutPanel
			// 
			this.m_layoutPanel.ColumnCount = 7;
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_layoutPanel.Controls.Add(this.m_textBox3, 2, 2);
			this.m_layoutPanel.Controls.Add(this.m_textBox2, 2, 1);
			this.m_layoutPanel.Controls.Add(this.m_textBox1, 2, 0);
			this.m_layoutPanel.Controls.Add(this.m_textBox4, 5, 0);
			this.m_layoutPanel.Controls.Add(this.m_textBox5, 5, 1);
			this.m_layoutPanel.Controls.Add(this.m_linkLabelCustomize, 4, 2);
			this.m_layoutPanel.Controls.Add(this.flowLayoutPanel1, 1, 0);
			this.m_layoutPanel.Controls.Add(this.flowLayoutPanel2, 1, 1);
			this.m_layoutPanel.Controls.Add(this.flowLayoutPanel3, 1, 2);
			this.m_layoutPanel.Controls.Add(this.flowLayoutPanel4, 4, 0);
			this.m_layoutPanel.Controls.Add(this.flowLayoutPanel5, 4, 1);
			this.m_layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_layoutPanel.Location = new System.Drawing.Point(3, 16);
			this.m_layoutPanel.Name = "m_layoutPanel";
			this.m_layoutPanel.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
			this.m_layoutPanel.RowCount = 5;
			this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.m_layoutPanel.Size = new System.Drawing.Size(510, 95);
			this.m_layoutPanel.TabIndex = 0;
			this.m_layoutPanel.TabStop = true;
			// 
			// m_textBox3
			// 
			this.m_textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBox3.IsHostModal = false;
			this.m_textBox3.Location = new System.Drawing.Point(140, 46);
			this.m_textBox3.Margin = new System.Windows.Forms.Padding(0);
			this.m_textBox3.Name = "m_textBox3";
			this.m_textBox3.OverridesAutomationID = "m_textBox3";
			this.m_textBox3.OverridesAutomationName = null;
			this.m_textBox3.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBox3.Size = new System.Drawing.Size(53, 20);
			this.m_textBox3.TabIndex = 2;
			// 
			// m_textBox2
			// 
			this.m_textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBox2.IsHostModal = false;
			this.m_textBox2.Location = new System.Drawing.Point(140, 23);
			this.m_textBox2.Margin = new System.Windows.Forms.Padding(0);
			this.m_textBox2.Name = "m_textBox2";
			this.m_textBox2.OverridesAutomationID = "m_textBox2";
			this.m_textBox2.OverridesAutomationName = null;
			this.m_textBox2.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBox2.Size = new System.Drawing.Size(53, 20);
			this.m_textBox2.TabIndex = 1;
			// 
			// m_textBox1
			// 
			this.m_textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBox1.IsHostModal = false;
			this.m_textBox1.Location = new System.Drawing.Point(140, 0);
			this.m_textBox1.Margin = new System.Windows.Forms.Padding(0);
			this.m_textBox1.Name = "m_textBox1";
			this.m_textBox1.OverridesAutomationID = "m_textBox1";
			this.m_textBox1.OverridesAutomationName = null;
			this.m_textBox1.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBox1.Size = new System.Drawing.Size(53, 20);
			this.m_textBox1.TabIndex = 0;
			// 
			// m_textBox4
			// 
			this.m_textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBox4.IsHostModal = false;
			this.m_textBox4.Location = new System.Drawing.Point(433, 0);
			this.m_textBox4.Margin = new System.Windows.Forms.Padding(0);
			this.m_textBox4.Name = "m_textBox4";
			this.m_textBox4.OverridesAutomationID = "m_textBox4";
			this.m_textBox4.OverridesAutomationName = null;
			this.m_textBox4.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBox4.Size = new System.Drawing.Size(53, 20);
			this.m_textBox4.TabIndex = 3;
			// 
			// m_textBox5
			// 
			this.m_textBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBox5.IsHostModal = false;
			this.m_textBox5.Location = new System.Drawing.Point(433, 23);
			this.m_textBox5.Margin = new System.Windows.Forms.Padding(0);
			this.m_textBox5.Name = "m_textBox5";
			this.m_textBox5.OverridesAutomationID = "m_textBox5";
			this.m_textBox5.OverridesAutomationName = null;
			this.m_textBox5.PromptColor = System.Drawing.SystemColors.GrayText;
			this.m_textBox5.Size = new System.Drawing.Size(53, 20);
			this.m_textBox5.TabIndex = 4;
			// 
			// m_linkLabelCustomize
			// 
			this.m_linkLabelCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_linkLabelCustomize.BackColor = System.Drawing.Color.Transparent;
			this.m_layoutPanel.SetColumnSpan(this.m_linkLabelCustomize, 2);
			hotSpotInfo1.Color = "";
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = "";
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
			hotSpotInfo1.Value = "Customize these fields for your business";
			this.m_linkLabelCustomize.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo1};
			this.m_linkLabelCustomize.Location = new System.Drawing.Point(313, 46);
			this.m_linkLabelCustomize.Margin = new System.Windows.Forms.Padding(0);
			this.m_linkLabelCustomize.Name = "m_linkLabelCustomize";
			this.m_layoutPanel.SetRowSpan(this.m_linkLabelCustomize, 2);
			this.m_linkLabelCustomize.Size = new System.Drawing.Size(173, 25);
			this.m_linkLabelCustomize.StatusString = null;
			this.m_linkLabelCustomize.TabIndex = 100;
			this.m_linkLabelCustomize.TabStop = true;
			this.m_linkLabelCustomize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_linkLabelCustomize.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.OnLinkClicked);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.m_label1);
			this.flowLayoutPanel1.Controls.Add(this.m_lblNumber1);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(22, 2);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(116, 19);
			this.flowLayoutPanel1.TabIndex = 107;
			// 
			// m_label1
			// 
			this.m_label1.AutoSize = true;
			this.m_label1.BackColor = System.Drawing.Color.Transparent;
			this.m_label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo2.Value = "label1";
			this.m_label1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo2};
			this.m_label1.Location = new System.Drawing.Point(78, 0);
			this.m_label1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(35, 13);
			this.m_label1.StatusString = null;
			this.m_label1.TabIndex = 108;
			this.m_label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label1.UseMnemonic = false;
			// 
			// m_lblNumber1
			// 
			this.m_lblNumber1.AutoSize = true;
			this.m_lblNumber1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_lblNumber1.Location = new System.Drawing.Point(62, 0);
			this.m_lblNumber1.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblNumber1.Name = "m_lblNumber1";
			this.m_lblNumber1.Size = new System.Drawing.Size(16, 13);
			this.m_lblNumber1.TabIndex = 109;
			this.m_lblNumber1.Text = "1.";
			this.m_lblNumber1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.m_label2);
			this.flowLayoutPanel2.Controls.Add(this.m_lblNumber2);
			this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(22, 25);
			this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(116, 19);
			this.flowLayoutPanel2.TabIndex = 109;
			// 
			// m_label2
			// 
			this.m_label2.AutoSize = true;
			this.m_label2.BackColor = System.Drawing.Color.Transparent;
			this.m_label2.Dock = System.Windows.Forms.DockStyle.Bottom;
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = null;
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo3.Value = "label2";
			this.m_label2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo3};
			this.m_label2.Location = new System.Drawing.Point(78, 0);
			this.m_label2.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.m_label2.Name = "m_label2";
			this.m_label2.Size = new System.Drawing.Size(35, 13);
			this.m_label2.StatusString = null;
			this.m_label2.TabIndex = 3;
			this.m_label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label2.UseMnemonic = false;
			// 
			// m_lblNumber2
			// 
			this.m_lblNumber2.AutoSize = true;
			this.m_lblNumber2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_lblNumber2.Location = new System.Drawing.Point(62, 0);
			this.m_lblNumber2.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblNumber2.Name = "m_lblNumber2";
			this.m_lblNumber2.Size = new System.Drawing.Size(16, 13);
			this.m_lblNumber2.TabIndex = 105;
			this.m_lblNumber2.Text = "2.";
			this.m_lblNumber2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.Controls.Add(this.m_label3);
			this.flowLayoutPanel3.Controls.Add(this.m_lblNumber3);
			this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel3.Location = new System.Drawing.Point(22, 48);
			this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.Size = new System.Drawing.Size(116, 19);
			this.flowLayoutPanel3.TabIndex = 110;
			// 
			// m_label3
			// 
			this.m_label3.AutoSize = true;
			this.m_label3.BackColor = System.Drawing.Color.Transparent;
			this.m_label3.Dock = System.Windows.Forms.DockStyle.Bottom;
			hotSpotInfo4.Color = null;
			hotSpotInfo4.HelpId = null;
			hotSpotInfo4.HoverColor = null;
			hotSpotInfo4.ID = null;
			hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo4.Value = "label3";
			this.m_label3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo4};
			this.m_label3.Location = new System.Drawing.Point(78, 0);
			this.m_label3.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.m_label3.Name = "m_label3";
			this.m_label3.Size = new System.Drawing.Size(35, 13);
			this.m_label3.StatusString = null;
			this.m_label3.TabIndex = 5;
			this.m_label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label3.UseMnemonic = false;
			// 
			// m_lblNumber3
			// 
			this.m_lblNumber3.AutoSize = true;
			this.m_lblNumber3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_lblNumber3.Location = new System.Drawing.Point(62, 0);
			this.m_lblNumber3.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblNumber3.Name = "m_lblNumber3";
			this.m_lblNumber3.Size = new System.Drawing.Size(16, 13);
			this.m_lblNumber3.TabIndex = 106;
			this.m_lblNumber3.Text = "3.";
			this.m_lblNumber3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// flowLayoutPanel4
			// 
			this.flowLayoutPanel4.Controls.Add(this.m_label4);
			this.flowLayoutPanel4.Controls.Add(this.m_lblNumber4);
			this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel4.Location = new System.Drawing.Point(315, 2);
			this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanel4.Name = "flowLayoutPanel4";
			this.flowLayoutPanel4.Size = new System.Drawing.Size(116, 19);
			this.flowLayoutPanel4.TabIndex = 113;
			// 
			// m_label4
			// 
			this.m_label4.AutoSize = true;
			this.m_label4.BackColor = System.Drawing.Color.Transparent;
			this.m_label4.Dock = System.Windows.Forms.DockStyle.Bottom;
			hotSpotInfo5.Color = null;
			hotSpotInfo5.HelpId = null;
			hotSpotInfo5.HoverColor = null;
			hotSpotInfo5.ID = null;
			hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo5.Value = "label4";
			this.m_label4.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo5};
			this.m_label4.Location = new System.Drawing.Point(78, 0);
			this.m_label4.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.m_label4.Name = "m_label4";
			this.m_label4.Size = new System.Drawing.Size(35, 13);
			this.m_label4.StatusString = null;
			this.m_label4.TabIndex = 7;
			this.m_label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label4.UseMnemonic = false;
			// 
			// m_lblNumber4
			// 
			this.m_lblNumber4.AutoSize = true;
			this.m_lblNumber4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_lblNumber4.Location = new System.Drawing.Point(62, 0);
			this.m_lblNumber4.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblNumber4.Name = "m_lblNumber4";
			this.m_lblNumber4.Size = new System.Drawing.Size(16, 13);
			this.m_lblNumber4.TabIndex = 103;
			this.m_lblNumber4.Text = "4.";
			this.m_lblNumber4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// flowLayoutPanel5
			// 
			this.flowLayoutPanel5.Controls.Add(this.m_label5);
			this.flowLayoutPanel5.Controls.Add(this.m_lblNumber5);
			this.flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel5.Location = new System.Drawing.Point(315, 25);
			this.flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanel5.Name = "flowLayoutPanel5";
			this.flowLayoutPanel5.Size = new System.Drawing.Size(116, 19);
			this.flowLayoutPanel5.TabIndex = 114;
			// 
			// m_label5
			// 
			this.m_label5.AutoSize = true;
			this.m_label5.BackColor = System.Drawing.Color.Transparent;
			this.m_label5.Dock = System.Windows.Forms.DockStyle.Bottom;
			hotSpotInfo6.Color = null;
			hotSpotInfo6.HelpId = null;
			hotSpotInfo6.HoverColor = null;
			hotSpotInfo6.ID = null;
			hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo6.Value = "label5";
			this.m_label5.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
				hotSpotInfo6};
			this.m_label5.Location = new System.Drawing.Point(78, 0);
			this.m_label5.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.m_label5.Name = "m_label5";
			this.m_label5.Size = new System.Drawing.Size(35, 13);
			this.m_label5.StatusString = null;
			this.m_label5.TabIndex = 9;
			this.m_label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label5.UseMnemonic = false;
			// 
			// m_lblNumber5
			// 
			this.m_lblNumber5.AutoSize = true;
			this.m_lblNumber5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_lblNumber5.Location = new System.Drawing.Point(62, 0);
			this.m_lblNumber5.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblNumber5.Name = "m_lblNumber5";
			this.m_lblNumber5.Size = new System.Drawing.Size(16, 13);
			this.m_lblNumber5.TabIndex = 102;
			this.m_lblNumber5.Text = "5.";
			this.m_lblNumber5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_groupBox
			// 
			this.m_groupBox.Controls.Add(this.m_layoutPanel);
			this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBox.ForeColor = System.Drawing.Color.Black;
			this.m_groupBox.Location = new System.Drawing.Point(0, 0);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(516, 114);
			this.m_groupBox.TabIndex = 3;
			this.m_groupBox.TabStop = false;
			this.m_groupBox.Text = "Customizable Fields";
			// 
			// ZenvatoFlattenedCustomizableFieldsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_groupBox);
			this.Name = "ZenvatoFlattenedCustomizableFieldsControl";
			this.Size = new System.Drawing.Size(516, 114);
			this.m_layoutPanel.ResumeLayout(false);
			this.m_layoutPanel.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.flowLayoutPanel3.ResumeLayout(false);
			this.flowLayoutPanel3.PerformLayout();
			this.flowLayoutPanel4.ResumeLayout(false);
			this.flowLayoutPanel4.PerformLayout();
			this.flowLayoutPanel5.ResumeLayout(false);
			this.flowLayoutPanel5.PerformLayout();
			this.m_groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ZenvatoTextBox m_textBox4;
		private System.Windows.Forms.TableLayoutPanel m_layoutPanel;
		private ZenvatoTextBox m_textBox5;
		private System.Windows.Forms.GroupBox m_groupBox;
		private ZenvatoLabel m_linkLabelCustomize;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private ZenvatoLabel m_label1;
		private System.Windows.Forms.Label m_lblNumber1;
		private ZenvatoTextBox m_textBox1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private ZenvatoTextBox m_textBox3;
		private ZenvatoTextBox m_textBox2;
		private ZenvatoLabel m_label2;
		private System.Windows.Forms.Label m_lblNumber2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
		private ZenvatoLabel m_label3;
		private System.Windows.Forms.Label m_lblNumber3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
		private ZenvatoLabel m_label4;
		private System.Windows.Forms.Label m_lblNumber4;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
		private ZenvatoLabel m_label5;
		private System.Windows.Forms.Label m_lblNumber5;
	}
}
