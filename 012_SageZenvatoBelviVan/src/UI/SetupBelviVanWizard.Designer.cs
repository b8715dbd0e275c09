using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.BelviVan.UI
{
    partial class SetupBelviVanWizard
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupBelviVanWizard));
            this.m_introductionPageControl = new WizardPage();
            this.m_selectCompanyPageControl = new WizardPage();
            this.m_setupAccountsPageControl = new WizardPage();
            this.m_setupTaxesPageControl = new WizardPage();
            this.m_uploadCustPageControl = new WizardPage();
            this.m_finishPageControl = new WizardPage();
            this.Page_Title_Label = new System.Windows.Forms.Label();
            this.stackedBorderPanel1.SuspendLayout();
            this.wizard1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // stackedBorderPanel1
            // 
            this.stackedBorderPanel1.Size = new System.Drawing.Size(865, 491);
            // 
            // wizard1
            // 
            this.wizard1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.wizard1.ButtonLayout = ButtonLayout.PrevNextCancel;
            this.wizard1.Controls.Add(this.m_introductionPageControl);
            this.wizard1.Controls.Add(this.m_selectCompanyPageControl);
            this.wizard1.Controls.Add(this.m_setupAccountsPageControl);
            this.wizard1.Controls.Add(this.m_setupTaxesPageControl);
            this.wizard1.Controls.Add(this.m_uploadCustPageControl);
            this.wizard1.Controls.Add(this.m_finishPageControl);
            this.wizard1.Pages.AddRange(new WizardPage[] {
            this.m_introductionPageControl,
            this.m_selectCompanyPageControl,
            this.m_setupAccountsPageControl,
            this.m_setupTaxesPageControl,
            this.m_uploadCustPageControl,
            this.m_finishPageControl});
            this.wizard1.ShowButtonPanel = true;
            this.wizard1.ShowLeftNavPanel = true;
            this.wizard1.Size = new System.Drawing.Size(855, 434);
            // 
            // m_Icon
            // 
            this.m_Icon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Icon.Image = ((System.Drawing.Image)(resources.GetObject("m_Icon.Image")));
            this.m_Icon.Location = new System.Drawing.Point(-1, 0);
            this.m_Icon.Size = new System.Drawing.Size(860, 47);
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(641, 31);
            // 
            // m_introductionPageControl
            // 
            this.m_introductionPageControl.AccessibleDescription = "Introduction";
            this.m_introductionPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_introductionPageControl.GradientBackgroundEnabled = false;
            this.m_introductionPageControl.HelpID = 0;
            this.m_introductionPageControl.Location = new System.Drawing.Point(206, 0);
            this.m_introductionPageControl.Name = "m_introductionPageControl";
            this.m_introductionPageControl.PageIcon = null;
            this.m_introductionPageControl.Size = new System.Drawing.Size(649, 386);
            this.m_introductionPageControl.TabIndex = 1;
            this.m_introductionPageControl.Title = "";
            // 
            // m_selectCompanyPageControl
            // 
            this.m_selectCompanyPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_selectCompanyPageControl.GradientBackgroundEnabled = false;
            this.m_selectCompanyPageControl.HelpID = 0;
            this.m_selectCompanyPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_selectCompanyPageControl.Name = "m_selectCompanyPageControl";
            this.m_selectCompanyPageControl.PageIcon = null;
            this.m_selectCompanyPageControl.Size = new System.Drawing.Size(855, 434);
            this.m_selectCompanyPageControl.TabIndex = 2;
            this.m_selectCompanyPageControl.Title = "";
            // 
            // m_setupAccountsPageControl
            // 
            this.m_setupAccountsPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_setupAccountsPageControl.GradientBackgroundEnabled = false;
            this.m_setupAccountsPageControl.HelpID = 0;
            this.m_setupAccountsPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_setupAccountsPageControl.Name = "m_setupAccountsPageControl";
            this.m_setupAccountsPageControl.PageIcon = null;
            this.m_setupAccountsPageControl.Size = new System.Drawing.Size(855, 434);
            this.m_setupAccountsPageControl.TabIndex = 3;
            this.m_setupAccountsPageControl.Title = "";
            // 
            // m_setupTaxesPageControl
            // 
            this.m_setupTaxesPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_setupTaxesPageControl.GradientBackgroundEnabled = false;
            this.m_setupTaxesPageControl.HelpID = 0;
            this.m_setupTaxesPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_setupTaxesPageControl.Name = "m_setupTaxesPageControl";
            this.m_setupTaxesPageControl.PageIcon = null;
            this.m_setupTaxesPageControl.Size = new System.Drawing.Size(855, 434);
            this.m_setupTaxesPageControl.TabIndex = 4;
            this.m_setupTaxesPageControl.Title = "";
            // 
            // m_uploadCustPageControl
            // 
            this.m_uploadCustPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_uploadCustPageControl.GradientBackgroundEnabled = false;
            this.m_uploadCustPageControl.HelpID = 0;
            this.m_uploadCustPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_uploadCustPageControl.Name = "m_uploadCustPageControl";
            this.m_uploadCustPageControl.PageIcon = null;
            this.m_uploadCustPageControl.Size = new System.Drawing.Size(855, 434);
            this.m_uploadCustPageControl.TabIndex = 5;
            this.m_uploadCustPageControl.Title = "";
            // 
            // m_finishPageControl
            // 
            this.m_finishPageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_finishPageControl.GradientBackgroundEnabled = false;
            this.m_finishPageControl.HelpID = 0;
            this.m_finishPageControl.Location = new System.Drawing.Point(0, 0);
            this.m_finishPageControl.Name = "m_finishPageControl";
            this.m_finishPageControl.PageIcon = null;
            this.m_finishPageControl.Size = new System.Drawing.Size(855, 434);
            this.m_finishPageControl.TabIndex = 6;
            this.m_finishPageControl.Title = "";
            // 
            // Page_Title_Label
            // 
            this.Page_Title_Label.AutoSize = true;
            this.Page_Title_Label.BackColor = System.Drawing.Color.White;
            this.Page_Title_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Page_Title_Label.ForeColor = System.Drawing.Color.DimGray;
            this.Page_Title_Label.Location = new System.Drawing.Point(18, 13);
            this.Page_Title_Label.Name = "Page_Title_Label";
            this.Page_Title_Label.Size = new System.Drawing.Size(444, 31);
            this.Page_Title_Label.TabIndex = 1;
            this.Page_Title_Label.Text = "Mobile Invoicing Connection Wizard";
            // 
            // SetupBelviVanWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(865, 491);
            this.ControlBox = false;
            this.Controls.Add(this.Page_Title_Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupBelviVanWizard";
            this.PageIcon = ((System.Drawing.Image)(resources.GetObject("$this.PageIcon")));
            this.PageTitle = "Next Page, Previous Page";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mobile Invoicing Setup Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupBelviVanWizard_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetupBelviVanWizard_FormClosed);
            this.Controls.SetChildIndex(this.stackedBorderPanel1, 0);
            this.Controls.SetChildIndex(this.Page_Title_Label, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.stackedBorderPanel1.ResumeLayout(false);
            this.wizard1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private WizardPage m_introductionPageControl;
        private WizardPage m_selectCompanyPageControl;
        private WizardPage m_setupAccountsPageControl;
        private WizardPage m_setupTaxesPageControl;
        private WizardPage m_uploadCustPageControl;
        private WizardPage m_finishPageControl;
        private System.Windows.Forms.Label Page_Title_Label;
    }
}
