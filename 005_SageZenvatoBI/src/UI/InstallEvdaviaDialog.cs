/*
 * Modal prompt asking whether to install a newer Intelligence Reporting version before continuing,
 * built in InitializeComponent from a label and two buttons beside the inherited
 * m_advisorNotificationIcon. Upgrade returns Yes and Cancel returns No, so callers must test for
 * those results rather than OK or Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.BI.UI
{
    /// <summary>
    /// Summary description for InstallEvdaviaDialog.
    /// </summary>
    public class InstallEvdaviaDialog : ZenvatoDialog
	{
		private System.ComponentModel.IContainer components;
		private Sage.Zenvato.UI.Controls.ZenvatoLabel m_messageText;
        private Button Upgrade;
        private Button Cancel;
		
		public InstallEvdaviaDialog() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_messageText = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.Upgrade = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(132, 31);
            // 
            // m_messageText
            // 
            this.m_messageText.BackColor = System.Drawing.Color.Transparent;
            this.m_messageText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.External;
            hotSpotInfo1.Value = "A newer version of Sage 50 Intelligence Reporting needs to be installed in order to" +
                " continue. Would you like to install it now?";
            this.m_messageText.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
                hotSpotInfo1};
            this.m_messageText.Location = new System.Drawing.Point(22, 19);
            this.m_messageText.Name = "m_messageText";
            this.m_messageText.Size = new System.Drawing.Size(329, 70);
            this.m_messageText.StatusString = null;
            this.m_messageText.TabIndex = 7;
            // 
            // Upgrade
            // 
            this.Upgrade.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Upgrade.Location = new System.Drawing.Point(115, 63);
            this.Upgrade.Name = "Upgrade";
            this.Upgrade.Size = new System.Drawing.Size(65, 23);
            this.Upgrade.TabIndex = 8;
            this.Upgrade.Text = "Yes";
            this.Upgrade.UseVisualStyleBackColor = true;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Cancel.Location = new System.Drawing.Point(186, 63);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(65, 23);
            this.Cancel.TabIndex = 9;
            this.Cancel.Text = "No";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // InstallEvdaviaDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 104);
            this.ControlBox = false;
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Upgrade);
            this.Controls.Add(this.m_messageText);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "InstallEvdaviaDialog";
            this.Text = "Sage 50 Intelligence Reporting";
            this.Controls.SetChildIndex(this.m_messageText, 0);
            this.Controls.SetChildIndex(this.Upgrade, 0);
            this.Controls.SetChildIndex(this.Cancel, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
