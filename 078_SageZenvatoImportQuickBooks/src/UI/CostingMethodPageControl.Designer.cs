namespace Sage.Zenvato.Import.QuickBooks.UI
{
    partial class CostingMethodPageControl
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
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostingMethodPageControl));
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.lblContent93 = new System.Windows.Forms.Label();
            this.lblContent20 = new System.Windows.Forms.Label();
            this.pboCostingMethodNote = new System.Windows.Forms.PictureBox();
            this.rdoAvgCosting = new System.Windows.Forms.RadioButton();
            this.rdoLIFO = new System.Windows.Forms.RadioButton();
            this.rdoFIFO = new System.Windows.Forms.RadioButton();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pboCostingMethodNote)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // lblContent93
            // 
            this.lblContent93.AutoSize = true;
            this.lblContent93.Location = new System.Drawing.Point(46, 192);
            this.lblContent93.Name = "lblContent93";
            this.lblContent93.Size = new System.Drawing.Size(506, 13);
            this.lblContent93.TabIndex = 33;
            this.lblContent93.Text = "This costing method determines the cost of inventory items by using the average pr" +
                "ice paid for all items.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent93, null);
            // 
            // lblContent20
            // 
            this.lblContent20.AutoSize = true;
            this.lblContent20.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent20.Location = new System.Drawing.Point(63, 325);
            this.lblContent20.Name = "lblContent20";
            this.lblContent20.Size = new System.Drawing.Size(409, 13);
            this.lblContent20.TabIndex = 30;
            this.lblContent20.Text = "The costing method cannot be changed once inventory items have been converted.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent20, null);
            // 
            // pboCostingMethodNote
            // 
            this.pboCostingMethodNote.Image = ((System.Drawing.Image)(resources.GetObject("pboCostingMethodNote.Image")));
            this.pboCostingMethodNote.Location = new System.Drawing.Point(46, 323);
            this.pboCostingMethodNote.Name = "pboCostingMethodNote";
            this.pboCostingMethodNote.Size = new System.Drawing.Size(16, 16);
            this.pboCostingMethodNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pboCostingMethodNote.TabIndex = 29;
            this.pboCostingMethodNote.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pboCostingMethodNote, null);
            // 
            // rdoAvgCosting
            // 
            this.rdoAvgCosting.AutoSize = true;
            this.rdoAvgCosting.Checked = true;
            this.rdoAvgCosting.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoAvgCosting.Location = new System.Drawing.Point(27, 172);
            this.rdoAvgCosting.Name = "rdoAvgCosting";
            this.rdoAvgCosting.Size = new System.Drawing.Size(73, 17);
            this.rdoAvgCosting.TabIndex = 28;
            this.rdoAvgCosting.TabStop = true;
            this.rdoAvgCosting.Text = "Average";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoAvgCosting, null);
            this.rdoAvgCosting.UseVisualStyleBackColor = true;
            // 
            // rdoLIFO
            // 
            this.rdoLIFO.AutoSize = true;
            this.rdoLIFO.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoLIFO.Location = new System.Drawing.Point(27, 115);
            this.rdoLIFO.Name = "rdoLIFO";
            this.rdoLIFO.Size = new System.Drawing.Size(156, 17);
            this.rdoLIFO.TabIndex = 27;
            this.rdoLIFO.Text = "LIFO (Last In, First Out)";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoLIFO, null);
            this.rdoLIFO.UseVisualStyleBackColor = true;
            // 
            // rdoFIFO
            // 
            this.rdoFIFO.AutoSize = true;
            this.rdoFIFO.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdoFIFO.Location = new System.Drawing.Point(27, 57);
            this.rdoFIFO.Name = "rdoFIFO";
            this.rdoFIFO.Size = new System.Drawing.Size(157, 17);
            this.rdoFIFO.TabIndex = 0;
            this.rdoFIFO.Text = "FIFO (First In, First Out)";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.rdoFIFO, null);
            this.rdoFIFO.UseVisualStyleBackColor = true;
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = resources.GetString("hotSpotInfo3.Value");
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.zenvatoLabel1.Location = new System.Drawing.Point(14, 15);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(593, 39);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 34;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
            // 
            // zenvatoLabel2
            // 
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "This costing method determines the cost of inventory items by assuming the oldest i" +
                "tems are to be sold first (first in, first out).";
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.zenvatoLabel2.Location = new System.Drawing.Point(45, 77);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(533, 35);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 35;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel2, null);
            // 
            // zenvatoLabel3
            // 
            this.zenvatoLabel3.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "This costing method determines the cost of inventory items by assuming the newest i" +
                "tems are to be sold first (last in, first out).";
            this.zenvatoLabel3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.zenvatoLabel3.Location = new System.Drawing.Point(46, 135);
            this.zenvatoLabel3.Name = "zenvatoLabel3";
            this.zenvatoLabel3.Size = new System.Drawing.Size(542, 34);
            this.zenvatoLabel3.StatusString = null;
            this.zenvatoLabel3.TabIndex = 36;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel3, null);
            // 
            // CostingMethodPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.zenvatoLabel3);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.lblContent93);
            this.Controls.Add(this.lblContent20);
            this.Controls.Add(this.pboCostingMethodNote);
            this.Controls.Add(this.rdoAvgCosting);
            this.Controls.Add(this.rdoLIFO);
            this.Controls.Add(this.rdoFIFO);
            this.Name = "CostingMethodPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.rdoFIFO, 0);
            this.Controls.SetChildIndex(this.rdoLIFO, 0);
            this.Controls.SetChildIndex(this.rdoAvgCosting, 0);
            this.Controls.SetChildIndex(this.pboCostingMethodNote, 0);
            this.Controls.SetChildIndex(this.lblContent20, 0);
            this.Controls.SetChildIndex(this.lblContent93, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pboCostingMethodNote)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblContent93;
        private System.Windows.Forms.Label lblContent20;
        private System.Windows.Forms.PictureBox pboCostingMethodNote;
        private System.Windows.Forms.RadioButton rdoAvgCosting;
        private System.Windows.Forms.RadioButton rdoLIFO;
        private System.Windows.Forms.RadioButton rdoFIFO;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel1;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel2;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel zenvatoLabel3;
    }
}
