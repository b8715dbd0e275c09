namespace Sage.Zenvato.Import.QuickBooks.UI
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Sage.Zenvato.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    [DesignTimeVisible(false)]
    public class LoadQBCompanyPageControl : BasePageControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Label lblDBLoadStatusText;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private ZenvatoLabel zenvatoLabel1;
        private System.Windows.Forms.PictureBox pboOpenCompanyNote;
        private ZenvatoLabel zenvatoLabel2;

        public LoadQBCompanyPageControl()
        {
            InitializeComponent();
        }

        public Label DBLoadStatusLabel
        {
            get { return lblDBLoadStatusText; }
        }

        #region Component Designer generated code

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

        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadQBCompanyPageControl));
            this.lblDBLoadStatusText = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.pboOpenCompanyNote = new System.Windows.Forms.PictureBox();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboOpenCompanyNote)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // lblDBLoadStatusText
            // 
            this.lblDBLoadStatusText.AutoSize = true;
            this.lblDBLoadStatusText.Location = new System.Drawing.Point(227, 103);
            this.lblDBLoadStatusText.MinimumSize = new System.Drawing.Size(200, 0);
            this.lblDBLoadStatusText.Name = "lblDBLoadStatusText";
            this.lblDBLoadStatusText.Size = new System.Drawing.Size(200, 13);
            this.lblDBLoadStatusText.TabIndex = 25;
            this.lblDBLoadStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblDBLoadStatusText, null);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(170, 133);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(287, 18);
            this.pictureBox1.TabIndex = 27;
            this.pictureBox1.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pictureBox1, null);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(223, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(211, 16);
            this.label2.TabIndex = 29;
            this.label2.Text = "Your company data is loading...";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.label2, null);
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo1.Value = "When Sage 50 tries to copy your company data from QuickBooks, you may receive an “" +
                "Application with No Certificate” message in QuickBooks. If so, click Yes to allo" +
                "w Sage 50 to access your company.";
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.zenvatoLabel1.Location = new System.Drawing.Point(63, 275);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(514, 38);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 30;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
            // 
            // pboOpenCompanyNote
            // 
            this.pboOpenCompanyNote.Image = ((System.Drawing.Image)(resources.GetObject("pboOpenCompanyNote.Image")));
            this.pboOpenCompanyNote.Location = new System.Drawing.Point(41, 275);
            this.pboOpenCompanyNote.Name = "pboOpenCompanyNote";
            this.pboOpenCompanyNote.Size = new System.Drawing.Size(16, 16);
            this.pboOpenCompanyNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pboOpenCompanyNote.TabIndex = 83;
            this.pboOpenCompanyNote.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pboOpenCompanyNote, null);
            // 
            // zenvatoLabel2
            // 
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = resources.GetString("hotSpotInfo1.Value");
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.zenvatoLabel2.Location = new System.Drawing.Point(96, 184);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(440, 38);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 84;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel2, null);
            // 
            // LoadQBCompanyPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.pboOpenCompanyNote);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblDBLoadStatusText);
            this.Name = "LoadQBCompanyPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lblDBLoadStatusText, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            this.Controls.SetChildIndex(this.pboOpenCompanyNote, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboOpenCompanyNote)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
