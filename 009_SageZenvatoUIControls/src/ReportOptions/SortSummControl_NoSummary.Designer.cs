namespace Sage.Zenvato.UI.Controls.ReportOptions
{
	partial class SortSummControl_NoSummary
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_toolTipController.Dispose();
				if (components != null)
				{
					components.Dispose();
				}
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
			this.m_sortSelector = new System.Windows.Forms.ComboBox();
			this.m_sortSelectorLbl = new Zenvato.UI.Controls.ZenvatoLabel();
			this.m_toolTipController = new Zenvato.UI.Controls.ZenvatoToolTipController();
			this.SuspendLayout();
			// 
			// m_sortSelector
			// 
			this.m_sortSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_sortSelector.FormattingEnabled = true;
			this.m_sortSelector.Location = new System.Drawing.Point(46, 26);
			this.m_sortSelector.Name = "m_sortSelector";
			this.m_sortSelector.Size = new System.Drawing.Size(223, 21);
			this.m_sortSelector.TabIndex = 1;
			this.m_toolTipController.SetToolTipKey(this.m_sortSelector, null);
			// 
			// m_sortSelectorLbl
			// 
			this.m_sortSelectorLbl.AutoSize = true;
			this.m_sortSelectorLbl.BackColor = System.Drawing.Color.Transparent;
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = "000032";
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
			hotSpotInfo1.Value = "So&rt by";
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo2.Value = ":";
			this.m_sortSelectorLbl.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2};
			this.m_sortSelectorLbl.Location = new System.Drawing.Point(4, 28);
			this.m_sortSelectorLbl.Name = "m_sortSelectorLbl";
			this.m_sortSelectorLbl.Size = new System.Drawing.Size(43, 13);
			this.m_sortSelectorLbl.StatusString = null;
			this.m_sortSelectorLbl.TabIndex = 0;
			this.m_toolTipController.SetToolTipKey(this.m_sortSelectorLbl, null);
			// 
			// m_toolTipController
			// 
			this.m_toolTipController.AutomaticDelay = 5000;
			this.m_toolTipController.AutoPopDelay = 5000;
			this.m_toolTipController.ContentProvider = null;
			this.m_toolTipController.InitialDelay = 500;
			this.m_toolTipController.Parent = null;
			this.m_toolTipController.ReshowDelay = 100;
			// 
			// SortSummControl_NoSummary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_sortSelector);
			this.Controls.Add(this.m_sortSelectorLbl);
			this.Name = "SortSummControl_NoSummary";
			this.Size = new System.Drawing.Size(280, 80);
			this.m_toolTipController.SetToolTipKey(this, null);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox m_sortSelector;
		private Zenvato.UI.Controls.ZenvatoLabel m_sortSelectorLbl;
		private Zenvato.UI.Controls.ZenvatoToolTipController m_toolTipController;
	}
}
