namespace Sage.Zenvato.UI.Controls.ReportOptions
{
	partial class SortSummControl_NoSortBy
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
			this.m_summaryCheck = new Zenvato.UI.Controls.ZenvatoCheckBox();
			this.m_toolTipController = new Zenvato.UI.Controls.ZenvatoToolTipController();
			this.m_NoSortLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_summaryCheck
			// 
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo1.Value = "&Summarize report";
			this.m_summaryCheck.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
			this.m_summaryCheck.Location = new System.Drawing.Point(46, 38);
			this.m_summaryCheck.Name = "m_summaryCheck";
			this.m_summaryCheck.Size = new System.Drawing.Size(110, 21);
			this.m_summaryCheck.StatusString = null;
			this.m_summaryCheck.TabIndex = 2;
			this.m_toolTipController.SetToolTipKey(this.m_summaryCheck, null);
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
			// m_NoSortLabel
			// 
			this.m_NoSortLabel.Location = new System.Drawing.Point(4, 11);
			this.m_NoSortLabel.Name = "m_NoSortLabel";
			this.m_NoSortLabel.Size = new System.Drawing.Size(270, 13);
			this.m_NoSortLabel.TabIndex = 4;
			this.m_NoSortLabel.Text = "No sorting options are available for this report";
			this.m_NoSortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_toolTipController.SetToolTipKey(this.m_NoSortLabel, null);
			// 
			// SortSummControl_NoSortBy
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_NoSortLabel);
			this.Controls.Add(this.m_summaryCheck);
			this.Name = "SortSummControl_NoSortBy";
			this.Size = new System.Drawing.Size(280, 80);
			this.m_toolTipController.SetToolTipKey(this, null);
			this.ResumeLayout(false);

		}

		#endregion

		private Zenvato.UI.Controls.ZenvatoCheckBox m_summaryCheck;
		private Zenvato.UI.Controls.ZenvatoToolTipController m_toolTipController;
		private System.Windows.Forms.Label m_NoSortLabel;
	}
}
