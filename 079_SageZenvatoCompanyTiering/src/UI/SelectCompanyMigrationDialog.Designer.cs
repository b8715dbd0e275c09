namespace Sage.Zenvato.CompanyTiering.UI
{
    public class SelectCompanyMigrationDialog : Sage.Zenvato.UI.ZenvatoDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioBtnMigrate;
        private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioBtnPurge;
        private Sage.Zenvato.UI.Controls.ZenvatoButton m_buttonOK;
        private Sage.Zenvato.UI.Controls.ZenvatoButton m_buttonCancel;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblDescription;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblCurrentStatus;

        public SelectCompanyMigrationDialog()
        {
            this.InitializeComponent();
            
            this.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.MigrationSelection.Title");
            this.m_lblDescription.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.RenewalDescription");
            this.m_lblCurrentStatus.Text = string.Format(
                Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.MigrationSelection.CurrentStatus"),
                CompanyTieringController.Instance.GetCurrentActiveCompanyDescription());
            this.m_radioBtnMigrate.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.MigrationSelection.Migrate");
            this.m_radioBtnPurge.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.MigrationSelection.Purge");
            this.m_radioBtnMigrate.Checked = true;  // Default to Migrate option
        }

        /// <summary>
        /// Gets whether the Purge option is selected
        /// </summary>
        public bool IsPurgeSelected
        {
            get { return this.m_radioBtnPurge.Checked; }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_radioBtnMigrate = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radioBtnPurge = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_buttonOK = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.m_buttonCancel = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.m_lblDescription = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblCurrentStatus = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(122, 31);
            // 
            // m_radioBtnMigrate
            // 
            this.m_radioBtnMigrate.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[]
                {
                    new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo
                    {
                        Value = "Keep the current status for all my company files"
                    }
                };
            this.m_radioBtnMigrate.Location = new System.Drawing.Point(37, 77);
            this.m_radioBtnMigrate.Name = "m_radioBtnMigrate";
            this.m_radioBtnMigrate.Size = new System.Drawing.Size(264, 17);
            this.m_radioBtnMigrate.StatusString = null;
            this.m_radioBtnMigrate.TabIndex = 4;
            this.m_radioBtnMigrate.TabStop = true;
            this.m_radioBtnMigrate.UseVisualStyleBackColor = true;
            // 
            // m_radioBtnPurge
            // 
            this.m_radioBtnPurge.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[]
                {
                    new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo
                    {
                        Value = "Ask me to determine the status when opening each company file"
                    }
                };
            this.m_radioBtnPurge.Location = new System.Drawing.Point(37, 100);
            this.m_radioBtnPurge.Name = "m_radioBtnPurge";
            this.m_radioBtnPurge.Size = new System.Drawing.Size(274, 30);
            this.m_radioBtnPurge.StatusString = null;
            this.m_radioBtnPurge.TabIndex = 6;
            this.m_radioBtnPurge.TabStop = true;
            this.m_radioBtnPurge.UseVisualStyleBackColor = true;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(173, 140);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOK.TabIndex = 7;
            this.m_buttonOK.Text = "&OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(254, 140);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 8;
            this.m_buttonCancel.Text = "&Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDescription.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[]
                {
                    new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo
                    {
                        Value = "You have renewed your plan for Company Count. You can now modify the company file's status (active / inactive)."
                    }
                };
            this.m_lblDescription.Location = new System.Drawing.Point(12, 9);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(308, 28);
            this.m_lblDescription.StatusString = null;
            this.m_lblDescription.TabIndex = 11;
            // 
            // m_lblCurrentStatus
            // 
            this.m_lblCurrentStatus.AutoSize = true;
            this.m_lblCurrentStatus.BackColor = System.Drawing.Color.Transparent;
            this.m_lblCurrentStatus.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[]
                {
                    new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo
                    {
                        Value = "Number of active companies: {0} ({1} available)"
                    }
                };
            this.m_lblCurrentStatus.Location = new System.Drawing.Point(34, 51);
            this.m_lblCurrentStatus.Name = "m_lblCurrentStatus";
            this.m_lblCurrentStatus.Size = new System.Drawing.Size(230, 13);
            this.m_lblCurrentStatus.StatusString = null;
            this.m_lblCurrentStatus.TabIndex = 12;
            // 
            // SelectCompanyMigrationDialog
            // 
            this.AcceptButton = this.m_buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(346, 175);
            this.Controls.Add(this.m_lblCurrentStatus);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_radioBtnMigrate);
            this.Controls.Add(this.m_radioBtnPurge);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonOK);
            this.Name = "SelectCompanyMigrationDialog";
            this.Text = "Determine Company Status";
            this.Controls.SetChildIndex(this.m_buttonOK, 0);
            this.Controls.SetChildIndex(this.m_buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_radioBtnPurge, 0);
            this.Controls.SetChildIndex(this.m_radioBtnMigrate, 0);
            this.Controls.SetChildIndex(this.m_lblDescription, 0);
            this.Controls.SetChildIndex(this.m_lblCurrentStatus, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
