namespace Sage.Zenvato.CompanyTiering.UI
{
    public class SelectCompanyStatusDialog : Sage.Zenvato.UI.ZenvatoDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioBtnActive;
        private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioBtnInactive;
        private Sage.Zenvato.UI.Controls.ZenvatoButton m_buttonOK;
        private Sage.Zenvato.UI.Controls.ZenvatoButton m_buttonCancel;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblDescription;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_lblCurrentStatus;

        public SelectCompanyStatusDialog()
        {
            this.InitializeComponent();
            
            this.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.StatusSelection.Title");
            this.m_lblDescription.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.StatusSelection");
            this.m_lblCurrentStatus.Text = string.Format(
                Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.StatusSelection.CurrentStatus"),
                CompanyTieringController.Instance.GetCurrentActiveCompanyDescription());
            this.m_radioBtnActive.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.StatusSelection.Active");
            this.m_radioBtnInactive.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("CompanyTiering.StatusSelection.Inactive");
            this.m_radioBtnInactive.Checked = true;  // Default to Inactive option
        }

        /// <summary>
        /// Gets whether the Active option is selected
        /// </summary>
        public bool IsActiveSelected
        {
            get { return this.m_radioBtnActive.Checked; }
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
            this.m_radioBtnActive = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radioBtnInactive = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_buttonOK = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.m_buttonCancel = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.m_lblDescription = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_lblCurrentStatus = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(286, 38);
            // 
            // m_radioBtnActive
            // 
            this.m_radioBtnActive.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[]
                {
                    new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo
                    {
                        Value = "This is an active company"
                    }
                };
            this.m_radioBtnActive.Location = new System.Drawing.Point(37, 64);
            this.m_radioBtnActive.Name = "m_radioBtnActive";
            this.m_radioBtnActive.Size = new System.Drawing.Size(173, 17);
            this.m_radioBtnActive.StatusString = null;
            this.m_radioBtnActive.TabIndex = 4;
            this.m_radioBtnActive.TabStop = true;
            this.m_radioBtnActive.UseVisualStyleBackColor = true;
            // 
            // m_radioBtnInactive
            // 
            this.m_radioBtnInactive.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[]
                {
                    new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo
                    {
                        Value = "This is an inactive company. Open as read-only."
                    }
                };
            this.m_radioBtnInactive.Location = new System.Drawing.Point(37, 87);
            this.m_radioBtnInactive.Name = "m_radioBtnInactive";
            this.m_radioBtnInactive.Size = new System.Drawing.Size(274, 17);
            this.m_radioBtnInactive.StatusString = null;
            this.m_radioBtnInactive.TabIndex = 6;
            this.m_radioBtnInactive.TabStop = true;
            this.m_radioBtnInactive.UseVisualStyleBackColor = true;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(173, 120);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOK.TabIndex = 7;
            this.m_buttonOK.Text = "&OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(254, 120);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 8;
            this.m_buttonCancel.Text = "&Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.AutoSize = true;
            this.m_lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDescription.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[]
                {
                    new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo
                    {
                        Value = "Please indicate if this company should count as active or inactive."
                    }
                };
            this.m_lblDescription.Location = new System.Drawing.Point(12, 9);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(317, 13);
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
            this.m_lblCurrentStatus.Location = new System.Drawing.Point(34, 38);
            this.m_lblCurrentStatus.Name = "m_lblCurrentStatus";
            this.m_lblCurrentStatus.Size = new System.Drawing.Size(230, 13);
            this.m_lblCurrentStatus.StatusString = null;
            this.m_lblCurrentStatus.TabIndex = 12;
            // 
            // SelectCompanyStatusDialog
            // 
            this.AcceptButton = this.m_buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(346, 155);
            this.Controls.Add(this.m_lblCurrentStatus);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_radioBtnActive);
            this.Controls.Add(this.m_radioBtnInactive);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCompanyStatusDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Determine Company Status";
            this.Controls.SetChildIndex(this.m_buttonOK, 0);
            this.Controls.SetChildIndex(this.m_buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_radioBtnInactive, 0);
            this.Controls.SetChildIndex(this.m_radioBtnActive, 0);
            this.Controls.SetChildIndex(this.m_lblDescription, 0);
            this.Controls.SetChildIndex(this.m_lblCurrentStatus, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
