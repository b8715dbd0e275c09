using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.UI.Controls;
using System;

namespace Sage.Zenvato.BelviVan.UI
{
    /// <summary>
    /// Non-data entry page control to kick off processing for Uploading data to BelviVan.
    /// </summary>
	public class UploadPageControl : SetupBelviVanWizardBasePageControl
	{
        public event EventHandler OnUploadTransactions
        {
            add { m_btnUpload.Click += value; }
            remove { m_btnUpload.Click -= value; }
        }

		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_btnUpload;
        private System.Windows.Forms.Label m_lblSyncText1;

        public UploadPageControl()
        {
            this.InitializeComponent();

            m_lblSyncText1.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Upload.UploadLabel1");
            m_btnUpload.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Sync.Button");

            RequiredFields.Visible = false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 =
                new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.m_btnUpload = new System.Windows.Forms.Button();
            this.m_lblSyncText1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			//  m_toolTipCtrlrEmbeddedHelp
			// 
			this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
			this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // m_btnUpload
            // 
            this.m_btnUpload.Location = new System.Drawing.Point(22, 78);
            this.m_btnUpload.Name = "m_btnUpload";
            this.m_btnUpload.Size = new System.Drawing.Size(213, 23);
            this.m_btnUpload.TabIndex = 24;
            this.m_btnUpload.Text = "Sync Customers...";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_btnUpload, null);
            this.m_btnUpload.UseVisualStyleBackColor = true;
            // 
            // m_lblSyncText1
            // 
            this.m_lblSyncText1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblSyncText1.Location = new System.Drawing.Point(22, 16);
            this.m_lblSyncText1.Name = "m_lblSyncText1";
            this.m_lblSyncText1.Size = new System.Drawing.Size(491, 42);
            this.m_lblSyncText1.TabIndex = 25;
            this.m_lblSyncText1.Text = "Sync Sage Business Cloud Accounting and Sage 50 customers by downloading / upload" +
    "ing any missing customers.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblSyncText1, null);
            // 
            // UploadPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblSyncText1);
            this.Controls.Add(this.m_btnUpload);
            this.HasRequiredFields = false;
            this.Name = "UploadPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.m_btnUpload, 0);
            this.Controls.SetChildIndex(this.m_lblSyncText1, 0);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
