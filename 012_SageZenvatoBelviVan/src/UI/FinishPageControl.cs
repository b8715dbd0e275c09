/*
 * Final page of the setup wizard: it replaces the designer's placeholder text with localized
 * strings, hides the base page's required-fields marker and exposes the download button's click as
 * a public event. When the page loads, it sets the wizard-completed flag in the controller's
 * system preferences and saves it at once.
 */
namespace Sage.Zenvato.BelviVan.UI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.UI.Controls;

    /// <summary>
    /// Finish Page Control
    /// </summary>
    public class FinishPageControl : SetupBelviVanWizardBasePageControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Label control for the instructions text
        /// </summary>
        private Label m_lblInstructions;

        /// <summary>
        /// Group Box control for the download transactions controls
        /// </summary>
        private ZenvatoGroupBox m_groupDownload;

        /// <summary>
        /// Button control to download button
        /// </summary>
        private ZenvatoButton m_btnDownload;

        /// <summary>
        /// Label control fo the download information
        /// </summary>
        private Label m_lblDownloadInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="FinishPageControl"/> class
        /// </summary>
        public FinishPageControl()
        {
            // InitializeComponent must run first so the labels and group box exist before their
            // designer text is replaced with resource strings.
            this.InitializeComponent();

            this.m_lblInstructions.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Finish.Instructions");
            this.m_groupDownload.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Finish.DownloadTitle");
            this.m_lblDownloadInfo.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.Finish.DownloadLabel");
            // RequiredFields comes from the base page class and is hidden because this page has no
            // input controls to mark.
            this.RequiredFields.Visible = false;
        }

        /// <summary>
        /// Raises the Load event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base call raises the Load event before the completion flag is written.
            base.OnLoad(e);

            // Save the wizard completed flag.
            this.Controller.BelviVanSysPrefs.WizardCompleted = true;
            // Save persists the flag as soon as the page is loaded, so merely reaching this page
            // counts as completing the wizard, whether or not the user then clicks Download.
            this.Controller.BelviVanSysPrefs.Save();
        }

        #region EVENTS

        /// <summary>
        /// Public event fired when download transactions has been selected 
        /// </summary>
        public event EventHandler OnDownloadTransactions
        {
            // The handler is attached straight to the button's Click, so subscribers receive the
            // button as sender, not this page.
            add { this.m_btnDownload.Click += value; }
            // Removal works only with the same delegate instance that was added.
            remove { this.m_btnDownload.Click -= value; }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is created only by designer code and may stay null, so it
            // is checked before disposing.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider embeddedHelpTextProvider1 = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.m_lblInstructions = new System.Windows.Forms.Label();
            this.m_groupDownload = new Sage.Zenvato.UI.Controls.ZenvatoGroupBox();
            this.m_btnDownload = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.m_lblDownloadInfo = new System.Windows.Forms.Label();
            this.m_groupDownload.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = embeddedHelpTextProvider1;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // m_lblInstructions
            // 
            this.m_lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.m_lblInstructions.BackColor = System.Drawing.Color.Transparent;
            this.m_lblInstructions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblInstructions.Location = new System.Drawing.Point(14, 14);
            this.m_lblInstructions.Name = "m_lblInstructions";
            this.m_lblInstructions.Size = new System.Drawing.Size(568, 41);
            this.m_lblInstructions.TabIndex = 0;
            this.m_lblInstructions.Text = "Congratulations! You\'ve just successfully set up a connection to a Sage Business " +
                "Cloud Accounting Company.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblInstructions, null);
            // 
            // m_groupDownload
            // 
            this.m_groupDownload.Controls.Add(this.m_btnDownload);
            this.m_groupDownload.Controls.Add(this.m_lblDownloadInfo);
            this.m_groupDownload.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_groupDownload.Location = new System.Drawing.Point(17, 86);
            this.m_groupDownload.Name = "m_groupDownload";
            this.m_groupDownload.Size = new System.Drawing.Size(589, 106);
            this.m_groupDownload.TabIndex = 2;
            this.m_groupDownload.TabStop = false;
            this.m_groupDownload.Text = "Download Transactions";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_groupDownload, null);
            // 
            // m_btnDownload
            // 
            this.m_btnDownload.Location = new System.Drawing.Point(389, 38);
            this.m_btnDownload.Name = "m_btnDownload";
            this.m_btnDownload.Size = new System.Drawing.Size(185, 24);
            this.m_btnDownload.TabIndex = 1;
            this.m_btnDownload.Text = "Download Transactions...";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_btnDownload, null);
            this.m_btnDownload.UseVisualStyleBackColor = true;
            // 
            // m_lblDownloadInfo
            // 
            this.m_lblDownloadInfo.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDownloadInfo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDownloadInfo.Location = new System.Drawing.Point(15, 28);
            this.m_lblDownloadInfo.Name = "m_lblDownloadInfo";
            this.m_lblDownloadInfo.Size = new System.Drawing.Size(335, 63);
            this.m_lblDownloadInfo.TabIndex = 0;
            this.m_lblDownloadInfo.Text = "Keep your company up to date by downloading transactions into Sage 50 from your e" +
                "xisting Sage Business Cloud Accounting company.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblDownloadInfo, null);
            // 
            // FinishPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupDownload);
            this.Controls.Add(this.m_lblInstructions);
            this.Name = "FinishPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.m_lblInstructions, 0);
            this.Controls.SetChildIndex(this.m_groupDownload, 0);
            this.m_groupDownload.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
