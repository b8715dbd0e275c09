/*
 * A panel of five numbered text fields, each with an "Enabled" check box beside it. Ticking or
 * clearing a check box enables or disables the text box at the same position. The two lists are
 * filled in matching order in the constructor, and the check-box handler depends on that order.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;

    [DesignTimeVisible(true)]
    public class ZenvatoDefaultCustomizableFieldsControl: ZenvatoUserControl
    {
        #region Members

        private System.ComponentModel.IContainer components;
        private ZenvatoTextBox m_textBox1;
        private ZenvatoTextBox m_textBox4;
        private System.Windows.Forms.TableLayoutPanel m_layoutPanel;
        private ZenvatoTextBox m_textBox2;
        private ZenvatoTextBox m_textBox3;
        private ZenvatoTextBox m_textBox5;
        private System.Windows.Forms.Label m_labelTextBox;
        private System.Windows.Forms.Label m_labelCheckBox;
        private System.Windows.Forms.Label m_label1;
        private System.Windows.Forms.Label m_label2;
        private System.Windows.Forms.Label m_label3;
        private System.Windows.Forms.Label m_label4;
        private System.Windows.Forms.Label m_label5;
        private ZenvatoCheckBox m_checkBox5;
        private ZenvatoCheckBox m_checkBox4;
        private ZenvatoCheckBox m_checkBox3;
        private ZenvatoCheckBox m_checkBox2;
        private ZenvatoCheckBox m_checkBox1;

        /// <summary>
        /// Holds the text boxes in order 1 to 5, so index i here pairs with index i of m_checkList.
        /// </summary>
        protected List<Control> m_textBoxList = new List<Control>();
        private List<CheckBox> m_checkList = new List<CheckBox>();

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the fields are still null before it creates
        /// them.
        /// </summary>
        public ZenvatoDefaultCustomizableFieldsControl()
        {
            InitializeComponent();
            m_textBoxList.Add(m_textBox1);
            m_textBoxList.Add(m_textBox2);
            m_textBoxList.Add(m_textBox3);
            m_textBoxList.Add(m_textBox4);
            m_textBoxList.Add(m_textBox5);

            m_checkList.Add(m_checkBox1);
            m_checkList.Add(m_checkBox2);
            m_checkList.Add(m_checkBox3);
            m_checkList.Add(m_checkBox4);
            m_checkList.Add(m_checkBox5);
        }

        #region Properties

        /// <summary>
        /// Returns the live list, not a copy, so a caller that adds, removes or reorders entries
        /// breaks the index pairing used by the check-box handler.
        /// </summary>
        [Browsable(false)]
        public List<Control> TextBoxList
        {
            get
            {
                return m_textBoxList;
            }
        }

        [Browsable(false)]
        public List<CheckBox> CheckList
        {
            get
            {
                return m_checkList;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// All five check boxes share this handler, and the sender's position picks the matching
        /// field. For example, clearing m_checkBox3 gives index 2, which disables m_textBox3.
        /// </summary>
        private void m_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            int i = m_checkList.IndexOf(sender as CheckBox);
            m_textBoxList[i].Enabled = m_checkList[i].Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        /// <summary>
        /// Lays out a grid of 5 columns and 11 rows. The 20 px rows 1, 3, 5, 7 and 9 hold the
        /// fields, with 7 px spacer rows between them. Column 0 holds the number labels, column 2
        /// the text boxes and column 4 the check boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_checkBox5 = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_checkBox4 = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_checkBox3 = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_checkBox2 = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_checkBox1 = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_textBox3 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox4 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox5 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox1 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBox2 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_labelTextBox = new System.Windows.Forms.Label();
            this.m_labelCheckBox = new System.Windows.Forms.Label();
            this.m_label1 = new System.Windows.Forms.Label();
            this.m_label2 = new System.Windows.Forms.Label();
            this.m_label3 = new System.Windows.Forms.Label();
            this.m_label4 = new System.Windows.Forms.Label();
            this.m_label5 = new System.Windows.Forms.Label();
            this.m_layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_layoutPanel
            // 
            this.m_layoutPanel.ColumnCount = 5;
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_layoutPanel.Controls.Add(this.m_checkBox5, 4, 9);
            this.m_layoutPanel.Controls.Add(this.m_checkBox4, 4, 7);
            this.m_layoutPanel.Controls.Add(this.m_checkBox3, 4, 5);
            this.m_layoutPanel.Controls.Add(this.m_checkBox2, 4, 3);
            this.m_layoutPanel.Controls.Add(this.m_checkBox1, 4, 1);
            this.m_layoutPanel.Controls.Add(this.m_textBox3, 2, 5);
            this.m_layoutPanel.Controls.Add(this.m_textBox4, 2, 7);
            this.m_layoutPanel.Controls.Add(this.m_textBox5, 2, 9);
            this.m_layoutPanel.Controls.Add(this.m_textBox1, 2, 1);
            this.m_layoutPanel.Controls.Add(this.m_textBox2, 2, 3);
            this.m_layoutPanel.Controls.Add(this.m_labelTextBox, 2, 0);
            this.m_layoutPanel.Controls.Add(this.m_labelCheckBox, 4, 0);
            this.m_layoutPanel.Controls.Add(this.m_label1, 0, 1);
            this.m_layoutPanel.Controls.Add(this.m_label2, 0, 3);
            this.m_layoutPanel.Controls.Add(this.m_label3, 0, 5);
            this.m_layoutPanel.Controls.Add(this.m_label4, 0, 7);
            this.m_layoutPanel.Controls.Add(this.m_label5, 0, 9);
            this.m_layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_layoutPanel.Name = "m_layoutPanel";
            this.m_layoutPanel.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.m_layoutPanel.RowCount = 11;
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.m_layoutPanel.Size = new System.Drawing.Size(268, 152);
            this.m_layoutPanel.TabIndex = 0;
            this.m_layoutPanel.TabStop = true;
            // 
            // m_checkBox5
            // 
            this.m_checkBox5.AutoSize = true;
            this.m_checkBox5.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo()};
            this.m_checkBox5.Location = new System.Drawing.Point(214, 131);
            this.m_checkBox5.Name = "m_checkBox5";
            this.m_checkBox5.Size = new System.Drawing.Size(15, 14);
            this.m_checkBox5.StatusString = null;
            this.m_checkBox5.TabIndex = 16;
            this.m_checkBox5.UseVisualStyleBackColor = true;
            this.m_checkBox5.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            // 
            // m_checkBox4
            // 
            this.m_checkBox4.AutoSize = true;
            this.m_checkBox4.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo()};
            this.m_checkBox4.Location = new System.Drawing.Point(214, 104);
            this.m_checkBox4.Name = "m_checkBox4";
            this.m_checkBox4.Size = new System.Drawing.Size(15, 14);
            this.m_checkBox4.StatusString = null;
            this.m_checkBox4.TabIndex = 13;
            this.m_checkBox4.UseVisualStyleBackColor = true;
            this.m_checkBox4.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            // 
            // m_checkBox3
            // 
            this.m_checkBox3.AutoSize = true;
            this.m_checkBox3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo()};
            this.m_checkBox3.Location = new System.Drawing.Point(214, 77);
            this.m_checkBox3.Name = "m_checkBox3";
            this.m_checkBox3.Size = new System.Drawing.Size(15, 14);
            this.m_checkBox3.StatusString = null;
            this.m_checkBox3.TabIndex = 10;
            this.m_checkBox3.UseVisualStyleBackColor = true;
            this.m_checkBox3.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            // 
            // m_checkBox2
            // 
            this.m_checkBox2.AutoSize = true;
            this.m_checkBox2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo()};
            this.m_checkBox2.Location = new System.Drawing.Point(214, 50);
            this.m_checkBox2.Name = "m_checkBox2";
            this.m_checkBox2.Size = new System.Drawing.Size(15, 14);
            this.m_checkBox2.StatusString = null;
            this.m_checkBox2.TabIndex = 7;
            this.m_checkBox2.UseVisualStyleBackColor = true;
            this.m_checkBox2.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            // 
            // m_checkBox1
            // 
            this.m_checkBox1.AutoSize = true;
            this.m_checkBox1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo()};
            this.m_checkBox1.Location = new System.Drawing.Point(214, 23);
            this.m_checkBox1.Name = "m_checkBox1";
            this.m_checkBox1.Size = new System.Drawing.Size(15, 14);
            this.m_checkBox1.StatusString = null;
            this.m_checkBox1.TabIndex = 4;
            this.m_checkBox1.UseVisualStyleBackColor = true;
            this.m_checkBox1.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            // 
            // m_textBox3
            // 
            this.m_textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox3.Location = new System.Drawing.Point(26, 74);
            this.m_textBox3.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox3.Name = "m_textBox3";
            this.m_textBox3.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox3.Size = new System.Drawing.Size(180, 21);
            this.m_textBox3.TabIndex = 9;
            // 
            // m_textBox4
            // 
            this.m_textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox4.Location = new System.Drawing.Point(26, 101);
            this.m_textBox4.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox4.Name = "m_textBox4";
            this.m_textBox4.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox4.Size = new System.Drawing.Size(180, 21);
            this.m_textBox4.TabIndex = 12;
            // 
            // m_textBox5
            // 
            this.m_textBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox5.Location = new System.Drawing.Point(26, 128);
            this.m_textBox5.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox5.Name = "m_textBox5";
            this.m_textBox5.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox5.Size = new System.Drawing.Size(180, 21);
            this.m_textBox5.TabIndex = 15;
            // 
            // m_textBox1
            // 
            this.m_textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox1.Location = new System.Drawing.Point(26, 20);
            this.m_textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox1.Name = "m_textBox1";
            this.m_textBox1.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox1.Size = new System.Drawing.Size(180, 21);
            this.m_textBox1.TabIndex = 3;
            // 
            // m_textBox2
            // 
            this.m_textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox2.Location = new System.Drawing.Point(26, 47);
            this.m_textBox2.Margin = new System.Windows.Forms.Padding(0);
            this.m_textBox2.Name = "m_textBox2";
            this.m_textBox2.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox2.Size = new System.Drawing.Size(180, 21);
            this.m_textBox2.TabIndex = 6;
            // 
            // m_labelTextBox
            // 
            this.m_labelTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_labelTextBox.AutoSize = true;
            this.m_labelTextBox.Location = new System.Drawing.Point(26, 3);
            this.m_labelTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_labelTextBox.Name = "m_labelTextBox";
            this.m_labelTextBox.Size = new System.Drawing.Size(62, 13);
            this.m_labelTextBox.TabIndex = 0;
            this.m_labelTextBox.Text = "Field Labels";
            // 
            // m_labelCheckBox
            // 
            this.m_labelCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_labelCheckBox.AutoSize = true;
            this.m_labelCheckBox.Location = new System.Drawing.Point(211, 3);
            this.m_labelCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_labelCheckBox.Name = "m_labelCheckBox";
            this.m_labelCheckBox.Size = new System.Drawing.Size(45, 13);
            this.m_labelCheckBox.TabIndex = 1;
            this.m_labelCheckBox.Text = "Enabled";
            // 
            // m_label1
            // 
            this.m_label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_label1.AutoSize = true;
            this.m_label1.Location = new System.Drawing.Point(3, 23);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(17, 13);
            this.m_label1.TabIndex = 2;
            this.m_label1.Text = "1.";
            // 
            // m_label2
            // 
            this.m_label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_label2.AutoSize = true;
            this.m_label2.Location = new System.Drawing.Point(3, 50);
            this.m_label2.Name = "m_label2";
            this.m_label2.Size = new System.Drawing.Size(17, 13);
            this.m_label2.TabIndex = 5;
            this.m_label2.Text = "2.";
            // 
            // m_label3
            // 
            this.m_label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_label3.AutoSize = true;
            this.m_label3.Location = new System.Drawing.Point(3, 77);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(17, 13);
            this.m_label3.TabIndex = 8;
            this.m_label3.Text = "3.";
            // 
            // m_label4
            // 
            this.m_label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_label4.AutoSize = true;
            this.m_label4.Location = new System.Drawing.Point(3, 104);
            this.m_label4.Name = "m_label4";
            this.m_label4.Size = new System.Drawing.Size(17, 13);
            this.m_label4.TabIndex = 11;
            this.m_label4.Text = "4.";
            // 
            // m_label5
            // 
            this.m_label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_label5.AutoSize = true;
            this.m_label5.Location = new System.Drawing.Point(3, 131);
            this.m_label5.Name = "m_label5";
            this.m_label5.Size = new System.Drawing.Size(17, 13);
            this.m_label5.TabIndex = 14;
            this.m_label5.Text = "5.";
            // 
            // ZenvatoDefaultCustomizableFieldsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_layoutPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ZenvatoDefaultCustomizableFieldsControl";
            this.Size = new System.Drawing.Size(268, 152);
            this.m_layoutPanel.ResumeLayout(false);
            this.m_layoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
