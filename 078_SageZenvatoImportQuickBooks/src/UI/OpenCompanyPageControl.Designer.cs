using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class OpenCompanyPageControl : BasePageControl
    {
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pboOpenCompanyNote;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel llblOpenCompany;
		private ZenvatoLabel zenvatoLabel2;
        private ZenvatoLabel zenvatoLabel3;
        private ZenvatoLabel zenvatoLabel1;

        #region ctor
        public OpenCompanyPageControl()
        {
            InitializeComponent();
        }

        #endregion ctor

        #region Events
		private void llblOpenCompany_HotSpotClicked(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e)
		{
			Sage.Zenvato.InterOp.Managed.PAWHelp.ShowOurHelp((Handle).ToInt32(), 17588);
		}

        #endregion Events

        #region Methods

		/// <summary>
		/// Monitor if a company is opened
		/// </summary>
		internal void StartMonitorDatabaseStateAsync(string currentDatabase, BlockUntilOpenHandler blockUntilOpenHandler)
		{
			QuickBooksConnection.BlockUntilOpenAsync(currentDatabase, blockUntilOpenHandler);
		}

		internal void EndMonitorDatabaseState(bool block)
		{
			QuickBooksConnection.EndBlockUntilOpen(block);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion Methods

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenCompanyPageControl));
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.pboOpenCompanyNote = new System.Windows.Forms.PictureBox();
            this.llblOpenCompany = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageLabel();
            this.zenvatoLabel2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel3 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.zenvatoLabel1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pboOpenCompanyNote)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // pboOpenCompanyNote
            // 
            this.pboOpenCompanyNote.Image = ((System.Drawing.Image)(resources.GetObject("pboOpenCompanyNote.Image")));
            this.pboOpenCompanyNote.Location = new System.Drawing.Point(34, 84);
            this.pboOpenCompanyNote.Name = "pboOpenCompanyNote";
            this.pboOpenCompanyNote.Size = new System.Drawing.Size(16, 16);
            this.pboOpenCompanyNote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pboOpenCompanyNote.TabIndex = 30;
            this.pboOpenCompanyNote.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.pboOpenCompanyNote, null);
            // 
            // llblOpenCompany
            // 
            this.llblOpenCompany.BackColor = System.Drawing.Color.Transparent;
            this.llblOpenCompany.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo1.Value = "What should I do if I receive an error in QuickBooks?";
            this.llblOpenCompany.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.llblOpenCompany.Location = new System.Drawing.Point(7, 333);
            this.llblOpenCompany.Name = "llblOpenCompany";
            this.llblOpenCompany.Size = new System.Drawing.Size(264, 13);
            this.llblOpenCompany.StatusString = null;
            this.llblOpenCompany.TabIndex = 39;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.llblOpenCompany, null);
            this.llblOpenCompany.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.llblOpenCompany_HotSpotClicked);
            // 
            // zenvatoLabel2
            // 
            this.zenvatoLabel2.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo2.Value = "Once the company is open in QuickBooks, click ";
            hotSpotInfo3.Bold = true;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo3.Value = "Next";
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo4.Value = ".";
            this.zenvatoLabel2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2,
        hotSpotInfo3,
        hotSpotInfo4};
            this.zenvatoLabel2.Location = new System.Drawing.Point(7, 164);
            this.zenvatoLabel2.Name = "zenvatoLabel2";
            this.zenvatoLabel2.Size = new System.Drawing.Size(286, 23);
            this.zenvatoLabel2.StatusString = null;
            this.zenvatoLabel2.TabIndex = 40;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel2, null);
            // 
            // zenvatoLabel3
            // 
            this.zenvatoLabel3.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "To continue the conversion, you need to open the company you are converting in Q" +
                "uickBooks. This will allow Sage 50 to retrieve your company information.";
            this.zenvatoLabel3.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.zenvatoLabel3.Location = new System.Drawing.Point(13, 25);
            this.zenvatoLabel3.Name = "zenvatoLabel3";
            this.zenvatoLabel3.Size = new System.Drawing.Size(594, 36);
            this.zenvatoLabel3.StatusString = null;
            this.zenvatoLabel3.TabIndex = 41;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel3, null);
            // 
            // zenvatoLabel1
            // 
            this.zenvatoLabel1.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo6.Value = "You must log into your QuickBooks company as an Admin user to allow Sage 50 to ac" +
                "cess your company.";
            this.zenvatoLabel1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.zenvatoLabel1.Location = new System.Drawing.Point(60, 84);
            this.zenvatoLabel1.Name = "zenvatoLabel1";
            this.zenvatoLabel1.Size = new System.Drawing.Size(519, 31);
            this.zenvatoLabel1.StatusString = null;
            this.zenvatoLabel1.TabIndex = 42;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.zenvatoLabel1, null);
            this.zenvatoLabel1.UseMnemonic = false;
            // 
            // OpenCompanyPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.zenvatoLabel1);
            this.Controls.Add(this.zenvatoLabel3);
            this.Controls.Add(this.zenvatoLabel2);
            this.Controls.Add(this.llblOpenCompany);
            this.Controls.Add(this.pboOpenCompanyNote);
            this.Name = "OpenCompanyPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.pboOpenCompanyNote, 0);
            this.Controls.SetChildIndex(this.llblOpenCompany, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel2, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel3, 0);
            this.Controls.SetChildIndex(this.zenvatoLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pboOpenCompanyNote)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
